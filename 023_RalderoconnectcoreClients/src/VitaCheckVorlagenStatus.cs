namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Raldero.connect.core.VitaCheckVorlagenStatus in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VitaCheckVorlagenStatus : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new VitaCheckVorlagenStatus object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VitaCheckVorlagenStatus CreateVitaCheckVorlagenStatus(int ID, string bezeichnung, VitaCheckVorlagen vorlage)
        {
            VitaCheckVorlagenStatus vitaCheckVorlagenStatus = new VitaCheckVorlagenStatus();
            vitaCheckVorlagenStatus.ID = ID;
            vitaCheckVorlagenStatus.Bezeichnung = bezeichnung;
            if ((vorlage == null))
            {
                throw new System.ArgumentNullException("vorlage");
            }
            vitaCheckVorlagenStatus.Vorlage = vorlage;
            return vitaCheckVorlagenStatus;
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
        private System.Collections.ObjectModel.Collection<VitaCheckTnAktionen> _VitaCheckTnAktionen = new System.Collections.ObjectModel.Collection<VitaCheckTnAktionen>();
        /// <summary>
        /// There are no comments for VitaCheckTnAktionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckTnAktionen> VitaCheckTnAktionen
        {
            get
            {
                return this._VitaCheckTnAktionen;
            }
            set
            {
                this._VitaCheckTnAktionen = value;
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
        private System.Collections.ObjectModel.Collection<VitaCheckVorlagenAktionen> _VitaCheckVorlagenAktionen = new System.Collections.ObjectModel.Collection<VitaCheckVorlagenAktionen>();
        /// <summary>
        /// There are no comments for VitaCheckVorlagenAktionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VitaCheckVorlagenAktionen> VitaCheckVorlagenAktionen
        {
            get
            {
                return this._VitaCheckVorlagenAktionen;
            }
            set
            {
                this._VitaCheckVorlagenAktionen = value;
            }
        }
    }
}
