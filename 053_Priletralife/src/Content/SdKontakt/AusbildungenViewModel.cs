/*
 * Lists the training records (BerufsdatenAusbildungen) in which the navigated contact is the
 * training company, as AusbildungViewModel items ordered newest first. LoadData takes the
 * SdViewParams from NavigationParameter and awaits LoadDataAsync. LoadDataAsync opens its own
 * context, loads each record's Berufsdaten and Person with it, and skips soft-deleted rows. A save
 * is always requested, and SaveData runs SaveDataAsync synchronously between SetBusy and
 * ClearBusy.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Components.Basic.ValidationRuleEntityDictionary;
using Priletra.life.Infrastructure.Infrastructure.LoadQueueSystem.DataFlow;
using Priletra.life.Infrastructure.Infrastructure.PageNavigation.ViewModels;
using Priletra.life.Managers;
using Priletra.life.Modelle;
using Priletra.life.Reporting.Preview.Undo.ViewModels.GroupPages;
using Priletra.life.Reporting.Templates;
using Priletra.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.SdKontakt
{
    public class AusbildungenViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Assigned in LoadData; LoadDataAsync reads its KontaktId.
        /// </summary>
        private SdViewParams ReceivedParameters;

        public ObservableCollection<AusbildungViewModel> Ausbildungen
        {
            get => GetValue<ObservableCollection<AusbildungViewModel>>();
            set => SetValue(value);
        }
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }
        /// <summary>
        /// async void, so a load failure is not observed here; the busy state is still cleared.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            // nameof gives the literal text, so the message reads "Ausbildungen werden
            // geladen...".
            SetBusy(nameof(Ausbildungen)+" werden geladen...");
            // Direct cast; any navigation parameter that is not an SdViewParams throws here.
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
        private async Task LoadDataAsync()
        {
            var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
            try
            {
                // The include path built from nameof is "Berufsdaten.Person", so each record's
                // Berufsdaten and that Berufsdaten's Person load in the same query. Geloescht ==
                // false drops soft-deleted rows. Descending Zeitraum.Von puts a record starting in
                // 2021 ahead of one starting in 2018.
                var b = await db.BerufsdatenAusbildungen.Include(nameof(BerufsdatenAusbildungen.Berufsdaten) + "." +nameof(Berufsdaten.Person)).Where(x =>
                    x.TechDaten.Geloescht == false &&
                    x.AusbildungsbetriebID == ReceivedParameters.KontaktId).OrderByDescending(x=>x.Zeitraum.Von).ToArrayAsync();
                // Replaces the bound collection rather than changing the existing one.
                Ausbildungen = new ObservableCollection<AusbildungViewModel>(b.Select(x=>new AusbildungViewModel(x)));
            }
            finally
            {
                // Disposed in finally so the context is released even when the query fails.
                if (db != null) 
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Always true, so every save message reaches SaveData.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }
        public override bool SaveData(SaveEventMessage data)
        {
            SetBusy(nameof(Ausbildungen)+" werden gespeichert...");
            // Blocks the caller until SaveDataAsync completes.
            AsyncHelper.RunSync(SaveDataAsync);
            ClearBusy();
            return true;
        }
        private async Task SaveDataAsync()
        {
        }
    }
}
