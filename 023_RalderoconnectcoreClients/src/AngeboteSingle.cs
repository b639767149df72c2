/*
 * Represents a query that addresses one Angebote on the service and lets a caller step from it to
 * that entity's related data without sending a request. Each navigation property extends the
 * current path by one segment. To-many links give a DataServiceQuery from Context.CreateQuery, and
 * to-one links wrap the new path in another single-entity query type. Every one of them throws
 * when this query is not composable; otherwise it builds its child query once and returns that
 * same object on later reads.
 */
using System;
using Raldero.connect.core.Clients;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Angebote in the schema.
    /// </summary>
    #pragma warning disable 1591

    public class AngeboteSingle : DataServiceQuerySingle<Angebote>
    {
        /// <summary>
        /// The eight fields cache child queries. Each is null until its property is first read on a
        /// composable query and is then kept for the life of this object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<Auftraege> _Auftraege;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypenSingle _Typ;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AusschreibungenSingle _Ausschreibung;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAdressenSingle _Standort;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProdukteSingle _Produkt;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<Referenznummern> _Referenznummern;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZuschlagNichtErhaltenGruendeSingle _ZuschlagNichtErhaltenGrund;

        /// <summary>
        /// Passes context and path straight to the base query. The other two constructors either
        /// take an explicit composable flag or start from an existing
        /// DataServiceQuerySingle&lt;Angebote&gt;.
        /// </summary>
        public AngeboteSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public AngeboteSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        public AngeboteSingle(DataServiceQuerySingle<Angebote> query)
            : base(query)
        {
        }

        /// <summary>
        /// Checks IsComposable before the cache, so on a non-composable query every read throws
        /// NotSupportedException and the field is never filled. Otherwise the first read calls
        /// Context.CreateQuery with GetPath("Auftraege"), and later reads return that same
        /// DataServiceQuery.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<Auftraege> Auftraege
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftraege == null))
                {
                    this._Auftraege = Context.CreateQuery<Auftraege>(GetPath("Auftraege"));
                }
                return this._Auftraege;
            }
        }

        /// <summary>
        /// A to-one link is wrapped as AuftraegeTypenSingle, built from the same Context and the
        /// path extended by "Typ". The result is again a single-entity query, not a collection
        /// query as with Auftraege.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypenSingle Typ
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Typ == null))
                {
                    this._Typ = new AuftraegeTypenSingle(Context, GetPath("Typ"));
                }
                return this._Typ;
            }
        }

        /// <summary>
        /// Same steps as Typ: composability check first, then a cached AusschreibungenSingle for
        /// the "Ausschreibung" segment.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AusschreibungenSingle Ausschreibung
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ausschreibung == null))
                {
                    this._Ausschreibung = new AusschreibungenSingle(Context, GetPath("Ausschreibung"));
                }
                return this._Ausschreibung;
            }
        }

        /// <summary>
        /// The segment string passed to GetPath is the navigation name on the service, so renaming
        /// the property here does not change the path it builds.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenAdressenSingle Standort
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Standort == null))
                {
                    this._Standort = new FirmenAdressenSingle(Context, GetPath("Standort"));
                }
                return this._Standort;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProdukteSingle Produkt
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produkt == null))
                {
                    this._Produkt = new ProdukteSingle(Context, GetPath("Produkt"));
                }
                return this._Produkt;
            }
        }

        /// <summary>
        /// Same pattern as Auftraege: a collection query for the "Referenznummern" segment, created
        /// once and reused.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<Referenznummern> Referenznummern
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Referenznummern == null))
                {
                    this._Referenznummern = Context.CreateQuery<Referenznummern>(GetPath("Referenznummern"));
                }
                return this._Referenznummern;
            }
        }

        /// <summary>
        /// Navigates the single reference ZuschlagNichtErhaltenGrund, not the
        /// ZuschlagNichtErhaltenGruendeId value held on Angebote. Once this is cached, later reads
        /// give the same query even though the data behind it may change.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZuschlagNichtErhaltenGruendeSingle ZuschlagNichtErhaltenGrund
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ZuschlagNichtErhaltenGrund == null))
                {
                    this._ZuschlagNichtErhaltenGrund = new ZuschlagNichtErhaltenGruendeSingle(Context, GetPath("ZuschlagNichtErhaltenGrund"));
                }
                return this._ZuschlagNichtErhaltenGrund;
            }
        }
    }
}
#pragma warning restore 1591
