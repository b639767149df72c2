/*
 * Course event attributes: a Durchführungsform, suitability and accessibility flags, teaching
 * languages and federal and state funding kinds, each with a free-text remark. The three arrays
 * start empty rather than null, and the enum values in them are written as numbers.
 */
using System;
using System.ComponentModel;
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class KursnetVeranstaltungProperties : EnhancedPropertiesBase
{
    /// <summary>
    /// The initializer supplies Präsenzveranstaltung when the key is missing.
    /// </summary>
    [DefaultValue(Durchführungsform.Präsenzveranstaltung)]
    public Durchführungsform Durchführungsform { get; set; } = Durchführungsform.Präsenzveranstaltung;

    public bool IsBerufstaetigeGeeignet { get; set; }
    public bool? IstVeranstaltungsortBarrierefrei { get; set; }

    /// <summary>
    /// Starts as an empty array, so a new instance can be enumerated without a null check.
    /// </summary>
    public Unterrichtssprachen[] Unterrichtssprachen { get; set; } = Array.Empty<Unterrichtssprachen>();
    public string? UnterrichtssprachenBemerkung { get; set; }

    public FörderartenBund[] FoerderartenBund { get; set; } = Array.Empty<FörderartenBund>();
    public FörderartenLand[] FoerderartenLand { get; set; } = Array.Empty<FörderartenLand>();
    public string? FoerderartBemerkung { get; set; }
    public bool? DigiBarrierefrei { get; set; }
    public string? DigiBarrierefreiBemerkung { get; set; }
}
