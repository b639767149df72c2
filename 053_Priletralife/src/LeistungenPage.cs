using Priletra.life.Managers;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Priletra.life.Classes;
using Priletra.life.Communication.Services;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.ResourcesProvider;
using Priletra.life.Services;
using System.Xml.Linq;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Navigation;
using Priletra.life.Sperren;
using Priletra.life.Types;
using Priletra.life.ViewModels;
using Priletra.life.Xml;
using CDM = Priletra.life.Communication.DataModel;
using CTL = Priletra.life.Security.ControlLocks;
using CTLH = Priletra.life.Security.ControlLocks.Helpers;
using DB = Priletra.connect.core.DatabaseHelpers;
using OL = Priletra.emaw.Lib.OptionListsManager;
using VIP = Priletra.life.VariantsInputProvider.DatabaseSets<Priletra.life.ViewModels.LeistungenViewModel, Priletra.life.Tokenizer.LeistungenParameterProvider>.CustomParameter;
using DevExpress.Xpf.Grid;
using System.Collections.Generic;
using NLog;
using System.Threading.Tasks;
using DevExpress.Xpf.RichEdit.Services;
using System.Windows.Input;
using Priletra.life.ReportingManagement;
using System.Linq;
using System.Windows.Markup;
using System.ComponentModel.Design.Serialization;
using WINIO = seltania.controlsWPF.EditDialogWindow.EditModes;
using System.Collections;
using System.Windows;
using QECO = Priletra.emaw.Core.Classes;

namespace Priletra.life
{
    public partial class LeistungenPage : BasePage, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Adds the services with the given IDs to the list. If exactly one survives the filter, it
        /// becomes current and opens for editing.
        /// </summary>
        private void LoadNewLeistungen(int[] CopyIDs)
        {
            // An empty ID array leaves the list and the view untouched.
            if (CopyIDs.Any())
            {
                bool EinzelnerEintrag;
                LeistungViewModel NeueLeistung = null;
                lock (db)
                {
                    // Skips services whose own record, participation, participant or linked order
                    // is marked deleted. Services with no order still load. Matching IDs can be
                    // dropped here, so fewer entries may come back than were asked for.
                    var NeueEintraege = db.Leistungen
                        .Where(x => x.TechDaten.Geloescht == false
                                    && x.Teilnahmeverlauf.TechDaten.Geloescht == false
                                    && x.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false
                                    && (x.Teilnahmeverlauf.AuftragID == null || x.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false)
                                    && CopyIDs.Contains(x.ID))
                        .Select(x => new
                        {
                            Leistung = x,
                            TnName = x.Teilnahmeverlauf.Teilnehmer.Name,
                            Status = x.Teilnahmeverlauf.Status,
                            Zeitraum = x.Teilnahmeverlauf.Zeitraum,
                            AuftragName = x.Teilnahmeverlauf.Auftrag.Anzeigename
                        })
                        .ToArraySafe();

                    foreach (var Eintrag in NeueEintraege)
                    {
                        NeueLeistung = new LeistungViewModel(Eintrag.Leistung, ViewModel.get_IstLbrAktiv(Eintrag.Leistung.TeilnahmeverlaufID.Value), false)
                        {
                            Parent = ViewModel,
                            Leistungsempfänger = LeistungViewModel.GetLeistungsEmpfänger(Eintrag.TnName, Eintrag.Status, Eintrag.Zeitraum, Eintrag.AuftragName)
                        };
                        // Outside group view every new entry is visible. In group view only
                        // entries in a visible group are.
                        NeueLeistung.IsVisible = !ViewModel.IsGroupView || ViewModel.IsInVisibleGroup(NeueLeistung);
                        ViewModel.Leistungen.Add(NeueLeistung);
                        NeueLeistung.LoadLeistungserbringerDisplayNameAsync();
                    }

                    // The check uses the filtered count, not CopyIDs. One requested ID that gets
                    // filtered out opens no editor.
                    EinzelnerEintrag = NeueEintraege.Length == 1;
                }

                // Raised once after all adds rather than once per entry.
                ViewModel.Changed("VisibleLeistungen");

                if (EinzelnerEintrag)
                {
                    ViewModel.CurrentLeistung = NeueLeistung;
                    LeistungEditWindow.Show(WINIO.Edit);
                }
            }
        }

        public void DeleteEntryCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedLeistungen?.Any() ?? false;
        }

        public async void DeleteEntryCommandExecuted(object sender, System.Windows.RoutedEventArgs e)
        {
            // The selection is copied before the await, so exactly the set passed to DeleteAsync
            // is removed, even if the selection changes meanwhile.
            LeistungViewModel[] EntriesToDelete = ViewModel.SelectedLeistungen.OfType<LeistungViewModel>().ToArray();

            // Rows leave the list only when DeleteAsync returns true. On false the list stays as
            // it was.
            if (await LeistungenManager.Instance.DeleteAsync(db, EntriesToDelete.Select(x => x.DbEntry).ToArray()))
            {
                foreach (LeistungViewModel Entry in EntriesToDelete)
                {
                    ViewModel.Leistungen.Remove(Entry);
                }
                ViewModel.Changed("VisibleLeistungen");
            }
        }

        public void ChangeEinheitCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The parameter is a collection carrying the target column and the unit key as a
            // string.
            IEnumerable Parameter = (IEnumerable)e.Parameter;
            e.CanExecute = Parameter != null && Parameter.OfType<GridColumn>().Any(x => x.Name.EndsWith("UnitColumn"));
        }

        public void ChangeEinheitCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            GridColumn Column = ((IEnumerable)e.Parameter).OfType<GridColumn>().FirstOrDefault();
            string Einheit = ((IEnumerable)e.Parameter).OfType<string>().FirstOrDefault();

            // Any total column switches all three total columns, so target, actual and total
            // always show the same unit.
            if (Column.Name.StartsWith("Gesamt"))
            {
                GridColumn[] Columns = new GridColumn[] { GesamtDauerSollUnitColumn, GesamtDauerIstUnitColumn, GesamtDauerUnitColumn };
                ChangeEinheit(Columns, Einheit);
                return;
            }

            ChangeEinheit(Column, Einheit);
        }

        private void ChangeEinheit(GridColumn[] Columns, string Einheit)
        {
            foreach (GridColumn Column in Columns)
            {
                ChangeEinheit(Column, Einheit);
            }
        }

        private void ChangeEinheit(GridColumn Column, string Einheit)
        {
            bool IstIst = Column.Name == "GesamtDauerIstUnitColumn";
            bool IstSoll = Column.Name == "GesamtDauerSollUnitColumn";
            // Field name is prefix + unit + suffix. For example, GesamtDauerIstUnitColumn with
            // "STUNDEN" becomes "GesamtDauerStundenIst", and a plain column with "UE" becomes
            // "DauerUE".
            string Prefix = (IstIst || IstSoll || Column.Name == "GesamtDauerUnitColumn" ? "Gesamt" : "") + "Dauer";

            switch (Einheit)
            {
                case "MINUTEN":
                    Column.FieldName = Prefix + "Minuten";
                    Column.EditSettings.DisplayFormat = "{0:N2} Min";
                    break;
                case "UE":
                    Column.FieldName = Prefix + "UE";
                    Column.EditSettings.DisplayFormat = "{0:N2} UE";
                    break;
                case "STUNDEN":
                    Column.FieldName = Prefix + "Stunden";
                    Column.EditSettings.DisplayFormat = "{0:N2} Std";
                    break;
                case "TAGE":
                    Column.FieldName = Prefix + "Tage";
                    Column.EditSettings.DisplayFormat = "{0:N2} Tage";
                    break;
                case "WOCHEN":
                    Column.FieldName = Prefix + "Wochen";
                    Column.EditSettings.DisplayFormat = "{0:N2} Wochen";
                    break;
                default:
                    // Any unit key other than the five handled here throws.
                    throw new NotImplementedException("Die Einheit " + Einheit + " ist nicht implementiert!");
            }

            // The Ist/Soll suffix must come after the switch, because the unit part sits in the
            // middle of the name.
            Column.FieldName += IstIst ? "Ist" : IstSoll ? "Soll" : "";
            // Stores the unit key on the column, whatever FieldName was chosen.
            Column.UnboundExpression = Einheit;
        }

        public void SendLBRCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Sending needs the default mode and exactly one participation, and that participation
            // must have the flag checked by get_IstLbrAktiv.
            e.CanExecute = ViewModel != null
                           && TvIDs != null
                           && ViewModel.Modus == default
                           && TvIDs.Count() == 1
                           && ViewModel.get_IstLbrAktiv(TvIDs.First())
                           && ViewModel.CanSend;
        }

        /// <summary>
        /// Looks in order: the active order's own entry, then the order's current location address,
        /// then the client company. Returns null if none of them has a value.
        /// </summary>
        private async Task<string> DetermineInstitutionskennzeichenAsync()
        {
            // The active registration must carry an order ID, or .Value throws.
            int ActAuftragId = TnData.ActiveRegistration.AuftragID.Value;

            // Values that are blank or only whitespace are excluded, so an empty result below
            // means nothing was found.
            IQueryable<Referenznummern> BaseQuery = db.Referenznummern.OfType<Referenznummern>()
                .Where(x => x.Art.EnumID == 28 && x.TechDaten.Geloescht == false && x.Wert != null && x.Wert.Trim() != string.Empty);

            string ReturnValue = await BaseQuery
                .Where(x => x.AuftragID.HasValue && x.AuftragID.Value == ActAuftragId)
                .Select(x => x.Wert)
                .FirstOrDefaultAsync();

            if (string.IsNullOrEmpty(ReturnValue))
            {
                int? AuftragStandortId = await AufträgeManager.GetCurrentStandortAddressId(ActAuftragId, null);
                // Without a current location address this step is skipped and the company lookup
                // runs next.
                if (AuftragStandortId.HasValue)
                {
                    ReturnValue = await BaseQuery
                        .Where(x => x.AdresseID.HasValue && x.AdresseID.Value == AuftragStandortId.Value)
                        .Select(x => x.Wert)
                        .FirstOrDefaultAsync();
                }
            }

            if (string.IsNullOrEmpty(ReturnValue))
            {
                ReturnValue = await BaseQuery
                    .Where(x => x.FirmaID.HasValue && x.FirmaID.Value == IdentityManager.ClientId)
                    .Select(x => x.Wert)
                    .FirstOrDefaultAsync();
            }

            return ReturnValue;
        }
    }
}
