/*
 * Declares two read-write boolean flags: edit-mode state and menu disabling.
 */
using System.Windows;

namespace seltania.controlsWPF
{
    public interface IEditMode
    {
        bool IsInEditMode { get; set; }
        bool DisableMenu { get; set; }
    }
}
