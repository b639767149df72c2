/*
 * Turns bank account data into template tokens. BankkontoBaseToken wraps a single BankkontoType
 * held in Konto. It exposes each field of that account as a new sub-token on every property access
 * and passes null through when no account is set; it cannot load data itself. BankkontoToken adds
 * the list of Bankverbindungen entities for one person or firm: LoadData queries the non-deleted
 * rows, keeps them in Data and picks the primary connection as Current, whose Konto then feeds the
 * inherited properties. GetValue with a usage letter returns a new token pointed at another
 * connection from the same list, so LoadData or the full constructor must supply Data first.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Helpers;
using Raldero.Infrastructure.TypeExtender;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    ///     Repräsentiert Daten verschiedener Kontotypen.
    /// </summary>
    [SupportedOSPlatform("windows")]
    [DataType("Bankkonto", "Bankkonten")]
    public class BankkontoBaseToken : TokenBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BankkontoBaseToken" /> class.
        /// </summary>
        /// <param name="Tokenizer">The Tokenizer object scans a template line for tokens</param>
        public BankkontoBaseToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// Wraps an account that is already known, without a database round trip; Konto may be
        /// null, and then every field token below receives null.
        /// </summary>
        public BankkontoBaseToken(Tokenizer Tokenizer, Priletra.life.data.ValueTypeClasses.BankkontoType Konto) : this(Tokenizer)
        {
            this.Konto = Konto;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Shared with BankkontoToken, which sets it from Current.Konto whenever it selects a
        /// connection; every field property reads through it.
        /// </summary>
        internal Priletra.life.data.ValueTypeClasses.BankkontoType Konto;

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "KontoBase"; }
        }

        /// <summary>
        /// Accounts of this base type arrive only through a constructor, so LoadData below throws
        /// NotSupportedException instead of loading.
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.None;

        /// <summary>
        /// Gets a value indicating whether this token is the root of a token tree.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Like every field property here, this builds a new token on each access, so nothing is
        /// cached and a later change to Konto shows up at once.
        /// </summary>
        [Description("Der Name des kontoführenden Instituts.")]
        public TextToken Institut => new(Konto?.Institut);
        
        [Description("Gibt den Namen des Kontoinhabers an, wenn abweichend.")]
        public TextToken Inhaber => new(Konto?.Inhaber);
        
        [Description("Gibt die Kontoklasse an, sofern es sich um ein Online-Konto handelt, z.B. Sparkonto.")]
        public EnumToken<Priletra.cash.fints.AccountClasses> Klasse => new(Konto?.Kontoklasse);

        [Description("Die nationale Kontonummer.")]
        public TextToken KontoNr => new(Konto?.Nummer);

        [Description("Die nationale Bankleitzahl (Blz).")]
        public TextToken Blz => new(Konto?.Bankleitzahl);
        
        [Description("Die internationale Kontonummer (IBAN).")]
        public TextToken IBAN => new(Konto?.IBAN);
        
        [Description("Die internationale Kontonummer (IBAN) in 4er-Blöcken formartiert.")]
        public TextToken IBAN4 => new(Konto?.FormattedIBAN);

        [Description("Der internationale Bankleitzhal (SWIFT/BIC)", "SWIFT")]
        public TextToken BIC => new(Konto?.SWIFT);

        [Description("Die Lastschrift-Ausführungsmodalität (einmalig oder wiederkehrende Lastschrift).")]
        public EnumToken<BankverbindungAusführungsmodalität> Ausführungsmodalität => new(Konto?.Ausführungsmodalität);
        
        [Description("Die Gläubiger-Id der Bundesbank.")]
        public TextToken GläubigerId => new(Konto?.GläubigerID);

        [Description("Die Art des Lastschriftmandats.")]
        public EnumToken<BankverbindungMandatsart> Mandatsart => new(Konto?.Mandatsart);
        
        [Description("Gibt an, ob ein SEPA-Lastschriftmandat vorliegt.")]
        public BoolToken SepaLsMandat => new(Konto?.SepaLastschriftmandat);
        
        [Description("Gibt an, von wann das SEPA-Lastschriftmandat ist.")]
        public DatumToken SepaLsMandatsdatum => new(Tokenizer, Konto?.SepaLastschriftmandatDatum, "d");

        #endregion

        #region Methods

        /// <summary>
        ///     Fetches the data from the DataContext
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Renders the account as its grouped IBAN, using whatever text TextToken produces for
        /// FormattedIBAN.
        /// </summary>
        public override string ToString()
        {
            return IBAN4?.ToString();
        }

        #endregion
    }


    /// <summary>
    ///     Repräsentiert Daten verschiedener Kontotypen.
    /// </summary>
    [DataType("Bankverbindung", "Bankverbindungen")]
    public class BankkontoToken : BankkontoBaseToken, IStringParameter1<BankkontoToken>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BankkontoToken" /> class.
        /// </summary>
        /// <param name="Tokenizer">The Tokenizer object scans a template line for tokens</param>
        public BankkontoToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
            this.Tokenizer = Tokenizer;
        }

        public BankkontoToken(Tokenizer Tokenizer, ReferenceType PrimaryKeyType) : this(Tokenizer)
        {
            this.OverridePrimaryKeyType = PrimaryKeyType;
        }

        /// <summary>
        /// Used by GetValue to hand out a sibling token: it keeps the full list and the chosen
        /// entry and takes Konto from that entry, leaving Konto null when Current is null.
        /// </summary>
        public BankkontoToken(Tokenizer Tokenizer, ReferenceType PrimaryKeyType, Priletra.life.data.EntityClasses.Bankverbindungen[] Data, Priletra.life.data.EntityClasses.Bankverbindungen Current) : this(Tokenizer, PrimaryKeyType)
        {
            this.Data = Data;
            this.Current = Current;
            Konto = Current?.Konto;
        }

        #endregion

        #region Properties

        private Priletra.life.data.EntityClasses.Bankverbindungen[] Data;
        private Priletra.life.data.EntityClasses.Bankverbindungen Current;
        /// <summary>
        /// Decides which foreign key LoadData filters on; the public PrimaryKeyType property is
        /// separate and stays None.
        /// </summary>
        private ReferenceType OverridePrimaryKeyType;

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "Konto"; }
        }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.None;

        [Description("Die Bezeichnung für das Konto.", "Kontoname")]
        public TextToken Name => new(Current?.Bezeichnung);
        
        [Description("Der Gültigkeitszeitraum dieses Kontos.")]
        public ZeitraumToken Gültigkeit => new(Current?.Gültigkeit, "d");
        
        [Description("Die Kontowährung.")]
        public TextToken Währung => new(Current?.Currency);
        
        [Description("Gibt an, ob das konto im Rahmen des Online-Banking von Priletra.life Einsatz findet.")]
        public BoolToken IstOnlineKonto => new(Current?.IsOnlineKonto);
        
        [DirectoryVisibility(false, false)]
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        public TechDatenToken DsInfo => new(Current?.TechDaten);
        
        #endregion

        #region Methods

        /// <summary>
        /// Without a parameter the token evaluates to a copy that points at the same connection as
        /// this one.
        /// </summary>
        object IStringParameter0.GetValue() => GetValue(null);
        
        public BankkontoToken GetValue(string Param1)
        {
            if (string.IsNullOrEmpty(Param1))
            {
                return new BankkontoToken(Tokenizer, OverridePrimaryKeyType, Data, Current);
            }

            // Each flag trims and compares case-insensitively, so " l " selects the debit account;
            // any other letter leaves all four flags false, and the search below then finds
            // nothing.
            var IsP = string.Compare(Param1.Trim(), "P", true) == 0;
            var IsL = string.Compare(Param1.Trim(), "L", true) == 0;
            var IsG = string.Compare(Param1.Trim(), "G", true) == 0;
            var IsA = string.Compare(Param1.Trim(), "A", true) == 0;

            // Needs Data to be filled; returns the first entry in array order whose usage flags
            // contain the requested one. Example: an entry whose NutzungsartID combines Primär and
            // Lastschriftkonto answers both "P" and "L".
            var o = Data.FirstOrDefault(x =>
            {
                // Entries without a usage value never match any letter.
                if (x.NutzungsartID.HasValue)
                {
                    if ((IsP && ((BankverbindungNutzungsart)x.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Primär))
                        || (IsL && ((BankverbindungNutzungsart)x.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Lastschriftkonto))
                        || (IsG && ((BankverbindungNutzungsart)x.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Gutschriftkonto))
                        || (IsA && ((BankverbindungNutzungsart)x.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Abbuchungskonto)))
                    {
                        return true;
                    }
                }

                return false;
            });
            // When no connection matches, the result is null rather than an empty token.
            if (o is null)
            {
                return null;
            }

            return new BankkontoToken(Tokenizer, OverridePrimaryKeyType, Data, o);
        }



        /// <summary>
        ///     Eigenschaften des Objektes.
        /// </summary>
        public override async Task LoadData(object PrimaryKey)
        {
            // Stored first; the filters below compare against PrimaryKeyInt.
            this.PrimaryKey = PrimaryKey;

            await using (var db = Tokenizer.NewDataContext.Invoke())
            {
                // Rows marked as deleted through TechDaten.Geloescht are always excluded.
                var Query = db.Bankverbindungen.OfType<Priletra.life.data.EntityClasses.Bankverbindungen>().Where(x => !x.TechDaten.Geloescht);
                switch (OverridePrimaryKeyType)
                {
                    // Only person and firm owners have connections here: Person filters on
                    // PersonID, Kontakt filters on FirmaID, and rows with a null key never match.
                    case ReferenceType.Person:
                        Query = Query.Where(x => x.PersonID.HasValue && x.PersonID.Value == PrimaryKeyInt);
                        break;
                    case ReferenceType.Kontakt:
                        Query = Query.Where(x => x.FirmaID.HasValue && x.FirmaID.Value == PrimaryKeyInt);
                        break;
                    case ReferenceType.Teilnahme:
                    case ReferenceType.Mitgliedschaft:
                    case ReferenceType.Auftrag:
                    case ReferenceType.Adresse:
                    case ReferenceType.Benutzer:
                    case ReferenceType.Praktikum:
                        // With SuppressExceptions set, the method returns without querying and
                        // leaves Data, Current and Konto as they were; otherwise the unsupported
                        // owner type is reported.
                        if (Tokenizer?.SuppressExceptions ?? false)
                        {
                            return;
                        }
                        throw new NotSupportedException($"Für den Id-Typ {PrimaryKeyType} wird der Konto-Platzhalter nicht unterstützt.");
                    // Any value not listed above, for example one never set through a constructor,
                    // is treated as a missing id type.
                    default:
                        if (Tokenizer?.SuppressExceptions ?? false)
                        {
                            return;
                        }
                        throw new ArgumentException("Der Id-Typ wurde nicht angegeben.");
                }

                // Loaded without change tracking, because the rows are only read and the context
                // is disposed at the end of the using block.
                var l = await Query.AsNoTracking().ToArrayAsync();
                Data = l;
                // A Current passed in through the constructor is kept. Only when none exists is
                // the first connection flagged Primär chosen, and Current stays null if no
                // connection has that flag.
                if (Current == null)
                {
                    Current = Data.FirstOrDefault(x =>
                     {
                         return ((BankverbindungNutzungsart)x.NutzungsartID.GetValueOrDefault()).HasFlag(BankverbindungNutzungsart.Primär);
                     });
                }
                // Refreshes the inherited account fields from the chosen connection.
                Konto = Current?.Konto;
            }
        }
        #endregion
    }
}
