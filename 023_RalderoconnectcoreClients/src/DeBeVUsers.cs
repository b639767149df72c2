using Microsoft.OData.Client;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.Key("UserID")]
    public class DeBeVUsers : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Primitive Properties
        /// <summary>
        /// There are no comments for UserID in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "UserID is required.")]
        public virtual int UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                this._UserID = value;
            }
        }
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _UserID;
        /// <summary>
        /// There are no comments for Password in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Password is required.")]
        public virtual string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                this._Password = value;
            }
        }
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Password;
        /// <summary>
        /// There are no comments for Username in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Username is required.")]
        public virtual string Username
        {
            get
            {
                return this._Username;
            }
            set
            {
                this._Username = value;
            }
        }
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Username;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
        {
            get
            {
                return this._TechDaten;
            }
            set
            {
                this._TechDaten = value;
            }
        }
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        #endregion
        #region Factory Method
        /// <summary>
        /// Create a new DeBeVUsers object.
        /// </summary>
        /// <param name="userID">Initial value of UserID.</param>
        /// <param name="password">Initial value of Password.</param>
        /// <param name="username">Initial value of Username.</param>
        /// <param name="user">Initial value of User.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static DeBeVUsers CreateDeBeVUsers(int userID, string password, string username, User user)
        {
            DeBeVUsers deBeVUsers = new DeBeVUsers();
            deBeVUsers.UserID = userID;
            deBeVUsers.Password = password;
            deBeVUsers.Username = username;
            if ((user == null))
            {
                throw new global::System.ArgumentNullException("user");
            }
            deBeVUsers.User = user;
            return deBeVUsers;
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for User in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "User is required.")]
        public virtual User User
        {
            get
            {
                return this._User;
            }
            set
            {
                this._User = value;
            }
        }
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private User _User;
        #endregion
    }
}
