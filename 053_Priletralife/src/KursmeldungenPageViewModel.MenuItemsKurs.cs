/*
 * Checks a course order's sections and builds the BAMF menu entries for it. It first adds error
 * notes for sections with incomplete, overlapping or disallowed periods and for start dates that
 * do not fit the course. If any error note is present, only a "Fehlerhinweise" entry is added and
 * the method stops. Otherwise it sets the Kursplan, Kursmeldung and Abschnittsmeldung flags and
 * calls EvaluateAbschnitte. It then adds the two Kursplan entries and one entry per section, in
 * start order, each linked to its neighbouring sections.
 */
using DevExpress.Mvvm;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Auftragsbearbeitung.InGe.ViewModels;
using Raldero.Infrastructure.Attributes;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Priletra.life.Pages;
using seltania.controlsWPF.ValueConverter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public partial class KursmeldungenPageViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Adds to Notes and MenuItems and sets Abschnittsstufen and Abschnitte. Its checks read
        /// Auftrag.Stufen, Auftrag.InGeDaten and Auftrag.Zeitraum.
        /// </summary>
        internal void UpdateMenuItemsKurs()
        {
            // Fehlerhafte Kursabschnitte
            if (Auftrag.Stufen.Any(a => a.IntKAbschnitt.HasValue && !a.Zeitraum.IsValidTimespan))
            {
                // Stages that have a section number but an invalid period are only reported here.
                // The filter below drops them from Abschnittsstufen.
                Notes.Add(KursNoteTypes.Error, "Fehlerhafte Kursabschnitte",
                    "Es sind Kursabschnitte hinterlegt, bei denen der Zeitraum nicht vollständig eingetragen wurde. " +
                    "Für die Kursmeldungen sind alle Abschnitte mit den Durchführungszeiträumen erforderlich. " +
                    "Geben Sie die Abschnitte unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte ein.", true,
                    "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            }

            // Abschnittsstufen is an array of the valid numbered stages, sorted by start. The menu
            // loop later looks up neighbours in this array by index.
            Abschnittsstufen = [.. Auftrag.Stufen.Where(a => a.IntKAbschnitt.HasValue && a.Zeitraum.IsValidTimespan).OrderBy(a => a.Zeitraum.Von)];
            // Builds one Abschnitt per stage with time-stripped begin and end dates. The section
            // number is stored as text, so IntKAbschnitt 3 becomes "3".
            Abschnitte = [.. Abschnittsstufen.Select(x => new Abschnitt { beginn = x.Zeitraum.Von.Value.Date, ende = x.Zeitraum.Bis.Value.Date, kursabschnitt = x.IntKAbschnitt.Value.ToString() })];


            // If every numbered stage had an invalid period, the error above and this one are both
            // added.
            if (!Abschnittsstufen.Any())
            {
                Notes.Add(KursNoteTypes.Error, "Fehlende Kursabschnitte",
                    "Sie haben zum Kurs keine Kursabschnitte von Integrationskursen hinterlegt. " +
                    "Für die Kursmeldungen sind alle Abschnitte mit den Durchführungszeiträumen erforderlich. " +
                    "Geben Sie die Abschnitte unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte ein.", true,
                    "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            }
            else
            {
                // Beginnkursabschnitt muss mit dem Beginn-Abschnitt übereinstimmen
                int? Kursabschnitt = Auftrag.InGeDaten.Kursabschnitt;
                // Needs InGeDaten.Kursart to have a value, because Nullable.Value throws when it
                // is null.
                BamfKursarten Kursart = (BamfKursarten)Auftrag.InGeDaten.Kursart.Value;
                // The check is skipped when no starting section is set. Otherwise the earliest
                // section must carry that number.
                if (Kursabschnitt != null && Abschnittsstufen.First().IntKAbschnitt != Kursabschnitt)
                {
                    Notes.Add(KursNoteTypes.Error, "Inkonsistente Kursdaten",
                        "Der nach dem Durchführungszeitraum erste Kursabschnitt muss auch der Beginnkursabschnitt des Kurses sein. " +
                        "Korrigieren Sie die Abschnitte unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte oder den Beginnkursabschnitt unter AUFTRAG&rarr;Integrationskursdaten.", true,
                        [new("Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink),
                         new("Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand, $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{Identity.IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten")]);
                }

                // Beginnkursabschnitt muss am Kursbeginn starten
                if (Abschnittsstufen.First().Zeitraum.Von.Value.Date != Auftrag.Zeitraum.Von?.Date)
                {
                    // The start dates are compared as dates only. A null course start never equals
                    // the section date, so it lands here. The three checks form an else-if chain
                    // and add at most one note: the course start is checked against the Kursart
                    // only when the dates match.
                    Notes.Add(KursNoteTypes.Error, "Inkonsistente Kursdaten",
                        "Das Beginndatum des nach dem Durchführungszeitraum ersten Kursabschnitts muss auch das Beginndatum des Kurses sein. " +
                        "Korrigieren Sie den Kursbeginn oder die Kursabschnitte unter AUFTRAG&rarr;Auftragsstammdaten.", true,
                        "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);

                }
                else if (!ZugelasseneKursbeginnAttribute.IsValid(Auftrag.Zeitraum.Von?.Date, Kursart, App.ClientDbSettings.EnableBamfTestEnvironment))
                {
                    // The error text comes from GetErrorText for the Kursart. The check honours
                    // the BAMF test-environment setting.
                    Notes.Add(KursNoteTypes.Error, "Kursbeginn unzulässig",
                        $"{ZugelasseneKursbeginnAttribute.GetErrorText(Kursart)}" +
                        "<br/>Korrigieren Sie den Durchführungszeitraum und ggfs. die Module.", true,
                        "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);

                }
                else if (!ZugelasseneKursbeginnAttribute.IsValid(Abschnittsstufen.First().Zeitraum.Von, Kursart, App.ClientDbSettings.EnableBamfTestEnvironment))
                {
                    // Reached only when the course start is allowed. It checks the first section's
                    // full start value against the same Kursart rule.
                    Notes.Add(KursNoteTypes.Error, "Kursabschnittsbeginn unzulässig",
                        $"{ZugelasseneKursbeginnAttribute.GetErrorText(Kursart)}" +
                        "<br/>Korrigieren Sie den Durchführungszeitraum und ggfs. die Module.", true,
                        "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                }

                // Einzelne Abschnitte müssen ausgefüllt sein
                foreach (AuftraegeStufen Abschnitt in Abschnittsstufen)
                {
                    // The numeric section code is cast to the enum. That gives the display name
                    // shown in each message.
                    var AbschnittBezeichnung = (BamfKursabschnitte)Abschnitt.IntKAbschnitt.Value;

                    // Zeitraum muss ausgefüllt sein
                    if (!Abschnitt.Zeitraum.Von.HasValue || !Abschnitt.Zeitraum.Bis.HasValue)
                    {
                        Notes.Add(KursNoteTypes.Error, "Fehlerhafter Kursabschnitt",
                            $"Sie haben in den Modulen zum Kurs den Kursabschnitt '{EnumToDisplayAttributeConverter.Instance.Convert(AbschnittBezeichnung).Name}' hinterlegt. Hier wurde der Zeitraum nicht oder nicht vollständig ausgefüllt. " +
                            "Für die Kursbeginnmeldung sind alle Module mit den Durchführungszeiträumen erforderlich. Korrigieren Sie die Module in AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte.", true,
                            "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);

                        // The continue skips the overlap and Kursart checks for this section,
                        // because those need both dates.
                        continue;
                    }

                    // Beginn liegt vor dem Ende
                    if (Abschnitt.Zeitraum.Von.Value >= Abschnitt.Zeitraum.Bis.Value)
                    {
                        // The comparison uses full date-time values. A section whose start equals
                        // its end is also flagged here.
                        Notes.Add(KursNoteTypes.Error, "Fehlerhafter Kursabschnitt",
                               $"Sie haben in den Modulen zum Kurs den Kursabschnitt '{EnumToDisplayAttributeConverter.Instance.Convert(AbschnittBezeichnung).Name}' hinterlegt. Bei diesem liegt das Enddatum vor dem Beginndatum. " +
                               "Für die Kursbeginnmeldung sind alle Module mit korrekten Durchführungszeiträumen erforderlich. Korrigieren Sie die Module in AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte.", true,
                               "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);

                        continue;
                    }

                    // Überschneidung der Zeiträume
                    if (Abschnittsstufen.Any(x => !ReferenceEquals(x, Abschnitt) && x.Zeitraum.WithoutTime().Contains(Abschnitt.Zeitraum, false, true)))
                    {
                        // The overlap test ignores the section itself through ReferenceEquals. It
                        // compares this period against every other section's time-stripped period
                        // using Contains with the flags shown.
                        Notes.Add(KursNoteTypes.Error, "Inkonsistente Zeiträume",
                           $"Sie haben in der Abschnittsplanung den Kursabschnitt '{EnumToDisplayAttributeConverter.Instance.Convert(AbschnittBezeichnung).Name}' hinterlegt. Bei diesem überschneidet sich " +
                           $"der Durchführungszeitraum  mit dem eines anderen Abschnitts. Für die Kursmeldungung sind alle Kursabschnitte mit korrekten Durchführungszeiträumen erforderlich. Korrigieren Sie die Module in AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte.", true,
                           "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);

                        // The continue skips the Kursart checks for an overlapping section.
                        continue;
                    }

                    // Abschnitt muss zur Kursart passen
                    if (!ZugelasseneKursabschnitteAttribute.IstZugelassenerKursabschnitt(Abschnitt.Zeitraum.Von.Value, (BamfKursarten)Auftrag.InGeDaten.Kursart.Value, AbschnittBezeichnung))
                    {
                        // Whether a section is allowed depends on its own start date as well as
                        // the Kursart and the section type.
                        Notes.Add(KursNoteTypes.Error, "Fehlerhafter Kursabschnitt",
                            $"Sie haben in den Modulen zum Kurs den Kursabschnitt '{EnumToDisplayAttributeConverter.Instance.Convert(AbschnittBezeichnung).Name}' hinterlegt. Dieser Abschnitt ist bei der Kursart '{EnumToDisplayAttributeConverter.Instance.Convert((BamfKursarten)Auftrag.InGeDaten.Kursart.Value).Name}' unzulässig. " +
                            "Korrigieren Sie die Module in AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte.", true,
                            "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                    }
                    else if (!ZugelasseneKursbeginnAttribute.IsValid(Auftrag.Zeitraum.Von?.Date, AbschnittBezeichnung, App.ClientDbSettings.EnableBamfTestEnvironment))
                    {
                        // Runs only when the section is allowed. It checks the course start date,
                        // not the section's, against the rule for this section type.
                        Notes.Add(KursNoteTypes.Error, "Fehlerhafter Kursabschnitt",
                            $"Sie haben den Beginn-Kursabschnitt '{EnumToDisplayAttributeConverter.Instance.Convert(AbschnittBezeichnung).Name}' hinterlegt. Dieser darf nicht verwendet werden:<br/><br/>" +
                            $"{ZugelasseneKursbeginnAttribute.GetErrorText(AbschnittBezeichnung)}" +
                            "<br/><br/>Korrigieren Sie die Module in AUFTRAG&rarr;Auftragsstammdaten&rarr;Kursabschnitte.", true,
                            "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                    }

                }
            }


            // Prüfen dass noch keine Fehler aufgetreten sind:
            if (Notes.Any(n => n.Type == KursNoteTypes.Error))
            {
                // Any Error note in Notes stops the method here. The Is* flags and
                // EvaluateAbschnitte are then left as they were.
                MenuItems.Add(new BamfMenuItemViewModel(BamfActionTypes.None, "Fehlerhinweise", false, Auftrag.Anzeigename, "KursErrorView"));
                return;
            }

            // A null status counts as 0. Status -1 gives false; any other status gives true unless
            // IstZugelassen accepts it.
            IsKursplanErfassen = (Auftrag.InGeDaten.BamfZulassungsstatus ?? 0) != -1 && !IstZugelassen(Auftrag.InGeDaten.BamfZulassungsstatus);
            // First() cannot fail here. An empty Abschnittsstufen adds an Error note and returns
            // above.
            IsAbschnittsmeldung = IstZugelassen(Abschnittsstufen.First().BamfZulassungsstatus);
            // A course report is due only when neither the plan capture nor a section report
            // applies.
            IsKursmeldung = !IsKursplanErfassen && !IsAbschnittsmeldung;
            // The flag is reset before EvaluateAbschnitte runs. The loop below reads it together
            // with AktualisierbareAbschnittsstufe and AktuelleAbschnittsstufe after that call.
            IsAbschnittsaktualisierung = false;

            // This call has to come before the menu entries are built, since the entries use the
            // state it leaves.
            EvaluateAbschnitte();

            // The label is "Kursplan erfassen" while the plan still has to be captured. The third
            // argument is the inverse of IsKursplanErfassen.
            MenuItems.Add(new BamfMenuItemViewModel(BamfActionTypes.KursplanNew, IsKursplanErfassen ? "Kursplan erfassen" : "Infos zum Kursplan", !IsKursplanErfassen, Auftrag.Anzeigename, "KursplanView"));
            // The third argument is true only in the section-report state, with neither plan
            // capture nor course report pending.
            MenuItems.Add(new BamfMenuItemViewModel(BamfActionTypes.KursplanUpdate, IsKursplanErfassen || IsKursmeldung ? "Kursplan aktualisieren" : "Infos zum Kursplan", !IsKursmeldung && IsAbschnittsmeldung && !IsKursplanErfassen, Auftrag.Anzeigename, "KursplanView"));

            // Abschnitte ermitteln
            int n = 1;
            foreach (AuftraegeStufen Abschnitt in Abschnittsstufen)
            {
                // Every branch below overwrites this value. Their order sets the priority: update,
                // then course start, then section start, then approved, then future. For example,
                // with IsKursmeldung set, the current stage gets KursabschnittNew "Kursbeginn
                // melden". Earlier approved stages get KursabschnittCompleted, and later ones get
                // KursabschnittFuture.
                BamfActionTypes Aktion = IsAbschnittsaktualisierung && Abschnitt == AktualisierbareAbschnittsstufe ?
                    BamfActionTypes.KursabschnittUpdate : BamfActionTypes.KursabschnittFuture;

                string Bezeichnung = string.Empty;
                if (IsAbschnittsaktualisierung && Abschnitt == AktualisierbareAbschnittsstufe)
                {
                    Aktion = BamfActionTypes.KursabschnittUpdate;
                    Bezeichnung = "Kursabschnitt aktualisieren";
                }
                else if (IsKursmeldung && Abschnitt == AktuelleAbschnittsstufe)
                {
                    Aktion = BamfActionTypes.KursabschnittNew;
                    Bezeichnung = "Kursbeginn melden";
                }
                else if (IsAbschnittsmeldung && Abschnitt == AktuelleAbschnittsstufe)
                {
                    Aktion = BamfActionTypes.KursabschnittNew;
                    Bezeichnung = "Kursabschnittsbeginn melden";
                }
                else if (IstZugelassen(Abschnitt.BamfZulassungsstatus))
                {
                    Aktion = BamfActionTypes.KursabschnittCompleted;
                    Bezeichnung = "Infos zum Kursabschnitt";
                }
                else
                {
                    Aktion = BamfActionTypes.KursabschnittFuture;
                    Bezeichnung = "Infos zum Kursabschnitt";
                }
                // n numbers the entries from "1" in start-date order.
                var MenuItem = new BamfMenuItemViewModel(Aktion, Bezeichnung, Abschnitt, Abschnitt.Bezeichnung, "KursmeldenView", n.ToString());
                // Neighbours are found by array position. With three sections, the middle one gets
                // index 0 as previous and index 2 as following, while the first has no previous
                // and the last has no following.
                if (Array.IndexOf(Abschnittsstufen, Abschnitt) > 0)
                {
                    MenuItem.VorherigerAbschnitt = Abschnittsstufen[Array.IndexOf(Abschnittsstufen, Abschnitt) - 1];
                }
                if (Array.IndexOf(Abschnittsstufen, Abschnitt) < Abschnittsstufen.Length - 1)
                {
                    MenuItem.FolgenderAbschnitt = Abschnittsstufen[Array.IndexOf(Abschnittsstufen, Abschnitt) + 1];
                }

                MenuItems.Add(MenuItem);
                n += 1;
            }
        }

        #region LID
        /// <summary>
        /// Like the two lists below, this is stored through GetValue and SetValue keyed by the
        /// property name.
        /// </summary>
        public LiDPrüfung LidPrüfung { get => GetValue<LiDPrüfung>(); set => SetValue(value); }

        public List<PersonendatenSelbstzahlendViewModel> Selbstzahlend { get => GetValue<List<PersonendatenSelbstzahlendViewModel>>(); set => SetValue(value); }

        public List<TeilnehmerIdentifikationViewModel> Gefördert { get => GetValue<List<TeilnehmerIdentifikationViewModel>>(); set => SetValue(value); }

        /// <summary>
        /// A plain auto-property, so unlike the properties above it does not go through SetValue.
        /// </summary>
        public bool IsLidErfassen { get; set; }
        #endregion


    }

}
