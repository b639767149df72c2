/*
 * Builds WPF key gestures whose display text uses localized key names. A lazily built table maps
 * names from the Windows Forms assembly's string resources, or fixed texts for function and digit
 * keys, to Keys values. Lookups search the table by value and fall back to the localization
 * controller. Create joins modifier and key names with "+", and the static gesture fields are
 * built through it during type initialization.
 */
using System.Collections;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Input;
using Priletra.clip.Controller;
using KeyInterop = System.Windows.Input.KeyInterop;

namespace Priletra.clip.Common.XamlHelpers
{
    public static class KeyGestureLocalized
    {
        /// <summary>
        /// Must stay declared above the gesture fields, because static initializers run in textual
        /// order and those fields call Create, which reads this resource manager.
        /// </summary>
        private static ResourceManager SR = new ResourceManager("System.SR", typeof(KeysConverter).Assembly);

        private static Hashtable? _KeyNameTable;
        private static Hashtable KeyNameTable => _KeyNameTable ?? (_KeyNameTable = InitTable());

        // ! From System.Windows.Forms.KeysConverter
        private static Hashtable InitTable()
        {
            // Assigns the field directly because AddKey writes into _KeyNameTable; the getter then
            // stores the same instance again.
            _KeyNameTable = new Hashtable(34);
            AddKey(SR.GetString("toStringEnter"), Keys.Return);
            AddKey("F12", Keys.F12);
            AddKey("F11", Keys.F11);
            AddKey("F10", Keys.F10);
            AddKey(SR.GetString("toStringEnd"), Keys.End);
            AddKey(SR.GetString("toStringControl"), Keys.Control);
            AddKey("F8", Keys.F8);
            AddKey("F9", Keys.F9);
            AddKey(SR.GetString("toStringAlt"), Keys.Alt);
            AddKey("F4", Keys.F4);
            AddKey("F5", Keys.F5);
            AddKey("F6", Keys.F6);
            AddKey("F7", Keys.F7);
            AddKey("F1", Keys.F1);
            AddKey("F2", Keys.F2);
            AddKey("F3", Keys.F3);
            AddKey(SR.GetString("toStringPageDown"), Keys.Next);
            AddKey(SR.GetString("toStringInsert"), Keys.Insert);
            AddKey(SR.GetString("toStringHome"), Keys.Home);
            AddKey(SR.GetString("toStringDelete"), Keys.Delete);
            AddKey(SR.GetString("toStringShift"), Keys.Shift);
            AddKey(SR.GetString("toStringPageUp"), Keys.Prior);
            AddKey(SR.GetString("toStringBack"), Keys.Back);
            AddKey("0", Keys.D0);
            AddKey("1", Keys.D1);
            AddKey("2", Keys.D2);
            AddKey("3", Keys.D3);
            AddKey("4", Keys.D4);
            AddKey("5", Keys.D5);
            AddKey("6", Keys.D6);
            AddKey("7", Keys.D7);
            AddKey("8", Keys.D8);
            AddKey("9", Keys.D9);
            return _KeyNameTable;
        }

        private static void AddKey(string key, Keys value)
        {
            _KeyNameTable![key] = value;
        }

        public static string? GetLocalizedStringForKey(Keys key)
        {
            // Reverse lookup by linear search. Each Keys value is added only once, so at most one
            // name matches, and null comes back for keys not in the table.
            return KeyNameTable.Keys.OfType<string>().FirstOrDefault(s => KeyNameTable[s] is Keys k && key == k);
        }

        public static string? GetLocalizedStringForKey(Key key)
        {
            // VirtualKeyFromKey yields the Win32 virtual-key code, which equals the Keys value for
            // plain keys. Example: Key.D1 becomes Keys.D1 and reads "1", while Key.F is not in the
            // table, so the lookup falls back to the controller with the text "F".
            var keys = (Keys)KeyInterop.VirtualKeyFromKey(key);
            var result = GetLocalizedStringForKey(keys);

            return result ?? LocalizationController.Instance.GetString(key.ToString());
        }

        public static KeyGesture Create(Key key)
        {
            return new KeyGesture(key, ModifierKeys.None, GetLocalizedStringForKey(key));
        }

        public static KeyGesture Create(Key key, ModifierKeys modifiers)
        {
            // Names go in the order Control, Shift, Alt, Windows and then the key, whatever order
            // the flags were combined in; a missing name stays null, and string.Join writes it as
            // an empty segment.
            var localizedText = new System.Collections.Generic.List<string?>();
            if (modifiers.HasFlag(ModifierKeys.Control))
                localizedText.Add(GetLocalizedStringForKey(Keys.Control));
            if (modifiers.HasFlag(ModifierKeys.Shift))
                localizedText.Add(GetLocalizedStringForKey(Keys.Shift));
            if (modifiers.HasFlag(ModifierKeys.Alt))
                localizedText.Add(GetLocalizedStringForKey(Keys.Alt));
            if (modifiers.HasFlag(ModifierKeys.Windows))
                localizedText.Add(GetLocalizedStringForKey(Keys.LWin));
            localizedText.Add(GetLocalizedStringForKey(key));

            var localizedDisplayString = string.Join("+", localizedText!);
            return new KeyGesture(key, modifiers, localizedDisplayString);
        }

        public static KeyGesture PreviousView = Create(Key.Left, ModifierKeys.Alt);
        public static KeyGesture NextView = Create(Key.Right, ModifierKeys.Alt);
        public static KeyGesture Find = Create(Key.F, ModifierKeys.Control);
        public static KeyGesture SelectAll = Create(Key.A, ModifierKeys.Control);

        public static KeyGesture ZoomIn = Create(Key.OemPlus, ModifierKeys.Control);

        public static KeyGesture ZoomOut = Create(Key.OemMinus, ModifierKeys.Control);

        public static KeyGesture ZoomModeActualSize = Create(Key.D1, ModifierKeys.Control);
        public static KeyGesture ZoomModePageLevel = Create(Key.D2, ModifierKeys.Control);
        public static KeyGesture ZoomModeFitToWidth = Create(Key.D3, ModifierKeys.Control);
        public static KeyGesture ZoomModeFitToVisible = Create(Key.D4, ModifierKeys.Control);


    }
}
