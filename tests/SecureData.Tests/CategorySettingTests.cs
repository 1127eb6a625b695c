/*
 * Drives the logged-in app through the Category and Setting tabs with text commands and checks the
 * screen text that each Run returns. The category list groups stored records by type with a count
 * for each. Tapping a category switches to the Safe Password tab, filtered to that type. Theme and
 * language choices repaint the Setting tab, the other tabs, later pages and, after a restart, the
 * login screen.
 */
using Xunit;

namespace SecureData.Tests
{
    public class CategorySettingTests : AppTest
    {
        [Fact]
        public void CategoryTabCountsRecordsAndFiltersTheSafePasswordTab()
        {
            Store(Record("Gmail", "Email"), Record("Visa", "Bank, cards"), Record("Outlook", "Email"));
            LogIn();

            string screen = Run("tab Category");
            // Email, with Gmail and Outlook, is counted 2 and listed before Bank, cards, which is
            // counted 1. Carriage returns are stripped so this multi-line check holds whatever
            // line endings the screen uses.
            Assert.Contains("  1. Email | 2\n  2. Bank, cards | 1", screen.Replace("\r", ""));

            screen = Run("tap lsvCategory 2");
            Assert.Contains("tabs: [Safe Password] | Category | Setting", screen);
            Assert.Contains("  1. Visa", screen);
            Assert.DoesNotContain("Gmail", screen);

            // Numbering restarts within the filtered list, so Outlook is 2 after Gmail among the
            // Email rows.
            screen = Run("tab Category", "tap lsvCategory 1");
            Assert.Contains("  2. Outlook", screen);
            Assert.DoesNotContain("Visa", screen);
        }

        [Fact]
        public void ThemeChangesTheSettingsAndTheOtherTabsAndLaterPages()
        {
            LogIn();
            // Cancelling the theme chooser leaves the default white background.
            Assert.Contains("background #FFFFFF", Run("tab Setting", "click btnTheme", "cancel"));

            Assert.Contains("== SettingPage \"Setting\" background #FFCFDF", Run("click btnTheme", "choose Pink"));
            Assert.Contains("background #FFCFDF", Run("tab Category"));
            Assert.Contains("background #FFCFDF", Run("tab Safe Password"));
            Assert.Contains("== AddSafePassword \"\" background #FFCFDF", Run("click btnAdd"));
        }

        [Fact]
        public void LanguageChangesTheSettingsTextsAndTheTabTitles()
        {
            LogIn();
            Assert.Contains("tabs: Safe Password | Category | [Setting]", Run("tab Setting", "click btnLanguage", "cancel"));

            string screen = Run("click btnLanguage", "choose Myanmar");

            Assert.Contains("tabs: သိမ်းစည်းမှုများ | အမျိုးအစား | [ချိန်ညှိရန်]", screen);
            Assert.Equal("ဒီဇိုင်းပုံစံ", Shown(screen, "lblTheme"));
            Assert.Equal("မြန်မာ", Shown(screen, "btnLanguage"));
        }

        [Fact]
        public void ThemeAndLanguageOutliveARestart()
        {
            LogIn();
            // After quit, Start relaunches the app, so the Pink background and Chinese login text
            // can only come from what was saved before quitting.
            Run("tab Setting", "click btnTheme", "choose Pink", "click btnLanguage", "choose Chinese", "quit");

            string screen = Start();

            Assert.Contains("== Login \"\" background #FFCFDF", screen);
            Assert.Equal("登录", Shown(screen, "btnLogin"));
        }
    }
}
