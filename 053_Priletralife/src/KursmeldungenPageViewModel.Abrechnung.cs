/*
 * Builds the two section payloads of the course report for the selected course section. One is the
 * section update: the end date, the course form, the main course location and any later location
 * changes. The other is the billing data: weekly course days, team-teaching hours, special
 * expenses, the award rate, the IBAN and attendance figures for each participant. The billing
 * builder also writes warnings into Notes, stores each participant's attendance record on that
 * participant, and calls GetKurstageProWoche for the weekly day count.
 */
using IngeManager = Priletra.life.Managers.IngeManager;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Priletra.life.Content.Auftrag.Inge;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{

    public partial class KursmeldungenPageViewModel : NavigationViewModelBase
    {

        /// <summary>
        /// Returns null when no section is selected; otherwise the update is built from the
        /// selected section and the order's location history.
        /// </summary>
        private KursabschnittAktualisierung CreateKursabschnittAktualisierung()
        {
            if (SelektierterAbschnitt == null)
                return null;

            // Collects the location changes that start strictly after the section begins and no
            // later than the earlier of the section end and today. A change starting on the first
            // day itself is not listed here; that location is covered by the main kursort below.
            // A StandortID found here that is not a key in Kursortkennungen falls back to
            // Kursortkennung, as for the main kursort.
            var veranstaltungsorte = Auftrag.Durchführungsorte.Where(x =>
                !x.TechDaten.Geloescht && x.Gültigkeitszeitraum.Von.Value.Date > SelektierterAbschnitt.beginn &&
                x.Gültigkeitszeitraum.Von.Value.Date <= (new[] { SelektierterAbschnitt.ende, DateTime.Now.Date }).Min())
                    .ToArray();

            // The main location is the one in force when SelektierteAbschnittstufe starts, so it
            // can differ from SelektierterAbschnitt. If that start date is null, the lookup gets
            // DateTime.MinValue.
            var durchführungsort = AufträgeManager.GetDurchführungsort(Auftrag, SelektierteAbschnittstufe.Zeitraum.Von.GetValueOrDefault());
            // A stored identifier may hold several parts joined by the U+001E separator; only the
            // first part, trimmed, is sent. Locations with no stored identifier use the general
            // Kursortkennung.
            var Kursort = new KursortIdentifikation()
            {
                kennung = Kursortkennungen.ContainsKey(durchführungsort.ID)
                        ? Kursortkennungen[durchführungsort.ID].Split('\u001E')[0].Trim()
                        : Kursortkennung
            };

            // When no Kursausprägung is set, the course form falls back to the literal 1510.
            var aktualisierung = new KursabschnittAktualisierung()
            {
                kursabschnitt = SelektierterAbschnitt.kursabschnitt,
                kursabschnittEnde = SelektierterAbschnitt.ende,
                angabeKursform = Auftrag.InGeDaten.Kursausprägung.GetValueOrDefault(1510).ToString(),
                kursort = Kursort,
                kursortAenderung = veranstaltungsorte.Select(x => new KursortÄnderung()
                {
                    gueltigAb = x.Gültigkeitszeitraum.Von.Value,
                    kursort = new KursortIdentifikation()
                    {
                        kennung = Kursortkennungen.ContainsKey(x.StandortID)
                                ? Kursortkennungen[x.StandortID].Split('\u001E')[0].Trim()
                                : Kursortkennung
                    }
                }).ToArray()
            };

            return aktualisierung;
        }
        /// <summary>
        /// Builds the billing data for SelectedItem.Abschnitt. Problems with the award rate or bank
        /// account add warnings to Notes but do not stop the data from being built.
        /// </summary>
        private AbrechnungsrelevanteKursabschnittsdaten CreateAbrechnungAbschnitt()
        {
            // Tns collects the output records, while TNs holds the non-deleted participant view
            // models they are built from.
            List<AbrechnungsrelevanteTNDaten> Tns = new List<AbrechnungsrelevanteTNDaten>();
            var TNs = this.Teilnehmer.Where(x => !x.TnV.TechDaten.Geloescht).ToArray();

            var k = new AbrechnungsrelevanteKursabschnittsdaten();
            var currentAbschnitt = this.SelectedItem.Abschnitt;

            // Award-rate data is only sent with the first section of the course.
            var isErsterAbschnitt = this.Abschnittsstufen.First() == currentAbschnitt;

            // The enum value is sent as its integer, written as a string.
            k.anzahlKurstageProWoche = ((int)GetKurstageProWoche(Auftrag.InGeDaten.Unterrichtszeiten)).ToString();
            // Each Specified flag follows the XmlSerializer convention: the matching element is
            // written only when the flag is true, so unset values are left out of the output.
            if (currentAbschnitt.AnzahlUETeamteaching != null)
            {
                k.anzahlUETeamteaching = Convert.ToInt32(currentAbschnitt.AnzahlUETeamteaching);
                k.anzahlUETeamteachingSpecified = true;
            }

            if (currentAbschnitt.AnzahlUETeamteachingPraxisphase != null)
            {
                k.anzahlUETeamteachingPraxisphase = Convert.ToInt32(currentAbschnitt.AnzahlUETeamteachingPraxisphase);
                k.anzahlUETeamteachingPraxisphaseSpecified = true;
            }

            // Only non-deleted costs whose date falls inside the section's period count. They are
            // wrapped in SonderausgabeItemViewModel, which supplies Art and Gesamtbetrag.
            var kosten = Auftrag.Kosten.Where(x =>
            !x.TechDaten.Geloescht && currentAbschnitt.Zeitraum.Contains(x.Datum)).Select(x =>
                new SonderausgabeItemViewModel(x)
            ).ToList();

            // A cost with no Art is sent as type 0. The amount is always filled in, but
            // betragSpecified lets it be written only for the Sonstiges type.
            k.sonderausgaben = kosten.Select(x => new Sonderausgaben()
            {
                art = ((int)x.Art.GetValueOrDefault()).ToString(),
                begruendung = x.Begründung,
                betrag = Convert.ToDecimal(x.Gesamtbetrag),
                betragSpecified = ((int)x.Art.GetValueOrDefault()) == (int)BamfSonderausgaben.Sonstiges
            }).ToArray();

            // Vergabe must be exactly true; a null value counts as false.
            if (isErsterAbschnitt && Auftrag.InGeDaten.Vergabe == true)
            {
                // With no rate entered, the warning is added and vergabeErstattungssatz stays
                // unspecified.
                if (Auftrag.InGeDaten.VergabeErstattungssatz == null)
                {
                    Notes.Add(KursNoteTypes.Warning, "Vergabeerstattungssatz fehlt",
                        "Bei diesem Kurs wurde angegeben, dass er nach dem Vergabeverfahrens gemäß § 18 Abs. 4 IntV " +
                        "durchgeführt wird. In diesem Fall muss der Erstattungssatz eingetragen werden.", false,
                        "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand,
                        $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten", null);
                }
                else
                {
                    // The accepted range includes both ends. For example, 1.95 or 15 passes
                    // without a warning, while 16 adds a warning and is still sent as 16.
                    if (Auftrag.InGeDaten.VergabeErstattungssatz < 1.95m ||
                                    Auftrag.InGeDaten.VergabeErstattungssatz > 15m)
                    {
                        Notes.Add(KursNoteTypes.Warning, "Vergabeerstattungssatz außerhalb des Bereichs",
                            $"Bei diesem Kurs ein Erstattungssatz i.H.v. {Auftrag.InGeDaten.VergabeErstattungssatz:c} angegeben. " +
                            $"Zurzeit liegt dieser im Bereich {1.95m:c} bis {15m:c}. Prüfen Sie, ob der Erstattungssatz korrekt ist.", false, 
                            "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand,
                            $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten", null);
                    }

                    k.vergabeErstattungssatz = Auftrag.InGeDaten.VergabeErstattungssatz.GetValueOrDefault();
                    k.vergabeErstattungssatzSpecified = true;
                }
            }

            // With no account chosen, iban stays unset.
            if (Auftrag.InGeDaten.EnhancedProps.KontoId == null)
            {
                Notes.Add(KursNoteTypes.Warning, "Bankverbindung fehlt",
                    $"Zu den Abrechnungsdaten für die Kursabschnitte wird eine IBAN benötigt. Diese wird den " +
                    $"Integrationskursdaten&rarr;Abrechnungsrelevante Zusatzangaben entnommen. Aktuell ist dieses Feld leer.", false, 
                    "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand,
                    $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten", null);
            }
            else
            {
                // The account is looked up in the loaded Bankverbindungen list by its ID.
                var konto = Bankverbindungen.FirstOrDefault(x => x.ID == Auftrag.InGeDaten.EnhancedProps.KontoId);
                if (konto == null || konto.TechDaten.Geloescht)
                {
                    Notes.Add(KursNoteTypes.Warning, "Bankverbindung fehlt",
                        $"Die in den Integrationskursdaten angegebene Bankverbindung existiert nicht mehr. Das Konto wurde wahrscheinlich gelöscht. Ein" +
                        $" Konto für den Zahlungseingang ist zwingend erforderlich.", false,
                    "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand,
                    $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten", null);
                }
                else if (konto.Gültigkeit.Contains(DateTime.Now, null, false, false) == false ||
                    konto.Gültigkeit.Contains(DateTime.Now.AddDays(90), null, false, false) == false)
                {
                    Notes.Add(KursNoteTypes.Warning, "Bankverbindung ungültig",
                        $"Die in den Integrationskursdaten angegebene Bankverbindung ist nach ihrem Gültigkeitszeitraum ungültig oder wird " +
                        $"es innerhalb der nächsten 90 Tage. Prüfen Sie die Korrektheit des ausgewählten Kontos.", false,
                    "Integrationskursdaten öffnen", MainCommands.NavigateLinkCommand,
                    $"priletra://app.priletra.life/BAMF_Auftragseinstellungen/m{IdentityManager.ClientId}/a{Auftrag.ID}?titel=BAMF-Kursdaten", null);
                }

                // A deleted account that is still in the list still supplies its IBAN. A missing
                // account gives a null IBAN.
                k.iban = konto?.Konto.IBAN;
            }
            // The using declaration disposes the data context when the method returns.
            using var DB = ConnectionManager.NewDataContext();
            // Attendance is fetched in one query for all non-deleted participants, limited to this
            // order and the section's period.
            var anwesenheiten = IngeManager.IngeHelper.GetAbrechnungsrelevanteAnwesenheiten(DB, TNs.Select(x => x.TnV.ID).ToArray(), AuftragID, currentAbschnitt.Zeitraum);

            foreach (var Tn in TNs)
            {
                // SingleOrDefault throws if the query returns more than one record for the same
                // participant.
                var anwesenheit = anwesenheiten.SingleOrDefault(x => x.TnId == Tn.TnV.ID);
                // The attendance record is also stored on the participant view model, so it is
                // available outside this method.
                Tn.Abrechnung = anwesenheit;

                // A participant with no attendance record gets zero counts with the Specified
                // flags false, so those counts are left out of the output. anwesenheitErsterTag is
                // then null. Test dates are written only when they are present.
                var z = new AbrechnungsrelevanteTNDaten
                {
                    identifikation = new TeilnehmerIdentifikation { Aktenzeichen = Tn.Aktenzeichen, Geburtsdatum = Tn.Geburtsdatum?.ToShortDateString() },
                    anwesenheitErsterTag = ((int?)anwesenheit?.AnwesenheitErsterTag)?.ToString(),
                    anzahlTagePraesentOderEntschuldigt = anwesenheit?.AnzahlTagePräsentOderEntschuldigt ?? 0,
                    anzahlTagePraesentOderEntschuldigtSpecified = anwesenheit != null,
                    anzahlUEEntschuldigtFehlend = anwesenheit?.AnzahlUEEntschuldigtFehlend ?? 0,
                    anzahlUEEntschuldigtFehlendSpecified = anwesenheit != null,
                    anzahlUEFehlendParagraph14Absatz4 = anwesenheit?.AnzahlUEFehlendParagraph14 ?? 0,
                    anzahlUEFehlendParagraph14Absatz4Specified = anwesenheit != null,
                    anzahlUEUnentschuldigtFehlend = anwesenheit?.AnzahlUEUnentschuldigtFehlend ?? 0,
                    anzahlUEUnentschuldigtFehlendSpecified = anwesenheit != null,
                    datumAbschlusstestOrientierungskursSpecified = Tn.DatumAbschlusstestOrientierungskurs != null,
                    datumAbschlusstestOrientierungskurs = Tn.DatumAbschlusstestOrientierungskurs.GetValueOrDefault(),
                    datumAbschlusstestSpracheSpecified = Tn.DatumAbschlusstestSprache != null,
                    datumAbschlusstestSprache = Tn.DatumAbschlusstestSprache.GetValueOrDefault(),
                    datumEinstufungstestSpecified = Tn.DatumEinstufungstest != null,
                    datumEinstufungstest = Tn.DatumEinstufungstest.GetValueOrDefault()
                };

                Tns.Add(z);
            }

            // Participants are added in the order of this.Teilnehmer.
            k.teilnehmende = Tns.ToArray();


            return k;

        }

        /// <summary>
        /// Counts the lesson-time entries that have more than zero hours and maps that count to a
        /// category. For example, five weekdays with 4 hours each gives 5, so the last case
        /// applies. Three or fewer days, including none, fall into the first case, and exactly four
        /// days fall into the second.
        /// </summary>
        private BamfKurstageProWoche GetKurstageProWoche(List<AuftraegeInGeDatenUnterrichtszeiten> uz)
        {
            return (uz.Count(x => x.Stundenzahl.GetValueOrDefault() > 0)) switch
            {
                <= 3 => BamfKurstageProWoche.LinksDreiStundenUnterrichtsZeitUprechtstDreiStundenBerufsbezogeneDeutschsprachfoerderung,
                4 => BamfKurstageProWoche.LinksDreiStundenUnterrichtsZeitUprechtsVierOderFuenfUnterrichtseinheitenBerufsbezogeneDeutschsprachfoerderung,
                _ => BamfKurstageProWoche.LinksFuenfStundenUnterrichtsZeitUprechtstDreiStundenBerufsbezogeneDeutschsprachfoerderung
            };
        }

    }
}
