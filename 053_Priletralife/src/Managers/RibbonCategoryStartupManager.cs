/*
 * Defines the login ("ANMELDUNG") ribbon tab, which has no licence check, unlike the club and
 * support tabs. BuildRibbonItems delegates to CreateLoginGroup, which registers eleven commands
 * under their identifiers. CreateDefaultRibbonCategory requests only four of them through
 * GetCommands and builds a single "Werkzeuge" group. The other seven registrations (database and
 * client switching, print preview, save, logoff, reload and start page) are registered but are not
 * part of this default tab.
 */
using Raldero.Components.Ribbon.Customization;
using System.Linq;

namespace Priletra.life.Managers
{
    public class RibbonCategoryStartupManager : RibbonCategoryManagerBase
    {
        #region CONSTRUCTORS
        public RibbonCategoryStartupManager(RibbonConfigurationManager MainManager) : base(MainManager)
        {
        }
        #endregion

        #region OVERRIDE BASE
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // Each command GetCommands yields goes through ShallowCopy, and the group holds what
            // ShallowCopy returns for each. Select needs System.Linq, and ToArray turns the result
            // into an array once, before it is handed to the group.
            RibbonGroup login_Group = new RibbonGroup("Werkzeuge", true, "support",
                GetCommands(
                    RibbonCommandIdentifier.LocalSettings,
                    RibbonCommandIdentifier.CheckUpdate,
                    RibbonCommandIdentifier.HelpExtern,
                    RibbonCommandIdentifier.SupportRemoteMaintenance)
                   .Select(x => x.ShallowCopy() ).ToArray());

            // First() throws InvalidOperationException if the group has no commands, so this log
            // line depends on GetCommands yielding at least one entry for the four identifiers
            // above.
            Log.Debug("CreateDefaultRibbonCategory() - " + login_Group.Commands.First().Caption );

            // Always returns a category; there is no null case here, unlike the licence-gated
            // managers.
            return new RibbonCategory("ANMELDUNG", true, login_Group);
        }

        /// <summary>
        /// No licence gate: the login commands are registered whenever this runs.
        /// </summary>
        public override void BuildRibbonItems()
        {
            CreateLoginGroup();
        }
        #endregion

        void CreateLoginGroup()
        {
            AddCommand(RibbonCommandIdentifier.LocalSettings,
                new RibbonCommand("Lokale Einstellungen", "computer-laptop-1-gear-small",
                    "Lokale Einstellungen ändern",
                    "Bietet die Möglichkeit, diverse Einstellungen zu ändern, die diesen Arbeitsplatz-PC betreffen.", MainCommands.OptionenCommand));

            AddCommand(RibbonCommandIdentifier.CheckUpdate,
                new RibbonCommand("Auf Update prüfen", "application-update",
                    "Auf Update prüfen",
                    "Prüft, ob Aktualisierungen für Priletra.life zur Verfügung stehen.", MainCommands.CheckUpdatesCommand));

            // HelpCommand is passed together with the extra string "helpextern"; it is the only
            // registration in this method with a trailing string argument.
            AddCommand(RibbonCommandIdentifier.HelpExtern,
                new RibbonCommand("Handbuch öffnen", "file-help",
                    "Handbuch öffnen",
                    "Öffnet das Priletra.life Handbuch, das nützliches Wissen zur Bedienung dieser Software enthält.", MainCommands.HelpCommand, "helpextern"));

            AddCommand(RibbonCommandIdentifier.SupportRemoteMaintenance,
                new RibbonCommand("Fernbetreuung starten", "support",
                    "Bild und Steuerung an den Support übertragen",
                    "Startet das Programm zum Aufbauen einer Verbindung zum Support. Diese Funktion kann nur nach Aufforderung durch einen Supportmitarbeiter verwendet werden.", MainCommands.StartMaintanceCommand));

            // From here on, commands are registered but not requested by
            // CreateDefaultRibbonCategory, so changing them does not affect the Werkzeuge group.
            AddCommand(RibbonCommandIdentifier.ChangeDatabase,
                new RibbonCommand("Datenbestand wechseln", "database-media-play",
                    "Datenbestand wechseln",
                    "Öffnet ein Fenster für die Auswahl der verfügbaren Datenbestände.", MainCommands.DbWechselnCommand));

            // Print is the only registration here that passes a trailing boolean, so it uses the
            // RibbonCommand overload that takes a bool.
            AddCommand(RibbonCommandIdentifier.Print,
                new RibbonCommand("Ausgabevorschau", "share-arrow",
                    "Ausgabevorschau",
                    "Öffnet die Ausgabevorschau für den aktiven Programmbereich, sofern verfügbar. Hier können Sie das Dokument drucken oder in diversen Formaten speichern.", MainCommands.ReportPreviewCommand, true));

            AddCommand(RibbonCommandIdentifier.Save,
                new RibbonCommand("Speichern", "save",
                    "Speichern",
                    "Führt das Speichern für den aktiven Programmbereich aus.", MainCommands.SpeichernCommand));

            AddCommand(RibbonCommandIdentifier.Logoff,
                new RibbonCommand("Abmelden", "padlock-filled",
                    "Abmelden",
                    "Schließt die aktuelle Sitzung des angemeldeten Benutzers und meldet ihn ab. Dies ermöglicht auch einen Wechsel des Datenbestands.", MainCommands.LogoutCommand));

            AddCommand(RibbonCommandIdentifier.ChangeMandant,
                new RibbonCommand("Mandant wechseln", "company-building-media-play",
                    "Mandant wechseln",
                    "Öffnet ein Fenster für die Auswahl der verfügbaren Mandanten.", MainCommands.BestandWechselnCommand));

            AddCommand(RibbonCommandIdentifier.ReloadActualPerson,
                new RibbonCommand("Aktive Person neu laden", "button-refresh-green",
                    "Aktive Person neu laden",
                    "Lädt die aktuell ausgewählte Person und die damit verbundenen Programmbereiche neu.", MainCommands.RefreshCommand));


            AddCommand(RibbonCommandIdentifier.StartPage,
                new RibbonCommand("Zur Startseite", "home",
                    "Zur Startseite navigieren",
                    "Öffnet die Startseite in der aktuellen Registerkarte.", MainCommands.StartseiteCommand));
        }
    }
}
