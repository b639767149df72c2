using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.OData.Client;
using Microsoft.OData.Edm;
using Raldero.connect.core.Clients;

#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Berufsdaten in the schema.
    /// </summary>
    /// <KeyProperties>
    /// TeilnehmerID
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("TeilnehmerID")]
    public class Berufsdaten : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Berufsdaten object.
        /// </summary>
        /// <param name="teilnehmerID">Initial value of TeilnehmerID.</param>
        /// <param name="person">Initial value of Person.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Berufsdaten CreateBerufsdaten(int teilnehmerID, global::Raldero.connect.core.Clients.PersonenBase person)
        {
            // The object is built first and filled step by step. If the null check throws, the
            // half-filled instance is simply discarded and never returned.
            Berufsdaten berufsdaten = new Berufsdaten();
            berufsdaten.TeilnehmerID = teilnehmerID;
            // Person is the only reference the factory requires. The collections start empty and
            // the other properties stay null.
            if ((person == null))
            {
                throw new global::System.ArgumentNullException("person");
            }
            berufsdaten.Person = person;
            return berufsdaten;
        }
    
        /// <summary>
        /// TeilnehmerID is the entity key named in the KeyAttribute, so changing it on a tracked
        /// instance changes which record it identifies.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnehmerID;
    
        /// <summary>
        /// There are no comments for Property TeilnehmerID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnehmerID is required.")]
        public virtual int TeilnehmerID
        {
            get
            {
                return this._TeilnehmerID;
            }
            set
            {
                this._TeilnehmerID = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TechDatenType _TechDaten;
    
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TechDatenType TechDaten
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
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TätigkeitType _AktTätigkeit;
    
        /// <summary>
        /// There are no comments for Property AktTätigkeit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TätigkeitType AktTätigkeit
        {
            get
            {
                return this._AktTätigkeit;
            }
            set
            {
                this._AktTätigkeit = value;
            }
        }
    
        /// <summary>
        /// The collection starts empty, so callers can Add without a null check. The setter still
        /// accepts null, and after that Add would fail.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenAusbildungen> _Ausbildungen = new global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenAusbildungen>();
    
        /// <summary>
        /// There are no comments for Ausbildungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenAusbildungen> Ausbildungen
        {
            get
            {
                return this._Ausbildungen;
            }
            set
            {
                this._Ausbildungen = value;
            }
        }
    
        /// <summary>
        /// The collection starts empty, so callers can Add without a null check. The setter still
        /// accepts null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenPraktika> _Praktika = new global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenPraktika>();
    
        /// <summary>
        /// There are no comments for Praktika in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenPraktika> Praktika
        {
            get
            {
                return this._Praktika;
            }
            set
            {
                this._Praktika = value;
            }
        }
    
        /// <summary>
        /// RequiredAttribute on this property is enforced only by attribute validation. The setter
        /// itself accepts null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.PersonenBase _Person;
    
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Person is required.")]
        public virtual global::Raldero.connect.core.Clients.PersonenBase Person
        {
            get
            {
                return this._Person;
            }
            set
            {
                this._Person = value;
            }
        }
    
        /// <summary>
        /// The collection starts empty, so callers can Add without a null check. The setter still
        /// accepts null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenQualifikationen> _Qualifikationen = new global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenQualifikationen>();
    
        /// <summary>
        /// There are no comments for Qualifikationen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenQualifikationen> Qualifikationen
        {
            get
            {
                return this._Qualifikationen;
            }
            set
            {
                this._Qualifikationen = value;
            }
        }
    
        /// <summary>
        /// The collection starts empty, so callers can Add without a null check. The setter still
        /// accepts null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenWerdegang> _Werdegang = new global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenWerdegang>();
    
        /// <summary>
        /// There are no comments for Werdegang in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.BerufsdatenWerdegang> Werdegang
        {
            get
            {
                return this._Werdegang;
            }
            set
            {
                this._Werdegang = value;
            }
        }
    }
    /// <summary>
    /// Class representing the query for a single entity with type Priletra.connect.DataClient.BerufsdatenAusbildungen.
    /// </summary>
    public class BerufsdatenAusbildungenSingle : DataServiceQuerySingle<BerufsdatenAusbildungen>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataServiceQuerySingle{T}"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> the query will be executed in.</param>
        /// <param name="path">The path of the query.</param>
        public BerufsdatenAusbildungenSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="DataServiceQuerySingle{T}"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> the query will be executed in.</param>
        /// <param name="path">The path of the query.</param>
        /// <param name="isComposable">If the query represented is composable.</param>
        public BerufsdatenAusbildungenSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="DataServiceQuerySingle{T}"/> class.
        /// </summary>
        /// <param name="query">The query to initialize the new instance from.</param>
        public BerufsdatenAusbildungenSingle(DataServiceQuerySingle<global::Raldero.connect.core.Clients.BerufsdatenAusbildungen> query)
            : base(query)
        {
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.EreignisSingle _WechselAusbildungsformEreignis;
    
        /// <summary>
        /// Get WechselAusbildungsformEreignis for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle WechselAusbildungsformEreignis
        {
            get
            {
                // Navigating past a non-composable result would form a path the service cannot
                // resolve, so this throws NotSupportedException before any path is built.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._WechselAusbildungsformEreignis == null))
                {
                    // The path is built only on first access and cached, so later reads reuse this
                    // same query object and the path stays tied to the Context the first call
                    // used.
                    this._WechselAusbildungsformEreignis = new EreignisSingle(this.Context, GetPath("WechselAusbildungsformEreignis"));
                }
                return this._WechselAusbildungsformEreignis;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.EreignisSingle _KooperationBetriebEreignis;
    
        /// <summary>
        /// Get KooperationBetriebEreignis for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle KooperationBetriebEreignis
        {
            get
            {
                // This is the same composability guard as the other navigations, so chaining after
                // a non-composable function fails here rather than at the service.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KooperationBetriebEreignis == null))
                {
                    // The query object is created once and cached, so repeated reads of this
                    // navigation return one shared instance.
                    this._KooperationBetriebEreignis = new EreignisSingle(this.Context, GetPath("KooperationBetriebEreignis"));
                }
                return this._KooperationBetriebEreignis;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.KontakteSingle _Ausbildungsbetrieb;
    
        /// <summary>
        /// Get Ausbildungsbetrieb for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Ausbildungsbetrieb
        {
            get
            {
                // This throws NotSupportedException when the preceding segment is not composable.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ausbildungsbetrieb == null))
                {
                    // Only the path is composed here. The request is sent when the returned single
                    // query is executed.
                    this._Ausbildungsbetrieb = new KontakteSingle(this.Context, GetPath("Ausbildungsbetrieb"));
                }
                return this._Ausbildungsbetrieb;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.KontakteAnsprechpartnerSingle _AnsprechpartnerBetrieb;
    
        /// <summary>
        /// Get AnsprechpartnerBetrieb for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteAnsprechpartnerSingle AnsprechpartnerBetrieb
        {
            get
            {
                // This throws NotSupportedException when the preceding segment is not composable.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnsprechpartnerBetrieb == null))
                {
                    // The cached instance is reused on every later read, so the path is fixed from
                    // the first access.
                    this._AnsprechpartnerBetrieb = new KontakteAnsprechpartnerSingle(this.Context, GetPath("AnsprechpartnerBetrieb"));
                }
                return this._AnsprechpartnerBetrieb;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.SchulabschluesseSingle _AkademischerAbschluss;
    
        /// <summary>
        /// Get AkademischerAbschluss for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SchulabschluesseSingle AkademischerAbschluss
        {
            get
            {
                // This throws NotSupportedException when the preceding segment is not composable.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AkademischerAbschluss == null))
                {
                    // The query is created lazily and cached, and nothing is sent to the service
                    // until it is executed.
                    this._AkademischerAbschluss = new SchulabschluesseSingle(this.Context, GetPath("AkademischerAbschluss"));
                }
                return this._AkademischerAbschluss;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TeilnahmeverlaufSingle _Teilnahmeverlauf;
    
        /// <summary>
        /// Get Teilnahmeverlauf for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                // This throws NotSupportedException when the preceding segment is not composable.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    // The query is created lazily and cached, and nothing is sent to the service
                    // until it is executed.
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.BerufsdatenSingle _Berufsdaten;
    
        /// <summary>
        /// Get Berufsdaten for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BerufsdatenSingle Berufsdaten
        {
            get
            {
                // This throws NotSupportedException when the preceding segment is not composable.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berufsdaten == null))
                {
                    // This navigates back to the owning participant record, so it can be chained
                    // again into another single query.
                    this._Berufsdaten = new BerufsdatenSingle(this.Context, GetPath("Berufsdaten"));
                }
                return this._Berufsdaten;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Berichtshefte> _Berichtshefte;

        /// <summary>
        /// There are no comments for Property Berichtshefte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Berichtshefte> Berichtshefte
        {
            get
            {
                // The composability guard applies to collection navigations as well.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berichtshefte == null))
                {
                    // This is a collection navigation, so it yields a DataServiceQuery over
                    // Berichtshefte rather than a single query, and it can be filtered or expanded
                    // further before execution.
                    this._Berichtshefte = Context.CreateQuery<global::Raldero.connect.core.Clients.Berichtshefte>(GetPath("Berichtshefte"));
                }
                return this._Berichtshefte;
            }
        }
    }
    /// <summary>
    /// There are no comments for BerufsdatenAusbildungen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("ID")]
    public class BerufsdatenAusbildungen : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new BerufsdatenAusbildungen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="zeitraum">Initial value of Zeitraum.</param>
        /// <param name="ausbildungsberuf">Initial value of Ausbildungsberuf.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="berufsdatenTeilnehmerID">Initial value of BerufsdatenTeilnehmerID.</param>
        /// <param name="wechselAusbildungsformEreignis">Initial value of WechselAusbildungsformEreignis.</param>
        /// <param name="kooperationBetriebEreignis">Initial value of KooperationBetriebEreignis.</param>
        /// <param name="berufsdaten">Initial value of Berufsdaten.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BerufsdatenAusbildungen CreateBerufsdatenAusbildungen(int ID, global::Raldero.connect.core.Clients.ZeitraumType zeitraum, string ausbildungsberuf, global::Raldero.connect.core.Clients.TechDatenType techDaten, int berufsdatenTeilnehmerID, global::Raldero.connect.core.Clients.Ereignis wechselAusbildungsformEreignis, global::Raldero.connect.core.Clients.Ereignis kooperationBetriebEreignis, global::Raldero.connect.core.Clients.Berufsdaten berufsdaten)
        {
            // Each required reference is checked just before it is assigned. The first null
            // argument in parameter order decides which ArgumentNullException is thrown.
            BerufsdatenAusbildungen berufsdatenAusbildungen = new BerufsdatenAusbildungen();
            berufsdatenAusbildungen.ID = ID;
            if ((zeitraum == null))
            {
                throw new global::System.ArgumentNullException("zeitraum");
            }
            berufsdatenAusbildungen.Zeitraum = zeitraum;
            // Ausbildungsberuf is assigned without a null check, so a null value here is caught
            // only by a later RequiredAttribute validation, if one runs.
            berufsdatenAusbildungen.Ausbildungsberuf = ausbildungsberuf;
            if ((techDaten == null))
            {
                throw new global::System.ArgumentNullException("techDaten");
            }
            berufsdatenAusbildungen.TechDaten = techDaten;
            // Only the value types and the string are taken as they are. Every reference argument
            // passes a null check.
            berufsdatenAusbildungen.BerufsdatenTeilnehmerID = berufsdatenTeilnehmerID;
            if ((wechselAusbildungsformEreignis == null))
            {
                throw new global::System.ArgumentNullException("wechselAusbildungsformEreignis");
            }
            berufsdatenAusbildungen.WechselAusbildungsformEreignis = wechselAusbildungsformEreignis;
            if ((kooperationBetriebEreignis == null))
            {
                throw new global::System.ArgumentNullException("kooperationBetriebEreignis");
            }
            berufsdatenAusbildungen.KooperationBetriebEreignis = kooperationBetriebEreignis;
            // The Berufsdaten reference and BerufsdatenTeilnehmerID are set independently, and
            // nothing here makes them agree.
            if ((berufsdaten == null))
            {
                throw new global::System.ArgumentNullException("berufsdaten");
            }
            berufsdatenAusbildungen.Berufsdaten = berufsdaten;
            return berufsdatenAusbildungen;
        }
    
        /// <summary>
        /// ID is the entity key named in the KeyAttribute.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
    
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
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
    
        /// <summary>
        /// Nullable, so "not set" is distinct from false.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAktuell;
    
        /// <summary>
        /// There are no comments for Property IstAktuell in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAktuell
        {
            get
            {
                return this._IstAktuell;
            }
            set
            {
                this._IstAktuell = value;
            }
        }
    
        /// <summary>
        /// Nullable, so a missing status is distinct from 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
    
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
    
        /// <summary>
        /// The setter accepts null even though the property is marked required, and only the
        /// factory checks it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.ZeitraumType _Zeitraum;
    
        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Zeitraum is required.")]
        public virtual global::Raldero.connect.core.Clients.ZeitraumType Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Ausbildungsberuf;
    
        /// <summary>
        /// There are no comments for Property Ausbildungsberuf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Ausbildungsberuf is required.")]
        public virtual string Ausbildungsberuf
        {
            get
            {
                return this._Ausbildungsberuf;
            }
            set
            {
                this._Ausbildungsberuf = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DKZ;
    
        /// <summary>
        /// There are no comments for Property DKZ in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DKZ
        {
            get
            {
                return this._DKZ;
            }
            set
            {
                this._DKZ = value;
            }
        }
    
        /// <summary>
        /// A null value means no training company is linked. It sits alongside the
        /// Ausbildungsbetrieb reference, and nothing here keeps the two in step.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AusbildungsbetriebID;
    
        /// <summary>
        /// There are no comments for Property AusbildungsbetriebID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AusbildungsbetriebID
        {
            get
            {
                return this._AusbildungsbetriebID;
            }
            set
            {
                this._AusbildungsbetriebID = value;
            }
        }
    
        /// <summary>
        /// A null value means no contact person is linked. It is kept separately from the
        /// AnsprechpartnerBetrieb reference.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnsprechpartnerBetriebID;
    
        /// <summary>
        /// There are no comments for Property AnsprechpartnerBetriebID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnsprechpartnerBetriebID
        {
            get
            {
                return this._AnsprechpartnerBetriebID;
            }
            set
            {
                this._AnsprechpartnerBetriebID = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EintragungInstitut;
    
        /// <summary>
        /// There are no comments for Property EintragungInstitut in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string EintragungInstitut
        {
            get
            {
                return this._EintragungInstitut;
            }
            set
            {
                this._EintragungInstitut = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EintragungNr;
    
        /// <summary>
        /// There are no comments for Property EintragungNr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string EintragungNr
        {
            get
            {
                return this._EintragungNr;
            }
            set
            {
                this._EintragungNr = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Abschluss;
    
        /// <summary>
        /// There are no comments for Property Abschluss in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Abschluss
        {
            get
            {
                return this._Abschluss;
            }
            set
            {
                this._Abschluss = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
    
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get
            {
                return this._Bemerkungen;
            }
            set
            {
                this._Bemerkungen = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TechDatenType _TechDaten;
    
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
        public virtual global::Raldero.connect.core.Clients.TechDatenType TechDaten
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
    
        /// <summary>
        /// This is set apart from the Berufsdaten reference, and the class does not enforce that
        /// the two match.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _BerufsdatenTeilnehmerID;
    
        /// <summary>
        /// There are no comments for Property BerufsdatenTeilnehmerID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BerufsdatenTeilnehmerID is required.")]
        public virtual int BerufsdatenTeilnehmerID
        {
            get
            {
                return this._BerufsdatenTeilnehmerID;
            }
            set
            {
                this._BerufsdatenTeilnehmerID = value;
            }
        }
    
        /// <summary>
        /// A null value means no degree is linked. It is kept separately from the
        /// AkademischerAbschluss reference.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AkademischerAbschlussID;
    
        /// <summary>
        /// There are no comments for Property AkademischerAbschlussID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AkademischerAbschlussID
        {
            get
            {
                return this._AkademischerAbschlussID;
            }
            set
            {
                this._AkademischerAbschlussID = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Ausbildungsform;
    
        /// <summary>
        /// There are no comments for Property Ausbildungsform in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Ausbildungsform
        {
            get
            {
                return this._Ausbildungsform;
            }
            set
            {
                this._Ausbildungsform = value;
            }
        }
    
        /// <summary>
        /// A null value means no progress record is linked. It is kept separately from the
        /// Teilnahmeverlauf reference.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TeilnahmeverlaufID;
    
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
    
        /// <summary>
        /// This is marked required and checked by the factory, but the setter still accepts null
        /// afterwards.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Ereignis _WechselAusbildungsformEreignis;
    
        /// <summary>
        /// There are no comments for Property WechselAusbildungsformEreignis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="WechselAusbildungsformEreignis is required.")]
        public virtual global::Raldero.connect.core.Clients.Ereignis WechselAusbildungsformEreignis
        {
            get
            {
                return this._WechselAusbildungsformEreignis;
            }
            set
            {
                this._WechselAusbildungsformEreignis = value;
            }
        }
    
        /// <summary>
        /// This is marked required and checked by the factory, but the setter still accepts null
        /// afterwards.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Ereignis _KooperationBetriebEreignis;
    
        /// <summary>
        /// There are no comments for Property KooperationBetriebEreignis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="KooperationBetriebEreignis is required.")]
        public virtual global::Raldero.connect.core.Clients.Ereignis KooperationBetriebEreignis
        {
            get
            {
                return this._KooperationBetriebEreignis;
            }
            set
            {
                this._KooperationBetriebEreignis = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Kontakte _Ausbildungsbetrieb;
    
        /// <summary>
        /// There are no comments for Property Ausbildungsbetrieb in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.Kontakte Ausbildungsbetrieb
        {
            get
            {
                return this._Ausbildungsbetrieb;
            }
            set
            {
                this._Ausbildungsbetrieb = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.KontakteAnsprechpartner _AnsprechpartnerBetrieb;
    
        /// <summary>
        /// There are no comments for Property AnsprechpartnerBetrieb in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.KontakteAnsprechpartner AnsprechpartnerBetrieb
        {
            get
            {
                return this._AnsprechpartnerBetrieb;
            }
            set
            {
                this._AnsprechpartnerBetrieb = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Schulabschluesse _AkademischerAbschluss;
    
        /// <summary>
        /// There are no comments for Property AkademischerAbschluss in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.Schulabschluesse AkademischerAbschluss
        {
            get
            {
                return this._AkademischerAbschluss;
            }
            set
            {
                this._AkademischerAbschluss = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Teilnahmeverlauf _Teilnahmeverlauf;
    
        /// <summary>
        /// There are no comments for Property Teilnahmeverlauf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.Teilnahmeverlauf Teilnahmeverlauf
        {
            get
            {
                return this._Teilnahmeverlauf;
            }
            set
            {
                this._Teilnahmeverlauf = value;
            }
        }
    
        /// <summary>
        /// The required back reference to the owning participant record is checked only in the
        /// factory, not in the setter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Berufsdaten _Berufsdaten;
    
        /// <summary>
        /// There are no comments for Property Berufsdaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Berufsdaten is required.")]
        public virtual global::Raldero.connect.core.Clients.Berufsdaten Berufsdaten
        {
            get
            {
                return this._Berufsdaten;
            }
            set
            {
                this._Berufsdaten = value;
            }
        }
    
        /// <summary>
        /// The collection starts empty and is filled only when the link is loaded or items are
        /// added locally.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.Berichtshefte> _Berichtshefte = new global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.Berichtshefte>();
    
        /// <summary>
        /// There are no comments for Berichtshefte in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.Berichtshefte> Berichtshefte
        {
            get
            {
                return this._Berichtshefte;
            }
            set
            {
                this._Berichtshefte = value;
            }
        }
    }
    /// <summary>
    /// Class representing the query for a single entity with type Priletra.connect.DataClient.BerufsdatenPraktika.
    /// </summary>
    public class BerufsdatenPraktikaSingle : DataServiceQuerySingle<BerufsdatenPraktika>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataServiceQuerySingle{T}"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> the query will be executed in.</param>
        /// <param name="path">The path of the query.</param>
        public BerufsdatenPraktikaSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="DataServiceQuerySingle{T}"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> the query will be executed in.</param>
        /// <param name="path">The path of the query.</param>
        /// <param name="isComposable">If the query represented is composable.</param>
        public BerufsdatenPraktikaSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="DataServiceQuerySingle{T}"/> class.
        /// </summary>
        /// <param name="query">The query to initialize the new instance from.</param>
        public BerufsdatenPraktikaSingle(DataServiceQuerySingle<global::Raldero.connect.core.Clients.BerufsdatenPraktika> query)
            : base(query)
        {
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.BerufsdatenSingle _Berufsdaten;
    
        /// <summary>
        /// Get Berufsdaten for the entity referenced by this instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BerufsdatenSingle Berufsdaten
        {
            get
            {
                // This throws NotSupportedException when the preceding segment is not composable.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berufsdaten == null))
                {
                    // The query is created lazily and cached, and nothing is sent to the service
                    // until it is executed.
                    this._Berufsdaten = new BerufsdatenSingle(this.Context, GetPath("Berufsdaten"));
                }
                return this._Berufsdaten;
            }
        }
    }
    /// <summary>
    /// There are no comments for BerufsdatenPraktika in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("ID")]
    public class BerufsdatenPraktika : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new BerufsdatenPraktika object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="berufsdatenTeilnehmerID">Initial value of BerufsdatenTeilnehmerID.</param>
        /// <param name="berufsdaten">Initial value of Berufsdaten.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BerufsdatenPraktika CreateBerufsdatenPraktika(int ID, string bezeichnung, int berufsdatenTeilnehmerID, global::Raldero.connect.core.Clients.Berufsdaten berufsdaten)
        {
            BerufsdatenPraktika berufsdatenPraktika = new BerufsdatenPraktika();
            berufsdatenPraktika.ID = ID;
            // Bezeichnung is assigned without a null check, unlike berufsdaten below.
            berufsdatenPraktika.Bezeichnung = bezeichnung;
            berufsdatenPraktika.BerufsdatenTeilnehmerID = berufsdatenTeilnehmerID;
            // berufsdaten is the only argument that can make this factory throw.
            if ((berufsdaten == null))
            {
                throw new global::System.ArgumentNullException("berufsdaten");
            }
            berufsdatenPraktika.Berufsdaten = berufsdaten;
            return berufsdatenPraktika;
        }
    
        /// <summary>
        /// ID is the entity key named in the KeyAttribute.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
    
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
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
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.ZeitraumType _Zeitraum;
    
        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.ZeitraumType Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
    
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }
    
        /// <summary>
        /// This is set apart from the Berufsdaten reference, and the class does not enforce that
        /// the two match.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _BerufsdatenTeilnehmerID;
    
        /// <summary>
        /// There are no comments for Property BerufsdatenTeilnehmerID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BerufsdatenTeilnehmerID is required.")]
        public virtual int BerufsdatenTeilnehmerID
        {
            get
            {
                return this._BerufsdatenTeilnehmerID;
            }
            set
            {
                this._BerufsdatenTeilnehmerID = value;
            }
        }
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TechDatenType _TechDaten;
    
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TechDatenType TechDaten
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
    
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
    
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get
            {
                return this._Bemerkungen;
            }
            set
            {
                this._Bemerkungen = value;
            }
        }
    
        /// <summary>
        /// The required back reference to the owning participant record is checked only in the
        /// factory, not in the setter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Berufsdaten _Berufsdaten;
    
        /// <summary>
        /// There are no comments for Property Berufsdaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Berufsdaten is required.")]
        public virtual global::Raldero.connect.core.Clients.Berufsdaten Berufsdaten
        {
            get
            {
                return this._Berufsdaten;
            }
            set
            {
                this._Berufsdaten = value;
            }
        }
    }
}
