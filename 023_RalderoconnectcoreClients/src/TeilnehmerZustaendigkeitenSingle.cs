namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for connect.Client.TeilnehmerZustaendigkeiten in the schema.
    /// </summary>
    public class TeilnehmerZustaendigkeitenSingle : Microsoft.OData.Client.DataServiceQuerySingle<TeilnehmerZustaendigkeiten> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnehmerfilterSingle _Gruppe;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeKursNetVeranstaltungenSingle _AuftragKursNetVeranstaltung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private InstitutionenSingle _Institution;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Kontakt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitarbeiterSingle _Mitarbeiter;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZustaendigkeitenSingle _Zustaendigkeit;
        
        public TeilnehmerZustaendigkeitenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public TeilnehmerZustaendigkeitenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public TeilnehmerZustaendigkeitenSingle(Microsoft.OData.Client.DataServiceQuerySingle<TeilnehmerZustaendigkeiten> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        
        /// <summary>
        /// There are no comments for Gruppe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnehmerfilterSingle Gruppe {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Gruppe == null)) {
                    this._Gruppe = new TeilnehmerfilterSingle(this.Context, this.GetPath("Gruppe"));
                }
                return this._Gruppe;
            }
        }
        
        /// <summary>
        /// There are no comments for AuftragKursNetVeranstaltung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeKursNetVeranstaltungenSingle AuftragKursNetVeranstaltung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftragKursNetVeranstaltung == null)) {
                    this._AuftragKursNetVeranstaltung = new AuftraegeKursNetVeranstaltungenSingle(this.Context, this.GetPath("AuftragKursNetVeranstaltung"));
                }
                return this._AuftragKursNetVeranstaltung;
            }
        }
        
        /// <summary>
        /// There are no comments for Institution in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual InstitutionenSingle Institution {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Institution == null)) {
                    this._Institution = new InstitutionenSingle(this.Context, this.GetPath("Institution"));
                }
                return this._Institution;
            }
        }
        
        /// <summary>
        /// There are no comments for Kontakt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Kontakt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontakt == null)) {
                    this._Kontakt = new KontakteSingle(this.Context, this.GetPath("Kontakt"));
                }
                return this._Kontakt;
            }
        }
        
        /// <summary>
        /// There are no comments for Mitarbeiter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitarbeiterSingle Mitarbeiter {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitarbeiter == null)) {
                    this._Mitarbeiter = new MitarbeiterSingle(this.Context, this.GetPath("Mitarbeiter"));
                }
                return this._Mitarbeiter;
            }
        }
        
        /// <summary>
        /// There are no comments for Zustaendigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZustaendigkeitenSingle Zustaendigkeit {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zustaendigkeit == null)) {
                    this._Zustaendigkeit = new ZustaendigkeitenSingle(this.Context, this.GetPath("Zustaendigkeit"));
                }
                return this._Zustaendigkeit;
            }
        }
    }
}
