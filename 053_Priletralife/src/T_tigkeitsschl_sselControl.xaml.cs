/*
 * Hosts an editor for an activity key and keeps a view model from the control's resources in step
 * with the bindable Tätigkeit property. The view model is looked up once in the constructor. Later
 * property changes reach it through OnValueChanged. The editor's caret is restored after text
 * changes, so reformatting does not move it unexpectedly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public partial class TätigkeitsschlüsselControl : UserControl
{
    public static readonly DependencyProperty TätigkeitProperty =
        DependencyProperty.Register(nameof(Tätigkeit), typeof(TätigkeitType), typeof(TätigkeitsschlüsselControl),
            new PropertyMetadata(null, OnValueChanged));

    public static readonly DependencyProperty NullTextProperty =
        DependencyProperty.Register(nameof(NullText), typeof(string), typeof(TätigkeitsschlüsselControl),
            new PropertyMetadata());

    private TätigkeitsschlüsselViewModel ViewModel;
    private int SavePosition;

    public TätigkeitsschlüsselControl()
    {
        InitializeComponent();
        // The view model must be declared in the control's resources under the key ViewModel,
        // because FindResource throws when the key is missing.
        ViewModel = (TätigkeitsschlüsselViewModel)FindResource("ViewModel");
        ViewModel.Tätigkeit = Tätigkeit;
    }

    public TätigkeitType Tätigkeit
    {
        get => (TätigkeitType)GetValue(TätigkeitProperty);
        set => SetValue(TätigkeitProperty, value);
    }

    public static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var ViewModel = ((TätigkeitsschlüsselControl)d).ViewModel;
        var NewTätigkeit = (TätigkeitType)e.NewValue;
        // Assigns only when the value differs, so the view model does not parse the same key
        // again.
        if (NewTätigkeit != ViewModel.Tätigkeit) ViewModel.Tätigkeit = NewTätigkeit;
    }

    private void TextboxWithChoosing_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        // Opens the choice popup when focus arrives from another element. It does not open on
        // focus with no previous owner, or when focus moves inside the editor itself.
        if (e.OldFocus != null && e.OldFocus != TextBox) TextBox.OpenPopupCommand.Execute(null);
    }

    private void TextBox_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
    {
        // Cursor Timing bzw. Erneuerung des Textes bei Eingabe der Punkte
        if (e.OldValue?.ToString()?.TrimString(9, 0, ' ') != e.NewValue?.ToString()?.TrimString(9, 0, ' '))
        {
            // When the compared text changed, the caret is placed one past its old position so it
            // lands after the inserted character. It is set after loading-priority dispatcher work
            // and clamped to between 0 and the text length.
            SavePosition = TextBox.SelectionStart + 1;
            Dispatcher.BeginInvoke(() =>
            {
                if (TextBox.Text != null)
                    TextBox.SelectionStart = Math.Min(Math.Max(SavePosition, 0), TextBox.Text.Length);
            }, System.Windows.Threading.DispatcherPriority.Loaded);
        }
        else if (SavePosition != TextBox.SelectionStart)
        {
            // If the text is unchanged but the caret moved, the position is reapplied after the
            // editor's own update and then reset to -1.
            SavePosition = TextBox.SelectionStart;
            Dispatcher.BeginInvoke(() =>
            {
                if (TextBox.Text != null)
                {
                    TextBox.SelectionStart = Math.Min(Math.Max(SavePosition, 0), TextBox.Text.Length);
                    SavePosition = -1;
                }
            }, System.Windows.Threading.DispatcherPriority.Loaded);
        }
    }

    public string NullText
    {
        get => (string)GetValue(NullTextProperty);
        set => SetValue(NullTextProperty, value);
    }
}
