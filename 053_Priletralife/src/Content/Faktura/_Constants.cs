/*
 * Holds shared rounding helpers and static settings for the invoicing code.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Faktura;

public static class Extensions
{
    public static decimal RoundFinancial(this decimal Value)
    {
        return RoundFinancial(Value, 2);
    }

    public static decimal RoundFinancial(this decimal Value, int Digits)
    {
        // AwayFromZero pushes midpoints outward: 2.345m gives 2.35 and -2.345m gives -2.35, where
        // default rounding would give 2.34.
        return Math.Round(Value, Digits, MidpointRounding.AwayFromZero);
    }

    public static double RoundFinancial(this double Value)
    {
        return RoundFinancial(Value, 2);
    }

    public static double RoundFinancial(this double Value, int Digits)
    {
        // A double such as 2.345 is not stored exactly, so it may not sit on a true midpoint.
        return Math.Round(Value, Digits, MidpointRounding.AwayFromZero);
    }
}


public static class Options
{
    internal static readonly RechnungspositionArten[] PosistionsartenOhnePosNr = new RechnungspositionArten[] {RechnungspositionArten.Text, RechnungspositionArten.Gruppenwechsel};
    
    internal static readonly RechnungStatus[] InvoiceReadOnlyStatus = new RechnungStatus[]
    {
        RechnungStatus.Aktiv,
        RechnungStatus.Storniert
    };

    internal static int MitgliedDebitorGenerationThreshold = 40000;
    
    internal static int NextPositionNo = 0;
}
