// Stand-in for DevExpress.Xpf, not served here: the members that the views set to offer commands that
// nothing could invoke before: the popup's bottom area of a popup editor (004's TimeSpanComboEdit:
// its exact period) and a ribbon group's caption button (065's RibbonGroup in 064's ribbon). Plain and
// compile-only: dependency properties that keep the value set.
namespace DevExpress.Xpf.Editors
{
    public partial class PopupBaseEdit
    {
        /// <summary>The content below the popup's own content.</summary>
        public static readonly System.Windows.DependencyProperty PopupBottomAreaTemplateProperty = System.Windows.DependencyProperty.Register(nameof(PopupBottomAreaTemplate), typeof(System.Windows.Controls.ControlTemplate), typeof(PopupBaseEdit));
        public System.Windows.Controls.ControlTemplate PopupBottomAreaTemplate { get => (System.Windows.Controls.ControlTemplate)GetValue(PopupBottomAreaTemplateProperty); set => SetValue(PopupBottomAreaTemplateProperty, value); }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public partial class RibbonPageGroup
    {
        /// <summary>The command of the button beside the group's caption, with its parameter and target.</summary>
        public static readonly System.Windows.DependencyProperty CaptionButtonCommandProperty = System.Windows.DependencyProperty.Register(nameof(CaptionButtonCommand), typeof(System.Windows.Input.ICommand), typeof(RibbonPageGroup));
        public System.Windows.Input.ICommand CaptionButtonCommand { get => (System.Windows.Input.ICommand)GetValue(CaptionButtonCommandProperty); set => SetValue(CaptionButtonCommandProperty, value); }
        public static readonly System.Windows.DependencyProperty CaptionButtonCommandParameterProperty = System.Windows.DependencyProperty.Register(nameof(CaptionButtonCommandParameter), typeof(object), typeof(RibbonPageGroup));
        public object CaptionButtonCommandParameter { get => GetValue(CaptionButtonCommandParameterProperty); set => SetValue(CaptionButtonCommandParameterProperty, value); }
        public static readonly System.Windows.DependencyProperty CaptionButtonCommandTargetProperty = System.Windows.DependencyProperty.Register(nameof(CaptionButtonCommandTarget), typeof(System.Windows.IInputElement), typeof(RibbonPageGroup));
        public System.Windows.IInputElement CaptionButtonCommandTarget { get => (System.Windows.IInputElement)GetValue(CaptionButtonCommandTargetProperty); set => SetValue(CaptionButtonCommandTargetProperty, value); }
    }
}
