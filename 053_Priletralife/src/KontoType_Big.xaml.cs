/*
 * Validates and clears the IBAN input of a bank-account editor whose DataContext is either a
 * BankkontoType entity or a BankkontoTypeViewModel. On validation, a blank value passes when the
 * control is not required. When both the automatic IBAN setting and the bank-code setting are on,
 * BankverbindungenTyp.IsIbanValid checks the input, and a failure shows its last error message as
 * critical. With either setting off, the raw text is stored and a warning flags the input. The
 * clear command blanks IBAN, account number, SWIFT, bank code and institute.
 */
using DevExpress.Xpf.Editors;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KontoType_Big.xaml
    /// </summary>
    public partial class KontoTypeBig : UserControl
    {
        public KontoTypeBig() => InitializeComponent();

        /// <summary>
        /// Registered as dependency properties so both flags can be bound in XAML; both default to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(KontoTypeBig), new PropertyMetadata(false));
        public static readonly DependencyProperty IsRequiredProperty = DependencyProperty.Register("IsRequired", typeof(bool), typeof(KontoTypeBig), new PropertyMetadata(false));
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        public bool IsRequired
        {
            get { return (bool)GetValue(IsRequiredProperty); }
            set { SetValue(IsRequiredProperty, value); }
        }

        /// <summary>
        /// Returns false for a null entry or IBAN. With both settings on, the result comes from
        /// IsIbanValid; otherwise the IBAN is stored unchecked and true is returned.
        /// </summary>
        private bool CheckAccountData(BankkontoType Entry, string? NewIban)
        {
            if (Entry == null || NewIban == null)
                return false;

            if (App.Settings.AutoDeterminateIbanNo && App.Settings.AutoDeterminateBankCodes)
                return BankverbindungenTyp.IsIbanValid(Entry, NewIban, true, true);
            else
            {
                Entry.IBAN = NewIban;
                return true;
            }
        }

        private bool CheckAccountData(BankkontoTypeViewModel Entry, string? NewIban)
        {
            if (Entry == null || NewIban == null)
                return false;

            if (App.Settings.AutoDeterminateIbanNo && App.Settings.AutoDeterminateBankCodes)
            {
                // The check runs on the wrapped entity. ReadValues then copies the entity's values
                // back so the view model shows its state after the check.
                var tmp = BankverbindungenTyp.IsIbanValid(Entry.OriginalItem, NewIban, true, true);
                Entry.ReadValues(Entry.OriginalItem);
                return tmp;
            }
            else
            {
                Entry.IBAN = NewIban;
                return true;
            }
        }

        private void IbanXamTextEditor_Validate(object sender, ValidationEventArgs e)
        {
            // The DataContext of the editor that raised the event decides which type is handled.
            object obj = ((FrameworkElement)sender).DataContext;
            if (obj is BankkontoType Entry)
            {
                if (!IsRequired)
                {
                    // Whitespace-only input such as "   " also counts as blank here.
                    if (string.IsNullOrWhiteSpace((e.Value)?.ToString()))
                    {
                        e.IsValid = true;
                        return;
                    }
                }

                if (App.Settings.AutoDeterminateIbanNo && App.Settings.AutoDeterminateBankCodes)
                {
                    e.IsValid = CheckAccountData(Entry, (e.Value)?.ToString());
                    if (!e.IsValid)
                    {
                        // The error text comes from the static last message of
                        // BankverbindungenTyp, so it reflects the most recent check.
                        e.ErrorContent = BankverbindungenTyp.LastAutoDetectBankCodesExceptionMessage;
                        e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                    }
                }
                else
                {
                    // The IBAN is still stored, but marking it invalid with a warning keeps a
                    // visible notice next to the unchecked value.
                    e.ErrorContent = "Die IBAN-Validierung ist deaktiviert. Prüfen Sie die Eingabe sorgfältig.";
                    e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning;
                    e.IsValid = false;
                    Entry.IBAN = (e.Value)?.ToString();
                }
            }

            // This second branch applies the same rules to the view-model variant.
            if (obj is BankkontoTypeViewModel viewModel)
            {
                if (!IsRequired)
                {
                    if (string.IsNullOrWhiteSpace((e.Value)?.ToString()))
                    {
                        e.IsValid = true;
                        return;
                    }
                }

                if (App.Settings.AutoDeterminateIbanNo && App.Settings.AutoDeterminateBankCodes)
                {
                    e.IsValid = CheckAccountData(viewModel, (e.Value)?.ToString());
                    if (!e.IsValid)
                    {
                        e.ErrorContent = BankverbindungenTyp.LastAutoDetectBankCodesExceptionMessage;
                        e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                    }
                }
                else
                {
                    e.ErrorContent = "Die IBAN-Validierung ist deaktiviert. Prüfen Sie die Eingabe sorgfältig.";
                    e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning;
                    e.IsValid = false;
                    viewModel.IBAN = (e.Value)?.ToString();
                }
            }
        }

        /// <summary>
        /// Clearing dispatches on the editor's DataContext, the same way validation does.
        /// </summary>
        private void IbanXamTextEditor_ClearCommandExecuted(object sender, EventArgs e)
        {
            if (((FrameworkElement)sender).DataContext is BankkontoType Entry)
            {
                ClearAccountData(Entry);
            }
            if (((FrameworkElement)sender).DataContext is BankkontoTypeViewModel viewModel)
            {
                ClearAccountData(viewModel);
            }
        }

        /// <summary>
        /// All five account fields are blanked together so no bank data from the old IBAN remains.
        /// </summary>
        private void ClearAccountData(BankkontoType Entry)
        {
            Entry.IBAN = string.Empty;
            Entry.Nummer = string.Empty;
            Entry.SWIFT = string.Empty;
            Entry.Bankleitzahl = string.Empty;
            Entry.Institut = string.Empty;
        }

        private void ClearAccountData(BankkontoTypeViewModel Entry)
        {
            Entry.IBAN = string.Empty;
            Entry.Nummer = string.Empty;
            Entry.SWIFT = string.Empty;
            Entry.Bankleitzahl = string.Empty;
            Entry.Institut = string.Empty;
        }
    }
}
