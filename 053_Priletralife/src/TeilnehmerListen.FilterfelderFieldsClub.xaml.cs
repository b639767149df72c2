/*
 * Builds the membership-dependent columns offered in the participant list, and saves and loads
 * list profiles through a document library. GetFilterfelderFieldsClub walks the filter field
 * definitions and appends one to three TeilnehmerListenPropertyCheck entries per eligible field.
 * All entries share one SQL subquery that yields the membership's own value or the field's
 * default. Saving writes the text from SaveProfil into a memory stream and stores it in the chosen
 * library node. Loading resets the grid columns, remembers the profile name in loadedProfil and
 * hands the file text to LoadProfileCore, so both sides must agree on one text format. Each Retry
 * answer re-enters the save handler recursively.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Raldero.Components.Converters;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.ValueConverter;

namespace Priletra.life
{
    public partial class TeilnehmerListen : BasePage
    {

        /// <summary>
        /// Appends entries to plist and never removes any, and every entry is built with the same
        /// Page and mgffprop. Only fields that are both membership filters and visible in lists
        /// produce entries. Each entry's CustomDataAttribute carries the column's title, category,
        /// SQL expression, join, converter and value type.
        /// </summary>
        private void GetFilterfelderFieldsClub(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, PropertyInfo mgffprop)
        {
            // Pre-incremented inside the attribute initializer, so the first eligible field gets
            // SortOrder 10001, the next 10002, and so on. Fields that fail the filter do not use
            // up a number. Only attr receives a SortOrder; the companion entries created inline
            // for range types leave it unset.
            int order = 10000;
            // Sorted by Feldname, falling back to Bezeichnung where Feldname is null, so the
            // SortOrder sequence follows that order.
            foreach (var ff in Enumerations.Listings.Filterfelder.OrderBy(x => x.Feldname ?? x.Bezeichnung))
            {
                if (ff.IstMitgliedschaftsfilter && ff.InListenSichtbar)
                {
                    // Base key for the column, for example "mgff42" for field ID 42. Range types
                    // derive "mgff42von" and "mgff42bis" from it.
                    string SelectName = "mgff" + ff.ID;
                    // Title rule: a non-blank Kurzname wins. Otherwise a Bezeichnung of 50 or more
                    // characters is replaced by Feldname, or by Bezeichnung.TrimString(50) when
                    // Feldname is null, and a shorter Bezeichnung is used as is. For example, an
                    // empty Kurzname, a 60-character Bezeichnung and a null Feldname give the
                    // trimmed text. The SQL takes TOP(1) ordered by ord, so a row in
                    // FilterfelderMitgliedschaften for this membership and field (ord 1) beats the
                    // field's StandardWert (ord 2). The COLLATE clause gives the UNION branches a
                    // common collation. The LEFT OUTER JOIN keeps persons without a live
                    // membership and supplies the mg alias the subquery needs. The alias ps must
                    // already exist in the query that receives this fragment.
                    var attr = new CustomDataAttribute
                    {
                        SortOrder = ++order,
                        Name = ff.Bezeichnung,
                        UseStichtag = true,
                        Titel = !string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung,
                        ToolTip = ff.Bezeichnung,
                        UniqueSelectName = SelectName,
                        Kategorie = "Mitgliedschaftsabhängige Merkmale",
                        SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderMitgliedschaften as ffmg WHERE ffmg.MitgliedschaftID = mg.ID AND ffmg.FilterfeldID = {ff.ID} UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {ff.ID}) as _ ORDER BY ord)",
                        JOIN = ["LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 "]
                    };
                    // DatentypIsLink is a nullable flag, so both null and false enter the switch.
                    // Link fields skip it and are added below as plain columns without a
                    // converter.
                    if (!(ff.DatentypIsLink is true))
                    {
                        // The codes below choose only converter, format string and column type.
                        // Codes 8, 11, 9 and 10 add their own entries and use continue, so they
                        // bypass the single add at the end of the loop.
                        switch (ff.Datentyp)
                        {
                            case 12:

                                attr.Converter = NullToBooleanConverter.InstanceInvert;
                                attr.ColumnValueType = typeof(bool?);
                                break;

                            case 2:

                                attr.Converter = StringToBoolConverter.Instance;
                                attr.ColumnValueType = typeof(bool?);
                                break;

                            case 5:

                                // Codes 5, 6 and 7 share one converter and differ only in the .NET
                                // format string: "d" is the short date, "t" the short time and "g"
                                // the short date plus short time.
                                attr.Converter = StringToDateConverter.Instance;
                                attr.StringFormat = "{0:d}";
                                attr.ColumnValueType = typeof(DateTime?);
                                break;

                            case 6:

                                attr.Converter = StringToDateConverter.Instance;
                                attr.StringFormat = "{0:t}";
                                attr.ColumnValueType = typeof(DateTime?);
                                break;

                            case 7:

                                attr.Converter = StringToDateConverter.Instance;
                                attr.StringFormat = "{0:g}";
                                attr.ColumnValueType = typeof(DateTime?);
                                break;

                            // Two entries come from one field. The inline "Von" entry is added
                            // first with Parameter [ID, 1]; then attr, renamed with the "Bis"
                            // suffix and key "mgff…bis", is added with Parameter [ID, 2].
                            case 8:

                                attr.Name += " Bis";
                                attr.Titel += " Bis";
                                attr.ToolTip += " Bis";
                                attr.UniqueSelectName += "bis";
                                attr.Converter = StringToZeitraumConverter.Instance;
                                // Besides names, keys and Parameter, the paired entries differ
                                // only in the ConverterParameter string passed to
                                // StringToZeitraumConverter. Both use the same SQLField, so both
                                // read the same stored value.
                                attr.ConverterParameter = "bis";
                                attr.StringFormat = "{0:d}";
                                attr.ColumnValueType = typeof(DateTime?);
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, new()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    UseStichtag = true,
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UniqueSelectName = SelectName + "von",
                                    Kategorie = "Mitgliedschaftsabhängige Merkmale",
                                    SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderMitgliedschaften as ffmg WHERE ffmg.MitgliedschaftID = mg.ID AND ffmg.FilterfeldID = {ff.ID} UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {ff.ID}) as _ ORDER BY ord)",
                                    JOIN = ["LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 "],
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von",
                                    StringFormat = "{0:d}",
                                    ColumnValueType = typeof(DateTime?),
                                })
                                { Parameter = [ff.ID, 1] });
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, attr) { Parameter = [ff.ID, 2] });
                                // continue skips the generic add below, so attr is not added a
                                // second time and these entries get no ParameterIndex.
                                continue;

                            // Same two-entry layout as code 8, with the "g" date-and-time format.
                            case 11:

                                attr.Name += " Bis";
                                attr.Titel += " bis";
                                attr.ToolTip += " bis";
                                attr.UniqueSelectName += "bis";
                                attr.Converter = StringToZeitraumConverter.Instance;
                                attr.ConverterParameter = "bis";
                                attr.StringFormat = "{0:g}";
                                attr.ColumnValueType = typeof(DateTime?);
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, new()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    UseStichtag = true,
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UniqueSelectName = SelectName + "von",
                                    Kategorie = "Mitgliedschaftsabhängige Merkmale",
                                    SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderMitgliedschaften as ffmg WHERE ffmg.MitgliedschaftID = mg.ID AND ffmg.FilterfeldID = {ff.ID} UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {ff.ID}) as _ ORDER BY ord)",
                                    JOIN = ["LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 "],
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von",
                                    StringFormat = "{0:g}",
                                    ColumnValueType = typeof(DateTime?),
                                })
                                { Parameter = [ff.ID, 1] });
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, attr) { Parameter = [ff.ID, 2] });
                                continue;

                            // Same two-entry layout, with the converter parameters "von_zeit" and
                            // "bis_zeit" and the short-time format.
                            case 9:

                                attr.Name += " Bis";
                                attr.Titel += " bis";
                                attr.ToolTip += " bis";
                                attr.UniqueSelectName += "bis";
                                attr.Converter = StringToZeitraumConverter.Instance;
                                attr.ConverterParameter = "bis_zeit";
                                attr.StringFormat = "{0:t}";
                                attr.ColumnValueType = typeof(DateTime?);
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, new()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    UseStichtag = true,
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UniqueSelectName = SelectName + "von",
                                    Kategorie = "Mitgliedschaftsabhängige Merkmale",
                                    SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderMitgliedschaften as ffmg WHERE ffmg.MitgliedschaftID = mg.ID AND ffmg.FilterfeldID = {ff.ID} UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {ff.ID}) as _ ORDER BY ord)",
                                    JOIN = ["LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 "],
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von_zeit",
                                    StringFormat = "{0:t}",
                                    ColumnValueType = typeof(DateTime?),
                                })
                                { Parameter = [ff.ID, 1] });
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, attr) { Parameter = [ff.ID, 2] });
                                continue;

                            // Three entries come from one field. attr keeps its unsuffixed name
                            // and key "mgff…" with parameter "von", date format and Parameter [ID,
                            // 1]. Then come a "Von" time entry ("mgff…von", [ID, 2]) and a "Bis"
                            // time entry ("mgff…bis", [ID, 3]). For ID 42 the keys are mgff42,
                            // mgff42von and mgff42bis.
                            case 10:

                                attr.Converter = StringToZeitraumConverter.Instance;
                                attr.ConverterParameter = "von";
                                attr.StringFormat = "{0:d}";
                                attr.ColumnValueType = typeof(DateTime?);
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, attr) { Parameter = [ff.ID, 1] });
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, new()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    UseStichtag = true,
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UniqueSelectName = SelectName + "von",
                                    Kategorie = "Mitgliedschaftsabhängige Merkmale",
                                    SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderMitgliedschaften as ffmg WHERE ffmg.MitgliedschaftID = mg.ID AND ffmg.FilterfeldID = {ff.ID} UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {ff.ID}) as _ ORDER BY ord)",
                                    JOIN = ["LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 "],
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von_zeit",
                                    StringFormat = "{0:t}",
                                    ColumnValueType = typeof(DateTime?),
                                })
                                { Parameter = [ff.ID, 2] });
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, new()
                                {
                                    Name = ff.Bezeichnung + " Bis",
                                    UseStichtag = true,
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " bis",
                                    ToolTip = ff.Bezeichnung + " bis",
                                    UniqueSelectName = SelectName + "bis",
                                    Kategorie = "Mitgliedschaftsabhängige Merkmale",
                                    SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderMitgliedschaften as ffmg WHERE ffmg.MitgliedschaftID = mg.ID AND ffmg.FilterfeldID = {ff.ID} UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {ff.ID}) as _ ORDER BY ord)",
                                    JOIN = ["LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 "],
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "bis_zeit",
                                    StringFormat = "{0:t}",
                                    ColumnValueType = typeof(DateTime?),
                                })
                                { Parameter = [ff.ID, 3] });
                                // Leaves the iteration so that attr, already added with Parameter
                                // [ID, 1], is not added again below.
                                continue;

                            case 3:

                                attr.Converter = StringToIntConverter.Instance;
                                attr.ColumnValueType = typeof(int?);
                                break;

                            case 4:


                                attr.Converter = StringToDoubleConverter.Instance;
                                attr.ColumnValueType = typeof(double?);
                                break;

                            // Unlisted codes, and link fields, reach the add below with no
                            // converter and no ColumnValueType assigned.
                            default: break;
                        }
                    }
                    // The single-entry path: Parameter holds only the field ID, and ParameterIndex
                    // is set to that ID. No range entry sets ParameterIndex.
                    plist.Add(new TeilnehmerListenPropertyCheck(Page, mgffprop, attr) { Parameter = [ff.ID], ParameterIndex = ff.ID });
                }
            }
        }

        #region Listenprofile laden
        /// <summary>
        /// Each Retry answer calls this handler again from inside the current call, reopening the
        /// dialog, and Cancel simply returns. Saving needs a TreeNode whose Bibliothek is set; any
        /// other dialog result goes to the else branch.
        /// </summary>
        private void SaveProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // loadedProfil is the name stored by LoadProfileFile and is passed to the dialog.
            if (Dialog.ShowSaveFileDialog(loadedProfil) is TreeNode treeNode && treeNode.Bibliothek != null)
            {
                // The chosen name is read from Dialog.SaveFilename after the dialog closes.
                if (string.IsNullOrWhiteSpace(Dialog.SaveFilename))
                {
                    if (Msg.Show("Listenprofil speichern", "Fehlende Angabe",
                         "Es wurde kein Dateiname angegeben.<br/><br/>Um das Profil speichern zu können, müssen Sie einen Dateinamen angeben und die Auswahl bestätigen.<br/><br/>Wiederholen Sie den Vorgang oder brechen Sie den Vorgang ab.",
                        MsgButtons.RetryCancel, MsgIcons.Warning) == MsgResult.Retry)
                    {
                        SaveProfilCommandExecuted(sender, e);
                    }
                    // Returns after any retry, so the outer call does nothing more once the nested
                    // call finishes.
                    return;
                }

                // Activated only after both checks pass. The finally below closes it whether the
                // write succeeds or throws; in the error path that happens after a nested retry
                // call returns.
                MainModule.ActivateSplashScreen("Profil wird gespeichert...", true, true, SplashScreenPosition.CenterPage);

                using (var stream = new MemoryStream())
                {
                    var ms = new StreamWriter(stream);
                    // Flush pushes the buffered text into the MemoryStream. Rewinding to position
                    // 0 lets the library read the profile from its start rather than from the end.
                    ms.Write(SaveProfil());
                    ms.Flush();
                    stream.Position = 0;
                    try
                    {
                        // An existing file with the same name is overwritten through
                        // FillWithStream; only a missing file leads to CreateFile.
                        var filterfile = treeNode.GetFile(Dialog.SaveFilename, false);
                        if (filterfile == null)
                            treeNode.CreateFile(stream, Dialog.SaveFilename);
                        else
                            filterfile.FillWithStream(stream);
                    }
                    catch (Exception exc)
                    {
                        // Passes the exception so the message can show its details, with Retry as
                        // the default answer.
                        if (Msg.Show("Listenprofil speichern", "Fehler beim Speichern",
                            "Es ist ein Fehler beim Speichern des Profils aufgetreten. Überprüfen sie die Details, um die Fehlerursache herauszufinden.",
                            MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Retry, exc) == MsgResult.Retry)
                        {
                            SaveProfilCommandExecuted(sender, e);
                        }
                    }
                    finally
                    {
                        MainModule.DeactivateSplashScreen();
                    }
                }
            }
            else
            {
                // Reached when the dialog returns no TreeNode or a node with a null Bibliothek.
                if (Msg.Show("Listenprofil speichern", "Kein Speicherort gewählt",
                    "Es wurde kein Speicherort ausgewählt.<br/><br/>Um das Profil speichern zu können, müssen Sie einen gültigen Speicherort auswählen und die Auswahl bestätigen.<br/><br/>Wiederholen Sie den Vorgang oder brechen Sie den Vorgang ab.",
                    MsgButtons.RetryCancel, MsgIcons.Warning) == MsgResult.Retry)
                {
                    SaveProfilCommandExecuted(sender, e);
                }
            }
        }
        /// <summary>
        /// Saving is always enabled.
        /// </summary>
        private void SaveProfilCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Any dialog result other than a DirectoryEntryFile loads nothing.
        /// </summary>
        private void LoadProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Dialog.ShowFileDialog() is DirectoryEntryFile path)
                LoadProfileFile(path);
        }

        /// <summary>
        /// Looks up a profile file by its library ID and applies it. A missing ID throws
        /// ArgumentException instead of returning quietly. The file is applied while the library is
        /// still open, because LoadProfileFile runs inside the using block.
        /// </summary>
        private void LoadProfile(int InitialProfileFileID)
        {

            using (var library = new OnlineDokumentenBibliothek("PersonList: LoadProfile", MainModule.DbConnectionString, "{NONE}", InterneBibliotheksarten.Datei))
            {
                var file = library.GetFileByID(InitialProfileFileID, false);
                if (file == null)
                    throw new ArgumentException($"Das Profil mit der ID {InitialProfileFileID} wurde nicht gefunden.");

                LoadProfileFile(file);
            }
        }

        private void LoadProfileFile(DirectoryEntryFile File)
        {
            // If reading or applying the profile throws, the splash screen is still closed, because
            // the deactivation below is in a finally.
            MainModule.ActivateSplashScreen("Profil wird angewendet...", true, true, SplashScreenPosition.CenterPage);
            try
            {

            ((DataControlBase)TeilnehmerGrid).BeginDataUpdate();
            // Resetting the columns between BeginDataUpdate and EndDataUpdate lets the grid
            // refresh once. The profile is then applied to a reset column set rather than on top
            // of the previous profile's columns.
            Teilnehmer.ResetColumns();
            ((DataControlBase)TeilnehmerGrid).EndDataUpdate();

            // Set before the file is read, so the name stays set even if reading or applying
            // fails. SaveProfilCommandExecuted later passes it to the save dialog.
            loadedProfil = File.Bezeichnung;
            using (var stream = File.ToStream(true, true, false))
            {
                var reader = new StreamReader(stream);
                // The whole file is read as text and handed to LoadProfileCore. SaveProfil writes
                // the same text format, so changing one side means changing the other.
                LoadProfileCore(reader.ReadToEnd());
            }
            }
            finally
            {
            MainModule.DeactivateSplashScreen();
            }
        }
        /// <summary>
        /// Loading is always enabled.
        /// </summary>
        private void LoadProfilCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion
    }
}
