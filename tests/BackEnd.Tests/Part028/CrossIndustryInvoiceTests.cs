using System.Xml.Serialization;
using Raldero.zugferd2.EN16931;
using Raldero.zugferd2.EN16931.Codelists;

namespace BackEnd.Tests.Part028;

public class CrossIndustryInvoiceTests
{
    [Fact]
    public void InvoiceIsWrittenAndReadBackWithTheXmlSerializer()
    {
        var invoice = new CrossIndustryInvoiceType
        {
            ExchangedDocumentContext = new ExchangedDocumentContextType
            {
                GuidelineSpecifiedDocumentContextParameter = new DocumentContextParameterType { ID = Helpers.GetID(IDs.BT24) }
            },
            ExchangedDocument = new ExchangedDocumentType
            {
                ID = Helpers.GetID(4711),
                TypeCode = Helpers.GetDocumentCode(DocumentCodeContentType.Item380),
                IssueDateTime = Helpers.GetDateTime(new DateTime(2026, 3, 9)),
                IncludedNote = Helpers.GetNotes(UNTDID4451.AAI, "Kurs\u001EMärz", null)
            },
            SupplyChainTradeTransaction = new SupplyChainTradeTransactionType
            {
                ApplicableHeaderTradeAgreement = new HeaderTradeAgreementType
                {
                    SellerTradeParty = new TradePartyType
                    {
                        Name = Helpers.GetText("Bildungswerk Nord"),
                        PostalTradeAddress = new TradeAddressType
                        {
                            LineOne = Helpers.GetText("Hafenstraße 1"),
                            PostcodeCode = Helpers.GetCode("20457"),
                            CityName = Helpers.GetText("Hamburg"),
                            CountryID = new CountryIDType { Value = (CountryIDContentType)Enum.Parse(typeof(CountryIDContentType), "DE") }
                        }
                    }
                },
                ApplicableHeaderTradeSettlement = new HeaderTradeSettlementType
                {
                    InvoiceCurrencyCode = new CurrencyCodeType { Value = CurrencyCodeContentType.EUR },
                    SpecifiedTradeSettlementHeaderMonetarySummation = new TradeSettlementHeaderMonetarySummationType
                    {
                        DuePayableAmount = Helpers.GetCurrency(119.5, CurrencyCodeContentType.EUR)
                    }
                }
            }
        };

        // One serializer is used both to write and to read, so both directions use the same type
        // mapping.
        var serializer = new XmlSerializer(typeof(CrossIndustryInvoiceType));
        var text = new StringWriter();
        serializer.Serialize(text, invoice);
        var xml = text.ToString();
        // Root is never null for a parsed document with content. Its Name prints in
        // {namespace}local form, which is what the next assertion compares.
        var root = System.Xml.Linq.XDocument.Parse(xml).Root!;
        Assert.Equal("{urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100}CrossIndustryInvoice", root.Name.ToString());
        // The issue date of 9 March 2026 is written as the digits yyyyMMdd, 20260309. The format
        // attribute 102 marks that form.
        Assert.Contains(">20260309<", xml);
        Assert.Contains("format=\"102\"", xml);

        // Reads the text just written with the same serializer, so each assertion below checks a
        // value that went out and came back.
        var back = (CrossIndustryInvoiceType)serializer.Deserialize(new StringReader(xml))!;
        Assert.Equal("4711", back.ExchangedDocument.ID.Value);
        Assert.Equal(DocumentCodeContentType.Item380, back.ExchangedDocument.TypeCode.Value);
        var note = Assert.Single(back.ExchangedDocument.IncludedNote);
        Assert.Equal("KursMärz", note.Content.Value);
        Assert.Equal("AAI", note.SubjectCode.Value);
        var address = back.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.PostalTradeAddress;
        Assert.Equal(CountryIDContentType.DE, address.CountryID.Value);
        Assert.Equal("20457", address.PostcodeCode.Value);
        var due = back.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount;
        // The double 119.5 given to GetCurrency is read back as the decimal 119.5.
        Assert.Equal(119.5m, due.Value);
        // currencyID is a plain string here, not the enum used to set it.
        Assert.Equal("EUR", due.currencyID);
    }

    [Theory]
    [InlineData(null, null)]
    [InlineData("Hafen\u001Estraße\u001E", "Hafenstraße")]
    [InlineData("", "")]
    public void GetTextDropsRecordSeparatorsAndKeepsNull(string? input, string? expected)
    {
        Assert.Equal(expected, Helpers.GetText(input!)?.Value);
    }

    [Fact]
    public void GetCodeAndGetTextsKeepTheValueAsGiven()
    {
        // GetCode keeps inner spaces, so 20 457 is not compacted.
        Assert.Equal("20 457", Helpers.GetCode("20 457").Value);
        // GetTexts neither strips the separator nor drops the null argument. It yields one entry
        // per argument, and the second entry has a null Value.
        Assert.Equal(["a\u001Eb", null], Helpers.GetTexts("a\u001Eb", null).Select(t => t.Value));
    }
}
