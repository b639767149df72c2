/*
 * Shows the planned support-target areas (Förderzielbereiche) of one participation course inside a
 * target agreement, together with a stored display style. LoadIntern reads the course's visible,
 * non-deleted planning records and loads the style row. UpdateItems then groups the records by
 * Thema into either detailed group or compact view models. Changing ArtValue regroups at once and
 * sets which additional rows are visible. Only the style is saved; the records are read without
 * tracking. CreateToken exposes the grouped items as a list token.
 */
using System;
using System.Linq;
using System.Security;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Raldero.Components.UI;

namespace Priletra.life.Ziele
{
    public class FörderzielbereicheViewModel : ZvRowBase
    {
        /// <summary>
        /// Taken from parentZv.TvID; used as the TeilnahmeverlaufID filter in LoadIntern.
        /// </summary>
        private readonly int TnvId;

		private readonly ZvFörderzielbereichArtRow ArtRow;

		public FörderzielbereicheViewModel(string header, Zielvereinbarung parentZv, params ZvInhaltRow[] additionalRows) : base(header, parentZv, "SG_FZB", 22, 100)
        {
            TnvId = parentZv.TvID;

            // Holds the chosen display style. It is the only value SaveIntern persists.
            ArtRow = new ZvFörderzielbereichArtRow(parentZv, 22, 100);
			if (parentZv.IsNew)
			{
				// For a new agreement, ArtRow gets AubobKurzform's numeric value as text through
				// FillWithEmptyValue.
				ArtRow.FillWithEmptyValue = () => ((int)FörderzielbereicheArt.AubobKurzform).ToString();
			}
            AdditionalRows = additionalRows;
        }

		public FörderzielbereicheArt ArtValue
        {
            get => this.ArtRow.DataValue;
            // UpdateItems groups DbItems, which is only filled by LoadIntern. Setting ArtValue is
            // therefore meant to happen after loading.
            set
            {
                ArtRow.DataValue = value;
                UpdateItems();
            }
        }

        private void UpdateItems()
        {
            // True for every agreement type except LuvBeiZuweisung. It is passed to each item to
            // show or hide its completed state.
            var isNotStartZv = this.Zv.LuvTyp != LuvTypen.LuvBeiZuweisung;

			EvaluateAddionalItemsVisibility();

			// DetailGruppiert yields group view models; every other style yields compact ones. For
			// example, records with Thema "A", "A", "B" become two items, the first holding two
			// records.
			switch (ArtValue)
			{
				case FörderzielbereicheArt.DetailGruppiert:
					Items = DbItems
						.GroupBy(x => x.Thema)
						.Select(x => new FörderzielbereichGroupViewModel(x.Key, x.Select(y => new FörderzielbereichViewModel(y, isNotStartZv)).ToArray()))
						.ToArray<FörderzielbereichViewModelBase>();
					break;
				default:
					Items = DbItems
						.GroupBy(x => x.Thema)
						.Select(x => new FörderzielbereichKompaktViewModel(x.Key, x.Select(y => new FörderzielbereichViewModel(y, isNotStartZv)).ToArray(), isNotStartZv))
						.ToArray<FörderzielbereichViewModelBase>();
					break;
			}
        }

        private void EvaluateAddionalItemsVisibility()
		{
			foreach(var row in AdditionalRows)
			{
				// In compact style an empty row is hidden and a filled one stays visible. In
				// DetailGruppiert every row is shown.
				row.Visibility = (ArtValue == FörderzielbereicheArt.DetailGruppiert || !string.IsNullOrEmpty(row.Value)).ToVisibility();
			}
		}

        public Visibility ZeroItemsVisibility
        {
            // Both visibilities are derived from Items; OnItemsChanged raises them whenever Items
            // is replaced.
            get { return (Items == null || !Items.Any()).ToVisibility(); }
        }

        public Visibility NonZeroItemsVisibility
        {
            get { return (Items != null && Items.Any()).ToVisibility(); }
        }

        public FörderzielbereichViewModelBase[] Items
        {
            get => GetValue<FörderzielbereichViewModelBase[]>();
            private set => SetValue(value, OnItemsChanged);
        }

        private void OnItemsChanged()
        {
            RaisePropertiesChanged(nameof(ZeroItemsVisibility), nameof(NonZeroItemsVisibility));
        }

        private MassnahmeplanungTn[] DbItems;

		private ZvInhaltRow[] AdditionalRows;

        protected override void LoadIntern()
        {
            using (var d = ConnectionManager.NewDataContext())
            {
				// Keeps only records of this course that are marked LuvSichtbar and not flagged
				// deleted in TechDaten.
				DbItems = d.MassnahmeplanungTn
                    .AsNoTracking()
					.Where(x => x.TeilnahmeverlaufID == TnvId && x.LuvSichtbar && !x.TechDaten.Geloescht)
                    .ToArray();

				// Loaded before UpdateItems so the first grouping uses the stored style rather
				// than the enum default.
				ArtRow.LoadSync();
			}
            UpdateItems();
        }

        protected override void SaveIntern()
		{
			ArtRow.SaveSync();
        }

		public override string TokenFieldName => "Förderzielbereiche";

		public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
			// Items is null until the first load, so no token is produced then.
			if (Items == null) return null;

			// One token per grouped area, not per planning record.
			return createToken(new ListToken<FörderzielbereichToken>(Tokenizer, Items
				.Select(b => new FörderzielbereichToken(Tokenizer, b))
				.ToArray()));
		}
	}

	public class FörderzielbereichGroupViewModel : FörderzielbereichViewModelBase
    {
        public FörderzielbereichGroupViewModel(string bereich, FörderzielbereichViewModel[] items) : base(bereich, items)
        {
        }
    }

    public class FörderzielbereichKompaktViewModel : FörderzielbereichViewModelBase
    {
        public FörderzielbereichKompaktViewModel(string bereich, FörderzielbereichViewModel[] items, bool isCompletedVisible)
            : base(bereich.Replace("Förderzielbereich ", string.Empty), items)
        {
            // Each group from GroupBy holds at least one record, so Items is never empty and the
            // Min/Max calls below have input.
            IsSelected = Items.Any(x => x.IsSelected);

            // The area's period runs from the earliest start to the latest end over all its
            // records, selected or not.
            this.Zeitraum.Von = Items.Min(x => x.Zeitraum.Von);
            this.Zeitraum.Bis = Items.Max(x => x.Zeitraum.Bis);

            // True only if at least one record is selected and every selected one is completed.
            // For example, selected records {Finished, open} give false; unselected records are
            // ignored.
            this.IsCompleted = this.IsSelected && Items.Where(x => x.IsSelected).All(x => x.IsCompleted);

            IsCompletedVisibility = isCompletedVisible.ToVisibility();
        }

        public bool IsSelected { get; }

        /// <summary>
        /// These flag a selected area with no period, and an unselected area that nevertheless has
        /// one.
        /// </summary>
        public bool IsZeitraumInvalid => IsSelected && Zeitraum.IsEmpty;
        public bool IsSelectedZeitraumInvalid => !IsSelected && !Zeitraum.IsEmpty;
        
        public ZeitraumType Zeitraum { get; } = new ZeitraumType();

        public bool IsCompleted { get; }

		public Visibility IsCompletedVisibility { get; }
    }

	public class FörderzielbereichViewModel : ViewModelBase
	{
		public FörderzielbereichViewModel(MassnahmeplanungTn dbItem, bool isCompletedVisible)
		{
			// A record counts as selected unless its status is NotRelevant.
			IsSelected = (dbItem.Status != (int)Raldero.Types.Enums.MassnahmePlanungStatus.NotRelevant); // status#4
			Zeitraum = dbItem.Zeitraum;
			Bereich = dbItem.Thema;
			Inhalt = dbItem.Inhalt;
			// Both finished and cancelled records count as completed.
			IsCompleted = dbItem.Status == (int)Raldero.Types.Enums.MassnahmePlanungStatus.Finished || dbItem.Status == (int)Raldero.Types.Enums.MassnahmePlanungStatus.Cancled;
			IsCompletedVisibility = isCompletedVisible.ToVisibility();
		}

		public bool IsSelected
		{
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public string Bereich
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public ZeitraumType Zeitraum
		{
			get => GetValue<ZeitraumType>();
			set => SetValue(value);
		}

		public bool IsZeitraumInvalid => IsSelected && Zeitraum.IsEmpty;
		public bool IsSelectedZeitraumInvalid => !IsSelected && !Zeitraum.IsEmpty;
		
		public string Inhalt
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public bool IsCompleted
		{
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public Visibility IsCompletedVisibility { get; }

		protected override bool ChangeTrackingEnabled => false;
	}

	/// <summary>
	/// Shared base of the grouped and compact area view models: a heading plus its per-record
	/// items.
	/// </summary>
	public abstract class FörderzielbereichViewModelBase : ViewModelBase
    {
        protected FörderzielbereichViewModelBase(string bereich, FörderzielbereichViewModel[] items)
        {
            Bereich = bereich;
            Items = items;
        }

        public string Bereich
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// These flags use case-insensitive substring tests on Bereich, so one heading can set
        /// several. For example, "Berufswahl und Qualifizierung" sets IsBerufswahl and
        /// IsBerufsQualifizierung. A null Bereich makes all of them false.
        /// </summary>
        public bool IsGrundkompetenz => Bereich?.Contains("grundkompetenz", StringComparison.OrdinalIgnoreCase) ?? false;
        public bool IsBerufswahl => (Bereich?.Contains("berufsorientierung", StringComparison.OrdinalIgnoreCase) ?? false)
			|| (Bereich?.Contains("berufswahl", StringComparison.OrdinalIgnoreCase) ?? false);
        public bool IsBeruflicheGrundfähigkeiten => Bereich?.Contains("grundfähigkeit", StringComparison.OrdinalIgnoreCase) ?? false;
		public bool IsBerufsQualifizierung => Bereich?.Contains("qualifizierung", StringComparison.OrdinalIgnoreCase) ?? false;
		public bool IsErwerbHauptschulabschluss => Bereich?.Contains("hauptschulabschluss", StringComparison.OrdinalIgnoreCase) ?? false;
		
		public FörderzielbereichViewModel[] Items
        {
            get => GetValue<FörderzielbereichViewModel[]>();
			set => SetValue(value);
		}

		protected override bool ChangeTrackingEnabled => false;
	}
}
