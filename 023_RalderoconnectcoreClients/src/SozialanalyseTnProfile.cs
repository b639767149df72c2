namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Sozialanalyseprofile.Bereich in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SozialanalyseprofileBereiche : Microsoft.OData.Client.BaseEntityType
    {
		/// <summary>
		/// Create a new Sozialanalyseprofile.Bereich object.
		/// </summary>
		/// <param name="ID">Initial value of ID.</param>
		/// <param name="bezeichnung">Initial value of Bezeichnung.</param>
		/// <param name="profil">Initial value of Profil.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public static SozialanalyseprofileBereiche CreateSozialanalyseprofileBereiche(int ID, string bezeichnung, Sozialanalyseprofile profil)
		{
			SozialanalyseprofileBereiche sozialanalyseprofile_Bereich = new SozialanalyseprofileBereiche();
			sozialanalyseprofile_Bereich.ID = ID;
			sozialanalyseprofile_Bereich.Bezeichnung = bezeichnung;
			if ((profil == null)) 
			{
				throw new System.ArgumentNullException("profil");
			}
			sozialanalyseprofile_Bereich.Profil = profil;
			return sozialanalyseprofile_Bereich;
		}
        #region Properties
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
        private int _ID;
        /// <summary>
        /// There are no comments for ProfilID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProfilID
        {
            get
            {
                return this._ProfilID;
            }
            set
            {
                this._ProfilID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProfilID;
        /// <summary>
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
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
        private string _Bezeichnung;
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
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Reihenfolge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Reihenfolge;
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
        private string _Eigenschaften;
        /// <summary>
        /// There are no comments for Profil in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Profil is required.")]
        public virtual Sozialanalyseprofile Profil
        {
            get
            {
                return this._Profil;
            }
            set
            {
                this._Profil = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Sozialanalyseprofile _Profil;
        /// <summary>
        /// There are no comments for Sozialanalyseprofile.Indikatoren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SozialanalyseprofileIndikatoren> Indikatoren
        {
            get
            {
                return this._Indikatoren;
            }
            set
            {
                this._Indikatoren = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SozialanalyseprofileIndikatoren> _Indikatoren = new System.Collections.ObjectModel.Collection<SozialanalyseprofileIndikatoren>();
        #endregion
    }
    /// <summary>
    /// There are no comments for Sozialanalyseprofile.Indikator in the schema.
    /// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
    public class SozialanalyseprofileIndikatorenSingle : Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseprofileIndikatoren>
    {
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private SozialanalyseprofileBereicheSingle _Bereich;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<SozialanalyseTnProfileAntworten> _SozialanalyseTnProfileAntworten;
        /// <summary>
        /// Initialize a new SozialanalyseprofileIndikatorenSingle object.
        /// </summary>
        public SozialanalyseprofileIndikatorenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new SozialanalyseprofileIndikatorenSingle object.
        /// </summary>
        public SozialanalyseprofileIndikatorenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new SozialanalyseprofileIndikatorenSingle object.
        /// </summary>
        public SozialanalyseprofileIndikatorenSingle(Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseprofileIndikatoren> query)
                : base(query)
        {
        }
		/// <summary>
		/// There are no comments for Sozialanalyseprofile.Indikatoren.Bereich in the schema.
		/// </summary>
		/// <remarks>
		/// The related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual SozialanalyseprofileBereicheSingle Bereich
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Bereich == null))
				{
					this._Bereich = new SozialanalyseprofileBereicheSingle(this.Context, this.GetPath("Bereich"));
				}
				return this._Bereich;
			}
		}
		/// <summary>
		/// There are no comments for Sozialanalyseprofile.Indikatoren.SozialanalyseTnProfileAntworten in the schema.
		/// </summary>
		/// <remarks>
		/// The collection based on the related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._SozialanalyseTnProfileAntworten == null))
				{
					this._SozialanalyseTnProfileAntworten = this.Context.CreateQuery<SozialanalyseTnProfileAntworten>(this.GetPath("SozialanalyseTnProfileAntworten"));
				}
				return this._SozialanalyseTnProfileAntworten;
			}
		}
    }
    /// <summary>
    /// There are no comments for Sozialanalyseprofile.Indikator in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SozialanalyseprofileIndikatoren : Microsoft.OData.Client.BaseEntityType
    {
		/// <summary>
		/// Create a new Sozialanalyseprofile.Indikator object.
		/// </summary>
		/// <param name="ID">Initial value of ID.</param>
		/// <param name="bezeichnung">Initial value of Bezeichnung.</param>
		/// <param name="bereich">Initial value of Bereich.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public static SozialanalyseprofileIndikatoren CreateSozialanalyseprofileIndikatoren(int ID, string bezeichnung, SozialanalyseprofileBereiche bereich)
		{
			SozialanalyseprofileIndikatoren sozialanalyseprofile_Indikator = new SozialanalyseprofileIndikatoren();
			sozialanalyseprofile_Indikator.ID = ID;
			sozialanalyseprofile_Indikator.Bezeichnung = bezeichnung;
			if ((bereich == null)) 
			{
				throw new System.ArgumentNullException("bereich");
			}
			sozialanalyseprofile_Indikator.Bereich = bereich;
			return sozialanalyseprofile_Indikator;
		}
        #region Properties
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
        private int _ID;
        /// <summary>
        /// There are no comments for BereichID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BereichID
        {
            get
            {
                return this._BereichID;
            }
            set
            {
                this._BereichID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BereichID;
        /// <summary>
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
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
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Beschreibung in the schema.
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        /// <summary>
        /// There are no comments for Intern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Intern
        {
            get
            {
                return this._Intern;
            }
            set
            {
                this._Intern = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Intern;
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
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Reihenfolge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Reihenfolge;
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
        private string _Eigenschaften;
        /// <summary>
        /// There are no comments for Bereich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bereich is required.")]
        public virtual SozialanalyseprofileBereiche Bereich
        {
            get
            {
                return this._Bereich;
            }
            set
            {
                this._Bereich = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SozialanalyseprofileBereiche _Bereich;
        /// <summary>
        /// There are no comments for Sozialanalyseprofile.Indikator.SozialanalyseTnProfileAntworten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten
        {
            get
            {
                return this._SozialanalyseTnProfileAntworten;
            }
            set
            {
                this._SozialanalyseTnProfileAntworten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SozialanalyseTnProfileAntworten> _SozialanalyseTnProfileAntworten = new System.Collections.ObjectModel.Collection<SozialanalyseTnProfileAntworten>();
        #endregion
    }
    /// <summary>
    /// There are no comments for Sozialanalyse.TnProfil in the schema.
    /// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
    public class SozialanalyseTnProfileSingle : Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseTnProfile>
    {
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private TeilnahmeverlaufSingle _Teilnahmeverlauf;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private SozialanalyseprofileSingle _Profil;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<SozialanalyseTnProfileAntworten> _SozialanalyseTnProfileAntworten;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<EintraegeBase> _Dokumentationseinträge;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
        /// <summary>
        /// Initialize a new SozialanalyseTnProfileSingle object.
        /// </summary>
        public SozialanalyseTnProfileSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new SozialanalyseTnProfileSingle object.
        /// </summary>
        public SozialanalyseTnProfileSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new SozialanalyseTnProfileSingle object.
        /// </summary>
        public SozialanalyseTnProfileSingle(Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseTnProfile> query)
                : base(query)
        {
        }
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfil.Teilnahmeverlauf in the schema.
		/// </summary>
		/// <remarks>
		/// The related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
		{
			get
			{
				if ((this.IsComposable == false))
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
		/// There are no comments for Sozialanalyse.TnProfile.Profil in the schema.
		/// </summary>
		/// <remarks>
		/// The related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual SozialanalyseprofileSingle Profil
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Profil == null))
				{
					this._Profil = new SozialanalyseprofileSingle(this.Context, this.GetPath("Profil"));
				}
				return this._Profil;
			}
		}
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfile.SozialanalyseTnProfileAntworten in the schema.
		/// </summary>
		/// <remarks>
		/// The collection based on the related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._SozialanalyseTnProfileAntworten == null))
				{
					this._SozialanalyseTnProfileAntworten = this.Context.CreateQuery<SozialanalyseTnProfileAntworten>(this.GetPath("SozialanalyseTnProfileAntworten"));
				}
				return this._SozialanalyseTnProfileAntworten;
			}
		}
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfile.Dokumentationseinträge in the schema.
		/// </summary>
		/// <remarks>
		/// The collection based on the related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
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
					this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(this.GetPath("Dokumentationseinträge"));
				}
				return this._Dokumentationseinträge;
			}
		}
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfile.Categories in the schema.
		/// </summary>
		/// <remarks>
		/// The collection based on the related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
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
					this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
				}
				return this._Categories;
			}
		}
    }
    /// <summary>
    /// There are no comments for Sozialanalyse.TnProfil in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SozialanalyseTnProfile : EntryBase
    {
		/// <summary>
		/// Create a new Sozialanalyse.TnProfil object.
		/// </summary>
		/// <param name="ID">Initial value of ID.</param>
		/// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
		/// <param name="bezeichnung">Initial value of Bezeichnung.</param>
		/// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
		/// <param name="profil">Initial value of Profil.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public static SozialanalyseTnProfile CreateSozialanalyseTnProfile(long ID, int teilnahmeverlaufID, string bezeichnung, Teilnahmeverlauf teilnahmeverlauf, Sozialanalyseprofile profil)
		{
			SozialanalyseTnProfile sozialanalyseTnProfil = new SozialanalyseTnProfile();
			sozialanalyseTnProfil.ID = ID;
			sozialanalyseTnProfil.TeilnahmeverlaufID = teilnahmeverlaufID;
			sozialanalyseTnProfil.Bezeichnung = bezeichnung;
			if ((teilnahmeverlauf == null)) 
			{
				throw new System.ArgumentNullException("teilnahmeverlauf");
			}
			sozialanalyseTnProfil.Teilnahmeverlauf = teilnahmeverlauf;
			if ((profil == null)) 
			{
				throw new System.ArgumentNullException("profil");
			}
			sozialanalyseTnProfil.Profil = profil;
			return sozialanalyseTnProfil;
		}
        #region Properties
        /// <summary>
        /// There are no comments for TeilnahmeverlaufID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnahmeverlaufID is required.")]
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
        private int _TeilnahmeverlaufID;
        /// <summary>
        /// There are no comments for ProfilID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProfilID
        {
            get
            {
                return this._ProfilID;
            }
            set
            {
                this._ProfilID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProfilID;
        /// <summary>
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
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
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Art in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Art;
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Teilnahmeverlauf is required.")]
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
        private Teilnahmeverlauf _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for Profil in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Profil is required.")]
        public virtual Sozialanalyseprofile Profil
        {
            get
            {
                return this._Profil;
            }
            set
            {
                this._Profil = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Sozialanalyseprofile _Profil;
        /// <summary>
        /// There are no comments for Sozialanalyse.TnProfile.SozialanalyseTnProfileAntworten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten
        {
            get
            {
                return this._SozialanalyseTnProfileAntworten;
            }
            set
            {
                this._SozialanalyseTnProfileAntworten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SozialanalyseTnProfileAntworten> _SozialanalyseTnProfileAntworten = new System.Collections.ObjectModel.Collection<SozialanalyseTnProfileAntworten>();
        #endregion
    }
    /// <summary>
    /// There are no comments for Sozialanalyse.TnProfil.Indikator in the schema.
    /// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
    public class SozialanalyseTnProfileAntwortenSingle : Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseTnProfileAntworten>
    {
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private SozialanalyseprofileIndikatorenSingle _Indikator;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private SozialanalyseTnProfileSingle _Profil;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<EintraegeBase> _Dokumentationseinträge;
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
        /// <summary>
        /// Initialize a new SozialanalyseTnProfileAntwortenSingle object.
        /// </summary>
        public SozialanalyseTnProfileAntwortenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new SozialanalyseTnProfileAntwortenSingle object.
        /// </summary>
        public SozialanalyseTnProfileAntwortenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new SozialanalyseTnProfileAntwortenSingle object.
        /// </summary>
        public SozialanalyseTnProfileAntwortenSingle(Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseTnProfileAntworten> query)
                : base(query)
        {
        }
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfil.Indikator.Indikator in the schema.
		/// </summary>
		/// <remarks>
		/// The related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual SozialanalyseprofileIndikatorenSingle Indikator
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Indikator == null))
				{
					this._Indikator = new SozialanalyseprofileIndikatorenSingle(this.Context, this.GetPath("Indikator"));
				}
				return this._Indikator;
			}
		}
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfil.Indikator.Profil in the schema.
		/// </summary>
		/// <remarks>
		/// The related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual SozialanalyseTnProfileSingle Profil
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Profil == null))
				{
					this._Profil = new SozialanalyseTnProfileSingle(this.Context, this.GetPath("Profil"));
				}
				return this._Profil;
			}
		}
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfil.Indikator.Dokumentationseinträge in the schema.
		/// </summary>
		/// <remarks>
		/// The collection based on the related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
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
					this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(this.GetPath("Dokumentationseinträge"));
				}
				return this._Dokumentationseinträge;
			}
		}
		/// <summary>
		/// There are no comments for Sozialanalyse.TnProfil.Indikator.Categories in the schema.
		/// </summary>
		/// <remarks>
		/// The collection based on the related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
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
					this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
				}
				return this._Categories;
			}
		}
    }
    /// <summary>
    /// There are no comments for Sozialanalyse.TnProfil.Indikator in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SozialanalyseTnProfileAntworten : EntryBase
    {
		/// <summary>
		/// Create a new Sozialanalyse.TnProfil.Indikator object.
		/// </summary>
		/// <param name="ID">Initial value of ID.</param>
		/// <param name="indikator">Initial value of Indikator.</param>
		/// <param name="profil">Initial value of Profil.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public static SozialanalyseTnProfileAntworten CreateSozialanalyseTnProfileAntworten(long ID, SozialanalyseprofileIndikatoren indikator, SozialanalyseTnProfile profil)
		{
			SozialanalyseTnProfileAntworten sozialanalyseTnProfil_Indikator = new SozialanalyseTnProfileAntworten();
			sozialanalyseTnProfil_Indikator.ID = ID;
			if ((indikator == null)) 
			{
				throw new System.ArgumentNullException("indikator");
			}
			sozialanalyseTnProfil_Indikator.Indikator = indikator;
			if ((profil == null)) 
			{
				throw new System.ArgumentNullException("profil");
			}
			sozialanalyseTnProfil_Indikator.Profil = profil;
			return sozialanalyseTnProfil_Indikator;
		}
        #region Properties
        /// <summary>
        /// There are no comments for IndikatorID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> IndikatorID
        {
            get
            {
                return this._IndikatorID;
            }
            set
            {
                this._IndikatorID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _IndikatorID;
        /// <summary>
        /// There are no comments for Antwort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Antwort
        {
            get
            {
                return this._Antwort;
            }
            set
            {
                this._Antwort = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Antwort;
        /// <summary>
        /// There are no comments for ProfilID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> ProfilID
        {
            get
            {
                return this._ProfilID;
            }
            set
            {
                this._ProfilID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProfilID;
        /// <summary>
        /// There are no comments for Sichtbarkeit2 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Sichtbarkeit2
        {
            get
            {
                return this._Sichtbarkeit2;
            }
            set
            {
                this._Sichtbarkeit2 = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Sichtbarkeit2;
        /// <summary>
        /// There are no comments for Indikator in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Indikator is required.")]
        public virtual SozialanalyseprofileIndikatoren Indikator
        {
            get
            {
                return this._Indikator;
            }
            set
            {
                this._Indikator = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SozialanalyseprofileIndikatoren _Indikator;
        /// <summary>
        /// There are no comments for Profil in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Profil is required.")]
        public virtual SozialanalyseTnProfile Profil
        {
            get
            {
                return this._Profil;
            }
            set
            {
                this._Profil = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SozialanalyseTnProfile _Profil;
        #endregion
   }
    /// <summary>
    /// There are no comments for Sportmitgliederstatistik.Sportart in the schema.
    /// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
    public class SportartenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Sportarten>
    {
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<VereinsdatenSportarten> _VereinsdatenSportarten;
        /// <summary>
        /// Initialize a new SportartenSingle object.
        /// </summary>
        public SportartenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new SportartenSingle object.
        /// </summary>
        public SportartenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new SportartenSingle object.
        /// </summary>
        public SportartenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Sportarten> query)
                : base(query)
        {
        }
		/// <summary>
		/// There are no comments for Sportmitgliederstatistik.Sportart.VereinsdatenSportarten in the schema.
		/// </summary>
		/// <remarks>
		/// The collection based on the related entity must be explicitly requested before an ETag&lt;T&gt; value can be retrieved.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<VereinsdatenSportarten> VereinsdatenSportarten
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._VereinsdatenSportarten == null))
				{
					this._VereinsdatenSportarten = this.Context.CreateQuery<VereinsdatenSportarten>(this.GetPath("VereinsdatenSportarten"));
				}
				return this._VereinsdatenSportarten;
			}
		}
    }
}
