/*
 * View model for one radio group of CII/UBL syntax choices. The constructor fixes the group name,
 * the two flags are stored through the base class's GetValue/SetValue, and change tracking is
 * switched off.
 */
using Raldero.Components.UI;

namespace Priletra.life.Controls
{
    public class InvoiceModels : ViewModelBase
    {
        public InvoiceModels(string GroupName)
        {
            ModelRadioGroup = GroupName;
        }

        public bool IsCII
        {
            get => GetValue<bool>("IsCII");
            set => SetValue<bool>(value, "IsCII");
        }

        public bool IsUBL
        {
            get => GetValue<bool>("IsUBL");
            set => SetValue<bool>(value, "IsUBL");
        }

        public string ModelRadioGroup { get; }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
