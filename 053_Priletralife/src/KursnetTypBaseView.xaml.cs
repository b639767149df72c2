/*
 * Code-behind for a WPF user control that edits keywords. When the keyword editor's value changes,
 * any plain strings in the new list become SuchwortViewModel entries. The cleaned list is then
 * handed to the AuftraegeKursnetPageViewModel in the DataContext, which serializes it.
 */
using DevExpress.Xpf.Editors;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetTypBaseView.xaml
    /// </summary>
    public partial class KursnetTypBaseView : UserControl
    {
        public KursnetTypBaseView()
        {
            InitializeComponent();
        }

        private void Suchworte_ProcessNewValue(DependencyObject sender, ProcessNewValueEventArgs e)
        {
            
        }

        private void Suchworte_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            var oldCollection = e.OldValue as List<object>;
            var newCollection = e.NewValue as List<object>;
            // Precondition: DataContext must be an AuftraegeKursnetPageViewModel, or this cast
            // throws.
            var contextView = (AuftraegeKursnetPageViewModel)this.DataContext;

            // Runs only for a non-null list that is a different instance from the old one.
            if (newCollection is not null && oldCollection != newCollection)
            {
                // ToArray materializes the new entries before AddRange; adding to the list while
                // enumerating it would throw. Example: ["Excel", vm(Word)] becomes ["Excel",
                // vm(Word), vm(Excel)].
                newCollection.AddRange(newCollection.OfType<string>().Select(x => new SuchwortViewModel(x)).ToArray());
                // Drops the raw strings and anything else that is not a SuchwortViewModel, so the
                // example ends as [vm(Word), vm(Excel)]. The editor's own list is changed in
                // place.
                newCollection.RemoveAll(x => !(x is SuchwortViewModel));
                contextView.Suchworte = newCollection.OfType<SuchwortViewModel>().ToList();
                contextView.SerializeSuchworte();
            }
        }
    }
}
