/*
 * State a validation panel binds to: a validate command, a busy flag, the last error text and an
 * HTML report path.
 */
using Priletra.clip.Common;
using static Priletra.clip.Controller.LocalizationController;

namespace Priletra.clip.Interfaces;

public interface IValidationPanelVM
{
    RelayCommand ValidateInvoiceCommand { get; }
    FormattedText LastValidationError { get; }
    /// <summary>
    /// Nullable, so there is a third state beside true and false.
    /// </summary>
    bool? HasValidationWarning { get; }
    string ValidationHtmlPath { get; }
    bool IsBusyValidation { get; }
}
