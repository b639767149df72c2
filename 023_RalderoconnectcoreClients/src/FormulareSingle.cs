#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{

    /// <summary>
    /// There are no comments for Formulare in the schema.
    /// </summary>
    public class FormulareSingle : Microsoft.OData.Client.DataServiceQuerySingle<Formulare>
    {
        /// <summary>
        /// Initialize a new FormulareSingle object.
        /// </summary>
        public FormulareSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FormulareSingle object.
        /// </summary>
        public FormulareSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FormulareSingle object.
        /// </summary>
        public FormulareSingle(Microsoft.OData.Client.DataServiceQuerySingle<Formulare> query)
            : base(query)
        {
        }
        /// <summary>
        /// There are no comments for Property AghBerichte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AghBerichte> _AghBerichte;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AghBerichte> AghBerichte
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AghBerichte == null))
                {
                    this._AghBerichte = this.Context.CreateQuery<AghBerichte>(this.GetPath("AghBerichte"));
                }
                return this._AghBerichte;
            }
        }
        /// <summary>
        /// There are no comments for Property Ereignis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisseSingle _Ereignis;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisseSingle Ereignis
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ereignis == null))
                {
                    this._Ereignis = new EreignisseSingle(this.Context, this.GetPath("Ereignis"));
                }
                return this._Ereignis;
            }
        }
        /// <summary>
        /// There are no comments for Property Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, this.GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
        /// <summary>
        /// There are no comments for Property Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null))
                {
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }
        /// <summary>
        /// There are no comments for Property Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        /// <summary>
        /// There are no comments for Property Formularvorlage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FormularvorlagenSingle _Formularvorlage;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FormularvorlagenSingle Formularvorlage
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Formularvorlage == null))
                {
                    this._Formularvorlage = new FormularvorlagenSingle(this.Context, this.GetPath("Formularvorlage"));
                }
                return this._Formularvorlage;
            }
        }
    }
}
#pragma warning restore 1591
