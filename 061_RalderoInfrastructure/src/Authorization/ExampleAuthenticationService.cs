/*
 * Checks a username and clear-text password against a fixed, static in-memory list of two users,
 * each stored with a SHA-256 hash of the password plus the username. AuthenticateUser throws
 * UnauthorizedAccessException when no entry matches. Logout clears the authenticated flag, while
 * ActiveUser, IsAdmin and ShowLoginDialog throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Raldero.Infrastructure.Authorization
{
    internal class ExampleAuthenticationService : IAuthenticationService
    {
        private bool _IsAuthenticated;

        private static readonly List<InternalUserData> _users = new List<InternalUserData>
        {
            new InternalUserData("Anna", "anna@example.com", "<password-hash-placeholder-1>", new [] {"Administrators"}),
            new InternalUserData("Ben", "ben@example.com", "<password-hash-placeholder-2>", new string[] {}),
        };

        ILoginDialogData IAuthenticationService.AuthenticateUser(string username, string clearTextPassword)
        {
            // A user matches only if the name is equal under case-sensitive ordinal comparison and
            // the stored hash equals one computed with that user's own name as salt; a hash is
            // computed for each entry compared.
            var user = _users.FirstOrDefault(u => u.Username.Equals(username) && u.HashedPassword.Equals(CalculateHash(clearTextPassword, u.Username)));

            if (user == null)
                throw new UnauthorizedAccessException("Zugriff verweigert. Ihr Anmeldedaten konnten nicht verifiziert werden.");

            return null;
        }

        public ILoginDialogData ActiveUser => throw new System.NotSupportedException();

        ILoginDialogData IAuthenticationService.ShowLoginDialog(ILoginDialogData LoginData)
        {
            throw new System.NotSupportedException("Eigenen AuthenticationService schreiben. Dies ist nur eine Beispielklasse.");
        }

        bool IAuthenticationService.IsAuthenticated => _IsAuthenticated;

        public bool IsAdmin => throw new System.NotSupportedException();

        public void Logout()
        {
            _IsAuthenticated = false;
        }

        /// <summary>
        /// Appends the salt to the password, encodes the result as UTF-8, hashes it with SHA-256
        /// and returns the result as Base64. For example, password "pw" and user "Anna" hash the
        /// bytes of "pwAnna", giving a 44-character string.
        /// </summary>
        private string CalculateHash(string clearTextPassword, string salt)
        {
            byte[] b = Encoding.UTF8.GetBytes(clearTextPassword + salt);
            SHA256Managed shA256Managed = new SHA256Managed();
            return Convert.ToBase64String(shA256Managed.ComputeHash(b));
        }


        private class InternalUserData
        {
            public InternalUserData(string username, string email, string hashedPassword, string[] roles)
            {
                Username = username;
                Email = email;
                HashedPassword = hashedPassword;
                Roles = roles;
            }

            public string Username { get; private set; }

            public string Email { get; private set; }

            public string HashedPassword { get; private set; }

            public string[] Roles { get; private set; }
        }
    }
}
