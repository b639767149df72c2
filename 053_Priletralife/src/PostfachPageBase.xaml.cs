/*
 * Lets the user link an incoming message event to an existing order. The command handler takes the
 * message's measure, carrier and procedure-branch numbers from the event and pairs them with the
 * event as the chooser window's data context. It then fills the chooser grid with the client's
 * active orders, ranked by how well each one fits. CheckTitelAppernceInLine does the ranking: it
 * scores matching award, lot and running lot numbers and the title, and uses the order date to
 * break ties.
 */
using DevExpress.Xpf.Grid;
using Microsoft.WindowsAPICodePack.Taskbar;
using Priletra.ai.Desktop;
using Priletra.life.Behaviors;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Ki;
using Priletra.life.Resources;
using Priletra.life.ServiceMessaging;
using Priletra.life.Types;
using Priletra.life.Types.Aktenstruktur;
using Priletra.life.Types.Businesslogic;
using Priletra.life.Widgets.DispatchWidget;
using Priletra.life.Windows;
using Priletra.life.WO.NET.WOOfficeControl;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life;

#region PostfachPageBase
public abstract partial class PostfachPageBase : BasePage
{
    internal void LinkAuftragCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // On the new page type the event comes from the view model's selection; otherwise it comes
        // from the data context of the element that raised the command, which the cast requires to
        // be an EmawMnGroup.
        var ereignis = IsNewPageType ? (LoadEmawEreignis)ViewModel.SelectedEreignis.Data : ((EmawMnGroup)((FrameworkElement)e.OriginalSource).DataContext).Data;
        var emawData = new emawUi.emawMessageData(ereignis, EmawLibrary) { db = this.db }.getEmawData();
        var emawNn = new  AuftraegeEmawNummern
        {
            Massnahme = emawData.Maßnahme,
            Traeger = emawData.Träger,
            VerfahrenszweigNummer = emawData.Verfahrenszweig,
            Status = (int)AuftraegsemawnummerStatus.NachrichtenEmpfangen,
            StatusText = "Nachrichten in QL empfangen"
        };
        // The tuple hands both the event and the prepared number record to whatever confirms the
        // choice in the window.
        InternalAuftragChooseWindow.DataContext = new Tuple<LoadEmawEreignis, AuftraegeEmawNummern>(ereignis, emawNn);
        // FirstOrDefault yields 0 for a reference kind the listing does not contain.
        int losId = Listings.ReferenzNrArten.Where(ra => ra.EnumID == (int)Raldero.Types.Enums.RefNrArten.LosNr)
            .Select(ra => ra.ID).FirstOrDefault();
        int lfdLosId = Listings.ReferenzNrArten.Where(ra => ra.EnumID == (int)Raldero.Types.Enums.RefNrArten.LfdLosNr)
            .Select(ra => ra.ID).FirstOrDefault();
        int vergabeId = Listings.ReferenzNrArten.Where(ra => ra.EnumID == (int)Raldero.Types.Enums.RefNrArten.VergabeNr)
            .Select(ra => ra.ID).FirstOrDefault();
        // Only the signed-in client's orders that are neither deleted nor archived are offered;
        // each reference column holds the first value of its kind, or null.
        InternalAuftragChooseGrid.DataContext = db.Auftraege.Where(a => a.MandantenID == IdentityManager.ClientId && a.TechDaten.Geloescht == false && !a.TechDaten.Archiviert)
            .Select(a => new { a.ID, a.Anzeigename, a.Auftragsdatum, a.Typ.Verfahrenszweig, HasEmawNr = a.EmawNummern.Any(),
                Los = a.Referenznummern.Where(r => r.AuftragID == (int?)a.ID && r.ArtID == losId).Select(r => r.Wert).FirstOrDefault(),
                LfdLos = a.Referenznummern.Where(r => r.AuftragID == (int?)a.ID && r.ArtID == lfdLosId).Select(r => r.Wert).FirstOrDefault(),
                VergabeNr = a.Referenznummern.Where(r => r.AuftragID == (int?)a.ID && r.ArtID == vergabeId).Select(r => r.Wert).FirstOrDefault()
            }).ToArray().OrderByDescending(new Func<dynamic, double>((a) => {
                // Scoring runs in memory on the array of dynamic rows. The sort key always equals
                // the fit score, because the MaxValue factor is applied only when the score is
                // already 0.
                var ld = CheckTitelAppernceInLine(a.Anzeigename, (DateTime)a.Auftragsdatum, a.VergabeNr, a.Los, a.LfdLos, emawNn);
                return ld * (ld == 0 && !String.IsNullOrEmpty(emawNn.Massnahme?.Bezeichnung?.Trim())
                    && ((string)a.Anzeigename ?? "").Contains(emawNn.Massnahme.Bezeichnung.Trim(), StringComparison.OrdinalIgnoreCase) ? double.MaxValue : 1);
            })).ToList();
        InternalAuftragChooseWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.View);
        InternalAuftragChooseWindow.Height = 420;
        Mouse.OverrideCursor = null;
    }
#endregion

    /// <summary>
    /// How well an order fits the message's measure: a point each for its award, lot and running
    /// lot number and for the measure's name in its title, and among equal points the newer order
    /// ranks higher; 0 when nothing fits.
    /// </summary>
    private static double CheckTitelAppernceInLine(string Anzeigename, DateTime Auftragsdatum, string VergabeNr, string Los, string LfdLos, AuftraegeEmawNummern EmawNummer)
    {
        // A null measure fails every test, so the method returns 0.
        var m = EmawNummer.Massnahme;
        // Lot numbers are compared in their string form against the stored reference text.
        var punkte = (m?.VergabeNr != null && m.VergabeNr == VergabeNr ? 1 : 0)
            + (m?.LosNr != null && m.LosNr.ToString() == Los ? 1 : 0)
            + (m?.LosLfdNr != null && m.LosLfdNr.ToString() == LfdLos ? 1 : 0)
            + (!string.IsNullOrWhiteSpace(m?.Bezeichnung) && (Anzeigename ?? "").Contains(m.Bezeichnung.Trim(), StringComparison.OrdinalIgnoreCase) ? 1 : 0);
        // Ticks divided by the maximum is below 1, so the date only orders entries with equal
        // points: 2 points gives a key between 2 and 3, never above a 3-point order.
        return punkte == 0 ? 0 : punkte + Auftragsdatum.Ticks / (double)DateTime.MaxValue.Ticks;
    }
}
