/*
 * Lists the ways participants can be chosen for a billing position. It is a flags enum whose
 * members are distinct powers of two, so one setting can hold several sources at once. Each member
 * carries a display name, a short name, a description and an icon key through attributes.
 */
using System;
using Raldero.Types.Attributes;

namespace Priletra.life.data.EnhancedProperties;

/// <summary>
/// Combining sources is a bitwise OR: TeilnahmeAuftrag plus Emaw is 1 | 4 = 5, and testing for one
/// source masks its bit, e.g. (value &amp; 4) != 0. A new member needs the next free bit, 32.
/// </summary>
[Flags]
public enum AghBillingPositionSources
{
    [Display2(Name = "In Maßnahme eingebuchte Tn", ShortName = "Maßnahme Tn", Description = "Die in die Maßnahme eingebuchten, im Abrechnungszeitraum aktiven Tn, werden zur Abrechnung herangezogen.")]
    [EnumIcon(@"contract-user-group-small")]

    TeilnahmeAuftrag = 1,

    [Display2(Name = "Ausgewählte Tn", ShortName = "Tn-Auswahl", Description = "Die Tn, die zur Abrechnung herangezogen werden, wählt der Benutzer mithilfe des Personenfilters aus.")]
    [EnumIcon(@"work-user-filled-variable-small")]
    TeilnahmeManuell = 2,

    [Display2(Name = "Tn aus EMAW-Anforderung", ShortName = "EMAW", Description = "Die abzurechnenden Tn werden durch den Auftraggeber über die EMAW-Schnittstelle angefordert.")]
    [EnumIcon(@"EmawLogo-small")]
    Emaw = 4,

    [Display2(Name = "Gebuchte Ressource mit Produkt MaE", ShortName = "Ressource MaE", Description = "Die Tn, die zur Abrechnung herangezogen werden, müssen mindestens eine Ressource gebucht haben, die als Produkt dasselbe Produkt hinterlegt hat, wie im Abrechnungsprofil unter \"Produkt MaE\" eingestellt.")]
    [EnumIcon(@"resource")]
    RessourceGebuchtProduktMae = 8,

    [Display2(Name = "Gebuchte Ressource mit Produkt Mkp", ShortName = "Ressource Mkp", Description = "Die Tn, die zur Abrechnung herangezogen werden, müssen mindestens eine Ressource gebucht haben, die als Produkt dasselbe Produkt hinterlegt hat, wie im Abrechnungsprofil unter \"Produkt Mkp\" eingestellt.")]
    [EnumIcon(@"resource")]
    RessourceGebuchtProduktMkp = 16
}
