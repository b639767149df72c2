/*
 * Holds the state of the Feinziel edit dialog: the entry being edited, the available competences,
 * and a task list built from the entry's stored tasks and its read-only flag.
 */
using System.Linq;

using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;

using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
	public class FeinzielEditViewModel : EntryBaseEditViewModel<FeinzielViewModel, Priletra.life.data.EntityClasses.Feinziele>
	{
		public FeinzielEditViewModel(
			KompetenzModel[] kompetenzen,
			Auftragstyp auftragstyp,
			FeinzielViewModel data)
		{
			Data = data;
			Kompetenzen = kompetenzen;

			AufgabenData = new AufgabenViewModel(data.Id, auftragstyp, data.IsReadOnly);
			AufgabenData.LoadData(new LoadEventMessage(this, LoadReasons.ExternalDataQuery, data.OriginalItem.Aufgaben.ToArray()));
		}

		/// <summary>
		/// True only for a saved entry (Id not 0) that has Ziel text; a new entry gives false, so
		/// AllowNullBeschreibung is then true.
		/// </summary>
		public bool AllowNullName => Data.Id != 0 && !string.IsNullOrEmpty(Data.Ziel);
		public bool AllowNullBeschreibung => !AllowNullName;
		public AufgabenViewModel AufgabenData { get; }
		public KompetenzModel[] Kompetenzen { get; }

		protected override bool ChangeTrackingEnabled => false;
	}
}
