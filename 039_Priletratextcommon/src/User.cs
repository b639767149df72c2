/*
 * Plain holder of a user's ID, name and global-admin flag as public fields.
 */
namespace Priletra.text.common
{
    public class User
    {
        public int ID;
        public string Username;
        public bool IsGlobalAdmin;
    }
}
