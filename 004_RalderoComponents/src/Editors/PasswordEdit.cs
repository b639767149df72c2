/*
 * Password field built on the DevExpress ButtonEdit that switches between a masked PasswordBoxEdit
 * template and a plain TextEdit template. Both templates are two-way bound to the control's own
 * EditValue, so the value survives each switch. A toggle button drives PasswordViewButtonPressed,
 * and that property's change callback picks the template. A second button asks the shared static
 * PasswordGenerationAction for a new password and then switches to clear text so the password is
 * visible. The outer control takes no focus and passes GotFocus on to the first PasswordBox in its
 * visual tree.
 */
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using Raldero.Components.Commands;

namespace Raldero.Components.Editors;

public class PasswordEdit : ButtonEdit
{

    public static readonly DependencyProperty PasswordViewButtonVisibilityProperty = 
        DependencyProperty.Register(
        nameof(PasswordViewButtonVisibility), 
        typeof(Visibility), 
        typeof(PasswordEdit),
        new UIPropertyMetadata(Visibility.Visible, PasswordViewButtonVisibilityChanged));

    /// <summary>
    /// Shared by every PasswordEdit in the process, and must be assigned before the generate button
    /// is used, because GenerateNewPassword awaits it directly.
    /// </summary>
    public static Func<Task<string?>>? PasswordGenerationAction = null;

    public static readonly DependencyProperty GeneratePasswordButtonVisibilityProperty =
        DependencyProperty.Register(
            nameof(GeneratePasswordButtonVisibility),
            typeof(Visibility),
            typeof(PasswordEdit),
            new UIPropertyMetadata(Visibility.Collapsed, GeneratePasswordButtonVisibilityChanged));

    public Visibility PasswordViewButtonVisibility
        { get => (Visibility)GetValue(PasswordViewButtonVisibilityProperty); set => SetValue(PasswordViewButtonVisibilityProperty, value); }

    private static void PasswordViewButtonVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    public Visibility GeneratePasswordButtonVisibility
        { get => (Visibility)GetValue(GeneratePasswordButtonVisibilityProperty); set => SetValue(GeneratePasswordButtonVisibilityProperty, value); }

    private static void GeneratePasswordButtonVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Built once in the constructor; PasswordViewButtonPressedChanged switches EditTemplate and
    /// DisplayTemplate between these two instances instead of creating new ones.
    /// </summary>
    readonly ControlTemplate ClearTextTemplate;
    readonly ControlTemplate PasswordTextTemplate;

    private const char DefaultChar = '●';

    public PasswordEdit()
    {
        GotFocus += PasswordEditor_GotFocus;

        // The masked editor is borderless with zero margin so it fits inside the outer frame. The
        // two-way PropertyChanged binding updates its Password and EditValue from each other on
        // every keystroke.
        var passwordEditor = new FrameworkElementFactory(typeof(PasswordBoxEdit));
        passwordEditor.SetValue(BaseEdit.ShowBorderProperty, false);
        passwordEditor.SetValue(FrameworkElement.MarginProperty, new Thickness(0));
        passwordEditor.SetBinding(PasswordBoxEdit.PasswordProperty, new Binding("EditValue")
        {
            Source = this,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            Mode = BindingMode.TwoWay
        });
        passwordEditor.SetBinding(PasswordBoxEdit.ShowCapsLockWarningToolTipProperty, new Binding(nameof(ShowCapsLockWarningToolTip)) { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Mode = BindingMode.TwoWay });
        PasswordTextTemplate = new ControlTemplate(typeof(EditorControl)) { VisualTree = passwordEditor };
        // Masked mode is the starting state, which matches the default of false for
        // PasswordViewButtonPressed.
        EditTemplate = PasswordTextTemplate;
        DisplayTemplate = PasswordTextTemplate;

        // The clear-text editor is bound to the same EditValue, so revealing shows exactly what
        // was typed; SelectAllOnGotFocus selects the whole password when the editor gets focus.
        var textEditor = new FrameworkElementFactory(typeof(TextEdit));
        textEditor.SetValue(BaseEdit.ShowBorderProperty, false);
        textEditor.SetValue(FrameworkElement.MarginProperty, new Thickness(0));
        textEditor.SetValue(TextEditBase.SelectAllOnGotFocusProperty, true);
        textEditor.SetBinding(TextEdit.EditValueProperty, new Binding("EditValue")
        {
            Source = this,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            Mode = BindingMode.TwoWay
        });
        ClearTextTemplate = new ControlTemplate(typeof(EditorControl))
        {
            VisualTree = textEditor
        };

        // Toggle button whose IsChecked is two-way bound to PasswordViewButtonPressed: clicking it
        // switches the template, and setting the property in code also checks the button.
        // FindResource throws if the password-eye key can't be resolved from this control at
        // construction time.
        ButtonInfo viewDetails = new ButtonInfo()
        {
            IsLeft = false,
            GlyphKind = GlyphKind.User,
            Margin = new Thickness(2),
            ButtonKind = ButtonKind.Toggle,
            ToolTip = "Kennwort anzeigen/ausblenden",
            ContentTemplate = (DataTemplate)FindResource("password-eye")
        };
        viewDetails.SetBinding(ButtonInfo.VisibilityProperty,
            new Binding(nameof(PasswordViewButtonVisibility)) { 
                Source = this, 
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, 
                Mode = BindingMode.TwoWay });

        viewDetails.SetBinding(ButtonInfo.IsCheckedProperty, 
            new Binding(nameof(PasswordViewButtonPressed)) { 
                Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, 
                Mode = BindingMode.TwoWay }); 

        // The generate command can run only while EditValue is null, empty or whitespace, so it
        // never replaces a password already entered. The button stays collapsed unless
        // GeneratePasswordButtonVisibility is set to Visible.
        ButtonInfo generateDetails = new ButtonInfo()
        {
            IsLeft = false,
            GlyphKind = GlyphKind.User,
            Margin = new Thickness(2),
            ButtonKind = ButtonKind.Simple,
            ToolTip = "Neues Kennwort vorschlagen",
            ContentTemplate = (DataTemplate)FindResource("color-wheel-small"),
            Command = new RelayCommand(
                    "GeneratePasswordButtonCommand",
                    () => GenerateNewPassword(),
                    () => string.IsNullOrWhiteSpace(EditValue?.ToString()))
        };

        generateDetails.SetBinding(ButtonInfo.VisibilityProperty,
            new Binding(nameof(GeneratePasswordButtonVisibility))
            {
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = BindingMode.TwoWay
            });

        Buttons.Add(generateDetails);
        Buttons.Add(viewDetails);     

        // With the default button off, only the two buttons above are shown. A non-focusable outer
        // control lets the GotFocus handler hand focus to the inner password box.
        AllowDefaultButton = false;
        Focusable = false;

    } 

    /// <summary>
    /// Runs as async void from the command. The awaited result, which may be null, becomes
    /// EditValue, and the view button is then pressed so the new text shows in clear.
    /// </summary>
    private async void GenerateNewPassword()
    {
        this.EditValue = await PasswordGenerationAction();
        PasswordViewButtonPressed = true;
    }

    public bool PasswordViewButtonPressed 
    { get => (bool)GetValue(PasswordViewButtonPressedProperty); set => SetValue(PasswordViewButtonPressedProperty, value); }

    public static readonly DependencyProperty PasswordViewButtonPressedProperty =
        DependencyProperty.Register(
            nameof(PasswordViewButtonPressed), 
            typeof(bool), 
            typeof(PasswordEdit), 
            new UIPropertyMetadata(false, PasswordViewButtonPressedChanged));

    public bool ShowCapsLockWarningToolTip 
    { get => (bool)GetValue(ShowCapsLockWarningToolTipProperty); set => SetValue(ShowCapsLockWarningToolTipProperty, value); }

    public static readonly DependencyProperty ShowCapsLockWarningToolTipProperty =
        DependencyProperty.Register(
            nameof(ShowCapsLockWarningToolTip),
            typeof(bool), 
            typeof(PasswordEdit),
            new UIPropertyMetadata(true));

    private static void PasswordViewButtonPressedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        PasswordEdit passwordEdit = (PasswordEdit)d;
        // True (revealed) selects the TextEdit template, false the masked one.
        if ((bool)e.NewValue)
            passwordEdit.EditTemplate = passwordEdit.ClearTextTemplate;
        else
            passwordEdit.EditTemplate = passwordEdit.PasswordTextTemplate;

        passwordEdit.DisplayTemplate = passwordEdit.EditTemplate; // Wir muessen das a) immer updaten und b) es muss auch im template sein --> wegen HighlightingBindings
    }

    /// <summary>
    /// Depth-first pre-order search. It returns obj itself when obj's runtime type equals type
    /// exactly, so subclasses don't match. Otherwise it returns the first match among the children
    /// in index order, or null when obj is null or nothing matches.
    /// </summary>
    public DependencyObject FindInVisualTreeDown(DependencyObject obj, Type type)
    {
        if (obj != null)
        {
            if (obj.GetType() == type)
            {
                return obj;
            }

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                DependencyObject child = FindInVisualTreeDown(VisualTreeHelper.GetChild(obj, i), type);
                if (child != null)
                {
                    return child;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// GotFocus is a routed event, so this runs both for focus reaching the control and for focus
    /// bubbling up from its children. If no PasswordBox is in the visual tree yet, nothing happens.
    /// </summary>
    private void PasswordEditor_GotFocus(object sender, RoutedEventArgs e)
    {
        var passwordBox = FindInVisualTreeDown(this, typeof(PasswordBox));

        if (passwordBox != null)
        {
            ((PasswordBox)passwordBox).Focus();
        }
    }

    /// <summary>
    /// Same lookup as the GotFocus handler, for callers that want to move focus into the password
    /// box from code.
    /// </summary>
    public void SetFocus()
    {
        var passwordBox = FindInVisualTreeDown(this, typeof(PasswordBox));

        if (passwordBox != null)
        {
            ((PasswordBox)passwordBox).Focus();
        }
    }

}
