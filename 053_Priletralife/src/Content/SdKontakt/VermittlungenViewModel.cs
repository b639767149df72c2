/*
 * Loads the placements whose Betrieb is the contact given in the navigation parameter and shows
 * them newest first. If a placement has no Status, the latest non-deleted follow-up entry for the
 * same participation history fills it in. Saving performs no work and reports success.
 */
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Ql.Connect.Collections;
using Ql.Connect.Collections.Datasource;
using Raldero.Infrastructure.Messages;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Raldero.Infrastructure;
using DevExpress.Mvvm.Native;

namespace Priletra.life.Content.SdKontakt
{
    class VermittlungenViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Taken from NavigationParameter each time LoadData runs; LoadDataAsync reads the
        /// KontaktId from it.
        /// </summary>
        SdViewParams ReceivedParameters;

        public ObservableCollection<VermittlungViewModel> Vermittlungen
        {
            get => GetValue<ObservableCollection<VermittlungViewModel>>();
            set => SetValue(value);
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Because the method is async void, the caller is not told when loading ends or whether it
        /// failed. The finally block still clears the busy state when the query throws.
        /// </summary>
        public async override void LoadData(LoadEventMessage data)
        {
            SetBusy("Dokumente werden geladen...");
            ReceivedParameters = (SdViewParams)NavigationParameter;

            try
            {
                await LoadDataAsync();
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Loads the matching Massnahmeergebnisse together with Teilnahmeverlauf and Teilnehmer,
        /// ordered by VermittlungWirksamAb descending.
        /// </summary>
        private async Task LoadDataAsync()
        {
            var db = ConnectionManager.NewDataContext();

            var vermittlungen = await db.Massnahmeergebnisse
                .Where(x => x.VermittlungBetriebID == ReceivedParameters.KontaktId)
                .Include(x => x.Teilnahmeverlauf.Teilnehmer)
                .OrderByDescending(x => x.VermittlungWirksamAb)
                .ToArrayAsync();

            // The ObservableCollection constructor enumerates the Select, so the per-item status
            // queries run here, on the same data context, one query for each item whose Status is
            // null.
            Vermittlungen = new(vermittlungen.Select(dbItem =>
            {
                var result = new VermittlungViewModel(dbItem);
                // Only a null Status is filled in. The newest non-deleted entry by GültigAb
                // supplies PostVermittlungsstatus; if there is none, FirstOrDefault leaves the
                // default value.
                result.Status ??= db.MaßnahmeergebnisseWeitereEntwicklung
                    .Where(x => x.TeilnahmeverlaufID == dbItem.TeilnahmeverlaufID && !x.TechDaten.Geloescht)
                    .OrderByDescending(x => x.GültigAb)
                    .Select(x => x.PostVermittlungsstatus)
                    .FirstOrDefault();
                return result;
            }));
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// SaveDataAsync has an empty body, so nothing is stored, and the method always returns
        /// true.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {
            SetBusy("Dokumente werden gespeichert...");

            SaveDataAsync();

            ClearBusy();
            return true;
        }

        private void SaveDataAsync()
        {
        }
    }
}
