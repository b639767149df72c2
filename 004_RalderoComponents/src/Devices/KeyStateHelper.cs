/*
 * Reads Ctrl, Alt and F12 states from the WPF keyboard and answers key-combination queries. The
 * Ctrl check can be forced through a static override, and that override also feeds
 * AreSupportFunctionKeysPressed, which needs Ctrl, Alt and F12 held together.
 * AreHiddenFunctionKeysPressed checks F12 alone.
 */
using Raldero.Components.Extensions;

namespace Raldero.Components.Devices
{
    public class KeyStateHelper
    {
        public static bool IsCtrlPressed()
        {
            if (_OverrideCtrlRequestResult.HasValue == false)
            {
                // Either the left or the right Ctrl key counts as pressed.
                return (System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.LeftCtrl).HasFlag(System.Windows.Input.KeyStates.Down)
                    || System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.RightCtrl).HasFlag(System.Windows.Input.KeyStates.Down));
            }
            else
            {
                return _OverrideCtrlRequestResult.Value;
            }
        }
        
        /// <summary>
        /// Static, so an override set here applies to every caller in the process until it is
        /// reset.
        /// </summary>
        private static bool? _OverrideCtrlRequestResult = null;

        private static bool IsAltPressed()
        {
            return (System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.LeftAlt).HasFlag(System.Windows.Input.KeyStates.Down)
                    || System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.RightAlt).HasFlag(System.Windows.Input.KeyStates.Down));
        }

        private static bool IsF12Pressed()
        {
            return (System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.F12).HasFlag(System.Windows.Input.KeyStates.Down)
                );

        }

        /// <summary>
        /// Gibt an, ob die versteckte Taste F12 gedrückt wird, 
        /// über die Ebenen spezifische Einstellungen aufgerufen werden können.
        /// </summary>
        public static bool AreHiddenFunctionKeysPressed()
        {
            return IsF12Pressed();
        }

        public static bool AreSupportFunctionKeysPressed()
        {
            return IsCtrlPressed() && IsAltPressed() && IsF12Pressed();
        }

        /// <summary>
        /// Passing null restores reading the real keyboard; true or false fixes the Ctrl result
        /// until then.
        /// </summary>
        public static void OverrideCtrlRequest(bool? requestResult)
        {
            _OverrideCtrlRequestResult = requestResult;
        }
    }
}
