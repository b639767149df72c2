using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Priletra.Navigator;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using seltania.controlsWPF;

namespace Priletra.life
{
    /// <summary>
    /// The booking lists of the active order (BuchungslistenCommand): the chosen list's saved
    /// entries. BuchungslistenFactory calculates the entries of the order's service factors,
    /// compares them with the saved ones (new, corrected, cancelled) and books those chosen in the
    /// dialog; the preview calculates up to the order's end without comparing or booking.
    /// </summary>
    public partial class BuchungslistenPage : BasePage
    {
        private readonly int AuftragID = AuftragContainer.AktivAuftragID;
        // The factory calculates and saves through this context, on its own worker threads.
        private readonly QlDataContext db = ConnectionManager.NewDataContext(nameof(BuchungslistenPage));
        private readonly BuchungslistenFactory Factory;
        private Buchungsliste Liste;
        private Buchungsliste Ergebnis;

        public BuchungslistenPage()
        {
            InitializeComponent();
            Factory = new BuchungslistenFactory(db, AuftragID);
            BuchungenWindow.OkButtonClicked += (_, Window) => Factory.Save(Window);
        }

        // Rights of the active order's page, as the order's services (LeistungenPage [Auftrag]) and master data pages.
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Maßnahme;

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Maßnahme;

        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Schließen", BasePageCore.Icons.close);
            AddMenuItem(new RoutedEventHandler(Berechnen), "Buchungen berechnen", BasePageCore.Icons.CalcIcon);
            AddMenuItem(new RoutedEventHandler(Vorschau), "Vorschau bis zum Auftragsende", BasePageCore.Icons.view);
        }

        /// <summary>
        /// The order's booking lists with their saved entries, read on the worker; the lists are
        /// made on the UI thread, as they tell their views through the dispatcher.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            using var context = ConnectionManager.NewDataContext(nameof(BuchungslistenPage));
            return BuchungslistenFactory.Laden(context, AuftragID);
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null || Canceled)
                return false;
            ListenAuswahl.ItemsSource = ((Tuple<Buchungslisten, BuchungslistPosten[]>[])LoadedData).Select(y =>
            {
                var liste = new Buchungsliste { ID = y.Item1.ID, Bezeichnung = y.Item1.Bezeichnung, LeistungsartenIDs = y.Item1.Leistungsarten.Count == 0 ? null : y.Item1.Leistungsarten.Select(l => l.LeistungsartID).ToList() };
                foreach (var Posten in y.Item2)
                    liste.AddPosten(Posten);
                return liste;
            }).ToArray();
            ListenAuswahl.SelectedIndex = 0;
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Bookings are saved by the dialog; a running save is awaited.
            return !Factory.IsSaving;
        }

        private void ListenAuswahl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Liste != null)
                Liste.PropertyChanged -= Liste_PropertyChanged;
            Liste = ListenAuswahl.SelectedItem as Buchungsliste;
            if (Liste != null)
                Liste.PropertyChanged += Liste_PropertyChanged;
            PostenGrid.ItemsSource = Liste?.Liste;
            GesamtSumme.Text = Liste?.GesamtSumme.ToString("C");
        }

        private void Liste_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PostenGrid.ItemsSource = Liste.Liste;
            GesamtSumme.Text = Liste.GesamtSumme.ToString("C");
        }

        private void Berechnen(object sender, RoutedEventArgs e)
        {
            if (Liste == null)
            {
                Msg.Show("Buchungslisten", "Keine Buchungsliste", "Der Auftrag hat keine Buchungsliste, in die gebucht werden kann.", MsgButtons.OK, MsgIcons.Information);
                return;
            }
            BuchungenWindow.OkButtonVisibility = Visibility.Visible;
            Zeigen(Factory.Run(Liste));
        }

        private void Vorschau(object sender, RoutedEventArgs e)
        {
            // A preview has no list to book into.
            BuchungenWindow.OkButtonVisibility = Visibility.Collapsed;
            Zeigen(Factory.Run(null));
        }

        /// <summary>
        /// The factory fills the same result list on every run; the dialog follows it.
        /// </summary>
        private void Zeigen(Buchungsliste Ergebnisse)
        {
            if (Ergebnis == null)
                Ergebnisse.PropertyChanged += (_, _) => BuchungenGrid.ItemsSource = Ergebnisse.Liste;
            Ergebnis = Ergebnisse;
            BuchungenGrid.ItemsSource = Ergebnisse.Liste;
            BuchungenWindow.Show(EditDialogWindow.EditModes.Add);
        }

        protected override void Clear()
        {
            db.Dispose();
            base.Clear();
        }
    }
}
