/*
 * Shows one report module as a WPF control, exposing the module and two lists as dependency
 * properties and handling routed commands that select the module, remove it from its group, and
 * add or remove its filters. It also lets the user reorder modules by dragging. A left-button
 * press arms a flag, and the next mouse move with the button still held starts a blocking drag
 * that carries this control. A drop onto another presenter hands both modules to the group's Move.
 * During the drag, a faint preview follows the pointer inside the nearest ancestor grid named
 * "ReportconfigGrid".
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priletra.life.Pages.Qualifizierung.Berichte.Interfaces;

namespace Priletra.life;

public partial class BerichtsmodulPresenter : UserControl, IDragDropTarget, IDragDropSource
{
    public static readonly DependencyProperty ModulProperty =
        DependencyProperty.Register("Modul", typeof(Berichtsmodul), typeof(BerichtsmodulPresenter),
            new UIPropertyMetadata(null, ModuleChanged));

    public static readonly DependencyProperty ZielvereinbarungenProperty =
        DependencyProperty.Register("Zielvereinbarungen", typeof(IEnumerable), typeof(BerichtsmodulPresenter),
            new UIPropertyMetadata());

    public static readonly DependencyProperty SozialanalysenProperty =
        DependencyProperty.Register("Sozialanalysen", typeof(IEnumerable), typeof(BerichtsmodulPresenter),
            new UIPropertyMetadata());

    /// <summary>
    /// Shared by every presenter instance, while each instance's handlers act only on its own
    /// Modul, which they use without a null check.
    /// </summary>
    public static RoutedCommand RemoveModulCommand = new();
    public static RoutedCommand AddFilterCommand = new();
    public static RoutedCommand RemoveFilterCommand = new();

    private FrameworkElement _DragParent;

    private DragDropPreview adorner;

    /// <summary>
    /// Set by a left-button press on this control and cleared by any mouse move without the left
    /// button held, so a drag starts only from a press that began here.
    /// </summary>
    private bool MouseDownonme;

    public BerichtsmodulPresenter()
    {
        InitializeComponent();

        MouseLeftButtonDown += MD;
        MouseMove += DragStart;
        // Attached here so the preview moves while the pointer is over this control; during a drag
        // the same handler is also attached to the drag parent.
        PreviewDragOver += Drag;
        Drop += DragEndOnMe;
    }

    private static void ModuleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    public Berichtsmodul Modul
    {
        get => (Berichtsmodul)GetValue(ModulProperty);
        set => SetValue(ModulProperty, value);
    }

    public IEnumerable Zielvereinbarungen
    {
        get => (IEnumerable)GetValue(ZielvereinbarungenProperty);
        set => SetValue(ZielvereinbarungenProperty, value);
    }

    public IEnumerable Sozialanalysen
    {
        get => (IEnumerable)GetValue(SozialanalysenProperty);
        set => SetValue(SozialanalysenProperty, value);
    }

    private void PresenterGrid_PreviewMouseDown_1(object sender, MouseButtonEventArgs e)
    {
        Modul.IsSelected = true;
    }

    private void RemoveModulCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The module asks its own group to remove it, so the owning collection changes rather than
        // this control directly.
        Modul.Gruppe.Remove(Modul);
    }

    private void RemoveModulCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void AddFilterCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var filter = (Berichtsmodul.FilterDescriptor)e.Parameter;
        // The added descriptor comes from the DataContext of the element that raised the command,
        // while CanExecute checks the command parameter, so both must be a FilterDescriptor or the
        // cast throws.
        Modul.Add((Berichtsmodul.FilterDescriptor)((FrameworkElement)e.OriginalSource).DataContext);
    }

    private void AddFilterCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = e.Parameter is Berichtsmodul.FilterDescriptor;
    }

    private void RemoveFilterCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var filter = (Berichtsmodulfilter)e.Parameter;
        Modul.Remove(filter);
    }

    private void RemoveFilterCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = e.Parameter is Berichtsmodulfilter;
    }

    private FrameworkElement DragParent
    {
        get
        {
            // The ancestor is looked up once and cached by climbing the visual tree until a Grid
            // named "ReportconfigGrid" is met, so the control must be loaded inside such a grid.
            if (_DragParent == null)
            {
                DependencyObject tmp = this;
                while (!(tmp is Grid && ((FrameworkElement)(Grid)tmp).Name == "ReportconfigGrid"))
                    tmp = VisualTreeHelper.GetParent(tmp);
                _DragParent = (FrameworkElement)tmp;
            }

            return _DragParent;
        }
    }

    private void MD(object sender, MouseButtonEventArgs e)
    {
        MouseDownonme = true;
    }

    private void DragStart(object sender, MouseEventArgs e)
    {
        if (MouseDownonme && e.LeftButton == MouseButtonState.Pressed)
        {
            var target = DragParent == null ? this : DragParent;
            var oldAllowDrop = target.AllowDrop;
            // Allowing drops on the parent makes drag-over events fire across the whole grid so
            // the preview can follow the pointer; the previous value is restored after the drag.
            target.AllowDrop = true;
            target.PreviewDragOver += Drag;
            adorner = new DragDropPreview(this, target, PointToScreen(e.GetPosition(this)))
            {
                Opacity = 0.2
            };
            var dragData = new DataObject(typeof(BerichtsmodulPresenter), this);
            // DoDragDrop blocks until the drop or cancel, so the cleanup below runs only once the
            // drag has ended.
            DragDrop.DoDragDrop(this, dragData, DragDropEffects.Move);
            target.PreviewDragOver -= Drag;
            target.AllowDrop = oldAllowDrop;
            adorner.Destroy();
            adorner = null;
        }
        else
        {
            MouseDownonme = false;
        }
    }

    private void Drag(object sender, DragEventArgs e)
    {
        if (adorner != null)
        {
            var target = DragParent == null ? this : DragParent;
            // The position is taken relative to the same element the preview was built on, keeping
            // both in one coordinate space.
            adorner.UpdatePosition(e.GetPosition(target));
            e.Handled = true;
        }
    }

    private void DragEndOnMe(object sender, DragEventArgs e)
    {
        // Only drops carrying a presenter are handled; other data passes through unhandled.
        if (e.Data.GetData(typeof(BerichtsmodulPresenter)) is BerichtsmodulPresenter)
        {
            var tmp = (BerichtsmodulPresenter)e.Data.GetData(typeof(BerichtsmodulPresenter));
            // A presenter dropped on itself leaves the group's order unchanged.
            if (tmp != this) Modul.Gruppe.Move(tmp.Modul, Modul);

            e.Handled = true;
        }
    }

    void IDragDropSource.RaiseDraged(DragEventArgs e)
    {
    }

    public bool IsActiveDropTarget => true;             
}
