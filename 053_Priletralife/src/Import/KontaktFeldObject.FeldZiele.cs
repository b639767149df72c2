/*
 * Defines the targets an imported contact column can be mapped to: FeldZielArt picks the category,
 * and one nested enum per category lists its fields, with Description texts as display labels.
 * Static dictionaries keyed by string hold Positionen and Berufsfelder entries and Berufsfelder
 * counts, shared by every instance in the process. The Adresse region also holds a factory for new
 * Betriebe records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Enumerations.Listings;

namespace Priletra.life.Import
{
    public partial class KontaktFeldObject : FeldObject, ISupportsMerkmalImport
    {
        /// <summary>
        /// Only Ignorieren has an explicit value; the rest count up from it (Kontakt 1 through
        /// Merkmale 8), so inserting or reordering members shifts every later number.
        /// </summary>
        public enum FeldZielArt
        {
            //Nichts zugewiesen, Feld wird ignoriert
            [Description("Feld ignorieren")]
            Ignorieren = 0,
            [Description("Kontakt")]
            Kontakt,
            [Description("Ansprechpartner")]
            Ansprechpartner,
            [Description("Ausbildungsberuf (Betrieb)")]
            Ausbildung,
            [Description("Tätigkeit (Betrieb)")]
            Tätigkeit,
            [Description("Adresse")]
            Adresse,
            [Description("Bankverbindung")]
            Bank,
            [Description("Adresse des Ansprechpartners")]
            AnsprechpartnerAdresse,
            //Merkmale
            [Description("Merkmale des Kontakts")]
            Merkmale,
        }

        public KontaktFeldObject()
        {

        }

        /// <summary>
        /// Static, so entries added here stay visible to all KontaktFeldObject instances until
        /// something removes them.
        /// </summary>
        public static Dictionary<string, Positionen> New_Positionen = new Dictionary<string, Positionen>();
        /// <summary>
        /// Each tuple pairs a Berufsfelder entity with two Betriebe lists and an int, keyed by
        /// string; like the other dictionaries it is static and shared.
        /// </summary>
        public static Dictionary<string, Tuple<Berufsfelder, List<Betriebe>, List<Betriebe>, int>> New_Berufsfelder = new Dictionary<string, Tuple<Berufsfelder, List<Betriebe>, List<Betriebe>, int>>();

        public static Dictionary<string, int> Old_Berufsfelder = new Dictionary<string, int>();

        /// <summary>
        /// Lists the names of eight properties: CanConnect, IsIgnored, ZielNrVisible, NeedsZiel,
        /// ZielArtString, ZielArtInt, Zielart and Ziele.
        /// </summary>
        private readonly string[] TableBoundProperties = ["CanConnect", "IsIgnored", "ZielNrVisible", "NeedsZiel", "ZielArtString", "ZielArtInt", "Zielart", "Ziele"];

        #region Adresse
        /// <summary>
        /// Numbered from 1, so 0 is not a defined member. StraßeNr takes 20 after Bundesland, which
        /// leaves the values 1 to 19 unchanged.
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
            PLZ = 8,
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
            StraßeNr = 20
        }
        /// <summary>
        /// Always returns a new instance with RankingWert set to 0, even though the return type
        /// allows null.
        /// </summary>
        private static Betriebe? CreateNewBetrieb()
        {
            return new Betriebe() { RankingWert = 0 };
        }
        #endregion

        #region AnsprechpartnerAdresse
        /// <summary>
        /// Same names and values 1 to 20 as FeldZielAdresse, so a number means the same field in
        /// both; only StraßeNr is labelled "Hausnummer" here.
        /// </summary>
        public enum FeldZielAnsprechpartnerAdresse
        {
            Anzeigename = 1,
            Anrede = 2,
            Titel = 3,
            Vorname = 4,
            Nachname = 5,
            Straße = 6,
            Zustellzusatz = 7,
            PLZ = 8,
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
            [Description("Hausnummer")]
            StraßeNr = 20
        }
        #endregion

        #region Kontakt
        public enum FeldZielKontakt
        {
            Anzeigename = 1,
            [Description("Firmenname")]
            Firmname1 = 2,
            [Description("Firmenname, Zusatz")]
            Firmname2 = 3,
            Titel = 4,
            Anrede = 5,
            Vorname = 6,
            Nachname = 7,
            /// <summary>
            /// The two combined-name members use the negated value of a single-name member:
            /// VornameNachname is -6 against Vorname 6, and NachnameVorname is -7 against Nachname
            /// 7.
            /// </summary>
            [Description("Vorname Nachname")]
            VornameNachname = -6,
            [Description("Nachname, Vorname")]

            NachnameVorname = -7,
            /// <summary>
            /// The member name is spelled BerufsfeldSecundär; the label reads "sekundär".
            /// </summary>
            [Description("Berufsfeld, primär")]
            BerufsfeldPrimär = 8,
            [Description("Berufsfeld, sekundär")]
            BerufsfeldSecundär = 9,
            [Description("Praktikumsbetrieb (ja/nein)")]
            IstPraktikumsbetrieb = 10,
            [Description("Ausbildungsbetrieb (ja/nein)")]
            IstAusbildungsbetrieb = 11,
            [Description("Debitornummer")]
            DebitorNr = 12,
            Bemerkungen = 13
        }
        #endregion

        #region Ansprechpartner
        /// <summary>
        /// Same negative pairing as FeldZielKontakt, but with this enum's numbers: VornameNachname
        /// -3 matches Vorname 3, and NachnameVorname -4 matches Nachname 4.
        /// </summary>
        public enum FeldZielAnsprechpartner
        {
            Titel = 1,
            Anrede = 2,
            Vorname = 3,
            Nachname = 4,
            [Description("Vorname Nachname")]
            VornameNachname = -3,
            [Description("Nachname, Vorname")]
            NachnameVorname = -4,
            [Description("Geschlecht (m/w/d)")]
            Geschlecht = 5,
            [Description("Geburtstag")]
            Geburtsdatum = 6,
            Geburtsort = 7,
            Geburtsname = 8,
            Position = 9,
            [Description("Org.-Zeichen")]
            OrgZeichen = 10
        }
        #endregion

        #region Ausbildung
        /// <summary>
        /// Matches FeldZielTätigkeit from 2 to 6 (DKZ through Bemerkungen). Only member 1 differs:
        /// Berufsbezeichnung here, Tätigkeit there.
        /// </summary>
        public enum FeldZielAusbildung
        {
            Berufsbezeichnung = 1,
            DKZ = 2,
            [Description("min. benötigter Abschluss")]
            MinSchulabschluss = 3,
            [Description("min. benötigtes Alter")]
            MinAlter = 4,
            Führerscheinklassen = 5,
            Bemerkungen = 6
        }
        #endregion

        #region Tätigkeit
        /// <summary>
        /// Keeps the same numbering as FeldZielAusbildung, so changing the values 2 to 6 in one
        /// enum without the other breaks that match.
        /// </summary>
        public enum FeldZielTätigkeit
        {
            Tätigkeit = 1,
            DKZ = 2,
            [Description("min. benötigter Abschluss")]
            MinSchulabschluss = 3,
            [Description("min. benötigtes Alter")]
            MinAlter = 4,
            Führerscheinklassen = 5,
            Bemerkungen = 6
        }
        #endregion

        #region Bank
        /// <summary>
        /// Values 1 to 7. BLZ and SWIFT show the labels "Bankleitzahl" and "BIC/SWIFT" instead of
        /// their member names.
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
            SWIFT = 7
        }
        #endregion
    }
}
