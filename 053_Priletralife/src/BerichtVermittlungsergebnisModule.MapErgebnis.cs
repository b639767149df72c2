/*
 * Turns result tuples about a Vermittlung into DataClass report rows, with one method per tuple
 * shape. Every variant copies the Vermittlungsdatum, Vermittlungsfähigkeit and Anzeigename; the
 * rest add either Begründung or Verbleib, plus Tätigkeit and Beginn where the tuple has them. Each
 * copied field except Begründung gets a Show_ flag, chosen by the Vermittlungsart code (0 to 3)
 * together with the module's matching Is...Sichtbar value. The methods only read those values and
 * build a fresh DataClass on each call, so they can be called in any order.
 */
using System;
using Priletra.life.Enumerations;

namespace Priletra.life;

public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
{
    #region Zeilen für den Bericht

    /// <summary>
    /// Maps the widest Begründung tuple: besides the shared fields it copies Taetigkeit into
    /// Tätigkeit and VermittlungWirksamAb into Beginn, each with its own visibility flag.
    /// </summary>
    private DataClass MapErgebnisMitTätigkeitUndBeginn(
        (
        int? Vermittlungsart,
        DateTime? VermittlungDatum,
        string? AussagenVermittlungsfaehigkeit,
        string? Anzeigename,
        string? VermittlungBegruendung,
        string? Taetigkeit, 
        DateTime? VermittlungWirksamAb
        ) erg)
    {
        // Because && binds tighter than ||, each line of a Show_ expression is one (setting, code)
        // pair, and the flag is true if any pair holds. For example, code 2 with
        // IsTätigkeitSichtbarBV true and IsEinrichtungSichtbarBV false gives Show_Tätigkeit true
        // and Show_Einrichtung false. Einrichtung, Tätigkeit and Beginn have no pair for code 0,
        // so they are hidden on code-0 rows whatever the settings. A code outside 0 to 3 hides
        // every field except Begründung.
        var result = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 
                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1 
                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2 
                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 
                || IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 
                || IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3,
            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 
                || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 
                || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,
            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 
                || IsBeginnSichtbarBV && erg.Vermittlungsart == 2 
                || IsBeginnSichtbarMV && erg.Vermittlungsart == 3,
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

        // The row is a new instance for each call, so changing it later does not affect rows built
        // from other tuples.
        return result;
    }

    /// <summary>
    /// The same mapping as MapErgebnisMitTätigkeitUndBeginn, but without Beginn. Beginn and
    /// Show_Beginn are not assigned and keep whatever DataClass starts them with.
    /// </summary>
    private DataClass MapErgebnisMitTätigkeit(
        (
       int? Vermittlungsart,
       DateTime? VermittlungDatum,
       string? AussagenVermittlungsfaehigkeit,
       string? Anzeigename,
       string? VermittlungBegruendung,
       string? Taetigkeit
       ) erg)
    {
        // Show_Begründung is hard-coded to true, so the Begründung is shown for every code,
        // including a null or unknown one, even when its value is null.
        var result = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 
                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1 
                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2 
                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 
                || IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 
                || IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3,
            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 
                || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 
                || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

        return result;
    }

    /// <summary>
    /// The Begründung variant for tuples that carry VermittlungWirksamAb but no Taetigkeit, so
    /// Tätigkeit and Show_Tätigkeit are left unassigned.
    /// </summary>
    private DataClass MapErgebnisMitBeginn(
        (
       int? Vermittlungsart,
       DateTime? VermittlungDatum,
       string? AussagenVermittlungsfaehigkeit,
       string? Anzeigename,
       string? VermittlungBegruendung,
       DateTime? VermittlungWirksamAb
       ) erg)
    {
        // A null Vermittlungsart falls back to 0 for both VermittlungsartInt and the
        // Vermittlungsarten description lookup, so the stored number and the label always agree.
        // The Show_ comparisons still use the nullable value, though, and the lifted null == 0 is
        // false. So a null code is labelled as code 0, yet Show_Vermittlungsfähigkeit stays false
        // even when IsVermittlungsfähigkeitNVSichtbar is true.
        var result = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 
                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1 
                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2 
                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 
                || IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 
                || IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3,
            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 
                || IsBeginnSichtbarBV && erg.Vermittlungsart == 2 
                || IsBeginnSichtbarMV && erg.Vermittlungsart == 3,
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

        return result;
    }

    /// <summary>
    /// The smallest Begründung variant: it maps only the shared fields and the Begründung, leaving
    /// Tätigkeit, Beginn and Verbleib unassigned.
    /// </summary>
    private DataClass MapErgebnis((
       int? Vermittlungsart,
       DateTime? VermittlungDatum,
       string? AussagenVermittlungsfaehigkeit,
       string? Anzeigename,
       string? VermittlungBegruendung
       ) erg)
    {
        // Code 0 can only make Vermittlungsfähigkeit visible, because the Einrichtung expression
        // starts at code 1.
        var result = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 
                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1 
                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2 
                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 
                || IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 
                || IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3,
            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

        return result;
    }

    /// <summary>
    /// The widest Verbleib variant: AussagenVerbleib takes the place of the Begründung, and neither
    /// Begründung nor Show_Begründung is assigned here.
    /// </summary>
    private DataClass MapErgebnisMitVerbleibTätigkeitUndBeginn((
       int? Vermittlungsart,
       DateTime? VermittlungDatum,
       string? AussagenVermittlungsfaehigkeit,
       string? Anzeigename,
       string? AussagenVerbleib,
       string? Taetigkeit,
       DateTime? VermittlungWirksamAb
       ) erg)
    {
        // Show_Verbleib has pairs only for codes 0 and 3, so rows with code 1 or 2 never show the
        // Verbleib. For example, code 3 with IsVerbleibSichtbarMV and IsBeginnSichtbarMV true
        // shows both Verbleib and Beginn. Code 0 with IsVerbleibSichtbarNV true shows Verbleib,
        // but always hides Tätigkeit and Beginn.
        var result = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 
                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1 
                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2 
                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 
                || IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 
                || IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3,
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0
                || IsVerbleibSichtbarMV && erg.Vermittlungsart == 3,
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 
                || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 
                || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,
            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1
                || IsBeginnSichtbarBV && erg.Vermittlungsart == 2
                || IsBeginnSichtbarMV && erg.Vermittlungsart == 3,
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

        return result;
    }

    /// <summary>
    /// The Verbleib variant without VermittlungWirksamAb, so Beginn and Show_Beginn keep the
    /// DataClass defaults.
    /// </summary>
    private DataClass MapErgebnisMitVerbleibUndTätigkeit(
        (
       int? Vermittlungsart,
       DateTime? VermittlungDatum,
       string? AussagenVermittlungsfaehigkeit,
       string? Anzeigename,
       string? AussagenVerbleib,
       string? Taetigkeit
       ) erg)
    {
        // The flag expressions match MapErgebnisMitVerbleibTätigkeitUndBeginn's, so a change to
        // one visibility rule has to be made in every variant that maps that field.
        var result = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 
                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1 
                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2 
                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 
                || IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 
                || IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3,
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0
                || IsVerbleibSichtbarMV && erg.Vermittlungsart == 3,
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 
                || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 
                || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

        return result;
    }

    #endregion
}
