/*
 * Maps the report decision records EntscheidungBericht1, 2 and 20 to 25 onto a new DataClass for
 * the result report, one overload per record type, with the compiler picking the overload from the
 * argument's static type. Each overload copies the record's fields and sets a matching Show_ flag.
 * Each flag is true only when the class's visibility flag for that field and that placement type
 * is set and the record's Vermittlungsart equals that type. All overloads store the type as a
 * number, with null becoming 0, and as its text from EnumFunctions.GetEnumDescription. The
 * visibility flags must be set before any overload is called, because they are read only at that
 * moment.
 */
using System.Linq.Expressions;

using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Persistence;
using Priletra.life.Reporting;
using Priletra.life.Resources;

namespace Priletra.life;

public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
{
    /// <summary>
    /// Fills only the date, the Vermittlungsfähigkeit statement and the Begründung, so all other
    /// DataClass fields stay at whatever DataClass gives them by default. Show_Begründung is always
    /// true, unlike every other Show_ flag in this class. Show_Vermittlungsfähigkeit ORs four
    /// clauses, one each for NV, AV, BV and MV. Because Vermittlungsart holds one value, at most
    /// one clause can match. For example, with Vermittlungsart = AV, only
    /// IsVermittlungsfähigkeitAVSichtbar decides the result, and the NV, BV and MV flags are
    /// ignored. A null Vermittlungsart equals no enum value, so the flag is false, while
    /// VermittlungsartInt becomes 0.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht2 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

    /// <summary>
    /// Fills the widest set of fields: Vermittlungsfähigkeit, Verbleib, Tätigkeit and Beginn.
    /// Beginn comes from VermittlungWirksamAb, not from VermittlungDatum. The Show_ rules differ by
    /// field. Vermittlungsfähigkeit can show for NV, AV, BV or MV; Verbleib only for NV or MV;
    /// Tätigkeit and Beginn only for AV, BV or MV. For example, an NV record with every flag set
    /// shows Vermittlungsfähigkeit and Verbleib but hides Tätigkeit and Beginn, even though they
    /// are copied. MV is the only type under which all four can show. The value is copied whether
    /// or not its flag is true, so a hidden field still carries data.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht1 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                            || (IsVerbleibSichtbarMV &&
                                erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                             || (IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                             || (IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                          || (IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                          || (IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

    /// <summary>
    /// Same as the EntscheidungBericht1 mapping, but without Beginn, so only Vermittlungsfähigkeit,
    /// Verbleib and Tätigkeit are filled. Verbleib can show only for NV or MV, and Tätigkeit only
    /// for AV, BV or MV. For example, a BV record with IsTätigkeitSichtbarBV set shows Tätigkeit,
    /// while its Verbleib is copied but its Show_Verbleib stays false.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht20 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                            || (IsVerbleibSichtbarMV &&
                                erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                             || (IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                             || (IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

    /// <summary>
    /// Fills Vermittlungsfähigkeit, Verbleib and Beginn, leaving out Tätigkeit. Beginn is taken
    /// from VermittlungWirksamAb. Verbleib and Beginn never share a visible type except MV:
    /// Verbleib needs NV or MV, and Beginn needs AV, BV or MV. So an NV record can show Verbleib
    /// but never Beginn, and an AV record the reverse.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht21 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                            || (IsVerbleibSichtbarMV &&
                                erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                          || (IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                          || (IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

    /// <summary>
    /// Fills only Vermittlungsfähigkeit and Verbleib. Show_Verbleib can be true only when
    /// Vermittlungsart is NV or MV and the matching IsVerbleibSichtbar flag is set. For AV or BV
    /// records, Verbleib is copied but always hidden.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht22 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                            || (IsVerbleibSichtbarMV &&
                                erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

    /// <summary>
    /// Fills Vermittlungsfähigkeit, Tätigkeit and Beginn, with Beginn taken from
    /// VermittlungWirksamAb. Tätigkeit and Beginn both use AV, BV and MV, but each has its own
    /// flags. So with Vermittlungsart = BV, IsTätigkeitSichtbarBV = true and IsBeginnSichtbarBV =
    /// false, only Tätigkeit shows. NV records hide both.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht23 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                             || (IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                             || (IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                          || (IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                          || (IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

    /// <summary>
    /// Fills only Vermittlungsfähigkeit and Tätigkeit. Show_Tätigkeit needs Vermittlungsart to be
    /// AV, BV or MV together with the matching IsTätigkeitSichtbar flag. NV and null types always
    /// hide it.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht24 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                             || (IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                             || (IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };

    /// <summary>
    /// Fills only Vermittlungsfähigkeit and Beginn, with Beginn copied from VermittlungWirksamAb.
    /// Show_Beginn follows the same AV, BV or MV rule as in the other overloads that set Beginn, so
    /// an NV record keeps its Beginn value but never shows it. As in every overload, a null
    /// Vermittlungsart gives VermittlungsartInt 0 and looks up the description for 0.
    /// </summary>
    private DataClass fillDataClass(
        EntscheidungBericht25 erg) =>
        new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NV)
                || (IsVermittlungsfähigkeitAVSichtbar &&
                    erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV)
                          || (IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV)
                          || (IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV),
            VermittlungsartInt = erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
}
