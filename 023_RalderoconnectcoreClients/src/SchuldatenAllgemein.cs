namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Es gibt keine Dokumentation zu Elementen, die nicht vorhanden sind.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SchuldatenAllgemein : SchuldatenBase
    {
        /// <summary>
        /// Create a new SchuldatenAllgemein object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="schuldatenTeilnehmerID">Initial value of SchuldatenTeilnehmerID.</param>
        /// <param name="schuldaten">Initial value of Schuldaten.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static SchuldatenAllgemein CreateSchuldatenAllgemein(int ID, string bezeichnung, int schuldatenTeilnehmerID, Schuldaten schuldaten)
        {
            SchuldatenAllgemein schuldatenAllgemein = new SchuldatenAllgemein();
            schuldatenAllgemein.ID = ID;
            schuldatenAllgemein.Bezeichnung = bezeichnung;
            schuldatenAllgemein.SchuldatenTeilnehmerID = schuldatenTeilnehmerID;
            if ((schuldaten == null))
            {
                throw new System.ArgumentNullException("schuldaten");
            }
            schuldatenAllgemein.Schuldaten = schuldaten;
            return schuldatenAllgemein;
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
        /// There are no comments for Property Abschlussklasse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Abschlussklasse
        {
            get
            {
                return this._Abschlussklasse;
            }
            set
            {
                this._Abschlussklasse = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Lehrer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Lehrer
        {
            get
            {
                return this._Lehrer;
            }
            set
            {
                this._Lehrer = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Klasse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Klasse
        {
            get
            {
                return this._Klasse;
            }
            set
            {
                this._Klasse = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Gruppe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Gruppe
        {
            get
            {
                return this._Gruppe;
            }
            set
            {
                this._Gruppe = value;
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
        /// There are no comments for Property _Abschlussklasse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Abschlussklasse;
        /// <summary>
        /// There are no comments for Property _Lehrer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Lehrer;
        /// <summary>
        /// There are no comments for Property _Klasse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Klasse;
        /// <summary>
        /// There are no comments for Property _Gruppe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Gruppe;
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
    public class SchuldatenAllgemeinSingle : Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenAllgemein>
    {
        /// <summary>
        /// Initialize a new FCSubjekte.SchuldatenAllgemeinSingle instance.
        /// </summary>
        public SchuldatenAllgemeinSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new FCSubjekte.SchuldatenAllgemeinSingle instance.
        /// </summary>
        public SchuldatenAllgemeinSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new FCSubjekte.SchuldatenAllgemeinSingle instance.
        /// </summary>
        public SchuldatenAllgemeinSingle(Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenAllgemein> query) : 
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
