/*
 * Wraps one Zeiterfassungsarten entity for editing. ReadValues copies the entity's fields into
 * observable properties held through GetValue/SetValue, and WriteValues copies them back along
 * with the TechDaten. IsInUse checks the database once for undeleted bookings that use this type
 * and caches the answer. Validate rejects a blank Bezeichnung or Kürzel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Warnings;

namespace Priletra.life.Zeiterfassung
{
	public class ZeiterfassungsartViewModel : SingleDbDataItemViewModel<Zeiterfassungsarten>
	{
		#region Construction
		/// <summary>
		/// Cache for IsInUse: null until the first read, then kept for the life of the instance.
		/// Nothing here resets it, so bookings added later are not noticed.
		/// </summary>
		private bool? _IsInUse = null;

		public ZeiterfassungsartViewModel(Zeiterfassungsarten DbEntry) : base(DbEntry)
		{ }
		#endregion

		#region Methods

		/// <summary>
		/// A null Item leaves every property as it was. Berechnungsart is cast from the stored int
		/// to the enum, while Zeitberechnungsart stays a raw int.
		/// </summary>
		public override void ReadValues([NotNull] Zeiterfassungsarten Item)
		{
			if (Item == null)
				return;
			Bezeichnung = Item.Bezeichnung;
			Berechnungsart = (Zeitberechnungsarten)Item.Berechnungsart;
			Beschreibung = Item.Beschreibung;
			ID = Item.ID;
			Kennzeichen = Item.Kennzeichen;
			Kürzel = Item.Kürzel;
			MandantID = Item.MandantID;
			Zeitberechnungsart = Item.Zeitberechnungsart;
			TechDaten = Item.TechDaten;
		}

		/// <summary>
		/// Each field is assigned only when it differs, so unchanged values are not touched on the
		/// entity. ID is read but never written back.
		/// </summary>
		public override void WriteValues([NotNull] Zeiterfassungsarten Item)
		{
			if (!Equals(Bezeichnung, Item.Bezeichnung))
				Item.Bezeichnung = Bezeichnung;
			if (!Equals(Berechnungsart, Item.Berechnungsart))
				Item.Berechnungsart = (int)Berechnungsart;
			if (!Equals(Beschreibung, Item.Beschreibung))
				Item.Beschreibung = Beschreibung;
			if (!Equals(Kennzeichen, Item.Kennzeichen))
				Item.Kennzeichen = Kennzeichen;
			if (!Equals(Kürzel, Item.Kürzel))
				Item.Kürzel = Kürzel;
			if (!Equals(MandantID, Item.MandantID))
				Item.MandantID = MandantID;
			if (!Equals(Zeitberechnungsart, Item.Zeitberechnungsart))
				Item.Zeitberechnungsart = Zeitberechnungsart;
			WriteTechDaten(Item.TechDaten, TechDaten);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Overlay-Property für den Fensternamen
		/// </summary>
		public string ZeiterfassungsartenEditFormCaption
		{
			// For example, a Bezeichnung of "Urlaub" gives the caption Zeiterfassungsart "Urlaub"
			// bearbeiten. A blank or whitespace name falls back to the generic caption.
			get
			{
				if (!string.IsNullOrWhiteSpace(Bezeichnung))
					return "Zeiterfassungsart \"" + this.Bezeichnung + "\" bearbeiten";
				return "Zeiterfassungsart bearbeiten";
			}
		}
		#endregion

		#region Extra property art Zeiterfassungsarten

		public IEnumerable<Anwesenheitsschluessel> AnwesenheitsschlüsselListe
		{
			get => GetValue<IEnumerable<Anwesenheitsschluessel>>();
			set => SetValue(value);
		}

		#endregion

		#region generierte Properties

		public string Bezeichnung
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public Zeitberechnungsarten Berechnungsart
		{
			get => GetValue<Zeitberechnungsarten>();
			set => SetValue(value);
		}

		public string Beschreibung
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public int ID
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public string Kennzeichen
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string Kürzel
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public int MandantID
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public int Zeitberechnungsart
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public TechDatenType TechDaten
		{
			get => GetValue<TechDatenType>();
			set => SetValue(value);
		}

		#endregion

		#region Calculated properties

		/// <summary>
		/// Joins Bezeichnung and Beschreibung, separated by a line break, through the ConcatString
		/// extension.
		/// </summary>
		public string ToolTip =>
			Bezeichnung.ConcatString(Beschreibung, Environment.NewLine);

		public override bool SupportsTechDaten => true;

		public bool IsInUse
		{
			get
			{
				// On first access this opens a short-lived data context named "IsInUse" and asks
				// whether any booking has ArtID equal to this ID and is not marked deleted in its
				// TechDaten.
				if (!_IsInUse.HasValue)
				{
					using (var ctx = ConnectionManager.NewDataContext("IsInUse"))
						_IsInUse = ctx.ZeiterfassungskontoBuchungen.Where<ZeiterfassungskontoBuchungen>(x => x.ArtID == this.ID && x.TechDaten.Geloescht == false)
							.Any();
				}
				return this._IsInUse.Value;
			}
		}
		public bool IsNotInUse => !IsInUse;

		#endregion

		#region Validation
		/// <summary>
		/// Bezeichnung is checked first, so when both fields are blank only its message is thrown.
		/// </summary>
		internal void Validate()
		{
			if (String.IsNullOrWhiteSpace(this.Bezeichnung))
				throw new ArgumentException("Die Bezeichnung darf nicht leer sein.");
			if (String.IsNullOrWhiteSpace(this.Kürzel))
				throw new ArgumentException("Das Kürzel darf nicht leer sein.");
		}

		#endregion
	}
}
