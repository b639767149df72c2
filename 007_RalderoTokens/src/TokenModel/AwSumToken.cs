/*
 * Exposes a set of AwSummen records as tokens: AwSumToken holds the array and, given a key, wraps
 * the record whose kuerzel matches it in an AwSumTokenEntry. The entry builds a ZahlToken<double>
 * from one numeric field of its record each time a property is read. Neither token loads data by
 * primary key. An entry rendered directly as text yields null or an error instead of a value, so
 * it has to be followed by one of its properties.
 */
using Raldero.Cache;
using Raldero.Tokens;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    public class AwSumToken : TokenBase, IParameterized<TokenBase, string>
    {

        [Raldero.Types.Attributes.DontShowInReport]
        public override string PrimaryTokenname => "Summe";

        [Raldero.Types.Attributes.DontShowInReport]
        public override ReferenceType PrimaryKeyType => ReferenceType.None;

        [Raldero.Types.Attributes.DontShowInReport]
        public override bool SupportsLoadData => false;
        [Raldero.Types.Attributes.DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Set only by the array constructor; after the Tokenizer-only constructor it stays null,
        /// and GetValue with a key then throws ArgumentNullException from SingleOrDefault.
        /// </summary>
        private AwSummen[] Data;
        public AwSumToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public AwSumToken(Tokenizer Tokenizer, AwSummen[] awSummen) : this(Tokenizer)
        {
            Data = awSummen;
        }


        /// <summary>
        /// The parameterless interface call passes a null key and so always yields null.
        /// </summary>
        object IParameterized.GetValue()
        {
            return GetValue(null);
        }

        public TokenBase GetValue(string SumKey)
        {

            if (SumKey == null)
                return null;
            // Keys match kuerzel ordinally ignoring case, e.g. "ab" finds "AB". Two matching
            // records make SingleOrDefault throw InvalidOperationException. When nothing matches,
            // a new entry is still returned and it wraps null.
            return new AwSumTokenEntry(Tokenizer, Data.SingleOrDefault(x => string.Compare(x.kuerzel, SumKey, StringComparison.OrdinalIgnoreCase) == 0));
        }

        public override Task LoadData(int PrimaryKey)
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            throw new NotImplementedException();
        }
    }

    public class AwSumTokenEntry : TokenBase
    {

        [Raldero.Types.Attributes.DontShowInReport]
        public override string PrimaryTokenname => "SummeEintrag";

        [Raldero.Types.Attributes.DontShowInReport]
        public override ReferenceType PrimaryKeyType => ReferenceType.None;

        [Raldero.Types.Attributes.DontShowInReport]
        public override bool SupportsLoadData => false;
        [Raldero.Types.Attributes.DontShowInReport]
        public override bool IsRootToken => false;

        private AwSummen Data;
        public AwSumTokenEntry(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public AwSumTokenEntry(Tokenizer Tokenizer, AwSummen awSummen) : this(Tokenizer)
        {
            Data = awSummen;
        }

        /// <summary>
        /// Uses TokenBase's parameterless constructor; if that leaves Tokenizer null, ToString
        /// below throws instead of returning null.
        /// </summary>
        public AwSumTokenEntry(AwSummen awSummen)
        {
            Data = awSummen;
        }


        /// <summary>
        /// Field mapping: plain names read the month value, Kum the all value and KumEnde the
        /// all-to-end-of-month value; nothing is cached, so a new token is built on each access.
        /// </summary>
        public ZahlToken<double> Tage => new ZahlToken<double>(Data.daysMonth);
        public ZahlToken<double> TageKum => new ZahlToken<double>(Data.daysAll);
        public ZahlToken<double> TageKumEnde => new ZahlToken<double>(Data.daysAllToEndMonth);
        public ZahlToken<double> AwStunden => new ZahlToken<double>(Data.anwesendStundenMonth);
        public ZahlToken<double> AwStundenKum => new ZahlToken<double>(Data.anwesendStundenAll);
        public ZahlToken<double> FehlStunden => new ZahlToken<double>(Data.fehlStundenMonth);
        public ZahlToken<double> FehlStundenKum => new ZahlToken<double>(Data.fehlStundenAll);
        public ZahlToken<double> PlanTage => new ZahlToken<double>(Data.planDaysMonth);
        public ZahlToken<double> PlanTageKum => new ZahlToken<double>(Data.PlanDaysAll);
        
        public ZahlToken<double> PlanTageKumEnde => new ZahlToken<double>(Data.PlanDaysAllToEndMonth);
        public ZahlToken<double> PlanStunden => new ZahlToken<double>(Data.planStundenMonth);
        public ZahlToken<double> PlanStundenKum => new ZahlToken<double>(Data.planStundenAll);


        public override Task LoadData(int PrimaryKey)
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            // A null Tokenizer makes the comparison false, so null is returned only when
            // SuppressExceptions is explicitly true; otherwise an exception is thrown whose
            // message says the sum placeholder must be extended.
            if (Tokenizer?.SuppressExceptions == true)
                return null;
            throw new ArgumentException("Der Platzhalter Summe muss erweitert werden.");
        }
    }
}
