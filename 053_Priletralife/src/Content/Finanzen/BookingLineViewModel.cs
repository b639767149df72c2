/*
 * Drives the single entry line used to add, edit or view one booking. Keyboard commands move focus
 * through the fields in a fixed order, and they also set debit or credit. Typed dates and account
 * texts are parsed or resolved through an account search dialog. A confirmed line is handed to
 * listeners through the OperationExecute event with an Add or Edit operation. Focus is requested
 * by toggling HasFocus flags. Parent supplies permissions, navigation and the current booking
 * batch. The Mode property decides the caption and whether confirming counts as adding or editing.
 */
using DevExpress.Mvvm;
using Raldero.Components.Behaviors;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;
using static Raldero.Components.Dialogs.Msg;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Finanzen
{
    public class BookingLineViewModel
        : BookingViewModel
    {
        /// <summary>
        /// Button definitions reused by every account search dialog. StartResolvingAccountText
        /// tells the user's choice apart by comparing the result against these instances.
        /// </summary>
        private readonly UICommand OkDialogCommand;
        private readonly UICommand CancelDialogCommand;

        public BookingLineViewModel() :
            this(null)
        { }

        public BookingLineViewModel(BookingBatchViewModel Batch) :
            this(Batch, null)
        { }

        /// <summary>
        /// The shorter constructors chain here with null batch and/or null database item. All
        /// commands and dialog buttons are built once per line.
        /// </summary>
        public BookingLineViewModel(BookingBatchViewModel Batch, Buchungen DbItem) :
            base(Batch, DbItem)
        {
            OperationCommand = new RelayCommand<string>
                (OperationCommandExecuted, OperationCommandCanExecute);
            KeyCommand = new RelayCommand<SpecialKeyParameter>(KeyCommandExecuted, KeyCommandCanExecute);
            StartSelectAccount = new RelayCommand<string>(StartSelectAccountExecuted);
            // OK is the default button and Cancel the cancel button of the account dialog.
            OkDialogCommand = new UICommand()
            {
                Id = MessageResult.OK,
                Caption = "Über_nehmen",
                IsCancel = false,
                IsDefault = true,
            };
            CancelDialogCommand = new UICommand()
            {
                Id = MessageResult.Cancel,
                Caption = "Abbre_chen",
                IsCancel = true,
                IsDefault = false,
            };
        }

        /// <summary>
        /// Maps the revenue type to the SH marker: Soll becomes "S", Haben becomes "H", and any
        /// other value becomes "-".
        /// </summary>
        private void SetRevenueType(RevenueType Type)
        {
            switch (Type)
            {
                case RevenueType.Soll:
                    SH = "S";
                    break;
                case RevenueType.Haben:
                    SH = "H";
                    break;
                default:
                    SH = "-";
                    break;
            }
        }

        #region OperationCommand

        public RelayCommand<string> OperationCommand { get; private set; }

        /// <summary>
        /// Confirm needs parent permission to edit or add, plus the four required values checked by
        /// IsRapidlyValid. Empty is always allowed. Unknown arguments disable the command.
        /// </summary>
        private bool OperationCommandCanExecute(string Argument)
        {
            switch (Argument)
            {
                case "Confirm":
                    return ((Parent.CanEditBooking || Parent.CanAddBooking) && IsRapidlyValid());
                case "Empty":
                    return true;
                default:
                    return false;
            }
        }
        private void OperationCommandExecuted(string Argument)
        {
            switch (Argument)
            {
                case "Confirm":
                    ConfirmBooking();
                    break;
                // Clears the line but keeps account, date and currency data, then asks the parent
                // to start a new booking.
                case "Empty":
                    ClearLine(true);
                    Parent.StartAddBooking();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region KeyCommand

        /// <summary>
        /// The plus key on the revenue field marks the amount as credit (Haben) and moves on to the
        /// counter account. From the other fields it jumps straight to the booking text, and on the
        /// booking text it confirms the line.
        /// </summary>
        private void ProcessAddKey(BookingLineField SourceField)
        {
            switch (SourceField)
            {
                case BookingLineField.Revenue:
                    SetRevenueType(RevenueType.Haben);
                    HasFocusCounterAccount = !HasFocusCounterAccount;
                    break;
                case BookingLineField.CounterAccount:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.VoucherField1:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.VoucherField2:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.BookingDateText:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.Account:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.CostCenter:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.BookingText:
                    OperationCommand.Execute("Confirm");
                    break;
                default:
                    throw new NotImplementedException($"The source field '{SourceField}' is not handled with Substract key.");
            }
        }
        /// <summary>
        /// The minus key on the revenue field marks the amount as debit (Soll) and moves forward.
        /// From every other field it steps back one field in the entry order. For example, pressing
        /// minus on CostCenter focuses Account.
        /// </summary>
        private void ProcessSubtractKey(BookingLineField SourceField)
        {
            switch (SourceField)
            {
                case BookingLineField.Revenue:
                    SetRevenueType(RevenueType.Soll);
                    HasFocusCounterAccount = !HasFocusCounterAccount;
                    break;
                case BookingLineField.CounterAccount:
                    HasFocusRevenue = !HasFocusRevenue;
                    break;
                case BookingLineField.VoucherField1:
                    HasFocusCounterAccount = !HasFocusCounterAccount;
                    break;
                case BookingLineField.VoucherField2:
                    HasFocusVoucherField1 = !HasFocusVoucherField1;
                    break;
                case BookingLineField.BookingDateText:
                    HasFocusVoucherField2 = !HasFocusVoucherField2;
                    break;
                case BookingLineField.Account:
                    HasFocusBookingDateText = !HasFocusBookingDateText;
                    break;
                case BookingLineField.CostCenter:
                    HasFocusAccount = !HasFocusAccount;
                    break;
                case BookingLineField.BookingText:
                    HasFocusCostCenter = !HasFocusCostCenter;
                    break;
                default:
                    throw new NotImplementedException($"The source field '{SourceField}' is not handled with Substract key.");
            }
        }
        /// <summary>
        /// Return walks forward through Revenue, CounterAccount, VoucherField1, VoucherField2,
        /// BookingDateText, Account, CostCenter and BookingText, defaulting the revenue to debit
        /// when it leaves Revenue. On the booking text it confirms the line.
        /// </summary>
        private void ProcessReturnKey(BookingLineField SourceField)
        {
            switch (SourceField)
            {
                case BookingLineField.Revenue:
                    SetRevenueType(RevenueType.Soll);
                    HasFocusCounterAccount = !HasFocusCounterAccount;
                    break;
                case BookingLineField.CounterAccount:
                    HasFocusVoucherField1 = !HasFocusVoucherField1;
                    break;
                case BookingLineField.VoucherField1:
                    HasFocusVoucherField2 = !HasFocusVoucherField2;
                    break;
                case BookingLineField.VoucherField2:
                    HasFocusBookingDateText = !HasFocusBookingDateText;
                    break;
                case BookingLineField.BookingDateText:
                    HasFocusAccount = !HasFocusAccount;
                    break;
                case BookingLineField.Account:
                    HasFocusCostCenter = !HasFocusCostCenter;
                    break;
                case BookingLineField.CostCenter:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.BookingText:
                    OperationCommand.Execute("Confirm");
                    break;
                default:
                    throw new NotImplementedException($"The source field '{SourceField}' is not handled with Return key.");
            }
        }
        /// <summary>
        /// Tab follows the same forward order as Return, but from BookingText it wraps back to
        /// Revenue instead of confirming.
        /// </summary>
        private void ProcessTabKey(BookingLineField SourceField)
        {
            switch (SourceField)
            {
                case BookingLineField.Revenue:
                    SetRevenueType(RevenueType.Soll);
                    HasFocusCounterAccount = !HasFocusCounterAccount;
                    break;
                case BookingLineField.CounterAccount:
                    HasFocusVoucherField1 = !HasFocusVoucherField1;
                    break;
                case BookingLineField.VoucherField1:
                    HasFocusVoucherField2 = !HasFocusVoucherField2;
                    break;
                case BookingLineField.VoucherField2:
                    HasFocusBookingDateText = !HasFocusBookingDateText;
                    break;
                case BookingLineField.BookingDateText:
                    HasFocusAccount = !HasFocusAccount;
                    break;
                case BookingLineField.Account:
                    HasFocusCostCenter = !HasFocusCostCenter;
                    break;
                case BookingLineField.CostCenter:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.BookingText:
                    HasFocusRevenue = !HasFocusRevenue;
                    break;
                default:
                    throw new NotImplementedException($"The source field '{SourceField}' is not handled with Return key.");
            }
        }
        /// <summary>
        /// End jumps to the booking text from any field between CounterAccount and CostCenter.
        /// Revenue and BookingText are not handled and throw.
        /// </summary>
        private void ProcessEndKey(BookingLineField SourceField)
        {
            switch (SourceField)
            {
                case BookingLineField.CounterAccount:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.VoucherField1:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.VoucherField2:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.BookingDateText:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.Account:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                case BookingLineField.CostCenter:
                    HasFocusBookingText = !HasFocusBookingText;
                    break;
                default:
                    throw new NotImplementedException($"The source field '{SourceField}' is not handled with Return key.");
            }
        }

        public RelayCommand<SpecialKeyParameter> KeyCommand { get; private set; }

        private bool KeyCommandCanExecute(SpecialKeyParameter Argument) => true;

        /// <summary>
        /// The key parameter must carry a BookingLineField, because it is cast directly. Keys
        /// without a case throw, as do fields a handler does not cover.
        /// </summary>
        private void KeyCommandExecuted(SpecialKeyParameter Argument)
        {
            switch (Argument.Key)
            {
                case Key.Tab:
                    ProcessTabKey((BookingLineField)Argument.Parameter);
                    break;
                case Key.Return:
                    ProcessReturnKey((BookingLineField)Argument.Parameter);
                    break;
                case Key.Add:
                case Key.OemPlus:
                    ProcessAddKey((BookingLineField)Argument.Parameter);
                    break;
                case Key.Subtract:
                    ProcessSubtractKey((BookingLineField)Argument.Parameter);
                    break;
                case Key.End:
                    ProcessEndKey((BookingLineField)Argument.Parameter);
                    break;
                default:
                    throw new NotImplementedException($"The key '{Argument.Key}' is associated, but not handled.");
            }
        }

        #endregion

        public event OperationExecuteEventHandler OperationExecute;
        public delegate void OperationExecuteEventHandler(object sender, OperationExecuteEventArgs e);
        /// <summary>
        /// Listeners receive the line as its base booking type. Add mode reports Operation.Add,
        /// while Edit and View modes both report Operation.Edit.
        /// </summary>
        private void ConfirmBooking()
        {
            OperationExecute?.Invoke(this,
                new OperationExecuteEventArgs()
                {
                    Booking = this.AsBase<BookingLineViewModel, BookingViewModel>(),
                    Operation = Mode == BookingLineModes.Add ?
                    Operation.Add : Operation.Edit
                });
        }

        /// <summary>
        /// Booking content is always cleared. When PrepareNextBooking is true, account, date,
        /// currency code, currency factor and fiscal year are kept so the next entry can reuse
        /// them. The parent's current booking is reset in both cases.
        /// </summary>
        internal void ClearLine(bool PrepareNextBooking)
        {
            OriginalItem = null;
            Umsatz = null;
            Gegenkonto = null;
            BelegID = null;
            Belegfeld1 = null;
            Belegfeld2 = null;
            Buchungsschlüssel = null;
            BuchungsstapelID = 0;
            Buchungstext = null;
            FirmaID = null;
            HerkunftID = null;
            ID = 0;
            Kostenstelle = null;
            Kostenträger = null;
            PersonID = null;
            SH = null;
            TechDaten = null;
            if (!PrepareNextBooking)
            {
                Konto = null;
                Datum = null;
                WKZ = null;
                WKZBasisFaktor = 0;
                WirtschaftsjahrID = 0;
            }
            Parent.CurrentBooking = null;
            // Switching to Add runs ModeChanged, which already moves focus to the revenue field.
            // Only when the line is already in Add mode is focus requested here, so focus moves
            // once either way.
            if (Mode != BookingLineModes.Add)
                Mode = BookingLineModes.Add;
            else
                HasFocusRevenue = !HasFocusRevenue;
        }

        /// <summary>
        /// Amount, counter account, date and account must all have values. Other fields are
        /// optional for confirming.
        /// </summary>
        private bool IsRapidlyValid() => Umsatz.HasValue && Gegenkonto.HasValue &&
            Datum.HasValue && Konto.HasValue;

        #region Parent

        /// <summary>
        /// Focus requests for the view. Callers toggle these flags instead of setting them to true,
        /// so each request changes the value even if the flag was already set.
        /// </summary>
        public bool HasFocusRevenue { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasFocusCounterAccount { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasFocusVoucherField1 { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasFocusVoucherField2 { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasFocusBookingDateText { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasFocusAccount { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasFocusCostCenter { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasFocusBookingText { get => GetValue<bool>(); set => SetValue(value); }

        public BookingPageViewModel Parent { get => GetValue<BookingPageViewModel>();
            set
            {
                // Detaches from the previous parent before storing the new one, so only the
                // current parent can trigger Caption refreshes.
                RemoveParentHandler();
                SetValue(value, OnParentChanged);
            }
        }
        /// <summary>
        /// Subscribes to the parent only after the new value is stored, because AddParentHandler
        /// reads Parent.
        /// </summary>
        private void OnParentChanged()
        {
            AddParentHandler();
        }
        private void AddParentHandler() { Parent.PropertyChanged += ParentPropertyChanged; }
        private void RemoveParentHandler() { if (Parent != null) Parent.PropertyChanged -= ParentPropertyChanged; }
        private void ParentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BookingPageViewModel.ActiveView))
                RaisePropertyChanged(() => Caption);
        }

        #endregion

        #region Mode

        public BookingLineModes Mode { get => GetValue<BookingLineModes>();
            set => SetValue(value, ModeChanged);
        }

        /// <summary>
        /// A new mode changes the caption and returns focus to the revenue field.
        /// </summary>
        private void ModeChanged()
        {
            RaisePropertyChanged(() => Caption);
            HasFocusRevenue = !HasFocusRevenue;
        }

        #endregion

        #region Caption

        /// <summary>
        /// Add, Edit and View each have a fixed caption. Any other mode value throws.
        /// </summary>
        public string Caption { get {
                switch (Mode)
                {
                    case BookingLineModes.Add:
                        return "Neue Buchung";
                    case BookingLineModes.Edit:
                        return "Buchung bearbeiten";
                    case BookingLineModes.View:
                        return "Buchung ansehen";
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        #endregion

        #region AccountText

        /// <summary>
        /// A date outside the current batch's period is reported and focus goes back to the date
        /// field. A valid date is written back in short form. For example, 15 March in a batch
        /// starting in the same year becomes "15.03.", while a date in another year keeps
        /// "dd.MM.yyyy".
        /// </summary>
        internal override void DatumChanged()
        {
            if (Datum.HasValue)
            {
                if (!Batch.Period.Contains(Datum.Value))
                {
                    Show("Buchungsmanager", "Falscher Buchungsstapel", "Die Buchung muss sich in der Buchungsperiode des aktuellen " +
                        $"Buchungsstapels befinden.<br/>Wechseln Sie den Buchungsstapel oder ändern Sie das Buchungsdatum, sodass es sich im " +
                        $"Zeitraum {Batch.Period} befindet.", icon: MsgIcons.Error);
                    HasFocusBookingDateText = !HasFocusBookingDateText;
                }
                else
                    BookingDateText = Datum.Value.Year != Batch.Period.Von.Value.Year ?
                        Datum.Value.ToString("dd.MM.yyyy") : Datum.Value.ToString("dd.MM.");
            }
            else
                BookingDateText = null;
        }

        /// <summary>
        /// Text that is a whole number is handled by the base class. Any other text opens the
        /// account search. Properties cannot be passed by ref, so the values are copied into locals
        /// and written back after resolving.
        /// </summary>
        internal override void KontoTextChanged()
        {
            if (!int.TryParse(KontoText, out _))
            {
                var KontotextTemp = KontoText;
                var HasFocusAccountTemp = HasFocusAccount;
                var HasFocusCostCenterTemp = HasFocusCostCenter;
                StartResolvingAccountText(ref KontotextTemp, ref HasFocusAccountTemp, ref HasFocusCostCenterTemp);
                KontoText = KontotextTemp;
                HasFocusAccount = HasFocusAccountTemp;
                HasFocusCostCenter = HasFocusCostCenterTemp;
            }
            else
                base.KontoTextChanged();
        }
        internal override void GegenkontoTextChanged()
        {
            // While this flag is set, a counter-account change navigates the parent to that
            // account. It is cleared at the end, so counter-account changes from other sources do
            // not move the view.
            AutoBringAccountInView = true;
            if (!int.TryParse(GegenkontoText, out _))
            {
                var GegenkontotextTemp = GegenkontoText;
                var HasFocusCounterAccountTemp = HasFocusCounterAccount;
                var HasFocusVoucherField1Temp = HasFocusVoucherField1;
                StartResolvingAccountText(ref GegenkontotextTemp, ref HasFocusCounterAccountTemp, ref HasFocusVoucherField1Temp);
                GegenkontoText = GegenkontotextTemp;
                HasFocusCounterAccount = HasFocusCounterAccountTemp;
                HasFocusVoucherField1 = HasFocusVoucherField1Temp;
            }
            else
                base.GegenkontoTextChanged();
            AutoBringAccountInView = false;
        }

        #region StartSelectAccount

        public RelayCommand<string> StartSelectAccount { get; set; }
        /// <summary>
        /// The argument "Account" opens the search for the account field. Any other value targets
        /// the counter account. The search is forced even for text of one character or none.
        /// </summary>
        private void StartSelectAccountExecuted(string Arg)
        {
            if (Arg == "Account")
            {
                var KontoTextTemp = KontoText;
                var HasFocusAccountTemp = HasFocusAccount;
                var HasFocusCostCenterTemp = HasFocusCostCenter;
                StartResolvingAccountText(ref KontoTextTemp, ref HasFocusAccountTemp, ref HasFocusCostCenterTemp, true);
                KontoText = KontoTextTemp;
                HasFocusAccount = HasFocusAccountTemp;
                HasFocusCostCenter = HasFocusCostCenterTemp;
            }
            else
            {
                var GegenKontoTextTemp = GegenkontoText;
                var HasFocusCounterAccountTemp = HasFocusCounterAccount;
                var HasFocusVoucherField1Temp = HasFocusVoucherField1;
                StartResolvingAccountText(ref GegenKontoTextTemp, ref HasFocusCounterAccountTemp,
                    ref HasFocusVoucherField1Temp, true);
                GegenkontoText = GegenKontoTextTemp;
                HasFocusCounterAccount = HasFocusCounterAccountTemp;
                HasFocusVoucherField1 = HasFocusVoucherField1Temp;
            }
        }
        /// <summary>
        /// Without the override, the dialog opens only for text longer than one character. Empty or
        /// single-character text, such as the empty string written back after a cancel, leaves
        /// everything unchanged.
        /// </summary>
        private void StartResolvingAccountText(ref string Prop, ref bool FocusProp,
            ref bool NextFocusProp, bool OverridePropValidation = false)
        {
            if (OverridePropValidation || Prop?.Length > 1)
            {
                var AccountListDialog = this.GetService<IDialogService>("AccountListDialog");
                var AccountListContext = new AccountListViewModel()
                {
                    SearchString = Prop
                };
                var Result = AccountListDialog.ShowDialog(
                    new[] { OkDialogCommand, CancelDialogCommand },
                    "Konto auswählen", AccountListContext);
                // A dialog closed without a button is treated like OK, so a selected account is
                // still taken over.
                if (Result == null)
                    Result = OkDialogCommand;
                // On success, the field receives the chosen account number and focus moves to the
                // next field. Otherwise the field is emptied and focus returns to it.
                if (Result == OkDialogCommand && AccountListContext.SelectedAccount != null)
                {
                    Log.Debug("ACCOUNT SET TO " + AccountListContext.SelectedAccount.Konto);
                    Prop = AccountListContext.SelectedAccount.Konto.ToString();
                    NextFocusProp = !NextFocusProp;
                }
                else
                {
                    Prop = string.Empty;
                    FocusProp = !FocusProp;
                }
            }
        }
        #endregion

        /// <summary>
        /// Looks up the account for the new counter-account number. If the lookup returns null, the
        /// previous CounterAccount object is kept. The base handler runs in every case.
        /// </summary>
        internal override void OnCounterAccountChanged()
        {
            if (Gegenkonto.HasValue)
            {
                var NewAccount = BookingManager.GetInstance().GetAccount(Gegenkonto.Value, true);
                if (NewAccount != null)
                    CounterAccount = NewAccount;
            }
            base.OnCounterAccountChanged();
        }
        /// <summary>
        /// Same lookup as for the counter account, applied to the booking account. The previous
        /// Account object stays when nothing is found.
        /// </summary>
        internal override void OnAccountChanged()
        {
            if (Konto.HasValue)
            {
                var NewAccount = BookingManager.GetInstance().GetAccount(Konto.Value, true);
                if (NewAccount != null)
                    Account = NewAccount;
            }
            base.OnAccountChanged();
        }

        #endregion

        #region BookingDateText

        public string BookingDateText { get => GetValue<string>(); set => SetValue(value, BookingDateTextChanged); }

        /// <summary>
        /// Refreshed after each date parse to show either the recognised date or a hint that none
        /// was found.
        /// </summary>
        public string BookingDateTooltip { get =>
                !Datum.HasValue ? "kein Datum angegeben oder erkannt" :
                Datum.Value.ToShortDateString();
        }

        /// <summary>
        /// Accepts either compact digits, where "1503" means day 15 and month 03 and "150324" adds
        /// year 24, or dotted forms such as "5", "5.3." or "5.3.24". The lookarounds stop a match
        /// from sitting inside longer digit or dot runs.
        /// </summary>
        private const string BookingDateRegExTemplate = @"(?<=^|[^\d.])(?:(?:(?<d>[0-2][0-9]|3[01])(?<m>0[0-9]|1[0-2])?(?<y>\d{2}|\d{4})?)|(?:(?<d>[0-2]?[0-9]|3[01])(?:\.(?<m>0?[0-9]|1[0-2]))?(?:\.|\.(?<y>\d{1,4}))?))(?=$|[^\d.])";
        private static readonly Regex BookingDateRegEx = new Regex(BookingDateRegExTemplate);
        private bool AutoBringAccountInView;

        private void BookingDateTextChanged()
        {
            try
            {
                if (!string.IsNullOrEmpty(BookingDateText))
                {
                    var BookingDateMatch = BookingDateRegEx.Match(BookingDateText);
                    if (BookingDateMatch.Success)
                    {
                        int TagTemp; int MonatTemp; int JahrTemp;
                        // A missing year is taken from the start of the batch period.
                        JahrTemp = string.IsNullOrEmpty(BookingDateMatch.Groups["y"].Value) ?
                            Batch.Period.Von.Value.Year : int.Parse(BookingDateMatch.Groups["y"].Value);
                        // A missing month is taken from the period start only when the batch spans
                        // one month. Otherwise it becomes 0, which is rejected below. For example,
                        // "15" in a March-only batch gives 15 March.
                        MonatTemp = string.IsNullOrEmpty(BookingDateMatch.Groups["m"].Value) ?
                            Batch.IsPeriodOneMonth ? Batch.Period.Von.Value.Month : 0 : int.Parse(BookingDateMatch.Groups["m"].Value);
                        TagTemp = string.IsNullOrEmpty(BookingDateMatch.Groups["d"].Value) ?
                            0 : int.Parse(BookingDateMatch.Groups["d"].Value);
                        // Two-digit years 10 to 50 map to 2010 to 2050 and 51 to 99 map to 1951 to
                        // 1999, so "5.3.24" gives 2024.
                        if (JahrTemp >= 10 && JahrTemp <= 50)
                            JahrTemp += 2000;
                        if (JahrTemp >= 50 && JahrTemp <= 99)
                            JahrTemp += 1900;
                        if (MonatTemp == 0)
                            throw new ArgumentException("Der Monat ist nicht eindeutig ermittelbar.");
                        if (TagTemp == 0)
                            throw new ArgumentException("Der Tag ist nicht eindeutig ermittelbar.");
                        // Impossible dates such as 31.02 make the DateTime constructor throw
                        // ArgumentOutOfRangeException, a subclass of ArgumentException, so they
                        // reach the same error message as unparsable input.
                        Datum = new DateTime(JahrTemp, MonatTemp, TagTemp);
                    }
                    else
                        throw new ArgumentException("Die Eingabe ist kein erkanntes Datumsformat.");
                }
                else
                    Datum = null;
                RaisePropertyChanged(nameof(BookingDateTooltip));
            }
            catch (ArgumentException ex)
            {
                // Explains the accepted formats and the current batch period, then empties the
                // text and returns focus to the date field for a new entry.
                Show("Buchungen", "Falsche Eingabe", $"Das eingegebene Datum ist nicht verwendbar.<br/>Fehler: {ex.Message}" + 
                    $"<br/><br/>Geben Sie das Datum, das immer innerhalb der Buchungsperiode des bearbeitenen Buchungsstapels (aktuell: {Parent.CurrentBookingBatch.Period}) " +
                    "liegen muss, im Format TT, TT.MM. oder TT.MM.JJ ein.<br/>Wenn die Buchungsperiode maximal einen Monat umfasst, genügt es " +
                    "den Tag einzugeben.", 
                    icon: MsgIcons.Error);
                BookingDateText = null;
                HasFocusBookingDateText = !HasFocusBookingDateText;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region CounterAccount

        public BookingAccount CounterAccount { get => GetValue<BookingAccount>();
            set => SetValue(value, CounterAccountChanged);
        }

        /// <summary>
        /// Navigation happens only during a counter-account text change, when GegenkontoTextChanged
        /// has set the flag.
        /// </summary>
        private void CounterAccountChanged()
        {
            if (AutoBringAccountInView)
                Parent.AccountNavigation(CounterAccount.No);
        }

        #endregion

        #region Account

        public BookingAccount Account { get => GetValue<BookingAccount>();
            set => SetValue(value, AccountChanged);
        }

        private void AccountChanged()
        {
        }

        #endregion

    }
}
