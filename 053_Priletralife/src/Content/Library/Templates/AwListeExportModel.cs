/*
 * Export model for this list that pairs the row model with the date column header model and adds
 * the month, year and start and end of the exported period, each in several forms.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure.Interfaces;
using Priletra.life.Infrastructure.Environment;

namespace Priletra.life.Content.Library.Templates
{
    public class AwListeExportModel : ExportModelBase<AwListeExportRowModel, AwListeExportHeaderModel>
    {
        public static string TokenPräfix => "Aw";
        public string Zeitraum { get; set; }
        public int MonatZahl { get; set; }
        public int Jahr { get; set; }
        public string MonatJahr { get; set; }
        public DateTime Monat { get; set; }
        public string MonatJahrKurz { get; set; }
        public DateTime Start { get; set; }
        public DateTime Ende { get; set; }

        /// <summary>
        /// A field rather than a property, and internal, so only code in the same assembly can read
        /// or set it.
        /// </summary>
        internal string PreselectedSheetName;
    }
}
