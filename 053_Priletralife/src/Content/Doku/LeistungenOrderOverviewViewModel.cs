/*
 * Page view model that lists the Leistungen, summaries and Kontingente of orders. Orders,
 * Products, OrderUeMinutes and OrderDebitors act as lookup tables. GetViewModelParameters turns
 * them into per-item parameters. DisplayLeistungen first builds Kontingent entries, then assigns
 * each ungrouped Fall or Fachleistung to a matching summary or Kontingent, and finally fills Items
 * and Groups. Changing SelectedProductId refreshes NeededTnStatus and reloads the data.
 * BeforeUpdate blocks saving when a shown Leistungsempfänger is left empty.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.DynamicBinding;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Managers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Doku
{
	public class LeistungenOrderOverviewViewModel : LeistungenBaseViewModel
	{
		#region Constructors

		public LeistungenOrderOverviewViewModel(LeistungenPageViewModel parent) : base(parent)
		{

		}	//	LeistungenOrderOverviewViewModel

		#endregion

		#region Properties

		public override string RightsTitle
		{
			get
			{
				return "Leistungsübersicht (Auftrag)";
			}	//	RightsTitle
		}	//	RightsTitle

		public override string RightsDescription
		{
			get
			{
				return "Dieser Programmbereich gestattet das Dokumentieren und Auswerten von erbrachten Leistungen.";
			}	//	RightsDescription
		}	//	RightsDescription

		public override BasePage.NeededTnTeilnahmestatus NeededTnStatus
		{
			get
			{
				// With no product selected the page needs an active order. Once a product is
				// chosen, no participation status is required.
				if (SelectedProductId.HasValue == false)
					return BasePage.NeededTnTeilnahmestatus.ActiveAuftragID;

				return BasePage.NeededTnTeilnahmestatus.None;
			}	//	get
		}	//	NeededTnStatus

		public int? SelectedProductId
		{
			get { return GetValue<int?>(); }
			set { SetValue(value, OnSelectedProductIdChanged); }
		}	//	SelectedProductId

		/// <summary>
		/// NeededTnStatus is raised because its value depends on SelectedProductId. A fresh
		/// LoadEventMessage then reloads the list for the new product.
		/// </summary>
		private void OnSelectedProductIdChanged()
		{
			RaisePropertyChanged(nameof(NeededTnStatus));
			LoadData(new LoadEventMessage());
		}	//	OnSelectedProductIdChanged

		public string ProductSelectionNullText
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}	//	ProductSelectionNullText

		public IEnumerable<Auftraege> Orders
		{
			get { return GetValue<IEnumerable<Auftraege>>(); }
			set { SetValue(value); }
		}       //  Orders

		public IEnumerable<Produkte> Products
		{
			get { return GetValue<IEnumerable<Produkte>>(); }
			set { SetValue(value); }
		}	//	Products

		/// <summary>
		/// Keyed by order ID. DisplayLeistungen indexes it directly for each Kontingent, so every
		/// Kontingent's order needs an entry there. GetViewModelParameters falls back to 0 instead.
		/// </summary>
		public Dictionary<int, int> OrderUeMinutes
		{
			get { return GetValue<Dictionary<int, int>>(); }
			set { SetValue(value); }
		}	//	OrderUeMinutes

		/// <summary>
		/// Keyed by order ID. Missing entries are allowed and give a null debitor.
		/// </summary>
		public Dictionary<int, Kontakte> OrderDebitors
		{
			get { return GetValue<Dictionary<int, Kontakte>>(); }
			set { SetValue(value); }
		}	//	OrderDebitors

		#endregion


		internal override async Task<bool> BeforeUpdate(LeistungEditBaseViewModel item, bool isAdding)
		{
			// The check applies only when the edit view shows the Leistungsempfänger. A missing
			// TeilnahmeverlaufId then shows a message and returns false before the base validation
			// runs.
			if (item.ShowLeistungsempfänger)
			{
				if (item.Leistung.TeilnahmeverlaufId.HasValue == false)
				{
					Msg.Show("Leistungen", "Vorgehensweise nicht möglich", "Es wurde kein Leistungsempfänger angegeben.<br/><br/>Diese Angabe ist obligatorisch.<br/><br/>Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab.");
					return false;
				}   //	if
			}   //	if

			return await base.BeforeUpdate(item, isAdding);
		}	//	BeforeUpdate

		#region Public methods

		public override LeistungBaseViewModel CreateNewLeistungViewModel(Leistungsart Type, Leistungen OriginalItem = null)
		{
			// The entity is created before the type is checked.
			Leistungen Entry = LeistungenManager.Instance.CreateLeistung(Type, OriginalItem);

			switch (Type)
			{
				case Leistungsart.Fall:
				case Leistungsart.Fachleistung:
					// Parameters use the active order and the selected product but no persons, so
					// no Leistungserbringer or Teilnehmer is resolved.
					return new LeistungOrderOverviewViewModel(Entry, GetViewModelParameters(Array.Empty<PersonenBase>(), AuftragContainer.AktivAuftragID, SelectedProductId, null, null));

				case Leistungsart.Zusammenfassung:
					// Summaries are built from the entity alone, without order parameters.
					return new LeistungGroupViewModel(Entry);

				default:
					throw new NotSupportedException($"{nameof(LeistungenOrderOverviewViewModel)}::{nameof(NewEntryViewModel)} - type {Type} is not supported!");
			}	//	switch
		}	//	CreateNewLeistungViewModel

		public override LeistungEditBaseViewModel CreateNewEditViewModel(LeistungBaseViewModel item, object parameter)
		{
			// The parameter is ignored. Every edit view receives the current Groups.
			return new LeistungEditViewModel(item, Groups);
		}	//	CreateNewEditViewModel

		#endregion

		#region Protected methods

		/// <summary>
		/// Kontingent entries are added first. Every remaining Leistung follows in input order,
		/// except summaries for Asa Suf products, which are not shown.
		/// </summary>
		private void DisplayLeistungen(IEnumerable<Leistungen> Leistungen, IEnumerable<PersonenBase> Persons, IEnumerable<Kontingente> Kontingente)
		{
			List<LeistungBaseViewModel> items = new List<LeistungBaseViewModel>();

			//	Collect all Kontingente, they are to be merged into Leistungen or to create empty Leistungen where Kontingent has no Leistung
			KontingentViewModel[] kontingentViewModels = Kontingente.Select(x => new KontingentViewModel(x, OrderUeMinutes[(int)x.AuftragID])).ToArray();

			//	Products of orders with Asa extension
			AuftragEnhancedProperties[] orderProperties = Orders.Where(x => x.Eigenschaften != null).Select(x => AufträgeManager.GetEnhancedProperties(x)).ToArray();
			// Product IDs configured as the Asa Suf product on any order that has Eigenschaften.
			int[] sufProductIds = orderProperties.Where(x => x.AsaProductSuf.HasValue).Select(x => x.AsaProductSuf.Value).ToArray();

			foreach (KontingentViewModel Item in kontingentViewModels)
			{
				// Kontingent parameters carry no persons. AuftragId must be set, because .Value is
				// read.
				LeistungOrderOverviewParameters parameters = GetViewModelParameters(null, Item.AuftragId.Value, Item.ProduktId, null, null);

				LeistungKontingentViewModel entry = new LeistungKontingentViewModel(Item, parameters);
				// A Kontingent with neither bound takes over the order's period. Single requires
				// exactly one loaded order with that ID.
				if ((entry.Zeitraum.Von == null) && (entry.Zeitraum.Bis == null))
				{
					Auftraege order = Orders.Single(x => x.ID == Item.AuftragId.Value);
					entry.Zeitraum.Von = order.Zeitraum.Von;
					entry.Zeitraum.Bis = order.Zeitraum.Bis;
				}   //  if

				items.Add(entry);
			}   //  foreach

			//	Zusammenfassungen sorted by start, Fall- and Fachleistungen
			List<Leistungen> entrysPublic = Leistungen.ToList();
			// Summaries without a start sort first as DateTime.MinValue. FirstOrDefault below
			// therefore prefers the earliest-starting match.
			Leistungen[] entrysPublicZ = entrysPublic.Where(x => x.Art == (int)Leistungsart.Zusammenfassung).OrderBy(x => x.Zeitraum.Von ?? DateTime.MinValue).ToArray();
			Leistungen[] entrysPublicF = entrysPublic.Where(x => x.Art == (int)Leistungsart.Fall || x.Art == (int)Leistungsart.Fachleistung).ToArray();

			// Summaries whose product is an Asa Suf product are removed both from the candidate
			// groups and from the displayed entries.
			Leistungen[] entrysPublicZAsa = entrysPublicZ.Where(x => x.ProduktId.HasValue && sufProductIds.Contains(x.ProduktId.Value)).ToArray();
			if (entrysPublicZAsa.Any())
			{
				//	Zusammenfassungen with Asa extension are handled separately because of the grouping logic
				entrysPublicZ = entrysPublicZ.Except(entrysPublicZAsa).ToArray();
				foreach (var item in entrysPublicZAsa)
				{
					entrysPublic.Remove(item);
				}   //  foreach
			}   //  if

			foreach (Leistungen item in entrysPublicF)
			{
				// A Leistung that points to a removed Asa summary loses its group and is then
				// regrouped like any ungrouped entry.
				if ((item.GruppeId != null) && entrysPublicZAsa.Any(x => x.ID == item.GruppeId.Value))
					item.GruppeId = null;

				if (item.GruppeId == null)
				{
					// A summary matches when it has the same Teilnahmeverlauf, either the same
					// product or no product, and a period that contains the Leistung's start. A
					// missing start is tested as the default DateTime.
					var group = entrysPublicZ.FirstOrDefault(x => x.TeilnahmeverlaufID == item.TeilnahmeverlaufID && (x.ProduktId == null || x.ProduktId == item.ProduktId) && x.Zeitraum.Contains(item.Zeitraum.Von.GetValueOrDefault(), false, false, false));
					if (group != null)
						item.GruppeId = group.ID;
				}	//	if
			}   //  foreach

			foreach (Leistungen ds in entrysPublic)
			{
				// Entries still without a group, including summaries, go to the first Kontingent
				// of the same order. A Kontingent without a product matches by period, and one
				// with a product matches by product ID. For example, a Kontingent for product 7
				// takes every ungrouped entry of its order with product 7, whatever its date.
				if (ds.GruppeId == null)
				{
					LeistungKontingentViewModel kontingent = items.OfType<LeistungKontingentViewModel>().FirstOrDefault(x => x.AuftragId.HasValue && x.AuftragId.Value == ds.Teilnahmeverlauf.AuftragID.Value && (x.ProduktId == null ? x.Zeitraum.Contains(ds.Zeitraum.Von.GetValueOrDefault(), false, false, false) : x.ProduktId == ds.ProduktId));
					if (kontingent != null)
						ds.GruppeId = kontingent.Id;
				}   //	if

				// The Leistungserbringer is resolved from PersonID and the Teilnehmer from the
				// Teilnahmeverlauf. Teilnahmeverlauf.AuftragID must be set.
				LeistungOrderOverviewParameters parameters = GetViewModelParameters(Persons, ds.Teilnahmeverlauf.AuftragID.Value, ds.ProduktId, ds.PersonID, ds.Teilnahmeverlauf.TeilnehmerID);
				if (ds.Art == (int)Leistungsart.Zusammenfassung)
				{
					items.Add(new LeistungGroupViewModel(ds, parameters));
				}
				else
				{
					LeistungOrderOverviewViewModel leistung = new LeistungOrderOverviewViewModel(ds, parameters);
					items.Add(leistung);
				}   //	if
			}

			// Groups is filtered from the same list, so every group offered also appears in Items.
			Groups = new ObservableCollection<LeistungGroupViewModel>(items.OfType<LeistungGroupViewModel>());
			Items = new ObservableCollection<LeistungBaseViewModel>(items);
		}   //  DisplayLeistungen

		#endregion

		#region Private methods

		private LeistungOrderOverviewParameters GetViewModelParameters(IEnumerable<PersonenBase> Persons, int OrderId, int? ProduktId, int? LeistungserbringerId, int? TeilnehmerId)
		{
			// An order that is not loaded gives 0 unit minutes, no order and no LBR; a missing
			// debitor is allowed and gives null.
			OrderUeMinutes.TryGetValue(OrderId, out int ueMinutes);
			// SingleOrDefault gives null for an unknown product but throws if the ID occurs twice.
			Produkte product = ProduktId.HasValue ? Products.SingleOrDefault(x => x.ID == ProduktId.Value) : null;
			Auftraege order = Orders.SingleOrDefault(x => x.ID == OrderId);
			// LBR counts as inactive when the order is not loaded.
			bool lbrActive = order?.Konfig.IsLbrActive ?? false;
			Kontakte orderDebitor = OrderDebitors.ContainsKey(OrderId) ? OrderDebitors[OrderId] : null;
			PersonenBase leistungserbringer = LeistungserbringerId.HasValue ? Persons.SingleOrDefault(x => x.ID == LeistungserbringerId.Value) : null;
			PersonenBase teilnehmer = TeilnehmerId.HasValue ? Persons.SingleOrDefault(x => x.ID == TeilnehmerId.Value) : null;
			return new LeistungOrderOverviewParameters(lbrActive, ueMinutes, product, order, orderDebitor, leistungserbringer, teilnehmer);
		}   //  GetViewModelParameters

		private void EnsureSelectedProduct()
		{
			// An existing selection is kept.
			if (SelectedProductId.HasValue)
				return;

			if (AuftragContainer.HasAuftrag && AuftragContainer.AktivAuftrag.ProdukteID.HasValue)
			{
				int productId = AuftragContainer.AktivAuftrag.ProdukteID.Value;
				// The value is set without passing OnSelectedProductIdChanged, so unlike the
				// property setter this triggers no reload. Only NeededTnStatus is raised.
				SetValue(productId, propertyName: nameof(SelectedProductId));
				RaisePropertyChanged(nameof(NeededTnStatus));
			}   //  if
		}   //  EnsureSelectedProduct

		#endregion
	}	//	LeistungenOrderOverviewViewModel
}	//	Priletra.life.Content.Doku
