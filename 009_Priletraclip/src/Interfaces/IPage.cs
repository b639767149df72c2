/*
 * A dockable page with a header, selection and focus flags, and a CanClose check next to Close.
 */
using DevExpress.Xpf.Docking;

namespace Priletra.clip.Interfaces;

public interface IPage : IMVVMDockingProperties
{
    bool CanClose();
    void Close();

    string Header { get; }

    bool IsSelected { get; set; }
    bool IsFocused { get; set; }
}
