/*
 * Presents one Feinziel entity for display and editing. ReadValues runs the base copy and then
 * loads competence, time span, status, texts and the participation link. WriteValues does the
 * reverse and touches a column only when its value differs. A change of Status refreshes the
 * computed StatusGrund visibility and prompt text. The class also serves as a link target for goal
 * assignment and as a print source whose print members return fixed values.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Extensions;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Managers;
using Priletra.life.Printing;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using Raldero.Types.Enums;
using System;
using System.Threading.Tasks;
using Raldero.Infrastructure.Extensions;


namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
	public class FeinzielViewModel : EntryBaseDataItemViewModel<Priletra.life.data.EntityClasses.Feinziele>, IZuordnungableItem, ISupportPrinting, ISupportsTeilnahmeverlaufId
	{
		public override bool SupportsTechDaten { get; } = true;
		public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

		public FeinzielViewModel(Priletra.life.data.EntityClasses.Feinziele dbItem, EntryCategories[] categories, bool isReadOnly = false, bool isVorgängerTn = false)
			: base(dbItem, categories, isReadOnly, isVorgängerTn)
		{ }

		public override DokuDataType DataType { get { return DokuDataType.Feinziel; } }

		public int TeilnahmeverlaufId
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}

		public string KompetenzDisplayText
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public int? KompetenzId
		{
			get { return GetValue<int?>(); }
			set { SetValue(value); }
		}

		public ZeitraumType Zeitraum
		{
			get { return GetValue<ZeitraumType>(); }
			set { SetValue(value); }
		}

		public FeinzielStatus Status
		{
			get { return GetValue<FeinzielStatus>(); }
			set { SetValue(value, OnStatusChanged); }
		}
		/// <summary>
		/// Both dependent properties are computed from Status and have no stored value, so they are
		/// announced here on every status change.
		/// </summary>
		private void OnStatusChanged()
		{
			RaisePropertiesChanged(nameof(StatusGrundVisibility), nameof(StatusGrundNullText));
		}
		/// <summary>
		/// A range test on the underlying enum values, so it depends on the numeric order of
		/// FeinzielStatus: every status whose value lies between Abgebrochen and Hinfällig,
		/// inclusive, shows the reason field.
		/// </summary>
		public Visibility StatusGrundVisibility { get { return (Status >= FeinzielStatus.Abgebrochen && Status <= FeinzielStatus.Hinfällig).ToVisibility(); } }

		public string StatusGrundNullText
		{
			get
			{
				// Only the three listed statuses get a prompt; every other status yields null.
				switch (Status)
				{
					case FeinzielStatus.Abgebrochen:
						return "Was wurde nicht erfüllt?";

					case FeinzielStatus.NichtErfüllt:
						return "Warum konnte das Ziel nicht erfüllt werden?";
					case FeinzielStatus.Hinfällig:
						return "Warum ist das Ziel hinfällig?";
				}
				return null;
			}
		}

		public string StatusGrund
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string Ziel
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string Kontrolle
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string Ergebnis
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string Bemerkungen
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public FeinzielViewModel Template
		{
			get { return GetValue<FeinzielViewModel>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// True whenever Template is set.
		/// </summary>
		public bool IsDuplication { get { return Template != null; } }

		public void ApplyKompetenzDisplayText(KompetenzModel kompetenz)
		{
			// A null competence clears the text only when it is not already null, so no redundant
			// assignment happens; any other competence always overwrites it.
			if (kompetenz == null)
			{
				if (KompetenzDisplayText != null)
					KompetenzDisplayText = null;
			}
			else
			{
				KompetenzDisplayText = kompetenz.DisplayText;
			}
		}

		public override void ReadValues(Priletra.life.data.EntityClasses.Feinziele item)
		{
			// The base class copies its own members first; the assignments below are specific to
			// Feinziele.
			base.ReadValues(item);

			KompetenzId = item.KompetenzID;
			TeilnahmeverlaufId = item.TeilnahmeverlaufID;

			// The view model gets its own ZeitraumType built from the entity's value, and the
			// change is raised explicitly right after the assignment.
			Zeitraum = new ZeitraumType(item.Zeitraum);
			RaisePropertyChanged(nameof(Zeitraum));
			Status = (FeinzielStatus)item.Status;
			StatusGrund = item.StatusGrund;
			Ziel = item.Ziel;
			Kontrolle = item.Kontrolle;
			Ergebnis = item.Ergebnis;
			Bemerkungen = item.Bemerkungen;

			// DisplayText is computed from Name and Ziel, so it is announced only after both are
			// loaded.
			RaisePropertyChanged(nameof(DisplayText));
		}

		public override void WriteValues(Priletra.life.data.EntityClasses.Feinziele item)
		{
			base.WriteValues(item);

			if (!Equals(KompetenzId, item.KompetenzID))
				item.KompetenzID = KompetenzId;

			if (!Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID))
				item.TeilnahmeverlaufID = TeilnahmeverlaufId;

			// Equals here relies on ZeitraumType's own equality; when that reports a difference,
			// the entity receives a newly constructed ZeitraumType built from the view model's
			// value.
			if (!Equals(Zeitraum, item.Zeitraum))
				item.Zeitraum = new ZeitraumType(Zeitraum);

			// Status is stored as an int column, so the comparison is on the cast value.
			if (!Equals((int)Status, item.Status))
				item.Status = (int)Status;

			if (!Equals(StatusGrund, item.StatusGrund))
				item.StatusGrund = StatusGrund;

			if (!Equals(Ziel, item.Ziel))
				item.Ziel = Ziel;

			if (!Equals(Kontrolle, item.Kontrolle))
				item.Kontrolle = Kontrolle;

			if (!Equals(Ergebnis, item.Ergebnis))
				item.Ergebnis = Ergebnis;

			if (!Equals(Bemerkungen, item.Bemerkungen))
				item.Bemerkungen = Bemerkungen;

		}

		#region IZuordnungableItem

		public Raldero.Enums.EntryType ItemType { get { return Raldero.Enums.EntryType.Feinziel; } }
		public DokuModus DokuMode { get { return DokuModus.Feinziele; } }

		/// <summary>
		/// Only a null Name falls back to Ziel, and an empty Name stays empty. Name "x" with Ziel
		/// "y" gives "x"; a null Name gives "y".
		/// </summary>
		public string DisplayText { get { return Name ?? Ziel; } }
		public string DetailsText { get { return Ziel; } }
		[Raldero.Components.UI.ChangeTrackerExclude]
		public string ParentItemsDisplayText
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		[Raldero.Components.UI.ChangeTrackerExclude]
		public EntryLinkDataViewModel[] DisplayItems
		{
			get { return GetValue<EntryLinkDataViewModel[]>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Unlike its neighbours, EditedParents carries no ChangeTrackerExclude attribute.
		/// </summary>
		public (long, Raldero.Enums.EntryType)[] EditedParents
		{
			get { return GetValue<(long, Raldero.Enums.EntryType)[]>(); }
			set { SetValue(value); }
		}

		[Raldero.Components.UI.ChangeTrackerExclude]
		public (long, Raldero.Enums.EntryType)[] PreselectedParents
		{
			get { return GetValue<(long, Raldero.Enums.EntryType)[]>(); }
			set { SetValue(value); }
		}
		#endregion

		#region ISupportPrinting

		public PrintDocument PrintDocument { get; set; }
		public int? PrintSubId { get; set; }
		public bool OneTimeDefinitionRequest { get; set; }
		public bool IsExport { get; set; }
		/// <summary>
		/// Print navigation for a single entry starts at "Daten" and adds no further paths.
		/// </summary>
		public NavigationProperties GetPrintNavigationParameter()
		{
			return new NavigationProperties("Daten");
		}

		public Dictionary<string, object> GetPrintVariables()
		{
			return new Dictionary<string, object>();
		}

		public Task<object> GetPrintDataAsync()
		{
			return Task.FromResult((object)new object());
		}

		public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
		{ }

		public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
		{
			return Task.CompletedTask;
		}

		public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
		{ }

		public void PrintFinished(object sender, EventArgs e)
		{ }

		#endregion ISupportPrinting
	}
}
