/*
 * Holds plain data carriers for form updates and exports. LazyLoadSettings collects ID lists of
 * related records for a set of orders. AuftragFormulareDataUpdateParameter bundles the update
 * source with an optional workbook, its library entry, the selected form and an edit dialog
 * service. The export header and row models implement the export interfaces, and the row model
 * carries a TnId.
 */
using DevExpress.Mvvm;
using DevExpress.Spreadsheet;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Spreadsheet;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using Priletra.life;
using System.Windows.Controls;
using Raldero.Types.Enums;
using Priletra.life.Evaluation;
using Priletra.life.Formulare;

namespace Priletra.life
{
    /// <summary>
    /// Every list starts empty, while AufträgeIds is an array that stays null until assigned. TnIds
    /// and TnvIds hold int IDs and the other lists hold long IDs.
    /// </summary>
    public class LazyLoadSettings
    {
        internal int[] AufträgeIds;
        internal List<int> TnIds = new();
        internal List<int> TnvIds = new();
        internal List<long> ProfileTnIds = new();
        internal List<long> SozProfileIds = new();
        internal List<long> ProfilingTnFormulareIds = new();
        internal List<long> ProfilingTnIndikatorenIds = new();
        internal List<long> ZeugnisseIds = new();
        internal List<long> ZeugnisfächerIds = new();
        internal List<long> MedDatIds = new();
        internal List<long> KontakteIds = new();
        internal List<long> VitaCheckTnKategorieIds = new();
        internal List<long> MaßnahmeplanungIds = new();
    }

    public class AuftragFormulareDataUpdateParameter : IDataUpdateParameter
    {
        /// <summary>
        /// Only the source is set here; the other members stay null until assigned.
        /// </summary>
        public AuftragFormulareDataUpdateParameter(DataUpdateSource Source)
        {
            DataSource = Source;
        }

        public DataUpdateSource DataSource { get; set; }
        public IWorkbook Workbook { get; set; }
        public DirectoryEntryFile WorkbookDocumentEntry { get; set; }
        public AuftragFormularEntryViewModel SelectedFormular { get; set; }

        internal IDialogService EditDialog;
    }
 
    public class AuftragFormularExportHeaderModel : IExportHeaderModel
    {
        public AuftragFormularExportHeaderModel() { }
    }

    public class AuftragFormularExportRowModel : IExportRowModel
    {
        public AuftragFormularExportRowModel() { }

        /// <summary>
        /// The parameterless constructor leaves TnId at 0.
        /// </summary>
        public AuftragFormularExportRowModel(int TnId)
        {
            this.TnId = TnId;
        }
        private int _TnId;
        public int TnId
        {
            get => _TnId;
            set => _TnId = value;
        }
    }

}
