// Stand-in for s2industries.ZUGFeRD's InvoiceDescriptor (not served). It holds the invoice the project fills and
// writes and reads the Cross Industry Invoice (CII) XML with 028's Raldero.zugferd2 EN 16931 classes: document
// context (profile), number, kind, date and notes, line items, seller and buyer with their addresses, the buyer
// reference, the delivery date, the payment reference, means and terms, the tax breakdown, the billing period and
// the totals. Parties' tax registrations and contacts and the referenced documents are kept in memory only:
// 028's classes hold no elements for them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Raldero.zugferd2.EN16931;

namespace s2industries.ZUGFeRD
{
    public class InvoiceDescriptor
    {
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public CurrencyCodes Currency { get; set; } = CurrencyCodes.EUR;
        public InvoiceType Type { get; set; } = InvoiceType.Invoice;
        public Profile Profile { get; set; } = Profile.Basic;
        public string Name { get; set; }
        public string BusinessProcess { get; set; }
        public string ReferenceOrderNo { get; set; }
        public string PaymentReference { get; set; }
        public Party Buyer { get; set; }
        public Contact BuyerContact { get; set; }
        /// <summary>
        /// Electronic addresses are held here, but Save writes no element for them, while the
        /// library writes them into each party as a URI communication.
        /// </summary>
        public ElectronicAddress BuyerElectronicAddress { get; set; }
        public Party Seller { get; set; }
        public Contact SellerContact { get; set; }
        public ElectronicAddress SellerElectronicAddress { get; set; }
        public string SellerReferenceNo { get; set; }
        public List<TaxRegistration> BuyerTaxRegistration { get; } = new();
        public List<TaxRegistration> SellerTaxRegistration { get; } = new();
        public List<Note> Notes { get; } = new();
        public ContractReferencedDocument ContractReferencedDocument { get; set; }
        public BuyerOrderReferencedDocument OrderReferencedDocument { get; set; }
        public SpecifiedProcuringProject SpecifiedProcuringProject { get; set; }
        public List<AdditionalReferencedDocument> AdditionalReferencedDocuments { get; } = new();
        public PaymentMeans PaymentMeans { get; set; } = new();
        public List<BankAccount> CreditorBankAccounts { get; } = new();
        public List<BankAccount> DebitorBankAccounts { get; } = new();
        public List<Tax> Taxes { get; } = new();
        public List<TradeLineItem> TradeLineItems { get; } = new();
        public DateTime? BillingPeriodStart { get; set; }
        public DateTime? BillingPeriodEnd { get; set; }
        public DateTime? ActualDeliveryDate { get; set; }
        public decimal? LineTotalAmount { get; set; }
        public decimal? ChargeTotalAmount { get; set; }
        public decimal? AllowanceTotalAmount { get; set; }
        public decimal? TaxBasisAmount { get; set; }
        public decimal? TaxTotalAmount { get; set; }
        public decimal? GrandTotalAmount { get; set; }
        public decimal? TotalPrepaidAmount { get; set; }
        public decimal? DuePayableAmount { get; set; }

        private readonly List<PaymentTerms> _paymentTerms = new();

        public static InvoiceDescriptor CreateInvoice(string invoiceNo, DateTime invoiceDate, CurrencyCodes currency, string invoiceNoAsReference = "")
            => new() { InvoiceNo = invoiceNo, InvoiceDate = invoiceDate, Currency = currency, PaymentReference = invoiceNoAsReference };

        public void AddNote(string note, SubjectCodes subjectCode = SubjectCodes.Unknown, ContentCodes contentCode = ContentCodes.Unknown)
            => Notes.Add(new Note(note, subjectCode, contentCode));

        public void AddBuyerTaxRegistration(string no, TaxRegistrationSchemeID schemeID) => BuyerTaxRegistration.Add(new TaxRegistration { No = no, SchemeID = schemeID });

        public void AddSellerTaxRegistration(string no, TaxRegistrationSchemeID schemeID) => SellerTaxRegistration.Add(new TaxRegistration { No = no, SchemeID = schemeID });

        public void SetContractReferencedDocument(string contractNo, DateTime? contractDate = null)
            => ContractReferencedDocument = new ContractReferencedDocument { ID = contractNo, IssueDateTime = contractDate };

        public void SetBuyerOrderReferenceDocument(string orderNo, DateTime? orderDate = null)
            => OrderReferencedDocument = new BuyerOrderReferencedDocument { ID = orderNo, IssueDateTime = orderDate };

        public void SetSpecifiedProcuringProject(string id, string name) => SpecifiedProcuringProject = new SpecifiedProcuringProject { ID = id, Name = name };

        public void AddTradePaymentTerms(string description, DateTime? dueDate = null) => _paymentTerms.Add(new PaymentTerms { Description = description, DueDate = dueDate });

        public List<PaymentTerms> GetTradePaymentTerms() => _paymentTerms;

        /// <summary>
        /// The creditor identifier is stored, but Save never writes it, while the library writes it
        /// as the creditor reference ID of the settlement.
        /// </summary>
        public void SetPaymentMeans(PaymentMeansTypeCodes paymentCode, string information = "", string identifikationsnummer = null, string mandatsnummer = null)
            => PaymentMeans = new PaymentMeans { TypeCode = paymentCode, Information = information, SEPACreditorIdentifier = identifikationsnummer, SEPAMandateReference = mandatsnummer };

        public void SetPaymentMeansSepaDirectDebit(string sepaCreditorIdentifier, string sepaMandateReference, string information = "")
            => SetPaymentMeans(PaymentMeansTypeCodes.SEPADirectDebit, information, sepaCreditorIdentifier, sepaMandateReference);

        public void AddCreditorFinancialAccount(string iban, string bic, string id = null, string bankleitzahl = null, string bankName = null, string name = null)
            => CreditorBankAccounts.Add(new BankAccount { IBAN = iban, BIC = bic, ID = id, Bankleitzahl = bankleitzahl, BankName = bankName, Name = name });

        public void AddDebitorFinancialAccount(string iban, string bic, string id = null, string bankleitzahl = null, string bankName = null)
            => DebitorBankAccounts.Add(new BankAccount { IBAN = iban, BIC = bic, ID = id, Bankleitzahl = bankleitzahl, BankName = bankName });

        /// <summary>
        /// roundingAmount is accepted but never stored or written in this stub, while the library
        /// keeps it as the invoice's rounding amount.
        /// </summary>
        public void SetTotals(decimal? lineTotalAmount = null, decimal? chargeTotalAmount = null, decimal? allowanceTotalAmount = null,
            decimal? taxBasisAmount = null, decimal? taxTotalAmount = null, decimal? grandTotalAmount = null, decimal? totalPrepaidAmount = null,
            decimal? duePayableAmount = null, decimal? roundingAmount = null)
        {
            LineTotalAmount = lineTotalAmount;
            ChargeTotalAmount = chargeTotalAmount;
            AllowanceTotalAmount = allowanceTotalAmount;
            TaxBasisAmount = taxBasisAmount;
            TaxTotalAmount = taxTotalAmount;
            GrandTotalAmount = grandTotalAmount;
            TotalPrepaidAmount = totalPrepaidAmount;
            DuePayableAmount = duePayableAmount;
        }

        public TradeLineItem AddTradeLineItem(string lineID, string name, string description, QuantityCodes unitCode, decimal? unitQuantity,
            decimal? grossUnitPrice, decimal? netUnitPrice, decimal billedQuantity, decimal? lineTotalAmount, TaxTypes taxType,
            TaxCategoryCodes categoryCode, decimal taxPercent, string comment = null, GlobalID globalId = null, string sfenveRixssignedID = "")
        {
            var item = new TradeLineItem
            {
                LineID = lineID, Name = name, Description = description, UnitCode = unitCode, UnitQuantity = unitQuantity,
                GrossUnitPrice = grossUnitPrice, NetUnitPrice = netUnitPrice, BilledQuantity = billedQuantity, LineTotalAmount = lineTotalAmount,
                TaxType = taxType, TaxCategoryCode = categoryCode, TaxPercent = taxPercent, Comment = comment, GlobalID = globalId,
                SellerAssignedID = sfenveRixssignedID,
            };
            TradeLineItems.Add(item);
            return item;
        }

        private static readonly XmlSerializer Serializer = new(typeof(CrossIndustryInvoiceType));

        /// <summary>The specification identifier (BT-24) written for a profile.</summary>
        internal static string GuidelineOf(Profile profile) => profile switch
        {
            Profile.Minimum => "urn:factur-x.eu:1p0:minimum",
            Profile.BasicWL => "urn:factur-x.eu:1p0:basicwl",
            Profile.Basic => IDs.BT24 + "#compliant#urn:factur-x.eu:1p0:basic",
            Profile.Extended => IDs.BT24 + "#conformant#urn:factur-x.eu:1p0:extended",
            Profile.XRechnung1 => IDs.BT24_XRechnung,
            Profile.XRechnung => IDs.BT24 + "#compliant#urn:xeinkauf.de:kosit:xrechnung_3.0",
            _ => IDs.BT24,
        };

        internal static Profile ProfileOf(string guideline)
        {
            var g = guideline ?? "";
            if (g.Contains("xrechnung_1", StringComparison.OrdinalIgnoreCase)) return Profile.XRechnung1;
            if (g.Contains("xrechnung", StringComparison.OrdinalIgnoreCase)) return Profile.XRechnung;
            if (g.EndsWith(":extended", StringComparison.OrdinalIgnoreCase)) return Profile.Extended;
            if (g.EndsWith(":basicwl", StringComparison.OrdinalIgnoreCase)) return Profile.BasicWL;
            if (g.EndsWith(":minimum", StringComparison.OrdinalIgnoreCase)) return Profile.Minimum;
            if (g.EndsWith(":basic", StringComparison.OrdinalIgnoreCase)) return Profile.Basic;
            return g == IDs.BT24 ? Profile.Comfort : Profile.Unknown;
        }

        public void Save(string filename, ZUGFeRDVersion version = ZUGFeRDVersion.Version23, Profile profile = Profile.Basic, ZUGFeRDFormats format = ZUGFeRDFormats.CII)
        {
            using var file = File.Create(filename);
            Save(file, version, profile, format);
        }

        /// <summary>Writes the CII XML into the stream and leaves it open. Only version 2.x CII is written.</summary>
        public void Save(Stream stream, ZUGFeRDVersion version = ZUGFeRDVersion.Version23, Profile profile = Profile.Basic, ZUGFeRDFormats format = ZUGFeRDFormats.CII)
        {
            // The library also writes ZUGFeRD 1 and UBL; this stub throws NotSupportedException
            // for either before anything is written to the stream.
            if (version == ZUGFeRDVersion.Version1 || format == ZUGFeRDFormats.UBL)
                throw new NotSupportedException($"The stand-in writes ZUGFeRD 2.x CII only, not {version} {format}.");
            Profile = profile;
            var currency = Enum.TryParse<CurrencyCodeContentType>(Currency.ToString(), out var c) ? c : CurrencyCodeContentType.EUR;
            AmountType Amount(decimal? value) => value == null ? null : new AmountType { Value = value.Value };
            var invoice = new CrossIndustryInvoiceType
            {
                ExchangedDocumentContext = new ExchangedDocumentContextType
                {
                    BusinessProcessSpecifiedDocumentContextParameter = string.IsNullOrEmpty(BusinessProcess) ? null : new DocumentContextParameterType { ID = Helpers.GetID(BusinessProcess) },
                    GuidelineSpecifiedDocumentContextParameter = new DocumentContextParameterType { ID = Helpers.GetID(GuidelineOf(profile)) },
                },
                ExchangedDocument = new ExchangedDocumentType
                {
                    ID = Helpers.GetID(InvoiceNo),
                    TypeCode = Helpers.GetDocumentCode(Enum.Parse<DocumentCodeContentType>("Item" + (int)(Type == InvoiceType.Unknown ? InvoiceType.Invoice : Type == InvoiceType.CorrectionOld ? InvoiceType.Correction : Type))),
                    IssueDateTime = Helpers.GetDateTime(InvoiceDate ?? DateTime.Today),
                    IncludedNote = Notes.Count == 0 ? null : Notes.Select(n => new NoteType
                    {
                        Content = Helpers.GetText(n.Content),
                        SubjectCode = n.SubjectCode == SubjectCodes.Unknown ? null : Helpers.GetCode(n.SubjectCode.ToString()),
                    }).ToArray(),
                },
                SupplyChainTradeTransaction = new SupplyChainTradeTransactionType
                {
                    IncludedSupplyChainTradeLineItem = TradeLineItems.Count == 0 ? null : TradeLineItems.Select(l => new SupplyChainTradeLineItemType
                    {
                        AssociatedDocumentLineDocument = new DocumentLineDocumentType
                        {
                            LineID = Helpers.GetID(l.LineID),
                            IncludedNote = string.IsNullOrEmpty(l.Comment) ? null : new[] { new NoteType { Content = Helpers.GetText(l.Comment) } },
                        },
                        SpecifiedTradeProduct = new TradeProductType
                        {
                            SellerAssignedID = string.IsNullOrEmpty(l.SellerAssignedID) ? null : Helpers.GetID(l.SellerAssignedID),
                            Name = Helpers.GetText(l.Name),
                            Description = string.IsNullOrEmpty(l.Description) ? null : Helpers.GetText(l.Description),
                        },
                        SpecifiedLineTradeAgreement = new LineTradeAgreementType
                        {
                            GrossPriceProductTradePrice = l.GrossUnitPrice == null ? null : new TradePriceType { ChargeAmount = Amount(l.GrossUnitPrice) },
                            NetPriceProductTradePrice = new TradePriceType { ChargeAmount = Amount(l.NetUnitPrice ?? 0m) },
                        },
                        SpecifiedLineTradeDelivery = new LineTradeDeliveryType { BilledQuantity = new QuantityType { unitCode = l.UnitCode.ToString(), Value = l.BilledQuantity } },
                        SpecifiedLineTradeSettlement = new LineTradeSettlementType
                        {
                            ApplicableTradeTax = new TradeTaxType { TypeCode = Helpers.GetCode(l.TaxType.ToString()), CategoryCode = Helpers.GetCode(l.TaxCategoryCode.ToString()), RateApplicablePercent = l.TaxPercent },
                            SpecifiedTradeSettlementLineMonetarySummation = new TradeSettlementLineMonetarySummationType { LineTotalAmount = Amount(l.LineTotalAmount ?? l.NetUnitPrice * l.BilledQuantity) },
                        },
                    }).ToArray(),
                    ApplicableHeaderTradeAgreement = new HeaderTradeAgreementType
                    {
                        BuyerReference = string.IsNullOrEmpty(ReferenceOrderNo) ? null : Helpers.GetText(ReferenceOrderNo),
                        SellerTradeParty = ToTradeParty(Seller),
                        BuyerTradeParty = ToTradeParty(Buyer),
                    },
                    ApplicableHeaderTradeDelivery = new HeaderTradeDeliveryType
                    {
                        ActualDeliverySupplyChainEvent = ActualDeliveryDate == null ? null : new SupplyChainEventType { OccurrenceDateTime = Helpers.GetDateTime(ActualDeliveryDate.Value) },
                    },
                    ApplicableHeaderTradeSettlement = new HeaderTradeSettlementType
                    {
                        PaymentReference = string.IsNullOrEmpty(PaymentReference) ? null : Helpers.GetText(PaymentReference),
                        InvoiceCurrencyCode = new CurrencyCodeType { Value = currency },
                        SpecifiedTradeSettlementPaymentMeans = PaymentMeans == null || PaymentMeans.TypeCode == PaymentMeansTypeCodes.Unknown ? null : new[]
                        {
                            new TradeSettlementPaymentMeansType
                            {
                                TypeCode = Helpers.GetCode(((int)PaymentMeans.TypeCode).ToString()),
                                Information = string.IsNullOrEmpty(PaymentMeans.Information) ? null : Helpers.GetText(PaymentMeans.Information),
                                PayerPartyDebtorFinancialAccount = DebitorBankAccounts.FirstOrDefault() is { } debit ? new DebtorFinancialAccountType { IBANID = Helpers.GetID(debit.IBAN) } : null,
                                PayeePartyCreditorFinancialAccount = CreditorBankAccounts.FirstOrDefault() is { } credit ? new CreditorFinancialAccountType { IBANID = Helpers.GetID(credit.IBAN), AccountName = string.IsNullOrEmpty(credit.Name) ? null : Helpers.GetText(credit.Name) } : null,
                                PayeeSpecifiedCreditorFinancialInstitution = CreditorBankAccounts.FirstOrDefault()?.BIC is { Length: > 0 } bic ? new CreditorFinancialInstitutionType { BICID = Helpers.GetID(bic) } : null,
                            },
                        },
                        ApplicableTradeTax = Taxes.Count == 0 ? null : Taxes.Select(t => new TradeTaxType
                        {
                            CalculatedAmount = Amount(t.TaxAmount),
                            TypeCode = Helpers.GetCode(t.TypeCode.ToString()),
                            ExemptionReason = string.IsNullOrEmpty(t.ExemptionReason) ? null : Helpers.GetText(t.ExemptionReason),
                            BasisAmount = Amount(t.BasisAmount),
                            CategoryCode = Helpers.GetCode(t.CategoryCode.ToString()),
                            RateApplicablePercent = t.Percent,
                        }).ToArray(),
                        BillingSpecifiedPeriod = BillingPeriodStart == null && BillingPeriodEnd == null ? null : new SpecifiedPeriodType
                        {
                            StartDateTime = BillingPeriodStart == null ? null : Helpers.GetDateTime(BillingPeriodStart.Value),
                            EndDateTime = BillingPeriodEnd == null ? null : Helpers.GetDateTime(BillingPeriodEnd.Value),
                        },
                        SpecifiedTradePaymentTerms = _paymentTerms.Count == 0 ? null : _paymentTerms.Select(t => new TradePaymentTermsType
                        {
                            Description = string.IsNullOrEmpty(t.Description) ? null : Helpers.GetText(t.Description),
                            DueDateDateTime = t.DueDate == null ? null : Helpers.GetDateTime(t.DueDate.Value),
                            DirectDebitMandateID = string.IsNullOrEmpty(PaymentMeans?.SEPAMandateReference) ? null : Helpers.GetID(PaymentMeans.SEPAMandateReference),
                        }).ToArray(),
                        SpecifiedTradeSettlementHeaderMonetarySummation = new TradeSettlementHeaderMonetarySummationType
                        {
                            LineTotalAmount = Amount(LineTotalAmount),
                            ChargeTotalAmount = Amount(ChargeTotalAmount),
                            AllowanceTotalAmount = Amount(AllowanceTotalAmount),
                            TaxBasisTotalAmount = Amount(TaxBasisAmount),
                            TaxTotalAmount = TaxTotalAmount == null ? null : new[] { new AmountType { Value = TaxTotalAmount.Value, currencyID = Currency.ToString() } },
                            GrandTotalAmount = Amount(GrandTotalAmount),
                            TotalPrepaidAmount = Amount(TotalPrepaidAmount),
                            DuePayableAmount = Amount(DuePayableAmount),
                        },
                    },
                },
            };
            using var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false, Encoding = new System.Text.UTF8Encoding(false) });
            Serializer.Serialize(writer, invoice);
        }

        private static TradePartyType ToTradeParty(Party party)
        {
            if (party == null)
                return null;
            var country = party.Country is { } code && Enum.TryParse<CountryIDContentType>(code.ToString(), out var id) ? new CountryIDType { Value = id } : null;
            return new TradePartyType
            {
                Name = Helpers.GetText(party.Name),
                PostalTradeAddress = new TradeAddressType
                {
                    PostcodeCode = string.IsNullOrEmpty(party.Postcode) ? null : Helpers.GetCode(party.Postcode),
                    LineOne = string.IsNullOrEmpty(party.Street) ? null : Helpers.GetText(party.Street),
                    LineTwo = string.IsNullOrEmpty(party.AddressLine3) ? null : Helpers.GetText(party.AddressLine3),
                    CityName = string.IsNullOrEmpty(party.City) ? null : Helpers.GetText(party.City),
                    CountryID = country,
                    CountrySubDivisionName = string.IsNullOrEmpty(party.CountrySubdivisionName) ? null : Helpers.GetText(party.CountrySubdivisionName),
                },
            };
        }

        private static Party FromTradeParty(TradePartyType party)
        {
            if (party == null)
                return null;
            var address = party.PostalTradeAddress;
            return new Party
            {
                Name = party.Name?.Value,
                Street = address?.LineOne?.Value,
                AddressLine3 = address?.LineTwo?.Value,
                Postcode = address?.PostcodeCode?.Value,
                City = address?.CityName?.Value,
                Country = address?.CountryID != null && Enum.TryParse<CountryCodes>(address.CountryID.Value.ToString(), out var c) ? c : null,
                CountrySubdivisionName = address?.CountrySubDivisionName?.Value,
            };
        }

        /// <summary>
        /// The version of the XML: the CII D16B namespace is ZUGFeRD 2.x, the older CrossIndustryDocument namespace 1.x.
        /// Read from the stream's start (callers Load the same stream first); its position is kept.
        /// </summary>
        public static ZUGFeRDVersion GetVersion(Stream stream)
        {
            // Only Version1 or Version23 can come back: this stub never reports Version20, which
            // the library returns for ZUGFeRD 2.0 files.
            var start = stream.CanSeek ? stream.Position : 0;
            try
            {
                if (stream.CanSeek)
                    stream.Position = 0;
                using var reader = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false });
                reader.MoveToContent();
                return reader.NamespaceURI.Contains("CrossIndustryDocument", StringComparison.Ordinal) ? ZUGFeRDVersion.Version1 : ZUGFeRDVersion.Version23;
            }
            finally
            {
                if (stream.CanSeek) stream.Position = start;
            }
        }

        public static ZUGFeRDVersion GetVersion(string filename)
        {
            using var file = File.OpenRead(filename);
            return GetVersion(file);
        }

        public static InvoiceDescriptor Load(string filename)
        {
            using var file = File.OpenRead(filename);
            return Load(file);
        }

        private static DateTime? ParseDate(DateTimeType value)
            => value?.Item?.Value is { } text && DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;

        /// <summary>Reads a CII invoice; anything else gives IllegalStreamException.</summary>
        public static InvoiceDescriptor Load(Stream stream)
        {
            CrossIndustryInvoiceType invoice;
            try
            {
                // Only CII D16B deserializes. A ZUGFeRD 1 or UBL document, which the library
                // reads, makes XmlSerializer throw InvalidOperationException, and that becomes
                // IllegalStreamException here.
                invoice = (CrossIndustryInvoiceType)Serializer.Deserialize(stream);
            }
            catch (InvalidOperationException ex)
            {
                throw new IllegalStreamException("The stream holds no CII invoice.", ex);
            }
            var document = invoice.ExchangedDocument;
            var agreement = invoice.SupplyChainTradeTransaction?.ApplicableHeaderTradeAgreement;
            var settlement = invoice.SupplyChainTradeTransaction?.ApplicableHeaderTradeSettlement;
            var sums = settlement?.SpecifiedTradeSettlementHeaderMonetarySummation;
            var result = new InvoiceDescriptor
            {
                InvoiceNo = document?.ID?.Value,
                InvoiceDate = ParseDate(document?.IssueDateTime),
                Type = document?.TypeCode != null && int.TryParse(document.TypeCode.Value.ToString().Substring(4), out var t) ? (InvoiceType)t : InvoiceType.Unknown,
                Profile = ProfileOf(invoice.ExchangedDocumentContext?.GuidelineSpecifiedDocumentContextParameter?.ID?.Value),
                BusinessProcess = invoice.ExchangedDocumentContext?.BusinessProcessSpecifiedDocumentContextParameter?.ID?.Value,
                Currency = settlement?.InvoiceCurrencyCode != null && Enum.TryParse<CurrencyCodes>(settlement.InvoiceCurrencyCode.Value.ToString(), out var cur) ? cur : CurrencyCodes.EUR,
                ReferenceOrderNo = agreement?.BuyerReference?.Value,
                Seller = FromTradeParty(agreement?.SellerTradeParty),
                Buyer = FromTradeParty(agreement?.BuyerTradeParty),
                LineTotalAmount = sums?.LineTotalAmount?.Value,
                ChargeTotalAmount = sums?.ChargeTotalAmount?.Value,
                AllowanceTotalAmount = sums?.AllowanceTotalAmount?.Value,
                TaxBasisAmount = sums?.TaxBasisTotalAmount?.Value,
                TaxTotalAmount = sums?.TaxTotalAmount?.FirstOrDefault()?.Value,
                GrandTotalAmount = sums?.GrandTotalAmount?.Value,
                TotalPrepaidAmount = sums?.TotalPrepaidAmount?.Value,
                DuePayableAmount = sums?.DuePayableAmount?.Value,
            };
            foreach (var line in invoice.SupplyChainTradeTransaction?.IncludedSupplyChainTradeLineItem ?? Array.Empty<SupplyChainTradeLineItemType>())
            {
                var tax = line.SpecifiedLineTradeSettlement?.ApplicableTradeTax;
                var quantity = line.SpecifiedLineTradeDelivery?.BilledQuantity;
                // The unit quantity and the global ID are always passed as null, because the stub
                // neither writes nor reads them, while the library reads both back from the line.
                result.AddTradeLineItem(line.AssociatedDocumentLineDocument?.LineID?.Value, line.SpecifiedTradeProduct?.Name?.Value, line.SpecifiedTradeProduct?.Description?.Value,
                    Enum.TryParse<QuantityCodes>(quantity?.unitCode, out var unit) ? unit : QuantityCodes.Unknown, null,
                    line.SpecifiedLineTradeAgreement?.GrossPriceProductTradePrice?.ChargeAmount?.Value, line.SpecifiedLineTradeAgreement?.NetPriceProductTradePrice?.ChargeAmount?.Value,
                    quantity?.Value ?? 0m, line.SpecifiedLineTradeSettlement?.SpecifiedTradeSettlementLineMonetarySummation?.LineTotalAmount?.Value,
                    Enum.TryParse<TaxTypes>(tax?.TypeCode?.Value, out var taxType) ? taxType : TaxTypes.Unknown,
                    Enum.TryParse<TaxCategoryCodes>(tax?.CategoryCode?.Value, out var category) ? category : TaxCategoryCodes.Unknown, tax?.RateApplicablePercent ?? 0m,
                    line.AssociatedDocumentLineDocument?.IncludedNote?.FirstOrDefault()?.Content?.Value, null, line.SpecifiedTradeProduct?.SellerAssignedID?.Value);
            }
            foreach (var tax in settlement?.ApplicableTradeTax ?? Array.Empty<TradeTaxType>())
                result.Taxes.Add(new Tax
                {
                    BasisAmount = tax.BasisAmount?.Value ?? 0m,
                    Percent = tax.RateApplicablePercent ?? 0m,
                    TypeCode = Enum.TryParse<TaxTypes>(tax.TypeCode?.Value, out var tt) ? tt : TaxTypes.Unknown,
                    CategoryCode = Enum.TryParse<TaxCategoryCodes>(tax.CategoryCode?.Value, out var tc) ? tc : TaxCategoryCodes.Unknown,
                    ExemptionReason = tax.ExemptionReason?.Value,
                });
            if (settlement?.SpecifiedTradeSettlementPaymentMeans?.FirstOrDefault() is { } means)
            {
                result.PaymentMeans = new PaymentMeans
                {
                    TypeCode = int.TryParse(means.TypeCode?.Value, out var code) ? (PaymentMeansTypeCodes)code : PaymentMeansTypeCodes.Unknown,
                    Information = means.Information?.Value,
                    SEPAMandateReference = settlement.SpecifiedTradePaymentTerms?.FirstOrDefault()?.DirectDebitMandateID?.Value,
                };
                if (means.PayeePartyCreditorFinancialAccount?.IBANID?.Value is { } creditIban)
                    result.AddCreditorFinancialAccount(creditIban, means.PayeeSpecifiedCreditorFinancialInstitution?.BICID?.Value, name: means.PayeePartyCreditorFinancialAccount.AccountName?.Value);
                // The debtor account comes back with a null BIC, because Save writes only its
                // IBAN.
                if (means.PayerPartyDebtorFinancialAccount?.IBANID?.Value is { } debitIban)
                    result.AddDebitorFinancialAccount(debitIban, null);
            }
            foreach (var terms in settlement?.SpecifiedTradePaymentTerms ?? Array.Empty<TradePaymentTermsType>())
                result.AddTradePaymentTerms(terms.Description?.Value, ParseDate(terms.DueDateDateTime));
            result.PaymentReference = settlement?.PaymentReference?.Value;
            result.BillingPeriodStart = ParseDate(settlement?.BillingSpecifiedPeriod?.StartDateTime);
            result.BillingPeriodEnd = ParseDate(settlement?.BillingSpecifiedPeriod?.EndDateTime);
            result.ActualDeliveryDate = ParseDate(invoice.SupplyChainTradeTransaction?.ApplicableHeaderTradeDelivery?.ActualDeliverySupplyChainEvent?.OccurrenceDateTime);
            foreach (var note in document?.IncludedNote ?? Array.Empty<NoteType>())
                result.AddNote(note.Content?.Value, Enum.TryParse<SubjectCodes>(note.SubjectCode?.Value, out var s) ? s : SubjectCodes.Unknown);
            return result;
        }
    }

    public class IllegalStreamException : Exception
    {
        public IllegalStreamException(string message, Exception inner) : base(message, inner) { }
    }
}
