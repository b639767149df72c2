/*
 * Writes each Aspose.Cells warning passed to it to the log, with its type, error and corrected
 * objects, and description.
 */
using Aspose.Cells;

namespace Priletra.life.Documents;

public class ExcelWarningCallback : IWarningCallback
{

    public void Warning(WarningInfo info)
    {
        Log.Warn($"WARNING on EXCEL loading! Type: {info.WarningType}; ErrorObject: {info.ErrorObject}; CorrectedObject: {info.CorrectedObject}; Description: {info.Description}");
    }
}
