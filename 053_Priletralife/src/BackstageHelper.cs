/*
 * Holds the fixed list of toolbox settings pages for the backstage view. Each entry carries a
 * caption, a German description, the shared toolbox command, a key string and an admin flag. The
 * list is exposed sorted by caption. SettingsChanged pushes a "Visibility" change notification to
 * every entry so that bound views re-read it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life;

public class BackstageHelper
{
	/// <summary>
	/// OrderBy is deferred, so each enumeration of Settings re-sorts the same array and yields the
	/// same item instances. Captions are compared with the default string comparer, so entries such
	/// as "Länder aktualisieren" are placed by the current culture's rules. Every entry runs
	/// MainCommands.ToolboxCommand and is told apart only by its key string. Three entries (the
	/// reports, country update and holiday pages) have IsAdminSetting set to true.
	/// </summary>
	public IEnumerable<SettingsItem> Settings { get; set; } = new SettingsItem[]
	{
			new("Profile für die Sozialanalyse","Hier können Sie Profile für die Sozialanalyse anlegen und bearbeiten.",MainCommands.ToolboxCommand,"SOZPROFILE",IsAdminSetting:false),
			new("Profile für die Stärken-/Schwächenanalyse","Öffnet die Seite zum Anlegen und Bearbeiten der Profile für die Stärken-/Schwächenanalyse.",MainCommands.ToolboxCommand,"SSAPROFILE",IsAdminSetting:false),
			new("Produktgruppen und Produkte","Mit dieser Seite bearbeiten Sie die Produktgruppen und Produkte, die in der Auftragsbearbeitung und Finanzverwaltung verwendet werden.",MainCommands.ToolboxCommand,"PRODUKTE",IsAdminSetting:false),
			new("Merkmale","Hier können weitere Merkmale, also zusätzliche Stammdatenfelder für Personen, Kontakte, Aufträge etc. konfiguriert werden.",MainCommands.ToolboxCommand,"MERKMALE",IsAdminSetting:false),
			new("Team-Konfigurator","Erstellen und bearbeiten Sie die Teams, die u.a. im Kalender, Teamboard und Team-Monitor zur Anwendung kommen.",MainCommands.ToolboxCommand,"TEAMCONFIG",IsAdminSetting:false),
			new("Bestandsmanager","Ermöglicht es, bestimmte Felder bei mehreren Personen gleichzeitig anzupassen. Weiterhin ist es möglich, Personen und Dokumentationsdaten zu löschen.",MainCommands.ToolboxCommand,"DATAMANAGER",IsAdminSetting:false),
			new("Berichte","Mit dieser Seite bearbeiten Sie teilnehmerübergreifend alle Berichte.",MainCommands.ToolboxCommand,"BERICHTE",IsAdminSetting:true),
			new("Voreinstellungen für Auswahllisten","Diese Seite enthält Einstellungen zu diversen Listeneinträgen, wie z.B. Gründe, Kompetenzen, Abschlüsse und Berufsfelder.",MainCommands.ToolboxCommand,"PrefinedData",IsAdminSetting:false),
			new("Formularvorlagen","Hiermit werden die Formulare, die unter TEILNEHMER→Stammdaten→Formulare eingesetzt werden, verwaltet.",MainCommands.ToolboxCommand,"FormTemplates",IsAdminSetting:false),
            new("Tabellenkalkulation","Startet die Tabellenkalkulationsfunktion von Priletra.life. Diese Funktion dient ausschließlich Tests.",MainCommands.ToolboxCommand,"TableEditor",IsAdminSetting:false),
			new("Länder aktualisieren","Aktualisiert die interne Länderliste auf Grundlage der aus dem XRepository geladenen Liste.",MainCommands.ToolboxCommand,"UpdateCountriesXRepo",IsAdminSetting:true),		
			new("Feiertage konfigurieren", "Hier können Sie die deutschen Feiertage berechnen lassen und internationale Feiertage konfigurieren..", MainCommands.ToolboxCommand, "Holidays",IsAdminSetting:true),
		}.OrderBy(o => o.Caption);

	/// <summary>
	/// This goes through whatever sequence Settings currently holds, including one assigned through
	/// the setter, and raises the change on each item. It does not rebuild the list.
	/// </summary>
	public void SettingsChanged()
	{
		foreach (var item in Settings)
			item.Changed("Visibility");
	}
}
