using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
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

            //ict - Daten
            string fs = @"Data Source=" + Ctx.EnvSettings.Pfad_import_inge + "ict.db3;";
            var list = new List<FOERDERBEDARF>();
            using (var reader = Db.SqliteReader("SELECT * FROM Foerderbedarf WHERE BewerberID = " + zv.BewerberId + " ORDER BY migrationId DESC;;", fs)) {
                while (await reader.ReadAsync()) {
                    var Foerderbedarf = new FOERDERBEDARF();
                    Foerderbedarf.InitFromReader(reader);
                    list.Add(Foerderbedarf);
                }
            }
            foreach (var item in list) {
                item.LookUps(Ctx.DbContext.DbId);
                item.get_Code_Description();
                Ctx.CurrentFoerderbedarfe.Add(item);
            }
            //ict - Daten




            //Ab 01.08.2019 wenn LuV nach dem 02.09.2019 erstellt wird! Vorher alle anderen noch zulässig
            var lückenLuV = (zv.ZvVonBis > Lib.Datum("19.08.2019"));
#if MaßnahmenProd
            
#else
            if (zv.Mn.Von < Lib.Datum("01.08.2019") &&
                (zv.Mn.MstId == 122 || zv.Mn.MstId == 124 || zv.Mn.MstId == 126)
                ) {
                //LuMax hat abweichende Regelung
                lückenLuV = false;
            }
#endif

            var LuV = new CreateLuvViewModel();
            LuV.Init(lückenLuV, Ctx.DbContext.DbId, Ctx.AuftragsCenter.AuId, zv.Mn.Auftragstyp);
            ConfigureEntscheidungsvorschläge(zv.Mn.Auftragstyp, LuV, zv);
            ConfigureSonstigeAnlässe(zv.Mn.Auftragstyp, LuV);
            var uc = new FragenLuV(LuV);
            uc.Owner = Ctx.Main;

          
            if (!Design) {
                var result = uc.ShowDialog(); //Blockiert den Aufruf bis zum schließen des Dialogs
                if ((bool)!result) {
                    Ctx.Speichern = false;
                    return;
                }

                if (LuV.Ankreuzkombination == null) {
                    MessageBox.Show("Es wurden keine Angaben zur Ankreuzkombination angegeben.\n\n" +
                            "Dies kann zu Fehlern beim Laden der Vorlage (Word Dokument) führen.", "Hinweis",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    Ctx.Speichern = false;
                    return;
                }
            }
            
            var scope = Ctx.ServiceProvider.CreateAsyncScope();
            var serviceProvider = scope.ServiceProvider;

            var reportData = serviceProvider.GetRequiredService<PriletraLifeDbContext>().ReportData(Ctx.DbContext.DbId, 1);

            var rvh = serviceProvider.GetRequiredService<ReportViewerHelper>(); rvh.Modus = ReportViewerModus.UpdateLuKompetenzen;

            //Bildung der Reportvariablen
            rvh?.Add("rvAnlass", LuV.Anlass, ReportViewerVariablenTyp.String);
            rvh?.Add("rvAufkommenZv", zv.ZvAufkommen, ReportViewerVariablenTyp.Int);
            rvh?.Add(Lib.ReportVariablenModus, "UpdateLuKompetenzen-Notifikationen", ReportViewerVariablenTyp.String);

            rvh.Preview = Preview;

            rvh?.DefReturn("rvMstÄnderung", ReportViewerVariablenTyp.Int);
            rvh?.DefReturn("rvZvÄnderung", ReportViewerVariablenTyp.Int);
            rvh?.DefReturn("rvZvVariante", ReportViewerVariablenTyp.Int);
            rvh?.DefReturn("rvZvVariante2", ReportViewerVariablenTyp.Int);
            rvh?.DefReturn("rvAsbVariante", ReportViewerVariablenTyp.Int);
            rvh?.DefReturn("rvAsbVariante2", ReportViewerVariablenTyp.Int);
            rvh?.DefReturn("rvAsbAktion", ReportViewerVariablenTyp.Int);
            rvh?.DefReturn("rvAsbAktion2", ReportViewerVariablenTyp.Int);
            
            //ZvTyp <> ZvAenderung
            if (Ctx.Mn.ZvTyp == ZvTyp.ZV) {
                rvh?.Add("rvZvAenderung", (int)Ctx.Mn.ZvAenderung, ReportViewerVariablenTyp.Int);
            }

            var ctl = Priletra.life.BaeL.Globals.KatalogCacheAenderungsansichtBerichts;
            if (ctl == null) MessageBox.Show("Fehler in Systemkonfiguration: Bemerkungen (Parameter: KatalogCacheAenderungsansichtBerichts) muss für Priletra.life gepflegt werden. Weitere Infos beim Support." , "Fehler"); else rvh?.Add("rvAenderungsansichtBerichts", ctl!.Beschreibung, ReportViewerVariablenTyp.String);

            //Reportausgabe
            await BaeL.Report.Printout(rvh, "LuV" + LuV.Schritt);



            string pfad;

            if (Design) {
                //Make editable and store also
                var ret = await Ctx.Boc.MakeEditable("DesignDokumente");

                pfad = Ctx.Kgk.DefectOpen(Ap.GetWordVorlage(LuV.Ankreuzkombination.Anlass.ButtonContent, Catalogs.pwd, true));

                Ctx.Boc.MakeReadonly("DesignDokumente");

            } else {

                pfad = Ctx.Kgk.DefectOpen(Ap.GetWordVorlage(LuV.Ankreuzkombination.Anlass.ButtonContent));
            }
            


            

            if (Preview && File.Exists(pfad)) {
                var datei = "Preview_LuV.docx";

                var pfad1 = Ctx.EnvSettings.Pfad_Docs + @"\" + datei;
                if (File.Exists(pfad1)) File.Delete(pfad1);

                File.Copy(pfad, pfad1);

                pfad = pfad1;
            }

            //Datensatz einfügen
            {
                string pfad2;

                if (Preview) {
                    pfad2 = pfad;
                }
                else {
#pragma warning disable IDE0059 // Unnötige Zuweisung eines Werts
                    var item1 = await Boc.NextFileId();
#pragma warning restore IDE0059 // Unnötige Zuweisung eines Werts

                    var tmp = Lib.WordProcessing switch {
                        eWordProcessing.Kraemel => //Kraemel.Word
                            PersonDocumentService.Instance.GetStream(typeof(FileStreamMemoryInOut))
                            ?? throw new InvalidOperationException("Global word data service was not initialized. Review your application start-up settings."),
                        _ => //GemBox
                            PersonDocumentService.Instance.GetStream(typeof(FileMemoryStreamInOut))
                            ?? throw new InvalidOperationException("Global word data service was not initialized. Review your application start-up settings.")
                    };


#pragma warning disable CS8602 // Dereferenzierung eines möglicherweise null-Werts.
                    tmp.Load(pfad);
#pragma warning restore CS8602 // Dereferenzierung eines möglicherweise null-Werts.

                    pfad2 = pfad;
                    using var scope2 = Ctx.ServiceProvider.CreateAsyncScope();
                    var TokenHandler = scope2.ServiceProvider.GetRequiredService<TokenHandler>();

                    TokenHandler.FileBase = new FileInfo(pfad2);

                    //Unverhandelte Berufswünsche - Anhänge müssen abgefragt werden
                    var sufA = TokenHandler.FileBase.Name.Contains("Anhang_Unverhandelte_Berufswuesche");

                    //Bedarf für Sozialpädagogische Begleitung
                    var sufB = TokenHandler.FileBase.Name.Contains("Sozialpaedagogische_Begleitung") || TokenHandler.FileBase.Name.Contains("Zielvereinbarung2");

                    //Ausbildungsbegleitende Hilfen
                    var sufC = TokenHandler.FileBase.Name.Contains("Ausbildungsbegleitung");

                    //SufF - sufFH
                    var sufF = TokenHandler.FileBase.Name.Contains("Zielvereinbarung");

                    //SufH - Begründung für den Anspruch auf Förderunterricht
                    var sufH = TokenHandler.FileBase.Name.Contains("Zielvereinbarung");

                    //Pkt Z - MentorING
                    var sufZ = TokenHandler.FileBase.Name.Contains("MentorING");

                    var tokenHandler = Tokenizer.InitializeTokenHandler(System.IO.Path.GetDirectoryName(TokenHandler.FileBase.DirectoryName!)!, LuV.TokenProvider);

                    tokenHandler.JahresendprämieAUS = (BaeL.dbContext.Find<Auftrag>(Ctx.AuftragId)?.Jahresendpraemie) ??
                                                      BaeL.dbContext.Find<Auftrag>(zv.Mn.AuId)!.Jahresendpraemie;

                    if (sufA) tokenHandler.FlagAnhang = true;
                    if (sufB) tokenHandler.FlagSufB = true;
                    if (sufC) tokenHandler.FlagSufC = true;
                    if (sufF) {
                        tokenHandler.FlagSufF = true;
                    }
                    if (sufH) tokenHandler.FlagSufH = true;
                    if (sufZ) {
                        tokenHandler.FlagSufZ= true;
                    }
                    if (Design) tokenHandler.InDesign = true;

                    tokenHandler.ReportData = reportData;

                    tokenHandler.Anlass = LuV.Anlass;

                    await tokenHandler.LoadDocumentTokenValues();

                    //die FileBase würde noch mal gesucht und wieder in eine temporäre Datei geladen - das brauchen wir nicht
                    if (Design) {
                        tokenHandler.MailDocument((DesignDocumentData)tokenHandler.Document);
                        tokenHandler.SaveDocument();
                    } else {
                        tokenHandler.SaveDocument();
                    }

                }

            }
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
