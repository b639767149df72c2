
/*
 * Holds mutable boolean switches, each telling whoever loads an Auftrag whether to include one
 * related part; a new instance turns on only the five properties initialised to true.
 */
namespace Priletra.life;

public class LoadAuftragSettings
{
    /// <summary>
    /// Flags without an initialiser start as false, so a caller wanting that data must set them
    /// explicitly.
    /// </summary>
    public bool IncludeZuständigkeiten { get; set; }
    public bool IncludeZuständigkeitenMitarbeiter { get; set; }
    public bool IncludeIngeSettings { get; set; } = true;
    public bool IncludeAghSettings { get; set; } = true;
    public bool IncludeStufen { get; set; }
    public bool IncludeReferenznummern { get; set; }
    public bool IncludeReferenznummerArten { get; set; }
    public bool IncludeUnterbrechungen { get; set; }
    public bool IncludeStandort { get; set; } = true;
    public bool IncludeProdukt { get; set; } = true;
    public bool IncludeDebitoren { get; set; }
    public bool IncludeDebitorDetails { get; set; }
    public bool IncludeEmawNr { get; set; }
    public bool IncludeEmawDaten { get; set; }
    public bool IncludeMerkmale { get; set; }

    public bool EnhancedProperties { get; set; } = true;
}
