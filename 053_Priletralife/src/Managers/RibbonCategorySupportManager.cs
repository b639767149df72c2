/*
 * Defines the contract and support ribbon tab from four groups: contract management, product
 * support, EMAW server and evaluations. Both overrides check the seltania licence module, so
 * without it no commands are registered and the default category is null. BuildRibbonItems calls
 * one registration method per group; each adds that group's commands with a caption, an icon name
 * and a MainCommands page command, but a null tooltip title and text. The contract group also
 * lists AdressverwaltungKontakte, which this class does not register; the club manager registers
 * it, and only under the club licence.
 */
using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Managers
{
    /// <summary>
    /// Supplies the contract and support tab, shown only with the seltania licence.
    /// </summary>
    public class RibbonCategorySupportManager : RibbonCategoryManagerBase
    {
        #region CONSTRUCTORS
        public RibbonCategorySupportManager(RibbonConfigurationManager MainManager) : base(MainManager)
        {
        }

        #endregion

        #region OVERRIDE BASE
        /// <summary>
        /// Returns null without the seltania licence, which callers must treat as "no tab".
        /// </summary>
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // Each group here passes an icon name as the third argument in addition to its
            // caption, which the club groups do not.
            RibbonGroup vertragsverwaltung_Group = new RibbonGroup("Vertragsverwaltung", true, "Agreement",
                GetCommands(RibbonCommandIdentifier.AdressverwaltungKontakte,
                    RibbonCommandIdentifier.Verträge,
                    RibbonCommandIdentifier.Aktivierung,
                    RibbonCommandIdentifier.Datenbanken));

            RibbonGroup produktsupport_Group = new RibbonGroup("Produktsupport", true, "support",
                GetCommands(RibbonCommandIdentifier.Vorgänge,
                    RibbonCommandIdentifier.Telefonjournal,
                    RibbonCommandIdentifier.Update));

            RibbonGroup emawserver_Group = new RibbonGroup("EMAW-Server", true, "EmawLogo",
                GetCommands(RibbonCommandIdentifier.Nachrichtenverteilung,
                    RibbonCommandIdentifier.Nachrichten,
                    RibbonCommandIdentifier.Bestandsliste));

            RibbonGroup auswertungen_Group = new RibbonGroup("Auswertungen", true, "charts-pie-color",
                GetCommands(RibbonCommandIdentifier.QmKennzahlen,
                    RibbonCommandIdentifier.KundenStatistik));

            // As in the club manager, the groups are built before this check, so GetCommands runs
            // even when null is returned.
            if (Priletra.life.Licensing.IsLicensed(Licensing.Modules.seltania))
            {
                return new RibbonCategory("VERTRAG & SUPPORT", true,
                    vertragsverwaltung_Group,
                    produktsupport_Group,
                    emawserver_Group,
                    auswertungen_Group);
            }
            return null;
        }

        public override void BuildRibbonItems()
        {
            // This mirrors the check in CreateDefaultRibbonCategory and keeps the two in step:
            // without seltania, this class supplies neither commands nor a tab.
            if (!Priletra.life.Licensing.IsLicensed(Licensing.Modules.seltania))
                return;

            // Each of the four calls registers distinct identifiers, none shared with another
            // call, so their order does not change which commands get registered.
            CreateVertragsverwaltungGroup();
            CreateProduktsupportGroup();
            CreateEmawServerGroup();
            CreateAuswertungenGroup();
        }
        #endregion

        void CreateVertragsverwaltungGroup()
        {
            // The tooltip title and text are null for every command in this class, whereas the
            // club and login commands all supply both.
            AddCommand(RibbonCommandIdentifier.Verträge,
                new RibbonCommand("Verträge", "Agreement",
                    null, null, MainCommands.VerträgePageCommand));

            AddCommand(RibbonCommandIdentifier.Aktivierung,
                new RibbonCommand("Zugänge/Aktivierung", "Activation",
                    null, null, MainCommands.AktivierungenPageCommand));

            AddCommand(RibbonCommandIdentifier.Datenbanken,
                new RibbonCommand("Datenbestände", "Database",
                    null, null, MainCommands.DatenbankenPageCommand));
        }

        void CreateProduktsupportGroup()
        {
            AddCommand(RibbonCommandIdentifier.Vorgänge,
                new RibbonCommand("Vorgänge", "support-filled",
                    null, null, MainCommands.VorgängePageCommand));

            AddCommand(RibbonCommandIdentifier.Telefonjournal,
                new RibbonCommand("Telefonjournal", "UserPhone",
                    null, null, MainCommands.TelefonjournalPageCommand));

            // The Update identifier is distinct from CheckUpdate in the login tab; it binds
            // UpdatesPageCommand rather than CheckUpdatesCommand.
            AddCommand(RibbonCommandIdentifier.Update,
                new RibbonCommand("Software-Updates", "UpdateSettings",
                    null, null, MainCommands.UpdatesPageCommand));
        }

        void CreateEmawServerGroup()
        {
            // Captions differ from the names of the commands they bind (Nachrichtenverteilung uses
            // TRFPageCommand, Nachrichten uses EreignissePageCommand), so match entries by
            // identifier when editing.
            AddCommand(RibbonCommandIdentifier.Nachrichtenverteilung,
                new RibbonCommand("Nachrichtenverteilung", "Node",
                    null, null, MainCommands.TRFPageCommand));

            AddCommand(RibbonCommandIdentifier.Nachrichten,
                new RibbonCommand("Nachrichten", "EmawLogo",
                    null, null, MainCommands.EreignissePageCommand));

            AddCommand(RibbonCommandIdentifier.Bestandsliste,
                new RibbonCommand("Bestandsliste", "table-customer",
                    null, null, MainCommands.BestandsPageCommand));
        }

        void CreateAuswertungenGroup()
        {
            // Both evaluation entries share the "report-customer" icon, which the club
            // member-count entry also uses.
            AddCommand(RibbonCommandIdentifier.QmKennzahlen,
                new RibbonCommand("QM-Kennzahlen", "report-customer",
                    null, null, MainCommands.QMStatistikPageCommand));

            AddCommand(RibbonCommandIdentifier.KundenStatistik,
                new RibbonCommand("Kunden-Statistiken", "report-customer",
                    null, null, MainCommands.KundenStatistikPageCommand));
        }
    }
}
