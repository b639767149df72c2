using System;
using System.IO;
using evrilix.Reporting;

namespace Priletra.life.Printing
{
    /// <summary>
    /// Gap: the arguments PrintManager hands to BeforeDesignExecute, with the report engine object
    /// the handlers configure.
    /// </summary>
    public class BeforeDesignEventArgs(ListLabel ListLabel) : EventArgs
    {
        public ListLabel ListLabel { get; } = ListLabel;
    }

    /// <summary>
    /// Gap: the arguments of BeforePrintExecute; a handler may replace the project stream that
    /// PrintManager then prints.
    /// </summary>
    public class BeforePrintEventArgs(MemoryStream ProjectStream, ListLabel ListLabel) : EventArgs
    {
        public MemoryStream ProjectStream { get; set; } = ProjectStream;
        public ListLabel ListLabel { get; } = ListLabel;
        /// <summary>The data a handler prepared for this print (TeilnehmerListen sets its table).</summary>
        public object ReportDataObject { get; set; }
    }

    /// <summary>
    /// Gap: the arguments of AfterPrintExecute: the engine, the export (stream and configuration)
    /// when the run was an export, and the exception when it failed.
    /// </summary>
    public class AfterPrintEventArgs : EventArgs
    {
        public ListLabel ListLabel { get; set; }
        public bool IsExport { get; set; }
        public Stream ExportStream { get; set; }
        public ExportConfiguration ExportConfiguration { get; set; }
        public bool HasException { get; set; }
        public Exception Exception { get; set; }
    }
}
