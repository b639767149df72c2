/*
 * Person-list export model that keeps all job-derived values of the base class but hides
 * TokenPräfix with "Personen" in place of "Export".
 */
using DevExpress.Spreadsheet;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;

namespace Priletra.life.Content.Library.Templates
{
    public class TnListeExportModel
    : ExportModelBase<TnListeExportRowModel, TnListeExportHeaderModel>
    {
        public static new string TokenPräfix
        {
            get
            {
                return "Personen";
            }
        }
    }
}
