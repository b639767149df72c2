/*
 * Defines the order entity that several other entity classes here point back to: AsaAbrechnungen,
 * AuftraegeDebitoren and AuftraegeDurchführungsorte each carry an order key and an Auftrag
 * navigation, and this class holds them in matching lists. Scalar columns, integer keys and
 * navigation properties sit side by side. The [DataMember] members form the data contract, while
 * [NotMapped] members (import labels, the Numbers alias, the enhanced-properties cache) exist only
 * in memory. EnhancedProps parses the free-form Eigenschaften string through PropertyManager on
 * demand and reuses the result until that string's hash code changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// Implements the generic ISupportsEnhancedProperties with AuftraegeEnhancedProperties, unlike
    /// AsaAbrechnungen, which uses the non-generic form. IsReference = true lets the data contract
    /// serializer handle the many back-references from child entities.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Auftraege : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<AuftraegeEnhancedProperties>, ISupportReferenceNumbers, IImportable
    {
        /// <summary>
        /// Hash of the Eigenschaften string the cache was built from, with -1 standing for a null
        /// string. It has no [DataMember], so it is not part of the data contract.
        /// </summary>
        [NotMapped]
        private int lastPropsStringHash = 0;
        /// <summary>
        /// Parsed result that EnhancedProps reuses while the stored hash still matches.
        /// </summary>
        [NotMapped]
        private AuftraegeEnhancedProperties enhPropsCache;

        /// <summary>
        /// Creates every collection navigation as an empty list so a new order can be filled
        /// without null checks. Single-object navigations such as Angebot or Konfig stay null.
        /// </summary>
        public Auftraege()
        {
            Transaktionen = new List<Transaktionen>();
            AghAbrechnungen = new List<AghAbrechnungen>();
            AghBerichte = new List<AghBerichte>();
            AsaAbrechnungen = new List<AsaAbrechnungen>();
            AwAutomatikLog = new List<AuftraegeEmawAwAutomatikLog>();
            EmawNummern = new List<AuftraegeEmawNummern>();
            Beendigungsgründe = new List<Beendigungsgruende>();
            Verbleibsgründe = new List<Verbleibsgruende>();
            Filterfelder = new List<FilterfelderAufträge>();
            TeilnehmerFilterzuordnung = new List<TeilnehmerFilterzuordnung>();
            Akquise = new List<Akquise>();
            Arbeitszeiten = new List<Arbeitszeiten>();
            Durchführungsorte = new List<AuftraegeDurchführungsorte>();
            KursNetAngebot = new List<AuftraegeKursNet>();
            Lehrmittel = new List<AuftraegeLehrmittel>();
            Stufen = new List<AuftraegeStufen>();
            Unterbrechungen = new List<AuftraegeUnterbrechungen>();
            Zustaendigkeiten = new List<AuftraegeZustaendigkeiten>();
            Checklisten = new List<Auftragschecklisten>();
            Kontingente = new List<Kontingente>();
            Referenznummern = new List<Referenznummern>();
            Teilnahmeverlauf = new List<Teilnahmeverlauf>();
            Debitoren = new List<AuftraegeDebitoren>();
            Kosten = new List<AufträgeKosten>();
            AufträgeLeistungsfaktoren = new List<AufträgeLeistungsfaktoren>();
            Buchungslisten = new List<Buchungslisten>();
            Fahrkostenlisten = new List<Fahrkostenlisten>();
            Geldtransferlisten = new List<Geldtransferlisten>();
            Anwesenheitsschluessel = new List<AnwesenheitsschluesselMassnahmen>();
            Kompetenzen = new List<AufträgeKompetenzen>();
            Formulare = new List<Formulare>();
            Leistungen = new List<Leistungen>();
            Massnahmeplanung = new List<Massnahmeplanung>();
            Unterrichte = new List<Unterrichte>();
        }

        #region IImportable
        /// <summary>
        /// Constant labels for IImportable; they are expression-bodied, not mapped and carry no
        /// [DataMember], so they are neither stored nor serialized.
        /// </summary>
        [NotMapped]
        public string ImportName => "Projekte";
        [NotMapped]
        public string ImportCategory => "Organisation";
        #endregion IImportable

        #region ISupportsEnhancedProperties ====================
        /// <summary>
        /// Auftraege haben zusätzlich zur Liste noch Properties, die vom User als Filter gewählt werden konnen
        /// </summary>
        [NotMapped]
        public AuftraegeEnhancedProperties EnhancedProps
        {
            // A read calls PropertyManager only when the current string's hash differs from the
            // stored one. Other reads return the cached object, so repeated access in a loop does
            // not reparse the string.
            get
            {
                // A null Eigenschaften maps to -1, so switching between null and a string also
                // triggers a reload. Example: Eigenschaften changes from null to some text, the
                // stored -1 no longer equals that text's hash, and the block runs.
                if (this.lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    // Reparses from this entity and replaces the cached object, so callers holding
                    // an earlier result keep that older object.
                    this.enhPropsCache = PropertyManager.GetEnhancedProperties<AuftraegeEnhancedProperties>(this, false);
                    // The hash is stored only after the parse returns, so if GetEnhancedProperties
                    // throws, the next read tries again.
                    this.lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }

                // Returns the same instance across reads while the hash is unchanged; this getter
                // writes nothing back into Eigenschaften.
                return this.enhPropsCache;
            }
        }
        #endregion ISupportsEnhancedProperties =================

        #region Felder =========================================
        /// <summary>
        /// Mapping für Auftrag-Eigenschaften (ehem. Zusatzfelder)
        /// </summary>
        [DataMember]
        public string? Eigenschaften { get; set; }

        /// <summary>
        /// Integer key of the order.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public int ID { get; set; }

        /// <summary>
        /// Unlike ProdukteID and AngeboteID it is not nullable, so every order carries a
        /// MandantenID.
        /// </summary>
        [DataMember]
        public int MandantenID { get; set; }

        [DataMember]
        public int? ProdukteID { get; set; }

        /// <summary>
        /// Nullable; the Angebot navigation further down is nullable too.
        /// </summary>
        [DataMember]
        public int? AngeboteID { get; set; }

        /// <summary>
        /// Stufenkonzept
        /// Boolean true: Träger und LAG stimmen bezüglich Stufung in diesem Auftrag überein
        /// Boolean false: Träger und LAG stimmen NICHT bezüglich Stufung in diesem Auftrag überein
        /// In Tabelle: f_Auftrag_Stufen(.ID) existenter Schlüssel ist ein Indikator für true
        /// fehlender Schlüssel ist Indikator für false
        /// Über Eigenschaften Angebote/Auftraege und StufenkonzeptMaßnahmeplanung identisch
        /// </summary>
        [DataMember]
        public bool VerwendetStufen { get; set; }

        [DataMember]
        public string? Leistungstitel { get; set; }

        [DataMember]
        public string? Anzeigename { get; set; }
        /// <summary>
        /// Gesetzliche Grundlage
        /// </summary>
        [DataMember]
        public string? GesetzlicheGrundlage { get; set; }
        [DataMember]
        public string? Leistungsbeschreibung { get; set; }

        /// <summary>
        /// Fuer Clipperzeitraum  "von - bis" in Form "von:bis"
        /// </summary>
        [DataMember]
        public ZeitraumType Zeitraum { get; set; }

        /// <summary>
        /// Maximum and minimum participant counts are nullable doubles; null means no value has
        /// been entered.
        /// </summary>
        [DataMember]
        public double? AnzahlTnMax { get; set; }

        [DataMember]
        public double? AnzahlTnMin { get; set; }

        /// <summary>
        /// Not nullable, so an unset order date reads as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime Auftragsdatum { get; set; }

        /// <summary>
        /// Nullable int; null when no cost centre is entered.
        /// </summary>
        [DataMember]
        public int? Kostenstelle { get; set; }

        [DataMember]
        public ControllingType Controlling { get; set; }
        #endregion Felder ======================================

        #region Base props =====================================
        [DataMember]
        public TechDatenType TechDaten { get; set; }

        /// <summary>
        /// TypID and StandortID are nullable, and the Typ and Standort navigations below are
        /// likewise nullable.
        /// </summary>
        [DataMember]
        public int? TypID { get; set; }

        [DataMember]
        public int? StandortID { get; set; }
        #endregion Base props ==================================

        #region AGH ============================================
        /// <summary>
        /// 'Interne' Auftragsnummer Nach SGB III §8 Absatz 2
        /// </summary>
        [DataMember]
        public string? AuftragsNrIntern { get; set; }

        /// <summary>
        /// 'Debitor(en)' Auftragsnummer Nach SGB III §8 Absatz 2
        /// </summary>
        [DataMember]
        public string? AuftragsNrDebitor { get; set; }

        [DataMember]
        public int? Zeitmodell { get; set; }
        #endregion AGH =========================================
        /// <summary>
        /// Three-state flag: null (not set), true or false.
        /// </summary>
        [DataMember]
        public bool? Schulferien { get; set; }

        /// <summary>
        /// Each collection navigation below is virtual, so a derived proxy type can override its
        /// getter, and the constructor has already set it to an empty list.
        /// </summary>
        [DataMember]
        public virtual List<Transaktionen> Transaktionen { get; set; }

        [DataMember]
        public virtual List<AghAbrechnungen> AghAbrechnungen { get; set; }

        [DataMember]
        public virtual List<AghBerichte> AghBerichte { get; set; }

        /// <summary>
        /// Inverse of AsaAbrechnungen.Auftrag: the billing records of this order.
        /// </summary>
        [DataMember]
        public virtual List<AsaAbrechnungen> AsaAbrechnungen { get; set; }

        [DataMember]
        public virtual List<AuftraegeEmawAwAutomatikLog> AwAutomatikLog { get; set; }

        /// <summary>
        /// Optional related record. AuftraegeEmawDaten uses AuftragID as its own key, so an order
        /// has at most one such record.
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual AuftraegeEmawDaten? EmawDaten { get; set; }

        [DataMember]
        public virtual List<AuftraegeEmawNummern> EmawNummern { get; set; }

        [DataMember]
        public virtual List<Beendigungsgruende> Beendigungsgründe { get; set; }

        [DataMember]
        public virtual List<Verbleibsgruende> Verbleibsgründe { get; set; }

        [DataMember]
        public virtual List<FilterfelderAufträge> Filterfelder { get; set; }

        [DataMember]
        public virtual List<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung { get; set; }
        #region Nav Properties =================================
        [DataMember]
        public virtual List<Akquise> Akquise { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Angebote? Angebot { get; set; }

        [DataMember]
        public virtual List<Arbeitszeiten> Arbeitszeiten { get; set; }

        /// <summary>
        /// Inverse of AuftraegeDurchführungsorte.Auftrag; each row adds a site with its own
        /// validity period.
        /// </summary>
        [DataMember]
        public virtual List<AuftraegeDurchführungsorte> Durchführungsorte { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual AuftraegeInGeDaten? InGeDaten { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual AuftraegeKonfig? Konfig { get; set; }

        [DataMember]
        public virtual List<AuftraegeKursNet> KursNetAngebot { get; set; }

        [DataMember]
        public virtual List<AuftraegeLehrmittel> Lehrmittel { get; set; }

        [DataMember]
        public virtual List<AuftraegeStufen> Stufen { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual AuftraegeTypen? Typ { get; set; }

        [DataMember]
        public virtual List<AuftraegeUnterbrechungen> Unterbrechungen { get; set; }

        [DataMember]
        public virtual List<AuftraegeZustaendigkeiten> Zustaendigkeiten { get; set; }

        [DataMember]
        public virtual List<Auftragschecklisten> Checklisten { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual FirmenAdressen? Standort { get; set; }

        [DataMember]
        public virtual List<Kontingente> Kontingente { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Mandanten? Mandant { get; set; }

        /// <summary>
        /// Four optional product links for the Fk, Mae, Mkp and Vz variants, beside the general
        /// Produkt. The integer columns AghProduktMaeID, AghProduktMkpID, AghProduktFkID and
        /// AghProduktVzID are listed further down.
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Produkte? AghProduktFk { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Produkte? AghProduktMae { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Produkte? AghProduktMkp { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Produkte? AghProduktVz { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Produkte? Produkt { get; set; }

        [DataMember]
        public virtual List<Referenznummern> Referenznummern { get; set; }

        /// <summary>
        /// Second name for the same list instance as Referenznummern, exposed for
        /// ISupportReferenceNumbers. It has no setter and no [DataMember], so it is neither mapped
        /// nor serialized on its own.
        /// </summary>
        [NotMapped]
        public List<Referenznummern> Numbers => this.Referenznummern;

        [DataMember]
        public virtual List<Teilnahmeverlauf> Teilnahmeverlauf { get; set; }

        /// <summary>
        /// Inverse of AuftraegeDebitoren.Auftrag; IstPrimaer on each row marks the primary debtor.
        /// </summary>
        [DataMember]
        public virtual List<AuftraegeDebitoren> Debitoren { get; set; }

        [DataMember]
        public virtual List<AufträgeKosten> Kosten { get; set; }

        [DataMember]
        public virtual List<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren { get; set; }

        [DataMember]
        public virtual List<Buchungslisten> Buchungslisten { get; set; }

        [DataMember]
        public virtual List<Fahrkostenlisten> Fahrkostenlisten { get; set; }

        [DataMember]
        public virtual List<Geldtransferlisten> Geldtransferlisten { get; set; }

        /// <summary>
        /// Two optional Rechnungen references; AghReVorlageID and AghReVorlageTnID are listed
        /// below.
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Rechnungen? AghReVorlage { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Rechnungen? AghReVorlageTn { get; set; }

        [DataMember]
        public virtual List<AnwesenheitsschluesselMassnahmen> Anwesenheitsschluessel { get; set; }

        [DataMember]
        public virtual List<AufträgeKompetenzen> Kompetenzen { get; set; }

        [DataMember]
        public virtual List<Formulare> Formulare { get; set; }

        [DataMember]
        public virtual List<Leistungen> Leistungen { get; set; }

        [DataMember]
        public virtual List<Massnahmeplanung> Massnahmeplanung { get; set; }

        [DataMember]
        public virtual List<Unterrichte> Unterrichte { get; set; }

        /// <summary>
        /// Four nullable integers for the MaE, Mkp, Fk and Vz variants, parallel to the four
        /// AghProdukt navigations.
        /// </summary>
        [DataMember]
        public int? AghKontoMaE { get; set; }

        [DataMember]
        public int? AghKontoMkp { get; set; }

        [DataMember]
        public int? AghKontoFk { get; set; }

        [DataMember]
        public int? AghKontoVz { get; set; }

        /// <summary>
        /// Nullable, so each of the four AGH product slots can stay empty on its own.
        /// </summary>
        [DataMember]
        public int? AghProduktMaeID { get; set; }

        [DataMember]
        public int? AghProduktMkpID { get; set; }

        [DataMember]
        public int? AghProduktFkID { get; set; }

        [DataMember]
        public int? AghProduktVzID { get; set; }

        [DataMember]
        public int? AghReVorlageID { get; set; }

        [DataMember]
        public int? AghReVorlageTnID { get; set; }
        #endregion Nav Properties ==============================
    }
}
