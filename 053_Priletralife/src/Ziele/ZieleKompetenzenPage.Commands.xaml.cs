using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Aspose.Pdf;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using seltania.controlsWPF;
using Priletra.life.Configurator;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.Content.Doku.Feinziele.Views;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.RemoteTemplates.ViewModels;
using Priletra.life.Managers.RemoteTemplates;
using Priletra.life.TnImages;
using Priletra.life.Ziele.ViewModels;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Infrastructure;
using Raldero.Reporting.Pdf;
using Raldero.Tokens;
using Raldero.Types.Enums;
using static System.Boolean;

namespace Priletra.life.Ziele
{
    public partial class ZieleKompetenzenPage : BasePage
    {
        /// <summary>
        /// Activates the action menu.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "S_chließen", Icons.Close);
            AddMenuItem(AddZVCommand, "Zielvereinbarung hinzufügen", Icons.New);
            AddMenuItem(AddAZVCommand, "Abschlusseinschätzung hinzufügen", Icons.New);
            AddMenuItem(GetFeinzielCommand, "Aufgaben aus den Feinzielen übernehmen", Icons.Annotation);
            AddMenuItem(GetGesamteinschätzungCommand, "Beurteilung der Stärken-/Schwächenanalyse entnehmen", Icons.Annotation);
            AddMenuItem(ChangeZVCommand, "Typ der Zielvereinbarung ändern", Icons.Edit, Foreground: IconColors.Red);
            AddMenuItem(DeleteZVCommand, "Zielvereinbarung löschen", Icons.Cancel, Foreground: IconColors.Red);
            AddMenuItem(ShowAufgabenOhneKompetenzCommand, "Kompetenzübergreifende Aufgaben ein-/ausblenden", Icons.Look, false, Foreground: IconColors.Green);
            AddMenuItem(GenerateLuVCommand, "Beurteilung erstellen", Icons.Settings, false, Foreground: IconColors.Orange);
            AddMenuItem(LinkToBerichteCommand, "Zu den Berichten", Icons.Link, false, Foreground: IconColors.Orange);
        }

        #region AddZVCommand

        /// <summary>
        /// Adds the ZV command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void AddZVCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) =>
          e.CanExecute =
              PageViewModel != null &&
              PageViewModel.ZvCount > 0 &&
              !AddingZv &&
              PageViewModel.LastZv.LuvTyp != LuvTypen.Abschluss;

        /// <summary>
        /// Adds the ZV command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void AddZVCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
             // The flag is checked and set under the lock so that a second invocation, such as a
             // double click arriving before CanExecute is re-evaluated, returns at once instead of
             // creating a second agreement.
             lock (AddingZvSync)
             {
                 if (AddingZv)
                 {
                     return;
                 }
                 AddingZv = true;
             }
             try
             {
                 // Cancel aborts the add; Yes and No both add the agreement, and only the Yes
                 // answer is passed on as true.
                 var result = CheckAufgabenState(PageViewModel.LastZv);
                 if (result != MsgResult.Cancel)
                 {
                     AddZv(LuvTypen.Regular, result == MsgResult.Yes);
                 }
             }
            finally
             {
                 // Reset in finally so that an exception in AddZv or the dialog does not leave the
                 // add commands disabled for the rest of the session.
                 AddingZv = false;
             }
        }

        #endregion AddZVCommand

        #region ShowAufgabenOhneKompetenzCommand

        /// <summary>
        /// Shows the aufgaben ohne kompetenz command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void ShowAufgabenOhneKompetenzCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows the aufgaben ohne kompetenz command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void ShowAufgabenOhneKompetenzCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.Settings.ZVShowKÜAufgaben = !App.Settings.ZVShowKÜAufgaben;
            RefreshData(null);
        }
        #endregion ShowAufgabenOhneKompetenzCommand

        #region AddAZVCommand

        /// <summary>
        /// Adds the AZV command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void AddAZVCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // If no agreement is selected, the selected agreement's own restriction is treated as
            // allowing the add.
            e.CanExecute = PageViewModel.ZvCount > 0 && PageViewModel.LastZv.LuvTyp != LuvTypen.Abschluss && !AddingZv &&
                                (PageViewModel.SelectedZv?.Mn.CanAddAbschlussLuv ?? true);
        }

        /// <summary>
        /// Adds the AZV command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void AddAZVCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The database is queried in addition to the CanExecute check, which only looks at the
            // last agreement, because a final agreement may exist further back in the list or have
            // been saved elsewhere.
            if (CheckHasAbschlussZv())
            {
                return;
            }

            lock (AddingZvSync)
            {
                if (AddingZv)
                {
                    return;
                }
                AddingZv = true;
            }
            try
            {
              var result = CheckAufgabenState(PageViewModel.LastZv);
              if (result != MsgResult.Cancel)
              {
                 AddZv(LuvTypen.Abschluss, result == MsgResult.Yes);
              }
          }
         finally
            {
                AddingZv = false;
            }
        }

        /// <summary>
        /// Prüft, ob schon eine Abschluss-ZV vorhanden ist. Falls ja, erfolgt ein Dialog als Meldung.
        /// </summary>
        /// <returns>TRUE, falls bereits eine Abschluss-ZV vorhanden ist; FALSE, falls keine Abschluss-ZV vorhanden ist.</returns>
        private bool CheckHasAbschlussZv()
        {
            // Only non-deleted agreements of the active registration count, so a soft-deleted
            // final agreement does not block adding a new one.
            var hasAbschlussZv = db.Zielvereinbarungen
                                .Where(x => x.LuVTyp == (int)LuvTypen.Abschluss && x.TeilnahmeverlaufID == TnData.ActiveRegistration.ID
                                            && x.TechDaten.Geloescht == false)
                                .AsNoTracking()
                                .Any();
            if (hasAbschlussZv)
            {
                Msg.Show(
                    "Zielvereinbarungen bearbeiten",
                    "Abschluss-Zielvereinbarung bereits vorhanden",
                    "Es ist bereits eine Abschluss-Zielvereinbarung vorhanden. Es darf keine weitere Abschluss-Zielvereinbarung hinzugefügt werden.");
            }
            return hasAbschlussZv;
        }
        #endregion AddAZVCommand

        /// <summary>
        /// Shows the deleted items.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void ShowDeleted(object sender, RoutedEventArgs e)
        {
            OverrideTechDaten = !OverrideTechDaten;
            RefreshData(null);
        }

        #region GetFeinzielCommand

        /// <summary>
        /// Gets the feinziel command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void GetFeinzielCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var zv = PageViewModel.SelectedZv;
            e.CanExecute = zv != null && zv.LuvTyp != LuvTypen.Abschluss;
        }

        /// <summary>
        /// Gets the feinziel command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void GetFeinzielCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Dialog.ShowSelectDialog<Content.Doku.Feinziele.ViewModels.FeinzielViewModel[]>(typeof(FeinzielePage), "Feinziel auswählen", GetFeinzielCommand_Do);
        }

        /// <summary>
        /// Takes the tasks of the chosen fine goals into the task table of the selected agreement
        /// with the same responsibility (else the first one); the new rows are saved like typed ones.
        /// </summary>
        private void GetFeinzielCommand_Do(Content.Doku.Feinziele.ViewModels.FeinzielViewModel[] Feinziele)
        {
            var zv = PageViewModel.SelectedZv;
            var tables = zv?.ZielvereinbarungFields.OfType<ZvAufgabenTableRow>().ToArray();
            if (Feinziele == null || tables is not { Length: > 0 }) return;
            var ids = Feinziele.Select(x => x.Id).ToArray();
            foreach (var aufgabe in db.FeinzieleAufgaben.AsNoTracking().Where(x => ids.Contains(x.FeinzielID) && !x.TechDaten.Geloescht).OrderBy(x => x.Reihenfolge).ToArray())
            {
                var art = int.TryParse(aufgabe.Ausfuehrender, out var a) ? (AufgabenArten)a : default;
                var table = tables.FirstOrDefault(x => x.Ausführender == art) ?? tables[0];
                table.AddSubItem(new ZvAufgabenRow(table.Header, zv, null, table.BasiskompetenzID, table.AlternativeID, art, table.SharedSizeGroup, table.MinHeight, table.MaxHeight)
                {
                    Value = new ZvAufgabenRow.AufgabeContent { Aufgabe = aufgabe.Aufgabe, Ergebnis = aufgabe.Ergebnis, Status = aufgabe.Status }
                });
            }
        }

        #endregion GetFeinzielCommand
        #region GetGesamteinschätzungCommand
        /// <summary>
        /// Gets the gesamteinschätzung command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void GetGesamteinschätzungCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var zv = PageViewModel.SelectedZv;
            e.CanExecute = zv != null && zv.LuvTyp != LuvTypen.Abschluss;
        }

        /// <summary>
        /// Gets the gesamteinschätzung command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void GetGesamteinschätzungCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            StärkenSchwächenÜbernahmeWindow.DataContext =
                new ZieleKompetenzenPageStärkenSchwächenÜbernahmeViewModel(ActiveRegistrationIDs, PageViewModel.SelectedZv,
                                                                           AnalyseBusyIndicator);
            StärkenSchwächenÜbernahmeWindow.Show(EditDialogWindow.EditModes.Modal);
        }
        #endregion GetGesamteinschätzungCommand

        #region ChangeZVCommand

        /// <summary>
        /// Changes the ZV command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void ChangeZVCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = PageViewModel.SelectedZv != null && PageViewModel.SelectedZv.Mn.CanChangeLuvType;
        }

        /// <summary>
        /// Changes the ZV command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void ChangeZVCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var zvId = PageViewModel.SelectedZv.ID;
            var zv = db.Zielvereinbarungen.Where(ZustItem => ZustItem.ID == zvId).FirstOrDefault();

            if (zv == null) return;

            var target = LuvTypen.None;
            var msgResult = Msg.Show(
                "Zielvereinbarung",
                "Typ der Zielvereinbarung ändern",
                "Diese Funktion ermöglicht es, den Typ einer Zielvereinbarung im Fehlerfall zu korrigieren.<br />" +
                "Beachten Sie, dass nicht alle eingegebenen Daten erhalten bleiben, sollte ein Feld nicht beim neuen Typ vorhanden sein. " +
                "Sie können jedoch den Typ wieder in den ursprünglichen Typ ändern, damit die Daten wieder sichtbar werden." +
                "<br />In welchen Typ soll die aktuell gewählte " + typeof(LuvTypen).GetEnumName(zv.LuVTyp ?? 0) + "-Zielvereinbarung geändert werden?",
                new MsgCustomButtons
                {
                    MsgButtons = MsgButtons.Custom,
                    Button1Content = zv.LuVTyp == (int)LuvTypen.Start ? "Verlaufs-ZV" : "Start-ZV",
                    Button2Content = (zv.LuVTyp == (int)LuvTypen.Abschluss) ? "Verlaufs-ZV" : "Abschluss-ZV",
                    Button3Content = "Abbrechen"
                },
                MsgIcons.Question,
                MsgResult.Cancel);
            // Button 1 maps to Yes and button 2 to No. Button 1 toggles between Start and Regular,
            // and button 2 toggles between Abschluss and Regular, matching the captions built
            // above.
            switch (msgResult)
            {
                case MsgResult.Yes:
                    target = zv.LuVTyp == (int)LuvTypen.Start ? LuvTypen.Regular : LuvTypen.Start;
                    break;
                case MsgResult.No:
                    target = zv.LuVTyp == (int)LuvTypen.Abschluss ? LuvTypen.Regular : LuvTypen.Abschluss;
                    break;
                case MsgResult.Cancel:
                    // The entity is detached on cancel so the tracked, unchanged row does not
                    // linger in the long-lived context.
                    db.Detach(zv);
                    return;
            }

            // Prüfen, ob neuer Zieltyp Abschluss-ZV wäre, obwohl schon eine vorhanden ist
            if (target == LuvTypen.Abschluss && CheckHasAbschlussZv())
            {
                return;
            }

            zv.LuVTyp = (int)target;
            // In read-only mode the type is changed only on the tracked entity; detaching it right
            // after discards the change, so nothing is persisted.
            if (!IsReadOnly)
            {
                db.SaveChanges();
            }

            // The entity is detached before the refresh so the reload reads the stored state
            // instead of the tracked instance.
            db.Detach(zv);
            RefreshData(null);
        }

        #endregion ChangeZVCommand

        #region PrintAllZVCommand

        /// <summary>
        /// Prints all ZV command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void PrintAllZVCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Prints all ZV command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void PrintAllZVCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PageViewModel.SelectedZv = null;
            PrintPage(true, false);
        }

        #endregion PrintAllZVCommand

        #region GenerateLuV

        /// <summary>
        /// Links to berichte command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void LinkToBerichteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Links to berichte command_ executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void LinkToBerichteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainModule.NavigateTo(typeof(BerichtePage), new object[] { }, "Berichte");
        }

        /// <summary>
        /// Generates the luv command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void GenerateLuVCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) =>
            e.CanExecute = PageViewModel is not null && PageViewModel.ZvCount > 0 && !IsPrinting;

        /// <summary>
        /// Handles the GenerateLuVCommand event when it is executed. Depending on the command parameter provided, it starts the
        /// generation, the printing or a preview of the performance and behaviour assessment (LuV).
        /// </summary>
        /// <param name="sender">The source of the event, typically the command itself.</param>
        /// <param name="e">The event data containing the command parameter. If the parameter is <see langword="null"/>, the LuV generation process is started; if it can be parsed as <see langword="true"/>, the assessment is printed; otherwise, a LuV preview is created.</param>
        private async void GenerateLuVCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var zv = PageViewModel.SelectedZv;
            // A null parameter opens the settings dialog path; a parameter whose text parses as
            // true prints the assessment directly; any other value, including false from the
            // preview button, creates a preview. Parse throws if the text is neither true nor
            // false.
            if (e.Parameter == null)
            {
                await GenerateLuV(zv);
            }
            else if (Parse(e.Parameter.ToString()))
            {
                await PrintLuv(Preview: false, Design: false, zv);
            }
            else
            {
                MainModule.ActivateSplashScreen("Vorschau wird erstellt...");
                // The settings are saved and the remote template is looked up again before
                // previewing, so the preview uses the same template that StartCreateLuv would use
                // for the final document.
                SaveLuvConfigSettings(zv);
                var templateManager = App.Host.Services.GetService<RemoteTemplateManager>();
                LuvConfigObject.RemoteTemplate = await templateManager.GetLuvVorlageAsync(ActMT, zv.LuvTyp, GetLuVSubId(zv));
                await StartCreateLuv(LuvConfigObject, zv, true);
            }
        }

        private string GetLuVSubId(Zielvereinbarung zv)
        {
            return zv.Mn.GetSubIdentifier();
        }

        /// <summary>
        /// Creates a LuV.
        /// </summary>
        private async Task ShowCreateLuVDialog()
        {
            MainModule.ActivateSplashScreen("Einstellungen werden vorbereitet...");

            var currentZv = PageViewModel.SelectedZv;

            var cc = new[]
            {
                new DevExpress.Mvvm.UICommand { IsDefault = true,  Caption = "LuV erstellen", IsCancel = false, Id = MessageResult.OK },
                new GlyphUiCommand(
                    App.IsInDarkTheme() ? "QlGreenLight" : "QlGreenDark",
                    "save-unicolor-small")
                {
                    Id = "SAVE",
                    Caption =
                        "Einstellungen speichern und Dialog schließen.\nZum Erstellen der LuV klicken Sie auf die grüne Ok-Schaltfläche.",
                    IsCancel = false,
                    IsDefault = false,
                    ForegroundColor = App.GetBrush(App.IsInDarkTheme() ? "Black" : "White", true)
                },
                 new DevExpress.Mvvm.UICommand { IsDefault = false,  Caption = "Abbrechen", IsCancel = true, Id = MessageResult.Cancel },
                 new GlyphUiCommand(
                    App.IsInDarkTheme() ? "QlBlueLight" : "QlBlueDark",
                    "printer-unicolor")
                 {
                     Caption = "Druckvorschau - ermöglicht Druck zur Vorlage beim Tn.\nZum Erstellen der LuV klicken Sie auf die grüne Ok-Schaltfläche.",
                     IsCancel = false,
                     IsDefault = false,
                     ForegroundColor =
                     App.GetBrush(App.IsInDarkTheme() ? "Black" : "White", true),
                     Command = new RelayCommand<System.ComponentModel.CancelEventArgs>(e =>
                     {
                         // Cancel is set so that the preview button does not close the settings
                         // dialog; the user stays in the dialog and confirms with OK afterwards.
                         e.Cancel = true;
                         LuvConfigObject.SetBusy("Vorschau wird erstellt...");
                         GenerateLuVCommand.Execute(false, this);
                          LuvConfigObject.ClearBusy();
                     })
                 }
            };
            var templateManager = App.Host.Services.GetService<RemoteTemplateManager>();
            LuvConfigObject.RemoteTemplate = await templateManager.GetLuvVorlageAsync(ActMT, currentZv.LuvTyp, GetLuVSubId(currentZv));
            // Each opening of the dialog resets the template version to Auto, so a manual choice
            // is not kept from the previous run.
            LuvConfigObject.VorlagenVersion = ZvVorlagenVersion.Auto;
            var view = new CreateLuvView { DataContext = LuvConfigObject };
            ThemedDialogWindow wind = new("Leistungs- und Verhaltensbeurteilung erstellen", view)
            {
                Width = 700,
                SizeToContent = SizeToContent.Height,
                Padding = new(0),
                Owner = MainModule.GetMainWindow(),
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                DataContext = this
            };
            // The splash screen is dismissed only after the view model and window are ready, just
            // before the modal dialog blocks.
            IsCreateLuvViewOpen = true;
            MainModule.DeactivateSplashScreen();
            var button = wind.ShowDialog(cc);
            // The wait cursor stays set through saving or generation and is cleared at the end for
            // every button, including Cancel.
            Mouse.OverrideCursor = Cursors.Wait;
            switch (button.Id)
            {
                case MessageResult.Cancel: break;
                case "SAVE":
                    SaveLuvConfigSettings(currentZv);
                    break;

                case MessageResult.OK:
                {
                    IsExport = true;
                    MainModule.ActivateSplashScreen("Bericht wird erstellt...");
                    // A missing issue date is filled in with now before saving, so the stored
                    // settings and the Auto template choice both use the same date.
                    LuvConfigObject.Ausstellungsdatum ??= DateTime.Now;
                    SaveLuvConfigSettings(currentZv);
                    await StartCreateLuv(LuvConfigObject, currentZv, false);
                    break;
                }
            }

            IsCreateLuvViewOpen = false;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Starts the actual generation of the ZV, either with remote template or with local template.
        /// </summary>
        private async Task StartCreateLuv(CreateLuvViewModel config, Zielvereinbarung zv, bool preview)
        {
            config.SetBusy("Vorlage wird erstellt...");

            // Legacy always prints locally and New always tries the remote template; any other
            // enum value throws, so a new ZvVorlagenVersion member must be added here before it
            // can be selected.
            var useRemoteTemplate = config.VorlagenVersion switch
            {
                ZvVorlagenVersion.Auto => (config.Ausstellungsdatum ?? DateTime.Now) >= new DateTime(2026, 7, 20),
                ZvVorlagenVersion.Legacy => false,
                ZvVorlagenVersion.New => true,
                _ => throw new NotImplementedException($"Unbekannte Vorlagenversion: {config.VorlagenVersion}")
            };
            if (useRemoteTemplate)
            {
                // When the remote path is chosen but no remote template is set, the flag is
                // cleared so the local print below still runs and the user always gets a document.
                if (config.HasRemoteTemplate)
                {
                    await ProcessRemoteTemplateAsync(config.RemoteTemplate, zv, preview);
                }
                else
                {
                    // Fall back to local template if remote template is not configured and none is selected.
                    useRemoteTemplate = false;
                }
            }

            // Alte Vorlage löst die simple Druckoberfläche aus.
            if (!useRemoteTemplate)
            {
                await PrintLuv(Preview: preview, Design: false, zv);
            }

            config.ClearBusy();
        }

        /// <summary>
        /// Loads a remote template based on the view config, populates it with data and shows it as pdf in a dialog.
        /// </summary>
        private async Task ProcessRemoteTemplateAsync(RemoteTemplateViewModel? remoteTemplate, Zielvereinbarung zv,
                                                      bool preview)
        {
            MainModule.ActivateSplashScreen("Vorlage wird erstellt...");

            var templateManager = App.Host.Services.GetService<RemoteTemplateManager>();
            await using var vorlageStream = await templateManager.GetTemplateFileStreamAsync(remoteTemplate.DownloadUrl);

            var templateModel = TemplateViewModel.FromXml(remoteTemplate.Data);
            var tm = new TemplateManagerPageViewModel(true, TemplateUsageType.Gesperrt);
            tm.InitializeTemplateDocument(templateModel, vorlageStream);
            // Provide tokenizer with data
            tm.ReferenceDate = DateTimeHelper.EndOfDay(DateTime.Now);
            tm.ReferenceBirthday = TnData.Data.Geburtsdatum;
            tm.ReferenceType = ReferenceType.Teilnahme;
            tm.ReferencePeriodBegin = zv.Zeitraum.Von;
            tm.ReferencePeriodEnd = zv.Zeitraum.Bis;
            // Token resolution runs on a worker thread to keep the UI responsive; the agreement's
            // ID is added to the context so that agreement-specific tokens resolve to this
            // agreement.
            await Task.Run(async () =>
            {
                var nextTokenizer = tm.CreateReferenceTokenizer(TnData.ActiveRegistration.ID,
                                                                ReferenceType.Teilnahme);
                nextTokenizer.ContextIds.AddOrUpdate(ReferenceType.Zielvereinbarung, zv.Id);

                await tm.UpdateDataPreview(new TemplateDataSettings
                {
                    PredefinedTokenizer = nextTokenizer
                });
            });

            await using var stream = new MemoryStream();
            tm.SaveDocument(stream);
            // The stream is rewound because SaveDocument leaves the position at the end and the
            // PDF/A conversion reads from the current position.
            stream.Seek(0, SeekOrigin.Begin);

            await using var resultStream = new MemoryStream();
            var version = typeof(Document).Assembly.GetName().Version;
            PdfUtilities.ConvertToPdfA(stream, resultStream, App.ClientDbSettings.DefaultPdfFormat,
                                       SupportedPdfFormat.PdfA3u,
                                       $"Priletra.life Version {App.Info.Version}; Aspose {version}",
                                       "Priletra.life - Seltania GmbH");

            MainModule.DeactivateSplashScreen();

            if (!preview)
            {
                // The export flag is cleared before the assessment is stored, so the final path
                // and the preview path leave it in different states.
                IsExport = false;
                CreateBeurteilung(resultStream, zv);
            }
            else
            {
                // A random file name is used so that repeated previews do not collide with each
                // other.
                Dialog.ShowPdfPreview(resultStream, $"Leistungs- und Verhaltensbeurteilung {Guid.NewGuid():N}.pdf");
            }
        }
        #endregion GenerateLuV

        #region DeleteZVCommand

        /// <summary>
        /// Deletes the ZV command_ can execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void DeleteZVCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var zv = PageViewModel.SelectedZv;
            e.CanExecute = PageViewModel.ZvCount > 0 && zv != null;
        }
        #endregion DeleteZVCommand
    }
}
