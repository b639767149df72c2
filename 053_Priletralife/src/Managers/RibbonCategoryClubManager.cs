/*
 * Registers the club-administration ribbon commands and assembles them into a VEREIN category with
 * four groups, all of it tied to the club licence. Without that licence BuildRibbonItems adds
 * nothing and CreateDefaultRibbonCategory returns null. Several entries share one command object
 * and differ only in a string parameter. The Mitgliedsbeiträge entry registered here is the one
 * RibbonCategoryCashManager checks for before adding its own.
 */
using Raldero.Components.Ribbon.Customization;


namespace Priletra.life.Managers
{
    /// <summary>
    /// MainManager is only passed to the base constructor; all command access goes through the
    /// inherited members.
    /// </summary>
    public class RibbonCategoryClubManager(RibbonConfigurationManager MainManager) : RibbonCategoryManagerBase(MainManager)
    {
        /// <summary>
        /// All four groups are built before the licence check, so their lookups run even when the
        /// method then returns null.
        /// </summary>
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // Of these three identifiers, this class registers only ClubFunktionen;
            // MandantStammdaten and MandantPersonal are looked up as they stand.
            var VereinsdatenGroup = new RibbonGroup
                                          (
                                              "Vereinsdaten",
                                              true,
                                              GetCommands(RibbonCommandIdentifier.MandantStammdaten,      
                                                          RibbonCommandIdentifier.MandantPersonal,       
                                                          RibbonCommandIdentifier.ClubFunktionen)
                                          );

            // The group is titled Listen. AdressverwaltungKontakte is not registered by this
            // class, while the other two entries come from CreateGroupMitgliederCommands.
            var MitgliederGroup = new RibbonGroup
                                              (
                                                  "Listen",
                                                  true,
                                                  GetCommands(RibbonCommandIdentifier.Mitgliederliste,
                                                              RibbonCommandIdentifier.Mitgliedschaften,
                                                              RibbonCommandIdentifier.AdressverwaltungKontakte)
                                              );
            // Mitgliedsbeiträge is registered in CreateGroupMitgliederCommands, not in
            // CreateGroupBeitragsCommands with the other two entries of this group.
            var BeitragsGroup = new RibbonGroup
                                              (
                                                  "Grundlagen",
                                                  true,
                                                  GetCommands(RibbonCommandIdentifier.Mitgliedsbeiträge,
                                                              RibbonCommandIdentifier.Haushaltsplanung,
                                                              RibbonCommandIdentifier.SpartenGruppen)
                                              );

            // Mitgliederzahlen and Beitragsstruktur come from CreateGroupReportsCommands;
            // Altersstruktur is not registered by this class.
            var StatistikGroup = new RibbonGroup
                                              (
                                                  "Statistiken und Auswertungen",
                                                  true,
                                                  GetCommands(RibbonCommandIdentifier.Altersstruktur,
                                                              RibbonCommandIdentifier.Mitgliederzahlen,
                                                              RibbonCommandIdentifier.Beitragsstruktur)
                                              );


            if (Licensing.IsLicensed(Licensing.Modules.club))
            {

                return new RibbonCategory
                (
                    "VEREIN",
                    true,
                    new RibbonGroup[]
                    {
                        VereinsdatenGroup,
                        MitgliederGroup,
                        BeitragsGroup, 
                        StatistikGroup
                    }
                );
            }

            return null;
        }

        public override void BuildRibbonItems()
        {
            // The early return leaves every club command unregistered, which matches
            // CreateDefaultRibbonCategory returning null under the same condition.
            if (!Licensing.IsLicensed(Licensing.Modules.club))
            {
                return;
            }

            CreateGroupVereinsdatenCommands();
            CreateGroupMitgliederCommands();
            CreateGroupBeitragsCommands();
            CreateGroupReportsCommands();
        }

        private void CreateGroupVereinsdatenCommands()
        {
            // Funktionen
            AddCommand(RibbonCommandIdentifier.ClubFunktionen,
                    new RibbonCommand
                        (
                            "Funktionen",
                            "people-vendors-ok-2",
                            "Funktionen der Mitglieder",
                            "Dieser Programmbereich enthält die Funktionen welche für die Mitglieder gelten.",
                            MainCommands.MitgliederFunktionenCommand
                        )
                   );

        }

        /// <summary>
        /// SpartenGruppen passes MITGLIEDER to TnGruppenCommand; Mitgliederzahlen passes the same
        /// string, but to VereinStatistikCommand.
        /// </summary>
        private void CreateGroupBeitragsCommands()
        {
          
            // Haushaltsplanung
            AddCommand(RibbonCommandIdentifier.Haushaltsplanung,
                    new RibbonCommand
                        (
                            "Haushaltsplanung",
                            "table-money",
                            "Haushaltsplanung",
                            "Dieser Programmbereich zeigt den Haushaltsplan und den Kassenbericht.",
                            MainCommands.HaushaltCommand
                        )
                   );

            // Tn Gruppen
            AddCommand(RibbonCommandIdentifier.SpartenGruppen,
                new RibbonCommand
                (
                    "Sparten/Gruppen",
                    "settings-user-group",
                    "Sparten/Gruppen",
                    "Legen Sie hier Sparten an und weisen Sie diesen Mitglieder zu.",
                    MainCommands.TnGruppenCommand,
                    @"MITGLIEDER"
                )
            );
        }

        /// <summary>
        /// The Mitgliedsbeiträge entry at the end is added without checking for an existing one.
        /// The cash manager adds its own only when the identifier is still free and the fact module
        /// is unlicensed.
        /// </summary>
        private void CreateGroupMitgliederCommands()
        {
            // Mitgliederliste
            AddCommand(RibbonCommandIdentifier.Mitgliederliste,
                new RibbonCommand
                (
                        "Mitglieder",
                        "TnListe",
                        "Mitglieder",
                        "Dieser Programmbereich listet die Mitglieder des Vereins auf.",
                        MainCommands.MitgliederCommand
                )
            );


            // Mitgliedschaften
            AddCommand(RibbonCommandIdentifier.Mitgliedschaften,
                new RibbonCommand
                (
                     "Mitgliedschaften",
                     "license-user-group-filled",
                     "Mitgliedschaften",
                     "Dieser Programmbereich listet die Mitgliedschaften des Vereins auf.",
                     MainCommands.MitgliedschaftenCommand
                )
            );

            // Mitgliedsbeiträge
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

        /// <summary>
        /// Both statistics run VereinStatistikCommand; the string argument, MITGLIEDER or
        /// BEITRAGSART, is what separates member counts from the fee breakdown.
        /// </summary>
        private void CreateGroupReportsCommands()
        {
            // Mitgliederzahlen
            AddCommand(RibbonCommandIdentifier.Mitgliederzahlen,
            new RibbonCommand
                (
                        "Mitgliederzahlen",
                        "report-customer",
                        "Mitgliederzahlen",
                        "In diesem Programmbereich wird die Enwicklung der Mitgliederzahlen grafisch dargestellt.",
                        MainCommands.VereinStatistikCommand,
                        "MITGLIEDER"
                )
            );

            // Beitragsstruktur
            AddCommand(RibbonCommandIdentifier.Beitragsstruktur,
                new RibbonCommand
                (
                    "Beitragsstruktur",
                    "investment-report",
                    "Beitragsstruktur",
                    "Dieser Programmbereich zeigt die statistische Auswertung der Beiträge nach Beitragsart.",
                    MainCommands.VereinStatistikCommand,
                    "BEITRAGSART"
                )
            );
        }
    }
}
