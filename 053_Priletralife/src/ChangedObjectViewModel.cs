/*
 * Turns changed documentation records into display rows. Each row holds raw columns (dates, name,
 * technical data, action-needed data, numeric codes, up to five text parts) and exposes derived
 * display values built from them. The static Initialize takes a batch and chooses its path from
 * the first item's Typ. For tasks it loads person and responsibility names from the database into
 * two static dictionaries, runs each row's instance Initialize, then clears the dictionaries. The
 * instance Initialize switches on the row's own Typ and overwrites Inhalt, Bezeichnung or
 * Bemerkungen. Rows must be filled before the batch call, and task rows need the static call
 * because their formatting reads the dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using System.Text;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;

using Raldero.Types.Enums;
using Raldero.Types.ValueTypes;

using seltania.controlsWPF.ValueConverter;


namespace Priletra.life
{
    public class ChangedObjectViewModel : EntryViewModelBase<ChangedObjectViewModel>
    {
        public long ID;
        public DateTime? Von;
        public DateTime? Bis;
        public int? TVID;
        public NameType TnName;
        /// <summary>
        /// Backing value for the TechDaten override; it is read by Änderung and ÄnderungVon.
        /// </summary>
        public TechDatenType _Techdaten;
        /// <summary>
        /// Backing value for the Handlungsbedarf override; the task formatting reads its status,
        /// date and responsibility from it.
        /// </summary>
        public HandlungsbedarfType _Handlungsbedarf;
        public int Prüfungsart;
        public int Prüfungsstatus;
        public int Erkrankungsart;
        public string Inhalt1;
        public string Inhalt2;
        public string Inhalt3;
        public string Inhalt4;
        public string Inhalt5;
        public bool KindKrank;


        /// <summary>
        /// Returns the last change date, or the creation date if the record was never changed.
        /// </summary>
        public DateTime Änderung
        {
            get
            {
                if (TechDaten.GeaendertDatum.HasValue)
                {
                    return TechDaten.GeaendertDatum.Value;
                }
                return TechDaten.ErstelltDatum;
            }
        }

        /// <summary>
        /// Uses the same HasValue check as Änderung, so the user always belongs to the date that
        /// Änderung shows.
        /// </summary>
        public string ÄnderungVon
        {
            get
            {
                if (TechDaten.GeaendertDatum.HasValue)
                {
                    return TechDaten.GeaendertUser;
                }
                return TechDaten.ErstelltUser;
            }
        }

        public DokuTyp Typ { get; set; }
        /// <summary>
        /// Each read builds a new one-element array holding the current Typ.
        /// </summary>
        public object[] Typt { get { return new object[] { Typ }; } }

        /// <summary>
        /// Formats the participant's name as surname first, then first name.
        /// </summary>
        public string Teilnehmer { get { return TnName.ToString(NameType.NameFormat.NachnameVorname); } }
        public string Bezeichnung { get; set; }

        public string Inhalt { get; set; }

        /// <summary>
        /// Builds a new ZeitraumType from Von and Bis on every read, so it always reflects the
        /// current field values.
        /// </summary>
        public ZeitraumType Zeitraum
        {
            get
            {
                return new ZeitraumType { Von = Von, Bis = Bis };
            }
        }

        public string ZeitraumText { get { return Zeitraum.ToString(); } }

        public string Bemerkungen { get; set; }


        public override TechDatenType TechDaten
        {
            get
            {
                return _Techdaten;
            }
        }

        public override HandlungsbedarfType Handlungsbedarf
        {
            get
            {
                return _Handlungsbedarf;
            }
        }

        public static IEnumerable<ChangedObjectViewModel> Initialize(IEnumerable<ChangedObjectViewModel> Items)
        {
            // An empty batch is returned unchanged without opening a database connection.
            if (Items.Any())
            {
                // Only the first item's Typ picks the branch. The dictionaries are loaded only
                // when that first item is a task.
                switch (Items.First().Typ)
                {
                    case DokuTyp.Aufgaben:
                        {
                            // A ZustaendigkeitArt of 0 marks a task assigned to a single person,
                            // whose ID is in ZustaendigkeitUser. These IDs select the person names
                            // to load.
                            var UserIDs = Items.Where(x => x.Handlungsbedarf != null && x.Handlungsbedarf.ZustaendigkeitArt.HasValue && x.Handlungsbedarf.ZustaendigkeitArt.Value == 0 && x.Handlungsbedarf.ZustaendigkeitUser.HasValue).Select(x => x.Handlungsbedarf.ZustaendigkeitUser.Value);
                            // A ZustaendigkeitArt above 0 is itself the key of a responsibility
                            // entry. Both ID sequences are deferred and are only evaluated inside
                            // the queries below.
                            var ZuständigkeitsIDs = Items.Where(x => x.Handlungsbedarf != null && x.Handlungsbedarf.ZustaendigkeitArt.HasValue && x.Handlungsbedarf.ZustaendigkeitArt.Value > 0).Select(x => x.Handlungsbedarf.ZustaendigkeitArt.Value);
                            // The context is disposed after the two lookups, so the per-item
                            // formatting below runs without an open connection.
                            using (QlDataContext dc = ConnectionManager.NewDataContext(nameof(Initialize), null))
                            {
                                // Deleted persons are excluded, so their tasks fall back to "Keine
                                // Zuständigkeit". ToArray pulls the rows into memory before the
                                // names are formatted and keyed by ID.
                                UserDict = dc.PersonenBase.Where(x => UserIDs.Contains(x.ID) && x.TechDaten.Geloescht == false).Select(x => new { ID = x.ID, Name = x.Name }).ToArray().ToDictionary(x => x.ID, x => x.Name.ToString(NameType.NameFormat.NachnameVorname));
                                // Loads the names of the responsibility entries that are
                                // referenced and not deleted, keyed by ID.
                                Zuständigkeiten = dc.Zustaendigkeiten.Where(x => ZuständigkeitsIDs.Contains(x.ID) && x.TechDaten.Geloescht == false).Select(x => new { ID = x.ID, Name = x.Bezeichnung }).ToArray().ToDictionary(x => x.ID, x => x.Name);
                            }
                            // Items are formatted only after both dictionaries are filled, because
                            // the task formatting reads them.
                            foreach (var item in Items)
                            {
                                item.Initialize();
                            }
                            // Both dictionaries are reset after the batch so that no later call
                            // sees names from this batch.
                            UserDict = null;
                            Zuständigkeiten = null;
                            break;
                        }

                    // These types need no lookup; each item is formatted on its own. Types not
                    // listed here are returned without formatting.
                    case DokuTyp.AnwesenheitAUB:
                    case DokuTyp.Feinziele:
                    case DokuTyp.KontakteGesprächsnotizen:
                    case DokuTyp.MassnahmeplanungTn:
                    case DokuTyp.MassnahmeplanungTnSchritte:
                    case DokuTyp.MedDatDiagnosen:
                    case DokuTyp.MedDatImpfungen:
                    case DokuTyp.MedDatMedikation:
                    case DokuTyp.ProfilingTnErgebnisse1:
                    case DokuTyp.ProfilingTnErgebnisse2:
                    case DokuTyp.Pruefungsergebnisse:
                    case DokuTyp.Testergebnisse:
                    case DokuTyp.ZeugnisseEintraege:
                    case DokuTyp.EintraegeGespraechsnotizen:
                    case DokuTyp.MedDatPBetreuung:
                    case DokuTyp.MedDatTBetreuung:
                        {
                            foreach (var item in Items)
                            {
                                item.Initialize();
                            }
                            break;
                        }
                }
            }

            return Items;
        }


        /// <summary>
        /// Shared by all instances. They are filled and cleared only by the static Initialize for
        /// task batches, and the task formatting reads them.
        /// </summary>
        static Dictionary<int, string> UserDict;
        static Dictionary<int, string> Zuständigkeiten;

        public void Initialize()
        {
            switch (Typ)
            {
                case DokuTyp.Aufgaben:
                    {
                        #region AdminBord Aufgabe
                        StringBuilder sb = new StringBuilder();
                        string VerantwortungsArt = "";
                        // Resolves the responsible party for a task. A person ID or responsibility
                        // ID that is missing from the loaded dictionary, or a missing
                        // ZustaendigkeitArt, yields "Keine Zuständigkeit".
                        if (Handlungsbedarf != null && Handlungsbedarf.ZustaendigkeitArt.HasValue)
                        {
                            if (Handlungsbedarf.ZustaendigkeitArt.Value == 0)
                            {
                                VerantwortungsArt = Handlungsbedarf.ZustaendigkeitUser.HasValue && UserDict.ContainsKey(Handlungsbedarf.ZustaendigkeitUser.Value)
                                    ? UserDict[Handlungsbedarf.ZustaendigkeitUser.Value] : "Keine Zuständigkeit";
                            }
                            else
                            {
                                VerantwortungsArt = Zuständigkeiten.ContainsKey(Handlungsbedarf.ZustaendigkeitArt.Value) ? Zuständigkeiten[Handlungsbedarf.ZustaendigkeitArt.Value] : "Keine Zuständigkeit";
                            }
                        }
                        else
                        {
                            VerantwortungsArt = "Keine Zuständigkeit";
                        }

                        sb.Append("Handlungsbedarf: ");
                        // A missing Handlungsbedarf or Status gives the Nicht_vorhanden name. A
                        // status other than 1 gives its enum name. Status 1 gives the short date
                        // and the responsible party, plus Bezeichnung on a new line when it is not
                        // blank.
                        sb.Append(Handlungsbedarf == null || !Handlungsbedarf.Status.HasValue
                            ? HandlungsbedarfStatus.Nicht_vorhanden.ToString()
                            : Handlungsbedarf.Status != 1 ? ((HandlungsbedarfStatus)Handlungsbedarf.Status.Value).ToString()
                            : string.Format("{0:d} {1}", Handlungsbedarf.Datum, VerantwortungsArt) + (string.IsNullOrWhiteSpace(Bezeichnung) ? "" : Environment.NewLine + Bezeichnung));
                        Bemerkungen = sb.ToString();
                        #endregion
                        break;
                    }
                case DokuTyp.MedDatDiagnosen:
                    {
                        // Turns the numeric disease kind into the description text of its enum
                        // value. If the converter returns null, Bezeichnung becomes null.
                        Bezeichnung = IntToEnumDescriptionConverter.Instance.Convert(Erkrankungsart, null, typeof(ErkrankungsartenEnum), null)?.ToString();
                        break;
                    }
                // These types keep the values they were loaded with.
                case DokuTyp.KontakteGesprächsnotizen:
                    break;
                case DokuTyp.AnwesenheitAUB:
                    {
                        // For example, Inhalt1 "X", KindKrank true and Inhalt2 "Y" give "X (Kind Y
                        // krank)". When KindKrank is false, only Inhalt1 is shown.
                        Inhalt = this.Inhalt1 + (this.KindKrank ? " (Kind " + this.Inhalt2 + " krank)" : string.Empty);
                        break;
                    }
                case DokuTyp.MassnahmeplanungTn:
                    break;
                case DokuTyp.MassnahmeplanungTnSchritte:
                    break;
                case DokuTyp.MedDatImpfungen:
                    break;
                case DokuTyp.MedDatMedikation:
                    {
                        // Blank parts are skipped. The second to fifth parts are labelled with the
                        // time of day (morning, noon, evening, night).
                        List<string> Items = new List<string>();
                        if (!string.IsNullOrWhiteSpace(Inhalt1))
                        {
                            Items.Add(Inhalt1);
                        }
                        if (!string.IsNullOrWhiteSpace(Inhalt2))
                        {
                            Items.Add("früh: " + Inhalt2);
                        }
                        if (!string.IsNullOrWhiteSpace(Inhalt3))
                        {
                            Items.Add("mittags: " + Inhalt3);
                        }
                        if (!string.IsNullOrWhiteSpace(Inhalt4))
                        {
                            Items.Add("abends: " + Inhalt4);
                        }
                        if (!string.IsNullOrWhiteSpace(Inhalt5))
                        {
                            Items.Add("nachts: " + Inhalt5);
                        }
                        // Joins the parts with line breaks, with no break before the first part.
                        // For example, Inhalt1 "A" and Inhalt3 "1" give "A", a line break, then
                        // "mittags: 1". No parts give an empty string.
                        Inhalt = Items.Aggregate(new StringBuilder(), (sb, s) => { if (sb.Length > 0) sb.Append(Environment.NewLine); sb.Append(s); return sb; }, sb => sb.ToString());

                        break;
                    }
                case DokuTyp.Feinziele:
                    {
                        // Adds a label in front of the loaded Bemerkungen with no space after the
                        // colon; blank remarks leave only the label.
                        Bemerkungen = "Kontrolle:" + (string.IsNullOrWhiteSpace(Bemerkungen) ? string.Empty : Bemerkungen);
                        break;
                    }
                case DokuTyp.ProfilingTnErgebnisse1:
                case DokuTyp.ProfilingTnErgebnisse2:
                    {
                        // A non-blank assessment ends with a line break followed by another, which
                        // leaves an empty line before the support needs. A blank assessment leaves
                        // only one line break between the two labels.
                        Inhalt = "Einschätzung: " + (string.IsNullOrWhiteSpace(Inhalt1) ? "" : Inhalt1 + Environment.NewLine) + Environment.NewLine
                            + "Förderbedarf: " + (string.IsNullOrWhiteSpace(Inhalt2) ? "" : Inhalt2);
                        break;
                    }
                case DokuTyp.Pruefungsergebnisse:
                    {
                        Bezeichnung = IntToEnumDescriptionConverter.Instance.Convert(Prüfungsart, null, typeof(Raldero.Types.Enums.Prüfungsarten), null)?.ToString();
                        // Status and kind of examination are converted through two different enum
                        // types, and either result may be null.
                        Inhalt = IntToEnumDescriptionConverter.Instance.Convert(Prüfungsstatus, null, typeof(Raldero.Types.Enums.Prüfungsstatus), null)?.ToString();
                        break;
                    }
                case DokuTyp.Testergebnisse:
                    {
                        Bemerkungen = "Kategorie: " + (string.IsNullOrWhiteSpace(Bemerkungen) ? string.Empty : Bemerkungen);
                        break;
                    }
                case DokuTyp.ZeugnisseEintraege:
                    {
                        // For example, Inhalt1 "gut" and Inhalt2 "2" give "gut (=2)". Both blank
                        // give " (=)".
                        Inhalt = (string.IsNullOrWhiteSpace(Inhalt1) ? string.Empty : Inhalt1) + " (=" + (string.IsNullOrWhiteSpace(Inhalt2) ? string.Empty : Inhalt2) + ")";
                        break;
                    }
                case DokuTyp.EintraegeGespraechsnotizen:
                    {
                        // Adds a label in front of the loaded Bemerkungen, which holds the
                        // duration; blank remarks leave only the label.
                        Bemerkungen = "Dauer: " + (string.IsNullOrWhiteSpace(Bemerkungen) ? string.Empty : Bemerkungen);
                        break;
                    }

                    
                case DokuTyp.MedDatPBetreuung:
                case DokuTyp.MedDatTBetreuung:
                    // Replaces the loaded Bemerkungen with text built from Inhalt1 and Inhalt2. A
                    // non-blank Inhalt1 is followed by a blank line before the evaluation part.
                    Bemerkungen = "Zeitraum: " + (string.IsNullOrWhiteSpace(Inhalt1) ? string.Empty : Inhalt1 + System.Environment.NewLine) + System.Environment.NewLine
                        + "Auswertung: " + (string.IsNullOrWhiteSpace(Inhalt2) ? string.Empty : Inhalt2);
                    break;
            }
        }
    }

}
