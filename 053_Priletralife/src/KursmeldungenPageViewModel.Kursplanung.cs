/*
 * Builds the course planning report (Kursplanung) for the BAMF InGe format from the loaded order.
 * It draws on the order's sections, teaching times, interruptions and registered participants, all
 * read from the view model's shared state. Problems found along the way become error, warning or
 * info notes in Notes, most with a link to the screen where the data can be corrected. Most checks
 * only add a note and leave the affected field unset or partly filled. Two date rules instead
 * return the partly built plan at once. Interruption reasons are turned into code list values by
 * keyword matching.
 */
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using static Priletra.life.Resources.Strings;
using Priletra.life.Types.Enums;
using Priletra.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace Priletra.life;
public partial class KursmeldungenPageViewModel : NavigationViewModelBase
{
    /// <summary>The order's events of one kind (interruptions, excursions, ...), as loaded with the order.</summary>
    private IEnumerable<AuftraegeUnterbrechungen> GetUnterbrechungen(Raldero.Types.Enums.UnterbrechungType Type)
        => Auftrag.Unterbrechungen.Where(x => x.Type == (int)Type);

    /// <summary>
    /// Writes the code into newU and hands back that same instance. The matching uses
    /// case-sensitive Contains, so Grund must arrive lowercased, as the interruption loop below
    /// does. A capitalized "Ferien" would otherwise fall through to Sonstige.
    /// </summary>
    private static Raldero.bamf.inge.Data.Kursunterbrechung CorrectGrundCodeliste805(Raldero.bamf.inge.Data.Kursunterbrechung newU, string Grund)
    {
        // An empty or whitespace-only reason falls back to "Sonstige".
        if (string.IsNullOrWhiteSpace(Grund))
        {
            newU.grund = Raldero.bamf.inge.BamfKursunterbrechungsgründe.Sonstige.ToNumString();
        }
        else
        {
            // The first matching keyword group wins. A reason like "urlaub wegen krankheit"
            // becomes Ferien, not ErkrankungKursleiter, so reordering these branches changes the codes that
            // are sent.
            if (Grund.Contains("ferien") || Grund.Contains("urlaub"))
                newU.grund = Raldero.bamf.inge.BamfKursunterbrechungsgründe.Ferien.ToNumString();
            else if (Grund.Contains("krank"))
                newU.grund = Raldero.bamf.inge.BamfKursunterbrechungsgründe.ErkrankungKursleiter.ToNumString();
            else if (Grund.Contains("feiertag") || Grund.Contains("brückentag") || Grund.Contains("oster") || Grund.Contains("karfreitag") || Grund.Contains("himmelfahrt") || Grund.Contains("heilige"))
                newU.grund = Raldero.bamf.inge.BamfKursunterbrechungsgründe.Feiertage.ToNumString();
            else
                newU.grund = Raldero.bamf.inge.BamfKursunterbrechungsgründe.Sonstige.ToNumString();
        }

        return newU;
    }
    /// <summary>
    /// Fills the plan in a fixed order: general data, then the planning rules and participants.
    /// Most validation problems are reported through Notes rather than exceptions. The returned
    /// object may therefore be incomplete, and Notes is where the reason shows.
    /// </summary>
    private Raldero.bamf.inge.Data.Kursplanung CreateKursplanDaten()
    {
        // The test setting moves both the Geringliteralisiertenkurs start cutoff and the
        // Zweitschriftlernerkurs cutoff to an earlier month.
        var useTest = App.ClientDbSettings.EnableBamfTestEnvironment;
        var newKursplaung = new Raldero.bamf.inge.Data.Kursplanung
        {
            allgemein = new Raldero.bamf.inge.Data.KursGesamt
            {
                kursart = Auftrag.InGeDaten.Kursart.ToString(),
                traeger = new()
                {
                    kennung = Trägerkennung,
                }
            },
            verlauf = new Raldero.bamf.inge.Data.KursVerlauf()
        };

        // Same reference as newKursplaung, so verlauf.verlauf and verlauf1 below all point to the
        // one KursVerlauf created above.
        var verlauf = newKursplaung;

        // Last second of the current server day: the date, plus one day, minus one second. A
        // server time of 14:30 gives today 23:59:59.
        var ketzterSchlusstageDesJahres = App.MainWindow.ViewModel.ActualServerDateTime.Date.AddDays(1).AddSeconds(-1);

        var Kursart = (Raldero.bamf.inge.BamfKursarten)Auftrag.InGeDaten.Kursart.Value;
        var dateAuftrag_nach_2025 = new DateTime(2025, useTest ? 2 : 5, 1);
        if (Kursart is Raldero.bamf.inge.BamfKursarten.Geringliteralisiertenkurs or Raldero.bamf.inge.BamfKursarten.WiederholerkursGeringliteralisiert)
        {
            var karezne = dateAuftrag_nach_2025.AddDays(14);

            // Blocks if the course starts less than 14 days after the cutoff, or if today is still
            // before the cutoff. A missing start date makes the first comparison false, so only
            // the second condition applies then.
            if (Auftrag.Zeitraum.Von < karezne || ketzterSchlusstageDesJahres < dateAuftrag_nach_2025)
            {
                Notes.Add(KursNoteTypes.Error, "Hinweis zum Geringliteralisiertenkurs", $"Für den Geringliteralisiertenkurs ist die Meldung der Kursplanung ab dem {dateAuftrag_nach_2025.ToShortDateString()} mit Kursbeginn ab dem {karezne.ToShortDateString()} zugelassen. Korrigieren Sie den Durchführungszeitraum des Kurses und die der Kursabschnitte entsprechend.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                // Early exit, so max participants, sections, teaching times and everything after
                // stay unset.
                return newKursplaung;
            }
        }
        var verlauf1 = verlauf.verlauf;
        if ((Auftrag.AnzahlTnMax ?? 0) == 0)
        {
            // Only a note. Processing continues and the value 0 is still written below.
            Notes.Add(KursNoteTypes.Error, "Tn-Zahl fehlt", "Der Eintrag zur maximalen Tn-Zahl fehlt bei diesem Kurs oder ist gleich 0.<br />Geben Sie die maximale Anzahl an Tn, die in diesem Kurs möglich sind, im Programmbereich AUFTRAG&rarr;Auftragsstammdaten&rarr;Teilnehmerzahlen ein.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
        }
        // Math.Round uses round-half-to-even by default, so 12.5 becomes 12 and 13.5 becomes 14.
        verlauf1.maximaleAnzahlTN = (int)Math.Round(Auftrag.AnzahlTnMax ?? 0);
        verlauf.verlauf.kursort = new()
        {
            kennung = Kursortkennung,
        };

        var enhancedProperties = AufträgeManager.GetEnhancedProperties(Auftrag);

        verlauf.verlauf.angabeBarrierefreiheit = enhancedProperties.AngabeBarrierefreiheit;
        // A null KiBe value leaves the Specified flag false, so the field counts as not given
        // instead of being sent as false.
        if (enhancedProperties.AngabeKiBe == null)
        {
            verlauf.verlauf.angabeKiBeSpecified = false;
        }
        else
        {
            verlauf.verlauf.angabeKiBeSpecified = true;
            verlauf.verlauf.angabeKiBe = (bool)enhancedProperties.AngabeKiBe;
        }

        // Additional attributes are sent as the numeric enum value in string form. MinVergütung
        // adds only an info note, not an entry.
        var zusatzangaben = new List<string>();
        if (Auftrag.InGeDaten.KompAS)
            zusatzangaben.Add(((int)Raldero.bamf.inge.BamfKursZusatzangaben.KompAS).ToString());
        if (Auftrag.InGeDaten.MinVergütung)
        {
            Notes.Add(KursNoteTypes.Info, "Hinweis zur Mindestvergütung", "Bei diesem Kurs wurde angegeben, dass es sich um einen Kurs mit einer bewilligten Mindestvergütung für Regionen mit begrenztem Teilnehmerpotential handelt.<br />Beachten Sie, dass dieses Merkmal im Rahmen der Kursplanung nicht übermittelt wird, sondern erst mit der Kursbeginnmeldung.", false);
        }
        if (Auftrag.InGeDaten.Vergabe)
            zusatzangaben.Add(((int)Raldero.bamf.inge.BamfKursZusatzangaben.Vergabe).ToString());
        // With no attributes, zusatzangabe keeps its default instead of receiving an empty array.
        if (zusatzangaben.Any())
            newKursplaung.allgemein.zusatzangabe = zusatzangaben.ToArray();

        // Assigns the view model's section array itself, not a copy. The Min and Max calls further
        // down need it to hold at least one section, since they throw on an empty sequence.
        verlauf.verlauf.abschnittPlanung = Abschnitte;

        if (Kursart == Raldero.bamf.inge.BamfKursarten.Zweitschriftlernerkurs)
        {
            var spezial = new[] { Raldero.bamf.inge.BamfKursabschnitte.keine_VerfestigungOralSkills, Raldero.bamf.inge.BamfKursabschnitte.keine_VerfestigungSchriftlkichkeit, Raldero.bamf.inge.BamfKursabschnitte.Intensivwiederholung };
            var joCoStart20190501 = new DateTime(2019, useTest ? 1 : 5, 1);
            foreach (var abschnitt in Abschnitte)
            {
                // int.Parse throws if a section code is not numeric. The first special section
                // that begins before the cutoff ends the method, so teaching times and
                // participants are not filled.
                if (spezial.Contains((Raldero.bamf.inge.BamfKursabschnitte)int.Parse(abschnitt.kursabschnitt)) && abschnitt.beginn < joCoStart20190501)
                {
                    Notes.Add(KursNoteTypes.Error,
                        "Zweitschriftlernerkurs mit 9 Abschnitten",
                        $"Bei Zweitschriftlernerkursen ist die Meldung der Spezialkursabschnitte erst mit einem Abschnittsbeginndatum ab dem {joCoStart20190501.ToShortDateString()} zugelassen. " +
                        $"Korrigieren Sie die Durchführungszeiträume der Abschnitte oder entfernen Sie die Spezialkursabschnitte, sofern diese nicht durchgeführt " +
                        $"werden sollen (nur bei Kursen, die vor dem {joCoStart20190501.ToShortDateString()} beginnen).",
                        false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                    return newKursplaung;
                }
            }
        }

        var urterrichtszeiten = new List<Raldero.bamf.inge.Data.Unterrichtszeit>();
        // Entries missing start, end or hour count are silently skipped and never reach the
        // report.
        foreach (var unterrichtszeit in Auftrag.InGeDaten.Unterrichtszeiten.Where(x => x.Unterrichtszeit.Von is not null && x.Unterrichtszeit.Bis != null && x.Stundenzahl != null).ToArray())
        {
            // The stored weekday is shifted by one for the report, so 0 is sent as "1". Times are
            // formatted with the current culture's short time pattern.
            var utz = new Raldero.bamf.inge.Data.Unterrichtszeit
            {
                wochentag = (unterrichtszeit.Wochentag + 1).ToString(),
                von = ((DateTime)unterrichtszeit.Unterrichtszeit.Von).ToShortTimeString(),
                bis = ((DateTime)unterrichtszeit.Unterrichtszeit.Bis).ToShortTimeString(),
                stundenzahl = (int)unterrichtszeit.Stundenzahl
            };
            // A break is sent only when both its start and end are set. A half-filled break is
            // dropped without a note.
            if (unterrichtszeit.Pausenzeit.Von is not null && unterrichtszeit.Pausenzeit.Bis is not null) {
                utz.pauseVon = ((DateTime)unterrichtszeit.Pausenzeit.Von).ToShortTimeString();
                utz.pauseBis = ((DateTime)unterrichtszeit.Pausenzeit.Bis).ToShortTimeString();
            }
            urterrichtszeiten.Add(utz);
        }
        // With no usable teaching times, only an error note is added and unterrichtszeiten stays
        // unset.
        if (urterrichtszeiten.Count == 0) {
            Notes.Add(KursNoteTypes.Error, "Fehlende Unterrichtszeiten", "Es wurden keine Unterrichtszeiten festgelegt.<br />Geben Sie die Unterrichtszeiten in den Integrationskursdaten zu diesem Auftrag ein.", false, "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.example/BAMF_Auftragseinstellungen/m{Identity.IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten");
        } else {
            verlauf.verlauf.unterrichtszeiten = urterrichtszeiten.ToArray();
        }

        // Both bounds are cut to midnight. An interruption ending on the last section's end day
        // but with a time after midnight therefore counts as later than the course end.
        var startDatestart = verlauf.verlauf.abschnittPlanung.Min(x => x.beginn).Date;
        var endDatestart = verlauf.verlauf.abschnittPlanung.Max(x => x.ende).Date;

        var EreignisseReferenceDate = AktufenveRixbschnitt?.beginn ?? Auftrag.Zeitraum.Von ?? DateTime.Now;
        // Without a stored course form, Präsenz is sent, as its numeric code in string form.
        verlauf.verlauf.angabeKursform = (Auftrag.InGeDaten.Kursausprägung ?? (int)Raldero.bamf.inge.BamfKursausprägungen.Präsenz).ToString();

        var unterBrechuneten = new List<Raldero.bamf.inge.Data.Kursunterbrechung>();
        // Only interruptions of the plain Unterbrechung type that have an end date are taken.
        // Open-ended ones are left out.
        foreach (var abschnitte1 in GetUnterbrechungen(Raldero.Types.Enums.UnterbrechungType.Unterbrechung).Where(x => x.Zeitraum.Bis != null).ToArray())
        {
            var newU = new Raldero.bamf.inge.Data.Kursunterbrechung
            {
                von = (DateTime)abschnitte1.Zeitraum.Von,
                bis = (DateTime)abschnitte1.Zeitraum.Bis
            };
            // Each failed check uses break, not continue. The first faulty interruption stops the
            // loop, and all later ones are dropped, even valid ones, while those collected earlier
            // are still sent.
            if (newU.von > newU.bis)
            {
                Notes.Add(KursNoteTypes.Error, "Fehlerhafte Unterbrechung(en)",
                    "Es wurde mindestens eine Unterbrechung festgelegt, bei denen das Ende vor dem Beginn liegt.<br />Korrigieren Sie die Unterbrechungen in den Stammdaten zu diesem Auftrag.",
                    false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                break;
            }

            if (newU.von < startDatestart)
            {
                Notes.Add(KursNoteTypes.Error, "Fehlerhafte Unterbrechung(en)",
                    $"Es wurde mindestens eine Unterbrechung festgelegt, bei der das Beginn-Datum vor dem Beginn des ersten Kursabschnitts liegt.<br />Korrigieren Sie die Unterbrechungen in den Stammdaten zu diesem Auftrag.",
                    false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                break;
            }

            if (newU.bis > endDatestart)
            {
                Notes.Add(KursNoteTypes.Error, "Fehlerhafte Unterbrechung(en)",
                    "Es wurde mindestens eine Unterbrechung festgelegt, bei der das Ende-Datum nach dem Ende des letzten Kursabschnitts liegt.<br />Korrigieren Sie die Unterbrechungen in den Stammdaten zu diesem Auftrag.",
                    false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                break;
            }

            // A null reason becomes an empty string and so maps to Sonstige. Lowercasing is what
            // makes the keyword matching work.
            newU = CorrectGrundCodeliste805(newU, (abschnitte1.Grund ?? string.Empty).ToLower());

            unterBrechuneten.Add(newU);
        }
        // Always assigned, even as an empty array when nothing passed.
        verlauf.verlauf.unterbrechungen = unterBrechuneten.ToArray();

        // The school holidays flag is marked as given only when the order has a value. Otherwise
        // it stays unspecified.
        if (Auftrag.Schulferien is not null)
        {
            verlauf.verlauf.unterbrechungInSchulferien = (bool)Auftrag.Schulferien;
            verlauf.verlauf.unterbrechungInSchulferienSpecified = true;
        }

        var tns = new List<Raldero.bamf.inge.Data.TeilnehmerIdentifikation>();
        // Only participants flagged for registration are reported.
        foreach (var tn in Teilnehmer.Where(x => x.Anmelden).ToArray())
        {
            var strings = new Raldero.bamf.inge.Data.TeilnehmerIdentifikation
            {
                Aktenzeichen = tn.Aktenzeichen
            };
            // A missing file number adds an error, but the participant is still added with an
            // empty Aktenzeichen.
            if (string.IsNullOrEmpty(strings.Aktenzeichen))
                Notes.Add(KursNoteTypes.Error, "Fehlendes Aktenzeichen",
                    $"Beim Tn {tn.TnV?.Teilnehmer?.Name.ToString(NameType.NameFormat.NachnameVorname)} fehlt das BAMF-Aktenzeichen. Geben Sie das Aktenzeichen in die Stammdaten des Tn als Referenznummer vom Typ \"BAMF-Aktenzeichen\" ein.",
                    false, "Tn-Stammdaten öffnen", MainCommands.NavigateLinkCommand, PersonNavLink(tn.Tn.ID));
            if (tn.TnV?.Teilnehmer?.Geburtsdatum == null)
            {
                // If the name cannot be resolved, the file number is shown instead. The
                // participant is still added, just without a birth date.
                Notes.Add(KursNoteTypes.Error, "Fehlendes Geburtsdatum",
                    $"Beim Tn {tn.TnV?.Teilnehmer?.Name.ToString(NameType.NameFormat.NachnameVorname) ?? strings.Aktenzeichen} fehlt das Geburtsdatum. Geben Sie das Geburtsdatum in die Stammdaten des Tn ein.",
                    false, "Tn-Stammdaten öffnen", MainCommands.NavigateLinkCommand, PersonNavLink(tn.Tn.ID));
            }
            else
            {
                strings.Geburtsdatum = tn.TnV.Teilnehmer.Geburtsdatum.Value.ToShortDateString();
            }
            tns.Add(strings);
        }
        // With a stored maximum of 0, any registered participant also triggers this error, in
        // addition to the missing-maximum note.
        if (tns.Count > verlauf.verlauf.maximaleAnzahlTN)
            Notes.Add(KursNoteTypes.Error, "Fehlerhafte Tn-Zahl",
                $"Die Tn-Anzahl ({tns.Count}) übersteigt die Angabe zur maximalen Tn-Zahl ({verlauf.verlauf.maximaleAnzahlTN}) in den Auftragsstammdaten. Korrigieren Sie die maximale Anzahl oder entfernen Sie Tn aus diesem Kurs.",
                false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
        // These are warnings only. Because of the else-if, at most one of the two minimum-count
        // warnings can appear.
        if (tns.Count < 10 && KursartenMin10Tn.Contains(Kursart))
        {
            Notes.Add(KursNoteTypes.Warning, "Zu wenige geförderte Tn",
                $"Die Tn-Anzahl ({tns.Count}) unterschreitet die Mindest-Tn-Zahl (10) bei der aktuellen Kursart.",
                false, "Tn-Liste öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.example/Teilnehmer/m{Identity.IdentityManager.ClientId}/a{Auftrag.ID}?titel=Teilnehmer%c3%bcbersicht&param1i=6&param2b=True");
        }
        else if (tns.Count < ÄnderungsfristTage && KursartenMin14Tn.Contains(Kursart))
        {
            Notes.Add(KursNoteTypes.Warning, "Zu wenige geförderte Tn",
                $"Die Tn-Anzahl ({tns.Count}) unterschreitet die Mindest-Tn-Zahl (14) bei der aktuellen Kursart.",
                false, "Tn-Liste öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.example/Teilnehmer/m{Identity.IdentityManager.ClientId}/a{Auftrag.ID}?titel=Teilnehmer%c3%bcbersicht&param1i=6&param2b=True");
        }
        // With no registered participants, the teilnehmer field stays unset rather than holding an
        // empty array.
        if (tns.Count > 0)
            verlauf.verlauf.teilnehmer = tns.ToArray();

        return newKursplaung;
    }
}
