/*
 * Declares part of the participant-list data class as string, bool and date columns. Each column
 * has a CustomData attribute that carries a display name, a category, a sort position, an SQL
 * select expression and the JOIN clauses that expression depends on. The Maßnahmebetreuung block
 * reads the company address through tv.BetreuungKontaktID and the contact person, with that
 * person's own address, through tv.BetreuungKontaktAnsprechpartnerID. The last four columns read
 * insurance-related data from QBASE.PersonenInfos through ps.ID. Six getter-only properties build
 * their text from settable properties whose names match the column aliases in their SQLField and
 * the entries of their Combine array.
 */
using System;

using Raldero.Types;

namespace Priletra.life
{
    public partial class TnListDaten : ITnListDaten, IDisposable
    {
        #region
        //------------------------------------------ MBP
        [CustomData(SortOrder = 4920
            , StringFormat = null
            , Name = "Postleitzahl"
            , Kategorie = "Maßnahmebetreuung", Titel = "Plz (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = null
            , SQLField = "mba.AnschriftPlz"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID "
            })]
        public string MBPostleitzahl { get; set; }

        /// <summary>
        /// Reads the same mba derived table as MBPostleitzahl: non-deleted company addresses of the
        /// contact tv.BetreuungKontaktID that are flagged IstKorrespondenzanschrift = 1. LEFT OUTER
        /// keeps the participant row, with a NULL place, when no such address exists. Every
        /// property reading mba carries its own copy of this join text, so a change to the mba
        /// definition must be repeated in each copy to keep them alike.
        /// </summary>
        [CustomData(SortOrder = 4930
            , StringFormat = null
            , Name = "Ort"
            , Kategorie = "Maßnahmebetreuung", Titel = "Ort (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = null
            , SQLField = "mba.AnschriftOrt"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID "
            })]
        public string MBOrt { get; set; }

        /// <summary>
        /// The second join resolves mba.BundeslandID against Common.Bundeslaender, so it must come
        /// after the mba join in the array. A missing address and a NULL BundeslandID both leave
        /// blmb.Name NULL.
        /// </summary>
        [CustomData(SortOrder = 4940
            , StringFormat = null
            , Name = "Bundesland"
            , Kategorie = "Maßnahmebetreuung", Titel = "Bundesland (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = null
            , SQLField = "blmb.Name"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN Common.Bundeslaender as blmb on blmb.ID = mba.BundeslandID "
            })]
        public string MBBundesland { get; set; }

        /// <summary>
        /// SQLField selects four columns under aliases that equal the Combine entries and the
        /// settable properties MBAPAnrede, MBAPTitel, MBAPVorname and MBAPNachname, which the
        /// getter below reads. These three lists must change together. The map join requires a
        /// match on both the person ID and the contact ID, so a person listed under a different
        /// contact does not match.
        /// </summary>
        [CustomData(SortOrder = 4950
            , StringFormat = null
            , ToolTip = "Anrede Titel Vorname und Nachname des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Anrede Titel Vorname Nachname"
            , Kategorie = "Maßnahmebetreuung", Titel = "Ansprechpartner (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = new[]{ "MBAPAnrede","MBAPTitel","MBAPVorname","MBAPNachname" }
            , SQLField = "map.NameAnrede AS MBAPAnrede, map.NameTitel AS MBAPTitel, map.NameVorname AS MBAPVorname, map.NameNachname AS MBAPNachname"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPAnredeTitelVornameNachname
        {
            get
            {
                // Each pair is joined with a space and trimmed, then both halves are joined and
                // trimmed again, so missing parts leave no stray spaces. C# concatenation treats
                // null as empty. Example: "Frau", "Dr.", null, "Beispiel" gives "Frau Dr." + " " +
                // "Beispiel" = "Frau Dr. Beispiel". If all four are null the result is "", never
                // null.
                return ((MBAPAnrede + " " + MBAPTitel).Trim() + " " + (MBAPVorname + " " + MBAPNachname).Trim()).Trim();
            }
        }

        /// <summary>
        /// Only the last and first name are selected and combined, and no salutation or title is
        /// included.
        /// </summary>
        [CustomData(SortOrder = 4960
            , StringFormat = null
            , ToolTip = "Vorname und Nachname des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Nachname, Vorname"
            , Kategorie = "Maßnahmebetreuung", Titel = "Ansprechpartner (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = new[] { "MBAPNachname", "MBAPVorname" }
            , SQLField = "map.NameNachname as MBAPNachname,map.NameVorname as MBAPVorname"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPNachnameVorname
        {
            get
            {
                // The comma form appears only when both names contain visible text. Example:
                // Vorname "Eva" and Nachname "Beispiel" gives "Beispiel, Eva". With Nachname blank
                // the result is "Eva".
                if (!string.IsNullOrWhiteSpace(MBAPVorname))
                {
                    if (!string.IsNullOrWhiteSpace(MBAPNachname))
                        return MBAPNachname + ", " + MBAPVorname;
                    else
                        return MBAPVorname;
                }
                // Reached when Vorname is null, empty or whitespace. Nachname is returned
                // untrimmed, and a null stays null, whereas the other getters here return "".
                return MBAPNachname;
            }
        }

        /// <summary>
        /// Shares SQLField, Combine and joins with MBAPNachnameVorname; only the getter's output
        /// order differs.
        /// </summary>
        [CustomData(SortOrder = 4970
            , StringFormat = null
            , ToolTip = "Vorname und Nachname des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Vorname Nachname"
            , Kategorie = "Maßnahmebetreuung", Titel = "Ansprechpartner (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = new[] { "MBAPNachname", "MBAPVorname" }
            , SQLField = "map.NameNachname as MBAPNachname,map.NameVorname as MBAPVorname"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPVornameNachname
        {
            get
            {
                // The trim removes the space left by a missing part. Example: Vorname null and
                // Nachname "Beispiel" gives " Beispiel", which becomes "Beispiel".
                return (MBAPVorname + " " + MBAPNachname).Trim();
            }
        }

        [CustomData(SortOrder = 4980
            , StringFormat = null
            , ToolTip = "Anrede und Nachname des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Anrede Nachname"
            , Kategorie = "Maßnahmebetreuung", Titel = "Ansprechpartner (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = new[] { "MBAPAnrede", "MBAPNachname" }
            , SQLField = "map.NameAnrede as MBAPAnrede,map.NameNachname as MBAPNachname"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPAnredeNachname
        {
            get
            {
                // Example: Anrede "Frau" and Nachname null gives "Frau " trimmed to "Frau". Two
                // nulls give "".
                return (MBAPAnrede + " " + MBAPNachname).Trim();
            }
        }

        /// <summary>
        /// The Combine order here is Anrede, Nachname, Vorname, but the text is always produced as
        /// salutation, first name, last name by the getter.
        /// </summary>
        [CustomData(SortOrder = 4990
            , StringFormat = null
            , ToolTip = "Anrede Vorname und Nachname des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Anrede Vorname Nachname"
            , Kategorie = "Maßnahmebetreuung", Titel = "Ansprechpartner (Maßnahmebetreuung)"
            , UseStichtag = true, Combine = new[] { "MBAPAnrede", "MBAPNachname", "MBAPVorname" }
            , SQLField = "map.NameAnrede as MBAPAnrede,map.NameNachname as MBAPNachname,map.NameVorname as MBAPVorname"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPAnredeVornameNachname
        {
            get
            {
                // The names are trimmed first, then the salutation is added and the whole is
                // trimmed again. Example: "Frau", null, "Beispiel" gives "Beispiel", then "Frau
                // Beispiel". Unlike the full form above, the title is left out.
                return (MBAPAnrede + " " + (MBAPVorname + " " + MBAPNachname).Trim()).Trim();
            }
        }

        /// <summary>
        /// A plain column read from map.NameVorname. It is NULL when no contact person matches, and
        /// it is also an input to the composite name getters.
        /// </summary>
        [CustomData(SortOrder = 5000
            , StringFormat = null
            , ToolTip = "Vorname des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Vorname"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "map.NameVorname"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPVorname { get; set; }

        /// <summary>
        /// Read from map.NameNachname. It feeds every composite name getter and is the fallback
        /// result of MBAPNachnameVorname.
        /// </summary>
        [CustomData(SortOrder = 5010
            , StringFormat = null
            , ToolTip = "Nachname des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Nachname"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "map.NameNachname"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPNachname { get; set; }

        /// <summary>
        /// Read from map.NameAnrede, and used as the leading part of the salutation-based
        /// composites.
        /// </summary>
        [CustomData(SortOrder = 5020
            , StringFormat = null
            , ToolTip = "Anrede des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Anrede"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "map.NameAnrede"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPAnrede { get; set; }

        /// <summary>
        /// Read from map.NameTitel. Only MBAPAnredeTitelVornameNachname includes it.
        /// </summary>
        [CustomData(SortOrder = 5030
            , StringFormat = null
            , ToolTip = "Titel des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Titel"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "map.NameTitel"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPTitel { get; set; }

        /// <summary>
        /// The value comes from the column map.Abteilung of the matched contact person.
        /// </summary>
        [CustomData(SortOrder = 5040
            , StringFormat = null
            , ToolTip = "Organisationszeichen des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Org.-Zeichen"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "map.Abteilung"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPAbteilung { get; set; }


        /// <summary>
        /// The address needs two joins in this order. map resolves the contact person, then maa
        /// selects that person's non-deleted address flagged IstHauptanschrift = 1 through
        /// QBASE.PersonenAdressen. The aliases MBAPStrasseOH and MBAPHausnummer match the
        /// properties the getter reads.
        /// </summary>
        [CustomData(SortOrder = 5050
            , StringFormat = null
            , Name = "AP Straße mit Haus-Nr."
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, Combine = new[] { "MBAPStrasseOH", "MBAPHausnummer" }
            , SQLField = "maa.AnschriftStrasse as MBAPStrasseOH,maa.AnschriftHausNr as MBAPHausnummer"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPStrasse
        {
            get
            {
                // Example: "Beispielweg" and "12" gives "Beispielweg 12". Without a house number
                // the trailing space is trimmed away, leaving "Beispielweg".
                return (MBAPStrasseOH + " " + MBAPHausnummer).Trim();
            }
        }

        /// <summary>
        /// Street name alone, from maa.AnschriftStrasse. It is also one input of MBAPStrasse.
        /// </summary>
        [CustomData(SortOrder = 5060
            , StringFormat = null
            , Name = "AP Straße ohne Haus-Nr."
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.AnschriftStrasse"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPStrasseOH { get; set; }

        /// <summary>
        /// House number alone, from maa.AnschriftHausNr. It is also the second input of
        /// MBAPStrasse.
        /// </summary>
        [CustomData(SortOrder = 5070
            , StringFormat = null
            , Name = "AP Hausnummer"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.AnschriftHausNr"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPHausnummer { get; set; }

        /// <summary>
        /// Read from maa.AnschriftZustellzusatz and not combined with the street.
        /// </summary>
        [CustomData(SortOrder = 5080
            , StringFormat = null
            , Name = "AP Zustellzusatz"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.AnschriftZustellzusatz"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPZustellzusatz { get; set; }

        /// <summary>
        /// Unlike the company postcode at 4920, the Titel here is just "Plz" with no category
        /// suffix.
        /// </summary>
        [CustomData(SortOrder = 5090
            , StringFormat = null
            , Name = "AP Postleitzahl"
            , Kategorie = "Maßnahmebetreuung", Titel = "Plz"
            , UseStichtag = true, SQLField = "maa.AnschriftPlz"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPPostleitzahl { get; set; }

        /// <summary>
        /// Place of the contact person's main address, which is separate from MBOrt, the place of
        /// the company's correspondence address.
        /// </summary>
        [CustomData(SortOrder = 5100
            , StringFormat = null
            , Name = "AP Ort"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.AnschriftOrt"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPOrt { get; set; }

        /// <summary>
        /// Three joins chain map to maa to blma. The alias blma differs from blmb, used for the
        /// company's Bundesland, so both columns can be selected in one query without an alias
        /// clash.
        /// </summary>
        [CustomData(SortOrder = 5110
            , StringFormat = null
            , Name = "AP Bundesland"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "blma.Name"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
                                    , "LEFT OUTER JOIN Common.Bundeslaender as blma on blma.ID = maa.BundeslandID "
            })]
        public string MBAPBundesland { get; set; }

        /// <summary>
        /// The contact columns from here through MBAPEMail2 all read a field of the same maa main
        /// address. Each is NULL when the person or the address is missing.
        /// </summary>
        [CustomData(SortOrder = 5120
            , StringFormat = null
            , Name = "AP Telefon 1"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.KommunikationTelefon1"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPTelefon1 { get; set; }

        /// <summary>
        /// Second telephone field of the main address, from maa.KommunikationTelefon2.
        /// </summary>
        [CustomData(SortOrder = 5130
            , StringFormat = null
            , Name = "AP Telefon 2"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.KommunikationTelefon2"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPTelefon2 { get; set; }

        /// <summary>
        /// Mobile number from maa.KommunikationMobil1.
        /// </summary>
        [CustomData(SortOrder = 5140
            , StringFormat = null
            , Name = "AP Mobil 1"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.KommunikationMobil1"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPMobiltelefon1 { get; set; }

        /// <summary>
        /// Mobile number from maa.KommunikationMobil2.
        /// </summary>
        [CustomData(SortOrder = 5150
            , StringFormat = null
            , Name = "AP Mobil 2"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.KommunikationMobil2"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPMobiltelefon2 { get; set; }

        /// <summary>
        /// Fax number from maa.KommunikationTelefax.
        /// </summary>
        [CustomData(SortOrder = 5160
            , StringFormat = null
            , Name = "AP Telefax"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.KommunikationTelefax"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPFax { get; set; }

        /// <summary>
        /// First e-mail field from maa.KommunikationEMail1.
        /// </summary>
        [CustomData(SortOrder = 5170
            , StringFormat = null
            , Name = "AP E-Mail 1"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.KommunikationEMail1"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPEMail1 { get; set; }

        /// <summary>
        /// Second e-mail field from maa.KommunikationEMail2.
        /// </summary>
        [CustomData(SortOrder = 5180
            , StringFormat = null
            , Name = "AP E-Mail 2"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true, SQLField = "maa.KommunikationEMail2"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
                                    , "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID "
            })]
        public string MBAPEMail2 { get; set; }

        /// <summary>
        /// A correlated subquery lists every non-deleted Anzeigename registered for the person
        /// map.ID. Both the registration row and the address row must be non-deleted. FOR XML
        /// PATH('') concatenates the entries, each prefixed with ", ", and STUFF(...,1,2,'')
        /// removes the first two characters. Example: "Nord" and "Süd" gives ", Nord, Süd", which
        /// becomes "Nord, Süd". With no rows the subquery is NULL, so the column is NULL. Only the
        /// map join is needed.
        /// </summary>
        [CustomData(SortOrder = 5190
            , StringFormat = null
            , ToolTip = "Standorte des Ansprechpartners der Maßnahmebetreuung"
            , Name = "AP Standorte"
            , Kategorie = "Maßnahmebetreuung"
            , UseStichtag = true
            , SQLField = "STUFF((SELECT ', '+Anzeigename FROM [QBASE].[PersonenFirmenadressenReg] JOIN [QBASE].AdressenBase ON AdressenBase.ID = [PersonenFirmenadressenReg].FirmenadresseID WHERE AdressenBase.TechDatenGeloescht = 0 AND [PersonenFirmenadressenReg].TechDatenGeloescht = 0 AND [PersonenFirmenadressenReg].[PersonID] = map.ID FOR XML PATH ('')),1,2,'')"
            , JOIN = new string[] { "TV"
                                    , "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID "
            })]
        public string MBAPStandorte { get; set; }

        /// <summary>
        /// This group joins QBASE.PersonenInfos on ps.ID. It has no "TV" entry and sets no
        /// UseStichtag. The type is bool? so a participant without an info row yields null rather
        /// than false.
        /// </summary>
        [CustomData(
            SortOrder = 5200
            , Name = "Anmeldung SV-Nummer erforderlich"
            , Kategorie = "Stammdaten - Weitere Infos"
            , Titel = "SV_Anmelden"
            , SQLField = "psi.SVAnmeldungErforderlich"
            , JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " })]
        public bool? SozialversicherungsnummerAE { get; set; }

        /// <summary>
        /// Uses exactly the same join text as SozialversicherungsnummerAE, defining the alias psi
        /// identically.
        /// </summary>
        [CustomData(
            SortOrder = 5210
            , Name = "Anmeldung SV-Nummer erfolgt"
            , Titel = "SV_Anmeldung"
            , Kategorie = "Stammdaten - Weitere Infos"
            , SQLField = "psi.SVAnmeldungErfolgt"
            , JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " })]
        public bool? SozialversicherungsnummerAErfolgt { get; set; }

        /// <summary>
        /// "{0:d}" is the .NET short date pattern of the current culture, so the time part is not
        /// shown. null when there is no info row or no date.
        /// </summary>
        [CustomData(
            SortOrder = 5220
            , StringFormat = "{0:d}"  
            , Name = "Anmeldung SV-Nummer erfolgt am"
             , Kategorie = "Stammdaten - Weitere Infos"
            , SQLField = "psi.SVAnmeldungErfolgtAm"
            , JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " })]
        public DateTime? SozialversicherungsnummerAErfolgtAm { get; set; }

        /// <summary>
        /// Same PersonenInfos join and short-date formatting as the entry above, reading
        /// psi.KkGueltigBis.
        /// </summary>
        [CustomData(
            SortOrder = 5230
            , StringFormat = "{0:d}"  
            , Name = "Kk: gültig bis"
             , Kategorie = "Stammdaten - Weitere Infos"
            , SQLField = "psi.KkGueltigBis"
            , JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " })]
        public DateTime? KrankenkasseGueltig { get; set; }
    }
    #endregion
}
