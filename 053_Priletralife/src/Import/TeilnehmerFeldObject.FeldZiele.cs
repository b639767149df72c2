/*
 * Defines the participant import field object's catalogue of import targets: FeldZielArt picks a
 * target category (ignore, participant, school, address, bank, measure, group, Merkmal, own page
 * and others), and a separate enum per category lists the individual fields a column can be
 * written to. Most members carry System.ComponentModel Description attributes with German labels.
 * The enums hold no logic; their numeric values come from explicit assignments or C#'s implicit
 * "previous plus one" rule. A string array of ten property names sits alongside them.
 */
using System.ComponentModel;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Infrastructure.HelperClasses;
using Priletra.life.Infrastructure.Import;
using Priletra.life.Infrastructure;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using Raldero.Infrastructure;
using Priletra.life.Infrastructure.Base;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Import
{
    public partial class TeilnehmerFeldObject : FeldObject, ISupportsCustomPageImport, ISupportsMerkmalImport
    {
        #region Constructor

        /// <summary>
        /// Performs no initialization, so every field starts with its declared initializer value.
        /// </summary>
        public TeilnehmerFeldObject()
        {
        }

        #endregion
        #region Create Column FilterRow

        /// <summary>
        /// The names are plain strings, so renaming one of those properties does not update this
        /// list. readonly only fixes the array reference; its elements can still be overwritten.
        /// </summary>
        internal readonly string[] TableBoundProperties = { "CanConnect", "IsIgnored", "ZielNrVisible", "NeedsZiel", "ZielArtString", "ZielArtInt", "Zielart", "Ziele", "TargetIsCustomPage", "TargetIsMerkmal" };

        #endregion

        #region eigenschaften

        /// <summary>
        /// The first nine members are implicit, Ignorieren = 0 through Praktika = 8. Then Adresse
        /// jumps to 10, so no member has the value 9. Ignorieren, being 0, is also
        /// default(FeldZielArt).
        /// </summary>
        public enum FeldZielArt
        {
            [Description("Feld ignorieren")]
            Ignorieren,
            [Description("Tn")]
            Teilnehmer,
            [Description("Allgemeinbildende Schule")]
            Schule,
            [Description("Berufliche Schule")]
            BSchule,
            [Description("Hochschule / Universität")]
            Uni,
            [Description("Weiterbildung / Qualifikation")]
            Qualifikation,
            [Description("Ausbildung")]
            Ausbildung,
            [Description("Beruflicher Werdegang / Tätigkeit")]
            Tätigkeit,
            [Description("Berufliche Praktika")]
            Praktika,
            [Description("Adresse")]
            Adresse = 10,
            [Description("Staatsangehörigkeit")]
            Staats = 11,
            [Description("Bankverbindung")]
            Bank = 12,
            [Description("Auftrag/Maßnahme")]
            Maßnahme = 13,
            /// <summary>
            /// Gruppe is the only member of this enum without a Description attribute.
            /// </summary>
            Gruppe = 14,
            [Description("Merkmal")]
            Merkmal = 15,
            [Description("Eigene Seite")]
            Seite = 16
        }

        /// <summary>
        /// Numbering starts at Titel = 1, so 0 is not a named member and
        /// default(FeldZielTeilnehmer) matches no member. The same holds for every field enum
        /// below, since each one starts at 1.
        /// </summary>
        public enum FeldZielTeilnehmer
        {
            Titel = 1,
            Anrede,
            Vorname,
            Nachname,
            /// <summary>
            /// The two combined-name targets use negative values, -3 and -4. Their magnitudes are
            /// the same as those of Vorname (3) and Nachname (4).
            /// </summary>
            [Description("Vorname Nachname")]
            VornameNachname = -3,
            [Description("Nachname, Vorname")]
            NachnameVorname = -4,
            /// <summary>
            /// The explicit 5 restarts the sequence after the negatives. Without it, Geschlecht
            /// would follow -4 and get -3, duplicating VornameNachname, and every later member
            /// would shift too.
            /// </summary>
            [Description("Geschlecht (m/w/d)")]
            Geschlecht = 5,
            [Description("Geburtstag")]
            Geburtsdatum,
            Geburtsort,
            Geburtsname,
            Sozialversicherungsnummer,
            [Description("Reha (ja/nein)")]
            Reha,
            [Description("Migrationshintergrund (ja/nein)")]
            Migrationsfall,
            [Description("Eltern getrennt (ja/nein)")]
            Elterngetrennt,
            [Description("Bedarfsgemeinschaft (ja/nein)")]
            Bedarfsgemeinschaft,
            [Description("ALG I-Empfänger (ja/nein)")]
            ALGIEmpfänger,
            [Description("ALG II-Empfänger (ja/nein)")]
            ALGIIEmpfänger,
            [Description("ALG bis (Datum)")]
            ALGBis,
            [Description("Kfz vorhanden (ja/nein)")]
            Kfzvorhanden,
            [Description("Führerscheinklasse(n)")]
            Führerscheinklassen,
            Rechtskreis,
            Konfession,
            Familienstand,
            [Description("Anzahl Kinder")]
            Kinder,
            [Description("Kundennummer")]
            Knr,
            [Description("Kundennummer BA")]
            KnrBA,
            [Description("Schwerbehindertenausweis vorhanden (ja/nein)")]
            SchwerbehindertenAusweisVorhanden,
            [Description("Schwerbehindertenausweis beantragt (ja/nein)")]
            SchwerbehindertenAusweisBeantragt,
            [Description("Schwerbehindertenausweis gültig bis (Datum)")]
            SchwerbehindertenAusweisGueltigBis,
            [Description("Schwerbehindertenausweis unbefristet (ja/nein)")]
            SchwerbehindertenAusweisUnbefristet,
            [Description("Schwerbehindertenausweis Nr.")]
            SchwerbehindertenAusweisNr,
            [Description("Grad der Behinderung")]
            SchwerbehinderungGdB,
            [Description("Hilfsmittel andere (ja/nein)")]
            HilfsmittelAndere,
            [Description("Hilfsmittel andere (Beschreibung)")]
            HilfsmittelAndereDetails,
            [Description("Hilfsmittel Gehhilfe (ja/nein)")]
            HilfsmittelGehhilfe,
            [Description("Hilfsmittel Höhrhilfe (ja/nein)")]
            HilfsmittelHoehrhilfe,
            [Description("Hilfsmittel Prothese (ja/nein)")]
            HilfsmittelProthese,
            [Description("Hilfsmittel Prothese (Beschreibung)")]
            HilfsmittelProtheseDetails,
            [Description("Hilfsmittel Sehhilfe (ja/nein)")]
            HilfsmittelSehhilfe,
            [Description("Sozialhilfe (ja/nein)")]
            Sozialhilfe,
            [Description("Härtefall (ja/nein)")]
            Härtefall,
            [Description("Arbeitserlaubnis (ja/nein)")]
            Arbeitserlaubnis,
            [Description("Konfektionsgröße (Text)")]
            Konfektionsgröße,
            [Description("Schuhgröße (Text)")]
            Schuhgröße,
            [Description("Bemerkungen")]
            Bemerkungen,
            /// <summary>
            /// Everything from Geburtsdatum on is implicit and counts up from Geschlecht = 5. That
            /// gives MaßnahmeBeginn = 44, Maßnahme = 45 and Gruppe = 46. Inserting a member above
            /// any of them changes all following values.
            /// </summary>
            [Description("Teilnahmebeginn (Datum)")]
            MaßnahmeBeginn,
            /// <summary>
            /// This is a member of FeldZielTeilnehmer, unrelated to FeldZielArt.Maßnahme (13)
            /// despite the shared name. The same applies to Gruppe below, 46 here against 14 there.
            /// </summary>
            [Description("Teilnahme (Auftrag Anzeigename oder Leistungstitel)")]
            Maßnahme,
            [Description("Gruppe (Bezeichnung)")]
            Gruppe,
        }
        /// <summary>
        /// The values run from Anzeigename = 1 to StraßeNr = 21. The combined PLZOrt (20) and
        /// StraßeNr (21) come after the separate PLZ (8) and Ort (9) members.
        /// </summary>
        public enum FeldZielAdresse
        {
            Anzeigename = 1,
            Anrede,
            Titel,
            Vorname,
            Nachname,
            Straße,
            Zustellzusatz,
            [Description("Postleitzahl (Text)")]
            PLZ,
            [Description("Ort (Text)")]
            Ort,
            [Description("Telefon 1")]
            Telefon1,
            [Description("Telefon 2")]
            Telefon2,
            [Description("Mobiltelefon 1")]
            Mobiltelefon1,
            [Description("Mobiltelefon 2")]
            Mobiltelefon2,
            Fax,
            [Description("E-Mail 1")]
            EMail1,
            [Description("E-Mail 2")]
            EMail2,
            Homepage,
            Land,
            Bundesland,
            [Description("Postleitzahl und Ort")]
            PLZOrt,
            [Description("Hausnummer")]
            StraßeNr
        }
        /// <summary>
        /// The values run from 1 to 7, with Bezeichnung = 1 and SWIFT = 7.
        /// </summary>
        public enum FeldZielBankverbindung
        {
            Bezeichnung = 1,
            Kontoinhaber,
            Institut,
            [Description("Bankleitzahl")]
            BLZ,
            Konto,
            IBAN,
            [Description("BIC/SWIFT")]
            SWIFT
        }
        /// <summary>
        /// FeldZielSchule has a Klasse member at 2, which FeldZielBSchule lacks. So same-named
        /// members differ by one between the two enums, for example Lehrer is 3 here and 2 there,
        /// and Bis is 9 here and 8 there.
        /// </summary>
        public enum FeldZielSchule
        {
            [Description("Bezeichnung")]
            Name = 1,
            Klasse,
            [Description("Lehrkraft (Text)")]
            Lehrer,
            Unterrichtsgruppe,
            Abschluss,
            Abschlussklasse,
            [Description("Abschlussdatum")]
            Abschlussdatum,
            [Description("Zeitraum (Beginn-Datum)")]
            Von,
            [Description("Zeitraum (Ende-Datum)")]
            Bis
        }

        /// <summary>
        /// The values run from 1 to 8. Compare them only within this enum, never with
        /// FeldZielSchule members of the same name.
        /// </summary>
        public enum FeldZielBSchule
        {
            [Description("Bezeichnung")]
            Name = 1,
            [Description("Lehrkraft (Text)")]
            Lehrer,
            Unterrichtsgruppe,
            Abschluss,
            Abschlussklasse,
            [Description("Abschlussdatum")]
            Abschlussdatum,
            [Description("Zeitraum (Beginn-Datum)")]
            Von,
            [Description("Zeitraum (Ende-Datum)")]
            Bis
        }

        /// <summary>
        /// The values run from 1 to 7, with Von = 6 and Bis = 7.
        /// </summary>
        public enum FeldZielUni
        {
            [Description("Bezeichnung")]
            Name = 1,
            Studiengang,
            Abschluss,
            AbschlussAkadGrad,
            [Description("Abschlussdatum")]
            Abschlussdatum,
            [Description("Zeitraum (Beginn-Datum)")]
            Von,
            [Description("Zeitraum (Ende-Datum)")]
            Bis
        }

        /// <summary>
        /// Von = 2 is what implicit numbering would give anyway. Bis and Bemerkungen then follow as
        /// 3 and 4.
        /// </summary>
        public enum FeldZielQualifikation
        {
            Bezeichnung = 1,
            [Description("Zeitraum (Beginn-Datum)")]
            Von = 2,
            [Description("Zeitraum (Ende-Datum)")]
            Bis,
            Bemerkungen
        }

        /// <summary>
        /// The values run from 1 to 9. Von and Bis are 7 and 8, Bemerkungen is 9.
        /// </summary>
        public enum FeldZielAusbildung
        {
            Berufsausbildung = 1,
            Betrieb,
            DKZ,
            EintragungInstitut,
            EintragungNr,
            Abschluss,
            [Description("Zeitraum (Beginn-Datum)")]
            Von,
            [Description("Zeitraum (Ende-Datum)")]
            Bis,
            Bemerkungen
        }

        /// <summary>
        /// The values run from 1 to 5. Betrieb = 2 pushes Von and Bis to 3 and 4.
        /// </summary>
        public enum FeldZielTätigkeit
        {
            Bezeichnung = 1,
            Betrieb,
            [Description("Zeitraum (Beginn-Datum)")]
            Von,
            [Description("Zeitraum (Ende-Datum)")]
            Bis,
            Bemerkungen
        }

        /// <summary>
        /// The values run from 1 to 4, with Von = 2 and Bis = 3. These are the same numbers
        /// FeldZielQualifikation uses for its Von and Bis.
        /// </summary>
        public enum FeldZielPraktika
        {
            Bezeichnung = 1,
            [Description("Zeitraum (Beginn-Datum)")]
            Von,
            [Description("Zeitraum (Ende-Datum)")]
            Bis,
            Bemerkungen
        }
        #endregion
    }
}
