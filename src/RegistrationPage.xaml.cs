/*
 * Registration screen that takes a passcode twice, validates it, stores an encrypted admin user
 * record in SQLite and moves on to the main page. OnAppearing opens the database connection and
 * applies the current language's labels. The register handler relies on that connection, so the
 * page must have appeared before a registration is saved. Every label and alert text is chosen
 * from StateData.language, with English as the fallback.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SecureData.Entity;
using SQLite;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationPage : ContentPage
    {
        /// <summary>
        /// Assigned in OnAppearing and used by the register handler; it stays null until the page
        /// has appeared.
        /// </summary>
        SQLiteAsyncConnection _connection;
        public RegistrationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because table creation is awaited first, base.OnAppearing and loadLanguage run only
        /// after the User table exists, and the connection is reopened on every appearance.
        /// </summary>
        protected override async void OnAppearing()
        {
            var db = Common.dbFilePath();
            _connection = new SQLiteAsyncConnection(db);
            await _connection.CreateTableAsync<User>();
            base.OnAppearing();
            loadLanguage();
        }

        /// <summary>
        /// Each message getter compares StateData.language with the three supported names in turn
        /// and returns English text for any other value, including null.
        /// </summary>
        private string getErrorMessageTitle()
        {
            if (StateData.language == "Chinese")
            {
                return "不符合密码需求";
            }
            if(StateData.language == "English")
            {
                return "Passcode Requirement Fail";
            }
            if(StateData.language == "Myanmar")
            {
                return "လိုအပ်ချက်မပြည့်မှီပါ";
            }
            return "Passcode Requirement Fail";
        }

        private string getEmptyPassCodeErrorMessage()
        {
            if (StateData.language == "Chinese")
            {
                return "密码不能为空";
            }
            if (StateData.language == "English")
            {
                return "Passcode should not be empty!";
            }
            if (StateData.language == "Myanmar")
            {
                return "လျှို့ဝှက်နံပါတ် သည် ဗလာ ဖြစ်ခွင့် မရှိပါ!";
            }
            return "Passcode should not be empty!";
        }

        private string getPassCodeMinimumLengthErrorMessage()
        {
            if (StateData.language == "Chinese")
            {
                return "密码的最少长度应为6位数字";
            }
            if (StateData.language == "English")
            {
                return "Minimum length of passcode should be 6 digits!";
            }
            if (StateData.language == "Myanmar")
            {
                return "လျှို့ဝှက်နံပါတ်သည် အနည်းဆုံး ၆လုံး ဖြစ်ရပါမည်!";
            }
            return "Minimum length of passcode should be 6 digits!";
        }

        private string getConfirmPassCodeEmptyErrorMessage()
        {
            if (StateData.language == "Chinese")
            {
                return "确认密码不能为空";
            }
            if (StateData.language == "English")
            {
                return "Confirm passcode should not be empty!";
            }
            if (StateData.language == "Myanmar")
            {
                return "ဒုတိယအကြိမ် အတည်ပြု နံပါတ်သည် ဗလာ ဖြစ်ခွင့် မရှိပါ!";
            }
            return "Confirm passcode should not be empty!";
        }

        private string getPassCodeDiffError()
        {
            if (StateData.language == "Chinese")
            {
                return "密码与确认密码应相同";
            }
            if (StateData.language == "English")
            {
                return "Passcode and confirm passcode should be same!";
            }
            if (StateData.language == "Myanmar")
            {
                return "လျှို့ဝှက်နံပါတ် နှင့် ဒုတိယအကြိမ် အတည်ပြု နံပါတ်သည် ကွဲလွဲ နေပါသည်!";
            }
            return "Passcode and confirm passcode should be same!";
        }

        /// <summary>
        /// Sets the button captions and entry placeholders for the current language; an unmatched
        /// value shows the English text, matching the message getters' fallback.
        /// </summary>
        private void loadLanguage()
        {
            switch (StateData.language)
            {
                case "Chinese":
                    btnLanguage.Text = "中文";
                    btnRegister.Text = "注册";
                    txtPassCode.Placeholder = "输入密码";
                    txtConfirmPassCode.Placeholder = "确认密码";
                    break;
                case "English":
                    btnLanguage.Text = "ENGLISH";
                    btnRegister.Text = "Register";
                    txtPassCode.Placeholder = "Enter your Passcode";
                    txtConfirmPassCode.Placeholder = "Confirm your Passcode";
                    break;
                case "Myanmar":
                    btnLanguage.Text = "မြန်မာ";
                    btnRegister.Text = "မှတ်ပုံတင်ရန်";
                    txtPassCode.Placeholder = "သင်၏ လျှို့ဝှက်နံပါတ် ဖြည့်သွင်းပါ";
                    txtConfirmPassCode.Placeholder = "ဒုတိယအကြိမ် ဖြည့်သွင်း၍ အတည်ပြုပါ";
                    break;
                default:
                    btnLanguage.Text = "ENGLISH";
                    btnRegister.Text = "Register";
                    txtPassCode.Placeholder = "Enter your Passcode";
                    txtConfirmPassCode.Placeholder = "Confirm your Passcode";
                    break;
            }
        }

        /// <summary>
        /// Rules are checked in a fixed order, and only the alert for the first failing rule is
        /// shown before the handler returns.
        /// </summary>
        private async void btnRegister_Clicked(object sender, EventArgs e)
        {

            // Null or empty is checked before any Trim call, since Trim on a null Text would
            // throw.
            if (string.IsNullOrEmpty(txtPassCode.Text))
            {
                await DisplayAlert(getErrorMessageTitle(), getEmptyPassCodeErrorMessage(), Common.getOKMessage());
                return;
            }
            // Catches whitespace-only input such as "   ", which passes the previous check.
            if (string.IsNullOrEmpty(txtPassCode.Text.Trim()))
            {
                await DisplayAlert(getErrorMessageTitle(), getEmptyPassCodeErrorMessage(), Common.getOKMessage());
                return;
            }
            // The length counts trimmed text, so " 12345 " gives 5 and is rejected, while "123456"
            // passes.
            if (txtPassCode.Text.Trim().Length < 6)
            {
                await DisplayAlert(getErrorMessageTitle(), getPassCodeMinimumLengthErrorMessage(), Common.getOKMessage());
                return;
            }

            if (string.IsNullOrEmpty(txtConfirmPassCode.Text))
            {
                await DisplayAlert(getErrorMessageTitle(), getConfirmPassCodeEmptyErrorMessage(), Common.getOKMessage());
                return;
            }
            // Like the passcode checks, this rejects a confirmation that is only whitespace.
            if (string.IsNullOrEmpty(txtConfirmPassCode.Text.Trim()))
            {
                await DisplayAlert(getErrorMessageTitle(), getConfirmPassCodeEmptyErrorMessage(), Common.getOKMessage());
                return;
            }
            // Compares the untrimmed texts, so "123456" and "123456 " count as different even
            // though both pass the trimmed checks.
            if (txtPassCode.Text != txtConfirmPassCode.Text)
            {
                await DisplayAlert(getErrorMessageTitle(), getPassCodeDiffError(), Common.getOKMessage());
                return;
            }
            // The record always gets the fixed user name, and the passcode is only ever stored in
            // encrypted form.
            var user = new User();
            user.userName = "AdminUser";
            user.isEncrypt = "Y";
            user.passCode = Security.Encrypt(txtPassCode.Text, "ENCRYPTION_KEY_PLACEHOLDER");
            // Whether an earlier record is replaced depends on how User declares its primary key.
            await _connection.InsertOrReplaceAsync(user);
            StateData.user = user;
            // Masking happens after the insert, so the database keeps the encrypted value while
            // the in-memory state holds only asterisks.
            StateData.user.passCode = "******";
            Navigation.PushAsync(new MainPage());
        }

        private async void btnLanguage_Clicked(object sender, EventArgs e)
        {
            // The awaited result is the chosen option's label, or the cancel button's text if the
            // user cancels.
            string selectedLanguage = await DisplayActionSheet("Select your prefer Language", "Cancel", null, new string[] { "English", "Myanmar", "Chinese" });
            if (selectedLanguage == "Cancel")
            {
                return;
            }
            ((App)App.Current).Language_Setting = selectedLanguage;
            loadLanguage();
        }
    }
}
