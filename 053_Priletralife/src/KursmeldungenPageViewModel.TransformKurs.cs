/*
 * Builds the guidance notes for the course-reporting page from the order's integration-course data
 * and the selected menu item. TransformKurs first calls EvaluateAbschnitte. When a course type is
 * set, it reads the admitted sections from the attribute on the BamfKursarten member and, for
 * section reports, checks the order of sections. It then branches on whether the selected menu
 * item has a section and on that item's action. Each branch fills view-model state such as
 * Teilnehmer, Kursplanung or Kursabschnittsbeginn and adds entries to Notes. Many entries carry
 * actions that either send a message via KursmeldungenPage.BamfMessageCommand with a message key,
 * or set SelectedItem to another menu item. Several branches read Notes.HasErrorItems, so notes
 * added earlier, including any from ValidateAccessibility, change which note follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using seltania.controlsWPF.ValueConverter;
using Raldero.bamf.inge;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.Identity;

namespace Priletra.life;

public partial class KursmeldungenPageViewModel
{
    /// <summary>
    /// Works on the current Auftrag and SelectedItem and writes its results into properties and
    /// Notes; it returns nothing. The shown code never clears Notes, so it only adds entries. When
    /// the order has no course type, the only thing it adds is the error note at the end.
    /// </summary>
    private void TransformKurs()
    {
        // Runs before everything else, because the rest reads Abschnitte and the section-stage
        // properties; any state it sets is in place before those reads.
        EvaluateAbschnitte();

        // A null course type skips the whole body and goes to the final else branch, which adds
        // the "no integration course" error with a link to the course settings.
        var ka = Auftrag.InGeDaten.Kursart;
        if (ka != null)
        {
            // Assigned and read only inside the non-Kursmeldung branch, so it needs no default.
            bool warnungVorherigerAbschnitt;

            // The section-order checks run only for section reports; a course report goes straight
            // to the Abschnitte handling below.
            if (!IsKursmeldung)
            {
                ka = Auftrag.InGeDaten.Kursart.Value;
                Kursart = (BamfKursarten)ka;
                // Reads the ZugelasseneKursabschnitteAttribute declared on the enum field named by
                // Kursart. Zulassung then answers which sections this course type admits, which
                // section follows another and which is last. Indexing [0] requires Kursart to be a
                // declared member that carries this attribute; otherwise GetField or the index
                // throws.
                Zulassung = (ZugelasseneKursabschnitteAttribute)typeof(BamfKursarten).GetField(Kursart.ToString()).GetCustomAttributes(typeof(ZugelasseneKursabschnitteAttribute), false)[0];

                // True only when a previous stage exists and its status equals -2. A missing
                // previous stage yields null, which compares as false.
                warnungVorherigerAbschnitt = VorherigeAbschnittsstufe?.BamfZulassungsstatus == -2;

                // ka is reused here as a nullable int. It is null only when there is no current
                // section, which is what leaves AktufenveRixbschnittArt null.
                ka = AktuelleAbschnittsstufe?.IntKAbschnitt.GetValueOrDefault();
                AktufenveRixbschnittArt = ka != null ? (BamfKursabschnitte)ka.GetValueOrDefault() : null;

                // Same pattern as for the current stage. An existing stage whose IntKAbschnitt is
                // null becomes 0 through GetValueOrDefault and is cast to the enum value 0, not to
                // null.
                ka = VorherigeAbschnittsstufe?.IntKAbschnitt.GetValueOrDefault();
                VorherigerAbschnittArt = ka != null ? (BamfKursabschnitte)ka.GetValueOrDefault() : null;

                // Section types of all previous stages. The array is null when
                // VorherigeAbschnittsstufen is null, and stages without a section code add the
                // enum value 0.
                VorherigerAbschnittArten = VorherigeAbschnittsstufen?.Select(x => (BamfKursabschnitte)x.IntKAbschnitt.GetValueOrDefault()).ToArray();
                if (VorherigerAbschnittArt != null)
                {
                    // The expected section is the successor of the previous one according to
                    // Zulassung. Without a previous section the property is not assigned here, so
                    // it keeps whatever value it already held.
                    ErwarteterAbschnittArt = Zulassung.GetNächsterKursabschnitt(VorherigerAbschnittArt.Value);
                }

                string aktAbschnitt = null;
                if (AktufenveRixbschnittArt != null)
                {
                    // Display names come from the enum's display attribute and are used only
                    // inside the warning texts below. They stay null when the matching section is
                    // missing.
                    aktAbschnitt = EnumToDisplayAttributeConverter.Instance.Convert(AktufenveRixbschnittArt.Value).Name;
                }

                string vorAbschnitt = null;
                if (VorherigerAbschnittArt != null)
                {
                    vorAbschnitt = EnumToDisplayAttributeConverter.Instance.Convert(VorherigerAbschnittArt.Value).Name;
                }

                // Both stay empty unless one of the order branches below fills them; an empty
                // emOut means no warning is added at the end.
                string emOut = string.Empty, titelOut = string.Empty;

                // Order checks run only for a section report with a known current section, and
                // only while the selected action is KursabschnittNew.
                if (IsAbschnittsmeldung && AktufenveRixbschnittArt != null && SelectedItem.Action == BamfActionTypes.KursabschnittNew)
                {
                    // First case: the previous sections already reach the last admitted section,
                    // and the current section is not admitted for this course type at all. This is
                    // added as an error with a link to the order master data, not as a warning.
                    if (Zulassung.IstLetzterKursabschnitt(VorherigerAbschnittArten) && !Zulassung.IstKursabschnittEnthalten(AktufenveRixbschnittArt.Value))
                    {
                        Notes.Add(KursNoteTypes.Error, "Unzulässige Kursabschnitte", @"Für diese Kursart wurden unzulässige Kursabschnitte gespeichert. Das kann passieren, wenn die Kursart nachträglich geändert, jedoch die Kursabschnitte nicht korrigiert worden. Diese müssen zuerst korrigert werden.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                    }
                    else if (AktufenveRixbschnittArt != ErwarteterAbschnittArt && VorherigerAbschnittArten.Contains(AktufenveRixbschnittArt.Value))
                    {
                        // Second case: the current section differs from the expected one but
                        // already appears among the previous sections, so a section is being
                        // reported again. Example: previous sections A and B, expected C, current
                        // A gives this repeat warning.
                        string erwartet;
                        // When the previous sections already end the sequence, there is no next
                        // section, so the text says none instead of converting
                        // ErwarteterAbschnittArt.
                        if (!Zulassung.IstLetzterKursabschnitt(VorherigerAbschnittArten))
                        {
                            erwartet = EnumToDisplayAttributeConverter.Instance.Convert(ErwarteterAbschnittArt.Value).Name;
                        }
                        else
                        {
                            erwartet = "kein weiterer Abschnitt";
                        }

                        // The texts carry HTML line breaks and bold or underline tags, so they go
                        // into Notes as markup rather than plain text.
                        emOut = $"Die Beginnmeldungen für die einzelnen Kursabschnitte müssen chronologisch an das BAMF gemeldet werden. Mit der jetzt beabsichtigten Meldung soll mindestens ein bereits durchgeführter Kursabschnitt erneut übermittelt werden.<br/>Diese Beginnmeldung betrifft den Kursabschnitt \"<b>{aktAbschnitt}</b>\", erwartet wird jedoch der \"<b>{erwartet}</b>\".<br/>Dies ist nur zulässig, wenn bei der Durchführung des Kurses einzelne Kursabschnitte komplett wiederholt wurden.<br />Senden Sie diese Meldung nur, wenn dieser Kursabschnitt <u>tatsächlich wiederholt</u> wird.";
                        titelOut = "Wiederholung eines Kursabschnitts";
                    }
                    else if (ErwarteterAbschnittArt == null)
                    {
                        // Third case: ErwarteterAbschnittArt is null, so Zulassung named no
                        // successor. It also matches when the property was not assigned above and
                        // was already null; vorAbschnitt can then be null inside the text.
                        emOut = $"Die Beginnmeldungen für die einzelnen Kursabschnitte müssen chronologisch an das BAMF gemeldet werden.<br/>Der vorherige Kursabschnitt war der <b>\"{vorAbschnitt}\"</b>, erwartet wird <b>kein weiterer Abschnitt</b>, angemeldet wird jedoch der <b>\"{aktAbschnitt}\"</b><br/>Dies ist normalerweise nicht zulässig. Senden Sie diese Meldung nur, wenn der neue Kursabschnitt tatsächlich gemeldet werden soll.";
                        titelOut = "Unerwarteter Kursabschnitt";
                    }
                    else if (AktufenveRixbschnittArt != ErwarteterAbschnittArt || warnungVorherigerAbschnitt)
                    {
                        // Fourth case: a skipped section, either because the current section
                        // differs from the expected one or because the previous stage has status
                        // -2. ErwarteterAbschnittArt cannot be null here, because the branch
                        // before caught that case.
                        var erwartet = EnumToDisplayAttributeConverter.Instance.Convert(ErwarteterAbschnittArt.Value).Name;
                        // With the -2 flag, the text names the previous section as skipped;
                        // otherwise it compares the previous, expected and actual sections.
                        emOut = warnungVorherigerAbschnitt
                            ? $"Die Beginnmeldungen für die einzelnen Kursabschnitte müssen chronologisch an das BAMF gemeldet werden.<br/>Der vorherige Kursabschnitt <b>\"{vorAbschnitt}\"</b> wird übersprungen, und der Abschnitt <b>\"{aktAbschnitt}\"</b> wird angemeldet.<br/>Dies ist nur zulässig, wenn bei der Durchführung des Kurses einzelne Kursabschnitte <u>komplett übersprungen</u> wurden.<br/>Senden Sie diese Meldung nur, wenn der/die fehlende/n Kursabschnitt/e tatsächlich nicht stattgefunden hat/haben."
                            : $"Die Beginnmeldungen für die einzelnen Kursabschnitte müssen chronologisch an das BAMF gemeldet werden.<br/>Der vorherige Kursabschnitt war der <b>\"{vorAbschnitt}\",</b>erwartet wird der <b>\"{erwartet}\"</b>, angemeldet wird jedoch der <b>\"{aktAbschnitt}\"</b><br/>Dies ist nur zulässig, wenn bei der Durchführung des Kurses einzelne Kursabschnitte <u>komplett übersprungen</u> wurden.<br/>Senden Sie diese Meldung nur, wenn der/die fehlende/n Kursabschnitt/e tatsächlich nicht stattgefunden hat/haben.";
                        titelOut = "Auslassung von Kursabschnitten";
                    }

                    // The warning is added only when the selected item's section is the current
                    // stage. The error from the first case does not pass through this check.
                    if (SelectedItem.Abschnitt == AktuelleAbschnittsstufe && !string.IsNullOrEmpty(emOut))
                    {
                        Notes.Add(KursNoteTypes.Warning, titelOut, emOut, false);
                    }
                }
            }

            // With no sections, nothing below runs and the method ends without adding a note of
            // its own.
            if (Abschnitte.Any())
            {
                // A future-section item while AktufenveRixbschnitt is null gets planning actions
                // here and returns before any plan or section branch.
                if (SelectedItem.Action == BamfActionTypes.KursabschnittFuture && AktufenveRixbschnitt == null)
                {
                    // The first action's label and target depend on the order status:
                    // ErforderlicheAktualisierung leads to the KursplanUpdate item, any other
                    // status to KursplanNew. The lambda reads the status again when the command
                    // runs. If no item has that action, FirstOrDefault sets SelectedItem to null.
                    var aktionen = new List<KursNotesAction>(new[] { new KursNotesAction("Zu Kursplan " + (Auftrag.InGeDaten.BamfZulassungsstatus == (int)BamfZulassungsstatus.ErforderlicheAktualisierung ? "aktualisieren" : "melden"),
                        new RelayCommand("KursNotesAction4", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == (Auftrag.InGeDaten.BamfZulassungsstatus == (int)BamfZulassungsstatus.ErforderlicheAktualisierung ? BamfActionTypes.KursplanUpdate : BamfActionTypes.KursplanNew))), null, null) });
                    // Cancelling the plan is offered only under the same
                    // ErforderlicheAktualisierung status that chose the update label above.
                    if (Auftrag.InGeDaten.BamfZulassungsstatus == (int)BamfZulassungsstatus.ErforderlicheAktualisierung)
                    {
                        aktionen.Add(new KursNotesAction("Kursplan stornieren", KursmeldungenPage.BamfMessageCommand, "KURSSTORNO", Parent));
                    }
                    // With a start date, the note is informational and shows that date. Without
                    // one, the note becomes an error and gains a link to the order master data.
                    if (Auftrag.Zeitraum.Von is { } vonZeitraum)
                    {
                        // Called before Notes.Add, so any notes it adds appear ahead of this one.
                        ValidateAccessibility(vonZeitraum);

                        Notes.Add(KursNoteTypes.Info,
                            "Kursbeginn abwarten",
                            "Dieser Kurs startet am " + vonZeitraum.ToShortDateString() + ". Die Kursbeginnmeldung ist erst ab diesem Tag möglich. Bis dahin ist ausschließlich die Kursplanung durchzuführen. Beachten Sie dabei, dass auch die Tn im Rahmen der Planung zu melden sind.", false,
                            aktionen);
                    }
                    else
                    {
                        aktionen.Add(new KursNotesAction("Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink, null));

                        Notes.Add(KursNoteTypes.Error, "Kursbeginn abwarten", "Das Kursbeginndatum ist bisher nicht erfasst worden. Die Kursbeginnmeldung ist erst ab dem Kursbeginn möglich. Bis dahin ist ausschließlich die Kursplanung durchzuführen. Beachten Sie dabei, dass auch die Tn im Rahmen der Planung zu melden sind.", false,
                        aktionen);
                    }
                    // Returning here keeps the plan branch and the section block below from
                    // running.
                    return;
                }

                // Items without a section are handled through the KursplanNew and KursplanUpdate
                // cases; the braced block after this if handles items bound to a section.
                if (SelectedItem.Abschnitt == null)
                {
                    // Only participants with status Unbekannt or Kursberechtigt enter the plan;
                    // others in TeilnehmerGesamt are left out.
                    Teilnehmer = TeilnehmerGesamt.Where(x => x.TnStatus is Teilnahmestatus.Unbekannt or Teilnahmestatus.Kursberechtigt).ToArray();
                    // Rebuilt on every call for a section-less item, whichever action follows.
                    Kursplanung = CreateKursplanDaten();

                    switch (SelectedItem.Action)
                    {
                        case BamfActionTypes.KursplanNew:
                            // Without a start date, the accessibility check is skipped.
                            if (Auftrag.Zeitraum.Von is { } vonPlan)
                            {
                                ValidateAccessibility(vonPlan);
                            }

                            // Once the course is admitted, planning is closed: an InfoError note
                            // is added and the rest of this case is skipped.
                            if (IstZugelassen(Auftrag.InGeDaten.BamfZulassungsstatus))
                            {
                                Notes.Add(KursNoteTypes.InfoError,
                                    "Kurs bereits zugelassen",
                                    "Der Beginn dieses Kurses wurde erfolgreich gemeldet. Eine Änderung am Kurs ist nicht erforderlich und nicht mehr möglich.", false);
                                break;
                            }

                            // Plan already sent: offers the plan update, the start report and
                            // cancellation. The sentence about the start report is added to the
                            // text only for a course report; for a section report it is empty.
                            if (Auftrag.InGeDaten.BamfZulassungsstatus == (int)BamfZulassungsstatus.ErforderlicheAktualisierung)
                            {
                                Notes.Add(KursNoteTypes.Info,
                                    "Kursplanung erfolgreich gesendet",
                                    "Die Planung zu diesem Kurs wurde erfolgreich gemeldet. " + (IsKursmeldung ? "Sie können den Kursplan aktualisieren oder den Kursbeginn melden, sobald der Kurs tatsächlich begonnen hat." : ""), false,
                                    new[] {
                                        new KursNotesAction("Zu Kursplan aktualisieren",
                                            new RelayCommand("KursNotesAction3", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursplanUpdate)), null, null),
                                        new KursNotesAction("Zu Kursbeginn melden",
                                            new RelayCommand("KursNotesAction5", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursabschnittNew)), null, null),
                                        new KursNotesAction("Kursplan stornieren", KursmeldungenPage.BamfMessageCommand, "KURSSTORNO", Parent) });
                                break;
                            }

                            // Notes.HasErrorItems decides between this warning, which has a send
                            // action with key KURSPLANUNG, and the same warning without an action
                            // further down.
                            if (!Notes.HasErrorItems)
                            {
                                Notes.Add(KursNoteTypes.Warning,
                                    "Kursplanung erforderlich",
                                    "Die Planung zu diesem Kurs wurde noch nicht gemeldet. Erfassen Sie alle erforderlich Daten und melden Sie den Kursplan.", false,
                                    "Kursplan melden", KursmeldungenPage.BamfMessageCommand, "KURSPLANUNG", Parent);
                                break;
                            }

                            Notes.Add(KursNoteTypes.Warning,
                                "Kursplanung erforderlich",
                                "Die Planung zu diesem Kurs wurde noch nicht gemeldet. Beheben Sie die bestehenden Probleme. Anschließend können Sie den Kursplan melden.", false);
                            break;

                        // Three outcomes by order status: admitted gives a closed note,
                        // ErforderlicheAktualisierung gives the update actions, and any other
                        // status points back to entering the plan.
                        case BamfActionTypes.KursplanUpdate:
                            if (IstZugelassen(Auftrag.InGeDaten.BamfZulassungsstatus))
                            {
                                Notes.Add(KursNoteTypes.InfoError,
                                    "Kurs bereits zugelassen",
                                    "Der Beginn dieses Kurses wurde erfolgreich gemeldet. Eine weitere Kursplanaktualisierung ist nicht erforderlich und möglich.", false);
                                break;
                            }

                            if (Auftrag.InGeDaten.BamfZulassungsstatus == (int)BamfZulassungsstatus.ErforderlicheAktualisierung)
                            {
                                // The cast needs the order to have a start date in this status; a
                                // null Zeitraum.Von throws InvalidOperationException.
                                ValidateAccessibility((DateTime)Auftrag.Zeitraum.Von);

                                Notes.Add(KursNoteTypes.Info,
                                    "Kursplanung erfolgreich gesendet",
                                    "Die Planung zu diesem Kurs wurde erfolgreich gemeldet. Erfassen Sie ggfs. geänderte Daten zum Kurs und aktualisieren Sie dann die Planung.", false,
                                    new[] {
                                        new KursNotesAction("Aktualisierten Kursplan melden", KursmeldungenPage.BamfMessageCommand, "KURSPLANUNG", Parent),
                                        new KursNotesAction("Zu Kursbeginn melden",
                                            new RelayCommand("KursNotesAction5", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursabschnittNew)), null, null),
                                        new KursNotesAction("Kursplan stornieren", KursmeldungenPage.BamfMessageCommand, "KURSSTORNO", Parent)});
                                break;
                            }

                            // Fallback when no plan was sent. Its action jumps to the first menu
                            // item, and its CanExecute always returns true.
                            Notes.Add(KursNoteTypes.Warning,
                                "Kursplan nicht übermittelt",
                                "Die Aktualisierung des Kursplans ist nur möglich und erforderlich, wenn der Kursplan erfasst und an das BAMF übermittelt wurde.", false,
                                "Kursplan erfassen",
                                new RelayCommand("KursNotesAction2", () => SelectedItem = MenuItems.First(), () => true), null);
                            break;
                    }
                    // Without this return, control would go on into the section block that follows
                    // the if.
                    return;
                }
                {
                    // Section participants are those with a non-deleted qualification stage whose
                    // AuftraegeStufenID equals the selected section's ID. A missing ID becomes -1,
                    // which matches only a section whose ID is -1.
                    Teilnehmer = TeilnehmerGesamt.Where(tn => tn.TnV.Qualifizierungsstufen.Any(s => s.AuftraegeStufenID.GetValueOrDefault(-1) == SelectedItem.Abschnitt.ID && !s.TechDaten.Geloescht)).ToArray();

                    // These report objects are rebuilt for the selected section on every call,
                    // whichever action it has.
                    Kursabschnittsbeginn = CreateKursabschnittDaten(IsKursmeldung);
                    KursIdentifikation = new()
                    {
                        kennung = Kurskennung
                    };

                    // The section key pairs the section start, or default(DateTime) when none is
                    // set, with the course key built from Kurskennung.
                    KursabschnittIdentifikation = new()
                    {
                        beginn = SelectedItem.Abschnitt.Zeitraum.Von.GetValueOrDefault(),
                        kurs = KursIdentifikation
                    };
                    // A section counts as ended once its end date is today or earlier; with no end
                    // date it does not. Example: an end date of yesterday gives true, tomorrow
                    // gives false.
                    IsAbschnittEnde = SelectedItem.Abschnitt.Zeitraum.Bis is not null and var toDate && toDate <= DateTime.Now.Date;
                    if (IsAbschnittEnde)
                    {
                        // Update and billing data are built only for ended sections. The
                        // KursabschnittUpdate case likewise adds the billing action only when
                        // IsAbschnittEnde is true.
                        KursabschnittAktualisierung = CreateKursabschnittAktualisierung();
                        AbrechnungAbschnittDaten = CreateAbrechnungAbschnitt();
                    }

                    // The cutoff for electronic section reports depends on whether the client
                    // database enables the test environment. The KursabschnittNew and
                    // KursabschnittUpdate cases compare the section start against it.
                    var useTestEnv = App.ClientDbSettings.EnableBamfTestEnvironment;
                    var ValidFromDate112018 = useTestEnv ? new DateTime(2018, 6, 1) : new DateTime(2018, 11, 1);

                    // One billing action shared by the update, manually closed and completed
                    // cases; it sends the key ABRECHNUNG_KURSABSCHNITT_MELDEN through
                    // BamfMessageCommand.
                    var zusatzaktion = new KursNotesAction("Abrechnungsdaten senden", KursmeldungenPage.BamfMessageCommand, "ABRECHNUNG_KURSABSCHNITT_MELDEN", Parent);

                    switch (SelectedItem.Action)
                    {
                        // The None action adds no note.
                        case BamfActionTypes.None:
                            break;

                        case BamfActionTypes.KursabschnittNew:
                            // Reading Von.Value requires the section to have a start date; null
                            // throws here.
                            ValidateAccessibility(SelectedItem.Abschnitt.Zeitraum.Von.Value);
                            // The labels switch between course and section wording, so one set of
                            // notes serves both kinds of report.
                            var KursOrAbschnittBeginn = IsKursmeldung ? "Kursbeginn" : "Kursabschnittsbeginn";
                            var kurs_Abschnitt = IsKursmeldung ? "Kurs" : "Kursabschnitt";

                            if (!Notes.HasErrorItems)
                            {
                                // Section starts before the cutoff cannot be sent; the note
                                // instead offers to confirm the section manually. Course reports
                                // skip this cutoff check.
                                if (!IsKursmeldung && SelectedItem.Abschnitt.Zeitraum.Von.Value < ValidFromDate112018)
                                {
                                    Notes.Add(KursNoteTypes.Error, KursOrAbschnittBeginn + "-Meldung nicht möglich", $"Eine Meldung über den erfolgten {KursOrAbschnittBeginn} ist erst mit einem Beginndatum ab dem {ValidFromDate112018.ToShortDateString()} verfügbar.", false,
                                        "Kursabschnittsbeginn bestätigen",
                                        new RelayCommand("KursNotesAction6", () =>
                                        {
                                            // After Yes, the section is marked
                                            // ManuellAbgeschlossen and the page is saved;
                                            // RefreshData runs only when SavePage returns true.
                                            if (Msg.Show("BAMF-Schnittstelle", "Kursabschnittsbeginn bestätigen", "Kursabschnittsbeginnmeldungen sind erst ab dem " + ValidFromDate112018.ToShortDateString() + " möglich. Mit dieser Funktion markieren Sie einen Abschnitt als gesendet ohne die Prüfung des BAMF. Dies ist Voraussetzung, um spätere Kursabschnitte nach dem Stichtag senden zu können.<br/><br/>Möchten Sie den Beginn dieses Kursabschnitts bestätigen? ") ==
                                                    MsgResult.Yes)
                                            {
                                                SelectedItem.Abschnitt.BamfZulassungsstatus = (int)BamfZulassungsstatus.ManuellAbgeschlossen;
                                                if (Parent.SavePage(false, false))
                                                {
                                                    Parent.RefreshData();
                                                }
                                            }
                                        }), null);
                                    break;
                                }

                                List<KursNotesAction> aktionen = [];

                                var aktionsanhang = string.Empty;
                                aktionen.Add(new KursNotesAction(KursOrAbschnittBeginn + " melden", KursmeldungenPage.BamfMessageCommand, "KURSBEGINN", Parent));
                                // Announcing an early end is offered only while the section end
                                // lies after today; otherwise the note text explains why that
                                // action is missing. Bis.Value requires an end date.
                                if (SelectedItem.Abschnitt.Zeitraum.Bis.Value > DateTime.Now.Date)
                                {
                                    aktionen.Add(new KursNotesAction("mit Ankündigung eines vorzeitigen Kursendes", KursmeldungenPage.BamfMessageCommand, "KURSBEGINN_VORZEITIGES_ENDE_ANKÜNDIGUNG", Parent));
                                }
                                else
                                {
                                    aktionsanhang = "Ein etwaiges vorzeitiges Kursende kann nur angekündigt werden, wenn es das Ende-Datum dieses Abschnitts in der Zukunft liegt.";
                                }

                                Notes.Add(KursNoteTypes.Warning,
                                    KursOrAbschnittBeginn + " noch nicht übermittelt",
                                    $"Sobald der {kurs_Abschnitt} begonnen hat, sollte eine Meldung hierüber an das BAMF erfolgen. Aktualisieren Sie zuvor ggfs. die Kurs- und Teilnehmerdaten. " + aktionsanhang, false,
                                    aktionen);

                                // Course reports get a second warning that recommends a plan
                                // update right before the start report, with a jump to the
                                // KursplanUpdate item.
                                if (IsKursmeldung)
                                {
                                    Notes.Add(KursNoteTypes.Warning, "Kursplanaktualisierung vor Kursbeginnmeldung empfohlen",
                                        "Um sicherzugehen, dass alle Teilnehmenden auch zu Kursbeginn tatsächlich über eine gültige Teilnahmeberechtigung verfügen, sollte <u>direkt vor der Kursbeginnmeldung</u> eine erneute <u>Kursplanungsaktualisierung</u> erfolgen.", false,
                                        new KursNotesAction[] { new("Zu Kursplan aktualisieren",
                                            new RelayCommand("KursNotesAction7", () => SelectedItem = MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursplanUpdate)), null, null) });
                                }
                            }
                            else
                            {
                                // When error notes exist, the same title is used but without any
                                // send action.
                                Notes.Add(KursNoteTypes.Warning, KursOrAbschnittBeginn + " noch nicht übermittelt",
                                    "Sobald der " + kurs_Abschnitt + " begonnen hat, sollte eine Meldung hierüber an das BAMF erfolgen. Beheben Sie die bestehenden Probleme. Erst dann können Sie die Meldung verschicken.", false);
                            }

                            break;

                        case BamfActionTypes.KursabschnittUpdate:
                            {
                                ValidateAccessibility(SelectedItem.Abschnitt.Zeitraum.Von.Value);
                                List<KursNotesAction> aktionen = [];
                                var aktionsanhang = string.Empty;
                                // Sections that start before the cutoff get only an info note; no
                                // update action is offered.
                                if (SelectedItem.Abschnitt.Zeitraum.Von.Value < ValidFromDate112018)
                                {
                                    Notes.Add(KursNoteTypes.Info, "Aktualisierung nicht möglich", "Kursabschnittsaktualisierungen sind erst mit einem Abschnittsbeginn ab dem " + ValidFromDate112018.ToShortDateString() + " möglich. Änderungen an diesem Abschnitt können deshalb nicht elektronisch gemeldet werden.", false);
                                    break;
                                }

                                // Manually confirmed sections offer resetting the status and
                                // sending billing data instead of an update.
                                if (SelectedItem.Abschnitt.BamfZulassungsstatus == (int)BamfZulassungsstatus.ManuellAbgeschlossen)
                                {
                                    var watchDog = new KursNotesAction("Kursabschnittsbeginn zurücksetzen",
                                        new RelayCommand("KursNotesAction8", () =>
                                        {
                                            if (Msg.Show("BAMF-Schnittstelle", "Kursabschnittsbeginn zurücksetzen", "Mit dieser Funktion markieren Sie einen Abschnitt als nicht gesendet. Dies kann sinnvoll sein, wenn sich der Durchführungszeitraum geändert hat und damit eine Kursabschnittsbeginnmeldung möglich wird.<br/><br/>Möchten Sie den Beginn dieses Kursabschnitts zurücksetzen? ") ==
                                                    MsgResult.Yes)
                                            {
                                                // The reset sets Spezial_KursstuffeUnbekannt, then
                                                // saves and refreshes the same way as the confirm
                                                // action above.
                                                SelectedItem.Abschnitt.BamfZulassungsstatus = (int)BamfZulassungsstatus.Spezial_KursstuffeUnbekannt;
                                                if (Parent.SavePage(false, false))
                                                {
                                                    Parent.RefreshData();
                                                }
                                            }
                                        }), null, null);

                                    Notes.Add(KursNoteTypes.Info, "Kursabschnittsbeginn manuell durchgeführt", "Der Beginn dieses Kursabschnitts wurde manuell durchgeführt. Änderungen an diesem Abschnitt können nicht elektronisch gemeldet werden.", false,
                                        [watchDog, zusatzaktion]);
                                    break;
                                }

                                // Two flags taken from the section status decide which message key
                                // and which extra actions are offered below.
                                var änderungBeginn = SelectedItem.Abschnitt.BamfZulassungsstatus == (int)BamfZulassungsstatus.VorzeitigsEndeAngekündigt;
                                var änderungEnde = SelectedItem.Abschnitt.BamfZulassungsstatus == (int)BamfZulassungsstatus.VorzeitigsEndeGemeldet;
                                // Status -2 sets IsAbschnittAusgelassen and leaves this case
                                // without adding a note; the property keeps that value after the
                                // method returns.
                                IsAbschnittAusgelassen = SelectedItem.Abschnitt.BamfZulassungsstatus == -2;

                                if (IsAbschnittAusgelassen)
                                {
                                    break;
                                }

                                // Example: status VorzeitigsEndeGemeldet gives
                                // KURSBEGINN_VORZEITIGES_ENDE_MELDEN, VorzeitigsEndeAngekündigt
                                // gives the announcement key, and any other status gives
                                // KURSBEGINN.
                                aktionen.Add(new KursNotesAction("Aktualisierten Kursabschnitt melden", KursmeldungenPage.BamfMessageCommand, änderungBeginn ? "KURSBEGINN_VORZEITIGES_ENDE_ANKÜNDIGUNG" : änderungEnde ? "KURSBEGINN_VORZEITIGES_ENDE_MELDEN" : "KURSBEGINN", Parent));
                                if (änderungBeginn)
                                {
                                    aktionen.Add(new KursNotesAction("Ankündigung vorzeitiges Kursende aufheben", KursmeldungenPage.BamfMessageCommand, "KURSBEGINN", Parent));
                                    // An actual early end can be reported only from the last menu
                                    // item, and only once its end date is today or earlier. Each
                                    // blocking reason is appended to the note text instead of an
                                    // action.
                                    if (MenuItems.Last() == SelectedItem)
                                    {
                                        if (SelectedItem.Abschnitt.Zeitraum.Bis.Value <= DateTime.Now.Date)
                                        {
                                            aktionen.Add(new KursNotesAction("Vorzeitiges Kursende melden", KursmeldungenPage.BamfMessageCommand, "KURSBEGINN_VORZEITIGES_ENDE_MELDEN", Parent));
                                        }
                                        else
                                        {
                                            aktionsanhang = "Ein tatsächliches vorzeitiges Kursende kann nur gemeldet werden, wenn Ende-Datum dieses Abschnitts nicht in der Zukunft liegt.";
                                        }
                                    }
                                    else
                                    {
                                        aktionsanhang = "Ein tatsächliches vorzeitiges Kursende kann nur gemeldet werden, wenn kein weiterer Kursabschnitt folgt.";
                                    }
                                }
                                else
                                {
                                    // With an early end already reported, withdrawing it is
                                    // offered only on the last menu item; no hint text is added
                                    // otherwise.
                                    if (änderungEnde)
                                    {
                                        if (MenuItems.Last() == SelectedItem)
                                        {
                                            aktionen.Add(new KursNotesAction("Vorzeitiges Kursende aufheben", KursmeldungenPage.BamfMessageCommand, "KURSBEGINN", Parent));
                                        }
                                    }
                                    else
                                    {
                                        // No early-end status yet: announcing one is offered while
                                        // the end date is after today.
                                        if (SelectedItem.Abschnitt.Zeitraum.Bis.Value > DateTime.Now.Date)
                                        {
                                            aktionen.Add(new KursNotesAction("Vorzeitiges Kursende ankündigen", KursmeldungenPage.BamfMessageCommand, "KURSBEGINN_VORZEITIGES_ENDE_ANKÜNDIGUNG", Parent));
                                        }
                                        else
                                        {
                                            aktionsanhang = "Ein etwaiges vorzeitiges Kursende kann nur angekündigt werden, wenn das Ende-Datum dieses Abschnitts in der Zukunft liegt.";
                                        }
                                    }
                                }

                                // IsAbschnittAusgelassen is always false here, because the true
                                // case already left the switch, so only IsAbschnittEnde decides.
                                if (!IsAbschnittAusgelassen && IsAbschnittEnde)
                                {
                                    aktionen.Add(zusatzaktion);
                                }

                                // The note lists the actions collected above and ends with any
                                // hint text; aktionsanhang stays empty when no hint applies.
                                Notes.Add(KursNoteTypes.Info, "Kursabschnittsbeginn erfolgreich gemeldet", "Der Beginn dieses Kursabschnitts wurde erfolgreich übermittelt. Sie haben noch die Möglichkeit, Änderungen am Kurs durchzuführen und dann eine aktualisierte Meldung zu verschicken. " + aktionsanhang, false,
                                    aktionen);
                            }
                            break;

                        case BamfActionTypes.KursabschnittFuture:
                            var grund = string.Empty;
                            // Reasons are tested in order, and the first match wins: previous
                            // section not admitted, no start date, start date after today. A
                            // missing previous section passes null to IstZugelassen.
                            if (!IstZugelassen(SelectedItem.VorherigerAbschnitt?.BamfZulassungsstatus.GetValueOrDefault()))
                            {
                                grund = "Der vorangegangene Kursabschnitt wurde noch nicht gemeldet.";
                            }
                            else if (SelectedItem.Abschnitt.Zeitraum.Von == null)
                            {
                                grund = "Das Beginndatum dieses Kursabschnitts wurde nicht festgelegt.";
                            }
                            else if (SelectedItem.Abschnitt.Zeitraum.Von.Value > DateTime.Now.Date)
                            {
                                grund = "Das Beginndatum dieses Kursabschnitts liegt in der Zukunft.";
                            }
                            else
                            {
                                // Reached when none of the three named reasons holds.
                                grund = "Der Grund ist nicht näher spezifiziert. Wenden Sie sich ggfs. an den Support.";
                            }
                            Notes.Add(KursNoteTypes.Warning, "Kursabschnittsbeginn kann nicht gemeldet werden", "Der Beginn des Abschnitts \"" + SelectedItem.Abschnitt.Bezeichnung + "\" kann noch nicht gemeldet werden.<br/>" + grund, false);
                            break;

                        case BamfActionTypes.KursabschnittCompleted:
                            // A completed section with status -2 gets no note; any other status
                            // gets an info note that still offers sending billing data.
                            if (SelectedItem.Abschnitt.BamfZulassungsstatus != -2)
                            {
                                Notes.Add(KursNoteTypes.Info, "Kursabschnitt abgeschlossen", "Dieser Kursabschnitt kann nicht mehr gemeldet werden. Er wurde bereits gemeldet und ist nicht mehr der jüngste, gemeldete Kursabschnitt. Wenn es nachträgliche Änderungen gibt, wenden Sie sich direkt an die zuständige Regionalstelle des BAMF. Sie können weiterhin Abrechnungsdaten zum Kursabschnitt übermitteln.", false,
                                    new[] { zusatzaktion });
                            }
                            break;
                    }
                }
                return;
            }
        }
        else
        {
            // Reached only when the order has no course type. The action's link carries
            // IdentityManager.ClientId and the order ID in its path.
            Notes.Add(KursNoteTypes.Error, "Kein Integrationskurs oder keine Kursart", "Zu diesem Kurs wurde wurde keine Integrationskursart festgelegt. Wenn es sich nicht um einen Integrationskurs handelt, sind keine Kursmeldungen möglich und notwendig. Anderenfalls korrigieren Sie die Einstellungen.", false,
                "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten");
        }
    }
}
