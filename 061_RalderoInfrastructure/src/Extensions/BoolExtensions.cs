/*
 * Converts a bool to a WPF Visibility, directly or inverted; the hidden state is always Collapsed,
 * so the element also gives up its layout space.
 */
using System.Windows;

namespace Raldero.Infrastructure.Extensions
{
    public static class BoolExtensions
    {
        public static Visibility ToVisibility(this bool BooleanValue)
        {
            if (!BooleanValue)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }


        /// <summary>
        /// Mirror of ToVisibility: true collapses and false shows.
        /// </summary>
        public static Visibility ToVisibilityReverse(this bool BooleanValue)
        {
            if (!BooleanValue)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
    }
}
