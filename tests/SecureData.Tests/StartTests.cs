/*
 * Covers the start screens: first-run registration with its passcode checks, the registration
 * language switch, login against a stored passcode, and encryption of a passcode that was stored
 * plain. It also covers the encrypt and decrypt buttons of the Test page. Users reads the stored
 * rows back to confirm the passcode sits under AdminUser, differs from the typed text and decrypts
 * with Key. Start opens RegistrationPage when no user row was stored first, and Login when one
 * was.
 */
using SecureData.Entity;
using Xamarin.Forms;
using Xunit;

namespace SecureData.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void FirstRunRefusesBadPasscodesAndRegistersAGoodOne()
        {
            Assert.Contains("== RegistrationPage", Start());

            // The checks fire in this order: empty (spaces count as empty), shorter than 6, empty
            // confirm, then a mismatch. No failure stores a user.
            Assert.Contains("Passcode should not be empty!", Run("click btnRegister"));
            Assert.Contains("Passcode should not be empty!", Run("ok", "type txtPassCode       ", "click btnRegister"));
            Assert.Contains("Minimum length of passcode should be 6 digits!", Run("ok", "type txtPassCode 12345", "click btnRegister"));
            Assert.Contains("Confirm passcode should not be empty!", Run("ok", "type txtPassCode " + PassCode, "click btnRegister"));
            Assert.Contains("Passcode and confirm passcode should be same!", Run("ok", "type txtConfirmPassCode 654321", "click btnRegister"));
            Assert.Empty(Users());

            string screen = Run("ok", "type txtConfirmPassCode " + PassCode, "click btnRegister");

            Assert.Contains("tabs: [Safe Password] | Category | Setting", screen);
            Assert.Contains("== SafePassWordPage \"Safe Password\"", screen);
            User user = Assert.Single(Users());
            Assert.Equal("AdminUser", user.userName);
            assertStoredEncrypted(user);

            // Back on the registration page, registering again replaces the passcode.
            Assert.Contains("== SafePassWordPage", Run("back", "type txtPassCode 654321", "type txtConfirmPassCode 654321", "click btnRegister"));
            // There is still a single user row, now holding the new passcode, so registering again
            // overwrites instead of adding.
            Assert.Equal("654321", Security.Decrypt(Assert.Single(Users()).passCode, Key));
        }

        /// <summary>
        /// Shared check that a stored passcode is flagged Y and is ciphertext that decrypts to
        /// PassCode.
        /// </summary>
        static void assertStoredEncrypted(User user)
        {
            Assert.NotEqual(PassCode, user.passCode);
            Assert.Equal(PassCode, Security.Decrypt(user.passCode, Key));
            Assert.Equal("Y", user.isEncrypt);
        }

        [Fact]
        public void RegistrationLanguageButtonTurnsThePageChinese()
        {
            Start();
            Assert.Contains("Button btnRegister: Register", Run("click btnLanguage", "cancel"));

            string screen = Run("click btnLanguage", "choose Chinese");

            Assert.Equal("注册", Shown(screen, "btnRegister"));
            Assert.Equal("中文", Shown(screen, "btnLanguage"));
            Assert.Equal("placeholder \"输入密码\"", Shown(screen, "txtPassCode"));
        }

        [Fact]
        public void LoginRefusesEmptyAndWrongPasscodesAndOpensMainPage()
        {
            Store(new User { userName = "AdminUser", passCode = Security.Encrypt(PassCode, Key), isEncrypt = "Y" });
            Assert.Contains("== Login", Start());

            Assert.Contains("Please Enter Your Passcode!", Run("click btnLogin"));
            // A wrong passcode of valid length gets a different message from an empty one.
            Assert.Contains("Please Enter Correct Passcode!", Run("ok", "type txtLoginPassCode 654321", "click btnLogin"));

            string screen = Run("ok", "type txtLoginPassCode " + PassCode, "click btnLogin");

            Assert.Contains("tabs: [Safe Password] | Category | Setting", screen);
        }

        [Fact]
        public void LoginEncryptsAPasscodeStoredPlain()
        {
            // A passcode stored plain and flagged N still logs in, and the assertion below shows
            // it is stored encrypted afterwards.
            Store(new User { userName = "AdminUser", passCode = PassCode, isEncrypt = "N" });
            Start();

            Assert.Contains("== SafePassWordPage", Run("type txtLoginPassCode " + PassCode, "click btnLogin"));

            User user = Assert.Single(Users());
            assertStoredEncrypted(user);
        }

        [Fact]
        public void TestPageEncryptsAndDecrypts()
        {
            Start();
            Host.Run(() => Application.Current.MainPage.Navigation.PushModalAsync(new Test()));

            string screen = Run("click btnEncrypt");
            // With an empty original, encrypting leaves the output field showing only its
            // placeholder.
            Assert.Equal("placeholder \"Encrpyted Text\"", Shown(screen, "txtEncrypt"));

            screen = Run("type txtOriginal hello", "click btnEncrypt");
            string encrypted = Shown(screen, "txtEncrypt");
            Assert.NotEqual("hello", encrypted);
            Assert.NotEqual("placeholder \"Encrpyted Text\"", encrypted);

            // No text is typed before decrypting, so the button works on the encrypted field and
            // gives back the original text.
            Assert.Equal("hello", Shown(Run("click btnDecrypt"), "txtDecrypt"));
        }
    }
}
