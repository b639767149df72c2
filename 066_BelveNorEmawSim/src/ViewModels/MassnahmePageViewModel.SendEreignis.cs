/*
 * Lets the user send answer events for a measure and shows the selected event as an HTML page.
 * SendEreignis first settles the EMAW schema version when a referenced event is newer than the
 * wizard's schema. It then runs the creation wizard and applies each created event to its
 * participation's status and data. Finally it files the event into the outbox and the event lists.
 * EreignisChanged builds the event view on a background task from an embedded template. It writes
 * the result to a per-user temp file and caches that file path on the event, so re-selecting the
 * event skips the rebuild.
 */
using BelveNor.EmawSim;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.EmawSim.Wizards;
using BelveNor.Mvvm;
using BelveNor.Services;
using BelveNor.Services.MsgService;
using BelveNor.Services.PageNavigatorModule;
using BelveNor.Services.PageNavigatorModule.Page;
using Raldero.emaw.dyn.EditViewModels;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelveNor.EmawSim.ViewModels
{
    public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter>
    {
        #region Commands

        /// <summary>
        /// Takes the events being answered, so one wizard run can reply to several referenced
        /// events at once; an empty array skips the version check and goes straight to the wizard.
        /// </summary>
        void SendEreignis(params CreateEmawWizardHelper.PossibleEreignis[] ereignisse)
        {
            // The wizard's current schema version is the baseline. The loop only raises
            // maxVersion, so the prompts below appear only when some referenced event is strictly
            // newer.
            var minVersion = new Version(CreateEmawWizard.Schema.EmawVersion);
            var maxVersion = minVersion;

            foreach (var e in ereignisse)
            {
                // Compares as strings first, so an equal version string is never parsed, and a
                // null schema version on the referenced event is ignored.
                if (e.BezugEreignis?.XmlData.Schema.EmawVersion != null && e.BezugEreignis.XmlData.Schema.EmawVersion != CreateEmawWizard.Schema.EmawVersion)
                {
                    if (new Version(e.BezugEreignis.XmlData.Schema.EmawVersion) is Version newVersion && newVersion > maxVersion)
                        maxVersion = newVersion;
                }
            }
            if (maxVersion > minVersion)
            {
                // Formats the minor part with two digits to match the Schemas keys. For example,
                // Version 3.2 gives "3.02", the same key that parsing "3.02" started from.
                var maxVersionString = $"{maxVersion.Major}.{maxVersion.Minor:00}";
                if (EmawViewModel.Schemas.ContainsKey(maxVersionString))
                {
                    // Picks the highest known schema by comparing parsed Version values, not
                    // strings. With keys "3.01" and "3.10" this yields "3.10".
                    var maxSchemaVersion = EmawViewModel.Schemas.Keys.Select(v => new { v, version = new Version(v) })
                                                        .OrderByDescending(v => v.version)
                                                        .Select(v => v.v).FirstOrDefault();
                    // When the referenced version is already the newest known schema, only two
                    // choices are offered and OK is the default. Otherwise a third button for the
                    // newest schema appears and Cancel is the default.
                    if (EmawSimModule.Msg.Show("EMAW-Assistent", "Höhere EMAW-Version", $"{(ereignisse.Count() > 1 ? "Min. ein Bezugsereignis" : "Das Bezugsereignis")} wurde in der EMAW-Version {maxVersionString} erstellt.<br />Mit welcher Version soll die Antwort angelegt werden?<br /><br />Achtung! Beim Verwenden der älteren Version {CreateEmawWizard.Schema.EmawVersion} kann dies zu Fehlermeldungen beim Erstellen des Ereignisses führen.",
                    maxVersionString == maxSchemaVersion ? new MsgButtons($"Version {CreateEmawWizard.Schema.EmawVersion}", $"Version {maxVersionString}", MsgResult.OK, null, MsgResult.Cancel) : new MsgButtons($"Version {CreateEmawWizard.Schema.EmawVersion}", $"Version {maxVersionString}", $"Version {maxSchemaVersion}", MsgResult.Cancel),
                    MsgIcon.Warning, maxVersionString == maxSchemaVersion ? MsgResult.OK : MsgResult.Cancel) is MsgResult rslt)
                    {
                        // OK selects the referenced event's version and Cancel selects the newest
                        // known schema. Any other result leaves SelectedEmawVersion unchanged, so
                        // the wizard's current version is kept.
                        switch (rslt)
                        {
                            case MsgResult.OK:
                                EmawSimModule.Instance.SelectedEmawVersion = maxVersionString;
                                break;
                            case MsgResult.Cancel:
                                EmawSimModule.Instance.SelectedEmawVersion = maxSchemaVersion;
                                break;
                        }
                    }
                }
                // else wenn das Schema unbekannt ist
                else if (EmawSimModule.Msg.Show("EMAW-Assistent", "Unbekannte EMAW-Version",
                                                $"{(ereignisse.Count() > 1 ? "Min. ein Bezugsereignis" : "Das Bezugsereignis")} wurde in der EMAW-Version {maxVersionString} erstellt welche dem Simulator nicht vorliegt.<br />" +
                                                $"Möchten Sie dennoch versuchen mit einem Ereignis der Version {CreateEmawWizard.Schema.EmawVersion} zu antworten?<br /><br />Achtung! Dies kann zu unerwarteten Fehlern beim Erstellen des Ereignisses führen.",
                    MsgButtons.YesNo,MsgIcon.ErrorMsg, MsgResult.No) is MsgResult.No)
                    return;
            }

            // The wizard is disposed after use. Created events are only processed when the dialog
            // returns true.
            using (var wizard = new CreateEmawWizard(ereignisse))
            {
                if (wizard.ShowDialog())
                {
                    // A confirmed wizard that produced no events changes nothing, and the answer
                    // possibilities below are not refreshed either.
                    if (wizard.ErstellteEreignisse != null && wizard.ErstellteEreignisse.Any())
                    {
                        // Each created event is linked back to this page's view model before its
                        // kind decides which participation status changes follow.
                        foreach (var e in wizard.ErstellteEreignisse)
                        {
                            e.MassnahmeVm = this;
                            if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.SVAnmeldung))
                            {
                                e.Teilnahme.SvGesendet = true;
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungKontakt) ||
                                     e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                            {
                                e.Teilnahme.NewDaten = false;
                                e.Teilnahme.CoSachStatus = CoSachStatus.KontaktAngemeldet;
                                // Adds a fresh data entry only when the participant has no entry
                                // flagged as new, so repeated registrations do not pile up new
                                // entries.
                                if (e.Teilnahme.Tn.Daten.All(d => !d.NewDaten))
                                    e.Teilnahme.Tn.Daten.Add(e.Teilnahme.Tn.NewEmawDaten(e.Auftrag));
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungABH) ||
                                     e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungAMP) ||
                                     e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungBAE) ||
                                     e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungBVB) ||
                                     e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungREHA))
                            {
                                e.Teilnahme.NewDaten = false;
                                e.Teilnahme.CoSachStatus = CoSachStatus.Angemeldet;
                                if (e.Teilnahme.Tn.Daten.All(d => !d.NewDaten))
                                    e.Teilnahme.Tn.Daten.Add(e.Teilnahme.Tn.NewEmawDaten(e.Auftrag));
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHZusageAA))
                            {
                                e.Teilnahme.CoSachStatus = CoSachStatus.Eingetreten;
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAbsageAA))
                            {
                                e.Teilnahme.CoSachStatus = CoSachStatus.Ausgetreten;
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHMitteilungLoeschungTeilnehmer))
                            {
                                e.Teilnahme.CoSachStatus = CoSachStatus.Gelöscht;
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHBestaetigung) && e.GetXmlData().Root["ereignis"]["ereignis"]["art"].GetString() == EmawTypAttribute.GetEmawArt(TraegerEreignisse.AGHNichtantrittVonTraeger))
                            {
                                e.Teilnahme.CoSachStatus = CoSachStatus.NichtAngetreten;
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHBestaetigungAustritt))
                            {
                                e.Teilnahme.CoSachStatus = CoSachStatus.Ausgetreten;
                                // The participation end date is taken from the event's own
                                // austrittsdatum field. The early-exit branch below does the same.
                                e.Teilnahme.Zeitraum.Bis = e.GetXmlData().Root["ereignis"]["austrittsdatum"].GetDateTime();
                            }
                            else if (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAustrittVorzeitigVonJC))
                            {
                                e.Teilnahme.CoSachStatus = CoSachStatus.Ausgetreten;
                                e.Teilnahme.Zeitraum.Bis = e.GetXmlData().Root["ereignis"]["austrittsdatum"].GetDateTime();
                            }

                            // Marks the referenced event as answered so it is not offered again
                            // for a reply.
                            if (e.BezugEreignis != null)
                                e.BezugEreignis.AnswerSend = true;

                            e.InitQuittung();
                            // New events go to the front, so the outbox and event lists show the
                            // newest first.
                            PostausgangEreignisse.Insert(0, e);

                            // Events without a participation belong to the measure as a whole. All
                            // others are listed under their participation.
                            if (e.Teilnahme == null)
                            {
                                MassnahmeEreignisse.Insert(0, e);
                            }
                            else
                            {
                                e.Teilnahme.Ereignisse.Insert(0, e);
                            }
                            RaisePossibleEreignisseChange();
                        }
                        // Runs after all created events are filed, so each referenced event
                        // recomputes its remaining answers with every new reply already in place.
                        foreach (var e in ereignisse)
                            e.BezugEreignis?.UpdateAnswerPossibilities();
                    }
                }
            }
        }

        #endregion
        #region properties

        /// <summary>
        /// Forwards only the measure's CurrentDay change as changes of both page properties that
        /// depend on it.
        /// </summary>
        private void MassnahmeDayChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MassnahmeViewModel.CurrentDay))
            {
                RaisePropertiesChanged(nameof(CurrentDay), nameof(CurrentDayUi));
            }
        }
        /// <summary>
        /// Any change in the watched message collection re-evaluates the process command and the
        /// count of messages still to receive.
        /// </summary>
        private void MessageChanges(object sender, NotifyCollectionChangedEventArgs e)
        {

            DoProcessCommand.Update();
            RaisePropertyChanged(nameof(MessagesToReceive));
        }

        /// <summary>
        /// OldEreignis is the previously selected event and may be null. It is deselected before
        /// the new selection is shown.
        /// </summary>
        private void EreignisChanged(EmawEreignisViewModel OldEreignis)
        {
            using (Log.Tracer(OldEreignis))
            {
                OldEreignis?.UnSelected();

                // Cancels a render still running for an earlier selection so its result does not
                // overwrite the new one.
                LastStarted?. Cancel();
                if (SelectedEreignis != null)
                {
                    // A stored Url means the page was already rendered for this event and is
                    // reused without rebuilding.
                    var html = SelectedEreignis.Url;
                    if (html != null)
                    {
                        EreignisUrl = html;
                    }
                    else
                    {
                        // Shows the loading page at once while the HTML is built off the UI
                        // thread.
                        EreignisUrl = LoadingHtml;
                        LastStarted = new CancellationTokenSource();

                        Task.Run(async () =>
                        {
                            var tmpFileName = html;
                            if (html == null)
                            {
                                tmpFileName = (SelectedEreignis.ReferenceId + SelectedEreignis.Zeitstempel.ToString("yyyyddMM-HHmmss") +
                                              SelectedEreignis.Quedate.ToString("yyyyddMM-HHmmss") + ".html");
                            }
                            // The page is built from a template embedded in this assembly that
                            // contains a #{ServerString} placeholder.
                            using (var s = typeof(MassnahmePageViewModel).Assembly.GetManifestResourceStream("BelveNor.EmawSim.Templates.Ereignis.htm"))
                            using (var r = new System.IO.StreamReader(s))
                            {
                                var str = r.ReadToEnd();
                                // Resolves the participant from the participation first. For
                                // measure-level events it falls back to the measure participant
                                // with the same ReferenceId, and it stays null if none matches.
                                TeilnehmerViewModel Tn = null;
                                if (SelectedEreignis.Teilnahme != null)
                                    Tn = SelectedEreignis.Teilnahme.Tn;
                                else if (SelectedEreignis.MassnahmeVm != null)
                                    Tn = SelectedEreignis.MassnahmeVm.Teilnehmer.FirstOrDefault(op => op.ReferenceId == SelectedEreignis.ReferenceId);

                                // Both XML texts are HTML-encoded. The event XML is serialized
                                // unformatted, and the participant XML may be null when no
                                // participant was found.
                                var viewerStrings = new ViewerStrings
                                {
                                    XmlEreignis = HelperFunctions.HtmlEncode(SelectedEreignis.GetXmlData().Element.ToString(System.Xml.Linq.SaveOptions.DisableFormatting)),
                                    XmlTeilnehmer = HelperFunctions.HtmlEncode(Tn?.XmlStr)
                                };
                                using (var st = new System.IO.StringWriter())
                                using (var jr = new NewtonJsonTextWriter(st))
                                {
                                    jr.Serialize(viewerStrings);
                                    // The JSON is encoded as UTF-16 bytes and then Base64, and the
                                    // result replaces the template placeholder.
                                    str = str.Replace("#{ServerString}", Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(st.ToString())));
                                }
                                // Skips writing the file and setting the Url when cancellation has
                                // been requested on LastStarted.
                                if (!LastStarted.Token.IsCancellationRequested)
                                {
                                    // Keeps rendered pages in a per-user subfolder of the system
                                    // temp directory, created on first use.
                                    var tmpDir = (System.IO.Path.GetTempPath() + "EmawSim/" + EmawSimModule.LoginUser.UserName + "/");
                                    if (!System.IO.Directory.Exists(tmpDir))
                                        System.IO.Directory.CreateDirectory(tmpDir);

                                    // Takes a random file name and swaps its extension for .html.
                                    tmpFileName = System.IO.Path.ChangeExtension(tmpDir + System.IO.Path.GetRandomFileName(), ".html");

                                    System.IO.File.WriteAllText(tmpFileName, str);

                                    // Stores the path on the event as well, which makes the
                                    // cached-Url branch above apply the next time this event is
                                    // selected.
                                    EreignisUrl = SelectedEreignis.Url = tmpFileName;
                                }
                            }

                        });

                    }
                }
                else
                {
                    // With no selection a fixed empty-selection page is shown instead.
                    EreignisUrl = EmptySelectionHtml;
                }
                // Both commands are refreshed on every path, because their availability depends on
                // the new selection.
                EmawSendenCommand.Update();
                DelEntryCommand.Update();
            }
        }

        /// <summary>
        /// True only in the history-messages mode when any participant has a data entry not yet
        /// loaded. A null participant list yields false through the == true comparison.
        /// </summary>
        public bool PossibleEreignisseNeedsLoading
        {
            get
            {
                if (CurrentModus == MassnahmePageModus.VerlaufsNachrichten)
                {
                    return Teilnehmer?.SelectMany(Tn => Tn.Daten)
                             .Any(Daten => !Daten.IsLoaded) == true;
                }
                return false;
            }
        }
        #endregion
    }
}
