/*
 * Row type mapped by sqlite-net to a table, where each row is one saved entry holding credentials,
 * a type, a note and its last update time.
 */
using System;
using SQLite;

namespace SecureData.Entity
{
    public class SafeData
    {
        /// <summary>
        /// SQLite assigns id on insert because of AutoIncrement.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
        public string type { get; set; }
        public DateTime lastUpdateDate { get; set; }
        public string note { get; set; }
        public string isEncrypt { get; set; }
    }
}
