/*
 * Checks the date-driven rules of the InGe message layer without any service: which version row
 * Version.GetVersion picks for a message type or data type, which course sections and course
 * starts the attributes allow for a course type on a date, and what the display and validity
 * attributes on the enums report. Most cases sit right on a boundary day, so each pair of rows
 * shows on which side of a start or end day a rule flips.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Raldero.bamf.inge;
using Raldero.bamf.inge.InputMessages;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Attributes;
using Raldero.Types.Attributes;
using Version = Raldero.bamf.inge.Version;

namespace BackEnd.Tests.Part011;

public class InGeRulesTests
{
    [Theory]
    // today: the newest row of every family that has started
    [InlineData(typeof(KursbeginnMelden), "2026-12-13", false, "2.3")]
    [InlineData(typeof(KursplanungAuskunft), "2026-12-13", false, "1.0")]
    [InlineData(typeof(KursortAenderungenMelden), "2026-12-13", true, "2.0")]
    [InlineData(typeof(SprachtestMelden), "2026-12-13", false, "2.0")]
    // a row starts on its start day; live and test mode have their own start dates
    [InlineData(typeof(KursbeginnMelden), "2022-06-01", false, "2.2")]
    [InlineData(typeof(KursbeginnMelden), "2023-03-01", true, "2.3")]
    [InlineData(typeof(AnmeldungBeimTrägerErstverfahren), "2018-09-07", true, "2.0")]
    [InlineData(typeof(AnmeldungBeimTrägerErstverfahren), "2018-09-07", false, "1.1")]
    // a later row takes over although the earlier one has no end date
    [InlineData(typeof(KursplanungStornieren), "2018-10-31", false, "1.0")]
    [InlineData(typeof(KursplanungStornieren), "2018-11-01", false, "2.0")]
    // nothing has started yet
    [InlineData(typeof(LiDPruefungErfassen), "2023-04-30", false, null)]
    public void GetVersion_picks_the_newest_started_row(Type message, string date, bool test, string? expected)
    {
        // GetVersion returns the newest row whose start day, live or test as asked, is not after
        // the date, or null when none has started; for KursplanungStornieren the day before the
        // switch gives 1.0 and the switch day 2.0.
        var row = Version.GetVersion(DateTime.Parse(date, CultureInfo.InvariantCulture), test, message);

        // Compared as Major.Minor text, so a null row meets a null expectation.
        Assert.Equal(expected, row?.Version.ToString(2));
        if (row != null)
            Assert.Equal(message, row.MessageType);
    }

    [Fact]
    public void GetVersion_by_data_type_agrees_with_the_message_type_and_refuses_Alle()
    {
        var date = new DateTime(2026, 12, 13);
        // Alle is left out since it names no single message family, and is expected to throw
        // below.
        foreach (var type in Enum.GetValues<BamfDatentypen>().Where(x => x != BamfDatentypen.Alle))
        {
            var row = Version.GetVersion(date, false, type);
            var messageType = row.MessageType;
            // The row's message type carries a MessageDescriptionAttribute naming the same data
            // type, and looking up by that message type gives the very same row instance.
            Assert.Equal(type, ((MessageDescriptionAttribute)Attribute.GetCustomAttribute(messageType, typeof(MessageDescriptionAttribute))!).Type);
            Assert.Same(Version.GetVersion(date, false, messageType), row);
        }

        Assert.Throws<NotSupportedException>(() => Version.GetVersion(date, false, BamfDatentypen.Alle));
        // An undefined enum value throws the same way as Alle.
        Assert.Throws<NotSupportedException>(() => Version.GetVersion(date, false, (BamfDatentypen)99));
    }

    [Theory]
    // the shortened orientation course is allowed in an intensive course up to 30.04.2024, the 100 UE one from 01.05.2024
    [InlineData(BamfKursarten.Intensivkurs, "2024-04-30", BamfKursabschnitte.OrientierungskursVerkürzterOrientierungskurs, true)]
    [InlineData(BamfKursarten.Intensivkurs, "2024-05-01", BamfKursabschnitte.OrientierungskursVerkürzterOrientierungskurs, false)]
    [InlineData(BamfKursarten.Intensivkurs, "2024-05-01", BamfKursabschnitte.OrientierungskursOrientierungskurs100, true)]
    [InlineData(BamfKursarten.AllgemeinerIntegrationskurs, "2025-01-01", BamfKursabschnitte.SpezialkursAbschnitt1, false)]
    [InlineData(BamfKursarten.WiederholerkursAllgemein, "2025-01-01", BamfKursabschnitte.WiederholerkursWiederholerkursabschnitt, true)]
    public void Permitted_course_sections_follow_the_course_type_and_date(BamfKursarten kursart, string date, BamfKursabschnitte abschnitt, bool expected)
    {
        // the attribute's own dates are written the German way and read with the current culture
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        // The culture is restored in finally, so a failed assert does not leave later tests
        // running with de-DE.
        try
        {
            // The test's own date is parsed invariantly, so only the attribute's stored dates
            // depend on the culture.
            Assert.Equal(expected, ZugelasseneKursabschnitteAttribute.IstZugelassenerKursabschnitt(DateTime.Parse(date, CultureInfo.InvariantCulture), kursart, abschnitt));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void Next_and_remaining_sections_of_a_general_course()
    {
        // the general course's attribute has no dates, so it reads the same in every culture
        var attribute = ZugelasseneKursabschnitteAttribute.GetAttribute(new DateTime(2025, 1, 1), BamfKursarten.AllgemeinerIntegrationskurs);

        // After the last advanced section the orientation course follows; after the orientation
        // course there is none, so the result is null.
        Assert.Equal(BamfKursabschnitte.OrientierungskursOrientierungskurs100, attribute.GetNächsterKursabschnitt(BamfKursabschnitte.AufbaukursAbschnitt3));
        Assert.Null(attribute.GetNächsterKursabschnitt(BamfKursabschnitte.OrientierungskursOrientierungskurs100));
        // Starting from the first advanced section, the list holds that section and every later
        // allowed one in order.
        Assert.Equal([BamfKursabschnitte.AufbaukursAbschnitt1, BamfKursabschnitte.AufbaukursAbschnitt2, BamfKursabschnitte.AufbaukursAbschnitt3, BamfKursabschnitte.OrientierungskursOrientierungskurs100],
            attribute.GetZugelasseneKursabschnitte(new DateTime(2025, 1, 1), BamfKursabschnitte.AufbaukursAbschnitt1));
        // before 01.08.2016 the 100 UE orientation course may not be reported
        Assert.DoesNotContain(BamfKursabschnitte.OrientierungskursOrientierungskurs100, attribute.GetZugelasseneKursabschnitte(new DateTime(2016, 7, 31)));
        // The whole list without a date counts as complete, so IstLetzterKursabschnitt is true for
        // it.
        Assert.True(attribute.IstLetzterKursabschnitt([.. attribute.GetZugelasseneKursabschnitte(null)]));
    }

    [Theory]
    // last day allowed is inclusive; test mode has its own, earlier bound
    [InlineData(BamfKursarten.Jugendintegrationskurs, "2025-04-30", false, true)]
    [InlineData(BamfKursarten.Jugendintegrationskurs, "2025-05-01", false, false)]
    [InlineData(BamfKursarten.Jugendintegrationskurs, "2025-02-01", true, false)]
    [InlineData(BamfKursarten.Geringliteralisiertenkurs, "2025-05-14", false, false)]
    [InlineData(BamfKursarten.Geringliteralisiertenkurs, "2025-05-15", false, true)]
    // no attribute: any start is allowed
    [InlineData(BamfKursarten.AllgemeinerIntegrationskurs, "2030-01-01", false, true)]
    public void Course_start_rule_bounds_the_first_section(BamfKursarten kursart, string date, bool test, bool expected)
    {
        // IsValid compares the first section's start with the course type's bound for live or test
        // mode. The Jugendintegrationskurs rows show an upper bound, and the
        // Geringliteralisiertenkurs rows a lower one, where the later day is the first valid one.
        Assert.Equal(expected, ZugelasseneKursbeginnAttribute.IsValid(DateTime.Parse(date, CultureInfo.InvariantCulture), kursart, test));
    }

    [Fact]
    public void Course_start_rule_gives_its_message()
    {
        // A missing start date passes the rule.
        Assert.True(ZugelasseneKursbeginnAttribute.IsValid(null, BamfKursarten.Jugendintegrationskurs, false));
        Assert.Equal("Ein Jugendintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.",
            ZugelasseneKursbeginnAttribute.GetErrorText(BamfKursarten.Jugendintegrationskurs));
    }

    [Fact]
    public void Display_enums_give_names_short_names_and_validity()
    {
        // EnumHelper reads attributes off enum members: DisplayAttribute gives a full and a short
        // name, Display2Attribute its own short name, and EnumExcludeAttribute is present on the
        // checked member.
        var display = EnumHelper.GetAttribute<DisplayAttribute>(BamfKursabschnitte.IntensivkursAbschnitt2);
        Assert.Equal(("Intensivkurs - Abschnitt 2", "Ik2"), (display.Name, display.ShortName));
        Assert.Equal("1b1", EnumHelper.GetAttribute<Display2Attribute>(BamfTeilnahmeberechtigungen.Code1b1).ShortName);
        Assert.NotNull(EnumHelper.GetAttribute<EnumExcludeAttribute>(DeuFövKursformen.PräsenzunterrichtUndVirtuellesKlassenzimmer));

        // ValidityPeriodAttribute ties each member to the days it may be used, for live or test
        // mode: JobBsk is valid only from the second day on, Einzelhandel is not valid on that
        // day, and Code7 is not valid on its date.
        Assert.False(ValidityPeriodAttribute.IsValid(new DateTime(2024, 2, 29), DeuFövKursarten.JobBsk, false));
        Assert.True(ValidityPeriodAttribute.IsValid(new DateTime(2024, 3, 1), DeuFövKursarten.JobBsk, false));
        Assert.False(ValidityPeriodAttribute.IsValid(new DateTime(2024, 3, 1), DeuFövKursarten.Einzelhandel, false));
        Assert.False(ValidityPeriodAttribute.IsValid(new DateTime(2016, 12, 31), BamfTeilnahmeberechtigungen.Code7, false));
    }
}
