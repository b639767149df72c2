namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Raldero.connect.core.VitaCheckVorlagenKategorien in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VitaCheckVorlagenKategorien : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new VitaCheckVorlagenKategorien object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VitaCheckVorlagenKategorien CreateVitaCheckVorlagenKategorien(int ID, string bezeichnung, VitaCheckVorlagen vorlage)
        {
            VitaCheckVorlagenKategorien vitaCheckVorlagenKategorien = new VitaCheckVorlagenKategorien();
            vitaCheckVorlagenKategorien.ID = ID;
            vitaCheckVorlagenKategorien.Bezeichnung = bezeichnung;
            if ((vorlage == null))
            {
                throw new System.ArgumentNullException("vorlage");
            }
            vitaCheckVorlagenKategorien.Vorlage = vorlage;
            return vitaCheckVorlagenKategorien;
        }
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
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VorlageID;
        /// <summary>
        /// There are no comments for Property VorlageID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VorlageID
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
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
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
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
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
        private VitaCheckVorlagen _Vorlage;
        /// <summary>
        /// There are no comments for Vorlage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vorlage is required.")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VitaCheckVorlagenAktionen> _Aktionen = new System.Collections.ObjectModel.Collection<VitaCheckVorlagenAktionen>();
        /// <summary>
        /// There are no comments for Aktionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckVorlagenAktionen> Aktionen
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
    }

    /// <summary>
    /// Class to represent queries producing a single result of ns1.VitaCheckVorlagenStatus while representing the query path.
    /// </summary>
    public class VitaCheckVorlagenStatusSingle : Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagenStatus>
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VitaCheckTnAktionen> _VitaCheckTnAktionen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenSingle _Vorlage;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VitaCheckVorlagenAktionen> _VitaCheckVorlagenAktionen;

        /// <summary>
        /// Initialize a new VitaCheckVorlagenStatusSingle object.
        /// </summary>
        public VitaCheckVorlagenStatusSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new VitaCheckVorlagenStatusSingle object.
        /// </summary>
        public VitaCheckVorlagenStatusSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new VitaCheckVorlagenStatusSingle object.
        /// </summary>
        public VitaCheckVorlagenStatusSingle(Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagenStatus> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VitaCheckTnAktionen> VitaCheckTnAktionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VitaCheckTnAktionen == null))
                {
                    this._VitaCheckTnAktionen = this.Context.CreateQuery<Raldero.connect.core.Clients.VitaCheckTnAktionen>(this.GetPath("VitaCheckTnAktionen"));
                }
                return this._VitaCheckTnAktionen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckVorlagenSingle Vorlage
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorlage == null))
                {
                    this._Vorlage = new VitaCheckVorlagenSingle(this.Context, this.GetPath("Vorlage"));
                }
                return this._Vorlage;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VitaCheckVorlagenAktionen> VitaCheckVorlagenAktionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VitaCheckVorlagenAktionen == null))
                {
                    this._VitaCheckVorlagenAktionen = this.Context.CreateQuery<Raldero.connect.core.Clients.VitaCheckVorlagenAktionen>(this.GetPath("VitaCheckVorlagenAktionen"));
                }
                return this._VitaCheckVorlagenAktionen;
            }
        }
    }
}
