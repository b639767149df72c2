namespace Raldero.connect.core.Clients {
    
    /// <summary>
    /// EntityType Fälle
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Fälle : PersonenBase {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Fallbezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        /// <summary>
        /// Erstellen Sie ein neues Fälle-Objekt.
        /// </summary>
        /// <param name="ID">ID-Eigenschaftswert der wirksam werden soll.</param>
        /// <param name="fallbezeichnung">Fallbezeichnung-Eigenschaftswert der wirksam werden soll.</param>
        /// <param name="mandant">Mandant-Eigenschaftswert der wirksam werden soll.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Fälle CreateFälle(int ID, string fallbezeichnung, Mandanten mandant) {
            Fälle fälle = new Fälle();
            fälle.ID = ID;
            fälle.Fallbezeichnung = fallbezeichnung;
            if ((mandant == null)) {
                throw new System.ArgumentNullException("mandant");
            }
            fälle.Mandant = mandant;
            return fälle;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Fallbezeichnung is required.")]
        public virtual string Fallbezeichnung {
            get {
                return this._Fallbezeichnung;
            }
            set {
                this._Fallbezeichnung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Beziehungen> _PersonenBeziehungen = new System.Collections.ObjectModel.Collection<Beziehungen>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Beziehungen> PersonenBeziehungen {
            get {
                return this._PersonenBeziehungen;
            }
            set {
                this._PersonenBeziehungen = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant {
            get {
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }
    }
}
