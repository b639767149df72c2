/*
 * Builds the certificate report: it declares the filters offered for certificates, fills the
 * subject filter with subjects from the database, stores the visibility switches as a short string
 * of '0' and '1', and produces one DataClass row per certificate. LoadNewData replaces the
 * placeholder subject list before the filters are used, so subject selections are checked against
 * real IDs. GetData applies the marking, date and subject filters, then blanks every field whose
 * switch is off. The visibility properties are shared by SerializePropertys, DeSerializePropertys
 * and GetData.
 */
using DevExpress.Mvvm;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Implementierung eines Berichtsmoduls für Zeugnisse jedweder Art.
    /// </summary>
    public class BerichtZeugnisseModule : Berichtsmodul
    {
        #region ModulBeschreibung
        public override string ModulBezeichnung { get; set; } = "Zeugnisse";
        public override string ModulBezeichnungIntern { get; set; } = "Zeugnisse";
        #endregion

        #region Filter

        /// <summary>
        /// Liste der möglichen Filter dieses Moduls. Die Liste wird im Berichtsdefinition-Dialog automatisch angezeigt.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
        {
            new FilterDescriptor(1) { Bezeichnung = "Zeugnis-Markierungen", Filtertype = typeof(BerichtsmodulMarkierungsfilter), Singelton = true, ModulAbhängig = true },
            new FilterDescriptor(2) { Bezeichnung = "Einträge-Markierungen", Filtertype = typeof(BerichtsmodulMarkierungsfilter), Singelton = true, ModulAbhängig = true },

            new CountFilterDiscriptor(3)
            {
                Bezeichnung = "Datumsfilterart", 
                Filtertype = typeof(BerichtsmodulAuswahlFilter),
                Singelton = false,
                Count = 3,
                AuswahlList = new WritableTuple<int,string>[]
                {
                    new (0, "Ausstellungsdatum im Zeitraum"),
                    new (1, "Erstellt im Zeitraum"),
                    new (2, "Geändert im Zeitraum"),
                }
            },
            new FilterDescriptor(4) { Bezeichnung = "Zeitraum", Filtertype = typeof(BerichtsmodulZeitraumfilter), Singelton = false },

            new CountFilterDiscriptor(5)
            {
                Bezeichnung = "Fächer", Filtertype = typeof(BerichtsmodulAuswahlFilter),
                AuswahlList = new WritableTuple<int,string>[]
                {
                    new(0, "Nicht geladen")
                }, Singelton = false, Count = 1, ModulAbhängig = true
            },

            new FilterDescriptor(6) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true },

        };
        #endregion

        #region Properties
        /// <summary>
        /// Each switch decides whether GetData fills the matching field and sets the matching Show_
        /// flag; the Fach, Eintrag and Wertung switches only take effect while IsNotenSichtbar is
        /// true.
        /// </summary>
        public bool IsBemerkungSichtbar { get; set; } = true;
        public bool IsAusstellungSichtbar { get; set; } = true;
        public bool IsInstitutSichtbar { get; set; } = true;
        public bool IsNotenSichtbar { get; set; } = true;
        public bool IsFachSichtbar { get; set; } = true;
        public bool IsEintragSichtbar { get; set; } = true;
        public bool IsWertungSichtbar { get; set; } = true;

        /// <summary>
        /// When true, GetData drops entries that have neither a non-empty Eintrag nor a Wertung; it
        /// is persisted only while notes are visible.
        /// </summary>
        public bool Ausblenden { get; set; } = true;

        /// <summary>
        /// One grade line of a certificate; a field is null when its switch is off.
        /// </summary>
        public class DataClassNote
        {
            public string Fach { get; set; }
            public string Eintrag { get; set; }
            public double? Wertung { get; set; }
        }

        /// <summary>
        /// One report row per certificate and the data type returned by GetDataType; the Show_
        /// flags tell the template whether a null field was hidden or simply empty.
        /// </summary>
        public class DataClass
        {
            public string Zeugnisname { get; set; }
            public DateTime? Ausstellungsdatum { get; set; }
            public string Institut { get; set; }
            public string Bemerkungen { get; set; }
            public List<DataClassNote> Noten { get; set; }

            public bool? Show_Ausstellungsdatum { get; set; }
            public bool? Show_Institut { get; set; }
            public bool? Show_Bemerkungen { get; set; }
            public bool? Show_Noten { get; set; }
            public bool? Show_NotenFach { get; set; }
            public bool? Show_NotenEintrag { get; set; }
            public bool? Show_NotenWertung { get; set; }
        }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="gruppe">Berichtsgruppe, in der dieses Modul eingeordnet werden soll. Wenn null, wird dieser Bericht keiner gruppe angehören.</param>
        public BerichtZeugnisseModule(BerichtsmodulGruppe gruppe) : base (gruppe)
        {
        }
        #endregion

        /// <summary>
        /// Null until LoadNewData runs; afterwards it holds ID and name pairs, and the same list
        /// instance is handed to every existing subject filter.
        /// </summary>
        protected List<WritableTuple<int, string>> FächerPairs = null;
        /// <summary>
        /// Lädt alle Daten aus der Quelldatenbank in den Bericht
        /// </summary>
        /// <param name="db">Quelldatenbank</param>
        public override void LoadNewData(QlDataContext db)
        {
            // Finds the subject descriptor (ID 5) declared in PossibleFilter, whose single "Nicht
            // geladen" choice is replaced here.
            var Fächerfilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 5).FirstOrDefault();
            // Subjects come from the whole table, not only from this participant's certificates,
            // so every non-deleted subject with a name is offered.
            var Fächer = db.ZeugnisseFaecher
                    .Where(TE => !string.IsNullOrEmpty(TE.Bezeichnung) && TE.TechDaten.Geloescht == false)
                    .Select(TE => new { TE.ID, TE.Bezeichnung })
                    .Distinct()
                    .ToArray();

            FächerPairs = new List<WritableTuple<int, string>>();
            foreach (var f in Fächer)
            {
                FächerPairs.Add(new WritableTuple<int, string>(f.ID, f.Bezeichnung));
            }

            // The choice count follows the loaded list, for example 12 subjects give Count 12
            // instead of the placeholder's 1.
            Fächerfilter.Count = FächerPairs.Count;
            Fächerfilter.AuswahlList = FächerPairs.ToArray();

            // Filter instances already created from descriptor 5 would otherwise keep the old
            // list, so each one gets the new list and signals that its list and selection changed.
            foreach (var fächerfilter in Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == Fächerfilter.FilterID).ToArray())
            {
                fächerfilter.AuswahlList = FächerPairs;
                // A saved selection whose subject ID is no longer loaded, such as a subject
                // deleted since, is reset to 0.
                if (!FächerPairs.Where(k => k.Item1 == fächerfilter.Selected).Any())
                    fächerfilter.Selected = 0;
                fächerfilter.Changed("AuswahlListe");
                fächerfilter.Changed("Selected");
            }
        }

        #region Serialization/Persistence
        /// <summary>
        /// Stellt die zulässigen Eigenschaften aus ihrer in der Datenbank gespeicherten Form wieder her.
        /// </summary>
        /// <param name="modul">Die gespeicherte Form der Eigenschaften.</param>
        protected override void DeSerializePropertys(string modul)
        {
            // Expects at least four characters, and eight when the fourth is '1'; with notes
            // hidden, the four note-related properties keep their current values.
            IsBemerkungSichtbar = modul[0] == '1';
            IsAusstellungSichtbar = modul[1] == '1';
            IsInstitutSichtbar = modul[2] == '1';
            IsNotenSichtbar = modul[3] == '1';
            if (IsNotenSichtbar)
            {
                IsFachSichtbar = modul[4] == '1';
                IsEintragSichtbar = modul[5] == '1';
                IsWertungSichtbar = modul[6] == '1';
                Ausblenden = modul[7] == '1';
            }
        }

        /// <summary>
        /// Serialisiert zulässige Eigenschaften in die Datenbank
        /// </summary>
        /// <returns>Die gespeicherte Form der Eigenschaften.</returns>
        protected override string SerializePropertys()
        {

            // Produces eight characters with notes visible, for example "11011111" when only
            // Institut is hidden, but only four with notes hidden, for example "1100".
            return (IsBemerkungSichtbar ? "1" : "0")
                + (IsAusstellungSichtbar ? "1" : "0")
                + (IsInstitutSichtbar ? "1" : "0")
                + (IsNotenSichtbar ? "1"
                    + (IsFachSichtbar ? "1" : "0")
                    + (IsEintragSichtbar ? "1" : "0")
                    + (IsWertungSichtbar ? "1" : "0")
                    + (Ausblenden ? "1" : "0")
                : "0");
        }
        #endregion

        /// <summary>
        /// Gibt den zu verwendenden Berichtsdatentyp an, der die Vorlage dafür ist, welche Elemente einer Berichtsvorlage gültige Daten-Felder enthalten kann.
        /// </summary>
        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// Die Zeugnisse des Teilnahmeverlaufs des Berichts, die die Filter durchlassen (Markierungen, Ausstellungs-,
        /// Erstellungs- oder Änderungsdatum im Zeitraum), ältestes zuerst, mit ihren Noten der gewählten Fächer und
        /// Eintrags-Markierungen; mit Ausblenden ohne Noten, die weder Eintrag noch Wertung haben.
        /// </summary>
        /// <param name="db">Quelldatenbank</param>
        public override System.Collections.IEnumerable GetData(QlDataContext db)
        {
            // Only non-deleted certificates of the report's participation course are considered.
            var tvId = Report.TvID;
            // Applies the certificate marking filter; this call passes no filter ID, while the
            // entry query below passes 2.
            var query = GetMarkierungenQuery(db.Zeugnisse.Where(z => z.TechDaten.Geloescht == false && z.TeilnahmeverlaufID == tvId));
            // Applies the date filter chosen by the date kind filter (ID 3), using the issue,
            // creation and change dates as the selectable fields.
            query = GetZeitraumQuery(query, 3, z => z.Ausstellungsdatum, null, z => z.TechDaten.ErstelltDatum, z => z.TechDaten.GeaendertDatum);
            // The row limit is applied after filtering and sorting, so the oldest certificates by
            // issue date are kept.
            var zeugnisse = query.OrderBy(z => z.Ausstellungsdatum).Take(CalculateRows)
                .Select(z => new { z.ID, z.Zeugnisname, z.Ausstellungsdatum, Institut = z.Institut.Anzeigename, z.Bemerkungen })
                .ToArray();

            // The IDs of the selected certificates let all their entries be fetched in one query
            // instead of one query per certificate.
            var ids = zeugnisse.Select(z => z.ID).ToArray();
            var noten = GetMarkierungenQuery(db.ZeugnisseEintraege.Where(e => e.TechDaten.Geloescht == false && ids.Contains(e.ZeugnisID)), 2);
            // Collects the selection of every subject filter; with none, subjects are not
            // restricted, and with several, an entry may match any of them.
            var fächer = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 5).Select(f => f.Selected).ToArray();
            if (fächer.Any()) noten = noten.Where(e => fächer.Contains(e.FachID));
            // For example, an entry with Eintrag "" and no Wertung is dropped, while one with
            // Eintrag "" and Wertung 2.0 stays.
            if (Ausblenden) noten = noten.Where(e => (e.Eintrag != null && e.Eintrag != "") || e.Wertung != null);
            // Sorting by subject name happens before grouping and the lookup keeps that order; a
            // certificate without entries gets an empty sequence, so its Noten becomes an empty
            // list rather than null.
            var notenJeZeugnis = noten.OrderBy(e => e.Fach.Bezeichnung)
                .Select(e => new { e.ZeugnisID, Fach = e.Fach.Bezeichnung, e.Eintrag, e.Wertung })
                .ToArray()
                .ToLookup(e => e.ZeugnisID);

            // Each sub-switch is combined with the notes switch, so hiding notes forces all three
            // to false whatever was stored.
            bool noteSichtbar = IsNotenSichtbar, fach = noteSichtbar && IsFachSichtbar, eintrag = noteSichtbar && IsEintragSichtbar, wertung = noteSichtbar && IsWertungSichtbar;
            // Zeugnisname is always filled; Noten is null when notes are hidden, and each Show_
            // flag carries the switch value actually used for its field.
            return zeugnisse.Select(z => new DataClass
            {
                Zeugnisname = z.Zeugnisname,
                Ausstellungsdatum = IsAusstellungSichtbar ? z.Ausstellungsdatum : null,
                Institut = IsInstitutSichtbar ? z.Institut : null,
                Bemerkungen = IsBemerkungSichtbar ? z.Bemerkungen : null,
                Noten = !noteSichtbar ? null : notenJeZeugnis[z.ID].Select(e => new DataClassNote { Fach = fach ? e.Fach : null, Eintrag = eintrag ? e.Eintrag : null, Wertung = wertung ? e.Wertung : null }).ToList(),
                Show_Ausstellungsdatum = IsAusstellungSichtbar,
                Show_Institut = IsInstitutSichtbar,
                Show_Bemerkungen = IsBemerkungSichtbar,
                Show_Noten = noteSichtbar,
                Show_NotenFach = fach,
                Show_NotenEintrag = eintrag,
                Show_NotenWertung = wertung
            }).ToArray();
        }
    }
}
