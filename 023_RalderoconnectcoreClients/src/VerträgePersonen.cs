namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Provides a representation of the "Raldero.connect.core.Clients.VerträgePersonen" EntityType as both a single result and single result query, allowing you to query the VerträgePersonen EntitySet with a singleton relative URI of "VerträgePersonen(key)".
    /// </summary>
    public class VerträgePersonenSingle : Microsoft.OData.Client.DataServiceQuerySingle<VerträgePersonen>
    {
        /// <summary>
        /// Initialize a new VerträgePersonenSingle object.
        /// </summary>
        public VerträgePersonenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new VerträgePersonenSingle object.
        /// </summary>
        public VerträgePersonenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new VerträgePersonenSingle object.
        /// </summary>
        public VerträgePersonenSingle(Microsoft.OData.Client.DataServiceQuerySingle<VerträgePersonen> query) : 
                base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;

        /// <summary>
        /// Get the value of the Person singleton by appending a Person segment to the path.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null))
                {
                    this._Person = new Raldero.connect.core.Clients.PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }

                return this._Person;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VerträgeSingle _Vertrag;

        /// <summary>
        /// Get the value of the Vertrag singleton by appending a Vertrag segment to the path.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VerträgeSingle Vertrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vertrag == null))
                {
                    this._Vertrag = new Raldero.connect.core.Clients.VerträgeSingle(this.Context, this.GetPath("Vertrag"));
                }

                return this._Vertrag;
            }
        }
    }
}
