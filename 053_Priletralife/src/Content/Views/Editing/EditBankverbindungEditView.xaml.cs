/*
 * Code-behind for a bank account editing control, with three jobs. It toggles usage-type flags on
 * the bound BankverbindungViewModel when a usage tile is clicked. It validates IBAN input through
 * the editor's validation event. It resets the account fields when the IBAN editor's clear command
 * runs. How IBAN input is checked depends on two application settings, AutoDeterminateIbanNo and
 * AutoDeterminateBankCodes: full validation runs only when both are on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Editors;
using Raldero.Components.Miscellaneous;
using Raldero.Types.Enums;
using Priletra.life.Content.ViewModels;

namespace Priletra.life.Content.Views.Editing
{
    public partial class EditBankverbindungEditView : UserControl
    {
        public EditBankverbindungEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Toggles one flag of NutzungsartID. Clicking a tile whose flag is set removes it;
        /// otherwise the flag is added. For example, a null value becomes that single flag, and A
        /// becomes A | B when B is clicked.
        /// </summary>
        private void OnBorderMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The clicked element's DataContext must be an EnumMemberInfo whose Id maps onto
            // BankverbindungNutzungsart; any other DataContext makes the cast throw.
            var nutzungsart =
                (BankverbindungNutzungsart)((EnumMemberInfo)((FrameworkElement)sender).DataContext).Id;

            if (base.DataContext is not BankverbindungViewModel bankverbindung)
            {
                return;
            }

            if (bankverbindung.NutzungsartID is not null && bankverbindung.NutzungsartID.Value.HasFlag(nutzungsart))
            {
                // Clears only this flag and keeps any other usage flags already set.
                bankverbindung.NutzungsartID &= ~nutzungsart;
            }
            else
            {
                // A null value is replaced by the single flag, because OR-ing with null would stay
                // null.
                bankverbindung.NutzungsartID = bankverbindung.NutzungsartID is null
                    ? nutzungsart
                    : bankverbindung.NutzungsartID | nutzungsart;
            }
        }

        /// <summary>
        /// Returns an error text, or null for success. A null entry or IBAN yields the prompt text.
        /// With both auto-determination settings on, the result of ValidateIban is passed through.
        /// Otherwise the IBAN is stored unchecked and null is returned.
        /// </summary>
        private string CheckAccountData(BankverbindungViewModel Entry, string NewIban)
        {
            if (Entry == null || NewIban == null)
            {
                return "Bitte geben Sie einen Wert ein.";
            }

            if (App.Settings.AutoDeterminateIbanNo && App.Settings.AutoDeterminateBankCodes)
            {
                return Entry.ValidateIban(NewIban, true, true);
            }

            Entry.Iban = NewIban;

            return null;
        }

        /// <summary>
        /// With both settings on, auto-filled values are cleared first so that values from a
        /// previous IBAN do not survive a failed check. A non-null error text is then reported as a
        /// critical error. With either setting off, the input is always flagged with a warning but
        /// still written to Iban.
        /// </summary>
        private void OnIbanTextEditValidate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            var entry = ((FrameworkElement)sender).DataContext as BankverbindungViewModel;

            if (entry == null)
            {
                return;
            }

            if (App.Settings.AutoDeterminateIbanNo && App.Settings.AutoDeterminateBankCodes)
            {
                entry.ClearAutoFilledProperties();

                var result = CheckAccountData(entry, e.Value?.ToString());

                if (result == null)
                {
                    return;
                }

                e.Handled = true;
                e.IsValid = false;
                e.ErrorContent = result;
                e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            }
            else
            {
                e.Handled = true;
                e.IsValid = false;
                e.ErrorContent = "Die IBAN-Validierung ist deaktiviert. Prüfen Sie die Eingabe sorgfältig.";
                e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning;

                entry.Iban = e.Value?.ToString();
            }
        }

        private void OnIbanTextEditClearCommandExecuted(object sender, EventArgs e)
        {
            var entry = ((FrameworkElement)sender).DataContext as BankverbindungViewModel;
            if (entry != null)
            {
                ClearAccountData(entry);
            }
        }

        /// <summary>
        /// Empties the IBAN, account number, SWIFT, bank code and institute together, so no field
        /// keeps data from the cleared account.
        /// </summary>
        private static void ClearAccountData(BankverbindungViewModel Entry)
        {
            Entry.Iban = string.Empty;
            Entry.Nummer = string.Empty;
            Entry.Swift = string.Empty;
            Entry.Bankleitzahl = string.Empty;
            Entry.Institut = string.Empty;
        }
    }
}
