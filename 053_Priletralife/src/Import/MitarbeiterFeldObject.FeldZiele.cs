/*
 * Defines one part of the partial MitarbeiterFeldObject class, a FeldObject subtype: the target
 * categories that an imported field can be assigned to, and the fields available within each
 * category. FeldZielArt chooses the category, and each other nested enum lists the targets of one
 * category. Description attributes hold the German display text for members that have one. Three
 * private arrays group property names and FeldZielMitarbeiter targets for the rest of the class to
 * use.
 */
using System.ComponentModel;
using Priletra.life.Components.Wpf;
using Priletra.life.data.Interfaces;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Priletra.Resources;
namespace Priletra.life.Import
{
    public partial class MitarbeiterFeldObject : FeldObject
    {
        /// <summary>
        /// Names of this class's own properties, gathered with nameof so that renaming a property
        /// updates its entry here instead of leaving a stale string.
        /// </summary>
        private readonly string[] TableBoundProperties = [
            nameof(CanConnect),
            nameof(IsIgnored),
            nameof(ZielNrVisible),
            nameof(NeedsZiel),
            nameof(ZielArtString),
            nameof(ZielArtInt),
            nameof(Zielart),
            nameof(Ziele),
        ];

        /// <summary>
        /// Twelve FeldZielMitarbeiter targets collected into one set. Most are yes/no fields, along
        /// with Geschlecht, Kinder and SchwerbehinderungGdB. Adding or removing a target only
        /// changes the result of membership checks against this array.
        /// </summary>
        private readonly FeldZielMitarbeiter[] FieldsWithoutLev = [
            FeldZielMitarbeiter.Geschlecht,
            FeldZielMitarbeiter.HilfsmittelAndere,
            FeldZielMitarbeiter.HilfsmittelGehhilfe,
            FeldZielMitarbeiter.HilfsmittelHoehrhilfe,
            FeldZielMitarbeiter.HilfsmittelProthese,
            FeldZielMitarbeiter.HilfsmittelSehhilfe,
            FeldZielMitarbeiter.Kfzvorhanden,
            FeldZielMitarbeiter.Kinder,
            FeldZielMitarbeiter.SchwerbehindertenAusweisBeantragt,
            FeldZielMitarbeiter.SchwerbehinderungGdB,
            FeldZielMitarbeiter.SchwerbehindertenAusweisUnbefristet,
            FeldZielMitarbeiter.SchwerbehindertenAusweisVorhanden,
            ];
        /// <summary>
        /// The two FeldZielMitarbeiter targets that hold a date: Geburtsdatum and
        /// SchwerbehindertenAusweisGueltigBis.
        /// </summary>
        private readonly FeldZielMitarbeiter[] FieldsForZuordnungDate = [
            FeldZielMitarbeiter.Geburtsdatum,
            FeldZielMitarbeiter.SchwerbehindertenAusweisGueltigBis,
            ];
        #region Enumerations
        /// <summary>
        /// Top-level choice for a field. Ignorieren is 0, so a default-initialized value means the
        /// field is ignored. Value 9 is not used. Maßnahme and Gruppe have no Description, so any
        /// display text for them cannot come from that attribute.
        /// </summary>
        public enum FeldZielArt
        {
            [Description("Feld ignorieren")]
            Ignorieren = 0,
            [Description("Mitarbeiter")]
            Mitarbeiter = 1,
            [Description("Allgemeinbildende Schule")]
            Schule = 2,
            [Description("Berufliche Schule")]
            BSchule = 3,
            [Description("Hochschule / Universität")]
            Uni = 4,
            [Description("Weiterbildung / Qualifikation")]
            Qualifikation = 5,
            [Description("Ausbildung")]
            Ausbildung = 6,
            [Description("Beruflicher Werdegang / Tätigkeit")]
            Tätigkeit = 7,
            [Description("Berufliche Praktika")]
            Praktika = 8,
            [Description("Adresse")]
            Adresse = 10,
            [Description("Staatsangehörigkeit")]
            Staats = 11,
            [Description("Bankverbindung")]
            Bank = 12,
            Maßnahme = 13,
            Gruppe = 14,
        }

        /// <summary>
        /// Address targets numbered from 1, so the enum's default value 0 matches no member. PLZOrt
        /// takes a combined postal code and town in one source field, as opposed to PLZ and Ort
        /// separately.
        /// </summary>
        public enum FeldZielAdresse
        {
            Anzeigename = 1,
            Anrede = 2,
            Titel = 3,
            Vorname = 4,
            Nachname = 5,
            Straße = 6,
            Zustellzusatz = 7,
            [Description("Postleitzahl")]
            PLZ = 8,
            [Description("Ort")]
            Ort = 9,
            [Description("Telefon 1")]
            Telefon1 = 10,
            [Description("Telefon 2")]
            Telefon2 = 11,
            [Description("Mobiltelefon 1")]
            Mobiltelefon1 = 12,
            [Description("Mobiltelefon 2")]
            Mobiltelefon2 = 13,
            Fax = 14,
            [Description("E-Mail 1")]
            EMail1 = 15,
            [Description("E-Mail 2")]
            EMail2 = 16,
            Homepage = 17,
            Land = 18,
            Bundesland = 19,
            [Description("Postleitzahl und Ort")]
            PLZOrt = 20,
            /// <summary>
            /// The display text "Hausnummer" marks this member as the house-number target, even
            /// though its identifier is StraßeNr.
            /// </summary>
            [Description("Hausnummer")]
            StraßeNr = 21,
        }

        /// <summary>
        /// Training targets. Von and Bis carry "(Datum)" in their descriptions, marking them as
        /// date fields in the same way as the other category enums do.
        /// </summary>
        public enum FeldZielAusbildung
        {
            Berufsausbildung = 1,
            Betrieb = 2,
            DKZ = 3,
            EintragungInstitut = 4,
            EintragungNr = 5,
            Abschluss = 6,
            [Description("Von (Datum)")]
            Von = 7,
            [Description("Bis (Datum)")]
            Bis = 8,
            Bemerkungen = 9,
        }

        /// <summary>
        /// Bank-details targets, numbered 1 to 7 with no gaps.
        /// </summary>
        public enum FeldZielBankverbindung
        {
            Bezeichnung = 1,
            Kontoinhaber = 2,
            Institut = 3,
            [Description("Bankleitzahl")]
            BLZ = 4,
            Konto = 5,
            IBAN = 6,
            [Description("BIC/SWIFT")]
            SWIFT = 7,
        }

        /// <summary>
        /// Vocational-school targets. The same member names have different numbers in
        /// FeldZielSchule, which has an extra Klasse member, so values must never be compared
        /// across these two enums.
        /// </summary>
        public enum FeldZielBSchule
        {
            Name = 1,
            Lehrer = 2,
            Unterrichtsgruppe = 3,
            Abschluss = 4,
            Abschlussklasse = 5,
            [Description("Abschlussdatum (Datum)")]
            Abschlussdatum = 6,
            [Description("Von (Datum)")]
            Von = 7,
            [Description("Bis (Datum)")]
            Bis = 8,
        }

        /// <summary>
        /// Employee targets. The numbering has gaps, for example from 9 to 17 and from 37 to 41.
        /// Because every value is set explicitly, adding a member does not shift existing values.
        /// </summary>
        public enum FeldZielMitarbeiter
        {
            Titel = 1,
            Anrede = 2,
            Vorname = 3,
            Nachname = 4,
            /// <summary>
            /// The combined-name members are the negatives of their single-name counterparts.
            /// VornameNachname is -3, the negation of Vorname (3), and NachnameVorname is -4, the
            /// negation of Nachname (4). Math.Abs therefore gives back the related single-name
            /// value.
            /// </summary>
            [Description("Vorname Nachname")]
            VornameNachname = -FeldZielMitarbeiter.Vorname,
            [Description("Nachname, Vorname")]
            NachnameVorname = -FeldZielMitarbeiter.Nachname,
            [Description("Geschlecht (m/w/d)")]
            Geschlecht = 5,
            [Description("Geburtstag")]
            Geburtsdatum = 6,
            Geburtsort = 7,
            Geburtsname = 8,
            Sozialversicherungsnummer = 9,
            [Description("Kfz vorhanden (ja/nein)")]
            Kfzvorhanden = 17,
            [Description("Führerscheinklasse(n)")]
            Führerscheinklassen = 18,
            Konfession = 20,
            Familienstand = 21,
            [Description("Anzahl Kinder (Zahl)")]
            Kinder = 22,
            [Description("Kundennummer")]
            Knr = 23,
            [Description("Kundennummer BA")]
            KnrBA = 24,
            [Description("Schwerbehindertenausweis vorhanden (ja/nein)")]
            SchwerbehindertenAusweisVorhanden = 25,
            [Description("Schwerbehindertenausweis beantragt (ja/nein)")]
            SchwerbehindertenAusweisBeantragt = 26,
            [Description("Schwerbehindertenausweis gültig bis (Datum)")]
            SchwerbehindertenAusweisGueltigBis = 27,
            [Description("Schwerbehindertenausweis unbefristet (ja/nein)")]
            SchwerbehindertenAusweisUnbefristet = 28,
            [Description("Schwerbehindertenausweis Nr.")]
            SchwerbehindertenAusweisNr = 29,
            [Description("Grad der Behinderung")]
            SchwerbehinderungGdB = 30,
            [Description("Hilfsmittel andere (ja/nein)")]
            HilfsmittelAndere = 31,
            [Description("Hilfsmittel andere (Beschreibung)")]
            HilfsmittelAndereDetails = 32,
            [Description("Hilfsmittel Gehhilfe (ja/nein)")]
            HilfsmittelGehhilfe = 33,
            [Description("Hilfsmittel Höhrhilfe (ja/nein)")]
            HilfsmittelHoehrhilfe = 34,
            [Description("Hilfsmittel Prothese (ja/nein)")]
            HilfsmittelProthese = 35,
            [Description("Hilfsmittel Prothese (Beschreibung)")]
            HilfsmittelProtheseDetails = 36,
            [Description("Hilfsmittel Sehhilfe (ja/nein)")]
            HilfsmittelSehhilfe = 37,
            Konfektionsgröße = 41,
            Schuhgröße = 42,
            Bemerkungen = 43,
            MaßnahmeBeginn = 44,
            Maßnahme = 45,
            Gruppe = 46,
        }

        /// <summary>
        /// Internship targets, numbered 1 to 4.
        /// </summary>
        public enum FeldZielPraktika
        {
            Bezeichnung = 1,
            [Description("Von (Datum)")]
            Von = 2,
            [Description("Bis (Datum)")]
            Bis = 3,
            Bemerkungen = 4,
        }

        /// <summary>
        /// Further-training targets. They use the same names and values as FeldZielPraktika, but
        /// they are a separate type, so the two cannot be swapped without a cast.
        /// </summary>
        public enum FeldZielQualifikation
        {
            Bezeichnung = 1,
            [Description("Von (Datum)")]
            Von = 2,
            [Description("Bis (Datum)")]
            Bis = 3,
            Bemerkungen = 4,
        }

        /// <summary>
        /// General-school targets. Von and Bis are 8 and 9 here but 7 and 8 in FeldZielBSchule.
        /// </summary>
        public enum FeldZielSchule
        {
            Name = 1,
            Klasse = 2,
            Lehrer = 3,
            Unterrichtsgruppe = 4,
            Abschluss = 5,
            Abschlussklasse = 6,
            [Description("Abschlussdatum (Datum)")]
            Abschlussdatum = 7,
            [Description("Von (Datum)")]
            Von = 8,
            [Description("Bis (Datum)")]
            Bis = 9,
        }

        /// <summary>
        /// Work-history targets. Betrieb sits between Bezeichnung and the dates, so Von is 3 in
        /// this enum rather than 2.
        /// </summary>
        public enum FeldZielTätigkeit
        {
            Bezeichnung = 1,
            Betrieb = 2,
            [Description("Von (Datum)")]
            Von = 3,
            [Description("Bis (Datum)")]
            Bis = 4,
            Bemerkungen = 5,
        }

        /// <summary>
        /// University targets. AbschlussAkadGrad sits next to Abschluss as a separate target.
        /// </summary>
        public enum FeldZielUni
        {
            Name = 1,
            Studiengang = 2,
            Abschluss = 3,
            AbschlussAkadGrad = 4,
            [Description("Abschlussdatum (Datum)")]
            Abschlussdatum = 5,
            [Description("Von (Datum)")]
            Von = 6,
            [Description("Bis (Datum)")]
            Bis = 7,
        }
        #endregion
        /// <summary>
        /// The parameterless constructor passes straight to FeldObject's parameterless constructor
        /// and adds no setup of its own.
        /// </summary>
        public MitarbeiterFeldObject () : base () { }
    }
}
