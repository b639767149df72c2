/*
 * Describes a monthly contingent tied to a Debitor, order and Abrechnung. It can apply billing
 * values, update its visible Tn and compute a transfer balance from an optional preceding
 * contingent. ISupportsYearlyCompensation adds an hourly price, a date range and a VergabeNr.
 */
using System;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public interface ISupportsMonthlyContingent
{
    string? Debitor { get; set; }
    OrderViewModel? Order { get; set; }
    AsaAbrechnungViewModel? Abrechnung { get; set; }
    int Month { get; }
    int Year { get; }

    bool ApplyAbrechnungValues();
    void UpdateVisibleTn();
    void CalculateTransferBalance(ISupportsMonthlyContingent? PreviousContingent = null);
}

public interface ISupportsYearlyCompensation
{
    decimal? PricePerHour { get; set; }
    string SheetNameToIgnore { get; }
    DateTime StartDate { get; set; }
    DateTime EndDate { get; set; }
    string? VergabeNr { get; set; }
}
