/*
 * Logs each Aspose.Words warning passed to it as a Word loading warning, with its type, source and
 * description.
 */
using Aspose.Words;

namespace Priletra.life.Documents;

public class WordLoadingWarningCallback : IWarningCallback
{
    public void Warning(WarningInfo info)
    {
        Log.Warn($"WARNING on WORD loading! Type: {info.WarningType}; Source: {info.Source}; Description: {info.Description}");
    }
}
