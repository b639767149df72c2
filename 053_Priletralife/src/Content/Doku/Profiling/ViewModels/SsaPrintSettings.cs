/*
 * Holds two print flags for SSA printing, and each setter stores its value and raises Changed. By
 * default only the current form is printed. Change tracking is turned off for these options.
 */
namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class SsaPrintSettings : Raldero.Components.UI.ViewModelBase
    {
        private bool _AllForms = false;

        public bool AllForms
        {
            get => _AllForms;
            set
            {
                _AllForms = value;
                Changed(nameof(AllForms));
            }
        }

        private bool _ActualForm = true;

        public bool ActualForm
        {
            get => _ActualForm;
            set
            {
                _ActualForm = value;
                Changed(nameof(ActualForm));
            }
        }

        protected override bool ChangeTrackingEnabled => false;

    }
}
