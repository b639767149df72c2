/*
 * Code-behind of a message view whose three routed commands open, print or delete an
 * EreignisseAnlagen attachment passed as the command parameter. Each handler first finds the
 * enclosing BasePage by walking up the tree, caches it in Page, and does nothing further when no
 * such ancestor exists. Deletion asks for confirmation and then removes the attachment both from
 * the emawMessageData in DataContext and from the page's db set.
 */
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Priletra.life.emawUi {
    /// <summary>
    /// Interaction logic for emawMessage.xaml
    /// </summary>
    public partial class emawMessage : System.Windows.Controls.UserControl {
        /// <summary>
        /// automatisch beim Drucken und Öffnen von Anlagen aktualliesiert
        /// </summary>
        private BasePage Page;
        public emawMessage() {
            InitializeComponent();
            // The bindings attach the command objects present at construction, so assigning a new
            // RoutedCommand to one of the properties later leaves its handlers bound to the old
            // one.
            this.CommandBindings.Add(new CommandBinding(AttachOpenCommand, AttachOpenCommandExecuted, AttachOpenCommandCanExecute));
            this.CommandBindings.Add(new CommandBinding(AttachPrintCommand, AttachPrintCommandExecuted, AttachPrintCommandCanExecute));
            this.CommandBindings.Add(new CommandBinding(AttachDelCommand, AttachDelCommandExecuted, AttachDelCommandCanExecute));
        }

        #region public Commands

        public RoutedCommand AttachOpenCommand { get; set; } = new RoutedCommand();
        public RoutedCommand AttachPrintCommand { get; set; } = new RoutedCommand();
        public RoutedCommand AttachDelCommand { get; set; } = new RoutedCommand();
        #endregion
       

        #region Command Implementation
        /// <summary>
        /// Öffnet die Anlage über OnlineDirectoryEntryFile
        /// </summary>
        private void AttachOpenCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            DependencyObject dep = this;
            var Anlage = (EreignisseAnlagen)e.Parameter;
            // The search runs only while Page is still null. It uses the visual parent where there
            // is one and the logical parent where the visual tree ends, until a BasePage or the
            // root is reached.
            if (Page == null) {
                while (dep != null && !(dep is BasePage)) {
                    var j = VisualTreeHelper.GetParent(dep);
                    if (j == null) dep = LogicalTreeHelper.GetParent(dep);
                    else dep = j;
                }

                if (dep != null) {
                    Page = (BasePage)dep;
                }
            }
            if (Page != null) {
                // The document's first metadata entry, or null if it has none, goes into LastMeta,
                // and Open also gets the main module's connection string.
                new OnlineDirectoryEntryFile() { File = Anlage.Dokument, LastMeta = Anlage.Dokument.Metadaten.FirstOrDefault(), DbConnectionString = MainModule.DbConnectionString }.Open();
            }
        }
        private void AttachOpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Each CanExecute handler enables its command only for an EreignisseAnlagen parameter,
            // so the casts in the Executed handlers get that type.
            e.CanExecute = e.Parameter is EreignisseAnlagen;
        }
        /// <summary>
        /// Druckt die Anlage über OnlineDirectoryEntryFile
        /// </summary>
        private void AttachPrintCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            DependencyObject dep = this;
            var Anlage = (EreignisseAnlagen)e.Parameter;
            if (Page == null) {
                while (dep != null && !(dep is BasePage)) {
                    var j = VisualTreeHelper.GetParent(dep);
                    if (j == null) dep = LogicalTreeHelper.GetParent(dep);
                    else dep = j;
                }

                if (dep != null) {
                    Page = (BasePage)dep;
                }
            }
            if (Page != null) {
                // This uses the same page lookup as opening, and the print object is given the
                // file and its first metadata entry.
                var File = new OnlineDirectoryEntryFile() { File = Anlage.Dokument, LastMeta = Anlage.Dokument.Metadaten.FirstOrDefault() };
                File.Print();
            }
        }
        private void AttachPrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = e.Parameter is EreignisseAnlagen;
        }
        private void AttachDelCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            var Anlage = (EreignisseAnlagen)e.Parameter;
            // The dialog defaults to No, so only an explicit Yes deletes, and nothing happens
            // before that answer.
            if (Msg.Show("Anlage löschen", "Sind Sie Sicher?", $"Soll die Anlage \"{Anlage.Bezeichnung}\" wirklich unwideruflich gelöscht werden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null) == MsgResult.Yes) {
                DependencyObject dep = this;
                if (Page == null) {
                    while (dep != null && !(dep is BasePage)) {
                        var j = VisualTreeHelper.GetParent(dep);
                        if (j == null) dep = LogicalTreeHelper.GetParent(dep);
                        else dep = j;
                    }

                    if (dep != null) {
                        Page = (BasePage)dep;
                    }
                }
                // Removal happens only when a BasePage was found. It removes first from the view
                // data, which requires DataContext to be an emawMessageData, and then from the
                // page's db.EreignisseAnlagen.
                if (Page != null) {
                    ((emawMessageData)DataContext).delAnlage(Anlage);
                    Page.db.EreignisseAnlagen.Remove(Anlage);
                }
            }
        }
        private void AttachDelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = e.Parameter is EreignisseAnlagen;
        }
        #endregion
    }
}
