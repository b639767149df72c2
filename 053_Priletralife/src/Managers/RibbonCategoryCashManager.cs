/*
 * Registers the finance ribbon commands and assembles them into a FINANZEN category with five
 * groups. BuildRibbonItems adds each command through the inherited AddCommand, keyed by
 * RibbonCommandIdentifier. CreateDefaultRibbonCategory fetches the commands again by identifier
 * with GetCommand and GetCommands. Licensing decides several parts: the whole category needs the
 * cash module, the DOSB export needs the club module, and the member-fee entry is added only with
 * club and without fact, and only if nothing is registered under its identifier yet. The two split
 * commands gather sub-commands by identifier, so those sub-commands are added before the splits.
 */
using Raldero.Components.Ribbon.Customization;
using Priletra.life.Content.Finanzen;
using Priletra.life.Ribbon.Customization;

namespace Priletra.life.Managers
{
    /// <summary>
    /// MainManager is passed straight to the base constructor; this class keeps no fields and
    /// reaches its commands only through the inherited AddCommand, GetCommand and GetCommands.
    /// </summary>
    public class RibbonCategoryCashManager(RibbonConfigurationManager MainManager) : RibbonCategoryManagerBase(MainManager)
    {
        /// <summary>
        /// All five groups are built first, whatever the licence, and the category is returned only
        /// when the cash module is licensed. Callers therefore get null otherwise and must handle a
        /// missing FINANZEN category.
        /// </summary>
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // The only command in this group is the pane item that CreateGroupFakturaCommands
            // registers under ActualFiscalYearPane.
            var CashAccountingYearGroup = new RibbonActualFiscalYearGroup
                                            (
                                                true,
                                                GetCommand(RibbonCommandIdentifier.ActualFiscalYearPane)
                                            );

            // Of the two identifiers listed, this class registers only Reisekosten, in
            // CreateGroupAbrechnungenCommands; Monatsabrechnungen is looked up as it stands.
            var AbrechnungenGroup = new RibbonGroup
                                            (
                                                "Abrechnungen",
                                                true,
                                                GetCommands(RibbonCommandIdentifier.Monatsabrechnungen,
                                                            RibbonCommandIdentifier.Reisekosten)
                                            );
            // Mitgliedsbeiträge is listed for every cash licence, but this class adds it only with
            // club and without fact. With other licence combinations the group gets whatever is
            // registered under that identifier, for example by RibbonCategoryClubManager.
            var FaktGroup = new RibbonGroup
                                            (
                                                "Faktura",
                                                true,
                                                GetCommands(RibbonCommandIdentifier.Mitgliedsbeiträge,
                                                            RibbonCommandIdentifier.Rechnungsschreibung)
                                            );

            // Uses the two split commands instead of the single booking and banking entries, so
            // Kontoblatt, Primanota, Offene Posten, Summen und Salden, Kontomanager and
            // Online-Banking reach the ribbon as items inside those splits.
            var FiBuoGroup = new RibbonGroup
                                            (
                                                "Buchführung",
                                                true,
                                                GetCommands(RibbonCommandIdentifier.KontenKostenstellen,
                                                            RibbonCommandIdentifier.BuchungenSplit,
                                                            RibbonCommandIdentifier.BankingSplit)
                                            );


            // DosbExport is named here for every cash licence, but CreateGroupInterfacesCommands
            // registers it only when the club module is licensed.
            var SchnittstellenGroup = new RibbonGroup
                                            (
                                                "Schnittstellen",
                                                true,
                                                GetCommands(RibbonCommandIdentifier.Belegimport,
                                                            RibbonCommandIdentifier.DatevDatenaustausch,
                                                            RibbonCommandIdentifier.HsDatenaustausch,
                                                            RibbonCommandIdentifier.DosbExport)
                                            );

            if (Licensing.IsLicensed(Licensing.Modules.cash))
            {
                return new RibbonCategory
                (
                    "FINANZEN",
                    true,
                    new RibbonGroup[]
                    {
                       CashAccountingYearGroup,
                       AbrechnungenGroup,
                       FaktGroup,
                       FiBuoGroup,
                       SchnittstellenGroup
                    }
                );
            }

            return null;
        }

        /// <summary>
        /// The helpers run in a fixed order. Inside CreateGroupFakturaCommands the order of the
        /// AddCommand calls matters too, because each split command reads its sub-commands through
        /// GetCommands at the moment it is constructed.
        /// </summary>
        public override void BuildRibbonItems()
        {
            CreateGroupAbrechnungenCommands();
            CreateGroupFakturaCommands();
            CreateGroupReportsCommands();
            CreateGroupInterfacesCommands();
        }

        /// <summary>
        /// Registers far more than invoicing: the fiscal-year pane, accounts and cost centres,
        /// member fees, invoices, the booking and banking entries, both split commands and the
        /// three account-type entries.
        /// </summary>
        private void CreateGroupFakturaCommands()
        {
            // This registers the pane item that CashAccountingYearGroup in
            // CreateDefaultRibbonCategory fetches by identifier.
            AddCommand(RibbonCommandIdentifier.ActualFiscalYearPane,
                new ActualFiscalYearPaneItem("Aktuelles Wirtschaftsjahr",
                                             "Zeigt das aktuell gewählte Wirtschaftsjahr an."));
            // Rechnungswesen Stammdaten
            AddCommand(RibbonCommandIdentifier.KontenKostenstellen, 
                new RibbonCommand
                   (
                        "Konten und Kostenstellen",
                        "account-statement-gear",
                        "Konten und Kostenstellen",
                        "Dieser Programmbereich enthält die Konten und Kostenstellen des Mandanten.",
                        MainCommands.KontenCommand
                   )
                );

            // Mitgliedsbeitraege
            if (Licensing.IsLicensed(Licensing.Modules.club) &&
                !Licensing.IsLicensed(Licensing.Modules.fact) &&
                GetCommand(RibbonCommandIdentifier.Mitgliedsbeiträge) == null)
            {
                // The null check in the condition keeps an entry that is already registered under
                // this identifier from being added a second time, such as the one
                // RibbonCategoryClubManager adds in CreateGroupMitgliederCommands. With the fact
                // module licensed, the entry is not added here at all.
                AddCommand(RibbonCommandIdentifier.Mitgliedsbeiträge,
                    new RibbonCommand
                    (
                         "Mitgliedsbeiträge",
                         "account-money-filled",
                         "Mitgliedsbeiträge",
                         "Dieser Programmbereich listet die Mitgliedsbeitrage nach Beitragsarten des Vereins auf.",
                         MainCommands.BeitragsstrukturCommand
                    )
                );
            }

            // Rechnungsschreibung
            AddCommand(RibbonCommandIdentifier.Rechnungsschreibung,
                new RibbonCommand
                (
                        "Rechnungsschreibung",
                        "invoice",
                        "Rechnungsschreibung",
                        "Dieser Programmbereich enthält die Rechnungen, Gutschriften und Auftragsbestätigung des Mandanten (inkl. Vorlagen und Vorlagengruppen).",
                        MainCommands.FakturierungCommand
                )
            );

            // Buchungen and BuchungenPrimanota both run BuchungenCommand. Only the BookingViewType
            // argument tells them apart: Buchungskonto gives the account-sheet view and Primanota
            // the journal view.
            AddCommand(RibbonCommandIdentifier.Buchungen,
                new RibbonCommand
                (
                        "Kontoblatt",
                        "Buchungen",
                        "Kontoblatt",
                        "Auf dieser Seite können Buchungen (Kontoblatt-Ansicht) im Rahmen des Rechnungswesens vorgenommen werden.",
                        MainCommands.BuchungenCommand,
                        BookingViewType.Buchungskonto
                )
            );

            // This entry, along with Buchungen, OffenePosten and SummenSalden, must be registered
            // before BuchungenSplit below, which reads all four through GetCommands when it is
            // built. BuchungenSplit itself opens the Primanota view by default.
            AddCommand(RibbonCommandIdentifier.BuchungenPrimanota,
                new RibbonCommand
                (
                        "Buchungen",
                        "Primanota",
                        "Buchungen",
                        "Auf dieser Seite können Buchungen (Primanota-Ansicht) im Rahmen des Rechnungswesens vorgenommen werden.",
                        MainCommands.BuchungenCommand,
                        BookingViewType.Primanota
                )
            );

            AddCommand(RibbonCommandIdentifier.OffenePosten,
                new RibbonCommand
                (
                        "Offene Posten",
                        "Opos",
                        "Offene Posten",
                        "In diesem Programmbereich wird eine Übersicht der nicht ausgeglichenen Buchungen angezeigt.",
                        MainCommands.OposCommand
                )
            );

            AddCommand(RibbonCommandIdentifier.SummenSalden,
                new RibbonCommand
                (
                        "Summen und Salden",
                        "format-accounting",
                        "Summen und Salden",
                        "Dieser Programmbereich zeigt alle Konten und geben einen Überblick zu den wesentlichen Bilanzpositionen und Kontobewegungen innerhalb eines Jahres.",
                        MainCommands.SummenSaldenCommand
                )
            );

            // Kontomanager and OnlineBanking are added ahead of BankingSplit because that split
            // gathers both by identifier when it is constructed.
            AddCommand(RibbonCommandIdentifier.Kontomanager,
               new RibbonCommand
               (
                       "Kontomanager",
                       "account-statement-filled-money-banknotes",
                       "Kontomanager",
                       "In diesem Programmbereich werden die Kontoumsätze verwaltet.",
                       MainCommands.KontoauszugCommand
               )
           );

            AddCommand(RibbonCommandIdentifier.OnlineBanking,
               new RibbonCommand
               (
                       "Online-Banking",
                       "application-banking-filled",
                       "Online-Banking",
                       "Übersicht über die Online-Banking-Konten und diverse Banking-Funktionen.",
                       MainCommands.BankingCommand
               )
           );

            // Rechnungswesen split
            AddCommand(RibbonCommandIdentifier.BuchungenSplit,
                new RibbonSplitCommand
                (
                        "Buchungen",
                        "Primanota",
                        "Buchungen",
                        "Dieser Menüpunkt bietet Zugriff auf Buchführung und buchhalterisch relevante Programmbereiche.",
                        MainCommands.BuchungenCommand,
                        BookingViewType.Primanota,
                        GetCommands(RibbonCommandIdentifier.Buchungen,
                                    RibbonCommandIdentifier.BuchungenPrimanota,
                                    RibbonCommandIdentifier.OffenePosten,
                                    RibbonCommandIdentifier.SummenSalden)
                )
            );

            // The split's own action is BankingCommand, the same command as its OnlineBanking
            // sub-entry. Unlike BuchungenSplit, it passes no view argument before its sub-command
            // list.
            AddCommand(RibbonCommandIdentifier.BankingSplit,
                new RibbonSplitCommand
                (
                        "Online-Banking",
                        "application-banking-filled",
                        "Online-Banking",
                        "Dieser Menüpunkt bietet Zugriff auf Kontoumsätze und Online-Banking-Funktionen.",
                        MainCommands.BankingCommand,
                        GetCommands(RibbonCommandIdentifier.Kontomanager,
                                    RibbonCommandIdentifier.OnlineBanking)
                )
            );

            // Kasse Konten
            AddCommand(RibbonCommandIdentifier.AccountPersonal,
            new RibbonCommand
                (
                        "Personenkonto",
                        "people-customers-money-coins-filled",
                        "Personenkonto",
                        "Bietet die Möglichkeit, Geldtransfers zur Person zu erfassen.",
                        MainCommands.AccountCommand,
                        AccountTypes.Personal
                )
            );

            // The personal, project and cash entries all run AccountCommand, and only their
            // AccountTypes argument (Personal, Project or Cash) tells them apart.
            AddCommand(RibbonCommandIdentifier.AccountProject,
            new RibbonCommand
                (
                        "Projektkonto",
                        "contract-money-coins-filled",
                        "Projektkonto",
                        "Bietet die Möglichkeit, Geldtransfers zu Aufträgen zu erfassen.",
                        MainCommands.AccountCommand,
                        AccountTypes.Project
                )
            );

            AddCommand(RibbonCommandIdentifier.AccountCash,
            new RibbonCommand
                (
                        "Kasse",
                        "cash-register-filled",
                        "Kasse",
                        "Bietet die Möglichkeit, Handkassen, Portokassen u.ä. zu führen.",
                        MainCommands.AccountCommand,
                        AccountTypes.Cash
                )
            );
        }

        /// <summary>
        /// Registers only the travel-cost command for the Abrechnungen group.
        /// </summary>
        private void CreateGroupAbrechnungenCommands()
        {
            // Reisekosten
            AddCommand(RibbonCommandIdentifier.Reisekosten,
                new RibbonCommand
                (
                        "Reisekosten",
                        "travel-money-coins",
                        "Reisekosten",
                        "Dieser Programmbereich enthält die Reisekostenabrechnungen von einer oder mehreren Personen.",
                        MainCommands.ReisekostenCommand
                )
            );
        }

        private void CreateGroupReportsCommands()
        {
        }

        /// <summary>
        /// Registers the commands of the Schnittstellen group; Belegimport, DATEV and HS are added
        /// whatever the licence, and only DosbExport depends on one.
        /// </summary>
        private void CreateGroupInterfacesCommands()
        {
            // Belegimport
               AddCommand(RibbonCommandIdentifier.Belegimport,
                new RibbonCommand
                (
                        "Belegimport",
                        "data-import",
                        "Belegimport",
                        "Dieser Assistent unterstützt Sie beim Erfassen von externen, eingegangenen Rechnungsbelegen (E-Rechnung, XRechnung).",
                        MainCommands.BelegimportCommand
                )
            );


            // DATEV Datenaustausch
            AddCommand(RibbonCommandIdentifier.DatevDatenaustausch,
                new RibbonCommand
                (
                    "Datenaustausch (DATEV)",
                    "Datev",
                    "DATEV-Datenaustausch",
                    "Mit diesem Assistenten können Sie Daten im DATEV-Format exportieren und importieren.",
                    MainCommands.DatevExportCommand
                )
            );

            // Hamburger Software Datenaustausch
            AddCommand(RibbonCommandIdentifier.HsDatenaustausch,
                new RibbonCommand
                (
                    "Datenaustausch (HS)",
                    "HS",
                    "Hamburger Software-Datenaustausch",
                    "Mit diesem Assistenten können Sie Daten im HS (Hamburger Software) - Format exportieren und importieren.",
                    MainCommands.HsExportCommand
                )
            );

            // The DOSB export is added only with the club module. It runs the general
            // WebExchangeCommand and passes DOSB as its parameter.
            if (Licensing.IsLicensed(Licensing.Modules.club))
            {
                // DOSB Export
                AddCommand(RibbonCommandIdentifier.DosbExport,
                    new RibbonCommand
                    (
                        "DOSB Export",
                        "DOSB_Logo",
                        "DOSB Export",
                        "Dieser Programmbereich listet die Mitgliedschaften des Vereins im DOSB-Format auf.",
                        MainCommands.WebExchangeCommand,
                        @"DOSB"
                    )
                );
            }
        }
    }
}
