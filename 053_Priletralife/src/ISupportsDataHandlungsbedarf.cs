/*
 * Defines what a view model must provide to host Handlungsbedarf popups: a close callback and a
 * list of weakly held edit view models that a default method refreshes.
 */
using System;
using System.Collections.Generic;
using Priletra.life.Content.ViewModels.Components;

namespace Priletra.life;

/// <summary>
/// Interface signalling that this ViewModel can manage HandlungsbedarfPopups
/// </summary>
public interface ISupportsDataHandlungsbedarf
{
    void HandlungsbedarfPopupClosed();
    public List<WeakReference<HandlungsbedarfEditViewModel>> HandlungsbedarfUpdateHandlers { get; set; }

    public void RequestHandlungsbedarfUpdate()
    {
        // Loops over a copy so that entries whose targets were collected can be removed from the
        // list during the loop instead of being updated.
        foreach (var Ref in HandlungsbedarfUpdateHandlers.ToArray())
            if (Ref.TryGetTarget(out var h))
                h.UpdateView();
            else
                HandlungsbedarfUpdateHandlers.Remove(Ref);
    }
}
