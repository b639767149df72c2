/*
 * Defines int-based enumerations whose members carry display metadata: Description texts,
 * DataAnnotations Display names and short names, and project attributes for icons, validity
 * windows and allowed course-start ranges. Every value is assigned explicitly, so the numbers, not
 * the declaration order, fix what each member stands for as an int. No enum is marked Flags, so
 * each value names one choice. All user-facing German text lives only in attributes, and code can
 * read it only by reflecting on the member.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Raldero.Infrastructure.Attributes;
using Raldero.Types.Attributes;

namespace Raldero.bamf.inge
{
    /// <summary>
    /// The values run from 0 to 19 with no gaps, so default(BamfDatentypen) is Alle. Alle is the
    /// only member without an EnumIcon attribute.
    /// </summary>
    public enum BamfDatentypen : int
    {
        [Description("Unbestimmt - Verschiedene")]
        Alle = 0,
        [EnumIcon("")]
        [Description("Anmeldung beim Träger im Erstverfahren")]
        AnmeldungErstverfahren = 1,
        [EnumIcon("")]
        [Description("Anmeldung beim Träger im Wiederholverfahren")]
        AnmeldungWiederholverfahren = 2,
        [EnumIcon("user-group-man-women-greyed-mail")]
        [Description("Meldung über erfolgten Kursbeginn")]
        Kursbeginn = 3,
        [EnumIcon("BAMF")]
        [Description("Teilnehmerauskunft")]
        Teilnehmerauskunft = 4,
        [EnumIcon("chat-user-group-mail")]
        [Description("Sprachtest melden")]
        Sprachtest = 5,
        [EnumIcon("user-group-man-women-greyed-mail")]
        [Description("Kursplan erfassen")]
        KursplanErfassen = 6,
        [EnumIcon("user-group-man-women-greyed-mail")]
        [Description("Kursplan aktualisieren")]
        KursplanAktualisieren = 7,
        [EnumIcon("planning-user-group-cancel")]
        [Description("Kursplan stornieren")]
        KursplanStornieren = 8,
        [EnumIcon("user-group-man-women-greyed-info")]
        [Description("Kursplan Auskunft")]
        KursplanAuskunft = 9,
        [EnumIcon("")]
        [Description("Meldung über erfolgten Kursabschnittsbeginn")]
        Kursabschnittsbeginn = 10,
        [EnumIcon("")]
        [Description("Aktualisierung eines Kursabschnitts")]
        Kursabschnittsaktualisierung = 11,
        [EnumIcon("user-group-man-women-greyed-location")]
        [Description("Änderung des Kursorts melden")]
        Kursortänderung = 12,
        [EnumIcon("user-group-man-women-greyed-info")]
        [Description("Kursauskunft")]
        Kursauskunft = 13,
        [EnumIcon("user-group-man-women-greyed-mail")]
        [Description("LiD-Prüfung erfassen")]
        LiDPruefungErfassen = 14,
        [EnumIcon("user-group-man-women-greyed-mail")]
        [Description("LiD-Prüfung aktualisieren")]
        LiDPruefungAktualisieren = 15,
        [EnumIcon("planning-user-group-cancel")]
        [Description("LiD-Prüfung stornieren")]
        LiDPruefungStornieren = 16,
        [EnumIcon("user-group-man-women-greyed-mail")]
        [Description("Teilnehmende an LiD-Prüfung melden")]
        LiDPruefungTeilnehmendeMelden = 17,
        [EnumIcon("user-group-man-women-greyed-info")]
        [Description("LiD-Prüfung Auskunft")]
        LiDPruefungAuskunft = 18,
        [EnumIcon("user-group-man-women-greyed-mail")]
        [Description("Abrechnung Kursabschnitt melden")]
        AbrechnungAbschnittMelden = 19,

    }

    /// <summary>
    /// The values start at 350, so the default value 0 of this type matches no member. Both members
    /// use the same text for the Display name and the Description.
    /// </summary>
    public enum BamfGründeVorzeitigesKursende : int
    {
        [Display(Name = "vorzeitiges Kursende ankündigen")]
        [Description("vorzeitiges Kursende ankündigen")]
        Ankündigen = 350,
        [Display(Name = "vorzeitiges Kursende tatsächlich erfolgt")]
        [Description("vorzeitiges Kursende tatsächlich erfolgt")]
        Erfolgt = 351,

    }

    /// <summary>
    /// Declaration order differs from numeric order. The 60 and 100 UE orientation courses are 17
    /// and 18 and come before 8, so Enum.GetValues, which sorts by value, returns the members in a
    /// different order than the source lists them. The value 0 is not a member.
    /// </summary>
    public enum BamfKursabschnitte : int
    {
        [Display(Name = "Basiskurs - Abschnitt 1",ShortName = "Bk1", Description = "Basis 1")]
        BasiskursAbschnitt1 = 1,
        [Display(Name = "Basiskurs - Abschnitt 2",ShortName = "Bk2", Description = "Basis 2")]
        BasiskursAbschnitt2 = 2,
        [Display(Name = "Basiskurs - Abschnitt 3",ShortName = "Bk3", Description = "Basis 3")]
        BasiskursAbschnitt3 = 3,
        [Display(Name = "Aufbaukurs - Abschnitt 1",ShortName = "Ak1", Description = "Aufbau 1")]
        AufbaukursAbschnitt1 = 4,
        [Display(Name = "Aufbaukurs - Abschnitt 2",ShortName = "Ak2", Description = "Aufbau 2")]
        AufbaukursAbschnitt2 = 5,
        [Display(Name = "Aufbaukurs - Abschnitt 3",ShortName = "Ak3", Description = "Aufbau 3")]
        AufbaukursAbschnitt3 = 6,
        /// <summary>
        /// ZugelasseneKursbeginn takes four positional arguments, each a day.month.year string or
        /// null. Here only the second is set, and its message speaks of a latest allowed report.
        /// Member 18 sets only the first, and its message speaks of an earliest one.
        /// </summary>
        [Display(Name = "Orientierungskurs (45 UE)", ShortName = "Ok", Description = "O-Kurs 45")]
        [ZugelasseneKursbeginn(null, "31.05.2012", null, null, ErrorMessage = "Der Orientierungskurs mit 45 UE darf nur bis zum 31.05.2012 gemeldet werden.")]
        OrientierungskursOrientierungskurs45 = 7,
        [Display(Name = "Orientierungskurs (60 UE)", ShortName = "Ok", Description = "O-Kurs 60")]
        [ZugelasseneKursbeginn(null, "31.12.2016", null, null, ErrorMessage = "Der Orientierungskurs mit 60 UE darf nur bis zum 31.12.2016 gemeldet werden.")]
        OrientierungskursOrientierungskurs60 = 17,
        /// <summary>
        /// ShortName is not unique: all three full orientation courses use Ok, so a short name
        /// cannot be mapped back to a single member.
        /// </summary>
        [Display(Name = "Orientierungskurs (100 UE)", ShortName = "Ok", Description = "O-Kurs 100")]
        [ZugelasseneKursbeginn("01.08.2016", null, null, null, ErrorMessage = "Der Orientierungskurs mit 100 UE darf erst ab dem 01.08.2016 gemeldet werden.")]
        OrientierungskursOrientierungskurs100 = 18,
        /// <summary>
        /// As with the 45 and 60 UE courses, only the second date argument is set. The message here
        /// also states the section length that is required instead.
        /// </summary>
        [Display(Name = "Verkürzter Orientierungskurs (30 UE)", ShortName = "Ok-V", Description = "O-Kurs Intensiv")]
        [ZugelasseneKursbeginn(null, "30.04.2024", null, null, ErrorMessage = "Der verkürzte Orientierungskurs darf mit einem Kursbeginn ab dem 01.05.2024 nicht mehr angemeldet werden. Alle Orientierungskursabschnitte müssen eine Länge von 100 UE haben.")]
        OrientierungskursVerkürzterOrientierungskurs = 8,
        [Display(Name = "Spezialkurs - Abschnitt 1",ShortName = "Sk1", Description = "Spezial 1")]
        SpezialkursAbschnitt1 = 9,
        [Display(Name = "Spezialkurs - Abschnitt 2",ShortName = "Sk2", Description = "Spezial 2")]
        SpezialkursAbschnitt2 = 10,
        [Display(Name = "Spezialkurs - Abschnitt 3",ShortName = "Sk3", Description = "Spezial 3")]
        SpezialkursAbschnitt3 = 11,
        [Display(Name = "Intensivkurs - Abschnitt 1",ShortName = "Ik1", Description = "Intensiv 1")]
        IntensivkursAbschnitt1 = 12,
        [Display(Name = "Intensivkurs - Abschnitt 2",ShortName = "Ik2", Description = "Intensiv 2")]
        IntensivkursAbschnitt2 = 13,
        [Display(Name = "Intensivkurs - Abschnitt 3",ShortName = "Ik3", Description = "Intensiv 3")]
        IntensivkursAbschnitt3 = 14,
        [Display(Name = "Intensivkurs - Abschnitt 4",ShortName = "Ik4", Description = "Intensiv 4")]
        IntensivkursAbschnitt4 = 15,
        [Display(Name = "Wiederholerkursabschnitt",ShortName = "Wk", Description = "Wiederholerabschnitt")]
        WiederholerkursWiederholerkursabschnitt = 16,
        /// <summary>
        /// These two members keep their prefixed names as they stand. ToString returns the member
        /// name, not the Display text, and Enum.Parse accepts it, so renaming a member changes
        /// both.
        /// </summary>
        [Display(Name = "Verfestigung Oral Skills",ShortName = "VO", Description = "Verfestigung mündlich")]
        keine_VerfestigungOralSkills = 19,
        [Display(Name = "Verfestigung Schriftlichkeit",ShortName = "VS", Description = "Verfestigung schriftlich")]
        keine_VerfestigungSchriftlkichkeit = 20,
        [Display(Name = "Intensivwiederholung",ShortName = "IW", Description = "Intensivwiederholung")]
        Intensivwiederholung = 21,

    }

    /// <summary>
    /// This enum mirrors BamfKursabschnitte with the same member names and numbers, so a cast
    /// through int or a parse by name maps one-to-one between the two. It drops ShortName and the
    /// course-start rules and repeats each name as the Description. Only value 8 has a longer name
    /// here than in BamfKursabschnitte.
    /// </summary>
    public enum BamfKursabschnitteAuskunft : int
    {
        [Display(Name = "Basiskurs - Abschnitt 1")]
        [Description("Basiskurs - Abschnitt 1")]
        BasiskursAbschnitt1 = 1,
        [Display(Name = "Basiskurs - Abschnitt 2")]
        [Description("Basiskurs - Abschnitt 2")]
        BasiskursAbschnitt2 = 2,
        [Display(Name = "Basiskurs - Abschnitt 3")]
        [Description("Basiskurs - Abschnitt 3")]
        BasiskursAbschnitt3 = 3,
        [Display(Name = "Aufbaukurs - Abschnitt 1")]
        [Description("Aufbaukurs - Abschnitt 1")]
        AufbaukursAbschnitt1 = 4,
        [Display(Name = "Aufbaukurs - Abschnitt 2")]
        [Description("Aufbaukurs - Abschnitt 2")]
        AufbaukursAbschnitt2 = 5,
        [Display(Name = "Aufbaukurs - Abschnitt 3")]
        [Description("Aufbaukurs - Abschnitt 3")]
        AufbaukursAbschnitt3 = 6,
        [Display(Name = "Orientierungskurs (45 UE)")]
        [Description("Orientierungskurs (45 UE)")]
        OrientierungskursOrientierungskurs45 = 7,
        [Display(Name = "Orientierungskurs (60 UE)")]
        [Description("Orientierungskurs (60 UE)")]
        OrientierungskursOrientierungskurs60 = 17,
        [Display(Name = "Orientierungskurs (100 UE)")]
        [Description("Orientierungskurs (100 UE)")]
        OrientierungskursOrientierungskurs100 = 18,
        [Display(Name = "Verkürzter Orientierungskurs für Intensivkurs (30 UE)")]
        [Description("Verkürzter Orientierungskurs für Intensivkurs (30 UE)")]
        OrientierungskursVerkürzterOrientierungskurs = 8,
        [Display(Name = "Spezialkurs - Abschnitt 1")]
        [Description("Spezialkurs - Abschnitt 1")]
        SpezialkursAbschnitt1 = 9,
        [Display(Name = "Spezialkurs - Abschnitt 2")]
        [Description("Spezialkurs - Abschnitt 2")]
        SpezialkursAbschnitt2 = 10,
        [Display(Name = "Spezialkurs - Abschnitt 3")]
        [Description("Spezialkurs - Abschnitt 3")]
        SpezialkursAbschnitt3 = 11,
        [Display(Name = "Intensivkurs - Abschnitt 1")]
        [Description("Intensivkurs - Abschnitt 1")]
        IntensivkursAbschnitt1 = 12,
        [Display(Name = "Intensivkurs - Abschnitt 2")]
        [Description("Intensivkurs - Abschnitt 2")]
        IntensivkursAbschnitt2 = 13,
        [Display(Name = "Intensivkurs - Abschnitt 3")]
        [Description("Intensivkurs - Abschnitt 3")]
        IntensivkursAbschnitt3 = 14,
        [Display(Name = "Intensivkurs - Abschnitt 4")]
        [Description("Intensivkurs - Abschnitt 4")]
        IntensivkursAbschnitt4 = 15,
        [Display(Name = "Wiederholerkursabschnitt")]
        [Description("Wiederholerkursabschnitt")]
        WiederholerkursWiederholerkursabschnitt = 16,
        [Display(Name = "Verfestigung Oral Skills")]
        [Description("Verfestigung Oral Skills")]
        keine_VerfestigungOralSkills = 19,
        [Display(Name = "Verfestigung Schriftlichkeit")]
        [Description("Verfestigung Schriftlichkeit")]
        keine_VerfestigungSchriftlkichkeit = 20,
        [Display(Name = "Intensivwiederholung")]
        [Description("Intensivwiederholung")]
        Intensivwiederholung = 21,

    }

    /// <summary>
    /// This enum uses the project's Display2 attribute instead of the DataAnnotations Display. The
    /// MitKostenbeitrag description holds several lines separated by newline characters, so a
    /// display that ignores line breaks runs the lines together.
    /// </summary>
    public enum BamfKostenbeitragstypen : int
    {
        [Display2(Name = "mit Kostenbeitrag", Description = "2,20 € bei Anmeldung beim Kursträger ab dem 01.01.2021\n1,95 € bei Anmeldung beim Kursträger nach dem 30.06.2016 und vor dem 31.12.2020\n1,55 € bei Anmeldung beim Kursträger nach dem 31.12.2015 und vor dem 01.07.2016\n1,20 € bei Anmeldung beim Kursträger vor dem 01.01.2016")]
        MitKostenbeitrag = 1,
        [Display2(Name = "ohne Kostenbeitrag", Description = "BAMF-Entscheidung")]
        OhneKostenbeitrag = 2,
    }

    /// <summary>
    /// The values run from 1500 to 1506, with Keine at 1500 instead of 0, so
    /// default(BamfBarrierefreiheit) is the unnamed value 0. The values are not bit flags. For
    /// example, 1501 | 1502 gives 1503, which is Räumlichkeiten, so OR-ing two features yields a
    /// third member.
    /// </summary>
    public enum BamfBarrierefreiheit : int
    {
        [Display(Name = "Keine Barrierefreiheit")]
        Keine = 1500,
        [Display(Name = "Barrierefreie Erreichbarkeit des Kursortes")]
        ErreichbarkeitKursort = 1501,
        [Display(Name = "Barrierefreier Zugang zum Gebäude")]
        ZugangGebäude = 1502,
        [Display(Name = "Barrierefreie Räumlichkeiten")]
        Räumlichkeiten = 1503,
        [Display(Name = "Barrierefreie Toilette/Sanitärräume (inkl. Rollstuhlfahrer/innen geeignet)")]
        Toilette = 1504,
        [Display(Name = "Beschriftungen und ggf. Wegweiser in Brailleschrift")]
        BeschriftungenBrailleschrift = 1505,
        [Display(Name = "Kontrastreiche Gestaltung von Beschriftungen und Hindernissen")]
        BeschriftungenKontrastreich = 1506,
    }

    /// <summary>
    /// ValidityPeriod takes a start and an end as day.month.year strings, and all three members set
    /// only the start. Only KompAS supplies its own ErrorMessage; the other two set none.
    /// </summary>
    public enum BamfKursZusatzangaben : int
    {
        [ValidityPeriod("01.10.2017", null, ErrorMessage = "Kurse, zu denen eine KomAS-Maßnahme durchgeführt wird, können erst ab dem 01.10.2017 übermittelt werden.")]
        [Display(Name = "Zu dem Kurs wird eine KompAS-Maßnahme durchgeführt", ShortName = "KompAS")]
        KompAS = 180,
        [ValidityPeriod("01.06.2017", null)]
        [Display(Name = "Zu dem Kurs wurde im Vorfeld auf Antrag eine Mindestvergütung für Regionen mit begrenztem Teilnehmerpotenzial bewilligt.", ShortName = "Min. Vergütung")]
        MinVergütung = 181,
        [ValidityPeriod("01.11.2018", null)]
        [Display(Name = "Der Kurs wird im Wege des Vergabeverfahrens gemäß § 18 Abs. 4 IntV durchgeführt.", ShortName = "Vergabe")]
        Vergabe = 182,

    }

    /// <summary>
    /// Because m is 0, an unset field or default(BamfGeschlechter) reads as männlich, not unbekannt
    /// (3).
    /// </summary>
    public enum BamfGeschlechter : int
    {
        [Display(ShortName = "M", Name = "männlich")]
        [Description("männlich")]
        m = 0,
        [Display(ShortName = "W", Name = "weiblich")]
        [Description("weiblich")]
        w = 1,
        [Display(ShortName = "D", Name = "divers")]
        [Description("divers")]
        d = 2,
        [Display(ShortName = "U", Name = "unbekannt")]
        [Description("unbekannt")]
        u = 3,
    }

    /// <summary>
    /// The values are 1 and 4, so 2 and 3 have no name. Casting either of them from an int yields a
    /// value with no Display or Description attribute, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum BamfKontaktarten : int
    {
        [Display(Name = "Telefonisch")]
        [Description("Telefonisch")]
        Telefon = 1,
        [Display(Name = "Per E-Mail")]
        [Description("Per E-Mail")]
        EMail = 4,

    }
}
