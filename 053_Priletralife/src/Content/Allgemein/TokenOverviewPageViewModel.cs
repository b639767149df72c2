/*
 * Backs the token overview. It builds a Tokenizer for the active person, registration, order and
 * user, lists the available tokens in DisplayTokens, and resolves values for selected tokens on
 * demand. LoadData sets IsLoading and the busy state, rebuilds the tokenizer, then fills the list
 * asynchronously and clears both when done. Changing a filter flag reloads the list through
 * OnTokenFilterChanged. Before a tokenizer is used, ApplyReferences merges the edit panel's
 * reference data and the active ids into its context.
 */
using System.Linq;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Tokens;
using Priletra.life.Content.Allgemein.TokenizerControls;

namespace Priletra.life.Content.Allgemein
{
    public class TokenOverviewPageViewModel : ListDataItemsViewModel<TokenDisplayViewModel>
    {
        /// <summary>True while LoadData runs; the filter setters then only notify.</summary>
        private bool IsLoading;

        /// <summary>
        /// Set while the value command runs, so its CanExecute returns false. The handler resets it
        /// on both of its exit paths.
        /// </summary>
        bool _IsDetermineTokenValues;

        public Tokenizer Tokenizer { get; private set; }

        /// <summary>
        /// The initial filter comes from App.Settings.ShowEnhancedTokenList: Default gets its
        /// inverse and Enhanced its value. These SetValue calls pass no filter callback, so no load
        /// starts here.
        /// </summary>
        public TokenOverviewPageViewModel()
        {
            SetValue(!App.Settings.ShowEnhancedTokenList, nameof(ShowDefaultTokens));
            SetValue(App.Settings.ShowEnhancedTokenList, nameof(ShowEnhancedTokens));

            TokenTesterAutoHidden = true;
            TokenDisplayEditViewModel = new TokenDisplayEditViewModel(this);
            DetermineTokenValuesCommand = new RelayCommand(nameof(DetermineTokenValues), DetermineTokenValuesCommandExecuted, DetermineTokenValuesCommandCanExecute);
            ShowAllTokensCommand = new RelayCommand(nameof(ShowAllTokens), ShowAllTokensCommandExecuted, ShowAllTokensCommandCanExecute);
            ShowObsoleteTokensCommand = new RelayCommand(nameof(ShowObsoleteTokens), ShowObsoleteTokensCommandExecuted, ShowObsoleteTokensCommandCanExecute);
        }

        #region Filter

        public RelayCommand DetermineTokenValuesCommand { get; private set; }

        /// <summary>
        /// Each selected token that is expanded is preceded by its children, and children that are
        /// already selected are skipped. Example: selection [A (expanded, children A.x and A.y),
        /// A.y] gives [A.x, A, A.y].
        /// </summary>
        private void DetermineTokenValuesCommandExecuted()
        {
            _IsDetermineTokenValues = true;

            TokenDisplayViewModel[] SelectedTokenDisplayViewModels = SelectedItems.ToArray();
            List<TokenDisplayViewModel> TokenDisplayViewModels = new();
            foreach (TokenDisplayViewModel item in SelectedTokenDisplayViewModels)
            {
                if (item.IsExpanded) {
                    var AddTokenDisplayViewModels = DisplayTokens.Where(x => x.ParentTokenname == item.FullTokenname).ToArray();
                    foreach (var AddTokenDisplayViewModel in AddTokenDisplayViewModels)
                    {
                        if (!SelectedTokenDisplayViewModels.Contains(AddTokenDisplayViewModel)) {
                            TokenDisplayViewModels.Add(AddTokenDisplayViewModel);
                        }
                    }
                }

                TokenDisplayViewModels.Add(item);
            }

            // Above 500 tokens a warning is shown, and only a Cancel answer stops the run. Exactly
            // 500 goes ahead without asking.
            if (TokenDisplayViewModels.Count > 500)
            {
                if (Msg.Show("Platzhalter-Verzeichnis", "Abruf vieler Daten", $"Sie haben {TokenDisplayViewModels.Count} Platzhalter zur Werteermittlung ausgewählt.<br/><br/>Der Abruf vieler Daten führt zu erhöhter Last und langer Laufzeit. Überprüfen Sie, ob Sie den Abruf wirklich benötigen.<br/><br/>Der Abbruch wird empfohlen.", MsgButtons.AbortRetryIgnore, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                {
                    _IsDetermineTokenValues = false;
                    return;
                }
            }

            DetermineTokenValues(TokenDisplayViewModels);

            _IsDetermineTokenValues = false;
        }

        private bool DetermineTokenValuesCommandCanExecute()
        {
            // False while a run is in progress, and false for a null or empty selection.
            return !_IsDetermineTokenValues && (SelectedItems?.Any() ?? false);
        }

        public RelayCommand ShowAllTokensCommand { get; private set; }

        /// <summary>
        /// CanExecute allows this only while the flag is off, so the command can only switch the
        /// flag on. It is switched off through the other filter properties.
        /// </summary>
        private void ShowAllTokensCommandExecuted()
        {
            ShowAllTokens = !ShowAllTokens;
        }

        private bool ShowAllTokensCommandCanExecute()
        {
            return !ShowAllTokens;
        }

        public RelayCommand ShowObsoleteTokensCommand { get; private set; }

        private void ShowObsoleteTokensCommandExecuted()
        {
            ShowObsoleteTokens = !ShowObsoleteTokens;
        }

        private bool ShowObsoleteTokensCommandCanExecute()
        {
            return !ShowObsoleteTokens;
        }

        #endregion Filter

        #region Properties

        public IEnumerable<TokenDisplayViewModel> DisplayTokens
        {
            get { return GetValue<IEnumerable<TokenDisplayViewModel>>(nameof(DisplayTokens)); }
            set { SetValue(value, nameof(DisplayTokens)); }
        }

        public TokenDisplayEditViewModel TokenDisplayEditViewModel { get; }

        public bool ShowObsoleteTokens
        {
            get { return GetValue<bool>(nameof(ShowObsoleteTokens)); }
            set { SetValue(value, OnTokenFilterChanged, nameof(ShowObsoleteTokens)); }
        }

        /// <summary>
        /// The three flags ShowAllTokens, ShowDefaultTokens and ShowEnhancedTokens are kept
        /// mutually exclusive. Each setter adjusts the other two, then sets its own value last with
        /// OnTokenFilterChanged as callback. Example: ShowAllTokens = true gives Default false and
        /// Enhanced false; false gives Default true. While IsLoading is set, a setter only raises a
        /// change notification, and the stored value stays.
        /// </summary>
        public bool ShowAllTokens
        {
            get { return GetValue<bool>(nameof(ShowAllTokens)); }
            set
            {
                if (IsLoading)
                {
                    Changed(nameof(ShowAllTokens));
                }
                else
                {
                    SetValue(!value, nameof(ShowDefaultTokens));
                    SetValue(false, nameof(ShowEnhancedTokens));
                    SetValue(value, OnTokenFilterChanged, nameof(ShowAllTokens));
                }
            }
        }

        public bool ShowDefaultTokens
        {
            get { return GetValue<bool>(nameof(ShowDefaultTokens)); }
            set
            {
                if (IsLoading)
                {
                    Changed(nameof(ShowDefaultTokens));
                }
                else
                {
                    SetValue(false, nameof(ShowAllTokens));
                    SetValue(!value, nameof(ShowEnhancedTokens));
                    SetValue(value, OnTokenFilterChanged, nameof(ShowDefaultTokens));
                }
            }
        }

        public bool ShowEnhancedTokens
        {
            get { return GetValue<bool>(nameof(ShowEnhancedTokens)); }
            set
            {
                if (IsLoading)
                {
                    Changed(nameof(ShowEnhancedTokens));
                }
                else
                {
                    SetValue(false, nameof(ShowAllTokens));
                    SetValue(!value, nameof(ShowDefaultTokens));
                    SetValue(value, OnTokenFilterChanged, nameof(ShowEnhancedTokens));
                }
            }
        }

        /// <summary>
        /// Reloads the list and stores ShowEnhancedTokens in App.Settings, which the constructor
        /// reads to set the starting filter.
        /// </summary>
        private void OnTokenFilterChanged()
        {
            LoadData();

            App.Settings.ShowEnhancedTokenList = ShowEnhancedTokens;
        }

        public bool ShowValueColumn
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool TokenTesterAutoHidden
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The first four use null propagation, so they are null when there is no active person,
        /// registration or order. ApplyReferences adds only ids that have a value.
        /// </summary>
        public int? ActivePersonId => MainModule.TeilnehmerOperations?.Active?.ID;

        public DateTime? ActivePersonBirthday => MainModule.TeilnehmerOperations?.Active?.Data.Geburtsdatum;
       
        public int? ActiveTeilnahmeId => MainModule.TeilnehmerOperations?.GetActiveRegistration()?.ID;

        public int? ActiveAuftragId => AuftragContainer.AktivAuftrag?.ID;

        public int? ActiveUserId => MainModule.ActUser.UserId;

        #endregion Properties

        #region Data

        /// <summary>
        /// The load message is not used. The tokenizer is rebuilt synchronously here because the
        /// asynchronous part reads it.
        /// </summary>
        public override void LoadData(LoadEventMessage? data = null)
        {
            IsLoading = true;

            SetBusy("Platzhalter werden abgerufen...");

            InitializeTokenizer();

            LoadDataAsync();
        }

        /// <summary>
        /// Runs as async void, so LoadData returns before the tokens are listed. IsLoading and the
        /// busy state are cleared only after DisplayTokens has been replaced.
        /// </summary>
        private async void LoadDataAsync()
        {
            await InitializeDisplayTokensAsync();

            IsLoading = false;

            ClearBusy();
        }

        /// <summary>
        /// Nothing on this page is saved, so load and save requests always return true.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage? data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Resets the TokenManager, then creates a tokenizer for the active ids with errors
        /// reported in token values and applies the edit panel's references. It runs before every
        /// listing and every value run, so changes to the active context are picked up.
        /// </summary>
        internal void InitializeTokenizer()
        {
            TokenManager.Reset();

            Tokenizer = new Tokenizer(null, ActivePersonId, ActiveTeilnahmeId, null, null, ActiveAuftragId, null, ActiveUserId, null, null, null, null)
            {
                ReportErrorInTokenValue = true,
            };
            ApplyReferences(Tokenizer, TokenDisplayEditViewModel);
        }

        private async Task InitializeDisplayTokensAsync()
        {
            var Tokens = await Tokenizer.DetermineAvailableDisplayTokensAsync(ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens);
            // Each entry's Value is wrapped and the list is sorted by FullTokenname. ToArray fixes
            // the result so the projection is not re-run on each enumeration.
            DisplayTokens = Tokens.Select(x => new TokenDisplayViewModel(x.Value, this)).OrderBy(x => x.FullTokenname).ToArray();
        }

        /// <summary>
        /// Shows the value column, resolves all tokens in one tokenizer pass and writes the results
        /// back by index. This relies on exactly one result per token, in the same order.
        /// </summary>
        internal async void DetermineTokenValues(List<TokenDisplayViewModel> Tokens)
        {
            if (!ShowValueColumn)
            {
                ShowValueColumn = true;
            }
            string[] ReplacedResult = await GetReplacedTokensAsync(Tokens);

            int Index = 0;
            foreach (string item in ReplacedResult)
            {
                Tokens[Index].Value = item;
                Index += 1;
            }
        }

        private Task<string[]> GetReplacedTokensAsync(List<TokenDisplayViewModel> Tokens)
        {
            // Task.Run unwraps the inner task, so the returned task completes with the array once
            // the replacement has finished.
            return Task.Run(() =>
            {
                return GetReplacedTokens(Tokens);
            });
        }

        /// <summary>
        /// Joins the full names with character 31 (the ASCII unit separator), replaces the text and
        /// splits at the same character. Example: names A and B give "A", char 31, "B"; a result
        /// "1", char 31, "2" yields values 1 and 2.
        /// </summary>
        private async Task<string[]> GetReplacedTokens(List<TokenDisplayViewModel> Tokens)
        {
            InitializeTokenizer();
            string TokensText = string.Join($"{(char)31}", Tokens.Select(x => x.FullTokenname));
            var ReplaceResult = await ReplaceTokens(TokensText);

            return ReplaceResult.Split((char)31);
        }

        internal async Task<string> ReplaceTokens(string Text)
        {
            // References are reapplied on every call, so the edit panel's current settings are
            // used.
            ApplyReferences(Tokenizer, TokenDisplayEditViewModel);
            return await Tokenizer.ReplaceTokens(Text);
        }


        /// <summary>
        /// Copies the reference date, birthday and period from the panel. ReferenceId goes into
        /// ContextIds under ReferenceType when it is a non-zero int, a non-blank string or any
        /// other non-null object. Otherwise the panel's own ReferenceType is reset to None.
        /// </summary>
        private void ApplyReferences(Tokenizer tokenizer, TokenizerControls.ISupportsTokenizerReference reference)
        {
            tokenizer.SetReferenceDate(reference.ReferenceDate);
            tokenizer.SetReferenceBirthday(reference.ReferenceBirthday);
            tokenizer.SetReferencePeriod(reference.ReferencePeriodBegin, reference.ReferencePeriodEnd);

            if (reference.ReferenceId is int ReferenceIdAsInt && ReferenceIdAsInt != 0)
            {
                tokenizer.ContextIds.AddOrUpdate(reference.ReferenceType, ReferenceIdAsInt);
            }
            else if (reference.ReferenceId is string ReferenceIdAsString && !string.IsNullOrWhiteSpace(ReferenceIdAsString))
            {
                tokenizer.ContextIds.AddOrUpdate(reference.ReferenceType, ReferenceIdAsString);
            }
            else if (reference.ReferenceId is not null and not int and not string)
            {
                tokenizer.ContextIds.AddOrUpdate(reference.ReferenceType, reference.ReferenceId);
            }
            else
            {
                reference.ReferenceType = ReferenceType.None;
            }

            // Each active id fills its context type unless the panel's reference already uses that
            // type, so an explicit reference wins. Example: ReferenceType Auftrag with id 42 keeps
            // 42 and adds the active person, Teilnahme and user ids. An active person's birthday,
            // when known, replaces the reference birthday.
            if (reference.ReferenceType != ReferenceType.Person)
            {
                if (ActivePersonId.HasValue)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Person, ActivePersonId.Value);
                    if (ActivePersonBirthday.HasValue)
                    {
                        tokenizer.SetReferenceBirthday(ActivePersonBirthday.Value);
                    }
                }
            }
            if (reference.ReferenceType != ReferenceType.Teilnahme)
            {
                if (ActiveTeilnahmeId.HasValue)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Teilnahme, ActiveTeilnahmeId.Value);
                }
            }
            if (reference.ReferenceType != ReferenceType.Auftrag)
            {
                if (ActiveAuftragId.HasValue)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, ActiveAuftragId.Value);
                }
            }
            if (reference.ReferenceType != ReferenceType.Benutzer)
            {
                if (ActiveUserId.HasValue)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Benutzer, ActiveUserId.Value);
                }
            }
        }

        /// <summary>
        /// LoadData does not read the Refresh message, so this is a plain reload.
        /// </summary>
        public void StartRefreshTokenList()
        {
            LoadData(new LoadEventMessage(this, LoadReasons.Refresh));
        }


        #endregion Data
    }
}
