/*
 * Exposes the integration-course registration data of the record in the inherited Data property as
 * placeholder members, which templates reach as "IntK" or "BAMF". Each plain member wraps one
 * field of Data in a new token on every read. The null-conditional access passes null to that
 * token when Data is missing. The three contact members work differently: each loads a
 * KontaktToken by an ID stored in Data, keeps it in a field, and reuses it until that ID changes.
 * ToString rejects the bare placeholder, so a template must name a member such as Anmeldedatum.
 */
using Raldero.bamf.inge;
using Raldero.Tokens;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.Runtime.Versioning;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Ermöglicht den Zugriff auf die Daten des Erstverfahrens und Wiederholerverfahrens beim IntK.
    /// </summary>
    [DataType("IntK-Anmeldedaten")]
    [Description("Bietet Zugriff Daten zum Erst- und Wiederholerverfahren, sowie zum Einstufungstest.")]
    [SupportedOSPlatform("windows")]
    public class BamfIntKToken : SchuldatenBaseToken
    {
        /// <summary>
        /// Holds the contact loaded for BamfTestExternID. It is null until TestTräger is first read
        /// while an ID is present, and it is replaced whenever that ID changes.
        /// </summary>
        KontaktToken testTraeger;
        /// <summary>
        /// Holds the contact behind BamfTrägerErstverfahrenID, managed by TrägerErstverfahren under
        /// the same rules as the test provider cache.
        /// </summary>
        KontaktToken traegerErstverfahren;
        /// <summary>
        /// Holds the contact behind BamfTrägerWiederholerverfahrenID, managed by
        /// TrägerWiederholerverfahren under the same rules as the test provider cache.
        /// </summary>
        KontaktToken traegerWiederholerverfahren;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="Tokenizer">Referenzt die Tokenizer-Instanz welche die Platzhalteranalyse durchführt.</param>
        public BamfIntKToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        ///<inheritdoc/>
        [DontShowInReport]
        public override string PrimaryTokenname => "IntK";

        ///<inheritdoc/>
        [DontShowInReport]
        public override string[]? AliasTokennames => ["BAMF"];


        /// <summary>
        /// Das BAMF-Verfahren.
        /// </summary>
        [Description(@"Gibt das aktive Verfahren aus (Erstverfahren oder Wiederholerverfahren).")]
        public EnumToken<BamfDatentypen> Verfahren => new EnumToken<BamfDatentypen>(Data?.BamfVerfahren);

        /// <summary>
        /// Das BAMF-Anmeldedatum.
        /// </summary>
        [Description(@"Gibt das Anmeldedatum für den Integrationskurs an.")]
        public DatumToken Anmeldedatum => new DatumToken(Tokenizer, Data?.BamfAnmeldedatum, "d");

        /// <summary>
        /// Das BAMF-Anmeldedatum für den Wiederholungskurs.
        /// </summary>
        [Description(@"Gibt das Anmeldedatum für den wiederholten Integrationskurs an.")]
        public DatumToken AnmeldedatumWdh => new DatumToken(Tokenizer, Data?.BamfAnmeldedatumWdh, "d");

        /// <summary>
        /// Das BAMF-Antrag auf Kostenbefrei.
        /// </summary>
        [Description(@"Gibt an, ob eine Kostenbefreiung beantragt wurde.")]
        public BoolToken AntragKostenbefreiung => new BoolToken(Data?.BamfAntragKostenbefreiung);

        /// <summary>
        /// Das BAMF-Entgelt unterhalb der Grenze.
        /// </summary>
        [Description(@"Gibt an, ob eine sozialversicherungspflichtige Beschäftigung vorliegt und das Bruttoentgelt unterhalb der Grenze nach §9 Abs. 2 (3) IntV liegt.")]
        public BoolToken EntgeltUnterhalbGrenze => new BoolToken(Data?.BamfEntgeltUnterhalbGrenze);

        /// <summary>
        /// Die BAMF-Teilnehmergrundlage.
        /// </summary>
        [Description(@"Gibt an, welche Grundlage für die Teilnahme am Integrationskurs besteht.")]
        public EnumToken<BamfTeilnahmeberechtigungen> TnTyp => new EnumToken<BamfTeilnahmeberechtigungen>(Data?.TnTyp);

        /// <summary>
        /// Der BAMF Kostenbeitragstyp.
        /// </summary>
        [Description(@"Gibt an, welcher Kostenbeitragstyp zugrunde gelegt wird.")]
        public EnumToken<BamfKostenbeitragstypen> KbTyp => new EnumToken<BamfKostenbeitragstypen>(Data?.KbTyp);

        /// <summary>
        /// Die BAMF-Fahrkostenvorleistung.
        /// </summary>
        [Description(@"Gibt die Vorleistung der Fahrkosten für den Integrationskurs an.")]
        public ZahlToken<decimal> FahrkostenVorleistung => new ZahlToken<decimal>(Data?.BamfFahrkostenVorleistung);

        /// <summary>
        /// Die BAMF-Kursart.
        /// </summary>
        [Description(@"Gibt die Art des Integrationskurses an.")]
        public EnumToken<BamfKursarten> Kursart => new EnumToken<BamfKursarten>(Data?.BamfKursart);

        /// <summary>
        /// BAMF-Kursabschnitt.
        /// </summary>
        [Description(@"Gibt den Kursabschnitt des Integrationskurses an.")]
        public EnumToken<BamfKursabschnitte> Kursabschnitt => new EnumToken<BamfKursabschnitte>(Data?.BamfKursabschnitt);

        /// <summary>
        /// BAMF-Einstufungstest-Datum.
        /// </summary>
        [Description(@"Gibt das Testdatum des Integrationskurses an.")]
        public DatumToken Testdatum => new DatumToken(Tokenizer, Data?.BamfTestdatum, "d");

        /// <summary>
        /// BAMF-Extern.
        /// </summary>
        [Description(@"Gibt an, ob der Test des Integrationskurses extern durchgeführt wird.")]
        public BoolToken TestExtern => new BoolToken(Data?.BamfTestExtern);

        /// <summary>
        /// BAMF-Testverzicht.
        /// </summary>
        [Description(@"Gibt an, ob auf den Test des Integrationskurses verzichtet wird.")]
        public BoolToken TestVerzicht => new BoolToken(Data?.BamfTestVerzicht);

        /// <summary>
        /// BAMF-Zentral.
        /// </summary>
        [Description(@"Gibt an, ob der Test des Integrationskurses zentral durchgeführt wird.")]
        public BoolToken EinstufungstestZentral => new BoolToken(Data?.BamfEinstufungstestZentralisiert);


        /// <summary>
        /// Der BAMF-Testträger.
        /// </summary>
        [Description(@"Beinhaltet den Testträger des Integrationskurses.")]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken TestTräger
        {
            get
            {
                // With no Data or no stored ID there is no test provider, so null is returned. The
                // cached token stays untouched and can be reused if the same ID appears again.
                if (this.Data?.BamfTestExternID == null)
                    return null;

                if (testTraeger != null)
                {
                    // The cached token is reused only while its key still matches. If it was
                    // loaded for ID 12 and Data now holds 15, this check fails and a new load
                    // follows.
                    if (testTraeger.PrimaryKeyInt == Data.BamfTestExternID.Value)
                        return testTraeger;
                }

                // A new token replaces the cache instead of the old one being reloaded, so a
                // caller that still holds the old token keeps its data.
                testTraeger = new KontaktToken(Tokenizer);
                // LoadData is asynchronous. Running it on the thread pool and waiting lets the
                // getter return a filled token synchronously, but the caller is blocked until
                // loading finishes. If loading fails, Wait throws an AggregateException, and the
                // new token has already been stored in the cache.
                Task.Run(async () => await testTraeger.LoadData(Data.BamfTestExternID.Value)).Wait();
                return testTraeger;
            }
        }

        /// <summary>
        /// Der BAMF-Erstverfahrenträger.
        /// </summary>
        [Description(@"Beinhaltet den Träger des Erstverfahrens des Integrationskurses.")]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken TrägerErstverfahren
        {
            get
            {
                // This follows the same lookup as TestTräger, keyed by BamfTrägerErstverfahrenID;
                // a missing ID yields null.
                if (this.Data?.BamfTrägerErstverfahrenID == null)
                    return null;

                if (traegerErstverfahren != null)
                {
                    // The cache is a hit only when the stored key equals the current
                    // first-procedure ID.
                    if (traegerErstverfahren.PrimaryKeyInt == Data.BamfTrägerErstverfahrenID.Value)
                        return traegerErstverfahren;
                }

                traegerErstverfahren = new KontaktToken(this.Tokenizer);
                // This blocks until the contact is loaded, as in TestTräger.
                Task.Run(async () => await traegerErstverfahren.LoadData(Data.BamfTrägerErstverfahrenID.Value)).Wait();
                return traegerErstverfahren;
            }
        }

        /// <summary>
        /// Der BAMF-Wiederholerverfahrenträger.
        /// </summary>
        [Description(@"Beinhaltet den Träger des Wiederholverfahrens des Integrationskurses.")]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken TrägerWiederholerverfahren
        {
            get
            {
                // This is keyed by BamfTrägerWiederholerverfahrenID; a missing ID or missing Data
                // yields null.
                if (this.Data?.BamfTrägerWiederholerverfahrenID == null)
                    return null;

                if (traegerWiederholerverfahren != null)
                {
                    // An ID change since the last read forces a reload below.
                    if (traegerWiederholerverfahren.PrimaryKeyInt == Data.BamfTrägerWiederholerverfahrenID.Value)
                        return traegerWiederholerverfahren;
                }

                traegerWiederholerverfahren = new KontaktToken(this.Tokenizer);
                // This is a blocking load, as in TestTräger.
                Task.Run(async () => await traegerWiederholerverfahren.LoadData(Data.BamfTrägerWiederholerverfahrenID.Value)).Wait();
                return traegerWiederholerverfahren;
            }
        }


        /// <inheritdoc />
        public override string? ToString()
        {
            // A missing tokenizer counts as not suppressing, so the placeholder throws. Only an
            // explicit SuppressExceptions setting turns the error into a null result.
            if (Tokenizer?.SuppressExceptions ?? false)
                return null;

            // The bare placeholder has no single value to print, so evaluation stops with a hint
            // to add a member.
            throw new ArgumentException("Der Platzhalter 'IntK' bzw. 'BAMF' muss erweitert werden, z.B. mit .Anmeldedatum");
        }

    }
}
