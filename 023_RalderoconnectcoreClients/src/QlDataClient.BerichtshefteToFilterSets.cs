/*
 * Exposes the service's entity sets, from BerichtshefteEinträge to Textbausteinfilter, as query
 * roots on the QlDataClient context. Each getter checks its own backing field. On the first read
 * it asks the base DataServiceContext.CreateQuery to build a DataServiceQuery for the set named by
 * a string, and later reads return that cached object. No request reaches the service until a
 * caller enumerates or executes a query. LINQ operators and query options applied by callers yield
 * new query objects, so the cached roots stay as created, and the getters can be read in any
 * order.
 */
namespace Raldero.connect.core.Clients
{
    public partial class QlDataClient : Microsoft.OData.Client.DataServiceContext, global::System.IDisposable
    {
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BerichtshefteEinträge-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BerichtshefteEinträge> BerichtshefteEinträge
        {
            // Reading the property sends nothing over the network. It only returns a query
            // description that a caller can refine and execute later, so the first read costs one
            // allocation and later reads cost nothing beyond a field access.
            get
            {
                // The backing field holds null until the first read, as any reference field does
                // by default. It is never reset here, so the CreateQuery branch runs on the first
                // read only and every later read goes straight to the return.
                if ((this._BerichtshefteEinträge == null))
                {
                    // CreateQuery combines the context's base URI with the set name, so with a
                    // service root R the root query addresses R/BerichtshefteEinträge. The ä is
                    // kept as written because the string has to equal the set name published in
                    // the service metadata.
                    this._BerichtshefteEinträge = base.CreateQuery<global::Raldero.connect.core.Clients.BerichtshefteEinträge>("BerichtshefteEinträge");
                }
                return this._BerichtshefteEinträge;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BerichtshefteEinträgeTexte-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BerichtshefteEinträgeTexte> BerichtshefteEinträgeTexte
        {
            // A derived context can override this virtual getter; callers going through the
            // property then get whatever query the override returns instead of this cached root.
            get
            {
                if ((this._BerichtshefteEinträgeTexte == null))
                {
                    // The type argument fixes the CLR type that entries of this set are
                    // materialized into, while the string alone decides which set the request
                    // addresses.
                    this._BerichtshefteEinträgeTexte = base.CreateQuery<global::Raldero.connect.core.Clients.BerichtshefteEinträgeTexte>("BerichtshefteEinträgeTexte");
                }
                // The same reference comes back on every read, so two reads are equal under
                // ReferenceEquals. A Where, OrderBy or Take applied by a caller builds a new query
                // from it and leaves this root unchanged.
                return this._BerichtshefteEinträgeTexte;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Berichtsprofile-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Berichtsprofile> Berichtsprofile
        {
            // Each enumeration of the returned query sends its own GET request, so iterating
            // Berichtsprofile twice fetches the set twice instead of reusing the first result.
            get
            {
                if ((this._Berichtsprofile == null))
                {
                    // Worked example: Berichtsprofile.Take(5) produces a new query whose URI is
                    // the Berichtsprofile path with $top=5 appended, while the query stored here
                    // still addresses the whole set.
                    this._Berichtsprofile = base.CreateQuery<global::Raldero.connect.core.Clients.Berichtsprofile>("Berichtsprofile");
                }
                // Entities read through this query are attached to this context under the
                // context's merge option, so later changes to them can be sent back through the
                // same context's SaveChanges.
                return this._Berichtsprofile;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Berufsdaten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Berufsdaten> Berufsdaten
        {
            // The getter is the only place here that fills its backing field, which keeps the
            // Berufsdaten root created in one spot and shared by all code using this context
            // instance.
            get
            {
                // A null field means no root has been built yet for Berufsdaten; the check stops a
                // fresh query object from being allocated on every read.
                if ((this._Berufsdaten == null))
                {
                    // Calling ToString on the query created here yields its request URI, the
                    // context's base URI followed by Berufsdaten, which shows where a request will
                    // go before it is sent.
                    this._Berufsdaten = base.CreateQuery<global::Raldero.connect.core.Clients.Berufsdaten>("Berufsdaten");
                }
                return this._Berufsdaten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BerufsdatenAusbildungen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BerufsdatenAusbildungen> BerufsdatenAusbildungen
        {
            // Same lazy pattern as the Berufsdaten getter: the BerufsdatenAusbildungen root is
            // created on the first read and returned from the field afterwards.
            get
            {
                if ((this._BerufsdatenAusbildungen == null))
                {
                    // The set name is a separate string from the property name. Renaming the
                    // property alone leaves the request target unchanged, while editing the string
                    // changes which set the service is asked for.
                    this._BerufsdatenAusbildungen = base.CreateQuery<global::Raldero.connect.core.Clients.BerufsdatenAusbildungen>("BerufsdatenAusbildungen");
                }
                return this._BerufsdatenAusbildungen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BerufsdatenPraktika-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BerufsdatenPraktika> BerufsdatenPraktika
        {
            // Reading the property twice in a row yields the same object; only the first read pays
            // for building it.
            get
            {
                if ((this._BerufsdatenPraktika == null))
                {
                    // AddQueryOption on the returned query, for example with $orderby, returns a
                    // new query carrying that option. The root stored here keeps no options, so
                    // options added by one caller are not seen by others reading this property.
                    this._BerufsdatenPraktika = base.CreateQuery<global::Raldero.connect.core.Clients.BerufsdatenPraktika>("BerufsdatenPraktika");
                }
                return this._BerufsdatenPraktika;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BerufsdatenQualifikationen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BerufsdatenQualifikationen> BerufsdatenQualifikationen
        {
            get
            {
                // The null test is the whole initialization guard: the first read that finds the
                // field empty assigns it, and later reads take the cached value.
                if ((this._BerufsdatenQualifikationen == null))
                {
                    // If the service publishes no set named BerufsdatenQualifikationen, nothing
                    // fails here. The error appears only when the query is executed, as a
                    // DataServiceQueryException carrying the service's response.
                    this._BerufsdatenQualifikationen = base.CreateQuery<global::Raldero.connect.core.Clients.BerufsdatenQualifikationen>("BerufsdatenQualifikationen");
                }
                return this._BerufsdatenQualifikationen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BerufsdatenWerdegang-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BerufsdatenWerdegang> BerufsdatenWerdegang
        {
            // Expand on the returned query, naming a navigation property, builds a new query that
            // asks the service to include related entities in the same response. The cached root
            // itself carries no $expand.
            get
            {
                if ((this._BerufsdatenWerdegang == null))
                {
                    // Going through base makes the call reach DataServiceContext's CreateQuery
                    // even if this class or a derived one declares a member of the same name.
                    this._BerufsdatenWerdegang = base.CreateQuery<global::Raldero.connect.core.Clients.BerufsdatenWerdegang>("BerufsdatenWerdegang");
                }
                return this._BerufsdatenWerdegang;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Berufsfelder-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Berufsfelder> Berufsfelder
        {
            // Worked example: Berufsfelder.Skip(20).Take(10) becomes one request for the
            // Berufsfelder set with $skip=20 and $top=10, returning items 21 to 30 in the order
            // the service delivers them.
            get
            {
                if ((this._Berufsfelder == null))
                {
                    // The string Berufsfelder becomes the path segment right after the service
                    // root; it is fixed text and does not depend on any argument.
                    this._Berufsfelder = base.CreateQuery<global::Raldero.connect.core.Clients.Berufsfelder>("Berufsfelder");
                }
                return this._Berufsfelder;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Betriebe-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Betriebe> Betriebe
        {
            // Callers that only need a count can apply Count to the returned query; the LINQ
            // provider turns that into a count request against Betriebe instead of downloading
            // every entity.
            get
            {
                if ((this._Betriebe == null))
                {
                    // With the field null on the first read, this assignment stores the new
                    // Betriebe root, so the next read's null check is false and the same object is
                    // returned.
                    this._Betriebe = base.CreateQuery<global::Raldero.connect.core.Clients.Betriebe>("Betriebe");
                }
                return this._Betriebe;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BetriebeAusbildungsberufe-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BetriebeAusbildungsberufe> BetriebeAusbildungsberufe
        {
            // The property type is DataServiceQuery rather than IQueryable, so callers can use
            // AddQueryOption, Expand and Execute on the root without casting.
            get
            {
                if ((this._BetriebeAusbildungsberufe == null))
                {
                    // Whatever the service exposes as BetriebeAusbildungsberufe has to match this
                    // string exactly, with no separators between its parts.
                    this._BetriebeAusbildungsberufe = base.CreateQuery<global::Raldero.connect.core.Clients.BetriebeAusbildungsberufe>("BetriebeAusbildungsberufe");
                }
                return this._BetriebeAusbildungsberufe;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BetriebeTätigkeiten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BetriebeTätigkeiten> BetriebeTätigkeiten
        {
            // The backing field is an instance field, reached through this, so each QlDataClient
            // instance builds and keeps its own BetriebeTätigkeiten query.
            get
            {
                if ((this._BetriebeTätigkeiten == null))
                {
                    // The string is the plain entity set name, written with its ä, not an escaped
                    // URI fragment.
                    this._BetriebeTätigkeiten = base.CreateQuery<global::Raldero.connect.core.Clients.BetriebeTätigkeiten>("BetriebeTätigkeiten");
                }
                return this._BetriebeTätigkeiten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Beurteilungen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Beurteilungen> Beurteilungen
        {
            // Because the getter does not contact the service, code can read Beurteilungen eagerly
            // and decide later whether to execute it.
            get
            {
                if ((this._Beurteilungen == null))
                {
                    // A query built here starts with no filter, ordering, paging or expansion;
                    // executed as it is, it asks for the Beurteilungen set in full, subject only
                    // to any limits the service applies.
                    this._Beurteilungen = base.CreateQuery<global::Raldero.connect.core.Clients.Beurteilungen>("Beurteilungen");
                }
                return this._Beurteilungen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Beziehungen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Beziehungen> Beziehungen
        {
            // Reads after the first return the stored object directly, so the property is cheap
            // enough to call inside loops or LINQ expressions.
            get
            {
                if ((this._Beziehungen == null))
                {
                    // Beziehungen and Beziehungsarten below are different sets with separate
                    // fields and names; a query on one does not return entities of the other.
                    this._Beziehungen = base.CreateQuery<global::Raldero.connect.core.Clients.Beziehungen>("Beziehungen");
                }
                return this._Beziehungen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Beziehungsarten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Beziehungsarten> Beziehungsarten
        {
            // Executing this query yields Beziehungsarten instances from the materializer; with
            // tracking on, reading the same keys again returns the objects already tracked instead
            // of new copies.
            get
            {
                if ((this._Beziehungsarten == null))
                {
                    // Creation waits until this point, so a context that never touches
                    // Beziehungsarten never allocates a query for it.
                    this._Beziehungsarten = base.CreateQuery<global::Raldero.connect.core.Clients.Beziehungsarten>("Beziehungsarten");
                }
                return this._Beziehungsarten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Branchen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Branchen> Branchen
        {
            // Worked example: Branchen.FirstOrDefault() is sent with $top=1 and returns null when
            // the set has no entries, instead of throwing.
            get
            {
                if ((this._Branchen == null))
                {
                    // The stored query is bound to this context, so requests made through it go
                    // out through this context, and settings and request events configured on the
                    // context apply to them.
                    this._Branchen = base.CreateQuery<global::Raldero.connect.core.Clients.Branchen>("Branchen");
                }
                return this._Branchen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Buchungen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Buchungen> Buchungen
        {
            // Once built, the Buchungen root comes back unchanged on every read, so code can keep
            // a reference to it and reuse it without rebuilding.
            get
            {
                if ((this._Buchungen == null))
                {
                    // Names that start with Buchung but continue differently, such as
                    // BuchungExportBuchungen and BuchungslistenBuchungen, are distinct sets; only
                    // this exact string addresses Buchungen.
                    this._Buchungen = base.CreateQuery<global::Raldero.connect.core.Clients.Buchungen>("Buchungen");
                }
                return this._Buchungen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BuchungExportBuchungen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BuchungExportBuchungen> BuchungExportBuchungen
        {
            // After the first read, each read of this property costs one null test and a field
            // load.
            get
            {
                if ((this._BuchungExportBuchungen == null))
                {
                    // The compiler checks the property's name but not this string, so a typo here
                    // is not caught at build time and shows only as a failed request when the
                    // query runs.
                    this._BuchungExportBuchungen = base.CreateQuery<global::Raldero.connect.core.Clients.BuchungExportBuchungen>("BuchungExportBuchungen");
                }
                return this._BuchungExportBuchungen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BuchungExportPersonenkonten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BuchungExportPersonenkonten> BuchungExportPersonenkonten
        {
            // Enumerating the returned query with foreach runs it synchronously on the calling
            // thread; the library's asynchronous execute methods are the alternative for code that
            // must not block.
            get
            {
                if ((this._BuchungExportPersonenkonten == null))
                {
                    // BuchungExportPersonenkonten gets its own field and its own query object,
                    // independent of the other BuchungExport sets beside it.
                    this._BuchungExportPersonenkonten = base.CreateQuery<global::Raldero.connect.core.Clients.BuchungExportPersonenkonten>("BuchungExportPersonenkonten");
                }
                return this._BuchungExportPersonenkonten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BuchungExportSachkonten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BuchungExportSachkonten> BuchungExportSachkonten
        {
            // The set properties can be read in any order, since each one initializes only its own
            // field.
            get
            {
                if ((this._BuchungExportSachkonten == null))
                {
                    // Worked example: BuchungExportSachkonten.Where(...).Take(3) produces one
                    // request combining $filter and $top on the BuchungExportSachkonten path; the
                    // LINQ provider translates the lambda into the filter expression.
                    this._BuchungExportSachkonten = base.CreateQuery<global::Raldero.connect.core.Clients.BuchungExportSachkonten>("BuchungExportSachkonten");
                }
                return this._BuchungExportSachkonten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BuchungExportStapel-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BuchungExportStapel> BuchungExportStapel
        {
            // The query is typed for BuchungExportStapel, so results need no casting and entity
            // properties can be used directly in LINQ lambdas.
            get
            {
                if ((this._BuchungExportStapel == null))
                {
                    // Building the query adds no entity to the context's tracking; tracking starts
                    // only when the results of an execution are materialized.
                    this._BuchungExportStapel = base.CreateQuery<global::Raldero.connect.core.Clients.BuchungExportStapel>("BuchungExportStapel");
                }
                return this._BuchungExportStapel;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Buchungslisten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Buchungslisten> Buchungslisten
        {
            // The first read decides when this root is created, so Buchungslisten gets its query
            // at the point of first use rather than up front.
            get
            {
                if ((this._Buchungslisten == null))
                {
                    // CreateQuery yields a query whose entity set is Buchungslisten; sets such as
                    // BuchungslistenBuchungen are separate roots with their own properties and
                    // fields.
                    this._Buchungslisten = base.CreateQuery<global::Raldero.connect.core.Clients.Buchungslisten>("Buchungslisten");
                }
                // Returning the cached object keeps identity stable: code that stores this query
                // and reads the property again later holds the very same instance.
                return this._Buchungslisten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BuchungslistenBuchungen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BuchungslistenBuchungen> BuchungslistenBuchungen
        {
            get
            {
                if ((this._BuchungslistenBuchungen == null))
                {
                    // With a service root R this query addresses R/BuchungslistenBuchungen, and
                    // each execution of a query derived from it repeats that request with the
                    // options the caller added.
                    this._BuchungslistenBuchungen = base.CreateQuery<global::Raldero.connect.core.Clients.BuchungslistenBuchungen>("BuchungslistenBuchungen");
                }
                // Execute on this root, or on a query derived from it, returns a sequence of
                // BuchungslistenBuchungen entities; a set with no entries yields an empty
                // sequence, not null.
                return this._BuchungslistenBuchungen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BuchungslistenFestschreibungen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BuchungslistenFestschreibungen> BuchungslistenFestschreibungen
        {
            // Nothing is sent to the service when this getter runs, even on the first read.
            get
            {
                if ((this._BuchungslistenFestschreibungen == null))
                {
                    // The type argument and the set name go together: changing one without the
                    // other points this typed query at a set whose entries may not map onto
                    // BuchungslistenFestschreibungen.
                    this._BuchungslistenFestschreibungen = base.CreateQuery<global::Raldero.connect.core.Clients.BuchungslistenFestschreibungen>("BuchungslistenFestschreibungen");
                }
                return this._BuchungslistenFestschreibungen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im BuchungslistenLeistungsarten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.BuchungslistenLeistungsarten> BuchungslistenLeistungsarten
        {
            get
            {
                // Checking for null before creating keeps one query object per context for
                // BuchungslistenLeistungsarten; without the check every read would allocate a new
                // root and reference comparisons between reads would fail.
                if ((this._BuchungslistenLeistungsarten == null))
                {
                    // The argument is the plain set name, not a relative URI with options; query
                    // options belong on derived queries, not in this string.
                    this._BuchungslistenLeistungsarten = base.CreateQuery<global::Raldero.connect.core.Clients.BuchungslistenLeistungsarten>("BuchungslistenLeistungsarten");
                }
                return this._BuchungslistenLeistungsarten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Buchungsstapel-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Buchungsstapel> Buchungsstapel
        {
            get
            {
                if ((this._Buchungsstapel == null))
                {
                    // On the first read the new root is stored before it is returned, so the
                    // returned object and the field refer to the same query from then on.
                    this._Buchungsstapel = base.CreateQuery<global::Raldero.connect.core.Clients.Buchungsstapel>("Buchungsstapel");
                }
                return this._Buchungsstapel;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Bundeslaender-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Bundeslaender> Bundeslaender
        {
            get
            {
                // After the first read this condition is false for the life of the context
                // instance, since the getter never sets the field back to null.
                if ((this._Bundeslaender == null))
                {
                    // This set name is spelled with ae, while FeiertageBundesländer further down
                    // uses ä; each string must match the name the service publishes for its own
                    // set, so neither spelling can be swapped for the other.
                    this._Bundeslaender = base.CreateQuery<global::Raldero.connect.core.Clients.Bundeslaender>("Bundeslaender");
                }
                return this._Bundeslaender;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Certificates-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Certificates> Certificates
        {
            // Executed results come back as Certificates objects; with tracking active, edits to
            // them stay local until the context saves changes.
            get
            {
                if ((this._Certificates == null))
                {
                    // Certificates is used exactly as written, like the other names passed to
                    // CreateQuery in these getters.
                    this._Certificates = base.CreateQuery<global::Raldero.connect.core.Clients.Certificates>("Certificates");
                }
                return this._Certificates;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im CertificatesHistory-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.CertificatesHistory> CertificatesHistory
        {
            get
            {
                if ((this._CertificatesHistory == null))
                {
                    // CertificatesHistory is its own root, not a navigation from Certificates; for
                    // a service root R its query addresses R/CertificatesHistory directly.
                    this._CertificatesHistory = base.CreateQuery<global::Raldero.connect.core.Clients.CertificatesHistory>("CertificatesHistory");
                }
                // Returning the cached root lets callers build several independent queries from
                // it, for example one with $top=10 and one counting entries, without either
                // affecting the other.
                return this._CertificatesHistory;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Config-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Config> Config
        {
            // Filtering of Config happens on the service once a derived query carries a $filter;
            // the root returned here fetches all Config entries if executed unchanged.
            get
            {
                if ((this._Config == null))
                {
                    // The type argument Config and the string Config share a spelling but play
                    // different roles: one chooses the CLR type for materialized results, the
                    // other the URI segment of the request.
                    this._Config = base.CreateQuery<global::Raldero.connect.core.Clients.Config>("Config");
                }
                return this._Config;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im ControllingStatus-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ControllingStatus> ControllingStatus
        {
            // Because the getter is virtual, a class derived from QlDataClient can supply its own
            // ControllingStatus query, and all callers using the property receive it.
            get
            {
                if ((this._ControllingStatus == null))
                {
                    // Worked example: calling ToString on this root returns the service root
                    // followed by ControllingStatus with no query string, because no options have
                    // been applied yet.
                    this._ControllingStatus = base.CreateQuery<global::Raldero.connect.core.Clients.ControllingStatus>("ControllingStatus");
                }
                return this._ControllingStatus;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Countries-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Countries> Countries
        {
            get
            {
                // A context that never reads Countries keeps this field null throughout and never
                // builds the query.
                if ((this._Countries == null))
                {
                    // Countries and CountryStates below are independent roots, each with its own
                    // field and set name.
                    this._Countries = base.CreateQuery<global::Raldero.connect.core.Clients.Countries>("Countries");
                }
                // Queries derived from the returned root by LINQ still execute through this
                // context.
                return this._Countries;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im CountryStates-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.CountryStates> CountryStates
        {
            // The CountryStates root is typed for CountryStates entities, and results are fetched
            // only once the query is enumerated or executed.
            get
            {
                if ((this._CountryStates == null))
                {
                    // An unreachable service does not affect this line, since no request is made
                    // here; such errors appear only on execution.
                    this._CountryStates = base.CreateQuery<global::Raldero.connect.core.Clients.CountryStates>("CountryStates");
                }
                return this._CountryStates;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im DeBeVUsers-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.DeBeVUsers> DeBeVUsers
        {
            get
            {
                if ((this._DeBeVUsers == null))
                {
                    // DeBeVUsers is passed exactly as spelled, with its mixed capitals; the
                    // request addresses the set of that name under the service root.
                    this._DeBeVUsers = base.CreateQuery<global::Raldero.connect.core.Clients.DeBeVUsers>("DeBeVUsers");
                }
                // The returned root is shared by all code using this context instance, and
                // composing LINQ on it leaves it as it is.
                return this._DeBeVUsers;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Dokumente-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Dokumente> Dokumente
        {
            // Dokumente is the first of several Dokument sets here, each built lazily in its own
            // getter; reading one does not build the others.
            get
            {
                if ((this._Dokumente == null))
                {
                    // Worked example: with the root at R/Dokumente,
                    // Dokumente.OrderBy(...).Take(20) is sent as one GET with $orderby and
                    // $top=20, and the first 20 entries in that order come back.
                    this._Dokumente = base.CreateQuery<global::Raldero.connect.core.Clients.Dokumente>("Dokumente");
                }
                return this._Dokumente;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im DokumenteDaten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.DokumenteDaten> DokumenteDaten
        {
            get
            {
                if ((this._DokumenteDaten == null))
                {
                    // Entries of DokumenteDaten are materialized into DokumenteDaten objects; the
                    // root fetches every entry of the set when executed without options.
                    this._DokumenteDaten = base.CreateQuery<global::Raldero.connect.core.Clients.DokumenteDaten>("DokumenteDaten");
                }
                return this._DokumenteDaten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im DokumenteMeta-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.DokumenteMeta> DokumenteMeta
        {
            // Reading DokumenteMeta from different places returns one shared root per context
            // instance.
            get
            {
                if ((this._DokumenteMeta == null))
                {
                    // The set name is the literal DokumenteMeta; a Select projection on a derived
                    // query adds $select, so only the listed properties are transferred.
                    this._DokumenteMeta = base.CreateQuery<global::Raldero.connect.core.Clients.DokumenteMeta>("DokumenteMeta");
                }
                return this._DokumenteMeta;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Dokumententypen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Dokumententypen> Dokumententypen
        {
            get
            {
                // Testing the field for null instead of keeping a separate flag means the field
                // itself shows whether the Dokumententypen root exists yet.
                if ((this._Dokumententypen == null))
                {
                    // Dokumententypen and Dokumentkategorien below differ only in names and types;
                    // each name maps to its own entity set on the service.
                    this._Dokumententypen = base.CreateQuery<global::Raldero.connect.core.Clients.Dokumententypen>("Dokumententypen");
                }
                return this._Dokumententypen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Dokumentkategorien-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Dokumentkategorien> Dokumentkategorien
        {
            // Enumerating Dokumentkategorien directly returns entries in whatever order the
            // service chooses, since the root carries no $orderby.
            get
            {
                if ((this._Dokumentkategorien == null))
                {
                    this._Dokumentkategorien = base.CreateQuery<global::Raldero.connect.core.Clients.Dokumentkategorien>("Dokumentkategorien");
                }
                return this._Dokumentkategorien;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im DokumentPfade-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.DokumentPfade> DokumentPfade
        {
            get
            {
                if ((this._DokumentPfade == null))
                {
                    // DokumentPfade joins its two parts without a separator, matching the set name
                    // the service is asked for; a space or hyphen would name a different set.
                    this._DokumentPfade = base.CreateQuery<global::Raldero.connect.core.Clients.DokumentPfade>("DokumentPfade");
                }
                return this._DokumentPfade;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EintraegeAusbildungsdoku-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EintraegeAusbildungsdoku> EintraegeAusbildungsdoku
        {
            // EintraegeAusbildungsdoku starts the group of Eintraege sets; each has its own lazily
            // built root, so reading one leaves the others' fields null.
            get
            {
                if ((this._EintraegeAusbildungsdoku == null))
                {
                    // This name is written with ae, whereas EinträgeThemen and
                    // EinträgeGesprächsnotizenPartner further down use ä; each string follows the
                    // published name of its own set.
                    this._EintraegeAusbildungsdoku = base.CreateQuery<global::Raldero.connect.core.Clients.EintraegeAusbildungsdoku>("EintraegeAusbildungsdoku");
                }
                return this._EintraegeAusbildungsdoku;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EintraegeBase-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EintraegeBase> EintraegeBase
        {
            get
            {
                if ((this._EintraegeBase == null))
                {
                    // EintraegeBase and EntryBase further down are separate sets with separate
                    // roots; a query on one goes to its own path and materializes its own type.
                    this._EintraegeBase = base.CreateQuery<global::Raldero.connect.core.Clients.EintraegeBase>("EintraegeBase");
                }
                // The root is returned unchanged; a filter that narrows EintraegeBase to some
                // entries belongs on a derived query, which leaves this root intact for other
                // callers.
                return this._EintraegeBase;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EintraegeGespraechsnotizen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EintraegeGespraechsnotizen> EintraegeGespraechsnotizen
        {
            get
            {
                if ((this._EintraegeGespraechsnotizen == null))
                {
                    // Spelled with ae and without Partner, this name addresses a different set
                    // from EinträgeGesprächsnotizenPartner, although the two read alike.
                    this._EintraegeGespraechsnotizen = base.CreateQuery<global::Raldero.connect.core.Clients.EintraegeGespraechsnotizen>("EintraegeGespraechsnotizen");
                }
                return this._EintraegeGespraechsnotizen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EintraegeNotizen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EintraegeNotizen> EintraegeNotizen
        {
            // Each read either builds the root once or returns it from the field, and CreateQuery
            // returns a new query object, so the getter does not return null.
            get
            {
                if ((this._EintraegeNotizen == null))
                {
                    this._EintraegeNotizen = base.CreateQuery<global::Raldero.connect.core.Clients.EintraegeNotizen>("EintraegeNotizen");
                }
                return this._EintraegeNotizen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EintraegeSozpaedBetreuung-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EintraegeSozpaedBetreuung> EintraegeSozpaedBetreuung
        {
            get
            {
                if ((this._EintraegeSozpaedBetreuung == null))
                {
                    // With a service root R, the root query for this set addresses
                    // R/EintraegeSozpaedBetreuung.
                    this._EintraegeSozpaedBetreuung = base.CreateQuery<global::Raldero.connect.core.Clients.EintraegeSozpaedBetreuung>("EintraegeSozpaedBetreuung");
                }
                return this._EintraegeSozpaedBetreuung;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EintraegeVerlaufsErfolgskontrolle-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EintraegeVerlaufsErfolgskontrolle> EintraegeVerlaufsErfolgskontrolle
        {
            // Even a long set name such as EintraegeVerlaufsErfolgskontrolle goes through the same
            // two steps: a null check on the field, then CreateQuery on the first read.
            get
            {
                if ((this._EintraegeVerlaufsErfolgskontrolle == null))
                {
                    this._EintraegeVerlaufsErfolgskontrolle = base.CreateQuery<global::Raldero.connect.core.Clients.EintraegeVerlaufsErfolgskontrolle>("EintraegeVerlaufsErfolgskontrolle");
                }
                // Applying LongCount to the returned query asks the service for the number of
                // entries instead of fetching the entities.
                return this._EintraegeVerlaufsErfolgskontrolle;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EinträgeGesprächsnotizenPartner-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EinträgeGesprächsnotizenPartner> EinträgeGesprächsnotizenPartner
        {
            get
            {
                if ((this._EinträgeGesprächsnotizenPartner == null))
                {
                    // Both umlauts in this name stay as written; replacing them with ae and ae
                    // would give a different set name.
                    this._EinträgeGesprächsnotizenPartner = base.CreateQuery<global::Raldero.connect.core.Clients.EinträgeGesprächsnotizenPartner>("EinträgeGesprächsnotizenPartner");
                }
                return this._EinträgeGesprächsnotizenPartner;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EinträgeThemen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EinträgeThemen> EinträgeThemen
        {
            get
            {
                // Until EinträgeThemen is read, its field is null and no query object exists for
                // it.
                if ((this._EinträgeThemen == null))
                {
                    // The type argument EinträgeThemen decides how returned entries are
                    // materialized, and the string decides which set is requested.
                    this._EinträgeThemen = base.CreateQuery<global::Raldero.connect.core.Clients.EinträgeThemen>("EinträgeThemen");
                }
                return this._EinträgeThemen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EntryBase-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EntryBase> EntryBase
        {
            // EntryBase starts a group of sets, EntryBase, EntryBaseCategoryLinks, EntryCategories
            // and EntryLinks, each with its own root and field.
            get
            {
                if ((this._EntryBase == null))
                {
                    // Worked example: EntryBase.Take(50), then EntryBase.Skip(50).Take(50), pages
                    // through the set in steps of 50; each page is a separate request built from
                    // this same cached root.
                    this._EntryBase = base.CreateQuery<global::Raldero.connect.core.Clients.EntryBase>("EntryBase");
                }
                return this._EntryBase;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EntryBaseCategoryLinks-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EntryBaseCategoryLinks> EntryBaseCategoryLinks
        {
            get
            {
                if ((this._EntryBaseCategoryLinks == null))
                {
                    // The root created here queries EntryBaseCategoryLinks as a set of its own and
                    // does not require EntryBase or EntryCategories to have been read first.
                    this._EntryBaseCategoryLinks = base.CreateQuery<global::Raldero.connect.core.Clients.EntryBaseCategoryLinks>("EntryBaseCategoryLinks");
                }
                return this._EntryBaseCategoryLinks;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EntryCategories-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EntryCategories> EntryCategories
        {
            get
            {
                // The test is true only on the first read of EntryCategories, which builds the
                // root; every later read passes over it.
                if ((this._EntryCategories == null))
                {
                    // The fixed set name keeps the URI path for EntryCategories the same for every
                    // request sent from this context.
                    this._EntryCategories = base.CreateQuery<global::Raldero.connect.core.Clients.EntryCategories>("EntryCategories");
                }
                return this._EntryCategories;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EntryLinks-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EntryLinks> EntryLinks
        {
            get
            {
                if ((this._EntryLinks == null))
                {
                    // Once executed, EntryLinks entities read through this root are tracked by the
                    // context, so an object left unchanged is not resent when changes are saved.
                    this._EntryLinks = base.CreateQuery<global::Raldero.connect.core.Clients.EntryLinks>("EntryLinks");
                }
                return this._EntryLinks;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Ereignisse-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Ereignisse> Ereignisse
        {
            // Ereignisse and EreignisseAnlagen below are separate roots; this getter builds only
            // the Ereignisse one.
            get
            {
                if ((this._Ereignisse == null))
                {
                    // Worked example: Ereignisse.Where(...).Count() sends one request for the
                    // number of matching Ereignisse entries and returns an int without
                    // materializing any entity.
                    this._Ereignisse = base.CreateQuery<global::Raldero.connect.core.Clients.Ereignisse>("Ereignisse");
                }
                return this._Ereignisse;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im EreignisseAnlagen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EreignisseAnlagen> EreignisseAnlagen
        {
            get
            {
                if ((this._EreignisseAnlagen == null))
                {
                    // EreignisseAnlagen is passed in full, so for a service root R the request
                    // path is R/EreignisseAnlagen, not a segment under Ereignisse.
                    this._EreignisseAnlagen = base.CreateQuery<global::Raldero.connect.core.Clients.EreignisseAnlagen>("EreignisseAnlagen");
                }
                return this._EreignisseAnlagen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Errorcodes-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Errorcodes> Errorcodes
        {
            // Errorcodes is read like the other sets: a lazily built root for the set of that
            // name.
            get
            {
                if ((this._Errorcodes == null))
                {
                    // The spelling Errorcodes, with a lowercase c, is the set name passed to the
                    // service and has to stay as it is.
                    this._Errorcodes = base.CreateQuery<global::Raldero.connect.core.Clients.Errorcodes>("Errorcodes");
                }
                return this._Errorcodes;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Export-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Export> Export
        {
            get
            {
                if ((this._Export == null))
                {
                    // Export is a set name passed to CreateQuery like the others; reading the
                    // property only builds a query and starts no action on the service.
                    this._Export = base.CreateQuery<global::Raldero.connect.core.Clients.Export>("Export");
                }
                return this._Export;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im ExternalProviders-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ExternalProviders> ExternalProviders
        {
            get
            {
                if ((this._ExternalProviders == null))
                {
                    // Once executed, ExternalProviders entries come back as ExternalProviders
                    // objects; with the root unchanged, the request fetches the whole set.
                    this._ExternalProviders = base.CreateQuery<global::Raldero.connect.core.Clients.ExternalProviders>("ExternalProviders");
                }
                return this._ExternalProviders;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Fachverbände-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Fachverbände> Fachverbände
        {
            get
            {
                // The Fachverbände root is built once here and reused on every later read.
                if ((this._Fachverbände == null))
                {
                    // The ä in Fachverbände stays in the string because it is part of the
                    // published set name.
                    this._Fachverbände = base.CreateQuery<global::Raldero.connect.core.Clients.Fachverbände>("Fachverbände");
                }
                return this._Fachverbände;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Fahrkostenlisten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Fahrkostenlisten> Fahrkostenlisten
        {
            // Fahrkostenlisten heads a group of four related sets, each its own independent root
            // with its own field.
            get
            {
                if ((this._Fahrkostenlisten == null))
                {
                    // With a service root R this query addresses R/Fahrkostenlisten;
                    // FahrkostenlistenTn and its two related sets have their own, longer paths.
                    this._Fahrkostenlisten = base.CreateQuery<global::Raldero.connect.core.Clients.Fahrkostenlisten>("Fahrkostenlisten");
                }
                return this._Fahrkostenlisten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im FahrkostenlistenTn-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FahrkostenlistenTn> FahrkostenlistenTn
        {
            get
            {
                if ((this._FahrkostenlistenTn == null))
                {
                    // The Tn suffix is part of the set name and is kept as it stands.
                    this._FahrkostenlistenTn = base.CreateQuery<global::Raldero.connect.core.Clients.FahrkostenlistenTn>("FahrkostenlistenTn");
                }
                return this._FahrkostenlistenTn;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im FahrkostenlistenTnFehlzeiten-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FahrkostenlistenTnFehlzeiten> FahrkostenlistenTnFehlzeiten
        {
            get
            {
                if ((this._FahrkostenlistenTnFehlzeiten == null))
                {
                    // The string names the full set FahrkostenlistenTnFehlzeiten, not a path under
                    // FahrkostenlistenTn.
                    this._FahrkostenlistenTnFehlzeiten = base.CreateQuery<global::Raldero.connect.core.Clients.FahrkostenlistenTnFehlzeiten>("FahrkostenlistenTnFehlzeiten");
                }
                return this._FahrkostenlistenTnFehlzeiten;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im FahrkostenlistenTnPositionen-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FahrkostenlistenTnPositionen> FahrkostenlistenTnPositionen
        {
            get
            {
                if ((this._FahrkostenlistenTnPositionen == null))
                {
                    // Reading FahrkostenlistenTnPositionen does not build the roots of
                    // FahrkostenlistenTn or Fahrkostenlisten; each field is filled only by its own
                    // getter.
                    this._FahrkostenlistenTnPositionen = base.CreateQuery<global::Raldero.connect.core.Clients.FahrkostenlistenTnPositionen>("FahrkostenlistenTnPositionen");
                }
                return this._FahrkostenlistenTnPositionen;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Fälle-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Fälle> Fälle
        {
            get
            {
                // A null field leads to one CreateQuery call for Fälle, and the stored query is
                // reused afterwards.
                if ((this._Fälle == null))
                {
                    // The string must be Fälle exactly; the request URI addresses the set of that
                    // name under the service root.
                    this._Fälle = base.CreateQuery<global::Raldero.connect.core.Clients.Fälle>("Fälle");
                }
                return this._Fälle;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Feiertage-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Feiertage> Feiertage
        {
            // Feiertage and FeiertageBundesländer are separate roots; this getter fills only the
            // Feiertage field.
            get
            {
                if ((this._Feiertage == null))
                {
                    // Worked example: Feiertage.Take(10) returns a new query whose ToString ends
                    // in Feiertage?$top=10, while calling ToString on this root still ends in
                    // Feiertage.
                    this._Feiertage = base.CreateQuery<global::Raldero.connect.core.Clients.Feiertage>("Feiertage");
                }
                return this._Feiertage;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im FeiertageBundesländer-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FeiertageBundesländer> FeiertageBundesländer
        {
            get
            {
                if ((this._FeiertageBundesländer == null))
                {
                    // The two-part name is passed in one piece, so for a service root R its root
                    // addresses R/FeiertageBundesländer.
                    this._FeiertageBundesländer = base.CreateQuery<global::Raldero.connect.core.Clients.FeiertageBundesländer>("FeiertageBundesländer");
                }
                return this._FeiertageBundesländer;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Feinziele-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Feinziele> Feinziele
        {
            get
            {
                if ((this._Feinziele == null))
                {
                    // Feinziele is built on the first read and kept, and FeinzieleAufgaben below
                    // keeps a separate root.
                    this._Feinziele = base.CreateQuery<global::Raldero.connect.core.Clients.Feinziele>("Feinziele");
                }
                return this._Feinziele;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im FeinzieleAufgaben-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FeinzieleAufgaben> FeinzieleAufgaben
        {
            // Reading FeinzieleAufgaben gives a root typed for FeinzieleAufgaben entities, built
            // on the first read.
            get
            {
                if ((this._FeinzieleAufgaben == null))
                {
                    this._FeinzieleAufgaben = base.CreateQuery<global::Raldero.connect.core.Clients.FeinzieleAufgaben>("FeinzieleAufgaben");
                }
                return this._FeinzieleAufgaben;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im FilterCategoriesBase-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FilterCategoriesBase> FilterCategoriesBase
        {
            get
            {
                if ((this._FilterCategoriesBase == null))
                {
                    // FilterCategoriesBase is requested by that exact name; results are
                    // materialized as FilterCategoriesBase objects and tracked by this context.
                    this._FilterCategoriesBase = base.CreateQuery<global::Raldero.connect.core.Clients.FilterCategoriesBase>("FilterCategoriesBase");
                }
                return this._FilterCategoriesBase;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Textbausteine-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Textbausteine> Textbausteine
        {
            // Textbausteine and Textbausteinfilter differ only at the end of their names, but they
            // are separate sets with separate roots.
            get
            {
                if ((this._Textbausteine == null))
                {
                    // Worked example: Textbausteine.Where(...).ToList() sends one request with a
                    // $filter on the Textbausteine path and returns a list that is empty when
                    // nothing matches.
                    this._Textbausteine = base.CreateQuery<global::Raldero.connect.core.Clients.Textbausteine>("Textbausteine");
                }
                return this._Textbausteine;
            }
        }
        /// <summary>
        /// Rufen Sie die einzelnen Entitäten im Textbausteinfilter-EntitySet ab.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Textbausteinfilter> Textbausteinfilter
        {
            get
            {
                if ((this._Textbausteinfilter == null))
                {
                    // Like the other roots, this one is built once on the first read from the
                    // plain set name, returned unchanged afterwards, and refined only through
                    // derived queries.
                    this._Textbausteinfilter = base.CreateQuery<global::Raldero.connect.core.Clients.Textbausteinfilter>("Textbausteinfilter");
                }
                // Callers receive the cached Textbausteinfilter root, and executing it unchanged
                // fetches every entry the service returns for the set.
                return this._Textbausteinfilter;
            }
        }
    }
}
