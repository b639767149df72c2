/*
 * Abstracts activating a docking layout panel, optionally with an auto-hide state, or docking it.
 */
using DevExpress.Xpf.Docking.Base;

namespace Priletra.clip.Common;


public interface ILayoutPanelService
{
    void SetActive(AutoHideExpandState state = AutoHideExpandState.Visible);

    void SetDock();
}
