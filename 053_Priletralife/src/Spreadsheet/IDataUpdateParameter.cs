/*
 * Bundles the inputs of a spreadsheet data update: the list the data comes from, the workbook and
 * its directory file entry.
 */
using DevExpress.Spreadsheet;

namespace Priletra.life.Spreadsheet;

public enum DataUpdateSource
{
    Unknown,
    AwListe,
    AuftragTnListe,
    TnListe,
    AuftragFormulare
}

public interface IDataUpdateParameter
{
    DataUpdateSource DataSource { get; set; }
    IWorkbook Workbook { get; set; }
    DirectoryEntryFile WorkbookDocumentEntry { get; set; }
}
