/*
 * Declares part of TnListDaten as properties whose CustomData attributes pair a category, sort
 * order and display name with an SQL column and the LEFT OUTER JOIN text needed to reach that
 * column from the alias ps. The joins start at the current, non-deleted row in
 * BerufsdatenAusbildungen. From there they reach the training firm and its main address, the
 * firm's contact person and that person's main address, and the linked order. A second group uses
 * an OUTER APPLY to pick one practical placement for a participation at the date passed as
 * @Stichtag. Read-only properties build contact-person names from the settable name properties
 * below, so those must be filled first.
 */
using System;

using Ql.Model;
using Raldero.Types;

using System.Security.Cryptography;


namespace Priletra.life
{
    public partial class TnListDaten : ITnListDaten, IDisposable
    {
        /// <summary>
        /// Reads the firm's main-address mobile number through three chained left joins: current
        /// training record (IstAktuell = 1), firm (AusbildungsbetriebID), then a derived table of
        /// the firm's non-deleted main addresses. Because every join is LEFT OUTER, a participant
        /// without a current training record, firm or main address still gives a row, with NULL in
        /// this column. The same three join strings appear verbatim in each firm-contact attribute,
        /// so a change to one copy must be repeated in all of them.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3390, Name = "Ausbildungsbetrieb Mobil 1", SQLField = "aba.KommunikationMobil1",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " ]

            )]
        public string BerufsausbildungBetriebMobiltelefon1 { get; set; }

        /// <summary>
        /// Same join chain as the first mobile number, reading the second mobile column of the
        /// firm's main address. One row per participant holds only while at most one current
        /// training record and at most one non-deleted main address match; each extra match adds a
        /// row.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3400, Name = "Ausbildungsbetrieb Mobil 2", SQLField = "aba.KommunikationMobil2",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " ]
            )]
        public string BerufsausbildungBetriebMobiltelefon2 { get; set; }

        /// <summary>
        /// Uses the older new string[] array syntax, but the three join strings are the same text
        /// as in the neighbouring firm attributes; only SQLField differs, reading the fax column.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3410, Name = "Ausbildungsbetrieb Telefax", SQLField = "aba.KommunikationTelefax",
                    JOIN = new string[] {
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
                "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ",
                "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID "
            }
            )]
        public string BerufsausbildungBetriebFax { get; set; }

        /// <summary>
        /// Inside the derived table, aba names AdressenBase joined to FirmenAdressen on the shared
        /// ID. Outside, aba names the derived table itself, which exposes FirmaID plus every
        /// address column. That is why aba.KommunikationEMail1 resolves here.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3420, Name = "Ausbildungsbetrieb E-Mail 1", SQLField = "aba.KommunikationEMail1",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " ]
            )]
        public string BerufsausbildungBetriebEMail1 { get; set; }

        /// <summary>
        /// Second e-mail column of the firm's main address, reached through the same firm join
        /// chain.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3430, Name = "Ausbildungsbetrieb E-Mail 2", SQLField = "aba.KommunikationEMail2",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " ]
            )]
        public string BerufsausbildungBetriebEMail2 { get; set; }


        /// <summary>
        /// SQLField selects four contact-person columns and aliases each to the name of a settable
        /// property below. The getter then builds its text only from those four properties. The
        /// person comes from AnsprechpartnerBetriebID on the current training record and is dropped
        /// when marked deleted, leaving all four NULL.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3440, Name = "AP Anrede Titel Vorname Nachname", Titel = "Ansprechpartner (Ausbildung)", Combine = [
             "BerufsausbildungAPAnrede",
            "BerufsausbildungAPTitel",
            "BerufsausbildungAPVorname",
            "BerufsausbildungAPNachname" ],
            SQLField = "aap.NameAnrede AS BerufsausbildungAPAnrede,aap.NameTitel AS BerufsausbildungAPTitel,aap.NameVorname AS BerufsausbildungAPVorname,aap.NameNachname AS BerufsausbildungAPNachname",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Anrede Titel Vorname und Nachname des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPAnredeTitelVornameNachname
        {
            // Trims each pair separately and then the whole result, so missing parts never leave
            // stray spaces. When all four are null or empty, the result is an empty string rather
            // than null.
            get
            {

                // C# concatenation treats null as empty: Anrede "A" with Titel null gives "A " and
                // trims to "A".
                string name = (BerufsausbildungAPAnrede + " " + BerufsausbildungAPTitel).Trim();
                // Appends one space and the trimmed Vorname/Nachname pair: Vorname null, Nachname
                // "N" gives " N", trimmed to "N", so name becomes "A N".
                name += " " + (BerufsausbildungAPVorname + " " + BerufsausbildungAPNachname).Trim();
                // Needed when the second pair is empty: "A" + " " + "" leaves "A ", which this
                // trims to "A". With every part empty the string is " " and trims to "".
                return name.Trim();
            }
        }

        /// <summary>
        /// Fetches only Nachname and Vorname through the contact-person join; the getter formats
        /// them as "Nachname, Vorname".
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3450, Name = "AP Nachname, Vorname", Combine = ["BerufsausbildungAPNachname", "BerufsausbildungAPVorname"],
            SQLField = "aap.NameNachname as BerufsausbildungAPNachname,aap.NameVorname as BerufsausbildungAPVorname", Titel = "Ansprechpartner (Ausbildung)",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Vorname und Nachname des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPNachnameVorname
        {
            // Whitespace counts as missing, so the comma appears only when both names have visible
            // text: Nachname "N", Vorname "V" gives "N, V". Neither branch trims. When both names
            // are blank, the Nachname value comes back as it is, which may be null or whitespace.
            get
            {
                // Vorname "  " with Nachname "N" returns "N" without a trailing comma.
                if (string.IsNullOrWhiteSpace(BerufsausbildungAPVorname))
                    return BerufsausbildungAPNachname;

                // Nachname null with Vorname "V" returns "V".
                if (string.IsNullOrWhiteSpace(BerufsausbildungAPNachname))
                    return BerufsausbildungAPVorname;

                // Both names are non-blank here; they are joined untrimmed, so surrounding spaces
                // in the stored values stay in the output.
                return BerufsausbildungAPNachname + ", " + BerufsausbildungAPVorname;
            }
        }

        /// <summary>
        /// The getter puts Vorname first whatever order the Combine list names. Vorname null with
        /// Nachname "N" yields "N", and both null yield "", never null.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3460, Name = "AP Vorname Nachname", Combine = ["BerufsausbildungAPNachname", "BerufsausbildungAPVorname"],
            Titel = "Ansprechpartner (Ausbildung)",            
            SQLField = "aap.NameNachname as BerufsausbildungAPNachname,aap.NameVorname as BerufsausbildungAPVorname",
           JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Vorname und Nachname des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPVornameNachname { get => (BerufsausbildungAPVorname + " " + BerufsausbildungAPNachname).Trim(); }

        /// <summary>
        /// Anrede null with Nachname "N" yields "N"; Anrede "A" with Nachname null yields "A".
        /// Titel and Vorname are not used.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3470, Name = "AP Anrede Nachname", Combine = ["BerufsausbildungAPAnrede", "BerufsausbildungAPNachname"],
            Titel = "Ansprechpartner (Ausbildung)",         
            SQLField = "aap.NameAnrede as BerufsausbildungAPAnrede,aap.NameNachname as BerufsausbildungAPNachname",
           JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Anrede und Nachname des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPAnredeNachname { get => (BerufsausbildungAPAnrede + " " + BerufsausbildungAPNachname).Trim(); }

        /// <summary>
        /// Combine and SQLField name Anrede, Nachname and Vorname but not Titel, matching the
        /// getter. The inner Trim matters: Anrede "A", Vorname null, Nachname "N" gives "A" + " " +
        /// "N" = "A N". Without it the result would be "A  N" with two spaces.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3480, Name = "AP Anrede Vorname Nachname", Combine = ["BerufsausbildungAPAnrede", "BerufsausbildungAPNachname", "BerufsausbildungAPVorname"],
            Titel = "Ansprechpartner (Ausbildung)",
            SQLField = "aap.NameAnrede as BerufsausbildungAPAnrede,aap.NameNachname as BerufsausbildungAPNachname,aap.NameVorname as BerufsausbildungAPVorname",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Anrede Vorname und Nachname des Ansprechpartners beim Ausbildungsbetrieb"
            )]

        public string BerufsausbildungAPAnredeVornameNachname { get => (BerufsausbildungAPAnrede + " " + (BerufsausbildungAPVorname + " " + BerufsausbildungAPNachname).Trim()).Trim(); }

        /// <summary>
        /// One of four settable name parts that the combined getters above read. Its SQLField is
        /// the bare column, not an alias.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3490, Name = "AP Anrede",
            SQLField = "aap.NameAnrede",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Anrede des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPAnrede { get; set; }

        /// <summary>
        /// Titel is read only by the full Anrede-Titel-Vorname-Nachname getter.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3500, Name = "AP Titel",
            SQLField = "aap.NameTitel",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Titel des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPTitel { get; set; }

        /// <summary>
        /// Nachname feeds every combined name getter above, so a NULL here shows up in each of
        /// them.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3510, Name = "AP Name",
            SQLField = "aap.NameNachname",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Nachname des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPNachname { get; set; }

        /// <summary>
        /// Vorname feeds each combined getter except the Anrede-Nachname one.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3520, Name = "AP Vorname",
            SQLField = "aap.NameVorname",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 " ],
            ToolTip = "Vorname des Ansprechpartners beim Ausbildungsbetrieb"
            )]
        public string BerufsausbildungAPVorname { get; set; }

        /// <summary>
        /// Adds a third join to the contact-person chain: a derived table aaa of that person's
        /// non-deleted main addresses, joined on PersonID. The contact person's phone numbers
        /// therefore come from their main address, not from the firm's.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3530, Name = "AP Telefon 1", SQLField = "aaa.KommunikationTelefon1",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID " ]
            )]
        public string BerufsausbildungAPTelefon1 { get; set; }

        /// <summary>
        /// Same person-address join chain as the first phone number, reading the second phone
        /// column.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3540, Name = "AP Telefon 2", SQLField = "aaa.KommunikationTelefon2",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID " ]
            )]
        public string BerufsausbildungAPTelefon2 { get; set; }

        /// <summary>
        /// Second person-address field after the two phone numbers; the join text is the same three
        /// strings as the other person-address attributes.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3550, Name = "AP Mobil 1", SQLField = "aaa.KommunikationMobil1",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID " ]


            )]
        public string BerufsausbildungAPMobiltelefon1 { get; set; }

        /// <summary>
        /// The same three person-address join strings, reading the second mobile column.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3560, Name = "AP Mobil 2", SQLField = "aaa.KommunikationMobil2",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID " ])]
        public string BerufsausbildungAPMobiltelefon2 { get; set; }

        /// <summary>
        /// Fax of the contact person's main address; NULL when the person or that address is
        /// missing or deleted.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3570, Name = "AP Telefax", SQLField = "aaa.KommunikationTelefax",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID " ]
            )]
        public string BerufsausbildungAPFax { get; set; }

        /// <summary>
        /// First e-mail of the contact person's main address, via the same join chain.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3580, Name = "AP E-Mail 1",
            SQLField = "aaa.KommunikationEMail1",
            JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID " ]
            )]
        public string BerufsausbildungAPEMail1 { get; set; }

        /// <summary>
        /// Second e-mail of the contact person's main address, via the same join chain.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3590, Name = "AP E-Mail 2", SQLField = "aaa.KommunikationEMail2",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ",
            "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID " ]
            )]
        public string BerufsausbildungAPEMail2 { get; set; }

        /// <summary>
        /// Needs only the first join, to the current training record; these fields read its own
        /// columns directly.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3600, Name = "Ausbildungsabschluss", SQLField = "bab.Abschluss",
                    JOIN = ["LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 "]
            )]
        public string Abschluss { get; set; }

        /// <summary>
        /// The {0:d} composite format applies .NET's short date pattern, so the time of day is left
        /// out. The property is nullable because the left join yields NULL when no current training
        /// record exists.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3610, Name = "Ausbildungsbeginn", SQLField = "bab.ZeitraumVon",
                    JOIN = ["LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 "],
                    StringFormat = "{0:d}"
            )]
        public DateTime? AbschlussVon { get; set; }

        /// <summary>
        /// End of the training period, also nullable and shown with the same short date format as
        /// the start.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3620, Name = "Ausbildungsende", SQLField = "bab.ZeitraumBis",
                    JOIN = ["LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 "],
                    StringFormat = "{0:d}"
            )]
        public DateTime? AbschlussBis { get; set; }

        /// <summary>
        /// Read straight from the current training record; stays a string, so no numeric formatting
        /// applies.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3630, Name = "Ausbildungsvertrag Eintragung-Nr.", SQLField = "bab.EintragungNr",
                    JOIN = ["LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 "]
            )]
        public string EintragungNr { get; set; }

        /// <summary>
        /// Companion column to EintragungNr on the same training record.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3640, Name = "Ausbildungsvertrag Eintragung Institut", SQLField = "bab.EintragungInstitut",
                    JOIN = ["LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 "]
           )]
        public string EintragungInstitut { get; set; }

        /// <summary>
        /// Holds the raw integer from the column. ColumnValueType names the Ausbildungsform enum
        /// while the property stays int?, so a NULL column stays null rather than becoming an enum
        /// member. Unlike its neighbours, this attribute sets no Name.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3650, ColumnValueType = typeof(Raldero.Enums.Ausbildungsform),
            SQLField = "bab.Ausbildungsform",
            JOIN = ["LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 "]
            )]
        public int? Ausbildungsform { get; set; }

        /// <summary>
        /// One JOIN string carries two joins. It goes from the training record's TeilnahmeverlaufID
        /// to Teilnahmeverlauf, then from its AuftragID to Auftraege, and returns the order's
        /// Anzeigename. A training record without a TeilnahmeverlaufID leaves this NULL.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3660, Name = "Ausbildung zugeordnete Maßnahme", SQLField = "ama.Anzeigename",
                    JOIN = [
                "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ",
            "LEFT OUTER JOIN [QBASE].Teilnahmeverlauf as atv on atv.ID = bab.TeilnahmeverlaufID LEFT OUTER JOIN [QBASE].Auftraege as ama on ama.ID = atv.AuftragID "]

            )]
        public string AusbildungsMaßnahme { get; set; }

        /// <summary>
        /// Remarks column of the current training record, reached through the single
        /// training-record join.
        /// </summary>
        [CustomData(Kategorie = "Schule und Beruf", SortOrder = 3670, Name = "Akt. Berufsausbildung Bemerkungen", SQLField = "bab.Bemerkungen",
                    JOIN = ["LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 "])]
        public string BerufsausbildungBem { get; set; }



        [CustomData(Kategorie = "Praktische Tätigkeiten", SortOrder = 3680,
                    SQLField = "prt.Bezeichnung",
                    JOIN = [
                    "TV",
                    "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "],
                    UseStichtag  = true,
                    Name = "Akt. Tätigkeit Bezeichnung", Titel = "Tätigkeit")]
        public string AktTätigkeit { get; set; }

        [CustomData(Kategorie = "Praktische Tätigkeiten", SortOrder = 3690,
                    SQLField = "prt.ZeitraumVon",
                    UseStichtag = true,
                    JOIN = [
                    "TV",
                    "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "],
                    Name = "Akt. Tätigkeit Von", Titel = "Von")]
        public DateTime? AktTätigkeitVon { get; set; }

        /// <summary>
        /// Under the ascending ZeitraumBis tiebreak, a NULL end sorts first. So between two rows
        /// with equal Status and ZeitraumVon, the open-ended one is chosen.
        /// </summary>
        [CustomData(Kategorie = "Praktische Tätigkeiten", SortOrder = 3700,
                    SQLField = "prt.ZeitraumBis",
                    UseStichtag = true,
                    JOIN = [
                    "TV",
                    "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "],
                    Name = "Akt. Tätigkeit Bis", Titel = "Bis")]
        public DateTime? AktTätigkeitBis { get; set; }

        /// <summary>
        /// Reads Ziel from the same placement row as the other tätigkeit fields. This holds only
        /// while all five attributes carry the same apply text; editing one copy alone would pick
        /// that column by different rules.
        /// </summary>
        [CustomData(Kategorie = "Praktische Tätigkeiten", SortOrder = 3710,
                    SQLField = "prt.Ziel",
                    UseStichtag = true,
                    JOIN = [
                    "TV",
                    "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "],
                    Name = "Akt. Tätigkeit Ziel", Titel = "Ziel")]
        public string AktTätigkeitZiel { get; set; }

        [CustomData(Kategorie = "Praktische Tätigkeiten", SortOrder = 3720,
                    SQLField = "prt.Anbieter",
                    UseStichtag = true,
                    JOIN = [
                    "TV",
                    "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "],
                    Name = "Akt. Tätigkeit Anbieter", Titel = "Anbieter")]
        public string AktTätigkeitAnbieter { get; set; }

    }
}
