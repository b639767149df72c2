/*
 * An import column linked to one column on each of several worksheets.
 */
namespace Priletra.life.Import;

using System.Text.Json;

using DevExpress.Spreadsheet;

public class ImportColumnExcel : ImportColumn
{
    public List<(Worksheet WS, Column Column)> Tabellen;
}
