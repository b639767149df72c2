// Stand-in for the invoice model of s2industries.ZUGFeRD (not served): parties, contacts, tax, payment and line data
// held by the invoice descriptor.
using System;
using System.Collections.Generic;

namespace s2industries.ZUGFeRD
{
    public class GlobalID
    {
        public GlobalID() { }

        public GlobalID(GlobalIDSchemeIdentifiers schemeID, string id)
        {
            SchemeID = schemeID;
            ID = id;
        }

        public GlobalIDSchemeIdentifiers SchemeID { get; set; }

        public string ID { get; set; }
    }

    public class Party
    {
        public string ID { get; set; }
        public GlobalID GlobalID { get; set; }
        public string Name { get; set; }
        public string ContactName { get; set; }
        public string Street { get; set; }
        public string AddressLine3 { get; set; }
        public string Postcode { get; set; }
        public string City { get; set; }
        public CountryCodes? Country { get; set; }
        public string CountrySubdivisionName { get; set; }
        public string Description { get; set; }
    }

    public class Contact
    {
        public string Name { get; set; }
        public string OrgUnit { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNo { get; set; }
        public string FaxNo { get; set; }
    }

    public class ElectronicAddress
    {
        public ElectronicAddressSchemeIdentifiers ElectronicAddressSchemeID { get; set; }
        public string Address { get; set; }
    }

    public class TaxRegistration
    {
        public string No { get; set; }
        public TaxRegistrationSchemeID SchemeID { get; set; }
    }

    public class Note
    {
        public Note(string content, SubjectCodes subjectCode, ContentCodes contentCode)
        {
            Content = content;
            SubjectCode = subjectCode;
            ContentCode = contentCode;
        }

        public string Content { get; set; }
        public SubjectCodes SubjectCode { get; set; }
        public ContentCodes ContentCode { get; set; }
    }

    public class Tax
    {
        public decimal BasisAmount { get; set; }
        public decimal Percent { get; set; }
        public decimal TaxAmount => Math.Round(BasisAmount * Percent / 100m, 2, MidpointRounding.AwayFromZero);
        public TaxTypes TypeCode { get; set; }
        public TaxCategoryCodes CategoryCode { get; set; }
        public decimal? AllowanceChargeBasisAmount { get; set; }
        public string ExemptionReason { get; set; }
    }

    public class PaymentTerms
    {
        public string Description { get; set; }
        public DateTime? DueDate { get; set; }
    }

    public class PaymentMeans
    {
        public PaymentMeansTypeCodes TypeCode { get; set; }
        public string Information { get; set; }
        public string SEPACreditorIdentifier { get; set; }
        public string SEPAMandateReference { get; set; }
    }

    public class BankAccount
    {
        public string ID { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string Bankleitzahl { get; set; }
        public string BankName { get; set; }
        public string Name { get; set; }
    }

    public class BaseReferencedDocument
    {
        public string ID { get; set; }
        public DateTime? IssueDateTime { get; set; }
    }

    public class ContractReferencedDocument : BaseReferencedDocument { }

    public class BuyerOrderReferencedDocument : BaseReferencedDocument { }

    public class AdditionalReferencedDocument : BaseReferencedDocument
    {
        public AdditionalReferencedDocumentTypeCode TypeCode { get; set; }
        public string Name { get; set; }
        public byte[] AttachmentBinaryObject { get; set; }
        public string Filename { get; set; }
    }

    public class SpecifiedProcuringProject
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }

    public class TradeLineItem
    {
        public string LineID { get; set; }
        public GlobalID GlobalID { get; set; }
        public string SellerAssignedID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public QuantityCodes UnitCode { get; set; }
        public decimal? UnitQuantity { get; set; }
        public decimal? GrossUnitPrice { get; set; }
        public decimal? NetUnitPrice { get; set; }
        public decimal BilledQuantity { get; set; }
        public decimal? LineTotalAmount { get; set; }
        public TaxTypes TaxType { get; set; }
        public TaxCategoryCodes TaxCategoryCode { get; set; }
        public decimal TaxPercent { get; set; }
        public string Comment { get; set; }
    }
}
