namespace Raldero.connect.core.Clients
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Microsoft.OData.Client;
    
    
    /// <summary>
    /// There are no comments for Cysania.Core.DataModel.Vorgänge.Arbeitsschritte in the schema.
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class VorgängeArbeitsschritte : BaseEntityType
    {
        /// <summary>
        /// Create a new VorgängeArbeitsschritte object.
        /// </summary>
        /// <param name="id">Initial value of ID.</param>
        /// <param name="titel">Initial value of Titel.</param>
        /// <param name="zuständigkeit">Initial value of Zuständigkeit.</param>
        /// <param name="vorgang">Initial value of Vorgang.</param>
        /// <param name="status">Initial value of Status.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VorgängeArbeitsschritte CreateVorgängeArbeitsschritte(int ID, string titel, Mitarbeiter zuständigkeit, Vorgänge vorgang, VorgängeArbeitsschritteStatus status)
        {
            VorgängeArbeitsschritte vorgängeArbeitsschritte = new VorgängeArbeitsschritte();
            vorgängeArbeitsschritte.ID = ID;
            vorgängeArbeitsschritte.Titel = titel;
            if ((zuständigkeit == null))
            {
                throw new System.ArgumentNullException("zuständigkeit");
            }
            vorgängeArbeitsschritte.Zuständigkeit = zuständigkeit;
            if ((vorgang == null))
            {
                throw new System.ArgumentNullException("vorgang");
            }
            vorgängeArbeitsschritte.Vorgang = vorgang;
            if ((status == null))
            {
                throw new System.ArgumentNullException("status");
            }
            vorgängeArbeitsschritte.Status = status;
            return vorgängeArbeitsschritte;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="ID is required.")]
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
        public virtual Nullable<int> VorgangID
        {
            get
            {
                return this._VorgangID;
            }
            set
            {
                this._VorgangID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Titel is required.")]
        public virtual string Titel
        {
            get
            {
                return this._Titel;
            }
            set
            {
                this._Titel = value;
            }
        }
        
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
        public virtual Nullable<int> ZuständigkeitID
        {
            get
            {
                return this._ZuständigkeitID;
            }
            set
            {
                this._ZuständigkeitID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> Feedback
        {
            get
            {
                return this._Feedback;
            }
            set
            {
                this._Feedback = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> FeedbackAm
        {
            get
            {
                return this._FeedbackAm;
            }
            set
            {
                this._FeedbackAm = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> FeedbackAP
        {
            get
            {
                return this._FeedbackAP;
            }
            set
            {
                this._FeedbackAP = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string FeedbackBemerkung
        {
            get
            {
                return this._FeedbackBemerkung;
            }
            set
            {
                this._FeedbackBemerkung = value;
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
        public virtual ZeitraumType Bearbeitungszeitraum
        {
            get
            {
                return this._Bearbeitungszeitraum;
            }
            set
            {
                this._Bearbeitungszeitraum = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> DauerMinuten
        {
            get
            {
                return this._DauerMinuten;
            }
            set
            {
                this._DauerMinuten = value;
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
        public virtual Nullable<int> FeedbackArt
        {
            get
            {
                return this._FeedbackArt;
            }
            set
            {
                this._FeedbackArt = value;
            }
        }
        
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
        public virtual System.Collections.ObjectModel.Collection<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte
        {
            get
            {
                return this._FilterfelderVorgängeArbeitsschritte;
            }
            set
            {
                this._FilterfelderVorgängeArbeitsschritte = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Zuständigkeit is required.")]
        public virtual Mitarbeiter Zuständigkeit
        {
            get
            {
                return this._Zuständigkeit;
            }
            set
            {
                this._Zuständigkeit = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase FeedbackAnsprechpartner
        {
            get
            {
                return this._FeedbackAnsprechpartner;
            }
            set
            {
                this._FeedbackAnsprechpartner = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Vorgang is required.")]
        public virtual Vorgänge Vorgang
        {
            get
            {
                return this._Vorgang;
            }
            set
            {
                this._Vorgang = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Status is required.")]
        public virtual VorgängeArbeitsschritteStatus Status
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _VorgangID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Titel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ZuständigkeitID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _Feedback;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _FeedbackAm;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _FeedbackAP;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _FeedbackBemerkung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _StatusID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Bearbeitungszeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _DauerMinuten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _FeedbackArt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mitarbeiter _Zuständigkeit;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _FeedbackAnsprechpartner;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vorgänge _Vorgang;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VorgängeArbeitsschritteStatus _Status;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderVorgängeArbeitsschritte> _FilterfelderVorgängeArbeitsschritte = new System.Collections.ObjectModel.Collection<FilterfelderVorgängeArbeitsschritte>();
    }
    
    /// <summary>
    /// Class to represent the navigation path to an unique element in the model under VorgängeArbeitsschritteStatus
    /// </summary>
    public class VorgängeArbeitsschritteStatusSingle : DataServiceQuerySingle<VorgängeArbeitsschritteStatus>
    {
        /// <summary>
        /// Initializes a new <see cref="VorgängeArbeitsschritteStatusSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> to use.</param>
        /// <param name="path">The UriBuilder that represents the request Uri fragment leading up to this query.</param>
        public VorgängeArbeitsschritteStatusSingle(DataServiceContext context, string path)
            : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new <see cref="VorgängeArbeitsschritteStatusSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> to use.</param>
        /// <param name="path">The UriBuilder that represents the request Uri fragment leading up to this query.</param>
        /// <param name="isComposable">A value indicating whether the new query can be further composed.</param>
        public VorgängeArbeitsschritteStatusSingle(DataServiceContext context, string path, bool isComposable)
            : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new <see cref="VorgängeArbeitsschritteStatusSingle"/> class.
        /// </summary>
        /// <param name="query">The original <see cref="DataServiceQuery"/> from which to clone the execution parameters.</param>
        public VorgängeArbeitsschritteStatusSingle(DataServiceQuerySingle<VorgängeArbeitsschritteStatus> query)
            : 
                base(query)
        {
        }
        
        /// <summary>
        /// There are no comments for VorgängeArbeitsschritte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<VorgängeArbeitsschritte> VorgängeArbeitsschritte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgängeArbeitsschritte == null))
                {
                    this._VorgängeArbeitsschritte = this.Context.CreateQuery<VorgängeArbeitsschritte>(this.GetPath("VorgängeArbeitsschritte"));
                }
                return this._VorgängeArbeitsschritte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<VorgängeArbeitsschritte> _VorgängeArbeitsschritte;
    }
    
    /// <summary>
    /// There are no comments for Cysania.Core.DataModel.Vorgänge.Arbeitsschritte.Status in the schema.
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class VorgängeArbeitsschritteStatus : BaseEntityType
    {
        /// <summary>
        /// Create a new VorgängeArbeitsschritteStatus object.
        /// </summary>
        /// <param name="id">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VorgängeArbeitsschritteStatus CreateVorgängeArbeitsschritteStatus(int ID, string bezeichnung)
        {
            VorgängeArbeitsschritteStatus vorgängeArbeitsschritteStatus = new VorgängeArbeitsschritteStatus();
            vorgängeArbeitsschritteStatus.ID = ID;
            vorgängeArbeitsschritteStatus.Bezeichnung = bezeichnung;
            return vorgängeArbeitsschritteStatus;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="ID is required.")]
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
        [Required(ErrorMessage="Bezeichnung is required.")]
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
        public virtual System.Collections.ObjectModel.Collection<VorgängeArbeitsschritte> VorgängeArbeitsschritte
        {
            get
            {
                return this._VorgängeArbeitsschritte;
            }
            set
            {
                this._VorgängeArbeitsschritte = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VorgängeArbeitsschritte> _VorgängeArbeitsschritte = new System.Collections.ObjectModel.Collection<VorgängeArbeitsschritte>();
    }
}
