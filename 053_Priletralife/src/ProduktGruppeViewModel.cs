using System;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using System.Security;
using System.Linq.Expressions;
using NLog;

using Priletra.life.Identity;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Infrastructure.Extensions;
using Raldero.Components.Dialogs;
using Qualalix.Ifx.WPF.Dialogs;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using Raldero.Components.Extensions;

namespace Priletra.life
{
	/// <summary>
	/// Editable view model over one product group entity; ReadValues and WriteValues copy fields
	/// between the entity and the view model.
	/// </summary>
	public class ProduktGruppeViewModel : SingleDbDataItemViewModel<Produktgruppen>
	{
		public ProduktGruppeViewModel(Produktgruppen OriginalItem)
		{
			//Achtung, wenn ein neues Item erstellt wird ist die TechDatenType nicht gesetzt weil erst innherhalb des Konstruktors
			//ReadValues wird auf das OriginalItem zugegriffen. Innerhalb des ViewModels macht deshalb ein reiner Zugriff auf das
			//SourceDaten Element keinen Sinn.
			this.TechDaten = new TechDatenType();

			// ReadValues runs before OriginalItem is set, so anything triggered during it must not
			// rely on OriginalItem.
			this.ReadValues(OriginalItem);
			this.OriginalItem = OriginalItem;
		}

		// Integer für die ID des Eintrags
		public int Id
		{
			get => this.GetValue<int>();
			set => this.SetValue(value);
		}

		public int? AuftragstypId
		{
			get => this.GetValue<int?>();
			set => this.SetValue(value, OnAuftragstypIdChanged);
		}

		public bool IsClientDepended
		{
			get => MandantenId.HasValue;
			set
			{
				// Setting true binds the group to the current client; false clears the client,
				// making the group apply to all clients.
				this.MandantenId = (value == false) ? null : (int?)IdentityManager.ClientId;
				Changed(nameof(IsClientDepended));
				Changed(nameof(IsNotClientDepended));
			}
		}

		public bool IsNotClientDepended
		{
			get => !IsClientDepended;
			set
			{
				// Assigning true clears the client binding; false binds the group to the current client.
				this.IsClientDepended = !value;
			}
		}

		public bool IsGlobalAdmin
		{
			get => IdentityManager.User.IsGlobalAdmin || IdentityManager.User.IsSeltaniaSupport;
		}

		/// <summary>
		/// Zeigt an welcher Mandant aktuell verwendet wird. Unabhängig von der Checkboxbedienung
		/// </summary>
		public string ClientName
		{
			get => "Mandant: " + IdentityManager.ClientName.TrimString(30, "…");
		}

		#region Auftragstyp
		private void OnAuftragstypIdChanged()
		{
			RaisePropertyChanged(nameof(HasOrderTypeVisibility));

			LoadOrderType();
		}

		AuftraegeTypen OrderType;
		internal Auftragstyp? OrderTypeMT;
		/// <summary>
		/// Ladet den bezüglich der AuftragstypID zugehörigen Typ für die Produktgruppe und schreibt 
		/// den darstellen Text in DisplayOrderType.
		/// </summary>
		private async void LoadOrderType()
		{
			var id = AuftragstypId;
			if (id.HasValue)
			{
				await using (var db = ConnectionManager.NewDataContext())
				{
					var orderType = await db.AuftraegeTypen.AsNoTracking().SingleAsync(x => x.ID == id.Value);
					// A load started for an earlier id is dropped, so a slower load cannot
					// overwrite the current type.
					if (AuftragstypId != id)
					{
						return;
					}
					OrderType = orderType;
					OrderTypeMT = AufträgeManager.GetOrderTypeEnum(OrderType.Kuerzel);
					OrderTypeDisplayText = OrderType.Kurzname;
				}
			}
			else
			{
				OrderType = null;
				OrderTypeMT = null;
				OrderTypeDisplayText = null;
			}
		}

		/// <summary>
		/// Liefert den zugehörigen Auftragstypen als lesbaren Text
		/// </summary>
		public string OrderTypeDisplayText
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public Visibility HasOrderTypeVisibility
		{
			get => AuftragstypId.HasValue.ToVisibility();
		}
		#endregion

		public string Bezeichnung
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		/// <summary>
		/// Wird als Text gespeichert
		/// </summary>
		public string Eigenschaften
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public int? MandantenId
		{
			get => this.GetValue<int?>();
			set => this.SetValue(value);
		}

		public TechDatenType TechDaten
		{
			get => this.GetValue<TechDatenType>();
			set => this.SetValue(value);
		}
		public override bool SupportsTechDaten => true;


		/// <summary>
		/// A null item leaves the current values unchanged.
		/// </summary>
		public override void ReadValues(Produktgruppen Item)
		{
			if (Item == null)
			{
				return;
			}

			this.Id = Item.ID;
			this.AuftragstypId = Item.AuftragstypID;
			this.Bezeichnung = Item.Bezeichnung;
			this.Eigenschaften = Item.Eigenschaften;
			this.MandantenId = Item.MandantenID;
			this.WriteTechDaten(this.TechDaten, Item.TechDaten);
		}

		public override void WriteValues(Produktgruppen Item)
		{
			// Each field is assigned only when it differs, so unchanged entities stay unmodified
			// in EF Core's change tracking.
			if (!(Item.ID).Equals(this.Id))
			{
				Item.ID = this.Id;
			}

			if (!(Item.AuftragstypID).Equals(this.AuftragstypId))
			{
				Item.AuftragstypID = this.AuftragstypId;
			}

			if (!object.Equals(Item.Bezeichnung, this.Bezeichnung))
			{
				Item.Bezeichnung = this.Bezeichnung;
			}

			if (!object.Equals(Item.Eigenschaften, this.Eigenschaften))
			{
				Item.Eigenschaften = this.Eigenschaften;
			}

			if (!(Item.MandantenID).Equals(this.MandantenId))
			{
				Item.MandantenID = this.MandantenId;
			}

			this.WriteTechDaten(Item.TechDaten, this.TechDaten);
		}
	}
}
