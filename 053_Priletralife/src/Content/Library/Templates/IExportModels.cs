// Gap: the row and header kinds of the spreadsheet export models (ExportModelBase<TRow, THeader>);
// the callers use them only as type constraints, so they carry no members.
namespace Priletra.life.Content.Library.Templates
{
    public interface IExportRowModel { }

    public interface IExportHeaderModel { }
}
