/*
 * Lists the current client's active KursNet course entries, filtered by the selected KursNet
 * profile, and opens a selected entry in its own tab. LoadData marks the view busy and starts
 * LoadDataAsync without waiting for it. LoadDataAsync refills Items from the database, restores
 * the last profile saved in the settings, and then rebuilds FilteredItems through
 * OnKursNetProfileIdChanged. That method is also run whenever the profile changes, and it writes
 * the choice back to the settings. As a result, the filter and the stored setting stay in step.
 */
using Priletra.life.Kursnet;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Navigation;
using Priletra.openQcat.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life
{
    public class KursnetBildungsangebotViewModel : Raldero.Components.BaseClasses.ListDataItemsViewModel<KursModel>
    {
        #region Properties

        public Guid? KursNetProfileId
        {
            get => GetValue<Guid?>();
            set => SetValue(value, OnKursNetProfileIdChanged, nameof(KursNetProfileId));
        }

        /// <summary>
        /// Replaces FilteredItems with a new list. A null profile keeps only the courses with no
        /// profile, so it does not mean "show all". For example, with profile A selected, only the
        /// courses whose order configuration carries A are shown. The choice is then stored as a
        /// string, or cleared, so that the next load can restore it.
        /// </summary>
        private void OnKursNetProfileIdChanged()
        {
            if (KursNetProfileId == null)
            {
                FilteredItems = Items.Where(x => x.KursNetProfileId == null).ToList();
            }
            else
            {
                FilteredItems = Items.Where(x => x.KursNetProfileId != null && x.KursNetProfileId.Value == KursNetProfileId.Value).ToList();
            }

            if (KursNetProfileId != null)
            {
                App.Settings.LastSelectedKursnetAccount = KursNetProfileId.Value.ToString();
            }
            else
            {
                App.Settings.LastSelectedKursnetAccount = null;
            }
        }

        public List<KursModel> FilteredItems
        {
            get => GetValue<List<KursModel>>();
            set => SetValue(value, nameof(FilteredItems));
        }
        public KursnetBildungsangebotViewModel()
        {
            NavigateCommand = new RelayCommand(NavigateCommandExecuted, NavigateCommandCanExecute);
        }

        #endregion//Properties

        #region CommandProperties

        public RelayCommand NavigateCommand { get; private set; }

        #endregion//CommandProperties

        #region CommandMethods

        public AccountManager KursnetAccountManager { get; set; }

        /// <summary>
        /// The command can run only while a row is selected, because the execute step reads
        /// SelectedItem without a null check.
        /// </summary>
        private bool NavigateCommandCanExecute(object Arg)
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Opens AuftraegeKursnetPage in a new tab, titled "KURSNET " plus the order's display
        /// name, and passes the order ID as the page parameter.
        /// </summary>
        private void NavigateCommandExecuted(object Arg)
        {
            NavigationProvider.NavigateToPage<AuftraegeKursnetPage>("KURSNET " + SelectedItem.AuftragAnzeigename, Priletra.Navigator.PageManager.NewTabOption.NewTab, SelectedItem.AuftragID);
        }

        #endregion//CommandMethods

        public override void LoadData(LoadEventMessage data)
        {
            // The busy state is cleared when LoadDataAsync finishes, also after an exception.
            base.SetBusy("Bildungsangebote werden vom Server abgerufen...");

            LoadDataAsync();//fire async load without waiting for result
        }

        async void LoadDataAsync()
        {
            try
            {
                // Items is cleared first so that a repeated load does not append duplicate rows.
                Items.Clear();

                // The account list is loaded here because the profile restore below checks the
                // saved ID against KursnetAccountManager.Items.
                KursnetAccountManager.LoadData(null);

                await using (QlDataContext _DC = ConnectionManager.NewDataContext())
                {
                    // Keeps only the entries whose own record and parent order are neither
                    // archived nor deleted, that belong to the signed-in client, and whose order
                    // has KursNet enabled. The entries are sorted by the order's display name.
                    var query = _DC.AuftraegeKursNet.Where(x =>
                        x.Auftrag.TechDaten.Archiviert == false &&
                        x.Auftrag.TechDaten.Geloescht == false &&
                        x.Auftrag.MandantenID == IdentityManager.ClientId &&
                        x.TechDaten.Archiviert == false &&
                        x.TechDaten.Geloescht == false &&
                        x.Auftrag.Konfig.IsKursNetActive == true
                    )
                    .OrderBy(x => x.Auftrag.Anzeigename)
                    .Select(x => new
                    {
                        Kursdaten = x,
                        Auftrag = x.Auftrag,
                        Auftragstyp = x.Auftrag.Typ,
                        KursNetProfileId = x.Auftrag.Konfig.KursNetProfileId
                    });

                    // Flatten weil Übergabe an View: enumerating over query with options (MultipleActiveResultSets=true)
                    foreach (var K in await query.ToArrayAsync().ConfigureAwait(true))
                    {
                        // A null transfer status becomes 0 before the cast to Übermittlungsstatus.
                        Items.Add(new KursModel
                        {
                            AuftragAnzeigename = K.Auftrag.Anzeigename,
                            Status = (Übermittlungsstatus)(K.Kursdaten.Status ?? 0),
                            Auftragstyp = K.Auftragstyp.KürzelAnzeige,
                            Bezeichnung = K.Kursdaten.Kurstitel,
                            AuftragID = K.Kursdaten.AuftragID,
                            ID = K.Kursdaten.ID,
                            Zeitraum = K.Auftrag.Zeitraum,
                            KursNetProfileId = K.KursNetProfileId,
                            Version = K.Kursdaten.Version
                        });
                    }
                }

                // Guid.Parse throws on text that is not a GUID. The finally block still clears the
                // busy state in that case.
                if (!string.IsNullOrEmpty(App.Settings.LastSelectedKursnetAccount))
                {
                    Guid ParsedLastSelectedKursnetProfileID = Guid.Parse(App.Settings.LastSelectedKursnetAccount);
                    // A saved profile is applied only if that account still exists, so a removed
                    // account falls back to the current value.
                    if (KursnetAccountManager.Items.Any(x => x.ID == ParsedLastSelectedKursnetProfileID))
                    {
                        KursNetProfileId = ParsedLastSelectedKursnetProfileID;
                    }
                }

                // The filter is rebuilt explicitly here, because the property may not be assigned
                // above and FilteredItems must reflect the newly loaded Items.
                OnKursNetProfileIdChanged();
            }
            finally
            {
                base.ClearBusy();
            }
        }

        /// <summary>
        /// This view model persists nothing: both save hooks below report success without writing
        /// any data.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;//true = it's OK to fire the OnLoad method
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }
    }
}
