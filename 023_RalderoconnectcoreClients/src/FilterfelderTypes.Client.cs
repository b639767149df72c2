using System.CodeDom.Compiler;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Raldero.connect.core.Clients;
using Typen = Raldero.emaw.Types;


namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for FilterfelderAufträgeSingle in the schema.
    /// </summary>
    public class FilterfelderAufträgeSingle : DataServiceQuerySingle<FilterfelderAufträge>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterfelderSingle _Filterfeld;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        
        /// <summary>
        /// Initialize a new FilterfelderAufträgeSingle object.
        /// </summary>
        public FilterfelderAufträgeSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderAufträgeSingle object.
        /// </summary>
        public FilterfelderAufträgeSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderAufträgeSingle object.
        /// </summary>
        public FilterfelderAufträgeSingle(DataServiceQuerySingle<FilterfelderAufträge> query) : 
                base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterfelderSingle Filterfeld
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfeld == null))
                {
                    this._Filterfeld = new FilterfelderSingle(this.Context, this.GetPath("Filterfeld"));
                }
                return this._Filterfeld;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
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
    }
    /// <summary>
    /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderAufträge in the schema.
    /// </summary>
    /// <KeyProperties>
    /// AuftragID, FilterfeldID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "AuftragID",
            "FilterfeldID"})]
    public class FilterfelderAufträge : BaseEntityType
    {
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _AuftragID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _FilterfeldID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eintrag;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Filterfelder _Filterfeld;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        
        /// <summary>
        /// Create a new FilterfelderAufträge object.
        /// </summary>
        /// <param name="auftragID">Initial value of the AuftragID property.</param>
        /// <param name="filterfeldID">Initial value of the FilterfeldID property.</param>
        /// <param name="filterfeld">Initial value of the Filterfeld property.</param>
        /// <param name="auftrag">Initial value of the Auftrag property.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FilterfelderAufträge CreateFilterfelderAufträge(int auftragID, int filterfeldID, Filterfelder filterfeld, Auftraege auftrag)
        {
            FilterfelderAufträge filterfelderAufträge = new FilterfelderAufträge();
            filterfelderAufträge.AuftragID = auftragID;
            filterfelderAufträge.FilterfeldID = filterfeldID;
            if ((filterfeld == null))
            {
                throw new System.ArgumentNullException("filterfeld");
            }
            filterfelderAufträge.Filterfeld = filterfeld;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            filterfelderAufträge.Auftrag = auftrag;
            return filterfelderAufträge;
        }
        /// <summary>
        /// There are no comments for AuftragID in the schema.
        /// </summary>
        [Required(ErrorMessage = "AuftragID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int AuftragID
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
        /// There are no comments for FilterfeldID in the schema.
        /// </summary>
        [Required(ErrorMessage = "FilterfeldID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int FilterfeldID
        {
            get
            {
                return this._FilterfeldID;
            }
            set
            {
                this._FilterfeldID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Eintrag in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eintrag
        {
            get
            {
                return this._Eintrag;
            }
            set
            {
                this._Eintrag = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderAufträge.Filterfeld in the schema.
        /// </summary>
        [Required(ErrorMessage = "Filterfeld is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Filterfelder Filterfeld
        {
            get
            {
                return this._Filterfeld;
            }
            set
            {
                this._Filterfeld = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderAufträge.Auftrag in the schema.
        /// </summary>
        [Required(ErrorMessage = "Auftrag is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    }
    
    /// <summary>
    /// There are no comments for FilterfelderEintraegeSingle in the schema.
    /// </summary>
    public class FilterfelderEintraegeSingle : DataServiceQuerySingle<FilterfelderEintraege>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterfelderSingle _Filterfeld;
        
        /// <summary>
        /// Initialize a new FilterfelderEintraegeSingle object.
        /// </summary>
        public FilterfelderEintraegeSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderEintraegeSingle object.
        /// </summary>
        public FilterfelderEintraegeSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderEintraegeSingle object.
        /// </summary>
        public FilterfelderEintraegeSingle(DataServiceQuerySingle<FilterfelderEintraege> query) : 
                base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterfelderSingle Filterfeld
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfeld == null))
                {
                    this._Filterfeld = new FilterfelderSingle(this.Context, this.GetPath("Filterfeld"));
                }
                return this._Filterfeld;
            }
        }
    }
    /// <summary>
    /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderEintraege in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class FilterfelderEintraege : BaseEntityType
    {
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FilterfeldID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eintrag;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Reihenfolge;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Filterfelder _Filterfeld;
        
        /// <summary>
        /// Create a new FilterfelderEintraege object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="filterfeld">Initial value of the Filterfeld property.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FilterfelderEintraege CreateFilterfelderEintraege(int ID, Filterfelder filterfeld)
        {
            FilterfelderEintraege filterfelderEintraege = new FilterfelderEintraege();
            filterfelderEintraege.ID = ID;
            if ((filterfeld == null))
            {
                throw new System.ArgumentNullException("filterfeld");
            }
            filterfelderEintraege.Filterfeld = filterfeld;
            return filterfelderEintraege;
        }
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [Required(ErrorMessage = "ID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for FilterfeldID in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FilterfeldID
        {
            get
            {
                return this._FilterfeldID;
            }
            set
            {
                this._FilterfeldID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Eintrag in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eintrag
        {
            get
            {
                return this._Eintrag;
            }
            set
            {
                this._Eintrag = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Reihenfolge in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Reihenfolge
        {
            get
            {
                return this._Reihenfolge;
            }
            set
            {
                this._Reihenfolge = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderEintraege.Filterfeld in the schema.
        /// </summary>
        [Required(ErrorMessage = "Filterfeld is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Filterfelder Filterfeld
        {
            get
            {
                return this._Filterfeld;
            }
            set
            {
                this._Filterfeld = value;
            }
        }
    }
    
    /// <summary>
    /// There are no comments for FilterfelderGruppenSingle in the schema.
    /// </summary>
    public class FilterfelderGruppenSingle : DataServiceQuerySingle<FilterfelderGruppen>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterCategoriesBaseSingle _Gruppe;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterfelderSingle _Filterfeld;
        
        /// <summary>
        /// Initialize a new FilterfelderGruppenSingle object.
        /// </summary>
        public FilterfelderGruppenSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderGruppenSingle object.
        /// </summary>
        public FilterfelderGruppenSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderGruppenSingle object.
        /// </summary>
        public FilterfelderGruppenSingle(DataServiceQuerySingle<FilterfelderGruppen> query) : 
                base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterCategoriesBaseSingle Gruppe
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Gruppe == null))
                {
                    this._Gruppe = new FilterCategoriesBaseSingle(this.Context, this.GetPath("Gruppe"));
                }
                return this._Gruppe;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterfelderSingle Filterfeld
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfeld == null))
                {
                    this._Filterfeld = new FilterfelderSingle(this.Context, this.GetPath("Filterfeld"));
                }
                return this._Filterfeld;
            }
        }
    }
    /// <summary>
    /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderGruppen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// FilterfeldID, GruppeID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "FilterfeldID",
            "GruppeID"})]
    public class FilterfelderGruppen : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _FilterfeldID;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _GruppeID;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eintrag;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterCategoriesBase _Gruppe;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Filterfelder _Filterfeld;

        /// <summary>
        /// Create a new FilterfelderGruppen object.
        /// </summary>
        /// <param name="filterfeldID">Initial value of the FilterfeldID property.</param>
        /// <param name="gruppeID">Initial value of the GruppeID property.</param>
        /// <param name="gruppe">Initial value of the Gruppe property.</param>
        /// <param name="filterfeld">Initial value of the Filterfeld property.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FilterfelderGruppen CreateFilterfelderGruppen(int filterfeldID, int gruppeID, FilterCategoriesBase gruppe, Filterfelder filterfeld)
        {
            FilterfelderGruppen filterfelderGruppen = new FilterfelderGruppen();
            filterfelderGruppen.FilterfeldID = filterfeldID;
            filterfelderGruppen.GruppeID = gruppeID;
            if ((gruppe == null))
            {
                throw new System.ArgumentNullException("gruppe");
            }
            filterfelderGruppen.Gruppe = gruppe;
            if ((filterfeld == null))
            {
                throw new System.ArgumentNullException("filterfeld");
            }
            filterfelderGruppen.Filterfeld = filterfeld;
            return filterfelderGruppen;
        }
        /// <summary>
        /// There are no comments for FilterfeldID in the schema.
        /// </summary>
        [Required(ErrorMessage = "FilterfeldID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int FilterfeldID
        {
            get
            {
                return this._FilterfeldID;
            }
            set
            {
                this._FilterfeldID = value;
            }
        }

        /// <summary>
        /// There are no comments for GruppeID in the schema.
        /// </summary>
        [Required(ErrorMessage = "GruppeID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int GruppeID
        {
            get
            {
                return this._GruppeID;
            }
            set
            {
                this._GruppeID = value;
            }
        }

        /// <summary>
        /// There are no comments for Eintrag in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eintrag
        {
            get
            {
                return this._Eintrag;
            }
            set
            {
                this._Eintrag = value;
            }
        }

        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderGruppen.Gruppe in the schema.
        /// </summary>
        [Required(ErrorMessage = "Gruppe is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterCategoriesBase Gruppe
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
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderGruppen.Filterfeld in the schema.
        /// </summary>
        [Required(ErrorMessage = "Filterfeld is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Filterfelder Filterfeld
        {
            get
            {
                return this._Filterfeld;
            }
            set
            {
                this._Filterfeld = value;
            }
        }
    }
    
    /// <summary>
    /// There are no comments for FilterfelderKontakteSingle in the schema.
    /// </summary>
    public class FilterfelderKontakteSingle : DataServiceQuerySingle<FilterfelderKontakte>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterfelderSingle _Filterfeld;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Kontakt;
        
        /// <summary>
        /// Initialize a new FilterfelderKontakteSingle object.
        /// </summary>
        public FilterfelderKontakteSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderKontakteSingle object.
        /// </summary>
        public FilterfelderKontakteSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderKontakteSingle object.
        /// </summary>
        public FilterfelderKontakteSingle(DataServiceQuerySingle<FilterfelderKontakte> query) : 
                base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterfelderSingle Filterfeld
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfeld == null))
                {
                    this._Filterfeld = new FilterfelderSingle(this.Context, this.GetPath("Filterfeld"));
                }
                return this._Filterfeld;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Kontakt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontakt == null))
                {
                    this._Kontakt = new KontakteSingle(this.Context, this.GetPath("Kontakt"));
                }
                return this._Kontakt;
            }
        }
    }
    /// <summary>
    /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderKontakte in the schema.
    /// </summary>
    /// <KeyProperties>
    /// FilterfeldID, KontaktID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "FilterfeldID",
            "KontaktID"})]
    public class FilterfelderKontakte : BaseEntityType
    {
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _FilterfeldID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _KontaktID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eintrag;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Filterfelder _Filterfeld;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Kontakt;
        
        /// <summary>
        /// Create a new FilterfelderKontakte object.
        /// </summary>
        /// <param name="filterfeldID">Initial value of the FilterfeldID property.</param>
        /// <param name="kontaktID">Initial value of the KontaktID property.</param>
        /// <param name="filterfeld">Initial value of the Filterfeld property.</param>
        /// <param name="kontakt">Initial value of the Kontakt property.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FilterfelderKontakte CreateFilterfelderKontakte(int filterfeldID, int kontaktID, Filterfelder filterfeld, Kontakte kontakt)
        {
            FilterfelderKontakte filterfelderKontakte = new FilterfelderKontakte();
            filterfelderKontakte.FilterfeldID = filterfeldID;
            filterfelderKontakte.KontaktID = kontaktID;
            if ((filterfeld == null))
            {
                throw new System.ArgumentNullException("filterfeld");
            }
            filterfelderKontakte.Filterfeld = filterfeld;
            if ((kontakt == null))
            {
                throw new System.ArgumentNullException("kontakt");
            }
            filterfelderKontakte.Kontakt = kontakt;
            return filterfelderKontakte;
        }
        /// <summary>
        /// There are no comments for FilterfeldID in the schema.
        /// </summary>
        [Required(ErrorMessage = "FilterfeldID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int FilterfeldID
        {
            get
            {
                return this._FilterfeldID;
            }
            set
            {
                this._FilterfeldID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for KontaktID in the schema.
        /// </summary>
        [Required(ErrorMessage = "KontaktID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int KontaktID
        {
            get
            {
                return this._KontaktID;
            }
            set
            {
                this._KontaktID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Eintrag in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eintrag
        {
            get
            {
                return this._Eintrag;
            }
            set
            {
                this._Eintrag = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderKontakte.Filterfeld in the schema.
        /// </summary>
        [Required(ErrorMessage = "Filterfeld is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Filterfelder Filterfeld
        {
            get
            {
                return this._Filterfeld;
            }
            set
            {
                this._Filterfeld = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderKontakte.Kontakt in the schema.
        /// </summary>
        [Required(ErrorMessage = "Kontakt is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Kontakt
        {
            get
            {
                return this._Kontakt;
            }
            set
            {
                this._Kontakt = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for FilterfelderMitgliedschaftenSingle in the schema.
    /// </summary>
    public class FilterfelderMitgliedschaftenSingle : DataServiceQuerySingle<FilterfelderMitgliedschaften>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterfelderSingle _Filterfeld;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitgliedschaftenSingle _Mitgliedschaft;

        /// <summary>
        /// Initialize a new FilterfelderMitgliedschaftenSingle object.
        /// </summary>
        public FilterfelderMitgliedschaftenSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderMitgliedschaftenSingle object.
        /// </summary>
        public FilterfelderMitgliedschaftenSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderMitgliedschaftenSingle object.
        /// </summary>
        public FilterfelderMitgliedschaftenSingle(DataServiceQuerySingle<FilterfelderMitgliedschaften> query) : 
                base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterfelderSingle Filterfeld
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfeld == null))
                {
                    this._Filterfeld = new FilterfelderSingle(this.Context, this.GetPath("Filterfeld"));
                }
                return this._Filterfeld;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitgliedschaftenSingle Mitgliedschaft
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedschaft == null))
                {
                    this._Mitgliedschaft = new MitgliedschaftenSingle(this.Context, this.GetPath("Mitgliedschaft"));
                }
                return this._Mitgliedschaft;
            }
        }
    }

    /// <summary>
    /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderMitgliedschaften in the schema.
    /// </summary>
    /// <KeyProperties>
    /// FilterfeldID, MitgliedschaftID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "FilterfeldID",
            "MitgliedschaftID"})]
    public class FilterfelderMitgliedschaften : BaseEntityType
    {
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _FilterfeldID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _MitgliedschaftID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eintrag;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Filterfelder _Filterfeld;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mitgliedschaften _Mitgliedschaft;
        
        /// <summary>
        /// Create a new FilterfelderMitgliedschaften object.
        /// </summary>
        /// <param name="filterfeldID">Initial value of the FilterfeldID property.</param>
        /// <param name="mitgliedschaftID">Initial value of the MitgliedschaftID property.</param>
        /// <param name="filterfeld">Initial value of the Filterfeld property.</param>
        /// <param name="mitgliedschaft">Initial value of the Mitgliedschaft property.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FilterfelderMitgliedschaften CreateFilterfelderMitgliedschaften(int filterfeldID, int mitgliedschaftID, Filterfelder filterfeld, Mitgliedschaften mitgliedschaft)
        {
            FilterfelderMitgliedschaften filterfelderMitgliedschaften = new FilterfelderMitgliedschaften();
            filterfelderMitgliedschaften.FilterfeldID = filterfeldID;
            filterfelderMitgliedschaften.MitgliedschaftID = mitgliedschaftID;
            if ((filterfeld == null))
            {
                throw new System.ArgumentNullException("filterfeld");
            }
            filterfelderMitgliedschaften.Filterfeld = filterfeld;
            if ((mitgliedschaft == null))
            {
                throw new System.ArgumentNullException("mitgliedschaft");
            }
            filterfelderMitgliedschaften.Mitgliedschaft = mitgliedschaft;
            return filterfelderMitgliedschaften;
        }
        /// <summary>
        /// There are no comments for FilterfeldID in the schema.
        /// </summary>
        [Required(ErrorMessage = "FilterfeldID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int FilterfeldID
        {
            get
            {
                return this._FilterfeldID;
            }
            set
            {
                this._FilterfeldID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for MitgliedschaftID in the schema.
        /// </summary>
        [Required(ErrorMessage = "MitgliedschaftID is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int MitgliedschaftID
        {
            get
            {
                return this._MitgliedschaftID;
            }
            set
            {
                this._MitgliedschaftID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Eintrag in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eintrag
        {
            get
            {
                return this._Eintrag;
            }
            set
            {
                this._Eintrag = value;
            }
        }

        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderMitgliedschaften.Filterfeld in the schema.
        /// </summary>
        [Required(ErrorMessage = "Filterfeld is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Filterfelder Filterfeld
        {
            get
            {
                return this._Filterfeld;
            }
            set
            {
                this._Filterfeld = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.FilterfelderMitgliedschaften.Mitgliedschaft in the schema.
        /// </summary>
        [Required(ErrorMessage = "Mitgliedschaft is required.")]
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mitgliedschaften Mitgliedschaft
        {
            get
            {
                return this._Mitgliedschaft;
            }
            set
            {
                this._Mitgliedschaft = value;
            }
        }
    }
    
    /// <summary>
    /// There are no comments for FilterfelderRessourcenartenSingle in the schema.
    /// </summary>
    public class FilterfelderRessourcenartenSingle : DataServiceQuerySingle<FilterfelderRessourcenarten>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterfelderSingle _Filterfeld;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenEinträge> _Einträge;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RessourcenartenSingle _Ressourcenart;

        /// <summary>
        /// Initialize a new FilterfelderRessourcenartenSingle object.
        /// </summary>
        public FilterfelderRessourcenartenSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderRessourcenartenSingle object.
        /// </summary>
        public FilterfelderRessourcenartenSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FilterfelderRessourcenartenSingle object.
        /// </summary>
        public FilterfelderRessourcenartenSingle(DataServiceQuerySingle<FilterfelderRessourcenarten> query) : 
                base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterfelderSingle Filterfeld
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfeld == null))
                {
                    this._Filterfeld = new FilterfelderSingle(this.Context, this.GetPath("Filterfeld"));
                }
                return this._Filterfeld;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenEinträge> Einträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Einträge == null))
                {
                    this._Einträge = this.Context.CreateQuery<FilterfelderRessourcenEinträge>(this.GetPath("Einträge"));
                }
                return this._Einträge;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RessourcenartenSingle Ressourcenart
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressourcenart == null))
                {
                    this._Ressourcenart = new RessourcenartenSingle(this.Context, this.GetPath("Ressourcenart"));
                }
                return this._Ressourcenart;
            }
        }
    }
}
