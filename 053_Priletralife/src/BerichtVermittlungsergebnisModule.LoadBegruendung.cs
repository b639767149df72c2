/*
 * Builds DataClass report rows from a dynamically typed result, one method per combination of the
 * columns Begründung, Verbleib, Tätigkeit and Beginn. Because erg is dynamic, every member read
 * and every comparison is bound at run time. A result that lacks one of the member names a method
 * reads fails with a run-time binder exception rather than a compile error. Visibility flags pair
 * the module's per-kind switches with the row's Vermittlungsart, compared against members of the
 * Vermittlungsarten enum, and the switches are only read.
 */
using Priletra.life.data;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Types;
using Raldero.Types.Enums;

namespace Priletra.life

{
	public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
	{
		/// <summary>
		/// Sets all four optional columns, and Show_Begründung is always true, so the reason shows
		/// for every kind. The Tätigkeit flag is wrapped in a comparison with true. Whenever the
		/// inner expression yields a bool, this gives the same value as the unwrapped form the
		/// other methods use.
		/// </summary>
		private DataClass LoadInternalK(dynamic erg)
		{
			// Pairings used throughout this file: IsVerbleibSichtbarNV goes with Nichtvermittelt
			// and IsVerbleibSichtbarMV with Einarbeitung. The AV, BV and MV switches of Tätigkeit
			// and Beginn go with Arbeitsverhältnis, Beschäftigung and Einarbeitung. Example with
			// all switches on: an Einarbeitung row shows whereabouts, activity and start, while an
			// Arbeitsverhältnis row shows activity and start but not whereabouts.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Begründung = erg.VermittlungBegruendung,
				Show_Begründung = true,
				
				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				Tätigkeit = erg.Taetigkeit,
				Show_Tätigkeit = (erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsTätigkeitSichtbarAV 
				                || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsTätigkeitSichtbarBV 
				                || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsTätigkeitSichtbarMV) == true,

				Beginn = erg.VermittlungWirksamAb,
				Show_Beginn = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsBeginnSichtbarAV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsBeginnSichtbarBV 
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsBeginnSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Like LoadInternalK without Beginn, so Beginn and Show_Beginn keep their DataClass
		/// defaults.
		/// </summary>
		private DataClass LoadBegründungVerbleibTätigkeit(dynamic erg)
		{
			// A null Vermittlungsart equals none of the enum values, so Show_Verbleib and
			// Show_Tätigkeit are false. VermittlungsartInt still becomes 0, and the description is
			// looked up for 0. The (int) cast converts the dynamic result of ?? to int at run time
			// before GetEnumDescription is called.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Begründung = erg.VermittlungBegruendung,
				Show_Begründung = true,

				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				Tätigkeit = erg.Taetigkeit,
				Show_Tätigkeit = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsTätigkeitSichtbarAV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsTätigkeitSichtbarBV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsTätigkeitSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Reason, whereabouts and start only; Tätigkeit and its flag stay at their defaults.
		/// </summary>
		private DataClass LoadBegründungVerbleibBeginn(dynamic erg)
		{
			// A Nichtvermittelt row can show whereabouts but never a start, because Show_Beginn
			// has no Nichtvermittelt term.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Begründung = erg.VermittlungBegruendung,
				Show_Begründung = true,

				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				Beginn = erg.VermittlungWirksamAb,
				Show_Beginn = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsBeginnSichtbarAV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsBeginnSichtbarBV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsBeginnSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Reason and whereabouts only.
		/// </summary>
		private DataClass LoadBegründungVerbleib(dynamic erg)
		{
			// Example: with IsVerbleibSichtbarNV on and IsVerbleibSichtbarMV off, a
			// Nichtvermittelt row shows its whereabouts and an Einarbeitung row does not. The
			// reason shows for both.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Begründung = erg.VermittlungBegruendung,
				Show_Begründung = true,

				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Reason, activity and start; Verbleib and Show_Verbleib are not set.
		/// </summary>
		private DataClass LoadBegründungTätigkeitBeginn(dynamic erg)
		{
			// Show_Tätigkeit and Show_Beginn use the same three kinds. For a Nichtvermittelt row
			// both are false, whatever the switches hold.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Begründung = erg.VermittlungBegruendung,
				Show_Begründung = true,

				Tätigkeit = erg.Taetigkeit,
				Show_Tätigkeit = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsTätigkeitSichtbarAV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsTätigkeitSichtbarBV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsTätigkeitSichtbarMV,

				Beginn = erg.VermittlungWirksamAb,
				Show_Beginn = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsBeginnSichtbarAV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsBeginnSichtbarBV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsBeginnSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Reason and activity only.
		/// </summary>
		private DataClass LoadBegründungTätigkeit(dynamic erg)
		{
			// An Arbeitsverhältnis row with IsTätigkeitSichtbarAV off hides the activity even when
			// Taetigkeit holds a value, because the value is copied regardless of the flag.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Begründung = erg.VermittlungBegruendung,
				Show_Begründung = true,

				Tätigkeit = erg.Taetigkeit,
				Show_Tätigkeit = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsTätigkeitSichtbarAV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsTätigkeitSichtbarBV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsTätigkeitSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Reason and start only.
		/// </summary>
		private DataClass LoadBegründungBeginn(dynamic erg)
		{
			// Show_Beginn is true only for Arbeitsverhältnis, Beschäftigung or Einarbeitung rows
			// whose matching switch is on. VermittlungWirksamAb is copied either way.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Begründung = erg.VermittlungBegruendung,
				Show_Begründung = true,

				Beginn = erg.VermittlungWirksamAb,
				Show_Beginn = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsBeginnSichtbarAV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsBeginnSichtbarBV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsBeginnSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Whereabouts, activity and start, without Begründung. Show_Begründung is not set here, so
		/// it keeps its DataClass default instead of the true that the reason methods assign.
		/// </summary>
		private DataClass LoadVerbleibTätigkeitBeginn(dynamic erg)
		{
			// These are the same three flag expressions as in LoadInternalK. A change to a pairing
			// has to be repeated in every method of this file and in the typed builders that set
			// the same column.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,

				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				Tätigkeit = erg.Taetigkeit,
				Show_Tätigkeit = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsTätigkeitSichtbarAV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsTätigkeitSichtbarBV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsTätigkeitSichtbarMV,

				Beginn = erg.VermittlungWirksamAb,
				Show_Beginn = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsBeginnSichtbarAV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsBeginnSichtbarBV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsBeginnSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Whereabouts and activity, without reason or start.
		/// </summary>
		private DataClass LoadVerbleibTätigkeit(dynamic erg)
		{
			// Einarbeitung is the only kind that appears in the terms of both flags, so only an
			// Einarbeitung row can show whereabouts and activity together.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,

				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				Tätigkeit = erg.Taetigkeit,
				Show_Tätigkeit = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsTätigkeitSichtbarAV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsTätigkeitSichtbarBV
				                 || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsTätigkeitSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Whereabouts and start only.
		/// </summary>
		private DataClass LoadVerbleibBeginn(dynamic erg)
		{
			// Example: a Beschäftigung row with IsBeginnSichtbarBV on shows the start but never
			// the whereabouts, because Show_Verbleib has no Beschäftigung term.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,

				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				Beginn = erg.VermittlungWirksamAb,
				Show_Beginn = erg.Vermittlungsart == (int?)Vermittlungsarten.Arbeitsverhältnis && IsBeginnSichtbarAV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Beschäftigung && IsBeginnSichtbarBV
				              || erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung && IsBeginnSichtbarMV,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}

		/// <summary>
		/// Smallest row: date, whereabouts and kind. Every other column stays at its DataClass
		/// default.
		/// </summary>
		private DataClass LoadVerbleib(dynamic erg)
		{
			// Only Nichtvermittelt and Einarbeitung rows can show Verbleib, each under its own
			// switch.
			return new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,

				Verbleib = erg.AussagenVerbleib,
				Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int?)Vermittlungsarten.Nichtvermittelt
				                || IsVerbleibSichtbarMV && erg.Vermittlungsart == (int?)Vermittlungsarten.Einarbeitung,

				VermittlungsartInt = erg.Vermittlungsart ?? 0,
				Vermittlungsart = EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart ?? 0), typeof(Raldero.Types.Enums.Vermittlungsarten), true),
			};
		}
	}
}
