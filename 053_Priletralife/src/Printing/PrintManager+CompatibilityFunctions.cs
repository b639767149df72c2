/*
 * Flattens address, name, person, staff, reference-number and contact objects into dotted
 * ListLabel variables under a caller-supplied prefix, with every value handed to LlVariablesAdd
 * together with the shared UsedIdentifiers array. The composite methods build on the smaller ones:
 * a person pulls in its name, its reference numbers and two addresses, and an address pulls in its
 * postal fields and contact data. Every access is null-propagated and no method branches on
 * whether its object exists. The same variable names are therefore registered for a missing
 * object, only with null or empty values, so a layout can reference them in any case.
 */
using evrilix.Reporting;

using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Printing;

partial class PrintManager {

    #region KompatibilitätsFunktionen
    /// <summary>
    /// Registers one variable for every reference-number kind that passes the RefNrArten filter,
    /// whether or not the object holds a number of that kind.
    /// </summary>
    private static void LlVariablesAddReferenceNo(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        Func<Referenznummerarten, bool> RefNrArten,
        IEnumerable<ReferenznummerPrintModel>? Referenznummern) {

        // The variable name joins the prefix with the kind's Kurzname after AsVariableName. The
        // value is the Wert of the first number whose ArtId matches the kind's ID, so only the
        // first of two same-kind numbers is printed. A missing number or a null collection yields
        // string.Empty. The kind's Bezeichnung goes along as the fifth argument, the slot other
        // calls use for a description.
        foreach(var RefNrArt in Listings.ReferenzNrArten.Where(RefNrArten)) {
            LlVariablesAdd(
                LL,
                UsedIdentifiers,
                $"{prefix}.{RefNrArt.Kurzname.AsVariableName()}",
                Referenznummern?.FirstOrDefault(x => x.ArtId == RefNrArt.ID)?.Wert ?? string.Empty,
                RefNrArt.Bezeichnung
            );
        }
    }

    /// <summary>
    /// Registers an address under the prefix, with postal fields nested under .Anschrift and
    /// contact fields under .Kommunikation. UseCompatibilityEntries adds a second, flat set of
    /// names for layouts that use the older layout.
    /// </summary>
    private static void LlVariablesAddAddress(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        AdressenBase? Address,
        bool UseCompatibilityEntries
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Anzeigename", Address?.Anzeigename);
        LlVariablesAddAdressenType(LL, UsedIdentifiers, $"{prefix}.Anschrift", Address?.Anschrift);
        // The state is looked up by ID in Listings.Bundesländer: no ID gives "", an unknown ID
        // gives null. SingleOrDefault throws if the list holds two entries with the same ID.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Bundesland", Address?.BundeslandID is not null ? Listings.Bundesländer.SingleOrDefault(x => (x.ID == Address?.BundeslandID))?.Name : "");
        // The country is resolved the same way, but its value is the corrected short name from
        // KurznameKorrigiert rather than the official name.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Land", Address?.LandID is not null ? Listings.Länder.SingleOrDefault(x => (x.ID == Address!.LandID!))?.KurznameKorrigiert() : "");
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Gültigkeit.Von", Address?.Gueltigkeit.Von);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Gültigkeit.Bis", Address?.Gueltigkeit.Bis);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Gültigkeit.Text", Address?.Gueltigkeit.ToString());
        // Checks whether today's date, with the time stripped by .Date, falls inside the validity
        // range. For a missing address the value is null, not false.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Gültigkeit.IstAktuellGültig", Address?.Gueltigkeit.Contains(DateTime.Now.Date));
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.AdresseId", Address?.ID);
        LlVariablesAddKommunikationType(LL, UsedIdentifiers, $"{prefix}.Kommunikation", Address?.Kommunikation);

        // The compatibility names sit directly under the prefix, e.g. prefix.Plz next to
        // prefix.Anschrift.Plz. They also add the official country name, both country codes and
        // the state key.
        if(UseCompatibilityEntries) {
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Strasse", Address?.Anschrift.Strasse);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Postfach", Address?.Anschrift.Postfach);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Plz", Address?.Anschrift.Plz);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Ort", Address?.Anschrift.Ort);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Zustellzusatz", Address?.Anschrift.Zustellzusatz);

            // The country is looked up once and reused for its four variables. This registers
            // prefix.Land a second time with the same KurznameKorrigiert value as above.
            var Land = Address?.LandID is not null ? Listings.Länder.SingleOrDefault(x => (x.ID == Address!.LandID!)) : null;
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Land", Land?.KurznameKorrigiert());
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.LandOffiziell", Land?.Name);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.LandCode2", Land?.Code2);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.LandCode3", Land?.Code3);

            // Here a missing BundeslandID yields null instead of the "" passed for
            // prefix.Bundesland in the main block.
            var Bundesland = Address?.BundeslandID is not null ? Listings.Bundesländer.SingleOrDefault(x => (x.ID == Address!.BundeslandID!)) : null;
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Bundesland", Bundesland?.Name);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.BundeslandSchlüssel", Bundesland?.Schlüssel);
        }
    }

    /// <summary>
    /// Registers the four name parts and the three combined forms that the print model already
    /// provides as properties, all directly under the prefix with no extra .Name level.
    /// </summary>
    private static void LlVariablesAddEntity(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        NameTypePrintModel? Name,
        string? HelpText = null
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Anrede", Name?.Anrede);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Nachname", Name?.Nachname);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Titel", Name?.Titel);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Vorname", Name?.Vorname);

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.AnredeNachname", Name?.AnredeNachname);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.NachnameVorname", Name?.NachnameVorname);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.VornameNachname", Name?.VornameNachname);
    }

    /// <summary>
    /// Registers the four name parts directly under the prefix. Each combined form is produced by
    /// NameType.ToString with the matching NameFormat, and prefix.Name uses the parameterless
    /// ToString.
    /// </summary>
    private static void LlVariablesAddNameType(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        NameType? Name
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Anrede", Name?.Anrede);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Nachname", Name?.Nachname);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Titel", Name?.Titel);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Vorname", Name?.Vorname);

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.AnredeNachname", Name?.ToString(NameType.NameFormat.AnredeNachname));
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.AnredeTitelNachname", Name?.ToString(NameType.NameFormat.AnredeTitelNachname));
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.AnredeVornameNachname", Name?.ToString(NameType.NameFormat.AnredeVornameNachname));

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.NachnameVorname", Name?.ToString(NameType.NameFormat.NachnameVorname));
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.TitelVornameNachname", Name?.ToString(NameType.NameFormat.TitelVornameNachname));
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.VornameNachname", Name?.ToString(NameType.NameFormat.VornameNachname));

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Name", Name?.ToString());
    }

    /// <summary>
    /// Expands a service filter into three sub-prefixes. The overload used for each of Gruppe,
    /// LstErbringer and Zeitraum is chosen at compile time from that property's static type.
    /// </summary>
    private static void LlVariablesAddEntity(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        Priletra.life.Content.Doku.Leistungserfassung.LeistungenFilterPrintModel? item,
        string? HelpText = null
    ) {

        LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Gruppe", item?.Gruppe);
        LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.LstErbringer", item?.LstErbringer);

        LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Zeitraum", item?.Zeitraum);
    }

    /// <summary>
    /// A company name is registered as two lines, FirmaName1 and FirmaName2.
    /// </summary>
    private static void LlVariablesAddFirmennameType(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        FirmennameType? Name
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.FirmaName1", Name?.Name1);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.FirmaName2", Name?.Name2);
    }

    /// <summary>
    /// Registers a person print model: its ID, name parts directly under the prefix, birth data,
    /// age and gender as given by the model, and the KA value under .Ausweisnummer. It also adds
    /// reference numbers of the kinds flagged IstPerson and the main and correspondence addresses.
    /// </summary>
    private static void LlVariablesAddEntity(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        PersonPrintModel? item,
        string? HelpText = null
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.ID", item?.Id);
        LlVariablesAddEntity(LL, UsedIdentifiers, prefix, item?.Name);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geburtsdatum", item?.Geburtsdatum);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geburtsort", item?.Geburtsort);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Alter", item?.Alter);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geschlecht", item?.Geschlecht);

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geburtsname", item?.Geburtsname);
        LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Ausweisnummer", item?.KA);

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geburtsname", item?.Geburtsname);

        // Referenznummer
        LlVariablesAddReferenceNo(
            LL,
            UsedIdentifiers,
            $"{prefix}.Referenznummern",
            x => x.IstPerson,
            item?.Referenznummern
        );

        // Anschrift
        var Korrespondenzanschrift = item?.Adressen?.FirstOrDefault(x => x.IstKorrespondenzanschrift);
        // Both lookups use Adressen?. so a null address collection yields null addresses. Each
        // picks the first address carrying its flag, and one address may carry both flags.
        var Hauptanschrift = item?.Adressen?.FirstOrDefault(x => x.IstHauptanschrift);

        // A missing address still registers its full set of sub-variables with null values.
        LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Hauptanschrift", Hauptanschrift);
        LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Korrespondenzanschrift", Korrespondenzanschrift);
        // ReferenceEquals is true when both flags point to the same object. It is also true when
        // both lookups returned null, so a person without addresses reports true.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.HAistKA", ReferenceEquals(Hauptanschrift, Korrespondenzanschrift), "Gibt an, ob Hauptanschrift und Korrespondenzanschrift dieselben Adressen sind.");
    }

    /// <summary>
    /// Registers a person entity, building the combined name forms through LlVariablesAddNameType.
    /// Both addresses go through LlVariablesAddAddress without the compatibility names.
    /// </summary>
    private static void LlVariablesAddPersonenBase(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        PersonenBase? item
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.ID", item?.ID);
        LlVariablesAddNameType(LL, UsedIdentifiers, prefix, item?.Name);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geburtsdatum", item?.Geburtsdatum);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geburtsort", item?.Geburtsort);
        // GeschlechtNr keeps the raw integer so that layouts can compare it.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.GeschlechtNr", item?.Geschlecht);

        // Maps the stored integer to a print letter, e.g. the value of Geschlecht.F becomes "W"
        // and Geschlecht.D becomes "X". Null or any unmapped value becomes the empty string.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geschlecht",
            item?.Geschlecht switch {
                (int)Geschlecht.M => "M",
                (int)Geschlecht.F => "W",
                (int)Geschlecht.D => "X",
                _ => string.Empty
            }
        );

        // Without picture data the placeholder image from the resources is printed, so the image
        // variable is never empty. HatFoto below is the only way to tell a real photo from the
        // placeholder.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Foto", item?.Foto?.PictureData ?? My.Resources.Resources.UnknownUserPicturePng, "das Foto zur Person");
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.HatFoto", item?.Foto?.PictureData is not null, "Gibt an, ob ein Foto zur Person vorhanden ist.");

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Abteilung", item?.Abteilung);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Ausweisnummer", item?.Ausweisnummer);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Bemerkungen", item?.Bemerkungen);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Geburtsname", item?.Geburtsname);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Position", item?.Position?.Bezeichnung);

        // Carries the same value as prefix.ID under a second name, with a description attached.
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.PersonId", item?.ID, "die interne Personen-Id");

        // Referenznummer
        LlVariablesAddReferenceNo(
            LL,
            UsedIdentifiers,
            $"{prefix}.Referenznummern",
            x => x.IstPerson,
            item?.Referenznummern
        );

        // Anschrift
        var Korrespondenzanschrift = item?.Adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift);
        var Hauptanschrift = item?.Adressen.FirstOrDefault(x => x.IstHauptanschrift);

        // The two lookups above use Adressen. without ?., so a non-null item must carry a non-null
        // address collection or FirstOrDefault is called on null. Passing false registers only the
        // nested .Anschrift and .Kommunikation names.
        LlVariablesAddAddress(LL, UsedIdentifiers, $"{prefix}.Hauptanschrift", Hauptanschrift, false);
        LlVariablesAddAddress(LL, UsedIdentifiers, $"{prefix}.Korrespondenzanschrift", Korrespondenzanschrift, false);

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.HAistKA", Hauptanschrift == Korrespondenzanschrift, "Gibt an, ob Hauptanschrift und Korrespondenzanschrift dieselben Adressen sind.");
    }

    /// <summary>
    /// A staff member reuses all person variables through LlVariablesAddPersonenBase, which the
    /// compiler accepts because Mitarbeiter converts to PersonenBase. Only the teacher flag and the
    /// exit reason are added on top, and Position is registered again.
    /// </summary>
    private static void LlVariablesAddEntity(
        ListLabel LL,
        string[] UsedIdentifiers,
        string prefix,
        Mitarbeiter? item
    ) {

        LlVariablesAddPersonenBase(LL, UsedIdentifiers, prefix, item);

        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.IstLehrkraft", item?.IstLehrkraft);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Ausstiegsgrund", item?.Ausstiegsgrund);
        LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Position", item?.Position?.Bezeichnung);
    }

    /// <summary>
    /// Registers the postal fields of an AdressenType under the given name, including both
    /// spellings of the street.
    /// </summary>
    private static void LlVariablesAddAdressenType(
        ListLabel LL,
        string[] UsedIdentifiers,
        string VariableName,
        AdressenType? Address
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Strasse", Address?.Strasse);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".HausNr", Address?.HausNr);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Ort", Address?.Ort);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Plz", Address?.Plz);
        // String concatenation treats null as empty and Trim removes the stray separator. Plz
        // "10115" with Ort "Berlin" gives "10115 Berlin", Ort alone gives "Berlin", and a missing
        // address gives "".
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".PlzOrt", (Address?.Plz + " " + Address?.Ort).Trim());
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Postfach", Address?.Postfach);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Straße", Address?.Straße);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Zustellzusatz", Address?.Zustellzusatz);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".StraßeHnr", Address?.Strasse);
    }

    /// <summary>
    /// The print-model variant has no .Strasse name, and StraßeHnr comes from the model's
    /// StraßeVoll. PlzOrt is built the same way as in LlVariablesAddAdressenType.
    /// </summary>
    private static void LlVariablesAddEntity(
        ListLabel LL,
        string[] UsedIdentifiers,
        string VariableName,
        AdressenTypePrintModel Address,
        string? HelpText = null
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".HausNr", Address?.HausNr);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Ort", Address?.Ort);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Plz", Address?.Plz);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".PlzOrt", (Address?.Plz + " " + Address?.Ort).Trim());
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Postfach", Address?.Postfach);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Straße", Address?.Straße);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Zustellzusatz", Address?.Zustellzusatz);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".StraßeHnr", Address?.StraßeVoll);
    }

    /// <summary>
    /// Registers the two e-mail addresses, homepage, two mobile numbers, fax and two phone numbers
    /// under the given name. A null object still registers all eight with null values.
    /// </summary>
    private static void LlVariablesAddKommunikationType(
        ListLabel LL,
        string[] UsedIdentifiers,
        string VariableName,
        KommunikationType Address
    ) {

        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".EMail1", Address?.EMail1);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".EMail2", Address?.EMail2);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Homepage", Address?.Homepage);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Mobil1", Address?.Mobil1);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Mobil2", Address?.Mobil2);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Telefax", Address?.Telefax);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Telefon1", Address?.Telefon1);
        LlVariablesAdd(LL, UsedIdentifiers, VariableName + ".Telefon2", Address?.Telefon2);
    }


    #endregion
}
