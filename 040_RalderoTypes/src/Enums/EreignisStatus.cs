/*
 * Receipt states of an event, in two numeric groups: 0 to 2 (received, read, processed) and 10 to
 * 14 (created, sent, awaiting receipt, receipt OK, receipt NOK). Each of these carries a
 * Description, a Display short and long name and an EnumIcon. Members 15 to 28 follow without
 * attributes, and the last five names are aliases that reuse existing values. Values 3 to 9 are
 * unassigned.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Ereignis-Empfangsbestätigung
    /// </summary>
    public enum EreignisStatus
    {
        /// <summary>
        /// Empfangen
        /// </summary>
        [Description("Empfangen")]
        [Display(ShortName = "E", Name = "Empfangen")]
        [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlYellowDark")]
        Recieved = 0,

        /// <summary>
        /// Gelesen
        /// </summary>
        [Description("Gelesen")]
        [Display(ShortName = "G", Name = "Gelesen")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlBlueDark")]
        Readed = 1,

        /// <summary>
        /// Verarbeitet
        /// </summary>
        [Description("Verarbeitet")]
        [Display(ShortName = "V", Name = "Verarbeitet")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Processed = 2,

        /// <summary>
        /// Erstellt
        /// </summary>
        [Description("Erstellt")]
        [Display(ShortName = "E", Name = "Erstellt")]
        [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlYellowDark")]
        Created = 10,

        /// <summary>
        /// Gesendet
        /// </summary>
        [Description("Gesendet")]
        [Display(ShortName = "G", Name = "Gesendet")]
        [EnumIcon("SettingsIcon", IconBrushRessourceKey = "QlGrayMedium")]
        Send = 11,

        /// <summary>
        /// Gesendet, warte auf Quittung
        /// </summary>
        [Description("Gesendet, warte auf Quittung")]
        [Display(ShortName = "GQ", Name = "Gesendet, warte auf Quittung")]
        [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlYellowDark")]
        SENT = 12,

        /// <summary>
        /// Gesendet/OK
        /// </summary>
        [Description("Gesendet, Quittung: OK")]
        [Display(ShortName = "OK", Name = "Gesendet, Quittung: OK")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        OK = 13,

        /// <summary>
        /// Gesendet/NOK
        /// </summary>
        [Description("Gesendet, Quittung: NOK")]
        [Display(ShortName = "NOK", Name = "Gesendet, Quittung: NOK")]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        NOK = 14,
        /// <summary>
        /// ACTIVE (15) and the attribute-free members after it hold their own values. Gelesen (18)
        /// and Verarbeitet (26) are not equal to Readed (1) and Processed (2).
        /// </summary>
        ACTIVE = 15,
        Bearbeitet = 16,
        Fehler = 17,
        Gelesen = 18,
        Gesendet = 19,
        INACTIVE = 20,
        InBearbeitung = 21,
        Message = 22,
        Neu = 23,
        New = 24,
        Ungelesen = 25,
        Verarbeitet = 26,
        Verschickt = 27,
        Versendet = 28,
        // the history import's (WizardData) and the eM@w wizard's names for the stored states
        Empfangen = Recieved,
        /// <summary>
        /// An alias shares its value with its target, so AnmeldungEingegangen == Recieved ==
        /// Empfangen is true. ToString on 0 may return one of these names rather than the one that
        /// was assigned.
        /// </summary>
        AnmeldungEingegangen = Recieved,
        Durchgeführt = Processed,
        AendernGesendet = SENT,
        /// <summary>
        /// Bearbeitung aliases InBearbeitung (21), a member without attributes. Durchgeführt and
        /// AendernGesendet alias the attributed states Processed (2) and SENT (12).
        /// </summary>
        Bearbeitung = InBearbeitung
    }
}
