namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.connect.DataServices.Lehrmittel in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class Lehrmittel : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Lehrmittel object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Lehrmittel CreateLehrmittel(int ID, string bezeichnung, TechDatenType techDaten)
        {
            Lehrmittel LehrmittelItem = new Lehrmittel();
            LehrmittelItem.ID = ID;
            LehrmittelItem.Bezeichnung = bezeichnung;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            LehrmittelItem.TechDaten = techDaten;
            return LehrmittelItem;
        }
        private int _ID;
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private System.Nullable<int> _MandantID;
        /// <summary>
        /// There are no comments for MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private System.Nullable<int> _Art;
        /// <summary>
        /// There are no comments for Art in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Art
        {
            get
            {
                return this._Art;
            }
            set
            {
                this._Art = value;
            }
        }
        private System.Nullable<bool> _InGe;
        /// <summary>
        /// There are no comments for InGe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> InGe
        {
            get
            {
                return this._InGe;
            }
            set
            {
                this._InGe = value;
            }
        }
        private System.Nullable<int> _InGeSchlüssel;
        /// <summary>
        /// There are no comments for InGeSchlüssel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> InGeSchlüssel
        {
            get
            {
                return this._InGeSchlüssel;
            }
            set
            {
                this._InGeSchlüssel = value;
            }
        }
        private string _InGeKursarten;
        /// <summary>
        /// There are no comments for InGeKursarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string InGeKursarten
        {
            get
            {
                return this._InGeKursarten;
            }
            set
            {
                this._InGeKursarten = value;
            }
        }
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private string _Ausgabe;
        /// <summary>
        /// There are no comments for Ausgabe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Ausgabe
        {
            get
            {
                return this._Ausgabe;
            }
            set
            {
                this._Ausgabe = value;
            }
        }
        private string _Hersteller;
        /// <summary>
        /// There are no comments for Hersteller in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Hersteller
        {
            get
            {
                return this._Hersteller;
            }
            set
            {
                this._Hersteller = value;
            }
        }
        private string _Kategorie;
        /// <summary>
        /// There are no comments for Kategorie in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kategorie
        {
            get
            {
                return this._Kategorie;
            }
            set
            {
                this._Kategorie = value;
            }
        }
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private System.Collections.ObjectModel.Collection<AuftraegeLehrmittel> _AuftraegeLehrmittel = new System.Collections.ObjectModel.Collection<AuftraegeLehrmittel>();
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrmittel.AuftraegeLehrmittel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeLehrmittel> AuftraegeLehrmittel
        {
            get
            {
                return this._AuftraegeLehrmittel;
            }
            set
            {
                this._AuftraegeLehrmittel = value;
            }
        }
        private Mandanten _Mandant;
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrmittel.Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    /// Class representing the return output of an OData query
    /// </summary>
    public class LehrpläneSingle : Microsoft.OData.Client.DataServiceQuerySingle<Lehrpläne>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Referenznummern> _Referenznummern;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BausteineTn> _BausteineTn;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<LehrpläneInhalte> _Inhalte;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Unterrichte> _Unterrichte;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Berichtshefte> _Berichtshefte;

        /// <summary>
        /// Initializes a new 'LehrpläneSingle' class.
        /// </summary>
        /// <param name="context">The context for the DataServiceQuery.</param>
        /// <param name="path">The path for the DataServiceQuery.</param>
        public LehrpläneSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new 'LehrpläneSingle' class.
        /// </summary>
        /// <param name="context">The context for the DataServiceQuery.</param>
        /// <param name="path">The path for the DataServiceQuery.</param>
        /// <param name="isComposable">Value indicating whether the DataServiceQuery is composable.</param>
        public LehrpläneSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new 'LehrpläneSingle' class.
        /// </summary>
        /// <param name="query">The query to use as the source of this query's path.</param>
        public LehrpläneSingle(Microsoft.OData.Client.DataServiceQuerySingle<Lehrpläne> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Referenznummern> Referenznummern
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Referenznummern == null))
                {
                    this._Referenznummern = this.Context.CreateQuery<Referenznummern>(this.GetPath("Referenznummern"));
                }
                return this._Referenznummern;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BausteineTn> BausteineTn
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BausteineTn == null))
                {
                    this._BausteineTn = this.Context.CreateQuery<BausteineTn>(this.GetPath("BausteineTn"));
                }
                return this._BausteineTn;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LehrpläneInhalte> Inhalte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Inhalte == null))
                {
                    this._Inhalte = this.Context.CreateQuery<LehrpläneInhalte>(this.GetPath("Inhalte"));
                }
                return this._Inhalte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Unterrichte> Unterrichte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterrichte == null))
                {
                    this._Unterrichte = this.Context.CreateQuery<Unterrichte>(this.GetPath("Unterrichte"));
                }
                return this._Unterrichte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Berichtshefte> Berichtshefte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berichtshefte == null))
                {
                    this._Berichtshefte = this.Context.CreateQuery<Berichtshefte>(this.GetPath("Berichtshefte"));
                }
                return this._Berichtshefte;
            }
        }
    }

    /// <summary>
    /// There are no comments for Priletra.connect.DataServices.Lehrpläne in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class Lehrpläne : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Lehrpläne object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Lehrpläne CreateLehrpläne(int ID, string bezeichnung)
        {
            Lehrpläne LehrpläneItem = new Lehrpläne();
            LehrpläneItem.ID = ID;
            LehrpläneItem.Bezeichnung = bezeichnung;
            return LehrpläneItem;
        }
        private int _ID;
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private System.Nullable<int> _MandantID;
        /// <summary>
        /// There are no comments for MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private string _Kategorie;
        /// <summary>
        /// There are no comments for Kategorie in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kategorie
        {
            get
            {
                return this._Kategorie;
            }
            set
            {
                this._Kategorie = value;
            }
        }
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private RelativerZeitraumType _Zeitraum;
        /// <summary>
        /// There are no comments for Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RelativerZeitraumType Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }
        private string _Lernziel;
        /// <summary>
        /// There are no comments for Lernziel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Lernziel
        {
            get
            {
                return this._Lernziel;
            }
            set
            {
                this._Lernziel = value;
            }
        }
        private string _Bemerkungen;
        /// <summary>
        /// There are no comments for Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private string _Eigenschaften;
        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
        /// </summary>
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
        private Mandanten _Mandant;
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrpläne.Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private System.Collections.ObjectModel.Collection<Referenznummern> _Referenznummern = new System.Collections.ObjectModel.Collection<Referenznummern>();
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrpläne.Referenznummern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Referenznummern> Referenznummern
        {
            get
            {
                return this._Referenznummern;
            }
            set
            {
                this._Referenznummern = value;
            }
        }
        private System.Collections.ObjectModel.Collection<BausteineTn> _BausteineTn = new System.Collections.ObjectModel.Collection<BausteineTn>();
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrpläne.BausteineTn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<BausteineTn> BausteineTn
        {
            get
            {
                return this._BausteineTn;
            }
            set
            {
                this._BausteineTn = value;
            }
        }
        private System.Collections.ObjectModel.Collection<LehrpläneInhalte> _Inhalte = new System.Collections.ObjectModel.Collection<LehrpläneInhalte>();
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrpläne.Inhalte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<LehrpläneInhalte> Inhalte
        {
            get
            {
                return this._Inhalte;
            }
            set
            {
                this._Inhalte = value;
            }
        }
        private System.Collections.ObjectModel.Collection<Unterrichte> _Unterrichte = new System.Collections.ObjectModel.Collection<Unterrichte>();
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrpläne.Unterrichte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Unterrichte> Unterrichte
        {
            get
            {
                return this._Unterrichte;
            }
            set
            {
                this._Unterrichte = value;
            }
        }
        private System.Collections.ObjectModel.Collection<Berichtshefte> _Berichtshefte = new System.Collections.ObjectModel.Collection<Berichtshefte>();
        /// <summary>
        /// There are no comments for Priletra.connect.DataServices.Lehrpläne.Berichtshefte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Berichtshefte> Berichtshefte
        {
            get
            {
                return this._Berichtshefte;
            }
            set
            {
                this._Berichtshefte = value;
            }
        }
    }
    /// <summary>
    /// Class representing the return output of an OData query
    /// </summary>
    public class LehrpläneAusbildungsbausteineSingle : Microsoft.OData.Client.DataServiceQuerySingle<LehrpläneAusbildungsbausteine>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Referenznummern> _Referenznummern;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BausteineTn> _BausteineTn;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<LehrpläneInhalte> _Inhalte;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Unterrichte> _Unterrichte;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Berichtshefte> _Berichtshefte;

        /// <summary>
        /// Initializes a new 'LehrpläneAusbildungsbausteineSingle' class.
        /// </summary>
        /// <param name="context">The context for the DataServiceQuery.</param>
        /// <param name="path">The path for the DataServiceQuery.</param>
        public LehrpläneAusbildungsbausteineSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new 'LehrpläneAusbildungsbausteineSingle' class.
        /// </summary>
        /// <param name="context">The context for the DataServiceQuery.</param>
        /// <param name="path">The path for the DataServiceQuery.</param>
        /// <param name="isComposable">Value indicating whether the DataServiceQuery is composable.</param>
        public LehrpläneAusbildungsbausteineSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new 'LehrpläneAusbildungsbausteineSingle' class.
        /// </summary>
        /// <param name="query">The query to use as the source of this query's path.</param>
        public LehrpläneAusbildungsbausteineSingle(Microsoft.OData.Client.DataServiceQuerySingle<LehrpläneAusbildungsbausteine> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Referenznummern> Referenznummern
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Referenznummern == null))
                {
                    this._Referenznummern = this.Context.CreateQuery<Referenznummern>(this.GetPath("Referenznummern"));
                }
                return this._Referenznummern;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BausteineTn> BausteineTn
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BausteineTn == null))
                {
                    this._BausteineTn = this.Context.CreateQuery<BausteineTn>(this.GetPath("BausteineTn"));
                }
                return this._BausteineTn;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LehrpläneInhalte> Inhalte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Inhalte == null))
                {
                    this._Inhalte = this.Context.CreateQuery<LehrpläneInhalte>(this.GetPath("Inhalte"));
                }
                return this._Inhalte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Unterrichte> Unterrichte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterrichte == null))
                {
                    this._Unterrichte = this.Context.CreateQuery<Unterrichte>(this.GetPath("Unterrichte"));
                }
                return this._Unterrichte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Berichtshefte> Berichtshefte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berichtshefte == null))
                {
                    this._Berichtshefte = this.Context.CreateQuery<Berichtshefte>(this.GetPath("Berichtshefte"));
                }
                return this._Berichtshefte;
            }
        }
    }

    /// <summary>
    /// There are no comments for Priletra.connect.DataServices.LehrpläneAusbildungsbausteine in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class LehrpläneAusbildungsbausteine : Lehrpläne
    {
        /// <summary>
        /// Create a new LehrpläneAusbildungsbausteine object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static LehrpläneAusbildungsbausteine CreateLehrpläneAusbildungsbausteine(int ID, string bezeichnung)
        {
            LehrpläneAusbildungsbausteine LehrpläneAusbildungsbausteineItem = new LehrpläneAusbildungsbausteine();
            LehrpläneAusbildungsbausteineItem.ID = ID;
            LehrpläneAusbildungsbausteineItem.Bezeichnung = bezeichnung;
            return LehrpläneAusbildungsbausteineItem;
        }
        private string _Berufsbezeichnung;
        /// <summary>
        /// There are no comments for Berufsbezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Berufsbezeichnung
        {
            get
            {
                return this._Berufsbezeichnung;
            }
            set
            {
                this._Berufsbezeichnung = value;
            }
        }
        private string _StellungGesamtausbildung;
        /// <summary>
        /// There are no comments for StellungGesamtausbildung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StellungGesamtausbildung
        {
            get
            {
                return this._StellungGesamtausbildung;
            }
            set
            {
                this._StellungGesamtausbildung = value;
            }
        }
        private System.Nullable<int> _Ausbildungsjahr;
        /// <summary>
        /// There are no comments for Ausbildungsjahr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Ausbildungsjahr
        {
            get
            {
                return this._Ausbildungsjahr;
            }
            set
            {
                this._Ausbildungsjahr = value;
            }
        }
        private string _Anwendungsbereich;
        /// <summary>
        /// There are no comments for Anwendungsbereich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Anwendungsbereich
        {
            get
            {
                return this._Anwendungsbereich;
            }
            set
            {
                this._Anwendungsbereich = value;
            }
        }
    }
    /// <summary>
    /// Class representing the return output of an OData query
    /// </summary>
    public class LehrpläneInhalteSingle : Microsoft.OData.Client.DataServiceQuerySingle<LehrpläneInhalte>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BausteineTnAbschnitte> _BausteineTnAbschnitte;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KompetenzenSingle _Kompetenz;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LehrpläneSingle _Lehrplan;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UnterrichteInhalte> _UnterrichteInhalte;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BerichtshefteEinträgeTexte> _BerichtshefteEinträgeTexte;

        /// <summary>
        /// Initializes a new 'LehrpläneInhalteSingle' class.
        /// </summary>
        /// <param name="context">The context for the DataServiceQuery.</param>
        /// <param name="path">The path for the DataServiceQuery.</param>
        public LehrpläneInhalteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new 'LehrpläneInhalteSingle' class.
        /// </summary>
        /// <param name="context">The context for the DataServiceQuery.</param>
        /// <param name="path">The path for the DataServiceQuery.</param>
        /// <param name="isComposable">Value indicating whether the DataServiceQuery is composable.</param>
        public LehrpläneInhalteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new 'LehrpläneInhalteSingle' class.
        /// </summary>
        /// <param name="query">The query to use as the source of this query's path.</param>
        public LehrpläneInhalteSingle(Microsoft.OData.Client.DataServiceQuerySingle<LehrpläneInhalte> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BausteineTnAbschnitte> BausteineTnAbschnitte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BausteineTnAbschnitte == null))
                {
                    this._BausteineTnAbschnitte = this.Context.CreateQuery<BausteineTnAbschnitte>(this.GetPath("BausteineTnAbschnitte"));
                }
                return this._BausteineTnAbschnitte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KompetenzenSingle Kompetenz
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kompetenz == null))
                {
                    this._Kompetenz = new KompetenzenSingle(this.Context, this.GetPath("Kompetenz"));
                }
                return this._Kompetenz;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LehrpläneSingle Lehrplan
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Lehrplan == null))
                {
                    this._Lehrplan = new LehrpläneSingle(this.Context, this.GetPath("Lehrplan"));
                }
                return this._Lehrplan;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UnterrichteInhalte> UnterrichteInhalte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UnterrichteInhalte == null))
                {
                    this._UnterrichteInhalte = this.Context.CreateQuery<UnterrichteInhalte>(this.GetPath("UnterrichteInhalte"));
                }
                return this._UnterrichteInhalte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BerichtshefteEinträgeTexte> BerichtshefteEinträgeTexte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BerichtshefteEinträgeTexte == null))
                {
                    this._BerichtshefteEinträgeTexte = this.Context.CreateQuery<BerichtshefteEinträgeTexte>(this.GetPath("BerichtshefteEinträgeTexte"));
                }
                return this._BerichtshefteEinträgeTexte;
            }
        }
    }
}
