/*
 * Builds the default "AUFTRAG" ribbon category and registers the commands it shows.
 * BuildRibbonItems registers one command object per RibbonCommandIdentifier.
 * CreateDefaultRibbonCategory then fetches those objects by the same identifiers and bundles them
 * into groups, so it depends on that registration having already run. Most groups, and some single
 * commands, get DevExpress criteria over the properties ActualOrderType, ActualOrderUseInGe,
 * ActualOrderUseKursnet and ActualOrderUseEmaw. The order-type values come from looking up
 * Listings.Auftragstypen by Kürzel, which makes ribbon visibility depend on the type and flags of
 * the currently selected order.
 */
using System;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using Raldero.Components.Ribbon;
using Raldero.Components.Ribbon.Customization;
using Raldero.Types.Enums;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Model.Auftragsbezogene_Daten;
using Priletra.life.Ribbon.Customization;
using Priletra.life.Types;
using Priletra.life.Types.Enums;

namespace Priletra.life.Managers
{
    public class RibbonCategoryOrderManager : RibbonCategoryManagerBase
    {
        #region Constructors

        /// <summary>
        /// Adds nothing of its own and hands the configuration manager to the base class.
        /// </summary>
        public RibbonCategoryOrderManager(RibbonConfigurationManager MainManager)
            : base(MainManager)
        { }

        #endregion

        #region Methods

        #region Create default configuration

        /// <summary>
        /// Erstellt die Gruppeneinstellungen für die Ribbonkategorie "Auftrag".
        /// </summary>
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // Zusätzliche Eigenschaften
            RibbonActualOrderGroup groupaktproj = new(true, GetCommand(RibbonCommandIdentifier.ActualOrderPane));

            // Default groups
            var groupsettings = new RibbonGroup("Einstellungen", true, "contract-list",
                GetCommands(RibbonCommandIdentifier.Aufträge,
                            RibbonCommandIdentifier.AuftragStammdaten,
                            RibbonCommandIdentifier.AuftragMarketing));

            // These identifiers are looked up with GetCommands, so each one must have been
            // registered through AddCommand before this runs.
            var groupdatalists = new RibbonGroup("Daten & Listen", true, "sheet-calculate-small",
                    GetCommands(RibbonCommandIdentifier.TeilnehmerlisteAuftrag,
                                RibbonCommandIdentifier.AnwesenheitslisteAuftrag,
                                RibbonCommandIdentifier.TnAkquise,
                                RibbonCommandIdentifier.AuftragLeistungenOverview,
                                RibbonCommandIdentifier.QualifizierungslogbuchAuftrag,
                                RibbonCommandIdentifier.KursbuchAuftrag,
                                RibbonCommandIdentifier.DokumenteAuftrag,
                                RibbonCommandIdentifier.AuftragFormulare,
                                RibbonCommandIdentifier.FristenProject));
            // Hides the forms command for AGH orders. Single() throws if zero or more than one
            // order type has Kürzel "AGH", so this method depends on the listing holding exactly
            // one. If that type's ID were 7, the criterion reads ActualOrderType <> 7. The
            // condition is set on the shared registered command object rather than on the group.
            this.GetCommand(RibbonCommandIdentifier.AuftragFormulare)
                .SetPresentationCondition(new BinaryOperator("ActualOrderType",
                Listings.Auftragstypen.Where(x => x.Kürzel == "AGH").Select(x => x.ID).Single(), BinaryOperatorType.NotEqual));

            // This group reuses the BAMF commands registered in CreateGroupBamfCommands.
            var bamfgroup = new RibbonGroup("BAMF", true, "contract-internet",
                GetCommands(RibbonCommandIdentifier.IntegrationskursdatenAuftrag, RibbonCommandIdentifier.Kursmeldungen, RibbonCommandIdentifier.Sprachtestmelden, RibbonCommandIdentifier.BamfTransaktionAuftrag));

            // Shows the group when the order is of type DTZ or when its ActualOrderUseInGe flag is
            // true; either condition alone is enough. As above, Single() throws unless exactly one
            // DTZ type exists.
            var bamfgroupCondition = CriteriaOperator.Or(new BinaryOperator("ActualOrderType",
                Listings.Auftragstypen.Where(x => x.Kürzel == "DTZ").Select(x => x.ID).Single(), BinaryOperatorType.Equal),
                new BinaryOperator("ActualOrderUseInGe", true, BinaryOperatorType.Equal));
            bamfgroup.SetPresentationCondition(bamfgroupCondition);

            // A second group with the same caption "BAMF", holding only the DeuFöV command under
            // its own condition.
            var bammfgroup = new RibbonGroup("BAMF", true, "contract-internet",
                GetCommands(RibbonCommandIdentifier.DeuFövSprachkursdatenAuftrag));
            // Unlike the other lookups, DefaultIfEmpty(0) means a missing DeuFöV type does not
            // throw and yields the criterion ActualOrderType = 0. More than one matching type
            // still throws.
            var bammfgroupCondition = new BinaryOperator("ActualOrderType",
                Listings.Auftragstypen.Where(x => x.Kürzel == "DeuFöV").Select(x => x.ID).DefaultIfEmpty(0).SingleOrDefault(), BinaryOperatorType.Equal);
            bammfgroup.SetPresentationCondition(bammfgroupCondition);

            // The AGH group uses the exact opposite of the forms condition set above. For any
            // order, either Formulare or this group's commands are visible, never both.
            var aghgroup = new RibbonGroup("Arbeitsgelegenheiten", true, "order-stats",
                GetCommands(RibbonCommandIdentifier.Monatsabrechnungen, RibbonCommandIdentifier.Maßnahmeberichte));
            aghgroup.SetPresentationCondition(new BinaryOperator("ActualOrderType", Listings.Auftragstypen.Where(x => x.Kürzel == "AGH").Select(x => x.ID).Single(), BinaryOperatorType.Equal));

            var asaGroup = new RibbonGroup("AsA", true, "order-calculator", GetCommands(RibbonCommandIdentifier.AsaKontingentübersicht));
            // Collects the IDs of every type whose Kürzel is "AsAflex" or "AsAflex24". Unlike the
            // Single() lookups, any number of matches is accepted here.
            var asaPredicate = Listings.Auftragstypen.Where(x => x.Kürzel == "AsAflex" || x.Kürzel == "AsAflex24").Select(x => x.ID).ToArray();
            // Turns each collected ID into an equality test and ORs them together. With IDs 12 and
            // 13, the result is ActualOrderType = 12 Or ActualOrderType = 13.
            asaGroup.SetPresentationCondition(
                CriteriaOperator.Or(
                    asaPredicate.Select(x => new BinaryOperator("ActualOrderType", x, BinaryOperatorType.Equal))
                )
            );

            var emawgroup = new RibbonGroup("EMAW", true, "EmawLogo", GetCommands(RibbonCommandIdentifier.EmawVerlaufAuftrag));
            // EMAW visibility depends only on the order's ActualOrderUseEmaw flag, not on its
            // type.
            emawgroup.SetPresentationCondition(new BinaryOperator("ActualOrderUseEmaw", true, BinaryOperatorType.Equal));
            // The licence is checked only after every group has been built. The lookups above
            // therefore still run, and can throw, even without a licence, and callers receive null
            // when the base module is not licensed. The array order also fixes the order of the
            // groups in the category.
            if (Licensing.IsLicensed(Licensing.Modules.@base))
                return new RibbonCategory("AUFTRAG", true, new RibbonGroup[] { groupaktproj, groupsettings, groupdatalists, bamfgroup, bammfgroup, aghgroup, asaGroup, emawgroup });
            else
                return null;
        }

        #endregion

        #region CreateRibbonItems

        /// <summary>
        /// Legt die Ribbon-Elemente für die Ribbonkategorie Auftrag an.
        /// </summary>
        public override void BuildRibbonItems()
        {
            // Each helper registers the commands for one group through AddCommand. This fills the
            // store that CreateDefaultRibbonCategory later reads with GetCommand and GetCommands.
            CreateGroupSettingsCommands();
            CreateGroupDataListsCommands();
            CreateGroupBamfCommands();
            CreateGroupAsaCommands();
            CreateGroupAghCommands();
            CreateGroupInterfacesCommands();
        }

        private void CreateGroupSettingsCommands()
        {
            // Registers the pane item that CreateDefaultRibbonCategory wraps in
            // RibbonActualOrderGroup to show the currently selected order.
            this.AddCommand(RibbonCommandIdentifier.ActualOrderPane, new ActualOrderPaneItem("Aktueller Auftrag", "Zeigt den aktuell gewählten Auftrag an."));

            // Auftragsübersicht
            //Auftragsliste
            this.AddCommand(RibbonCommandIdentifier.Aufträge, new RibbonCommand("Auftragsübersicht", "contract-list", "Auftrags-/Maßnahmeübersicht", "In diesem Programmbereich finden Sie eine Übersicht über alle Aufträge, Maßnahmen und Kurse.", MainCommands.AuftraegeCommand));
            //Auftragsstammdaten

            this.AddCommand(RibbonCommandIdentifier.AuftragStammdaten, new RibbonCommand("Auftragsstammdaten", "contract-window-filled", "Auftragsstammdaten", "In diesem Programmbereich können Sie Aufträge/Maßnahmen ändern und weitere Angaben hinzufügen.", MainCommands.AuftragCommand, "EDIT"));
            //Marketing
            var aMarketingCommand = new RibbonCommand("Marketing", "contract-ba", "KURSNET Marketingdaten", "In diesem Programmbereich können Sie auf die Marketing-Daten des derzeit gewählten Auftrags zugreifen.", "Diese Daten sind für die Übertragung an das KURSNET wichtig.", MainCommands.AuftragCommand, "KURSNET");
            // The condition is attached before registration, so the Marketing button appears only
            // for orders whose ActualOrderUseKursnet flag is true. This overload also takes an
            // extra text line, the KURSNET transfer note.
            aMarketingCommand.SetPresentationCondition(new BinaryOperator("ActualOrderUseKursnet", true, BinaryOperatorType.Equal));
            this.AddCommand(RibbonCommandIdentifier.AuftragMarketing, aMarketingCommand);
        }

        /// <summary>
        /// Most of these commands share MainCommands.AuftragCommand and differ only in the string
        /// parameter passed with it. Documents instead pass the library kind Maßnahme to
        /// BibliothekCommand, and deadlines pass the Project page mode to FristenCommand.
        /// </summary>
        private void CreateGroupDataListsCommands()
        {
            // TNListe
            this.AddCommand(RibbonCommandIdentifier.TeilnehmerlisteAuftrag, new RibbonCommand("Tn-Liste", "contract-user-group", "Tn-Liste", "Hier erhalten Sie einen Überblick über die aktuell eingebuchten Tn des gewählten Auftrags. Weiterhin können mehrere Tn gleichzeitig aus- und eingebucht werden.", MainCommands.AuftragCommand, "TN"));

            //Leistungen
            this.AddCommand(RibbonCommandIdentifier.AuftragLeistungenOverview, new RibbonCommand("Tn-Leistungen", "sheet-calculate-small", "Leistungen", "Ermöglicht die Erfassung und Auswertung von Soll- und Ist-Leistungen für Tn des Auftrags/die Maßnahme/den Kurses.", MainCommands.AuftragleistungenOverviewCommand));

            //TN-Akquise
            this.AddCommand(RibbonCommandIdentifier.TnAkquise, new RibbonCommand("Tn-Akquise", "report-customer-add-filled", "Tn-Akquise", "Die Tn-Akquise ermöglicht die Erfassung von potentiellen Tn, dessen Bedarfsträger, Daten zur Ausbildung und den grundsätzlichen Förderbedarf.", MainCommands.AuftragCommand, "TNAKQUISE"));

            // Änderungen
            this.AddCommand(RibbonCommandIdentifier.QualifizierungslogbuchAuftrag, new RibbonCommand("Qualifizierungslogbuch", "report-edit-filled", "Qualifizierungslogbuch", "Gibt eine Übersicht über alle neuen und geänderten Einträge in den Programmbereichen der Qualifizierung für Tn, die in diesem Auftrag eingbucht sind.", MainCommands.AuftragCommand, "CHANGES"));
            //Kursbuch
            this.AddCommand(RibbonCommandIdentifier.KursbuchAuftrag, new RibbonCommand("Kursbuch", "book-open", "Kursbuch", "Gibt eine Übersicht über alle neuen und geänderten Einträge in den Programmbereichen der Qualifizierung für Tn, die in diesem Auftrag eingbucht sind.", MainCommands.AuftragCommand, "KURS"));

            // Dokumente
            this.AddCommand(RibbonCommandIdentifier.DokumenteAuftrag, new RibbonCommand("Dokumente", "library-db", "Online-Dokumente", "Enthält Dokumente, die zum Auftrag in der Online-Dokumentenverwaltung abgelegt wurden.", MainCommands.BibliothekCommand, InterneBibliotheksarten.Maßnahme));
            //Formulare
            this.AddCommand(RibbonCommandIdentifier.AuftragFormulare, new RibbonCommand("Formulare", "form-design-filled", "Formulare", "Bietet die Möglichkeit vordefinierte Formulare zum Auftrag zu erstellen und auszufüllen.", MainCommands.AuftragCommand, "BERICHTE"));
            //Fristen
            this.AddCommand(RibbonCommandIdentifier.FristenProject, new RibbonCommand("Fristen", "alert-filled", "Fristen zum Auftrag", "Übersicht über die Fristen, die zum gewählten Auftrag gehören.", MainCommands.FristenCommand, Priletra.life.Fristen.FristenPageModes.Project));
        }

        /// <summary>
        /// All four commands are registered here, but CreateDefaultRibbonCategory splits them. The
        /// first three go into the DTZ/InGe group and the DeuFöV command into its own group.
        /// </summary>
        private void CreateGroupBamfCommands()
        {
            // BAMF spezifisch
            this.AddCommand(RibbonCommandIdentifier.IntegrationskursdatenAuftrag, new RibbonCommand("Integrationskursdaten (BAMF)", "contract-internet", "Integrationskursdaten (BAMF)", "In diesem Programmbereich stehen Ihnen spezielle Integrationskursdaten zur Verfügung.", MainCommands.AuftragCommand, "BAMFCONFIG"));

            this.AddCommand(RibbonCommandIdentifier.Kursmeldungen, new RibbonCommand("BAMF-Meldungen", "user-group-man-women-greyed-mail", "BAMF-Meldungen", "In diesem Programmbereich können verschiedene Meldungen an das BAMF übermittelt werden.", MainCommands.AuftragCommand, "BAMFSEND"));

            this.AddCommand(RibbonCommandIdentifier.Sprachtestmelden, new RibbonCommand("Sprachtest melden (BAMF)", "chat-user-group-mail", "Sprachtest melden (BAMF)", "In diesem Programmbereich können Sie Sprachtests für einen oder mehrere Tn melden.", MainCommands.AuftragCommand, "BAMFDTZSEND"));
            this.AddCommand(RibbonCommandIdentifier.DeuFövSprachkursdatenAuftrag, new RibbonCommand("Sprachkursdaten (DeuFöV)", "contract-internet", "Sprachkursdaten (DeuFöV)", "In diesem Programmbereich stehen Ihnen spezielle Sprachkursdaten für die berufsbezogene Deutschsprachförderung zur Verfügung.", MainCommands.AuftragCommand, "DEUFÖVCONFIG"));
        }

        private void CreateGroupAsaCommands()
        {
            // The single command shown by the AsA group, which appears only for the AsAflex and
            // AsAflex24 order types.
            this.AddCommand(RibbonCommandIdentifier.AsaKontingentübersicht, new RibbonCommand("AsA-Übersicht", "order-calculator", "AsA-Übersicht", "In diesem Programmbereich können Sie die Kontingente für AsA auswerten.", MainCommands.AuftragCommand, "ASAKONTINGENT"));
        }

        private void CreateGroupAghCommands()
        {
            //AGH-Spezifische Ribbons
            this.AddCommand(RibbonCommandIdentifier.Monatsabrechnungen, new RibbonCommand("Monatsabrechnungen (AGH)", "order-calculator", "Monatsabrechnungen (AGH)", "In diesem Programmbereich stehen Ihnen die AGH-Monatsabrechnungen zur Bearbeitung und Versendung zur Verfügung.", MainCommands.AuftragCommand, "AGHRECHNUNG"));
            // Passes the same "BERICHTE" parameter as the Formulare command. Because the AGH
            // conditions are complementary, exactly one of the two buttons carrying that parameter
            // is visible for a given order.
            this.AddCommand(RibbonCommandIdentifier.Maßnahmeberichte, new RibbonCommand("Maßnahmeberichte (AGH)", "order-stats", "Maßnahmeberichte (AGH)", "In diesem Programmbereich stehen Ihnen die maßnahmeabhängige Berichte, wie z.B. Zwischen- und Abschlussberichte zur Verfügung.", MainCommands.AuftragCommand, "BERICHTE"));
        }

        private void CreateGroupInterfacesCommands()
        {
        }

        #endregion

        #endregion
    }
}
