/*
 * Describes list columns as attributes on properties: each CustomData gives a SQL select
 * expression, the joins it depends on, a category label and a SortOrder. Plain auto-properties
 * hold one selected value each. Computed properties list their inputs in Combine, select those
 * inputs under aliases equal to the input property names, and rebuild their text or number on
 * every read. The columns form groups (primary caretaker contact, master data, residential
 * address, correspondence address), and the columns in each address or caretaker group repeat the
 * same join text.
 */
using System;
using System.Windows.Media.Imaging;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Enums;
using ValueConverter = seltania.controlsWPF.ValueConverter;

namespace Priletra.life;

public partial class TnListDaten : ITnListDaten, IDisposable
{
    /// <summary>
    /// The first JOIN entry is the bare name "TV", not SQL text. The two SQL joins after it must
    /// stay in this order, because the second refers to the alias pb that the first defines. The
    /// first picks the staff person assigned through TeilnehmerZustaendigkeiten with InternArt = 1,
    /// where neither the assignment nor the person is deleted. The second adds that person's
    /// address flagged IstKorrespondenzanschrift. The selected column is only reachable if PBAD
    /// matches the pbad alias given there.
    /// </summary>
    [CustomData(
        Name = "E-Mail 1",
        UseStichtag = true,
        Kategorie = "Primärer Betreuer",
        SQLField = $"{PBAD}.KommunikationEMail1",
        JOIN = ["TV",
            "LEFT OUTER JOIN (SELECT pbtz.TeilnahmeverlaufID,pbp.* FROM QBASE.TeilnehmerZustaendigkeiten as pbtz JOIN QBASE.ZustaendigkeitenBase as pbzb ON pbtz.ID = pbzb.ID JOIN QBASE.Zustaendigkeiten as pbza ON pbza.ID = pbzb.ZustaendigkeitID JOIN QBASE.PersonenBase as pbp ON pbp.ID = pbzb.MitarbeiterID WHERE pbzb.TechDatenGeloescht = 0 AND pbza.InternArt = 1 AND pbp.TechDatenGeloescht = 0) as pb ON pb.TeilnahmeverlaufID = tv.ID ",
            "LEFT OUTER JOIN (SELECT pbpa.PersonID,pbab.* FROM QBASE.PersonenAdressen as pbpa JOIN QBASE.AdressenBase as pbab ON pbpa.ID = pbab.ID WHERE pbab.TechdatenGeloescht = 0 AND pbab.IstKorrespondenzanschrift = 1) as pbad ON pbad.PersonID = pb.ID "],
        SortOrder = 1230)]
    public string? PbEMail1 { get; set; }

    /// <summary>
    /// Uses the same two join texts as PbEMail1 and differs only in the selected column and
    /// SortOrder, so a change to the caretaker or address filter has to be made in both.
    /// </summary>
    [CustomData(
        Name = "E-Mail 2",
        UseStichtag = true,
        Kategorie = "Primärer Betreuer",
        SQLField = $"{PBAD}.KommunikationEMail2",
        JOIN = ["TV",
            "LEFT OUTER JOIN (SELECT pbtz.TeilnahmeverlaufID,pbp.* FROM QBASE.TeilnehmerZustaendigkeiten as pbtz JOIN QBASE.ZustaendigkeitenBase as pbzb ON pbtz.ID = pbzb.ID JOIN QBASE.Zustaendigkeiten as pbza ON pbza.ID = pbzb.ZustaendigkeitID JOIN QBASE.PersonenBase as pbp ON pbp.ID = pbzb.MitarbeiterID WHERE pbzb.TechDatenGeloescht = 0 AND pbza.InternArt = 1 AND pbp.TechDatenGeloescht = 0) as pb ON pb.TeilnahmeverlaufID = tv.ID ",
            "LEFT OUTER JOIN (SELECT pbpa.PersonID,pbab.* FROM QBASE.PersonenAdressen as pbpa JOIN QBASE.AdressenBase as pbab ON pbpa.ID = pbab.ID WHERE pbab.TechdatenGeloescht = 0 AND pbab.IstKorrespondenzanschrift = 1) as pbad ON pbad.PersonID = pb.ID "],
        SortOrder = 1240)]
    public string? PbEMail2 { get; set; }

    /// <summary>
    /// Shares the caretaker join with the two e-mail columns, then goes to SEC.[User] instead of
    /// the address table. It matches the user row whose ID equals the person ID from pb. When no
    /// such user exists, the LEFT OUTER JOIN leaves PbKürzel null.
    /// </summary>
    [CustomData(
        Name = "Kürzel",
        Titel = "Kürzel",
        UseStichtag = true,
        ToolTip = "Kürzel des primären Betreuers",
        Kategorie = "Primärer Betreuer",
        JOIN = ["TV",
            "LEFT OUTER JOIN (SELECT pbtz.TeilnahmeverlaufID,pbp.* FROM QBASE.TeilnehmerZustaendigkeiten as pbtz JOIN QBASE.ZustaendigkeitenBase as pbzb ON pbtz.ID = pbzb.ID JOIN QBASE.Zustaendigkeiten as pbza ON pbza.ID = pbzb.ZustaendigkeitID JOIN QBASE.PersonenBase as pbp ON pbp.ID = pbzb.MitarbeiterID WHERE pbzb.TechDatenGeloescht = 0 AND pbza.InternArt = 1 AND pbp.TechDatenGeloescht = 0) as pb ON pb.TeilnahmeverlaufID = tv.ID ",
            "LEFT OUTER JOIN SEC.[User] as pbu ON pbu.ID = pb.ID "],
        SQLField = $"{PBU}.Kürzel",
        SortOrder = 1250)]
    public string? PbKürzel { get; set; }

    /// <summary>
    /// Filled straight from the selected column and also read by the salutation columns below,
    /// which select NameAnrede under the alias Anrede. SortOrder values here run from 1230 to 1760
    /// in steps of ten, so a new column can take an unused value between two neighbours.
    /// </summary>
    [CustomData(
        SQLField = $"{PS}.NameAnrede",
        Kategorie = "Stammdaten",
        SortOrder = 1260)]
    public string? Anrede { get; set; }

    [CustomData(
        SQLField = $"{PS}.NameTitel",
        Kategorie = "Stammdaten",
        SortOrder = 1270)]
    public string? Titel { get; set; }

    /// <summary>
    /// Inserts the comma only when both parts hold non-whitespace text: Nachname "Berg" and Vorname
    /// "Anna" give "Berg, Anna". A blank Vorname returns Nachname unchanged, which may itself be
    /// null or whitespace; a blank Nachname returns just Vorname. The SQLField aliases equal the
    /// names listed in Combine.
    /// </summary>
    [CustomData(
        Name = "Nachname, Vorname",
        Titel = "Teilnehmer",
        SQLField = $"{PS}.NameNachname as Nachname,{PS}.NameVorname as Vorname",
        Kategorie = "Stammdaten",
        Combine = [nameof(Nachname), nameof(Vorname)],
        SortOrder = 1280)]
    public string? NachnameVorname => !string.IsNullOrWhiteSpace(Vorname) ? (!string.IsNullOrWhiteSpace(Nachname) ? Nachname + ", " + Vorname : Vorname) : Nachname;

    /// <summary>
    /// String concatenation treats null as empty, so Vorname null and Nachname "Berg" give " Berg",
    /// which is trimmed to "Berg". With both null the result is an empty string, not null. Only the
    /// ends are trimmed, so Vorname "Anna " still gives "Anna  Berg".
    /// </summary>
    [CustomData(
        Name = "Vorname Nachname",
        Titel = "Teilnehmer",
        SQLField = $"{PS}.NameNachname as Nachname,{PS}.NameVorname as Vorname",
        Kategorie = "Stammdaten",
        Combine = [nameof(Nachname), nameof(Vorname)],
        SortOrder = 1290)]
    public string? VornameNachname => (Vorname + " " + Nachname).Trim();

    /// <summary>
    /// Same pattern with Anrede in front: "Frau" and "Berg" give "Frau Berg", and a missing Anrede
    /// leaves just the surname.
    /// </summary>
    [CustomData(
        Name = "Anrede Nachname",
        Titel = "Teilnehmer",
        SQLField = $"{PS}.NameAnrede as Anrede,{PS}.NameNachname as Nachname",
        Kategorie = "Stammdaten",
        Combine = [nameof(Anrede), nameof(Nachname)],
        SortOrder = 1300)]
    public string? AnredeNachname => (Anrede + " " + Nachname).Trim();

    /// <summary>
    /// Trims the name pair before adding the Anrede, so a missing Vorname leaves no double space.
    /// For "Frau", null, "Berg" the inner part is "Berg" and the result is "Frau Berg"; without the
    /// inner Trim it would be "Frau  Berg".
    /// </summary>
    [CustomData(
        Name = "Anrede Vorname Nachname",
        Titel = "Teilnehmer",
        SQLField = $"{PS}.NameAnrede as Anrede,{PS}.NameNachname as Nachname,{PS}.NameVorname as Vorname",
        Kategorie = "Stammdaten",
        Combine = [nameof(Anrede), nameof(Nachname), nameof(Vorname)],
        SortOrder = 1310)]
    public string? AnredeVornameNachname => (Anrede + " " + (Vorname + " " + Nachname).Trim()).Trim();

    /// <summary>
    /// Builds two trimmed halves and joins them. "Herr" and "Dr." give "Herr Dr.", "Jan" and "Berg"
    /// give "Jan Berg", and the result is "Herr Dr. Jan Berg". With only Titel "Dr." and Nachname
    /// "Berg" set, (" Dr.").Trim() is "Dr." and the result is "Dr. Berg". All four null yield an
    /// empty string.
    /// </summary>
    [CustomData(
        Name = "Anrede Titel Vorname Nachname",
        Titel = "Teilnehmer",
        SQLField = $"{PS}.NameAnrede as Anrede,{PS}.NameTitel as Titel,{PS}.NameNachname as Nachname,{PS}.NameVorname as Vorname",
        Kategorie = "Stammdaten",
        Combine = [nameof(Anrede), nameof(Titel), nameof(Nachname), nameof(Vorname)],
        SortOrder = 1320)]
    public string? AnredeTitelVornameNachname => ((Anrede + " " + Titel).Trim() + " " + (Vorname + " " + Nachname).Trim()).Trim();

    /// <summary>
    /// Of the columns here, only Nachname and Vorname set StandartOn. Nachname is an input to every
    /// combined name column above.
    /// </summary>
    [CustomData(
        Name = "Name",
        SQLField = $"{PS}.NameNachname",
        Kategorie = "Stammdaten",
        StandartOn = true,
        SortOrder = 1330)]
    public string? Nachname { get; set; }

    [CustomData(
        SQLField = $"{PS}.NameVorname",
        Kategorie = "Stammdaten",
        StandartOn = true,
        SortOrder = 1340)]
    public string? Vorname { get; set; }

    [CustomData(
        SQLField = $"{PS}.Geburtsname",
        Kategorie = "Stammdaten",
        SortOrder = 1350)]
    public string? Geburtsname { get; set; }

    [CustomData(
        SQLField = $"{PS}.Geburtsort",
        Kategorie = "Stammdaten",
        SortOrder = 1360)]
    public string? Geburtsort { get; set; }

    /// <summary>
    /// StringFormat "{0:d}" applies the standard short date pattern, so the time part is not shown.
    /// The value is also the input of Age, AuftragBeginAge and AuftragEndeAge.
    /// </summary>
    [CustomData(
        SQLField = $"{PS}.Geburtsdatum",
        Kategorie = "Stammdaten",
        StringFormat = "{0:d}",
        SortOrder = 1370)]
    public DateTime? Geburtsdatum { get; set; }

    /// <summary>
    /// Returns null when Geburtsdatum is null. Otherwise the result comes from the ToAge extension,
    /// measured against Stichtag, and UseStichtag is set to match. The alias Geburtsdatum lets this
    /// column be selected on its own.
    /// </summary>
    [CustomData(
        Name = "Alter",
        Width = 50,
        Kategorie = "Stammdaten",
        Combine = [nameof(Geburtsdatum)],
        SQLField = $"{PS}.Geburtsdatum as Geburtsdatum",
        UseStichtag = true,
        ALIGNMENT = 1,
        SortOrder = 1380)]
    public int? Age => Geburtsdatum != null ? ((DateTime)Geburtsdatum).ToAge(Stichtag) : null;

    /// <summary>
    /// Needs both dates: a missing Geburtsdatum or AuftragBegin gives null before ToAge is called.
    /// AuftragBegin is selected from ZeitraumVon under its own property name. The ! after
    /// Geburtsdatum only quiets the nullable warning, since HasValue was already checked.
    /// </summary>
    [CustomData(
        Name = "Alter (zum Maßnahmeeinstieg)",
        UseStichtag = true,
        Titel = "Alter",
        Width = 50,
        Kategorie = "Stammdaten",
        Combine = [nameof(Geburtsdatum), nameof(AuftragBegin)],
        SQLField = $"{PS}.Geburtsdatum as {nameof(Geburtsdatum)}, {TV}.ZeitraumVon as {nameof(AuftragBegin)}",
        JOIN = ["TV"],
        ALIGNMENT = 1,
        SortOrder = 1390)]
    public int? AuftragBeginAge => !Geburtsdatum.HasValue || !AuftragBegin.HasValue ? null : ((DateTime)Geburtsdatum!).ToAge(AuftragBegin);

    /// <summary>
    /// Mirrors AuftragBeginAge, with ZeitraumBis selected as AuftragEnde, so the age is measured at
    /// the end date instead of the start date.
    /// </summary>
    [CustomData(
        Name = "Alter (zum Maßnahmeausstieg)",
        UseStichtag = true,
        Titel = "Alter",
        Width = 50,
        Kategorie = "Stammdaten",
        Combine = [nameof(Geburtsdatum), nameof(AuftragEnde)],
        SQLField = $"{PS}.Geburtsdatum as {nameof(Geburtsdatum)}, {TV}.ZeitraumBis as {nameof(AuftragEnde)}",
        JOIN = ["TV"],
        ALIGNMENT = 1,
        SortOrder = 1400)]
    public int? AuftragEndeAge => !Geburtsdatum.HasValue || !AuftragEnde.HasValue ? null : ((DateTime)Geburtsdatum!).ToAge(AuftragEnde);

    [CustomData(
        SQLField = $"{PS}.Ausweisnummer",
        Kategorie = "Stammdaten",
        ALIGNMENT = 1,
        SortOrder = 1410)]
    public string? Ausweisnummer { get; set; }

    /// <summary>
    /// The picture bytes are selected under the alias FotoData. They are passed to the JPEG
    /// converter on every read with no caching, so repeated access calls the converter again. The
    /// direct cast throws InvalidCastException if the converter returns a non-null object that is
    /// not a BitmapFrame. The join keeps only photo rows with TechDatenGeloescht = 0.
    /// </summary>
    [CustomData(
       Width = 40,
       SQLField = $"{TNF}.PictureData As FotoData",
       Combine = [nameof(FotoData)],
       Kategorie = "Stammdaten",
       JOIN = [$"LEFT OUTER JOIN QBASE.TeilnehmerFotos As {TNF} On {TNF}.TeilnehmerID = {PS}.ID And {TNF}.TechDatenGeloescht = 0 "],
       SortOrder = 1420)]
    public BitmapFrame? Foto => (BitmapFrame?)ValueConverter::JpegByteArrayToBitmapSourceConverter.Instance.Convert(FotoData, typeof(BitmapFrame), null, null);

    /// <summary>
    /// Has no CustomData of its own. Foto's SQLField aliases the picture column as FotoData, and
    /// Foto reads only this property.
    /// </summary>
    public byte[]? FotoData { get; set; }

    /// <summary>
    /// Resolves PositionID to the position label. The deleted flag sits in the ON clause, so a
    /// deleted position yields null instead of removing the row from the result.
    /// </summary>
    [CustomData(
        Name = "Position (bei Mitarbeitern)",
        SQLField = $"{POS}.Bezeichnung",
        Kategorie = "Stammdaten",
        JOIN = [$"LEFT OUTER JOIN QBASE.Positionen as {POS} On {POS}.ID = {PS}.PositionID And {POS}.TechDatenGeloescht = 0 "],
        SortOrder = 1430)]
    public string? Position { get; set; }

    /// <summary>
    /// Joins street and house number with one space: "Hauptstraße" and "12a" give "Hauptstraße
    /// 12a". A missing number leaves the street alone, and both missing give an empty string. The
    /// join takes every non-deleted address flagged IstHauptanschrift, so a person with several
    /// such rows gets one result row per match.
    /// </summary>
    [CustomData(
        Name = "Straße mit Haus-Nr.",
        Kategorie = "Stammdaten - Wohnortadresse",
        Combine = [nameof(StrasseOH), nameof(Hausnummer)],
        SQLField = $"{AD}.AnschriftStrasse As {nameof(StrasseOH)},{AD}.AnschriftHausNr As {nameof(Hausnummer)}",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1440)]
    public string? Strasse => (StrasseOH + " " + Hausnummer).Trim();

    /// <summary>
    /// Every residential address column repeats this exact join text. An edit to the filter has to
    /// be copied to all of them, or the columns would read different address rows.
    /// </summary>
    [CustomData(
        Name = "Straße ohne Haus-Nr.",
        SQLField = $"{AD}.AnschriftStrasse",
        Kategorie = "Stammdaten - Wohnortadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1450)]
    public string? StrasseOH { get; set; }

    [CustomData(
        Name = "Hausnummer",
        SQLField = $"{AD}.AnschriftHausNr",
        Kategorie = "Stammdaten - Wohnortadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        ALIGNMENT = 1,
        SortOrder = 1460)]
    public string? Hausnummer { get; set; }

    [CustomData(
        SQLField = $"{AD}.AnschriftZustellzusatz",
        Kategorie = "Stammdaten - Wohnortadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1470)]
    public string? Zustellzusatz { get; set; }

    [CustomData(
        Titel = "Plz",
        SQLField = $"{AD}.AnschriftPlz",
        Kategorie = "Stammdaten - Wohnortadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1480)]
    public string? Postleitzahl { get; set; }

    [CustomData(
        SQLField = $"{AD}.AnschriftOrt",
        Kategorie = "Stammdaten - Wohnortadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1490)]
    public string? Ort { get; set; }

    /// <summary>
    /// Needs both joins in this order, because the second refers to the AD alias built by the first
    /// and resolves BundeslandID to the state name. With no address, or no matching state, the
    /// value is null.
    /// </summary>
    [CustomData(
        SQLField = $"{BL}.Name",
        Kategorie = "Stammdaten - Wohnortadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID ", $"LEFT OUTER JOIN Common.Bundeslaender As {BL} On {BL}.ID = {AD}.BundeslandID "],
        SortOrder = 1500)]
    public string? Bundesland { get; set; }

    [CustomData(
        Name = "Telefon 1",
        Kategorie = "Stammdaten - Wohnortadresse",
        SQLField = $"{AD}.KommunikationTelefon1",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1510)]
    public string? Telefon1 { get; set; }

    [CustomData(
        Name = "Telefon 2",
        Kategorie = "Stammdaten - Wohnortadresse",
        SQLField = $"{AD}.KommunikationTelefon2",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1520)]
    public string? Telefon2 { get; set; }

    [CustomData(
        Name = "Mobiltelefon 1",
        Kategorie = "Stammdaten - Wohnortadresse",
        SQLField = $"{AD}.KommunikationMobil1",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1530)]
    public string? Mobiltelefon1 { get; set; }

    [CustomData(
        Name = "Mobiltelefon 2",
        Kategorie = "Stammdaten - Wohnortadresse",
        SQLField = $"{AD}.KommunikationMobil2",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1540)]
    public string? Mobiltelefon2 { get; set; }

    [CustomData(
        SQLField = $"{AD}.KommunikationTelefax",
        Kategorie = "Stammdaten - Wohnortadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1550)]
    public string? Fax { get; set; }

    [CustomData(
        Name = "E-Mail 1",
        Kategorie = "Stammdaten - Wohnortadresse",
        SQLField = $"{AD}.KommunikationEMail1",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1560)]
    public string? EMail1 { get; set; }

    [CustomData(
        Name = "E-Mail 2",
        Kategorie = "Stammdaten - Wohnortadresse",
        SQLField = $"{AD}.KommunikationEMail2",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad.PersonID,{AD}.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as {AD} ON {AD}.ID = pad.ID WHERE {AD}.TechdatenGeloescht = 0 AND {AD}.IstHauptanschrift = 1) as {AD} ON {AD}.PersonID = {PS}.ID "],
        SortOrder = 1570)]
    public string? EMail2 { get; set; }

    /// <summary>
    /// Same construction as Strasse, but over the address flagged IstKorrespondenzanschrift. It
    /// uses the aliases AD2 and pad2 so it can sit in one query beside the residential address
    /// join.
    /// </summary>
    [CustomData(
        Name = "Straße mit Haus-Nr.",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        Combine = [nameof(KStrasseOH), nameof(KHausnummer)],
        SQLField = $"{AD2}.AnschriftStrasse As {nameof(KStrasseOH)},{AD2}.AnschriftHausNr as {nameof(KHausnummer)}",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1580)]
    public string? KStrasse => (KStrasseOH + " " + KHausnummer).Trim();

    [CustomData(
        Name = "Straße ohne Haus-Nr.",
        SQLField = $"{AD2}.AnschriftStrasse",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1590)]
    public string? KStrasseOH { get; set; }

    [CustomData(
        Name = "Hausnummer",
         SQLField = $"{AD2}.AnschriftHausNr",

        Kategorie = "Stammdaten - Korrespondenzadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1600)]
    public string? KHausnummer { get; set; }

    [CustomData(
        Name = "Zustellzusatz",
        SQLField = $"{AD2}.AnschriftZustellzusatz",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1610)]
    public string? KZustellzusatz { get; set; }

    [CustomData(
        Name = "Postleitzahl",
        Titel = "Plz",
        SQLField = $"{AD2}.AnschriftPlz",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1620)]
    public string? KPostleitzahl { get; set; }

    [CustomData(
        Name = "Ort",
        SQLField = $"{AD2}.AnschriftOrt",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1630)]
    public string? KOrt { get; set; }

    /// <summary>
    /// Uses BL2 instead of BL so both state lookups can appear in the same query. As with
    /// Bundesland, the second join depends on the alias from the first.
    /// </summary>
    [CustomData(
        Name = "Bundesland",
        SQLField = $"{BL2}.Name",

        Kategorie = "Stammdaten - Korrespondenzadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID ", $"LEFT OUTER JOIN Common.Bundeslaender as {BL2} on {BL2}.ID = {AD2}.BundeslandID "],
        SortOrder = 1640)]
    public string? KBundesland { get; set; }

    [CustomData(
        Name = "Telefon 1",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        SQLField = $"{AD2}.KommunikationTelefon1",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1650)]
    public string? KTelefon1 { get; set; }

    [CustomData(
        Name = "Telefon 2",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        SQLField = $"{AD2}.KommunikationTelefon2",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1660)]
    public string? KTelefon2 { get; set; }

    [CustomData(
        Name = "Mobiltelefon 1",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        SQLField = $"{AD2}.KommunikationMobil1",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1670)]
    public string? KMobiltelefon1 { get; set; }

    [CustomData(
        Name = "Mobiltelefon 2",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        SQLField = $"{AD2}.KommunikationMobil2",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1680)]
    public string? KMobiltelefon2 { get; set; }

    [CustomData(
        Name = "Fax",
        SQLField = $"{AD2}.KommunikationTelefax",

        Kategorie = "Stammdaten - Korrespondenzadresse",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1690)]
    public string? KFax { get; set; }

    [CustomData(
        Name = "E-Mail 1",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        SQLField = $"{AD2}.KommunikationEMail1",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1700)]
    public string? KEMail1 { get; set; }

    [CustomData(
        Name = "E-Mail 2",
        Kategorie = "Stammdaten - Korrespondenzadresse",
        SQLField = $"{AD2}.KommunikationEMail2",
        JOIN = [$"LEFT OUTER JOIN (SELECT pad2.PersonID,{AD2}.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as {AD2} ON {AD2}.ID = pad2.ID WHERE {AD2}.TechdatenGeloescht = 0 AND {AD2}.IstKorrespondenzanschrift = 1) as {AD2} ON {AD2}.PersonID = {PS}.ID "],
        SortOrder = 1710)]
    public string? KEMail2 { get; set; }

    /// <summary>
    /// Held as a raw nullable int. typeof(Geschlecht) names the type, not this property, because
    /// typeof only looks up types.
    /// </summary>
    [CustomData(
        SQLField = $"{PS}.Geschlecht",
        Kategorie = "Stammdaten",
        ColumnValueType = typeof(Geschlecht),
        SortOrder = 1720)]
    public int? Geschlecht { get; set; }

    [CustomData(
        SQLField = $"{PS}.Bemerkungen",
        Kategorie = "Stammdaten",
        SortOrder = 1730)]
    public string? Bemerkungen { get; set; }

    /// <summary>
    /// Comes from the creation stamp of the person row. Unlike Geburtsdatum, it sets no
    /// StringFormat.
    /// </summary>
    [CustomData(
        Name = "Anlagedatum",
        Titel = "Anlagedatum",
        SQLField = $"{PS}.TechDatenErstelltDatum",
        Kategorie = "Stammdaten",
        SortOrder = 1740)]
    public DateTime? ErstelltDatum { get; set; }

    [CustomData(
        Name = "Angelegt durch",
        Titel = "Angelegt durch",
        SQLField = $"{PS}.TechDatenErstelltUser",
        Kategorie = "Stammdaten",
        SortOrder = 1750)]
    public string? ErstelltUser { get; set; }

    /// <summary>
    /// Reads TechDatenV5ID from the person row and stays null wherever that column is null.
    /// </summary>
    [CustomData(
        Name = "Pre-Import-ID",
        Titel = "Import-Id",
        SQLField = $"{PS}.TechDatenV5ID",
        Kategorie = "Stammdaten",
        SortOrder = 1760)]
    public int? QL5ID { get; set; }
}
