namespace Raldero.connect.core.Clients {
    
    
    /// <summary>
    /// There are no comments for ProfilingVorlagenFormulareIndikatoren in the schema.
    /// </summary>
    /// <KeyProperties>
    /// FormularID
    /// IndikatorID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "FormularID",
            "IndikatorID"})]
    public class ProfilingVorlagenFormulareIndikatoren : Microsoft.OData.Client.BaseEntityType {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ProfilingVorlagenFormulareIndikatoren CreateProfilingVorlagenFormulareIndikatoren(int formularID, int indikatorID, ProfilingVorlagenFormulare formular, ProfilingVorlagenIndikatoren indikator) {
            ProfilingVorlagenFormulareIndikatoren profilingVorlagenFormulareIndikatoren = new ProfilingVorlagenFormulareIndikatoren();
            profilingVorlagenFormulareIndikatoren.FormularID = formularID;
            profilingVorlagenFormulareIndikatoren.IndikatorID = indikatorID;
            if ((formular == null)) {
                throw new System.ArgumentNullException("formular");
            }
            profilingVorlagenFormulareIndikatoren.Formular = formular;
            if ((indikator == null)) {
                throw new System.ArgumentNullException("indikator");
            }
            profilingVorlagenFormulareIndikatoren.Indikator = indikator;
            return profilingVorlagenFormulareIndikatoren;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="FormularID is required.")]
        public virtual int FormularID {
            get {
                return this._FormularID;
            }
            set {
                this._FormularID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _FormularID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="IndikatorID is required.")]
        public virtual int IndikatorID {
            get {
                return this._IndikatorID;
            }
            set {
                this._IndikatorID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _IndikatorID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Formular is required.")]
        public virtual Raldero.connect.core.Clients.ProfilingVorlagenFormulare Formular {
            get {
                return this._Formular;
            }
            set {
                this._Formular = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.ProfilingVorlagenFormulare _Formular;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Indikator is required.")]
        public virtual Raldero.connect.core.Clients.ProfilingVorlagenIndikatoren Indikator {
            get {
                return this._Indikator;
            }
            set {
                this._Indikator = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.ProfilingVorlagenIndikatoren _Indikator;
    }
}
