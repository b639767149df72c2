/*
 * Builds the ribbon category for participants in two phases. BuildRibbonItems registers ribbon
 * commands under RibbonCommandIdentifier keys through AddCommand. CreateDefaultRibbonCategory then
 * looks a subset of those commands up by key with GetCommand or GetCommands and arranges them into
 * five groups inside one category. Split commands take their dropdown entries through GetCommand
 * while they are being constructed, so each helper registers the child commands before the split
 * that lists them. The EMAW commands and the Jobportal command are registered only when Licensing
 * reports the matching module as licensed. The finished category carries a presentation condition
 * on ActualPersonType.
 */
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataModel;
using DevExpress.Xpf.Grid.Hierarchy;
using Priletra.life.Ribbon.Customization;
using Raldero.Components.Ribbon.Customization;
using Raldero.Types.Enums;
using System.Windows;
using System.Windows.Markup;


namespace Priletra.life.Managers
{
    /// <summary>
    /// Uses AddCommand, GetCommand, GetCommands and MainCommands without declaring them, so these
    /// come from RibbonCategoryManagerBase. The class adds no fields; all state lives in the base.
    /// </summary>
    public class RibbonCategoryTnManager : RibbonCategoryManagerBase
    {
        /// <summary>
        /// Passes the configuration manager straight to the base constructor and does nothing else.
        /// </summary>
        public RibbonCategoryTnManager(RibbonConfigurationManager MainManager) : base(MainManager)
        {
        }

        /// <summary>
        /// Only looks commands up and never registers them, so it reads what BuildRibbonItems
        /// stored. Groups hold the split commands rather than their children, so an entry such as
        /// Medikation appears only in its split's dropdown. EmawSplit and Jobportal exist only if
        /// their licence checks passed during registration.
        /// </summary>
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // ActualPersonPane is stored by the guarded AddCommand in
            // CreateTnGroupGeneralCommands, which creates it only when no command exists under
            // that key yet.
            var ActualPersonGroup = new RibbonActualPersonGroup(true, GetCommand(RibbonCommandIdentifier.ActualPersonPane));

            // Two of the three entries are splits, AllgemeineStammdatenSplit and
            // MedizinischeDatenSplit, which bundle the document commands and the medical commands
            // behind one button each. WeitereInformationen is a plain command.
            var GeneralGroup = new RibbonGroup("Allgemein", true, "form-list-user", GetCommands(RibbonCommandIdentifier.AllgemeineStammdatenSplit, RibbonCommandIdentifier.WeitereInformationen, RibbonCommandIdentifier.MedizinischeDatenSplit));

            // Both education entries are plain commands registered in
            // CreateTnGroupEducationCommands, with no split involved.
            var EducationGroup = new RibbonGroup("Schule & Beruf", true, "education-tools", GetCommands(RibbonCommandIdentifier.SchuleBeruf, RibbonCommandIdentifier.Zeugnisse));

            // TeilnahmeverlaufSplit bundles Teilnahmeverlauf, Gruppenzuordnung,
            // RessourcenZuweisung and FristenTn. BamfKursanmeldung and Teilnehmerprofil sit beside
            // it as plain commands.
            var OrderGroup = new RibbonGroup("Teilnahme", true, "relations-list",
                GetCommands(RibbonCommandIdentifier.TeilnahmeverlaufSplit, RibbonCommandIdentifier.BamfKursanmeldung, RibbonCommandIdentifier.Teilnehmerprofil));

            // Mixes EMAW and Jobportal, which are registered only under licence, with BAMF and DRV
            // commands, which are registered unconditionally.
            var InterfaceGroup = new RibbonGroup("Schnittstellen", true, "internet-link",
                GetCommands(RibbonCommandIdentifier.EmawSplit, RibbonCommandIdentifier.BamfTransaktionSplit, RibbonCommandIdentifier.DrvTransaktionen, RibbonCommandIdentifier.Jobportal));

            var TnCategory = new RibbonCategory("TEILNEHMER", true, ActualPersonGroup, GeneralGroup, EducationGroup, OrderGroup, InterfaceGroup);

            // A DevExpress criteria object equivalent to [ActualPersonType] = 1. The category is
            // meant to be presented only while the evaluated ActualPersonType equals 1 and is
            // hidden for any other value.
            TnCategory.SetPresentationCondition(new BinaryOperator("ActualPersonType", 1, BinaryOperatorType.Equal));

            return TnCategory;
        }

        /// <summary>
        /// Runs the four registration helpers in sequence. CreateDefaultRibbonCategory reads these
        /// commands, including the ActualPersonPane item created by the first helper, so it depends
        /// on this method having populated them.
        /// </summary>
        public override void BuildRibbonItems()
        {
            CreateTnGroupGeneralCommands();
            CreateTnGroupEducationCommands();
            CreateTnGroupOrderCommands();
            CreateTnGroupInterfacesCommands();
        }


        private void CreateTnGroupGeneralCommands()
        {

            // The null check means a pane item already stored under ActualPersonPane is kept as it
            // is. A repeated call of this helper therefore creates no second pane item.
            if (GetCommand(RibbonCommandIdentifier.ActualPersonPane) == null)
            {
                AddCommand(RibbonCommandIdentifier.ActualPersonPane, new ActualPersonPaneItem("Aktuelle Person", "Zeigt die aktuell gewählte Person mit Profilbild, Namen und zugeordnetem Auftrag an."));
            }

            // Registered before AllgemeineStammdatenSplit, which reads it back with GetCommand, so
            // that the split can list it in its dropdown.
            AddCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten,
                new RibbonCommand("Allgemeine Stammdaten", "form-list-user", "Stammdaten zur Person",
                "Enthält allgemeine Angaben zur Person, wie z.B. Name, Anschriften und weitere Merkmale.",
                MainCommands.StammdatenCommand));

            // BibliothekCommand is paired with InterneBibliotheksarten.Teilnehmer, so the command
            // is created with the participant library type as its extra argument.
            AddCommand(RibbonCommandIdentifier.TnOnlineDokumente, 
                new RibbonCommand("Dokumente", "library-db", 
                "Online-Dokumente", "Enthält Dokumente, die zur Person in der Online-Dokumentenverwaltung abgelegt wurden.", 
                MainCommands.BibliothekCommand, InterneBibliotheksarten.Teilnehmer));

            AddCommand(RibbonCommandIdentifier.TnLokaleDokumente,
                new RibbonCommand("Lokale Dokumente", "library-local",
                "Lokale Dokumente", "Enthält Dokumente, die zur Person in der lokalen Dokumentenverwaltung abgelegt wurden.", 
                MainCommands.LocalBibliothekCommand, true));

            AddCommand(RibbonCommandIdentifier.TnFormulare,
                new RibbonCommand("Formulare", "form-design-filled",
                "Formulare", "Enthält die zur Person erstellten Formulare.",
                MainCommands.FormulareCommand));

            // The upper button invokes StammdatenCommand directly. The dropdown lists the commands
            // fetched here by key, which is why this call comes after the four AddCommand calls
            // above. Moving it earlier would hand the split lookups made before those commands
            // exist.
            AddCommand(RibbonCommandIdentifier.AllgemeineStammdatenSplit,
                new RibbonSplitCommand("Allgemeine Stammdaten", "form-list-user", "Stammdaten zur Person", 
                    "Der obere Teil des Menüpunkts enthält allgemeine Stammdaten der Person. Der untere öffnet eine Auswahl an Optionen zu den Dokumenten des Teilnehmers.",
                    MainCommands.StammdatenCommand, GetCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten),
                    GetCommand(RibbonCommandIdentifier.Stammdatenübersicht),
                    GetCommand(RibbonCommandIdentifier.TnOnlineDokumente),
                    GetCommand(RibbonCommandIdentifier.TnLokaleDokumente),
                    GetCommand(RibbonCommandIdentifier.TnFormulare)));

            AddCommand(RibbonCommandIdentifier.WeitereInformationen,
                new RibbonCommand("Weitere Informationen", "form-items-user1", "Weitere Infos zur Person",
                "Enthält erweiterte Angaben zur Person wie z.B. Hintergründe, Krankenkasse, Unterbringung und teilnahmeabhängige Zusatzangaben.",
                MainCommands.WeitereInfosCommand));

            // Notfallinfo, Personalbogen and Medikationsblatt all use InfoCommand. They differ
            // only in the string passed with it, which matches each entry's caption.
            AddCommand(RibbonCommandIdentifier.Notfallinfo, 
                new RibbonCommand("Notfallinfo", "red-cross", "Notfallinformationen", 
                "Erstellen Sie hier einen Ausdruck, der alle im Notfall relevanten medizinischen Daten beinhaltet.",
                "Insbesondere für Reha-Maßnahmen", 
                MainCommands.InfoCommand, "Notfallinfo"));

            AddCommand(RibbonCommandIdentifier.Personalbogen,
                new RibbonCommand("Personalbogen", "business-card-info", 
                "Personalbogen", "Erstellen Sie hier einen Ausdruck, der alle wichtigen medizinischen Personendaten beinhaltet.",
                "Insbesondere für Reha-Maßnahmen",
                MainCommands.InfoCommand, "Personalbogen"));

            AddCommand(RibbonCommandIdentifier.Medikationsblatt,
                new RibbonCommand("Medikationsblatt", "medicine-pills-blister-info", 
                "Medikationsblatt", "Erstellen Sie hier einen Ausdruck, der die zu verabreichenden Medikamente beinhaltet.",
                "Insbesondere für Reha-Maßnahmen", 
                MainCommands.InfoCommand, "Medikationsblatt"));

            // Unlike the printouts above, this command has its own AUBescheinigungenCommand. Its
            // note says it affects the attendance list.
            AddCommand(RibbonCommandIdentifier.AuBescheinigungen,
                new RibbonCommand("AU-Bescheinigungen", "medical-clipboard",
                "Arbeitsunfähigkeitsbescheinigungen", "Hier können Sie vorliegende AU-Bescheinigungen erfassen und direkt mit der Anwesenheitsliste abgleichen.",
                "Auswirkung auf Anwesenheitsliste", 
                MainCommands.AUBescheinigungenCommand));

            AddCommand(RibbonCommandIdentifier.MedizinischeStammdaten,
                new RibbonCommand("Medizinische Stammdaten", "report-medical-filled",
                "Medizinische Daten", "Erfassen Sie hier die relevantesten medizinischen Daten und Ergebnisse der Untersuchungen.",
                "Insbesondere für Reha-Maßnahmen", 
                MainCommands.MedDatCommand));

            AddCommand(RibbonCommandIdentifier.Medikation,
                new RibbonCommand("Medikation", "medicine-pills-blister",
                "Medikation", "Erfassen Sie hier die verschriebenen und zu verabreichenden Medikamente.",
                "Auswirkung auf Anwesenheitsliste",
                MainCommands.MedikationCommand));

            // Its own action is MedDatSplitCommand, separate from the child commands. The two
            // separators split the dropdown into three blocks: the three InfoCommand printouts,
            // the AU entry, and the medical data entries. All seven children must already be
            // registered above.
            AddCommand(RibbonCommandIdentifier.MedizinischeDatenSplit,
                new RibbonSplitCommand("Medizinische Daten", "medical-clipboard", "Medizinische Daten zur Person",
                "Der obere Teil dieser Schaltfläche öffnet die AU-Bescheinigungen, der untere die Navigation zu weiteren medizinischen Daten der Person.",
                MainCommands.MedDatSplitCommand,
                GetCommand(RibbonCommandIdentifier.Notfallinfo),
                GetCommand(RibbonCommandIdentifier.Personalbogen),
                GetCommand(RibbonCommandIdentifier.Medikationsblatt),
                new RibbonSeperator(),
                GetCommand(RibbonCommandIdentifier.AuBescheinigungen),
                new RibbonSeperator(),
                GetCommand(RibbonCommandIdentifier.MedizinischeStammdaten),
                GetCommand(RibbonCommandIdentifier.Medikation)));

        }


        /// <summary>
        /// Registers the two commands that EducationGroup references directly by key, so their
        /// order relative to each other does not matter.
        /// </summary>
        private void CreateTnGroupEducationCommands()
        {

            AddCommand(RibbonCommandIdentifier.SchuleBeruf,
                new RibbonCommand("Schule und Beruf", "education-tools", "Schule und Beruf",
                "Enthält Angaben zur schulischen Vorbildung und dem schulischen / beruflichen Werdegang (auch den aktuellen Schulbesuch bzw. die aktuelle Ausbildung).",
                "Wird je nach Maßnahmeart vielfältig verwendet.",
                MainCommands.AusbildungCommand));

            AddCommand(RibbonCommandIdentifier.Zeugnisse,
                new RibbonCommand("Zeugnisse", "diploma", "Zeugnisse",
                "Erfassen Sie hier die relevanten (Schul)Zeugnisse und vergleichen Sie die Entwicklung und den Fortschritt.",
                MainCommands.ZeugnisseCommand));

        }


        private void CreateTnGroupOrderCommands()
        {

            // The plain participation command. It is both a dropdown entry of
            // TeilnahmeverlaufSplit and shares that split's top action, MassnahmedatenCommand.
            AddCommand(RibbonCommandIdentifier.Teilnahmeverlauf,
                new RibbonCommand("Teilnahme", "relations-list", "Teilnahme / Maßnahmedaten",
                "Enthält Informationen über den zeitlichen Ablauf bzw. die Teilnahme an Maßnahmen und die zuständigen Beteiligten.",
                "Auswirkung auf alle Programmbereiche und Berechtigungen",
                MainCommands.MassnahmedatenCommand));

            AddCommand(RibbonCommandIdentifier.Gruppenzuordnung, 
                new RibbonCommand("Gruppenzuordnung", "user-group-arrow-left", "Gruppenzuordnung",
                "Hier können Sie zu organisatorischen Zwecken den Tn in Gruppen aufnehmen bzw. die Gruppen konfigurieren. Weiterhin können Sie die weiteren Zuordnungen erfassen.",
                "Auswirkung auf den Personenfilter",
                MainCommands.GruppenzuordnungCommand));

            AddCommand(RibbonCommandIdentifier.RessourcenZuweisung,
                new RibbonCommand("Ressourcen-Buchungen", "resource", "Ressourcen-Buchungen",
                "Hier können Sie Ressourcen für die gewählte Person bzw. Teilnahme reservieren und buchen. Ressourcen können Dienstwagen, Arbeitsstellen, Lehrmittel, Räume etc. sein.",
                "Ressourcen werden unter Organisation verwaltet",
                MainCommands.RessourcenZuweisungCommand));

            // FristenCommand is paired with FristenPageModes.Tn, which ties the deadline view to
            // the participant mode.
            AddCommand(RibbonCommandIdentifier.FristenTn,
                new RibbonCommand("Fristen", "alert-filled", "Fristen zum Tn",
                "Übersicht über die Fristen, die zum gewählten Tn gehören.",
                MainCommands.FristenCommand, Priletra.life.Fristen.FristenPageModes.Tn));

            // The upper button runs MassnahmedatenCommand, the same command as Teilnahmeverlauf.
            // The dropdown takes the four commands registered just above, so this call has to stay
            // after them.
            AddCommand(RibbonCommandIdentifier.TeilnahmeverlaufSplit,
                new RibbonSplitCommand("Teilnahme", "relations-list", "Teilnahme / Maßnahmedaten",
                "Der obere Teil des Menüpunkts enthält Informationen über den zeitlichen Ablauf bzw. die Teilnahme an Maßnahmen und die zuständigen Beteiligten. Der untere öffnet die Navigation zur Gruppenverwaltung und zu den Ressourcen-Buchungen.",
                MainCommands.MassnahmedatenCommand, 
                GetCommand(RibbonCommandIdentifier.Teilnahmeverlauf),
                GetCommand(RibbonCommandIdentifier.Gruppenzuordnung),
                GetCommand(RibbonCommandIdentifier.RessourcenZuweisung),
                GetCommand(RibbonCommandIdentifier.FristenTn)));

            // BamfKursanmeldung and Teilnehmerprofil are registered after the split because
            // nothing here looks them up. OrderGroup references them directly.
            AddCommand(RibbonCommandIdentifier.BamfKursanmeldung,
                new RibbonCommand("Einstufungstest Kursanmeldung", "flag-germany-certificate", "BAMF-Anmeldedaten", 
                    "Geben Sie auf dieser Seite die Daten ein, die zur Erstellung bzw. Übermittlung der Kursanmeldungen für das BAMF erforderlich sind.",
                "Nur für Integrationskurse nach IntV",
                MainCommands.BamfDatenCommand));

            AddCommand(RibbonCommandIdentifier.Teilnehmerprofil,
                new RibbonCommand("Bewerberprofil", "user-profile", "Bewerberprofil",
                "Erfassen Sie hier die vermittlungsrelevanten Daten, die (bei der Verwendung von EMAW) zum Maßnahmeende an die BA übermittelt werden.",
                "Dient teilweise für Jobportale",
                MainCommands.TeilnehmerProfilCommand));


        }


        private void CreateTnGroupInterfacesCommands()
        {
            // The whole EMAW block, including EmawSplit, sits inside this check. Without the emaw
            // licence none of these keys is registered, and the InterfaceGroup lookup of EmawSplit
            // then receives whatever GetCommands yields for an absent key.
            if (Licensing.IsLicensed(Licensing.Modules.emaw))
            {
                // The three message-history commands and the archive all use EPostfachCommand.
                // They are told apart only by the string argument: EmawTn, EmawMn, Emaw or archiv.
                AddCommand(RibbonCommandIdentifier.EmawVerlaufTn,
                new RibbonCommand("Nachrichten zur Teilnahme", "user-group-emaw", "Nachrichten zur Teilnahme",
                "Hier erhalten Sie Zugriff auf die Nachrichten zur aktuell ausgewählten Tn.",
                "Nur für EMAW der BA",
                MainCommands.EPostfachCommand, "EmawTn"));

                AddCommand(RibbonCommandIdentifier.EmawVerlaufAuftrag,
                    new RibbonCommand("Nachrichten zur Maßnahme", "contract-emaw", "Nachrichten zur Maßnahme",
                    "Hier erhalten Sie Zugriff auf die EMAW-Nachrichten der ausgewählten Maßnahme.",
                    "Nur für EMAW der BA",
                    MainCommands.EPostfachCommand, "EmawMn"));

                AddCommand(RibbonCommandIdentifier.EmawVerlaufMandant,
                    new RibbonCommand("Nachrichten zum Mandanten", "company-building-emaw", "Nachrichten zum Mandanten",
                    "Hier erhalten Sie Zugriff auf die Nachrichten für den aktuellen Mandanten.",
                    "Nur für EMAW der BA",
                    MainCommands.EPostfachCommand, "Emaw"));

                AddCommand(RibbonCommandIdentifier.EmawArchiv,
                    new RibbonCommand("Nachrichtenarchiv", "archive-box-emaw", "Archivierte Nachrichten",
                    "Hier erhalten Sie Zugriff auf archivierte Nachrichten für den aktuellen Mandanten.",
                    "Nur für EMAW der BA",
                    MainCommands.EPostfachCommand, "archiv"));

                // The only EMAW entry using SendMessageCommand. It passes EmawSendTypes.Mitteilung
                // instead of a string.
                AddCommand(RibbonCommandIdentifier.EmawMitteilung,
                    new RibbonCommand("Neue Mitteilung senden", "mail", "Mitteilung",
                    "Diese Funktion bietet Ihnen die Möglichkeit zum aktuellen Tn eine Nachricht an die BA zu senden.",
                    "Nur für EMAW der BA",
                    MainCommands.SendMessageCommand, emawUi.EmawSendTypes.Mitteilung));

                // The top button repeats the EmawVerlaufTn action, EPostfachCommand with EmawTn,
                // so clicking it opens the same view as the first dropdown entry. The separators
                // split the dropdown into the message histories, the archive and sending a
                // message.
                AddCommand(RibbonCommandIdentifier.EmawSplit,
                new RibbonSplitCommand("Kommunikation", "EmawLogo", "Elektronische Maßnahmeabwicklung",
                "Hier erhalten Sie Zugriff auf die EMAW-Nachrichten, die aktuell relevant sind.",
                "Nur für EMAW der BA",
                MainCommands.EPostfachCommand, "EmawTn",
                GetCommand(RibbonCommandIdentifier.EmawVerlaufTn),
                GetCommand(RibbonCommandIdentifier.EmawVerlaufAuftrag),
                GetCommand(RibbonCommandIdentifier.EmawVerlaufMandant),
                new RibbonSeperator(),
                GetCommand(RibbonCommandIdentifier.EmawArchiv),
                new RibbonSeperator(),
                GetCommand(RibbonCommandIdentifier.EmawMitteilung)));
            }

            // The BAMF commands are registered with no licence check, unlike the EMAW block above.
            AddCommand(RibbonCommandIdentifier.BamfTransaktionTn,
                new RibbonCommand("BAMF-Transaktionsprotokoll (Teilnehmer)", "BAMF", "BAMF-Transaktionsprotokoll",
                "Hier haben Sie die Möglichkeit auf das Protokoll der Transaktionen für den aktuell gewählten Teilnehmer zuzugreifen.",
                "Nur für Integrationskurse nach IntV",
                MainCommands.BamfTnTransaktionCommand));

            AddCommand(RibbonCommandIdentifier.BamfTransaktionAuftrag,
                new RibbonCommand("BAMF-Transaktionsprotokoll (Kurs)", "BAMF", "BAMF-Transaktionsprotokoll",
                "Hier haben Sie die Möglichkeit auf das das Protokoll der Transaktionen für den aktiven Auftrag zuzugreifen.",
                "Nur für Integrationskurse nach IntV",
                MainCommands.BamfAuftragTransaktionCommand, "BAMFTRANS"));

            // Uses BamfCommand, the same top action as BamfTransaktionSplit. The split's upper
            // button and this dropdown entry therefore invoke the same command.
            AddCommand(RibbonCommandIdentifier.BamfTransaktionMandant,
                new RibbonCommand("BAMF-Transaktionsprotokoll (Mandant)", "BAMF", "BAMF-Transaktionsprotokoll",
                "Hier haben Sie die Möglichkeit auf das Protokoll der Transaktionen des Mandanten zuzugreifen.",
                "Nur für Integrationskurse nach IntV",
                MainCommands.BamfCommand));

            // The registration entry and the user-management entry below both use
            // BamfDeBeVCommand. They are told apart only by the REG or LOGIN argument.
            AddCommand(RibbonCommandIdentifier.BamfDeBeVRegistration,
                new RibbonCommand("DeBeV-Registrierung", "BAMF", "DeBeV-Registrierung",
                "Öffnet die Registrierungsseite der Delegierten Benutzerverwaltung des BAMF. Hier können sich Anbieter von Integrationskursen erstmalig anmelden, nachdem Sie den Registrierungscode erhalten haben.",
                "Nur für Integrationskurse nach IntV",
                MainCommands.BamfDeBeVCommand, "REG"));

            AddCommand(RibbonCommandIdentifier.BamfDelegierteBenutzerveraltung,
                new RibbonCommand("Delegierte Benutzerverwaltung", "BAMF", "DeBeV-Registrierung",
                "Öffnet die Seite der DeBeV des BAMF. Hier können Sie die Benutzer der InGe-Online-Schnittstelle verwalten.",
                "Nur für Integrationskurse nach IntV",
                MainCommands.BamfDeBeVCommand, "LOGIN"));

            // Built after its five children so that every GetCommand lookup finds an entry. The
            // separator divides the three transaction logs from the two DeBeV entries.
            AddCommand(RibbonCommandIdentifier.BamfTransaktionSplit,
                new RibbonSplitCommand("BAMF InGe-Online", "BAMF", "BAMF Schnittstelle",
                "Hier haben Sie die Möglichkeit auf Funktionen der InGe-Online-Schnittstelle zuzugreifen",
                "Nur für Integrationskurse nach IntV",
                MainCommands.BamfCommand, 
                GetCommand(RibbonCommandIdentifier.BamfTransaktionTn), 
                GetCommand(RibbonCommandIdentifier.BamfTransaktionAuftrag),
                GetCommand(RibbonCommandIdentifier.BamfTransaktionMandant),
                new RibbonSeperator(),
                GetCommand(RibbonCommandIdentifier.BamfDeBeVRegistration),
                GetCommand(RibbonCommandIdentifier.BamfDelegierteBenutzerveraltung)));

            // Registered unconditionally and placed directly in InterfaceGroup without a split.
            AddCommand(RibbonCommandIdentifier.DrvTransaktionen,
                new RibbonCommand("LBR-Transaktionen", "DrvLogo", "LBR-Transaktionen (DRV)",
                "Hier haben Sie die Möglichkeit auf das Logbuch der Transaktionen zur Deutschen Rentenversicherung zuzugreifen.",
                "Nur für die LBR-Leistungsdokumentation",
                MainCommands.DrvCommand));     

            // Jobportal is registered only under the jnw licence. InterfaceGroup references it by
            // key regardless, as with EmawSplit.
            if (Licensing.IsLicensed(Licensing.Modules.jnw))
            {
                AddCommand(RibbonCommandIdentifier.Jobportal,
                    new RibbonCommand("Jobportal", "internet-link", "Jobportal",
                    "In diesem Programmbereich (de-)aktivieren Sie die Schnittstelle zum Jobportal für diesen Tn.",
                    "Nur für das Jobportal",
                    MainCommands.JobnetzwerkCommand));
            }

        }
    }
}
