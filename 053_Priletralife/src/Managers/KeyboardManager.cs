/*
 * Reads the live WPF keyboard state to tell whether hotkey combinations are held. No state is
 * kept, so each call reflects the keys down at that moment.
 */
using System.Windows.Input;

namespace Priletra.life.Managers
{
    static class KeyboardManager
    {
        //Der Vorteil gegenüber den faktischen Werten ist die leichte Änderung der Tastenbelegung
        public static bool UserHoldsSpecialKeys(Key PressedKey, Key UsedFunctionKey = Key.F12)
        {
            // Despite the variable's name, both Control and Alt must be held.
            var holdsCtrlModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && Keyboard.Modifiers.HasFlag(ModifierKeys.Alt);
            // The non-short-circuit & gives the same result here as &&. With the default key,
            // Ctrl+Alt+F12 returns true.
            return PressedKey == UsedFunctionKey & holdsCtrlModifier;
        }

        //Unten sind die faktischen Hotkeys als Funktionen dargestellt zur Logik.
        internal static bool HoldsShortcutForReportDesigner()
        {
            // Five shortcuts share this same check, so holding either Ctrl key satisfies all of
            // them at once.
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        internal static bool HoldsShortcutForDefaultWindowStatAtStart()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        internal static bool HoldsShortcutForNewTab()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        internal static bool HoldsShortcutForBrowserIgnoresCache()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }


        internal static bool HoldsShortcutForGroupSelecting()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        internal static bool HoldsShortcutForDevEnvironment()
        {
            // This needs Shift and Ctrl held together, on either side of the keyboard.
            return (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));
        }
    }
}
