/*
 * Backs the page for one measure (Massnahme). It keeps three observable lists: outgoing events,
 * the measure's own events and the participants. CurrentModus picks which event list the view
 * shows, and a changed participant selection can switch that mode. The simulated current day lives
 * on the shared MassnahmeViewModel, so every property that reads it is raised by hand when it
 * changes. Before a reload the user is asked whether to keep unsent events and participants. On
 * close, the page releases the simulated customer numbers it reserved in the static UsedSimNr set
 * and empties its lists through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.ValueTypeClasses;
using BelveNor.Mvvm;
using BelveNor.Services;
using BelveNor.Services.PageNavigatorModule.Enumerations;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Tab;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.EmawSim.Wizards;

namespace BelveNor.EmawSim.ViewModels
{
    public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter>
    {
        /// <summary>
        /// Selection from before the last mode switch; ModusChanged puts it back when the newly
        /// shown list still contains it.
        /// </summary>
        private EmawEreignisViewModel SavedSelection;
        private CancellationTokenSource LastStarted;
        /// <summary>
        /// PageClosed detaches MassnahmeDayChanged from this instance and then clears the field.
        /// </summary>
        private MassnahmeViewModel _Massnahme;
        private bool _LoadEreignisseStarted = false;

        /// <summary>
        /// Any null along the chain leaves that part of the text empty, so the header never throws
        /// while the parameter is still unset.
        /// </summary>
        public string ToolTipHeader =>
            $"EMAW - Maßnahme: {PageParameter?.Massnahme?.Massnahme?.Massnahmenummer?.ToString(MrfFormat.MrfInteger)}/{PageParameter?.Massnahme?.Verfahrenszweig}";

        public Visibility CurrentDayNotSimulatedVisibility
        {
            // Shown only as a hint when simulation is off but the measure's GetCurrentDay() still
            // differs from today.
            get { return UseSimulatedCurrentDay || GetMassnahme().GetCurrentDay() == DateTime.Today ? Visibility.Collapsed : Visibility.Visible; }
        }

        public bool MessagesToReceive => PostausgangEreignisse.Any(Ereignis => Ereignis.Status == 11 || Ereignis.Status == 12);

        /// <summary>
        /// Requires participant mailbox mode, a measure that is not AGH, and a selected data set of
        /// the selected participant that allows sending.
        /// </summary>
        public bool CanSendMessage => CurrentModus == MassnahmePageModus.TeilnehmerPostfach && !IsAgh && SelectedTn?.SelectedData?.CanSendMessage == true;

        public Visibility CurrentDaySimulatedVisibility
        {
            get { return !UseSimulatedCurrentDay ? Visibility.Collapsed : Visibility.Visible;}
        }

        public string AnmeldungCaption => IsAgh ? "AGH-Anmeldung senden" : "Kontaktanmeldung senden";

        public Guid? MassnahmeCoSachId => PageParameter?.Massnahme?.Massnahme?.CoSachID;

        /// <summary>
        /// IsAgh also changes AnmeldungCaption and turns off CanSendMessage.
        /// </summary>
        public bool IsAgh => PageParameter?.Massnahme?.Verfahrenszweig == "06";

        public bool IsAsA => PageParameter?.Massnahme?.Verfahrenszweig == "10";

        public MassnahmeViewModel Massnahme => PageParameter?.Massnahme;

        public ObservableCollection<EmawEreignisViewModel> PostausgangEreignisse { get; } = new ObservableCollection<EmawEreignisViewModel>();

        public ObservableCollection<EmawEreignisViewModel> MassnahmeEreignisse { get; } = new ObservableCollection<EmawEreignisViewModel>();

        public ObservableCollection<TeilnehmerViewModel> Teilnehmer { get; } = new ObservableCollection<TeilnehmerViewModel>();

        public IEnumerable<EmawEreignisViewModel> EreignisseToShow
        {
            get
            {
                // Modes without a case, such as VerlaufsNachrichten, return null, so every caller
                // has to accept a null list.
                switch (CurrentModus)
                {
                    case MassnahmePageModus.Nachrichtenaustausch:
                        return PostausgangEreignisse;
                    case MassnahmePageModus.MassnahmePostfach:
                        return MassnahmeEreignisse;
                    case MassnahmePageModus.TeilnehmerPostfach:   
                        // Null when no participant or no data set of it is selected.
                        return SelectedTn?.SelectedData?.Ereignisse;
                }
                return null;
            }
        }

        public EmawEreignisViewModel SelectedEreignis
        {
            get { return GetValue<EmawEreignisViewModel>(); }
            // After the value is stored, SetValue calls EreignisChanged.
            set { SetValue(value, EreignisChanged); }
        }

        public SimpleCommand MultiEmawSendenCommand { get; }
        public SimpleCommand EmawSendenCommand { get; }
        public SimpleCommand DoProcessCommand { get; }
        public SimpleCommand DelEntryCommand { get; }

        public MassnahmePageModus CurrentModus
        {
            get { return GetValue<MassnahmePageModus>(); }
            // Every assignment runs ModusChanged with the new mode, so the selection is restored
            // and the dependent properties are raised.
            set { SetValue(value, _ => ModusChanged(value)); }
        }

        /// <summary>
        /// Starts true so that the first participant chosen opens the participant mailbox. When the
        /// selection is cleared, it records whether that mailbox was active. If the user had
        /// already left it, the next selection does not force it back.
        /// </summary>
        private bool WasTnSelected = true;

        public TeilnehmerViewModel SelectedTn
        {
            get { return GetValue<TeilnehmerViewModel>(); }
            set
            {
                SetValue(value);

                // A participant without a selected data set gets its first one, or null if it has
                // none.
                if (value != null && value.SelectedData == null)
                    value.SelectedData = value.Daten.FirstOrDefault();
                if (value != null && WasTnSelected)
                    CurrentModus = MassnahmePageModus.TeilnehmerPostfach;
                else if (value == null)
                {
                    WasTnSelected = CurrentModus == MassnahmePageModus.TeilnehmerPostfach;
                    // Without a participant, the page falls back to the message exchange if
                    // outgoing events exist, otherwise to message creation.
                    if (WasTnSelected)
                        CurrentModus = PostausgangEreignisse.Any() ? MassnahmePageModus.Nachrichtenaustausch : MassnahmePageModus.VerlaufsNachrichten;
                }
                // Raised on every assignment, even when the mode stays the same, because the title
                // and the shown events depend on the participant itself.
                RaisePropertyChanged(nameof(ModusTitel));
                TnDataChanged();
            }
        }

        public ICommand AddTnCommand { get; }

        public ICommand ReloadCommand { get; }

        public bool UseSimulatedCurrentDay
        {
            get => GetMassnahme().UseSimulatedCurrentDay;
            // The value lives on the measure and not in the property store, so all properties
            // derived from it are raised explicitly here.
            set { GetMassnahme().UseSimulatedCurrentDay = value; RaisePropertiesChanged(nameof(UseSimulatedCurrentDay), nameof(CurrentDaySimulatedVisibility), nameof(CurrentDayNotSimulatedVisibility), nameof(CurrentDay), nameof(CurrentDayUi)); RaisePossibleEreignisseChange(); }
        }

        public DateTime? CurrentDayUi
        {
            get => CurrentDay;
            set
            {
                // Picking today turns simulation off. Any other value, null included (null !=
                // Today), turns it on, but only a non-null value also moves CurrentDay.
                UseSimulatedCurrentDay = value != DateTime.Today;
                if (UseSimulatedCurrentDay && value.HasValue)
                    CurrentDay = value.Value;
            }
        }


        public DateTime CurrentDay
        {
            get => GetMassnahme().CurrentDay;
            // Setting the day does not switch simulation on; only CurrentDayUi does that.
            set { GetMassnahme().CurrentDay = value; RaisePossibleEreignisseChange(); RaisePropertyChanged(nameof(CurrentDayUi)); }
        }

        /// <summary>
        /// Guards DoProcessExecute against starting a second run.
        /// </summary>
        public bool ProcessRunning
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool SendQuittung
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool MoveMessages
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string ModusTitel
        {
            get {
                var tn = SelectedTn;
                switch (CurrentModus)
                {
                    case MassnahmePageModus.Nachrichtenaustausch:
                        return "Nachrichtenaustausch";
                    case MassnahmePageModus.VerlaufsNachrichten:
                        return "Nachrichten erstellen";
                    case MassnahmePageModus.TeilnehmerPostfach:
                        // This getter has a side effect: in participant mode without a participant
                        // it switches to VerlaufsNachrichten, which runs ModusChanged.
                        if (tn == null)
                        {
                            CurrentModus = MassnahmePageModus.VerlaufsNachrichten;
                            return "Nachrichten erstellen";
                        }
                        return tn.Name;
                }
                // Every mode without a case shows the page Title.
                return Title;
            }
        }

        public string EreignisUrl
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string LoginAccessToken
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public MassnahmePageViewModel(IPageTab Tab) : base(Tab)
        {
            var MWM = GetElement<IMainWindowManager>();
            // Subscribes to a static event so the shown token follows later logins.
            EmawSimModule.LoginTokenChanged += AccessTokenChanged;
            using (MWM.Log.Tracer(Tab))
            {
                EreignisUrl = EmptySelectionHtml;
                LoginAccessToken = EmawSimModule.LoginToken;

                AddTnCommand = new SimpleCommand(AddTn);
                ReloadCommand = new SimpleCommand(_ => ForceReload());
                // Enabled only when the parameter is an EreignisTyp with AnzahlSend above zero;
                // RaiseSendenChange triggers a new check.
                MultiEmawSendenCommand = new SimpleCommand(MultiEmawSendenExecute, Param => (Param as CreateEmawWizardHelper.EreignisTyp)?.AnzahlSend > 0);
                DelEntryCommand = new SimpleCommand(_ => DeleteEreignis(SelectedEreignis), _ => SelectedEreignis?.CanDelete == true);
                // Enabled only while outgoing events exist.
                DoProcessCommand = new SimpleCommand(DoProcessExecute, _ => PostausgangEreignisse.Any());
                EmawSendenCommand = new SimpleCommand(EmawSendenExecute, Param => Param != null);
                // Keeps MessageChanges informed of every change to the outgoing list; PageClosed
                // detaches it again.
                PostausgangEreignisse.CollectionChanged += MessageChanges;
            }
        }

        private void AccessTokenChanged(object sender, EmawSimModule.AccessTokenChangedEventArgs e)
        {
            LoginAccessToken = e.AccessToken;
        }

        internal void RaiseSendenChange()
        {
            using (Log.Tracer())
            {
                // Makes the command query CanExecute again, for example after send counts changed.
                MultiEmawSendenCommand.Update();
            }
        }

        private bool FirstLoad = true;

        internal void TnDataChanged()
        {
            using (Log.Tracer())
            {
                RaisePropertiesChanged(nameof(EreignisseToShow), nameof(CanSendMessage));
            }
        }

        public void TnLoaded()
        {
            using (Log.Tracer())
            {
                // A refresh is raised only when the possible events need no loading first.
                if (!PossibleEreignisseNeedsLoading)
                {
                    RaisePossibleEreignisseChange();
                    RaisePropertiesChanged(nameof(PossibleEreignisseNeedsLoading));
                }
            }
        }

        public override void PageClosed()
        {
            using (Log.Tracer())
            {
                // Cleared first so the mode reset in the SelectedTn setter still sees the
                // collections filled.
                SelectedTn = null;
                PostausgangEreignisse.CollectionChanged -= MessageChanges;
                if (_Massnahme != null)
                {
                    _Massnahme.PropertyChanged -= MassnahmeDayChanged;
                    _Massnahme = null;
                }

                // Yields the six digits after "999X" for simulated customer numbers whose data set
                // has no events or only events with DokumentId 0. For example, "999X012345" gives
                // "012345".
                IEnumerable<string> GetUsedSimNr(TeilnehmerViewModel tn)
                {
                    return tn.Daten.Where(d => d.Daten.Kundendaten.Kundennummer.StartsWith("999X") && (!d.Ereignisse.Any() || d.Ereignisse.All(e => e.DokumentId == 0)))
                        .Select(d => d.Daten.Kundendaten.Kundennummer.Substring(4, 6));
                }

                // Only participants with a negative Id give their numbers back to the static
                // UsedSimNr set, so NewKundenNr can hand them out again.
                foreach (var TN in Teilnehmer.Where(tn => tn.Id < 0))
                {
                    foreach (var Nr in GetUsedSimNr(TN).ToArray())
                        MassnahmeViewModel.UsedSimNr.Remove(Nr);
                }

                // The lists are emptied asynchronously on the UI thread, so they can still hold
                // items when PageClosed returns.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    PostausgangEreignisse.Clear();
                    MassnahmeEreignisse.Clear();
                    Teilnehmer.Clear();
                }));
                SavedSelection = null;
            }
        }

        /// <summary>
        /// Reserves a free six-digit simulated number in the static UsedSimNr set and returns it
        /// with the prefix "999X". nr is passed by ref so the caller can continue from the number
        /// just used.
        /// </summary>
        public string NewKundenNr(ref int nr)
        {
            using (var T = Log.Tracer(nr))
            {
                // Example: SimNr 1234 with 5 participants gives (234 * 1000 + 6) % 1000000 =
                // 234006.
                if (nr < 0)  // Wenn ein negativer Wert übergeben wird -> Neuer Bereich
                    nr = ((PageParameter.Massnahme.SimNr % 1000) * 1000 + Teilnehmer.Count + 1) % 1000000;
                // Skips forward past every number already reserved, including those taken by other
                // pages.
                while (nr < 1000000 && MassnahmeViewModel.UsedSimNr.Contains(nr.ToString("000000")))
                {
                    nr++;
                }
                if (nr >= 1000000)
                {
                    // When the scan passes 999999, it restarts at the start of this measure's
                    // block (234000 in the example) and scans to the top again. It throws if every
                    // number from there is taken.
                    nr = (PageParameter.Massnahme.SimNr % 1000) * 1000 % 1000000;
                    while (nr < 1000000 && MassnahmeViewModel.UsedSimNr.Contains(nr.ToString("000000")))
                        nr++;
                    if (nr >= 1000000)
                        throw new Exception("Kundennummern sind zu groß geworden!!!");
                }
                var NrString = nr.ToString("000000");
                MassnahmeViewModel.UsedSimNr.Add(NrString);
                return T.SetResult("999X" + NrString);
            }
        }

        /// <summary>
        /// Unlike the Massnahme property, this does not check PageParameter for null.
        /// </summary>
        public MassnahmeViewModel GetMassnahme() => PageParameter.Massnahme;

        public override bool CanChangeParameter(IPageParameter NewParameter)
        {
            // A new parameter is taken over only if it refers to an equal measure; otherwise it
            // needs a separate page.
            return NewParameter is MassnahmeParameter MP && MP.Massnahme.Equals(((MassnahmeParameter)GetParameter()).Massnahme);
        }

        public override Result<object, string> PrepareClose(CloseReason Reason)
        {
            // Counts participants with a data set that has ID 0, is not NewDaten and has either no
            // events or an event with DokumentId 0. PrepareClose uses this count to block closing.
            var tnCount = Teilnehmer.Count(tn => tn.Daten.Any(d => d.Daten.ID == 0 && !d.NewDaten && (d.Ereignisse.Any(e => e.DokumentId == 0) || !d.Ereignisse.Any())));
            var EreignisCount = PostausgangEreignisse.Count(tn => tn.DokumentId == 0);
            if (tnCount + EreignisCount <= 0)
                return true;                                          // Falls keine offenen Änderungen in Tn und Ereignissen vorliegen, wird einfach geschlossen.

            // Unsaved participants take priority; the event count is reported only when no
            // participant is pending.
            if (tnCount > 0)
            {
                return Result<object, string>.False(
                               $"Die Maßnahme enthält {tnCount.SelectCaseNz("einen Tn, der aktuell nicht gespeichert wird", "{} Tn, die aktuell nicht gespeichert werden")}.\n\nZum Speichern muss für jeden neuen Tn zumindest die Kontaktanmeldung erstellt und die Stapelverarbeitung durchgeführt werden.");
            }
            return Result<object, string>.False($"Die Maßnahme enthält {EreignisCount.SelectCaseNz("ein Ereignis, das aktuell nicht gespeichert wird", "{} Ereignisse, die aktuell nicht gespeichert werden")}.\n\nZum Speichern muss die Stapelverarbeitung durchgeführt werden.");
        }

        protected override void OnLoadStarting(MassnahmeParameter parameter, CancellationToken cancellationToken)
        {
            using (Log.Tracer(parameter, cancellationToken))
            {
                // Uses the same test for unsaved participants as PrepareClose.
                bool KeepTn = Teilnehmer.Any(tn => tn.Daten.Any(d => d.Daten.ID == 0 && !d.NewDaten && (d.Ereignisse.Any(e => e.DokumentId == 0) || !d.Ereignisse.Any())));
                bool KeepEreignisse = PostausgangEreignisse.Any(tn => tn.DokumentId == 0);

                // True only if unsent events exist and the dialog returns id5, which is also the
                // default button.
                parameter.KeepNewEreignisse = KeepEreignisse && 
                            EmawSimModule.Msg.Show("Aktualisieren", "Möglicher Datenverlust",
                            $"Sie haben Ereignisse erstellt, jedoch nicht durch die Stapelverarbeitung gesendet.<br />" +
                            $"Sollen diese Ereignisse verworfen werden?",
                            MsgService.MsgButtons.YesNo, MsgService.MsgIcon.Delete, DefaultButton: MsgService.MsgResult.id5) == MsgService.MsgResult.id5;
                // When events are kept, new participants are kept without a second question.
                // Otherwise the dialog is shown only if unsaved participants exist.
                parameter.KeepNewTn = KeepTn &&
                            (parameter.KeepNewEreignisse || 
                            EmawSimModule.Msg.Show("Aktualisieren", "Möglicher Datenverlust",
                            $"Sie haben Tn erstellt, jedoch keine Anmeldungen dazu generiert bzw. durch die Stapelverarbeitung gesendet. Sollen die neu erstellten, nicht gespeicherten Tn verworfen werden?",
                            MsgService.MsgButtons.YesNo, MsgService.MsgIcon.Delete, DefaultButton: MsgService.MsgResult.id5) == MsgService.MsgResult.id5);
            }
        }

        protected override void OnLoadCompleted(MassnahmeParameter parameter, CancellationToken cancellationToken)
        {
            using (Log.Tracer(parameter, cancellationToken))
            {
                // A load without outgoing events opens in message creation mode.
                if (!PostausgangEreignisse.Any())
                    CurrentModus = MassnahmePageModus.VerlaufsNachrichten;
            }
        }

        protected override void OnParameterChanged(MassnahmeParameter OldParameter, MassnahmeParameter NewParameter)
        {
            // Carries the simulated day from the old measure object over to the new one, so a
            // reload does not reset it.
            if (OldParameter != null && NewParameter != null)   // Beim allerersten Laden kommt kein Wert mit
                NewParameter.Massnahme.CurrentDay = OldParameter.Massnahme.CurrentDay;
            base.OnParameterChanged(OldParameter, NewParameter);
            // These properties read PageParameter, so they are raised after base has applied the
            // new parameter.
            RaisePropertiesChanged(nameof(Massnahme), nameof(ToolTipHeader), nameof(MassnahmeCoSachId), nameof(IsAgh), nameof(IsAsA), nameof(AnmeldungCaption));
        }

        void ModusChanged(MassnahmePageModus newModus)
        {
            // Captures the selection before it is replaced. It becomes the new SavedSelection, or
            // the old one is kept when nothing was selected.
            var newSelection = SelectedEreignis;
            // A null list counts as empty through "?? true", so the selection is cleared.
            if (!EreignisseToShow?.Any() ?? true)
                SelectedEreignis = null;
            else if (SavedSelection != null && EreignisseToShow.Contains(SavedSelection))
                SelectedEreignis = SavedSelection;
            SavedSelection = newSelection ?? SavedSelection;

            if (newModus == MassnahmePageModus.VerlaufsNachrichten)
                RaisePossibleEreignisseChange();

            RaisePropertiesChanged(nameof(ModusTitel), nameof(CanSendMessage), nameof(PossibleEreignisseNeedsLoading), nameof(PossibleEreignisse), nameof(EreignisseToShow));
        }

        void AddTn(object parameter)
        {
            using (Log.Tracer(parameter))
            {
                using (var wizard = new CreateTnWizard(this))
                {
                    // Possible events are refreshed only when the wizard was confirmed.
                    if (wizard.ShowDialog())
                        RaisePossibleEreignisseChange();
                }
            }
        }

        void DeleteEreignis(EmawEreignisViewModel Ereignis)
        {
            // Nothing is removed unless RevertEreignis succeeds.
            if (Ereignis.RevertEreignis())
            {
                if (Ereignis.Teilnahme != null)
                    Ereignis.Teilnahme.Ereignisse.Remove(Ereignis);
                else
                    MassnahmeEreignisse.Remove(Ereignis);
                // The outgoing list is changed under its own lock. Removing from it fires
                // MessageChanges and can disable DoProcessCommand.
                lock (PostausgangEreignisse)
                    PostausgangEreignisse.Remove(Ereignis);
                // The event this one refers to recomputes its answer options now that the reply is
                // gone.
                Ereignis.BezugEreignis?.UpdateAnswerPossibilities();
            }
        }

        void DoProcessExecute(object CommandParameter)
        {
            using (Log.Tracer(CommandParameter))
            {
                // A second call while a run is active is ignored.
                if (ProcessRunning)
                    return;

                ProcessRunning = true;
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    // Blocks the calling thread until DoProcessAsync finishes, with the wait
                    // cursor shown.
                    HelperFunctions.RunAsyncAsSync(DoProcessAsync);
                }
                finally
                {
                    ProcessRunning = false;
                    // The cursor is reset at ApplicationIdle priority so it stays on until pending
                    // UI work is done.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Func<Cursor>(() => Mouse.OverrideCursor = null));
                }
            }
        }
    }
}
