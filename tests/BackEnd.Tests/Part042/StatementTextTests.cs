/*
 * Wraps a chosen :86: field in a one-booking MT940 statement and parses it with
 * Swift9xxBase.ReadAllMessages. It then checks how Helper derives the purpose text and the entry
 * text from the parsed SwiftStatementLine. Two further theories check Helper's IBAN and BIC
 * validation on plain strings.
 */
using System.Text;
using Galvira.Swift;
using Priletra.cash.fints;

namespace BackEnd.Tests.Part042;

public class StatementTextTests
{
    // One MT940 statement with one booking; the :86: field follows the German ZKA layout.
    private static SwiftStatementLine Line(string field86)
    {
        // The opening balance of 1000,00 credit minus the 12,34 debit booking gives the closing
        // balance of 987,66, so the statement is consistent whatever :86: holds.
        string mt940 = ":20:STARTUMS\r\n:25:12345678/0123456789\r\n:28C:00001/001\r\n:60F:C231201EUR1000,00\r\n" +
                       ":61:2312011201DR12,34NMSCNONREF\r\n:86:" + field86 + "\r\n:62F:C231201EUR987,66\r\n-\r\n";
        // Latin1 encodes the text as single-byte characters, and 940 selects the MT940 message
        // type to read.
        var messages = Swift9xxBase.ReadAllMessages(new MemoryStream(Encoding.Latin1.GetBytes(mt940)), 940);
        // The nested Assert.Single fails the test unless there is exactly one message holding
        // exactly one statement line.
        return (SwiftStatementLine)Assert.Single(Assert.Single(messages).StatementLines)!;
    }

    [Theory]
    // SEPA purpose: the tags go, their values stay.
    [InlineData("105?00BASISLASTSCHRIFT?20EREF+ABC123 ?21MREF+M-77 ?22SVWZ+Beitrag Dezember", "ABC123 M-77 SVWZ+Beitrag Dezember")]
    // A DATUM inside the text gets one blank in front.
    [InlineData("166?00GUTSCHRIFT?20EREF+X1?21SVWZ+MieteDATUM 01.12.2023", "X1SVWZ+Miete DATUM 01.12.2023")]
    [InlineData("166?00GUTSCHRIFT?20EREF+X1 ?21DATUM 01.12.2023", "X1 DATUM 01.12.2023")]
    // Without SEPA tags the purpose lines are joined line by line.
    [InlineData("020?00UEBERWEISUNG?20Rechnung 4711?21Kunde 42", "Rechnung 4711\nKunde 42\n")]
    public void PurposeText(string field86, string expected)
    {
        // The expected strings use \n and are converted to Environment.NewLine, so the line-joined
        // case matches on every platform.
        Assert.Equal(expected.Replace("\n", Environment.NewLine), Helper.GetPurposeText(Line(field86)));
    }

    /// <summary>
    /// The booking text after ?00 comes back in capitals with umlauts. "Rueckbelastung" and
    /// "Retourenbelastung" both give RÜCKBELASTUNG, and "berweisung" still gives ÜBERWEISUNG.
    /// </summary>
    [Theory]
    [InlineData("020?00UEBERWEISUNG?20x", "ÜBERWEISUNG")]
    [InlineData("008?00DAUERAUFTRAG?20x", "DAUERAUFTRAG")]
    [InlineData("109?00Rueckbelastung?20x", "RÜCKBELASTUNG")]
    [InlineData("109?00Retourenbelastung?20x", "RÜCKBELASTUNG")]
    [InlineData("020?00berweisung?20x", "ÜBERWEISUNG")]
    // Without a booking text the ZKA transaction code decides.
    [InlineData("052?20x", "DAUERAUFTRAGSGUTSCHRIFT")]
    [InlineData("005?20x", "LASTSCHRIFT")]
    [InlineData("999?20x", "SONSTIGE BUCHUNG")]
    public void EntryText(string field86, string expected)
    {
        Assert.Equal(expected, Helper.GetEntryText(Line(field86)));
    }

    /// <summary>
    /// Blanks and lower case are accepted. Changing the check digits from 89 to 88, dropping one
    /// digit, or passing an empty string makes the IBAN invalid.
    /// </summary>
    [Theory]
    [InlineData("DE89 3704 0044 0532 0130 00", true)]
    [InlineData("de89370400440532013000", true)]
    [InlineData("DE88370400440532013000", false)]
    [InlineData("DE8937040044053201300", false)]
    [InlineData("", false)]
    public void IbanCheck(string iban, bool valid)
    {
        Assert.Equal(valid, Helper.IBANisValid(iban));
    }

    /// <summary>
    /// Both the 8- and the 11-character forms pass. Seven characters, lower case, or a digit in the
    /// first position fail.
    /// </summary>
    [Theory]
    [InlineData("COBADEFFXXX", true)]
    [InlineData("COBADEFF", true)]
    [InlineData("COBADEF", false)]
    [InlineData("cobadeffxxx", false)]
    [InlineData("1OBADEFFXXX", false)]
    public void BicCheck(string bic, bool valid)
    {
        Assert.Equal(valid, Helper.BICisValid(bic));
    }
}
