/*
 * A legend entry that pairs a key and its label with background and foreground values stored as
 * integers.
 */
namespace Priletra.life.Aw;

public class Legende
{
    public string? Schlüssel { get; set; }
    public string? Bezeichnung { get; set; }
    public int BG { get; set; }
    public int FG { get; set; }

    public Legende(string? Schlüssel, string? Bezeichnung, int BG, int FG)
    {
        this.Schlüssel = Schlüssel;
        this.Bezeichnung = Bezeichnung;
        this.BG = BG;
        this.FG = FG;
    }
}
