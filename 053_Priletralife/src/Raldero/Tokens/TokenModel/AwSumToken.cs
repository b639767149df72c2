/*
 * Answers report requests for attendance sums of the current person over a reference period,
 * returning one AwSumEntryToken per requested key. The period comes from the internal override
 * dates if they are set. Otherwise it comes from the tokenizer's reference period, falling back to
 * the calendar month of the reference date when that period is open-ended. GetValue resolves the
 * period, reads the person id from the tokenizer's context, runs a primary and a secondary query
 * in one data context and hands the six results to the entry token. The parameterless form yields
 * null, leaving ToString's hint text as the output.
 */
using seltania.controlsWPF;

using Priletra.life;
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure;
using Raldero.Tokens;
using Raldero.Types.Attributes;
using System;
using System.Threading.Tasks;
using Raldero.Types.Enums;


namespace Raldero.Tokens.TokenModel
{
    [DescriptionAttribute("Hiermit können Sie aggregierte Angaben zu Anwesenheiten ausgeben; z.B. .Summe(\"A\") oder .Summe(\"A, K\").")]
    [DataType("Anwesenheitssumme", "Anwesenheitssummen")]
    public class AwSumToken : TokenBase
        , IStringParameter1<AwSumEntryToken>
        , IStringParameter0
    {
        /// <summary>
        /// Zero when a constructor without an id is used; passed unchanged to both queries in
        /// GetValue.
        /// </summary>
        private readonly int auftragId;
        private readonly DateTime? OverrideRefBeginn;
        private readonly DateTime? OverrideRefEnde;




        #region Properties

        /// <summary>
        /// True when the reference period begins at DateTime.MinValue, or its end stretched to end
        /// of day equals DateTime.MaxValue, so that one side is unbounded. With no tokenizer both
        /// comparisons involve null and yield false.
        /// </summary>
        private bool refPeriodNotSet => Tokenizer?.ReferencePeriodBegin.Date == DateTime.MinValue || (Tokenizer != null ? DateTimeHelper.EndOfDay(Tokenizer.ReferencePeriodEnd) : (DateTime?)null) == DateTime.MaxValue;


        /// <summary>
        /// An override wins. Otherwise an unbounded period falls back to the first day of the
        /// reference date's month (today when there is no tokenizer), and a bounded one uses its
        /// begin date without the time.
        /// </summary>
        private DateTime refStart => OverrideRefBeginn ?? (refPeriodNotSet ? DateTimeHelper.FirstDayInMonth(Tokenizer?.ReferenceDate ?? DateTime.Now.Date) : Tokenizer.ReferencePeriodBegin.Date);

        /// <summary>
        /// Mirrors refStart: a reference date in mid-month yields that month's last day, while a
        /// bounded period ends at the end of its end date's day.
        /// </summary>
        private DateTime refEnd => OverrideRefEnde ?? (refPeriodNotSet ? DateTimeHelper.LastDayInMonth(Tokenizer?.ReferenceDate ?? DateTime.Now.Date) : DateTimeHelper.EndOfDay(Tokenizer.ReferencePeriodEnd.Date));


        /// <summary>
        /// Built from the same refStart and refEnd as GetValue's queries, so the shown period
        /// matches the sums.
        /// </summary>
        [DescriptionAttribute("Gibt an, für welchen Zeitraum die Summe gilt. Wenn der Referenzzeitraum unbestimmt ist, wird automatisch der aktuelle Monat verwendet.")]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Tokenizer, refStart, refEnd, "d");



        [DontShowInReport]
        public override string PrimaryTokenname => "AwSumme";


        [DontShowInReport]
        public override bool SupportsLoadData => true;


        [DontShowInReport]
        public override bool IsRootToken => false;


        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;


        #endregion Properties




        #region Constructor

        public AwSumToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        public AwSumToken(Tokenizer Tokenizer, int auftragId) : this(Tokenizer)
        {
            this.auftragId = auftragId;
        }

        /// <summary>
        /// Both dates are non-nullable here, so start and end are always overridden together and
        /// the tokenizer's period is ignored for this token.
        /// </summary>
        internal AwSumToken(Tokenizer Tokenizer, int auftragId, DateTime overrideRefBeginn, DateTime overrideRefEnde) : this(Tokenizer)
        {
            this.auftragId = auftragId;
            this.OverrideRefBeginn = overrideRefBeginn;
            this.OverrideRefEnde = overrideRefEnde;
        }

        #endregion Constructor




        #region methods

        /// <summary>
        /// Without a key GetValue returns null, so the parameterless form yields no entry.
        /// </summary>
        object IStringParameter0.GetValue()
        {
            return GetValue(null);
        }


        public AwSumEntryToken GetValue(string SumKey)
        {
            if (SumKey == null)
                return null;



            // A fresh data context is opened for each call and disposed once the sums are built,
            // so each key request runs its own two queries.
            using (var dc = ConnectionManager.NewDataContext("GetValue"))
            {
                var mitarbeiterId = (int)Tokenizer.ContextIds[ReferenceType.Person];

                // SumKey goes to the query as given, so a list such as "A, K" is resolved there.
                // First, Second and Third are then read as days, attendance minutes and absence
                // minutes.
                var priSummen = Priletra.life.Aw.Anwesenheiten.GetPrimäreAnwesenheitenAndTimesCount(dc, mitarbeiterId, this.auftragId, new ZeitraumType(refStart, refEnd), SumKey);


                var priTage = priSummen.First;
                var priAwMin = priSummen.Second;
                var priFktMin = priSummen.Third;

                var sekSums = Priletra.life.Aw.Anwesenheiten.GetSekundäreAnwesenheitenAndTimesCount(dc, mitarbeiterId, this.auftragId, new ZeitraumType(refStart, refEnd), SumKey);

                var sekTage = sekSums.First;
                var sekAwMin = sekSums.Second;
                var sekFktMin = sekSums.Third;

                return new AwSumEntryToken(Tokenizer, priTage, priAwMin, priFktMin, sekTage, sekAwMin, sekFktMin);
            }
        }


        /// <summary>
        /// Only records the key and completes at once; GetValue takes the person from
        /// Tokenizer.ContextIds, not from PrimaryKey.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            return Task.CompletedTask;
        }


        public override string ToString()
        {
            return "Der Summe-Platzhalter muss mit einem Summensymbol erweitert werden.";
        }

        #endregion methods


    }

}
