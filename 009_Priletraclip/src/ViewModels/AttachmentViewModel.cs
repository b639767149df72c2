/*
 * Holds one attachment's fixed details, given once at construction, and derives its icon from the
 * file extension. Size alone can change afterwards and goes through the base class's value store.
 */
using DevExpress.Pdf.Native;
using Priletra.clip.Common;
using System;
using System.IO;

namespace Priletra.clip.ViewModels
{
    public class AttachmentViewModel : ViewModelBase
    {
        public AttachmentViewModel(int ObjID, string FileName, string Description, DateTimeOffset? ModificationDate, IPdfFileIconService IconService)
        {
            this.ObjID = ObjID;
            this.FileName = FileName;
            this.Description = Description;
            this.ModificationDate = ModificationDate;
            this.IconService = IconService;
        }
        public int ObjID { get; init; }
        public string FileName { get; init; }
        public string Description { get; init; }
        public DateTimeOffset? ModificationDate { get; init; }
        public IPdfFileIconService IconService { get; init; }
        /// <summary>
        /// Computed on each read: "report.pdf" passes ".pdf" with size 32 to the icon service; with
        /// no icon service the result is null.
        /// </summary>
        public byte[] Icon => IconService?.GetIcon(Path.GetExtension(FileName), 32);
        /// <summary>
        /// Unlike the init-only properties, Size can be set at any time and is kept through
        /// GetValue/SetValue.
        /// </summary>
        public long Size
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }
    }
}
