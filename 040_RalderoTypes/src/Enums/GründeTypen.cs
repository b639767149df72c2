/*
 * Reason scopes as a Flags enum of single bits from 2 to 1024, so values combine: Global | Auftrag
 * is 10 and prints as "Global, Auftrag". None is 256, not 0, and bit 1 is not assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums;

[Flags]
public enum GründeTypen
{
    [Display(Name = "Mandantenübergreifende Gründe", ShortName = "Mandantenübergreifend")]
    Global = 2,

    [Display(Name = "Auftragstypabhängige Gründe", ShortName = "Auftragstypabhängig")]
    Auftragstyp = 4,

    [Display(Name = "Auftragsabhängige Gründe", ShortName = "Auftragsabhängig")]
    Auftrag = 8,

    [Display(Name = "Abschnittsabhängige Gründe", ShortName = "Abschnittsabhängig")]
    Abschnitt = 16,
    Bild = 32,
    DropOut = 64,
    Nicht = 128,
    None = 256,
    Sonstiges = 512,
    Unbestimmt = 1024
}
