/*
 * Sends each InGe input message type through Send to the service run by IngeServiceFixture and
 * checks the typed answer, the request object that went out and, where messages belong together,
 * that data from one call shows up in a later one. Message<T> builds any message with the
 * fixture's credentials, asserts which version the message picked for today and attaches the
 * transaction control block, and the builders below fill full payloads. Chained tests reuse ids
 * from earlier answers, such as a course id from course planning or a file number from a
 * registration, so their steps must run in the order written. Failures come back wrapped in a
 * connection exception that carries the fault or the communication error.
 */
using System.ServiceModel;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.InputMessages;
using Output = Raldero.bamf.inge.OutputMessages;

namespace BackEnd.Tests.Part011;

/// <summary>
/// Each InGe message family sent with the version that Version.GetVersion picks for today to the
/// stand-in (live addresses, pointed at the stand-in by INGE_URL), and its answer read back.
/// </summary>
[Collection("Inge")]
public class InGeMessageTests(IngeServiceFixture inge)
{
    private const string User = IngeServiceFixture.User;
    private const string Password = IngeServiceFixture.Password;

    /// <summary>
    /// Every message carries this transaction control block; Message&lt;T&gt; attaches it, and the
    /// wrong-password test sets it by hand.
    /// </summary>
    private static Transaktionssteuerung Steuerung() => new() { Benutzer = "tester", Mandant = "1" };

    private static T Message<T>(string expectedVersion) where T : InputMessageBase
    {
        // Created by reflection through the (bool, user, password) constructor every message type
        // must offer, since a new() constraint cannot ask for arguments; a type without it throws
        // here.
        var message = (T)Activator.CreateInstance(typeof(T), false, User, Password)!;
        // The message picks its version row from the date, so this asserts which row is current;
        // ToString(2) gives Major.Minor, such as "2.3".
        Assert.Equal(expectedVersion, message.Version.Version.ToString(2));
        message.Transaktionssteuerung = Steuerung();
        return message;
    }

    /// <summary>
    /// Shared course progress payload with one planned section, one teaching time, no interruptions
    /// and one participant. Each call returns a new instance, so a test can change it without
    /// affecting another.
    /// </summary>
    private static KursVerlauf Verlauf() => new()
    {
        kursort = new KursortIdentifikation { kennung = "ORT-1" },
        maximaleAnzahlTN = 20,
        angabeKursform = "1510",
        abschnittPlanung = [new Abschnitt { beginn = new DateTime(2027, 1, 4), ende = new DateTime(2027, 2, 26), kursabschnitt = "1" }],
        unterrichtszeiten = [new Unterrichtszeit { wochentag = "1", von = "08:30", bis = "12:30", stundenzahl = 5 }],
        unterbrechungen = [],
        teilnehmer = [new TeilnehmerIdentifikation { Aktenzeichen = "AZ-1", Geburtsdatum = "01.02.1990" }],
    };

    /// <summary>
    /// Only the course type varies, which lets the update test change it and read the new value
    /// back.
    /// </summary>
    private static Kursplanung Plan(string kursart) => new()
    {
        allgemein = new KursGesamt { kursart = kursart, traeger = new KursträgerIdentifikation { kennung = "TR-1" } },
        verlauf = Verlauf()
    };

    /// <summary>
    /// Generic so the same section data fills both Kursabschnittsbeginn and Kursbeginn, which the
    /// constraint shows derives from it; new() lets either be created.
    /// </summary>
    private static T Abschnittsbeginn<T>() where T : Kursabschnittsbeginn, new() => new()
    {
        aktuellerKursabschnitt = new Abschnitt { beginn = new DateTime(2027, 1, 4), ende = new DateTime(2027, 2, 26), kursabschnitt = "1" },
        gesamteAnzahlTN = 12,
        kursdurchfuehrung = Verlauf(),
        kursleiter = [new LehrkraftIdentifikation { kennung = "L-1" }],
        lehrmittel = [new LehrmittelIdentifikation { kennung = "LM-1" }],
    };

    /// <summary>
    /// Person data reused by both registrations and the language test; the surname and town are
    /// read back in the participant query.
    /// </summary>
    private static Personendaten Person() => new()
    {
        familienname = "Muster", vorname = "Erika", geburtsdatum = "01.02.1990", geburtsort = "Köln", geschlecht = "2",
        wohnadresse = new Adresse { strasse = "Hauptstr.", hausnummer = "1", plz = "50667", ort = "Köln", staat = new Staat { code = "000" } },
        staatsangehoerigkeit = [new Staat { code = "163" }]
    };

    /// <summary>
    /// Creates a course plan and returns the course id the service assigned, for tests that need an
    /// existing course.
    /// </summary>
    private static string NewCourse()
    {
        var erfassen = Message<KursplanungErfassen>("2.3");
        erfassen.kursplanung = Plan("1");
        return ((Output.KursplanungErfassen)erfassen.Send(out _, out _)).kurs.kennung;
    }

    /// <summary>
    /// The common success check: a transaction id starting with "TX-", exactly one message with
    /// sequence 1, and that message containing the expected text.
    /// </summary>
    private static void AssertAnswered(Output.OutputMessageBase answer, string text)
    {
        Assert.StartsWith("TX-", answer.transaktionsdaten.kennung);
        var meldung = Assert.Single(answer.transaktionsdaten.meldung);
        Assert.Contains(text, meldung.meldung);
        Assert.Equal(1, meldung.sequenz);
    }

    [Fact]
    public void Registers_a_participant_in_the_first_procedure_and_reads_the_participant_back()
    {
        var anmeldung = Message<AnmeldungBeimTrägerErstverfahren>("2.3");
        anmeldung.teilnehmer = new TeilnehmerIdentifikation { Geburtsdatum = "01.02.1990" };
        anmeldung.teilnehmerdaten = Person();
        anmeldung.anmeldedaten = new TrägeranmeldungErstverfahren
        {
            traeger = new KursträgerIdentifikation { kennung = "TR-1" }, anmeldedatum = new DateTime(2026, 12, 1), bildungsstand = "1", schreibkundigkeit = "1",
            einstufungstestdaten = new Einstufungstest { traeger = new KursträgerIdentifikation { kennung = "TR-2" }, testdatum = new DateTime(2026, 11, 20), empfohleneKursart = "1", empfohlenerKursabschnitt = "1" }
        };
        // Send returns the answer and, through its first out parameter, the request object built
        // for the chosen service version.
        var answer = (Output.AnmeldungBeimTrägerErstverfahren)anmeldung.Send(out var sent, out _);
        AssertAnswered(answer, "Teilnehmer angemeldet");
        // Confirms that the 2.3 message went out as the request type of the 2.3 service.
        Assert.IsType<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.AnmeldungBeimTraegerErstverfahrenInputMessage>(sent);

        var plan = Message<KursplanungErfassen>("2.3");
        plan.kursplanung = Plan("1");
        // The file number from the registration answer puts the participant into the new course,
        // so the participant query below lists that course visit.
        plan.kursplanung.verlauf.teilnehmer = [new TeilnehmerIdentifikation { Aktenzeichen = answer.bamfAktenzeichen, Geburtsdatum = "01.02.1990" }];
        var kurs = ((Output.KursplanungErfassen)plan.Send(out _, out _)).kurs.kennung;

        // The participant query picks version 2.0 for today, unlike the 2.3 messages before it.
        var auskunft = Message<TeilnehmerAuskunft>("2.0");
        auskunft.teilnehmer = new TeilnehmerIdentifikation { Aktenzeichen = answer.bamfAktenzeichen, Geburtsdatum = "01.02.1990" };
        var teilnehmer = (Output.TeilnehmerAuskunft)auskunft.Send(out _, out _);
        AssertAnswered(teilnehmer, $"Auskunft zum Teilnehmer {answer.bamfAktenzeichen}");
        Assert.Equal(("Muster", "Köln"), (teilnehmer.teilnehmerdaten.familienname, teilnehmer.teilnehmerdaten.wohnadresse.ort));
        Assert.Equal(("TR-1", "TR-2"), (teilnehmer.traegeranmeldungErstverfahren.traeger.kennung, teilnehmer.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.kennung));
        var besuch = Assert.Single(teilnehmer.teilnahme.kursbesuch);
        // The visit must hold the new course id, the start of the plan's first section and section
        // "1", all as set by Plan and Verlauf.
        Assert.Equal((kurs, new DateTime(2027, 1, 4), "1"), (besuch.kurskennung, besuch.kursbeginn, besuch.kursabschnittBesuch[0].kursabschnitt));
    }

    [Fact]
    public void Registers_a_participant_in_the_repeat_procedure()
    {
        var anmeldung = Message<AnmeldungBeimTrägerWiederholerverfahren>("2.3");
        anmeldung.teilnehmer = new TeilnehmerIdentifikation { Aktenzeichen = "AZ-1", Geburtsdatum = "01.02.1990" };
        anmeldung.teilnehmerdaten = Person();
        anmeldung.anmeldedaten = new TrägeranmeldungWiederholerverfahren { traeger = new KursträgerIdentifikation { kennung = "TR-1" }, anmeldedatum = new DateTime(2026, 12, 1) };

        var answer = (Output.AnmeldungBeimTrägerWiederholerverfahren)anmeldung.Send(out _, out _);

        // The repeat procedure answers with the assigned file number inside its message text.
        AssertAnswered(answer, $"BAMF-Aktenzeichen {answer.bamfAktenzeichen}");
    }

    [Fact]
    public void Course_plan_is_created_updated_queried_and_cancelled()
    {
        var erfassen = Message<KursplanungErfassen>("2.3");
        erfassen.kursplanung = Plan("1");
        var erfasst = (Output.KursplanungErfassen)erfassen.Send(out var sent, out _);
        AssertAnswered(erfasst, "Kursplanung erfasst");
        Assert.IsType<Raldero.bamf.inge.KursplanungErfassenService23.KursplanungErfassenInputMessage>(sent);
        var kennung = erfasst.kurs.kennung;

        var aktualisieren = Message<KursplanungAktualisieren>("2.3");
        aktualisieren.kurs = new KursIdentifikation { kennung = kennung };
        // Updating with course type "9" replaces the plan, so the query below can show the update
        // took effect.
        aktualisieren.kursplanung = Plan("9");
        AssertAnswered(aktualisieren.Send(out _, out _), $"Kursplanung {kennung} aktualisiert");

        var auskunft = Message<KursplanungAuskunft>("1.0");
        auskunft.kursplanungKennung = kennung;
        var plan = (Output.KursplanungAuskunft)auskunft.Send(out _, out _);
        AssertAnswered(plan, $"Auskunft zur Kursplanung {kennung}");
        // The course type shows the update, while the carrier and the maximum of 20 participants
        // from Verlauf are unchanged.
        Assert.Equal(("9", "TR-1", 20), (plan.kursplanung.kursdaten.kursart, plan.kursplanung.kursdaten.traeger.kennung, plan.kursplanung.kursdaten.maximaleAnzahlTN));

        var stornieren = Message<KursplanungStornieren>("2.0");
        stornieren.kurs = new KursIdentifikation { kennung = kennung };
        stornieren.grundStornierung = "1352";
        AssertAnswered(stornieren.Send(out _, out _), $"Kursplanung {kennung} storniert");
    }

    [Fact]
    public void Reports_course_start_section_start_section_update_and_location_change_and_reads_the_course_back()
    {
        var kennung = NewCourse();

        var kursbeginn = Message<KursbeginnMelden>("2.3");
        kursbeginn.kurs = new KursIdentifikation { kennung = kennung };
        kursbeginn.kursbeginn = Abschnittsbeginn<Kursbeginn>();
        // Kursbeginn adds a whole-course part on top of the section start data, and only this
        // message fills it.
        kursbeginn.kursbeginn.kurs = new KursGesamt { kursart = "1", traeger = new KursträgerIdentifikation { kennung = "TR-1" } };
        AssertAnswered(kursbeginn.Send(out _, out _), $"kursbeginnMelden zum Kurs {kennung}");

        var abschnitt = Message<KursabschnittbeginnMelden>("2.3");
        abschnitt.kurs = new KursIdentifikation { kennung = kennung };
        abschnitt.kursabschnitt = Abschnittsbeginn<Kursabschnittsbeginn>();
        // The next section is reported as section "2" while its dates stay those built by
        // Abschnittsbeginn.
        abschnitt.kursabschnitt.aktuellerKursabschnitt.kursabschnitt = "2";
        AssertAnswered(abschnitt.Send(out _, out _), $"kursabschnittbeginnMelden zum Kurs {kennung}");

        var aktualisieren = Message<KursabschnittAktualisieren>("2.3");
        aktualisieren.kurs = new KursIdentifikation { kennung = kennung };
        aktualisieren.kursabschnitt = Abschnittsbeginn<Kursabschnittsbeginn>();
        // Only the participant count changes, from 12 to 11.
        aktualisieren.kursabschnitt.gesamteAnzahlTN = 11;
        AssertAnswered(aktualisieren.Send(out _, out _), $"kursabschnittAktualisieren zum Kurs {kennung}");

        var kursort = Message<KursortAenderungenMelden>("2.0");
        kursort.kurs = new KursIdentifikation { kennung = kennung };
        kursort.kursortAenderungen = [new KursortÄnderung { gueltigAb = new DateTime(2027, 2, 1), kursort = new KursortIdentifikation { kennung = "ORT-2" } }];
        AssertAnswered(kursort.Send(out _, out _), $"kursortAenderungenMelden zum Kurs {kennung}");

        var auskunft = Message<KursAuskunft>("2.3");
        auskunft.kurs = new KursIdentifikation { kennung = kennung };
        var kurs = (Output.Kursauskunft)auskunft.Send(out _, out _);
        AssertAnswered(kurs, $"Auskunft zum Kurs {kennung}");
        // The course query is expected to show the plan's course type "1", location ORT-1 and
        // maximum 20.
        Assert.Equal(("1", "ORT-1", 20), (kurs.kursplanung.allgemein.kursart, kurs.kursplanung.verlauf.kursort.kennung, kurs.kursplanung.verlauf.maximaleAnzahlTN));
        // The section part is expected to show section "2" with 12 participants and the first
        // teacher L-1, the values of the section start message.
        Assert.Equal(("2", 12, "L-1"), (kurs.kursabschnittsbeginn.aktuellerKursabschnitt.kursabschnitt, kurs.kursabschnittsbeginn.gesamteAnzahlTN, kurs.kursabschnittsbeginn.kursleiter[0].kennung));
        Assert.Equal("1", kurs.kursDaten.kursart);
    }

    [Fact]
    public void Reports_the_billing_of_a_section()
    {
        var kennung = NewCourse();
        var abrechnung = Message<AbrechnungAbschnittMelden>("2.3");
        // The billed section is identified by its start date and its course, not by a section
        // number.
        abrechnung.kursabschnitt = new KursabschnittIdentifikation { beginn = new DateTime(2027, 1, 4), kurs = new KursIdentifikation { kennung = kennung } };
        // Optional value fields go out only with their Specified flag set, as the XML serializer
        // leaves them out otherwise; the amount and the missing-hours count set it.
        abrechnung.abrechnungsrelevanteKursabschnittsdaten = new AbrechnungsrelevanteKursabschnittsdaten
        {
            anzahlKurstageProWoche = "5", iban = "DE02120300000000202051",
            sonderausgaben = [new Sonderausgaben { art = "135", begruendung = "Fahrt", betrag = 12.5m, betragSpecified = true }],
            teilnehmende = [new AbrechnungsrelevanteTNDaten { identifikation = new TeilnehmerIdentifikation { Aktenzeichen = "AZ-1", Geburtsdatum = "01.02.1990" }, anzahlUEUnentschuldigtFehlend = 3, anzahlUEUnentschuldigtFehlendSpecified = true }]
        };

        var answer = abrechnung.Send(out var sent, out _);

        AssertAnswered(answer, $"abrechnungAbschnittMelden zum Kurs {kennung}");
        var request = Assert.IsType<Raldero.bamf.inge.AbrechnungAbschnittMeldenService23.AbrechnungsrelevanteKursdatenUebermittelnInputMessage>(sent);
        // Checks that the missing-hours count, 3, reached the request type of the 2.3 service.
        Assert.Equal(3, request.abrechnungsrelevanteKursabschnittsdaten.teilnehmende[0].anzahlUEUnentschuldigtFehlend);
    }

    [Fact]
    public void Reports_a_language_test()
    {
        var sprachtest = Message<SprachtestMelden>("2.0");
        sprachtest.traeger = new KursträgerIdentifikation { kennung = "TR-1" };
        sprachtest.test = new SprachtestIdentifikation { auftragsnummer = "A-1", bogennummer = "B-1" };
        sprachtest.testdatum = new DateTime(2026, 12, 5);
        sprachtest.teilnehmer = new TeilnehmerIdentifikation { Aktenzeichen = "AZ-1", Geburtsdatum = "01.02.1990" };
        sprachtest.teilnehmerdaten = Person();
        sprachtest.ausweisnummer = "X123";

        AssertAnswered(sprachtest.Send(out _, out _), "Testereignis gemeldet");
    }

    [Fact]
    public void LiD_exam_is_created_updated_filled_queried_and_cancelled()
    {
        // Local builder so that create and update differ only in the room number, which the query
        // reads back.
        LiDPrüfung Daten(string raum) => new()
        {
            kurstraeger = new KursträgerIdentifikation { kennung = "TR-1" }, datum = new DateTime(2027, 3, 1), uhrzeit = "10:00", raumnummer = raum,
            pruefungsort = new KursortIdentifikation { kennung = "ORT-1" }, lieferungStandort = new StandortIdentifikation { kennung = "S-1" },
            rechnungStandort = new RechnungStandortIdentifikation { kennung = "R-1" }, email = ["pruefung@example.org"]
        };
        var erfassen = Message<LiDPruefungErfassen>("2.3");
        erfassen.pruefungDaten = Daten("101");
        var erfasst = (Output.LiDPruefungErfassen)erfassen.Send(out _, out _);
        AssertAnswered(erfasst, "LiD-Prüfung erfasst");
        // The exam id from the create answer identifies the exam in every later step.
        var pruefung = new LiDPrüfungIdentifikation { kennung = erfasst.pruefung.kennung };

        var aktualisieren = Message<LiDPruefungAktualisieren>("2.3");
        aktualisieren.pruefung = pruefung;
        aktualisieren.pruefungDaten = Daten("202");
        AssertAnswered(aktualisieren.Send(out _, out _), "pruefungAktualisieren");

        var melden = Message<LiDPruefungTeilnehmendeMelden>("2.3");
        melden.pruefung = pruefung;
        melden.gefoerdert = [new TeilnehmerIdentifikation { Aktenzeichen = "AZ-1", Geburtsdatum = "01.02.1990" }];
        // Self-paying participants are sent with full person data, funded ones only by file number
        // and birth date.
        melden.selbstzahlend = [new PersonendatenSelbstzahlend { familienname = "Muster", vorname = "Max", geburtsdatum = "03.04.1985", geburtsort = "Bonn",
            adresse = new Adresse { strasse = "Weg", hausnummer = "2", plz = "53111", ort = "Bonn" }, staatsangehoerigkeit = new Staat { code = "163" } }];
        var gemeldet = (Output.LiDPruefungTeilnehmendeMelden)melden.Send(out _, out _);
        AssertAnswered(gemeldet, "pruefungTeilnehmendeMelden");
        Assert.Equal("Max", Assert.Single(gemeldet.selbstzahlend).personenDaten.vorname);

        var auskunft = Message<LiDPruefungAuskunft>("2.3");
        auskunft.pruefung = pruefung;
        var daten = ((Output.LiDPruefungAuskunft)auskunft.Send(out _, out _)).auskunft;
        // The query shows the updated room "202", the funded participant's file number and the
        // self-payer's town.
        Assert.Equal(("202", "AZ-1", "Bonn"), (daten.raumnummer, daten.gefoerdert[0].Aktenzeichen, daten.selbstzahlend[0].personenDaten.adresse.ort));

        var stornieren = Message<LiDPruefungStornieren>("2.3");
        stornieren.pruefung = pruefung;
        AssertAnswered(stornieren.Send(out _, out _), "pruefungStornieren");
    }

    [Fact]
    public void A_fault_answer_surfaces_as_a_BamfConnectionException()
    {
        var stornieren = Message<KursplanungStornieren>("2.0");
        // A course id the service does not know makes it answer with a fault that names the id.
        stornieren.kurs = new KursIdentifikation { kennung = "K-unbekannt" };

        var error = Assert.Throws<BamfConnectionException>(() => stornieren.Send(out _, out _));

        // The fault comes back wrapped as the inner exception, and its message still names the
        // unknown id.
        var fault = Assert.IsAssignableFrom<FaultException>(error.InnerException);
        Assert.Contains("K-unbekannt", fault.Message);
    }

    [Fact]
    public void A_wrong_password_is_refused()
    {
        // Built directly instead of through Message<T>, so a wrong password can be given.
        var auskunft = new KursAuskunft(false, User, "falsch") { Transaktionssteuerung = Steuerung(), kurs = new KursIdentifikation { kennung = "K-1" } };

        var error = Assert.Throws<BamfConnectionException>(() => auskunft.Send(out _, out _));

        // The refusal arrives as a CommunicationException inside the same wrapper.
        Assert.IsAssignableFrom<CommunicationException>(error.InnerException);
    }
}
