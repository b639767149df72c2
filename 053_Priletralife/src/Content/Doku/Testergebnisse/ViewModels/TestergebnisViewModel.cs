/*
 * Binds one test-result entity to editable properties and copies values between the two.
 * ReadValues fills the properties from an entity and WriteValues pushes them back. WriteValues
 * assigns only the fields whose values differ, and the base class handles the shared entry data in
 * both directions. The type is fixed to the test-result kind of documentation entry, and the
 * dialogs offered are limited to action-need and marker dialogs.
 */
using Raldero.Components.Dialogs;

using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Testergebnisse.ViewModels;
using Testergebnisse = Priletra.life.data.EntityClasses.Testergebnisse;

public class TestergebnisViewModel : EntryBaseDataItemViewModel<Testergebnisse>, ISupportsTeilnahmeverlaufId {

	#region Constructor

	public TestergebnisViewModel(Testergebnisse dbItem, EntryCategories[] categories, bool isReadOnly = false, bool isVorgängerTn = false)
        : base(dbItem, categories, isReadOnly, isVorgängerTn) { }

	#endregion

	#region EntryBaseDataItemViewModel Implementation

	public override DokuDataType DataType => DokuDataType.Testergebnis;

	#endregion

	#region Properties

	public int TeilnahmeverlaufId {

		get => GetValue<int>();
		set => SetValue(value);
	}

	public string? Bezeichnung {

		get => GetValue<string?>();
		set => SetValue(value);
	}

	public DateTime? Datum {

		get => GetValue<DateTime?>();
		set => SetValue(value);
	}

	public string? Kategorie {

		get => GetValue<string?>();
		set => SetValue(value);
	}

	public string? Testurteil {

		get => GetValue<string?>();
		set => SetValue(value);
	}

	public double? Testwert {

		get => GetValue<double?>();
		set => SetValue(value);
	}

	#endregion

	#region EntryBaseDataItemViewModel<Testergebnisse> Implementations

	/// <summary>
	/// The base call runs first so that the shared entry fields are filled before the test-specific
	/// ones, including the entity's ID copied into Id.
	/// </summary>
	public override void ReadValues(Testergebnisse item) {

		base.ReadValues(item);

		Id = item.ID;
		TeilnahmeverlaufId = item.TeilnahmeverlaufID;
		Bezeichnung = item.Bezeichnung;
		Datum = item.Datum;
		Kategorie = item.Kategorie;
		Testurteil = item.Testurteil;
		Testwert = item.Testwert;
	}

	/// <summary>
	/// Each field is assigned only when its value differs, so unchanged entities are left
	/// untouched. For example, editing only Testwert from 3.5 to 4.0 writes just that one field.
	/// </summary>
	public override void WriteValues(Testergebnisse item) {

		base.WriteValues(item);

		if (!Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID)) item.TeilnahmeverlaufID = TeilnahmeverlaufId;
		// A changed Bezeichnung is also written to the entity's Name, so the two stay identical
		// whenever the description is edited here.
		if (!Equals(Bezeichnung, item.Bezeichnung)) {

			item.Bezeichnung = Bezeichnung;
			item.Name = Bezeichnung;
		}
		if (!Equals(Datum, item.Datum)) item.Datum = Datum;
		if (!Equals(Kategorie, item.Kategorie)) item.Kategorie = Kategorie;
		if (!Equals(Testurteil, item.Testurteil)) item.Testurteil = Testurteil;
		if (!Equals(Testwert, item.Testwert)) item.Testwert = Testwert;
	}

	/// <summary>
	/// Only these two dialog commands are returned, in this order.
	/// </summary>
	public override IEnumerable<ContentUiCommand> GetDialogCommands() => [

		HandlungsbedarfDialogCommand,

		MarkierungenDialogCommand
	];

	#endregion
}
