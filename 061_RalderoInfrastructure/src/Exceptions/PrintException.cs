using System;
using Raldero.Types.Enums;

namespace Raldero.Infrastructure.Exceptions
{
    /// <summary>
    /// Written from its callers (053's PrintManager throws it, 004's message box and exception
    /// model read it), after 063's copy: Message becomes the exception message and the report
    /// engine's exception the InnerException; Header and the document fields are kept alongside.
    /// </summary>
    [Serializable]
    public class PrintException : Exception
    {
        public PrintException(PrintDocument PrintDocument, int? PrintDocumentId, string Header, string Message, Exception InnerException)
            : base(Message, InnerException)
        {
            this.Header = Header;
            this.PrintDocument = PrintDocument;
            this.PrintDocumentId = PrintDocumentId;
        }

        public string Header { get; private set; }

        public PrintDocument PrintDocument { get; private set; }

        /// <summary>The enum's numeric value followed by its name, e.g. "3 (Name)".</summary>
        public string PrintDocumentDisplayText { get { return string.Format("{0} ({1})", (int)PrintDocument, PrintDocument); } }

        public int? PrintDocumentId { get; private set; }
    }
}
