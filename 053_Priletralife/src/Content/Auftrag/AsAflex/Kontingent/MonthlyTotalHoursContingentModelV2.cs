/*
 * Stores a month's contingent figures directly: two transfer balances with separate display
 * values, the chargeable hours, and three TnModel arrays. Nothing here derives a display value
 * from its raw balance. TnGroupModel is a group-size bucket holding an hours count and a
 * per-member ratio.
 */
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class MonthlyTotalHoursContingentModelV2
    {
        public MonthlyTotalHoursContingentModelV2() { }

        public MonthlyTotalHoursContingentModelV2(TemplateVersion version, int month, int year, bool isLastMonthThisYear) : this()
        {
            Version = version;
            Month = month;
            Year = year;
            IsLastMonthThisYear = isLastMonthThisYear;
        }

        public TemplateVersion Version { get; set; }


        public int Month { get; set; }

        public int Year { get; set; }

        public bool IsLastMonthThisYear { get; private set; }

        public decimal PreviousMonthTransferBalance { get; set; }

        /// <summary>
        /// Is stored independently of PreviousMonthTransferBalance, so callers must set both.
        /// </summary>
        public decimal PreviousMonthTransferBalanceDisplayValue { get; set; }

        public decimal ChargableHours { get; set; }

        public decimal NextMonthTransferBalance { get; set; }
        public decimal NextMonthTransferBalanceDisplayValue { get; set; }
        public TnModel[] Tn { get; set; }
        public TnModel[] SbbTn { get; set; }
        public TnModel[] SufTn { get; set; }
    }

    public class TnGroupModel
    {
        public TnGroupModel() { }

        public TnGroupModel(int Size)
        {
            this.Size = Size;
        }

        public int Size { get; set; }

        public decimal HoursCount { get; set; }

        public decimal Ratio
        {
            get
            {
                // Divides 60 by the group size: Size 4 gives 15 and Size 3 gives 20. Size 0, left
                // by the parameterless constructor, throws a DivideByZeroException.
                return 60M / (decimal)Size;
            }
        }
    }

}
