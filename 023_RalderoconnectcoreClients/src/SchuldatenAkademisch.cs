namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Es gibt keine Dokumentation zu Elementen, die nicht vorhanden sind.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SchuldatenAkademisch : SchuldatenBase
    {
        /// <summary>
        /// Create a new SchuldatenAkademisch object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="schuldatenTeilnehmerID">Initial value of SchuldatenTeilnehmerID.</param>
        /// <param name="schuldaten">Initial value of Schuldaten.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static SchuldatenAkademisch CreateSchuldatenAkademisch(int ID, string bezeichnung, int schuldatenTeilnehmerID, Schuldaten schuldaten)
        {
            SchuldatenAkademisch schuldatenAkademisch = new SchuldatenAkademisch();
            schuldatenAkademisch.ID = ID;
            schuldatenAkademisch.Bezeichnung = bezeichnung;
            schuldatenAkademisch.SchuldatenTeilnehmerID = schuldatenTeilnehmerID;
            if ((schuldaten == null))
            {
                throw new System.ArgumentNullException("schuldaten");
            }
            schuldatenAkademisch.Schuldaten = schuldaten;
            return schuldatenAkademisch;
        }
        /// <summary>
        /// There are no comments for Property SchuldatenTeilnehmerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="SchuldatenTeilnehmerID is required.")]
        public virtual int SchuldatenTeilnehmerID
        {
            get
            {
                return this._SchuldatenTeilnehmerID;
            }
            set
            {
                this._SchuldatenTeilnehmerID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AbschlussAkadGrad in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AbschlussAkadGrad
        {
            get
            {
                return this._AbschlussAkadGrad;
            }
            set
            {
                this._AbschlussAkadGrad = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Studiengang in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Studiengang
        {
            get
            {
                return this._Studiengang;
            }
            set
            {
                this._Studiengang = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Schuldaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Schuldaten is required.")]
        public virtual Schuldaten Schuldaten
        {
            get
            {
                return this._Schuldaten;
            }
            set
            {
                this._Schuldaten = value;
            }
        }
        /// <summary>
        /// There are no comments for Property _SchuldatenTeilnehmerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _SchuldatenTeilnehmerID;
        /// <summary>
        /// There are no comments for Property _AbschlussAkadGrad in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AbschlussAkadGrad;
        /// <summary>
        /// There are no comments for Property _Studiengang in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Studiengang;
        /// <summary>
        /// There are no comments for Property _Schuldaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Schuldaten _Schuldaten;
    }
    /// <summary>
    /// Query type that returns a single entity and defines the functions Schuldaten, Institut, Schulabschluss as composable.
    /// Supports the following strongly typed query methods and the standard LINQ methods when applicable:
    /// Expand.
    /// </summary>
    public class SchuldatenAkademischSingle : Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenAkademisch>
    {
        /// <summary>
        /// Initialize a new FCSubjekte.SchuldatenAkademischSingle instance.
        /// </summary>
        public SchuldatenAkademischSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new FCSubjekte.SchuldatenAkademischSingle instance.
        /// </summary>
        public SchuldatenAkademischSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new FCSubjekte.SchuldatenAkademischSingle instance.
        /// </summary>
        public SchuldatenAkademischSingle(Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenAkademisch> query) : 
                base(query)
        {
        }
        /// <summary>
        /// Get the Schuldaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SchuldatenSingle Schuldaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Schuldaten == null))
                {
                    this._Schuldaten = new SchuldatenSingle(this.Context, this.GetPath("Schuldaten"));
                }
                return this._Schuldaten;
            }
        }
        /// <summary>
        /// Get the Institut.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Institut
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Institut == null))
                {
                    this._Institut = new KontakteSingle(this.Context, this.GetPath("Institut"));
                }
                return this._Institut;
            }
        }
        /// <summary>
        /// Get the Schulabschluss.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SchulabschluesseSingle Schulabschluss
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Schulabschluss == null))
                {
                    this._Schulabschluss = new SchulabschluesseSingle(this.Context, this.GetPath("Schulabschluss"));
                }
                return this._Schulabschluss;
            }
        }
        /// <summary>
        /// There are no comments for Property _Schuldaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SchuldatenSingle _Schuldaten;
        /// <summary>
        /// There are no comments for Property _Institut in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Institut;
        /// <summary>
        /// There are no comments for Property _Schulabschluss in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SchulabschluesseSingle _Schulabschluss;
    }
}
