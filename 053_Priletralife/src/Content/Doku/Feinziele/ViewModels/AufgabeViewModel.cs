/*
 * Wraps one task row (FeinzieleAufgaben) for editing. ReadValues copies the entity's columns into
 * the view model's properties, and WriteValues copies them back, assigning an entity column only
 * when its value differs. The optional parent links a task to its group view model.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
	public class AufgabeViewModel : SingleDbDataItemViewModel<FeinzieleAufgaben>
	{
		public AufgabeViewModel(AufgabenGroupViewModel parent, FeinzieleAufgaben originalItem)
			: base(originalItem)
		{
			Parent = parent;
		}

		/// <summary>
		/// Creates a task with no group, so Parent stays null.
		/// </summary>
		public AufgabeViewModel(FeinzieleAufgaben originalItem)
			: this(null, originalItem)
		{ }

		public AufgabenGroupViewModel Parent
		{
			get { return GetValue<AufgabenGroupViewModel>(); }
			set { SetValue(value); }
		}


		public int Id
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}

		public long FeinzielId
		{
			get { return GetValue<long>(); }
			set { SetValue(value); }
		}

		public AufgabenArten Art
		{
			get { return GetValue<AufgabenArten>(); }
			set { SetValue(value); }
		}

		public AufgabenStatus Status
		{
			get { return GetValue<AufgabenStatus>(); }
			set { SetValue(value); }
		}

		public string Aufgabe
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public TechDatenType TechDaten
		{
			get { return GetValue<TechDatenType>(); }
			set { SetValue(value); }
		}

		public override void ReadValues(FeinzieleAufgaben item)
		{
			Id = item.ID;
			FeinzielId = item.FeinzielID;
			// the executing party is stored as its number in a text column
			Art = int.TryParse(item.Ausfuehrender, out int art) ? (AufgabenArten)art : default;
			Status = (AufgabenStatus)item.Status;
			Aufgabe = item.Aufgabe;
			TechDaten = new TechDatenType();
			WriteTechDaten(TechDaten, item.TechDaten);
		}

		/// <summary>
		/// Id is read but never written back, so the entity keeps its own key.
		/// </summary>
		public override void WriteValues(FeinzieleAufgaben item)
		{
			if (!Equals(FeinzielId, item.FeinzielID))
				item.FeinzielID = FeinzielId;

			// The comparison is on the text form: if the column holds "02" and Art has value 2,
			// then "2" differs and replaces it.
			if (!Equals(((int)Art).ToString(), item.Ausfuehrender))
				item.Ausfuehrender = ((int)Art).ToString();

			if (!Equals((int)Status, item.Status))
				item.Status = (int)Status;

			if (!Equals(Aufgabe, item.Aufgabe))
				item.Aufgabe = Aufgabe;

			// ReadValues passes the view model's fresh TechDaten first and the entity's second;
			// here the order is reversed, so the two calls run in opposite directions.
			WriteTechDaten(item.TechDaten, TechDaten);
		}

		public override bool SupportsTechDaten => true;
	}
}
