/*
 * Holds one Angebote record as an OData client entity keyed on ID. It holds scalar values, values
 * of other declared types, references to single related entities and two collections of related
 * ones. CreateAngebote is the only member that checks anything: it fills ID, MandantenID,
 * Leistungstitel and Anzeigename and rejects a null Standort or Mandant. Every property otherwise
 * just stores and returns its backing field, so no setter validates input, and no id property is
 * kept in step with the reference it names. The two collections start as empty lists.
 */
using System;
using Microsoft.OData.Client;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Angebote in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    #pragma warning disable 1591

    [global::Microsoft.OData.Client.Key("ID")]
    public class Angebote : BaseEntityType
    {
        /// <summary>
        /// Sets the four plain values first, then checks standort and then mandant. If both are
        /// null, the exception names standort, and on either throw the partly filled instance is
        /// dropped. mandantenID and mandant are taken separately and never compared, so
        /// CreateAngebote(1, 5, t, n, s, m) keeps 5 in MandantenID whatever m holds. StandortID is
        /// not taken from standort and stays null. leistungstitel and anzeigename are stored
        /// without a null check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Angebote CreateAngebote(int ID, int mandantenID, string leistungstitel, string anzeigename, FirmenAdressen standort, Mandanten mandant)
        {
            Angebote angebote = new Angebote();
            angebote.ID = ID;
            angebote.MandantenID = mandantenID;
            angebote.Leistungstitel = leistungstitel;
            angebote.Anzeigename = anzeigename;
            if ((standort == null))
            {
                throw new global::System.ArgumentNullException("standort");
            }
            angebote.Standort = standort;
            if ((mandant == null))
            {
                throw new global::System.ArgumentNullException("mandant");
            }
            angebote.Mandant = mandant;
            return angebote;
        }

        /// <summary>
        /// Backs the key named in the Key attribute and reads 0 until set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// A plain int, unlike the other id fields, so it cannot hold null and reads 0 when never
        /// set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _MandantenID;

        /// <summary>
        /// Nullable ids, where null means no id is stored. They are separate from the Produkt and
        /// Ausschreibung references and do not change when those are set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ProdukteID;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AusschreibungenID;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Leistungstitel;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GesetzlicheGrundlage;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Leistungsbeschreibung;

        /// <summary>
        /// Keeps the UTC offset together with the moment, and null means no date is stored.
        /// _Zuschlagsdatum below works the same way.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<global::System.DateTimeOffset> _Angebotsdatum;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Durchfuehrungszeitraum;

        /// <summary>
        /// No range check: a count of zero or a negative count is stored as given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AnzahlTn;

        /// <summary>
        /// Has three states: true, false, and null when nothing is stored. A test such as
        /// ZuschlagErhalten == false is not met by null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<bool> _ZuschlagErhalten;

        /// <summary>
        /// This id and the ZuschlagNichtErhaltenGrund reference are independent fields. Setting
        /// either leaves the other unchanged, and neither reacts to ZuschlagErhalten.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ZuschlagNichtErhaltenGruendeId;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ZuschlagNichtErhaltenWettbewerber;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<global::System.DateTimeOffset> _Zuschlagsdatum;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PreisBerechnungsart;

        /// <summary>
        /// The price fields are nullable doubles, so binary floating point applies: 0.1 is held
        /// only approximately, and 0.1 + 0.2 does not equal 0.3 exactly. Null means no price is
        /// stored, which is not the same as a price of 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _PreisGeplanterUmsatz;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _PreisPauschal;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _PreisProTn;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _PreisZuschlagUmsatz;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Kostenstelle;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ControllingType _Controlling;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>
        /// Nullable, although the Standort reference is Required and CreateAngebote rejects a null
        /// standort. The id and the reference are held separately and can disagree.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _StandortID;

        /// <summary>
        /// Pairs with the Typ reference in the same loose way: neither setter touches the other.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _TypID;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Anzeigename;

        /// <summary>
        /// Starts as an empty Collection, so reading Auftraege on a new instance gives a list ready
        /// for Add, not null. It becomes null only if null is assigned through the setter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Auftraege> _Auftraege = new Collection<Auftraege>();

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypen _Typ;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ausschreibungen _Ausschreibung;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAdressen _Standort;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _Produkt;

        /// <summary>
        /// Starts empty for the same reason as _Auftraege. The setter swaps in the whole Collection
        /// reference without copying items, so the caller and this instance then share one list.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Referenznummern> _Referenznummern = new Collection<Referenznummern>();

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZuschlagNichtErhaltenGruende _ZuschlagNichtErhaltenGrund;

        /// <summary>
        /// Leaves the two collections empty and everything else at defaults. Standort and Mandant
        /// stay null, so the instance does not meet their Required rules until both are set.
        /// </summary>
        public Angebote()
        {
        }

        /// <summary>
        /// RequiredAttribute on an int is always satisfied because an int cannot be null, so an ID
        /// of 0 passes. The same holds for MandantenID below.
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
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="MandantenID is required.")]
        public virtual int MandantenID
        {
            get
            {
                return this._MandantenID;
            }
            set
            {
                this._MandantenID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> ProdukteID
        {
            get
            {
                return this._ProdukteID;
            }
            set
            {
                this._ProdukteID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AusschreibungenID
        {
            get
            {
                return this._AusschreibungenID;
            }
            set
            {
                this._AusschreibungenID = value;
            }
        }

        /// <summary>
        /// Required is applied only when DataAnnotations validation runs. With default settings
        /// both null and an empty string fail it, but this setter accepts either. Anzeigename
        /// follows the same rule.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Leistungstitel is required.")]
        public virtual string Leistungstitel
        {
            get
            {
                return this._Leistungstitel;
            }
            set
            {
                this._Leistungstitel = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string GesetzlicheGrundlage
        {
            get
            {
                return this._GesetzlicheGrundlage;
            }
            set
            {
                this._GesetzlicheGrundlage = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Leistungsbeschreibung
        {
            get
            {
                return this._Leistungsbeschreibung;
            }
            set
            {
                this._Leistungsbeschreibung = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<global::System.DateTimeOffset> Angebotsdatum
        {
            get
            {
                return this._Angebotsdatum;
            }
            set
            {
                this._Angebotsdatum = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Durchfuehrungszeitraum
        {
            get
            {
                return this._Durchfuehrungszeitraum;
            }
            set
            {
                this._Durchfuehrungszeitraum = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AnzahlTn
        {
            get
            {
                return this._AnzahlTn;
            }
            set
            {
                this._AnzahlTn = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> ZuschlagErhalten
        {
            get
            {
                return this._ZuschlagErhalten;
            }
            set
            {
                this._ZuschlagErhalten = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> ZuschlagNichtErhaltenGruendeId
        {
            get
            {
                return this._ZuschlagNichtErhaltenGruendeId;
            }
            set
            {
                this._ZuschlagNichtErhaltenGruendeId = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ZuschlagNichtErhaltenWettbewerber
        {
            get
            {
                return this._ZuschlagNichtErhaltenWettbewerber;
            }
            set
            {
                this._ZuschlagNichtErhaltenWettbewerber = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<global::System.DateTimeOffset> Zuschlagsdatum
        {
            get
            {
                return this._Zuschlagsdatum;
            }
            set
            {
                this._Zuschlagsdatum = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PreisBerechnungsart
        {
            get
            {
                return this._PreisBerechnungsart;
            }
            set
            {
                this._PreisBerechnungsart = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> PreisGeplanterUmsatz
        {
            get
            {
                return this._PreisGeplanterUmsatz;
            }
            set
            {
                this._PreisGeplanterUmsatz = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> PreisPauschal
        {
            get
            {
                return this._PreisPauschal;
            }
            set
            {
                this._PreisPauschal = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> PreisProTn
        {
            get
            {
                return this._PreisProTn;
            }
            set
            {
                this._PreisProTn = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> PreisZuschlagUmsatz
        {
            get
            {
                return this._PreisZuschlagUmsatz;
            }
            set
            {
                this._PreisZuschlagUmsatz = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Kostenstelle
        {
            get
            {
                return this._Kostenstelle;
            }
            set
            {
                this._Kostenstelle = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ControllingType Controlling
        {
            get
            {
                return this._Controlling;
            }
            set
            {
                this._Controlling = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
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
        public virtual Nullable<int> StandortID
        {
            get
            {
                return this._StandortID;
            }
            set
            {
                this._StandortID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> TypID
        {
            get
            {
                return this._TypID;
            }
            set
            {
                this._TypID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Anzeigename is required.")]
        public virtual string Anzeigename
        {
            get
            {
                return this._Anzeigename;
            }
            set
            {
                this._Anzeigename = value;
            }
        }

        /// <summary>
        /// Returns the stored Collection itself, not a copy, so items added through this getter
        /// change this instance's list.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<Auftraege> Auftraege
        {
            get
            {
                return this._Auftraege;
            }
            set
            {
                this._Auftraege = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypen Typ
        {
            get
            {
                return this._Typ;
            }
            set
            {
                this._Typ = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Ausschreibungen Ausschreibung
        {
            get
            {
                return this._Ausschreibung;
            }
            set
            {
                this._Ausschreibung = value;
            }
        }

        /// <summary>
        /// Standort and Mandant carry Required and are the two arguments CreateAngebote rejects
        /// when null. Their setters here still accept null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Standort is required.")]
        public virtual FirmenAdressen Standort
        {
            get
            {
                return this._Standort;
            }
            set
            {
                this._Standort = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte Produkt
        {
            get
            {
                return this._Produkt;
            }
            set
            {
                this._Produkt = value;
            }
        }

        /// <summary>
        /// Like Auftraege, this can read null only after null has been assigned, because the field
        /// starts as an empty Collection.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<Referenznummern> Referenznummern
        {
            get
            {
                return this._Referenznummern;
            }
            set
            {
                this._Referenznummern = value;
            }
        }

        /// <summary>
        /// Holds the related entity itself. Setting it leaves ZuschlagNichtErhaltenGruendeId
        /// unchanged, because no setter in this type looks at another field.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZuschlagNichtErhaltenGruende ZuschlagNichtErhaltenGrund
        {
            get
            {
                return this._ZuschlagNichtErhaltenGrund;
            }
            set
            {
                this._ZuschlagNichtErhaltenGrund = value;
            }
        }
    }
    #pragma warning restore 1591
}
