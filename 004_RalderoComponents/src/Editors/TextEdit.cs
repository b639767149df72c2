using System.Collections.ObjectModel;
using System.Windows;
using Raldero.Components.ActionMenu;

namespace Raldero.Components.Editors
{
    // Written from its callers (the editors of this folder that derive from it, the rich-text
    // control, Priletra.life's pages and the AI text behaviour): no part holds this type.

    /// <summary>
    /// Text editor of the components: the DevExpress editor with a spell-check switch and extra
    /// entries for its context flyout.
    /// </summary>
    public class TextEdit : DevExpress.Xpf.Editors.TextEdit
    {
        public static readonly DependencyProperty IsSpellCheckingEnabledProperty = DependencyProperty.Register(nameof(IsSpellCheckingEnabled), typeof(bool), typeof(TextEdit), new PropertyMetadata(true));

        public bool IsSpellCheckingEnabled
        {
            get => (bool)GetValue(IsSpellCheckingEnabledProperty);
            set => SetValue(IsSpellCheckingEnabledProperty, value);
        }

        /// <summary>
        /// Entries shown in the editor's context flyout beside the standard ones.
        /// </summary>
        public ObservableCollection<ActionItemBase> FlyoutItemsSource { get; } = new();

        // As in ComboBoxEdit and AdvancedRichEditControl: static events, so one call reaches every subscriber.
        public static event ValidateControlEventHandler ValidateControl;

        public delegate void ValidateControlEventHandler(ref bool IsControlValid, FrameworkElement Page);

        public static bool RaiseValidateControl(FrameworkElement Page = null)
        {
            var IsControlValid = true;
            ValidateControl?.Invoke(ref IsControlValid, Page);
            return IsControlValid;
        }

        public static event System.Action ApplySpellcheckOptionsEvent;

        public static void ApplySpellcheckingOptions()
        {
            ApplySpellcheckOptionsEvent?.Invoke();
        }
    }
}
