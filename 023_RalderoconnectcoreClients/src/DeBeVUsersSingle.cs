using System.CodeDom.Compiler;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Represents a query for realized entities of type DeBeVUsers.
    /// </summary>
    public class DeBeVUsersSingle : Microsoft.OData.Client.DataServiceQuerySingle<DeBeVUsers>
    {
        /// <summary>
        /// Initializes a new DeBeVUsersSingle object.
        /// </summary>
        public DeBeVUsersSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new DeBeVUsersSingle object.
        /// </summary>
        public DeBeVUsersSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new DeBeVUsersSingle object.
        /// </summary>
        public DeBeVUsersSingle(Microsoft.OData.Client.DataServiceQuerySingle<DeBeVUsers> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Entity.DeBeVUsers.User in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UserSingle _User;
    }
}
