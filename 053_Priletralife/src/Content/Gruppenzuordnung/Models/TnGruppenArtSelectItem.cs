/*
 * Pairs a group kind with the German label shown for it in a selection list, and fixes that label
 * once in the constructor.
 */
namespace Priletra.life.Content.Gruppenzuordnung.Models;

public class TnGruppenArtSelectItem
{
    public TnGruppenArtSelectItem(TnGruppenArt gruppenArt)
    {
        GruppenArt = gruppenArt;
        // These labels match the Art texts that TnGruppeViewModel.ReadValues sets, so a change to
        // one must be mirrored in the other. Any kind outside the four listed gets an empty label
        // rather than an exception.
        DisplayText = gruppenArt switch
        {
            TnGruppenArt.Global => "Mandantenübergreifende Gruppen",
            TnGruppenArt.Mandant => "Mandantenabhängige Gruppen",
            TnGruppenArt.Standort => "Standortabhängige Gruppen",
            TnGruppenArt.Auftrag => "Auftragsabhängige Gruppen",
            _ => "",
        };
    }

    public TnGruppenArt GruppenArt { get; private set; }
    public string DisplayText { get; private set; }
}
