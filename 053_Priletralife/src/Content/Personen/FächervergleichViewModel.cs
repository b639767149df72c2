/*
 * Builds a per-subject grade comparison for the given report IDs: graded entries become chart
 * points, and each subject becomes a filter item holding its average. The comparison is set up
 * only when at least three subjects result; otherwise a hint is shown. SetAxis flips the stored
 * points to match the chosen scale.
 */
using Microsoft.EntityFrameworkCore;

using Priletra.life.data;

using System.Linq.Expressions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen
{
	internal class FächervergleichViewModel : DiagramViewModelBase
	{
		#region --- ViewModel ---
		public FächervergleichViewModel(long[] zeugnisIds) : base(zeugnisIds)
		{ }

		public async override void LoadData()
		{
			SetBusy("Fächervergleich wird vorbereitet...");
			await LoadDataAsync();

			HinweisVisibility = (SecondFilterArray.Length > 2).ToVisibilityReverse();
			if (SecondFilterArray.Length > 2)
				InitializeViewItems();
			else
				HinweisText = "Es müssen Einträge in mindestens 3 verschiedenen Fächern mit Notenwert vorhanden sein.";

			ClearBusy();
		}
		#endregion

		#region --- Methods ---
		private async Task LoadDataAsync()
		{
			await using var db = ConnectionManager.NewDataContext();

			var zeugnisse = await db.Zeugnisse.Where(x => ZeugnisIds.Any(o => o == x.ID)).ToArrayAsync();
			// Entries and their Fach are loaded into the same context that the Items step below
			// reads through each report's Eintraege.
			var eintraege = await db.ZeugnisseEintraege.Where(x => ZeugnisIds.Any(o => o == x.ZeugnisID) && !x.TechDaten.Geloescht && !x.Fach.TechDaten.Geloescht).Include("Fach").ToArrayAsync();

			// The point label falls back from the report name to the issue date as month/year,
			// then to an empty string.
			Items = zeugnisse.SelectMany(x => x.Eintraege).Where(o => o.Wertung.HasValue).Select(x =>
				new VerlaufChartViewModel(new ZeugnisNoteModel(x.Zeugnis.Zeugnisname ?? x.Zeugnis.Ausstellungsdatum?.ToString("MM/yyyy") ?? "", x.Fach.Bezeichnung, x.Wertung!.Value, x.Zeugnis.Ausstellungsdatum), x.Fach.ID) { ToolTip = $"{x.Fach.Bezeichnung}: {x.Wertung}" }).ToArray();

			var dataFaecher = new List<ZeugnisFachViewModel>();
			foreach (var eintrag in eintraege.Where(e => e.Wertung.HasValue))
				if (!dataFaecher.Any(x => x.FilterItemId == eintrag.Fach.ID))
					dataFaecher.Add(new ZeugnisFachViewModel(eintrag.ZeugnisID, eintrag.Fach, SelectionChanged));

			foreach (var fach in dataFaecher)
				fach.Durchschnitt = Items.Where(x => x.Fach == fach.Bezeichnung).Average(x => x.Note);

			SecondFilterArray = [.. dataFaecher];
		}


		public void ReverseItems()
		{
			foreach (var item in Items)
			{
				// Maps n to 7 - n, so 1 becomes 6 and 6 becomes 1; a second call restores the
				// original value.
				item.Note = -1 * item.Note + 7;
				item.IsReversed = !item.IsReversed;
			}
			VerlaufChartData.Refresh();
		}

		protected override void SetAxis()
		{
			VisualRange = new DevExpress.Xpf.Charts.Range() { };
			WholeRange = new DevExpress.Xpf.Charts.Range() { };
			if (IsYAxisReversed)
				SetToSchulnote();
			else
				SetToPunkte();

			// Only the first item's flag is checked; with no items the null differs from the bool,
			// so ReverseItems just refreshes the chart.
			if (IsYAxisReversed != Items.FirstOrDefault()?.IsReversed)
				ReverseItems();
		}
		#endregion

		#region --- Eigenschaften ---
		protected override int VisibilityThreshold => 3;
		#endregion


	}
}
