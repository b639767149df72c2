namespace Raldero.connect.core.Clients {
    public partial class QlDataClient : global::Microsoft.OData.Client.DataServiceContext, global::System.IDisposable {
        /// <summary>
        /// There are no comments for Zielvereinbarungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<Zielvereinbarungen> Zielvereinbarungen {
            // Creating the query sends nothing to the service; the request is only issued when the
            // query is enumerated or executed.
            get {
                // The root query is built once and cached, so every later read returns the same
                // instance. Composing LINQ operators on it yields a new query, which leaves this
                // cached root unfiltered for other callers.
                if (this._Zielvereinbarungen == null) {
                    // The string must match the entity set name the service exposes; the type
                    // argument only shapes materialization. A mismatch is only noticed when the
                    // query is executed, not here.
                    this._Zielvereinbarungen = base.CreateQuery<Zielvereinbarungen>("Zielvereinbarungen");
                }
                // Callers share this instance for the lifetime of the context, so it picks up
                // context-wide settings such as merge options at execution time.
                return this._Zielvereinbarungen;
            }
        }
        /// <summary>
        /// There are no comments for ZielvereinbarungenAufgaben in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenAufgaben> ZielvereinbarungenAufgaben {
            get {
                // Built lazily on first read and reused afterwards, like the other root queries on
                // this context.
                if (this._ZielvereinbarungenAufgaben == null) {
                    // The set name string is what goes into the request URI, so renaming the
                    // property alone does not change the endpoint used.
                    this._ZielvereinbarungenAufgaben = base.CreateQuery<ZielvereinbarungenAufgaben>("ZielvereinbarungenAufgaben");
                }
                return this._ZielvereinbarungenAufgaben;
            }
        }
        /// <summary>
        /// There are no comments for ZielvereinbarungenFoerderbedarf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenFoerderbedarf> ZielvereinbarungenFoerderbedarf {
            get {
                // Lazily created once per context instance; later reads return the cached root.
                if (this._ZielvereinbarungenFoerderbedarf == null) {
                    // The set name is taken verbatim, so it has to keep the exact casing the
                    // service publishes.
                    this._ZielvereinbarungenFoerderbedarf = base.CreateQuery<ZielvereinbarungenFoerderbedarf>("ZielvereinbarungenFoerderbedarf");
                }
                return this._ZielvereinbarungenFoerderbedarf;
            }
        }
        /// <summary>
        /// There are no comments for ZielvereinbarungenInhalte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenInhalte> ZielvereinbarungenInhalte {
            get {
                // Cached root query; filters applied by callers produce new queries and do not
                // alter it.
                if (this._ZielvereinbarungenInhalte == null) {
                    // As with the other sets, nothing is fetched until the returned query is
                    // enumerated.
                    this._ZielvereinbarungenInhalte = base.CreateQuery<ZielvereinbarungenInhalte>("ZielvereinbarungenInhalte");
                }
                return this._ZielvereinbarungenInhalte;
            }
        }
        /// <summary>
        /// There are no comments for ZuschlagNichtErhaltenGruende in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<ZuschlagNichtErhaltenGruende> ZuschlagNichtErhaltenGruende {
            get {
                // Created on first access only, then shared by all callers of this context.
                if (this._ZuschlagNichtErhaltenGruende == null) {
                    // The set name is passed through unchanged to the request path.
                    this._ZuschlagNichtErhaltenGruende = base.CreateQuery<ZuschlagNichtErhaltenGruende>("ZuschlagNichtErhaltenGruende");
                }
                return this._ZuschlagNichtErhaltenGruende;
            }
        }
        /// <summary>
        /// There are no comments for Zustaendigkeiten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<Zustaendigkeiten> Zustaendigkeiten {
            get {
                // Lazily cached root query for this set.
                if (this._Zustaendigkeiten == null) {
                    // Both this set and the base set below are exposed separately, each with its
                    // own set name and entity type.
                    this._Zustaendigkeiten = base.CreateQuery<Zustaendigkeiten>("Zustaendigkeiten");
                }
                return this._Zustaendigkeiten;
            }
        }
        /// <summary>
        /// There are no comments for ZustaendigkeitenBase in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<ZustaendigkeitenBase> ZustaendigkeitenBase {
            get {
                // Created once on first read and then reused.
                if (this._ZustaendigkeitenBase == null) {
                    // Queried under its own set name, so results come from that set and are
                    // materialized as this type only.
                    this._ZustaendigkeitenBase = base.CreateQuery<ZustaendigkeitenBase>("ZustaendigkeitenBase");
                }
                return this._ZustaendigkeitenBase;
            }
        }
        /// <summary>
        /// There are no comments for GetLeistungenByGroupIdResult in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<GetLeistungenByGroupIdResultTypedViewRow> GetLeistungenByGroupIdResult {
            get {
                // Cached like the entity set queries; executing it again issues a fresh request
                // each time.
                if (this._GetLeistungenByGroupIdResult == null) {
                    // Rows are materialized as the typed view row type, while the request targets
                    // the set named by the string.
                    this._GetLeistungenByGroupIdResult = base.CreateQuery<GetLeistungenByGroupIdResultTypedViewRow>("GetLeistungenByGroupIdResult");
                }
                // Returns the shared root; compose further operators on a copy rather than
                // expecting this instance to change.
                return this._GetLeistungenByGroupIdResult;
            }
        }
        #region Service-Operations Invocation Methods
        /// <summary>
        /// There are no comments for AccessRights in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAccessRights(AccessRights accessRights) {
            // Only queues the record in the context's change tracker in the Added state; nothing
            // reaches the service until changes are saved. Passing null, or a record the context
            // already tracks, makes the base call throw.
            base.AddObject("AccessRights", accessRights);
        }
        /// <summary>
        /// There are no comments for AdressenBase in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAdressenBase(AdressenBase adressenBase) {
            // The set name must match the service's entity set, because the insert request is
            // posted to that set when changes are saved.
            base.AddObject("AdressenBase", adressenBase);
        }
        /// <summary>
        /// There are no comments for AdressenTelefonIndex in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAdressenTelefonIndex(AdressenTelefonIndex adressenTelefonIndex) {
            // Queued records are sent in the order they were added, so add a parent record before
            // records that depend on it.
            base.AddObject("AdressenTelefonIndex", adressenTelefonIndex);
        }
        /// <summary>
        /// There are no comments for AghAbrechnungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAghAbrechnungen(AghAbrechnungen aghAbrechnungen) {
            // A record stays tracked after saving; adding the same instance again to this or
            // another set is rejected by the context.
            base.AddObject("AghAbrechnungen", aghAbrechnungen);
        }
        /// <summary>
        /// There are no comments for AghAbrechnungenEreignisse in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAghAbrechnungenEreignisse(AghAbrechnungenEreignisse aghAbrechnungenEreignisse) {
            // Relationships to other records are not created by this call; they need separate link
            // calls on the context before saving.
            base.AddObject("AghAbrechnungenEreignisse", aghAbrechnungenEreignisse);
        }
        /// <summary>
        /// There are no comments for AghAbrechnungenTn in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAghAbrechnungenTn(AghAbrechnungenTn aghAbrechnungenTn) {
            // If saving fails, the record remains queued in the Added state and will be sent again
            // on the next save.
            base.AddObject("AghAbrechnungenTn", aghAbrechnungenTn);
        }
        /// <summary>
        /// There are no comments for AghBerichte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAghBerichte(AghBerichte aghBerichte) {
            // Only the context's pending changes grow here; no request is made.
            base.AddObject("AghBerichte", aghBerichte);
        }
        /// <summary>
        /// There are no comments for Akquise in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAkquise(Akquise akquise) {
            // The set name is fixed here, so a subtype instance is still posted to this set.
            base.AddObject("Akquise", akquise);
        }
        /// <summary>
        /// There are no comments for Aktivierung in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAktivierung(Aktivierung aktivierung) {
            // Queued for insert on the next save; until then the service does not know the record.
            base.AddObject("Aktivierung", aktivierung);
        }
        /// <summary>
        /// There are no comments for Angebote in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAngebote(Angebote angebote) {
            // The instance becomes owned by the change tracker; later property changes on it are
            // sent with the insert.
            base.AddObject("Angebote", angebote);
        }
        /// <summary>
        /// There are no comments for AnwesenheitAUB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitAUB(AnwesenheitAUB anwesenheitAUB) {
            // Queued in Added state; a null argument is rejected by the base call.
            base.AddObject("AnwesenheitAUB", anwesenheitAUB);
        }
        /// <summary>
        /// There are no comments for Anwesenheitsschluessel in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitsschluessel(Anwesenheitsschluessel anwesenheitsschluessel) {
            base.AddObject("Anwesenheitsschluessel", anwesenheitsschluessel);
        }
        /// <summary>
        /// There are no comments for AnwesenheitsschluesselMandanten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitsschluesselMandanten(AnwesenheitsschluesselMandanten anwesenheitsschluesselMandanten) {
            base.AddObject("AnwesenheitsschluesselMandanten", anwesenheitsschluesselMandanten);
        }
        /// <summary>
        /// There are no comments for AnwesenheitsschluesselMassnahmen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitsschluesselMassnahmen(AnwesenheitsschluesselMassnahmen anwesenheitsschluesselMassnahmen) {
            base.AddObject("AnwesenheitsschluesselMassnahmen", anwesenheitsschluesselMassnahmen);
        }
        /// <summary>
        /// There are no comments for AnwesenheitsschluesselSummen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitsschluesselSummen(AnwesenheitsschluesselSummen anwesenheitsschluesselSummen) {
            base.AddObject("AnwesenheitsschluesselSummen", anwesenheitsschluesselSummen);
        }
        /// <summary>
        /// There are no comments for AnwesenheitsschluesselVorlagen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitsschluesselVorlagen(AnwesenheitsschluesselVorlagen anwesenheitsschluesselVorlagen) {
            base.AddObject("AnwesenheitsschluesselVorlagen", anwesenheitsschluesselVorlagen);
        }
        /// <summary>
        /// There are no comments for AnwesenheitTn in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitTn(AnwesenheitTn anwesenheitTn) {
            // Dependent records added through other methods should be queued after this one so the
            // inserts arrive in a workable order.
            base.AddObject("AnwesenheitTn", anwesenheitTn);
        }
        /// <summary>
        /// There are no comments for AnwesenheitTnTexte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAnwesenheitTnTexte(AnwesenheitTnTexte anwesenheitTnTexte) {
            base.AddObject("AnwesenheitTnTexte", anwesenheitTnTexte);
        }
        /// <summary>
        /// There are no comments for Arbeitszeiten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToArbeitszeiten(Arbeitszeiten arbeitszeiten) {
            base.AddObject("Arbeitszeiten", arbeitszeiten);
        }
        /// <summary>
        /// There are no comments for ArbeitszeitenTage in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToArbeitszeitenTage(ArbeitszeitenTage arbeitszeitenTage) {
            base.AddObject("ArbeitszeitenTage", arbeitszeitenTage);
        }
        /// <summary>
        /// There are no comments for AsaAbrechnungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAsaAbrechnungen(AsaAbrechnungen asaAbrechnungen) {
            base.AddObject("AsaAbrechnungen", asaAbrechnungen);
        }
        /// <summary>
        /// There are no comments for AsaAbrechnungenTn in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAsaAbrechnungenTn(AsaAbrechnungenTn asaAbrechnungenTn) {
            base.AddObject("AsaAbrechnungenTn", asaAbrechnungenTn);
        }
        /// <summary>
        /// There are no comments for AspNetRoles in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAspNetRoles(AspNetRoles aspNetRoles) {
            // Goes through the same queued insert path as every other table; no validation of the
            // record happens on the client here.
            base.AddObject("AspNetRoles", aspNetRoles);
        }
        /// <summary>
        /// There are no comments for AspNetUserClaims in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAspNetUserClaims(AspNetUserClaims aspNetUserClaims) {
            base.AddObject("AspNetUserClaims", aspNetUserClaims);
        }
        /// <summary>
        /// There are no comments for AspNetUserLogins in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAspNetUserLogins(AspNetUserLogins aspNetUserLogins) {
            base.AddObject("AspNetUserLogins", aspNetUserLogins);
        }
        /// <summary>
        /// There are no comments for AspNetUserRoles in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAspNetUserRoles(AspNetUserRoles aspNetUserRoles) {
            base.AddObject("AspNetUserRoles", aspNetUserRoles);
        }
        /// <summary>
        /// There are no comments for AspNetUsers in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAspNetUsers(AspNetUsers aspNetUsers) {
            // Only queues the insert; the record is sent when changes are saved.
            base.AddObject("AspNetUsers", aspNetUsers);
        }
        /// <summary>
        /// There are no comments for Aufgaben in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAufgaben(Aufgaben aufgaben) {
            base.AddObject("Aufgaben", aufgaben);
        }
        /// <summary>
        /// There are no comments for Auftraege in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraege(Auftraege auftraege) {
            // Parent records like this one should be queued before related entries such as those
            // added by the methods that follow.
            base.AddObject("Auftraege", auftraege);
        }
        /// <summary>
        /// There are no comments for AuftraegeDebitoren in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeDebitoren(AuftraegeDebitoren auftraegeDebitoren) {
            base.AddObject("AuftraegeDebitoren", auftraegeDebitoren);
        }
        /// <summary>
        /// There are no comments for AuftraegeDurchführungsorte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeDurchführungsorte(AuftraegeDurchführungsorte auftraegeDurchführungsorte) {
            // The set name contains a non-ASCII character and is sent as-is, so it must match the
            // service's set name exactly.
            base.AddObject("AuftraegeDurchführungsorte", auftraegeDurchführungsorte);
        }
        /// <summary>
        /// There are no comments for AuftraegeEmawAwAutomatikLog in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeEmawAwAutomatikLog(AuftraegeEmawAwAutomatikLog auftraegeEmawAwAutomatikLog) {
            base.AddObject("AuftraegeEmawAwAutomatikLog", auftraegeEmawAwAutomatikLog);
        }
        /// <summary>
        /// There are no comments for AuftraegeEmawDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeEmawDaten(AuftraegeEmawDaten auftraegeEmawDaten) {
            base.AddObject("AuftraegeEmawDaten", auftraegeEmawDaten);
        }
        /// <summary>
        /// There are no comments for AuftraegeEmawNummern in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeEmawNummern(AuftraegeEmawNummern auftraegeEmawNummern) {
            base.AddObject("AuftraegeEmawNummern", auftraegeEmawNummern);
        }
        /// <summary>
        /// There are no comments for AuftraegeInGeDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeInGeDaten(AuftraegeInGeDaten auftraegeInGeDaten) {
            base.AddObject("AuftraegeInGeDaten", auftraegeInGeDaten);
        }
        /// <summary>
        /// There are no comments for AuftraegeInGeDatenUnterrichtszeiten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeInGeDatenUnterrichtszeiten(AuftraegeInGeDatenUnterrichtszeiten auftraegeInGeDatenUnterrichtszeiten) {
            base.AddObject("AuftraegeInGeDatenUnterrichtszeiten", auftraegeInGeDatenUnterrichtszeiten);
        }
        /// <summary>
        /// There are no comments for AuftraegeKonfig in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeKonfig(AuftraegeKonfig auftraegeKonfig) {
            base.AddObject("AuftraegeKonfig", auftraegeKonfig);
        }
        /// <summary>
        /// There are no comments for AuftraegeKursNet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeKursNet(AuftraegeKursNet auftraegeKursNet) {
            base.AddObject("AuftraegeKursNet", auftraegeKursNet);
        }
        /// <summary>
        /// There are no comments for AuftraegeKursNetVeranstaltungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeKursNetVeranstaltungen(AuftraegeKursNetVeranstaltungen auftraegeKursNetVeranstaltungen) {
            base.AddObject("AuftraegeKursNetVeranstaltungen", auftraegeKursNetVeranstaltungen);
        }
        /// <summary>
        /// There are no comments for AuftraegeLehrmittel in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeLehrmittel(AuftraegeLehrmittel auftraegeLehrmittel) {
            base.AddObject("AuftraegeLehrmittel", auftraegeLehrmittel);
        }
        /// <summary>
        /// There are no comments for AuftraegeStufen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeStufen(AuftraegeStufen auftraegeStufen) {
            base.AddObject("AuftraegeStufen", auftraegeStufen);
        }
        /// <summary>
        /// There are no comments for AuftraegeTypen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeTypen(AuftraegeTypen auftraegeTypen) {
            base.AddObject("AuftraegeTypen", auftraegeTypen);
        }
        /// <summary>
        /// There are no comments for AuftraegeTypenStandardstufen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeTypenStandardstufen(AuftraegeTypenStandardstufen auftraegeTypenStandardstufen) {
            base.AddObject("AuftraegeTypenStandardstufen", auftraegeTypenStandardstufen);
        }
        /// <summary>
        /// There are no comments for AuftraegeUnterbrechungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeUnterbrechungen(AuftraegeUnterbrechungen auftraegeUnterbrechungen) {
            base.AddObject("AuftraegeUnterbrechungen", auftraegeUnterbrechungen);
        }
        /// <summary>
        /// There are no comments for AuftraegeZustaendigkeiten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftraegeZustaendigkeiten(AuftraegeZustaendigkeiten auftraegeZustaendigkeiten) {
            base.AddObject("AuftraegeZustaendigkeiten", auftraegeZustaendigkeiten);
        }
        /// <summary>
        /// There are no comments for AufträgeKompetenzen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAufträgeKompetenzen(AufträgeKompetenzen aufträgeKompetenzen) {
            // The non-ASCII set name is used verbatim in the request path and must match the
            // service's spelling.
            base.AddObject("AufträgeKompetenzen", aufträgeKompetenzen);
        }
        /// <summary>
        /// There are no comments for AufträgeLeistungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAufträgeLeistungen(AufträgeLeistungen aufträgeLeistungen) {
            base.AddObject("AufträgeLeistungen", aufträgeLeistungen);
        }
        /// <summary>
        /// There are no comments for AufträgeLeistungsfaktoren in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAufträgeLeistungsfaktoren(AufträgeLeistungsfaktoren aufträgeLeistungsfaktoren) {
            base.AddObject("AufträgeLeistungsfaktoren", aufträgeLeistungsfaktoren);
        }
        /// <summary>
        /// There are no comments for Auftragschecklisten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftragschecklisten(Auftragschecklisten auftragschecklisten) {
            base.AddObject("Auftragschecklisten", auftragschecklisten);
        }
        /// <summary>
        /// There are no comments for AuftragschecklistenTN in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAuftragschecklistenTN(AuftragschecklistenTN auftragschecklistenTN) {
            base.AddObject("AuftragschecklistenTN", auftragschecklistenTN);
        }
        /// <summary>
        /// There are no comments for Ausschreibungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAusschreibungen(Ausschreibungen ausschreibungen) {
            base.AddObject("Ausschreibungen", ausschreibungen);
        }
        /// <summary>
        /// There are no comments for AusschreibungenVergabearten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToAusschreibungenVergabearten(AusschreibungenVergabearten ausschreibungenVergabearten) {
            base.AddObject("AusschreibungenVergabearten", ausschreibungenVergabearten);
        }
        /// <summary>
        /// There are no comments for Bankleitzahlen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBankleitzahlen(Bankleitzahlen bankleitzahlen) {
            base.AddObject("Bankleitzahlen", bankleitzahlen);
        }
        /// <summary>
        /// There are no comments for Banktransaktionen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBanktransaktionen(Banktransaktionen banktransaktionen) {
            base.AddObject("Banktransaktionen", banktransaktionen);
        }
        /// <summary>
        /// There are no comments for Bankverbindungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBankverbindungen(Bankverbindungen bankverbindungen) {
            base.AddObject("Bankverbindungen", bankverbindungen);
        }
        /// <summary>
        /// There are no comments for BankverbindungenUmsätze in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBankverbindungenUmsätze(BankverbindungenUmsätze bankverbindungenUmsätze) {
            // The set name with an umlaut is passed unchanged; spelling it with a substitute would
            // target a different, likely unknown set.
            base.AddObject("BankverbindungenUmsätze", bankverbindungenUmsätze);
        }
        /// <summary>
        /// There are no comments for BausteineTn in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBausteineTn(BausteineTn bausteineTn) {
            base.AddObject("BausteineTn", bausteineTn);
        }
        /// <summary>
        /// There are no comments for BausteineTnAbschnitte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBausteineTnAbschnitte(BausteineTnAbschnitte bausteineTnAbschnitte) {
            base.AddObject("BausteineTnAbschnitte", bausteineTnAbschnitte);
        }
        /// <summary>
        /// There are no comments for Bausteinfilter in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBausteinfilter(Bausteinfilter bausteinfilter) {
            base.AddObject("Bausteinfilter", bausteinfilter);
        }
        /// <summary>
        /// There are no comments for Beendigungsgruende in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBeendigungsgruende(Beendigungsgruende beendigungsgruende) {
            base.AddObject("Beendigungsgruende", beendigungsgruende);
        }
        /// <summary>
        /// There are no comments for Beiträge in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBeiträge(Beiträge beiträge) {
            // The umlaut in the set name is part of the exact name sent to the service.
            base.AddObject("Beiträge", beiträge);
        }
        /// <summary>
        /// There are no comments for Berichte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerichte(Berichte berichte) {
            base.AddObject("Berichte", berichte);
        }
        /// <summary>
        /// There are no comments for Berichtshefte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerichtshefte(Berichtshefte berichtshefte) {
            base.AddObject("Berichtshefte", berichtshefte);
        }
        /// <summary>
        /// There are no comments for BerichtshefteEinträge in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerichtshefteEinträge(BerichtshefteEinträge berichtshefteEinträge) {
            base.AddObject("BerichtshefteEinträge", berichtshefteEinträge);
        }
        /// <summary>
        /// There are no comments for BerichtshefteEinträgeTexte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerichtshefteEinträgeTexte(BerichtshefteEinträgeTexte berichtshefteEinträgeTexte) {
            base.AddObject("BerichtshefteEinträgeTexte", berichtshefteEinträgeTexte);
        }
        /// <summary>
        /// There are no comments for Berichtsprofile in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerichtsprofile(Berichtsprofile berichtsprofile) {
            base.AddObject("Berichtsprofile", berichtsprofile);
        }
        /// <summary>
        /// There are no comments for Berufsdaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerufsdaten(Berufsdaten berufsdaten) {
            base.AddObject("Berufsdaten", berufsdaten);
        }
        /// <summary>
        /// There are no comments for BerufsdatenAusbildungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerufsdatenAusbildungen(BerufsdatenAusbildungen berufsdatenAusbildungen) {
            base.AddObject("BerufsdatenAusbildungen", berufsdatenAusbildungen);
        }
        /// <summary>
        /// There are no comments for BerufsdatenPraktika in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerufsdatenPraktika(BerufsdatenPraktika berufsdatenPraktika) {
            base.AddObject("BerufsdatenPraktika", berufsdatenPraktika);
        }
        /// <summary>
        /// There are no comments for BerufsdatenQualifikationen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerufsdatenQualifikationen(BerufsdatenQualifikationen berufsdatenQualifikationen) {
            base.AddObject("BerufsdatenQualifikationen", berufsdatenQualifikationen);
        }
        /// <summary>
        /// There are no comments for BerufsdatenWerdegang in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerufsdatenWerdegang(BerufsdatenWerdegang berufsdatenWerdegang) {
            base.AddObject("BerufsdatenWerdegang", berufsdatenWerdegang);
        }
        /// <summary>
        /// There are no comments for Berufsfelder in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBerufsfelder(Berufsfelder berufsfelder) {
            base.AddObject("Berufsfelder", berufsfelder);
        }
        /// <summary>
        /// There are no comments for Betriebe in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBetriebe(Betriebe betriebe) {
            base.AddObject("Betriebe", betriebe);
        }
        /// <summary>
        /// There are no comments for BetriebeAusbildungsberufe in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBetriebeAusbildungsberufe(BetriebeAusbildungsberufe betriebeAusbildungsberufe) {
            base.AddObject("BetriebeAusbildungsberufe", betriebeAusbildungsberufe);
        }
        /// <summary>
        /// There are no comments for BetriebeTätigkeiten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBetriebeTätigkeiten(BetriebeTätigkeiten betriebeTätigkeiten) {
            base.AddObject("BetriebeTätigkeiten", betriebeTätigkeiten);
        }
        /// <summary>
        /// There are no comments for Beurteilungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBeurteilungen(Beurteilungen beurteilungen) {
            base.AddObject("Beurteilungen", beurteilungen);
        }
        /// <summary>
        /// There are no comments for Beziehungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBeziehungen(Beziehungen beziehungen) {
            base.AddObject("Beziehungen", beziehungen);
        }
        /// <summary>
        /// There are no comments for Beziehungsarten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBeziehungsarten(Beziehungsarten beziehungsarten) {
            base.AddObject("Beziehungsarten", beziehungsarten);
        }
        /// <summary>
        /// There are no comments for Branchen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBranchen(Branchen branchen) {
            base.AddObject("Branchen", branchen);
        }
        /// <summary>
        /// There are no comments for Buchungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBuchungen(Buchungen buchungen) {
            // Queued like every other insert; a record added twice is rejected because the context
            // already tracks it.
            base.AddObject("Buchungen", buchungen);
        }
        /// <summary>
        /// There are no comments for BuchungExportBuchungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBuchungExportBuchungen(BuchungExportBuchungen buchungExportBuchungen) {
            base.AddObject("BuchungExportBuchungen", buchungExportBuchungen);
        }
        /// <summary>
        /// There are no comments for BuchungExportPersonenkonten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBuchungExportPersonenkonten(BuchungExportPersonenkonten buchungExportPersonenkonten) {
            base.AddObject("BuchungExportPersonenkonten", buchungExportPersonenkonten);
        }
        /// <summary>
        /// There are no comments for BuchungExportSachkonten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBuchungExportSachkonten(BuchungExportSachkonten buchungExportSachkonten) {
            base.AddObject("BuchungExportSachkonten", buchungExportSachkonten);
        }
        /// <summary>
        /// There are no comments for BuchungExportStapel in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBuchungExportStapel(BuchungExportStapel buchungExportStapel) {
            base.AddObject("BuchungExportStapel", buchungExportStapel);
        }
        /// <summary>
        /// There are no comments for Buchungslisten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBuchungslisten(Buchungslisten buchungslisten) {
            base.AddObject("Buchungslisten", buchungslisten);
        }
        /// <summary>
        /// There are no comments for BuchungslistenBuchungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToBuchungslistenBuchungen(BuchungslistenBuchungen buchungslistenBuchungen) {
            // Last of the insert helpers; like the others it only records a pending change that is
            // posted on the next save.
            base.AddObject("BuchungslistenBuchungen", buchungslistenBuchungen);
        }
        #endregion
    }
}
