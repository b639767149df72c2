/*
 * Extends the DevExpress date range editor with a validity flag; IsControlValid simply reports
 * InternalIsControlValid, which starts true until outside code sets it.
 */
using Raldero.Components.Interfaces;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
    public class DateRangeControl : DevExpress.Xpf.Editors.DateRangeControl, ISupportsValidation
    {
        public DateRangeControl() : base()
        {
        }

        public bool InternalIsControlValid = true;

        /// <summary>
        /// Because this hides the base member with new, code holding a base-class reference does
        /// not reach this getter.
        /// </summary>
        public new bool IsControlValid
        {
            get
            {
                return InternalIsControlValid;
            }
        }

        public bool AlwaysNotifyIsValid { get; set; }

    }
}
