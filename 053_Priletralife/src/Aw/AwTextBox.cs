/*
 * A WPF text box for entering attendance values in a masked format: a two-character prefix
 * followed by a clock time, decimal hours or a time span. Typed characters go through
 * OnPreviewTextInput and keys through OnPreviewKeyDown. Both rebuild the text in a fresh
 * MaskedTextProvider and write it back through refreshtext, and every Text assignment passes
 * coercetext, which clamps hours and minutes. The Mode setter swaps the mask and converts the
 * current text between formats. On load the box looks up a ToggleTwoButtons named PART_AwModus,
 * and its state picks whether the bound AwCell's AW, Fehl or Plan string is shown and written
 * back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Dialogs;

namespace Priletra.life.Aw
{
    public class AwTextBox : TextBox
    {
        /// <summary>
        /// Binds the AwCell the box edits. Each change of the cell runs ValueChanged, which reloads
        /// the text.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(AwCell), typeof(AwTextBox),
                new FrameworkPropertyMetadata(default(AwCell),new PropertyChangedCallback(ValueChanged)));

        public AwCell Value
        {
            get => (AwCell)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Shows the stored string that matches the toggle: AW when the toggle is visible and
        /// checked, Fehl when it is visible and unchecked, and Plan when it is hidden. Nothing is
        /// loaded while the value is null, the mask is blank or the toggle has not yet been found
        /// by the Loaded handler.
        /// </summary>
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AwTextBox awtextbox = (AwTextBox)d;
            // Each new cell starts from the clock-time mode. If the box was in another mode, the
            // Mode setter converts its current text first.
            awtextbox.Mode = InputMode.Time;
            if (e.NewValue != null && !string.IsNullOrWhiteSpace(awtextbox.Mask) && awtextbox.AWM != null)
            {
                string stored;
                if (awtextbox.AWM.IsVisible)
                {
                    if (awtextbox.AWM.IsChecked ?? false)
                        stored = ((AwCell)e.NewValue).AW;
                    else
                        stored = ((AwCell)e.NewValue).Fehl;
                }
                else
                    stored = ((AwCell)e.NewValue).Plan;
                // The stored string's length picks the mode. For example, "XX 08:00 - 12:30" has
                // 16 characters, the length of TimeSpanMask, and switches to TimeSpan. "XX 07.50"
                // has 8 characters and no colon, so it becomes Dezimal. Anything else stays in
                // Time.
                if (stored != null && stored.Length == TimeSpanMask.Length)
                    awtextbox.Mode = InputMode.TimeSpan;
                else if (stored != null && stored.Length == DezimalMask.Length && !stored.Contains(":"))
                {
                    // Only the mask is switched: the Mode setter would convert the box's old text,
                    // which is still empty when the box shows its first cell.
                    awtextbox._Mode = InputMode.Dezimal;
                    awtextbox.Mask = DezimalMask;
                }
                // Fills a provider for the now-current mask and shows it with the caret at
                // position 0.
                MaskedTextProvider maskprovider = new MaskedTextProvider(awtextbox.Mask);
                maskprovider.Set(stored);
                awtextbox.refreshtext(maskprovider, 0);
            }
        }

        /// <summary>
        /// The caret position last written by refreshtext. coercetext reads it to tell whether the
        /// digit just typed pushed an hour or minute out of range. It may also move it, and
        /// refreshtext then places the caret there.
        /// </summary>
        private int ppos;
        /// <summary>
        /// Defaults to TimeMask. Every change runs maskchanged.
        /// </summary>
        public static DependencyProperty maskproperty =
            DependencyProperty.Register(nameof(Mask), typeof(string), typeof(AwTextBox),
                new FrameworkPropertyMetadata(TimeMask, new PropertyChangedCallback(maskchanged)));
        /// <summary>
        /// In these masks, C is any character and # a digit or space. The remaining characters are
        /// literals. TimeMask and DezimalMask are 8 characters long and TimeSpanMask is 16, and
        /// ValueChanged and the key handlers rely on these lengths.
        /// </summary>
        public static string TimeMask = "CC ##:##", DezimalMask = "CC ##.##", TimeSpanMask = "CC ##:## - ##:##";

        /// <summary>
        /// Overrides the Text metadata so that every assignment to Text on this type is passed
        /// through coercetext.
        /// </summary>
        static AwTextBox()
        {
            FrameworkPropertyMetadata? md = new FrameworkPropertyMetadata
            {
                CoerceValueCallback = coercetext
            };
            TextProperty.OverrideMetadata(typeof(AwTextBox), md);

        }

        /// <summary>
        /// Normalises the incoming text through the mask, then clamps its time parts according to
        /// Mode. With a blank mask the value passes through unchanged, and null becomes an empty
        /// string.
        /// </summary>
        private static string coercetext(DependencyObject d, object value)
        {
            string retvalue;
            AwTextBox awtextbox = (AwTextBox)d;
            if (string.IsNullOrWhiteSpace(awtextbox.Mask))
                return (value == null ? String.Empty : value.ToString());
            // Reused at the end to reformat the clamped result.
            MaskedTextProvider maskprovider = new MaskedTextProvider(awtextbox.Mask);
            if (value != null)
            {
                maskprovider.Set(value.ToString());
                retvalue = maskprovider.ToDisplayString();
            }
            else
                retvalue = null;

            switch (awtextbox.Mode)
            {
                case InputMode.Time:
                    // Time mode: the last five characters hold hh:mm, and blanks count as 0, so
                    // "__:3_" reads as 00 hours and 30 minutes.
                    string[] hophöm = retvalue.Substring(retvalue.Length - 5, 5).Replace("_", "0").Split(':');
                    int? hop = string.IsNullOrWhiteSpace(hophöm[0]) ? 0 : int.Parse(hophöm[0]);
                    int? hö = string.IsNullOrWhiteSpace(hophöm[1]) ? 0 : int.Parse(hophöm[1]);
                    if (hop >= 24)
                    {
                        // An hour of 24 or more that is a multiple of ten with zero minutes, while
                        // the caret is on the second hour digit, is taken as a first digit just
                        // typed. For example, typing 3 over "00:00" gives 30, which becomes 03,
                        // and ppos jumps to the first minute digit. Any other such hour becomes
                        // 24:00.
                        if (hop % 10 == 0 && hö == 0 && awtextbox.ppos == retvalue.Length - 4)
                        {
                            hop = (int)(Math.Round((int)hop / 10d));
                            awtextbox.ppos = retvalue.Length - 2;
                        }
                        else
                        {
                            hop = 24;
                            hö = 0;
                        }
                    }

                    if (hö >= 60)
                    {
                        // The same idea for minutes: with the caret just past the first minute
                        // digit, 70 becomes 07 and the caret moves to the end. Other values of 60
                        // or more become 59. Clamping the hour to 24 zeroes the minutes first, so
                        // this check then passes.
                        if (hö % 10 == 0 && awtextbox.ppos == retvalue.Length - 1)
                        {
                            hö = (int)(Math.Round((int)hö / 10d));
                            awtextbox.ppos = retvalue.Length;
                        }
                        else
                        {
                            hö = 59;
                        }
                    }
                    retvalue = $"{retvalue.Substring(0, retvalue.Length - 5)}{((int)hop):00}:{((int)hö):00}";
                    break;
                case InputMode.Dezimal:
                    // Dezimal mode caps the five-character number at 24. For example, "XX 30.00"
                    // becomes "XX 24.00".
                    retvalue = retvalue.Substring(0, retvalue.Length - 5) +
                        $"{Math.Min(24, retvalue.Substring(retvalue.Length - 5, 5).Replace("_", "0").ToDoubleInvariant()):00.00}";
                    break;
                case InputMode.TimeSpan:
                    // TimeSpan mode: the start time begins two characters before the first colon
                    // (index 3), and the end time is the last five characters. Both parts get the
                    // Time rules. The caret checks are at 4 and 7 for the start time and at 12 and
                    // 15 for the end time.
                    int AnwesenheitsBeginn = retvalue.IndexOf(":") - 2;
                    hophöm = retvalue.Substring(AnwesenheitsBeginn, 5).Replace("_", "0").Split(':');
                    string[] FehlzeitHophöm = retvalue.Substring(retvalue.Length - 5, 5).Replace("_", "0").Split(':');
                    hop = string.IsNullOrWhiteSpace(hophöm[0]) ? 0 : int.Parse(hophöm[0]);
                    hö = string.IsNullOrWhiteSpace(hophöm[1]) ? 0 : int.Parse(hophöm[1]);

                    if (hop >= 24)
                    {
                        if (hop % 10 == 0 && hö == 0 && awtextbox.ppos == AnwesenheitsBeginn + 1)
                        {
                            hop = (int)(Math.Round((int)hop / 10d));
                            awtextbox.ppos = AnwesenheitsBeginn + 3;
                        }
                        else
                        {
                            hop = 24;
                            hö = 0;
                        }
                    }

                    if (hö >= 60)
                    {
                        if (hö % 10 == 0 && awtextbox.ppos == AnwesenheitsBeginn + 4)
                        {
                            hö = (int)(Math.Round((int)hö / 10d));
                            awtextbox.ppos = AnwesenheitsBeginn + 5;
                        }
                        else
                        {
                            hö = 59;
                        }
                    }
                    string ovut = $"{hop:00}:{hö:00}";

                    hop = string.IsNullOrWhiteSpace(FehlzeitHophöm[0]) ? 0 : int.Parse(FehlzeitHophöm[0]);
                    hö = string.IsNullOrWhiteSpace(FehlzeitHophöm[1]) ? 0 : int.Parse(FehlzeitHophöm[1]);

                    if (hop >= 24)
                    {
                        if (hop % 10 == 0 && hö == 0 && awtextbox.ppos == retvalue.Length - 4)
                        {
                            hop = (int)(Math.Round((int)hop / 10d));
                            awtextbox.ppos = retvalue.Length - 2;
                        }
                        else
                        {
                            hop = 24;
                            hö = 0;
                        }
                    }

                    if (hö >= 60)
                    {
                        if (hö % 10 == 0 && awtextbox.ppos == retvalue.Length - 1)
                        {
                            hö = (int)(Math.Round((int)hö / 10d));
                            awtextbox.ppos = retvalue.Length;
                        }
                        else
                        {
                            hö = 59;
                        }
                    }
                    string tvte = $"{hop:00}:{hö:00}";
                    int Teil = retvalue.IndexOf(":") - 2;
                    // Reassembles the text as prefix (indices 0–2), clamped start time, the
                    // 3-character separator from index 8 (length 16 − 3 − 10 = 3), and the clamped
                    // end time.
                    retvalue = retvalue.Substring(0, Teil) + ovut + retvalue.Substring(Teil + 5, retvalue.Length - Teil - 10) + tvte;
                    break;
                default: break;
            }
            // Passes the clamped text through the mask once more, so the result keeps the mask's
            // display form.
            maskprovider.Set(retvalue);
            retvalue = maskprovider.ToDisplayString();
            return retvalue;
        }

        public string Mask
        {
            set
            {
                SetValue(maskproperty, value);
            }
            get
            {
                return GetValue(maskproperty)?.ToString();
            }
        }

        /// <summary>
        /// Builds a new provider from the current Mask and the given text, or the box's text when
        /// none is given. Edits to it change nothing on screen until refreshtext is called with it.
        /// </summary>
        private MaskedTextProvider getmaskprovider(string text = null)
        {
            if (text == null) text = base.Text;
            MaskedTextProvider maskprovider = new MaskedTextProvider(this.Mask);
            maskprovider.Set(text);
            return maskprovider;
        }

        /// <summary>
        /// ppos is set before Text because the Text assignment triggers coercetext, which reads
        /// ppos and may advance it. SelectionStart is then taken from the possibly moved ppos.
        /// </summary>
        private void refreshtext(MaskedTextProvider maskprovider, int pos)
        {
            this.ppos = pos;
            this.Text = maskprovider.ToDisplayString();
            this.SelectionStart = this.ppos;
        }

        public bool maskcompleted
        {
            get
            {
                // Builds the provider from the text currently shown.
                return getmaskprovider().MaskCompleted;
            }
        }
        /// <summary>
        /// Re-coerces the existing text under the new mask. For a non-blank mask, it then rewrites
        /// the text in the new mask's display form with the caret at 0. The Mode setter restores
        /// the caret afterwards.
        /// </summary>
        private static void maskchanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AwTextBox AWTB = (AwTextBox)d;
            d.CoerceValue(TextBox.TextProperty);
            if (!(string.IsNullOrWhiteSpace(e.NewValue?.ToString())))
            {
                MaskedTextProvider maskprovider = AWTB.getmaskprovider(null);
                AWTB.refreshtext(maskprovider, 0);
            }

        }

        /// <summary>
        /// Returns the first editable position at or after startpos. For TimeMask, 2 (the space)
        /// gives 3 and 5 (the colon) gives 6. When no editable position follows, startpos is
        /// returned unchanged, so a caret at the end stays there.
        /// </summary>
        private int skiptoeditablecharacter(int startpos)
        {
            int result = getmaskprovider().FindEditPositionFrom(startpos, true);
            if (result == -1)
                return startpos;
            return result;
        }

        /// <summary>
        /// Takes over all typed input while a mask is set and marks it handled, so the base box
        /// never inserts the characters itself. With the caret at or past the end, nothing is
        /// written, but the text is still refreshed.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(this.Mask))
            {
                MaskedTextProvider maskprovider = getmaskprovider();
                int newpos = base.SelectionStart;
                if (newpos < this.Text.Length)
                {
                    newpos = skiptoeditablecharacter(newpos);
                    // Overwrite applies when Insert is toggled or the text fills the mask, which
                    // is the usual case because the display string has the full mask length.
                    if (Keyboard.IsKeyToggled(Key.Insert) || Text.Length == this.Mask.Length)
                    {
                        bool isainput = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" }.Contains(e.Text);
                        // Digits never go into the C prefix positions. If the caret is on one, or
                        // the character is refused there, the loop searches forward for the first
                        // position that accepts it. For example, typing 5 at position 0 of
                        // TimeMask skips 0, 1 and the space at 2, writes at 3 and leaves the caret
                        // at 4. If no position accepts it, the text and caret stay as they were.
                        if (!(this.Mask[newpos] == 'C' && isainput)
                            && maskprovider.Replace(e.Text, newpos))
                            newpos += 1;
                        else
                        {
                            int tmppos = newpos;
                            do
                            {
                                tmppos = skiptoeditablecharacter(tmppos + 1);
                            } while (tmppos < this.Mask.Length &&
                                    ((this.Mask[tmppos] == 'C' & isainput) ||
                                    !maskprovider.Replace(e.Text, tmppos)));

                            if (tmppos < this.Mask.Length)
                                newpos = tmppos + 1;
                        }
                    }
                    else if (maskprovider.InsertAt(e.Text, newpos))
                        newpos += 1;

                    // Moves the caret past literals such as ':' so that the next character lands
                    // on an editable slot.
                    newpos = skiptoeditablecharacter(newpos);
                }
                refreshtext(maskprovider, newpos);
                e.Handled = true;
                base.OnPreviewTextInput(e);
            }
        }

        /// <summary>
        /// Disabling Paste and Cut leaves the key and text-input paths as the only ways to edit the
        /// text, so every change goes through the mask logic.
        /// </summary>
        public AwTextBox()
        {
            Loaded += new RoutedEventHandler(AWTextBox_Loaded);
            LostKeyboardFocus += new KeyboardFocusChangedEventHandler(AWTextBox_LostKeyboardFocus);
            CommandBinding cb = new CommandBinding(ApplicationCommands.Paste, null, suppresscommand);
            this.CommandBindings.Add(cb);
            cb = new CommandBinding(ApplicationCommands.Cut, null, suppresscommand);
            this.CommandBindings.Add(cb);

            if (string.IsNullOrWhiteSpace(Mask)) Mask = TimeMask;
        }
        private void suppresscommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            e.Handled = true;
        }
        public enum InputMode { Time, Dezimal, TimeSpan }
        private InputMode _Mode;

        /// <summary>
        /// Acts only when the mode actually changes. The old text and caret are captured first
        /// because setting Mask reformats Text through maskchanged and coercetext. The conversions
        /// then start from the text as it was before the switch.
        /// </summary>
        private InputMode Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                if (_Mode != value)
                {
                    InputMode lastmode = _Mode;
                    _Mode = value;
                    int initpos = SelectionStart;
                    string text = Text;
                    switch (value)
                    {
                        case InputMode.Time:
                            Mask = TimeMask;
                            switch (lastmode)
                            {
                                case InputMode.Dezimal:
                                    // Decimal to clock time: whole hours are kept and the fraction
                                    // is turned into minutes, so "XX 07.50" becomes "XX 07:30"
                                    // (7.5 × 60 = 450, and 450 mod 60 = 30).
                                    double value1 = text.Substring(3, 5).Replace("_", "0").ToDoubleInvariant();
                                    this.Text = $"{text.Substring(0, 3)}{(int)(Math.Round(Math.Floor(value1))):00}:{(int)(Math.Round(Math.Floor((value1 * 60) % 60))):00}";
                                    break;
                                case InputMode.TimeSpan:
                                    // Keeps only the first 8 characters, so the end time is
                                    // dropped.
                                    this.Text = text.Substring(0, Mask.Length);
                                    break;
                                default: break;
                            }
                            break;
                        case InputMode.Dezimal:
                            Mask = DezimalMask;
                            // Clock time to decimal hours uses only the first hh:mm, so "XX 07:45"
                            // gives 7.75 and a time span loses its end time.
                            this.Text = string.Concat(text.Substring(0, 3), $"{((Int32.Parse(text.Substring(3, 2).Replace("_", "0")) * 60d + Int32.Parse(text.Substring(6, 2).Replace("_", "0"))) / 60):00.00}");
                            break;
                        case InputMode.TimeSpan:
                            Mask = TimeSpanMask;
                            switch (lastmode)
                            {
                                // The text is kept as it is. The wider mask only adds an empty
                                // end-time part.
                                case InputMode.Time: break;
                                case InputMode.Dezimal:
                                    double value1 = text.Substring(3, 5).Replace("_", "0").ToDoubleInvariant();
                                    this.Text = $"{text.Substring(0, 3)}{(int)(Math.Round(Math.Floor(value1))):00}:{(int)(Math.Round(Math.Floor((value1 * 60) % 60))):00}";
                                    break;
                                default: break;
                            }
                            break;
                        default: break;
                    }
                    // Restores the earlier caret position, limited to the new mask's length.
                    SelectionStart = Math.Min(initpos, Mask.Length);
                }
            }
        }

        /// <summary>
        /// Handles keys only while a mask is set and a cell is bound. Each branch that returns
        /// handles one key kind: Delete, Backspace, the decimal keys, the period key, the commit
        /// keys or Space. After those branches, the code switches a time span back to a time or
        /// extends a time to a time span.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Mask) && Value != null)
            {
                OnKeyDown(e);
                MaskedTextProvider maskprovider = getmaskprovider();
                int newpos = SelectionStart;

                // Delete blanks the character at the caret and leaves the caret in place. The
                // comparison treats 0 and _ as equal. When blanking fails or changes nothing in a
                // time span, the caret is before the end time's first digit (index 11) and the end
                // time is empty or 00:00, the box drops back to Time with the caret at position 8.
                if (e.Key == Key.Delete && newpos < Text.Length)
                {
                    if (!maskprovider.Replace("_", newpos) || maskprovider.ToDisplayString().Replace("0", "_") == Text.Replace("0", "_"))
                        if (Mode == InputMode.TimeSpan && newpos < skiptoeditablecharacter(TimeMask.Length) && Text.Length == TimeSpanMask.Length)
                            if (Text.EndsWith("__:__") || Text.EndsWith("00:00"))
                            {
                                Mode = InputMode.Time;
                                maskprovider = getmaskprovider();
                                newpos = TimeMask.Length;
                            }
                    refreshtext(maskprovider, newpos);
                    e.Handled = true;
                    return;
                }

                // Backspace does the same one position to the left. At position 0 it changes
                // nothing, but the key is still swallowed.
                if (e.Key == Key.Back)
                {
                    if (newpos > 0)
                    {
                        newpos--;
                        if (!maskprovider.Replace("_", newpos) || maskprovider.ToDisplayString().Replace("0", "_") == Text.Replace("0", "_"))
                            if (Mode == InputMode.TimeSpan && newpos < skiptoeditablecharacter(TimeMask.Length) && Text.Length == TimeSpanMask.Length)
                                if (Text.EndsWith("__:__") || Text.EndsWith("00:00"))
                                {
                                    Mode = InputMode.Time;
                                    maskprovider = getmaskprovider();
                                    newpos = TimeMask.Length;
                                }
                        refreshtext(maskprovider, newpos);
                    }
                    e.Handled = true;
                    return;
                }

                // Only after the two prefix characters (caret above 2) do comma or the numpad
                // decimal key switch to decimal hours.
                if (newpos > 2)
                {
                    if (((e.Key == Key.OemComma) || (e.Key == Key.Decimal)))
                    {
                        switch (Mode)
                        {
                            case InputMode.Time:
                            case InputMode.TimeSpan:
                                // The caret target is computed in the old mask before switching.
                                // In Time with the caret at 5, the colon found from index 4 is at
                                // 5, so the caret goes to 6. A time span is reduced to its start
                                // time by the Mode setter.
                                newpos = skiptoeditablecharacter(Mask.IndexOf(":", newpos - 1) + 1);
                                break;
                            case InputMode.Dezimal:
                                newpos = skiptoeditablecharacter(Mask.IndexOf(".") + 1);
                                break;
                        }
                        Mode = InputMode.Dezimal;
                        maskprovider = getmaskprovider();
                        refreshtext(maskprovider, newpos);
                        e.Handled = true;
                        return;
                    }
                }

                if (newpos > 2 && e.Key == Key.OemPeriod)
                {
                    int Doppelpunktpos = 0;

                    switch (Mode)
                    {
                        case InputMode.Time:
                        case InputMode.TimeSpan:
                            // With the caret above 2, Math.Min(0, newpos - 1) is 0, so the search
                            // finds the first colon at index 5. The caret therefore goes to index
                            // 6, the first minute digit of the start time.
                            Doppelpunktpos = Mask.IndexOf(":", Math.Min(0, newpos - 1)) + 1;
                            break;
                        case InputMode.Dezimal:
                            Doppelpunktpos = Mask.IndexOf(".") + 1;
                            break;
                    }
                    if (Mode == InputMode.Time && Doppelpunktpos == 0)
                    {
                        Mode = InputMode.TimeSpan;
                        maskprovider = getmaskprovider();
                        newpos = skiptoeditablecharacter(Mask.IndexOf(":", newpos) + 1);
                    }
                    else
                    {
                        // From Dezimal, the period key converts back to clock time and also puts
                        // the caret at index 6.
                        if (Mode == InputMode.Dezimal)
                        {
                            Mode = InputMode.Time;
                            maskprovider = getmaskprovider();
                        }
                        newpos = skiptoeditablecharacter(Doppelpunktpos);
                    }
                    refreshtext(maskprovider, newpos);
                    e.Handled = true;
                    return;
                }

                // The commit keys store the text into the cell. The event is marked handled only
                // when storing throws, so Enter and Tab otherwise keep their normal handling.
                // While the toggle is not found, nothing is stored.
                if (e.Key == Key.Enter || e.Key == Key.Tab || e.Key == Key.OemPlus || e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.Add)
                {
                    Value.GoBack = false;
                    try
                    {
                        if (AWM != null)
                        {
                            if (e.Key != Key.Enter && e.Key != Key.Tab)
                            {
                                // Plus checks the toggle before storing. Minus leaves the cell
                                // untouched and sets GoBack when the text equals the stored value
                                // and holds no digit other than 0. For example, "__ 00:00" leaves
                                // nothing after the Replace calls. Otherwise Minus unchecks the
                                // toggle before storing.
                                if (e.Key == Key.OemPlus || e.Key == Key.Add)
                                    AWM.SetCheck(true);
                                else
                                {
                                    if (AWM.IsVisible)
                                    {
                                        if (AWM.IsChecked ?? false)
                                        {
                                            if (Value.AW == Text && Text.Replace("_", "").Replace("-", "").Replace(".", "").Replace(",", "").Replace(":", "").Replace("0", "").Replace(" ", "").Length == 0)
                                            {
                                                Value.GoBack = true;
                                                return;
                                            }
                                            else
                                                AWM.SetCheck(false);
                                        }
                                        else
                                        {
                                            if (Value.Fehl == Text && Text.Replace("_", "").Replace("-", "").Replace(".", "").Replace(",", "").Replace(":", "").Replace("0", "").Replace(" ", "").Length == 0)
                                            {
                                                Value.GoBack = true;
                                                return;
                                            }
                                            else
                                                AWM.SetCheck(false);
                                        }
                                    }
                                    else
                                    {
                                        if (Value.Plan == Text && Text.Replace("_", "").Replace("-", "").Replace(".", "").Replace(",", "").Replace(":", "").Replace("0", "").Replace(" ", "").Length == 0)
                                        {
                                            Value.GoBack = true;
                                            return;
                                        }
                                        else
                                            AWM.SetCheck(false);
                                    }
                                }
                            }

                            // The toggle's state after the Plus or Minus handling picks the
                            // target: AW when it is visible and checked, Fehl when it is visible
                            // and unchecked, and Plan when it is hidden.
                            if (AWM.IsVisible)

                                if (AWM.IsChecked ?? false)
                                    Value.AW = Text;
                                else
                                    Value.Fehl = Text;
                            else
                                Value.Plan = Text;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while storing is shown to the user, the caret moves to 0 and
                        // focus stays in the box, so the entry can be corrected.
                        Msg.Show("Anwesenheiten", "Fehler beim Füllen der Anwesenheit", ex.Message, MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, ex);
                        e.Handled = true;
                        this.SelectionStart = 0;
                        Keyboard.Focus(this);
                    }
                    return;
                }

                // Space goes through the mask instead of being typed as a character. In overwrite
                // mode it tries the caret position first, then each following editable position,
                // until a Replace there changes the displayed text. The caret is left one past
                // that position and then moved to the next editable slot. Without overwrite,
                // InsertAt is used.
                if (e.Key == Key.Space)
                {
                    if (newpos < Text.Length)
                    {
                        newpos = skiptoeditablecharacter(newpos);
                        if (Keyboard.IsKeyToggled(Key.Insert) || Text.Length == this.Mask.Length)
                            if (maskprovider.Replace(Text, newpos) && maskprovider.ToDisplayString() != Text)
                                newpos += 1;
                            else if (maskprovider.Replace("_", newpos) && maskprovider.ToDisplayString() != Text)
                                newpos += 1;
                            else
                            {
                                int tmppos = newpos;
                                while (true)
                                {
                                    tmppos = skiptoeditablecharacter(tmppos + 1);
                                    if (tmppos >= this.Mask.Length)
                                        break;
                                    if ((!maskprovider.Replace(Text, tmppos))  && (!maskprovider.Replace("_", tmppos)))
                                        continue;
                                    if (maskprovider.ToDisplayString() != Text)
                                        break;
                                };
                                if (tmppos < this.Mask.Length)
                                    newpos = tmppos + 1;
                            }
                        else if (maskprovider.InsertAt(Text, newpos))
                            newpos += 1;
                        newpos = skiptoeditablecharacter(newpos);
                    }
                    refreshtext(maskprovider, newpos);
                    e.Handled = true;
                    return;
                }

                // Any other key with the caret within the first 8 characters of a time span whose
                // end part holds no digit other than 0 reverts the box to Time. For example, "XX
                // 08:00 - __:__" becomes "XX 08:00". The key is not marked handled.
                if (Mode == InputMode.TimeSpan && newpos <= TimeMask.Length
                    && (Text.Length <= TimeMask.Length ||
                    Text.Substring(TimeMask.Length).Replace("-", "").Replace("_", "").Replace("0", "").Replace(" ", "").Length == 0))
                {
                    Mode = InputMode.Time;
                    maskprovider = getmaskprovider();
                    newpos = skiptoeditablecharacter(newpos);
                    refreshtext(maskprovider, newpos);
                    return;
                }

                // A non-arrow key with the caret at the end of a clock time (index 8) widens the
                // box to a time span. The caret moves to the end time's first digit at index 11,
                // and the key itself is not marked handled.
                if (!(e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right))
                    if (Mode == InputMode.Time && newpos == Mask.Length)
                    {
                        Mode = InputMode.TimeSpan;
                        maskprovider = getmaskprovider();
                        newpos = skiptoeditablecharacter(newpos);
                        refreshtext(maskprovider, newpos);
                    }
            }
        }

        /// <summary>
        /// The mode toggle found by the Loaded handler. While it is null, cells are not loaded into
        /// the box and commit keys store nothing.
        /// </summary>
        private ToggleTwoButtons AWM;

        /// <summary>
        /// Walks up from the logical parent, taking the visual parent where one exists and the
        /// logical parent otherwise. At each FrameworkElement it asks for PART_AwModus, and it
        /// stops at the first match or at the top of the tree.
        /// </summary>
        private void AWTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            DependencyObject Parentelement = this.Parent;
            while (AWM == null && Parentelement != null)
            {
                if (Parentelement is FrameworkElement)
                    AWM = (ToggleTwoButtons)((FrameworkElement)Parentelement).FindName("PART_AwModus");
                if (System.Windows.Media.VisualTreeHelper.GetParent(Parentelement) == null)
                    Parentelement = LogicalTreeHelper.GetParent(Parentelement);
                else
                    Parentelement = System.Windows.Media.VisualTreeHelper.GetParent(Parentelement);
            }
        }
        /// <summary>
        /// When the box is enabled and the cell's Grid, Panel and Overlay are all present, losing
        /// keyboard focus calls RemoveSet on that overlay.
        /// </summary>
        private void AWTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (this.IsEnabled && Value != null && Value.Grid != null && Value.Grid.Panel != null && Value.Grid.Panel.Overlay != null)
            {
                Value.Grid.Panel.Overlay.RemoveSet();

            }
        }
    }
}
