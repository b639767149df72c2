/*
 * Builds the data for a BAMF course-start or course-section-start message from the current order,
 * its participants and the selected menu item. Each gap found along the way is recorded as a note,
 * often with a link or command that lets the user fix it. CreateKursabschnittDaten fills one
 * Kursabschnittsbeginn, or its Kursbeginn subtype for a course start, block by block into the
 * section object and its KursVerlauf. Optional values get their paired Specified flag only when a
 * value exists. The skip and undo note actions call SetSelectedItem, which changes the item's
 * status and evaluates it again, and GetKursortänderungenKursortÄnderung turns each venue into a
 * location change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.InputMessages;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.SearchList;
using Ql.Services.Mona;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Properties;
using DevExpress.Xpf.Grid;
using SD = DevExpress.Xpf.Grid.SortDirection;
using Priletra.life.Requests;
using Priletra.life.Garravan;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Priletra.Resources;
using System.Xml.Serialization;
using Extensions = Raldero.Infrastructure.Extensions;

namespace Priletra.life
{
    public partial class KursmeldungenPageViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Problems only go into Notes as errors, warnings or hints, and the object is returned
        /// whatever was noted. For a course start, Kursbeginn and Kursabschnitt refer to the same
        /// object. The typed Kursbeginn reference is needed for the course-level fields and stays
        /// null for a plain section start.
        /// </summary>
        private Kursabschnittsbeginn CreateKursabschnittDaten(bool IsKursbeginn)
        {
            // Read once and reused. It selects the earlier zero-participant cutoff date and the
            // interface version used by the excursion and venue checks.
            var Testumgebung = App.ClientDbSettings.EnableBamfTestEnvironment;
            Kursbeginn Kursbeginn = null;
            Kursabschnittsbeginn Kursabschnitt;
            if (IsKursbeginn)
            {
                Kursbeginn = new Kursbeginn();
                Kursabschnitt = Kursbeginn;
                // Filled with course kind and provider here. For a course start it is replaced
                // further down by a KursGesamt that also carries the additional-info codes.
                Kursbeginn.kurs = new KursGesamt()
                {
                    kursart = Auftrag.InGeDaten.Kursart.ToString(),
                    traeger = new KursträgerIdentifikation { kennung = Trägerkennung }
                };
            }
            else
                Kursabschnitt = new Kursabschnittsbeginn();
            // AktufenveRixbschnitt also supplies the beginn date for the participant filter and
            // the zero-participant cutoff, and the section number shown in the dialog texts.
            Kursabschnitt.aktuellerKursabschnitt = AktufenveRixbschnitt;

            // Attached before it is filled, so a skipped section that returns early still carries
            // an empty KursVerlauf.
            var Kursdurchführung = new KursVerlauf();
            Kursabschnitt.kursdurchfuehrung = Kursdurchführung;

            // ----- Teilnehmer -----
            var TeilnehmerListe = new List<TeilnehmerIdentifikation>();
            var TeilnehmerIDs = new List<int>();
            var TnNiederschwelligCount = 0;
            // Keeps participants without a payer change and those whose change falls after the
            // section begins. Example: the section begins on the 1st and the change is on the
            // 15th, so the participant is kept; a change on the 1st itself drops them.
            foreach (var tn in Teilnehmer.Where(x => x.ZahlerWechselAm == null || x.ZahlerWechselAm.Value > AktufenveRixbschnitt.beginn).ToArray())
            {
                var Bamf = new TeilnehmerIdentifikation() { Aktenzeichen = tn.Aktenzeichen };
                // Starts from tn's own birth date. The date from the linked participant record
                // replaces it below when that one is present.
                Bamf.Geburtsdatum = tn.Geburtsdatum?.ToShortDateString();
                // A missing file number only adds an error with a link to the person's master
                // data; the participant is still added to the list.
                if (string.IsNullOrEmpty(Bamf.Aktenzeichen))
                {
                    Notes.Add(KursNoteTypes.Error, "Fehlendes Aktenzeichen", $"Beim Tn {tn.TnV?.Teilnehmer?.Name.ToString(NameType.NameFormat.VornameNachname)} fehlt das BAMF-Aktenzeichen. Geben Sie das Aktenzeichen in die Stammdaten des Tn als Referenznummer vom Typ \"BAMF-Aktenzeichen\" ein.", false,
                        "Tn-Stammdaten öffnen", MainCommands.NavigateLinkCommand, PersonNavLink(tn.Tn.ID));
                }
                // Checks the linked record, not tn.Geburtsdatum, so the error appears even when a
                // date was already taken from tn. Here the name falls back to the file number when
                // no record name is available.
                if (tn.TnV?.Teilnehmer?.Geburtsdatum == null)
                {
                    Notes.Add(KursNoteTypes.Error, "Fehlendes Geburtsdatum", $"Beim Tn {tn.TnV?.Teilnehmer?.Name.ToString(NameType.NameFormat.VornameNachname) ?? tn.Aktenzeichen} fehlt das Geburtsdatum. Geben Sie das Geburtsdatum in die Stammdaten des Tn ein.", false,
                        "Tn-Stammdaten öffnen", MainCommands.NavigateLinkCommand, PersonNavLink(tn.Tn.ID));
                }
                else
                    Bamf.Geburtsdatum = tn.TnV.Teilnehmer.Geburtsdatum.Value.ToShortDateString();
                // Only an explicit true counts. A null flag or any missing link in the chain,
                // Schuldaten included, counts as not low-threshold.
                if (tn.TnV != null && tn.TnV.Teilnehmer != null && tn.TnV.Teilnehmer.Schuldaten != null && tn.TnV.Teilnehmer.Schuldaten.Niederschwellig != null && tn.TnV.Teilnehmer.Schuldaten.Niederschwellig.Value)
                    TnNiederschwelligCount++;
                TeilnehmerListe.Add(Bamf);
                TeilnehmerIDs.Add(tn.TnV.ID);
            }

            // ----- Abschnitt zukünftig abgeschafft ("AThema 2018") (Wenn Abschnitt abgeschafft, zukünftige Beginnmeldung unterbinden) -----
            var i = MenuItems.IndexOf(SelectedItem);
            // Points at the menu item after the selected one. If SelectedItem is not in MenuItems,
            // IndexOf returns -1 and the first item is taken.
            i = i + 1;
            // Example with five items: selected at index 3 gives i = 4 and 5 >= 5, so item 4 is
            // taken. Selected at index 4 gives i = 5 and 5 >= 6 fails, so the result is null. The
            // next line also treats an item without Abschnitt as no following section.
            var zukAbschnitt = MenuItems.Count >= i + 1 ? MenuItems[i] : null;
            zukAbschnitt = zukAbschnitt?.Abschnitt != null ? zukAbschnitt : null;
            // Going by the note texts below, true means the following section was skipped too or
            // its begin message was already sent. With no following section, a null status is
            // passed in.
            var zukAbschnittZugelassen = IstZugelassen(zukAbschnitt?.AbschnittStatus);

            // ----- Abschnitt ausgelassen ("AThema 2018") (Wenn Abschnitt übersprungen, zukünftiger Beginn unterbinden) -----
            if (SelectedItem.AbschnittStatus == BamfZulassungsstatus.NichtDurchgefuehrt) // Abschnitt ausgelassen
            {
                // Once the following section is settled, the skip is final and only a hint is
                // shown. Otherwise the hint carries an action that can undo the skip.
                if (zukAbschnittZugelassen)
                    Notes.Add(KursNoteTypes.Info, "Abschnitt ausgelassen", $"Dieser Kursabschnitt wurde übersprungen. Da {(zukAbschnitt.AbschnittStatus == BamfZulassungsstatus.NichtDurchgefuehrt ? "der Folgeabschnitt auch übersprungen wurde" : "bereits eine Beginnmeldung für den Folgeabschnitt gesendet wurde")}, können Sie die Auslassung nicht rückgängig machen."
                        , false);
                else
                    Notes.Add(KursNoteTypes.Info, "Abschnitt ausgelassen", $"Dieser Kursabschnitt wurde übersprungen. Da bisher keine Beginnmeldung für den Folgeabschnitt gesendet wurde, können Sie die Auslassung noch rückgängig machen."
                        , false,
                        "Diesen Kursabschnitt durchführen", new RelayCommand("KursNotesAction8", () =>
                        {
                            // Built when the action runs, so the text uses the section and
                            // SelectedItem as they are at that moment.
                            var Msg = new StringBuilder();
                            Msg.Append($"Der Kursabschnitt {AktufenveRixbschnitt.kursabschnitt} (\"{SelectedItem.Abschnitt.Bezeichnung}\") des Kurses \"{Auftrag.Anzeigename}\" wurde ausgelassen, obwohl Tn eingebucht sind. Dies ist zwar nicht zwingend erforderlich, kann aber vorkommen. In diesem Fall ist die Beginnmeldung für den nachfolgenden Abschnitt als Aktualisierungsmeldung zu übermitteln. Wählen Sie die Aktionsfunktion \"Abschnittsaktualisierung melden\". Bitte beachten Sie, dass Sie die Auslassung nicht rückgängig machen können, wenn Sie die Beginnmeldung für den folgenden Kursaschnitt senden. Alle bisher eingebuchten Tn müssen an das BAMF per Kursabbruchmeldung abgemeldet werden. Möchten Sie die Auslassung rückgängig machen?");
                            // The dialog defaults to No. Only Yes calls SetSelectedItem with its
                            // default argument, which clears the skip status and evaluates the
                            // item again.
                            if (Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Option reaktivieren", Msg.ToString(), Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
                                SetSelectedItem(SelectedItem);
                        }), null);
                // A skipped section gets none of the checks below. The returned object holds only
                // the current section and an empty KursVerlauf.
                return Kursabschnitt;
            }

            // ----- Allgemeine Prüfung -----
            if (TeilnehmerListe.Count == 0)
            {
                // With no participants, a course start or a section beginning on or after the
                // cutoff is an error; earlier sections only get a warning. The cutoff is earlier
                // in the test environment than in production.
                if (IsKursbeginn || AktufenveRixbschnitt.beginn >= (Testumgebung ? DateTime.Parse("2018-06-01") : DateTime.Parse("2018-11-01")))               // "AThema 2018"
                {
                    // After this error, a skip is offered only when the previous section is
                    // settled and a following section exists that is not yet settled.
                    Notes.Add(KursNoteTypes.Error, "Fehlende Kursteilnehmer", "Es wurden keine geförderten Tn eingebucht. Buchen Sie die Kursteilnehmer ein, indem Sie die Tn-Liste dieses Kurses öffnen und dann über das Aktionsmenü eine entsprechende Aktion starten. Sollten an diesem Kurs keine vom BAMF geförderten Tn teilnehmen, ist keine Kursmeldung erforderlich."
                        , false,
                        "Tn-Liste öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/Teilnehmer/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=Teilnehmer%c3%bcbersicht&param1i=6&param2b=True");
                    // ----- Auslassung an Kursleiter und Aktionsfunktion -----
                    if (IstZugelassen(SelectedItem.VorherigerAbschnitt?.BamfZulassungsstatus) && !zukAbschnittZugelassen && zukAbschnitt != null)       // "AThema 2018" 
                        Notes.Add(KursNoteTypes.Info, "Abschnitt auslassen", $"Da keine Tn in diesen Abschnitt eingebucht sind, besteht die Möglichkeit diesen auszulassen, sofern dies gewünscht ist."
                            , false,
                            $"Diesen Kursabschnitt auslassen", new RelayCommand("KursNotesAction9", () =>
                        {
                            var Msg = new StringBuilder();
                            Msg.Append($"Der Kursabschnitt {AktufenveRixbschnitt.kursabschnitt} (\"{SelectedItem.Abschnitt.Bezeichnung}\") des Kurses \"{Auftrag.Anzeigename}\" kann ausgelassen werden, da keine Tn eingebucht sind. Bitte beachten Sie, dass Sie die Auslassung nicht rückgängig machen können, wenn Sie die Beginnmeldung für den folgenden Kursaschnitt senden. Möchten Sie die Auslassung durchführen?");
                            // Defaults to No. On Yes the section is marked as skipped in memory.
                            if (Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Option deaktivieren", Msg.ToString(), Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
                                        {
                                            // Passing false marks the section as not carried out.
                                            // The skip is kept only when the user saves, as the
                                            // message shown next tells them.
                                            SetSelectedItem(SelectedItem, false);
                                            Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Kursabschnitt übersprungen", $"Der Kursabschnitt {AktufenveRixbschnitt.kursabschnitt} (\"{SelectedItem.Abschnitt.Bezeichnung}\") wurde übersprungen. Um den Vorgang zu speichern, klicken Sie auf \"Speichern\".");
                                        }
                        }), null);
                }
                else
                    Notes.Add(KursNoteTypes.Warning, "Fehlende Kursteilnehmer", "Es wurden keine geförderten Tn eingebucht. Buchen Sie die Kursteilnehmer ein, indem Sie die Tn-Liste dieses Kurses öffnen und dann über das Aktionsmenü eine entsprechende Aktion starten. Da dieser Kursabschnitt nicht an das BAMF gemeldet werden kann, können Sie diesen Schritt auch auslassen.", false,
                        "Tn-Liste öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/Teilnehmer/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=Teilnehmer%c3%bcbersicht&param1i=6&param2b=True");
            }
            else Kursdurchführung.teilnehmer = TeilnehmerListe.ToArray();
            // Only a Kursbeginn with at least one low-threshold participant gets the count.
            // Otherwise the Specified flag stays false and the count is left out.
            if (Kursbeginn != null && TnNiederschwelligCount > 0)
            {
                Kursbeginn.anzahlTNNiederschwellig = TnNiederschwelligCount;
                Kursbeginn.anzahlTNNiederschwelligSpecified = true;
            }
            // Taken from TnCount, not from the length of TeilnehmerListe.
            Kursabschnitt.gesamteAnzahlTN = TnCount;
            if (IsKursbeginn)
            {
                var KursZusatzAngaben = new List<string>();
                // Each additional info is sent as the numeric value of its BamfKursZusatzangaben
                // member, written as text.
                if (Auftrag.InGeDaten.KompAS)
                {
                    // The warning does not stop the code: KompAS is still added for a course kind
                    // outside KompAsKursarten.
                    if (!KompAsKursarten.Contains(Kursart))
                    {                           //  "AThema 2018" "Das BAMF hat das KompAS-Merkmal hart kodiert, weshalb auch bei Nicht-Integrationskursen geprüft werden muss"
                        Notes.Add(KursNoteTypes.Warning, "Fehlerhaftes Merkmal KompAS",
                            "Bei diesem Kurs wurde das Merkmal \"KompAS-Maßnahme\" aktiviert. Dies ist bei der Kursart \"\" jedoch nicht zulässig. Korrigieren Sie ggfs. die Kursart oder entfernen Sie das KompAS-Merkmal.", false,
                            "Zu den Integrationskursdaten", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten");
                    }
                    KursZusatzAngaben.Add(((int)Raldero.bamf.inge.BamfKursZusatzangaben.KompAS).ToString());
                }
                if (Auftrag.InGeDaten.MinVergütung)
                    KursZusatzAngaben.Add(((int)Raldero.bamf.inge.BamfKursZusatzangaben.MinVergütung).ToString());
                if (Auftrag.InGeDaten.Vergabe)
                    KursZusatzAngaben.Add(((int)Raldero.bamf.inge.BamfKursZusatzangaben.Vergabe).ToString());
                // zusatzangabe is null when no flag is set, so an empty array is never assigned.
                Kursbeginn.kurs = new KursGesamt()
                {
                    kursart = Auftrag.InGeDaten.Kursart.ToString(),
                    traeger = new KursträgerIdentifikation { kennung = Trägerkennung },
                    zusatzangabe = KursZusatzAngaben.Any() ? KursZusatzAngaben.ToArray() : null
                };
                if (TnNiederschwelligCount > 0)
                {
                    Kursbeginn.anzahlTNNiederschwellig = TnNiederschwelligCount;
                    Kursbeginn.anzahlTNNiederschwelligSpecified = true;
                }
            }

            // ----- Zukünftige Abschnitte planen -----
            Kursdurchführung.abschnittPlanung = ZukünftigeAbschnitte;

            // ----- Kursort -----
            Kursdurchführung.kursort = new KursortIdentifikation() { kennung = Kursortkennung };

            // ----- Maximale Tn-Zahl -----
            if (Auftrag.AnzahlTnMax == null)
                Notes.Add(KursNoteTypes.Error, "Tn-Zahl fehlt", "Der Eintrag zur maximalen Tn-Zahl fehlt bei diesem Kurs oder ist gleich 0.<br />Geben Sie die maximale Anzahl an Tn, die in diesem Kurs möglich sind, im Programmbereich AUFTRAG&rarr;Auftragsstammdaten&rarr;Teilnehmerzahlen ein.", false,
                    "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            else
            {
                // Math.Round uses banker's rounding by default, so 12.5 becomes 12 and 13.5
                // becomes 14.
                Kursdurchführung.maximaleAnzahlTN = (int)Math.Round(Auftrag.AnzahlTnMax.Value);
                var ZukünftigeStufenIDs = ZukünftigeAbschnitteStufen.Select(a => a.ID).ToArray();
                // Counts open-ended participants booked into any future section stage. A missing
                // stage ID maps to -1, which matches only if some future stage has that ID.
                // Distinct drops a participant listed twice.
                var ZukünftigeTn = TeilnehmerGesamt.Where(tn => tn.TnV.Qualifizierungsstufen.Any(s => ZukünftigeStufenIDs.Contains(s.AuftraegeStufenID.GetValueOrDefault(-1)))
                    && tn.TnV.Zeitraum.Bis == null).Distinct().ToArray().Length;
                // Future participants reduce this section's limit. Example: a maximum of 20 with 3
                // future participants sends 17 with a hint. A maximum of 20 with 25 future ones
                // gives -5, which stays in the field and adds a warning.
                if (ZukünftigeTn > 0) // Es gibt zukünftige Tn, die bei der maximalen Tn-Zahl berücksichtigt werden müssen
                {
                    Kursdurchführung.maximaleAnzahlTN -= ZukünftigeTn;
                    if (Kursdurchführung.maximaleAnzahlTN < 0)
                        Notes.Add(KursNoteTypes.Warning, "Maximale Tn-Zahl zu klein", $"Der Eintrag zur maximalen Tn-Zahl ist {(int)Math.Round(Auftrag.AnzahlTnMax.Value)}. In zukünftigen Abschnitten kommen zu den jetzigen {TeilnehmerListe.Count} Tn noch {ZukünftigeTn} hinzu. Die zukünftigen Tn sind bei der maximalen Tn-Zahl für diesen Kursabschnitt zu berücksichtigen. Erhöhen Sie die maximale Tn-Zahl oder buchen Sie Tn aus zukünftigen Abschnitten aus.", false,
                                new List<KursNotesAction>
                                {
                                new KursNotesAction("Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink),
                                new KursNotesAction("Tn-Liste öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/Teilnehmer/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=Teilnehmer%c3%bcbersicht&param1i=6&param2b=True")
                                });
                    else
                        Notes.Add(KursNoteTypes.Info, "Maximale Tn-Zahl reduziert", $"Der Eintrag zur maximalen Tn-Zahl ist {(int)Math.Round(Auftrag.AnzahlTnMax.Value)}. In zukünftigen Abschnitten kommen noch {ZukünftigeTn} Tn hinzu. Die zukünftigen Tn sind bei der maximalen Tn-Zahl für diesen Kursabschnitt zu berücksichtigen. Aus diesem Grund wurde die maximale Tn-Zahl auf {Kursdurchführung.maximaleAnzahlTN} reduziert.", false);
                }
            }
            // ----- Fahrtkostenmodell -----
            if (Auftrag.InGeDaten.TeilnahmeFahrtkostenmodell == true)
                Notes.Add(KursNoteTypes.Warning, "Teilnahme am Fahrtkostenmodell", $"Der Kurs ist so konfiguriert, dass eine Teilnahme am Fahrtkostenmodell vorliegt. Kurse mit diesem Modell dürfen seit dem 01.01.2018 nicht mehr angemeldet werden. Sofern es sich um einen Fehler handelt, ändern Sie die Einstellung im Programmbereich \"AUFTRAG&rarr;Integrationskursdaten\". Aderenfalls wenden Sie sich an das BAMF. Wenn Sie diese Meldung ignorieren, wird die Teilanhme am Fahrtkostenmodell nicht gemeldet.", false,
                    "Interationskursdaten öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten");

            // ----- Kursort -----
            Kursdurchführung.kursort = new KursortIdentifikation() { kennung = Kursortkennung };

            // ----- Barrierefreiheit -----
            var EnhancedProperties = AufträgeManager.GetEnhancedProperties(Auftrag);
            // Passed through from the order's enhanced properties as it is.
            Kursdurchführung.angabeBarrierefreiheit = EnhancedProperties.AngabeBarrierefreiheit;

            // ----- Abrufbarkeit der Kinderbetreuung -----
            if (EnhancedProperties.AngabeKiBe == null)
                Kursdurchführung.angabeKiBeSpecified = false;
            else
            {
                // Set only when a childcare value exists, so a null leaves the value out instead
                // of sending false.
                Kursdurchführung.angabeKiBeSpecified = true;
                Kursdurchführung.angabeKiBe = (bool)EnhancedProperties.AngabeKiBe;
            }

            // ----- Lehrkräfte -----
            var Lehrkräfte = new List<LehrkraftIdentifikation>();
            // Considers only assignments of kind LehrkraftAuftrag that are not deleted.
            var ZahlerLehrkraefte = Auftrag.Zustaendigkeiten.Where(z => z.Zustaendigkeit.InternArt == (int)Raldero.Types.Enums.Zuständigkeitsarten.LehrkraftAuftrag && !z.TechDaten.Geloescht).ToArray();
            foreach (var Zaehler in ZahlerLehrkraefte)
            {
                // Assignments without an employee are skipped without a note.
                if (Zaehler.Mitarbeiter == null) continue;
                // This line and the next drop assignments not yet started or already ended. They
                // compare by the local date, with both ends inclusive, so a Bis of today still
                // counts.
                if (Zaehler.Zeitraum.Von != null && Zaehler.Zeitraum.Von.Value.Date > DateTime.Now.Date) continue;
                if (Zaehler.Zeitraum.Bis != null && Zaehler.Zeitraum.Bis.Value.Date < DateTime.Now.Date) continue;
                var Lehrkraft = new LehrkraftIdentifikation()
                {
                    kennung = MainModule.GetReferenzNr(RefNrArten.BamfAktenzeichen, Zaehler.Mitarbeiter)?.Trim()
                };
                // A blank file number only adds an error. The teacher is still listed, with an
                // empty or null kennung.
                if (string.IsNullOrEmpty(Lehrkraft.kennung))
                    Notes.Add(KursNoteTypes.Error, "Fehlende Kursleiterkennung", $"Die Kennung beim Kursleiter {Zaehler.Mitarbeiter.Name.ToString(NameType.NameFormat.VornameNachname)} fehlt. Diese ist jedoch unbedingt erforderlich, wenn dieser Mitarbeiter als Kursleiter eingesetzt werden soll. Erfassen Sie die Kennung in den Stammdaten des Mitarbeiters als Referenznummer vom Typ \"BAMF-Aktenzeichen\". Ersatzweise können Sie auch einen anderen Kursleiter in den Zuständigkeiten zu diesem Auftrag eingeben.", false,
                        "Mitarbeiterstammdaten öffnen", MainCommands.NavigateLinkCommand, PersonNavLink(Zaehler.Mitarbeiter.ID));
                Lehrkräfte.Add(Lehrkraft);
            }
            // Fires only when no assignment passed the filters, and in that case kursleiter stays
            // unset.
            if (Lehrkräfte.Count == 0)
                Notes.Add(KursNoteTypes.Error, "Fehlende Lehrkraft", $"Es wurde keine Lehrkraft in diesem Kurs festgelegt. Legen Sie die Lehrkräfte als Zuständigkeiten zu diesem Auftrag mit der Zuständigkeitsart \"Lehrkraft\" an.", false,
                    "Zuständigkeiten öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/Auftrag/ZustaendigkeitenTab/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=Auftragsstammdaten&param1b=False");
            else
                Kursabschnitt.kursleiter = Lehrkräfte.ToArray();

            // ----- Lehrmittel -----
            var Lehrmittel = Auftrag.Lehrmittel.Where(l => l.Lehrmittel.InGe).Select(l => new LehrmittelIdentifikation() { kennung = l.Lehrmittel.InGeSchlüssel.ToString() }).ToArray();
            // Lehrmittel holds only InGe-flagged items, keyed by their InGeSchlüssel as text. With
            // none, a warning is added and lehrmittel stays unset.
            if (Lehrmittel.Length == 0)
                Notes.Add(KursNoteTypes.Warning, "Fehlende Lehrwerke", $"Bei den meisten Integrationskursen sind Lehrwerke erforderlich. D.h. mindestens ein allgemein bzw. für die gewählte Kursart speziell zugelassenes Lehrwerk aus der Standardliste oder ein für den jeweiligen Bereich sonstiges zugelassenes Lehrwerk muss angegeben werden.", false,
                    "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten");
            else Kursabschnitt.lehrmittel = Lehrmittel;

            // ----- Unterrichtszeiten -----
            var Zeiten = new List<Unterrichtszeit>();
            // Only rows with start, end and hour count are sent. Incomplete rows are dropped
            // without a note.
            foreach (var Zeit in Auftrag.InGeDaten.Unterrichtszeiten.Where(x => x.Unterrichtszeit.Von != null && x.Unterrichtszeit.Bis != null && x.Stundenzahl != null).ToArray())
            {
                // The stored weekday is shifted by one, so a stored 0 is sent as "1".
                // ToShortTimeString follows the current culture's time format.
                var NeueUnterrichtszeit = new Unterrichtszeit()
                {
                    wochentag = (Zeit.Wochentag + 1).ToString(),
                    von = Zeit.Unterrichtszeit.Von.Value.ToShortTimeString(),
                    bis = Zeit.Unterrichtszeit.Bis.Value.ToShortTimeString(),
                    stundenzahl = Zeit.Stundenzahl.Value,
                };
                // A break is sent only when both its start and its end are set.
                if (Zeit.Pausenzeit.Von != null && Zeit.Pausenzeit.Bis != null)
                {
                    NeueUnterrichtszeit.pauseVon = Zeit.Pausenzeit.Von.Value.ToShortTimeString();
                    NeueUnterrichtszeit.pauseBis = Zeit.Pausenzeit.Bis.Value.ToShortTimeString();
                }

                Zeiten.Add(NeueUnterrichtszeit);
            }
            if (Zeiten.Count == 0)
                Notes.Add(KursNoteTypes.Error, "Fehlende Unterrichtszeiten", $"Es wurden keine Unterrichtszeiten festgelegt.<br />Geben Sie die Unterrichtszeiten in den Integrationskursdaten zu diesem Auftrag ein.", false,
                    "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten");
            else Kursdurchführung.unterrichtszeiten = Zeiten.ToArray();

            // ----- Kursausprägung -----
            Kursdurchführung.angabeKursform = (Auftrag.InGeDaten.Kursausprägung == null ? (int)Raldero.bamf.inge.BamfKursausprägungen.Präsenz : Auftrag.InGeDaten.Kursausprägung.Value).ToString();

            // ----- Unterbrechungen -----
            var UnterbrechungListe = new List<Raldero.bamf.inge.Data.Kursunterbrechung>();
            // Only interruptions that have an end date are sent.
            foreach (var Aufzeichnung in GetUnterbrechungen(UnterbrechungType.Unterbrechung).Where(x => x.Zeitraum.Bis != null).ToArray())
            {
                var Unterbrechung = new Raldero.bamf.inge.Data.Kursunterbrechung
                {
                    von = (DateTime)Aufzeichnung.Zeitraum.Von,
                    bis = (DateTime)Aufzeichnung.Zeitraum.Bis
                };
                // The reason is lowercased, with null turned into an empty string, and passed to
                // CorrectGrundCodeliste805, whose result replaces the interruption.
                Unterbrechung = CorrectGrundCodeliste805(Unterbrechung, (Aufzeichnung.Grund ?? string.Empty).ToLower());
                UnterbrechungListe.Add(Unterbrechung);
            }
            // Always assigned, as an empty array when there are no interruptions.
            Kursdurchführung.unterbrechungen = UnterbrechungListe.ToArray();
            // Set only when the order holds a yes or no. A null leaves the Specified flag false.
            if (Auftrag.Schulferien != null)
            {
                Kursdurchführung.unterbrechungInSchulferien = (bool)Auftrag.Schulferien;
                Kursdurchführung.unterbrechungInSchulferienSpecified = true;
            }

            // ----- Unterbrechungen - Exkursion -----
            var ExkursionListe = new List<Exkursion>();
            // Keeps excursions ending today or later. One without an end date is excluded, because
            // a lifted comparison with null yields false.
            var ExkursionM = GetUnterbrechungen(UnterbrechungType.Exkursion).Where(x => x.Zeitraum.Bis?.Date >= DateTime.Now.Date);
            foreach (var Aufzeichnung in ExkursionM.ToArray())
            {
                ExkursionListe.Add(new Exkursion()
                {
                    datum = (DateTime)Aufzeichnung.Zeitraum.Von,
                    ziel = Aufzeichnung.Grund
                });
            }
            // Assigned even when the list is empty.
            Kursabschnitt.exkursion = ExkursionListe.ToArray();
            // Exkursionen notieren
            var ExkursionenMitFalschemZiel = ExkursionListe.Count(x => x.ziel == null || x.ziel.Length < 20 || x.ziel.Length > 100);
            if (ExkursionListe.Any())
            {
                // Below Version21 this hint says excursions are not sent yet. The if/else below
                // can still add a second note.
                if (Raldero.bamf.inge.Version.GetVersion<KursabschnittbeginnMelden>(Testumgebung).Version < Version21)
                    Notes.Add(KursNoteTypes.Info, "Hinweis zu Exkursionen", $"Sie haben {ExkursionListe.Count.SelectCaseNz("eine Exkursion", "{} Exkursionen")} erfasst. Beachten Sie, dass Exkursionen noch nicht übermittelt werden. Dies geschieht erst mit dem Einsatz der Schnittstellenversion ab dem 01.05.2019.", false);
                // Wrong targets are an error only from Version23 on. Below that, or when all
                // targets are fine, the BAMF hint about documenting excursions is shown instead.
                if (ExkursionenMitFalschemZiel > 0 && Raldero.bamf.inge.Version.GetVersion<KursabschnittbeginnMelden>(Testumgebung).Version >= Version23)
                    Notes.Add(KursNoteTypes.Error, "Fehlende Ziel-Angabe bei Exkursion", $"Sie haben {ExkursionenMitFalschemZiel.SelectCaseNz("eine Exkursion", "{} Exkursionen")} erfasst, bei {ExkursionenMitFalschemZiel.SelectCaseNz("der", "denen")} das Ziel nicht (korrekt) angegeben ist. Das Ziel ist mit der Schnittstellenversion ab dem 01.05.2023{(Testumgebung ? " (Testumgebung ab 01.03.2023)" : "")} obligatorisch. Bearbeiten Sie die Ereignisse in den Auftragsstammdaten. Achten Sie darauf, dass bei jeder Exkursion das Ziel angegeben und zwischen 20 und 100 Zeichen lang ist.", false,
                        "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                else
                    Notes.Add(KursNoteTypes.Info, "Hinweis des BAMF zu Exkursionen", $"Sie haben {ExkursionListe.Count.SelectCaseNz("eine Exkursion", "{} Exkursionen")} erfasst. Daher folgender Hinweis: Eine Exkursion als Form des Projektunterrichts dient dem Erlernen der deutschen Sprache. Hierauf ist bei Planung und Durchführung durchgehend zu achten. Zur Exkursion ist eine Dokumentation zu erstellen, die den Kursunterlagen beigefügt wird.", false);
            }

            // ----- Durchführungsorte -----
            var HatOrtAenderungZukunft = false;
            AuftraegeDurchführungsorte[] Orte = null;
            var ServerTime = App.MainWindow.ViewModel.ActualServerDateTime;
            // Below Version21 only open-ended venues are sent. From Version21 on, venues still
            // valid on the server date are also sent.
            if (Raldero.bamf.inge.Version.GetVersion<KursabschnittbeginnMelden>(Testumgebung).Version < Version21)
                Orte = Auftrag.Durchführungsorte.Where(x => x.Gültigkeitszeitraum.Bis == null).ToArray();
            else
            {
                // Uses the server date, unlike the teacher filter, which uses the local date.
                Orte = Auftrag.Durchführungsorte.Where(x => ServerTime.Date <= x.Gültigkeitszeitraum.Bis || x.Gültigkeitszeitraum.Bis == null).ToArray();
                HatOrtAenderungZukunft = Auftrag.Durchführungsorte.Except(Orte).Any(z => z.Gültigkeitszeitraum.Bis != ServerTime.Date);
            }

            // With no venue left, kursortAenderungen stays unset and no note is added.
            if (Orte.Any())
            {
                // The loop checks every venue, so each gap gets its own warning. A single gap is
                // enough to leave out all location changes.
                var HasOrtError = false;
                Orte.ForEach(ort =>
                {
                    if (!Kursortkennungen.ContainsKey(ort.StandortID) ||
                        string.IsNullOrWhiteSpace(Kursortkennungen[ort.StandortID]))
                    {
                        Notes.Add(KursNoteTypes.Warning, "Durchführungsort ohne Ort / Ortsbezeichnung", $"Ort mit Gültigkeit von {ort.Gültigkeitszeitraum.ToString(false)} ist lückenhaft. Definieren Sie für jeden Durchführungsort einen Ort und eine Bezeichnung.", false,
                            "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                        HasOrtError = true;
                    }
                });

                if (!HasOrtError)
                    Kursabschnitt.kursortAenderungen = Orte.Select(GetKursortänderungenKursortÄnderung).ToArray();
            }
            // The hint's action runs the page's BamfMessageCommand with "KURSORTÄNDERUNG" and
            // Parent, which sends the separate location-change message.
            if (HatOrtAenderungZukunft)
            {
                Notes.Add(KursNoteTypes.Info, "Zukünftige Kursortänderung", $"Sie haben Kursortänderungen erfasst, die bis zu 6 Monate in der Zukunft liegen. Solche Kursortänderungen werden im Rahmen von Kurs- bzw. Kursabschnittsbeginnmeldungen oder -aktualisierungen nicht übermittelt. Um diese Änderungen bereits jetzt an das BAMF zu melden, verwenden Sie die gesonderte Funktion \"Kursortänderungen melden\".", false,
                    "Kursortänderungen melden", KursmeldungenPage.BamfMessageCommand, "KURSORTÄNDERUNG", Parent);
            }

            // Returned together with whatever notes were added; no noted error prevents the
            // return.
            return Kursabschnitt;
        }

        /// <summary>
        /// Marks the item's section as carried out again (no status yet) or as skipped, and shows
        /// the item anew so that its notes follow.
        /// </summary>
        private void SetSelectedItem(BamfMenuItemViewModel Item, bool Durchführen = true)
        {
            // When Durchführen is true, the status is cleared to null instead of being set to
            // another value.
            Item.AbschnittStatus = Durchführen ? null : BamfZulassungsstatus.NichtDurchgefuehrt;
            // Reassigned and evaluated again even when Item already is the selected item, which is
            // how both note actions call this method.
            SelectedItem = Item;
            EvaluateSelectedItem();
        }

        /// <summary>A venue of the order as a change of the course location from its start on.</summary>
        private KursortÄnderung GetKursortänderungenKursortÄnderung(AuftraegeDurchführungsorte Ort) => new KursortÄnderung()
        {
            gueltigAb = Ort.Gültigkeitszeitraum.Von.GetValueOrDefault(),
            kursort = new KursortIdentifikation() { kennung = Kursortkennungen[Ort.StandortID].Split('\u001E')[0].Trim() }
        };
    }
}
