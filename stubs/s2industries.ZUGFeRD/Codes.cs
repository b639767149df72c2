// Stand-in for the code lists of s2industries.ZUGFeRD (not served): versions, profiles, formats and the UN/CEFACT
// and UNTDID codes the project names.
namespace s2industries.ZUGFeRD
{
    public enum ZUGFeRDVersion { Version1 = 100, Version20 = 200, Version23 = 230 }

    public enum ZUGFeRDFormats { UNDEFINED, CII, UBL }

    public enum Profile { Unknown = 0, Minimum = 1, Basic = 2, Comfort = 4, Extended = 8, XRechnung1 = 16, XRechnung = 32, EReporting = 64, BasicWL = 128, EN16931 = 256 }

    public enum InvoiceType
    {
        Unknown = 0, Invoice = 380, Correction = 384, CreditNote = 381, DebitNote = 383, SelfBilledInvoice = 389, PartialInvoice = 326,
        PrepaymentInvoice = 386, Cancellation = 457, CorrectionOld = 1380,
    }

    /// <summary>
    /// Only twelve currencies are listed, where the library's enum holds the full ISO 4217 list.
    /// </summary>
    public enum CurrencyCodes { EUR, USD, GBP, CHF, PLN, CZK, DKK, SEK, NOK, HUF, JPY, CNY }

    public enum CountryCodes
    {
        AD, AE, AF, AG, AI, AL, AM, AO, AQ, AR, AS, AT, AU, AW, AX, AZ, BA, BB, BD, BE, BF, BG, BH, BI, BJ, BL, BM, BN, BO, BQ,
        BR, BS, BT, BV, BW, BY, BZ, CA, CC, CD, CF, CG, CH, CI, CK, CL, CM, CN, CO, CR, CU, CV, CW, CX, CY, CZ, DE, DJ, DK, DM,
        DO, DZ, EC, EE, EG, EH, ER, ES, ET, FI, FJ, FK, FM, FO, FR, GA, GB, GD, GE, GF, GG, GH, GI, GL, GM, GN, GP, GQ, GR, GS,
        GT, GU, GW, GY, HK, HM, HN, HR, HT, HU, ID, IE, IL, IM, IN, IO, IQ, IR, IS, IT, JE, JM, JO, JP, KE, KG, KH, KI, KM, KN,
        KP, KR, KW, KY, KZ, LA, LB, LC, LI, LK, LR, LS, LT, LU, LV, LY, MA, MC, MD, ME, MF, MG, MH, MK, ML, MM, MN, MO, MP, MQ,
        MR, MS, MT, MU, MV, MW, MX, MY, MZ, NA, NC, NE, NF, NG, NI, NL, NO, NP, NR, NU, NZ, OM, PA, PE, PF, PG, PH, PK, PL, PM,
        PN, PR, PS, PT, PW, PY, QA, RE, RO, RS, RU, RW, SA, SB, SC, SD, SE, SG, SH, SI, SJ, SK, SL, SM, SN, SO, SR, SS, ST, SV,
        SX, SY, SZ, TC, TD, TF, TG, TH, TJ, TK, TL, TM, TN, TO, TR, TT, TV, TW, TZ, UA, UG, UM, US, UY, UZ, VA, VC, VE, VG, VI,
        VN, VU, WF, WS, XI, YE, YT, ZA, ZM, ZW, Unknown,
    }

    public enum TaxRegistrationSchemeID { Unknown, FC, VA }

    public enum ElectronicAddressSchemeIdentifiers { EM, GermanyVatNumber, LeitwegID, GLN, DUNS }

    public enum GlobalIDSchemeIdentifiers { Unknown, DUNS, GLN, Swift, ODETTE, CompanyNumber }

    public enum SubjectCodes { Unknown, AAI, ABZ, REG, PMT, SUR, ACY, AAK, ACB }

    public enum ContentCodes { Unknown, ST1, ST2, ST3, EEV, WEV }

    public enum TaxTypes { Unknown, VAT, LOC, FRE }

    public enum TaxCategoryCodes { Unknown, S, Z, E, AE, K, G, O, L, M, B }

    /// <summary>
    /// Only a small subset of the UN/ECE Recommendation 20 unit codes is listed, where the
    /// library's enum holds a much longer list.
    /// </summary>
    public enum QuantityCodes { Unknown, C62, H87, HUR, DAY, KGM, LTR, MTR, XPP, LS, MON, WEE, MIN, SEC, ANN, P1 }

    public enum PaymentMeansTypeCodes
    {
        Unknown = 0, NotDefined = 1, InCash = 10, Cheque = 20, CreditTransfer = 30, PaymentToBankAccount = 42, BankCard = 48,
        DirectDebit = 49, StandingAgreement = 57, SEPACreditTransfer = 58, SEPADirectDebit = 59, ClearingBetweenPartners = 97,
    }

    public enum AdditionalReferencedDocumentTypeCode { Unknown = 0, ReferenceDocument = 916, InvoiceDataSheet = 130, PriceSalesCatalog = 50 }
}
