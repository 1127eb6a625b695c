/*
 * Exercises adding, validating, editing, deleting and refreshing password records, and checks both
 * the on-screen list and the stored rows that Records reads back. Stored passwords are decrypted
 * with Security.Decrypt and the shared Key, so each test shows the stored value differs from the
 * typed one yet turns back into it. The category picker always starts with its Add New entry.
 * Picking that entry opens a prompt, and the answer becomes the selected category. Stored
 * categories are listed after Add New.
 */
using System.Linq;
using SecureData.Entity;
using Xunit;

namespace SecureData.Tests
{
    public class RecordTests : AppTest
    {
        [Fact]
        public void AddStoresARecordWithItsPasswordEncryptedAndListsIt()
        {
            LogIn();
            Assert.Contains("== AddSafePassword", Run("click btnAdd"));
            Run("type txtName Gmail", "type txtDesc mail", "type txtUserName me", "type txtPassword secret", "type txtNote first");
            Assert.Contains("prompt \"New Category\"", Run("pick pkType Add New"));
            // The answer is added to the picker and selected, and square brackets mark the
            // selection in the Shown text.
            Assert.Equal("Add New | [Email]", Shown(Run("answer Email"), "pkType"));

            string screen = Run("click btnSave");

            Assert.Contains("  1. Gmail | mail", screen);
            SafeData record = Assert.Single(Records());
            // isEncrypt set to Y marks that the password column holds ciphertext rather than the
            // typed text.
            Assert.Equal(new[] { "Gmail", "mail", "me", "Email", "first", "Y" }, new[] { record.name, record.desc, record.userName, record.type, record.note, record.isEncrypt });
            Assert.NotEqual("secret", record.password);
            Assert.Equal("secret", Security.Decrypt(record.password, Key));

            // A category already stored is offered in the picker.
            Run("click btnAdd", "type txtName Outlook", "type txtPassword other");
            // Email comes from the record saved above, not from a new prompt.
            Assert.Equal("Add New | [Email]", Shown(Run("pick pkType Email"), "pkType"));
            Assert.Contains("  2. Outlook", Run("click btnSave"));
            Assert.Equal(new[] { "Email", "Email" }, Records().Select(row => row.type));
        }

        [Fact]
        public void AddRefusesNoTitleAndNoCategoryAndCancelStoresNothing()
        {
            LogIn();
            Run("click btnAdd");
            // The title is checked before the category, so an empty form reports only the title
            // error.
            Assert.Contains("Title should not be empty", Run("click btnSave"));

            Run("ok", "type txtName Gmail");
            Assert.Contains("Category cannot be empty", Run("click btnSave"));
            // Cancelling the prompt leaves Add New selected, which still counts as no category.
            string screen = Run("ok", "pick pkType Add New", "cancel");
            Assert.Equal("Add New", Shown(screen, "pkType"));
            Assert.Contains("Category cannot be empty", Run("click btnSave"));
            // An answer of only spaces is treated like a cancel: nothing is added and saving still
            // fails.
            Assert.Equal("Add New", Shown(Run("ok", "pick pkType Add New", "answer    "), "pkType"));
            Assert.Contains("Category cannot be empty", Run("click btnSave"));

            // Each error dialog has to be dismissed with ok before the next command. Cancel then
            // returns to the list with nothing stored.
            Assert.Contains("== SafePassWordPage", Run("ok", "click btnCancel"));
            Assert.Empty(Records());
        }

        [Fact]
        public void AddNewInChineseAndMyanmarOpensTheNewCategoryPrompt()
        {
            LogIn();
            Run("tab Setting", "click btnLanguage", "choose Chinese", "tab 保存密码", "click btnAdd");
            // The Add New label and the prompt title follow the chosen language, so the pick uses
            // the translated label.
            Assert.Contains("prompt \"新类别\"", Run("pick pkType 添加新"));
            Assert.Equal("添加新 | [邮件]", Shown(Run("answer 邮件"), "pkType"));

            // Tab titles are translated too, so tab commands must use the names in the current
            // language.
            Run("click btnCancel", "tab 设置", "click btnLanguage", "choose Myanmar", "tab သိမ်းစည်းမှုများ", "click btnAdd");
            Assert.Contains("prompt \"အမျိုးအစားသစ်\"", Run("pick pkType အသစ်ထည့်မယ်"));
        }

        [Fact]
        public void EditShowsTheRecordAndUpdatesThatSameRow()
        {
            Store(Record("Gmail", "Email"), Record("Bank", "Money", "1234"));
            LogIn();

            string screen = Run("tap lsvSafeItem 2");

            Assert.Equal("Bank", Shown(screen, "txtName"));
            Assert.Equal("1234", Shown(screen, "txtPassword"));
            // The picker lists Add New, then the stored categories, with this record's own Money
            // selected.
            Assert.Equal("Add New | Email | [Money]", Shown(screen, "pkType"));
            Assert.Contains("  2. Savings", Run("type txtName Savings", "click btnSave"));
            // Still two rows in the same order, so saving updated the edited row instead of adding
            // another.
            Assert.Equal(new[] { "Gmail", "Savings" }, Records().Select(row => row.name));
            // Saving again keeps a single layer of encryption: the stored value still decrypts
            // straight to 1234.
            Assert.Equal("1234", Security.Decrypt(Records()[1].password, Key));
        }

        [Fact]
        public void DeleteRemovesTheRowFromTheListAndTheDatabase()
        {
            Store(Record("Gmail", "Email"), Record("Bank", "Money"));
            LogIn();

            // The number picks the row by its 1-based position in the list.
            string screen = Run("menu lsvSafeItem 1 Delete");

            Assert.DoesNotContain("Gmail", screen);
            Assert.Contains("  1. Bank", screen);
            Assert.Equal("Bank", Assert.Single(Records()).name);
        }

        [Fact]
        public void RefreshReloadsTheListFromTheDatabase()
        {
            LogIn();
            Store(Record("Gmail", "Email"));

            // The row was stored after the list first loaded, and refresh is what brings it onto
            // the screen.
            Assert.Contains("  1. Gmail", Run("refresh lsvSafeItem"));
        }

        [Fact]
        public void RowsStoredPlainAreEncryptedWhenTheListLoadsAndOpenForEdit()
        {
            // Bank leaves isEncrypt unset, so the test covers that case as well as a row marked N.
            Store(new SafeData { name = "Gmail", password = "secret", type = "Email", isEncrypt = "N" },
                new SafeData { name = "Bank", password = "1234", type = "Money" });
            LogIn();

            Assert.Equal("1234", Shown(Run("tap lsvSafeItem 2"), "txtPassword"));
            Assert.Equal("secret", Shown(Run("click btnCancel", "tap lsvSafeItem 1"), "txtPassword"));
            SafeData[] records = Records();
            // Both rows end up marked Y and decrypt to their original text. So rows that were
            // stored plain are encrypted once, and the edit page shows them decrypted.
            Assert.All(records, row => Assert.Equal("Y", row.isEncrypt));
            Assert.Equal(new[] { "secret", "1234" }, records.Select(row => Security.Decrypt(row.password, Key)));
        }
    }
}
