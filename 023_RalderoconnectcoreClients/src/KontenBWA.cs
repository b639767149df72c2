namespace Raldero.connect.core.Clients {
    
    /// <summary>
    /// There are no comments for KontenBWA in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class KontenBWA : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new KontenBWA object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="wirtschaftsjahreID">Initial value of WirtschaftsjahreID.</param>
        /// <param name="wirtschaftsjahre">Initial value of Wirtschaftsjahre.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static KontenBWA CreateKontenBWA(int ID, string bezeichnung, int wirtschaftsjahreID, Wirtschaftsjahre wirtschaftsjahre) {
            KontenBWA kontenBWA = new KontenBWA();
            kontenBWA.ID = ID;
            kontenBWA.Bezeichnung = bezeichnung;
            kontenBWA.WirtschaftsjahreID = wirtschaftsjahreID;
            if ((wirtschaftsjahre == null)) {
                throw new System.ArgumentNullException("wirtschaftsjahre");
            }
            kontenBWA.Wirtschaftsjahre = wirtschaftsjahre;
            return kontenBWA;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _WirtschaftsjahreID;
        
        /// <summary>
        /// There are no comments for Property WirtschaftsjahreID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="WirtschaftsjahreID is required.")]
        public virtual int WirtschaftsjahreID {
            get {
                return this._WirtschaftsjahreID;
            }
            set {
                this._WirtschaftsjahreID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<KontenBWAEintraege> _Eintraege = new System.Collections.ObjectModel.Collection<KontenBWAEintraege>();
        
        /// <summary>
        /// There are no comments for Eintraege in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<KontenBWAEintraege> Eintraege {
            get {
                return this._Eintraege;
            }
            set {
                this._Eintraege = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Wirtschaftsjahre _Wirtschaftsjahre;
        
        /// <summary>
        /// There are no comments for Property Wirtschaftsjahre in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Wirtschaftsjahre is required.")]
        public virtual Wirtschaftsjahre Wirtschaftsjahre {
            get {
                return this._Wirtschaftsjahre;
            }
            set {
                this._Wirtschaftsjahre = value;
            }
        }
    }
}
