/*
 * Builds a report module that returns a single master data row for the participant of the report's
 * participation. The constructor lists every reference number kind that belongs to a person.
 * SerializePropertys and DeSerializePropertys turn the checked kinds and the display switches into
 * one compact string and back again. GetData reads those settings to decide which queries it runs
 * and which fields of the row it fills. DeSerializePropertys can only mark kinds that the
 * constructor has already put into Referenznummern.
 */
using Microsoft.EntityFrameworkCore;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Resources;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public partial class BerichtStammdatenModule : Berichtsmodul
    {
        /// <summary>
        /// GetData reads this as 0 for no addresses, 1 for the main address only, and any other
        /// value for all addresses. It is stored as a single character, so it must stay between 0
        /// and 9 for the flags after it to line up.
        /// </summary>
        public int AdressenAnzeigen { get; set; } = 1;

        #region Konstruktor

        public BerichtStammdatenModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {
            // Only kinds flagged IstPerson are listed, and each one starts unchecked.
            Referenznummern = (from r in Listings.ReferenzNrArten
                               where r.IstPerson
                               select new RefCheck()
                               {
                                   Text = r.Bezeichnung,
                                   ID = r.ID
                               }).ToList();
        }

        #endregion Konstruktor

        #region Properties

        public override string ModulBezeichnung { get; set; } = "Teilnehmerstammdaten";

        public override string ModulBezeichnungIntern { get; set; } = "Teilnehmerstammdaten";

        /// <summary>
        /// Passed to the participant's name formatting in GetData. It is serialized as
        /// (int)NameFormat % 10, so only its last digit survives a round trip.
        /// </summary>
        public NameType.NameFormat NameFormat
        {
            get; set;
        }

        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
        {
                new FilterDescriptor(1)
                {
                    Bezeichnung="Anzeige-Tags",
                    Filtertype=typeof(BerichtsmodulAnzeigefilter),
                    Singelton=true
                }
        };

        /// <summary>
        /// Each of these eight switches decides whether GetData fills its field and also sets the
        /// matching flag on the row. In the serialized string they sit in this order, starting at
        /// position 2 after the separator.
        /// </summary>
        public bool IsGeburtsdatumSichtbar
        {
            get; set;
        }

        public bool IsGeburtsnameSichtbar
        {
            get; set;
        }

        public bool IsGeburtsortSichtbar
        {
            get; set;
        }

        public bool IsGeschlechtSichtbar
        {
            get; set;
        }

        public bool IsMassnahmeSichtbar
        {
            get; set;
        }

        public bool IsStufeSichtbar
        {
            get; set;
        }

        public bool IsAusbildungsberufSichtbar
        {
            get; set;
        }

        public bool IsStaatsangehörigkeitenSichtbar
        {
            get; set;
        }

        #endregion Properties

        #region Methoden


        /// <summary>
        /// Reads the layout that SerializePropertys writes. Example: "3,7" + (char)31 +
        /// "2110000001" checks kinds 3 and 7, sets NameFormat 2 and address mode 1, and turns on
        /// only the birth date and nationality switches. A string without the separator makes
        /// IndexOf return -1, and then Substring throws.
        /// </summary>
        protected override void DeSerializePropertys(string modul)
        {
            int split = modul.IndexOf((char)31);
            string[] ids = modul.Substring(0, split).Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i];
                // When no kinds were checked, the part before the separator is empty. Split then
                // returns one empty element, which this check skips. Kinds are only ever set to
                // checked here, never cleared.
                if (!string.IsNullOrWhiteSpace(id))
                {
                    // Ids from the text are matched against the list built in the constructor; an
                    // id not present there yields null from FirstOrDefault and is skipped.
                    var refCheck = Referenznummern.Where(r => r.ID == int.Parse(id)).FirstOrDefault();
                    if (refCheck != null)
                    {
                        refCheck.IsChecked = true;
                    }
                }
            }
            // From here every setting has a fixed position: 0 is the name format, 1 is the address
            // mode, and 2 to 9 are the visibility flags.
            modul = modul.Substring(split + 1);
            NameFormat = (NameType.NameFormat)(int.Parse(modul[0].ToString()));
            AdressenAnzeigen = (int.Parse(modul[1].ToString()));
            // Any character other than '1' reads as false.
            IsGeburtsdatumSichtbar = (modul[2] == '1');
            IsGeburtsnameSichtbar = (modul[3] == '1');
            IsGeburtsortSichtbar = (modul[4] == '1');
            IsGeschlechtSichtbar = (modul[5] == '1');
            IsMassnahmeSichtbar = (modul[6] == '1');
            IsStufeSichtbar = (modul[7] == '1');
            IsAusbildungsberufSichtbar = (modul[8] == '1');
            IsStaatsangehörigkeitenSichtbar = (modul[9] == '1');
        }

        /// <summary>
        /// Writes the checked kind ids in list order, joined by commas. Then come (char)31 and ten
        /// single characters in the positions DeSerializePropertys expects. Example: kinds 3 and 7
        /// checked gives "3,7" followed by the separator.
        /// </summary>
        protected override string SerializePropertys()
        {
            string result = "";
            foreach (var r in Referenznummern)
            {
                if (r.IsChecked)
                {
                    result += r.ID + ",";
                }
            }
            // Removes the trailing comma. If no kind is checked, the string stays empty and the
            // result begins with the separator.
            if (result.Length > 0)
            {
                result = result.Substring(0, result.Length - 1);
            }

            return result + ((char)31) +
((int)NameFormat % 10).ToString() +
AdressenAnzeigen.ToString() +
(IsGeburtsdatumSichtbar ? "1" : "0") +
(IsGeburtsnameSichtbar ? "1" : "0") +
(IsGeburtsortSichtbar ? "1" : "0") +
(IsGeschlechtSichtbar ? "1" : "0") +
(IsMassnahmeSichtbar ? "1" : "0") +
(IsStufeSichtbar ? "1" : "0") +
(IsAusbildungsberufSichtbar ? "1" : "0") +
(IsStaatsangehörigkeitenSichtbar ? "1" : "0");
        }

        #endregion Methoden

        #region DataClasses

        /// <summary>
        /// Filled by the constructor and marked by DeSerializePropertys. GetData reads the checked
        /// IDs to filter reference numbers by kind.
        /// </summary>
        public IEnumerable<RefCheck> Referenznummern { get; set; }

        /// <summary>
        /// One row for the participant of the report's participation: the name in the chosen format, the birth and
        /// gender data, the measure, current stage and current training occupation where switched on, the addresses
        /// (0 none, 1 the main address, otherwise all), the reference numbers of the checked kinds and the
        /// nationalities. No row when the participation has no participant.
        /// </summary>
        public override System.Collections.IEnumerable GetData(QlDataContext db)
        {
            var tvId = Report.TvID;
            // AsNoTracking with the two Includes loads the participation, its participant and its
            // Auftrag in one query. FirstOrDefault yields null when no participation has this id.
            var verlauf = db.Teilnahmeverlauf.AsNoTracking().Include(t => t.Teilnehmer).Include(t => t.Auftrag).FirstOrDefault(t => t.ID == tvId);
            // Covers both a missing participation and a participation without a participant.
            if (verlauf?.Teilnehmer == null)
                return Array.Empty<DataClass>();
            var tmp = new Tmpclass { Person = verlauf.Teilnehmer, Teilnehmerverläufe = verlauf };
            var personId = tmp.Person.ID;

            // Soft-deleted addresses are left out through TechDaten.Geloescht. The query is only
            // composed here and runs at ToList below.
            var adressen = db.PersonenAdressen.Where(a => a.TechDaten.Geloescht == false && a.PersonID == personId);
            if (AdressenAnzeigen == 1) adressen = adressen.Where(a => a.IstHauptanschrift);
            // Mode 0 sends no query at all. Otherwise, sorting descending on the bool puts the
            // main address first, then the rest follow by ID. Example: mode 2 with a main address
            // id 8 and others with ids 5 and 9 gives the order 8, 5, 9.
            tmp.Adressen = AdressenAnzeigen == 0 ? new List<DataClassAdresse>() : adressen
                .OrderByDescending(a => a.IstHauptanschrift).ThenBy(a => a.ID)
                .Select(a => new DataClassAdresse
                {
                    Straße = a.Anschrift.Straße,
                    Hausnummer = a.Anschrift.HausNr,
                    IstHauptanschrift = a.IstHauptanschrift,
                    IstKorrespondenzanschrift = a.IstKorrespondenzanschrift,
                    Anzeigename = a.Anzeigename,
                    Ort = a.Anschrift.Ort,
                    PLZ = a.Anschrift.Plz,
                    Zusatz = a.Anschrift.Zustellzusatz,
                    Bundesland = a.Bundesland.Name,
                    Land = a.Land.Name,
                    Landkurz = a.Land.Kurzname
                }).ToList();

            // Turned into an array so the query can test membership with Contains. When no kind is
            // checked, no reference number matches and the list stays empty.
            var arten = Referenznummern.Where(r => r.IsChecked).Select(r => r.ID).ToArray();
            // Ordered by the kind's label, which also becomes the row's Name.
            tmp.Refnr = db.Referenznummern.Where(r => r.TechDaten.Geloescht == false && r.PersonID == personId && arten.Contains(r.ArtID))
                .OrderBy(r => r.Art.Bezeichnung)
                .Select(r => new DataClassRefnr { Name = r.Art.Bezeichnung, Wert = r.Wert }).ToList();
            // Each nationality is shown through its country's adjective. When the switch is off,
            // the list is empty and no query is sent.
            tmp.Staat = !IsStaatsangehörigkeitenSichtbar ? new List<DataClassStaat>() : db.Staatsangehörigkeiten.Where(s => s.TechDaten.Geloescht == false && s.PersonID == personId)
                .Select(s => new DataClassStaat { Bezeichnung = s.Land.Adjektiv }).ToList();

            // Only the stage flagged IstAktuell for this participation is used. The value is null
            // when the switch is off or no current stage exists.
            var stufe = !IsStufeSichtbar ? null : db.TeilnahmeverlaufsStufen.Where(s => s.TechDaten.Geloescht == false && s.TeilnahmeverlaufID == tvId && s.IstAktuell)
                .Select(s => s.Auftragsstufe.Bezeichnung).FirstOrDefault();
            // Matched against the person's id through BerufsdatenTeilnehmerID, and only the entry
            // flagged IstAktuell counts.
            var beruf = !IsAusbildungsberufSichtbar ? null : db.BerufsdatenAusbildungen.Where(b => b.TechDaten.Geloescht == false && b.IstAktuell && b.BerufsdatenTeilnehmerID == personId)
                .Select(b => b.Ausbildungsberuf).FirstOrDefault();
            // Auftrag was already loaded by the Include above, so this needs no further query.
            var auftrag = IsMassnahmeSichtbar ? tmp.Teilnehmerverläufe.Auftrag : null;

            return new[]
            {
                new DataClass
                {
                    // The name is null when the person has no Name value.
                    Name = tmp.Person.Name?.ToString(NameFormat),
                    Geschlecht = IsGeschlechtSichtbar ? tmp.Person.Geschlecht : null,
                    Geburtsort = IsGeburtsortSichtbar ? tmp.Person.Geburtsort : null,
                    Geburtsname = IsGeburtsnameSichtbar ? tmp.Person.Geburtsname : null,
                    Geburtsdatum = IsGeburtsdatumSichtbar ? tmp.Person.Geburtsdatum : null,
                    Massnahmebezeichnung = auftrag?.Leistungstitel,
                    MassnahmeAnzeigename = auftrag?.Anzeigename,
                    MassnahmeGesetzlicheGrundlage = auftrag?.GesetzlicheGrundlage,
                    Stufe = stufe,
                    Ausbildungsberuf = beruf,
                    Adressen = tmp.Adressen,
                    Referenznummern = tmp.Refnr,
                    Staatsangehörigkeiten = tmp.Staat,
                    Show_Geschlecht = IsGeschlechtSichtbar,
                    Show_Geburtsort = IsGeburtsortSichtbar,
                    Show_Geburtsname = IsGeburtsnameSichtbar,
                    Show_Geburtsdatum = IsGeburtsdatumSichtbar,
                    Show_Massnahme = IsMassnahmeSichtbar,
                    Show_Stufe = IsStufeSichtbar,
                    Show_Ausbildungsberuf = IsAusbildungsberufSichtbar
                }
            };
        }

        /// <summary>
        /// Names the element type of the sequence that GetData returns.
        /// </summary>
        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// One address line of the row. Straße and Hausnummer are fields that only feed Strasse.
        /// </summary>
        public class DataClassAdresse
        {
            public string Straße;
            public string Hausnummer;

            public bool IstKorrespondenzanschrift
            {
                get; set;
            }

            public bool IstHauptanschrift
            {
                get; set;
            }

            public string Anzeigename
            {
                get; set;
            }

            public string Ort
            {
                get; set;
            }

            public string PLZ
            {
                get; set;
            }

            /// <summary>
            /// Example: street "Hauptstr" with number "12" gives "Hauptstr 12". A null number
            /// concatenates as empty, and Trim removes the space, giving "Hauptstr".
            /// </summary>
            public string Strasse => (Straße + " " + Hausnummer).Trim();

            public string Zusatz
            {
                get; set;
            }

            public string Bundesland
            {
                get; set;
            }

            public string Land
            {
                get; set;
            }

            public string Landkurz
            {
                get; set;
            }
        }

        /// <summary>
        /// One reference number: Name holds the kind's label and Wert holds its value.
        /// </summary>
        public class DataClassRefnr
        {
            public string Name
            {
                get; set;
            }

            public string Wert
            {
                get; set;
            }
        }

        /// <summary>
        /// One nationality, holding the country's adjective.
        /// </summary>
        public class DataClassStaat
        {
            public string Bezeichnung
            {
                get; set;
            }
        }

        /// <summary>
        /// The single row that GetData returns. A hidden field and an empty one both read as null,
        /// and only the matching Show_ flag tells them apart.
        /// </summary>
        public class DataClass
        {
            public string Name
            {
                get; set;
            }

            public int? Geschlecht
            {
                get; set;
            }

            public string Geburtsort
            {
                get; set;
            }

            public string Geburtsname
            {
                get; set;
            }

            public DateTime? Geburtsdatum
            {
                get; set;
            }

            public string Massnahmebezeichnung { get; set; }

            public string MassnahmeAnzeigename { get; set; }

            public string MassnahmeGesetzlicheGrundlage { get; set; }

            public string Stufe { get; set; }

            public string Ausbildungsberuf
            {
                get; set;
            }

            public List<DataClassAdresse> Adressen
            {
                get; set;
            }

            public List<DataClassRefnr> Referenznummern
            {
                get; set;
            }

            public List<DataClassStaat> Staatsangehörigkeiten
            {
                get; set;
            }

            public bool Show_Geschlecht
            {
                get; set;
            }

            public bool Show_Geburtsort
            {
                get; set;
            }

            public bool Show_Geburtsname
            {
                get; set;
            }

            public bool Show_Geburtsdatum
            {
                get; set;
            }

            public bool Show_Massnahme
            {
                get; set;
            }

            public bool Show_Stufe
            {
                get; set;
            }

            public bool Show_Ausbildungsberuf
            {
                get; set;
            }
        }

        /// <summary>
        /// One selectable reference number kind. DeSerializePropertys sets IsChecked, while
        /// SerializePropertys and GetData read it.
        /// </summary>
        public class RefCheck
        {
            public int ID;

            public string Text
            {
                get; set;
            }

            public bool IsChecked
            {
                get; set;
            }
        }

        #endregion DataClasses
    }
}
