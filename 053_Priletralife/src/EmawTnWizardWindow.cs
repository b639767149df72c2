using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Windows;

namespace Priletra.life
{
    /// <summary>
    /// Links the messages of a customer to a participant. EmawTnVM searches the candidates; the
    /// user picks one (none creates a new participant) and an enrolment, then confirms. The view
    /// is built here, as its XAML is not part of the program.
    /// </summary>
    public class EmawTnWizardWindow : ThemedWindow
    {
        public readonly EmawTnVM emawtn;

        public EmawTnWizardWindow(TeilnehmerEmawDaten EmawDaten, QlDataContext db, LoadEmawAuftrag Auftrag, ZeitraumType FörderZeitraum, DateTime Datum)
        {
            emawtn = new EmawTnVM { db = db, Auftrag = Auftrag, FörderZeitraum = FörderZeitraum, Datum = Datum };
            // Setting the data starts the search.
            emawtn.emawData = EmawDaten;
            Title = "EMAW-Nachrichten einem Teilnehmer zuordnen";
            Width = 600;
            Height = 450;
            DataContext = emawtn;
            var teilnehmer = new ListBox { DisplayMemberPath = "Name" };
            teilnehmer.SetBinding(ItemsControl.ItemsSourceProperty, nameof(EmawTnVM.Teilnehmer));
            teilnehmer.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(EmawTnVM.Selected)) { Mode = BindingMode.TwoWay });
            var auftrag = new ListBox { DisplayMemberPath = "Anzeigename" };
            auftrag.SetBinding(ItemsControl.ItemsSourceProperty, "Selected.Auftrag");
            auftrag.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(EmawTnVM.TVSelected)) { Mode = BindingMode.TwoWay });
            var text = new TextBlock { TextWrapping = TextWrapping.Wrap };
            text.SetBinding(TextBlock.TextProperty, nameof(EmawTnVM.DoString));
            var ok = new Button { Content = "Zuordnen", IsDefault = true };
            ok.Click += (_, _) => DialogResult = emawtn.Selected != null || emawtn.NewTn != null;
            var panel = new StackPanel();
            foreach (UIElement e in new UIElement[] { teilnehmer, auftrag, text, ok, new Button { Content = "Abbrechen", IsCancel = true } })
                panel.Children.Add(e);
            Content = panel;
            Closed += (_, _) => emawtn.DoStop();
        }

        public bool ProcessAll => emawtn.ProcessAll;
        public bool ProcessAnmeldungen => emawtn.ProcessAnmeldungen;
        public int? SelectedTvID => emawtn.TVSelected?.ID;
    }
}
