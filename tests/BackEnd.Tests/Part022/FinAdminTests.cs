/*
 * Checks the FinAdmin helpers for FinTS: the INI letter built from an embedded HTML template, a
 * contact and a public key; the connection kind read from a bank address; and the two-row
 * fingerprint format.
 */
using System.Security.Cryptography;
using System.Text;
using Galvira.FinTS;
using Galvira.FinTS.Forms;

namespace BackEnd.Tests.Part022;

public class FinAdminTests
{
    [Fact]
    public void IniLetterTemplateIsFilledFromContactAndKey()
    {
        // The template is an embedded resource of the library, and every placeholder marked with
        // <% must be replaced.
        using var template = new StreamReader(typeof(FinAdmin).Assembly.GetManifestResourceStream("Galvira.FinTS.Forms.IniLetter.htm")!, Encoding.UTF8);
        var contact = new FinContact { ContactName = "Testbank", BankCode = "12345678", UserID = "user1" };
        contact.SetSecurityMedia(FinSecurityMediaType.Keyfile, "/tmp/none.rdh2");
        contact.SecurityProfile = new FinSecurityProfile("RDH", 10);
        // Key number 2 and version 7 print padded to three digits, and the exponent prints as
        // spaced hex bytes.
        var key = new FinSecureKey(FinSecureKeyType.EncryptionPublic,
            new RSAParameters { Exponent = new byte[] { 1, 0, 1 }, Modulus = Enumerable.Range(1, 20).Select(i => (byte)i).ToArray() }, 2, 7);

        string letter = FinAdmin.GenerateIniLetter(template.ReadToEnd(), contact, key);

        Assert.DoesNotContain("<%", letter);
        Assert.Contains("Bankleitzahl: 12345678", letter);
        Assert.Contains("Schlüsselnummer: 002", letter);
        Assert.Contains("Schlüsselversion: 007", letter);
        Assert.Contains("Sicherheitsprofil: RDH-10", letter);
        Assert.Contains("01 00 01", letter);
        // 16 bytes a line, the rest on the next.
        Assert.Contains("01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10" + Environment.NewLine + "11 12 13 14", letter);
    }

    /// <summary>
    /// An https URL gives Http, and a host with a numeric port or a bare IP gives Tcp. A port that
    /// is not a number, or a scheme with no host, gives Unknown.
    /// </summary>
    [Theory]
    [InlineData("https://banking.example/fints", FinCommService.Http)]
    [InlineData("hbci.example:3000", FinCommService.Tcp)]
    [InlineData("10.1.2.3", FinCommService.Tcp)]
    [InlineData("hbci.example:port", FinCommService.Unknown)]
    [InlineData("https://", FinCommService.Unknown)]
    public void CommServiceIsDetectedFromTheAddress(string address, FinCommService expected)
    {
        Assert.Equal(expected, FinAdmin.DetectCommService(address));
    }

    [Fact]
    public void FingerprintIsPrintedInTwoRows()
    {
        // With four bytes, each row holds two of them, and the rows are separated by the
        // platform's newline.
        Assert.Equal("AA BB" + Environment.NewLine + "CC DD", FinAdmin.FormatFingerprint(new byte[] { 0xAA, 0xBB, 0xCC, 0xDD }));
    }
}
