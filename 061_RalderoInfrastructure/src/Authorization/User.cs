/*
 * Plain, mutable holder for a user's name, email and roles; the role array is stored as passed,
 * not copied.
 */
namespace Raldero.Infrastructure.Authorization
{
    public class User
    {
        public User(string username, string email, string[] roles)
        {
            Username = username;
            Email = email;
            Roles = roles;
        }

        public string Username { get; set; }

        public string Email { get; set; }

        public string[] Roles { get; set; }
    }
}
