/*
 * Shared helpers: the one local database path that all pages open, and an OK label chosen from
 * StateData.language.
 */
using System;
using System.IO;
using Xamarin.Forms;
namespace SecureData
{
    public class Common
    {

        internal const string key = "YOUR_ENCRYPTION_KEY";
        private const string dbFileName = "SafeDataTmp.db3";
        public static string dbFilePath()
        {
            // The file sits in the local application data folder, so pages that open it all reach
            // the same database.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), dbFileName);
        }

        public static string getOKMessage()
        {
            // The match is exact and case-sensitive; any other language, null included, gets "OK".
            if (StateData.language == "Chinese")
            {
                return "确人";
            }
            else if (StateData.language == "English")
            {
                return "OK";
            }
            else if (StateData.language == "Myanmar")
            {
                return "ကောင်းပါပြီ";
            }
            else
            {
                return "OK";
            }
        }
    }
}
