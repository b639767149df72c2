/*
 * German message constants for Kategorie and Textbaustein errors and validation, plus the path
 * separator. Constants are compiled into the code that uses them, so changing one means rebuilding
 * those callers.
 */
namespace Priletra.text.common.Localization
{
    public class de_DE
    {
        /// <summary>
        /// Error messages for failed update, create, delete and save operations, one per operation
        /// for categories and one for Textbaustein items.
        /// </summary>
        public const string keyFehlerBeimUpdateVonKategorien = "Fehler beim Aktualisieren der Kategorien";
        public const string keyFehlerBeimUpdateVonTextbausteinen = "Fehler beim Aktualisieren der Textbausteine";
        public const string keyFehlerBeimErstellenVonTextbaustein = "Fehler beim Erstellen des Textbausteines";
        public const string keyFehlerBeimErstellenVonKategorie = "Fehler beim Erstellen der Textbausteinkategorie";
        public const string keyFehlerBeimLöschenVonTextbaustein = "Fehler beim Löschen des Textbausteines";
        public const string keyFehlerBeimLöschenVonKategorie = "Fehler beim Löschen der Textbausteinkategorie";
        public const string keyFehlerBeimSpeichernVonTextbaustein = "Fehler beim Speichern der Änderungen am Textbaustein";
        public const string keyFehlerBeimSpeichernVonKategorie = "Fehler beim Speichern der Änderungen an der Textbausteinkategorie";
        /// <summary>
        /// ArrayToStringConverter uses this separator when no other is given;
        /// KategorieModel.KategoriePfad passes the same arrow as a literal.
        /// </summary>
        public const string KategorienSeperator = "→";
        /// <summary>
        /// Title and text for when a command cannot be sent to another running application
        /// instance, or no instance is found.
        /// </summary>
        public const string keyPopupSendeLinkAnPriletraLifeFehlerTitel = "Das Senden des Befehls an Priletra.life ist fehlgeschlagen.";
        public const string keyKeinOffenesPriletraLifeGefunden = "Keine Instanz von Priletra.life gefunden";

        /// <summary>
        /// Category title rules: a title is required and needs at least 3 characters.
        /// </summary>
        public const string keyKategoriePropertiesTitelRequired = "Geben Sie einen Titel an.";
        public const string keyKategoriePropertiesTitelMindestLänge = "Der Titel muss aus mindestens 3 Zeichen bestehen.";

        /// <summary>
        /// Textbaustein rules: a short title of at least 3 characters, a unique token of at least 3
        /// letters, digits or underscores with no spaces, some text, and at least one category.
        /// TextBaustein repeats the last message as a literal, so an edit must change both places.
        /// </summary>
        public const string keyTextbausteinPropertiesTitelRequired = "Geben Sie einen Kurzbezeichnung an.";
        public const string keyTextbausteinPropertiesTitelMindestLänge = "Die Kurzbezeichnung muss aus mindestens 3 Zeichen bestehen.";
        public const string keyTextbausteinPropertiesTokenSchonVergeben = "Eingabetoken bereits in Verwendung. Jedes Eingabetoken muss eindeutig sein.";
        public const string keyTextbausteinPropertiesTokenMindestLängeUndZeichenArt = "Ein Eingabetoken muss mindestens aus 3 Buchstaben, Ziffern und/oder Unterstrichen bestehen. Leerzeichen dürfen nicht verwendet werden.";
        public const string keyTextbausteinPropertiesTextRequired = "Ein Textbaustein sollte Text beinhalten.";
        public const string keyTextbausteinPropertiesKategorienRequired = "Jeder Textbaustein muss mindestens einer Kategorie zugeordnet sein.";

    }
}
