namespace Priletra.text.Localization;

/// <summary>
/// Holds the German interface texts as compile-time constants. Despite the "key" prefix, each value
/// is the displayed text itself, not a lookup key, so changing a value changes what users see and
/// every use is baked in at compile time.
/// </summary>
public class de_DE
{
    /// <summary>
    /// The key for the window title.
    /// </summary>
    public const string keyWindowTitel = "Priletra.text";

    /// <summary>
    /// The key for the preanmeldung busy text.
    /// </summary>
    public const string keyPreAnmeldungBusyText = "Die Anmeldung wird vorbereitet";

    /// <summary>
    /// Shown when the login form is submitted with the user name or the password left empty.
    /// </summary>
    public const string keyUsernamePasswordRequired = "Benutzername und Kennwort werden benötigt.";

    /// <summary>
    /// The key for login failed.
    /// </summary>
    public const string keyAnmeldungFehlgeschlagen = "Benutzername, Kennwort und/oder Aktivierung falsch.";

    /// <summary>
    /// The key for aktivierung nummer nicht gefunden.
    /// </summary>
    public const string keyAktivierungsnummerNichtGefunden_100 = "Aktivierungsnummer falsch (100)";

    /// <summary>
    /// The key for aktivierung nummer gesperrt.
    /// </summary>
    public const string keyAktivierungsnummerGesperrt_102 = "Aktivierungsnummer gesperrt (102)";

    /// <summary>
    /// The key for aktivierung nummer oder passwort falsch.
    /// </summary>
    public const string keyAuthenticationFailed = "Aktivierungsnummer oder Passwort falsch (101|104)";

    /// <summary>
    /// The key for button, die Textbaustein_Verwaltung von Priletra.life aufrufen.
    /// </summary>
    public const string keyOeffneQulliLifeTextbausteine = "Textbaustein_verwaltung in Priletra.life öffnen";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyDatebestandWechseln = "_Datenbestand wechseln";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyMandantWechseln = "Mandan_t wechseln";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyShowLastLogins = "Letzte L_ogins anzeigen";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyBildschirmRandAndocken = "Am Bildschirmrand _andocken";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyBildschirmRandAbdocken = "Vom Bildschirmrand _lösen";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyFensterWiederherstellen = "_Wiederherstellen";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyFensterMinimieren = "M_inimieren";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyFensterMaximieren = "Ma_ximieren";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyOeffnePriletraHandbuch = "Priletra.life-_Handbuch öffnen";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyAbmelden = "Ab_melden";

    /// <summary>
    /// The key for main menu button item.
    /// </summary>
    public const string keyBeenden = "Be_enden";

    /// <summary>
    /// The key for key ctrl.
    /// </summary>
    public const string keyCtrl = "STRG-Taste:";

    /// <summary>
    /// The key for key alt.
    /// </summary>
    public const string keyAlt = "Alt-Taste:";

    /// <summary>
    /// The key for key shift.
    /// </summary>
    public const string keyShift = "Shift-Taste:";

    /// <summary>
    /// The key for key taste.
    /// </summary>
    public const string keyTaste = "Tastaturkürzel:";

    /// <summary>
    /// The key for tastenkürzel edit title.
    /// </summary>
    public const string keyModalTitelAdd = "Tastenkürzel bearbeiten";

    /// <summary>
    /// The key for the root category.
    /// </summary>
    public const string keyRootKategorie = "Start";

    /// <summary>
    /// The key for the search null text.
    /// </summary>
    public const string keySucheNullText = "Suchen...";


    /// <summary>
    /// The key for the tooltip navigate to category.
    /// </summary>
    public const string keyToolTipNavigiereZurKategorie = "Diese Kategorie öffnen";

    /// <summary>
    /// The key for the tooltip to open this category in priletra.life.
    /// </summary>
    public const string keyToolTipBearbeiteKategorieInPriletraLife = "Diese Kategorie in Priletra.life bearbeiten (Priletra.life muss gestartet sein)";

    /// <summary>
    /// The key for the tooltip to open this textbaustein in priletra.life.
    /// </summary>
    public const string keyToolTipBearbeiteTextbausteinInPriletraLife = "Diesen Textbaustein in Priletra.life bearbeiten (Priletra.life muss gestartet sein)";

    /// <summary>
    /// The key for the tooltip navigate zurueck.
    /// </summary>
    public const string keyToolTipNavigiereZurueck = "Zurück zur vorherigen Kategorie";

    /// <summary>
    /// The key for the tooltip to send the textbaustein as text to the last active window.
    /// </summary>
    public const string keyToolTipSendeTextbausteinLetzteFenster = "Textbaustein an das zuletzt aktive Fenster senden";

    /// <summary>
    /// The key for the command to copy the textbausteine to the clipboard.
    /// </summary>
    public const string keyToolTipKopiereTextbausteinInZwischenablage = "Textbaustein in die Zwischenablage kopieren";
    
    /// <summary>
    /// The key for the tooltip to add a hotkey for the textbaustein.
    /// </summary>
    public const string keyToolTipHotKeyAdd = "Tastaturkürzel (Hotkey) für diesen Textbaustein anlegen";

    /// <summary>
    /// The key for the tooltip to delete the hotkey of the textbaustein.
    /// </summary>
    public const string keyToolTipHotKeyDel = "Tastaturkürzel (Hotkey) für diesen Textbaustein löschen";

    /// <summary>
    /// The key for message box titel kategorien abruf fehler.
    /// </summary>
    public const string keyKategorienFehler = "Fehler beim Abrufen der Kategorien";

    /// <summary>
    /// The key for message box titel textbaustein abruf fehler.
    /// </summary>
    public const string keyTextbausteineFehler = "Fehler beim Abrufen der Textbausteine";

    /// <summary>
    /// The key for the index error text by not being connected.
    /// </summary>
    public const string keyHostNotResponding = "Server antwortet nicht";

    /// <summary>
    /// The key for the index error text by authentication failed (server error 401).
    /// </summary>
    public const string keyAuthenticationRequired = "Nicht (mehr) angemeldet";

    /// <summary>
    /// The key for the index error text by insufficient permissions.
    /// </summary>
    public const string keyPermissionRequired = "Unzureichende Berechtigungen";

    /// <summary>
    /// The key for "Fehler beim Update von Kategorien".
    /// </summary>
    public const string keyFehlerBeimUpdateVonKategorien = "Fehler beim Aktualisieren der Kategorien";

    /// <summary>
    /// The key for "Fehler beim Update von Textbauasteinen".
    /// </summary>
    public const string keyFehlerBeimUpdateVonTextbausteinen = "Fehler beim Aktualisieren der Textbausteine";

    /// <summary>
    /// The key for "Fehler beim Erstellen von Textbausteinen".
    /// </summary>
    public const string keyFehlerBeimErstellenVonTextbaustein = "Fehler beim Erstellen des Textbausteines";

    /// <summary>
    /// The key for "Fehler beim Erstellen von Kategorien".
    /// </summary>
    public const string keyFehlerBeimErstellenVonKategorie = "Fehler beim Erstellen der Textbausteinkategorie";

    /// <summary>
    /// The key for "Fehler beim löschen von Textbausteinen".
    /// </summary>
    public const string keyFehlerBeimLöschenVonTextbaustein = "Fehler beim Löschen des Textbausteines";

    /// <summary>
    /// The key for "Fehler beim löschen von Kategorien".
    /// </summary>
    public const string keyFehlerBeimLöschenVonKategorie = "Fehler beim Löschen der Textbausteinkategorie";

    /// <summary>
    /// The key for "Fehler beim speichern von Textbausteinen".
    /// </summary>
    public const string keyFehlerBeimSpeichernVonTextbaustein = "Fehler beim Speichern der Änderungen am Textbaustein";

    /// <summary>
    /// The key for "Fehler beim speichern von Kategorien".
    /// </summary>
    public const string keyFehlerBeimSpeichernVonKategorie = "Fehler beim Speichern der Änderungen an der Textbausteinkategorie";

    /// <summary>
    /// The key for the KategorienSeperator.
    /// </summary>
    public const string KategorienSeperator = "->";

    /// <summary>
    /// The key for the prefix text.
    /// </summary>
    public const string keyErrorPreText = "Priletra.text: ";

    /// <summary>
    /// The key for no such entry found.
    /// </summary>
    public const string keyNoSuchEntry = "Es wurden keine Einträge gefunden";

    /// <summary>
    /// The key popup tool window textbaustein error.
    /// </summary>
    public const string keyPopupTextBausteinFehlerTitel = "Textbaustein-Fehler";

    /// <summary>
    /// The key popup tool window textbaustein error.
    /// </summary>
    public const string keyTextbausteinLeerOderFehlerhaftGeladen = "Textbaustein-Text leer oder fehlerhaft geladen";

    /// <summary>
    /// The key popup tool window clipboard error error.
    /// </summary>
    public const string keyPopupZwischenablageFehlerTitel = "Fehler Zwischenablage";

    /// <summary>
    /// The key popup tool window to client clipboard.
    /// </summary>
    public const string keyFehlerZwischenablageBeschreiben = "Schreiben in die Zwischenablage fehlgeschlagen";

    /// <summary>
    /// The key popup tool window wiederherstellen der clipboard.
    /// </summary>
    public const string keyFehlerZwischenablageWiederherstellen = "Wiederherstellen der Zwischenablage fehlgeschlagen";

    /// <summary>
    /// The key popup tool window Aktivierung des Ziels in den Vordergrund.
    /// </summary>
    public const string keyFehlerZwischenablageZielFensterAktivieren = "Aktivierung des Zielfensters fehlgeschlagen";

    /// <summary>
    /// The key popup tool window link to priletra life error.
    /// </summary>
    public const string keyPopupSendeLinkAnPriletraLifeFehlerTitel = "Senden eines Befehls an Priletra.life ist fehlgeschlagen";

    /// <summary>
    /// The key popup tool window no priletra life instance found.
    /// </summary>
    public const string keyKeinOffenesPriletraLifeGefunden = "Keine gestartete Instanz von Priletra.life gefunden";

    /// <summary>
    /// The key popup tool window datenbestaende abrufen error.
    /// </summary>
    public const string keyPopupDatenbestaendeabrufenFehlerTitel = "Fehler beim Abrufen der Datenbestände";

    /// <summary>
    /// The key popup tool window mandanten abrufen error.
    /// </summary>
    public const string keyPopupMandantenabrufenFehlerTitel = "Fehler beim Abrufen der Mandanten";

    /// <summary>
    /// The key close api can close.
    /// </summary>
    public const string keyCloseApiCanClose = "Das Programm kann beendet werden.";

    /// <summary>
    /// The key close api closing.
    /// </summary>
    public const string keyCloseApiClosing = "Priletra.text beenden";

    /// <summary>
    /// The key for the error message close api wrong session id.
    /// </summary>
    public const string keyCloseApiWrongSessionID = "Das Programm kann nicht beendet werden. Es wird vom Benutzer \"{0}\" ausgeführt.";


    /// <summary>
    /// The key for the text edit placeholder for search.
    /// </summary>
    public const string keyTextSucheMindestLänge = "Um nach Text zu suchen, geben Sie mindestens 3 Zeichen ein.";

    /// <summary>
    /// The key for the text button filter for hotkeys.
    /// </summary>
    public const string keyTastenKürzel = "Textbausteine mit Tastenkürzel";

    /// <summary>
    /// The key for database window title.
    /// </summary>
    public const string keyDatenbankFensterTitel = "Priletra.text - Datenbestand auswählen";

    /// <summary>
    /// The key for database window heading.
    /// </summary>
    public const string keyDatenbankFensterÜberschrift = "Datenquelle wählen";


    /// <summary>
    /// The key for database window heading paragraph.
    /// </summary>
    public const string keyDatenbankFensterParagraph = "Wählen Sie den Datenbestand aus, an dem Sie sich anmelden möchten.";

    /// <summary>
    /// The key for database tooltip kurzname.
    /// </summary>
    public const string keyDatenbankFensterToolTipKurzname = "Kurzbezeichnung für diesen Datenbestand";

    /// <summary>
    /// The key for database tooltip bezeichnung.
    /// </summary>
    public const string keyDatenbankFensterToolTipBezeichnung = "Inhaber der Daten";

    /// <summary>
    /// The key for database tooltip datenbank id.
    /// </summary>
    public const string keyDatenbankFensterToolTipBestandsnummer = "Bestandsnummer";

    /// <summary>
    /// The key for the mandanten window heading.
    /// </summary>
    public const string keyMandantFensterÜberschrift = "Mandant wählen.";

    /// <summary>
    /// The key for the mandanten window heading paragraph.
    /// </summary>
    public const string keyMandantFensterParagraph = "Wählen Sie den Mandanten aus, den Sie verwenden möchten.";

    /// <summary>
    /// The key for the mandanten window button text.
    /// </summary>
    public const string keyMandantFensterButtonText = "Mandant wählen";

    /// <summary>
    /// The key for the benutzer auswahl window button text.
    /// </summary>
    public const string keyBenutzerAuswahlFensterButtonText = "Gewählte Sitzung verwenden";

    /// <summary>
    /// The key for the benutzer auswahl window button text to show the sessions.
    /// </summary>
    public const string keyBenutzerAuswahlFensterButtonTextZeigen = "gültige Sitzung(en)";

    /// <summary>
    /// The key for the benutzer auswahl window button text to hide the sessions.
    /// </summary>
    public const string keyBenutzerAuswahlFensterButtonTextVerbergen = "gültige Sitzung(en)";

    /// <summary>
    /// The key for the no data text for an empty database.
    /// </summary>
    public const string keyGridControlNoDataKeineKategorienVorhanden = "Diesem Datenbestand wurden bisher keine Kategorien hinzugefügt. Wie Sie neue Textbausteine bzw. Kategorien hinzufügen, entnehmen Sie dem ";

    /// <summary>
    /// The key for the no data text for an empty category.
    /// </summary>
    public const string keyGridControlNoDataKategorieIstLeer = "Diese Kategorie ist leer.";

    /// <summary>
    /// The key for the no data text for a no search record.
    /// </summary>
    public const string keyGridControlNoDataSucheErgbnisslos = "Es wurden keine Textbausteine mit diesem Text gefunden.";

    /// <summary>
    /// The key for the no data text for a load operation.
    /// </summary>
    public const string keyGridControlNoDataSucheLädt = "Datenabruf...";

    /// <summary>
    /// The handbuch text.
    /// </summary>
    public const string keyHandbuchText = "Priletra.life-Handbuch";

    /// <summary>
    /// The key for internal error message box title
    /// </summary>
    public const string keyInternalError = "Interner Fehler";
}
