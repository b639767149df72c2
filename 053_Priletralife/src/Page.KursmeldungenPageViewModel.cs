/*
 * Builds the data for a LiD exam report to BAMF from the active order, and turns the order's state
 * into menu entries and selections for the course-report page. CreateLidPrüfungDaten reads order
 * attributes and the exam location. It records each problem as a Notes entry instead of failing,
 * and still returns the assembled LiDPrüfung. UpdateMenuItemsLid then reads those same Notes, so
 * the menu reflects only notes added before it runs. The remaining helpers move SelectedItem to a
 * menu entry, test stages, or change a stage's report status after the user confirms.
 */
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Managers;
using DevExpress.Mvvm;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.Infrastructure.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components.Dialogs;
using System.Windows.Controls;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;

namespace Priletra.life
{
    public partial class KursmeldungenPageViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Collects the exam data for the active order. Missing or inconsistent values become Error
        /// or Info notes rather than exceptions, so callers must check Notes before using the
        /// returned object. The only awaited step is the exam-location lookup.
        /// </summary>
        private async Task<LiDPrüfung> CreateLidPrüfungDaten()
        {
            string? RaumNr = MerkmaleManager.GetValueAuftrag<string?>("BamfLidRaumNr", AuftragContainer.AktivAuftragID);
            int? StoLieferungId = MerkmaleManager.GetValueAuftrag<int?>("BamfLidStoLieferung", AuftragContainer.AktivAuftragID);
            int? StoRechnungId = MerkmaleManager.GetValueAuftrag<int?>("BamfLidStoRechnung", AuftragContainer.AktivAuftragID);
            int? StoPrüfungId = await Priletra.life.Managers.AufträgeManager.GetCurrentStandortAddressId(AuftragContainer.AktivAuftragID);
            // The mail attribute is one comma-separated string. A missing attribute leaves emails
            // null, which later triggers the fallback to responsible staff.
            string[]? emails = MerkmaleManager.GetValueAuftrag<string?>("BamfLidMails", AuftragContainer.AktivAuftragID)?.Split(',');

            if (string.IsNullOrWhiteSpace(RaumNr))
                this.Notes.Add(KursNoteTypes.Error, "Raumnummer fehlt", "Im Auftrag wurden die Raumnummer nicht angegeben. Diese ist jedoch obligatorisch. Erfassen Sie diese Information unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Merkmale.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);

            // The delivery and billing hints are only added when an exam location exists. Without
            // one, the exam-location error already blocks the report and these notes would add
            // nothing.
            if (!StoPrüfungId.HasValue)
            {
                this.Notes.Add(KursNoteTypes.Error, "Prüfungsort fehlt", "Im Auftrag wurden kein Prüfungsort angegeben. Dieser ist jedoch obligatorisch. Erfassen Sie diese Information unter AUFTRAG&rarr;Auftragsstammdaten&rarr;Auftragsdaten.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            }
            else
            {
                if (!StoLieferungId.HasValue)
                    this.Notes.Add(KursNoteTypes.Info, "Lieferadresse fehlt", "Im Auftrag wurden keine Lieferadresse angegeben. Daher wird die Adresse des Prüfungsorts als Lieferstandort gemeldet.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
                if (!StoRechnungId.HasValue)
                    this.Notes.Add(KursNoteTypes.Info, "Rechnungsadresse fehlt", "Im Auftrag wurden keine Rechnungsadresse angegeben. Daher wird die Adresse des Prüfungsorts als Rechnungsstandort gemeldet.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            }
            LiDPrüfung? result = new LiDPrüfung()
            {
                datum = this.Prüfungstag.Date,
                uhrzeit = this.Prüfungstag.TimeOfDay.ToString(@"hh\:mm"),
                pruefungsort = new Raldero.bamf.inge.Data.KursortIdentifikation()
                {
                    kennung = this.Kursortkennung
                },
                lieferungStandort = new Raldero.bamf.inge.Data.StandortIdentifikation()
                {
                    kennung = !StoLieferungId.HasValue ? this.Kursortkennung : MerkmaleManager.GetValueAdresse<string>("BamfKursortkennung", StoLieferungId.Value)
                },
                rechnungStandort = new Raldero.bamf.inge.Data.RechnungStandortIdentifikation()
                {
                    kennung = !StoRechnungId.HasValue ? this.Kursortkennung : MerkmaleManager.GetValueAdresse<string>("BamfKursortkennung", StoRechnungId.Value)
                },
                kurstraeger = new Raldero.bamf.inge.Data.KursträgerIdentifikation()
                {
                    kennung = this.Trägerkennung
                },
                raumnummer = RaumNr
            };
            // Only an explicitly chosen address can lack its identifier. The fallback case already
            // carries the course-site identifier, so the HasValue check keeps this error limited
            // to the chosen address.
            if (StoLieferungId.HasValue && string.IsNullOrWhiteSpace(result.lieferungStandort.kennung))
                this.Notes.Add(KursNoteTypes.Error, "Lieferadresse fehlt", "Im Auftrag wurden eine Lieferadresse angegeben, jedoch fehlt dazu die BAMF-Kennung. Geben Sie die Kennung zum Standort ein oder ändern Sie die Lieferadresse.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            if (StoRechnungId.HasValue && string.IsNullOrWhiteSpace(result.rechnungStandort.kennung))
                this.Notes.Add(KursNoteTypes.Error, "Rechnungsadresse fehlt", "Im Auftrag wurden eine Rechnungsadresse angegeben, jedoch fehlt dazu die BAMF-Kennung. Geben Sie die Kennung zum Standort ein oder ändern Sie die Rechnungsadresse.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);

            string[]? d = emails?.Where(x => x.Trim().IsValidMailAddress()).Select(x => x.Trim()).ToArray();
            if (d is null || !d.Any())
                d = this.Auftrag.Zustaendigkeiten.Where(z => (((ZustaendigkeitenBase)z).Zustaendigkeit.InternArt == 100 || ((ZustaendigkeitenBase)z).Zustaendigkeit.InternArt == 102) && !((ZustaendigkeitenBase)z).TechDaten.Geloescht)
                        .Select(x => new { Art = x.Zustaendigkeit.InternArt, Adr = new string[] { x.Mitarbeiter.Adressen.FirstOrDefault(a => !a.TechDaten.Geloescht && a.IstKorrespondenzanschrift)?.Kommunikation.EMail1, x.Mitarbeiter.Adressen.FirstOrDefault(a => !a.TechDaten.Geloescht && a.IstKorrespondenzanschrift)?.Kommunikation.EMail2 } })
                        .OrderBy(x => x.Art)
                        .Select(x => x.Adr).SelectMany(x => x.ToArray())
                        .Where(x => x.IsValidMailAddress())
                        .ToArray();

            // Here d is never null, because the fallback above always assigns an array.
            if (!d.Any())
            {
                this.Notes.Add(KursNoteTypes.Error, "E-Mail-Adresse fehlt", "Es muss eine E-Mail-Adresse als Ansprechpartner für die Prüfung angegeben werden. Diese wird normalerweise dem Leiter der Prüfung (Zuständigkeit: Koordinator) entnommen. Prüfen Sie die Zuständigkeiten und erfassen Sie ggfs. eine E-Mail-Adresse beim zuständigen Mitarbeiter.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            }
            else
            {
                result.email = d!;
                // The info text switches between singular and plural wording based on the count.
                // All addresses are joined with ", ".
                this.Notes.Add(KursNoteTypes.Info, "E-Mail-Adresse", (result.email.Length == 1 ? "Die Adresse \"" + String.Join(", ", result.email) + "\" wird als Ansprechpartner für die Prüfung angegeben." : "Die Adressen \"" + String.Join(", ", result.email) + "\" werden als Ansprechpartner für die Prüfung angegeben."), false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            }
            return result;
        }

        /// <summary>
        /// Must run after the notes are filled, because it only adds LiD actions when no Error note
        /// exists. Otherwise it adds one entry that leads to the error view.
        /// </summary>
        internal void UpdateMenuItemsLid()
        {
            if (!Notes.Any(n => n.Type == KursNoteTypes.Error))
            {
                // A null status counts as 0 here, so only status 3 clears IsLidErfassen. In that
                // case the first two entries get info labels instead of capture and update labels.
                this.IsLidErfassen = this.Auftrag.InGeDaten.BamfZulassungsstatus.GetValueOrDefault() != 3;
                this.MenuItems.Add(new BamfMenuItemViewModel(BamfActionTypes.LidNew, this.IsLidErfassen ? "LiD-Prüfung erfassen" : "Infos zur LiD-Prüfung", !this.IsLidErfassen, this.Auftrag!.Anzeigename, "LidErfassenView", "E"));
                this.MenuItems.Add(new BamfMenuItemViewModel(BamfActionTypes.LidUpdate, this.IsLidErfassen ? "LiD-Prüfung aktualisieren" : "Infos zur LiD-Prüfung", false, this.Auftrag.Anzeigename, "LidErfassenView", "A"));
                this.MenuItems.Add(new BamfMenuItemViewModel(BamfActionTypes.LidTn, "Tn an LiD-Prüfung melden", false, this.Auftrag.Anzeigename, "LidTnMeldenView", "Tn"));
            }
            else
            {
                this.MenuItems.Add(new BamfMenuItemViewModel(BamfActionTypes.None, "Fehlerhinweise", false, this.Auftrag!.Anzeigename, "KursErrorView", null));
            }
        }

        /// <summary>
        /// Both stage tests require Zeitraum.Von to be set, since .Value throws on null. A stage
        /// that starts today counts as begun, because the comparison uses today's date with &lt;=.
        /// </summary>
        private bool IstBegonnenUndZugelassen(Priletra.life.data.EntityClasses.AuftraegeStufen x) => x.Zeitraum.Von.Value <= DateTime.Now.Date && IstZugelassen(x.BamfZulassungsstatus);
        private bool IstBegonnenUndNichtZugelassen(Priletra.life.data.EntityClasses.AuftraegeStufen x) => x.Zeitraum.Von.Value <= DateTime.Now.Date && !IstZugelassen(x.BamfZulassungsstatus);
        /// <summary>
        /// First() throws when MenuItems is empty. The FirstOrDefault helpers below instead set
        /// SelectedItem to null when no entry has the wanted action.
        /// </summary>
        private void SucheLehrer() => this.SelectedItem = this.MenuItems.First();
        private void MeldeLehrer() => this.SelectedItem = this.MenuItems.First();
        /// <summary>
        /// Status -1 on the order selects the Abschnitt20Update entry. Any other value, including
        /// null, selects KursabschnittUpdate.
        /// </summary>
        private void AbmeldeLehrer() => this.SelectedItem = this.MenuItems.FirstOrDefault(k => k.Action == ((this.Auftrag.InGeDaten.BamfZulassungsstatus.GetValueOrDefault() == -1) ? BamfActionTypes.Abschnitt20Update : BamfActionTypes.KursabschnittUpdate));
        private void AbschnittNew() => this.SelectedItem = this.MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursplanUpdate);
        private void AbschnittUpdate() => this.SelectedItem = this.MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursabschnittNew);
        private void Abschluss() => this.SelectedItem = this.MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursabschnittNew);
        private void Erstmeldung() => this.SelectedItem = this.MenuItems.First();
        /// <summary>
        /// A missing stage ID is compared as -1, and deleted qualification stages are ignored.
        /// SelectedItem must have an Abschnitt.
        /// </summary>
        private bool IstTnImAbschnitt(BamfTransaktionenTnViewModel tn) => tn.TnV.Qualifizierungsstufen.Any(s => s.AuftraegeStufenID.GetValueOrDefault(-1) == this.SelectedItem.Abschnitt.ID && !s.TechDaten.Geloescht);
        private void UpdateKursplan() => this.SelectedItem = this.MenuItems.FirstOrDefault(k => k.Action == BamfActionTypes.KursplanUpdate);
        private void SetBeginn()
        {
            // The dialog defaults to No. Only an explicit Yes changes the stage, and both No and
            // Cancel leave it untouched.
            if (Msg.Show("BAMF-Schnittstelle", "Kursabschnittsbeginn zurücksetzen", "Mit dieser Funktion markieren Sie einen Abschnitt als nicht gesendet. Dies kann sinnvoll sein, wenn sich der Durchführungszeitraum geändert hat und damit eine Kursabschnittsbeginnmeldung möglich wird.<br/><br/>Möchten Sie den Beginn dieses Kursabschnitts zurücksetzen? ", MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.No, null) == MsgResult.Yes)
            {
                // Setting status 0 marks the stage as not sent. The page is refreshed only if
                // saving succeeds, so a failed save keeps the changed value in memory without
                // reloading.
                this.SelectedItem.Abschnitt.BamfZulassungsstatus = 0;
                if (this.Parent.SavePage())
                    this.Parent.RefreshData();
            }
        }
        private void SekBeginn()
        {
            // This date is only shown in the dialog text and is not compared with anything here.
            var ValidFromDate112018 = new DateTime(2018, 11, 1);
            if (Msg.Show("BAMF-Schnittstelle", "Kursabschnittsbeginn bestätigen", "Kursabschnittsbeginnmeldungen sind erst ab dem " + ValidFromDate112018.ToShortDateString() + " möglich. Mit dieser Funktion markieren Sie einen Abschnitt als gesendet ohne die Prüfung des BAMF. Dies ist Voraussetzung, um spätere Kursabschnitte nach dem Stichtag senden zu können.<br/><br/>Möchten Sie den Beginn dieses Kursabschnitts bestätigen? ", MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.No, null) == MsgResult.Yes)
            {
                // Status 6 marks the stage as sent without a BAMF check. As in SetBeginn, the page
                // is refreshed only after a successful save.
                this.SelectedItem.Abschnitt.BamfZulassungsstatus = 6;
                if (this.Parent.SavePage())
                    this.Parent.RefreshData();
            }
        }
    }
}
