/*
 * Edits a print definition through a detached set of bindable properties. ReadValues copies the
 * item's name, description and both default flags into these properties, along with whether a
 * report sub-id is set. WriteValues copies name, description and the flags back. The constructors
 * decide whether the sub-id option is shown and which alias text goes with it.
 */
using Priletra.life.Identity;
using System;
using System.Windows;
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Printing
{
	public class PrintDefinitionEditViewModel : SingleDataItemViewModel<PrintOdDefinitionViewModel>
	{
		public string Name
		{
			get { return GetValue<string>("Name"); }
			set { SetValue(value, "Name"); }
		}
		
		public string Description
		{
			get { return GetValue<string>("Description"); }
			set { SetValue(value, "Description"); }
		}
		
		/// <summary>
		/// Evaluated on every read from IdentityManager.IsSeltaniaDevDB; nothing in this class
		/// raises a change for it.
		/// </summary>
		public Visibility IsSeltaniaDevDbVisibility => IdentityManager.IsSeltaniaDevDB.ToVisibility();
		public bool IsQlDefault { get => GetValue<bool>("IsQlDefault"); set => SetValue(value, nameof(IsQlDefault)); }
		public bool IsDefault { get => GetValue<bool>("IsDefault"); set => SetValue(value, nameof(IsDefault)); }
		public Visibility UseReportSubIdVisibility { get => GetValue<Visibility>(); set => SetValue(value); }
		public bool UseReportSubId { get => GetValue<bool>(); set => SetValue(value); }
		public string ReportSubIdAlias { get => GetValue<string>(); set => SetValue(value); }
		
		
		public PrintDefinitionEditViewModel(PrintOdDefinitionViewModel originalItem) : base(originalItem)
		{
			UseReportSubIdVisibility = Visibility.Visible;
			ReportSubIdAlias = "Auswertung ist von der SubId abhängig";
		}
		
		/// <summary>
		/// Chains to the first constructor so its defaults are set first, then replaces the sub-id
		/// visibility and alias with the caller's values.
		/// </summary>
		public PrintDefinitionEditViewModel(PrintOdDefinitionViewModel originalItem, bool showReportSubIdOptioon, string reportSubIdAlias) : this(originalItem)
		{
			UseReportSubIdVisibility = showReportSubIdOptioon.ToVisibility();
			ReportSubIdAlias = reportSubIdAlias;
		}
		
		public override void ReadValues(PrintOdDefinitionViewModel Item)
		{
			// A null item leaves every property at its current value.
			if (Item is null)
				return;
			Name = Item.Name;
			Description = Item.Description;
			IsQlDefault = Item.IsQlDefault;
			IsDefault = Item.IsDefault;
			// Derived flag: ReportSubId = 5 gives true, a null ReportSubId gives false.
			UseReportSubId = Item.ReportSubId.HasValue;
		}

		public override void WriteValues(PrintOdDefinitionViewModel Item)
		{
			// Each value is assigned only when it differs by object.Equals, so unchanged fields,
			// including two nulls, are not reassigned on the item.
			if (!object.Equals(Name, Item.Name))
			{
				Item.Name = Name;
			}
			if (!object.Equals(Description, Item.Description))
			{
				Item.Description = Description;
			}
			if (!object.Equals(IsQlDefault, Item.IsQlDefault))
			{
				Item.IsQlDefault = IsQlDefault;
			}
			if (!object.Equals(IsDefault, Item.IsDefault))
			{
				Item.IsDefault = IsDefault;
			}
		}
	}

}
