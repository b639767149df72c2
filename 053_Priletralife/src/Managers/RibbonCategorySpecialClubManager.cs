/*
 * Defines the club ("VEREIN") ribbon tab, gated on the club licence module. BuildRibbonItems
 * registers club commands via AddCommand, each under a RibbonCommandIdentifier with a caption,
 * icon name, tooltip title and text, and a MainCommands command. CreateDefaultRibbonCategory
 * fetches identifiers through GetCommands and arranges them into four groups. Both overrides check
 * the same licence, so without it nothing is registered and the default category is null. The
 * System import is needed only for Environment.NewLine in the resources tooltip.
 */
using System;
using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Managers
{
    public class RibbonCategorySpecialClubManager : RibbonCategoryManagerBase
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Only passes the shared configuration manager to the base class; this class keeps no
        /// fields of its own and works solely through the base members AddCommand, GetCommands and
        /// MainCommands.
        /// </summary>
        public RibbonCategorySpecialClubManager(RibbonConfigurationManager MainManager) : base(MainManager)
        {
        }
        #endregion

        #region OVERRIDE BASE
        /// <summary>
        /// All four groups are built before the licence is checked, so GetCommands runs even when
        /// the method then returns null. The groups appear in the tab in the order they are passed:
        /// club data, lists, statistics, interfaces.
        /// </summary>
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // Club data group in display order: client master data, staff, member functions,
            // sections/groups and resources.
            RibbonGroup stammdaten_Group = new RibbonGroup("Vereinsdaten", true, GetCommands(
                RibbonCommandIdentifier.MandantStammdaten,
                RibbonCommandIdentifier.MandantPersonal,
                RibbonCommandIdentifier.ClubFunktionen,
                RibbonCommandIdentifier.SpartenGruppen,
                RibbonCommandIdentifier.Ressourcen));

            RibbonGroup listen_Group = new RibbonGroup("Listen", true, GetCommands(
                RibbonCommandIdentifier.Mitgliederliste,
                RibbonCommandIdentifier.Mitgliedschaften,
                RibbonCommandIdentifier.AdressverwaltungKontakte));

            // The three statistics entries listed here are registered below against one shared
            // command and are told apart only by a string argument.
            RibbonGroup auswertung_Group = new RibbonGroup("Statistiken und Auswertungen", true, GetCommands(
                RibbonCommandIdentifier.Altersstruktur,
                RibbonCommandIdentifier.Mitgliederzahlen,
                RibbonCommandIdentifier.Beitragsstruktur));

            // Unlike the other groups, none of these four identifiers gets an AddCommand call in
            // this class's BuildRibbonItems.
            RibbonGroup schnittstelle_Group = new RibbonGroup("Schnittstellen", true, GetCommands(
                RibbonCommandIdentifier.Belegimport,
                RibbonCommandIdentifier.DatevDatenaustausch,
                RibbonCommandIdentifier.HsDatenaustausch,
                RibbonCommandIdentifier.DosbExport));

            // When the club module is unlicensed, callers get null rather than an empty tab, so
            // they must handle a null category.
            if (Priletra.life.Licensing.IsLicensed(Licensing.Modules.club))
            {
                return new RibbonCategory("VEREIN", true,
                    stammdaten_Group,
                    listen_Group,
                    auswertung_Group,
                    schnittstelle_Group);
            }
            return null;
        }

        public override void BuildRibbonItems()
        {
            // This is the same licence check as in CreateDefaultRibbonCategory. The early return
            // leaves every club identifier unregistered by this manager, including
            // AdressverwaltungKontakte, which the support tab also puts in a group.
            if (!Priletra.life.Licensing.IsLicensed(Licensing.Modules.club))
                return;

            AddCommand(RibbonCommandIdentifier.MandantStammdaten,
                new RibbonCommand("Stammdaten", "company-building",
                    "Mandantenstammdaten", "In diesem Programmbereich können Sie auf die allgemeinen Daten Ihres Unternehmens zugreifen.",
                    MainCommands.MandantStammdatenCommand));

            AddCommand(RibbonCommandIdentifier.MandantPersonal,
                new RibbonCommand("Mitarbeiter", "people-employees-company",
                    "Mitarbeiterliste", "Dieser Programmbereich enthält die Liste aller Mitarbeiter Ihres Unternehmens.",
                    MainCommands.MandantPersonalCommand));

            AddCommand(RibbonCommandIdentifier.AdressverwaltungKontakte,
                new RibbonCommand("Adressen/Kontakte", "address-book-business-user-group",
                    "Kontakte", "Der Programmbereich zeigt eine Übersicht der Adressbücher und die enthaltenen Kontakte.",
                    MainCommands.AdressenCommand));

            AddCommand(RibbonCommandIdentifier.ClubFunktionen,
                new RibbonCommand("Funktionen", "people-vendors-ok-2",
                    "Funktionen der Mitglieder", "Dieser Programmbereich enthält die Funktionen welche für die Mitglieder gelten.",
                    MainCommands.MitgliederFunktionenCommand));

            AddCommand(RibbonCommandIdentifier.Mitgliederliste,
                new RibbonCommand("Mitglieder", "TnListe",
                    "Mitglieder", "Dieser Programmbereich listet die Mitglieder des Vereins auf.",
                    MainCommands.MitgliederCommand));

            AddCommand(RibbonCommandIdentifier.Mitgliedschaften,
                new RibbonCommand("Mitgliedschaften", "license-user-group-filled",
                    "Mitgliedschaften", "Dieser Programmbereich listet die Mitgliedschaften des Vereins auf.",
                    MainCommands.MitgliedschaftenCommand));

            // Mitgliedsbeiträge and Haushaltsplanung (next) are registered but appear in none of
            // the four default groups above; the same holds for CustomPersonenliste further down.
            AddCommand(RibbonCommandIdentifier.Mitgliedsbeiträge,
                new RibbonCommand("Mitgliedsbeiträge", "account-money-filled",
                    "Mitgliedsbeiträge", "Dieser Programmbereich listet die Mitgliedsbeitrage nach Beitragsarten des Vereins auf.",
                    MainCommands.BeitragsstrukturCommand));

            AddCommand(RibbonCommandIdentifier.Haushaltsplanung,
                new RibbonCommand("Haushaltsplanung", "table-money",
                    "Haushaltsplanung", "Dieser Programmbereich zeigt den Haushaltsplan und den Kassenbericht.",
                    MainCommands.HaushaltCommand));

            // Sparten/Gruppen binds the participant-group command with the extra string
            // "MITGLIEDER". The member-count statistic below passes the same string, so the two
            // entries differ by the command object they bind, not by that string.
            AddCommand(RibbonCommandIdentifier.SpartenGruppen,
                new RibbonCommand("Sparten/Gruppen", "settings-user-group",
                    "Sparten/Gruppen", "Legen Sie hier Sparten an und weisen Sie diesen Mitglieder zu.",
                    MainCommands.TnGruppenCommand, "MITGLIEDER"));

            // Altersstruktur, Mitgliederzahlen and Beitragsstruktur all bind
            // VereinStatistikCommand. The trailing string ("ALTERFACT", "MITGLIEDER",
            // "BEITRAGSART") is the only thing that distinguishes these three entries.
            AddCommand(RibbonCommandIdentifier.Altersstruktur,
                new RibbonCommand("Altersstruktur", "charts-color",
                    "Altersstruktur", "Statistik zur Alterstruktur der Tn. Es werden die Daten des Programmbereichs \"Stammdaten\" analysiert.",
                    MainCommands.VereinStatistikCommand, "ALTERFACT"));

            AddCommand(RibbonCommandIdentifier.Mitgliederzahlen,
                new RibbonCommand("Mitgliederzahlen", "report-customer",
                    "Mitgliederzahlen", "In diesem Programmbereich wird die Enwicklung der Mitgliederzahlen grafisch dargestellt.",
                    MainCommands.VereinStatistikCommand, "MITGLIEDER"));

            // The Beitragsstruktur identifier binds the statistics command with "BEITRAGSART";
            // BeitragsstrukturCommand is bound to the Mitgliedsbeiträge identifier above instead.
            AddCommand(RibbonCommandIdentifier.Beitragsstruktur,
                new RibbonCommand("Beitragsstruktur", "investment-report",
                    "Beitragsstruktur", "Dieser Programmbereich zeigt die statistische Auswertung der Beiträge nach Beitragsart.",
                    MainCommands.VereinStatistikCommand, "BEITRAGSART"));

            AddCommand(RibbonCommandIdentifier.CustomPersonenliste,
                new RibbonCommand("Personenliste", "list-user-group",
                    "Personenliste", "Erstellen von beliebigen Personenlisten (Tn, Mitarbeiter, Mitgliedern etc).",
                    MainCommands.TeilnehmerListeCommand));

            // The tooltip is interpolated with Environment.NewLine so that the list of example
            // resource kinds starts on a second line.
            AddCommand(RibbonCommandIdentifier.Ressourcen,
                new RibbonCommand("Ressourcen", "resource",
                    "Ressourcen", $"Konfigurieren Sie die Ressourcenarten und Verwalten Sie Ihre Ressourcen.{Environment.NewLine}Ressourcen können Dienstwagen, Arbeitsstellen, Lehrmittel, Räume etc. sein.",
                    MainCommands.RessourcenCommand));
        }
        #endregion
    }
}
