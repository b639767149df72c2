/*
 * Reads live key state from the WPF Keyboard class to tell whether Ctrl, F12 or the Ctrl+Alt+F12
 * combination is held. A static nullable override can replace the real Ctrl reading, and it is
 * shared by all callers until it is reset with null.
 */
using System.Windows.Input;

namespace Raldero.Infrastructure
{
    public class StateHelper
    {
        /// <summary>
        /// Null means the live keyboard is read; true or false forces the result of IsCtrlPressed.
        /// </summary>
        private static bool? _OverrideCtrlRequestResult;


        public static bool IsCtrlPressed()
        {
            if (!_OverrideCtrlRequestResult.HasValue)
            {
                return Keyboard.GetKeyStates(Key.LeftCtrl).HasFlag(KeyStates.Down) || Keyboard.GetKeyStates(Key.RightCtrl).HasFlag(KeyStates.Down);
            }
            else
            {
                return _OverrideCtrlRequestResult.Value;
            }
        }

        static bool IsAltPressed()
        {
            return Keyboard.GetKeyStates(Key.LeftAlt).HasFlag(KeyStates.Down) || Keyboard.GetKeyStates(Key.RightAlt).HasFlag(KeyStates.Down);
        }
        static bool IsF12Pressed()
        {
            return Keyboard.GetKeyStates(Key.F12).HasFlag(KeyStates.Down);
        }

        public static bool AreHiddenFunctionKeysPressed()
        {
            return IsF12Pressed();
        }

        public static bool AreSupportFunctionKeysPressed()
        {
            // Ctrl goes through IsCtrlPressed, so an override affects this check, while Alt and
            // F12 are always read live.
            return IsCtrlPressed() && IsAltPressed() && IsF12Pressed();
        }

        public static void OverrideCtrlRequest(bool? requestResult)
        {
            _OverrideCtrlRequestResult = requestResult;
        }

    }
}
