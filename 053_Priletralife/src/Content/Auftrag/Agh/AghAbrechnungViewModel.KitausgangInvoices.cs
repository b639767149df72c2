/*
 * Creates one down-payment invoice for each processable participant entry of a contract and
 * returns the invoices wrapped in view models. The template group and its resolved payment terms
 * are loaded once before the loop and are reused for every invoice. Each invoice is saved right
 * after its properties are set, so that payments and bank data can be attached to it. A final save
 * then stores all invoices together with those additions.
 */
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using Priletra.life.BillingDocumentsPersistence.V2;
using Priletra.life.Content.AghAbrechnungDialog;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.Content.Faktura;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Interfaces;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Priletra.life.Utilities;
using Priletra.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.Agh
{
	/// <summary>
	/// View Model der Ansicht zum Rechnungs-Inhalt
	/// </summary>
	public partial class AghAbrechnungViewModel : SingleDbDataItemViewModel<AghAbrechnungen>
	{
		/// <summary>
		/// Erzeugt die Rechnungen für Ausgabekitatransfers
		/// </summary>
		/// <param name="Auftrag"></param>
		/// <param name="ProcessableTn"></param>
		/// <param name="Abrechnung"></param>
		/// <param name="Settings"></param>
		/// <param name="Mehrwertsteuerbeträge"></param>
		/// <param name="Wirtschaftsjahr"></param>
		/// <returns></returns>
		public async Task<List<InvoiceViewModel>> ErzeugeRechnungAghKitausgang(
			Auftraege Auftrag,
			IEnumerable<AghAbrechnungenTnViewModel> ProcessableTn,
			AghAbrechnungen Abrechnung,
			ExecuteTemplateDialogViewModel Settings,
			List<SimpleVAT> Mehrwertsteuerbeträge,
			Wirtschaftsjahre Wirtschaftsjahr)
		{
			var re = new List<InvoiceViewModel>();
			// If the contract has no invoice recipient, First() throws before any invoice is
			// created.
			var rechnungsempfänger = Auftrag.RelRechnungenempfaenger.First().RelLieferanschriften;


			// Zahlungsbedingungen der aktuellen Rechnungsvorlage auslesen
			var Vorlage = await DataContextManager.Current.GetItemById<RechnungsvorlageGruppen>(Settings.PatternGroup.Elementid);
			var Zahlungsbedingungen = await Vorlage.ResolvePayments();

			// With an empty participant sequence nothing is created, and an empty list is
			// returned.
			foreach(var splittedTn in ProcessableTn)
			{
				// Gross and net amounts come from the participant's own prices, so every invoice
				// carries only that entry's share. The invoice is saved here already, so a failure
				// later in the loop leaves the earlier invoices stored.
				var rechnung = await new Rechnungen().SetProperties(new {
					RelAuftrag = Auftrag,
					GetestetDatum = DateTime.Now,
					BetragBrutto = Convert.ToDecimal(splittedTn.TeilnehmerPreis),
					BetragNetto = Convert.ToDecimal(splittedTn.TeilnehmerPreisNetto),
					RechnungAktuell = false,
					Status = Convert.ToInt32(RechnungStatus.ready),
					Rechnungsdatum = DateTime.Now,
					Leistungsstatus = 0,
					Rechnungsart = (int)RechnungArten.Abschlagsrechnung,
					Wirtschaftsjahr = Wirtschaftsjahr,
					RelHauptplan = Auftrag.RelAnbieterplan.RelHauptplan,
					RelAnbieterplan = Auftrag.RelAnbieterplan,
					RelRechnungskategorie = await DataContextManager.Current.GetItemById<Rechnungskategorien>(Auftrag.RelAnbieterplan.RelFach.RelRechnungskategorie.Id),
					RelVon = Auftrag.RelAbteilungsvorgesetzter,
					RelKostenstelle = await DataContextManager.Current.GetItemById<Kostenstellen>(Wirtschaftsjahr.RelKostentraeger.RelKostenstelle.Id),
				}).Save();

				// Links the invoice to the approval notice of the participant's billing.
				await splittedTn.RelAghAbrechnung.RelAgh.Entity.RelBewilligungsbescheid.Invoices.Add(rechnung);

				//	Abschlagsrechnungen dürfen jeder Zeit gelöscht werden.
				rechnung.CanBeDeleted = true;

				// Rechnungen in der Datenbank speichern, um den Rechnungen auch gleich Bankverbindungen zuweisen zu können
				await new Rechnungen().SaveList(new List<Rechnungen>() { rechnung });

				// Alle Zahlungsbedingungen speichern
				foreach(var payment in Zahlungsbedingungen)
				{
					// Every invoice receives the same resolved payment terms of the template.
					rechnung.AddPayment(payment);
				}

				// The modifier treats this invoice as the billing's total amount.
				await Vorlage.SelectedPayment.AssignPaymentToBilling(rechnung, InvoiceModifiers.InvoiceIsBillingTotalAmount);

				await AssignBankData(rechnung, Settings);

				//	Erstellter Kostenträger auf die Zahlung verweisen
				rechnung.AddPayment(RechnungenHelper.CreateFictitiousPayment((decimal)Wirtschaftsjahr.Kostentraegerbetrag, Wirtschaftsjahr.RelKostentraeger, rechnung));

				User Ansprechpartner = null;

				// The provider argument receives the contract's carrier as well.
				re.Add(new InvoiceViewModel(
					rechnung,
					Auftrag,
					rechnungsempfänger,
					Auftrag.RelAnbieterplan,
					Auftrag.RelAbteilungsvorgesetzter,
					Auftrag.RelTraeger,
					Auftrag.RelTraeger, // RelLeistungserbringer
					Settings.PatternGroup,
					Ansprechpartner,
					Mehrwertsteuerbeträge));
			}

			// Rechnungen neu erzeugen
			var invoiceList = re.Select(iwm => iwm.Model);
			// Saves all invoices again, now including their payments and bank data.
			await new Rechnungen().SaveList(invoiceList);

			// View models come back in the order of the participant entries.
			return re;
		}
	}
}
