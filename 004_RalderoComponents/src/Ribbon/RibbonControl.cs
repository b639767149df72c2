/*
 * Extends the DevExpress ribbon with a quick access toolbar customization menu. When that menu
 * opens, it appends a reset entry and one check item per DefaultQatCommands model. Toggling a
 * check item shows or hides the model's toolbar link, or inserts the model into
 * ToolbarItemLinksSource when no link exists yet. The reset entry clears toolbar customizations
 * and then runs the bound ResetToolbarCommand, and the ribbon popup menu has its
 * show-toolbar-above and below entries hidden.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using Raldero.Components.Commands;
using Raldero.Components.Ribbon.Customization;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Raldero.Components.Ribbon
{
    public class RibbonControl : DevExpress.Xpf.Ribbon.RibbonControl
    {
        /// <summary>
        /// Created on the first menu opening and reused after that; only a new link to it is added
        /// each time.
        /// </summary>
        private BarButtonItem ResetItem;

        public static readonly DependencyProperty DefaultQatCommandsProperty =
          DependencyProperty.Register("DefaultQatCommands", typeof(System.Collections.Generic.IEnumerable<RibbonCommandBase>), typeof(RibbonControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ResetToolbarCommandProperty =
          DependencyProperty.Register("ResetToolbarCommand", typeof(System.Windows.Input.ICommand), typeof(RibbonControl), new PropertyMetadata(null));

        public System.Collections.Generic.IEnumerable<RibbonCommandBase> DefaultQatCommands
        {
            get { return (System.Collections.Generic.IEnumerable<RibbonCommandBase>)GetValue(DefaultQatCommandsProperty); }
            set { SetValue(DefaultQatCommandsProperty, value); }
        }

        public System.Windows.Input.ICommand ResetToolbarCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ResetToolbarCommandProperty); }
            set { SetValue(ResetToolbarCommandProperty, value); }
        }

        public RibbonControl()
        {
            QatCommand = new RelayCommand(QuatCommandExecuted);
            QatResetCommand = new RelayCommand(QatResetCommandExecuted, QatResetCommandCanExecute);
            ToolbarCustomizationMenuShowing += RibbonControl_ToolbarCustomizationMenuShowing;
            // Hidden on every popup opening, so the toolbar position cannot be switched from that
            // menu.
            RibbonPopupMenuShowing += (_, _) => { ShowToolbarBelowRibbonMenuItem.IsVisible = false; ShowToolbarAboveRibbonMenuItem.IsVisible = false; };
        }

        private void RibbonControl_ToolbarCustomizationMenuShowing(object sender, ToolbarCustomizationMenuShowingEventArgs e)
        {
            if (ResetItem is null)
            {
                ResetItem = new BarButtonItem
                {
                    Content = "Schnellzugriffleiste auf Standard zurücksetzen",
                    Command = QatResetCommand,
                };
            }

            if (ResetItem is not null)
                e.Menu.Items.Add(ResetItem.CreateLink());


            e.Menu.Items.Add(new BarItemSeparator());

            // DefaultQatCommands must be set before the menu opens; an empty sequence adds only
            // the reset entry and the separator.
            foreach (var Item in DefaultQatCommands)
            {
                BarCheckItem qatItem = new BarCheckItem()
                {
                    Content = Item.Caption,
                    IsThreeState = false,
                    Command = QatCommand,
                    Tag = Item
                };
                // The check item passes itself along with the model, so the handler can read its
                // IsChecked state after the toggle.
                qatItem.CommandParameter = new object[] { qatItem, Item };

                // Checked when any visible toolbar link has this model as its item's DataContext.
                qatItem.IsChecked = ((BarItemLinkHolderBase)Toolbar).ItemLinks.Where(x => ((FrameworkContentElement)x.Item).DataContext == Item && x.IsVisible).Any();

                e.Menu.ItemLinks.Add(qatItem.CreateLink());
            }
        }

        /// <summary>
        /// Getter-only member that returns the base DefaultCategory unchanged.
        /// </summary>
        public new RibbonPageCategoryBase DefaultCategory { get { return base.DefaultCategory; } }

        public RelayCommand QatCommand;
        public RelayCommand QatResetCommand;

        private void QuatCommandExecuted(object obj)
        {
            // Expects the two-element array built in the menu handler: the check item first, then
            // the model.
            BarCheckItem qatItem = (BarCheckItem)((object[])obj)[0];
            var DataItem = (RibbonCommandBase)((object[])obj)[1];
            // SingleOrDefault assumes there is at most one toolbar link per model.
            var Link = ((BarItemLinkHolderBase)Toolbar).ItemLinks.Where(x => ((FrameworkContentElement)x.Item).DataContext == DataItem).SingleOrDefault();
            // An existing link is only shown or hidden. When no link exists, the model is inserted
            // at its DefaultQatCommands position, or at the end when the source holds fewer items,
            // which requires ToolbarItemLinksSource to be an
            // ObservableCollection<RibbonCommandBase>.
            if (Link is not null)
                Link.IsVisible = qatItem.IsChecked.GetValueOrDefault();
            else
                ((ObservableCollection<RibbonCommandBase>)ToolbarItemLinksSource).Insert(System.Math.Min(DefaultQatCommands.ToList().IndexOf(DataItem), ((ObservableCollection<RibbonCommandBase>)ToolbarItemLinksSource).Count), DataItem);
        }

        private bool QatResetCommandCanExecute(object Parameter)
        {
            // The reset entry is disabled while no ResetToolbarCommand is bound or while that
            // command refuses the parameter.
            return ResetToolbarCommand is not null && ResetToolbarCommand.CanExecute(Parameter);
        }

        private void QatResetCommandExecuted(object Parameter)
        {
            ILinksHolder ToolbarLinks = Toolbar;
            // The toolbar's user customizations are dropped before the bound command runs.
            ToolbarLinks.CustomizedItems.Clear();
            ResetToolbarCommand.Execute(Parameter);
        }
    }
}
