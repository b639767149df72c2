/*
 * Checks a monthly AGH billing record and its participant rows before passing them to invoice
 * generation, and provides a dialog loop for editing the record. StartProcessInvoice runs a fixed
 * chain of checks: a fiscal year must cover the billing month, the order must have a primary
 * debtor, its products and invoice templates must be set, the record's status must be complete,
 * and payout amounts must be present. The first failed check shows a message and stops. If all
 * checks pass, it calls ProcessInvoiceAsync. Each early return clears the busy indicator first. A
 * small view model holds one history entry and maps event type codes to display labels.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Stammdaten.Träger;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure.Crm;
using Priletra.life.Infrastructure.Security;
using Priletra.life.Managers;
using Priletra.life.Reporting;
using Priletra.life.Reporting.comSCRIPT;
using Raldero.Components.Dialogs;
using Priletra.life.Types;
using Priletra.life.Types.Abstractions;
using Priletra.life.Types.Entities;
using Priletra.life.Types.Entities.Agh;
using Raldero.Types.Enums;
using Priletra.life.Types.Models;
using Priletra.life.Types.QueryModel;
using Priletra.life.Types.Queue;
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.Agh;

public partial class AghAbrechnungViewModel : SingleDbDataItemViewModel<AghAbrechnungen>
{
    #region Folgeprozesse
    /// <summary>
    /// Reopens the overview dialog for as long as the user confirms with OK and UpdateItem reports
    /// failure. A successful save breaks the loop, and cancelling ends it.
    /// </summary>
    public async void EditAghAbrechnung()
    {
        var dialogService = GetDialogService("OverviewDialog");
        while (dialogService.ShowDialog(new[] { this.EditOkDialogCommand, this.EditCancelDialogCommand }, "Abrechnungsübersicht", this) == this.EditOkDialogCommand)
        {
            if (await UpdateItem(this))
                break;
        }
    }

    /// <summary>
    /// Abrechnung supplies the order, year and month. Tn holds the participant rows checked below.
    /// Settings is passed through unchanged to ProcessInvoiceAsync.
    /// </summary>
    public async Task StartProcessInvoice(AghAbrechnungen Abrechnung, AghAbrechnungenTnViewModel[] Tn, ExecuteTemplateDialogViewModel Settings)
    {
        SetBusy("Abrechnungen werden geprüft...");

        await using var ct = ConnectionManager.NewDataContext("StartProcessInvoice");

        // Uses the first day of the billing month. A fiscal year matches if that day falls between
        // Von and Bis, with both ends inclusive. If several years match, FirstOrDefaultAsync takes
        // one of them.
        var CheckWirtschaftsjahrDate = new DateTime(Abrechnung.Jahr, Abrechnung.Monat, 1);
        var wj = await ct.Wirtschaftsjahre
            .FirstOrDefaultAsync(x =>
                x.Zeitraum.Von.Value <= CheckWirtschaftsjahrDate &&
                x.Zeitraum.Bis.Value >= CheckWirtschaftsjahrDate, CancellationToken.None);
        if (wj is null)
        {
            Msg.Show("AGH-Abrechnung", "Übergabe nicht möglich",
                $"Es konnte kein Wirtschaftsjahr ermittelt werden.<br/><br/>" +
                $"Legen Sie ein entsprechendes Wirtschaftsjahr für das Jahr {Abrechnung.Jahr} unter FINANZEN{'→'}Konten und Kostenstellen an und wiederholen Sie den Vorgang.");
            ClearBusy(); return;
        }

        // Only checks that a primary debtor exists. That debtor becomes the recipient of the
        // collective invoice.
        var hasPrimaerDebitor = await ct.AuftraegeDebitoren.AnyAsync(x =>
            x.AuftragID == Abrechnung.AuftragID && x.IstPrimaer);
        if (!hasPrimaerDebitor)
        {
            Msg.Show("AGH-Abrechnung", "Übergabe nicht möglich",
                $"Die zugrundeliegende Maßnahme hat keinen Debitor (Auftraggeber, Bedarfsträger) hinterlegt. Der primäre Debitor ist der Rechnungsempfänger der zu generierenden Sammelrechnung.<br/><br/>" +
                $"Hinterlegen Sie den Debitor unter AUFTRAG{'→'}Weitere Einstellungen{'→'}Debitor und wiederholen Sie den Vorgang.");
            ClearBusy(); return;
        }

        // Loads the order with only its AGH settings, since only the product and template IDs
        // checked below are needed here.
        var auft = await AufträgeManager.LoadAuftragDataAsync(Abrechnung.AuftragID,
            x =>
            {
                x.IncludeAghSettings = true;
                x.IncludeIngeSettings = false;
                x.IncludeStandort = false;
            });

        // All six IDs are required: four products and two invoice templates. If any one is null,
        // the process aborts.
        if (auft.AghProduktMaeID is null || auft.AghProduktMkpID is null || auft.AghProduktFkID is null || auft.AghProduktVzID is null ||
            auft.AghReVorlageID is null || auft.AghReVorlageTnID is null)
        {
            ClearBusy();
            Msg.Show("AGH-Abrechnung", "Übergabe nicht möglich",
                $"Es wurden nicht alle Produkte bzw. Rechnungsvorlagen für diesen Vorgang angegeben.<br/><br/>" +
                $"Geben Sie alle Produkte und Vorlagen unter AUFTRAG{'→'}Stammdaten{'→'}AGH-Abrechnung an und wiederholen Sie den Vorgang.");
            return;
        }

        // Applies only to EMAW billings. The warning appears unless every row has the
        // OhneBeanstandung or Auszahlung flag and no row has Abgerechnet. With an empty Tn array,
        // both All calls return true, so no warning is shown. The dialog defaults to No, and only
        // an explicit Yes continues.
        if (Abrechnung.IsEmawAbrechnung && !(Tn.All(x => x.Status.HasFlag(AghAbrechnungTnStatus.OhneBeanstandung) || x.Status.HasFlag(AghAbrechnungTnStatus.Auszahlung)) && Tn.All(x => !x.Status.HasFlag(AghAbrechnungTnStatus.Abgerechnet))))
        {
            ClearBusy();
            if (Msg.Show("AGH-Abrechnung", "Übergabe nicht empfohlen", $"Diese Abrechnung ist noch nicht abgeschlossen.<br/><br/>Die Abrechnung gilt als abgeschlossen, wenn alle Tn mindestens den Status \"ohne Beanstandung\" oder \"Auszahlung\" haben.<br/><br/>Wenn Sie diesen Sachverhalt ignorieren, könnten nach der Rechnungsstellung Abrechnungen noch abgelehnt werden, was im Nachhinein manuelle Korrekturen erforderlich machen könnte.", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) != MsgResult.Yes)
                return;
        }

        // Rows already flagged Abgerechnet are skipped. Every other row needs all six payout
        // values. A single null aborts the whole process before any invoice is generated.
        foreach (var tn in Tn.Where(x => !x.Status.HasFlag(AghAbrechnungTnStatus.Abgerechnet)).ToArray())
        {
            if (tn.AuszahlungFK == null || tn.AuszahlungGesamt == null || tn.AuszahlungMAE == null || tn.AuszahlungMKP == null || tn.AuszahlungTnStunden == null || tn.AuszahlungTnT == null)
            {
                ClearBusy();
                Msg.Show("AGH-Abrechnung", "Übergabe nicht möglich",
                    $"Diese Abrechnung ist noch nicht abgeschlossen.<br/><br/>" +
                    $"Die Abrechnung gilt als abgeschlossen, wenn bei allen Tn die Auszahlungsbeträge (grüne Spalten) hinterlegt sind.<br/>" +
                    $"Bei Einsatz der EMAW-Schnittstelle sollten die Auszahlungsbeträge von der BA übermittelt werden. Anderenfalls können Sie Priletra.life die Auszahlungsbeträge berechnen lassen.<br/><br/>" +
                    $"Der Vorgang wird abgebrochen.");
                return;
            }
        }

        SetBusy("Rechnungen werden generiert...");
        // Any exception from ProcessInvoiceAsync is caught and shown to the user with its message.
        // It is not rethrown, so callers of this method see a normal completion.
        try
        {
            await ProcessInvoiceAsync(auft, Abrechnung, Tn, wj, Settings);
            ClearBusy();
            Msg.Show("AGH-Abrechnung", "Erfolgreich abgeschlossen",
                $"Die Generierung der Rechnungen war erfolgreich. Sie finden die Rechnungen im Bereich FINANZEN{'→'}Rechnungsschreibung.", MsgButtons.OK, MsgIcons.Information);
        }
        catch(Exception rex)
        {
            ClearBusy();
            Msg.Show("AGH-Abrechnung", "Fehler bei der Generierung", $"Es ist ein Fehler bei der Generierung der Abrechnung aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:<br/><br/>{rex.Message}", MsgButtons.OK, MsgIcons.Error, exception: rex);
        }
    }
    #endregion
}
/// <summary>
/// One dated entry in an AGH event history, pairing a timestamp with the text to display for it.
/// </summary>
public class AghEreignisHistoryViewModel : Raldero.Components.UI.ViewModelBase
{
    public AghEreignisHistoryViewModel(DateTime datum, string displayText)
    {
        Datum = datum;
        DisplayText = displayText;
    }

    public DateTime Datum
    {
        get => GetValue<DateTime>();
        set => SetValue(value);
    }

    public string DisplayText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Turns off the base class change tracking for these entries.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Maps each event code and its "Neu" counterpart to the same label, for example both
    /// "AGHNeuMonatsabrechnung" and "AGHMonatsabrechnung" give "Abrechnung". Unknown codes are
    /// returned unchanged. A null input matches none of the constants and falls through to the
    /// discard, so it is returned as null.
    /// </summary>
    internal static string GetUserFriendlyDisplayName(string ereignisArt)
    {
        return ereignisArt switch
        {
            "AGHNeuAnforderungMonatsabrechnung" or "AGHAnforderungMonatsabrechnung" => "Anforderung",
            "AGHNeuMonatsabrechnung" or "AGHMonatsabrechnung" => "Abrechnung",
            "AGHNeuBeanstandungMonatsabrechnung" or "AGHBeanstandungMonatsabrechnung" => "Beanstandung",
            "AGHNeuKorrekturMonatsabrechnung" or "AGHKorrekturMonatsabrechnung" => "Korrektur",
            "AGHNeuMonatsabrechnungOhneBeanstandung" or "AGHMonatsabrechnungOhneBeanstandung" => "Ohne Beanstandung",
            "AGHNeuAuszahlungMonatsabrechnung" or "AGHAuszahlungMonatsabrechnung" => "Auszahlungsbestätigung",
            "AGHBasisAblehnungMassnahme" => "Ablehnung der Abrechnung",
            _ => ereignisArt
        };
    }
}
