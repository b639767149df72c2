/*
 * Report token for one monthly AGH billing record: it wraps an AghAbrechnungen entity and exposes
 * its month, year, status, sums and participant rows as placeholders. The record arrives either
 * through the constructor or through LoadData, which reads it together with its non-deleted
 * participant rows. GetValue(profile) resolves a different billing: it finds the order id from the
 * loaded record or from the tokenizer context, picks the order's billing profile by short name,
 * and returns that profile's billing for the tokenizer's reference month. The resulting token is
 * cached briefly under a key built from profile, primary key and reference date.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using NLog;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Caching;
using Raldero.Tokens;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [DataType("AGH-Abrechnungsdaten (EMAW)", "AghAbrechnungen", "AghAbrechnung")]
    [Category("AGH-Monatsabrechnung")]
    public class AghAbrechnungToken : TokenBase, IStringParameter1<AghAbrechnungToken>, IStringParameter0
    {
        [DontShowInReport]
        public override String PrimaryTokenname => "AghAbr";

        [DontShowInReport]
        public override Boolean IsRootToken => false;
        [DontShowInReport]
        public override Boolean SupportsLoadData => true;

        /// <summary>
        /// Stays null until the second constructor or LoadData sets it. Most placeholders use ?.
        /// and therefore yield tokens wrapping null while it is unset.
        /// </summary>
        private AghAbrechnungen Data;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.AghAbrechnung;

        public AghAbrechnungToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }
        public AghAbrechnungToken(Tokenizer Tokenizer, AghAbrechnungen Data) : this(Tokenizer)
        {
            this.Data = Data;
        }

        #region Platzhalter

        [Description("Der softwareinterne Anzeigename der Abrechnung.")]
        public TextToken Anzeigename => new($"AGH-Abrechnung {Data?.Monat}/{Data?.Jahr}");

        [Description("Bemerkungen zur Abrechnung")]
        public TextToken Bemerkungen => new(Data.Bemerkungen);

        [Description("Gibt an, ob die Abrechnung auf Informationen basiert, die über die EMAW-Schnittstelle ausgetauscht werden.")]
        public BoolToken IstEmaw => new(Data?.IsEmawAbrechnung);

        [Description("Gibt das Jahr der Abrechnung an.")]
        public ZahlToken<Int32> Jahr => new(Data?.Jahr);

        [Description("Gibt den Monat der Abrechnung an.")]
        public ZahlToken<Int32> Monat => new(Data?.Monat);

        [Description("Gibt den Status der Abrechnung aus.")]
        public EnumToken<Types.Enums.AGHMonatsabrechnungStatus> Status => new(Data?.Status);

        [LazyLoading, DirectoryVisibility(false, false), Description("Gibt eine einzelne Teilnahmeabrechnung aus. Dieser Platzhalter wird nur softwareintern verwendet.")]
        public AghAbrechnungTnToken Tn
        {
            get
            {
                // A missing or empty participant list triggers a blocking reload through LoadData
                // with the current PrimaryKey. LoadData may replace that key with the context's
                // billing id.
                if (Data?.Teilnehmer is null || !Data.Teilnehmer.Any())
                {
                    Task.Run(async () => await LoadData(PrimaryKey)).Wait();
                }
                // With a participation id in the tokenizer context, the row whose
                // TeilnahmeverlaufID matches is chosen. Without it, the first participant row is
                // used.
                if (Tokenizer.ContextIds.Contains(ReferenceType.Teilnahme))
                {
                    if (!Tokenizer.ContextIds.Contains(ReferenceType.Teilnahme))
                    {
                        if (Tokenizer?.SuppressExceptions ?? false)
                        {
                            return null;
                        }

                        throw new ArgumentException("Dieser Platzhalter kann nur in bestimmten Programmbereichen verwendet werden (die Teilnahme-Id muss im Kontext sein).");
                    }
                    // A context entry with no integer value raises an ArgumentException, or yields
                    // null when the tokenizer suppresses exceptions.
                    var TnvId = Tokenizer.ContextIds.GetIntValue(ReferenceType.Teilnahme);
                    if (!(TnvId.HasValue))
                    {
                        if (Tokenizer?.SuppressExceptions ?? false)
                        {
                            return null;
                        }
                        throw new ArgumentException("Dieser Platzhalter kann nur in bestimmten Programmbereichen verwendet werden (die Teilnahme-Id muss im Kontext sein).");
                    }
                    // SingleOrDefault yields null when no row matches and throws when two rows
                    // share the id.
                    return new AghAbrechnungTnToken(Tokenizer, Data?.Teilnehmer?.SingleOrDefault(x => x.TeilnahmeverlaufID == TnvId.Value));
                }
                else
                {
                    // FirstOrDefault yields null on an empty list, so the returned token then
                    // wraps null.
                    return new AghAbrechnungTnToken(Tokenizer, Data?.Teilnehmer?.FirstOrDefault());
                }
            }
        }

        [Description("Gibt die Maßnahmekostenpauschale an.")]
        public ZahlToken<Decimal> Mkp => new(Data?.MKP, "c");

        [Description("Dies ist die Gesamtsumme der Fahrtkosten in der Abrechnung.")]
        public ZahlToken<Decimal> SummeFK => new(Data?.SummeFK, "c");

        [Description("Dies ist die Gesamtsumme der Mehraufwandsentschädigung in der Abrechnung.")]
        public ZahlToken<Decimal> SummeMaE => new(Data?.SummeMAE, "c");

        [Description("Dies ist die Gesamtsumme der Maßnahmekostzenpauschale in der Abrechnung.")]
        public ZahlToken<Decimal> SummeMkp => new(Data?.SummeMKP, "c");
               
        [Description("Dies ist die Gesamtsumme der Teilnahmestunden in der Abrechnung.")]
        public ZahlToken<Double> SummeTnStunden => new(Data?.SummeTnStunden);

        [Description("Dies ist die Gesamtsumme der Teilnahmetage in der Abrechnung.")]
        public ZahlToken<Decimal> SummeTNT => new(Data?.SummeTNT);

        [Description("Dies ist die Gesamtsumme der Abrechnung.")]
        public ZahlToken<Decimal> SummeGesamt => new(Data?.SummeGesamt, "c");

        #endregion

        #region Basis

        [Description("Die interne Identifikationsnummer der Abrechnung.")]
        public ZahlToken<Int32> Id => new(Data?.ID);

        [Description("Weitere Angaben zur Abrechnung.")]
        public AghAbrEnhancedPropsToken Erweitert => new(Data?.Eigenschaften, Tokenizer);

        [DirectoryVisibility(false, false)]
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        public TechDatenToken DsInfo => new(Tokenizer, Data?.TechDaten);

        #endregion

        /// <summary>
        /// A parameterless use goes through GetValue(null), which treats the blank profile as a
        /// request for this token itself.
        /// </summary>
        Object IStringParameter0.GetValue()
        {
            return GetValue(null);
        }

        public AghAbrechnungToken GetValue(String Profile)
        {
            // A blank or whitespace profile returns this token with no cache or database work.
            if (String.IsNullOrWhiteSpace(Profile))
            {
                return this;
            }
            // The key string comes from Tuple.ToString as "(profile, id, reference date)". The
            // same profile therefore resolves and caches separately for each primary key and each
            // reference date.
            var Cm = new CacheManager<AghAbrechnungToken>();
            var Key = new Tuple<String, Int32, DateTime>(Profile, PrimaryKeyInt, Tokenizer.ReferenceDate);
            var Cached = Cm.Get(Key.ToString());
            if (Cached != null)
            {
                return Cached;
            }
            // The order id is looked up in a fixed order: first the loaded record's AuftragID,
            // then the context's Auftrag id, then the order of the billing named by the context's
            // AghAbrechnung id.
            int? AuftragId = Data?.AuftragID;

            if (!(AuftragId.HasValue))
            {
                if (Tokenizer.ContextIds.ContainsKey(ReferenceType.Auftrag))
                {
                    AuftragId = Tokenizer.ContextIds.GetIntValue(ReferenceType.Auftrag);
                }
                else if (Tokenizer.ContextIds.ContainsKey(ReferenceType.AghAbrechnung))
                {
                    using (var Dc = Tokenizer.NewDataContext())
                    {
                        var AbrId = Tokenizer.ContextIds.GetIntValue(ReferenceType.AghAbrechnung);
                        if (!AbrId.HasValue)
                        {
                            if (Tokenizer?.SuppressExceptions ?? false)
                            {
                                return null;
                            }
                            throw new ArgumentNullException("AghAbrechnungId", $"Context not usable: Neither Auftrag nor AghAbrechnungId given.");
                        }
                        // Single throws when no billing with that id exists, whatever the
                        // SuppressExceptions setting.
                        AuftragId = Dc.AghAbrechnungen.Single(x => x.ID == AbrId).AuftragID;
                    }
                }
            }
            if (!AuftragId.HasValue)
            {
                if (Tokenizer?.SuppressExceptions ?? false)
                {
                    return null;
                }
                throw new ArgumentNullException("AghAbrechnungId", $"Context not usable: Neither Auftrag nor AghAbrechnungId given.");
            }
            using (var Dc = Tokenizer.NewDataContext())
            {
                // Single throws when the order does not exist. The order's Eigenschaften text is
                // parsed into AuftraegeEnhancedProperties to reach its billing profiles.
                var Beschreibung = Dc.Auftraege.Single(x => x.ID == AuftragId).Eigenschaften;
                var EnhancedProps = PropertyManager.GetEnhancedProperties<AuftraegeEnhancedProperties>(Beschreibung, false);
                // The match on FieldName is ordinal and ignores case, so a placeholder argument
                // "fk" matches a profile named "FK".
                var Profil = EnhancedProps.AghBillingProfiles.FirstOrDefault(x => String.Compare(x.FieldName, Profile, System.StringComparison.OrdinalIgnoreCase) == 0);
                if (Profil is null)
                {
                    if (Tokenizer?.SuppressExceptions ?? false)
                    {
                        return null;
                    }
                    throw new ArgumentNullException(nameof(Profile), $"No AGH profile with identity '{Profile}' found.");
                }
                // Only non-deleted billings of the order in the reference date's year and month
                // are read. The profile match then runs in memory over that array.
                var Abrechnungen = Dc.AghAbrechnungen.Where(x => x.AuftragID == AuftragId && x.TechDaten.Geloescht == false && x.Jahr == Tokenizer.ReferenceDate.Year && x.Monat == Tokenizer.ReferenceDate.Month).ToArray();
                // If several billings in that month carry the same profile, the first one wins.
                var Abrechnung = Abrechnungen.FirstOrDefault(x => x.EnhancedProps.Profile.FieldName == Profil.FieldName);
                if (Abrechnung is null)
                {
                    if (Tokenizer?.SuppressExceptions ?? false)
                    {
                        return null;
                    }
                    throw new ArgumentNullException("Abrechnung", $"Keine AGH-Abrechnung mit dem Profil '{Profile}' für {Tokenizer.ReferenceDate.Month}/{Tokenizer.ReferenceDate.Year} gefunden.");
                }
                else
                {
                    // The new token carries the found billing as Data and its ID as PrimaryKey. A
                    // 10-second sliding expiration keeps it alive as long as reads arrive within
                    // 10 seconds of each other, and the method returns whatever Cm.Get reads back.
                    Cm.SaveInCache(Key.ToString(), new AghAbrechnungToken(Tokenizer, Abrechnung) { PrimaryKey = Abrechnung.ID, Tokenizer = Tokenizer }, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromSeconds(10) });
                    return Cm.Get(Key.ToString());
                }
            }
        }

        public override async Task LoadData(Object PrimaryKey)
        {
            var ContextVal = Tokenizer?.ContextIds.GetIntValue(ReferenceType.AghAbrechnung);
            // A billing id in the tokenizer context takes precedence over the argument: with
            // context id 7 and argument 9, record 7 is loaded.
            this.PrimaryKey = ContextVal.HasValue ? ContextVal.Value : PrimaryKey;
            await using (var Dc = Tokenizer.NewDataContext())
            {
                // The (Int32) cast requires the key to be a boxed int. SingleOrDefaultAsync leaves
                // Data null when no row matches, and the Include keeps only participant rows whose
                // TechDaten are not marked deleted.
                Data = await Dc.AghAbrechnungen.Include(x => x.Teilnehmer.Where(o => o.TechDaten.Geloescht == false)).AsNoTracking().SingleOrDefaultAsync(x => x.ID == (Int32)this.PrimaryKey);
            }
        }

        public override string ToString()
        {
            return $"AGH-Abrechnung {Data?.Monat}/{Data?.Jahr}";
        }
    }
}
