/*
 * A WPF TextBox that formats its text through a MaskedTextProvider built from Mask. Every Text
 * assignment passes coercetext, which formats the text for display and stores the provider's
 * string in Value. Setting Value sets Text in turn, so the two stay linked. Typing, Delete and
 * Backspace each build a fresh provider from the current Text, edit it, and write its display
 * string back along with the caret position. Paste and Cut are disabled. Value and Mask may be set
 * from other threads, in which case the change is posted to the dispatcher.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life.Aw;

public class MaskedTextBox : TextBox
{
    #region Public Dependency Properties

    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(string), typeof(MaskedTextBox),
        new FrameworkPropertyMetadata(null, ValueChanged));

    /// <summary>
    /// Off the UI thread the getter returns the last cached value, because a dependency property
    /// can only be read on its dispatcher thread.
    /// </summary>
    public string Value
    {
        get
        {
            if (Dispatcher.CheckAccess())
                _Value = GetValue(ValueProperty)?.ToString();
            return _Value;
        }
        set
        {
            if (Dispatcher.CheckAccess())
            {
                SetValue(ValueProperty, value);
            }
            else
            {
                // This is posted asynchronously, so a read made right after the setter returns may
                // still see the old value.
                Dispatcher.BeginInvoke(() =>
                {
                    _Value = value;
                    SetValue(ValueProperty, value);
                });
            }
        }
    }
    private string? _Value;

    /// <summary>
    /// A null value becomes empty Text. Setting Text runs coercetext, which writes Value again.
    /// </summary>
    private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((MaskedTextBox)d).Text = e.NewValue?.ToString() ?? string.Empty;
    }

    #endregion Public Dependency Properties

    #region Public String Properties

    /// <summary>
    /// The default mask "C" accepts one optional character of any kind.
    /// </summary>
    public static DependencyProperty maskproperty =
        DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox),
        new FrameworkPropertyMetadata("C", maskchanged));

    private static void maskchanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        MaskedTextBox ctrl = (MaskedTextBox)d;
        // Re-coercing Text applies the new mask to the text that is already there.
        d.CoerceValue(TextBox.TextProperty);
        if (!string.IsNullOrWhiteSpace(e.NewValue?.ToString())) // We have a usefull mask
        {
            System.ComponentModel.MaskedTextProvider mtp = ctrl.getmaskprovider();
            ctrl.refreshtext(mtp, 0);
        }
    }

    /// <summary>
    /// Coercion callback for Text. With no mask, the text is shown as given and copied to Value.
    /// With a mask, null input gives null for both Text and Value.
    /// </summary>
    private static string? coercetext(DependencyObject d, object value)
    {
        MaskedTextBox ctrl = (MaskedTextBox)d;
        string? res;
        if (string.IsNullOrWhiteSpace(ctrl.Mask)) // We have no mask use plain display
        {
            res = value == null ? string.Empty : value.ToString();
            ctrl.Value = res ?? string.Empty;
        }
        else
        {
            if (value != null)
            {
                System.ComponentModel.MaskedTextProvider prov =
                    new System.ComponentModel.MaskedTextProvider(ctrl.Mask);
                prov.Set(value.ToString() ?? string.Empty);
                res = prov.ToDisplayString();
                ctrl.Value = prov.ToString();
            }
            else
            {
                res = null;
                ctrl.Value = null;
            }
        }
        return res;
    }

    /// <summary>
    /// Attaches coercetext to TextProperty for this type, so every Text change is reformatted,
    /// including those made by refreshtext.
    /// </summary>
    static MaskedTextBox()
    {
        FrameworkPropertyMetadata coercemetadata =
            new FrameworkPropertyMetadata
            {
                CoerceValueCallback = coercetext
            };
        TextProperty.OverrideMetadata(typeof(MaskedTextBox), coercemetadata);
    }

    private string _Mask;
    public string Mask
    {
        get
        {
            if (Dispatcher.CheckAccess())
                _Mask = GetValue(maskproperty)?.ToString() ?? string.Empty;
            return _Mask;
        }
        set
        {
            // The cache is updated before dispatching, so an off-thread getter sees the new mask
            // at once.
            _Mask = value;
            if (Dispatcher.CheckAccess())
            {
                SetValue(maskproperty, value);
            }
            else
            {
                Dispatcher.BeginInvoke(() =>
                {
                    _Mask = value;
                    SetValue(maskproperty, value);
                });
            }
        }
    }

    /// <summary>
    /// Each call builds a new provider from Mask and the current Text. Edits to it change nothing
    /// on screen until refreshtext writes them back.
    /// </summary>
    private System.ComponentModel.MaskedTextProvider getmaskprovider()
    {
        System.ComponentModel.MaskedTextProvider prov =
            new System.ComponentModel.MaskedTextProvider(Mask);
        prov.Set(Text == null ? string.Empty : Text);
        return prov;
    }

    private void refreshtext(System.ComponentModel.MaskedTextProvider maskprovider, int pos)
    {
        Text = maskprovider.ToDisplayString();
        SelectionStart = pos;
    }

    /// <summary>
    /// True once every required mask position holds a character.
    /// </summary>
    public bool maskcompleted { get { return getmaskprovider().MaskCompleted; } }

    #endregion Public String Properies

    #region Public Constructors

    public MaskedTextBox()
    {
        // Both commands report that they cannot execute, so neither runs on this box.
        CommandBinding pastebinding = new CommandBinding(ApplicationCommands.Paste, null, suppresscommand);
        CommandBindings.Add(pastebinding);
        CommandBinding cutbinding = new CommandBinding(ApplicationCommands.Cut, null, suppresscommand);
        CommandBindings.Add(cutbinding);
    }

    #endregion Public Constructors

    /// <summary>
    /// Finds the next editable position at or after startpos, or keeps startpos if there is none.
    /// For example, with mask "00/00", position 2 (the slash) gives 3.
    /// </summary>
    private int skiptoeditablecharacter(int startpos)
    {
        int nextpos = getmaskprovider().FindEditPositionFrom(startpos, true);
        return nextpos == -1 ? startpos : nextpos;
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        // Handled only when both mask and text are non-blank. Otherwise the normal TextBox input
        // applies.
        if (!string.IsNullOrWhiteSpace(Mask) && !string.IsNullOrWhiteSpace(Text))  // We have a usefull mask
        {
            System.ComponentModel.MaskedTextProvider prov = getmaskprovider();
            int pos = SelectionStart;
            if (pos < Text.Length)
            {
                pos = skiptoeditablecharacter(pos);
                // Overwrites when Insert is toggled, or when the text is full length with no '_'
                // prompt after the caret. Otherwise the character is inserted and the rest shift
                // right.
                if (Keyboard.IsKeyToggled(Key.Insert)
                 || (Text.Length == Mask.Length && Text.IndexOf('_', pos) < 0))
                {
                    if (prov.Replace(e.Text, pos))
                    {
                        pos++;
                    }
                }
                else
                {
                    if (prov.InsertAt(e.Text, pos))
                    {
                        pos++;
                    }
                }
                pos = skiptoeditablecharacter(pos);
            }

            // Marking the input handled stops the base TextBox from inserting the character a
            // second time.
            refreshtext(prov, pos);
            e.Handled = true;
            base.OnPreviewTextInput(e);
        }
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        if (!string.IsNullOrWhiteSpace(Mask))// We have a usefull mask
        {
            base.OnKeyDown(e);
            System.ComponentModel.MaskedTextProvider prov = getmaskprovider();
            int pos = SelectionStart;
            // Delete removes the character at the caret, the rest shift left, and the caret stays
            // where it is.
            if ((e.Key == Key.Delete) && (pos < Text.Length))
            {
                if (prov.RemoveAt(pos))
                {
                    refreshtext(prov, pos);
                }
                e.Handled = true;
                return;
            }
            // Backspace removes the character before the caret. At position 0 it only swallows the
            // key. Other keys pass through unhandled.
            if (e.Key == Key.Back)
            {
                if (pos > 0)
                {
                    pos--;
                    if (prov.RemoveAt(pos))
                    {
                        refreshtext(prov, pos);
                    }
                }
                e.Handled = true;
            }
        }
    }

    private void suppresscommand(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = false;
        e.Handled = true;
    }
}
