/*
 * Wraps one invoice line entity (Rechnungspositionen) as a bindable view model: ReadValues copies
 * its columns into values held by the base class, and WriteValues copies them back onto an entity.
 * Several setters pass a callback to SetValue that raises change notifications for the derived
 * texts Berechnungsgrundlage and AnzahlText. Other callbacks react to a change of the position
 * kind. Changing Art renumbers the position and clears fields the new kind does not use. Setting
 * KontextId starts a database lookup that fills KontextDisplayValue with a readable label for the
 * referenced record.
 */
using System;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Faktura
{
	public class PositionViewModel : SingleDbDataItemViewModel<Rechnungspositionen>
	{
		public PositionViewModel()
		{
			// TechDaten must exist before ReadValues runs, because ReadValues copies the entity's
			// tech data into this instance rather than replacing it; the entity constructor chains
			// here first for that reason.
			TechDaten = new TechDatenType();
		}
		public PositionViewModel(Rechnungspositionen DbEntry)
			: this()
		{
			OriginalItem = DbEntry;
			ReadValues(OriginalItem);
		}

		/// <summary>
		/// Text shown as the basis of the line. A text position shows only its text, and a page
		/// break shows a fixed marker. Every other kind joins name and text with a line break and
		/// trims the result. Example: Bezeichnung "Kurs" and Positionstext null give "Kurs" plus a
		/// newline, and trimming leaves "Kurs". A null Bezeichnung counts as empty in the
		/// concatenation.
		/// </summary>
		public string Berechnungsgrundlage
		{
			get
			{
				switch (Art)
				{
					case RechnungspositionArten.Textposition:
						return Positionstext ?? "";

					case RechnungspositionArten.Seitenwechsel:
						return "-- Seitenwechsel --";

					default:
						return (Bezeichnung + System.Environment.NewLine + Positionstext).Trim().Trim(System.Environment.NewLine.ToCharArray());

				}
			}
		}
		public string AnzahlText
		{
			get
			{
				if (Art == RechnungspositionArten.Seitenwechsel)
					return "";

				// N2 always shows two decimals, with culture-dependent separators; for example,
				// Anzahl 3 and Einheit "Std" give "3,00 Std" under German culture. A null Anzahl
				// formats as empty, leaving only a space and the unit.
				return $"{Anzahl:N2} {Einheit}";
			}
		}
		/// <summary>
		/// Tells the base class that this item carries TechDaten, which ReadValues and WriteValues
		/// copy.
		/// </summary>
		public override bool SupportsTechDaten => true;


		public int ID
		{
			get { return GetValue<int>("ID"); }
			set { SetValue(value, "ID"); }
		}
		public double? Anzahl
		{
			get { return GetValue<double?>("Anzahl"); }
			set { SetValue(value, AnzahlChanged, "Anzahl"); }
		}
		void AnzahlChanged()
		{
			RaisePropertyChanged("AnzahlText");
		}
		public RechnungspositionArten Art
		{
			get { return GetValue<RechnungspositionArten>("Art"); }
			set { SetValue(value, PosArtChanged, "Art"); }
		}
		/// <summary>
		/// Runs when Art is changed through its setter. Kinds listed in
		/// Options.PosistionsartenOhnePosNr lose their position number. For the other kinds, an
		/// unsaved item (ID 0) gets the next free number from Options, and a stored item gets its
		/// original number back. The fields the new kind does not use are then cleared.
		/// </summary>
		void PosArtChanged()
		{
			//Sonderstellung Text & Seitenwechsel
			if (Options.PosistionsartenOhnePosNr.Contains(Art))
				this.PositionsNr = null;
			else
				this.PositionsNr = this.ID == 0 ? Options.NextPositionNo : this.OriginalItem?.PositionsNr;
			ClearUnnecessaryValues();
		}
		/// <summary>
		/// Löscht felder wenn bestimmte Werte vorhanden sind
		/// </summary>
		internal void ClearUnnecessaryValues()
		{
			// Posten keeps all values. PostenOhneProdReferenz drops product, price, quantity and
			// accounting fields. Textposition additionally drops the name, and Seitenwechsel
			// additionally drops the text. MwSt and the context fields are never touched here.
			switch (Art)
			{
				case RechnungspositionArten.Posten:
					break;
				case RechnungspositionArten.PostenOhneProdReferenz:
					ClearForTextposition();
					break;
				case RechnungspositionArten.Textposition:
					ClearForTextposition();
					this.Bezeichnung = null;

					break;
				case RechnungspositionArten.Seitenwechsel:
					ClearForTextposition();
					this.Bezeichnung = null;
					this.Positionstext = null;
					break;
			}
		}
		void ClearForTextposition()
		{
			// Clearing Anzahl and Einheit through their setters also raises AnzahlText, so bound
			// displays refresh.
			this.ProduktID = null;
			this.Preis = null;
			this.Einzelpreis = null;
			this.Rabatt = null;
			this.Anzahl = null;
			this.Einheit = null;
			this.Konto = null;
			this.Kostenstelle = null;
			this.Buchungsschlüssel = null;
			this.SteuerartID = null;

		}

		public RechnungKontext? KontextArt
		{
			get { return GetValue<RechnungKontext?>("KontextArt"); }
			set { SetValue(value, KontextChanged, "KontextArt"); }
		}
		void KontextChanged()
		{
			// The visibility notification and the reset of KontextId only happen for the edit
			// subclass.
			if (this is PositionEditViewModel)
			{
				RaisePropertyChanged("KontextVisibiliy");
				// Removing the context kind also drops the id, which in turn resets
				// KontextDisplayValue to null through the KontextId callback.
				if (!KontextArt.HasValue && KontextId != null)
					KontextId = null;
			}
		}

		public int? KontextId
		{
			get { return GetValue<int?>("KontextId"); }
			set { SetValue(value, OnKontextIdChanged, "KontextId"); }
		}
		void OnKontextIdChanged()
			=> DetermineKontextDisplayValueAsync();

		/// <summary>
		/// The setter does not wait for this method, so KontextDisplayValue is filled later, once
		/// the query returns. Both the context kind and the id must be set; otherwise the label is
		/// cleared. The data context is disposed when the method ends.
		/// </summary>
		async void DetermineKontextDisplayValueAsync()
		{
			if (!KontextArt.HasValue || !KontextId.HasValue)
			{
				KontextDisplayValue = null;
				return;
			}
			await using var dc = ConnectionManager.NewDataContext("PositionViewModel::DetermineKontextDisplayValueAsync");
			switch (KontextArt)
			{
				case RechnungKontext.TeilnahmeVerlauf:
					var teilnehmerVerlaufQuery = from person in dc.PersonenBase.AsNoTracking()
												 join tv in dc.Teilnahmeverlauf
												 on person.ID equals tv.TeilnehmerID
												 where (tv.ID == KontextId!.Value)
												 select new
												 {
													 person,
													 tv.TechDaten,
													 tv.Status,
													 tv.Zeitraum,
													 tv.Auftrag!.Anzeigename
												 };

					var resultTV= await teilnehmerVerlaufQuery.SingleOrDefaultAsync();
					// SingleOrDefaultAsync yields null when no row matches, and the label then
					// becomes null. Example: name N, Anzeigename A, status S and period Z give "N
					// (A - S: Z)". A blank Anzeigename gives "N (S: Z)".
					KontextDisplayValue = resultTV == null ? null : $"{resultTV.person.Name} ({(string.IsNullOrWhiteSpace(resultTV.Anzeigename) ? string.Empty : $"{resultTV.Anzeigename} - ")}{(Teilnahmestatus)resultTV.Status}: {resultTV.Zeitraum})";
					break;
				case RechnungKontext.Person:
					var personQuery = dc.PersonenBase.Where(x => x.ID == KontextId!.Value);
					var personName = await personQuery.Select(x => x.Name).SingleOrDefaultAsync();
					KontextDisplayValue = personName?.ToString();
					break;
				case RechnungKontext.Massnahme:
					var auftragsQuery = dc.Auftraege.Where(x => x.ID == KontextId!.Value);
					var auftrag = await auftragsQuery.Select(x => x.Anzeigename).SingleOrDefaultAsync();
					KontextDisplayValue = auftrag;
					break;
				case RechnungKontext.Mitgliedschaft:
					var mitgliedschaftenQuery = dc.Mitgliedschaften.Where(x => x.ID == KontextId!.Value);
					var mitgliedschaft = await mitgliedschaftenQuery.Select(x => new { x.MitgliedFirma, x.MitgliedPerson }).SingleOrDefaultAsync();
					// A membership is labelled with the company's display name if a company is
					// set, otherwise with the member person's name.
					KontextDisplayValue = mitgliedschaft?.MitgliedFirma != null ? mitgliedschaft.MitgliedFirma.Anzeigename : mitgliedschaft?.MitgliedPerson?.Name?.ToString();
					break;
				default:
					KontextDisplayValue = null;
					break;
			}
		}

			/// <summary>
			/// Holds the label computed by DetermineKontextDisplayValueAsync; it is not read from
			/// or written to the entity.
			/// </summary>
			public string KontextDisplayValue
		{
			//hier werden die bezeichnungen gespeichert die später angezeigt / bedruckt werden.
			get { return GetValue<string>("KontextDisplayValue"); }
			set { SetValue(value, "KontextDisplayValue"); }
		}


		public string Bezeichnung
		{
			get { return GetValue<string>("Bezeichnung"); }
			set { SetValue(value, BezeichnungChanged, "Bezeichnung"); }
		}
		void BezeichnungChanged()
		{
			this.RaisePropertyChanged("Berechnungsgrundlage");
		}
		public int? Buchungsschlüssel
		{
			get { return GetValue<int?>("Buchungsschlüssel"); }
			set { SetValue(value, "Buchungsschlüssel"); }
		}
		public string Einheit
		{
			get { return GetValue<string>("Einheit"); }
			set { SetValue(value, EinheitChanged, "Einheit"); }
		}
		void EinheitChanged()
		{
			this.RaisePropertyChanged("AnzahlText");

		}
		public decimal? Einzelpreis
		{
			get { return GetValue<decimal?>("Einzelpreis"); }
			set { SetValue(value, "Einzelpreis"); }
		}
		public int? Konto
		{
			get { return GetValue<int?>("Konto"); }
			set { SetValue(value, "Konto"); }
		}
		public string Kostenstelle
		{
			get { return GetValue<string>("Kostenstelle"); }
			set { SetValue(value, "Kostenstelle"); }
		}
		public double? MwSt
		{
			get { return GetValue<double?>("MwSt"); }
			set { SetValue(value, "MwSt"); }
		}
		public int? PositionsNr
		{
			get { return GetValue<int?>("PositionsNr"); }
			set { SetValue(value, "PositionsNr"); }
		}
		public string Positionstext
		{
			get { return GetValue<string>("Positionstext"); }
			set { SetValue(value, PositionstextChanged, "Positionstext"); }
		}
		void PositionstextChanged()
		{
			this.RaisePropertyChanged("Berechnungsgrundlage");
		}

		public decimal? Preis
		{
			get { return GetValue<decimal?>("Preis"); }
			set { SetValue(value, "Preis"); }
		}
		public int? ProduktID
		{
			get { return GetValue<int?>("ProduktID"); }
			set { SetValue(value, "ProduktID"); }
		}
		public double? Rabatt
		{
			get { return GetValue<double?>("Rabatt"); }
			set { SetValue(value, "Rabatt"); }
		}
		public int RechnungID
		{
			get { return GetValue<int>("RechnungID"); }
			set { SetValue(value, "RechnungID"); }
		}
		public int Reihenfolge
		{
			get { return GetValue<int>("Reihenfolge"); }
			set { SetValue(value, "Reihenfolge"); }
		}
		public int? SteuerartID
		{
			get { return GetValue<int?>("SteuerartID"); }
			set { SetValue(value, "SteuerartID"); }
		}
		public TechDatenType TechDaten
		{
			get { return GetValue<TechDatenType>("TechDaten"); }
			set { SetValue(value, "TechDaten"); }
		}
		/// <summary>
		/// Fills all properties from the entity and does nothing for null.
		/// </summary>
		public override void ReadValues(Rechnungspositionen? Item)
		{
			if (Item == null)
				return;
			this.ID = Item.ID;
			this.Anzahl = Item.Anzahl;
			// Art is stored through SetValue without the PosArtChanged callback. Loading therefore
			// neither renumbers the position nor clears the fields that are loaded.
			SetValue((RechnungspositionArten)Item.Art, "Art");
			this.Bezeichnung = Item.Bezeichnung;
			this.Buchungsschlüssel = Item.Buchungsschlüssel;
			this.Einheit = Item.Einheit;
			this.Einzelpreis = Item.Einzelpreis;
			// KontextArt must be set before KontextId. Setting the id starts the label lookup,
			// which reads KontextArt.
			this.KontextArt = (RechnungKontext?)Item.KontextArt;
			this.KontextId = Item.KontextId;
			this.Konto = Item.Konto;
			this.Kostenstelle = Item.Kostenstelle;
			this.MwSt = Item.MwSt;
			this.PositionsNr = Item.PositionsNr;
			this.Positionstext = Item.Positionstext;
			this.Preis = Item.Preis;
			this.ProduktID = Item.ProduktID;
			this.Rabatt = Item.Rabatt;
			this.RechnungID = Item.RechnungID;
			this.Reihenfolge = Item.Reihenfolge;
			this.SteuerartID = Item.SteuerartID;
			// Copies the entity's tech data into the instance created by the constructor.
			this.WriteTechDaten(this.TechDaten, Item.TechDaten);
		}
		/// <summary>
		/// Mirrors ReadValues. The enums are converted back to the int columns of the entity.
		/// </summary>
		public override void WriteValues(Rechnungspositionen Item)
		{
			WriteValue(ID, Item.ID, v => Item.ID = v);
			WriteValue(Anzahl, Item.Anzahl, v => Item.Anzahl = v);
			WriteValue((int)Art, Item.Art, v => Item.Art = v);
			WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
			WriteValue(Buchungsschlüssel, Item.Buchungsschlüssel, v => Item.Buchungsschlüssel = v);
			WriteValue(Einheit, Item.Einheit, v => Item.Einheit = v);
			WriteValue(Einzelpreis, Item.Einzelpreis, v => Item.Einzelpreis = v);
			WriteValue((int?)KontextArt, Item.KontextArt, v => Item.KontextArt = v);
			WriteValue(KontextId, Item.KontextId, v => Item.KontextId = v);
			WriteValue(Konto, Item.Konto, v => Item.Konto = v);
			WriteValue(Kostenstelle, Item.Kostenstelle, v => Item.Kostenstelle = v);
			WriteValue(MwSt, Item.MwSt, v => Item.MwSt = v);
			WriteValue(PositionsNr, Item.PositionsNr, v => Item.PositionsNr = v);
			WriteValue(Positionstext, Item.Positionstext, v => Item.Positionstext = v);
			WriteValue(Preis, Item.Preis, v => Item.Preis = v);
			WriteValue(ProduktID, Item.ProduktID, v => Item.ProduktID = v);
			WriteValue(Rabatt, Item.Rabatt, v => Item.Rabatt = v);
			WriteValue(RechnungID, Item.RechnungID, v => Item.RechnungID = v);
			WriteValue(Reihenfolge, Item.Reihenfolge, v => Item.Reihenfolge = v);
			WriteValue(SteuerartID, Item.SteuerartID, v => Item.SteuerartID = v);
			// The argument order is reversed compared with ReadValues, so the entity's TechDaten
			// is the target here.
			this.WriteTechDaten(Item.TechDaten, this.TechDaten);
		}
		public override string ToString()
		{
			// Reihenfolge is the sort order; PositionsNr stays empty for kinds without a number,
			// such as those cleared in PosArtChanged.
			return $"Nr. {Reihenfolge}: Pos. {PositionsNr} - {Bezeichnung}";
		}
	}
}
