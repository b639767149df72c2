namespace Raldero.connect.core.Clients {


    /// <summary>
    /// Einzelne Entität GeldtransferlistenFelder
    /// </summary>
    public class GeldtransferlistenFelderSingle : Microsoft.OData.Client.DataServiceQuerySingle<GeldtransferlistenFelder> {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private GeldtransferlistenProfileSingle _Profil;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenSpalteneinstellungen> _Spalteneinstellungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenWerte> _Werte;

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenFelderSingle-Klasse.
        /// </summary>
        public GeldtransferlistenFelderSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenFelderSingle-Klasse.
        /// </summary>
        public GeldtransferlistenFelderSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenFelderSingle-Klasse.
        /// </summary>
        public GeldtransferlistenFelderSingle(Microsoft.OData.Client.DataServiceQuerySingle<GeldtransferlistenFelder> query) : 
                base(query) {
        }

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual GeldtransferlistenProfileSingle Profil {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Profil == null)) {
                    this._Profil = new GeldtransferlistenProfileSingle(this.Context, this.GetPath("Profil"));
                }
                return this._Profil;
            }
        }

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenSpalteneinstellungen> Spalteneinstellungen {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Spalteneinstellungen == null)) {
                    this._Spalteneinstellungen = this.Context.CreateQuery<GeldtransferlistenSpalteneinstellungen>(GetPath("Spalteneinstellungen"));
                }
                return this._Spalteneinstellungen;
            }
        }

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenWerte> Werte {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Werte == null)) {
                    this._Werte = this.Context.CreateQuery<GeldtransferlistenWerte>(GetPath("Werte"));
                }
                return this._Werte;
            }
        }
    }
}
