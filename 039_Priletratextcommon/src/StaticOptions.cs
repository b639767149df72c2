/*
 * Holds process-wide static state: the current user, a shared KeyGestureConverter and a
 * forced-logout flag.
 */
using System.Windows.Input;

namespace Priletra.text.common
{
    public class StaticOptions
    {
        public static User priletraUser;

        public static KeyGestureConverter keyGestureConverter { get; private set; } = new KeyGestureConverter();

        public static bool ForcedLoggout = false;
    }
}
