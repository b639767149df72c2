/*
 * Report states. Values 0 to 5 each carry a Description, a Display short and long name, and an
 * icon with a tooltip, and their declaration order differs from their numeric order.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum Berichtsstatus
{
    [Description("angelegt")]
    [Display(ShortName = "angelegt", Name = "angelegt")]
    [EnumIcon("button-add-yellow-small", IconToolTip = "Neuer Bericht wurde gespeichert.")]
    angelegt = 0,

    [Description("vorgelegt/besprochen")]
    [Display(ShortName = "vorgelegt/besprochen", Name = "vorgelegt/besprochen")]
    [EnumIcon("button-add-user-small", IconToolTip = "Neuer Bericht wurde gespeichert und mit der betroffenen Person besprochen.")]
    vorgelegt = 1,

    [Description("an Auftraggeber übermittelt")]
    [Display(ShortName = "übermittelt", Name = "an Auftraggeber übermittelt")]
    [EnumIcon("mail-help-small", IconToolTip = "Der Bericht wurde an den Auftraggeber übermittelt. Antwort ausstehend.")]
    gesendet = 2,

    /// <summary>
    /// This member is declared before the archived states but has value 5, so value order runs
    /// angelegt, vorgelegt, gesendet, gültigArchiviert, ungültigGelöscht, aktuellGültig. It is the
    /// only member with its own icon brush key.
    /// </summary>
    [Description("aktuell gültig")]
    [Display(ShortName = "aktuell", Name = "aktuell gültig")]
    [EnumIcon("button-ok-small", IconToolTip = "Der Bericht ist aktuell.", IconBrushRessourceKey = "QlGreenDark")]
    aktuellGültig = 5,

    [Description("gültig und archiviert")]
    [Display(ShortName = "archiviert", Name = "gültig und archiviert")]
    [EnumIcon("archive-box-green-small", IconToolTip = "Der Bericht wurde archiviert.")]
    gültigArchiviert = 3,

    [Description("ungültig und archiviert")]
    [Display(ShortName = "ungültig", Name = "ungültig und archiviert")]
    [EnumIcon("button-cancel-archive-box-small", IconToolTip = "Der Bericht ist ungültig.")]
    ungültigGelöscht = 4,
    /// <summary>
    /// Angelegt differs from angelegt = 0 only in letter case and, like inBearbeitung, carries no
    /// display attributes.
    /// </summary>
    Angelegt = 6,
    inBearbeitung = 7
}
