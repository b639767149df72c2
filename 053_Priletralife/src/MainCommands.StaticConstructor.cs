/*
 * Builds, once per process, every command object that MainCommands exposes, along with a few
 * shared lookup values. Each command is a PriletraCommand made from an id string, a handler that
 * runs on execute, and a predicate that decides whether the command may run. The commands share a
 * small set of predicates, such as MandantCommandCanExecute, TeilnehmerCommandCanExecute and the
 * ActiveMassnahme variants, so one predicate governs the enabled state of many commands at once.
 * Once the commands exist, the constructor fills LicenseResultList, lastchange, AllowedTypes and
 * three compiled regular expressions. Only then does it wire WithParameter, Parent and the rich
 * text link command, because those steps read fields assigned earlier. As a static constructor it
 * runs once, before any static member is first used, and if any step throws, the CLR leaves the
 * type unusable and reports a TypeInitializationException on every later access.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using Ql;
using Priletra.life;
using Priletra.life.emawUi;

namespace Priletra.life
{
    public static partial class MainCommands
    {



        /// <summary>
        /// Steps run top to bottom, and the last few read command fields assigned above. Any new
        /// command that WithParameter or the link command assignment should see must therefore be
        /// created before those lines, or they will read null.
        /// </summary>
        static MainCommands()
        {
            // Most ids are '#' plus the field name through nameof, so StammdatenCommand gets the
            // id "#StammdatenCommand" and renaming the field changes its id with it. Stammdaten
            // and Formulare share TeilnehmerCommandCanExecute, so both are enabled or disabled
            // together.
            StammdatenCommand = new PriletraCommand("#" + nameof(StammdatenCommand),
              StammdatenCommandExecuted, TeilnehmerCommandCanExecute);
            FormulareCommand = new PriletraCommand("#" + nameof(FormulareCommand),
              FormulareCommandExecuted, TeilnehmerCommandCanExecute);

            // From here to BamfDatenCommand most commands use TeilnehmerCommandCanExecute.
            // Changing that predicate changes the enabled state of all of them and of the other
            // commands further down that use it.
            WeitereInfosCommand = new PriletraCommand("#" + nameof(WeitereInfosCommand),
              WeitereInfosCommandExecuted, TeilnehmerCommandCanExecute);
            InfoCommand = new PriletraCommand("#" + nameof(InfoCommand),
              InfoCommandExecuted, TeilnehmerCommandCanExecute);
            // AUBescheinigungenCommand uses ActiveMassnahmeCommandCanExecute instead of the
            // Teilnehmer rule its neighbours use, so it can be disabled while they are enabled.
            AUBescheinigungenCommand = new PriletraCommand("#" + nameof(AUBescheinigungenCommand),
              AUBescheinigungenCommandExecuted, ActiveMassnahmeCommandCanExecute);
            MedDatCommand = new PriletraCommand("#" + nameof(MedDatCommand),
              MedDatCommandExecuted, TeilnehmerCommandCanExecute);
            // MedDatSplitCommand is a separate command with its own handler but the same predicate
            // as MedDatCommand. Both follow the same enable rule even though they run different
            // code.
            MedDatSplitCommand = new PriletraCommand("#" + nameof(MedDatSplitCommand),
              MedDatSplitCommandExecuted, TeilnehmerCommandCanExecute);
            MedikationCommand = new PriletraCommand("#" + nameof(MedikationCommand),
              MedikationCommandExecuted, TeilnehmerCommandCanExecute);
            AusbildungCommand = new PriletraCommand("#" + nameof(AusbildungCommand),
              AusbildungCommandExecuted, TeilnehmerCommandCanExecute);
            // ZeugnisseCommand, like AUBescheinigungenCommand, switches to the active Massnahme
            // predicate in the middle of the Teilnehmer group.
            ZeugnisseCommand = new PriletraCommand("#" + nameof(ZeugnisseCommand),
              ZeugnisseCommandExecuted, ActiveMassnahmeCommandCanExecute);
            MassnahmedatenCommand = new PriletraCommand("#" + nameof(MassnahmedatenCommand),
              MassnahmedatenCommandExecuted, TeilnehmerCommandCanExecute);
            ArbeitsverhaeltnisCommand = new PriletraCommand("#" + nameof(ArbeitsverhaeltnisCommand),
              ArbeitsverhaeltnisCommandExecuted, TeilnehmerCommandCanExecute);
            GruppenzuordnungCommand = new PriletraCommand("#" + nameof(GruppenzuordnungCommand),
              GruppenzuordnungCommandExecuted, TeilnehmerCommandCanExecute);
            // MassnahmeCommandCanExecute is a separate rule from ActiveMassnahmeCommandCanExecute.
            // In this constructor it is used only here and for EintraegeCommand.
            AnwesenheitTnCommand = new PriletraCommand("#" + nameof(AnwesenheitTnCommand),
              AnwesenheitTnCommandExecuted, MassnahmeCommandCanExecute);
            BamfDatenCommand = new PriletraCommand("#" + nameof(BamfDatenCommand),
              BamfDatenCommandExecuted, TeilnehmerCommandCanExecute);
            TeilnehmerProfilCommand = new PriletraCommand("#" + nameof(TeilnehmerProfilCommand),
              TeilnehmerProfilCommandExecuted, ActiveMassnahmeCommandCanExecute);
            RessourcenZuweisungCommand = new PriletraCommand("#" + nameof(RessourcenZuweisungCommand),
              RessourcenZuweisungCommandExecuted, TeilnehmerCommandCanExecute);
            // This id is written as a literal with a lower-case 'e', "#ePostfachCommand", instead
            // of using nameof. It differs in case from "#EPostfachCommand", which nameof would
            // give, and it does not follow a rename of the field. The command also has its own
            // predicate, EPostfachCommandCanExecute.
            EPostfachCommand = new PriletraCommand("#ePostfachCommand",
              EPostfachCommandExecuted, EPostfachCommandCanExecute);
            // SendMessageCommand is gated by its own SendMessageCommandCanExecute, not by one of
            // the shared rules.
            SendMessageCommand = new PriletraCommand("#" + nameof(SendMessageCommand),
              SendMessageCommandExecuted, SendMessageCommandCanExecute);
            // The BAMF and DRV entry commands use the Mandant-level rule. The BAMF transaction
            // commands below it are gated per Teilnehmer and per Auftrag instead.
            BamfCommand = new PriletraCommand("#" + nameof(BamfCommand),
              BamfCommandExecuted, MandantCommandCanExecute);
            // The handler name has the plural "Transaktionen" while the field and its id have
            // "Transaktion". A search by the field name will not find the handler.
            BamfTnTransaktionCommand = new PriletraCommand("#" + nameof(BamfTnTransaktionCommand),
              BamfTnTransaktionenCommandExecuted, TeilnehmerCommandCanExecute);
            // AuftragCommandCanExecute is used here and again for AuftragCommand, so a change to
            // it affects both commands.
            BamfAuftragTransaktionCommand = new PriletraCommand("#" + nameof(BamfAuftragTransaktionCommand),
              BamfAuftragTransaktionenCommandExecuted, AuftragCommandCanExecute);
            DrvCommand = new PriletraCommand("#" + nameof(DrvCommand),
              DrvCommandExecuted, MandantCommandCanExecute);
            BamfDeBeVCommand = new PriletraCommand("#" + nameof(BamfDeBeVCommand),
              BamfDeBeVCommandExecuted, MandantCommandCanExecute);
            // Three predicate variants govern the Massnahme commands that follow:
            // ActiveMassnahmeCommandCanExecute, ActiveMassnahmeWithWartetCommandCanExecute and
            // ActiveMassnahmeWithBeendetCommandCanExecute. Moving a command to another variant
            // changes only that command's enable rule.
            JobnetzwerkCommand = new PriletraCommand("#" + nameof(JobnetzwerkCommand),
              JobnetzwerkCommandExecuted, ActiveMassnahmeCommandCanExecute);
            ZieleCommand = new PriletraCommand("#" + nameof(ZieleCommand),
              ZieleCommandExecuted, ActiveMassnahmeCommandCanExecute);
            // Sozialanalyse, Profiling, Planung and Bausteine use the WithWartet variant. They can
            // therefore be enabled in cases where the plain active rule used by Ziele or Feinziele
            // is not.
            SozialanalyseCommand = new PriletraCommand("#" + nameof(SozialanalyseCommand),
              SozialanalyseCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);
            ProfilingCommand = new PriletraCommand("#" + nameof(ProfilingCommand),
              ProfilingCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);
            TestergebnisseCommand = new PriletraCommand("#" + nameof(TestergebnisseCommand),
              TestergebnisseCommandExecuted, ActiveMassnahmeCommandCanExecute);
            PlanungCommand = new PriletraCommand("#" + nameof(PlanungCommand),
              PlanungCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);
            BausteineCommand = new PriletraCommand("#" + nameof(BausteineCommand),
              BausteineCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);
            FeinzieleCommand = new PriletraCommand("#" + nameof(FeinzieleCommand),
              FeinzieleCommandExecuted, ActiveMassnahmeCommandCanExecute);
            PraktikaCommand = new PriletraCommand("#" + nameof(PraktikaCommand),
              PraktikaCommandExecuted, ActiveMassnahmeCommandCanExecute);
            UnterrichtCommand = new PriletraCommand("#" + nameof(UnterrichtCommand),
              UnterrichtCommandExecuted, ActiveMassnahmeCommandCanExecute);
            EintraegeVerlaufCommand = new PriletraCommand("#" + nameof(EintraegeVerlaufCommand),
              EintraegeVerlaufCommandExecuted, ActiveMassnahmeCommandCanExecute);
            // EintraegeSozpaedCommand uses the WithBeendet variant, unlike the other Eintraege
            // commands around it.
            EintraegeSozpaedCommand = new PriletraCommand("#" + nameof(EintraegeSozpaedCommand),
              EintraegeSozpaedCommandExecuted, ActiveMassnahmeWithBeendetCommandCanExecute);
            EintraegeAusbildungCommand = new PriletraCommand("#" + nameof(EintraegeAusbildungCommand),
              EintraegeAusbildungCommandExecuted, ActiveMassnahmeCommandCanExecute);
            // The Gespraeche and Notizen entries use the WithWartet variant, so the Eintraege
            // commands are split across all three active rules.
            EintraegeGespraecheCommand = new PriletraCommand("#" + nameof(EintraegeGespraecheCommand),
              EintraegeGespraecheCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);
            EintraegeNotizenCommand = new PriletraCommand("#" + nameof(EintraegeNotizenCommand),
              EintraegeNotizenCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);
            PsychologischeBetreuungCommand = new PriletraCommand("#" + nameof(PsychologischeBetreuungCommand),
              PsychologischeBetreuungCommandExecuted, ActiveMassnahmeCommandCanExecute);
            TherapeutischeBetreuungCommand = new PriletraCommand("#" + nameof(TherapeutischeBetreuungCommand),
              TherapeutischeBetreuungCommandExecuted, ActiveMassnahmeCommandCanExecute);
            // An id built with nameof keeps non-ASCII letters as they are, so this id contains the
            // character 'Ü'. The same holds for the 'ä' and 'ß' ids further down.
            EintraegeÜbersichtCommand = new PriletraCommand("#" + nameof(EintraegeÜbersichtCommand),
              EintraegeÜbersichtCommandExecuted, ActiveMassnahmeCommandCanExecute);
            // EintraegeCommand uses MassnahmeCommandCanExecute, not any of the active variants
            // that govern the individual Eintraege commands above.
            EintraegeCommand = new PriletraCommand("#" + nameof(EintraegeCommand),
              EintraegeCommandExecuted, MassnahmeCommandCanExecute);
            MassnahmeleistungenCommand = new PriletraCommand("#" + nameof(MassnahmeleistungenCommand),
              MassnahmeleistungenCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);

            // ActiveAuftragCommandCanExecute gates this command, LeistungsfaktorenCommand and
            // BuchungslistenCommand, and no others in this constructor.
            AuftragleistungenOverviewCommand = new PriletraCommand("#" + nameof(AuftragleistungenOverviewCommand),
              AuftragleistungenOverviewCommandExecuted, ActiveAuftragCommandCanExecute);
            FilterleistungenCommand = new PriletraCommand("#" + nameof(FilterleistungenCommand),
              FilterleistungenCommandExecuted, MandantCommandCanExecute);
            AbrechnungListeCommand = new PriletraCommand("#" + nameof(AbrechnungListeCommand),
              AbrechnungListeCommandExecuted, MandantCommandCanExecute);
            // Massnahmeergebnisse, Berichtsheft and the Kategorie, Handlungsbedarf and Changes
            // overviews all use the WithBeendet variant. BerichteCommand between them keeps the
            // plain active rule.
            MassnahmeergebnisseCommand = new PriletraCommand("#" + nameof(MassnahmeergebnisseCommand),
              MassnahmeergebnisseCommandExecuted, ActiveMassnahmeWithBeendetCommandCanExecute);
            BerichtsheftCommand = new PriletraCommand("#" + nameof(BerichtsheftCommand),
              BerichtsheftCommandExecuted, ActiveMassnahmeWithBeendetCommandCanExecute);
            BerichteCommand = new PriletraCommand("#" + nameof(BerichteCommand),
              BerichteCommandExecuted, ActiveMassnahmeCommandCanExecute);
            KategorieOverviewCommand = new PriletraCommand("#" + nameof(KategorieOverviewCommand),
              KategorieOverviewCommandExecuted, ActiveMassnahmeWithBeendetCommandCanExecute);
            HandlungsbedarfOverviewCommand = new PriletraCommand("#" + nameof(HandlungsbedarfOverviewCommand),
              HandlungsbedarfOverviewCommandExecuted, ActiveMassnahmeWithBeendetCommandCanExecute);
            ChangesOverviewCommand = new PriletraCommand("#" + nameof(ChangesOverviewCommand),
              ChangesOverviewCommandExecuted, ActiveMassnahmeWithBeendetCommandCanExecute);
            LehrpläneCommand = new PriletraCommand("#" + nameof(LehrpläneCommand),
              LehrpläneCommandExecuted, MandantCommandCanExecute);
            UnterrichteCommand = new PriletraCommand("#" + nameof(UnterrichteCommand),
              UnterrichteCommandExecuted, MandantCommandCanExecute);
            // TnGruppenCommand is the only command gated by MandantCommandPersonTypeCanExecute.
            // Its neighbours use MandantCommandCanExecute.
            TnGruppenCommand = new PriletraCommand("#" + nameof(TnGruppenCommand),
              TnGruppenCommandExecuted, MandantCommandPersonTypeCanExecute);
            RessourcenCommand = new PriletraCommand("#" + nameof(RessourcenCommand),
              RessourcenCommandExecuted, MandantCommandCanExecute);
            VereinStatistikCommand = new PriletraCommand("#" + nameof(VereinStatistikCommand),
              VereinStatistikCommandExecuted, MandantCommandCanExecute);
            // AnwesenheitCommand has its own AnwesenheitCommandCanExecute. It is separate from
            // AnwesenheitTnCommand, which uses MassnahmeCommandCanExecute.
            AnwesenheitCommand = new PriletraCommand("#" + nameof(AnwesenheitCommand),
              AnwesenheitCommandExecuted, AnwesenheitCommandCanExecute);
            MaßnahmeausstiegslisteCommand = new PriletraCommand("#" + nameof(MaßnahmeausstiegslisteCommand),
              MaßnahmeausstiegslisteCommandExecuted, MandantCommandCanExecute);
            MaßnahmeeinstiegslisteCommand = new PriletraCommand("#" + nameof(MaßnahmeeinstiegslisteCommand),
              MaßnahmeeinstiegslisteCommandExecuted, MandantCommandCanExecute);
            // The list and evaluation commands from here through StatistikCommand all use
            // MandantCommandCanExecute.
            TeilnehmerListeCommand = new PriletraCommand("#" + nameof(TeilnehmerListeCommand),
              TeilnehmerListeCommandExecuted, MandantCommandCanExecute);
            PraktikaListeCommand = new PriletraCommand("#" + nameof(PraktikaListeCommand),
              PraktikaListeCommandExecuted, MandantCommandCanExecute);
            ZeiterfassungCommand = new PriletraCommand("#" + nameof(ZeiterfassungCommand),
              ZeiterfassungCommandExecuted, MandantCommandCanExecute);
            VerlaufsbeobachtungCommand = new PriletraCommand("#" + nameof(VerlaufsbeobachtungCommand),
              VerlaufsbeobachtungCommandExecuted, MandantCommandCanExecute);
            SsaAuswertungCommand = new PriletraCommand("#" + nameof(SsaAuswertungCommand),
              SsaAuswertungCommandExecuted, MandantCommandCanExecute);
            VerbleibsbilanzCommand = new PriletraCommand("#" + nameof(VerbleibsbilanzCommand),
              VerbleibsbilanzCommandExecuted, MandantCommandCanExecute);
            TeilnehmerZahlenCommand = new PriletraCommand("#" + nameof(TeilnehmerZahlenCommand),
              TeilnehmerZahlenCommandExecuted, MandantCommandCanExecute);
            VermittlungserfolgCommand = new PriletraCommand("#" + nameof(VermittlungserfolgCommand),
              VermittlungserfolgCommandExecuted, MandantCommandCanExecute);
            BeendigungsbilanzCommand = new PriletraCommand("#" + nameof(BeendigungsbilanzCommand),
              BeendigungsbilanzCommandExecuted, MandantCommandCanExecute);
            StatistikCommand = new PriletraCommand("#" + nameof(StatistikCommand),
              StatistikCommandExecuted, MandantCommandCanExecute);

            // LoggedinCanExecute is used here and for StartseiteCommand, LogoutCommand and
            // DbOptionenCommand.
            BestandWechselnCommand = new PriletraCommand("#" + nameof(BestandWechselnCommand),
              BestandWechselnCommandExecuted, LoggedinCanExecute);
            MandantStammdatenCommand = new PriletraCommand("#" + nameof(MandantStammdatenCommand),
              MandantStammdatenCommandExecuted, MandantCommandCanExecute);
            MandantPersonalCommand = new PriletraCommand("#" + nameof(MandantPersonalCommand),
              MandantPersonalCommandExecuted, MandantCommandCanExecute);
            OrgaCommand = new PriletraCommand("#" + nameof(OrgaCommand),
              OrgaCommandExecuted, MandantCommandCanExecute);
            FallCommand = new PriletraCommand("#" + nameof(FallCommand),
              FallCommandExecuted, MandantCommandCanExecute);
            TeilnehmerCommand = new PriletraCommand("#" + nameof(TeilnehmerCommand),
              TeilnehmerCommandExecuted, MandantCommandCanExecute);
            AdressenCommand = new PriletraCommand("#" + nameof(AdressenCommand),
              AdressenCommandExecuted, MandantCommandCanExecute);
            AuftraegeCommand = new PriletraCommand("#" + nameof(AuftraegeCommand),
              AuftraegeCommandExecuted, MandantCommandCanExecute);
            // AuftragCommand uses AuftragCommandCanExecute, while AuftraegeCommand just above uses
            // the Mandant rule.
            AuftragCommand = new PriletraCommand("#" + nameof(AuftragCommand),
              AuftragCommandExecuted, AuftragCommandCanExecute);

            // MandantCommand is itself gated by MandantCommandCanExecute, the predicate most other
            // commands in this constructor also use.
            MandantCommand = new PriletraCommand("#" + nameof(MandantCommand),
              MandantCommandExecuted, MandantCommandCanExecute);
            PostfachCommand = new PriletraCommand("#" + nameof(PostfachCommand),
              PostfachCommandExecuted, MandantCommandCanExecute);

            KalenderCommand = new PriletraCommand("#" + nameof(KalenderCommand),
              KalenderCommandExecuted, MandantCommandCanExecute);
            AufgabenCommand = new PriletraCommand("#" + nameof(AufgabenCommand),
              AufgabenCommandExecuted, MandantCommandCanExecute);
            FristenCommand = new PriletraCommand("#" + nameof(FristenCommand),
              FristenCommandExecuted, MandantCommandCanExecute);
            ReisenCommand = new PriletraCommand("#" + nameof(ReisenCommand),
              ReisenCommandExecuted, MandantCommandCanExecute);

            // LocalBibliothekCommand and BibliothekCommand each have their own predicate. The
            // update, configuration and overview commands that follow use the Mandant rule.
            LocalBibliothekCommand = new PriletraCommand("#" + nameof(LocalBibliothekCommand),
              LocalBibliothekCommandExecuted, LocalBibliothekCommandCanExecute);
            BibliothekCommand = new PriletraCommand("#" + nameof(BibliothekCommand),
              BibliothekCommandExecuted, BibliothekCommandCanExecute);
            BibliothekenUpdateCommand = new PriletraCommand("#" + nameof(BibliothekenUpdateCommand),
              BibliothekenUpdateCommandExecuted, MandantCommandCanExecute);
            BibliothekenKonfigCommand = new PriletraCommand("#" + nameof(BibliothekenKonfigCommand),
              BibliothekenKonfigCommandExecuted, MandantCommandCanExecute);
            BibliothekenUebersichtCommand = new PriletraCommand("#" + nameof(BibliothekenUebersichtCommand),
              BibliothekenUebersichtCommandExecuted, MandantCommandCanExecute);

            // LeistungsfaktorenCommand follows the active Auftrag rule. LeistungenCommand, right
            // after it, follows the WithWartet Massnahme rule.
            LeistungsfaktorenCommand = new PriletraCommand("#" + nameof(LeistungsfaktorenCommand),
              LeistungsfaktorenCommandExecuted, ActiveAuftragCommandCanExecute);
            LeistungenCommand = new PriletraCommand("#" + nameof(LeistungenCommand),
              LeistungenCommandExecuted, ActiveMassnahmeWithWartetCommandCanExecute);
            ReisekostenCommand = new PriletraCommand("#" + nameof(ReisekostenCommand),
              ReisekostenCommandExecuted, MandantCommandCanExecute);
            KontenCommand = new PriletraCommand("#" + nameof(KontenCommand),
              KontenCommandExecuted, MandantCommandCanExecute);
            GeldtransferCommand = new PriletraCommand("#" + nameof(GeldtransferCommand),
              GeldtransferCommandExecuted, MandantCommandCanExecute);
            // BuchungslistenCommand uses ActiveAuftragCommandCanExecute, while the other booking
            // and account commands around it use the Mandant rule.
            BuchungslistenCommand = new PriletraCommand("#" + nameof(BuchungslistenCommand),
              BuchungslistenCommandExecuted, ActiveAuftragCommandCanExecute);
            FakturierungCommand = new PriletraCommand("#" + nameof(FakturierungCommand),
              FakturierungCommandExecuted, MandantCommandCanExecute);
            BuchungenCommand = new PriletraCommand("#" + nameof(BuchungenCommand),
              BuchungenCommandExecuted, MandantCommandCanExecute);
            KontoauszugCommand = new PriletraCommand("#" + nameof(KontoauszugCommand),
              KontoauszugCommandExecuted, MandantCommandCanExecute);
            BankingCommand = new PriletraCommand("#" + nameof(BankingCommand),
              BankingCommandExecuted, MandantCommandCanExecute);

            OposCommand = new PriletraCommand("#" + nameof(OposCommand),
              OposCommandExecuted, MandantCommandCanExecute);
            AccountCommand = new PriletraCommand("#" + nameof(AccountCommand),
              AccountCommandExecuted, MandantCommandCanExecute);
            SummenSaldenCommand = new PriletraCommand("#" + nameof(SummenSaldenCommand),
              SummenSaldenCommandExecuted, MandantCommandCanExecute);
            DatevExportCommand = new PriletraCommand("#" + nameof(DatevExportCommand),
              DatevExportCommandExecuted, MandantCommandCanExecute);
            BelegimportCommand = new PriletraCommand("#" + nameof(BelegimportCommand),
              BelegimportCommandExecuted, MandantCommandCanExecute);
            HsExportCommand = new PriletraCommand("#" + nameof(HsExportCommand),
              HsExportCommandExecuted, MandantCommandCanExecute);
            WebExchangeCommand = new PriletraCommand("#" + nameof(WebExchangeCommand),
              WebExchangeCommandExecuted, MandantCommandCanExecute);
            // StartseiteCommand only needs LoggedinCanExecute, not the Mandant rule that the
            // commands around it need.
            StartseiteCommand = new PriletraCommand("#" + nameof(StartseiteCommand),
              StartseiteCommandExecuted, LoggedinCanExecute);
            SpeichernCommand = new PriletraCommand("#" + nameof(SpeichernCommand),
              SpeichernCommandExecuted, MandantCommandCanExecute);
            ReportPreviewCommand = new PriletraCommand("#" + nameof(ReportPreviewCommand),
              ReportPreviewCommandExecuted, MandantCommandCanExecute);
            LogoutCommand = new PriletraCommand("#" + nameof(LogoutCommand),
              LogoutCommandExecuted, LoggedinCanExecute);
            // AlwaysCanExecute is shared by several commands, including this one, OptionenCommand,
            // the update and help commands, all NavigateLink commands and ControlPageCommand.
            // These stay enabled whatever the other rules report.
            DbWechselnCommand = new PriletraCommand("#" + nameof(DbWechselnCommand),
              DbWechselnCommandExecuted, AlwaysCanExecute);
            RefreshCommand = new PriletraCommand("#" + nameof(RefreshCommand),
              RefreshCommandExecuted, MandantCommandCanExecute);
            SwitchActionMenuCommand = new PriletraCommand("#" + nameof(SwitchActionMenuCommand),
              SwitchActionMenuCommandExecuted, MandantCommandCanExecute);
            SwitchRibbonViewCommand = new PriletraCommand("#" + nameof(SwitchRibbonViewCommand),
              SwitchRibbonViewCommandExecuted, MandantCommandCanExecute);
            CloseCommand = new PriletraCommand("#" + nameof(CloseCommand),
              CloseCommandExecuted, MandantCommandCanExecute);

            // NeuerTeilnehmerCommand is also the single entry placed into WithParameter near the
            // end of this constructor.
            NeuerTeilnehmerCommand = new PriletraCommand("#" + nameof(NeuerTeilnehmerCommand),
              NeuerTeilnehmerCommandExecuted, MandantCommandCanExecute);
            TeilnehmerauskunftCommand = new PriletraCommand("#" + nameof(TeilnehmerauskunftCommand),
              TeilnehmerauskunftCommandExecuted, MandantCommandCanExecute);

            NeuerKontaktCommand = new PriletraCommand("#" + nameof(NeuerKontaktCommand),
              NeuerKontaktCommandExecuted, MandantCommandCanExecute);
            DocumentCreatorCommand = new PriletraCommand("#" + nameof(DocumentCreatorCommand),
              DocumentCreatorCommandExecuted, MandantCommandCanExecute);

            // NeuerMandantCommand and NeuerAuftragCommand each have their own predicate, so
            // neither depends on the shared Mandant rule.
            NeuerMandantCommand = new PriletraCommand("#" + nameof(NeuerMandantCommand),
              NeuerMandantCommandExecuted, NeuerMandantCommandCanExecute);
            NeuerAuftragCommand = new PriletraCommand("#" + nameof(NeuerAuftragCommand),
              NeuerAuftragCommandExecuted, NeuerAuftragCommandCanExecute);

            // These page command ids are literal strings. Each currently equals '#' plus its field
            // name, but unlike the nameof ids it stays the same if the field is renamed.
            VorgängePageCommand = new PriletraCommand("#VorgängePageCommand",
              VorgängePageCommandExecuted, MandantCommandCanExecute);
            TelefonjournalPageCommand = new PriletraCommand("#TelefonjournalPageCommand",
              TelefonjournalPageCommandExecuted, MandantCommandCanExecute);
            QMStatistikPageCommand = new PriletraCommand("#QMStatistikPageCommand",
              QMStatistikPageCommandExecuted, MandantCommandCanExecute);
            VerträgePageCommand = new PriletraCommand("#VerträgePageCommand",
              VerträgePageCommandExecuted, MandantCommandCanExecute);
            DatenbankenPageCommand = new PriletraCommand("#DatenbankenPageCommand",
              DatenbankenPageCommandExecuted, MandantCommandCanExecute);
            UpdatesPageCommand = new PriletraCommand("#UpdatesPageCommand",
              UpdatesPageCommandExecuted, MandantCommandCanExecute);
            AktivierungenPageCommand = new PriletraCommand("#AktivierungenPageCommand",
              AktivierungenPageCommandExecuted, MandantCommandCanExecute);
            TRFPageCommand = new PriletraCommand("#TRFPageCommand",
              TRFPageCommandExecuted, MandantCommandCanExecute);
            KundenStatistikPageCommand = new PriletraCommand("#KundenStatistikPageCommand",
              KundenStatistikPageCommandExecuted, MandantCommandCanExecute);
            EreignissePageCommand = new PriletraCommand("#EreignissePageCommand",
              EreignissePageCommandExecuted, MandantCommandCanExecute);
            BestandsPageCommand = new PriletraCommand("#BestandsPageCommand",
              BestandsPageCommandExecuted, MandantCommandCanExecute);

            // The Mitglieder, Funktionen, Mitgliedschaften and Beitragsstruktur commands all use
            // the Mandant rule.
            MitgliederCommand = new PriletraCommand("#" + nameof(MitgliederCommand),
              MitgliederCommandExecuted, MandantCommandCanExecute);
            MitgliederFunktionenCommand = new PriletraCommand("#" + nameof(MitgliederFunktionenCommand),
              MitgliederFunktionenCommandExecuted, MandantCommandCanExecute);
            MitgliedschaftenCommand = new PriletraCommand("#" + nameof(MitgliedschaftenCommand),
              MitgliedschaftenCommandExecuted, MandantCommandCanExecute);
            BeitragsstrukturCommand = new PriletraCommand("#" + nameof(BeitragsstrukturCommand),
              BeitragsstrukturCommandExecuted, MandantCommandCanExecute);


            HaushaltCommand = new PriletraCommand("#" + nameof(HaushaltCommand),
              HaushaltCommandExecuted, MandantCommandCanExecute);
            RibbonConfigurationCommand = new PriletraCommand("#" + nameof(RibbonConfigurationCommand),
              RibbonConfigurationCommandExecuted, MandantCommandCanExecute);
            ReportDesignerCommand = new PriletraCommand("#" + nameof(ReportDesignerCommand),
                ReportDesignerCommandExecuted, MandantCommandCanExecute);
            SignaturenCommand = new PriletraCommand("#" + nameof(SignaturenCommand),
              SignaturenCommandExecuted, MandantCommandCanExecute);
            // OptionenCommand is always enabled. MandantOptionenCommand and DbOptionenCommand
            // below it are gated by the Mandant and logged-in rules.
            OptionenCommand = new PriletraCommand("#" + nameof(OptionenCommand),
              OptionenCommandExecuted, AlwaysCanExecute);
            MandantOptionenCommand = new PriletraCommand("#" + nameof(MandantOptionenCommand),
              MandantOptionenCommandExecuted, MandantCommandCanExecute);
            DbOptionenCommand = new PriletraCommand("#" + nameof(DbOptionenCommand),
              DbOptionenCommandExecuted, LoggedinCanExecute);
            UsersCommand = new PriletraCommand("#" + nameof(UsersCommand),
              UsersCommandExecuted, MandantCommandCanExecute);
            TnUsersCommand = new PriletraCommand("#" + nameof(TnUsersCommand),
              TnUsersCommandExecuted, MandantCommandCanExecute);
            SecurityCommand = new PriletraCommand("#" + nameof(SecurityCommand),
              SecurityCommandExecuted, MandantCommandCanExecute);
            // StartMaintanceCommand keeps the spelling "Maintance" in both the field and, through
            // nameof, its id.
            StartMaintanceCommand = new PriletraCommand("#" + nameof(StartMaintanceCommand),
              StartMaintanceCommandExecuted, AlwaysCanExecute);

            ImportEmawDataCommand = new PriletraCommand("#" + nameof(ImportEmawDataCommand),
              ImportEmawDataCommandExecuted, MandantCommandCanExecute);
            // These ids come from fixed GUIDs formatted with "N", which gives 32 lower-case hex
            // digits with no hyphens or braces. Each id is therefore a 33-character string that
            // does not contain the field name, and it stays the same if the field is renamed.
            ImportTnDataCommand = new PriletraCommand($"#{new Guid("4EF30EBA-AB3B-4D9D-9BDE-7AAA10195F2F"):N}",
              ImportTnDataCommandExecuted, MandantCommandCanExecute);
            ImportMaDataCommand = new PriletraCommand($"#{new Guid("5E8B4BC0-20D4-4531-B30A-2603D6D39DA5"):N}",
              ImportMaDataCommandExecuted, MandantCommandCanExecute);
            ImportMgDataCommand = new PriletraCommand($"#{new Guid("73600522-4BCA-428D-B620-966BCAFC5BC5"):N}",
              ImportMgDataCommandExecuted, MandantCommandCanExecute);
            ImportAddressDataCommand = new PriletraCommand($"#{new Guid("B7D77853-B0C7-4F97-B296-A84C08E8C99F"):N}",
              ImportAddressDataCommandExecuted, MandantCommandCanExecute);
            // CopyDataCommand goes back to a nameof id after the GUID-based import ids.
            CopyDataCommand = new PriletraCommand("#" + nameof(CopyDataCommand),
              CopyDataCommandExecuted, MandantCommandCanExecute);
            // File export is gated by IsSeltaniaSupportCanExecute, the only use of that rule here.
            ExportFilesCommand = new PriletraCommand("#" + nameof(ExportFilesCommand),
              ExportFilesCommandExecuted, IsSeltaniaSupportCanExecute);
            // ToolboxCommand and AdminToolboxCommand run the same handler, ToolboxCommandExecuted.
            // They differ only in id and in predicate: the Mandant rule here,
            // IsAdminWithMandantCanExecute for the admin command.
            ToolboxCommand = new PriletraCommand("#" + nameof(ToolboxCommand),
              ToolboxCommandExecuted, MandantCommandCanExecute);
            AdminToolboxCommand = new PriletraCommand("#" + nameof(AdminToolboxCommand),
              ToolboxCommandExecuted, IsAdminWithMandantCanExecute);
            // CheckUpdatesCommand and UpdateSettingsCommand use AlwaysCanExecute, so they are
            // available even without a Mandant or a login.
            CheckUpdatesCommand = new PriletraCommand("#" + nameof(CheckUpdatesCommand),
              CheckUpdatesCommandExecuted, AlwaysCanExecute);
            UpdateSettingsCommand = new PriletraCommand("#" + nameof(UpdateSettingsCommand),
              UpdateSettingsCommandExecuted, AlwaysCanExecute);
            // SwitchUserRightsCommand and ReloadOriginalRightsCommand each have a dedicated
            // predicate instead of a shared one.
            SwitchUserRightsCommand = new PriletraCommand("#" + nameof(SwitchUserRightsCommand),
              SwitchUserRightsCommandExecuted, SwitchUserRightsCanExecute);
            ReloadOriginalRightsCommand = new PriletraCommand("#" + nameof(ReloadOriginalRightsCommand),
              ReloadOriginalRightsCommandExecuted, ReloadOriginalRightsCanExecute);

            AnwendungBeendenCommand = new PriletraCommand("#" + nameof(AnwendungBeendenCommand),
              AnwendungBeendenCommandExecuted, AlwaysCanExecute);

            // The three OnlineFile commands share OnlineFileCanExecute, so check-in, undo and open
            // are enabled or disabled together.
            OnlineFileCheckInCommand = new PriletraCommand("#" + nameof(OnlineFileCheckInCommand),
              OnlineFileCheckInCommandExecuted, OnlineFileCanExecute);
            OnlineFileUndoCommand = new PriletraCommand("#" + nameof(OnlineFileUndoCommand),
              OnlineFileUndoCommandExecuted, OnlineFileCanExecute);
            OnlineFileOpenCommand = new PriletraCommand("#" + nameof(OnlineFileOpenCommand),
              OnlineFileOpenCommandExecuted, OnlineFileCanExecute);

            HelpCommand = new PriletraCommand("#" + nameof(HelpCommand),
              HelpCommandExecuted, AlwaysCanExecute);
            ServiceCommand = new PriletraCommand("#" + nameof(ServiceCommand),
              ServiceCommandExecuted, MandantCommandCanExecute);
            // SendEMailCommand is gated by SendEMailCommandCanExecute, separately from
            // SendMessageCommand and its predicate.
            SendEMailCommand = new PriletraCommand("#" + nameof(SendEMailCommand),
              SendEMailCommandExecuted, SendEMailCommandCanExecute);
            // NavigateLinkCommand is handed to the rich text box type at the end of this
            // constructor, so it must be created before that assignment. The four NavigateLink
            // variants after it are separate commands with their own handlers.
            NavigateLinkCommand = new PriletraCommand("#" + nameof(NavigateLinkCommand),
              NavigateLinkCommandExecuted, AlwaysCanExecute);
            NavigateLinkTabCommand = new PriletraCommand("#" + nameof(NavigateLinkTabCommand),
              NavigateLinkTabCommandExecuted, AlwaysCanExecute);
            NavigateLinkExternCommand = new PriletraCommand("#" + nameof(NavigateLinkExternCommand),
              NavigateLinkExternCommandExecuted, AlwaysCanExecute);
            NavigateLinkCopyCommand = new PriletraCommand("#" + nameof(NavigateLinkCopyCommand),
              NavigateLinkCopyCommandExecuted, AlwaysCanExecute);
            NavigateLinkCopyAlgCommand = new PriletraCommand("#" + nameof(NavigateLinkCopyAlgCommand),
              NavigateLinkCopyAlgCommandExecuted, AlwaysCanExecute);
            // RefreshCanExecuteCommand is itself always enabled, so it stays usable whatever state
            // the other predicates are in.
            RefreshCanExecuteCommand = new PriletraCommand("#" + nameof(RefreshCanExecuteCommand),
              RefreshCanExecuteCommandExecuted, AlwaysCanExecute);

            TermObjectsCommand = new PriletraCommand("#" + nameof(TermObjectsCommand),
              TermObjectsCommandExecuted, MandantCommandCanExecute);

            // ControlPageCommand uses a literal id like the page commands above, and its predicate
            // is AlwaysCanExecute.
            ControlPageCommand = new PriletraCommand("#ControlPageCommand",
              ControlPageCommandExecuted, AlwaysCanExecute);

            // The collection expression leaves LicenseResultList empty but non-null from type
            // initialization on.
            LicenseResultList = [];

            // DateTime.Now gives local wall-clock time, so lastchange starts at the moment
            // MainCommands is first used, not at application start.
            lastchange = DateTime.Now;

            // AllowedTypes holds exactly the seven EmawSendTypes values listed here, in this
            // order. Any value not written here is not in it.
            AllowedTypes = [EmawSendTypes.AGHMassnahmebericht,
                EmawSendTypes.AGHMonatsabrechnung,
                EmawSendTypes.AGHKorrekturMonatsabrechnung,
                EmawSendTypes.AGHNeuMonatsabrechnung,
                EmawSendTypes.AGHNeuKorrekturMonatsabrechnung,
                EmawSendTypes.BestaetigungAufstockungPlatzkapazitaet,
                EmawSendTypes.AblehnungAufstockungPlatzkapazitaet];

            // This pattern matches a trailing "[#digits]" and captures the digits. For "Name
            // [#42]", group 1 is "42". "Name [#42] " with a trailing space fails, because $ allows
            // only the end or a final newline after the bracket. RegexOptions.Compiled pays its
            // compile cost once, here.
            newTnDirEnding = new Regex(@"\[#([0-9]+)\]$", RegexOptions.Compiled);
            // This pattern matches a trailing "(digits)". "Name (42)" gives group 1 "42". "Name
            // (42,7)" does not match, because a comma is not a digit; that form is matched by
            // oldTvDirEnding instead. "Name [#42]" is not matched either.
            oldTnDirEnding = new Regex(@"\(([0-9]+)\)$", RegexOptions.Compiled);
            // This pattern matches two comma-separated numbers in trailing parentheses with no
            // spaces. "Name (42,7)" gives group 1 "42" and group 2 "7". "Name (42, 7)" fails
            // because of the space after the comma.
            oldTvDirEnding = new Regex(@"\(([0-9]+),([0-9]+)\)$", RegexOptions.Compiled);

            // WithParameter holds a single command. It is built after NeuerTeilnehmerCommand is
            // assigned, so its element is the created command and not null.
            WithParameter =
            [
                NeuerTeilnehmerCommand
            ];

            // Parent reads MainWindow.Instance once, when the type initializes. Which window it
            // gets therefore depends on when MainCommands is first touched.
            Parent = MainWindow.Instance;

            // This assigns the already created NavigateLinkCommand to the static LinkCommand of
            // StreamRichTextBox. If the assignment ran before the command was created, null would
            // be stored instead.
            Raldero.Components.Editors.Text.StreamRichTextBox.LinkCommand = NavigateLinkCommand;
        }
    }
}
