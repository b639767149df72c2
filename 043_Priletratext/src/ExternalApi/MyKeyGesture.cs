using System;
using System.Windows.Input;

using System.Globalization;

namespace Priletra.text.ExternalApi;
#pragma warning disable
/// <summary>
/// Keyboard shortcut that forwards Key, Modifiers and the display texts to an inner gesture, so the
/// values the base class fixed at construction can be changed afterwards. Because the members are
/// hidden with "new" rather than overridden, code holding a plain KeyGesture reference reads the
/// base values, not the inner ones.
/// </summary>
public class MyKeyGesture : KeyGesture
{
    /// <summary>
    /// Replaced whole on every successful change, since KeyGesture cannot be altered after
    /// construction.
    /// </summary>
    private KeyGesture innerKeyGesture;
    #region C'tor

    /// <summary>
    /// The base gets Key.None without modifiers, while the inner gesture starts out with Control,
    /// so a fresh gesture reports Control as its modifier.
    /// </summary>
    public MyKeyGesture() : base(Key.None)
    {
        // Key.None with Control is accepted here, so an empty shortcut can exist before a key is
        // chosen.
        innerKeyGesture = new KeyGesture(Key.None, ModifierKeys.Control);
    }

    /// <summary>
    /// The base still receives the original key, including A, while the inner gesture gets Key.None
    /// in that case. Both get Control, since KeyGesture rejects a letter or digit without one.
    /// </summary>
    public MyKeyGesture(Key key) : base(key, ModifierKeys.Control)
    {
        // Ctrl+A wird von den TextBoxen abgefangen und blockt somit unser CommandBinding
        if (key == Key.A)
            key = Key.None;

        // Control is always added, because a key alone would fire on ordinary typing.
        innerKeyGesture = new KeyGesture(key, ModifierKeys.Control);
    }

    /// <summary>
    /// Passes the modifiers unchanged, so this is the only path that can produce None or Control+A.
    /// The base constructor runs first and throws on combinations KeyGesture rejects, which keeps
    /// the inner constructor from seeing them.
    /// </summary>
    public MyKeyGesture(Key key, ModifierKeys modi) : base(key, modi)
    {
        innerKeyGesture = new KeyGesture(key, modi);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hides KeyGesture.Key and reads and writes the inner gesture.
    /// </summary>
    public new Key Key
    {
        get => innerKeyGesture.Key;
        // Rejected keys are dropped without notice, so the previous key stays and callers must
        // read the property back to learn whether the change took effect.
        set
        {
            // Ctrl+A is kept free, because text boxes handle it first and the command binding
            // would never fire.
            if (value == Key.A && innerKeyGesture.Modifiers == ModifierKeys.Control)
                return;

            // Swallows the exception KeyGesture throws for combinations it does not support, so
            // the old gesture stays in place.
            try
            {
                innerKeyGesture = new KeyGesture(value, innerKeyGesture.Modifiers);
            }
            catch (Exception)
            { }
        }
    }

    /// <summary>
    /// Hides KeyGesture.Modifiers; the same silent-refusal rules apply as for Key.
    /// </summary>
    public new ModifierKeys Modifiers
    {
        get => innerKeyGesture.Modifiers;
        // Order matters here: the Ctrl+A check runs on the value as given, before None is turned
        // into Control. Setting None while the key is A therefore still ends up as Control+A.
        set
        {
            if (innerKeyGesture.Key == Key.A && value == ModifierKeys.Control)
                return;

            // A shortcut without a modifier is never stored. For example, None becomes Control, so
            // key F with None turns into Ctrl+F.
            if (value == ModifierKeys.None)
            {
                value = ModifierKeys.Control;
            }

            // If the new combination is rejected, the old gesture is kept.
            try
            {
                innerKeyGesture = new KeyGesture(innerKeyGesture.Key, value);
            }
            catch (Exception)
            { }
        }
    }

    /// <summary>
    /// Taken from the inner gesture, so it reflects changes made after construction.
    /// </summary>
    new public string DisplayString => innerKeyGesture.DisplayString;

    /// <summary>
    /// Formats the inner gesture's key and modifiers, as DisplayString does, for the given culture.
    /// </summary>
    new public string GetDisplayStringForCulture(CultureInfo culture)
    {
        return innerKeyGesture.GetDisplayStringForCulture(culture);
    }

    #endregion
}
