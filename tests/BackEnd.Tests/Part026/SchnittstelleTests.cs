/*
 * Round-trips DATEV-style files through Schnittstelle. The string constants are encoded as
 * Windows-1252 bytes, loaded with Load under a Provider, written with Save and loaded again, and
 * both loads must give the same header and record values. Other tests build a Schnittstelle in
 * code, save it, and find values in the written caption and record lines by column. Each Load and
 * Save works on its own MemoryStream, which the helpers create and dispose. Unknown providers,
 * formats and data categories are expected to throw NotImplementedException.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;
using Priletra.DATEV;

namespace BackEnd.Tests.Part026;

public class SchnittstelleTests
{
    /// <summary>
    /// .NET Core has no code page 1252 built in, so the code-pages provider is registered once for
    /// the class; without it every Encoding.GetEncoding(1252) call below would fail.
    /// </summary>
    static SchnittstelleTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    // A DATEV booking batch as an accounting program writes it: ANSI, header line, captions, records.
    private const string Buchungsstapel =
        "\"EXTF\";700;21;\"Buchungsstapel\";9;20250105120000000;;\"RE\";\"Anna Muster\";\"\";29098;55003;20250101;4;20250101;20250131;\"Rechnungen Januar\";\"AM\";1;0;0;\"EUR\";;\"\";;;\"03\";;;;\"\"\r\n" +
        "Umsatz (ohne Soll/Haben-Kz);Soll/Haben-Kennzeichen;WKZ Umsatz;Konto;Gegenkonto (ohne BU-Schlüssel);BU-Schlüssel;Belegdatum;Belegfeld 1;Buchungstext;Beleginfo - Art 1;Beleginfo - Inhalt 1\r\n" +
        "119,00;S;\"EUR\";10001;8400;\"3\";1501;\"RE-2025-001\";\"Kurs \"\"Januar\"\"; Teil 1\";\"Kunde\";\"Müller GmbH\"\r\n" +
        "50,5;1;\"EUR\";70001;3400;;3101;\"ER-7\";\"Material\";;\r\n";

    /// <summary>
    /// A header for the HS variant, then captions and two W records; the tests check only Konto and
    /// Kontobeschriftung of these records.
    /// </summary>
    private const string HsKontenbeschriftungen =
        "\"HS\";700;20;\"Kontenbeschriftungen\";2;20250105120000000;;\"\";\"\";\"\";29098;55003;20250101;4;;;\"\";\"\";;;;\"\";;\"\";;;\"\";;;;\"\"\r\n" +
        "Modus;Konto;Kontobeschriftung;SprachId\r\n" +
        "W;1200;\"Bank\";\"de-DE\"\r\n" +
        "W;8400;\"Erlöse 19 % USt\";\"de-DE\"\r\n";

    /// <summary>
    /// Encodes the text as Windows-1252, so umlauts reach Load as single bytes of that code page.
    /// </summary>
    private static Schnittstelle Laden(string Inhalt, Provider Provider) => Laden(Encoding.GetEncoding(1252).GetBytes(Inhalt), Provider);

    private static Schnittstelle Laden(byte[] Inhalt, Provider Provider)
    {
        // The tests expect the name passed here in Header.ImportiertVon after every load.
        var Sn = new Schnittstelle("Bernd Beispiel", "BB");
        using var S = new MemoryStream(Inhalt);
        Sn.Load(S, Provider);
        return Sn;
    }

    private static byte[] Speichern(Schnittstelle Sn, Provider Provider)
    {
        using var S = new MemoryStream();
        // ToArray copies the written bytes out before the stream is disposed when the method
        // returns.
        Sn.Save(S, Provider);
        return S.ToArray();
    }

    [Fact]
    public void Buchungsstapel_is_read_written_and_read_again()
    {
        var Sn = Laden(Buchungsstapel, Provider.Datev);
        // Loading the saved bytes shows that Save writes back what Load read. The loop runs the
        // same assertions on both objects.
        var Wieder = Laden(Speichern(Sn, Provider.Datev), Provider.Datev);

        foreach (var X in new[] { Sn, Wieder })
        {
            Assert.Equal(Formatnamen.EXTF_0, X.Header.Formatname);
            Assert.Equal((29098, 55003, "Rechnungen Januar"), (X.Header.Berater, X.Header.Mandant, X.Header.Bezeichnung));
            Assert.Equal(new DateTime(2025, 1, 31), X.Header.DatumBis);
            Assert.Equal("Bernd Beispiel", X.Header.ImportiertVon);
            var Daten = X.Daten.Cast<SchnittstellenBuchungsdaten>().ToArray();
            Assert.Equal(2, Daten.Length);
            // The mark S loads as SollHaben.Soll, and the quoted BU key "3" stays text.
            Assert.Equal((119.00m, SollHaben.Soll, 10001, 8400, "3"), (Daten[0].Umsatz, Daten[0].SHKennzeichen, Daten[0].Konto, Daten[0].Gegenkonto, Daten[0].BuSchlüssel));
            // Belegdatum 1501 is day 15, month 01. The doubled quotes in the Buchungstext collapse
            // to one, and the semicolon inside the quotes does not split the field.
            Assert.Equal((new DateTime(2025, 1, 15), "Kurs \"Januar\"; Teil 1"), (Daten[0].Belegdatum, Daten[0].Buchungstext));
            Assert.Equal("Müller GmbH", Assert.Single(Daten[0].Beleginfo).Inhalt);
            // The second record carries its mark as 1, which loads as SollHaben.H. Its amount 50,5
            // uses a comma as the decimal separator and gives 50.5.
            Assert.Equal((50.5m, SollHaben.H, new DateTime(2025, 1, 31)), (Daten[1].Umsatz, Daten[1].SHKennzeichen, Daten[1].Belegdatum));
            // Empty Beleginfo fields give no entry at all rather than an empty one.
            Assert.Empty(Daten[1].Beleginfo);
        }

        // EXTF fixes each column by its position and writes the mark as S or H.
        var Zeilen = Encoding.GetEncoding(1252).GetString(Speichern(Sn, Provider.Datev)).Split("\r\n");
        var Spalten = Zeilen[1].Split(';');
        // The saved caption line has far more columns than the loaded file had. These indices
        // check that each caption sits at its fixed place.
        Assert.Equal(["Umsatz (ohne Soll/Haben-Kz)", "Soll/Haben-Kennzeichen", "Beleginfo - Art 1", "KOST1 - Kostenstelle", "Zusatzinfo - Art 1", "Stück", "Festschreibung", "Leistungsdatum", "Land"],
            new[] { 0, 1, 20, 36, 47, 87, 113, 114, 119 }.Select(i => Spalten[i]));
        // The amount is written as 119,00 with both decimals, and the mark is written in quotes.
        Assert.StartsWith("119,00;\"S\";", Zeilen[2]);
        // The mark that was loaded from 1 is written back as H.
        Assert.StartsWith("50,5;\"H\";", Zeilen[3]);
    }

    [Fact]
    public void Hs_file_is_read_written_and_read_again()
    {
        // The file is loaded under Provider.Hamburger but written and reloaded under Provider.HS.
        // Both loads must give the same header and rows.
        var Sn = Laden(HsKontenbeschriftungen, Provider.Hamburger);
        var Geschrieben = Speichern(Sn, Provider.HS);
        var Wieder = Laden(Geschrieben, Provider.HS);

        // The first record line still starts with the unquoted mode W.
        Assert.StartsWith("W;", Encoding.GetEncoding(1252).GetString(Geschrieben).Split("\r\n")[2]);
        foreach (var X in new[] { Sn, Wieder })
        {
            Assert.Equal(Formatnamen.KONTENBESCHR, X.Header.Formatname);
            // WjBeginn is read from the header line.
            Assert.Equal(new DateTime(2025, 1, 1), X.Header.WjBeginn);
            Assert.Equal(new[] { (1200, "Bank"), (8400, "Erlöse 19 % USt") },
                X.Daten.Cast<SchnittstellenKontenbeschriftungen>().Select(y => (y.Konto, y.Kontenbeschriftung)));
        }
    }

    /// <summary>
    /// Belegdatum holds only day and month, so the year comes from the header. A 1501 record after
    /// a period start in December lands in the following year. A 3112 record after a January start
    /// stays in the start year. With the period start left empty, a year is still found.
    /// </summary>
    [Theory]
    [InlineData("20251201", "1501", "2026-01-15")]
    [InlineData("20250101", "3112", "2025-12-31")]
    [InlineData("", "0103", "2025-03-01")]
    public void Belegdatum_takes_its_year_from_the_header(string DatumVon, string Belegdatum, string Erwartet)
    {
        // The first replacement swaps the period start in the header and the second swaps the
        // first record's Belegdatum. All other fields stay as in Buchungsstapel.
        var Sn = Laden(Buchungsstapel.Replace(";20250101;20250131;", $";{DatumVon};20250131;").Replace(";1501;", $";{Belegdatum};"), Provider.DATEV);

        Assert.Equal(DateTime.Parse(Erwartet), ((SchnittstellenBuchungsdaten)Sn.Daten[0]).Belegdatum);
    }

    [Fact]
    public void Debtor_bank_accounts_keep_their_slots()
    {
        var Sn = new Schnittstelle("Bernd Beispiel", "BB");
        Sn.Header.Datenkategorie = Datenkategorien.DebitorenKreditoren;
        var Debitor = new SchnittstellenDebitorenKreditoren { Konto = 10001, Kurzname = "Müller", Insolvent = false, Sprache = SpracheTyp.englisch };
        // An empty bank account in the first slot must survive the round trip, so the filled one
        // stays second instead of moving up.
        Debitor.Bankkonten.Add(new BankkontoTyp());
        // IstHauptKonto and a KontoGültigVon that falls on a leap day are checked after reloading.
        Debitor.Bankkonten.Add(new BankkontoTyp { IBAN = "DE02120300000000202051", IstHauptKonto = true, KontoGültigVon = new DateTime(2024, 2, 29) });
        Sn.Daten.Add(Debitor);

        // Assert.Single also proves that Load found exactly one record in the written file.
        var Wieder = (SchnittstellenDebitorenKreditoren)Assert.Single(Laden(Speichern(Sn, Provider.DATEV), Provider.DATEV).Daten);

        Assert.Equal((10001, "Müller", false, SpracheTyp.englisch), (Wieder.Konto, Wieder.Kurzname, Wieder.Insolvent, Wieder.Sprache));
        Assert.Equal(2, Wieder.Bankkonten.Count);
        Assert.Equal(("DE02120300000000202051", true, new DateTime(2024, 2, 29)), (Wieder.Bankkonten[1].IBAN, Wieder.Bankkonten[1].IstHauptKonto, Wieder.Bankkonten[1].KontoGültigVon));
    }

    [Fact]
    public void Debtor_without_direct_debit_is_written_with_code_9()
    {
        var Sn = new Schnittstelle("Bernd Beispiel", "BB");
        Sn.Header.Datenkategorie = Datenkategorien.DebitorenKreditoren;
        Sn.Daten.Add(new SchnittstellenDebitorenKreditoren { Konto = 10001, Kurzname = "Müller", Lastschrift = LastschriftTyp.KeinLastschriftverfahren });

        var Zeilen = Encoding.GetEncoding(1252).GetString(Speichern(Sn, Provider.DATEV)).Split("\r\n");
        // The column is found by its caption, so the test does not depend on where Save places it.
        var Spalte = Array.IndexOf(Zeilen[1].Split(';'), "Lastschrift");

        // KeinLastschriftverfahren is written as the code 9.
        Assert.Equal("9", Zeilen[2].Split(';')[Spalte]);
    }

    /// <summary>
    /// Each row holds the file text, the provider and the exact message Load must throw. The rows
    /// cover the raw provider value 3, a DATEV batch under HS, an HS file under DATEV, and a batch
    /// whose header category number and name are swapped for recurring bookings.
    /// </summary>
    public static TheoryData<string, Provider, string> Unbekannt => new()
    {
        { Buchungsstapel, (Provider)3, "Provider is not implemented." },
        { Buchungsstapel, Provider.HS, "Importformat noch nicht implementiert." },
        { HsKontenbeschriftungen, Provider.DATEV, "Importformat noch nicht implementiert." },
        { Buchungsstapel.Replace(";21;\"Buchungsstapel\";", ";65;\"Wiederkehrende Buchungen\";"), Provider.DATEV, "Importformat noch nicht implementiert." },
    };

    [Theory]
    [MemberData(nameof(Unbekannt))]
    public void Unknown_formats_are_refused(string Inhalt, Provider Provider, string Meldung)
    {
        // Load must throw before any Schnittstelle is returned.
        var Fehler = Assert.Throws<NotImplementedException>(() => Laden(Inhalt, Provider));

        Assert.Equal(Meldung, Fehler.Message);
    }

    [Fact]
    public void Booking_with_a_Postensperre_date_validates()
    {
        var Daten = new SchnittstellenBuchungsdaten { Umsatz = 119m, Konto = 10001, PostensperreBis = new DateTime(2025, 3, 31) };

        // validateAllProperties is true, so the attributes on every property are checked,
        // PostensperreBis included.
        Assert.True(Validator.TryValidateObject(Daten, new ValidationContext(Daten), null, true));
    }

    [Fact]
    public void Unknown_category_is_not_written()
    {
        var Sn = new Schnittstelle("Bernd Beispiel", "BB");
        // No records are added, so Save throws on the data category alone.
        Sn.Header.Datenkategorie = Datenkategorien.Textschlüssel;

        Assert.Throws<NotImplementedException>(() => Speichern(Sn, Provider.DATEV));
    }
}
