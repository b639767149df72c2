namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class DokumenteDaten : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static DokumenteDaten CreateDokumenteDaten(int ID, byte[] daten, DokumenteMeta metadaten)
        {
            DokumenteDaten dokumenteDaten = new DokumenteDaten();
            dokumenteDaten.ID = ID;
            dokumenteDaten.Daten = daten;
            if ((metadaten == null))
            {
                throw new System.ArgumentNullException("metadaten");
            }
            dokumenteDaten.Metadaten = metadaten;
            return dokumenteDaten;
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
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Daten is required.")]
        public virtual byte[] Daten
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
        private byte[] _Daten;
        #endregion
        #region Navigation Properties

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Metadaten is required.")]
        public virtual DokumenteMeta Metadaten
        {
            get
            {
                return this._Metadaten;
            }
            set
            {
                this._Metadaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumenteMeta _Metadaten;
        #endregion

    }
}
