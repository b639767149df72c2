/*
 * Collects the data for one participant's LBR submission, checks it, writes it as an LBRFORM XML
 * document into a document library, sends it, and records the result on each covered entry. The
 * bindable properties hold the sender, contact person, pension carrier, participant and measure
 * data. Leistungen holds single entries and CombinedLeistungen holds grouped ones, and
 * CombineLeistungen decides which list is shown and sent. Callers run ValidateToSendLbr first,
 * because it asks the user through dialogs, and then SendLbrAsync, which checks the carrier again,
 * stores the XML, sends it and writes the status back to the entries and the stored document. The
 * static Library is shared by all instances and is created on the first send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using seltania.controlsWPF;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Doku.Leistungserfassung.LBR;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Ctx;
using Priletra.life.Enumerations;
using static Priletra.life.Extra.LbrService;
using Raldero.Types.Enums;
using Ql.XRepo.Extra.extra13.LBR;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    /// <summary>
    /// View model for the LBR send dialog. Setters raise change notifications for their own
    /// property and for any derived property, such as SenderID, RVTrägerBezeichnung, IsDRVBund or
    /// ShowTätigkeitwarnung, so the bound view stays consistent.
    /// </summary>
    public class LbrSendViewModel : ViewModelBase {
        /// <summary>
        /// The way the measure is carried out. The Display description is the text shown to the
        /// user, and the IsInLbrSchema attribute gives the DF schema value that SendLbrAsync writes
        /// into the form.
        /// </summary>
        public enum Leistungsdurchführung
        {
            [Display(Description = "1 - internatsmäßig (stationär)")]
            [IsInLbrSchemaAttribute(DFType.Item1, "internatsmäßig (stationär)")]
            Internat = 1,
            [Display(Description = "2 - Unterbringung am Ausbildungsort. Verpflegung in Reha-Einrichtung (stationär)")]
            [IsInLbrSchemaAttribute(DFType.Item2, "Unterbringung am Ausbildungsort. Verpflegung in Reha-Einrichtung (stationär)")]
            AusbildungsortReha = 2,
            [Display(Description = "3 - Unterbringung am Ausbildungsort. Selbstverpflegung - Träger (DRV) (stationär)")]
            [IsInLbrSchemaAttribute(DFType.Item3, "Unterbringung am Ausbildungsort. Selbstverpflegung - Träger (DRV) (stationär)")]
            AusbildungsortTräger = 3,
            [Display(Description = "4 - Unterbringung am Wohnort. Verpflegung in der Reha-Einrichtung (ambulant)")]
            [IsInLbrSchemaAttribute(DFType.Item4, "Unterbringung am Wohnort. Verpflegung in der Reha-Einrichtung (ambulant)")]
            WohnortReha = 4,
            [Display(Description = "5 - Unterbringung am Wohnort und Selbstverpflegung. (ambulant)")]
            [IsInLbrSchemaAttribute(DFType.Item5, "Unterbringung am Wohnort und Selbstverpflegung. (ambulant)")]
            WohnortTräger = 5,
            [Display(Description = "6 - Unterbringung am Ausbildungsort. Verpflegung Selbstzahler (ambulant)")]
            [IsInLbrSchemaAttribute(DFType.Item6, "Unterbringung am Ausbildungsort. Verpflegung Selbstzahler (ambulant)")]
            AusbildungsortSelbstzahler = 6
        }
        
        /// <summary>
        /// The result of the measure. The numeric values are not the schema codes: SendLbrAsync
        /// reads the EW schema item from the attribute, so the order and gaps of the numbers here
        /// do not affect what is sent. The field's default of 0 is KeineAngabe, which maps to
        /// EWType.Item0.
        /// </summary>
        public enum ErgebnisLeistung
        {
            [Display(Description = "keine Angaben")]
            [IsInLbrSchemaAttribute(EWType.Item0, "keine Angaben")]
            KeineAngabe = 0,
            [Display(Description = "Prüfung nicht bestanden")]
            [IsInLbrSchemaAttribute(EWType.Item1, "Prüfung nicht bestanden")]
            NichtBestanden = 5,
            [Display(Description = "mit Erfolg abgeschlossen (staatlich anerkannt)")]
            [IsInLbrSchemaAttribute(EWType.Item2, "mit Erfolg abgeschlossen (staatlich anerkannt)")]
            MitErfolgAnerkannt = 10,
            [Display(Description = "mit Erfolg abgeschlossen (Zeugnis der Ausbildungsstätte oder Leistung ohne Prüfung und Zeugnis)")]
            [IsInLbrSchemaAttribute(EWType.Item3, "mit Erfolg abgeschlossen (Zeugnis der Ausbildungsstätte oder Leistung ohne Prüfung und Zeugnis)")]
            MitErfolg = 20,
            [Display(Description = "Abbruch durch den Versicherten wegen Aufnahme einer regulären Beschäftigung")]
            [IsInLbrSchemaAttribute(EWType.Item4, "Abbruch durch den Versicherten wegen Aufnahme einer regulären Beschäftigung")]
            AbbruchTnBeschäftigung = 30,
            [Display(Description = "Abbruch durch den Versicherten vorwiegend aus leistungsmäßigen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item5, "Abbruch durch den Versicherten vorwiegend aus leistungsmäßigen Gründen")]
            AbbruchTnLeistung = 40,
            [Display(Description = "Abbruch durch den Versicherten vorwiegend aus gesundheitlichen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item6, "Abbruch durch den Versicherten vorwiegend aus gesundheitlichen Gründen")]
            AbbruchTnGesundheit = 50,
            [Display(Description = "Abbruch durch den Versicherten vorwiegend aus wirtschaftlichen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item7, "Abbruch durch den Versicherten vorwiegend aus wirtschaftlichen Gründen")]
            AbbruchTnWirtschaftlich = 60,
            [Display(Description = "Abbruch durch den Versicherten vorwiegend aus persönlichen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item8, "Abbruch durch den Versicherten vorwiegend aus persönlichen Gründen")]
            AbbruchTnPersönlich = 70,
            [Display(Description = "Abbruch durch den Versicherten vorwiegend aus sonstigen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item9, "Abbruch durch den Versicherten vorwiegend aus sonstigen Gründen")]
            AbbruchTnSonstig = 90,
            /// <summary>
            /// Example of numbers and schema items not matching: this value is 45 but maps to
            /// EWType.Item10, while AbbruchTnLeistung is 40 and maps to Item5.
            /// </summary>
            [Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus leistungsmäßigen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item10, "Abbruch durch den Versicherungsträger vorwiegend aus leistungsmäßigen Gründen")]
            AbbruchTrägerLeistung = 45,
            [Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus disziplinarischen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item11, "Abbruch durch den Versicherungsträger vorwiegend aus disziplinarischen Gründen")]
            AbbruchTrägerDisziplin = 85,
            [Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus sonstigen Gründen")]
            [IsInLbrSchemaAttribute(EWType.Item12, "Abbruch durch den Versicherungsträger vorwiegend aus sonstigen Gründen")]
            AbbruchTrägerSonstig = 95
        }
        
        /// <summary>
        /// Pension carrier area numbers. GroupName in the Display attribute drives IsTrägerDRVBund
        /// and IsTrägerDRVKnappschaft. Only members with an IsInLbrSchema attribute can be sent:
        /// SendLbrAsync throws and ValidateToSendLbr warns for the others, such as
        /// DRV_Mitteldeutschland_T (3) or DRV_Bund_Hessen (52).
        /// </summary>
        public enum RV_Träger {
            [Display(Description = "02 - DRV Nord (Mecklenburg-Vorpommern)")]
            [IsInLbrSchemaAttribute(BRNRADType.Item02,"DRV Nord")]
            DRV_Nord_MV = 2,
            [Display(Description = "03 - DRV Mitteldeutschland (Thüringen)")]
            DRV_Mitteldeutschland_T = 3,
            [Display(Description = "04 - DRV Berlin-Brandenburg (Brandenburg)")]
            DRV_BerlinBrandenburg_Br = 4,
            [Display(Description = "08 - DRV Mitteldeutschland (Sachsen-Anhalt)")]
            DRV_Mitteldeutschland_SA = 8,
            [Display(Description = "09 - DRV Mitteldeutschland (Sachsen)")]
            [IsInLbrSchemaAttribute(BRNRADType.Item09,"DRV Mitteldeutschland")]
            DRV_Mitteldeutschland_S = 9,
            [Display(Description = "10 - DRV Braunschweig-Hannover (Hannover)")]
            [IsInLbrSchemaAttribute(BRNRADType.Item10,"DRV Braunschweig-Hannover")]
            DRV_Braunschweig_Hannover_H = 10,
            [Display(Description = "11 - DRV Westfalen")]
            [IsInLbrSchemaAttribute(BRNRADType.Item11,"DRV Westfalen")]
            DRV_Westfalen = 11,
            [Display(Description = "12 - DRV Hessen")]
            [IsInLbrSchemaAttribute(BRNRADType.Item12,"DRV Hessen")]
            DRV_Hessen = 12,
            [Display(Description = "13 - DRV Rheinland (Rheinprovinz)")]
            [IsInLbrSchemaAttribute(BRNRADType.Item13,"DRV Rheinland")]
            DRV_Rheinland = 13,
            [Display(Description = "14 - DRV Bayern Süd (Oberbayern)")]
            DRV_Bayern_Süd = 14,
            [Display(Description = "15 - DRV Niederbayern-Oberpfalz")]
            [IsInLbrSchemaAttribute(BRNRADType.Item15,"DRV Bayern Süd")]
            DRV_Bayern = 15,
            [Display(Description = "16 - DRV Rheinland-Pfalz")]
            [IsInLbrSchemaAttribute(BRNRADType.Item16,"DRV Rheinland-Pfalz")]
            DRV_Rheinland_Pfalz = 16,
            [Display(Description = "17 - DRV Saarland")]
            [IsInLbrSchemaAttribute(BRNRADType.Item17,"DRV Saarland")]
            DRV_Saarland = 17,
            [Display(Description = "18 - DRV Nordbayern (Ober- und Mittelfranken)")]
            [IsInLbrSchemaAttribute(BRNRADType.Item18,"DRV Nordbayern")]
            DRV_Nordbayern_O = 18,
            [Display(Description = "19 - DRV Nord (Hamburg)")]
            DRV_Nord_H = 19,
            [Display(Description = "20 - DRV Nordbayern (Unterfranken)")]
            DRV_Nordbayern_U = 20,
            [Display(Description = "21 - DRV Schwaben")]
            [IsInLbrSchemaAttribute(BRNRADType.Item21,"DRV Schwaben")]
            DRV_Schwaben = 21,
            [Display(Description = "23 - DRV Baden-Württemberg (Württemberg)")]
            DRV_Baden_Württemberg_W = 23,
            [Display(Description = "24 - DRV Baden-Württemberg (Baden)")]
            [IsInLbrSchemaAttribute(BRNRADType.Item24,"DRV Baden-Württemberg")]
            DRV_Baden_Württemberg_B = 24,
            [Display(Description = "25 - DRV Berlin-Brandenburg (Berlin)")]
            [IsInLbrSchemaAttribute(BRNRADType.Item25,"DRV Berlin-Brandenburg")]
            DRV_Berlin_Brandenburg_Be = 25,
            [Display(Description = "26 - DRV Nord (Schleswig-Holstein)")]
            DRV_Nord_SH = 26,
            [Display(Description = "28 - DRV Oldenburg-Bremen")]
            [IsInLbrSchemaAttribute(BRNRADType.Item28,"DRV Oldenburg-Bremen")]
            DRV_Oldenburg_Bremen = 28,
            [Display(Description = "29 - DRV Braunschweig-Hannover (Braunschweig)")]
            DRV_Braunschweig_Hannover_B = 29,

            [Display(Description = "38 - DRV Knappschaft-Bahn-See (Wirtschaftsbereich Bahn)", GroupName = "DRV Knappschaft-Bahn-See")]
            DRV_Knappschaft_Bahn_See_B = 38,
            [Display(Description = "39 - DRV Knappschaft-Bahn-See (Wirtschaftsbereich Seefahrt)", GroupName = "DRV Knappschaft-Bahn-See")]
            DRV_Knappschaft_Bahn_See_S = 39,


            [Display(Description = "40 - Zentrale Zulagenstelle für Altersvermögen (Zulagennummer nach § 90 I 2 EStG)", GroupName = "Zentrale Zulagenstelle für Altersvermögen")]
            ZZf_Altersvermögen = 40,


            [Display(Description = "42 - DRV Bund (Mecklenburg-Vorpommern)", GroupName = "DRV Bund")]
            DRV_Bund_Mecklenburg_Vorpommern = 42,
            [Display(Description = "43 - DRV Bund (Thüringen)", GroupName = "DRV Bund")]
            DRV_Bund_Thüringen = 43,
            [Display(Description = "44 - DRV Bund (Brandenburg)", GroupName = "DRV Bund")]
            DRV_Bund_Brandenburg = 44,
            [Display(Description = "48 - DRV Bund (Sachsen-Anhalt)", GroupName = "DRV Bund")]
            DRV_Bund_Sachsen_Anhalt = 48,
            [Display(Description = "49 - DRV Bund (Sachsen)", GroupName = "DRV Bund")]
            DRV_Bund_Sachsen = 49,
            [Display(Description = "50 - DRV Bund (Hannover)", GroupName = "DRV Bund")]
            DRV_Bund_Hannover = 50,
            [Display(Description = "51 - DRV Bund (Westfalen)", GroupName = "DRV Bund")]
            DRV_Bund_Westfalen = 51,
            [Display(Description = "52 - DRV Bund (Hessen)", GroupName = "DRV Bund")]
            DRV_Bund_Hessen = 52,
            [Display(Description = "53 - DRV Bund (Rheinprovinz)", GroupName = "DRV Bund")]
            DRV_Bund_Rheinprovinz = 53,
            [Display(Description = "54 - DRV Bund (Oberbayern)", GroupName = "DRV Bund")]
            DRV_Bund_Bayern_Süd = 54,
            [Display(Description = "55 - DRV Bund (Niederbayern-Oberpfalz)", GroupName = "DRV Bund")]
            DRV_Bund_Bayern = 55,
            [Display(Description = "56 - DRV Bund (Rheinland-Pfalz)", GroupName = "DRV Bund")]
            DRV_Bund_Rheinland_Pfalz = 56,
            [Display(Description = "57 - DRV Bund (Saarland)", GroupName = "DRV Bund")]
            DRV_Bund_Saarland = 57,
            [Display(Description = "58 - DRV Bund (Ober- und Mittelfranken)", GroupName = "DRV Bund")]
            DRV_Bund_Ober_Mittelfranken = 58,
            [Display(Description = "59 - DRV Bund (Hamburg)", GroupName = "DRV Bund")]
            DRV_Bund_Hamburg = 59,
            [Display(Description = "60 - DRV Bund (Unterfranken)", GroupName = "DRV Bund")]
            DRV_Bund_Unterfranken = 60,
            [Display(Description = "61 - DRV Bund (Schwaben)", GroupName = "DRV Bund")]
            DRV_Bund_Schwaben = 61,
            [Display(Description = "63 - DRV Bund (Württemberg)", GroupName = "DRV Bund")]
            DRV_Bund_Württemberg = 63,
            [Display(Description = "64 - DRV Bund (Baden)", GroupName = "DRV Bund")]
            DRV_Bund_Baden = 64,
            [Display(Description = "65 - DRV Bund (Berlin)", GroupName = "DRV Bund")]
            DRV_Bund_Berlin = 65,
            [Display(Description = "66 - DRV Bund (Schleswig-Holstein)", GroupName = "DRV Bund")]
            DRV_Bund_Schleswig_Holstein = 66,
            [Display(Description = "68 - DRV Bund (Oldenburg-Bremen)", GroupName = "DRV Bund")]
            DRV_Bund_Oldenburg_Bremen = 68,
            [Display(Description = "69 - DRV Bund (Braunschweig)", GroupName = "DRV Bund")]
            DRV_Bund_Braunschweig = 69,
            [Display(Description = "70 - DRV Bund (nur für LBR)", GroupName = "DRV Bund")]
            [IsInLbrSchemaAttribute(BRNRADType.Item70,"DRV Bund")]
            DRV_Bund = 70,

            [Display(Description = "78 - DRV Knappschaft-Bahn-See Bund (Wirtschaftsbereich Bahn)", GroupName = "DRV Knappschaft-Bahn-See Bund")]
            DRV_Bund_Knappschaft_Bahn = 78,
            [Display(Description = "79 - DRV Knappschaft-Bahn-See Bund (Wirtschaftsbereich Seefahrt)", GroupName = "DRV Knappschaft-Bahn-See Bund")]
            DRV_Bund_Knappschaft_See = 79,

            [Display(Description = "80 - DRV Knappschaft-Bahn-See (Berlin, Bremen, Hamburg, Niedersachsen, Westfahlen und Schleswig-Holstein)", GroupName = "DRV Knappschaft-Bahn-See")]
            [IsInLbrSchemaAttribute(BRNRADType.Item80,"DRV Knappschaft-Bahn-See")]
            DRV_Knappschaft_Bahn_See_Nord = 80,
            [Display(Description = "81 - DRV Knappschaft-Bahn-See (Hessen und Reihnprovinz)", GroupName = "DRV Knappschaft-Bahn-See")]
            DRV_Knappschaft_Bahn_See_West = 81,
            [Display(Description = "82 - DRV Knappschaft-Bahn-See (Baden-Württemberg, Bayern, Reinland-Pfalz und Saarland)", GroupName = "DRV Knappschaft-Bahn-See")]
            DRV_Knappschaft_Bahn_See_Süd = 82,
            [Display(Description = "89 - DRV Knappschaft-Bahn-See (Brandenburg, Mecklenburg-Vorpommern, Sachsen-Anhalt, Sachsen und Thüringen)", GroupName = "DRV Knappschaft-Bahn-See")]
            DRV_Knappschaft_Bahn_See_Ost = 89
        };

        /// <summary>
        /// Builds the delete command. It takes either a single entry or a combined entry, and the
        /// command is only allowed while more than one single entry exists, so the last one cannot
        /// be deleted.
        /// </summary>
        public LbrSendViewModel() {
            DelLeistung = new ConditionCommand(param =>
            {
                // Removing a single entry also takes it out of the group that contains it. A group
                // left empty is dropped as well, and MustCombine is re-announced because the
                // single count may have fallen back to the limit.
                if (param is LbrLeistungPersonViewModel)
                {
                    Leistungen.Remove((LbrLeistungPersonViewModel)param);
                    var Combined = CombinedLeistungen.FirstOrDefault(x => x.EinzelLeistungen.Contains((LbrLeistungPersonViewModel)param));
                    if (Combined != null)
                    {
                        Combined.Remove((LbrLeistungPersonViewModel)param);
                        if (!Combined.EinzelLeistungen.Any())
                            CombinedLeistungen.Remove(Combined);
                        Changed(nameof(MustCombine));
                    }
                }
                else if (param is LbrCombinedLeistungViewModel)
                {
                    // Removing a group also removes all of its member entries from Leistungen, so
                    // the two lists keep the same content.
                    CombinedLeistungen.Remove((LbrCombinedLeistungViewModel)param);
                    foreach (var lbrLeistungPersonViewModel in ((LbrCombinedLeistungViewModel)param).EinzelLeistungen)
                    {
                        Leistungen.Remove(lbrLeistungPersonViewModel);
                    }
                    Changed(nameof(MustCombine));
                }
            }).AddCondition(new BooleanCondition<LbrSendViewModel>(this, (x, param) => x.Leistungen.Count > 1));
        }

        private string _Institution;
        private int _APID;
        private string _APName;
        private string _APAnrede;
        private string _APTelefon;
        private string _APFax;
        private string _APEMail;
        /// <summary>
        /// Nullable because a participant may have no area number set. The null case is rejected
        /// both in ValidateToSendLbr and in SendLbrAsync.
        /// </summary>
        private RV_Träger? _RVTräger;
        /// <summary>
        /// Cached result of IsTrägerDRVBund, refreshed only by the RVTräger setter.
        /// </summary>
        private bool _IsDRVBund;
        private DateTime _Datum;
        public int TnID;
        private string _TnName;
        private string _TnVorname;
        private string _TnVersNr;
        private TätigkeitType _Tätigkeit;
        private string _ATAD;
        private string _MSNR;
        private string _MsnrDisplayValue;
        private string _MSSC;
        private ZeitraumType _Zeitraum;
        private Leistungsdurchführung _DF;
        private ErgebnisLeistung _EW;

        /// <summary>
        /// Passed to SendLBRFormular as the sender ID. A null Institution becomes an empty string
        /// here, while the form's IknrAbsender gets Institution as it is.
        /// </summary>
        public string SenderID => Institution ?? "";

        /// <summary>
        /// Both visibilities read the client setting on every access. They are not announced on
        /// change, so the view only picks up a new setting when it reads them again.
        /// </summary>
        public Visibility IsInTestModeVisibility => App.ClientDbSettings.EnableLbrTestEnvironment ? Visibility.Visible : Visibility.Collapsed;

        public Visibility IsInProductionModeVisibility => !App.ClientDbSettings.EnableLbrTestEnvironment ? Visibility.Visible : Visibility.Collapsed;

        public bool HasAgreed {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string Institution {
            get => _Institution;
            set {
                _Institution = value;
                Changed(nameof(SenderID));
                Changed(nameof(Institution));
            }
        }

        /// <summary>
        /// Each read writes a value built from the active mandant's Firmenname into the LBRAbsender
        /// client setting and returns that setting. SendLbrAsync reads it through this getter and
        /// trims it to 30 characters.
        /// </summary>
        public string Absender {
            get
            {
                App.ClientDbSettings.LBRAbsender = MainModule.ActMandant.Firmenname.ToString(" ");
                return App.ClientDbSettings.LBRAbsender;
            }
            set {
                App.ClientDbSettings.LBRAbsender = value;
                Changed(nameof(Absender));
            }
        }

        public int APID {
            get => _APID;
            set {
                _APID = value;
                Changed(nameof(APID));
            }
        }

        public string APName {
            get => _APName;
            set {
                _APName = value;
                Changed(nameof(APName));
            }
        }

        public string APAnrede {
            get => _APAnrede;
            set {
                _APAnrede = value;
                Changed(nameof(APAnrede));
            }
        }

        public string APTelefon {
            get => _APTelefon;
            set {
                _APTelefon = value;
                Changed(nameof(APTelefon));
            }
        }

        public string APFax {
            get => _APFax;
            set {
                _APFax = value;
                Changed(nameof(APFax));
            }
        }

        public string APEMail {
            get => _APEMail;
            set {
                _APEMail = value;
                Changed(nameof(APEMail));
            }
        }

        /// <summary>
        /// Looks up the member's Display attribute by reflection and tests its GroupName. For
        /// example, DRV_Bund_Hessen (group "DRV Bund") and DRV_Bund_Knappschaft_Bahn (group "DRV
        /// Knappschaft-Bahn-See Bund") give true, while DRV_Hessen has no GroupName, so the null
        /// lookup result is not in the list and gives false.
        /// </summary>
        public static bool IsTrägerDRVBund(RV_Träger Träger)
        {
            return new[]{"DRV Bund","DRV Knappschaft-Bahn-See Bund"}.Contains(((DisplayAttribute)Attribute.GetCustomAttribute(typeof(RV_Träger).GetField(Träger.ToString()), typeof(DisplayAttribute)))?.GroupName);
        }

        /// <summary>
        /// Same reflection lookup as IsTrägerDRVBund. The "Knappschaft-Bahn-See Bund" group counts
        /// for both methods, so DRV_Bund_Knappschaft_See (79) is true in each, while
        /// DRV_Knappschaft_Bahn_See_Nord (80) is true only here.
        /// </summary>
        public static bool IsTrägerDRVKnappschaft(RV_Träger Träger) {
            return new[] { "DRV Knappschaft-Bahn-See", "DRV Knappschaft-Bahn-See Bund" }.Contains(((DisplayAttribute)Attribute.GetCustomAttribute(typeof(RV_Träger).GetField(Träger.ToString()), typeof(DisplayAttribute)))?.GroupName);
        }

        public string RVTrägerBezeichnung => RVTräger.HasValue ? RVTräger.Value.GetEnumDescription() : string.Empty;

        /// <summary>
        /// Setting the carrier also recomputes the cached DRV-Bund flag before the notifications go
        /// out, so bindings on IsDRVBund read the new value.
        /// </summary>
        public RV_Träger? RVTräger {
            get => _RVTräger;
            set {
                _RVTräger = value;
                // A null carrier always counts as not DRV Bund.
                _IsDRVBund = value.HasValue && IsTrägerDRVBund(value.Value);
                Changed(nameof(RVTräger));
                Changed(nameof(RVTrägerBezeichnung));
                Changed(nameof(IsDRVBund));
            }
        }

        public bool IsDRVBund => _IsDRVBund;

        public DateTime Datum {
            get => _Datum;
            set {
                _Datum = value;
                Changed(nameof(Datum));
            }
        }

        public string TnName {
            get => _TnName;
            set {
                _TnName = value;
                Changed(nameof(TnName));
            }
        }

        public string TnVorname {
            get => _TnVorname;
            set {
                _TnVorname = value;
                Changed(nameof(TnVorname));
            }
        }

        public string TnVersNr {
            get => _TnVersNr;
            set {
                _TnVersNr = value;
                Changed(nameof(TnVersNr));
            }
        }

        public TätigkeitType Tätigkeit
        {
            get => _Tätigkeit;
            set
            {
                _Tätigkeit = value;
                Changed(nameof(Tätigkeit));
                Changed(nameof(ShowTätigkeitwarnung));
            }
        }

        /// <summary>
        /// A key ending in "99" means no warning. A null key also shows no warning, here and in
        /// ValidateToSendLbr.
        /// </summary>
        public bool ShowTätigkeitwarnung => !(Tätigkeit.Schlüssel?.EndsWith("99") ?? true);

        public string ATAD {
            get => _ATAD;
            set {
                _ATAD = value;
                Changed(nameof(ATAD));
            }
        }

        /// <summary>
        /// The equality check stops ProcessMSNR from running again when the same text is set twice.
        /// The stored value can differ from the value set, because ProcessMSNR may replace it.
        /// </summary>
        public string MSNR {
            get => _MSNR;
            set {
                if (_MSNR == value) return;
                _MSNR = value;
                // ProcessMSNR runs before the MSNR notification, so bindings read the replaced
                // value and not the raw input.
                ProcessMSNR();
                Changed(nameof(MSNR));
            }
        }

        /// <summary>
        /// Holds the measure number as it was entered, but only when ProcessMSNR had to replace it.
        /// Otherwise it is null.
        /// </summary>
        public string MsnrOriginalValue {
            get => _MsnrDisplayValue;
            set {
                _MsnrDisplayValue = value;
                Changed(nameof(MsnrOriginalValue));
            }
        }

        /// <summary>
        /// Shows the original-value hint only when a replaced input exists and differs from the
        /// current number. For example, input "abc" stores "abc" here and "600" in MSNR, so the
        /// hint is visible.
        /// </summary>
        public Visibility MsnrDisplayVisibility => (MsnrOriginalValue != null && MSNR != MsnrOriginalValue).ToVisibility();
        /// <summary>
        /// Accepts only whole numbers from 600 to 690. Anything else, including null or "700", is
        /// kept in MsnrOriginalValue and the field is set to "600" without going through the
        /// setter. A null input therefore leaves MsnrOriginalValue null, so no hint is shown even
        /// though MSNR becomes "600".
        /// </summary>
        private void ProcessMSNR() {
            int maßnahme;
            // For example, "650" parses and lies in range, so the number stays "650" and any
            // earlier original value is cleared.
            if (int.TryParse(MSNR, out maßnahme) && maßnahme >= 600 && maßnahme <= 690) {
                MsnrOriginalValue = null;
            }
            else {
                MsnrOriginalValue = MSNR;
                _MSNR = "600";
            }
            Changed(nameof(MsnrDisplayVisibility));
        }
        
        public string MSSC {
            get => _MSSC;
            set {
                _MSSC = value;
                Changed(nameof(MSSC));
            }
        }

        public ZeitraumType Zeitraum {
            get => _Zeitraum;
            set {
                _Zeitraum = value;
                Changed(nameof(Zeitraum));
            }
        }

        /// <summary>
        /// DFBezeichnung and EWBezeichnung use the Display description of the current value. They
        /// are not announced from the DF and EW setters.
        /// </summary>
        public string DFBezeichnung => DF.GetEnumDescription();

        public Leistungsdurchführung DF {
            get => _DF;
            set {
                _DF = value;
                Changed(nameof(DF));
            }
        }

        public string EWBezeichnung => EW.GetEnumDescription();

        public ErgebnisLeistung EW {
            get => _EW;
            set {
                _EW = value;
                Changed(nameof(EW));
            }
        }


        /// <summary>
        /// Grouped entries. When combining is on, their FullLbrCode values are what gets sent,
        /// capped at DRV_MAX_EINTRÄGE.
        /// </summary>
        public ObservableCollection<LbrCombinedLeistungViewModel> CombinedLeistungen { get; private set; } = new ObservableCollection<LbrCombinedLeistungViewModel>();
        /// <summary>
        /// All single entries of the participant. Their count decides MustCombine, and the delete
        /// command needs more than one of them.
        /// </summary>
        public ObservableCollection<LbrLeistungPersonViewModel> Leistungen { get; private set; } = new ObservableCollection<LbrLeistungPersonViewModel>();

        public ConditionCommand DelLeistung { get; set; }

        private bool _CombineLeistungen;
        /// <summary>
        /// The largest number of entries the form may carry. Beyond it, combining is forced and
        /// only the first 100 groups are sent.
        /// </summary>
        public const int DRV_MAX_EINTRÄGE = 100;
        [Serializable]
        public class RV_Exception : Exception
        {
            public RV_Exception(string Message)
                : base(Message)
            {
            }
        }
        /// <summary>
        /// The getter and setter both OR in MustCombine, so combining cannot be switched off while
        /// more than 100 single entries exist. For example, with 101 entries, setting false still
        /// stores and returns true.
        /// </summary>
        public bool CombineLeistungen {
            get => _CombineLeistungen || MustCombine;
            set {
                _CombineLeistungen = value || MustCombine;
                Changed(nameof(CombineLeistungen));
                // LeistungenList depends on this flag, so it is announced here for the bound list
                // to switch sources.
                Changed(nameof(LeistungenList));
            }
        }

        /// <summary>
        /// True only above the limit: exactly 100 single entries still allow sending them one by
        /// one.
        /// </summary>
        public bool MustCombine => Leistungen.Count > DRV_MAX_EINTRÄGE;
        
        /// <summary>
        /// The list the view shows, which is the same source SendLbrAsync sends from.
        /// </summary>
        public IEnumerable LeistungenList => CombineLeistungen ? CombinedLeistungen : Leistungen;

        /// <summary>
        /// Checks the carrier, builds an LBRFORM from the properties, serializes it to XML in a
        /// library file, sends it, then writes the resulting status to every covered single entry
        /// and to the stored document. Failures come back as an LBRResponse instead of an
        /// exception: RV_Exception gives KeinCode with its message, and any other exception gives
        /// Unbekannt and carries the exception.
        /// </summary>
        public async Task<LBRResponse> SendLbrAsync(LbrLeistungenPersonViewModel parentList)
        {
            try
            {
                // Validate Informationen
                if (!RVTräger.HasValue) throw new RV_Exception("Der Rentenversicherungsträger wurde nicht festgelegt.<br /><br />Setzen Sie die Bereichsnummer in TEILNEHMER→Weitere Informationen→Sozialversicherung→Rentenanstalt");
                // Repeats the checks from ValidateToSendLbr, so a missing carrier or one without a
                // schema attribute stops the send before any file is written.
                if (RVTräger.Value.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>() == null)
                    throw new RV_Exception($"Der festgelegte Rentenversicherungsträger ist in der LBR-Datenübertragung nicht gültig.<br /><br />Korrigieren Sie die Bereichsnummer in TEILNEHMER→Weitere Informationen→Sozialversicherung→Rentenanstalt");

                // Text fields are trimmed to the lengths used here. A missing surname or first
                // name is sent as ".", any salutation other than "Herr" or "Frau" becomes "", and
                // a missing start or end date is formatted from DateTime's default value.
                var Form = new LBRFORM
                {
                    Absender = Absender.TrimString(30),
                    Datum = Datum.Date,
                    BRNRAD = RVTräger.Value.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>().BRNRAD,
                    Vsnr = TnVersNr,
                    Name = TnName?.TrimString(40) ?? ".",
                    Vorname = TnVorname?.TrimString(30) ?? ".",
                    IknrAbsender = Institution,
                    Atad = ATAD,
                    Msatnr = MSNR,
                    Mssc = MSSC,
                    Msvn = Zeitraum.Von.GetValueOrDefault().ToString("dd.MM.yyyy"),
                    Msbs = Zeitraum.Bis.GetValueOrDefault().ToString("dd.MM.yyyy"),
                    Df = DF.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>().DF,
                    Nebf = Tätigkeit.Schlüssel,
                    Ew = EW.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>().EW,
                    AnredeAnsprechpartner = APAnrede == "Herr" || APAnrede == "Frau" ? APAnrede : "",
                    NameAnsprechpartner = APName.TrimString(50),
                    TelefonAnsprechpartner = APTelefon?.TrimString(40),
                    FaxAnsprechpartner = APFax?.TrimString(40),
                    EmailAnsprechpartner = APEMail?.TrimString(320),
                    LbrCodes = (CombineLeistungen ? CombinedLeistungen.Take(DRV_MAX_EINTRÄGE).Select(x => x.FullLbrCode) : Leistungen.Select(x => x.FullLbrCode)).ToArray()
                };

                // The single entries covered by this send. With combining on, only the members of
                // the first 100 groups are included, which matches the codes put into the form.
                var EinzelLeistungen = CombineLeistungen ? CombinedLeistungen.Take(DRV_MAX_EINTRÄGE).SelectMany(x => x.EinzelLeistungen).ToArray() : Leistungen.ToArray();

                // The library is static and is created on the first send, then reused by every
                // instance.
                if (Library == null)
                    Library = new InterneDokumentenBibliothek(Raldero.Types.Enums.InterneBibliotheksarten.LBR_Übermittlungsformulare);
                OnlineDirectoryEntryFile File = null;

                // The XML lives only in this stream. Both updating an existing file and creating a
                // new one read from it, so both must happen inside this block.
                using (var Stream = new System.IO.MemoryStream())
                {
                    // The explicit root attribute makes the XML root element LBRFORM.
                    new XmlSerializer(typeof(LBRFORM), new XmlRootAttribute("LBRFORM")).Serialize(Stream, Form);
                    Stream.Flush();
                    // Rewinds after serializing so the file is filled from the start of the XML
                    // and not from its end.
                    Stream.Position = 0;

                    MainModule.TeilnehmerOperations.GetActive();

                    // Name pattern: surname~first name~order display name (trimmed to 140)~1.xml.
                    // Any "~" in the parts becomes "-" so the separators stay unambiguous, for
                    // example "A~B" becomes "A-B". The trailing 1 is later replaced with the
                    // status number.
                    var Name =
                        $"{(TnName ?? "").Replace("~", "-")}~{(TnVorname ?? "").Replace("~", "-")}~{MainModule.TeilnehmerOperations.GetActive().ActiveRegistration.Auftrag.Anzeigename.TrimString(140).Replace("~", "-")}~{1}.xml";

                    // LBR schon gesendet
                    int? AlteID;
                    // If any covered entry already points to a non-zero document that the library
                    // still finds, that file is overwritten with the new XML and its V5ID is set
                    // to 1, instead of creating a second file. The first such ID found is used.
                    if ((AlteID = EinzelLeistungen.Where(x => x.LbrÜbermittlungDocumentID.HasValue).Select(x => x.LbrÜbermittlungDocumentID).FirstOrDefault()) != null &&
                        AlteID.Value != 0 && (File = Library.GetFileByID(AlteID.Value)) != null)
                    {
                        // The existing file keeps its old name; the name built above is only used
                        // for a new file.
                        File.FillWithStream(Stream);
                        await using (var Ctx = ConnectionManager.NewDataContext())
                        {
                            Ctx.DokumenteMeta.Single(x => x.ID == File.LastMeta.ID).TechDaten.V5ID = 1;
                            await Ctx.SaveChangesAsync().ConfigureAwait(true);
                        }
                    }
                    // Reached when there was no earlier document or it was not found, so a new
                    // file is created in the library root.
                    if (File == null)
                        File = (OnlineDirectoryEntryFile)Library.DirectoryRootTreeNode.CreateFile(Stream, Name);
                }

                // A file without an ID cannot be linked to the entries or passed to the sender, so
                // the send stops with Unbekannt.
                if (File?.ID == null)
                    return new LBRResponse
                    {
                        ReturnCode = LBRReturnCodes.Unbekannt,
                        ErrorText = "Das XML-Dokument konnte nicht gespeichert werden."
                    };
                Log.Info($"Sending LBR Formular ({Form.Vsnr})");
                // The file ID is passed as a string, next to the sender ID, contact person ID and
                // a "surname, first name" label.
                var Result = SendLBRFormular(SenderID, File.ID.ToString(), APID, $"{TnName}, {TnVorname}", Form);
                Log.Info($"Sent LBR Formular ({Form.Vsnr}) ReturnCode: {Result?.ReturnCode ?? LBRReturnCodes.KeinCode} ErrorText: {Result?.ErrorText} Exception: {Result?.Exception.GetLastInnerException()?.Message}");
                LbrStatus status;
                // Only return code E00 counts as success. A null result is treated as KeinCode and
                // so as a failure. Test and production use separate status values.
                if ((Result?.ReturnCode ?? LBRReturnCodes.KeinCode) == LBRReturnCodes.E00)
                    status = App.ClientDbSettings.EnableLbrTestEnvironment ? LbrStatus.Item3 : LbrStatus.Item2;
                else
                    status = App.ClientDbSettings.EnableLbrTestEnvironment ? LbrStatus.Item5 : LbrStatus.Item4;
                // Every covered entry gets the file ID and the status. If a parent list is given,
                // it is updated entry by entry.
                foreach (var leistungPersonViewModel in EinzelLeistungen)
                {
                    // After this call the entries carry the document ID, so the next send of the
                    // same entries reuses this file through the check above.
                    leistungPersonViewModel.LbrÜbermittelt(File.ID.Value, status);
                    if (parentList != null)
                        await parentList.UpdateItemAsync(leistungPersonViewModel).ConfigureAwait(true);
                }
                // Replaces the "1.xml" suffix set when the file was created with the numeric
                // status, so the file name shows the outcome.
                File.Bezeichnung = File.Bezeichnung.Replace("1.xml", $"{(int)status}.xml");
                await using (var ctx = ConnectionManager.NewDataContext())
                {
                    // Stores the status number in the document's metadata, which replaces the 1
                    // that was written when an existing file was overwritten.
                    ctx.DokumenteMeta.Single(x => x.ID == File.LastMeta.ID).TechDaten.V5ID = (int)status;
                    await ctx.SaveChangesAsync().ConfigureAwait(true);
                }
                return Result;
            }
            catch (RV_Exception ex)
            {
                Log.Info($"Exception LBR Formular: {ex.Message}");
                return new LBRResponse
                {
                    ReturnCode = LBRReturnCodes.KeinCode,
                    ErrorText = ex.Message
                };
            }
            catch (Exception ex)
            {
                // Only the innermost exception's message is logged, while the whole exception is
                // returned to the caller in the response.
                Log.Info($"Exception LBR Formular: {ex.GetLastInnerException().Message}");
                return new LBRResponse
                {
                    ReturnCode = LBRReturnCodes.Unbekannt,
                    ErrorText = "Genauere Informationen finden Sie in den Details der Fehlermeldung.",
                    Exception = ex
                };
            }
        }

        /// <summary>
        /// Parses a pension insurance number in named parts. BRNRAD accepts the same two-digit
        /// numbers as the RV_Träger members. Geburtsdatum is day, month and two-digit year, with
        /// days up to 29 for February, 30 for April, June, September and November, and 31
        /// otherwise. Then come the first letter of the birth name, a two-digit serial number split
        /// into 00–49 and 50–99 groups, and a check digit. Characters between the parts are
        /// skipped. For example, "12 150385 M 47 3" gives BRNRAD 12, Geburtsdatum 150385, letter M,
        /// serial number 47 in the first group, and check digit 3.
        /// </summary>
        public static Regex RVNummerRegEx = new Regex(
            @"(?<BRNRAD>[04][2-489]|[15][0-9]|[26][013-689]|[37][89]|40|8[0129]|70)[^0-3]*(?<Geburtsdatum>(?:(?:(?:0[1-9]|[12][0-9])02)|(?:(?:0[1-9]|[12][0-9]|30)(?:0[469]|11))|(?:(?:0[1-9]|[12][0-9]|3[01])(?:0[13578]|1[02])))[0-9]{2})[^A-z]*(?<AnfangGeburtsname>[A-z])[^0-9]*(?<Seriennummer>(?<SeriennummerMaennlich>[0-4][0-9])|(?<SeriennummerWeiblichUnbestimmt>[5-9][0-9]))[^0-9]*(?<Pruefziffer>[0-9])",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Asks the user before a send and returns true when sending may go on. The checks run in
        /// order and the first one that returns false stops the rest. SendLbrAsync checks the
        /// carrier again, so a send started after this still fails cleanly without one.
        /// </summary>
        public bool ValidateToSendLbr()
        {
            // Same rule as ShowTätigkeitwarnung. The dialog offers Abort and Ignore with Abort as
            // default, and only Ignore lets the check pass.
            if (!(Tätigkeit.Schlüssel?.EndsWith("99") ?? true) && Raldero.Components.Dialogs.Msg.Show("LBR-Übermittlung", "Senden nicht empfohlen", $"Die 8. und 9. Stelle des Tätigkeitsschlüssels sind gemäß dem LBR-Handbuch mit 9 - keine Angabe zu codieren. Korrigieren Sie den Tätigkeitsschlüssel beim Tn unter \"Schule und Beruf\"→\"Allgemeine Angaben\" bevor Sie die Daten übermitteln.", Raldero.Components.Dialogs.MsgButtons.AbbortIgnore, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Abbort) != Raldero.Components.Dialogs.MsgResult.Ignore)
                return false;
            // Counts groups, not single entries. Choosing Ignore goes on, and SendLbrAsync then
            // sends only the first 100 groups.
            if (CombinedLeistungen.Count > DRV_MAX_EINTRÄGE && Raldero.Components.Dialogs.Msg.Show("LBR-Übermittlung", "Senden nicht empfohlen", $"Das Übermitteln der {CombinedLeistungen.Count} zusammengefassten Leistungen ist nicht möglich, weil das System der DRV maximal {DRV_MAX_EINTRÄGE} Einträge zulässt.<br/>Wenden Sie sich an die zuständige Rentenversicherung, um die Vorgehensweise zu klären.<br /><br />Wenn Sie diesen Hinweis ignorieren, werden nur die ersten {DRV_MAX_EINTRÄGE} Einträge übermittelt.", Raldero.Components.Dialogs.MsgButtons.AbbortIgnore, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.None) != Raldero.Components.Dialogs.MsgResult.Ignore)
                return false;
            // Shows an OK-only dialog and returns false only when the result is not Ok.
            if (!RVTräger.HasValue && Raldero.Components.Dialogs.Msg.Show("LBR-Übermittlung", "Senden nicht möglich", $"Der Rentenversicherungsträger wurde nicht festgelegt.<br /><br />Setzen Sie die Bereichsnummer in TEILNEHMER→Weitere Informationen→Sozialversicherung→Rentenanstalt<br/><br/>Der Vorgang ird abgebrochen.", Raldero.Components.Dialogs.MsgButtons.Ok, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.None) != Raldero.Components.Dialogs.MsgResult.Ok)
                return false;
            // An unset carrier is read as its default value here. The message covers carriers that
            // have no IsInLbrSchema attribute.
            if (RVTräger.GetValueOrDefault().GetEnumAttribute<IsInLbrSchemaAttributeAttribute>() == null && Raldero.Components.Dialogs.Msg.Show("LBR-Übermittlung", "Senden nicht möglich", $"Der festgelegte Rentenversicherungsträger ist in der LBR-Datenübertragung nicht gültig.<br /><br />Korrigieren Sie die Bereichsnummer in TEILNEHMER→Weitere Informationen→Sozialversicherung→Rentenanstalt<br/><br/>Der Vorgang ird abgebrochen.", Raldero.Components.Dialogs.MsgButtons.Ok, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.None) != Raldero.Components.Dialogs.MsgResult.Ok)
                return false;

            return true;
        }

        /// <summary>
        /// Shared by all instances and set lazily by SendLbrAsync. It is public and static, so
        /// outside code can also set it before the first send.
        /// </summary>
        public static OnlineDokumentenBibliothek Library;
    }
}
