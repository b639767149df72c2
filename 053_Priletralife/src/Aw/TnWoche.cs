/*
 * Extends TnBase with a one-week grid of seven day slots, each spelled out as separate properties
 * rather than a collection, so code reaching a day works through its numbered property names.
 * There are two blocks, AW1 and AW2, plus the per-day values AW1_TagAW and AW1_TagFZ.
 */
namespace Priletra.life.Aw;

public class TnWoche : TnBase
{
    /// <summary>
    /// Each AW1 day has a string, a Datum and two int fields, BG and FG; Datum is non-nullable, so
    /// an unfilled slot reads DateTime.MinValue, and BG and FG read 0.
    /// </summary>
    public string? AW1_Tag01 { get; set; }
    public DateTime AW1_Tag01_Datum { get; set; }
    public int AW1_Tag01_BG { get; set; }
    public int AW1_Tag01_FG { get; set; }

    public string? AW1_Tag02 { get; set; }
    public DateTime AW1_Tag02_Datum { get; set; }
    public int AW1_Tag02_BG { get; set; }
    public int AW1_Tag02_FG { get; set; }

    public string? AW1_Tag03 { get; set; }
    public DateTime AW1_Tag03_Datum { get; set; }
    public int AW1_Tag03_BG { get; set; }
    public int AW1_Tag03_FG { get; set; }

    public string? AW1_Tag04 { get; set; }
    public DateTime AW1_Tag04_Datum { get; set; }
    public int AW1_Tag04_BG { get; set; }
    public int AW1_Tag04_FG { get; set; }

    public string? AW1_Tag05 { get; set; }
    public DateTime AW1_Tag05_Datum { get; set; }
    public int AW1_Tag05_BG { get; set; }
    public int AW1_Tag05_FG { get; set; }

    public string? AW1_Tag06 { get; set; }
    public DateTime AW1_Tag06_Datum { get; set; }
    public int AW1_Tag06_BG { get; set; }
    public int AW1_Tag06_FG { get; set; }

    public string? AW1_Tag07 { get; set; }
    public DateTime AW1_Tag07_Datum { get; set; }
    public int AW1_Tag07_BG { get; set; }
    public int AW1_Tag07_FG { get; set; }

    /// <summary>
    /// AW2 days have the same string, BG and FG fields but no Datum of their own.
    /// </summary>
    public string? AW2_Tag01 { get; set; }
    public int AW2_Tag01_BG { get; set; }
    public int AW2_Tag01_FG { get; set; }

    public string? AW2_Tag02 { get; set; }
    public int AW2_Tag02_BG { get; set; }
    public int AW2_Tag02_FG { get; set; }

    public string? AW2_Tag03 { get; set; }
    public int AW2_Tag03_BG { get; set; }
    public int AW2_Tag03_FG { get; set; }

    public string? AW2_Tag04 { get; set; }
    public int AW2_Tag04_BG { get; set; }
    public int AW2_Tag04_FG { get; set; }

    public string? AW2_Tag05 { get; set; }
    public int AW2_Tag05_BG { get; set; }
    public int AW2_Tag05_FG { get; set; }

    public string? AW2_Tag06 { get; set; }
    public int AW2_Tag06_BG { get; set; }
    public int AW2_Tag06_FG { get; set; }

    public string? AW2_Tag07 { get; set; }
    public int AW2_Tag07_BG { get; set; }
    public int AW2_Tag07_FG { get; set; }

    /// <summary>
    /// These are nullable doubles, one per day slot, so null (not set) stays distinct from 0.
    /// </summary>
    public double? AW1_TagAW01 { get; set; }
    public double? AW1_TagAW02 { get; set; }
    public double? AW1_TagAW03 { get; set; }
    public double? AW1_TagAW04 { get; set; }
    public double? AW1_TagAW05 { get; set; }
    public double? AW1_TagAW06 { get; set; }
    public double? AW1_TagAW07 { get; set; }

    /// <summary>
    /// Same seven-slot layout as AW1_TagAW01 to AW1_TagAW07, matched by the two-digit suffix.
    /// </summary>
    public double? AW1_TagFZ01 { get; set; }
    public double? AW1_TagFZ02 { get; set; }
    public double? AW1_TagFZ03 { get; set; }
    public double? AW1_TagFZ04 { get; set; }
    public double? AW1_TagFZ05 { get; set; }
    public double? AW1_TagFZ06 { get; set; }
    public double? AW1_TagFZ07 { get; set; }
}
