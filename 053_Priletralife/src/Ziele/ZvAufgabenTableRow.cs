/*
 * Groups child ZvAufgabenRow items under one header row and keeps the view's visibility properties
 * in step with them. Children live in the observable SubItems and come either from StartValues or,
 * when none are given, from one default row built from StdNeueAufgabe. Every child added here gets
 * this row as ParentRow and takes on its Header, Zv, SharedSizeGroup and heights. RemoveSubItem
 * clears and saves a child but always leaves at least one in the list. CreateToken turns the
 * children with non-blank Aufgabe into one list token.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using static Raldero.Infrastructure.EnumHelper;

namespace Priletra.life.Ziele
{
	public class ZvAufgabenTableRow : ZvAufgabenRow
	{
		#region Properties
		public bool HasSubItems => SubItems.Any(x => x.Aufgabe != null);
		private bool HideEmptyAufgaben;
		public object[] PreParameter;
		private AufgabenLoadObject StdNeueAufgabe;

		/// <summary>
		/// With hiding on this follows NonZeroItemsVisibility; with hiding off it stays Visible
		/// whatever the children hold.
		/// </summary>
		public Visibility HideZeroItemsVisibility =>
			HideEmptyAufgaben ? NonZeroItemsVisibility : Visibility.Visible;

		/// <summary>
		/// Reverse mapping of HasSubItems, so it is the opposite of NonZeroItemsVisibility.
		/// </summary>
		public Visibility ZeroItemsVisibility => HasSubItems.ToVisibilityReverse();

		public Visibility NonZeroItemsVisibility => HasSubItems.ToVisibility();

		public ObservableCollection<ZvAufgabenRow> SubItems { get; } = new ObservableCollection<ZvAufgabenRow>();

		public object[] PostParameter;

		public AufgabenArten Ausführender;
		#endregion

		#region Datenbankvorgänge
		/// <summary>
		/// The group name is "SG" plus the header's hash code with "-" replaced by "M", e.g. hash
		/// -12345 gives "SGM12345", because a WPF SharedSizeGroup name may not contain a minus
		/// sign.
		/// </summary>
		public ZvAufgabenTableRow(string Header, Zielvereinbarung ParentZv,
			AufgabenLoadObject StdNeueAufgabe, AufgabenLoadObject[] StartValues, int MinHeight = 22,
			int MaxHeight = 100, bool HideEmptyAufgaben = false) : this(Header, ParentZv,
			StdNeueAufgabe, StartValues, $"SG{Header.GetHashCode().ToString().Replace("-", "M")}", MinHeight,
			MaxHeight)
		{
			// The chained constructor is called without this flag, so it is assigned here.
			this.HideEmptyAufgaben = HideEmptyAufgaben;
		}

		public ZvAufgabenTableRow(string Header, Zielvereinbarung ParentZv,
			AufgabenLoadObject StdNeueAufgabe, AufgabenLoadObject[] StartValues, string SharedSizeGroup, int MinHeight = 22,
			int MaxHeight = 100,
			bool HideEmptyAufgaben = false) : base(Header, ParentZv,
			null, StdNeueAufgabe.BasiskompetenzID,
			StdNeueAufgabe.AlternativeID,
			(AufgabenArten)StdNeueAufgabe.Ausfuehrender,
			SharedSizeGroup, MinHeight,
			MaxHeight)
		{
			// Subscribing before the start values are added makes each add raise the visibility
			// notifications.
			SubItems.CollectionChanged +=
				SubItemsChanged;
			this.StdNeueAufgabe = StdNeueAufgabe;
			foreach (var item in StartValues)
			{
				AddSubItem(item);
			}

			// An empty StartValues still produces one default child row.
			if (!StartValues.Any())
			{
				AddSubItem();
			}
		}

		~ZvAufgabenTableRow()
		{
			SubItems.CollectionChanged -=
				SubItemsChanged;
		}

		private void SubItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => SubItemsChanged();

		internal void SubItemsChanged()
			=> RaisePropertiesChanged(nameof(ZeroItemsVisibility), nameof(NonZeroItemsVisibility),
				nameof(HideZeroItemsVisibility));

		private void AddSubItem(AufgabenLoadObject LoadObject)
			=> AddSubItem(LoadObject.ID, LoadObject.BasiskompetenzID,
				LoadObject.AlternativeID,
				(AufgabenArten)LoadObject.Ausfuehrender, LoadObject.Aufgabe,
				LoadObject.Ergebnis, LoadObject.Status);

		public void AddSubItem(ZvAufgabenRow Row)
		{
			Row.ParentRow = this;
			SubItems.Add(Row);
		}

		public void AddSubItem(int? AufgabeId, int? BasiskompetenzId, int? AlternativeId,
			AufgabenArten Art, string Aufgabe, string Ergebnis, int? Status)
			=> AddSubItem(new ZvAufgabenRow(Header, Zv,
				AufgabeId, BasiskompetenzId, AlternativeId,
				Art, Aufgabe,
				Ergebnis, Status, SharedSizeGroup, MinHeight,
				MaxHeight));

		public void AddSubItem()
			=> AddSubItem(new ZvAufgabenRow(Header, Zv,
				StdNeueAufgabe.ID, StdNeueAufgabe.BasiskompetenzID,
				StdNeueAufgabe.AlternativeID, (AufgabenArten)StdNeueAufgabe.Ausfuehrender,
				SharedSizeGroup, MinHeight,
				MaxHeight));

		public void RemoveSubItem(ZvAufgabenRow SubItem)
		{
			// Only acts on children of this row; rows from other parents are ignored.
			if (SubItem.ParentRow == this)
			{
				// The value is cleared and saved even when the row is kept, so removing the last
				// child empties it rather than dropping it.
				SubItem.InternValue = null;
				SubItem.SaveAsync(false);
				if (SubItems.Count > 1)
				{
					SubItems.Remove(SubItem);
				}
			}
		}

		#endregion
		#region Dokumentation

		public string SGName
		{
			get
			{
				// E.g. BasiskompetenzID 7 and an Ausführender whose int value is 2 give
				// "AufgabenSG_7_2".
				return $"AufgabenSG_{BasiskompetenzID}_{(int)Ausführender}";
			}
		}
		#endregion

		#region MicroTokens
		public override DynamicPropertyToken<TokenBase> CreateToken(Tokenizer Tokenizer)
		{
			// SingleOrDefault throws if more than one attribute on the enum value matches the
			// page's Auftragstyp; with none, the enum name is used.
			var zustAttribute = Ausführender.GetAttributes<DisplayAuftragstypAttribute>()
				.SingleOrDefault(y => y.Auftragstyp == Zv._pageViewModel.AssociatedAuftragTypMT);
			string Zuständigkeit = zustAttribute?.Name ?? Ausführender.ToString();

			return createToken<TokenBase>(
				new ZvAufgabeZustToken(Tokenizer)
				{
					Aufgaben = new ListToken<ZvAufgabeToken>(Tokenizer,
						SubItems.Where(x => !string.IsNullOrWhiteSpace(x.Aufgabe))
							.Select(x => (ZvAufgabeToken)x.CreateToken(Tokenizer).GetValue()!).ToArray()),
					Art = new EnumToken<AufgabenArten>(Ausführender),
					Zuständigkeit = new TextToken(Zuständigkeit)
				}, Header);
		}
		#endregion
	}
}
