/*
 * Shows the passcode login screen and opens a SQLite connection when the page appears. With no
 * User row it sends the user to registration; otherwise it holds the first row in StateData.user.
 * Theme and language from StateData set control colors and texts once, at construction. On login,
 * the stored passcode is first encrypted and saved if its flag is not "Y", then compared,
 * decrypted, with the entry; a match opens MainPage.
 */
using SecureData.Entity;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
		/// <summary>
		/// Opened in OnAppearing and reused by btnLogin_Clicked to save the encrypted passcode, so
		/// a click depends on OnAppearing having run.
		/// </summary>
		SQLiteAsyncConnection _connection;

        public Login()
        {
            // Must run before loadTheme and loadLanguage, which set properties on txtLoginPassCode
            // and btnLogin.
            InitializeComponent();
            loadTheme(StateData.theme);
            loadLanguage();
        }

        protected override async void OnAppearing()
        {
            string filepath = Common.dbFilePath();

            _connection = new SQLiteAsyncConnection(filepath);
            // Creates the User table if absent, so the query below runs on a fresh database and
            // returns an empty list.
            await _connection.CreateTableAsync<User>();
            List<User> users = await _connection.Table<User>().ToListAsync();

            // No registered user: show registration without awaiting and return early, leaving
            // StateData.user unchanged.
            if (users == null || users.Count <= 0)
            {
                _ = Navigation.PushAsync(new RegistrationPage());
                return;
            }

            // Only the first row is used; any further rows are ignored.
            StateData.user = users[0];

            base.OnAppearing();
        }

        private void loadTheme(string themeName)
        {
            string styleBody= "OriginalStyleBody";
            string styleButton = "OriginalStyleButton";
            string styleTextEntry = "OldStyleTextEntry";

            // Unknown or null theme names get the same Original styles as White.
            switch (themeName)
            {
                case "Pink":
                    styleBody = "PinkyStyleBody";
                    styleButton = "PinkyStyleButton";
                    styleTextEntry = "PinkyStyleTextEntry";
                    break;
                case "White":
                    styleBody = "OriginalStyleBody";
                    styleButton = "OriginalStyleButton";
                    styleTextEntry = "OriginalStyleTextEntry";
                    break;
                case "Old":
                    styleBody = "OldStyleBody";
                    styleButton = "OldStyleButton";
                    styleTextEntry = "OldStyleTextEntry";
                    break;
                default:
                    styleBody = "OriginalStyleBody";
                    styleButton = "OriginalStyleButton";
                    styleTextEntry = "OriginalStyleTextEntry";
                    break;
            }

            // Resource values are cast to Color, so each key must name a Color in the application
            // resources.
            this.BackgroundColor = (Color)Application.Current.Resources[styleBody];
            txtLoginPassCode.TextColor = (Color)Application.Current.Resources[styleTextEntry];
            btnLogin.BackgroundColor = (Color)Application.Current.Resources[styleButton];
        }

        private void loadLanguage()
        {
            //Myanmar, English, Chinese
            switch (StateData.language)
            {
                case "Chinese":
                    txtLoginPassCode.Placeholder = "输入密码";
                    btnLogin.Text = "登录";
                    break;
                case "English":
                    txtLoginPassCode.Placeholder = "Enter Passcode";
                    btnLogin.Text = "Login";
                    break;
                case "Myanmar":
                    txtLoginPassCode.Placeholder = "ဤနေရာတွင် လျှို့ဝှက်နံပါတ် ဖြည့်ပါ";
                    btnLogin.Text = "ဝင်ရန်";
                    break;
                // Any other language value, including null, shows the English texts.
                default:
                    txtLoginPassCode.Placeholder = "Enter Passcode";
                    btnLogin.Text = "Login";
                    break;
            }
        }

        /// <summary>
        /// This and the two message helpers below match StateData.language exactly and
        /// case-sensitively, with English as the fallback.
        /// </summary>
        private string getErrorMessageTitle()
        {
            //Myanmar, English, Chinese
            if (StateData.language == "Chinese")
            {
                return "登录失败";
            }
            else if (StateData.language == "English")
            {
                return "Login Fail";
            }
            else if (StateData.language == "Myanmar")
            {
                return "စနစ်အတွင်းသို့ ဝင်ခွင့် မအောင်မြင်ပါ။";
            }
            else
            {
                return "Login Fail";
            }
        }
        private string getEmptyPassCodeErrorMessage()
        {
            //Myanmar, English, Chinese
            if (StateData.language == "Chinese")
            {
                return "请输入密码";
            }
            else if (StateData.language == "English")
            {
                return "Please Enter Your Passcode!";
            }
            else if (StateData.language == "Myanmar")
            {
                return "ကျေးဇူးပြု၍ လျှို့ဝှက်နံပါတ် ဖြည့်သွင်းပေးပါ!";
            }
            else
            {
                return "Please Enter Your Passcode!";
            }
        }
        private string getWrongPassCodeErrorMessage()
        {
            //Myanmar, English, Chinese
            if (StateData.language == "Chinese")
            {
                return "请输入正确密码";
            }
            else if (StateData.language == "English")
            {
                return "Please Enter Correct Passcode!";
            }
            else if (StateData.language == "Myanmar")
            {
                return "ကျေးဇူးပြု၍ လျှို့ဝှက်နံပါတ် အမှန်ကို ဖြည့်သွင်းပေးပါ!";
            }
            else
            {
                return "Please Enter Correct Passcode!";
            }
        }

        async void btnLogin_Clicked(object sender, EventArgs e)
        {
            // An empty or null entry stops here with an alert; nothing is decrypted or saved.
            if (String.IsNullOrEmpty(txtLoginPassCode.Text))
            {
                await DisplayAlert(getErrorMessageTitle(), getEmptyPassCodeErrorMessage(), Common.getOKMessage());
                return;
            }

            // Any flag value other than exactly "Y" means the stored passcode is still plain text;
            // it is encrypted with the fixed key, flagged and written back once, so later logins
            // skip this step.
            if (StateData.user.isEncrypt != "Y")
            {
                StateData.user.passCode = Security.Encrypt(StateData.user.passCode, "ENCRYPTION_KEY_PLACEHOLDER");
                StateData.user.isEncrypt = "Y";
                await _connection.UpdateAsync(StateData.user);
            }

            // Comparison is exact and case-sensitive against the decrypted stored passcode.
            if (txtLoginPassCode.Text == Security.Decrypt(StateData.user.passCode, "ENCRYPTION_KEY_PLACEHOLDER"))
            {
                await Navigation.PushAsync(new MainPage());
            }
            else
            {
                // A wrong passcode returns before the clearing below, so the entry keeps the typed
                // text.
                await DisplayAlert(getErrorMessageTitle(), getWrongPassCodeErrorMessage(), Common.getOKMessage());
                return;
            }

			//Clear After Uses
			txtLoginPassCode.Text = String.Empty;
			// Runs after MainPage is pushed; only the in-memory user is overwritten, and the
			// stored row is not updated here.
			StateData.user.passCode = "******";
		}
    }
}
