namespace Priletra.life;

/// <summary>
/// What merging statement movements into an account's stored transactions gave: the new rows,
/// the rows found again and updated, and the messages of files or statements left out.
/// </summary>
public class SwiftIntegrateResult
{
    public List<string> ExceptedFiles = new();
    public int ImportetEntries;
    public int CorrectedEntries;
}
