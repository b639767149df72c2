/*
 * Print definition backed by a .lst file from the online directory, optionally paired with a
 * ReportModel that supplies the navigation path. Name, description and sub id are mapped from the
 * file, and WriteToOnlineFile maps them back.
 */
using Priletra.life.Managers.Reports;
using System.IO;

namespace Priletra.life.Printing
{
    public class PrintOdDefinitionViewModel : PrintDefinitionViewModelBase
    {
        internal OnlineDirectoryEntryFile OnlineFile;
        internal ReportModel ReportDefinition;

        public PrintOdDefinitionViewModel() { }

        /// <summary>
        /// Every ".lst" occurrence is stripped to form Name. The two default flags are set when
        /// TypBezeichnung contains "ST" or "QS".
        /// </summary>
        public PrintOdDefinitionViewModel(OnlineDirectoryEntryFile OnlineFile, ReportModel ReportDefinition = null)
            : base(
                OnlineFile.Bezeichnung.Replace(".lst", string.Empty),
                OnlineFile.Beschreibung,
                OnlineFile.TypBezeichnung.Contains("ST"),
                OnlineFile.TypBezeichnung.Contains("QS"),
                ReportDefinition?.qlNavPath,
                OnlineFile.LinkId)
        {
            this.OnlineFile = OnlineFile;
            this.ReportDefinition = ReportDefinition;
        }
        internal override void EnsureStream()
        {
            if (Stream == null || !Stream.CanRead)
                Stream = OnlineFile.ToStream(false, false, true);
        }

        /// <summary>
        /// Re-appends the extension removed in the constructor, so "Liste.lst" read as "Liste" is
        /// written back as "Liste.lst".
        /// </summary>
        internal void WriteToOnlineFile()
        {
            OnlineFile.Bezeichnung = Name + ".lst";
            OnlineFile.Beschreibung = Description;
            OnlineFile.LinkId = ReportSubId;
        }
    }
}
