// Written from the callers (SupplementaryEN16931.cs, 053 InvoiceManager) and the UN/CEFACT CII D16B schema that
// the generated classes beside this file follow: the rest of the EN16931 class set that xsd produced.
using System;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EN16931
{
	/// <summary>
	/// The root is written as a CrossIndustryInvoice element in this namespace. Its three children
	/// land in the same namespace, because XmlSerializer qualifies a member's element with the
	/// namespace of the class that declares it.
	/// </summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100")]
	[XmlRoot("CrossIndustryInvoice", Namespace = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100", IsNullable = false)]
	[Serializable]
	public class CrossIndustryInvoiceType
	{
		/// <summary>
		/// These properties carry no XmlElement attribute, so each is written as an element named
		/// exactly like the property, and a null one is left out. The context, document header and
		/// transaction come out in the order declared here.
		/// </summary>
		public ExchangedDocumentContextType ExchangedDocumentContext { get; set; }
		public ExchangedDocumentType ExchangedDocument { get; set; }
		public SupplyChainTradeTransactionType SupplyChainTradeTransaction { get; set; }
	}

	/// <summary>
	/// ExchangedDocument itself is qualified with the CrossIndustryInvoice namespace, since the
	/// root declares it. Its children ID, TypeCode, IssueDateTime and IncludedNote take this
	/// class's ReusableAggregateBusinessInformationEntity namespace instead.
	/// </summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class ExchangedDocumentType
	{
		public IDType ID { get; set; }
		public DocumentCodeType TypeCode { get; set; }
		public DateTimeType IssueDateTime { get; set; }
		/// <summary>
		/// XmlElement on an array writes one IncludedNote sibling per entry, with no wrapping
		/// element. A null or empty array writes no note, and two notes give two consecutive
		/// IncludedNote elements after IssueDateTime.
		/// </summary>
		[XmlElement("IncludedNote")]
		public NoteType[] IncludedNote { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class SupplyChainTradeTransactionType
	{
		/// <summary>
		/// Line items come first in the transaction, each as its own
		/// IncludedSupplyChainTradeLineItem element. The header agreement, delivery and settlement
		/// follow in that order.
		/// </summary>
		[XmlElement("IncludedSupplyChainTradeLineItem")]
		public SupplyChainTradeLineItemType[] IncludedSupplyChainTradeLineItem { get; set; }
		public HeaderTradeAgreementType ApplicableHeaderTradeAgreement { get; set; }
		public HeaderTradeDeliveryType ApplicableHeaderTradeDelivery { get; set; }
		public HeaderTradeSettlementType ApplicableHeaderTradeSettlement { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class HeaderTradeAgreementType
	{
		/// <summary>
		/// BuyerReference precedes the seller and buyer parties. With a null reference, the
		/// agreement starts directly with SellerTradeParty.
		/// </summary>
		public TextType BuyerReference { get; set; }
		public TradePartyType SellerTradeParty { get; set; }
		public TradePartyType BuyerTradeParty { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class HeaderTradeSettlementType
	{
		/// <summary>
		/// Settlement members are written in declaration order: PaymentReference and the currency,
		/// then payment means, taxes, billing period and terms, and finally the monetary summation.
		/// Moving a property here moves its element in the output.
		/// </summary>
		public TextType PaymentReference { get; set; }
		public CurrencyCodeType InvoiceCurrencyCode { get; set; }
		[XmlElement("SpecifiedTradeSettlementPaymentMeans")]
		public TradeSettlementPaymentMeansType[] SpecifiedTradeSettlementPaymentMeans { get; set; }
		/// <summary>
		/// One ApplicableTradeTax element is written per array entry, so an invoice with two tax
		/// rates needs two TradeTaxType entries here. The line-level tax on LineTradeSettlementType
		/// is a single object instead.
		/// </summary>
		[XmlElement("ApplicableTradeTax")]
		public TradeTaxType[] ApplicableTradeTax { get; set; }
		public SpecifiedPeriodType BillingSpecifiedPeriod { get; set; }
		[XmlElement("SpecifiedTradePaymentTerms")]
		public TradePaymentTermsType[] SpecifiedTradePaymentTerms { get; set; }
		public TradeSettlementHeaderMonetarySummationType SpecifiedTradeSettlementHeaderMonetarySummation { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradePartyType
	{
		/// <summary>
		/// A party whose PostalTradeAddress is null writes only its Name element.
		/// </summary>
		public TextType Name { get; set; }
		public TradeAddressType PostalTradeAddress { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradeAddressType
	{
		/// <summary>
		/// PostcodeCode is a CodeType declared with the token data type, unlike the free-text
		/// address lines and city that follow it in this order.
		/// </summary>
		public CodeType PostcodeCode { get; set; }
		public TextType LineOne { get; set; }
		public TextType LineTwo { get; set; }
		public TextType CityName { get; set; }
		/// <summary>
		/// CountryID writes the member name of CountryIDContentType as its text. A CountryIDType
		/// that is created but never assigned writes AD, the enum's zero value.
		/// </summary>
		public CountryIDType CountryID { get; set; }
		public TextType CountrySubDivisionName { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class NoteType
	{
		/// <summary>
		/// Content is written before SubjectCode. SubjectCode holds a string rather than an enum,
		/// so any text placed in it is written unchecked.
		/// </summary>
		public TextType Content { get; set; }
		public CodeType SubjectCode { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	public class TextType
	{
		/// <summary>
		/// XmlText puts Value directly inside the element, with no child element. A TextType whose
		/// Value is null still writes the surrounding element, just empty.
		/// </summary>
		[XmlText]
		public string Value { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	public class CodeType
	{
		/// <summary>
		/// DataType token only marks the schema type. The string becomes the element text as in
		/// TextType, and nothing in this class checks its content.
		/// </summary>
		[XmlText(DataType = "token")]
		public string Value { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	public class AmountType
	{
		/// <summary>
		/// currencyID becomes an attribute of the amount element and is left off when null.
		/// </summary>
		[XmlAttribute(DataType = "token")]
		public string currencyID { get; set; }

		/// <summary>
		/// The decimal is written in invariant form with its own scale kept, so 19.9m writes 19.9
		/// while 19.90m writes 19.90. Any rounding to two places must happen before the value is
		/// assigned.
		/// </summary>
		[XmlText]
		public decimal Value { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	public class BinaryObjectType
	{
		/// <summary>
		/// mimeCode and filename become attributes of the element, and each is omitted when null.
		/// </summary>
		[XmlAttribute(DataType = "token")]
		public string mimeCode { get; set; }

		[XmlAttribute(DataType = "token")]
		public string filename { get; set; }

		/// <summary>
		/// The bytes are written as Base64 text, so every three bytes take four characters.
		/// </summary>
		[XmlText(DataType = "base64Binary")]
		public byte[] Value { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	public class DateTimeType
	{
		/// <summary>
		/// The property is named Item but serializes as a DateTimeString child element. Its format
		/// attribute and text come from DateTimeTypeDateTimeString.
		/// </summary>
		[XmlElement("DateTimeString")]
		public DateTimeTypeDateTimeString Item { get; set; }
	}

	/// <summary>
	/// AnonymousType gives this class no schema type name of its own; it appears only as the
	/// DateTimeString content of DateTimeType.
	/// </summary>
	[XmlType(AnonymousType = true, Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	public class DateTimeTypeDateTimeString
	{
		/// <summary>
		/// format is written as an attribute beside the text and omitted when null. Nothing here
		/// checks that the text in Value matches it.
		/// </summary>
		[XmlAttribute]
		public string format { get; set; }

		/// <summary>
		/// Value is a string, so the date is written exactly as the caller formatted it, with no
		/// DateTime conversion in this class.
		/// </summary>
		[XmlText]
		public string Value { get; set; }
	}

	/// <summary>
	/// This class sits in the QualifiedDataType namespace, so its DateTimeString child is qualified
	/// with that namespace. The one under DateTimeType uses the UnqualifiedDataType namespace
	/// instead.
	/// </summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public class FormattedDateTimeType
	{
		public FormattedDateTimeTypeDateTimeString DateTimeString { get; set; }
	}

	[XmlType(AnonymousType = true, Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public class FormattedDateTimeTypeDateTimeString
	{
		[XmlAttribute]
		public string format { get; set; }

		[XmlText]
		public string Value { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public class DocumentCodeType
	{
		/// <summary>
		/// The enum is written through XmlText, so the element text is the member's XmlEnum string:
		/// Item380 writes 380. A DocumentCodeType whose Value is never set writes 80, because
		/// Item80 is the zero value.
		/// </summary>
		[XmlText]
		public DocumentCodeContentType Value { get; set; }
	}

	/// <summary>UNTDID 1001 document name codes of EN 16931 invoices.</summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public enum DocumentCodeContentType
	{
		/// <summary>
		/// Each XmlEnum maps a member to the digit string that is written and read. Reading text
		/// not in this list makes XmlSerializer throw, so a new code needs a new member here.
		/// </summary>
		[XmlEnum("80")] Item80,
		[XmlEnum("81")] Item81,
		[XmlEnum("82")] Item82,
		[XmlEnum("84")] Item84,
		[XmlEnum("130")] Item130,
		[XmlEnum("202")] Item202,
		[XmlEnum("203")] Item203,
		[XmlEnum("204")] Item204,
		[XmlEnum("211")] Item211,
		[XmlEnum("261")] Item261,
		[XmlEnum("262")] Item262,
		[XmlEnum("295")] Item295,
		[XmlEnum("296")] Item296,
		[XmlEnum("308")] Item308,
		[XmlEnum("325")] Item325,
		[XmlEnum("326")] Item326,
		[XmlEnum("380")] Item380,
		[XmlEnum("381")] Item381,
		[XmlEnum("383")] Item383,
		[XmlEnum("384")] Item384,
		[XmlEnum("385")] Item385,
		[XmlEnum("386")] Item386,
		[XmlEnum("387")] Item387,
		[XmlEnum("388")] Item388,
		[XmlEnum("389")] Item389,
		[XmlEnum("390")] Item390,
		[XmlEnum("393")] Item393,
		[XmlEnum("394")] Item394,
		[XmlEnum("395")] Item395,
		[XmlEnum("396")] Item396,
		[XmlEnum("420")] Item420,
		[XmlEnum("456")] Item456,
		[XmlEnum("457")] Item457,
		[XmlEnum("458")] Item458,
		[XmlEnum("527")] Item527,
		[XmlEnum("532")] Item532,
		[XmlEnum("553")] Item553,
		[XmlEnum("575")] Item575,
		[XmlEnum("623")] Item623,
		[XmlEnum("633")] Item633,
		[XmlEnum("751")] Item751,
		[XmlEnum("780")] Item780,
		[XmlEnum("935")] Item935,
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public class CountryIDType
	{
		/// <summary>
		/// As in DocumentCodeType, the element text is the enum member's name, so only the codes
		/// listed in CountryIDContentType can be written or read.
		/// </summary>
		[XmlText]
		public CountryIDContentType Value { get; set; }
	}

	/// <summary>ISO 3166-1 alpha-2 country codes.</summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public enum CountryIDContentType
	{
		/// <summary>
		/// Members carry no XmlEnum attribute, so each name is its own wire text. AD, the first
		/// member, is the value of an unset field.
		/// </summary>
		AD, AE, AF, AG, AI, AL, AM, AO, AQ, AR, AS, AT, AU, AW, AX, AZ, BA, BB, BD, BE, BF, BG, BH, BI, BJ, BL, BM, BN, BO, BQ,
		BR, BS, BT, BV, BW, BY, BZ, CA, CC, CD, CF, CG, CH, CI, CK, CL, CM, CN, CO, CR, CU, CV, CW, CX, CY, CZ, DE, DJ, DK, DM,
		DO, DZ, EC, EE, EG, EH, ER, ES, ET, FI, FJ, FK, FM, FO, FR, GA, GB, GD, GE, GF, GG, GH, GI, GL, GM, GN, GP, GQ, GR, GS,
		GT, GU, GW, GY, HK, HM, HN, HR, HT, HU, ID, IE, IL, IM, IN, IO, IQ, IR, IS, IT, JE, JM, JO, JP, KE, KG, KH, KI, KM, KN,
		KP, KR, KW, KY, KZ, LA, LB, LC, LI, LK, LR, LS, LT, LU, LV, LY, MA, MC, MD, ME, MF, MG, MH, MK, ML, MM, MN, MO, MP, MQ,
		MR, MS, MT, MU, MV, MW, MX, MY, MZ, NA, NC, NE, NF, NG, NI, NL, NO, NP, NR, NU, NZ, OM, PA, PE, PF, PG, PH, PK, PL, PM,
		PN, PR, PS, PT, PW, PY, QA, RE, RO, RS, RU, RW, SA, SB, SC, SD, SE, SG, SH, SI, SJ, SK, SL, SM, SN, SO, SR, SS, ST, SV,
		SX, SY, SZ, TC, TD, TF, TG, TH, TJ, TK, TL, TM, TN, TO, TR, TT, TV, TW, TZ, UA, UG, UM, US, UY, UZ, VA, VC, VE, VG, VI,
		VN, VU, WF, WS, XI, YE, YT, ZA, ZM, ZW,
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public class CurrencyCodeType
	{
		/// <summary>
		/// Value writes the member name, for example EUR, and an unset Value writes AED, the zero
		/// member.
		/// </summary>
		[XmlText]
		public CurrencyCodeContentType Value { get; set; }
	}

	/// <summary>ISO 4217 currency codes.</summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public enum CurrencyCodeContentType
	{
		/// <summary>
		/// Only the currencies listed here can be expressed; reading any other code makes
		/// deserialization fail.
		/// </summary>
		AED, AUD, BGN, BRL, CAD, CHF, CNY, CZK, DKK, EUR, GBP, HKD, HUF, ILS, INR, ISK, JPY, KRW, MXN, NOK, NZD, PLN, RON, RSD,
		RUB, SEK, SGD, THB, TRY, UAH, USD, ZAR,
	}
}

namespace Raldero.zugferd2.EN16931.Codelists
{
	/// <summary>UNTDID 4451 text subject codes; the member name is the code written.</summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
	[Serializable]
	public enum UNTDID4451
	{
		/// <summary>
		/// These members have no XmlEnum attribute, so a member's name is the exact text it
		/// produces when serialized or converted with ToString. AAA is the zero value.
		/// </summary>
		AAA, AAB, AAC, AAD, AAE, AAF, AAG, AAH, AAI, AAJ, AAK, AAL, AAM, AAN, AAO, AAP, AAQ, AAR, AAS, AAT, AAU, AAV, AAW, AAX,
		AAY, AAZ, ABA, ABC, ABD, ABE, ABF, ABG, ABH, ABI, ABJ, ABK, ABL, ABM, ABN, ABO, ABP, ABQ, ABR, ABS, ABT, ABU, ABV, ABW,
		ABX, ABZ, ACA, ACB, ACC, ACD, ACE, ACF, ACG, ACH, ACI, ACJ, ACK, ACL, ACM, ACN, ACO, ACP, ACQ, ACR, ACS, ACT, ACU, ACV,
		ACW, ACX, ACY, ACZ, ADA, ADB, ADC, ADD, ADE, ADF, ADG, ADH, ADI, ADJ, ADK, ADL, ADM, ADN, ADO, ADP, ADQ, ADR, ADS, ADT,
		ADU, ADV, ADW, ADX, ADY, ADZ, AEA, AEB, AEC, AED, AEE, AEF, AEG, AEH, AEI, AEJ, AEK, AEL, AEM, AEN, AEO, AEP, AEQ, AER,
		AES, AET, AEU, AEV, AEW, AEX, AEY, AEZ, AFA, AFB, AFC, AFD, AFE, AFF, AFG, AFH, AFI, AFJ, AFK, AFL, AFM, AFN, AFO, AFP,
		AFQ, AFR, AFS, AFT, AFU, AFV, AFW, AFX, AFY, AFZ, AGA, AGB, AGC, AGD, AGE, AGF, AGG, AGH, AGI, AGJ, AGK, AGL, AGM, AGN,
		AGO, AGP, AGQ, AGR, AGS, AGT, AGU, AGV, AGW, AGX, AGY, AGZ, AHA, AHB, AHC, AHD, AHE, AHF, AHG, AHH, AHI, AHJ, AHK, AHL,
		AHM, AHN, AHO, AHP, AHQ, AHR, AHS, AHT, AHU, AHV, AHW, AHX, AHY, AHZ, AIA, AIB, AIC, AID, AIE, AIF, AIG, AIH, AII, AIJ,
		AIK, AIL, AIM, AIN, AIO, AIP, AIQ, AIR, AIS, AIT, AIU, AIV, AIW, AIX, AIY, AIZ, AJA, AJB, ALC, ALD, ALE, ALF, ALG, ALH,
		ALI, ALJ, ALK, ALL, ALM, ALN, ALO, ALP, ALQ, ARR, ARS, AUT, AUU, AUV, AUW, AUX, AUY, AUZ, AVA, AVB, AVC, AVD, AVE, AVF,
		BAG, BAH, BAI, BAJ, BAK, BAL, BAM, BAN, BAO, BAP, BAQ, BAR, BAS, BLC, BLD, BLE, BLF, BLG, BLH, BLI, BLJ, BLK, BLL, BLM,
		BLN, BLO, BLP, BLQ, BLR, BLS, BLT, BLU, BLV, BLW, BLX, BLY, BLZ, BMA, BMB, BMC, BMD, BME, CCI, CEX, CHG, CIP, CLP, CLR,
		COI, CUR, CUS, DAR, DCL, DEL, DIN, DOC, DUT, EUR, FBC, GBL, GEN, GS7, HAN, HAZ, ICN, IIN, IMI, IND, INS, INV, IRP, ITR,
		ITS, LAN, LIN, LOI, MCO, MDH, MKS, ORI, OSI, PAC, PAI, PAY, PKG, PKT, PMD, PMT, PRD, PRF, PRI, PUR, QIN, QQD, QUT, RAH,
		REG, RET, REV, RQR, SAF, SIC, SIN, SLR, SPA, SPG, SPH, SPP, SPT, SRN, SSR, SUR, TCA, TDT, TRA, TRR, TXD, WHI, ZZZ,
	}
}
