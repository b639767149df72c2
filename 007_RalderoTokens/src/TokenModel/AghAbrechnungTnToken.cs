/*
 * Wraps one AghAbrechnungenTn record as a report token, and each property builds a new text,
 * number, date, period or enum token from one field of that record. Many money fields pass "c" as
 * the format and date fields pass "d". The token cannot load itself from a key and only gets its
 * record through the two-argument constructor; without a record, every property yields a token
 * over null. GetValue with a non-blank profile switches to a different line. It needs Teilnahme
 * and Auftrag ids in the Tokenizer context, asks an AghAbrechnungToken for the statement matching
 * the profile and returns that statement's Tn token. The statement and the line are cached in
 * fields together with the profile and Auftrag id they were fetched for.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// The DataType and Category attributes give the display and grouping names for this token
    /// type. The class hands its Tokenizer to TokenBase and serves both the parameterless and the
    /// one-string GetValue.
    /// </summary>
    [DataType("AGH-Abrechnungsdaten (EMAW)", "AghTnAbrechnungen", "AghTnAbrechnung")]
    [Category("AGH-Einzelabrechnung")]
    public class AghAbrechnungTnToken(Tokenizer Tokenizer) : TokenBase(Tokenizer), IStringParameter1<AghAbrechnungTnToken>
    {
        /// <summary>
        /// Record behind every property. It is null when only the primary constructor ran, and then
        /// each property returns a token built from null instead of throwing.
        /// </summary>
        private readonly AghAbrechnungenTn? Data;
        /// <summary>
        /// Statement token last resolved by GetValue for cachedProfile and cachedAuftrag. It lets a
        /// later call with the same profile and order skip a new AghAbrechnungToken lookup even
        /// when the line cache below misses.
        /// </summary>
        private AghAbrechnungToken? cachedAbrToken = null;
        /// <summary>
        /// Line token last returned by GetValue, taken from cachedAbrToken.Tn. It is handed back
        /// directly while its PrimaryKeyInt still equals this token's and the profile and Auftrag
        /// match.
        /// </summary>
        private AghAbrechnungTnToken? cachedAbrTnToken = null;
        /// <summary>
        /// Profile and order used for the cached lookup.
        /// </summary>
        private string? cachedProfile = null;
        /// <summary>
        /// Auftrag id the caches belong to. It stays null until the first profile lookup, so the
        /// first comparison against an int fails and forces a fetch.
        /// </summary>
        private int? cachedAuftrag = null;

        /// <summary>
        /// These four DontShowInReport members are plumbing for the token framework and are kept
        /// out of the report field list.
        /// </summary>
        [DontShowInReport]
        public override string PrimaryTokenname => "AghAbrTn";
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool IsRootToken => false;
        [DontShowInReport]
        public override bool SupportsLoadData => false;

        public AghAbrechnungTnToken(Tokenizer Tokenizer, AghAbrechnungenTn Tn) : this(Tokenizer)
        {
            Data = Tn;
        }
        
        /// <summary>
        /// Every property read creates a new token, so nothing is cached per field. A null Data or
        /// null field yields a token around null.
        /// </summary>
        [Description("Laufende Nummer in der Abrechnung", [])]
        public ZahlToken<int> LfdNr => new ZahlToken<int>(Data?.LfdNr);
        [Description("Programm (BA-intern)", [])]
        public TextToken Programm => new TextToken(Data?.Programm);
        [Description("Status", [])]
        public EnumToken<AghAbrechnungTnStatus> Status => new EnumToken<AghAbrechnungTnStatus>(Data?.Status);
        [Description("Anerkannte Teilnahmetage", [])]
        public ZahlToken<int> AnerkannteTnT => new ZahlToken<int>(Data?.AnerkannteTeilnahmetage);
        [Description("Anwesenheitstage", [])]
        public ZahlToken<int> AwTage => new ZahlToken<int>(Data?.Anwesenheitstage);
        /// <summary>
        /// Date and period tokens also receive the Tokenizer; number and text tokens do not.
        /// </summary>
        [Description("Auszahlung bestätigt am", [])]
        public DatumToken AuszBestAm => new DatumToken(Tokenizer, Data?.AuszahlungBestätigtAm, "d");
        /// <summary>
        /// Money amounts here use format "c". ZahlungExportBetrag and the Beanstandung amounts
        /// further down are built without a format.
        /// </summary>
        [Description("Auszahlung Fahrtkosten", [])]
        public ZahlToken<decimal> AuszFK => new ZahlToken<decimal>(Data?.AuszahlungFK, "c");
        [Description("Auszahlung gesamt", [])]
        public ZahlToken<decimal> AuszGesamt => new ZahlToken<decimal>(Data?.AuszahlungGesamt, "c");
        [Description("Auszahlung Mehraufwandsentschädigung", [])]
        public ZahlToken<decimal> AuszMaE => new ZahlToken<decimal>(Data?.AuszahlungMAE, "c");
        [Description("Auszahlung Maßnahmekostenpauschale", [])]
        public ZahlToken<decimal> AuszMKP => new ZahlToken<decimal>(Data?.AuszahlungMKP, "c");
        [Description("Auszahlung Teilnahmestunden", [])]
        public ZahlToken<double> AuszTnStd => new ZahlToken<double>(Data?.AuszahlungTnStunden, "c");
        [Description("Auszahlung Teilnahmetage", [])]
        public ZahlToken<int> AuszahlungTnT => new ZahlToken<int>(Data?.AuszahlungTnT, "c");
        /// <summary>
        /// CoSachID is turned into text with ToString; if it is null, the null-conditional passes
        /// null on rather than a string.
        /// </summary>
        [Description("Interne Identifikationsnummer COSACH.", [])]
        public TextToken CoSachID => new TextToken(Data?.CoSachID?.ToString());
        [Description("individuelle Fahrtkosten", [])]
        public ZahlToken<decimal> FahrkostenIndividuell => new ZahlToken<decimal>(Data?.FahrkostenIndividuell, "c");
        [Description("monatliche Fahrtkosten", [])]
        public ZahlToken<decimal> FahrkostenMonatlich => new ZahlToken<decimal>(Data?.FahrkostenMonatlich, "c");
        [Description("entschuldigte Fehltage", [])]
        public ZahlToken<int> FehltageEntschuldigt => new ZahlToken<int>(Data?.FehltageEntschuldigt);
        [Description("unentschuldigte Fehltage", [])]
        public ZahlToken<int> FehltageUnentschuldigt => new ZahlToken<int>(Data?.FehltageUnentschuldigt);
        [Description("Mehraufwandsentschädigung pro Stunde", [])]
        public ZahlToken<decimal> MaeProStunde => new ZahlToken<decimal>(Data?.MaeProStunde, "c");
        [Description("Anzahl Praktikumstage", [])]
        public ZahlToken<int> Praktikumstage => new ZahlToken<int>(Data?.Praktikumstage);
        [Description("Anzahl Qualifizierungstage", [])]
        public ZahlToken<int> Qualifizierungstage => new ZahlToken<int>(Data?.Qualifizierungstage);
        [Description("Anzahl Teilnahmetage", [])]
        public ZahlToken<int> Teilnahmetage => new ZahlToken<int>(Data?.Teilnahmetage);
        [Description("Teilnahmezeitraum", [])]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Tokenizer, Data?.Teilnahmezeitraum, "d");
        [Description("monatliche Tn-Stunden", [])]
        public ZahlToken<double> TnStundenMonatlich => new ZahlToken<double>(Data?.TnStundenMonatlich);
        [Description("wöchentliche Tn-Stunden", [])]
        public ZahlToken<double> TnStundenWöchentlich => new ZahlToken<double>(Data?.TnStundenWöchentlich);
        [Description("Teilnahmetage", [])]
        public ZahlToken<double> TnTage => new ZahlToken<double>(Data?.TnTage);
        [Description("Urlaubstage", [])]
        public ZahlToken<int> Urlaubstage => new ZahlToken<int>(Data?.Urlaubstage);
        [Description("vorab ausgezahlter Betrag", [])]
        public ZahlToken<decimal> VorabAusgezahlt => new ZahlToken<decimal>(Data?.VorabAusgezahlt, "c");
        [Description("Tag der Vorauszahlung", [])]
        public DatumToken VorabAuszDatum => new DatumToken(Tokenizer, Data?.VorabAuszahlungsdatum, "d");
        [Description("Bemerkung zur Vorauszahlung", [])]
        public TextToken VorabBemerkung => new TextToken(Data?.VorabBemerkung);
        [Description("Exportierter Betrag", [])]
        public ZahlToken<decimal> ZahlungExportBetrag => new ZahlToken<decimal>(Data?.ZahlungExportBetrag);
        [Description("Tag des Exports", [])]
        public DatumToken ZahlungExportDatum => new DatumToken(Tokenizer, Data?.ZahlungExportDatum, "d");
        /// <summary>
        /// From here on, each Beanstandung is a pair: a text property for the remark and a matching
        /// Wert property holding the contested value as int, decimal, double or date.
        /// </summary>
        [Description("Beanstandung: Anerkannte Teilnahmetage", [])]
        public TextToken BeanstAnerkTnT => new TextToken(Data?.BeanstandungAnerkannteTeilnahmetage);
        [Description("Beanstandung: beanstandeter Wert", [])]
        public ZahlToken<int> BeanstAnerkTnTWert => new ZahlToken<int>(Data?.BeanstandungAnerkannteTeilnahmetageWert);
        [Description("", [])]
        public TextToken BeanstAnwesenheitstage => new TextToken(Data?.BeanstandungAnwesenheitstage);
        [Description("", [])]
        public ZahlToken<int> BeanstAwTageWert => new ZahlToken<int>(Data?.BeanstandungAnwesenheitstageWert);
        [Description("", [])]
        public TextToken BeanstAustritt => new TextToken(Data?.BeanstandungAustritt);
        [Description("", [])]
        public DatumToken BeanstAustrittWert => new DatumToken(Tokenizer, Data?.BeanstandungAustrittWert, "d");
        [Description("", [])]
        public TextToken BeanstEintritt => new TextToken(Data?.BeanstandungEintritt);
        [Description("", [])]
        public DatumToken BeanstEintrittWert => new DatumToken(Tokenizer, Data?.BeanstandungEintrittWert, "d");
        [Description("", [])]
        public TextToken BeanstFkIndiv => new TextToken(Data?.BeanstandungFahrkostenIndividuell);
        [Description("", [])]
        public ZahlToken<decimal> BeanstFkIndivWert => new ZahlToken<decimal>(Data?.BeanstandungFahrkostenIndividuellWert);
        [Description("", [])]
        public TextToken BeanstFkMon => new TextToken(Data?.BeanstandungFahrkostenMonatlich);
        [Description("", [])]
        public ZahlToken<decimal> BeanstFkMonWert => new ZahlToken<decimal>(Data?.BeanstandungFahrkostenMonatlichWert);
        [Description("", [])]
        public TextToken BeanstFehltageEnt => new TextToken(Data?.BeanstandungFehltageEntschuldigt);
        [Description("", [])]
        public ZahlToken<int> BeanstFehltageEntWert => new ZahlToken<int>(Data?.BeanstandungFehltageEntschuldigtWert);
        [Description("", [])]
        public TextToken BeanstFehltageUnent => new TextToken(Data?.BeanstandungFehltageUnentschuldigt);
        [Description("", [])]
        public ZahlToken<int> BeanstFehltageUnentWert => new ZahlToken<int>(Data?.BeanstandungFehltageUnentschuldigtWert);
        [Description("", [])]
        public TextToken BeanstMaeProStd => new TextToken(Data?.BeanstandungMaeProStunde);
        [Description("", [])]
        public ZahlToken<decimal> BeanstMaeProStdWert => new ZahlToken<decimal>(Data?.BeanstandungMaeProStundeWert);
        [Description("", [])]
        public TextToken BeanstPraktikumstage => new TextToken(Data?.BeanstandungPraktikumstage);
        [Description("", [])]
        public ZahlToken<int> BeanstPraktikumstageWert => new ZahlToken<int>(Data?.BeanstandungPraktikumstageWert);
        [Description("", [])]
        public TextToken BeanstQualifizierungstage => new TextToken(Data?.BeanstandungQualifizierungstage);
        [Description("", [])]
        public ZahlToken<int> BeanstQualifizierungstageWert => new ZahlToken<int>(Data?.BeanstandungQualifizierungstageWert);
        [Description("", [])]
        public TextToken BeanstTeilnahmetage => new TextToken(Data?.BeanstandungTeilnahmetage);
        [Description("", [])]
        public ZahlToken<int> BeanstTeilnahmetageWert => new ZahlToken<int>(Data?.BeanstandungTeilnahmetageWert);
        [Description("", [])]
        public TextToken BeanstTnStdMonatlich => new TextToken(Data?.BeanstandungTnStundenMonatlich);
        [Description("", [])]
        public ZahlToken<double> BeanstTnStdMonatlichWert => new ZahlToken<double>(Data?.BeanstandungTnStundenMonatlichWert);
        [Description("", [])]
        public TextToken BeanstTnTage => new TextToken(Data?.BeanstandungTnTage);
        [Description("", [])]
        public ZahlToken<double> BeanstTnTageWert => new ZahlToken<double>(Data?.BeanstandungTnTageWert);
        [Description("", [])]
        public TextToken BeanstUrlaubstage => new TextToken(Data?.BeanstandungUrlaubstage);
        [Description("", [])]
        public ZahlToken<int> BeanstUrlaubstageWert => new ZahlToken<int>(Data?.BeanstandungUrlaubstageWert);

        /// <summary>
        /// TnId exposes TeilnahmeverlaufID, which ties this line to its participation record, while
        /// Id is the line's own key.
        /// </summary>
        [Description("Die interne Identifikationsnummer der Teilnahme.", [])]
        public ZahlToken<int> TnId => new ZahlToken<int>(Data?.TeilnahmeverlaufID);
        [Description("Die interne Identifikationsnummer der Einzelabrechnung.", [])]
        public ZahlToken<int> Id => new ZahlToken<int>(Data?.ID);
        /// <summary>
        /// Erweitert and TechDaten pass the nested Eigenschaften and TechDaten objects, together
        /// with the Tokenizer, to their own token types.
        /// </summary>
        [Description("Weitere Angaben zur Abrechnung.", [])]
        public AghAbrTnEnhancedPropsToken Erweitert => new AghAbrTnEnhancedPropsToken(Tokenizer, Data?.Eigenschaften);
        [Description("", [])]
        public TechDatenToken TechDaten => new TechDatenToken(Tokenizer, Data?.TechDaten);

        /// <summary>
        /// Always throws, because a key alone cannot produce this token, in line with
        /// SupportsLoadData being false.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Parameterless access goes through GetValue(null), which returns this token unchanged.
        /// </summary>
        object IStringParameter0.GetValue() => GetValue(null);

        /// <summary>
        /// Without a profile, returns this token. With a profile, returns the line from the
        /// profile's statement for the current Auftrag context, using the cached line or statement
        /// where they still match.
        /// </summary>
        public AghAbrechnungTnToken GetValue(string? Profile)
        {
            // A null, empty or whitespace profile means the current line itself is wanted, and no
            // context is checked.
            if (string.IsNullOrWhiteSpace(Profile))
                return this;

            // Reuse the line from an earlier lookup while it still has the same primary key as
            // this token and the same profile and order, so repeated template fields do not query again.
            if (cachedAbrTnToken != null && cachedAbrTnToken.PrimaryKeyInt == PrimaryKeyInt
                && cachedProfile == Profile && Tokenizer.ContextIds.Contains(ReferenceType.Auftrag)
                && ((int?)Tokenizer.ContextIds[ReferenceType.Auftrag]).GetValueOrDefault() == cachedAuftrag)
                return cachedAbrTnToken;

            // Both context ids are checked only after a cache miss. Teilnahme must be present even
            // though this method reads only the Auftrag value.
            if (!Tokenizer.ContextIds.Contains(ReferenceType.Teilnahme))
                throw new ArgumentException($"The AGH-Abrechnung-Tn token needs Teilnahme in context.");

            if (!Tokenizer.ContextIds.Contains(ReferenceType.Auftrag))
                throw new ArgumentException($"The AGH-Abrechnung-Tn token needs Auftrag in context.");

            // A null Auftrag entry becomes 0 through GetValueOrDefault. The cast expects the
            // stored object to be a boxed int or null.
            int AghAuftrag = ((int?)Tokenizer.ContextIds[ReferenceType.Auftrag]).GetValueOrDefault();

            // A new statement lookup runs if nothing is cached, if the profile or Auftrag changed,
            // or if the cached statement's own Tokenizer no longer holds this Auftrag. Example:
            // with "A" and 17 cached, a call with "A" and 18 fails the cachedAuftrag test and
            // fetches again.
            if (cachedAbrToken == null || cachedProfile != Profile || cachedAuftrag != AghAuftrag || cachedAbrToken.Tokenizer.ContextIds.Contains(ReferenceType.Auftrag) == false || (int?)cachedAbrToken.Tokenizer.ContextIds[ReferenceType.Auftrag] != AghAuftrag)
            {
                // The new statement token shares this token's Tokenizer and therefore its context
                // ids.
                AghAbrechnungToken token = new(Tokenizer);

                // Writes the resolved int back before the lookup, so the context holds exactly the
                // value compared here; a null entry is replaced by 0.
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, AghAuftrag);

                // The result overwrites the cache before the null check, so a failed lookup leaves
                // cachedAbrToken null and the next call tries again.
                cachedAbrToken = token.GetValue(Profile);

                // A missing statement is an error rather than an empty token, and the message
                // names the profile.
                if (cachedAbrToken == null)
                    throw new ArgumentException($"Es konnte keine Abrechnung auf Grundlage des {Profile}-Profils gefunden werden.");
            }

            // Runs for both fresh and reused statements, so the line is re-read from Tn and all
            // three cache fields are updated together.
            cachedAbrTnToken = cachedAbrToken.Tn;
            cachedProfile = Profile;
            cachedAuftrag = AghAuftrag;

            return cachedAbrTnToken;
        }

        public override string ToString()
        {
            // Renders as "Nr. " followed by the string form of the LfdNr token.
            return $"Nr. {LfdNr}";
        }
    }
}
