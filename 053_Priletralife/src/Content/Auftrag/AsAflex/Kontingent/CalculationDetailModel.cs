/*
 * Row models for a calculation breakdown and a debitor list. Each CalculationDetailModel pairs an
 * operation symbol, a decimal value and a description, and adds display text and an optional
 * brush. CalculationDetailResultModel fixes the operation to "=". DebitorDetailModel turns a bool
 * into a WPF Visibility once, when it is constructed.
 */
using Raldero.Components.Extensions;
using System;
using System.Windows.Media;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class CalculationDetailModel
    {
        public CalculationDetailModel(string Operation, decimal Value, string Description) => 
            (this.Operation, this.Value, this.Description) = (Operation, Value, Description);

        public CalculationDetailModel(string Operation, decimal Value, string Description, Brush Foreground) : this(Operation, Value, Description) => this.Foreground = Foreground;

        public string Operation { get; set; }
        public decimal Value { get; set; }
        /// <summary>
        /// Rounds to two places with Math.Round's default to-even rule, then formats as N2 in the
        /// current culture: 2.345 becomes 2.34, and 1234.567 becomes 1234.57.
        /// </summary>
        public string ValueFormated => $"{Math.Round(Value, 2):N2}";
        public string Description { get; set; }
        /// <summary>
        /// Prefixes a bar and a space, so "Total" displays as "| Total".
        /// </summary>
        public string DescriptionDisplayText => $"| {Description}";
        public Brush Foreground { get; set; }
        /// <summary>
        /// Is false when the three-argument constructor was used, because Foreground then stays
        /// null.
        /// </summary>
        public bool HasForeground => Foreground != null;
    }

    public class CalculationDetailResultModel : CalculationDetailModel
    {
        public CalculationDetailResultModel(decimal Value, string Description) : base("=", Value, Description) { }
    }

    public class DebitorDetailModel
    {
        public DebitorDetailModel(int RowNumber, string DebitorName, string OrderName, bool DetailsVisible)
        {
            Number = RowNumber;
            this.DebitorName = DebitorName;
            this.OrderName = OrderName;
            DetailVisibility = DetailsVisible.ToVisibility();
        }

        public int Number { get; set; }
        public string DebitorName { get; set; }
        public string OrderName { get; set; }
        /// <summary>
        /// The setter is private, so the value fixed in the constructor cannot be changed from
        /// outside.
        /// </summary>
        public System.Windows.Visibility DetailVisibility { get; private set; }
    }
}
