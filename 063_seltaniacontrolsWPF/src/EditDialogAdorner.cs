/*
 * Shows an EditDialogWindow as an in-place dialog over a parent element. The adorner owns two
 * visual children: a translucent full-size Rectangle that covers the area below while modal, and
 * an EditDialogAdornerWindow whose DataContext is the EditDialogWindow. During measure it reads
 * the parent's actual size, sizes the dialog from the EditDialogWindow's width and min/max limits,
 * and scales the window's Position and size when the parent's size changes; arrange then places
 * the window at that Position. Key, mouse and load events on the window start a delayed validity
 * check that raises PropertyChanged for IsValid only when the result flips, and Dispose unhooks
 * those handlers and releases the window.
 */
#nullable enable
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Documents;
using Raldero.Components.Windows;
using Raldero.Components.Threading;
using System.Windows.Threading;
using Raldero.Components.Conversion;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Effects;
using System.Windows.Input;

namespace seltania.controlsWPF;

/// <summary>
/// Adorner hosting an edit dialog
/// </summary>
public class EditDialogAdorner: Adorner, IDisposable, INotifyPropertyChanged
{

    /// <summary>
    /// Full-area overlay. An alpha of 102 out of 255 gives about 40% black. IsModal shows or hides
    /// it through Visibility, and once the template offers PART_ShowBack its opacity is bound to
    /// that part's Tag.
    /// </summary>
    private Rectangle ModalRect;
    private FrameworkElement ADParent = null;
    private VisualCollection visualChildren;
    internal EditDialogAdornerWindow Window = new EditDialogAdornerWindow();
    /// <summary>
    /// Fallbacks used in MeasureOverride when the EditDialogWindow leaves Width, MinWidth/MinHeight
    /// or MaxWidth/MaxHeight as NaN; the NaN default height leaves the window at auto height.
    /// </summary>
    private Size DefaultSize = new(500, double.NaN);
    private Size DefaultMinSize = new(50, 30);
    private Size DefaultMaxSize = new(double.MaxValue, double.MaxValue);
    /// <summary>
    /// Parent size seen at the previous measure. A zero height marks the first layout, where the
    /// window is centred instead of scaled.
    /// </summary>
    private Size lastSize = new(0, 0);
    /// <summary>
    /// Cached validity. It stays null until the first check, so IsValid falls back to asking the
    /// window directly.
    /// </summary>
    private bool? _LastValid = null;
    private readonly DelayedSubProcess CheckValidAgain;
    /// <summary>
    /// Compares the window's current validity with the cache and raises PropertyChanged for IsValid
    /// only when it differs, so repeated key or mouse events don't flood listeners. It returns at
    /// once after Dispose, when Window has been set to null.
    /// </summary>
    private void CheckValidProcess()
    {
        if (disposedValue) return;
        if (_LastValid==Window.IsValid()) return;
        _LastValid = Window.IsValid();
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsValid)));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="Parent">Element to adorn</param>
    /// <param name="EditWindow">Dialog shown in the adorner</param>
    public EditDialogAdorner(FrameworkElement Parent, EditDialogWindow EditWindow) : base(Parent)
    {
        ModalRect = new Rectangle
        {
            Name = "EditAdornerRect",
            Fill = new SolidColorBrush( Color.FromArgb(102, 0, 0, 0)),
            Visibility = Visibility.Visible,
        };
        visualChildren = new VisualCollection(this);
        // CheckValidProcess is handed to the DelayedSubProcess here; ValidChanged only calls Start
        // on it, so the check itself runs through this object rather than inside the input
        // handlers.
        CheckValidAgain = new(ProcessExecutionMode.HaltAndReview, CheckValidProcess, 120, 800, false, DispatcherPriority.Normal);
        ADParent = Parent;
        Window.DataContext = EditWindow;
        Window.Adorner = this;
        // Dispose removes this handler by reading the EditDialogWindow back from DataContext, so
        // DataContext must still hold that same EditDialogWindow at disposal.
        Window.LayoutUpdated += EditWindow.AdornerLayoutUpdate;
        Window.Loaded += ValidChanged;
        Window.PreviewKeyUp += ValidChanged;
        Window.PreviewMouseUp += ValidChanged;
        // Order matters: index 0 is the overlay and index 1 the window, so the window is drawn
        // above the overlay.
        visualChildren.Add(ModalRect);
        visualChildren.Add(Window);
    }

    internal void SetIsFocusScoped()
    {
        // Makes the adorner its own focus scope, so logical focus inside the dialog is tracked
        // apart from the adorned content.
        FocusManager.SetIsFocusScope(this, true);
    }

    protected override void OnVisualParentChanged(DependencyObject oldParent)
    {
        base.OnVisualParentChanged(oldParent);
    }

    /// <summary>
    /// Shared handler for Loaded, PreviewKeyUp and PreviewMouseUp. Any input inside the dialog may
    /// change its validity, so each of these events restarts the delayed check.
    /// </summary>
    public void ValidChanged(object sender, System.EventArgs e)
    {
        CheckValidAgain.Start();
    }

    public bool IsValid => _LastValid ?? Window.IsValid();

    public bool IsModal 
    {
        get 
        {
            return ModalRect.Visibility!=Visibility.Collapsed; 
        }
        set 
        {
            if (value) ModalRect.Visibility = Visibility.Visible;
            else ModalRect.Visibility = Visibility.Collapsed;
        }
    }


    public bool IsHidden
    {
        get
        {
            return Window.IsHidden; 
        }
        set
        {
            Window.IsHidden = value; 
        }
    }

    internal bool SuppressMeasureOverride=false;
    /// <summary>
    /// Works in two modes. Normally the adorner takes the parent's full actual size and fits the
    /// dialog into it. With SuppressMeasureOverride set, the window is pinned at 0,0 without a
    /// margin and measured at the EditDialogWindow's own actual size.
    /// </summary>
    protected override Size MeasureOverride(Size constraint)
    {
        if(!SuppressMeasureOverride)
        {
            Size FMSize = new(ADParent.ActualWidth, ADParent.ActualHeight);
            var a = Window.Margin;
            Size MaxSize = FMSize;
            ModalRect.Measure(FMSize);
            Window.Measure(MaxSize);
            // Gives the window its drag limits from the DesiredSize just measured; SetMaxSize also
            // centres Position the first time it runs.
            Window.SetMaxSize(MaxSize);
            var ctx = (EditDialogWindow)Window.DataContext;
            // If the window size has changed reposition the window
            if (MaxSize!=lastSize || double.IsNaN(Window.Height) || double.IsNaN(Window.Width)
                    || (Window.Height < ctx.MinHeight)
                    || (Window.Width < ctx.MinWidth)
                    || (Window.Height > ctx.MaxHeight)
                    || (Window.Width > ctx.MaxWidth))
            {
                var width = double.IsNaN(ctx.Width) ? DefaultSize.Width : ctx.Width;
                var minWidth = double.IsNaN(ctx.MinWidth) ? DefaultMinSize.Width : ctx.MinWidth;
                var minHeight = double.IsNaN(ctx.MinHeight) ? DefaultMinSize.Height : ctx.MinHeight;
                // Margins are subtracted so that the window plus its margin stays within the
                // maximum.
                var maxWidth = (double.IsNaN(ctx.MaxWidth) ? DefaultMaxSize.Width : ctx.MaxWidth) - (a.Left + a.Right);
                var maxHeight = (double.IsNaN(ctx.MaxHeight) ? DefaultMaxSize.Height : ctx.MaxHeight) - (a.Top + a.Bottom);
                // On later passes, Position is scaled by the ratio of the new to the old parent
                // size. For example, a parent growing from 800 to 1000 wide moves X from 100 to
                // 125.
                if (lastSize.Height > 0)
                {
                    Window.Position.X = Math.Max(0, (MaxSize.Width * (double.IsNaN(Window.Position.X) ? 0 : Window.Position.X)) / lastSize.Width);
                    Window.Position.Y = Math.Max(0, (MaxSize.Height * (double.IsNaN(Window.Position.Y) ? 0 : Window.Position.Y)) / lastSize.Height);
                    if (double.IsNaN(Window.Width))
                    {
                        Window.Width = Math.Max(minWidth, Math.Min(maxWidth, width ));
                    }
                    // The width is the smaller of the scaled width and the space to the right of
                    // X, then clamped to the min/max limits. Example: a width of 400 scaled by
                    // 1000/800 gives 500, and the free space is 1000-125=875, so the result is 500
                    // if the limits allow. When X lies past the right edge, the full parent width
                    // is used instead of the free space.
                    Window.Width = Math.Max(minWidth, Math.Min(maxWidth, Math.Min(
                        (((MaxSize.Width < 2 * Window.Position.X)
                             ? ((MaxSize.Width < Window.Position.X)
                                 ? MaxSize.Width : (MaxSize.Width - Window.Position.X))
                             : (MaxSize.Width - Window.Position.X))),
                             (MaxSize.Width) * Window.Width / lastSize.Width)));
                    // A zero or NaN height means auto height. The window keeps NaN and is bounded
                    // only by MaxHeight and MinHeight, so its content decides the height.
                    if (double.IsNaN(Window.Height) || (Window.Height == 0)) 
                    {
                        Window.Height = double.NaN;
                        Window.MaxHeight=maxHeight;
                        Window.MinHeight=minHeight;
                    } 
                    else
                    {
                        Window.Height = Math.Max(minHeight, Math.Min(maxHeight, Math.Min(
                            (((MaxSize.Height < 2 * Window.Position.Y)
                                 ? ((MaxSize.Height < Window.Position.Y)
                                     ? MaxSize.Height : (MaxSize.Height - Window.Position.Y))
                                 : (MaxSize.Height - 2 * Window.Position.Y))),
                                 (MaxSize.Height) * Window.Height / lastSize.Height)));
                    }                    
                }
                else
                {
                    // On the first layout the size is only clamped to the limits; the window is
                    // then measured again so DesiredSize reflects the new width before centring.
                    if (double.IsNaN(Window.Width))
                    {
                        Window.Width = Math.Max(minWidth, Math.Min(maxWidth, (width)));
                    }
                    Window.Width = Math.Max(minWidth, Math.Min(maxWidth, (Window.Width)));
                    if (double.IsNaN(Window.Height) || (Window.Height == 0))
                    {
                        Window.Height = double.NaN;
                        Window.MaxHeight = maxHeight;
                        Window.MinHeight = minHeight;
                    }
                    else
                    {
                        Window.Height = Math.Max(minHeight, Math.Min(maxHeight, (Window.Height)));
                    }

                        Window.Measure(MaxSize);
                        // Centres the window and subtracts the left margin, never going below 0. A
                        // parent 1000 wide with a 500-wide window and a margin of 10 gives X =
                        // 240. With auto height, the measured DesiredSize height is used instead.
                        Window.Position.X = Math.Max(0, (MaxSize.Width - Window.Width) / 2 - a.Left);
                        Window.Position.Y = Math.Max(0, (MaxSize.Height - (!double.IsNaN(Window.Height) ? Window.Height : Window.DesiredSize.Height)) / 2 - a.Top);
                }
            }
            lastSize=MaxSize;
            // The binding is made once, on the first measure where the applied template contains
            // PART_ShowBack; OpacityLocked stops it from being rebuilt on every pass.
            if (!OpacityLocked && Window.Template.FindName("PART_ShowBack", Window) != null)
            {
                OpacityLocked = true;
                ModalRect.SetBinding(UIElement.OpacityProperty,
                    new Binding("Tag")
                    {
                        Source = Window.Template.FindName("PART_ShowBack", Window),
                        Mode = BindingMode.OneWay,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    }
                );
            }
            // Claims the parent's full size so the overlay can cover all of it.
            return FMSize;
        } else
        {
            var window = (EditDialogWindow)Window.DataContext;
            Window.Position.X = 0;
            Window.Position.Y = 0;
            Window.Margin = new Thickness(0);
            Window.Measure(new Size(window.ActualWidth, window.ActualHeight));
            return base.MeasureOverride(constraint);

        }
    }

    private bool OpacityLocked = false;

    /// <summary>
    /// Places the overlay across the whole final size and the window at its Position. The window's
    /// desired size is cut down to the final size, so a large dialog is never arranged larger than
    /// the adorner.
    /// </summary>
    protected override Size ArrangeOverride(Size finalSize)
    {
        if (!SuppressMeasureOverride)
        {
            var a = Window.DesiredSize;
            if (a.Width > finalSize.Width)
            {
                a.Width = finalSize.Width;
            }
            if (a.Height > finalSize.Height)
            {
                a.Height = finalSize.Height;
            }
            ModalRect.Arrange(new Rect(new Point(0, 0), finalSize));
            Window.Arrange(new Rect(Window.Position, a));
            return finalSize;
        } else
        {
            Window.Arrange(new Rect(Window.Position, finalSize));
            return base.ArrangeOverride(finalSize);

        }
    }

    protected override int VisualChildrenCount
    {
        get { return visualChildren.Count; }
    }

    public bool IsHelpVisible
    {
        get { return Window.IsHelpVisible; }
        set { Window.IsHelpVisible = value; InvalidateArrange(); }
    }


    protected override Visual GetVisualChild(int index)
    {
        return visualChildren[index];
    }

    /// <summary>
    /// Reports the EditDialogWindow held in the window's DataContext as this adorner's UI parent,
    /// instead of the adorned element.
    /// </summary>
    protected override DependencyObject GetUIParentCore()
    {
        return (DependencyObject)Window.DataContext;
    }

    #region INotifyPropertyChanged implementation

    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    #region IDisposable implementation

    private bool disposedValue;

    /// <summary>
    /// Unhooks the same handlers the constructor added, reaching the EditDialogWindow through
    /// DataContext before Window is dropped. disposedValue is set on every call, which stops any
    /// later validity checks.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                Window.LayoutUpdated -= ((EditDialogWindow)Window.DataContext) .AdornerLayoutUpdate;
                Window.Loaded -= ValidChanged;
                Window.PreviewKeyUp -= ValidChanged;
                Window.PreviewMouseUp -= ValidChanged;
                Window.Dispose();
                visualChildren.Clear();
                Window = null;
                ModalRect = null;
                ADParent = null;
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
