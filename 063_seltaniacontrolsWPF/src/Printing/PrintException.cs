/*
 * Carries a print failure from the reporting layer up to callers, with the ListLabelException as
 * inner exception, and keeps the failing PrintDocument, an optional id and a header beside the
 * message.
 */
using System;
using System.Runtime.Serialization;
using evrilix.Reporting;
using Raldero.Types.Enums;

namespace seltania.controlsWPF.Printing
{
    [Serializable]
    public class PrintException : Exception
    {
        public PrintException(PrintDocument PrintDocument, int? PrintDocumentId, string Header, string Message, ListLabelException LLException)

            : base(Message, LLException)
        {
            this.Header = Header;
            this.PrintDocument = PrintDocument;
            this.PrintDocumentId = PrintDocumentId;
        }

        public string Header { get; private set; }

        public PrintDocument PrintDocument { get; private set; }

        /// <summary>
        /// Puts the value cast to int first and its ToString text in parentheses, e.g. "3 (Name)".
        /// </summary>
        public string PrintDocumentDisplayText { get { return string.Format("{0} ({1})", (int)PrintDocument, PrintDocument); } }

        public int? PrintDocumentId { get; private set; }

        /// <summary>
        /// Used for deserialization and hands all data to the base Exception constructor.
        /// </summary>
        protected PrintException(
      SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
