/*
 * Edits one stage of a participation history, mapping a TeilnahmeverlaufsStufen entity to
 * view-model properties whose names partly differ, such as AuftraegeStufenID to
 * AuftragAbschnittId. ReadValues copies the scalar fields, wraps the planned and real periods in
 * fresh ZeitraumTypeViewModel instances and wraps the technical data in a new TechDatenType.
 * WriteValues writes back the scalars that differ, then hands the technical data to WriteTechDaten
 * and each period to its own view model. SupportsTechDaten returns true for this type.
 */
using System;
using Raldero.Components.BaseClasses;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.ViewModels
{
	public class TnAbschnittViewModel : SingleDbDataItemViewModel<TeilnahmeverlaufsStufen> {
		public TnAbschnittViewModel(TeilnahmeverlaufsStufen originalItem) : base(originalItem) { }

		public int Id {
			get => GetValue<int>();
			set => SetValue(value);
		}

		public int? AuftragAbschnittId {
			get => GetValue<int?>();
			set => SetValue(value);
		}

		public int TeilnahmeverlaufId {
			get => GetValue<int>();
			set => SetValue(value);
		}

		public bool Anrechenbar {
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public string Bemerkungen {
			get => GetValue<string>();
			set => SetValue(value);
		}

		/// <summary>
		/// Filled by ReadValues; WriteValues dereferences it, as it does RealerZeitraum, so both
		/// must be set before writing.
		/// </summary>
		public ZeitraumTypeViewModel GeplanterZeitraum {
			get => GetValue<ZeitraumTypeViewModel>();
			set => SetValue(value);
		}

		public ZeitraumTypeViewModel RealerZeitraum {
			get => GetValue<ZeitraumTypeViewModel>();
			set => SetValue(value);
		}

		public string GrundKeineStufe {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public bool IstAktuell {
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public bool IstExtern {
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public int? StandortId {
			get => GetValue<int?>();
			set => SetValue(value);
		}

		public Teilnahmestatus Status {
			get => GetValue<Teilnahmestatus>();
			set => SetValue(value);
		}

		public int? VorherigeStufeId {
			get => GetValue<int?>();
			set => SetValue(value);
		}

		public TechDatenType TechDaten {
			get => GetValue<TechDatenType>();
			set => SetValue(value);
		}

		public override void ReadValues(TeilnahmeverlaufsStufen item) {
			Id = item.ID;
			AuftragAbschnittId = item.AuftraegeStufenID;
			TeilnahmeverlaufId = item.TeilnahmeverlaufID;
			Anrechenbar = item.Anrechenbar;
			Bemerkungen = item.Bemerkungen;
			// The (Action) cast fixes which constructor the null argument binds to; null passes no
			// callback.
			GeplanterZeitraum = new ZeitraumTypeViewModel(item.GeplanterZeitraum, (Action)null);
			GrundKeineStufe = item.GrundKeineStufe;
			IstAktuell = item.IstAktuell;
			IstExtern = item.IstExtern;
			RealerZeitraum = new ZeitraumTypeViewModel(item.RealerZeitraum, (Action)null);
			StandortId = item.StandortID;
			// The record's integer is cast to the enum; numbers with no named member pass through
			// unchanged.
			Status = (Teilnahmestatus)item.Status;
			VorherigeStufeId = item.VorherigeStufeID;
			TechDaten = new TechDatenType(item.TechDaten);
		}

		public override void WriteValues(TeilnahmeverlaufsStufen item) {
			// Scalars are assigned only when they differ; for the nullable IDs, object.Equals
			// treats null and null as equal.
			if (!object.Equals(Id, item.ID)) {
				item.ID = Id;
			}
			if (!object.Equals(AuftragAbschnittId, item.AuftraegeStufenID)) {
				item.AuftraegeStufenID = AuftragAbschnittId;
			}
			if (!object.Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID)) {
				item.TeilnahmeverlaufID = TeilnahmeverlaufId;
			}
			if (!object.Equals(Anrechenbar, item.Anrechenbar)) {
				item.Anrechenbar = Anrechenbar;
			}
			if (!object.Equals(Bemerkungen, item.Bemerkungen)) {
				item.Bemerkungen = Bemerkungen;
			}
			if (!object.Equals(GrundKeineStufe, item.GrundKeineStufe)) {
				item.GrundKeineStufe = GrundKeineStufe;
			}
			if (!object.Equals(IstAktuell, item.IstAktuell)) {
				item.IstAktuell = IstAktuell;
			}
			if (!object.Equals(IstExtern, item.IstExtern)) {
				item.IstExtern = IstExtern;
			}
			if (!object.Equals(StandortId, item.StandortID)) {
				item.StandortID = StandortId;
			}
			if (!object.Equals(Status, item.Status)) {
				// Written back as int, the form in which the record stores it.
				item.Status = (int)Status;
			}
			if (!object.Equals(VorherigeStufeId, item.VorherigeStufeID)) {
				item.VorherigeStufeID = VorherigeStufeId;
			}
			// Technical data and the two periods come last and are written on every call; each
			// period writes into the ZeitraumType object the record already holds.
			WriteTechDaten(item.TechDaten, TechDaten);
			GeplanterZeitraum.WriteValues(item.GeplanterZeitraum);
			RealerZeitraum.WriteValues(item.RealerZeitraum);
		}

		public override bool SupportsTechDaten => true;
	}
}
