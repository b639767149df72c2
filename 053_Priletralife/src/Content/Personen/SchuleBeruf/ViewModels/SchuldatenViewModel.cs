/*
 * Holds the metadata of one Schuldaten record as bindable properties and copies it between the
 * entity and this view model. ReadValues copies each listed field from the entity and converts the
 * stored Schulpflicht number to SchulpflichtEnum. It then builds a fresh TechDaten object filled
 * from the entity's and resets change tracking last. WriteValues goes the other way through the
 * base WriteValue helper, one field at a time, and also ends by resetting change tracking.
 * CheckHasChanges exposes the base HasChanges value.
 */
using Ql.APIExtensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using System;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
	/// <summary>
	/// The only constructor takes an entity, so each instance is built around a Schuldaten item
	/// that is passed to the base class.
	/// </summary>
	public class SchuldatenViewModel : SingleDbDataItemViewModel<Schuldaten>
	{
		public SchuldatenViewModel(Schuldaten DbItem) : base(DbItem)
		{
		}

		/// <summary>
		/// Returns true, which marks this record as carrying TechDaten; ReadValues and WriteValues
		/// both handle that block.
		/// </summary>
		public override bool SupportsTechDaten => true;

		/// <summary>
		/// This value is copied in both directions, so WriteValues can change the entity's
		/// TeilnehmerID.
		/// </summary>
		public int TeilnehmerID { get => GetValue<int>("TeilnehmerID"); set => SetValue(value, "TeilnehmerID"); }

		/// <summary>
		/// ReadValues replaces this with a new TechDatenType on each call rather than reusing the
		/// entity's object.
		/// </summary>
		public TechDatenType TechDaten { get => GetValue<TechDatenType>("TechDaten"); set => SetValue(value, "TechDaten"); }

		#region Metadaten

		public double? AnzahlSchuljahre { get => GetValue<double?>("AnzahlSchuljahre"); set => SetValue(value, "AnzahlSchuljahre"); }

		public DateTime? BamfAnmeldedatum { get => GetValue<DateTime?>("BamfAnmeldedatum"); set => SetValue(value, "BamfAnmeldedatum"); }

		public DateTime? BamfAnmeldedatumWdh { get => GetValue<DateTime?>("BamfAnmeldedatumWdh"); set => SetValue(value, "BamfAnmeldedatumWdh"); }

		public bool BamfAntragKostenbefreiung { get => GetValue<bool>("BamfAntragKostenbefreiung"); set => SetValue(value, "BamfAntragKostenbefreiung"); }

		public bool? BamfEntgeltUnterhalbGrenze { get => GetValue<bool?>("BamfEntgeltUnterhalbGrenze"); set => SetValue(value, "BamfEntgeltUnterhalbGrenze"); }

		public bool BamfEinstufungstestZentralisiert { get => GetValue<bool>("BamfEinstufungstestZentralisiert"); set => SetValue(value, "BamfEinstufungstestZentralisiert"); }

		public bool BamfTestExtern { get => GetValue<bool>("BamfTestExtern"); set => SetValue(value, "BamfTestExtern"); }

		public bool BamfTestVerzicht { get => GetValue<bool>("BamfTestVerzicht"); set => SetValue(value, "BamfTestVerzicht"); }

		public decimal? BamfFahrkostenVorleistung { get => GetValue<decimal?>("BamfFahrkostenVorleistung"); set => SetValue(value, "BamfFahrkostenVorleistung"); }

		public int? BamfKursabschnitt { get => GetValue<int?>("BamfKursabschnitt"); set => SetValue(value, "BamfKursabschnitt"); }

		public int? BamfKursart { get => GetValue<int?>("BamfKursart"); set => SetValue(value, "BamfKursart"); }

		public DateTime? BamfTestdatum { get => GetValue<DateTime?>("BamfTestdatum"); set => SetValue(value, "BamfTestdatum"); }

		public DateTime? BamfTestdatumOkurs { get => GetValue<DateTime?>("BamfTestdatumOkurs"); set => SetValue(value, "BamfTestdatumOkurs"); }

		public bool? BamfTestdatumOkursIstExtern { get => GetValue<bool?>("BamfTestdatumOkursIstExtern"); set => SetValue(value, "BamfTestdatumOkursIstExtern"); }

		public DateTime? BamfTestdatumSprachkurs { get => GetValue<DateTime?>("BamfTestdatumSprachkurs"); set => SetValue(value, "BamfTestdatumSprachkurs"); }

		public bool? BamfTestdatumSprachkursIstExtern { get => GetValue<bool?>("BamfTestdatumSprachkursIstExtern"); set => SetValue(value, "BamfTestdatumSprachkursIstExtern"); }

		public int? BamfTestExternID { get => GetValue<int?>("BamfTestExternID"); set => SetValue(value, "BamfTestExternID"); }

		public int? BamfTestStatus { get => GetValue<int?>("BamfTestStatus"); set => SetValue(value, "BamfTestStatus"); }

		/// <summary>
		/// This ID is written back in WriteValues, while the TrägerErstverfahren object further
		/// down is only read, so a changed link has to go through this ID.
		/// </summary>
		public int? BamfTrägerErstverfahrenID { get => GetValue<int?>("BamfTrägerErstverfahrenID"); set => SetValue(value, "BamfTrägerErstverfahrenID"); }
		public int? BamfTrägerWiederholerverfahrenID { get => GetValue<int?>("BamfTrägerWiederholerverfahrenID"); set => SetValue(value, "BamfTrägerWiederholerverfahrenID"); }

		public int BamfVerfahren { get => GetValue<int>("BamfVerfahren"); set => SetValue(value, "BamfVerfahren"); }

		public int? BamfZulassungsstatus { get => GetValue<int?>("BamfZulassungsstatus"); set => SetValue(value, "BamfZulassungsstatus"); }

		/// <summary>
		/// ReadValues fills this property, but it is never passed to WriteValue, so assigning a
		/// different object here does not reach the entity.
		/// </summary>
		public Kontakte BamfTestTräger { get => GetValue<Kontakte>("BamfTestTräger"); set => SetValue(value, "BamfTestTräger"); }

		public bool DeutschFremdsprache { get => GetValue<bool>("DeutschFremdsprache"); set => SetValue(value, "DeutschFremdsprache"); }

		public string IscedLevel { get => GetValue<string>("IscedLevel"); set => SetValue(value, "IscedLevel"); }

		public string Muttersprache { get => GetValue<string>("Muttersprache"); set => SetValue(value, "Muttersprache"); }

		public bool? Niederschwellig { get => GetValue<bool?>("Niederschwellig"); set => SetValue(value, "Niederschwellig"); }

		public int? Schreibkundigkeit { get => GetValue<int?>("Schreibkundigkeit"); set => SetValue(value, "Schreibkundigkeit"); }

		/// <summary>
		/// This is a nullable enum over the entity's numeric Schulpflicht. A stored number with no
		/// matching member still casts without error; it simply has no name.
		/// </summary>
		public SchulpflichtEnum? Schulpflicht { get => GetValue<SchulpflichtEnum?>("Schulpflicht"); set => SetValue(value, "Schulpflicht"); }

		public string Sprachkundigkeit { get => GetValue<string>("Sprachkundigkeit"); set => SetValue(value, "Sprachkundigkeit"); }

		public string SprachkundigkeitExt { get => GetValue<string>("SprachkundigkeitExt"); set => SetValue(value, "SprachkundigkeitExt"); }
		/// <summary>
		/// ReadValues sets this and WriteValues skips it, the same as TrägerWiederholerverfahren
		/// and BamfTestTräger.
		/// </summary>
		public FirmenBase TrägerErstverfahren { get => GetValue<FirmenBase>("TrägerErstverfahren"); set => SetValue(value, "TrägerErstverfahren"); }
		public FirmenBase TrägerWiederholerverfahren { get => GetValue<FirmenBase>("TrägerWiederholerverfahren"); set => SetValue(value, "TrägerWiederholerverfahren"); }

		#endregion Metadaten

		public override void ReadValues(Schuldaten Item)
		{
			// The guard throws before any property is touched, so a null item leaves the previous
			// values and change state as they were.
			if (Item == null)
			{
				throw new ArgumentNullException(nameof(Item));

			}
			this.AnzahlSchuljahre = Item.AnzahlSchuljahre;

			this.BamfAnmeldedatum = Item.BamfAnmeldedatum;
			this.BamfAnmeldedatumWdh = Item.BamfAnmeldedatumWdh;
			this.BamfAntragKostenbefreiung = Item.BamfAntragKostenbefreiung;

			this.BamfEntgeltUnterhalbGrenze = Item.BamfEntgeltUnterhalbGrenze;
			this.BamfEinstufungstestZentralisiert = Item.BamfEinstufungstestZentralisiert;
			this.BamfFahrkostenVorleistung = Item.BamfFahrkostenVorleistung;
			this.BamfKursabschnitt = Item.BamfKursabschnitt;
			this.BamfKursart = Item.BamfKursart;

			this.BamfTestdatum = Item.BamfTestdatum;
			this.BamfTestdatumOkurs = Item.BamfTestdatumOkurs;
			this.BamfTestdatumOkursIstExtern = Item.BamfTestdatumOkursIstExtern;

			this.BamfTestdatumSprachkurs = Item.BamfTestdatumSprachkurs;
			this.BamfTestdatumSprachkursIstExtern = Item.BamfTestdatumSprachkursIstExtern;
			this.BamfTestExtern = Item.BamfTestExtern;
			this.BamfTestExternID = Item.BamfTestExternID;

			this.BamfTestStatus = Item.BamfTestStatus;
			this.BamfTestTräger = Item.BamfTestTräger;
			this.BamfTestVerzicht = Item.BamfTestVerzicht;

			this.BamfTrägerErstverfahrenID = Item.BamfTrägerErstverfahrenID;
			this.BamfTrägerWiederholerverfahrenID = Item.BamfTrägerWiederholerverfahrenID;

			this.BamfVerfahren = Item.BamfVerfahren;
			this.BamfZulassungsstatus = Item.BamfZulassungsstatus;

			this.DeutschFremdsprache = Item.DeutschFremdsprache;
			this.IscedLevel = Item.IscedLevel;
			this.Muttersprache = Item.Muttersprache;

			this.Niederschwellig = Item.Niederschwellig;

			this.Schreibkundigkeit = Item.Schreibkundigkeit;
			// An explicit cast from the entity's number to the enum. Null stays null, and a stored
			// 2 becomes (SchulpflichtEnum)2 whether or not a member has that value.
			this.Schulpflicht = (SchulpflichtEnum?)Item.Schulpflicht;
			this.Sprachkundigkeit = Item.Sprachkundigkeit;
			this.SprachkundigkeitExt = Item.SprachkundigkeitExt;
			this.TeilnehmerID = Item.TeilnehmerID;

			this.TrägerErstverfahren = Item.TrägerErstverfahren;
			this.TrägerWiederholerverfahren = Item.TrägerWiederholerverfahren;

			// A new TechDatenType is created and then passed to WriteTechDaten as the first
			// argument, with the entity's TechDaten as the second. The view model's TechDaten is
			// therefore a different object from Item.TechDaten.
			this.TechDaten = new TechDatenType();
			this.WriteTechDaten(this.TechDaten, Item.TechDaten);

			// Called only after every property and TechDaten have been set, so tracking starts
			// again from the fully loaded state rather than from a half-filled one.
			ResetChangeTracker();
		}

		#region Procedures

		public bool CheckHasChanges()
		{
			return HasChanges;
		}

		/// <summary>
		/// Each WriteValue call gets the view-model value, the entity's current value and a setter
		/// lambda for the entity field, so the helper has both values at hand before it assigns.
		/// The object properties BamfTestTräger, TrägerErstverfahren and TrägerWiederholerverfahren
		/// are not among them; only their ID fields are passed.
		/// </summary>
		public override void WriteValues(Schuldaten Item)
		{
			this.WriteValue(this.AnzahlSchuljahre, Item.AnzahlSchuljahre, v => Item.AnzahlSchuljahre = v);

			this.WriteValue(this.BamfAnmeldedatum, Item.BamfAnmeldedatum, v => Item.BamfAnmeldedatum = v);
			this.WriteValue(this.BamfAnmeldedatumWdh, Item.BamfAnmeldedatumWdh, v => Item.BamfAnmeldedatumWdh = v);
			this.WriteValue(BamfAntragKostenbefreiung, Item.BamfAntragKostenbefreiung, v => Item.BamfAntragKostenbefreiung = v);

			this.WriteValue(this.BamfEntgeltUnterhalbGrenze, Item.BamfEntgeltUnterhalbGrenze, v => Item.BamfEntgeltUnterhalbGrenze = v);
			this.WriteValue(this.BamfEinstufungstestZentralisiert, Item.BamfEinstufungstestZentralisiert, v => Item.BamfEinstufungstestZentralisiert = v);
			this.WriteValue(this.BamfFahrkostenVorleistung, Item.BamfFahrkostenVorleistung, v => Item.BamfFahrkostenVorleistung = v);
			this.WriteValue(this.BamfKursabschnitt, Item.BamfKursabschnitt, v => Item.BamfKursabschnitt = v);
			this.WriteValue(this.BamfKursart, Item.BamfKursart, v => Item.BamfKursart = v);

			this.WriteValue(this.BamfTestdatum, Item.BamfTestdatum, v => Item.BamfTestdatum = v);
			this.WriteValue(this.BamfTestdatumOkurs, Item.BamfTestdatumOkurs, v => Item.BamfTestdatumOkurs = v);
			this.WriteValue(this.BamfTestdatumOkursIstExtern, Item.BamfTestdatumOkursIstExtern, v => Item.BamfTestdatumOkursIstExtern = v);

			this.WriteValue(this.BamfTestdatumSprachkurs, Item.BamfTestdatumSprachkurs, v => Item.BamfTestdatumSprachkurs = v);
			this.WriteValue(this.BamfTestdatumSprachkursIstExtern, Item.BamfTestdatumSprachkursIstExtern, v => Item.BamfTestdatumSprachkursIstExtern = v);
			this.WriteValue(this.BamfTestExtern, Item.BamfTestExtern, v => Item.BamfTestExtern = v);
			this.WriteValue(this.BamfTestExternID, Item.BamfTestExternID, v => Item.BamfTestExternID = v);
			this.WriteValue(this.BamfTestStatus, Item.BamfTestStatus, v => Item.BamfTestStatus = v);
			this.WriteValue(this.BamfTestVerzicht, Item.BamfTestVerzicht, v => Item.BamfTestVerzicht = v);

			this.WriteValue(this.BamfTrägerErstverfahrenID, Item.BamfTrägerErstverfahrenID, v => Item.BamfTrägerErstverfahrenID = v);
			this.WriteValue(this.BamfTrägerWiederholerverfahrenID, Item.BamfTrägerWiederholerverfahrenID, v => Item.BamfTrägerWiederholerverfahrenID = v);

			this.WriteValue(this.BamfVerfahren, Item.BamfVerfahren, v => Item.BamfVerfahren = v);
			this.WriteValue(this.BamfZulassungsstatus, Item.BamfZulassungsstatus, v => Item.BamfZulassungsstatus = v);

			this.WriteValue(this.DeutschFremdsprache, Item.DeutschFremdsprache, v => Item.DeutschFremdsprache = v);
			this.WriteValue(this.IscedLevel, Item.IscedLevel, v => Item.IscedLevel = v);
			this.WriteValue(this.Muttersprache, Item.Muttersprache, v => Item.Muttersprache = v);

			this.WriteValue(this.Niederschwellig, Item.Niederschwellig, v => Item.Niederschwellig = v);

			this.WriteValue(this.Schreibkundigkeit, Item.Schreibkundigkeit, v => Item.Schreibkundigkeit = v);
			// Converts the enum back to int? for the entity, mirroring the cast in ReadValues.
			// Null stays null, and (SchulpflichtEnum)2 becomes 2.
			this.WriteValue((int?)this.Schulpflicht, Item.Schulpflicht, v => Item.Schulpflicht = v);
			this.WriteValue(this.Sprachkundigkeit, Item.Sprachkundigkeit, v => Item.Sprachkundigkeit = v);
			this.WriteValue(this.SprachkundigkeitExt, Item.SprachkundigkeitExt, v => Item.SprachkundigkeitExt = v);
			this.WriteValue(this.TeilnehmerID, Item.TeilnehmerID, v => Item.TeilnehmerID = v);

			// The arguments are reversed compared with ReadValues: the entity's TechDaten is now
			// the first argument and this view model's is the second.
			this.WriteTechDaten(Item.TechDaten, this.TechDaten);

			// Tracking is reset after the entity has been updated, so the view model starts again
			// from what was just written.
			ResetChangeTracker();
		}

		#endregion Procedures
	}
}
