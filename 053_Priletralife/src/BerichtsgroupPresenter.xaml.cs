/*
 * Displays one module group of a report and lets the user edit and rearrange it. The Group
 * dependency property supplies the BerichtsmodulGruppe that the two routed commands and the drop
 * handler change. The commands add a module or a new group after this one, or remove or empty the
 * group; the drop handler moves a dropped group or module. A drag starts when the left button is
 * pressed on the control and the mouse then moves. While the blocking DoDragDrop call runs, a
 * faint preview adorner follows the pointer over the enclosing report grid, and it is removed once
 * the drop ends.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using Raldero.Components.Dialogs;
using Priletra.life.Pages.Qualifizierung.Berichte.Interfaces;

namespace Priletra.life {

    public partial class BerichtsgroupPresenter : UserControl,IDragDropTarget,IDragDropSource {

        /// <summary>
        /// The group the commands and the drop handler read and change; it must be set before
        /// either runs, since both use it directly.
        /// </summary>
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(BerichtsmodulGruppe), typeof(BerichtsgroupPresenter), new UIPropertyMetadata(null));
        /// <summary>
        /// Categories, Zielvereinbarungen and Sozialanalysen are only held for binding; nothing in
        /// this class reads them.
        /// </summary>
        public static readonly DependencyProperty CategoriesProperty = DependencyProperty.Register("Categories", typeof(System.Collections.IEnumerable), typeof(BerichtsgroupPresenter), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ZielvereinbarungenProperty = DependencyProperty.Register("Zielvereinbarungen", typeof(System.Collections.IEnumerable), typeof(BerichtsgroupPresenter), new UIPropertyMetadata(null));
        public static readonly DependencyProperty SozialanalysenProperty = DependencyProperty.Register("Sozialanalysen", typeof(System.Collections.IEnumerable), typeof(BerichtsgroupPresenter), new UIPropertyMetadata(null));

        public BerichtsmodulGruppe Group
        {
            get { return (BerichtsmodulGruppe)GetValue(GroupProperty); }
            set { SetValue(GroupProperty, value); }
        }

        public System.Collections.IEnumerable Categories
        {
            get { return (System.Collections.IEnumerable)GetValue(CategoriesProperty); }
            set { SetValue(CategoriesProperty, value); }
        }

        public System.Collections.IEnumerable Zielvereinbarungen
        {
            get { return (System.Collections.IEnumerable)GetValue(ZielvereinbarungenProperty); }
            set { SetValue(ZielvereinbarungenProperty, value); }
        }

        public System.Collections.IEnumerable Sozialanalysen
        {
            get { return (System.Collections.IEnumerable)GetValue(SozialanalysenProperty); }
            set { SetValue(SozialanalysenProperty, value); }
        }

        public BerichtsgroupPresenter()
        {
            InitializeComponent();
            // A press sets a flag, and a move with the button still held starts the drag.
            // PreviewDragOver moves the preview, and Drop applies the move.
            this.MouseLeftButtonDown += new MouseButtonEventHandler(MD);
            this.MouseMove += new MouseEventHandler(DragStart);
            this.PreviewDragOver += new DragEventHandler(Drag);
            this.Drop += new DragEventHandler(DragEndOnMe);

        }

        /// <summary>
        ///   Command, um einen Modul zu diesen Buchtsprofil hinzuzufügen
        /// </summary>
        public static RoutedCommand AddModulCommand = new RoutedCommand();

        /// <summary>
        ///   Execute Handler für das AddModulCommand
        /// </summary>
        private void AddModulCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is a ModulDescriptor, which the CanExecute handler checks before the
            // command can run.
            BerichtObject.ModulDescriptor md = (BerichtObject.ModulDescriptor)e.Parameter;
            // A group descriptor adds a new empty group to the report right after this one, at
            // position Reihenfolge + 1; any other descriptor's type is built as a module of this
            // group.
            if (md.Modultype == typeof(BerichtsmodulGruppe))
            {
                Group.Report.Insert(new BerichtsmodulGruppe(Group.Report), Group.Reihenfolge + 1);
            }
            else
            {
                // The module type needs a public constructor taking the group. The new module
                // loads its data from the report's data context, is added at the end of the group
                // and is then registered with the report.
                Berichtsmodul modul = (Berichtsmodul)System.Activator.CreateInstance(md.Modultype, this.Group);
                modul.LoadNewData(Group.Report.db);
                Group.Add(modul);
                Group.Report.ModulAdd(md);
            }
        }

        /// <summary>
        /// CanExecute-Handler für das AddModulCommand
        /// </summary>
        private void AddModulCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (e.Parameter is BerichtObject.ModulDescriptor);
        }



        /// <summary>
        ///   Command, um die Modulgruppe zu löschen
        /// </summary>
        public static RoutedCommand RemoveGroupCommand = new RoutedCommand();

        /// <summary>
        ///   Execute Handler für das RemoveGroupCommand
        /// </summary>
        private void RemoveGroupCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Confirmation is asked only while the group still holds modules; an empty group goes
            // without asking.
            if (Group.Children.Count() == 0 || Msg.Show("Modulgruppe entfernen", "Modulgruppe wirklich entfernen?", "Beim entfernen der Modulgruppe werden auch alle darin enthaltenen Module entfernt.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                // The report keeps at least one group. With two or more groups this one is
                // removed; the last one is only cleared, and only if it holds modules, so an empty
                // last group keeps its name and Nulltext.
                if (Group.Report.Modulgruppen.Count() > 1)
                {
                    Group.Report.Remove(Group);
                }
                else
                {
                    if (Group.Children.Count() > 0)
                    {
                        Group.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// CanExecute-Handler für das RemoveGroupcommand
        /// </summary>
        private void RemoveGroupCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Removal is always offered; the Execute handler chooses between removing and
            // clearing.
            e.CanExecute = true;
        }

        private FrameworkElement _DragParent;
        /// <summary>
        /// Walks up the visual tree from this control to the Grid named ReportconfigGrid and caches
        /// it, so the control must sit inside that grid when this is first read. The preview is
        /// drawn over that grid, and drag positions are measured against it.
        /// </summary>
        private FrameworkElement DragParent
        {
            get
            {
                if (_DragParent == null)
                {
                    DependencyObject d = this;
                    while (!(d is Grid && ((Grid)d).Name == "ReportconfigGrid"))
                    {
                        d = System.Windows.Media.VisualTreeHelper.GetParent(d);
                    }
                    _DragParent = (FrameworkElement)d;
                }
                return _DragParent;
            }
        }

        DragDropPreview adorner;
        /// <summary>
        /// Set by a left press on this control; a drag starts only if the mouse then moves with the
        /// button still held.
        /// </summary>
        private bool MouseDownonme;

        private void MD(object sender, MouseButtonEventArgs e)
        {
            MouseDownonme = true;
        }

        private void DragStart(object sender, MouseEventArgs e)
        {
            if (MouseDownonme && e.LeftButton == MouseButtonState.Pressed)
            {
                FrameworkElement AllowDragDropParent = DragParent == null ? this : DragParent;

                // The grid must accept drops and raise drag-over while the drag runs, so the
                // preview follows the pointer outside this control too; its former AllowDrop is
                // restored afterwards.
                bool AllowDrop = AllowDragDropParent.AllowDrop;
                AllowDragDropParent.AllowDrop = true;
                AllowDragDropParent.PreviewDragOver += new DragEventHandler(Drag);

                // Create an adorner that follows the mouse	while dragging
                adorner = new DragDropPreview(this, AllowDragDropParent, PointToScreen(e.GetPosition(this))) { Opacity = .2 };

                // Create a Drag-Package with all relivant Information
                DataObject dragData = new DataObject(typeof(BerichtsmodulPresenter), this);

                // DoDragDrop blocks until the drop ends, so the cleanup below runs only after the
                // drop handler has done its work.
                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Move);

                AllowDragDropParent.PreviewDragOver -= new DragEventHandler(Drag);
                AllowDragDropParent.AllowDrop = AllowDrop;

                adorner.Destroy();
                adorner = null;
            }
            else
            {
                // A move without the button held clears the flag. A press made elsewhere and
                // dragged in therefore does not start a drag.
                MouseDownonme = false;
            }

        }

        /// <summary>
        /// Wird während des híneinziehens ausgeführt.
        /// </summary>
        /// <param name="sender">Der Host, an dem hineingezogen wird</param>
        /// <param name="e">DragContext</param>
        private void Drag(object sender, DragEventArgs e)
        {
            // The adorner exists only on the presenter that started the drag, so only that one
            // moves the preview; marking the event handled stops it from travelling on.
            if (adorner != null)
            {
                var p = e.GetPosition(DragParent == null ? this : DragParent);
                adorner.UpdatePosition(p);
                e.Handled = true;
            }
        }

        private void DragEndOnMe(object sender, DragEventArgs e)
        {
            // A dropped group is moved to this group's place in the report, unless it was dropped
            // on itself.
            if (e.Data.GetData(typeof(BerichtsmodulPresenter)) is BerichtsgroupPresenter)
            {
                BerichtsgroupPresenter mp = (BerichtsgroupPresenter)e.Data.GetData(typeof(BerichtsmodulPresenter));
                if (mp != this)
                {
                    Group.Report.Move(mp.Group, Group);
                }
            }
            else if (e.Data.GetData(typeof(BerichtsmodulPresenter)) is BerichtsmodulPresenter)
            {
                BerichtsmodulPresenter mp = (BerichtsmodulPresenter)e.Data.GetData(typeof(BerichtsmodulPresenter));
                Group.Move(mp.Modul);
            }
            // Handled so an enclosing element does not also act on the same drop.
            e.Handled = true;
        }

        void IDragDropSource.RaiseDraged(DragEventArgs e)
        {
        }

        /// <summary>
        /// Every part of the control accepts drops.
        /// </summary>
        public bool IsActiveDropTarget
        {
            get
            { // use, if ony some zone subelements are active drop targets 
                return true;
            }
        }

    }

}
