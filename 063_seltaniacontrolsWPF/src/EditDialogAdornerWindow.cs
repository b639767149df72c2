/*
 * Template-driven dialog panel that the adorner places at a stored Position rather than through
 * layout. Dragging a part of the template moves that Position, clamped between 0 and MaxPosition,
 * and asks the owning adorner to re-arrange. Rectangles inside the resize grid, each tagged with a
 * ResizeDirection, change Width and Height; for the left and top edges they also shift Position so
 * the opposite edge stays put. MaxPosition comes from SetMaxSize, which the adorner calls while
 * measuring, so drag and resize limits follow the most recent measure. Both gestures capture the
 * mouse and end either when the button is released or when a move arrives with the left button
 * already up.
 */
using System;
using System.Windows;
using System.Linq;
using System.Windows.Shapes;
using Raldero.Components.Threading;
using Raldero.Components.Windows;
using Raldero.Components.Conversion;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Mvvm.Native;

namespace seltania.controlsWPF;

/// <summary>
/// The template may supply PART_DragElement as the handle to drag by; OnApplyTemplate also looks up
/// PART_ResizeGrid.
/// </summary>
[TemplatePart(Name = "PART_DragElement", Type = typeof(UIElement))]
public class EditDialogAdornerWindow : ContentControl, IDisposable
{

    public bool IsHidden
    {
        get { return (bool)GetValue(IsHiddenProperty); }
        set { SetValue(IsHiddenProperty, value); }
    }

    public static readonly DependencyProperty IsHiddenProperty;

    /// <summary>
    /// IsHidden defaults to true. Tab and arrow-key navigation cycle inside the dialog so focus
    /// doesn't leave it, and the default style key points to this type's theme style.
    /// </summary>
    static EditDialogAdornerWindow()
    {
        IsHiddenProperty = DependencyProperty.Register("IsHidden", typeof(bool), typeof(EditDialogAdornerWindow), new PropertyMetadata(true));
        TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(EditDialogAdornerWindow), new PropertyMetadata(string.Empty));
        KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(EditDialogAdornerWindow), new FrameworkPropertyMetadata(KeyboardNavigationMode.Cycle));
        KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(EditDialogAdornerWindow), new FrameworkPropertyMetadata(KeyboardNavigationMode.Cycle));
        DefaultStyleKeyProperty.OverrideMetadata(typeof(EditDialogAdornerWindow),
         new FrameworkPropertyMetadata(typeof(EditDialogAdornerWindow)));
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        DragElement = (UIElement)Template.FindName("PART_DragElement", this);
        ResizeGrid = (Grid)GetTemplateChild("PART_ResizeGrid");
        if (ResizeGrid != null)
        {
            foreach (var s in ResizeGrid.Children.OfType<Rectangle>())
            {
                s.PreviewMouseDown += ResizeStart;
            }
        }
        base.OnApplyTemplate();
    }

    private UIElement _DragElement;
    /// <summary>
    /// Set by the owning adorner. Dragging calls its InvalidateArrange so that the new Position
    /// takes effect.
    /// </summary>
    public Adorner Adorner;

    public static readonly DependencyProperty TitleProperty;
    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        set { SetValue(TitleProperty, value); }
    }

    /// <summary>
    /// MaxPosition is the top-left corner that still keeps the whole desired size inside the
    /// constraint: a 1000x700 constraint with a 500x300 desired size gives 500,400. X is pulled
    /// back even if that makes it negative, but Y only when the room is not negative. A NaN X marks
    /// an unplaced window, which is centred, here at 250,200.
    /// </summary>
    internal void SetMaxSize(Size constraint)
    {
        this.MaxPosition = new Point(constraint.Width - this.DesiredSize.Width, constraint.Height - this.DesiredSize.Height);
        if (this.MaxPosition.X < this.Position.X)
        {
            this.Position.X = this.MaxPosition.X;
        }
        if ((this.MaxPosition.Y >= 0) && (this.MaxPosition.Y < this.Position.Y))
        {
            this.Position.Y = this.MaxPosition.Y;
        }
        if (double.IsNaN(this.Position.X))
        {
            this.Position = new Point(Math.Min(this.MaxPosition.X, this.MaxPosition.X / 2), Math.Max(0, this.MaxPosition.Y / 2));
        }
    }

    /// <summary>
    /// The setter moves the MouseLeftButtonDown handler from the old element to the new one, so
    /// only the current part starts drags.
    /// </summary>
    public UIElement DragElement
    {
        get
        {
            return this._DragElement;
        }
        set
        {
            if (this._DragElement != null)
            {
                this._DragElement.MouseLeftButtonDown -= this.DragStart;
            }
            this._DragElement = value;
            if (this._DragElement != null)
            {
                this._DragElement.MouseLeftButtonDown += this.DragStart;
            }
        }
    }

    /// <summary>
    /// Stores the grab point inside the dialog. Because positions are read relative to the dialog
    /// as it moves, each later offset from this point is the movement since the last step.
    /// </summary>
    private void DragStart(object sender, MouseButtonEventArgs e)
    {
        this.DragPosition = e.GetPosition(this);
        Mouse.Capture(this);
        this.MouseMove += this.Dragging;
        this.MouseLeftButtonUp += this.DragEnd;
    }

    private void Dragging(object sender, MouseEventArgs e)
    {
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            var a = e.GetPosition(this);
            a.Offset(-this.DragPosition.X, -this.DragPosition.Y);
            var point = this.Position;
            point.Offset(a.X, a.Y);
            // X is limited to 0..MaxPosition.X and Y to 0..MaxPosition.Y, but the clamps are
            // applied in a different order. As a result, a negative MaxPosition lets X go negative
            // while forcing Y to 0.
            this.Position = new Point(Math.Min(Math.Max(point.X,0), this.MaxPosition.X), Math.Max(Math.Min(point.Y,this.MaxPosition.Y),0));
            this.Adorner.InvalidateArrange();
        }
        else
        {
            // Reached when the button was released without a button-up arriving here; the drag
            // still ends.
            this.DragEnd(sender, null);
        }
    }

    private void DragEnd(object sender, MouseButtonEventArgs e)
    {
        this.MouseMove -= this.Dragging;
        this.MouseLeftButtonUp -= this.DragEnd;
        Mouse.Capture(null);
    }

    private Grid _ResizeGrid;

    /// <summary>
    /// Like DragElement, the setter moves the ResizeStart handler from the old grid's Rectangles to
    /// the new grid's.
    /// </summary>
    public Grid ResizeGrid
    {
        get
        {
            return this._ResizeGrid;
        }
        set
        {
            if (this._ResizeGrid != null)
            {
                foreach (var s in this._ResizeGrid.Children.OfType<Rectangle>())
                {
                    s.PreviewMouseDown -= this.ResizeStart;
                }
            }
            this._ResizeGrid = value;
            if (this._ResizeGrid != null)
            {
                foreach (var s in this._ResizeGrid.Children.OfType<Rectangle>())
                {
                    s.PreviewMouseDown += this.ResizeStart;
                }
            }
        }
    }

    private bool _IsHelpVisible = false;

    /// <summary>
    /// Showing help widens the window by HelpWidth, but only by as much as the free space
    /// MaxPosition.X allows. Hiding it shrinks the window by HelpWidth, capped by MaxWidth or by
    /// the room up to MaxPosition.X, and floored at MinWidth, or 250 when MinWidth is NaN. The
    /// shrink is skipped when the window sits at the left with no spare room and isn't wider than
    /// MaxWidth.
    /// </summary>
    public bool IsHelpVisible
    {
        get
        {
            return _IsHelpVisible;
        }
        set
        {
            _IsHelpVisible=value;
            if (value==true)
            {
                this.Width = this.ActualWidth + Math.Min(this.MaxPosition.X, EditDialogWindow.HelpWidth);
            }
            else
            {
                if ((this.Position.X >= 1) || (this.MaxPosition.X >= 1) || (!double.IsNaN(this.MaxWidth) && this.MaxWidth < this.ActualWidth))
                {
                    this.Width = Math.Max(Math.Min(this.ActualWidth - EditDialogWindow.HelpWidth, double.IsNaN(this.MaxWidth) ? this.MaxPosition.X + this.ActualWidth: this.MaxWidth), double.IsNaN(MinWidth)? 250: MinWidth);
                }
            }
        }
    }

    private Point LastPos = new Point(0, 0);

    /// <summary>
    /// Values are read from each resize Rectangle's Tag, which must hold a boxed ResizeDirection
    /// for the cast in Resize to succeed.
    /// </summary>
    public enum ResizeDirection { Left = 1, Right = 2, Top = 3, TopLeft = 4, TopRight = 5, Bottom = 6, BottomLeft = 7, BottomRight = 8, };

    public Point DragPosition = new Point(0, 0);
    /// <summary>
    /// These are public fields, not properties, so X and Y can be assigned in place. Changing them
    /// triggers no layout, so callers invalidate the adorner's arrange themselves. NaN means the
    /// window has not yet been placed.
    /// </summary>
    public Point Position = new Point(double.NaN, double.NaN);
    public Point MaxPosition = new Point(0, 0);

    /// <summary>
    /// Capture and the move and release handlers go on the grip itself, and its cursor is forced
    /// globally so it stays even while the pointer leaves the grip.
    /// </summary>
    private void ResizeStart(object sender, MouseButtonEventArgs e)
    {
        this.DragPosition = e.GetPosition(this);
        Mouse.Capture((FrameworkElement)sender);
        Mouse.OverrideCursor = ((FrameworkElement)sender).Cursor;
        ((FrameworkElement)sender).MouseMove += this.Resize;
        ((FrameworkElement)sender).MouseLeftButtonUp += this.ResizeEnd;
    }

    private void Resize(object sender, MouseEventArgs e)
    {
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            var a = e.GetPosition(this);
            // Skips events where the pointer hasn't moved since the last step; corner grips apply
            // both edge rules in turn.
            if (a != LastPos)
            {
                switch (((ResizeDirection)((FrameworkElement)sender).Tag))
                {
                    case ResizeDirection.Left:
                        ResizeLeft(a);
                        break;
                    case ResizeDirection.TopLeft:
                        ResizeTop(a); ResizeLeft(a);
                        break;
                    case ResizeDirection.Top:
                        ResizeTop(a);
                        break;
                    case ResizeDirection.TopRight:
                        ResizeTop(a); ResizeRight(a);
                        break;
                    case ResizeDirection.Right:
                        ResizeRight(a);
                        break;
                    case ResizeDirection.BottomRight:
                        ResizeBottom(a); ResizeRight(a);
                        break;
                    case ResizeDirection.Bottom:
                        ResizeBottom(a);
                        break;
                    case ResizeDirection.BottomLeft:
                        ResizeBottom(a); ResizeLeft(a);
                        break;
                }
                LastPos = a;
            }
        }
        else
        {
            this.ResizeEnd(sender, null);
        }
    }

    private void ResizeEnd(object sender, MouseButtonEventArgs e)
    {
        ((FrameworkElement)sender).MouseMove -= this.Resize;
        ((FrameworkElement)sender).MouseLeftButtonUp -= this.ResizeEnd;
        Mouse.OverrideCursor = null;
        Mouse.Capture(null);
    }

    private void ResizeLeft(Point CurrentPosition)
    {
        // The width is what the left-edge drag leaves, at least 250 and at most Position.X plus
        // the current width, so the left edge stops at 0 while the right edge stays fixed.
        // Example: X 200 and width 400 with the pointer at -50 give width 450 and X 150.
        var NewWidth = Math.Min(this.Position.X + this.ActualWidth, Math.Max(250, this.ActualWidth - CurrentPosition.X));
        var NewX = this.Position.X + this.ActualWidth - NewWidth;
        this.Width = NewWidth;
        this.Position.X = NewX;
    }

    private void ResizeTop(Point CurrentPosition)
    {
        // Same rule as the left edge, applied to the top edge with a minimum height of 100.
        var NewHeight = Math.Min(this.Position.Y + this.ActualHeight, Math.Max(100, this.ActualHeight - CurrentPosition.Y));
        var NewY = this.Position.Y + this.ActualHeight - NewHeight;
        this.Height = NewHeight;
        this.Position.Y = NewY;
    }

    private void ResizeRight(Point CurrentPosition)
    {
        // Pointer X becomes the width, at least 250, plus HelpWidth while help is shown. It is
        // capped by the room to the right, MaxPosition.X + ActualWidth - Position.X, and MinWidth
        // and MaxWidth then clamp it when they are not NaN.
        var NewWidth = Math.Min((this.MaxPosition.X + this.ActualWidth - this.Position.X), Math.Max(250, CurrentPosition.X) + (this.IsHelpVisible ? EditDialogWindow.HelpWidth:0));
        if (double.IsNaN(this.MinWidth))
        {
            if (double.IsNaN(this.MaxWidth))
            {
                this.Width = NewWidth;
            }
            else
            {
                this.Width = Math.Min(this.MaxWidth, NewWidth);
            }
        }
        else if (double.IsNaN(this.MaxWidth))
        {
            this.Width = Math.Max(this.MinWidth, NewWidth);
        }
        else
        {
            this.Width = Math.Min(this.MaxWidth, (Math.Max(this.MinWidth, NewWidth)));
        }
    }

    private void ResizeBottom(Point CurrentPosition)
    {
        // The height follows pointer Y, at least 100, capped by the room below; MinHeight and
        // MaxHeight then clamp it when they are not NaN.
        var NewHeight = Math.Min((this.MaxPosition.Y + this.ActualHeight - this.Position.Y), Math.Max(100, CurrentPosition.Y));
        if (double.IsNaN(this.MinHeight))
        {
            if (double.IsNaN(this.MaxHeight))
            {
                this.Height = NewHeight;
            }
            else
            {
                this.Height = Math.Min(this.MaxHeight, NewHeight);
            }
        }
        else if (double.IsNaN(this.MaxHeight))
        {
            this.Height = Math.Max(this.MinHeight, NewHeight);
        }
        else
        {
            this.Height = Math.Min(this.MaxHeight, Math.Max(this.MinHeight, NewHeight));
        }
    }

    #region IDisposable Support

    private bool disposedValue;

    /// <summary>
    /// Clears Content so the hosted content is released, and clears the binding expressions of any
    /// BindingGroup.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                Content = null;
                this?.BindingGroup?.BindingExpressions?.Clear();
            }
        }
        disposedValue = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
    #endregion

}
