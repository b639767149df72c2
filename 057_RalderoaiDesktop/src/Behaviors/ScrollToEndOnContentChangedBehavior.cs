/*
 * Defers scrolling through the dispatcher at Loaded priority and keeps at most one request
 * pending. Requests come from attaching, from Loaded, and from extent-height changes of the viewer
 * itself, while Unloaded or detaching aborts any pending request.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Mvvm.UI.Interactivity;

namespace Raldero.ai.Desktop.Behaviors;

/// <summary>
/// Attaches to a <see cref="ScrollViewer"/> and automatically scrolls to the bottom
/// when the viewer's content extent changes.
/// </summary>
public sealed class ScrollToEndOnContentChangedBehavior : Behavior<ScrollViewer>
{
    private DispatcherOperation? pendingScroll;

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject!.Loaded += OnLoaded;
        AssociatedObject.Unloaded += OnUnloaded;
        AssociatedObject.ScrollChanged += OnScrollChanged;

        RequestScroll();
    }

    protected override void OnDetaching()
    {
        AssociatedObject!.Loaded -= OnLoaded;
        AssociatedObject.Unloaded -= OnUnloaded;
        AssociatedObject.ScrollChanged -= OnScrollChanged;
        CancelPendingScroll();
        base.OnDetaching();
    }

    private void OnLoaded(object sender, RoutedEventArgs args) => RequestScroll();
    private void OnUnloaded(object sender, RoutedEventArgs args) => CancelPendingScroll();

    private void OnScrollChanged(object sender, ScrollChangedEventArgs args)
    {
        // ScrollChanged bubbles up from nested viewers, so only this viewer's events with a height
        // change count. Offset-only scrolling leaves ExtentHeightChange at zero and is ignored.
        if (ReferenceEquals(args.OriginalSource, AssociatedObject) && args.ExtentHeightChange != 0)
            RequestScroll();
    }

    private void RequestScroll()
    {
        var viewer = AssociatedObject;
        // A pending operation suppresses new requests, so a burst of content changes produces a
        // single scroll.
        if (viewer is null || !viewer.IsLoaded || pendingScroll?.Status == DispatcherOperationStatus.Pending)
            return;

        pendingScroll = viewer.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, () =>
        {
            pendingScroll = null;
            // The callback rechecks that the behavior is still attached to the same viewer and
            // that the viewer is loaded, since either can change before the callback runs.
            if (ReferenceEquals(AssociatedObject, viewer) && viewer.IsLoaded)
                viewer.ScrollToEnd();
        });
    }

    private void CancelPendingScroll()
    {
        pendingScroll?.Abort();
        pendingScroll = null;
    }
}
