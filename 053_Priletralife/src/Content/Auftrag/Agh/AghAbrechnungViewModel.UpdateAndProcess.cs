/*
 * Saves edited billing records and their participant rows, merges the values several selected
 * participant rows share into one edit entry, and drives invoice creation for a billing month.
 * Both update methods open their own data context and reload the stored row by ID. They write only
 * when changes are reported, stamp the change date and user, save, then point the view model at
 * the saved entity and read it back. The context is disposed in a finally block. The invoice path
 * starts in a parameter dialog that calls StartProcessInvoice and offers retry on failure.
 * ProcessInvoiceAsync builds tax rates, filters participants, creates consolidated and individual
 * invoices, and saves them in one call.
 */
using DevExpress.Mvvm;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Faktura.Excel.Main;
using Priletra.life.Content.Forms;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.ai.Desktop;
using Priletra.life.Content.Auftrag;
using Priletra.Controls.WPF;
using Priletra.life.data.EntityClasses;
using Priletra.life.Docs;
using Priletra.life.Forms.Dialogs.ReportParameterDialog;
using Priletra.life.Utilities.OData;
using Priletra.life.Utilities.OData.ODataObjects;
using Priletra.life.Utilities.OData.ODataObjects.Sorting;
using Priletra.Navigator;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.OData;
using Raldero.Components.UI;
using Raldero.Types.Converters;
using Raldero.Types.Enums;
using Raldero.Types.Utilities.Reporting;
using Priletra.life.data;
using Priletra.life.data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Data.Filtering;
using Priletra.connect.ClientCore;
using Priletra.emaw.Core;
using Priletra.life.Managers.Factories;
using Raldero.Types.Utilities;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.xml;
using Microsoft.EntityFrameworkCore;
using System.Windows.Documents;
using System.Security;
using UICommand = DevExpress.Mvvm.UICommand;
using System.Windows.Controls.Primitives;

namespace Priletra.life.Content.Auftrag.Agh
{
	public partial class AghAbrechnungViewModel : SingleDbDataItemViewModel<AghAbrechnungen>
    {
		/// <summary>
		/// Wraps the single entry in a one-element array and awaits the array overload; being async
		/// void, callers cannot await it or catch what it throws.
		/// </summary>
		public async void StartEditEintragByDialog(AghAbrechnungenTnViewModel Entry)
		{
            await StartEditEintragByDialog(new[] { Entry });
		}

        private async Task<bool> UpdateItem(AghAbrechnungenTnViewModel Entry)
        {
            // Each call gets a fresh context, so the loaded entity is tracked only by this context
            // and is saved through it.
            QlDataContext db = ConnectionManager.NewDataContext("UpdateItem");

            // SingleAsync throws when no row or more than one row has the ID; the exception leaves
            // after the finally disposes the context, so the method either returns true or throws,
            // never returns false.
            try
            {
                // Get database item
                var DbItem = await db.AghAbrechnungenTn.SingleAsync(x => x.ID == Entry.OriginalItem.ID);

                // If we have changes then save to the database
                if (Entry.HasChanges)
                {
                    // The stamps are set on the view model before WriteValues(DbItem) and the
                    // save, and only when something changed, so an unchanged entry keeps its old
                    // change date and user.
                    Entry.TechDaten.GeaendertDatum = DateTime.Now;
                    Entry.TechDaten.GeaendertUser = IdentityManager.User.Acronym;

                    Entry.WriteValues(DbItem);
                    await db.SaveChangesAsync();

                    // The view model now refers to the entity just saved and is refreshed from it,
                    // so later comparisons start from the stored state.
                    Entry.OriginalItem = DbItem;
                    Entry.ReadValues(DbItem);
                }

                return true;
            }
            finally
            {
                // Disposal runs on success and on failure; DbItem stays referenced as OriginalItem
                // after its context is gone.
                await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Passes this instance to the overload below.
        /// </summary>
        internal async Task<bool> UpdateItem()
        {
            return await UpdateItem(this);
        }

        /// <summary>
        /// The entry argument only supplies the ID to look up; the change check, stamps,
        /// WriteValues, ReadValues and OriginalItem used here are this instance's own members.
        /// </summary>
        internal async Task<bool> UpdateItem(AghAbrechnungViewModel entry)
        {
            // Same pattern as the participant overload: own context, load by ID, write and save
            // only on changes, dispose in finally.
            QlDataContext db = ConnectionManager.NewDataContext("UpdateItem");

            try
            {
                // Get database item
                var DbItem = await db.AghAbrechnungen.SingleAsync(x => x.ID == entry.OriginalItem.ID);

                // If we have changes then save to the database
                if (HasChanges)
                {
                    TechDaten.GeaendertDatum = DateTime.Now;
                    TechDaten.GeaendertUser = IdentityManager.User.Acronym;

                    WriteValues(DbItem);
                    await db.SaveChangesAsync();

                    OriginalItem = DbItem;
                    ReadValues(DbItem);
                }

                return true;
            }
            finally
            {
                await db.DisposeAsync();
            }
        }

        /// <summary>
        /// For each field, the first entry's value goes into editEntry only when every entry has
        /// that same value; otherwise editEntry keeps what it had. With entries whose Urlaubstage
        /// are 2, 2, 3 the field is left alone. entries must not be empty, since First() throws;
        /// with one entry rest is empty, All is true, and every field is copied.
        /// </summary>
        private void ApplyCommonValues(AghAbrechnungenTnViewModel editEntry, AghAbrechnungenTnViewModel[] entries)
        {
            var first = entries.First();
            var rest = entries.Skip(1).ToArray();

            // take first if all of them are equal
            if (rest.All(x => x.AnerkannteTeilnahmetage == first.AnerkannteTeilnahmetage))
                editEntry.AnerkannteTeilnahmetage = first.AnerkannteTeilnahmetage;
            if (rest.All(x => x.Anwesenheitstage == first.Anwesenheitstage))
                editEntry.Anwesenheitstage = first.Anwesenheitstage;
            if (rest.All(x => x.AuszahlungBestätigtAm == first.AuszahlungBestätigtAm))
                editEntry.AuszahlungBestätigtAm = first.AuszahlungBestätigtAm;
            if (rest.All(x => x.AuszahlungFK == first.AuszahlungFK))
                editEntry.AuszahlungFK = first.AuszahlungFK;
            if (rest.All(x => x.AuszahlungGesamt == first.AuszahlungGesamt))
                editEntry.AuszahlungGesamt = first.AuszahlungGesamt;
            if (rest.All(x => x.AuszahlungMAE == first.AuszahlungMAE))
                editEntry.AuszahlungMAE = first.AuszahlungMAE;
            if (rest.All(x => x.AuszahlungMKP == first.AuszahlungMKP))
                editEntry.AuszahlungMKP = first.AuszahlungMKP;
            if (rest.All(x => x.AuszahlungTnStunden == first.AuszahlungTnStunden))
                editEntry.AuszahlungTnStunden = first.AuszahlungTnStunden;
            if (rest.All(x => x.AuszahlungTnT == first.AuszahlungTnT))
                editEntry.AuszahlungTnT = first.AuszahlungTnT;
            if (rest.All(x => x.FahrkostenIndividuell == first.FahrkostenIndividuell))
                editEntry.FahrkostenIndividuell = first.FahrkostenIndividuell;
            if (rest.All(x => x.FahrkostenMonatlich == first.FahrkostenMonatlich))
                editEntry.FahrkostenMonatlich = first.FahrkostenMonatlich;
            if (rest.All(x => x.FehltageEntschuldigt == first.FehltageEntschuldigt))
                editEntry.FehltageEntschuldigt = first.FehltageEntschuldigt;
            if (rest.All(x => x.FehltageUnentschuldigt == first.FehltageUnentschuldigt))
                editEntry.FehltageUnentschuldigt = first.FehltageUnentschuldigt;
            if (rest.All(x => x.IsAuszahlungAuftrag == first.IsAuszahlungAuftrag))
                editEntry.IsAuszahlungAuftrag = first.IsAuszahlungAuftrag;
            if (rest.All(x => x.IsAuszahlungErledigt == first.IsAuszahlungErledigt))
                editEntry.IsAuszahlungErledigt = first.IsAuszahlungErledigt;
            if (rest.All(x => x.MaeProStunde == first.MaeProStunde))
                editEntry.MaeProStunde = first.MaeProStunde;
            if (rest.All(x => x.Praktikumstage == first.Praktikumstage))
                editEntry.Praktikumstage = first.Praktikumstage;
            if (rest.All(x => x.Programm == first.Programm))
                editEntry.Programm = first.Programm;
            if (rest.All(x => x.Qualifizierungstage == first.Qualifizierungstage))
                editEntry.Qualifizierungstage = first.Qualifizierungstage;
            if (rest.All(x => x.Status == first.Status))
                editEntry.Status = first.Status;
            if (rest.All(x => x.Teilnahmetage == first.Teilnahmetage))
                editEntry.Teilnahmetage = first.Teilnahmetage;
            // A new ZeitraumType is built from the first entry's value instead of assigning the
            // same instance to editEntry.
            if (rest.All(x => x.Teilnahmezeitraum == first.Teilnahmezeitraum))
                editEntry.Teilnahmezeitraum = new ZeitraumType(first.Teilnahmezeitraum);
            // object.Equals treats two nulls as equal and otherwise compares with Equals.
            if (rest.All(x => object.Equals(x.TnStundenMonatlich, first.TnStundenMonatlich)))
                editEntry.TnStundenMonatlich = first.TnStundenMonatlich;
            // Doubles are compared within 0.0001 rather than exactly, so 19.5 and 19.50001 count
            // as the same value.
            if (rest.All(x => Math.Abs(x.TnStundenWöchentlich - first.TnStundenWöchentlich) < 0.0001))
                editEntry.TnStundenWöchentlich = first.TnStundenWöchentlich;
            if (rest.All(x => Math.Abs(x.TnTage - first.TnTage) < 0.0001))
                editEntry.TnTage = first.TnTage;
            if (rest.All(x => x.Urlaubstage == first.Urlaubstage))
                editEntry.Urlaubstage = first.Urlaubstage;
            if (rest.All(x => x.VorabAusgezahlt == first.VorabAusgezahlt))
                editEntry.VorabAusgezahlt = first.VorabAusgezahlt;
            if (rest.All(x => x.VorabAuszahlungsdatum == first.VorabAuszahlungsdatum))
                editEntry.VorabAuszahlungsdatum = first.VorabAuszahlungsdatum;
            if (rest.All(x => x.VorabBemerkung == first.VorabBemerkung))
                editEntry.VorabBemerkung = first.VorabBemerkung;
            if (rest.All(x => x.Zahlungsart == first.Zahlungsart))
                editEntry.Zahlungsart = first.Zahlungsart;
            if (rest.All(x => x.Zahlungsbedingung == first.Zahlungsbedingung))
                editEntry.Zahlungsbedingung = first.Zahlungsbedingung;
        }

        /// <summary>
        /// Shows the execution parameter dialog for AGH accounting, prefilled from the billing
        /// record, and runs StartProcessInvoice with the entered settings.
        /// </summary>
        internal async void StartProcessInvoiceDialog(AghAbrechnungen Abrechnung, AghAbrechnungenTnViewModel[] Tn)
        {
            IDialogService Dlg = this.GetDialogService("ExecuteTemplateDialog");

            // Create new dialog
            var CurrentItem = new ExecuteTemplateDialogViewModel(ExecutionSources.AghAccounting);

            // Set default activity period
            var Abrechnungsmonat = new DateTime(Abrechnung.Jahr, Abrechnung.Monat, 1);
            // The period spans the whole billing month: for Monat 2 it runs from day 1 to one day
            // before the first of the next month, that is the 28th or 29th.
            CurrentItem.PerformancePeriod = new ZeitraumType(Abrechnungsmonat, Abrechnungsmonat.AddMonths(1).AddDays(-1));

            // Today without its time part.
            CurrentItem.ReferenceDate = DateTime.Now.Date;

            // Each OK runs the processing. Success reaches the final break. Any other dialog
            // result ends the loop without processing.
            while (Dlg.ShowDialog(new[] { EditOkDialogCommand, EditCancelDialogCommand }, "Ausführungsparameter erfassen", CurrentItem) == EditOkDialogCommand)
            {
                try
                {
                    await StartProcessInvoice(Abrechnung, Tn, CurrentItem);
                }
                catch (Exception exe)
                {
                    // Retry is the default answer. Retry continues the loop and reopens the dialog
                    // with the same CurrentItem, so the entered parameters stay; Cancel leaves the
                    // loop.
                    MsgResult answer = Msg.Show(
                        "Belege",
                        "Fehler bei der Ausführung",
                        $"Es trat folgender Fehler bei der Ausführung der Vorlage(n) auf:<br/><br/>{exe.Message}<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.",
                        MsgButtons.RetryCancel,
                        MsgIcons.Error,
                        exe,
                        MsgResult.Retry
                        );

                    if (answer == MsgResult.Cancel)
                        break;

                    continue;
                }
                break;
            }
        }

        private async Task ProcessInvoiceAsync(Auftraege Auftrag, AghAbrechnungen Abrechnung, IEnumerable<AghAbrechnungenTnViewModel> Tn, Wirtschaftsjahre Wirtschaftsjahr, ExecuteTemplateDialogViewModel Settings)
        {
            QlDataContext db = ConnectionManager.NewDataContext("ProcessInvoiceAsync");

            try
            {
                // Only tax types not marked deleted and belonging to the current client are
                // loaded.
                var steuerarten = await db.Steuerarten.Where(x => !x.TechDaten.Geloescht && x.MandantID == IdentityManager.ClientId).ToArrayAsync();
                // The label for a nonzero rate is MwSt. followed by the rate times 100 and a
                // percent sign; a zero rate shows the short code instead.
                var Mehrwertsteuerbeträge = new List<SimpleVAT>(steuerarten.Select(p => new SimpleVAT()
                {
                    MwStArt = p.ID,
                    Satz = p.Satz,
                    Kürzel = p.Kuerzel,
                    AnzeigeKürzel = p.Satz != 0 ? $"MwSt. {p.Satz * 100}%" : p.Kuerzel
                }));


                // Participants flagged Ausgeschieden are dropped even when other status flags are
                // combined with it, as are those whose total payout is zero or null, since
                // GetValueOrDefault turns null into zero. Negative totals are kept.
                var ProcessableTn = Tn.Where(x => !x.Status.HasFlag(AghAbrechnungTnStatus.Ausgeschieden) && x.AuszahlungGesamt.GetValueOrDefault() != decimal.Zero).ToArray();

                // Create one consolidated invoice
                var NewConsolidatedInvoice = await CreateConsolidatedInvoiceAsync(Auftrag, Abrechnung, ProcessableTn, Mehrwertsteuerbeträge, Wirtschaftsjahr, Settings);

                // Create separate invoices for each participant
                var NewIndividualInvoices = await CreateIndividualInvoicesAsync(Auftrag, Abrechnung, ProcessableTn, Mehrwertsteuerbeträge, Wirtschaftsjahr, Settings);

                // Add invoices to database, the consolidated one only if it has an amount
                IEnumerable<InvoiceViewModel> Invoices = NewConsolidatedInvoice.GesamtbetragNetto > decimal.Zero
                    ? NewIndividualInvoices.Append(NewConsolidatedInvoice)
                    : NewIndividualInvoices;

                // Each invoice is completed with the loaded tax list before it is added to the
                // context. This context writes nothing until the single SaveChangesAsync below.
                foreach (var Item in Invoices)
                {
                    await InvoiceManager.Instance.CompleteInvoice(Item.OriginalItem, null, true, Mehrwertsteuerbeträge);

                    db.Rechnungen.Add(Item.OriginalItem);
                }

                // One save for all invoices; if completion or adding throws first, this context
                // saves none of them.
                await db.SaveChangesAsync();
            }
            finally
            {
                // Disposed whether the save succeeded or not.
                await db.DisposeAsync();
            }
        }

        /// <summary>
        /// The mode starts as Rechnung. Only the two Nebenverdienst invoice types switch it to
        /// Überweisung; the first case group and any unlisted type leave it at Rechnung.
        /// </summary>
        private static RechnungenZahlungsbedingungen EvaluateZahlungsbedingung(RechnungArten TemplateGroupType, RechnungenZahlungsbedingungen[] Zahlungsbedingungen, AghAbrechnungenTnViewModel TnItem)
        {
            // Determine method
            var Zahlungsmodus = ZahlungsbedingungModus.Rechnung;
            switch (TemplateGroupType)
            {
                case RechnungArten.RueckrechnungLeistung:
                case RechnungArten.Beihilfe:
                case RechnungArten.Ruecklastschrift:
                    Zahlungsmodus = ZahlungsbedingungModus.Rechnung;
                    break;

                case RechnungArten.NebenverdienstOffen:
                case RechnungArten.NebenverdienstPauschal:
                    Zahlungsmodus = ZahlungsbedingungModus.Überweisung;
                    break;
            }
            // Returns the first condition whose Zahlungsweise equals the participant's
            // Zahlungsbedingung as an int and whose Modus matches the mode, or null if none does.
            // For NebenverdienstPauschal and a participant setting of 2, the match needs
            // Zahlungsweise 2 and the Überweisung mode.
            return Zahlungsbedingungen.FirstOrDefault(x => x.Zahlungsweise == (int)TnItem.Zahlungsbedingung && x.Modus == (int)Zahlungsmodus);
        }
    }
}
