/*
 * Wraps a single grade record as a chart point. ReadValues copies the report label, subject, grade
 * and date from the model, and the point is tagged with the filter item ID passed in.
 */
using Raldero.Components.BaseClasses;
using Priletra.life.Types.ComponentSettings.Personen;

namespace Priletra.life.Content.Personen
{
	internal class VerlaufChartViewModel(ZeugnisNoteModel item, long filterItemId) : SingleDataItemViewModel<ZeugnisNoteModel>(item)
	{
		#region --- Properties ---
		public string? Zeugnis
		{
			get => GetValue<string?>();
			set => SetValue(value);
		}
		public string? Fach
		{
			get => GetValue<string?>();
			set => SetValue(value);
		}
		public double Note
		{
			get => GetValue<double>();
			set => SetValue(value);
		}
		public DateTime? Datum
		{
			get => GetValue<DateTime?>();
			set => SetValue(value);
		}
		public string? ToolTip
		{
			get => GetValue<string?>();
			set => SetValue(value);
		}

		/// <summary>
		/// This plain property sends no change notification; it records whether Note currently
		/// holds the flipped value.
		/// </summary>
		public bool IsReversed { get; set; }

		public long FilterItemId { get; } = filterItemId;
		#endregion

		#region --- Events ---
		public override void ReadValues(ZeugnisNoteModel Item)
		{
			Zeugnis = Item.Zeugnis;
			Fach = Item.Fach;
			Note = Item.Note;
			Datum = Item.Datum;
		}
		/// <summary>
		/// Nothing is written back, so changes to Note stay in this view model.
		/// </summary>
		public override void WriteValues(ZeugnisNoteModel Item)
		{ }

		public VerlaufZeugnisViewModel VerlaufZeugnisViewModel { get; }
		#endregion
	}
}
