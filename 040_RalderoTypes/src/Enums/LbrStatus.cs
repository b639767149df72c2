/*
 * Statuses 0 to 5 each carry a Description, a Display with ShortName and Name, and an EnumIcon
 * with an explicit brush key. Test and TestFailed mirror Sent and SentFailed, with a T added to
 * the short name. Values 6 to 23 follow as bare members.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum LbrStatus
    {
        /// <summary>
        /// None is 0 and therefore the default value. It shares the remove icon with Created but
        /// uses the light gray brush, where Created uses dark gray.
        /// </summary>
        [Description("nicht relevant")]
        [Display(ShortName = "--", Name = "nicht relevant")]
        [EnumIcon("symbol-remove-small", IconBrushRessourceKey = "QlGrayLight")]
        /// <summary>
        /// Default: keine LBR-Leistung
        /// </summary>
        None = 0,

        [Description("bisher nicht übermittelt")]
        [Display(ShortName = "NÜ", Name = "bisher nicht übermittelt")]
        [EnumIcon("symbol-remove-small", IconBrushRessourceKey = "QlGrayDark")]
        Created = 1,

        [Description("an die DRV übermittelt")]
        [Display(ShortName = "Ü", Name = "übermittelt")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Sent = 2,

        [Description("an die Testumgebung der DRV übermittelt")]
        [Display(ShortName = "ÜT", Name = "übermittelt (Test)")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Test = 3,

        [Description("an die DRV übermittelt - FEHLER")]
        [Display(ShortName = "ÜF", Name = "übermittelt - Fehler")]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        SentFailed = 4,

        [Description("an die Testumgebung der DRV übermittelt - FEHLER")]
        [Display(ShortName = "ÜTF", Name = "übermittelt - Fehler (Test)")]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        TestFailed = 5,
        /// <summary>
        /// Members 6 to 23 have no label, short name or icon.
        /// </summary>
        Abgelehnt = 6,
        ÄnderungsAntragGestellt = 7,
        ÄnderungsAntragNichtManipuliert = 8,
        Gesendet = 9,
        GesendetError = 10,
        Item2 = 11,
        Item3 = 12,
        Item4 = 13,
        Item5 = 14,
        kein = 15,
        NichtÜbermittelt = 16,
        Übermittelt = 17,
        Uebermittelt = 18,
        UnzutreffendDigital = 19,
        Validiert = 20,
        ValidiertError = 21,
        Vorbereitung = 22,
        WirdÜbermittelt = 23
    }
}
