/*
 * Provides the eM@w mailbox page in its participant, measure and client kinds (the archive counts
 * as a client kind): its page name and title, its rights, and the loading, saving and printing of
 * its messages. It also counts open messages for the main window. LoadDataAsyncBegin and
 * LoadDataAsync share the LoadTnFromPersonenFilter flag, which RefreshData sets on a forced
 * refresh. _emawTnData, _visibleTn and _hiddenTn grow with each load so later loads can add
 * participations, and Clear resets them. EmawCountLoadClass supplies the rows that
 * EvaluateEmawStat and GetErrorCount count.
 */
namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Security;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Xpf.Grid;
    using Microsoft.Win32;
    using seltania.controlsWPF;
    using Raldero.Reporting.DataProviders.EntityDataProvider;
    using Raldero.Components.Threading;
    using Priletra.Navigator;
    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.emawUi;
    using Priletra.life.Managers.Permissions;
    using Priletra.life.Resources;

    using Strings = Priletra.life.Resources.Strings;
    using Raldero.Types;
    using Raldero.Types.Enums;
    using Raldero.Types.EventArguments;
    using Raldero.Components.GridControl;
    using Raldero.Components.Dialogs;
    using Priletra.connect.core;
    using Priletra.life.Content.Doku.Leistungserfassung.Int;
    using Priletra.life.Content.Doku.Leistungserfassung;
    using Priletra.life.Content.Doku.Int;
    using Priletra.life.Infrastructure;
    using Priletra.life.emawUi.Int;
    using Priletra.life.emawUi.Ui;

    public abstract partial class PostfachPageBase : BasePage
    {
        public Priletra.life.emawUi.EmawWizardWindow Wiz { get; set; }
        /// <summary>
        /// CollectInfo passes this document library for eM@w messages, opened on the main
        /// connection string, to emawMessageData to read a message's data.
        /// </summary>
        internal OnlineDokumentenBibliothek EmawLibrary = new("EmawVerlauflib", MainModule.DbConnectionString, "[intern] emaw_(EMAW-Nachrichten)", InterneBibliotheksarten.EmawVerlauf);

        /// <summary>
        /// Starts true. While it is set, LoadDataAsyncBegin empties the view and LoadDataAsync
        /// reads the participations of the person filter, then resets it. A forced RefreshData sets
        /// it again, so a plain reload only adds to what is loaded.
        /// </summary>
        private bool LoadTnFromPersonenFilter = true;

        /// <summary>
        /// The mailbox kind must be the first parameter, or ArgumentException is thrown. EmawArchiv
        /// gets its own title; any other kind is appended through ToString, so Mandant gives
        /// "EMAW-Verlauf Mandant".
        /// </summary>
        public static string GetTitle(params object[] Parameter)
        {
            if (Parameter == null || Parameter.Length == 0 || !(Parameter[0] is EmawPostfachPagetyp))
            throw new ArgumentException("The first parameter must be from type PostfachPagetyp");
            EmawPostfachPagetyp t = (EmawPostfachPagetyp)Parameter[0];
            if(t == EmawPostfachPagetyp.EmawArchiv)
                return "EMAW-Nachrichtenarchiv";
            return "EMAW-Verlauf " + t;
        }

        /// <summary>
        /// The name starts from emawPostfachPage and gets a suffix for the kind. Without a
        /// PostfachPageBase, the suffix comes from the first parameter: Auftrag gives
        /// "emawPostfachPage[Maßnahme]", and no parameters or an unlisted kind give the bare name.
        /// With a page, the view model flags decide: the participant mailbox has no suffix, and a
        /// page with none of the three flags counts as client.
        /// </summary>
        public static string GetPageName(object[] Parameter = null, BasePageCore Page = null)
        {
            string n = typeof(emawPostfachPage).Name;
            if(Page == null || !(Page is PostfachPageBase))
            {
                if(Parameter == null || !Parameter.Any())
                    return n;
                switch((EmawPostfachPagetyp)Parameter[0])
                {
                    case EmawPostfachPagetyp.Mandant:
                        return n + "[Mandant]";
                    case EmawPostfachPagetyp.Auftrag:
                        return n + "[Maßnahme]";
                    case EmawPostfachPagetyp.EmawArchiv:
                        return n + "[Archiv]";
                    default:
                        return n;
                }
            }
            PostfachPageBase basePage = (PostfachPageBase)Page;
            if(basePage.ViewModel.ShowTnPostfach)
                return n;
                if(basePage.ViewModel.ShowMnPostfach)
                return n + "[Maßnahme]";
                if(basePage.ViewModel.ShowArchiv)
                return n + "[Archiv]";
                return n + "[Mandant]";
        }

        /// <summary>
        /// Reverses GetPageName's suffixes: the measure suffix gives Auftrag, while both the client
        /// and archive suffixes give Mandant. The bare participant name gives TnEigene, or Mandant
        /// when RightsGuard is set.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            if(Pagename.EndsWith("[Mandant]"))
                return PageRightZuständigkeitart.Mandant;
                if(Pagename.EndsWith("[Maßnahme]"))
                return PageRightZuständigkeitart.Auftrag;
                if(Pagename.EndsWith("[Archiv]"))
                return PageRightZuständigkeitart.Mandant;
                       if (!RightsGuard)
                return PageRightZuständigkeitart.TnEigene;
                return PageRightZuständigkeitart.Mandant;
        }

        #region Routed Commands

        protected override void CantExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Allows only the delete, send and process commands, only in the participant mailbox
            // and only if an earlier check left CanExecute true. Every other command routed here
            // is switched off.
            e.CanExecute = e.CanExecute && ViewModel.ShowTnPostfach && new[] { DelEntryCommand, SendEntryCommand, DoEntryCommand }.Contains(e.Command);
        }

        #endregion

        #region Properties and Methods

        /// <summary>
        /// Unlike the static overload, this one returns TeilnehmerEinzeln for the participant
        /// mailbox; ChangeRights is not read.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            if(ViewModel.ShowTnPostfach)
                return PageRightZuständigkeitart.TeilnehmerEinzeln;
            if(ViewModel.ShowMnPostfach)
                return PageRightZuständigkeitart.Auftrag;
            return PageRightZuständigkeitart.Mandant;
        }

        protected override void Clear()
        {
            // The registration and filter handlers are removed only while the view model still
            // shows the participant mailbox.
            if (ViewModel != null)
            {
                if (ViewModel.ShowTnPostfach)
                {
                    MainModule.TeilnehmerOperations.ActiveRegistrationChanged -= ActiveRegistrationChanged;
                    TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= FilterChanged;
                }
            }

            // These caches are emptied because LoadDataAsync appends to them rather than replacing
            // them.
            _visibleTn = null;
            _hiddenTn = null;
            _emawTnData = null;
            _emawMnData = null;
            _McoSachIDs = null;
            _AktTnNoFilterEreignisse = null;
            _visibleCommands?.Clear();
            _visibleCommands = null;
            _hiddenCommands?.Clear();
            _hiddenCommands = null;
            base.Clear();
        }

        /// <summary>
        /// Only a change in participants triggers a forced reload, which rereads the filtered
        /// participations.
        /// </summary>
        internal void FilterChanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            if (e.TeilnehmerChanged)
                RefreshData(null, true);
        }

        /// <summary>
        /// CollectInfo fetches a name suffix only for messages of these kinds.
        /// </summary>
        private readonly IEnumerable<string> CollectingEreignistypen = new string[]{
                    "AGHAnforderungMassnahmebericht"
                ,   "AGHMassnahmebericht"
                ,   "AGHErledigungMassnahmebericht"
                ,   "AGHAnforderungMonatsabrechnung"
                ,   "AGHMonatsabrechnung"
                ,   "AGHBeanstandungMonatsabrechnung"
                ,   "AGHKorrekturMonatsabrechnung"
                ,   "AGHNeuAnforderungMonatsabrechnung"
                ,   "AGHNeuMonatsabrechnung"
                ,   "AGHNeuBeanstandungMonatsabrechnung"
                ,   "AGHNeuKorrekturMonatsabrechnung"
                ,   "AGHNeuMonatsabrechnungOhneBeanstandung"
                ,   "AGHNeuAuszahlungMonatsabrechnung"
                ,   "Anwesenheit"
                ,   "AnwesenheitMonat"
                ,   "WochenFehlzeit"
                ,   "Planung"
                ,   "Korrektur"
                };

        private readonly EreignisState[] NotArchivableEreignisStatus = new[] { EreignisState.Senden, EreignisState.Gesendet };

        /// <summary>
        /// Walks the tree recursively: a message gets the type and so do its sub-entries, and a
        /// group passes it to its items. Anything that is not an EmawEreignis is cast to EmawGroup,
        /// so only these two kinds may occur.
        /// </summary>
        private void SetType(IEnumerable<EmawObject> items, EmawEreignis.EreignissType toType)
        {
            foreach (var item in items)
            {
                if (item is EmawEreignis)
                {
                    ((EmawEreignis)item).Type = toType;
                    SetType(((EmawEreignis)item).SubEntrys, toType);
                }
                else
                {
                    SetType(((EmawGroup)item).SubItems, toType);
                }
            }
        }
        /// <summary>
        /// Assigns the order picked in the choose grid to the eM@w numbers held in the window's
        /// DataContext, which must be a Tuple whose second item holds them. It switches eM@w on for
        /// that order and then opens the measure mailbox. Nothing happens when that item or the
        /// grid's current item is null.
        /// </summary>
        internal void ChooseAuftrag()
        {
            var item = ((Tuple<LoadEmawEreignis, AuftraegeEmawNummern>)InternalAuftragChooseWindow.DataContext);
            AuftraegeEmawNummern anr = item.Item2;
            if (anr != null && InternalAuftragChooseGrid.CurrentItem != null)
            {
                // The order id is read from the anonymous row selected in the grid.
                int contractId = MainModule.GetIdFromAnonymousType(InternalAuftragChooseGrid.SelectedItem);
                anr.AuftragID = contractId;
                var drRegistration = db.AuftraegeEmawDaten.FirstOrDefault(x => x.AuftragID == contractId);
                // A missing eM@w record or one with EmawAktiv off needs the user's consent.
                // Answering No returns before anything is saved.
                if(drRegistration == null || !drRegistration.EmawAktiv)
                {
                    if (Msg.Show("Maßnahme auswählen", "EMAW nicht aktiv", "Bei dieser Maßnahme ist EMAW nicht aktiviert.<br/<br/>Soll die Maßnahme dennoch zugewiesen und EMAW aktiviert werden?"
                        , MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.No)
                            return;
                }
                // The order's configuration, if there is one, is flagged eM@w active. A missing
                // record is created with AutoSendAW, AutoSendFZ and EmawAktiv set and the
                // procedure branch taken from anr.
                var contractData = db.AuftraegeKonfig.FirstOrDefault(x => x.AuftragID == contractId);
                if(contractData != null)
                    contractData.IsEmawActive = true;
                if(drRegistration == null)
                {
                    drRegistration = new()
                    {
                        AuftragID = contractId,
                        AutoSendAW = true,
                        AutoSendFZ = true,
                        EmawAktiv = true,
                        Verfahrenszweig = anr.VerfahrenszweigNummer,
                    };
                    db.AuftraegeEmawDaten.Add(drRegistration);
                }
                // This save comes before the existence check below, so the order's eM@w settings
                // stay even when that check abandons the assignment.
                db.SaveChanges();
                // If numbers for this measure's CoSachID already exist, the window is closed, the
                // user is told and the page reloads with ForceRefresh. Otherwise the numbers are
                // written.
                if (!LoadAuftragEmawNummern.Any(db, anr.Massnahme.CoSachID.Value))
                {
                    // Messages of this measure move to measure level, and the view update starts
                    // before the numbers row is inserted.
                    foreach (var item2 in ViewModel.FlatDaten.Where(x => x.MassnahmeCoSachId.HasValue && x.MassnahmeCoSachId.Value == anr.Massnahme.CoSachID.Value).ToArray())
                        item2.Type = EmawEreignis.EreignissType.Massnahme;

                    ViewModel.StartUpdateView.Start(null, null);
                    LoadAuftragEmawNummern loadAuftragEmawNummern = new LoadAuftragEmawNummern()
                    {
                        AuftragID = contractId,
                        VerfahrenszweigNummer = anr.VerfahrenszweigNummer,
                        Status = anr.Status,
                        StatusText = anr.StatusText,
                        MassnahmeBezeichnung = anr.Massnahme.Bezeichnung,
                        MassnahmeCoSachID = anr.Massnahme.CoSachID,
                        MassnahmeLosNr = anr.Massnahme.LosNr,
                        MassnahmeLosLfdNr = anr.Massnahme.LosLfdNr,
                        MassnahmeVergabeNr = anr.Massnahme.VergabeNr,
                        MassnahmeAANr = anr.Massnahme.Massnahmenummer.AANr,
                        MassnahmeLfdNr = anr.Massnahme.Massnahmenummer.LfdNr,
                        MassnahmeQuelle = anr.Massnahme.Massnahmenummer.Quelle,
                        MassnahmeJahr = anr.Massnahme.Massnahmenummer.Jahr,
                        TraegerBezeichnungName = anr.Traeger.Bezeichnung.Name,
                        TraegerBezeichnungZusatz = anr.Traeger.Bezeichnung.Zusatz,
                        TraegerCoSachID = anr.Traeger.CoSachID,
                        TraegerTraegernummerAANr = anr.Traeger.Traegernummer.AANr,
                        TraegerTraegernummerLfdNr = anr.Traeger.Traegernummer.LfdNr,
                        TraegerTraegernummerQuelle = anr.Traeger.Traegernummer.Quelle
                    };
                    // The row is built from the chosen order id and the measure and carrier data
                    // of anr, then inserted through InsertSafe.
                    loadAuftragEmawNummern.InsertSafe(db);

                    // When another order is active, it is loaded first and the measure mailbox
                    // opens in the callback; otherwise the mailbox opens at once.
                    if (AuftragContainer.AktivAuftragID != contractId)
                    {
                        AuftragContainer.LoadAuftragThenAction(contractId, () =>
                        {
                            MainModule.NavigateTo(typeof(emawPostfachPage), new object[] { EmawPostfachPagetyp.Auftrag }, GetTitle(new object[] { EmawPostfachPagetyp.Auftrag }));
                        });
                    }
                    else
                    {
                        MainModule.NavigateTo(typeof(emawPostfachPage), new object[] { EmawPostfachPagetyp.Auftrag }, GetTitle(new object[] { EmawPostfachPagetyp.Auftrag }));
                    }
                    // Both DataContexts are cleared before closing so the window no longer holds
                    // the tuple.
                    InternalAuftragChooseGrid.DataContext = null;
                    InternalAuftragChooseWindow.DataContext = null;
                    InternalAuftragChooseWindow.Close();
                }
                else
                {
                    InternalAuftragChooseGrid.DataContext = null;
                    InternalAuftragChooseWindow.DataContext = null;
                    InternalAuftragChooseWindow.Close();
                    Msg.Show("EMAW-Massnahme zuweisen", "Vorgang abgebrochen.", "Die EMAW-Daten wurden inzwischen schon einem Auftrag hinzugefügt.<br />Der Programmbereich wird neu geladen.");
                    RefreshData(null, true);
                }
            }
        }
        /// <summary>
        /// Only clears the data of the grid and window; the window is not closed here.
        /// </summary>
        internal void ChooseAuftragCancel()
        {
            InternalAuftragChooseGrid.DataContext = null;
            InternalAuftragChooseWindow.DataContext = null;
        }

        /// <summary>
        /// Descends into groups and hands each message to the overload below; items of any other
        /// type are skipped.
        /// </summary>
        private void CollectInfo(IEnumerable<EmawObject> ereignisse)
        {
            foreach (var ereignis in ereignisse)
            {
                if (ereignis is EmawGroup)
                    CollectInfo(((EmawGroup)ereignis).SubItems);
                else if (ereignis is EmawEreignis)
                    CollectInfo((EmawEreignis)ereignis);
            }

        }
        /// <summary>
        /// For messages of a collecting kind that have data but no name suffix, the suffix is read
        /// through emawMessageData and the library. The change of Bezeichnung is then raised so the
        /// row shows the new text. Messages that already carry a suffix are not read again.
        /// </summary>
        private void CollectInfo(EmawEreignis ereignis)
        {
            if (ereignis.Data != null && string.IsNullOrEmpty(ereignis.Data.Namenszusatz) && CollectingEreignistypen.Contains(ereignis.Data.EreignisArt))
            {
                var data = new emawMessageData(ereignis.Data, EmawLibrary) { db = db }.getEmawData();
                ereignis.Data.Namenszusatz = data.NamenZusatz;
                ereignis.Changed("Bezeichnung");
            }
        }

        private static Func<EmawEreignis, bool> DoEntryEreignisFilter(bool DoEntryAgain)
        {
            // A message qualifies when rights allow processing: with DoEntryAgain it must allow
            // CanReProcess, without it CanProcess.
            return x => !x.DeniedProcess && ((DoEntryAgain && x.CanReProcess) || (!DoEntryAgain && x.CanProcess));
        }

        private Func<EmawEreignis, bool> DelEntryEreignisFilter()
        {
            // Both the message state and the rights must allow deletion, and its technical data
            // must not be deleted yet. x.Data must not be null.
            return x => x.CanDelete && !x.DeniedDelete
                        && !x.Data.TechDatenGeloescht;
        }

        private Func<EmawEreignis, bool> ArchiveEntryEreignisFilter(bool IsInArchive)
        {
            // With IsInArchive false, the filter picks messages whose CanArchive is true; with it
            // true, those whose CanArchive is false. A rights denial or deleted technical data
            // excludes a message either way.
            return x => !x.Data.TechDatenGeloescht
                        && !x.DeniedArchive
                        && ((x.CanArchive && !IsInArchive) || (!x.CanArchive & IsInArchive));
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.Close, Icons.Close);
            AddMenuItem(SignEntryCommand, EmawResources.SignEntry, Icons.Pencil);
            AddMenuItem(NewEntryCommand, EmawSendTypes.Mitteilung, EmawResources.SendNewEntry, Icons.Mail_new);
            AddMenuItem(CollectInfoCommand, EmawResources.CollectInfo, Icons.Entry);
            // The CoSachID menu item is added only when IsNewPageType is false.
            if(!IsNewPageType)
                AddMenuItem(ShowCoSachCommand, EmawResources.ShowCoSachId, Icons.Entry, false, IconColors.Color3, IconColors.Color7);
        }

        /// <summary>
        /// For each eM@w command, asks the rights manager which participations in Tn may run it
        /// under TnEigene responsibility. SetRights then looks up seven of these commands, so each
        /// must be in eMawCommands.
        /// </summary>
        private Dictionary<RoutedCommand, IEnumerable<int>> LoadRights(IEnumerable<TnZuständigkeitModel> Tn)
        {
            Dictionary<RoutedCommand, IEnumerable<int>> dict = new ();
            foreach(var cmd in eMawCommands)
                dict.Add(cmd, ((RightsGuard)MainWindow.PageManager.RightManager).get_GetTvIDsWhoCanExecuteCommand(nameof(emawPostfachPage), cmd.Name, Tn, PageRightZuständigkeitart.TnEigene).ToArray());
            return dict;
        }
        /// <summary>
        /// A right is denied when none of the customer's participations, matched by customer
        /// CoSachID in tnData, is allowed for that command. Example: a customer with TvIDs 5 and 8,
        /// where delete is allowed for {8}, gets DeniedDelete false; if delete is allowed for {} it
        /// gets true. A customer with no loaded participation is denied everything.
        /// </summary>
        private void SetRights(EmawEreignis emaw, Dictionary<RoutedCommand, IEnumerable<int>> dict, IEnumerable<LoadTnEmawData> tnData)
        {
            var tvids = tnData.Where(x => x.TeilnehmerCoSachId == emaw.Data.KundeCosachID).Select(x => x.TvID);
            emaw.DeniedProcess = !tvids.Intersect(dict[DoEntryCommand]).Any();
            emaw.DeniedSend = !tvids.Intersect(dict[SendEntryCommand]).Any();
            emaw.DeniedDelete = !tvids.Intersect(dict[DelEntryCommand]).Any();
            emaw.DeniedSign = !tvids.Intersect(dict[SignEntryCommand]).Any();
            emaw.DeniedAnswer = !tvids.Intersect(dict[AnswerCommand]).Any();
            emaw.DeniedShow = !tvids.Intersect(dict[ShowEntryCommand]).Any();
            emaw.DeniedArchive = !tvids.Intersect(dict[ArchiveEntryCommand]).Any();

        }

        public static void EvaluateEmawStat()
        {
            ErrorCount = 0;
            WaitCount = 0;
            UnsignedCount = 0;
            TODOCount = 0;
            using (var context = ConnectionManager.NewDataContext("EvaluateEmawStat"))
            {
                foreach (var obj in EmawCountLoadClass.LoadSafe(context))
                {
                    ErrorCount += obj.Fehler ? 1 : 0;
                    WaitCount += obj.Wait ? 1 : 0;
                    TODOCount += obj.Todo ? 1 : 0;
                    UnsignedCount += obj.Unsigned ? 1 : 0;
                }
            }           
        }

        /// <summary>
        /// Returns the cached error count at once. When no run is in progress and the last count is
        /// older than five seconds, it also starts a recount through RedirectToUiDispatcher,
        /// passing the client id as the argument.
        /// </summary>
        public static int GetErrorCount()
        {
            try
            {
                if (!GetErrorCountRunning)
                {
                    // Example: if the last count finished at time t, a call at t+4 s only returns
                    // the cache, while a call at t+6 s starts a new count. Before the first
                    // success, lastCount is null, so every call may count.
                    if (!lastCount.HasValue || lastCount.Value.AddMilliseconds(5000) < DateTime.Now)
                    {
                        // HasMandant lets the branch run once more after the client is closed,
                        // only to set HasMandant back to false without counting.
                        if (MainModule.ActMandant != null || HasMandant)
                        {
                            if (MainModule.ActMandant != null)
                            {
                                GetErrorCountRunning = true;
                                RedirectToUiDispatcher.Start((object obj) =>
                                {
                                    try
                                    {
                                        int er = 0;
                                        int bt = 0;
                                        int bn = 0;
                                        int tp = 0;
                                        HasMandant = true;
                                        using (var context = ConnectionManager.NewDataContext("GetErrorCount"))
                                        {
                                            // The client id travels back as the first array item,
                                            // so the result can be matched against the client open
                                            // when it arrives.
                                            int mandantId = Convert.ToInt32(obj);
                                            foreach (var count in EmawCountLoadClass.LoadSafe(context))
                                            {
                                                if (count.Fehler)
                                                    er++;
                                                if (count.Wait)
                                                    bt++;
                                                // Unlike EvaluateEmawStat, a row counts as unsigned
                                                // only if it is not also to do.
                                                if (count.Todo)
                                                    tp++;
                                                else if (count.Unsigned)
                                                    bn++;
                                            }
                                            return new int[] { mandantId, er, bt, bn, tp };
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception is returned as the result instead of
                                        // thrown; the second callback ignores anything that is not
                                        // an int array.
                                        return ex;
                                    }
                                }, (obj) =>
                                {
                                    // The running flag is cleared whatever the result, so a failed
                                    // count can be retried on the next call.
                                    GetErrorCountRunning = false;
                                    // The result is applied only if a client is still open and it
                                    // is the one that was counted. A stale result is dropped and
                                    // lastCount stays unchanged, so the next call counts again.
                                    if (obj is Int32[] && MainModule.ActMandant != null && ((Int32[])obj)[0] == Priletra.life.Identity.IdentityManager.ClientId)
                                    {
                                        lastCount = DateTime.Now;
                                        Int32[] res = (Int32[])obj;
                                        ErrorCount = res[1];
                                        WaitCount = res[2];
                                        UnsignedCount = res[3];
                                        TODOCount = res[4];
                                        var main = MainModule.GetMainWindow();
                                        // The main window is notified of each counter so its bound
                                        // displays refresh.
                                        main.UpdateProperty("EmawErrorCount");
                                        main.UpdateProperty("WaitCount");
                                        main.UpdateProperty("UnsignedCount");
                                        main.UpdateProperty("TODOCount");
                                    }
                                    if (MainModule.ActMandant == null)
                                        HasMandant = false;
                                }, Priletra.life.Identity.IdentityManager.ClientId);
                            }
                            else
                                HasMandant = false;
                        }
                    }
                }
                return ErrorCount;
            }
            catch (Exception)
            {
                // A failure in the synchronous part returns 0 instead of the cached count.
                return 0;
            }
        }
        /// <summary>
        /// Keeps the participant mailbox in step with the active participation. A missing one, or
        /// one without eM@w, clears the selection; the same one changes nothing. One whose data is
        /// already in LoadedTvIDs is simply selected; any other one triggers a non-forced reload
        /// that adds its data.
        /// </summary>
        internal void ActiveRegistrationChanged(object sender, PersonOperations.ActiveRegistrationChangedEventArgs e)
        {
            if (e.NewActiveRegistration == null || !e.NewActiveRegistration.EmawAktiv)
            {
                ViewModel.TvID = null;
                ViewModel.StartUpdateView.Start(null);
            }
            else if (ViewModel.TvID == e.NewActiveRegistration.ID)
            {
            }
            else
                if (ViewModel.LoadedTvIDs.ContainsKey(e.NewActiveRegistration.ID))
                {
                    ViewModel.TvID = e.NewActiveRegistration.ID;
                    ViewModel.StartUpdateView.Start(null);
                }
                else
                {
                    Init = true;
                    RefreshData(null, false);
                }
        }

        internal override void TNClosed(object sender, PersonOperations.ClosedEventArgs e)
        {
            // Only the selection is cleared; loaded data stays, so reopening the participant can
            // reuse it.
            ViewModel.TvID = null;
        }
        #endregion

        /// <summary>
        /// Repeats the save until it succeeds or the user gives up. It returns true on success,
        /// when Cancel skips saving, or on Ignore, and false on Cancel. Any other answer, such as
        /// Retry, runs the loop again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);
                try
                {
                    if (!Cancel)
                    {
                        // Distinct drops messages reached through more than one row, so each one's
                        // data is saved into the context once before a single SaveChanges.
                        foreach (var ereignis in ViewModel.FlatDaten.SelectMany(x => x.GetEreignisse()).Distinct().Select(x => x.Data).ToArray())
                        {
                            ereignis.Save(db);
                        }
                        db.SaveChanges();
                        // The Leistungen page is marked for reload only after a successful save.
                        MustReload<Content.Doku.Leistungserfassung.LeistungenPage>();
                    }
                    ViewModel.ClearBusy();
                    break;
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    var result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortIgnoreRetry, MsgIcons.Error, MsgResult.Cancel, ex);
                    switch (result)
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                    }
                 }
            }
            return true;
        }

        public override void Print(bool Preview, bool Design)
        {
            // The report gets the customer, measure and carrier navigation properties.
            EntityDataProvider.NavigationProperties liste = new EntityDataProvider.NavigationProperties("Nachrichten", "", null);
            liste.Add("Kunde");
            liste.Add("Maßnahme");
            liste.Add("Träger");

            Collection<EmawMessagePrintModel> Items = new Collection<EmawMessagePrintModel>();
            // Only messages are printed, not groups, each with its displayed Bezeichnung.
            foreach (var item in ViewModel.FilteredEreignisse.OfType<EmawEreignis>().ToArray())
                Items.Add(new EmawMessagePrintModel(item.Bezeichnung, item.Data));

            // The filter kind goes to the report as text and as two flags for the participant and
            // measure filters.
            var OtherProperties = new Dictionary<string, object>
                {
                      {"IstTnPostfach", (ViewModel.SelectedFilter.FilterType == EmawFilter.AktuellerTn) }
                    , {"IstMnPostfach", (ViewModel.SelectedFilter.FilterType == EmawFilter.AktuelleMaßnahme) }
                    , {"Filtertyp", ViewModel.SelectedFilter.FilterType.ToString() }
                };

            Print(PrintDocument.EmawKommunikationsliste, Items, liste, OtherProperties, Preview, Design);
        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error the user may retry, which returns false, or cancel, which clears the
            // busy state and returns true.
            if (Exception != null)
            {
                var result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);
                switch (result)
                {
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else if (!Canceled)
            {
                // After a load that was not cancelled, the view update starts, then the eM@w data
                // and report checks run.
                ViewModel.StartUpdateView.Start(null);
                ViewModel.Changed("ErrorPostfachVisibility");

                // LoadedData is the TvID that LoadDataAsync returned. It is null outside the
                // participant mailbox or without an active registration that has eM@w on.
                if (LoadedData != null)
                    CheckEmawDaten(Convert.ToInt32(LoadedData));

                CheckEmawBerichte();
            }
            return true;
        }

        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // A forced refresh makes the next load reread the filtered participations and start
            // from an empty view.
            if (ForceRefresh)
                LoadTnFromPersonenFilter = true;
            return base.RefreshData(Argument, ForceRefresh);
        }
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("EMAW-Daten werden abgerufen...", true);
            // Only a full reload empties the view model; otherwise newly loaded messages are added
            // to those already shown.
            if(LoadTnFromPersonenFilter)
                ViewModel.Clear();
            return true;
        }

        /// <summary>
        /// Loads the eM@w messages of the mailbox's kind into the view model: the participant's
        /// (after a full reload those of all filtered participations, else of the active one), the
        /// measure's, or all of the client (also the archived ones in the archive). Participant data
        /// the user may not see is left out; each message gets its level (participant, measure,
        /// client) and its rights. Returns the active registration on the participant mailbox, for
        /// LoadDataAsyncComplete to check its eM@w data.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            var Aktiv = ActiveRegistration;
            var Archiv = ViewModel.ShowArchiv;
            IEnumerable<LoadTnEmawData> TnDaten;
            Func<LoadEmawEreignis, EmawEreignis.EreignissType> Typ;
            var Daten = new List<LoadEmawEreignis>();
            int? TvID = null;
            // Database reads are done under dbLock.
            using (dbLock.EnterScope())
            {
                if (ViewModel.ShowTnPostfach)
                {
                    // The active registration counts only when its eM@w is on.
                    TvID = Aktiv?.EmawAktiv == true ? Aktiv.ID : null;
                    // Participations to fetch: those of the person filter on a full reload plus
                    // the active one, without duplicates and without any already in LoadedTvIDs.
                    // Example: the filter gives 3 and 4, the active one is 4, and 3 is already
                    // loaded, so only 4 is fetched.
                    var TvIDs = (LoadTnFromPersonenFilter ? TeilnehmerFilter.GetFilteredTvIDs() : []).Concat(TvID.HasValue ? new[] { TvID.Value } : []).Distinct()
                        .Where(x => !ViewModel.LoadedTvIDs.ContainsKey(x)).ToArray();
                    // An initial customer CoSachID takes precedence and loads that customer's
                    // data, ignoring the ids above.
                    TnDaten = ViewModel.InitialTnCosachId is Guid TnCoSach ? LoadTnEmawDataByCoSachId.LoadSafe(db, TnCoSach) : LoadTnEmawDataByTvIds.LoadSafe(db, TvIDs);
                    LoadTnFromPersonenFilter = false;
                    foreach (var Tv in TnDaten.GroupBy(x => x.TvID))
                        ViewModel.LoadedTvIDs[Tv.Key] = Tv.ToArray();
                    // Participant data accumulates over loads, so Typ also sees participations
                    // loaded earlier.
                    _emawTnData = (_emawTnData ?? []).Concat(TnDaten).ToArray();
                    // A message is on participant level when some loaded participation matches
                    // both its customer and its measure. Otherwise, including when either id is
                    // missing, it is on measure level.
                    Typ = x => x.KundeCosachID.HasValue && x.MassnahmeCosachID.HasValue && _emawTnData.Any(tn => tn.MassnahmeCoSachId == x.MassnahmeCosachID.Value && tn.TeilnehmerCoSachId == x.KundeCosachID.Value)
                        ? EmawEreignis.EreignissType.Teilnehmer : EmawEreignis.EreignissType.Massnahme;
                }
                else if (ViewModel.ShowMnPostfach)
                {
                    // Uses the initial measure CoSachID if one is given, otherwise the order of
                    // the active registration. With neither, the lists stay empty and no order or
                    // measure is set.
                    _emawMnData = ViewModel.InitialMnCosachId is Guid MnCoSach ? LoadAuftragEmawNr.LoadSafe(db).Where(x => x.MassnahmeCoSachId == MnCoSach).ToArray()
                        : Aktiv?.AuftragID is int AuftragID ? LoadAuftragEmawNrByAuftragID.LoadSafe(db, AuftragID).ToArray() : [];
                    _McoSachIDs = _emawMnData.Select(x => x.MassnahmeCoSachId).Distinct().ToArray();
                    ViewModel.MassnahmeCoSachIDs = _McoSachIDs;
                    ViewModel.AuftragID = _emawMnData.FirstOrDefault()?.AuftragID;
                    ViewModel.Auftrag = _emawMnData.FirstOrDefault()?.Anzeigename;
                    // In this mailbox participant data is replaced on each load rather than
                    // accumulated.
                    TnDaten = _emawTnData = LoadTnEmawDataByMassnahmeCoSachIDs.LoadSafe(db, _McoSachIDs).ToArray();
                    // Messages of these measures are loaded here through the without-customer
                    // query; messages of customers follow after the rights check.
                    Daten.AddRange(LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIds.LoadSafe(db, _McoSachIDs, false, Archiv));
                    // A measure outside this mailbox gives client level, a measure with no loaded
                    // participation gives measure level, and any other gives participant level.
                    Typ = x => !x.MassnahmeCosachID.HasValue || !_McoSachIDs.Contains(x.MassnahmeCosachID.Value) ? EmawEreignis.EreignissType.Mandant
                        : !_emawTnData.Any(y => y.MassnahmeCoSachId == x.MassnahmeCosachID.Value) ? EmawEreignis.EreignissType.Massnahme : EmawEreignis.EreignissType.Teilnehmer;
                }
                else
                {
                    // The client mailbox loads every order and participation the queries return.
                    _emawMnData = LoadAuftragEmawNr.LoadSafe(db).ToArray();
                    _McoSachIDs = _emawMnData.Select(x => x.MassnahmeCoSachId).Distinct().ToArray();
                    TnDaten = _emawTnData = LoadTnEmawData.LoadSafe(db).ToArray();
                    // Sichtbar holds the measures whose order row is flagged visible; only these
                    // can reach measure level.
                    var Sichtbar = _emawMnData.Where(x => x.Sichtbar).Select(x => x.MassnahmeCoSachId).ToHashSet();
                    // Participant level needs a participation among _visibleTn that matches the
                    // message's measure and customer. Typ is only called after _visibleTn is set
                    // below.
                    Typ = x => x.KundeCosachID.HasValue && x.MassnahmeCosachID.HasValue && _visibleTn.Any(tn => _emawTnData.Any(y => y.TvID == tn.TnvId && y.MassnahmeCoSachId == x.MassnahmeCosachID.Value && y.TeilnehmerCoSachId == x.KundeCosachID.Value))
                        ? EmawEreignis.EreignissType.Teilnehmer
                        : x.MassnahmeCosachID.HasValue && Sichtbar.Contains(x.MassnahmeCosachID.Value) ? EmawEreignis.EreignissType.Massnahme : EmawEreignis.EreignissType.Mandant;
                }
            }
            // A cancelled load returns null before any message is added.
            if (worker.CancellationPending) return null;

            // The participations the user may see, and the rights of the commands on them.
            var Modelle = TnDaten.Select(x => new TnZuständigkeitModel { TnId = x.TnID, TnvId = x.TvID, AuftragId = x.AuftragID, AuftragstypId = x.AuftragsTypID }).ToArray();
            // Asks the rights manager which participations the user may view the page for.
            var Erlaubt = ((RightsGuard)MainWindow.PageManager.RightManager).get_GetTvIDsWhoCanViewPage(nameof(emawPostfachPage), Modelle, PageRightZuständigkeitart.TnEigene).ToArray();
            // Both lists grow across loads. TnvId is read with Value, so each loaded row must have
            // a TvID.
            _visibleTn = (_visibleTn ?? []).Concat(Modelle.Where(x => Erlaubt.Contains(x.TnvId.Value))).ToArray();
            _hiddenTn = (_hiddenTn ?? []).Concat(Modelle.Where(x => !Erlaubt.Contains(x.TnvId.Value))).ToArray();
            // Command rights are recomputed over all visible participations so far.
            _visibleCommands = LoadRights(_visibleTn);
            var SichtbareTn = TnDaten.Where(x => Erlaubt.Contains(x.TvID)).ToArray();
            // The message queries take customer CoSachIDs as strings.
            var TnCoSachIDs = SichtbareTn.Select(x => x.TeilnehmerCoSachId.ToString()).Distinct().ToArray();

            using (dbLock.EnterScope())
            {
                // The participant and measure mailboxes load only messages of visible customers,
                // and skip the query when there are none. The client mailbox loads all messages
                // except those of customers seen only through hidden participations; Except keeps
                // a customer who also has a visible participation.
                if (ViewModel.ShowTnPostfach || ViewModel.ShowMnPostfach)
                    Daten.AddRange(TnCoSachIDs.Any() ? LoadEmawEreignisByTnCoSachIds.LoadSafe(db, TnCoSachIDs, false, Archiv) : []);
                else
                    Daten.AddRange(LoadEmawEreignisExceptTnCoSachIds.LoadSafe(db, TnDaten.Where(x => !Erlaubt.Contains(x.TvID)).Select(x => x.TeilnehmerCoSachId.ToString()).Except(TnCoSachIDs).Distinct().ToArray(), false, Archiv));
            }

            // Messages of a participation, order or person that is deleted or no longer active on
            // eM@w are marked as such.
            bool Gelöscht(LoadEmawEreignis x) => x.KundeCosachID.HasValue && !_emawTnData.Any(y => y.Sichtbar && y.TeilnehmerCoSachId == x.KundeCosachID.Value);
            // Rows sharing an EreignisID keep only the first one. The rest are split by Gelöscht,
            // so each CreateEreignisse call gets one deleted flag. Example: rows 7, 7 and 9, where
            // only 9's customer lacks a visible participation, give the groups {7} with false and
            // {9} with true.
            foreach (var Gruppe in Daten.GroupBy(x => x.EreignisID).Select(x => x.First()).GroupBy(Gelöscht))
                foreach (var Ereignis in CreateEreignisse(worker, Gruppe, _visibleCommands, Gruppe.Key, Typ, SichtbareTn))
                    ViewModel.AddEreignis(Ereignis);
            if (worker.CancellationPending) return null;

            // Only the participant mailbox selects a participation in the view model.
            if (ViewModel.ShowTnPostfach)
                ViewModel.TvID = TvID;
            return TvID;
        }
    }

    /// <summary>
    /// One row per live, unarchived eM@w event of the client, flagged for the mailbox counters
    /// (status codes of Raldero.Types.Enums.EreignisStatus): refused by the BA (NOK), sent and
    /// waiting for the receipt (SENT), received and not processed yet (Recieved, Readed), and with
    /// an unsigned attachment.
    /// </summary>
    [FROM(EMAW.Ereignisse)]
    [WHERE(EMAW.Ereignisse, "MandantID = ", " @p0 ", " AND ", EMAW.Ereignisse, "TechDatenGeloescht", " = 0 ", " AND ", EMAW.Ereignisse, "TechDatenArchiviert", " = 0 ")]
    public class EmawCountLoadClass : LoadClassBase
    {
        [COLUMN("convert(bit, CASE WHEN EMAW.Ereignisse.Status = 14 THEN 1 ELSE 0 END)")]
        public bool Fehler { get; set; }

        [COLUMN("convert(bit, CASE WHEN EMAW.Ereignisse.Status = 12 THEN 1 ELSE 0 END)")]
        public bool Wait { get; set; }

        [COLUMN("convert(bit, CASE WHEN EMAW.Ereignisse.Status IN (0, 1) THEN 1 ELSE 0 END)")]
        public bool Todo { get; set; }

        /// <summary>
        /// True when the event has at least one attachment whose Signiert is null or 0; an event
        /// without attachments is not counted.
        /// </summary>
        [COLUMN("convert(bit, CASE WHEN EXISTS (SELECT * FROM EMAW.EreignisseAnlagen WHERE EreignisEreignisID = EMAW.Ereignisse.EreignisID AND (Signiert IS NULL OR Signiert = 0)) THEN 1 ELSE 0 END)")]
        public bool Unsigned { get; set; }

        public static IEnumerable<EmawCountLoadClass> LoadSafe(QlDataContext db)
            => QlDataContext.ExecuteFunction(db, x => Load<EmawCountLoadClass>(x, [MainModule.ActMandant?.ID ?? 0]));
    }
}
