/*
 * Wraps one service entry view model as a report placeholder token and exposes its fields as typed
 * tokens (text, number, enum, period, Boolean, Guid), building a new token on every read. The
 * entry and the list of all entries arrive only through the three-argument constructor. The other
 * two constructors leave both null, so every simple property then wraps a null value. Produkt and
 * Quelle load a related token synchronously and keep it in a private field for reuse, while Gruppe
 * looks up the parent in the supplied entry list. The token itself cannot be loaded by key or
 * printed directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel {
    /// <summary>
    /// The group view model type must also derive from LeistungBaseViewModel and implement
    /// ILeistungsgruppe, so that Gruppe can build a group token with the same pair of type
    /// arguments.
    /// </summary>
    public abstract class LeistungBaseToken<TLeistungViewModel, TLeistungGruppeViewModel> : TokenBase
        where TLeistungViewModel : LeistungBaseViewModel where TLeistungGruppeViewModel : LeistungBaseViewModel, ILeistungsgruppe {
        /// <summary>
        /// Set only by the three-argument constructor. Every property reads it through ?., so a
        /// token without an entry yields tokens that wrap null instead of throwing.
        /// </summary>
        internal readonly TLeistungViewModel Entry;
        /// <summary>
        /// Searched by Gruppe to find the parent entry by Id. Gruppe does not check it for null.
        /// </summary>
        internal readonly IEnumerable<TLeistungViewModel> allEntries;
        /// <summary>
        /// Caches the token loaded by Produkt so that repeated reads for the same product id skip
        /// another load.
        /// </summary>
        private ProduktToken produkt;
        /// <summary>
        /// Caches the token loaded by Quelle, in the same way as produkt, keyed on QuelleId.
        /// </summary>
        private TokenBase quelle;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Leistung;

        public LeistungBaseToken() {
        }

        public LeistungBaseToken(Tokenizer tokenizer) : base(tokenizer) {
        }

        public LeistungBaseToken(Tokenizer tokenizer, IEnumerable<TLeistungViewModel> AllEntries, TLeistungViewModel Data) : this(tokenizer) {
            Entry = Data;
            allEntries = AllEntries;
        }

        [DontShowInReport]
        public override bool SupportsLoadData {
            // Matches LoadData below, which always throws: this token is filled from its
            // constructor and never from a key.
            get { return false; }
        }

        [DontShowInReport]
        public override bool IsRootToken {
            get { return false; }
        }

        [Description("Beinhaltet die Bezeichnung zum Leistungseintrag.")]
        public TextToken Bezeichnung {
            get { return new(Entry?.Bezeichnung); }
        }

        [Description("Beinhaltet die Bemerkungen zum Leistungseintrag.")]
        public TextToken Bemerkungen {
            get { return new(Entry?.Bemerkungen); }
        }

        [Description("Gibt die Art des Eintrags an. Dient der internen Verwendung.")]
        public EnumToken<Leistungsart> Art {
            get { return new(Entry?.Art); }
        }

        [Description("Die Dauer der Leistung für eine Leistungseinheit.")]
        public RelativerZeitraumToken Dauer {
            get { return new(Entry?.Dauer, "N2"); }
        }

        [Description("Gibt die Dauer einer Leistungseinheit in Minuten an.")]
        public ZahlToken<double> DauerMinuten {
            get { return new(Entry?.DauerMinuten); }
        }

        [Description("Gibt die Dauer einer Leistungseinheit in Stunden an.")]
        public ZahlToken<double> DauerStunden {
            get { return new(Entry?.DauerStunden); }
        }

        [Description("Gibt die Dauer einer Leistungseinheit in Unterrichtseinheiten an.")]
        public ZahlToken<double> DauerUE {
            get { return new(Entry?.DauerUE); }
        }

        [Description("Die Ist-Gesamtdauer (Anzahl x Dauer) der Leistung in Minuten.")]
        public ZahlToken<double> GesamtDauerMinIst {
            get { return new(Entry?.GesamtDauerMinutenIst); }
        }

        [Description("Die Soll-Gesamtdauer (Anzahl x Dauer) der Leistung in Minuten.")]
        public ZahlToken<double> GesamtDauerMinSoll {
            get { return new(Entry?.GesamtDauerMinutenSoll); }
        }

        [Description("Die Ist-Gesamtdauer (Anzahl x Dauer) der Leistung in Stunden.")]
        public ZahlToken<double> GesamtDauerStdIst {
            get { return new(Entry?.GesamtDauerStundenIst); }
        }

        [Description("Die Soll-Gesamtdauer (Anzahl x Dauer) der Leistung in Stunden.")]
        public ZahlToken<double> GesamtDauerStdSoll {
            get { return new(Entry?.GesamtDauerStundenSoll); }
        }

        [Description("Die Ist-Gesamtdauer (Anzahl x Dauer) der Leistung in Unterrichtseinheiten.")]
        public ZahlToken<double> GesamtDauerUeIst {
            // Same as the other duration properties, written with an explicit type instead of
            // target-typed new.
            get { return new ZahlToken<double>((Entry?.GesamtDauerUEIst)); }
        }

        [Description("Die Soll-Gesamtdauer (Anzahl x Dauer) der Leistung in Unterrichtseinheiten.")]
        public ZahlToken<double> GesamtDauerUeSoll {
            get { return new(Entry?.GesamtDauerUESoll); }
        }

        [Description("Die Anzahl an Leistungseinheiten.")]
        public ZahlToken<double> Anzahl {
            get { return new(Entry?.LbrAnzahlAbs); }
        }

        [Description("Gibt den Leistungszeitraum an.")]
        public ZeitraumToken Zeitraum {
            get { return new(Entry?.Zeitraum, "d"); }
        }

        [Description("Das Produkt, auf das sich der Leistungseintrag bezieht.")]
        [LazyLoading]
        public ProduktToken Produkt {
            get {
                // Without an entry or without a product id, no product token is created and the
                // result is null.
                if (Entry?.ProduktId != null) {
                    if (produkt != null) {
                        // The cached token is reused only while its PrimaryKeyInt equals the
                        // entry's product id. For example, with ProduktId 42 the first read
                        // creates and loads a token, and a later read whose cached key is 42
                        // returns that same instance.
                        if (produkt.PrimaryKeyInt == Entry.ProduktId.Value) {
                            return produkt;
                        }
                    }

                    produkt = new(Tokenizer);
                    // A property getter cannot await, so the load runs on the thread pool and Wait
                    // blocks the caller until it finishes. A failure in LoadData surfaces here
                    // wrapped in an AggregateException.
                    Task.Run(async () => await produkt.LoadData(Entry.ProduktId.Value)).Wait();
                    return produkt;
                }

                return null;
            }
        }

        [Description("Gibt den übergeordneten Leistungseintrag aus, wobei es sich um eine Leistungsgruppe oder ein Kontingent handeln kann.")]
        [DirectoryVisibility]
        public virtual LeistungGruppeToken<TLeistungViewModel, TLeistungGruppeViewModel> Gruppe {
            get {
                // SingleOrDefault yields null when no entry has the parent id, and then the group
                // token wraps null. It throws if two entries share that id. A new group token is
                // built on each read; nothing is cached.
                if (Entry?.GruppeId != null)
                    return new(Tokenizer, allEntries.SingleOrDefault(x => x.Id == Entry.GruppeId.Value));
                return null;
            }
        }

        [Description("Die angegebene Gruppengröße.")]
        public ZahlToken<double> Gruppengröße {
            get { return new(Entry?.Gruppengröße); }
        }

        [Description("Gibt die COSACH-ID an, wenn es sich bei einer Leistungsgruppe um einen EMAW-Kontingent handelt.")]
        public GuidToken EmawCoSachId {
            get { return new(Entry?.CoSachId); }
        }

        [Description(
            "Gibt an, ob es sich um eine \"pro forma\"-Leistung handelt.")]
        public BoolToken ProForma {
            get { return new(Entry?.IsNotProvided); }
        }

        [Description(
            "Wenn es sich um eine \"pro forma\"-Leistung handelt, wird hier der Grund dafür ausgegeben.")]
        public TextToken ProFormaGrund {
            get { return new(Entry?.IsNotProvidedReason); }
        }

        [Description(
            "Wenn dieser Leistungseintrag mit einem anderen Doku-Eintrag in Verbindung steht, wird hiermit die Art des Doku-Eintrags ausgegeben.")]
        public EnumToken<LeistungserfassungQuellen> QuelleArt {
            get { return new(Entry?.Quelle); }
        }

        [Description(
            "Wenn dieser Leistungseintrag mit einem anderen Doku-Eintrag in Verbindung steht, wird hiermit die interne Id des Doku-Eintrags ausgegeben. Zur internen Verwendung.")]
        public ZahlToken<int> QuelleId {
            get { return new(Entry?.QuelleId); }
        }

        [Description("Wenn dieser Leistungseintrag mit einem anderen Doku-Eintrag in Verbindung steht, können hiermit Angaben zum Doku-Eintrag ausgegeben werden. Je nach Art des Eintrags, sind die Platzhalter aus #Tn.Doku verfügbar.")]
        [LazyLoading]
        [IgnoreProperties]
        public TokenBase Quelle {
            get {
                // Like Produkt: no source id means no token and a null result. The cached token is
                // returned while its key still matches QuelleId.
                if (Entry?.QuelleId != null) {
                    if (quelle != null) {
                        if (quelle.PrimaryKeyInt == Entry.QuelleId.Value) {
                            return quelle;
                        }
                    }

                    // Chooses the token type from the source kind. Unknown, Unterrichtsausfall,
                    // Prüfungs_abend and null have no token: they give null when the tokenizer
                    // suppresses exceptions and throw otherwise. Any enum value not listed throws
                    // ArgumentOutOfRangeException whatever the setting. The casts to TokenBase
                    // give the conditional branches a common type.
                    quelle = Entry.Quelle switch {
                        LeistungserfassungQuellen.Ausfall => new EintragAuToken(Tokenizer),
                        LeistungserfassungQuellen.Verhinderung => new EintragVeToken(Tokenizer),
                        LeistungserfassungQuellen.Sonderbetreuung => new EintragSbToken(Tokenizer),
                        LeistungserfassungQuellen.Gesundheitsereignis => new EintragGeToken(Tokenizer),
                        LeistungserfassungQuellen.Anwesenheits => new EintragAnToken(Tokenizer),
                        LeistungserfassungQuellen.Pausenzeit => new EintragPsToken(Tokenizer),
                        LeistungserfassungQuellen.Teilnehmerleistung => new EintragThToken(Tokenizer),
                        LeistungserfassungQuellen.Unknown => Tokenizer.SuppressExceptions ? (TokenBase)null : throw new NotSupportedException(),
                        LeistungserfassungQuellen.Unterricht => new TnUnterrichtToken(Tokenizer),
                        LeistungserfassungQuellen.Unterrichtsausfall => Tokenizer.SuppressExceptions ? (TokenBase)null : throw new NotSupportedException(),
                        LeistungserfassungQuellen.Prüfungs_abend => Tokenizer.SuppressExceptions ? (TokenBase)null : throw new NotSupportedException(),
                        null => Tokenizer.SuppressExceptions ? (TokenBase)null : throw new Exception(),
                        _ => throw new ArgumentOutOfRangeException()
                    };

                    // Only a token that was actually created is loaded. A suppressed case leaves
                    // quelle null, and null is returned.
                    if (quelle != null)
                        Task.Run(async () => {
                            await quelle.LoadData(Entry.QuelleId.Value);
                        }).Wait();

                    return quelle;
                }

                return null;
            }
        }

        [Description("Die interne Identifikationsnummer des Eintrags.")]
        [DirectoryVisibility(false)]
        public ZahlToken<int> Id {
            // The entry's internal id. Directory visibility is turned off for it, as for DsInfo.
            get { return new ZahlToken<int>(Entry?.Id); }
        }

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false)]
        public TechDatenToken DsInfo {
            // Wraps the entry's technical record data, or null when there is no entry.
            get { return new TechDatenToken(Entry?.TechDaten); }
        }

        /// <summary>
        /// Loading by primary key is not supported, as SupportsLoadData reports. Code that calls it
        /// gets NotSupportedException.
        /// </summary>
        public override Task LoadData(object PrimaryKey) {
            throw new NotSupportedException();
        }

        public override string ToString() {
            // A placeholder used without a member prints nothing when exceptions are suppressed. A
            // missing tokenizer counts as not suppressing, so the exception below is thrown.
            if(Tokenizer?.SuppressExceptions ?? false)
                return null;

            // The message tells the template author to extend the placeholder with a member such
            // as .Bezeichnung.
            throw new ArgumentException("Der Leistung-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }
    }
}
