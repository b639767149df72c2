namespace Raldero.connect.core.Clients
{
	using System;
	using Microsoft.OData.Client;
	
	/// <summary>
	/// There are no comments for Transaktionen in the schema.
	/// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public partial class Transaktionen : BaseEntityType
    {
        /// <summary>
        /// Create a new Transaktionen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="benutzer">Initial value of Benutzer.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Transaktionen CreateTransaktionen(int ID, string benutzer, string mandant, TechDatenType techDaten)
        {
            Transaktionen transaktionen = new Transaktionen();
            transaktionen.ID = ID;
            transaktionen.Benutzer = benutzer;
            transaktionen.Mandant = mandant;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            transaktionen.TechDaten = techDaten;
            return transaktionen;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property ID in the schema.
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
        private string _Kennung;

        /// <summary>
        /// There are no comments for Property Kennung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kennung
        {
            get
            {
                return this._Kennung;
            }
            set
            {
                this._Kennung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Benutzer;

        /// <summary>
        /// There are no comments for Property Benutzer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Benutzer is required.")]
        public virtual string Benutzer
        {
            get
            {
                return this._Benutzer;
            }
            set
            {
                this._Benutzer = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Mandant;

        /// <summary>
        /// There are no comments for Property Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual string Mandant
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
        private string _FortsetzungKennung;

        /// <summary>
        /// There are no comments for Property FortsetzungKennung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string FortsetzungKennung
        {
            get
            {
                return this._FortsetzungKennung;
            }
            set
            {
                this._FortsetzungKennung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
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
        private Nullable<int> _DokumentID;

        /// <summary>
        /// There are no comments for Property DokumentID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> DokumentID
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AuftragsstufeID;

        /// <summary>
        /// There are no comments for Property AuftragsstufeID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AuftragsstufeID
        {
            get
            {
                return this._AuftragsstufeID;
            }
            set
            {
                this._AuftragsstufeID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Aktenzeichen;
        
        /// <summary>
        /// There are no comments for Property Aktenzeichen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Aktenzeichen
        {
            get
            {
                return this._Aktenzeichen;
            }
            set
            {
                this._Aktenzeichen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _PersonID;

        /// <summary>
        /// There are no comments for Property PersonID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> PersonID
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Datentyp;

        /// <summary>
        /// There are no comments for Property Datentyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Datentyp
        {
            get
            {
                return this._Datentyp;
            }
            set
            {
                this._Datentyp = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstAsync;

        /// <summary>
        /// There are no comments for Property IstAsync in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstAsync
        {
            get
            {
                return this._IstAsync;
            }
            set
            {
                this._IstAsync = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _DokumentAntwortID;

        /// <summary>
        /// There are no comments for Property DokumentAntwortID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> DokumentAntwortID
        {
            get
            {
                return this._DokumentAntwortID;
            }
            set
            {
                this._DokumentAntwortID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AuftragID;

        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AuftragID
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _TeilnahmeverlaufID;

        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> TeilnahmeverlaufID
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
        private System.Collections.ObjectModel.Collection<TransaktionenMeldungen> _Meldungen = new System.Collections.ObjectModel.Collection<TransaktionenMeldungen>();
        
        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_Meldungen_Transaktionen#Meldungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<TransaktionenMeldungen> Meldungen
        {
            get
            {
                return this._Meldungen;
            }
            set
            {
                this._Meldungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Dokumente _Dokument;
        
        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_Dokument_Transaktionen#Dokument in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Dokumente Dokument
        {
            get
            {
                return this._Dokument;
            }
            set
            {
                this._Dokument = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Dokumente _DokumentAntwort;
        
        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_DokumentAntwort_Transaktionen#DokumentAntwort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Dokumente DokumentAntwort
        {
            get
            {
                return this._DokumentAntwort;
            }
            set
            {
                this._DokumentAntwort = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        
        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_Auftrag_Transaktionen#Auftrag in the schema.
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeStufen _Auftragsstufe;
        
        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_Auftragsstufe_Transaktionen#Auftragsstufe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeStufen Auftragsstufe
        {
            get
            {
                return this._Auftragsstufe;
            }
            set
            {
                this._Auftragsstufe = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
        
        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_Person_Transaktionen#Person in the schema.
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        
        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_Teilnahmeverlauf_Transaktionen#Teilnahmeverlauf in the schema.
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
	}
	
	#region Complex Types
	
	/// <summary>
	/// There are no comments for TRF in the schema.
	/// </summary>
	public partial class TRF
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Nullable<int> _AANr;
		
		/// <summary>
		/// There are no comments for Property AANr in the schema.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Nullable<int> AANr
		{
			get
			{
				return this._AANr;
			}
			set
			{
				this._AANr = value;
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Nullable<int> _LfdNr;
		
		/// <summary>
		/// There are no comments for Property LfdNr in the schema.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Nullable<int> LfdNr
		{
			get
			{
				return this._LfdNr;
			}
			set
			{
				this._LfdNr = value;
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Nullable<int> _Quelle;
		
		/// <summary>
		/// There are no comments for Property Quelle in the schema.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Nullable<int> Quelle
		{
			get
			{
				return this._Quelle;
			}
			set
			{
				this._Quelle = value;
			}
		}
	}
	#endregion
}
