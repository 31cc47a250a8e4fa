/*
 * Holds login input; UserHelper.Login sets ID, or 0 when no row matches.
 */
namespace NChat.Common
{
    public class User
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
    }
}
