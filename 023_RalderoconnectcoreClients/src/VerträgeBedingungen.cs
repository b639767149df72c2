namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Provides a representation of the "Raldero.connect.core.Clients.VerträgeBedingungen" EntityType as both a single result and single result query, allowing you to query the VerträgeBedingungen EntitySet with a singleton relative URI of "VerträgeBedingungen(key)".
    /// </summary>
    public class VerträgeBedingungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<VerträgeBedingungen>
    {
        /// <summary>
        /// Initialize a new VerträgeBedingungenSingle object.
        /// </summary>
        public VerträgeBedingungenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new VerträgeBedingungenSingle object.
        /// </summary>
        public VerträgeBedingungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new VerträgeBedingungenSingle object.
        /// </summary>
        public VerträgeBedingungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<VerträgeBedingungen> query) : 
                base(query)
        {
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
    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.VerträgeBedingungen in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VerträgeBedingungen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new VerträgeBedingungen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="beschreibung">Initial value of Beschreibung.</param>
        /// <param name="vertrag">Initial value of Vertrag.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VerträgeBedingungen CreateVerträgeBedingungen(int ID, string beschreibung, Verträge vertrag)
        {
            VerträgeBedingungen verträgeBedingungen = new VerträgeBedingungen();
            verträgeBedingungen.ID = ID;
            verträgeBedingungen.Beschreibung = beschreibung;
            if ((vertrag == null))
            {
                throw new System.ArgumentNullException("vertrag");
            }
            verträgeBedingungen.Vertrag = vertrag;
            return verträgeBedingungen;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VertragsNr;

        /// <summary>
        /// There are no comments for VertragsNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VertragsNr
        {
            get
            {
                return this._VertragsNr;
            }
            set
            {
                this._VertragsNr = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;

        /// <summary>
        /// There are no comments for Beschreibung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Beschreibung is required.")]
        public virtual string Beschreibung
        {
            get
            {
                return this._Beschreibung;
            }
            set
            {
                this._Beschreibung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeitszeitraum;

        /// <summary>
        /// There are no comments for Gültigkeitszeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Gültigkeitszeitraum
        {
            get
            {
                return this._Gültigkeitszeitraum;
            }
            set
            {
                this._Gültigkeitszeitraum = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VertragVersion;

        /// <summary>
        /// There are no comments for VertragVersion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VertragVersion
        {
            get
            {
                return this._VertragVersion;
            }
            set
            {
                this._VertragVersion = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Verträge _Vertrag;

        /// <summary>
        /// There are no comments for Vertrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vertrag is required.")]
        public virtual Verträge Vertrag
        {
            get
            {
                return this._Vertrag;
            }
            set
            {
                this._Vertrag = value;
            }
        }
    }
}
