/*
 * Extends the acquisition view model with ASA-flex fields: school leaving certificate, training
 * length, and hours and remarks for several support offers. Each property's change callback copies
 * the new value into Eigenschaften at once. ReadValues loads the properties from Eigenschaften
 * after the base has read the entity. WriteValues zeroes the hours and clears the remarks of every
 * offer whose flag is off, then hands over to the base write.
 */
using DevExpress.Xpf.Data;

using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.XpfControls.ModalDialog;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.Akquise
{
	public class AkquisitionAsaflexViewModel : AkquisitionViewModel
	{
		/// <summary>
		/// This list of names is built once per instance, so later changes to Listings are not
		/// reflected in it.
		/// </summary>
		public List<string> Schulabschlüsse { get; } = [.. Listings.Schulabschlüsse.Select(s => s.Bezeichnung)];

		public AkquisitionAsaflexViewModel(data.EntityClasses.Akquise dbItem) : base(dbItem)
		{
		}

		/// <summary>
		/// Each property here is paired with a Changed callback passed to SetValue that writes the
		/// value into the matching Eigenschaften member, so Eigenschaften follows every edit.
		/// </summary>
		public string HöchsterSchulabschluss
		{
			get => GetValue<string>();
			set => SetValue(value, HöchsterSchulabschlussChanged);
		}
		/// <summary>
		/// Besides storing the name, this looks up the certificate by exact, case-sensitive name; a
		/// name not in Listings, or null, sets SchulabschlussId to null.
		/// </summary>
		private void HöchsterSchulabschlussChanged()
		{
			Eigenschaften.Schulabschluss = HöchsterSchulabschluss;
			var schulabschluss = Listings.Schulabschlüsse.FirstOrDefault(s => string.Equals(s.Bezeichnung, HöchsterSchulabschluss));
			SchulabschlussId = schulabschluss?.ID;
		}

		public int? SchulabschlussId
		{
			get => GetValue<int?>();
			set => SetValue(value, SchulabschlussIdChanged);
		}
		private void SchulabschlussIdChanged()
		{
			Eigenschaften.SchulabschlussId = SchulabschlussId;
		}


		public string Ausbildungsdauer
		{
			get => GetValue<string>();
			set => SetValue(value, AusbildungsdauerChanged);
		}
		private void AusbildungsdauerChanged()
		{
			Eigenschaften.Ausbildungsdauer = Ausbildungsdauer;
		}


		public bool SufErforderlich
		{
			get => GetValue<bool>();
			set => SetValue(value, SufErforderlichChanged);
		}
		private void SufErforderlichChanged()
		{
			Eigenschaften.SufErforderlich = SufErforderlich;
		}

		/// <summary>
		/// Hours are doubles; WriteValues resets them to 0 whenever the matching flag is off.
		/// </summary>
		public double SufStd
		{
			get => GetValue<double>();
			set => SetValue(value, SufStdChanged);
		}
		private void SufStdChanged()
		{
			Eigenschaften.SufStd = SufStd;
		}

		public string SufBemerkung
		{
			get => GetValue<string>();
			set => SetValue(value, SufBemerkungChanged);
		}
		private void SufBemerkungChanged()
		{
			Eigenschaften.SufBemerkungen = SufBemerkung;
		}

		public bool Ausbildungsbegleitung
		{
			get => GetValue<bool>();
			set => SetValue(value, AusbildungsbegleitungChanged);
		}
		private void AusbildungsbegleitungChanged()
		{
			Eigenschaften.AusbBegleitungErforderlich = Ausbildungsbegleitung;
		}

		public double AusbildungsbegleitungStd
		{
			get => GetValue<double>();
			set => SetValue(value, AusbildungsbegleitungStdChanged);
		}
		private void AusbildungsbegleitungStdChanged()
		{
			Eigenschaften.AusbBegleitungStd = AusbildungsbegleitungStd;
		}

		public string AusbildungsbegleitungBemerkung
		{
			get => GetValue<string>();
			set => SetValue(value, AusbildungsbegleitungBemerkungChanged);
		}
		private void AusbildungsbegleitungBemerkungChanged()
		{
			Eigenschaften.AusbBegleitungBemerkungen = AusbildungsbegleitungBemerkung;
		}

		public bool AngeboteAusbildungsbetrieb
		{
			get => GetValue<bool>();
			set => SetValue(value, AngeboteAusbildungsbetriebChanged);
		}
		private void AngeboteAusbildungsbetriebChanged()
		{
			Eigenschaften.AngebAusbBetrieb = AngeboteAusbildungsbetrieb;
		}

		public double AngeboteAusbildungsbetriebStd
		{
			get => GetValue<double>();
			set => SetValue(value, AngeboteAusbildungsbetriebStdChanged);
		}
		private void AngeboteAusbildungsbetriebStdChanged()
		{
			Eigenschaften.AngebAusbBetriebStd = AngeboteAusbildungsbetriebStd;
		}

		public string AngeboteAusbildungsbetriebBemerkung
		{
			get => GetValue<string>();
			set => SetValue(value, AngeboteAusbildungsbetriebBemerkungChanged);
		}
		private void AngeboteAusbildungsbetriebBemerkungChanged()
		{
			Eigenschaften.AngebAusbBetriebBemerkungen = AngeboteAusbildungsbetriebBemerkung;
		}

		public bool EinwilligungDatenübermittlung
		{
			get => GetValue<bool>();
			set => SetValue(value, EinwilligungDatenübermittlungChanged);
		}
		private void EinwilligungDatenübermittlungChanged()
		{
			Eigenschaften.EinwilligungDatenübermittlung = EinwilligungDatenübermittlung;
		}

		public bool SozPädBetreuungErforderlich
		{
			get => GetValue<bool>();
			set => SetValue(value, SozPädBetreuungErforderlichChanged);
		}
		private void SozPädBetreuungErforderlichChanged()
		{
			Eigenschaften.SozPädBetreuungErforderlich = SozPädBetreuungErforderlich;
		}

		public double SozPädBetreuungStd
		{
			get => GetValue<double>();
			set => SetValue(value, SozPädBetreuungStdChanged);
		}
		private void SozPädBetreuungStdChanged()
		{
			Eigenschaften.SozPädBetreuungStd = SozPädBetreuungStd;
		}

		public string SozPädBetreuungBemerkung
		{
			get => GetValue<string>();
			set => SetValue(value, SozPädBetreuungBemerkungChanged);
		}
		private void SozPädBetreuungBemerkungChanged()
		{
			Eigenschaften.SozPädBetreuungBemerkungen = SozPädBetreuungBemerkung;
		}

		/// <summary>
		/// Runs after base.ReadValues, and each assignment goes through its setter, so the change
		/// callbacks also run during the read.
		/// </summary>
		public override void ReadValues(data.EntityClasses.Akquise Item)
		{
			base.ReadValues(Item);

			// Setting the name first runs its lookup, and the next line then overwrites
			// SchulabschlussId with the stored id. The stored id therefore wins, even when the
			// stored name matches nothing in Listings.
			HöchsterSchulabschluss = Eigenschaften.Schulabschluss;
			SchulabschlussId = Eigenschaften.SchulabschlussId;
			Ausbildungsdauer = Eigenschaften.Ausbildungsdauer;
			SufErforderlich = Eigenschaften.SufErforderlich;
			SufStd = Eigenschaften.SufStd;
			SufBemerkung = Eigenschaften.SufBemerkungen;

			SozPädBetreuungErforderlich = Eigenschaften.SozPädBetreuungErforderlich;
			SozPädBetreuungStd = Eigenschaften.SozPädBetreuungStd;
			SozPädBetreuungBemerkung = Eigenschaften.SozPädBetreuungBemerkungen;

			// This is set to true on every read, whatever Eigenschaften holds, so the stored flag
			// is not loaded.
			Ausbildungsbegleitung = true;
			AusbildungsbegleitungStd = Eigenschaften.AusbBegleitungStd;
			AusbildungsbegleitungBemerkung = Eigenschaften.AusbBegleitungBemerkungen;

			AngeboteAusbildungsbetrieb = Eigenschaften.AngebAusbBetrieb;
			AngeboteAusbildungsbetriebStd = Eigenschaften.AngebAusbBetriebStd;
			AngeboteAusbildungsbetriebBemerkung = Eigenschaften.AngebAusbBetriebBemerkungen;


			EinwilligungDatenübermittlung = Eigenschaften.EinwilligungDatenübermittlung;
		}

		/// <summary>
		/// Clears dependent values before the base writes the entity. For example, with
		/// SufErforderlich false and SufStd 2.5, SufStd becomes 0 and SufBemerkung null, and their
		/// callbacks pass both values into Eigenschaften.
		/// </summary>
		public override void WriteValues(data.EntityClasses.Akquise Item)
		{
			if (!SufErforderlich)
			{
				SufStd = 0;
				SufBemerkung = null;
			}
			if (!SozPädBetreuungErforderlich)
			{
				SozPädBetreuungStd = 0;
				SozPädBetreuungBemerkung = null;
			}
			if (!Ausbildungsbegleitung)
			{
				AusbildungsbegleitungStd = 0;
				AusbildungsbegleitungBemerkung = null;
			}
			if (!AngeboteAusbildungsbetrieb)
			{
				AngeboteAusbildungsbetriebStd = 0;
				AngeboteAusbildungsbetriebBemerkung = null;
			}
			// The base write comes last so that it sees the values already cleared above.
			base.WriteValues(Item);
		}
	}
}
