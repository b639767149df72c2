/*
 * Lets a docked main window be dragged to another edge or screen, and undocks it when the window
 * closes. When attached, the behavior fetches the shared edge controller for the window, hands it
 * to the window and listens for left-button presses. A press only arms the up and move handlers
 * while the controller reports the window as docked. The first move with the button still held
 * disarms them and gives the drag to the controller. Releasing or moving without the button also
 * disarms them, so each press starts a fresh cycle.
 */
using DevExpress.Mvvm.UI.Interactivity;
using Priletra.text.ExternalApi;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.text.Behaviors;

public class WinApiEdgeBehavior : Behavior<MainWindow>
{
    public static readonly DependencyProperty AttachedBehaviorProperty =
        DependencyProperty.RegisterAttached("AttachedBehavior", typeof(bool), typeof(WinApiEdgeBehavior));

    public static bool GetAttachedBehavior(DependencyObject obj)
    {
        return (bool)obj.GetValue(AttachedBehaviorProperty);
    }
    public static void SetAttachedBehavior(DependencyObject obj, bool value)
    {
        obj.SetValue(AttachedBehaviorProperty, value);
    }
    /// <summary>
    /// Per-window controller from the static registry, used by every handler below; set in
    /// OnAttached.
    /// </summary>
    WinApiEdgeController EdgeController;

    protected override void OnAttached()
    {
        base.OnAttached();

        if (this.AssociatedObject == null)
        {
            throw new ArgumentNullException("AssosiatedObject", "No containing window found");
        }
        AssociatedObject.Closing += OnClosing;
        AssociatedObject.Closed += OnClosed;

        // Returns the existing controller if this window already has one, so the behavior and
        // other code share one docking state.
        EdgeController = WinApiEdgeController.GetControllerForWindow(this.AssociatedObject);
        this.AssociatedObject.EdgeController = EdgeController;
        this.AssociatedObject.MouseLeftButtonDown += Window_MouseLeftButtonDown;
    }
    public void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // A floating window keeps its normal mouse handling; only a docked window arms the custom
        // drag.
        if(!EdgeController.IsEdge)
        {
            return;
        }
        this.AssociatedObject.MouseLeftButtonUp += Window_MouseLeftButtonUp;
        AssociatedObject.MouseMove += Window_MouseLeftButtonDownAndMove;
    }
    public void Window_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        this.AssociatedObject.MouseLeftButtonUp -= Window_MouseLeftButtonUp;
        AssociatedObject.MouseMove -= Window_MouseLeftButtonDownAndMove;

    }
    private void Window_MouseLeftButtonDownAndMove(object sender, System.Windows.Input.MouseEventArgs e)
    {
        if (e.LeftButton != MouseButtonState.Pressed)
        {
            this.AssociatedObject.MouseLeftButtonUp -= Window_MouseLeftButtonUp;
            AssociatedObject.MouseMove -= Window_MouseLeftButtonDownAndMove;
            return;
        }
        // Both handlers are removed before DragMove because the controller installs its own move
        // and button-up handlers and captures the mouse.
        e.Handled = true;
        this.AssociatedObject.MouseLeftButtonUp -= Window_MouseLeftButtonUp;
        AssociatedObject.MouseMove -= Window_MouseLeftButtonDownAndMove;
        EdgeController.DragMove();
    }

    private void OnClosed(object sender, EventArgs e)
    {
        this.AssociatedObject.Closing -= OnClosing;
        this.AssociatedObject.Closed -= OnClosed;
    }

    private void OnClosing(object sender, CancelEventArgs e)
    {
        // For a docked window DockWindowNearest takes its undock path, so the shell appbar is
        // removed before the window goes away.
        if (EdgeController.IsEdge)
        {
            EdgeController.DockWindowNearest();
        }
    }
}
