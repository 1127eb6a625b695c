/*
 * Plain data holder that pairs a name string with a detail string.
 */
namespace SecureData.Entity
{
    public class NameDetailPair
    {
        public string name { get; set; }
        public string detail { get; set; }
    }
}
