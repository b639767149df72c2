namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class DokumenteMeta : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static DokumenteMeta CreateDokumenteMeta(int ID, string arbeitsbereichDomain, string arbeitsbereichFilename, string arbeitsbereichHost, string arbeitsbereichPath, string arbeitsbereichUsername, Dokumente dokument, DokumenteDaten daten)
        {
            DokumenteMeta dokumenteMeta = new DokumenteMeta();
            dokumenteMeta.ID = ID;
            dokumenteMeta.ArbeitsbereichDomain = arbeitsbereichDomain;
            dokumenteMeta.ArbeitsbereichFilename = arbeitsbereichFilename;
            dokumenteMeta.ArbeitsbereichHost = arbeitsbereichHost;
            dokumenteMeta.ArbeitsbereichPath = arbeitsbereichPath;
            dokumenteMeta.ArbeitsbereichUsername = arbeitsbereichUsername;
            if ((dokument == null))
            {
                throw new System.ArgumentNullException("dokument");
            }
            dokumenteMeta.Dokument = dokument;
            if ((daten == null))
            {
                throw new System.ArgumentNullException("daten");
            }
            dokumenteMeta.Daten = daten;
            return dokumenteMeta;
        }
        #region Primitive Properties

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ID is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                this._Version = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Version;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ArbeitsbereichDomain is required.")]
        public virtual string ArbeitsbereichDomain
        {
            get
            {
                return this._ArbeitsbereichDomain;
            }
            set
            {
                this._ArbeitsbereichDomain = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ArbeitsbereichDomain;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ArbeitsbereichFilename is required.")]
        public virtual string ArbeitsbereichFilename
        {
            get
            {
                return this._ArbeitsbereichFilename;
            }
            set
            {
                this._ArbeitsbereichFilename = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ArbeitsbereichFilename;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ArbeitsbereichHost is required.")]
        public virtual string ArbeitsbereichHost
        {
            get
            {
                return this._ArbeitsbereichHost;
            }
            set
            {
                this._ArbeitsbereichHost = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ArbeitsbereichHost;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ArbeitsbereichPath is required.")]
        public virtual string ArbeitsbereichPath
        {
            get
            {
                return this._ArbeitsbereichPath;
            }
            set
            {
                this._ArbeitsbereichPath = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ArbeitsbereichPath;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ArbeitsbereichUsername is required.")]
        public virtual string ArbeitsbereichUsername
        {
            get
            {
                return this._ArbeitsbereichUsername;
            }
            set
            {
                this._ArbeitsbereichUsername = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ArbeitsbereichUsername;

        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> CRCwert
        {
            get
            {
                return this._CRCwert;
            }
            set
            {
                this._CRCwert = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _CRCwert;

        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Groesse
        {
            get
            {
                return this._Groesse;
            }
            set
            {
                this._Groesse = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Groesse;

        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> GroesseCompressed
        {
            get
            {
                return this._GroesseCompressed;
            }
            set
            {
                this._GroesseCompressed = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _GroesseCompressed;

        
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DokumentID;
        #endregion
        #region Navigation Properties

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Dokument is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Dokumente _Dokument;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Daten is required.")]
        public virtual DokumenteDaten Daten
        {
            get
            {
                return this._Daten;
            }
            set
            {
                this._Daten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumenteDaten _Daten;
        #endregion

    }
}
