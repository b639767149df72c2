/*
 * Property bag for LuV settings with no logic of its own: a label and visibility flag, a
 * predecessor reference, the LuV texts, ID and date, the dispatch type, a display mode, and three
 * TN steps each paired with a date.
 */
using System;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;

namespace Priletra.life;

public class LuvSettings
{
    public string? Bezeichnung { get; set; }
    public bool IsVisible { get; set; }
    
    /// <summary>
    /// Stands apart from the nullable VorgängerID; nothing here ties the two together, so callers
    /// set each one themselves.
    /// </summary>
    public bool VorgängerIDSet { get; set; }
    public int? VorgängerID { get; set; }
    
    public string? Anlass { get; set; }
    public string? SonstigerAnlass { get; set; }
    public string? Entscheidungsvorschlag { get; set; }
    public string? LuvText { get; set; }
    public int? LuVID { get; set; }
    public DateTime? LuVDatum { get; set; }

    public int? Versandart { get; set; }
    public EinschätzungFörderbedarfShowMode EinschätzungFörderbedarfShowMode { get; set; }

    public bool IsDiscussedWithTn { get; set; }
    public DateTime? IsDiscussedWithTnDate { get; set; }

    public bool IsSignedFromTn { get; set; }
    public DateTime? IsSignedFromTnDate { get; set; }

    public bool IsIssuedToTn { get; set; }
    public DateTime? TnDatum { get; set; }
    public DateTime? Ausstellungsdatum { get; set; }
}
