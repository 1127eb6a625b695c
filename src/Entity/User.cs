/*
 * Row type mapped by sqlite-net to a table of users.
 */
using SQLite;

namespace SecureData.Entity
{
    public class User
    {
        /// <summary>
        /// userName is the primary key, so each name maps to at most one row.
        /// </summary>
        [PrimaryKey]
        public string userName { get; set; }
        public string passCode { get; set; }
        public string isEncrypt { get; set; }
    }
}
