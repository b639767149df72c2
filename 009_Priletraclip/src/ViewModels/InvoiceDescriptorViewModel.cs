/*
 * Presents a parsed ZUGFeRD/XRechnung invoice descriptor through German-named properties for
 * display, read straight from the wrapped descriptor. Period, company name and bank account are
 * built on first read and cached. The ZUGFeRDVersion setter rebuilds FormattedVersion, which pairs
 * a profile-based format key with a version string, and raises its change notification.
 */
using Priletra.clip.Common;
using Priletra.clip.Controller;
using Raldero.connect.core.Clients;
using s2industries.ZUGFeRD;
using System;
using System.Linq;

namespace Priletra.clip.ViewModels
{
    public class InvoiceDescriptorViewModel : ViewModelBase
    {
        /// <summary>
        /// Wrapped descriptor that every read-only property reads from.
        /// </summary>
        private readonly InvoiceDescriptor _innerDescriptor;

        public InvoiceDescriptorViewModel(InvoiceDescriptor innerDescriptor)
        {
            _innerDescriptor = innerDescriptor;
            // The first FormattedVersion uses no arguments, so it carries no version until
            // ZUGFeRDVersion is set.
            FormattedVersion = new LocalizationController.FormattedText(Format, (string[]?)null);

        }

        public string? Rechnungsnummer => _innerDescriptor.InvoiceNo;

        /// <summary>
        /// First seller registration with scheme VA; null when the list is missing or nothing
        /// matches. SteuerNr does the same for FC.
        /// </summary>
        public string? UStIdNr => _innerDescriptor.SellerTaxRegistration?.FirstOrDefault(x => x.SchemeID == TaxRegistrationSchemeID.VA)?.No;
        public string? SteuerNr => _innerDescriptor.SellerTaxRegistration?.FirstOrDefault(x => x.SchemeID == TaxRegistrationSchemeID.FC)?.No;

        public DateTime? Rechnungsdatum => _innerDescriptor.InvoiceDate;

        private ZeitraumType? _Leistungszeitraum;
        /// <summary>
        /// Built once on first read, so later changes to the descriptor's billing period are not
        /// reflected. The null checks keep the casts from running on a missing date.
        /// </summary>
        public ZeitraumType? Leistungszeitraum => _Leistungszeitraum ??= new ZeitraumType()
        {
            Von = _innerDescriptor.BillingPeriodStart is null ? null : (DateTimeOffset)_innerDescriptor.BillingPeriodStart,
            Bis = _innerDescriptor.BillingPeriodEnd is null ? null : (DateTimeOffset)_innerDescriptor.BillingPeriodEnd,
        };

        private FirmennameType? _Firmenname;
        public FirmennameType? Firmenname => _Firmenname ??= new FirmennameType()
        {
            Name1 = _innerDescriptor.Seller?.Name,
            Name2 = _innerDescriptor.Seller?.ContactName
        };

        /// <summary>
        /// Amount 1234.5 with currency EUR gives "1234.50 EUR" in a culture using a point; a
        /// missing amount shows as 0.00.
        /// </summary>
        public string? GesamtbetragBrutto => $"{_innerDescriptor.GrandTotalAmount ?? 0:F2} {_innerDescriptor.Currency}";
        /// <summary>
        /// Due date of the first payment term only; null when there are no terms.
        /// </summary>
        public DateTime? Fälligkeitsdatum => _innerDescriptor.GetTradePaymentTerms()?.FirstOrDefault()?.DueDate;

        /// <summary>
        /// With no payment means, this is the enum's default value.
        /// </summary>
        public PaymentMeansTypeCodes Bezahlverfahren => _innerDescriptor.PaymentMeans?.TypeCode ?? default;

        private BankkontoType? _Bankkonto;
        /// <summary>
        /// Only direct debit and SEPA direct debit build an account from the first debtor account
        /// plus creditor ID and mandate reference. Any other type gives null, and since ??= does
        /// not keep null, the switch runs again on every read.
        /// </summary>
        public BankkontoType? Bankkonto => _Bankkonto ??= _innerDescriptor.PaymentMeans?.TypeCode switch
        {
            PaymentMeansTypeCodes.DirectDebit or PaymentMeansTypeCodes.SEPADirectDebit => new BankkontoType()
            {
                IBAN = _innerDescriptor.DebitorBankAccounts?.FirstOrDefault()?.IBAN,
                GläubigerID = _innerDescriptor.PaymentMeans?.SEPACreditorIdentifier,
                Bemerkungen = _innerDescriptor.PaymentMeans?.SEPAMandateReference
            },
            _ => null,
        };

        public LocalizationController.FormattedText FormattedVersion { get; private set; }

        /// <summary>
        /// Called when the ZUGFeRDVersion setter hands it to SetValue as the change action; the new
        /// FormattedText gets a new reference, so its property change is raised by hand.
        /// </summary>
        private void VersionChanged(ZUGFeRDVersion newValue, ZUGFeRDVersion oldValue)
        {
            FormattedVersion = new LocalizationController.FormattedText(Format, new[] { VersionString });
            RaisePropertyChanged(nameof(FormattedVersion));
        }


        public ZUGFeRDVersion ZUGFeRDVersion
        {
            get { return GetValue<ZUGFeRDVersion>(); }
            set { SetValue(value, changedAction: VersionChanged); }
        }
        /// <summary>
        /// Version23 yields "2.3 ", trailing space included; unknown versions give an empty string.
        /// </summary>
        string VersionString => ZUGFeRDVersion switch
        {
            ZUGFeRDVersion.Version1 => "1.0 ",
            ZUGFeRDVersion.Version20 => "2.0 ",
            ZUGFeRDVersion.Version23 => "2.3 ",
            _ => string.Empty,
        };

        /// <summary>
        /// Chooses the format key by profile; XRechnung1 and XRechnung share "XRechnung", and every
        /// other profile falls back to "InvoiceOtherProfiles".
        /// </summary>
        private string Format => _innerDescriptor.Profile switch
        {
            Profile.Comfort => "ZUGFeRD_Comfort",
            Profile.Extended => "ZUGFeRD_Extended",
            Profile.XRechnung1 or Profile.XRechnung => "XRechnung",
            _ => "InvoiceOtherProfiles"
        };
        public string? Assessment
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
    }
}
