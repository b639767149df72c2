/*
 * Event data telling whether a selected-value change was user-initiated.
 */
using System;

namespace Priletra.life;

public class SelectedValueChangedEventArgs : EventArgs
{
    public bool IsUserInitiated { get; set; }
}
