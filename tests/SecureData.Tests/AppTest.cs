using System;
using System.IO;
using System.Linq;
using FormsHost;
using SecureData;
using SecureData.Entity;
using SQLite;
using Xunit;

// The app keeps static state (Application.Current, MessagingCenter), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecureData.Tests
{
    /// <summary>
    /// Each test gets its own empty data folder and drives the app through FormsHost as a person
    /// types into it.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected const string Key = "ENCRYPTION_KEY_PLACEHOLDER";
        protected const string PassCode = "123456";

        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "SecureData.Tests." + Guid.NewGuid().ToString("N"));
        protected Host Host;

        protected AppTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataFolder);
            Directory.CreateDirectory(dataFolder);
        }

        protected string Start()
        {
            Host?.Dispose();
            Host = new Host(() => new App());
            return Host.Screen;
        }

        /// <summary>Runs the command lines; returns the screen after the last.</summary>
        protected string Run(params string[] lines)
        {
            string shown = null;
            foreach (string line in lines)
                shown = Host.Run(line);
            return shown;
        }

        /// <summary>Starts with a registered user and logs in; returns the screen of MainPage.</summary>
        protected string LogIn()
        {
            Store(new User { userName = "AdminUser", passCode = Security.Encrypt(PassCode, Key), isEncrypt = "Y" });
            Start();
            return Run("type txtLoginPassCode " + PassCode, "click btnLogin");
        }

        protected SQLiteConnection Database()
        {
            SQLiteConnection database = new SQLiteConnection(Path.Combine(dataFolder, "SafeDataTmp.db3"));
            database.CreateTable<User>();
            database.CreateTable<SafeData>();
            return database;
        }

        /// <summary>Stores rows by other means than the app.</summary>
        protected void Store(params object[] rows)
        {
            using (SQLiteConnection database = Database())
                database.InsertAll(rows);
        }

        protected SafeData[] Records()
        {
            using (SQLiteConnection database = Database())
                return database.Table<SafeData>().OrderBy(row => row.id).ToArray();
        }

        protected User[] Users()
        {
            using (SQLiteConnection database = Database())
                return database.Table<User>().ToArray();
        }

        protected static SafeData Record(string name, string type, string password = "secret")
        {
            return new SafeData { name = name, desc = name + " desc", userName = "me", password = Security.Encrypt(password, Key), type = type, note = "note", isEncrypt = "Y" };
        }

        /// <summary>The text that the screen shows for the view of that name.</summary>
        protected static string Shown(string screen, string name)
        {
            string line = screen.Split('\n').Select(text => text.TrimEnd('\r')).FirstOrDefault(text => text.Split(' ').ElementAtOrDefault(1)?.TrimEnd(':') == name);
            Assert.True(line != null, name + " is not on the screen:\n" + screen);
            int colon = line.IndexOf(": ");
            return colon < 0 ? "" : line.Substring(colon + 2);
        }

        public void Dispose()
        {
            Host?.Dispose();
            try
            {
                Directory.Delete(dataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
