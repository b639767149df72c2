namespace Raldero.connect.core.Clients
{
	using System;
	using Microsoft.OData.Client;
	
	/// <summary>
	/// There are no comments for TransaktionenMeldungenSingle in the schema.
	/// </summary>
    public partial class TransaktionenMeldungenSingle : DataServiceQuerySingle<TransaktionenMeldungen>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TransaktionenSingle _Transaktion;

        /// <summary>
        /// Initialize a new TransaktionenMeldungenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public TransaktionenMeldungenSingle(DataServiceContext context, string path)
            : base(context, path) {}

        /// <summary>
        /// Initialize a new TransaktionenMeldungenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public TransaktionenMeldungenSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new TransaktionenMeldungenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public TransaktionenMeldungenSingle(DataServiceQuerySingle<TransaktionenMeldungen> query)
            : base(query) {}
        
        /// <summary>
        /// There are no comments for Transaktion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TransaktionenSingle Transaktion
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Transaktion == null))
                {
                    this._Transaktion = new TransaktionenSingle(this.Context, this.GetPath("Transaktion"));
                }
                return this._Transaktion;
            }
        }
    }

	#region Entities
	
	/// <summary>
	/// There are no comments for TransaktionenMeldungen in the schema.
	/// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public partial class TransaktionenMeldungen : BaseEntityType
    {
        /// <summary>
        /// Create a new TransaktionenMeldungen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="meldung">Initial value of Meldung.</param>
        /// <param name="beschreibung">Initial value of Beschreibung.</param>
        /// <param name="kennung">Initial value of Kennung.</param>
        /// <param name="transaktion">Initial value of Transaktion.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static TransaktionenMeldungen CreateTransaktionenMeldungen(int ID, string meldung, string beschreibung, string kennung, Transaktionen transaktion)
        {
            TransaktionenMeldungen transaktionenMeldungen = new TransaktionenMeldungen();
            transaktionenMeldungen.ID = ID;
            transaktionenMeldungen.Meldung = meldung;
            transaktionenMeldungen.Beschreibung = beschreibung;
            transaktionenMeldungen.Kennung = kennung;
            if ((transaktion == null))
            {
                throw new System.ArgumentNullException("transaktion");
            }
            transaktionenMeldungen.Transaktion = transaktion;
            return transaktionenMeldungen;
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
        private Nullable<int> _TransaktionID;

        /// <summary>
        /// There are no comments for Property TransaktionID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> TransaktionID
        {
            get
            {
                return this._TransaktionID;
            }
            set
            {
                this._TransaktionID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Meldung;

        /// <summary>
        /// There are no comments for Property Meldung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Meldung is required.")]
        public virtual string Meldung
        {
            get
            {
                return this._Meldung;
            }
            set
            {
                this._Meldung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;

        /// <summary>
        /// There are no comments for Property Beschreibung in the schema.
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
        private Nullable<long> _Sequenz;

        /// <summary>
        /// There are no comments for Property Sequenz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<long> Sequenz
        {
            get
            {
                return this._Sequenz;
            }
            set
            {
                this._Sequenz = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kennung;

        /// <summary>
        /// There are no comments for Property Kennung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kennung is required.")]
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
        private Nullable<bool> _Sichtbar;

        /// <summary>
        /// There are no comments for Property Sichtbar in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> Sichtbar
        {
            get
            {
                return this._Sichtbar;
            }
            set
            {
                this._Sichtbar = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Transaktionen _Transaktion;

        /// <summary>
        /// There are no comments for ConnectServer.Clients.Transaktionen_Meldungen_Transaktionen#Transaktion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Transaktion is required.")]
        public virtual Transaktionen Transaktion
        {
            get
            {
                return this._Transaktion;
            }
            set
            {
                this._Transaktion = value;
            }
        }
	}
	#endregion
	
	#region Complex Types
	
	#endregion

    /// <summary>
    /// There are no comments for UnregisteredUsersSingle in the schema.
    /// </summary>
    public partial class UnregisteredUsersSingle : DataServiceQuerySingle<UnregisteredUsers>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<LostFoundObjects> _LostFoundObjects;

        /// <summary>
        /// Initialize a new UnregisteredUsersSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public UnregisteredUsersSingle(DataServiceContext context, string path)
            : base(context, path) {}

        /// <summary>
        /// Initialize a new UnregisteredUsersSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public UnregisteredUsersSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new UnregisteredUsersSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public UnregisteredUsersSingle(DataServiceQuerySingle<UnregisteredUsers> query)
            : base(query) {}
        
        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<LostFoundObjects> LostFoundObjects
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._LostFoundObjects == null))
                {
                    this._LostFoundObjects = this.Context.CreateQuery<LostFoundObjects>(this.GetPath("LostFoundObjects"));
                }
                return this._LostFoundObjects;
            }
        }
    }

	#region Entities
	
	/// <summary>
	/// There are no comments for UnregisteredUsers in the schema.
	/// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public partial class UnregisteredUsers : BaseEntityType
    {
        /// <summary>
        /// Create a new UnregisteredUsers object.
        /// </summary>
        /// <param name="email">Initial value of Email.</param>
        /// <param name="firstname">Initial value of Firstname.</param>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="language">Initial value of Language.</param>
        /// <param name="lastname">Initial value of Lastname.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static UnregisteredUsers CreateUnregisteredUsers(string email, string firstname, int ID, string language, string lastname)
        {
            UnregisteredUsers unregisteredUsers = new UnregisteredUsers();
            unregisteredUsers.Email = email;
            unregisteredUsers.Firstname = firstname;
            unregisteredUsers.ID = ID;
            unregisteredUsers.Language = language;
            unregisteredUsers.Lastname = lastname;
            return unregisteredUsers;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _City;

        /// <summary>
        /// There are no comments for Property City in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string City
        {
            get
            {
                return this._City;
            }
            set
            {
                this._City = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Country;

        /// <summary>
        /// There are no comments for Property Country in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Country
        {
            get
            {
                return this._Country;
            }
            set
            {
                this._Country = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Email;

        /// <summary>
        /// There are no comments for Property Email in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Email is required.")]
        public virtual string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                this._Email = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Firstname;

        /// <summary>
        /// There are no comments for Property Firstname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Firstname is required.")]
        public virtual string Firstname
        {
            get
            {
                return this._Firstname;
            }
            set
            {
                this._Firstname = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _IBAN;

        /// <summary>
        /// There are no comments for Property IBAN in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string IBAN
        {
            get
            {
                return this._IBAN;
            }
            set
            {
                this._IBAN = value;
            }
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
        private string _Language;

        /// <summary>
        /// There are no comments for Property Language in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Language is required.")]
        public virtual string Language
        {
            get
            {
                return this._Language;
            }
            set
            {
                this._Language = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Lastname;

        /// <summary>
        /// There are no comments for Property Lastname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Lastname is required.")]
        public virtual string Lastname
        {
            get
            {
                return this._Lastname;
            }
            set
            {
                this._Lastname = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Mobilephone;

        /// <summary>
        /// There are no comments for Property Mobilephone in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Mobilephone
        {
            get
            {
                return this._Mobilephone;
            }
            set
            {
                this._Mobilephone = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Phone;

        /// <summary>
        /// There are no comments for Property Phone in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Phone
        {
            get
            {
                return this._Phone;
            }
            set
            {
                this._Phone = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PostalCode;

        /// <summary>
        /// There are no comments for Property PostalCode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PostalCode
        {
            get
            {
                return this._PostalCode;
            }
            set
            {
                this._PostalCode = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _PrimaryCommunicationType;

        /// <summary>
        /// There are no comments for Property PrimaryCommunicationType in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> PrimaryCommunicationType
        {
            get
            {
                return this._PrimaryCommunicationType;
            }
            set
            {
                this._PrimaryCommunicationType = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _SecondaryCommunicationType;

        /// <summary>
        /// There are no comments for Property SecondaryCommunicationType in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> SecondaryCommunicationType
        {
            get
            {
                return this._SecondaryCommunicationType;
            }
            set
            {
                this._SecondaryCommunicationType = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Sex;

        /// <summary>
        /// There are no comments for Property Sex in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Sex
        {
            get
            {
                return this._Sex;
            }
            set
            {
                this._Sex = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _State;

        /// <summary>
        /// There are no comments for Property State in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string State
        {
            get
            {
                return this._State;
            }
            set
            {
                this._State = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Street;

        /// <summary>
        /// There are no comments for Property Street in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Street
        {
            get
            {
                return this._Street;
            }
            set
            {
                this._Street = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<LostFoundObjects> _LostFoundObjects = new System.Collections.ObjectModel.Collection<LostFoundObjects>();
        
        /// <summary>
        /// There are no comments for ConnectServer.Structure.LfUnregisteredUsers_LostFoundObjects#LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<LostFoundObjects> LostFoundObjects
        {
            get
            {
                return this._LostFoundObjects;
            }
            set
            {
                this._LostFoundObjects = value;
            }
        }
    }
	#endregion
	
	#region Complex Types
	
	#endregion
}
