namespace Raldero.connect.core.Clients
{
    public class ExternalProvidersSingle : Microsoft.OData.Client.DataServiceQuerySingle<ExternalProviders>
    {
        public ExternalProvidersSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        public ExternalProvidersSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        public ExternalProvidersSingle(Microsoft.OData.Client.DataServiceQuerySingle<ExternalProviders> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UserSingle _User;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UserSingle User
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._User == null))
                {
                    this._User = new UserSingle(this.Context, this.GetPath("User"));
                }
                return this._User;
            }
        }
    }
}
