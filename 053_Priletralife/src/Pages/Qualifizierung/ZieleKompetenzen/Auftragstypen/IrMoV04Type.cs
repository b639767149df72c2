/*
 * Builds the input form for the IR_MO_V04 order type, whose wording and follow-up questions depend
 * on whether the agreement belongs to the EV, BBB1 or BBB2 section. CreateZvFields first loads the
 * section row and sets three flags from its code. It then adds the common rows and calls the
 * start, progress or closing helpers, all of which run one shared builder. That builder appends
 * the section-specific yes/no questions to AfterZielvereinbarungFields. Titles, occasions,
 * decision proposals, competence labels and print flags all read the same flags, so they only give
 * section-specific results after CreateZvFields has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    /// <summary>
    /// Order type for IR_MO_V04, generic over the LuV type it is used with; it is supported for
    /// both Jobcenter and Agentur and allows neither changing the LuV type nor adding a closing
    /// LuV.
    /// </summary>
    public class IrMoV04Type<TLuvType> : MnTypeBase<TLuvType> where TLuvType : LuvTypeBase
    {
        /// <summary>
        /// Section codes, compared with the loaded section's Kürzel in CreateZvFields and returned
        /// unchanged by GetSubIdentifier.
        /// </summary>
        public const string EvKürzel = "EV";
        public const string BBB1Kürzel = "BBB1";
        public const string BBB2Kürzel = "BBB2";

        /// <summary>
        /// Optional section ID given at construction; CreateZvFields hands it to the section row as
        /// its fill-in value.
        /// </summary>
        private readonly int? InitialAbschnittId;
        /// <summary>
        /// Public section flags. CreateZvFields sets at most one of them to true, because the three
        /// codes differ.
        /// </summary>
        public bool IsEV = false;
        public bool IsBBB1 = false;
        public bool IsBBB2 = false;

        /// <summary>
        /// Only stores the initial section ID; the flags stay false until CreateZvFields loads the
        /// section.
        /// </summary>
        public IrMoV04Type(Zielvereinbarung zv, int? initialAbschnittId) : base(zv)
        {
            InitialAbschnittId = initialAbschnittId;
        }

        /// <summary>
        /// Checks the flags in the order EV, BBB1, BBB2 and returns null while no section has been
        /// recognised.
        /// </summary>
        public override string GetSubIdentifier()
        {
            if (IsEV) return EvKürzel;
            if (IsBBB1) return BBB1Kürzel;
            if (IsBBB2) return BBB2Kürzel;
            return null;
        }

        internal override Auftragstyp AuftragstypMT => Auftragstyp.IR_MO_V04;

        public override bool IsJobcenterSupported => true;
        public override bool IsAgenturSupported => true;
        /// <summary>
        /// A predecessor agreement is needed for every LuV except the start LuV; CreateZvFields
        /// combines this with IsFirstZv to pick the predecessor row.
        /// </summary>
        public override bool NeedsPrevZv => !IsStartLuv;
        public override bool CanChangeLuvType => false;
        public override bool CanAddAbschlussLuv => false;

        /// <summary>
        /// BBB1 and BBB2 share one print title; without a recognised section there is no title
        /// (null).
        /// </summary>
        public override string GetLuvPrintTitle()
        {
            if (IsEV) return "Eingangsverfahren (Verlauf-LuV)";
            if (IsBBB1 || IsBBB2) return "Berufsbildungsbereich: Verlauf-LuV";
            return null;
        }


        /// <summary>
        /// Each of the seven task kinds is allowed only for VerlaufLuv; the property builds a new
        /// array on every read.
        /// </summary>
        internal override (AufgabenArten id, string text, Type[] luvTypen)[] Ausführende 
            => new[]
            {
                GetAufgabenArtElement(AufgabenArten.BildungstraegerTeilnehmer, typeof(VerlaufLuv)),
                GetAufgabenArtElement(AufgabenArten.BildungstraegerSoziale, typeof(VerlaufLuv)),
                GetAufgabenArtElement(AufgabenArten.Bildungstraeger, typeof(VerlaufLuv)),
                GetAufgabenArtElement(AufgabenArten.BildungstraegerFachlich, typeof(VerlaufLuv)),
                GetAufgabenArtElement(AufgabenArten.TeilnehmerZug, typeof(VerlaufLuv)),
                GetAufgabenArtElement(AufgabenArten.PraktischeErprobung, typeof(VerlaufLuv)),
                GetAufgabenArtElement(AufgabenArten.Teilnehmer, typeof(VerlaufLuv))
            };

        /// <summary>
        /// All eight competences are marked required without conditions, because each predicate is
        /// a lambda that returns true.
        /// </summary>
        internal override (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen
            => new[]
            {
                GetKompetenzElement(Basiskompetenz.BK065, () => true),
                GetKompetenzElement(Basiskompetenz.K1, () => true),
                GetKompetenzElement(Basiskompetenz.K10, () => true),
                GetKompetenzElement(Basiskompetenz.K2, () => true),
                GetKompetenzElement(Basiskompetenz.K3, () => true),
                GetKompetenzElement(Basiskompetenz.K7, () => true),
                GetKompetenzElement(Basiskompetenz.K9, () => true),
                GetKompetenzElement(Basiskompetenz.K6, () => true)
            };

        /// <summary>
        /// EV offers one fixed occasion, while BBB1 and BBB2 each add "Sonstiger Anlass" after
        /// their deadline text; null when no section flag is set.
        /// </summary>
        public override string[] GetAnlässe()
        {
            if (IsEV)
            {
                return new[]
                {
                    "spätestens 2 Wochen vor Abschluss des Eingangsverfahrens"
                };
            }

            if (IsBBB1)
            {
                return new[]
                {
                    "zum Ende des 1. Jahres Berufsbildungsbereich (spätestens 4 Wochen vor Beendigung)",
                    "Sonstiger Anlass"
                };
            }

            if (IsBBB2)
            {
                return new[]
                {
                    "zum Ende des 2. Jahres Berufsbildungsbereich (spätestens 3 Monate vor Beendigung)",
                    "Sonstiger Anlass"
                };
            }

            return null;
        }
        /// <summary>
        /// Returns the decision proposals for the recognised section, where EV has three, BBB1 six
        /// and BBB2 five options; null when no flag is set.
        /// </summary>
        public override string[] GetEntscheidungsvorschläge()
        {
            if (IsEV)
            {
                return new[]
                {
                  "direkter Übergang in den allgemeinen Arbeitsmarkt mit Unterstützung",
                  "Teilnahme am Berufsbildungsbereich",
                  "Abbruch der Teilnahme",
            };
            }

            if (IsBBB1)
            {
                return new[]
                {
                  "weitere Teilnahme am Berufsbildungsbereich",
                  "Übergang in andere Maßnahme",
                  "Abbruch der Teilnahme",
                  "Durchführung anderer Maßnahme",
                  "Persönliches Gespräch",
                  "Prüfung Tatbestände"
            };
            }

            if (IsBBB2)
            {
                return new[]
                {
                "Beendigung der Teilnahme",
                "Übergang in den Arbeitsbereich",
                "Übergang auf den allgemeinen Arbeitsmarkt",
                "Persönliches Gespräch",
                "Prüfung Tatbestände"
            };
            }

            return null;
        }


        public override void CreateZvFields()
        {
            // The section row has to come first, because every later step reads the flags derived
            // from it.
            var abschnittRow = new ZvAbschnittDisplayRow(zv, 22, 100);
            // Only when an initial section ID was passed does the row get a FillWithEmptyValue
            // delegate, which returns that ID.
            if (InitialAbschnittId.HasValue)
            {
                abschnittRow.FillWithEmptyValue = () => InitialAbschnittId.Value;
            }
            // Loaded synchronously so that abschnittRow.Abschnitt is available at once for setting
            // the flags.
            abschnittRow.LoadSync();
            ZielvereinbarungFields.Add(abschnittRow);
            var abschnitt = abschnittRow.Abschnitt;
            // These three flags are set only here, from the loaded section's code, so every
            // flag-dependent method (titles, occasions, proposals, print flags) returns null or
            // falls through until CreateZvFields has run. No section, or a section code matching
            // none of the three, leaves all flags false.
            IsEV = abschnitt?.Kürzel == EvKürzel;
            IsBBB1 = abschnitt?.Kürzel == BBB1Kürzel;
            IsBBB2 = abschnitt?.Kürzel == BBB2Kürzel;

            ZielvereinbarungFields.Add(new ZvSettingsRow<string>("Bezeichnung", zv, LuvSettings, "Bezeichnung", 22, 100) { });
            // Follow-up agreements that need a predecessor get a row for selecting it. First
            // agreements and start LuVs get an empty header row in the shared predecessor size
            // group instead.
            if (IsFirstZv == false && NeedsPrevZv)
            {
                zv.ZielvereinbarungFields.Add(new ZvSettingsVorgängerRow("Zielvereinbarung für die bisherige Entwicklung", zv, zv._pageViewModel, zv.ID, zv.LuvSettings, "VorgängerID", 22, 100));
            }
            else
            {
                ZielvereinbarungFields.Add(new ZvHeaderRow("", Zielvereinbarung.SharedGroupPrevZV, zv, 22, 100));
            }

            // The planning-step row is built from zv.TvID, and the funding-body goal row follows
            // it.
            ZielvereinbarungFields.Add(new ZvDokuHierarchieRow("Methodisch-didaktischer Planungsschritt", zv, zv.TvID, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bedarfsträger)", zv, LuvInhaltTypen.BedarfstraegerZiel, 22, 100) { });

            // The three phase checks are independent. Each helper runs
            // CreateStartVerlaufAbschlussZvFields, so the rows added differ by section flag, not
            // by LuV phase.
            if (IsStartLuv)
            {
                CreateStartSpecificZvFields();
            }

            if (IsVerlaufLuv)
            {
                CreateVerlaufSpecificZvFields();
            }

            if (IsAbschlussLuv)
            {
                // For a closing LuV, results go to AfterZielvereinbarungFields when any competence
                // row already has a header or applicable competences exist; otherwise they go to
                // the main field list. The check reads KompetenzenFields as it is at this moment.
                if (KompetenzenFields.Any(x => x.Header != null) || AnwendbareKompetenzen.Any())
                {
                    ZielvereinbarungErgebnisFields = AfterZielvereinbarungFields;
                }
                else
                {
                    ZielvereinbarungErgebnisFields = ZielvereinbarungFields;
                }
                CreateAbschlussSpecificZvFields();
            }
        }

        public override void CreateStartSpecificZvFields()
        {
            CreateStartVerlaufAbschlussZvFields();
        }

        public override void CreateVerlaufSpecificZvFields()
        {
            CreateStartVerlaufAbschlussZvFields();
        }

        public override void CreateAbschlussSpecificZvFields()
        {
            CreateStartVerlaufAbschlussZvFields();
        }

        /// <summary>
        /// Clears KompetenzenFields first, so repeated calls rebuild the list instead of adding to
        /// it. The header reads "Ausgangssituation" for a first agreement or a start LuV and
        /// "Entwicklung" in every other case.
        /// </summary>
        public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
        {
            KompetenzenFields.Clear();
            KompetenzenFields.Add(new ZvHeaderRow(IsFirstZv || IsStartLuv ? "Darstellung der individuellen Ausgangssituation" : "Darstellung der individuellen Entwicklung während der Maßnahme (gegenüber der vorherigen LuV)", zv, 22, 100));

            var aufgabenNeu = GetAufgaben();
            // Types with their own competences get one cross-competence task row with a null
            // KompetenzID. If there are no tasks, an empty placeholder row still keeps the
            // SGAufgaben size group.
            if (HatEigeneKompetenzen)
            {
                if (aufgabenNeu.Any())
                {
                    KompetenzenFields.Add(new ZvDoubleRow
                    {
                        Zv = zv,
                        KompetenzID = null,
                        Header = "Kompetenzübergreifende Aufgaben",
                        SharedSizeGroup = "SGAufgaben",
                        Aufgaben = aufgabenNeu.Select(x => x.CreateRow(null, null)).ToArray()
                    });
                }
                else
                {
                    KompetenzenFields.Add(new ZvDoubleRow
                    {
                        Zv = zv,
                        Aufgaben = new List<ZvAufgabenTableRow>(),
                        SharedSizeGroup = "SGAufgaben"
                    });
                }
            }


            // One double row per applicable competence. Its size group is "K" plus the ID, for
            // example "K12", so the assessment and support columns share one layout group.
            foreach (var k in AnwendbareKompetenzen)
            {
                var sharedSizeGroup = $"K{k.ID}";
                var fullHeader = k.Bezeichnung;
                // Only the text before the first Environment.NewLine is used as the short header,
                // so "Teamarbeit" + NewLine + "Details" gives "Teamarbeit". On Windows, NewLine is
                // "\r\n", so a header that contains only "\n" stays whole.
                var shortHeader = fullHeader.Contains(Environment.NewLine)
                    ? fullHeader.Substring(0, fullHeader.IndexOf(Environment.NewLine, StringComparison.Ordinal))
                    : fullHeader;
                // The edit header passes the short header through TrimString with 20 and an
                // ellipsis, behind the prefix "Bearbeiten:".
                var headerWithInfo = $"Bearbeiten: {shortHeader.TrimString(20, "…")}";

                // EnumID is cast to Basiskompetenz only when it is set. Each task row is created
                // with this competence's IDs, and the left column is labelled "Analyse /
                // Einschätzung" only for EV.
                KompetenzenFields.Add(new ZvDoubleRow
                {
                    Zv = zv,
                    KompetenzID = k.ID,
                    KompetenzEnumID = k.EnumID == null ? null : (Basiskompetenz)k.EnumID,
                    Header = shortHeader,
                    KompetenzBezeichnung = fullHeader,
                    EditHeader = headerWithInfo,
                    LeftSide = new ZvFoerderbedarfRow(IsEV ? "Analyse / Einschätzung" : "Einschätzung / Entwicklung", zv, k.ID, k.EnumID, LuvTextTypen.Einschätzung, sharedSizeGroup, 40, 100),
                    RightSide = new ZvFoerderbedarfRow("Unterstützungsbedarf", zv, k.ID, k.EnumID, LuvTextTypen.Unterstützung, sharedSizeGroup, 40, 100),
                    SharedSizeGroup = sharedSizeGroup,
                    Aufgaben = aufgabenNeu.Select(x => x.CreateRow(k.ID, k.EnumID)).ToList()
                });
            }

        }
        /// <summary>
        /// This order type adds no extra result fields.
        /// </summary>
        public override void CreateErgebnisFields()
        {
        }
        /// <summary>
        /// Runs the base preparation, then copies the three section flags onto the print model so
        /// that printing can tell EV, BBB1 and BBB2 apart.
        /// </summary>
        public override Task PreparePrintDataAsync(ZvPrintModel printObject)
        {
            base.PreparePrintDataAsync(printObject);

            printObject.IstIrMovEV = IsEV;
            printObject.IstIrMovBBB1 = IsBBB1;
            printObject.IstIrMovBBB2 = IsBBB2;

            return Task.CompletedTask;
        }


        #region Type-Spezifische Methoden
        /// <summary>
        /// Shared builder for all LuV phases. It adds three content rows and the period row to the
        /// main list, and adds the trial and explanation rows, the section questions and the
        /// planning question to AfterZielvereinbarungFields, in that order.
        /// </summary>
        public void CreateStartVerlaufAbschlussZvFields()
        {

            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Foerderbedarf, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.BildungstraegerZiel, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.Notiz, 22, 100));
            
            // The period row is created once per agreement and reused, and the change handler is
            // attached only when it is created. Later calls therefore add the existing row again
            // without subscribing a second time.
            if (zv.ZeitraumRow == null)
            {
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22, 100);
                zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                zv.ZeitraumRow.LoadAsync();
            }
            ZielvereinbarungFields.Add(zv.ZeitraumRow);



            // EV uses its own wording for the trial and explanation headers; BBB1, BBB2 and
            // unrecognised sections get the general labels.
            var praktErprobHeader = IsEV ? "Aussagen zum erarbeiteten Tätigkeitsprofil (erprobte Berufsfelder)" : "Praktische / betriebliche Erprobungen";
            AfterZielvereinbarungFields.Add(new ZvInhaltRow(praktErprobHeader, zv, LuvInhaltTypen.PraktischeErprobung, 80, 100));
            var ergänzendeErläuterungenHeader = IsEV ? "Sonstige Erläuterungen" : "Ergänzende Erläuterungen";
            AfterZielvereinbarungFields.Add(new ZvInhaltRow(ergänzendeErläuterungenHeader, zv, LuvInhaltTypen.Ergänzungstext, 80, 100));

            // At most one section block is added, and none when no flag is set. The blocks sit
            // between the explanation rows and the final planning question.
            if (IsEV) CreateEvSpecificFields();
            else if (IsBBB1) CreateBbb1SpecificFields();
            else if (IsBBB2) CreateBbb2SpecificFields();

            var erläuterungRow = new ZvInhaltRow("Erläuterung", zv, LuvInhaltTypen.WeiterePlanungErläuterung, 100, 100);
            // The explanation row is passed only in the second row list of the switch; the first
            // list is empty.
            var weitereplanungRow = new ZvYesNoSwitchInhaltRow("Entspricht die weitere Planung den Wünschen des Tn?", zv, LuvInhaltTypen.WeiterePlanung, Array.Empty<ZvRowBase>(), [erläuterungRow], 22, 100);

            AfterZielvereinbarungFields.Add(weitereplanungRow);
        }

        /// <summary>
        /// EV asks whether a direct move to the general labour market is possible and whether the
        /// vocational training section is suitable. The two teilnahme explanations share the
        /// TeilnahmeAlternativeErläuterung content type, one in each row list of the switch.
        /// </summary>
        private void CreateEvSpecificFields()
        {
            var erläuterungRow = new ZvInhaltRow("Erläuterung, warum kein Übergang möglich ist", zv, LuvInhaltTypen.ÜbergangAlternativeErläuterung, 100, 100);
            var übergangMöglichRow = new ZvYesNoSwitchInhaltRow("Ist ein direkter Übergang in den allgemeinen Arbeitsmarkt mit Unterstützung (z.B. Budget für Ausbildung) möglich?", zv, LuvInhaltTypen.Übergang, Array.Empty<ZvRowBase>(), [erläuterungRow], 22, 100);
            AfterZielvereinbarungFields.Add(übergangMöglichRow);

            var erläuterung2Row = new ZvInhaltRow("Kann diese in betrieblicher Form durchgeführt werden oder bestehen Gründe, welche eine berufliche Bildung in betrieblicher Form nicht/noch nicht zulassen", zv, LuvInhaltTypen.TeilnahmeAlternativeErläuterung, 100, 100);
            var erläuterung3Row = new ZvInhaltRow("Erläuterung und Empfehlung möglicher Alternativen", zv, LuvInhaltTypen.TeilnahmeAlternativeErläuterung, 100, 100);
            var teilnahmeMöglichRow = new ZvYesNoSwitchInhaltRow("Ist die Teilnahme am Berufsbildungsbereich die geeignete Maßnahme?", zv, LuvInhaltTypen.Teilnahme, [erläuterung2Row], [erläuterung3Row], 22, 100);
            AfterZielvereinbarungFields.Add(teilnahmeMöglichRow);
        }

        /// <summary>
        /// BBB1 passes the same justification row in both lists of the first switch, so that row is
        /// attached in either case. The second question places its justification only in the first
        /// list.
        /// </summary>
        private void CreateBbb1SpecificFields()
        {
            var erläuterung1Row = new ZvInhaltRow("Begründung, auch zur Frage nach einer möglichen betrieblichen Form der beruflichen Bildung", zv, LuvInhaltTypen.ÜbergangAlternativeErläuterung, 100, 100);
            var übergangMöglichRow = new ZvYesNoSwitchInhaltRow("Ist die weitere Teilnahme am Berufsbildungsbereich die geeignete Maßnahme?", zv, LuvInhaltTypen.Übergang, [erläuterung1Row], [erläuterung1Row], 22, 100);
            AfterZielvereinbarungFields.Add(übergangMöglichRow);

            var erläuterung2Row = new ZvInhaltRow("Begründung", zv, LuvInhaltTypen.TeilnahmeAlternativeErläuterung, 100, 100);
            var teilnahmeMöglichRow = new ZvYesNoSwitchInhaltRow("Sind andere Maßnahmen geeignet oder erforderlich?", zv, LuvInhaltTypen.Teilnahme, [erläuterung2Row], Array.Empty<ZvRowBase>(), 22, 100);
            AfterZielvereinbarungFields.Add(teilnahmeMöglichRow);
        }

        /// <summary>
        /// BBB2 asks about moving to the general labour market, with the explanation only in the
        /// first list. It then asks about moving to the work area, with the same explanation row in
        /// both lists.
        /// </summary>
        private void CreateBbb2SpecificFields()
        {
            var erläuterung1Row = new ZvInhaltRow("Erläuterung, falls hierfür weiterer Unterstützungsbedarf besteht", zv, LuvInhaltTypen.ÜbergangAlternativeErläuterung, 100, 100);
            var übergangMöglichRow = new ZvYesNoSwitchInhaltRow("Ist der Übergang auf den allgemeinen Arbeitsmarkt möglich?", zv, LuvInhaltTypen.Übergang, [erläuterung1Row], Array.Empty<ZvRowBase>(), 22, 100);
            AfterZielvereinbarungFields.Add(übergangMöglichRow);

            var erläuterung2Row = new ZvInhaltRow("Begründung und Erläuterung der perspektivischen Möglichkeiten", zv, LuvInhaltTypen.TeilnahmeAlternativeErläuterung, 100, 100);
            var betriebsbasiertEMöglichRow = new ZvYesNoSwitchInhaltRow("Ist der Übergang in den Arbeitsbereich (aktuell) die geeignete Möglichkeit für eine Teilhabe am Arbeitsleben?", zv, LuvInhaltTypen.Teilnahme, [erläuterung2Row], [erläuterung2Row], 22, 100);
            AfterZielvereinbarungFields.Add(betriebsbasiertEMöglichRow);
        }


        #endregion Type-Spezifische Methoden
    }
}
