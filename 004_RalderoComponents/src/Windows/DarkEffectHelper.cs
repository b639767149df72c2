/*
 * Dims a window while nested dialogs are open over it and restores it when the last one closes. A
 * per-window counter lets calls nest. The first activation saves the current background and
 * opacity, then applies the themed background at half opacity. Later activations only count up,
 * and each deactivation counts down until a count of one restores the saved values. An unpaired
 * deactivation for a window not in the list does nothing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Raldero.Images.Theming;


namespace Raldero.Components.Windows;
public class DarkEffectHelper
{
    #region Fields 
    /// <summary>
    /// Open-effect count per window; an entry exists only while that window is dimmed.
    /// </summary>
    private static readonly Dictionary<Window, int> ActivationEffectList = new();
    /// <summary>
    /// Hold the values saved by the most recent first activation, whichever window that was.
    /// </summary>
    private static Brush SaveBackground;
    private static double SaveOpacity;

    /// <summary>
    /// Set a Owner Dark Effect when you open a nested Window (Is used in MessageBox ...)
    /// </summary>
    /// <param name="Window">The active Window</param>
    public static void SetOwnerDarkEffect(Window Window, bool Activate)
    {
        if (Window != null)
        {
            var isInEffektList = false;
            if (Activate)
            {
                if (ActivationEffectList.ContainsKey(Window))
                {
                    ActivationEffectList[Window]++;
                    isInEffektList = true;
                }
                else
                {
                    ActivationEffectList.Add(Window, 1);
                    isInEffektList = false;
                }
            }

            if (!isInEffektList && Activate)
            {
                SaveBackground = Window.Background;
                SaveOpacity = Window.Opacity;
                // FindResource throws when the themed background key can't be resolved, leaving
                // the count already incremented.
                Window.Background = (Brush)Window.FindResource(new LWKeyExtension("Theme.Window.Background"));
                Window.Opacity = .5;
            }
            else if (!Activate)
            {
                if (ActivationEffectList.ContainsKey(Window))
                    if (ActivationEffectList[Window] == 1)
                    {
                        Window.Background = SaveBackground;
                        Window.Opacity = SaveOpacity;
                        ActivationEffectList.Remove(Window);
                    }
                    else
                    {
                        ActivationEffectList[Window]--;
                    }
            }
        }
    }

    #endregion
}
