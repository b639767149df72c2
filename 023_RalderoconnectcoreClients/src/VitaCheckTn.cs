using System;

namespace Raldero.connect.core.Clients
{
    #region Entities
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VitaCheckTn : EntryBase
    {
        #region Property definitions

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _VorlageID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VitaCheckTnKategorien> _Kategorien = new System.Collections.ObjectModel.Collection<VitaCheckTnKategorien>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagen _Vorlage;
        #endregion
        #region Factory method
    
        /// <summary>
        /// Create a new VitaCheckTn object.
        /// </summary>
        /// <param name="teilnahmeverlaufID">Initial value of the TeilnahmeverlaufID property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="teilnahmeverlauf">Initial value of the Teilnahmeverlauf property.</param>
        /// <param name="vorlage">Initial value of the Vorlage property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VitaCheckTn CreateVitaCheckTn(long ID, int teilnahmeverlaufID, string bezeichnung, Teilnahmeverlauf teilnahmeverlauf, VitaCheckVorlagen vorlage)
        {
            VitaCheckTn vitaCheckTn = new VitaCheckTn();
            vitaCheckTn.ID = ID;
            vitaCheckTn.TeilnahmeverlaufID = teilnahmeverlaufID;
            vitaCheckTn.Bezeichnung = bezeichnung;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            vitaCheckTn.Teilnahmeverlauf = teilnahmeverlauf;
            if ((vorlage == null))
            {
                throw new System.ArgumentNullException("vorlage");
            }
            vitaCheckTn.Vorlage = vorlage;
            return vitaCheckTn;
        }
        #endregion
        #region Properties
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> VorlageID
        {
            get
            {
                return this._VorlageID;
            }
            set
            {
                this._VorlageID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Bezeichnung is required.")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Teilnahmeverlauf is required.")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckTnKategorien> Kategorien
        {
            get
            {
                return this._Kategorien;
            }
            set
            {
                this._Kategorien = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Vorlage is required.")]
        public virtual VitaCheckVorlagen Vorlage
        {
            get
            {
                return this._Vorlage;
            }
            set
            {
                this._Vorlage = value;
            }
        }
        #endregion
    }
    #endregion
    
    /// <summary>
    /// Class to represent the query result for the navigate function to a single instance returning VitaCheckTnAktionen.
    /// </summary>
    public class VitaCheckTnAktionenSingle : Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckTnAktionen>
    {
        /// <summary>
        /// Initializes a new instance of the VitaCheckTnAktionenSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        public VitaCheckTnAktionenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckTnAktionenSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        /// <param name="isComposable">True if the query represented is composable; false if it is only updatable.</param>
        public VitaCheckTnAktionenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckTnAktionenSingle class.
        /// </summary>
        /// <param name="query">The query.</param>
        public VitaCheckTnAktionenSingle(Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckTnAktionen> query)
                    : base(query)
        {
        }

        /// <summary>
        /// There are no comments for Kategorie in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckTnKategorienSingle Kategorie
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kategorie == null))
                {
                    this._Kategorie = new VitaCheckTnKategorienSingle(this.Context, GetPath("Kategorie"));
                }
                return this._Kategorie;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckTnKategorienSingle _Kategorie;
        
        /// <summary>
        /// There are no comments for Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckVorlagenStatusSingle Status
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Status == null))
                {
                    this._Status = new VitaCheckVorlagenStatusSingle(this.Context, GetPath("Status"));
                }
                return this._Status;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenStatusSingle _Status;
        
        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EintraegeBase> Dokumentationseinträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumentationseinträge == null))
                {
                    this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(GetPath("Dokumentationseinträge"));
                }
                return this._Dokumentationseinträge;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EintraegeBase> _Dokumentationseinträge;
        
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> Categories
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null))
                {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(GetPath("Categories"));
                }
                return this._Categories;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
    }
    #region Entities
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VitaCheckTnAktionen : EntryBase
    {
        #region Property definitions

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _VitaCheckTnKategorieID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _StatusID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Zeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Aktion;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Ort;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Ergebnis;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckTnKategorien _Kategorie;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenStatus _Status;
        #endregion
        #region Factory method
    
        /// <summary>
        /// Create a new VitaCheckTnAktionen object.
        /// </summary>
        /// <param name="aktion">Initial value of the Aktion property.</param>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="kategorie">Initial value of the Kategorie property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VitaCheckTnAktionen CreateVitaCheckTnAktionen(long ID, string aktion, VitaCheckTnKategorien kategorie)
        {
            VitaCheckTnAktionen vitaCheckTnAktionen = new VitaCheckTnAktionen();
            vitaCheckTnAktionen.ID = ID;
            vitaCheckTnAktionen.Aktion = aktion;
            if ((kategorie == null))
            {
                throw new System.ArgumentNullException("kategorie");
            }
            vitaCheckTnAktionen.Kategorie = kategorie;
            return vitaCheckTnAktionen;
        }
        #endregion
        #region Properties
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> VitaCheckTnKategorieID
        {
            get
            {
                return this._VitaCheckTnKategorieID;
            }
            set
            {
                this._VitaCheckTnKategorieID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> StatusID
        {
            get
            {
                return this._StatusID;
            }
            set
            {
                this._StatusID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Zeitraum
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Aktion is required.")]
        public virtual string Aktion
        {
            get
            {
                return this._Aktion;
            }
            set
            {
                this._Aktion = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Ort
        {
            get
            {
                return this._Ort;
            }
            set
            {
                this._Ort = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Ergebnis
        {
            get
            {
                return this._Ergebnis;
            }
            set
            {
                this._Ergebnis = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Kategorie is required.")]
        public virtual VitaCheckTnKategorien Kategorie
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckVorlagenStatus Status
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
        #endregion
    }
    #endregion
    
    /// <summary>
    /// Class to represent the query result for the navigate function to a single instance returning VitaCheckTnKategorien.
    /// </summary>
    public class VitaCheckTnKategorienSingle : Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckTnKategorien>
    {
        /// <summary>
        /// Initializes a new instance of the VitaCheckTnKategorienSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        public VitaCheckTnKategorienSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckTnKategorienSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        /// <param name="isComposable">True if the query represented is composable; false if it is only updatable.</param>
        public VitaCheckTnKategorienSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckTnKategorienSingle class.
        /// </summary>
        /// <param name="query">The query.</param>
        public VitaCheckTnKategorienSingle(Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckTnKategorien> query)
                    : base(query)
        {
        }

        /// <summary>
        /// There are no comments for VitaCheckTn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckTnSingle VitaCheckTn
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VitaCheckTn == null))
                {
                    this._VitaCheckTn = new Raldero.connect.core.Clients.VitaCheckTnSingle(this.Context, GetPath("VitaCheckTn"));
                }
                return this._VitaCheckTn;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckTnSingle _VitaCheckTn;
        
        /// <summary>
        /// There are no comments for Aktionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VitaCheckTnAktionen> Aktionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Aktionen == null))
                {
                    this._Aktionen = this.Context.CreateQuery<VitaCheckTnAktionen>(GetPath("Aktionen"));
                }
                return this._Aktionen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VitaCheckTnAktionen> _Aktionen;
    }
    #region Entities
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VitaCheckTnKategorien : Microsoft.OData.Client.BaseEntityType
    {
        #region Property definitions

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _VitaCheckTnID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckTn _VitaCheckTn;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VitaCheckTnAktionen> _Aktionen = new System.Collections.ObjectModel.Collection<VitaCheckTnAktionen>();
        #endregion
        #region Factory method
    
        /// <summary>
        /// Create a new VitaCheckTnKategorien object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        /// <param name="vitaCheckTnID">Initial value of the VitaCheckTnID property.</param>
        /// <param name="vitaCheckTn">Initial value of the VitaCheckTn property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VitaCheckTnKategorien CreateVitaCheckTnKategorien(int ID, string bezeichnung, long vitaCheckTnID, VitaCheckTn vitaCheckTn)
        {
            VitaCheckTnKategorien vitaCheckTnKategorien = new VitaCheckTnKategorien();
            vitaCheckTnKategorien.ID = ID;
            vitaCheckTnKategorien.Bezeichnung = bezeichnung;
            vitaCheckTnKategorien.VitaCheckTnID = vitaCheckTnID;
            if ((vitaCheckTn == null))
            {
                throw new System.ArgumentNullException("vitaCheckTn");
            }
            vitaCheckTnKategorien.VitaCheckTn = vitaCheckTn;
            return vitaCheckTnKategorien;
        }
        #endregion
        #region Properties
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "ID is required.")]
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
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Bezeichnung is required.")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "VitaCheckTnID is required.")]
        public virtual long VitaCheckTnID
        {
            get
            {
                return this._VitaCheckTnID;
            }
            set
            {
                this._VitaCheckTnID = value;
            }
        }
        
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
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "VitaCheckTn is required.")]
        public virtual VitaCheckTn VitaCheckTn
        {
            get
            {
                return this._VitaCheckTn;
            }
            set
            {
                this._VitaCheckTn = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckTnAktionen> Aktionen
        {
            get
            {
                return this._Aktionen;
            }
            set
            {
                this._Aktionen = value;
            }
        }
        #endregion
    }
    #endregion
    
    /// <summary>
    /// Class to represent the query result for the navigate function to a single instance returning VitaCheckVorlagen.
    /// </summary>
    public class VitaCheckVorlagenSingle : Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagen>
    {
        /// <summary>
        /// Initializes a new instance of the VitaCheckVorlagenSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        public VitaCheckVorlagenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckVorlagenSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        /// <param name="isComposable">True if the query represented is composable; false if it is only updatable.</param>
        public VitaCheckVorlagenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckVorlagenSingle class.
        /// </summary>
        /// <param name="query">The query.</param>
        public VitaCheckVorlagenSingle(Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagen> query)
                    : base(query)
        {
        }

        /// <summary>
        /// There are no comments for Mandant in the schema.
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
                    this._Mandant = new Raldero.connect.core.Clients.MandantenSingle(this.Context, GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        /// <summary>
        /// There are no comments for VitaCheckTn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VitaCheckTn> VitaCheckTn
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VitaCheckTn == null))
                {
                    this._VitaCheckTn = this.Context.CreateQuery<VitaCheckTn>(GetPath("VitaCheckTn"));
                }
                return this._VitaCheckTn;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VitaCheckTn> _VitaCheckTn;
        
        /// <summary>
        /// There are no comments for Kategorien in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VitaCheckVorlagenKategorien> Kategorien
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kategorien == null))
                {
                    this._Kategorien = this.Context.CreateQuery<VitaCheckVorlagenKategorien>(GetPath("Kategorien"));
                }
                return this._Kategorien;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VitaCheckVorlagenKategorien> _Kategorien;
        
        /// <summary>
        /// There are no comments for Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VitaCheckVorlagenStatus> Status
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Status == null))
                {
                    this._Status = this.Context.CreateQuery<VitaCheckVorlagenStatus>(GetPath("Status"));
                }
                return this._Status;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VitaCheckVorlagenStatus> _Status;
    }
    #region Entities
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VitaCheckVorlagen : Microsoft.OData.Client.BaseEntityType
    {
        #region Property definitions

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _MandantID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _Datum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _HatStatus;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VitaCheckTn> _VitaCheckTn = new System.Collections.ObjectModel.Collection<VitaCheckTn>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VitaCheckVorlagenKategorien> _Kategorien = new System.Collections.ObjectModel.Collection<VitaCheckVorlagenKategorien>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VitaCheckVorlagenStatus> _Status = new System.Collections.ObjectModel.Collection<VitaCheckVorlagenStatus>();
        #endregion
        #region Factory method
    
        /// <summary>
        /// Create a new VitaCheckVorlagen object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VitaCheckVorlagen CreateVitaCheckVorlagen(int ID, string bezeichnung)
        {
            VitaCheckVorlagen vitaCheckVorlagen = new VitaCheckVorlagen();
            vitaCheckVorlagen.ID = ID;
            vitaCheckVorlagen.Bezeichnung = bezeichnung;
            return vitaCheckVorlagen;
        }
        #endregion
        #region Properties
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "ID is required.")]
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
        public virtual Nullable<int> MandantID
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> Datum
        {
            get
            {
                return this._Datum;
            }
            set
            {
                this._Datum = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Bezeichnung is required.")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> HatStatus
        {
            get
            {
                return this._HatStatus;
            }
            set
            {
                this._HatStatus = value;
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckTn> VitaCheckTn
        {
            get
            {
                return this._VitaCheckTn;
            }
            set
            {
                this._VitaCheckTn = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckVorlagenKategorien> Kategorien
        {
            get
            {
                return this._Kategorien;
            }
            set
            {
                this._Kategorien = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckVorlagenStatus> Status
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
        #endregion
    }
    #endregion
    
    /// <summary>
    /// Class to represent the query result for the navigate function to a single instance returning VitaCheckVorlagenAktionen.
    /// </summary>
    public class VitaCheckVorlagenAktionenSingle : Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagenAktionen>
    {
        /// <summary>
        /// Initializes a new instance of the VitaCheckVorlagenAktionenSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        public VitaCheckVorlagenAktionenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckVorlagenAktionenSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path.</param>
        /// <param name="isComposable">True if the query represented is composable; false if it is only updatable.</param>
        public VitaCheckVorlagenAktionenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the VitaCheckVorlagenAktionenSingle class.
        /// </summary>
        /// <param name="query">The query.</param>
        public VitaCheckVorlagenAktionenSingle(Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagenAktionen> query)
                    : base(query)
        {
        }

        /// <summary>
        /// There are no comments for Kategorie in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckVorlagenKategorienSingle Kategorie
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kategorie == null))
                {
                    this._Kategorie = new Raldero.connect.core.Clients.VitaCheckVorlagenKategorienSingle(this.Context, GetPath("Kategorie"));
                }
                return this._Kategorie;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenKategorienSingle _Kategorie;
        
        /// <summary>
        /// There are no comments for Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckVorlagenStatusSingle Status
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Status == null))
                {
                    this._Status = new Raldero.connect.core.Clients.VitaCheckVorlagenStatusSingle(this.Context, GetPath("Status"));
                }
                return this._Status;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenStatusSingle _Status;
    }
}
