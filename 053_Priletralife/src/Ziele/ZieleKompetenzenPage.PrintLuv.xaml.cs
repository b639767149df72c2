using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Windows;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Utils;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Priletra.connect.core.Infrastructure;
using Priletra.Setup.Helper;
using Priletra.life.Reporting.DataViews;
using Raldero.Types.Enums;
using Priletra.life.Infrastructure;
using Priletra.life.Components.Documents;
using Priletra.life.Components.WordServices.InMemory;
using Priletra.life.Components.WordServices;
using System.Windows.Media.Animation;
using Priletra.bamf.inge.ausbildung;

namespace Priletra.life.Ziele {
    /// <summary>
    /// Interaction logic for ZieleKompetenzenPage.xaml
    /// </summary>
    public partial class ZieleKompetenzenPage : BasePage {
        private void ConfigureEntscheidungsvorschläge(Auftragstyp Auftragstyp, CreateLuvViewModel LuV, Zielvereinbarung zv) {
            LuV.Entscheidungsvorschläge.Clear();

            string[] vorschläge = zv.Mn?.GetEntscheidungsvorschläge();

            if (vorschläge  != null) {
                foreach (var sorschlag in vorschläge) {
                    LuV.Entscheidungsvorschläge.Add(sorschlag);
                }
                return;
            }

            switch (Auftragstyp) {
                case Auftragstyp.BAB148: //BAF
                case Auftragstyp.BAB149: //Stütz
                case Auftragstyp.BAB150: //Früh
                    LuV.Entscheidungsvorschläge.Add("Übergang in die Grundstufe");
                    LuV.Entscheidungsvorschläge.Add("Übergang in die Förderstufe");
                    LuV.Entscheidungsvorschläge.Add("Übergang in die Übergangsqualifizierung");
                    LuV.Entscheidungsvorschläge.Add("Verbleib in der Grundstufe");
                    LuV.Entscheidungsvorschläge.Add("Verbleib in der Förderstufe");
                    LuV.Entscheidungsvorschläge.Add("Verlängerung bis zum nächstmöglichen Ausbildungsbeginn (Aufnahme Ausbildung)");
                    LuV.Entscheidungsvorschläge.Add("Verlängerung um 2 Monate nach dem geplanten Ende (Aufnahme Arbeit)");
                    break;

                case Auftragstyp.BAB168: //PerF
                    LuV.Entscheidungsvorschläge.Add("Verlängerung bis zum nächstmöglichen Ausbildungsbeginn (Aufnahme Ausbildung)");
                    LuV.Entscheidungsvorschläge.Add("Verlängerung um 2 Monate nach dem geplanten Ende (Aufnahme Arbeit)");
                    break;

                case Auftragstyp.BAB153: //Jfak
                case Auftragstyp.BAB154: //Jfak EST (Ergänzungsstudium und Training)
                case Auftragstyp.BAB155: //Jfak PAM
                case Auftragstyp.BAB169: //MentorING
                case Auftragstyp.BAB174: //Jfak Modular
                case Auftragstyp.BAECD_ME: //me-AECD 
                case Auftragstyp.BAECD_MELB: //me-AECD-PV 
                    LuV.Entscheidungsvorschläge.Add("Verlängerung bis zum nächsten Prüfungstermin");
                    LuV.Entscheidungsvorschläge.Add("Verlängerung um ein weiteres Ausbildungsjahr");
                    break;

                case Auftragstyp.BAB163: //SBA
                    LuV.Entscheidungsvorschläge.Add("Übergang in die begleitende Phase");
                    LuV.Entscheidungsvorschläge.Add("Verlängerung um ein weiteres Ausbildungsjahr");
                    break;

                case Auftragstyp.BAB164: //pbA
                case Auftragstyp.BAB175: //pbA Unternehmen  
                    LuV.Entscheidungsvorschläge.Add("Verlängerung um ein weiteres Ausbildungsjahr");
                    break;


                case Auftragstyp.BAB133: //Reha
                    LuV.SonstigeAnlässe.Add("6 Monate nach Beendigung der Schule");
                    LuV.SonstigeAnlässe.Add("Abschlussbericht bei Maßnahmebeendigung");
                    break;
            }

            LuV.Entscheidungsvorschläge.Add("Prüfung der Tatbestände");
            LuV.Entscheidungsvorschläge.Add("Persönliches Gespräch");
            LuV.Entscheidungsvorschläge.Add("Vorzeitige Beendigung der Maßnahme");
            LuV.Entscheidungsvorschläge.Add("Fortsetzung der Maßnahme");
            LuV.Entscheidungsvorschläge.Add("Verlängerung der Maßnahme");
            LuV.Entscheidungsvorschläge.Add("Übergang in eine andere Maßnahme");

        }

        private void ConfigureSonstigeAnlässe(Auftragstyp Auftragstyp, CreateLuvViewModel LuV) {
            LuV.SonstigeAnlässe.Clear();

            LuV.SonstigeAnlässe.Add("Vertragswidriges Verhalten");
            LuV.SonstigeAnlässe.Add("Feststellung zur Motivation/Mitwirkung");
            LuV.SonstigeAnlässe.Add("Maßnahmeziel nicht erreicht");

            LuV.SonstigeAnlässe.Add("Mutterschutz/Elternzeit");

        }

        public async Task PrintLuv(bool Preview, bool Design, Zielvereinbarung zv) {
            if (zv == null) return;

            //ict - Daten
            // The agreement's recorded support needs, newest first, go to the report with the LuV.
            var list = await db.ZielvereinbarungenFoerderbedarf.AsNoTracking().Where(Foerderbedarf => Foerderbedarf.ZielvereinbarungID == zv.ID)
                .OrderByDescending(Foerderbedarf => Foerderbedarf.ID).Select(Foerderbedarf => Foerderbedarf.Inhalt).ToListAsync();
            //ict - Daten




            //Ab 01.08.2019 wenn LuV nach dem 02.09.2019 erstellt wird! Vorher alle anderen noch zulässig
            var lückenLuV = (zv.Zeitraum?.Von > new DateTime(2019, 8, 19));
#if MaßnahmenProd
            
#else
            if (TnData.ActiveRegistration?.Auftrag?.Zeitraum?.Von < new DateTime(2019, 8, 1) &&
                (zv.Mn.MstId == 122 || zv.Mn.MstId == 124 || zv.Mn.MstId == 126)
                ) {
                //LuMax hat abweichende Regelung
                lückenLuV = false;
            }
#endif

            var LuV = LuvConfigObject;
            LuV.Zielvereinbarung = zv;
            ConfigureEntscheidungsvorschläge(zv.Mn.AuftragstypMT, LuV, zv);
            ConfigureSonstigeAnlässe(zv.Mn.AuftragstypMT, LuV);

          
            if (!Design) {
                // Outside the settings dialog the dialog is shown first; its OK prints through
                // StartCreateLuv, which comes back here with the dialog open.
                if (!IsCreateLuvViewOpen) {
                    await ShowCreateLuVDialog();
                    return;
                }

                if (string.IsNullOrWhiteSpace(LuV.Anlass)) {
                    MessageBox.Show("Es wurden keine Angaben zum Anlass angegeben.\n\n" +
                            "Dies kann zu Fehlern beim Laden der Vorlage (Word Dokument) führen.", "Hinweis",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    IsExport = false;
                    return;
                }
            }
            
            var reportData = GetLuvPrintModel(zv);

            //Bildung der Reportvariablen
            var rvh = new Dictionary<string, object>();
            rvh.Add("rvAnlass", LuV.Anlass);
            rvh.Add("rvAufkommenZv", PageViewModel.Zielvereinbarungen.IndexOf(zv) + 1);
            rvh.Add("rvLückenLuV", lückenLuV);
            rvh.Add("rvFoerderbedarfe", list);
            rvh.Add("rvEntscheidungsvorschlag", LuV.Entscheidungsvorschlag);
            rvh.Add("rvSonstigerAnlass", LuV.SonstigerAnlass);

            //Reportausgabe
            // A final print is exported, and AfterPrintExecute files it as the assessment; a
            // preview or design files nothing.
            IsExport = IsExport && !Preview && !Design;
            Print(PrintDocument.LuV, reportData, rvh, Preview, Design);
        }

        internal static string ConvertFieldArt(LuvInhaltTypen art) {
            return art switch {
                LuvInhaltTypen.Bemerkungen => "Bemerkungen",
                LuvInhaltTypen.Bemerkungen2 => "Bemerkungen2",
                LuvInhaltTypen.Bedarfseinschätzung => "Bedarfseinschätzung",
                LuvInhaltTypen.Stufe => "Stufe",
                LuvInhaltTypen.EmpfehlungDauer => "EmpfehlungDauer",
                LuvInhaltTypen.EmpfehlungText => "EmpfehlungText",
                LuvInhaltTypen.Ergebnis => "Ergebnis",
                LuvInhaltTypen.Foerderbedarf => "Foerderbedarf",
                LuvInhaltTypen.BegründungStufe => "BegründungStufe",
                LuvInhaltTypen.FörderzielbereichArt => "FörderzielbereichArt",
                LuvInhaltTypen.Abschnitt => "Abschnitt",
                LuvInhaltTypen.ErweiterteAbschlüsse => "ErweiterteAbschlüsse",
                LuvInhaltTypen.StufeZeitraum => "StufeZeitraum",
                LuvInhaltTypen.Ziel1 => "Ziel1",
                LuvInhaltTypen.Ziel2 => "Ziel2",
                LuvInhaltTypen.BegründungZiel2 => "BegründungZiel2",
                LuvInhaltTypen.VerlängerungBis => "VerlängerungBis",
                LuvInhaltTypen.VerlängerungUnterstützung => "VerlängerungUnterstützung",
                LuvInhaltTypen.VerlängerungText => "VerlängerungText",
                LuvInhaltTypen.SachstandVermittlung => "SachstandVermittlung",
                LuvInhaltTypen.Vorschlag => "Vorschlag",
                LuvInhaltTypen.ZielErreichbar => "ZielErreichbar",
                LuvInhaltTypen.Wochenstunden => "Wochenstunden",
                LuvInhaltTypen.Unterrichtsort => "Unterrichtsort",
                LuvInhaltTypen.Fächer => "Fächer",
                LuvInhaltTypen.VorbereitungAbschluss => "VorbereitungAbschluss",
                LuvInhaltTypen.SufUnterrichtBenötigt => "SufUnterrichtBenötigt",
                LuvInhaltTypen.SufUnterrichtUmfang => "SufUnterrichtUmfang",
                LuvInhaltTypen.StützunterrichtErläuterungBedarf => "StützunterrichtErläuterungBedarf",
                LuvInhaltTypen.FörderunterrichtErläuterungBedarf => "FörderunterrichtErläuterungBedarf",
                LuvInhaltTypen.SozPädBegleitungBenötigt => "SozPädBegleitungBenötigt",
                LuvInhaltTypen.SozPädBegleitungUmfang => "SozPädBegleitungUmfang",
                LuvInhaltTypen.SozPädBegleitungErläuterungBedarf => "SozPädBegleitungErläuterungBedarf",
                LuvInhaltTypen.AusbildungBegleitungUmfang => "AusbildungBegleitungUmfang",
                LuvInhaltTypen.AusbildungBegleitungErläuterungBedarf => "AusbildungBegleitungErläuterungBedarf",
                LuvInhaltTypen.AngeboteAusbildungsbetriebBenötigt => "AngeboteAusbildungsbetriebBenötigt",
                LuvInhaltTypen.AngeboteAusbildungsbetriebUmfang => "AngeboteAusbildungsbetriebUmfang",
                LuvInhaltTypen.AngeboteAusbildungsbetriebErläuterungBedarf => "AngeboteAusbildungsbetriebErläuterungBedarf",
                _ => throw new ArgumentOutOfRangeException(nameof(art), art, null),
            };
        }
    }
}
