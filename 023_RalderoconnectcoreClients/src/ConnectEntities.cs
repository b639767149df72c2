namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Formulare in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Formulare : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PersonID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TeilnahmeverlaufID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FormularvorlageID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DokumentID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Referenzzeitraum;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _EreignisID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AghBerichte> _AghBerichte = new System.Collections.ObjectModel.Collection<AghBerichte>();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ereignisse _Ereignis;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Formularvorlagen _Formularvorlage;
        
        /// <summary>
        /// Create a new Formulare object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="techDaten">Initial value of the TechDaten property.</param>
        /// <param name="referenzzeitraum">Initial value of the Referenzzeitraum property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Formulare CreateFormulare(int ID, TechDatenType techDaten, ZeitraumType referenzzeitraum)
        {
            Formulare formulare = new Formulare();
            formulare.ID = ID;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            formulare.TechDaten = techDaten;
            if ((referenzzeitraum == null))
            {
                throw new System.ArgumentNullException("referenzzeitraum");
            }
            formulare.Referenzzeitraum = referenzzeitraum;
            return formulare;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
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
        /// <summary>
        /// There are no comments for Property PersonID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PersonID
        {
            get
            {
                return this._PersonID;
            }
            set
            {
                this._PersonID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragID
        {
            get
            {
                return this._AuftragID;
            }
            set
            {
                this._AuftragID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property FormularvorlageID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FormularvorlageID
        {
            get
            {
                return this._FormularvorlageID;
            }
            set
            {
                this._FormularvorlageID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DokumentID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DokumentID
        {
            get
            {
                return this._DokumentID;
            }
            set
            {
                this._DokumentID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get
            {
                return this._Bemerkungen;
            }
            set
            {
                this._Bemerkungen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TechDaten is required.")]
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
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Referenzzeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Referenzzeitraum is required.")]
        public virtual ZeitraumType Referenzzeitraum
        {
            get
            {
                return this._Referenzzeitraum;
            }
            set
            {
                this._Referenzzeitraum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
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
        /// <summary>
        /// There are no comments for Property EreignisID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.Guid> EreignisID
        {
            get
            {
                return this._EreignisID;
            }
            set
            {
                this._EreignisID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AghBerichte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AghBerichte> AghBerichte
        {
            get
            {
                return this._AghBerichte;
            }
            set
            {
                this._AghBerichte = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ereignis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Ereignisse Ereignis
        {
            get
            {
                return this._Ereignis;
            }
            set
            {
                this._Ereignis = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase Person
        {
            get
            {
                return this._Person;
            }
            set
            {
                this._Person = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
        {
            get
            {
                return this._Teilnahmeverlauf;
            }
            set
            {
                this._Teilnahmeverlauf = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Formularvorlage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Formularvorlagen Formularvorlage
        {
            get
            {
                return this._Formularvorlage;
            }
            set
            {
                this._Formularvorlage = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for FormularvorlagenSingle in the schema.
    /// </summary>
    public partial class FormularvorlagenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Formularvorlagen>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Formulare> _Formulare;
        
        /// <summary>
        /// Initialize a new FormularvorlagenSingle object.
        /// </summary>
        public FormularvorlagenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new FormularvorlagenSingle object.
        /// </summary>
        public FormularvorlagenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new FormularvorlagenSingle object.
        /// </summary>
        public FormularvorlagenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Formularvorlagen> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Property Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        /// <summary>
        /// There are no comments for Property Formulare in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Formulare> Formulare
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Formulare == null))
                {
                    this._Formulare = this.Context.CreateQuery<Formulare>(this.GetPath("Formulare"));
                }
                return this._Formulare;
            }
        }
    }
    /// <summary>
    /// There are no comments for Formularvorlagen in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Formularvorlagen : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeitszeitraum;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Versionsnummer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstIntern;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DokumentID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Modus;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Hilfelink;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Formulare> _Formulare = new System.Collections.ObjectModel.Collection<Formulare>();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        /// <summary>
        /// Create a new Formularvorlagen object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        /// <param name="gültigkeitszeitraum">Initial value of the Gültigkeitszeitraum property.</param>
        /// <param name="techDaten">Initial value of the TechDaten property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Formularvorlagen CreateFormularvorlagen(int ID, string bezeichnung, ZeitraumType gültigkeitszeitraum, TechDatenType techDaten)
        {
            Formularvorlagen formularvorlagen = new Formularvorlagen();
            formularvorlagen.ID = ID;
            formularvorlagen.Bezeichnung = bezeichnung;
            if ((gültigkeitszeitraum == null))
            {
                throw new System.ArgumentNullException("gültigkeitszeitraum");
            }
            formularvorlagen.Gültigkeitszeitraum = gültigkeitszeitraum;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            formularvorlagen.TechDaten = techDaten;
            return formularvorlagen;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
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
        /// <summary>
        /// There are no comments for Property MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID
        {
            get
            {
                return this._MandantID;
            }
            set
            {
                this._MandantID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Beschreibung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// <summary>
        /// There are no comments for Property Gültigkeitszeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Gültigkeitszeitraum is required.")]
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
        /// <summary>
        /// There are no comments for Property Versionsnummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Versionsnummer
        {
            get
            {
                return this._Versionsnummer;
            }
            set
            {
                this._Versionsnummer = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IstIntern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstIntern
        {
            get
            {
                return this._IstIntern;
            }
            set
            {
                this._IstIntern = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DokumentID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DokumentID
        {
            get
            {
                return this._DokumentID;
            }
            set
            {
                this._DokumentID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Modus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Modus
        {
            get
            {
                return this._Modus;
            }
            set
            {
                this._Modus = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Hilfelink in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Hilfelink
        {
            get
            {
                return this._Hilfelink;
            }
            set
            {
                this._Hilfelink = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TechDaten is required.")]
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
        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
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
        /// <summary>
        /// There are no comments for Property Formulare in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Formulare> Formulare
        {
            get
            {
                return this._Formulare;
            }
            set
            {
                this._Formulare = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for FunktionenSingle in the schema.
    /// </summary>
    public partial class FunktionenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Funktionen>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MitgliederFunktionen> _Mitglieder;
        
        /// <summary>
        /// Initialize a new FunktionenSingle object.
        /// </summary>
        public FunktionenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new FunktionenSingle object.
        /// </summary>
        public FunktionenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new FunktionenSingle object.
        /// </summary>
        public FunktionenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Funktionen> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Property Mitglieder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MitgliederFunktionen> Mitglieder
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitglieder == null))
                {
                    this._Mitglieder = this.Context.CreateQuery<MitgliederFunktionen>(this.GetPath("Mitglieder"));
                }
                return this._Mitglieder;
            }
        }
    }
    /// <summary>
    /// There are no comments for Funktionen in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Funktionen : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LsbNr;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<MitgliederFunktionen> _Mitglieder = new System.Collections.ObjectModel.Collection<MitgliederFunktionen>();
        
        /// <summary>
        /// Create a new Funktionen object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Funktionen CreateFunktionen(int ID, string bezeichnung)
        {
            Funktionen funktionen = new Funktionen();
            funktionen.ID = ID;
            funktionen.Bezeichnung = bezeichnung;
            return funktionen;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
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
        /// <summary>
        /// There are no comments for Property LsbNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LsbNr
        {
            get
            {
                return this._LsbNr;
            }
            set
            {
                this._LsbNr = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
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
        /// <summary>
        /// There are no comments for Property Mitglieder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<MitgliederFunktionen> Mitglieder
        {
            get
            {
                return this._Mitglieder;
            }
            set
            {
                this._Mitglieder = value;
            }
        }
    }
}
