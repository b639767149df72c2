namespace Priletra.life;

/// <summary>
/// The table aliases that the column SQL of TnListDaten names in its interpolated strings
/// (the lower-case forms are the ones the list query's FROM/JOIN text uses: ps, tv, pbad, pbu, ...).
/// </summary>
public partial class TnListDaten
{
    private const string PS = "ps";
    private const string TV = "tv";
    private const string AD = "ad";
    private const string AD2 = "ad2";
    private const string PBAD = "pbad";
    private const string PBU = "pbu";
    private const string TNF = "tnf";
    private const string POS = "pos";
    private const string BL = "bl";
    private const string BL2 = "bl2";
}
