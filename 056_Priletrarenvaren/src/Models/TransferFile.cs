using System;
using System.Globalization;

namespace Priletra.renvaren.Models
{
    /// <summary>
    /// A file exchanged with the portal, built either from local bytes for upload or from one line
    /// of a server listing.
    /// </summary>
    public class TransferFile
    {
        /// <summary>
        ///  new file created! creationDate = now.
        /// </summary>
        public TransferFile(string FileName, byte[] Content)
        {
            Name = FileName; SourceBuffer = Content;
            Date = DateTime.Now;
            // Size is taken from the buffer, so a null Content throws here.
            Size = Content.Length;
        }
        /// <summary>
        /// aus der Response erzeugt
        /// </summary>
        public TransferFile(string OriginalResponseLine)
        {
            // Expected line: name,size,date, optionally followed by download and delete URLs.
            var parts = OriginalResponseLine.Split(',');
            Name = parts[0];
            // Size must be an integer, or this throws. The date parse accepts only the literal
            // "CET" or "CEST" zone text in en-US day and month names.
            Size = int.Parse(parts[1]);
            //Sun Jan 07 07:34:43 CET 2018
            Date = DateTime.ParseExact(parts[2].Trim(), new[] { "ddd MMM d HH:mm:ss CET yyyy", "ddd MMM d HH:mm:ss CEST yyyy" }, new CultureInfo("en-US"), DateTimeStyles.None);
            // Any field count other than three is read as five; exactly four fields throws
            // IndexOutOfRangeException.
            if (parts.Length != 3) { DownloadUrl = parts[3]; DeleteUrl = parts[4]; }
        }

        public string Name { get; }
        public DateTime Date { get; }
        public int Size { get; }
        public string DownloadUrl { get; }
        public string DeleteUrl { get; }
        public byte[] SourceBuffer { get; internal set; }

        public override string ToString() { return this.Name + " (" + Date.ToShortDateString() + " " + Date.ToShortTimeString() + ")"; }
    }

}
