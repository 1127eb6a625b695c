/*
 * Test page that runs the text in txtOriginal through Security.Encrypt and Security.Decrypt with
 * one fixed key string, showing each result in its own text box.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Test : ContentPage
    {
        public Test()
        {
            InitializeComponent();
        }

        private void btnEncrypt_Clicked(object sender, EventArgs e)
        {
            // Empty input returns early, leaving txtEncrypt unchanged.
            if (string.IsNullOrEmpty(txtOriginal.Text))
            {
                return;
            }

            string encryptText = Security.Encrypt(txtOriginal.Text, "ENCRYPTION_KEY_PLACEHOLDER");
            txtEncrypt.Text = encryptText;
        }

        private void btnDecrypt_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtEncrypt.Text))
            {
                return;
            }

            // Reads txtEncrypt, which the encrypt handler fills, and uses the same key string as
            // that handler.
            string decryptText = Security.Decrypt(txtEncrypt.Text, "ENCRYPTION_KEY_PLACEHOLDER");
            txtDecrypt.Text = decryptText;
        }
    }
}
