/*
 * Declares an item contract for combo-box entries that carry validity dates and an invalid text,
 * plus the period, participation-period and glyph-display choices.
 */
using System;

#nullable enable
namespace Raldero.Components.Editors
{
    public interface IReferenceDateComboBoxEditItem
    {
        /// <summary>
        /// Both dates are nullable, so either end of the range can be left open.
        /// </summary>
        DateTime? StartValidityDate { get; set; }

        DateTime? EndValidityDate { get; set; }

        string InvalidText { get; set; }
    }



    public enum PeriodType
    {
        /// <summary>
        /// Infinity is 0, so an unset PeriodType is Infinity, not NoChoice.
        /// </summary>
        Infinity,
        ActualYear,
        LastThreeYears,
        ActualYearMinus1,
        ActualYearMinus2,
        ActualYearMinus3,
        ActualYearMinus4,

        ActualMonth,
        ActualMonthMinus1,
        ActualMonthMinus2,
        ActualMonthMinus3,

        ActualQuarter,
        ActualQuarterPlus1,
        ActualQuarterMinus1,
        Tnv,
        Custom,
        All,
        NoChoice
    }


    public enum TnZeitraumType
    {
        Teilnahme,
        Förderzeitraum,
        GeplanteTeilnahme,
        AktufenveRixbschnitt
    }
    

    public enum ProjektPeriodType
    {
        Durchführungszeitraum,
    }


    public enum DisplayGlyphOptions
    {
        Auto,
        Always,
        Never
    }


}
