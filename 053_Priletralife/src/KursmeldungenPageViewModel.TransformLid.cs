/*
 * Turns the current order's exam data and participants into on-screen notes and view-model lists
 * for the LiD exam reporting steps of this page. TransformLid first checks the stored BAMF status
 * and the exam date on Auftrag, setting Prüfungstag and DaysToStart. It then branches on the
 * selected menu action: LidNew and LidUpdate load LidPrüfung and offer follow-up actions, and
 * LidTn calls CreateLidTnMelden once the exam has been reported. CreateLidTnMelden splits
 * TeilnehmerGesamt into the Gefördert and Selbstzahlend lists and adds a note for each missing or
 * doubtful field. Prüfungstag must be set before participants are built, because their view models
 * and age checks use it.
 */
using IngeManager = Priletra.life.Managers.IngeManager;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using System.Windows;
using Raldero.bamf.inge.Data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Pages.Auftragsbearbeitung.InGe.ViewModels;
using Priletra.life.Persistence;
using Raldero.Types.Enums;
using System.Windows.Threading;
using NameFormat = Priletra.life.data.ValueTypeClasses.NameType.NameFormat;

namespace Priletra.life;

public partial class KursmeldungenPageViewModel : NavigationViewModelBase
{
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions. The status
        /// and date notes are added synchronously, but the LidNew and LidUpdate notes are added
        /// only after CreateLidPrüfungDaten completes. It only adds to Notes and never clears them.
        /// </summary>
        private async void TransformLid()
        {
            // The stored status is cast to the nullable enum. A missing value gives null, which
            // matches none of the status checks below, so every branch then behaves as if the exam
            // had not been reported.
            BamfZulassungsstatus? BamfStatus = (BamfZulassungsstatus?)Auftrag.InGeDaten.BamfZulassungsstatus;

            // A successfully cancelled exam ends processing here. No date check, deadline note or
            // action branch runs, and Prüfungstag and DaysToStart keep their previous values.
            if (BamfStatus == BamfZulassungsstatus.StorniertTnErfolg)
            {
                Notes.Add(KursNoteTypes.InfoError, "Prüfung storniert", "Diese Prüfung wurde erfolgreich storniert. Damit ist der Prozess abgeschlossen. Möchten Sie eine weitere Prüfung melden, legen Sie einen neuen Auftrag an.");
                return;
            }
            
            // Only the first failing date check produces a note, in this order: missing date,
            // Sunday, then a start time of exactly midnight, which counts as no start time
            // entered. Each note links to the order master data through AuftragNavLink.
            if (Auftrag.Zeitraum.Von == null)
                Notes.Add(KursNoteTypes.Error, "Prüfungstag fehlt", "Im Auftrag wurden der Prüfungstag und der Prüfungsbeginn nicht angegeben. Erfassen Sie diese Information unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Auftragsdaten.", hyperlink: "Auftragsstammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: AuftragNavLink);
            else if (Auftrag.Zeitraum.Von.Value.DayOfWeek == DayOfWeek.Sunday)
                Notes.Add(KursNoteTypes.Warning, "Prüfungstag fällt auf Sonntag", "Sonntags sind normalerweise keine Prüfungen zugelassen. Ändern Sie den Prüfungstag unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Auftragsdaten.", hyperlink: "Auftragsstammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: AuftragNavLink);
            else if (Auftrag.Zeitraum.Von.Value.TimeOfDay == TimeSpan.Zero)
                Notes.Add(KursNoteTypes.Error, "Prüfungsbeginn fehlt", "Im Auftrag wurde der Prüfungsbeginn nicht oder mit \"00:00\" angegeben. Erfassen Sie diese Information unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Auftragsdaten.", hyperlink: "Auftragsstammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: AuftragNavLink);

            // A missing exam date becomes default(DateTime), and the next check uses that value as
            // the marker for no date.
            Prüfungstag = Auftrag.Zeitraum.Von ?? default;

            if (Prüfungstag != default)
            {
                // Counts whole calendar days from today to the day before the exam, ignoring the
                // time of day. Example: an exam on the 10th with today the 1st gives 9th minus 1st
                // = 8. An exam that has already passed gives a negative value.
                DaysToStart = (int)(Prüfungstag.Date.AddDays(-1) - DateTime.Now.Date).TotalDays;
                // The three switches must keep the same cases so that the note's type, title and
                // text match. ÄnderungsfristTage is used as a constant pattern. Fewer days means
                // the change deadline has passed, an equal count means today is the last day, and
                // more days leaves DaysToStart - ÄnderungsfristTage remaining. For example, with a
                // 5-day deadline, 8 gives 3.
                Notes.Add(DaysToStart switch
                {
                    < ÄnderungsfristTage => KursNoteTypes.InfoError,
                    ÄnderungsfristTage => KursNoteTypes.Warning,
                    _ => KursNoteTypes.Info
                },
                DaysToStart switch
                {
                    < ÄnderungsfristTage => "Frist verstrichen",
                    ÄnderungsfristTage => "Letzte Möglichkeit",
                    _ => "Frist für Änderungen"
                },
                DaysToStart switch
                {
                    < ÄnderungsfristTage => $"Änderungen an dieser Prüfung sind nur bis maximal {ÄnderungsfristTage} Tage vor dem Prüfungstag möglich gewesen. Wenden Sie sich ggfs. an das BAMF.",
                    ÄnderungsfristTage => $"Änderungen an dieser Prüfung sind bis maximal {ÄnderungsfristTage} Tage vor dem Prüfungstag möglich. Heute ist der letztmögliche Tag.",
                    _ => $"Änderungen an dieser Prüfung sind bis maximal {ÄnderungsfristTage} Tage vor dem Prüfungstag möglich. Sie haben noch {(DaysToStart - ÄnderungsfristTage).SelectCaseNz("einen Tag", "{} Tage")} Zeit."
                });
            }
            else
                DaysToStart = -1;

            // The branches are mutually exclusive on the selected menu action. Any other action
            // adds no further notes.
            if (SelectedItem.Action == BamfActionTypes.LidNew)
            {
                // Exam data is loaded before the status note is added, so the notes below appear
                // only after this await returns.
                LidPrüfung = await CreateLidPrüfungDaten();

                // Once the exam is reported, the note offers navigation to the LidUpdate and LidTn
                // menu items through MenuItems lookups. It also offers cancellation through
                // BamfMessageCommand with the LIDSTORNO parameter, targeted at Parent.
                // FirstOrDefault yields null when no such menu item exists.
                if (BamfStatus == BamfZulassungsstatus.Gemeldet)
                {
                    Notes.Add(KursNoteTypes.Info, "Anmeldung erfolgreich", "Diese Prüfung wurde erfolgreich gemeldet. Sie können die Angaben zur Prüfung aktualisieren oder Teilnehmende melden.",
                              new KursNotesAction("Zu Prüfung aktualisieren", new RelayCommand("KursNotesAction3", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.LidUpdate))),
                              new KursNotesAction("Zu Teilnehmende melden", new RelayCommand("KursNotesAction5", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.LidTn))),
                              new KursNotesAction("Prüfung stornieren", KursmeldungenPage.BamfMessageCommand, "LIDSTORNO", Parent));
                }
                else
                    Notes.Add(KursNoteTypes.Warning, "Anmeldung erforderlich", "Diese Prüfung wurde noch nicht gemeldet. Erfassen Sie alle erforderlich Daten und melden Sie die Prüfung an.",
                              hyperlink: "Prüfung jetzt anmelden", command: KursmeldungenPage.BamfMessageCommand, commandParameter: "LIDERFASSEN", commandTarget: Parent);
            }
            else if (SelectedItem.Action == BamfActionTypes.LidUpdate)
            {
                // Loads the same data as LidNew. When the exam has not been reported, the note
                // sends the user back to the LidNew item instead of offering an update.
                LidPrüfung = await CreateLidPrüfungDaten();

                if (BamfStatus == BamfZulassungsstatus.Gemeldet)
                {
                    Notes.Add(KursNoteTypes.Info, "Prüfungsangaben aktualisieren", "Diese Prüfung wurde gemeldet. Sollte es Änderungen an den Daten zur Prüfung geben, korrigieren Sie dies und Melden Sie die Aktualisierung an das BAMF.",
                              new KursNotesAction("Prüfung jetzt aktualisieren", KursmeldungenPage.BamfMessageCommand, "LIDAKTUALISIEREN", Parent),
                              new KursNotesAction("Zu Teilnehmende melden", new RelayCommand("KursNotesAction5", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.LidTn))),
                              new KursNotesAction("Prüfung stornieren", KursmeldungenPage.BamfMessageCommand, "LIDSTORNO", Parent));
                }
                else
                    Notes.Add(KursNoteTypes.Warning, "Prüfung melden erforderlich", "Diese Prüfung wurde noch nicht gemeldet.",
                              new KursNotesAction("Zu Prüfung erfassen", new RelayCommand("KursNotesAction5", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.LidNew))));
            }
            else if (SelectedItem.Action == BamfActionTypes.LidTn)
            {
                // Participant lists are built only for a reported exam. Otherwise Gefördert and
                // Selbstzahlend keep their previous values, and only an error note pointing to
                // LidNew is added.
                if (BamfStatus == BamfZulassungsstatus.Gemeldet)
                {
                    // The lists are filled locally and assigned to the properties only after
                    // CreateLidTnMelden returns, so the properties always receive complete lists.
                    List<TeilnehmerIdentifikationViewModel> gefördert = new();
                    List<PersonendatenSelbstzahlendViewModel> selbstzahlend = new();

                    CreateLidTnMelden(gefördert, selbstzahlend);

                    Gefördert = gefördert;
                    Selbstzahlend = selbstzahlend;

                    Notes.Add(KursNoteTypes.Warning, "Teilnehmende melden", "Diese Prüfung wurde bereits gemeldet. Sie können nun die Teilnehmenden melden. Dabei müssen geförderte und ungeförderte Tn erfasst werden.",
                              new KursNotesAction("Tn jetzt melden", KursmeldungenPage.BamfMessageCommand, "LIDMELDEN", Parent),
                              new KursNotesAction("Zu Prüfung aktualisieren", new RelayCommand("KursNotesAction5", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.LidUpdate))));
                }
                else
                {
                    Notes.Add(KursNoteTypes.Error, "Prüfung melden", "Bevor Sie Teilnehmende melden können, muss diese Prüfung angemeldet werden.",
                              new KursNotesAction("Zu LiD-Prüfung erfassen", new RelayCommand("KursNotesAction4", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.LidNew))));
                }
            }
        }

    
        /// <summary>
        /// Days from today to the day before the exam, or -1 when the order has no exam date.
        /// Negative values also occur once that day has passed, so -1 alone does not prove that no
        /// date is set.
        /// </summary>
        public int DaysToStart { get; set; }
        /// <summary>
        /// Exam date and start time from the order, or default(DateTime) when none is set. It
        /// serves as the reference date for the participant view models and the age checks.
        /// </summary>
        public DateTime Prüfungstag { get; set; }

        /// <summary>
        /// Each participant in TeilnehmerGesamt goes into exactly one of the two lists, even when
        /// notes report missing data. The lists and notes together therefore show what would be
        /// sent. The caller passes empty lists in and gets them back filled.
        /// </summary>
        private void CreateLidTnMelden(
            List<TeilnehmerIdentifikationViewModel> gefördert,
            List<PersonendatenSelbstzahlendViewModel> selbstzahlend)
        {
            // Teilnehmer receives the full participant set, not only the participants with
            // Anmelden set.
            Teilnehmer = TeilnehmerGesamt;

            foreach (var teilnehmer in TeilnehmerGesamt)
            {
                // Anmelden decides the list. When set, the participant goes to the funded
                // identification list, which needs only the file number and birth date. When
                // unset, the participant goes to the self-paying list, which needs full personal
                // data.
                if (teilnehmer.Anmelden)
                {
                    TeilnehmerIdentifikationViewModel tnVm = new(Prüfungstag)
                    {
                        Tn = teilnehmer.Tn,
                        Tnv = teilnehmer.TnV,
                        Name = teilnehmer.Tn.Name.ToString()
                    };

                    // The file number comes from the participant record. An empty or null value is
                    // still stored, and the check below reports it.
                    tnVm.Data.Aktenzeichen = teilnehmer.Aktenzeichen;

                    // The salutation is chosen from the participant's Geschlecht, and the name is
                    // taken from TnV.Teilnehmer. If that chain is null, the message falls back to
                    // the Aktenzeichen, which in this case is itself empty.
                    if (string.IsNullOrEmpty(tnVm.Data.Aktenzeichen))
                        Notes.Add(KursNoteTypes.Error, "Fehlendes Aktenzeichen",
                            $"{((Geschlecht?)teilnehmer.Tn.Geschlecht).GetGeschlechtText("Beim Tn", "Bei der Tn", "Bei Tn")} {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname) ?? tnVm.Data.Aktenzeichen} fehlt das BAMF-Aktenzeichen. Geben Sie das Aktenzeichen in die Stammdaten des Tn als Referenznummer vom Typ \"BAMF-Aktenzeichen\" ein.",
                            hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));

                    // The birth date is read through TnV.Teilnehmer, not Tn. Because of the
                    // null-conditional chain, a missing TnV or Teilnehmer counts as a missing
                    // birth date.
                    if (teilnehmer.TnV?.Teilnehmer?.Geburtsdatum is null)
                        Notes.Add(KursNoteTypes.Error, "Fehlendes Geburtsdatum",
                            $"{((Geschlecht?)teilnehmer.Tn.Geschlecht).GetGeschlechtText("Beim Tn", "Bei der Tn", "Bei Tn")} {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname) ?? tnVm.Data.Aktenzeichen} fehlt das Geburtsdatum. Geben Sie das Geburtsdatum in die Stammdaten des Tn ein.",
                            hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));
                    else
                    {
                        // This branch runs only when the whole chain is non-null, so these direct
                        // dereferences cannot hit a null. The date is stored as a short date
                        // string in the current culture's format.
                        tnVm.Data.Geburtsdatum = teilnehmer.TnV.Teilnehmer.Geburtsdatum.Value.ToShortDateString();

                        // Age is measured at Prüfungstag, not today. Being under 16 only adds a
                        // warning, and the participant is still added to the list.
                        if (teilnehmer.TnV.Teilnehmer.Geburtsdatum.Value.ToAge(Prüfungstag) < 16)
                            Notes.Add(KursNoteTypes.Warning, "Tn ist zu jung",
                                $"{((Geschlecht?)teilnehmer.Tn.Geschlecht).GetGeschlechtText("Der Tn", "Die Tn", "Tn")} {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname) ?? tnVm.Data.Aktenzeichen} ist zu jung für die Teilnahme an einer LiD-Prüfung. Es zählt das Alter am Prüfungstag. In den Tn-Tabellen auf dieser Seite wird das Alter am Prüfungstag dargestellt. Wenn Sie trotzdem senden, wird die Meldung höchstwahrscheinlich abgelehnt.");                        
                    }

                    gefördert.Add(tnVm);
                }
                else
                {
                    // A blank surname or first name is sent as null with the matching
                    // NichtVorhanden flag set. For example, an empty Vorname gives vorname null
                    // and vornameNichtVorhanden true. Only the first nationality from
                    // GetStaatsangehörigkeit is used. The address comes from the first address
                    // marked IstHauptanschrift, or is null if there is none.
                    PersonendatenSelbstzahlendViewModel tnVm = new(Prüfungstag)
                    {
                        Tn = teilnehmer.Tn,
                        Tnv = teilnehmer.TnV,
                        Name = teilnehmer.Tn.Name.ToString(),
                        Data = new PersonendatenSelbstzahlend
                        {
                            familienname = string.IsNullOrWhiteSpace(teilnehmer.Tn.Name.Nachname) ? null : teilnehmer.Tn.Name.Nachname,
                            familiennameNichtVorhanden = string.IsNullOrWhiteSpace(teilnehmer.Tn.Name.Nachname),
                            vorname = string.IsNullOrWhiteSpace(teilnehmer.Tn.Name.Vorname) ? null : teilnehmer.Tn.Name.Vorname,
                            vornameNichtVorhanden = string.IsNullOrWhiteSpace(teilnehmer.Tn.Name.Vorname),
                            geburtsort = string.IsNullOrWhiteSpace(teilnehmer.Tn.Geburtsort) ? null : teilnehmer.Tn.Geburtsort,
                            staatsangehoerigkeit = IngeManager.IngeHelper.GetStaatsangehörigkeit(teilnehmer.Tn.Staatsangehörigkeiten.ToArray()).FirstOrDefault(),
                            adresse = teilnehmer.Tn.Adressen.FirstOrDefault(x => x.IstHauptanschrift) is { } hauptanschrift ? IngeManager.IngeHelper.GetAdresse(hauptanschrift) : null,
                        }
                    };

                    // Same birth date rule as for funded participants, except the name has no
                    // Aktenzeichen fallback, so a missing TnV chain leaves the name blank.
                    if (teilnehmer.TnV?.Teilnehmer?.Geburtsdatum is null)
                        Notes.Add(KursNoteTypes.Error, "Fehlendes Geburtsdatum",
                            $"Beim Tn {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname)} fehlt das Geburtsdatum. Geben Sie das Geburtsdatum in die Stammdaten des Tn ein.",
                            hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));
                    else
                    {
                        tnVm.Data.geburtsdatum = teilnehmer.TnV.Teilnehmer.Geburtsdatum.Value.ToShortDateString();

                        if (teilnehmer.TnV.Teilnehmer.Geburtsdatum.Value.ToAge(Prüfungstag) < 16)
                            Notes.Add(KursNoteTypes.Warning, "Tn ist zu jung",
                                $"{((Geschlecht?)teilnehmer.Tn.Geschlecht).GetGeschlechtText("Der Tn", "Die Tn", "Tn")} {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname)} ist zu jung für die Teilnahme an einer LiD-Prüfung. Es zählt das Alter am Prüfungstag. In den Tn-Tabellen auf dieser Seite wird das Alter am Prüfungstag dargestellt. Wenn Sie trotzdem senden, wird die Meldung höchstwahrscheinlich abgelehnt.");                      
                    }

                    // A blank birthplace was already left null in the initializer, and this check
                    // adds the note for it.
                    if (string.IsNullOrWhiteSpace(teilnehmer.Tn.Geburtsort))
                        Notes.Add(KursNoteTypes.Error, "Fehlender Geburtsort",
                            $"Beim Tn {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname)} fehlt der Geburtsort. Geben Sie diesen in die Stammdaten des Tn ein.",
                            hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));
                    else
                        tnVm.Data.geburtsort = teilnehmer.Tn.Geburtsort;

                    // This is null when GetStaatsangehörigkeit returned no entry for the
                    // participant's nationalities.
                    if (tnVm.Data.staatsangehoerigkeit is null)
                        Notes.Add(KursNoteTypes.Error, "Fehlender Staatsangehörigkeit",
                            $"Beim Tn {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname)} fehlt die Staatsangehörigkeit. Geben Sie diese in die Stammdaten des Tn ein.",
                            hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));

                    // A null address means no main address was found. When an address exists, only
                    // the postcode and town are checked below, each with its own note.
                    if (tnVm.Data.adresse is null)
                        Notes.Add(KursNoteTypes.Error, "Fehlende oder unvollständige Adresse",
                            $"Beim Tn {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname)} ist die Adresse unvollständig. Straße, Postleitzahl und Ort sind Pflichtfelder. Geben Sie diese in die Stammdaten des Tn (Hauptanschrift/Wohnort) ein.",
                            hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));
                    else
                    {
                        if (string.IsNullOrWhiteSpace(tnVm.Data.adresse.plz))
                            Notes.Add(KursNoteTypes.Error, "Fehlende Postleitzahl",
                                $"Beim Tn {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname)} fehlt die Postleitzahl in der Wohnortadresse. Geben Sie diese in die Stammdaten des Tn ein.",
                                hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));
                        
                        if (string.IsNullOrWhiteSpace(tnVm.Data.adresse.ort))
                            Notes.Add(KursNoteTypes.Error, "Fehlender Wohnort",
                                $"Beim Tn {teilnehmer.TnV?.Teilnehmer?.Name.ToString(NameFormat.VornameNachname)} fehlt der Ort in der Wohnortadresse. Geben Sie diesen in die Stammdaten des Tn ein.",
                                hyperlink: "Tn-Stammdaten öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: PersonNavLink(teilnehmer.Tn.ID));
                    }

                    selbstzahlend.Add(tnVm);
                }
            }

            // Checked after the loop. If no participant has Anmelden set, which includes an empty
            // TeilnehmerGesamt, a warning links to the participant list for this client and order.
            if (gefördert.Count == 0)
                Notes.Add(KursNoteTypes.Warning, "Zu wenige geförderte Tn", "Es muss mindestens ein vom BAMF geförderter Tn an der Prüfung teilnehmen.",
                          hyperlink: "Tn-Liste öffnen", command: MainCommands.NavigateLinkCommand, commandParameter: $"priletra://app.priletra.life/Teilnehmer/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=Teilnehmer%c3%bcbersicht&param1i=6&param2b=True");
        }
}
