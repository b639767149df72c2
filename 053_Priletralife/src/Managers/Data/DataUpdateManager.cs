/*
 * Refreshes the country table from a downloaded JSON code list. StartCountryUpdateXRepo drives the
 * flow: it asks for confirmation, lets the user pick the file through AskUserForXRepoFile, and
 * passes the path to UpdateCountriesXRepo. That method loads all stored countries and matches them
 * to the file rows by their numeric key. It then adds or updates them, detaches countries missing
 * from the file, saves, and returns an HTML-style summary. A cancelled confirmation or file dialog
 * ends the flow without a completion message, and splash-screen texts mark each stage, with the
 * splash hidden on both success and failure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.WindowsAPICodePack.Dialogs;
using Raldero.Components.Dialogs;
using Raldero.Components.SystemUtils;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;

namespace Priletra.life.Managers.Data;

internal class DataUpdateManager
{
    public static async void StartCountryUpdateXRepo()
    {
        var xxx = Msg.Show("Update-Manager", "Länderliste aktualisieren", $"Diese Funktion aktualisiert die Codeliste für Länder mit der aus dem XRepository von DESTATIS heruntergeladenen Version der Codeliste ab.<br/>" +
                                                                          $"Normalerweise muss diese Aktualisierung nicht durchgeführt werden, da dies durch die Seltania GmbH in regelmäßigen Abständen gemacht wird.<br/>" +
                                                                          $"Sollten Sie dennoch eine sofortige Aktualisierung wünschen, laden Sie die Codeliste im JSON-Format herunter. Sie werden im folgenden Dialog dazu aufgefordert, den Pfad zu dieser Datei anzugeben." +
                                                                          $"<br/><br/>Nach dem Update der Ländern müssen die Benutzer Priletra.life neu starten, damit die Änderungen sofort wirksam werden.<br/><br/>Möchten Sie fortfahren?",
                                                                          MsgButtons.OkCancel, MsgIcons.None, MsgResult.Cancel);
        // Anything but OK, including closing the box, ends the update before a file is asked for.
        if (xxx != MsgResult.Ok) return;
        
        var manager = new DataUpdateManager();
        var fileName = manager.AskUserForXRepoFile();
        var result = await manager.UpdateCountriesXRepo(fileName);
        // A null result means the file dialog was cancelled, so no completion message is shown;
        // exceptions from the update are not caught here.
        if (result != null)
        {
            Msg.Show("Update-Manager", "Aktualisierung abgeschlossen", $"Die Aktualisierung der Länderliste ist abgeschlossen.<br/><br/>{result}<br/><br/>Es ist empfehlenswert, dass alle Benutzer, die auf diesen Datenbestand zugreifen, Ihre Instanz von Priletra.life neu starten. Bei Ihnen selbst an diesem PC ist das nicht erforderlich.",
                MsgButtons.Ok, MsgIcons.Information, MsgResult.None);
        }
    }

    /// <summary>
    /// Returns the chosen path, or null when the dialog is cancelled; the dialog accepts only one
    /// existing file and starts in the user's Downloads folder.
    /// </summary>
    private string? AskUserForXRepoFile()
    {
        var x = new CommonOpenFileDialog
        {
            Title = "DESTATIS Staatsangehörigkeiten-Liste öffnen",
            InitialDirectory = KnownFolders.GetPath(KnownFolders.Downloads, KnownFolders.KnownFolderFlags.NoAppcontainerRedirection, false),
            EnsureFileExists = true,
            EnsurePathExists = true,
            Multiselect = false
        };
        using (var dialog = x)
        {
            dialog.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));
            dialog.Filters.Add(new CommonFileDialogFilter("Codeliste DESTATIS Staatsangehörigkeit", "DESTATIS_Staatsangeh*.json"));
            dialog.Filters.Add(new CommonFileDialogFilter("Alle JSON-Dateien", "*.json"));
            return dialog.ShowDialog() == CommonFileDialogResult.Ok ? dialog.FileName : null;
        }
    }
    
    /// <summary>
    /// Returns null when no file was chosen, otherwise the summary text, which stays the fixed
    /// no-changes sentence unless at least one country was added, changed or detached.
    /// </summary>
    private async Task<string?> UpdateCountriesXRepo(string? fileName)
    {
        if (fileName == null) return null;
        
        var ResultMsgText = "Es lagen keine Änderungen vor.";
        
        // A separate data context for this update, disposed when the method ends, so tracked
        // changes reach the database only through the SaveChangesAsync call below.
        await using var db = ConnectionManager.NewDataContext(nameof(UpdateCountriesXRepo));

        try
        {
            MainModule.ActivateSplashScreen("Länder werden gelesen...", true, true);
            // All countries are loaded and tracked up front; the matching and the removal check
            // below work on this array, not on new queries.
            var bsLaender = await db.Laender.ToArrayAsync();

            MainModule.ActivateSplashScreen("Datei wird gelesen...", true, true);
            var jsonString = File.ReadAllText(fileName);

            MainModule.ActivateSplashScreen("Daten werden konvertiert...", true, true);
            var xrepo = Ql.XRepo.StaatsangehörigkeitRepo.ImportJson(jsonString);

            MainModule.ActivateSplashScreen("Daten werden abgeglichen...", true, true);
            var msgNew = string.Empty;
            var msgChanged = string.Empty;
            var msgRemoved = string.Empty;
            foreach (var xrepoRow in xrepo.Daten)
            {
                // The key must be numeric: int.Parse throws on anything else, which hides the
                // splash in the catch block and aborts before anything is saved.
                var InGeCode = int.Parse(xrepoRow.DeStatisSchluesselStaatsangehoerigkeit);
                // Rows with a key above 900 are skipped entirely, neither added nor updated.
                if (InGeCode > 900) continue;
                // Matched on InGeCode; two stored countries with the same code would make
                // SingleOrDefault throw.
                var land = bsLaender.SingleOrDefault(x => InGeCode == x.InGeCode);
                var itemNew = land == null;
                // A new country starts with its text fields null, so each comparison below differs
                // and fills them, while the itemNew checks keep those assignments out of the
                // change list; a new country is reported only once, in msgNew.
                land ??= new Laender
                {
                    InGeCode = int.Parse(xrepoRow.DeStatisSchluesselStaatsangehoerigkeit),
                    HatBundesland = false
                };
                if (itemNew)
                {
                    db.Laender.Add(land);
                    msgNew += $"{xrepoRow.StaatsnameKurz} ({xrepoRow.DeStatisSchluesselStaatsangehoerigkeit})<br/>";
                }

                // Every field follows the same pattern: for existing countries log old and new
                // value, then copy the file value, with text fields cut by TrimString to 100 or
                // 255 characters.
                if (!Equals(land.Kurzname, xrepoRow.Suchbegriff))
                {
                    if (!itemNew)
                        msgChanged += $"Änd. Kurzname {land.Kurzname}{'→'}{xrepoRow.Suchbegriff} ({xrepoRow.DeStatisSchluesselStaatsangehoerigkeit})<br/>";
                    land.Kurzname = xrepoRow.Suchbegriff.TrimString(100);
                }
                // The full state name is compared after a leading article is removed, e.g. "die
                // Beispielrepublik" is stored and compared as "Beispielrepublik".
                var name = ArtikelEntfernen(xrepoRow.StaatsnameVoll);
                if (!Equals(land.Name, name))
                {
                    if (!itemNew)
                        msgChanged += $"Änd. Name {land.Name}{'→'}{name} ({xrepoRow.DeStatisSchluesselStaatsangehoerigkeit})<br/>";
                    land.Name = name.TrimString(255);
                }
                if (!Equals(land.Adjektiv, xrepoRow.Staatsangehoerigkeit)) 
                {
                    if (!itemNew)
                        msgChanged += $"Änd. Staatsangeh. {land.Adjektiv}{'→'}{xrepoRow.Staatsangehoerigkeit} ({xrepoRow.DeStatisSchluesselStaatsangehoerigkeit})<br/>";
                    land.Adjektiv = xrepoRow.Staatsangehoerigkeit.TrimString(100);
                }
                if (!Equals(land.Code2, xrepoRow.ISO2))
                {
                    if (!itemNew)
                        msgChanged += $"Änd. ISO 2 {land.Code2}{'→'}{xrepoRow.ISO2} ({xrepoRow.DeStatisSchluesselStaatsangehoerigkeit})<br/>";
                    land.Code2 = xrepoRow.ISO2;
                }
                if (!Equals(land.Code3, xrepoRow.ISO3))
                {
                    if (!itemNew)
                        msgChanged += $"Änd. ISO 3 {land.Code3}{'→'}{xrepoRow.ISO3} ({xrepoRow.DeStatisSchluesselStaatsangehoerigkeit})<br/>";
                    land.Code3 = xrepoRow.ISO3;
                }
            }
            // Keys of stored countries below 900 that no longer appear in the file; countries
            // whose InGeCode is null are excluded because a null code never compares as less than
            // 900.
            var k = bsLaender.Where(x => x.InGeCode < 900).Select(x => x.InGeCode.Value).Except(xrepo.Daten.Select(x => int.Parse(x.DeStatisSchluesselStaatsangehoerigkeit)));
            foreach (var laenderKey in k)
            {
                var rmLand = bsLaender.Single(x => x.InGeCode.GetValueOrDefault(-1) == laenderKey);
                msgRemoved += $"{rmLand.Kurzname} ({rmLand.InGeCode})<br/>";
                // Detached countries keep their row and names but lose InGeCode, so they are not
                // matched again and drop out of this removal check on later runs.
                rmLand.InGeCode = null;
            }
            
            // Example: two new countries and nothing else give "Neue Einträge:<br/>" followed by
            // both lines and a closing "<br/>", replacing the no-changes sentence.
            var isChanged = msgNew != string.Empty || msgChanged != string.Empty || msgRemoved != string.Empty;
            if (isChanged)
                ResultMsgText = string.Empty;
            if (msgNew != string.Empty)
                ResultMsgText += "Neue Einträge:<br/>" + msgNew + "<br/>";
            if (msgChanged != string.Empty)
                ResultMsgText += "Änderungen:<br/>" + msgChanged + "<br/>";
            if (msgRemoved != string.Empty)
                ResultMsgText += "Entfernte Einträge:<br/>" + msgRemoved + "<br/>";
            
            MainModule.ActivateSplashScreen("Länder werden gespeichert...", true, true);
            // Saves only when something was reported, then clears the cached country list so this
            // instance reads the new values.
            if (isChanged)
            {                
                await db.SaveChangesAsync();
                ClearCache(CachedListToClear.Länder);
            }

            MainModule.DeactivateSplashScreen();
        }
        catch (Exception)
        {
            // The splash is hidden before the exception is rethrown unchanged to the caller.
            MainModule.DeactivateSplashScreen();
            throw;
        }

        return ResultMsgText;
    }

    /// <summary>
    /// Removes only one leading lowercase article "der ", "die " or "das " including its space;
    /// capitalised articles and names without one are returned unchanged.
    /// </summary>
    private string ArtikelEntfernen(string Name)
    {
        // der, die, das entfernen
        if (Name.StartsWith("der "))
            return Name[4..];
        
        if (Name.StartsWith("die "))
            return Name[4..];

        if (Name.StartsWith("das "))
            return Name[4..];
        
        return Name;
    }
}
