namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.KeyAttribute("Provider", "ProviderUserId")]
    public class ExternalProviders : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ExternalProviders CreateExternalProviders(string provider, string providerUserId, int userID, string createdBy, User user)
        {
            ExternalProviders externalProviders = new ExternalProviders();
            externalProviders.Provider = provider;
            externalProviders.ProviderUserId = providerUserId;
            externalProviders.UserID = userID;
            externalProviders.CreatedBy = createdBy;
            if ((user == null))
            {
                throw new System.ArgumentNullException("user");
            }
            externalProviders.User = user;
            return externalProviders;
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Provider;

        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Provider is required.")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Provider
        {
            get
            {
                return this._Provider;
            }
            set
            {
                this._Provider = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ProviderUserId;

        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ProviderUserId is required.")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ProviderUserId
        {
            get
            {
                return this._ProviderUserId;
            }
            set
            {
                this._ProviderUserId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _UserID;

        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="UserID is required.")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _CreateDate;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> CreateDate
        {
            get
            {
                return this._CreateDate;
            }
            set
            {
                this._CreateDate = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CreatedBy;

        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="CreatedBy is required.")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                this._CreatedBy = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften
        {
            get
            {
                return this._Eigenschaften;
            }
            set
            {
                this._Eigenschaften = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private User _User;

        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="User is required.")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    }
}
