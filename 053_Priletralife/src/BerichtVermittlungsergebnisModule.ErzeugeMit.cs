/*
 * Turns one placement result, passed as a named tuple, into a DataClass report row, with one
 * builder per combination of optional columns (Verbleib, Tätigkeit, Beginn). Every builder copies
 * the date and short assessment, then copies the facility name and each optional value it takes.
 * For each column it sets a Show_ flag by pairing the class's per-placement-type visibility
 * properties with the row's placement type. It finishes with the numeric placement type and its
 * enum description. The visibility properties are read at call time, so they must be set before
 * any row is built, and each row keeps the flags as they were at that moment.
 */
using Raldero.Types.Enums;
using System;
using Raldero.Reporting;
using Microsoft.Extensions.Logging;
using Priletra.life.Dummies;
using Priletra.life.Enumerations;
using Priletra.life.Wpf.Controls;
using Priletra.life.M;
using Priletra.life.Reporting.DataClasses;
using Priletra.life.Reporting.Services.Interfaces.Base;
using Priletra.life.Reporting.Services.Interfaces.Reporting;
using Priletra.life.Reporting.Services.Base;
using Priletra.life.Reporting.Services.Interfaces.Reportsmodule;

namespace Priletra.life
{
	public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
	{
		/// <summary>
		/// Builds a row carrying both Verbleib and Tätigkeit. Fields this builder does not take,
		/// such as Beginn, are not assigned here. Callers pick the builder that matches the tuple
		/// shape they hold.
		/// </summary>
		private DataClass ErzeugeMitVerbleibUndTaetigkeit(
			(
				int? Vermittlungsart
				, DateTime? VermittlungDatum
				, string Kurzbeurteilung
				, string Anzeigename
				, string AussagenVerbleib
				, string Taetigkeit
			) erg)
		{
			// Date and short assessment are copied for every placement type; only their Show_
			// flags depend on the type.
			var dc = new DataClass()
			{
				Vermittlungsdatum = erg.VermittlungDatum
				,
				Kurzbeurteilung = erg.Kurzbeurteilung
			};

			// Each clause needs both its visibility property and a matching placement type. A null
			// Vermittlungsart compares false against every enum value, so all Show_ flags in this
			// builder end up false for such a row. For example, with Vermittlungsart AV and
			// IsKurzbeurteilungAVSichtbar true, the second clause makes Show_Kurzbeurteilung true,
			// whatever the NV, BV and MV properties say.
			dc.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.NV)
				|| (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.AV)
				|| (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.BV)
				|| (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;

			// Only AV, BV and MV are checked here, so a row of type NV never shows the facility,
			// even though Einrichtung is still filled.
			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Verbleib = erg.AussagenVerbleib;
			// Because && binds tighter than ||, this reads the same as the bracketed form in the
			// other builders. Verbleib can only become visible for NV and MV rows, so an AV row
			// with a Verbleib text keeps Show_Verbleib false.
			dc.Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == (int)Vermittlungsarten.NV
				|| IsVerbleibSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV;

			dc.Tätigkeit = erg.Taetigkeit;
			// Tätigkeit visibility covers AV, BV and MV and never NV. This is the opposite split
			// from Verbleib apart from MV, which can show both.
			dc.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV)
				|| (IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV)
				|| (IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			// A null type is stored as 0 so the row always holds an int. It is also the only path
			// by which a row ends up with the value 0 here.
			dc.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
			// The same null-to-0 mapping feeds the description lookup, so a null type is looked up
			// as enum value 0. The lookup is made against Raldero.Types.Enums.Vermittlungsarten by
			// its full name, whichever enum the short name Vermittlungsarten resolves to in the
			// comparisons above.
			dc.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

			return dc;
		}
		/// <summary>
		/// Builds a row with Verbleib and Beginn but no Tätigkeit. In the tuple,
		/// VermittlungWirksamAb comes before AussagenVerbleib, and a tuple of the same element
		/// types is matched by position.
		/// </summary>
		private DataClass ErzeugeMitVerbleibUndBeginn(
			(
				int? Vermittlungsart
				, DateTime? VermittlungDatum
				, string Kurzbeurteilung
				, string Anzeigename
				, DateTime? VermittlungWirksamAb
				, string AussagenVerbleib
			) erg)
		{
			var dc = new DataClass()
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung,
			};

			dc.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.NV)
				|| (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.AV)
				|| (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.BV)
				|| (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;

			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Verbleib = erg.AussagenVerbleib;
			dc.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == (int)Vermittlungsarten.NV) ||
							(IsVerbleibSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			// The effective-from date becomes Beginn. Its visibility below is decided separately
			// from Verbleib, so an MV row can show both while an NV row can show only Verbleib.
			dc.Beginn = erg.VermittlungWirksamAb;

			// Beginn is gated for AV, BV and MV only, the same type set as Einrichtung and
			// Tätigkeit.
			dc.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV)
				|| (IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV)
				|| (IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
			dc.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

			return dc;
		}
		/// <summary>
		/// Builds a row where Verbleib is the only optional column. Show_Tätigkeit and Show_Beginn
		/// are not assigned here.
		/// </summary>
		private DataClass ErzeugeMitVerbleib(
			(
				int? Vermittlungsart
				, DateTime? VermittlungDatum
				, string Kurzbeurteilung
				, string Anzeigename
				, string AussagenVerbleib
			) erg)
		{
			var dc = new DataClass()
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung
			};

			dc.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.NV) ||
							  (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;

			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Verbleib = erg.AussagenVerbleib;
			dc.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == (int)Vermittlungsarten.NV) ||
				(IsVerbleibSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
			dc.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

			return dc;
		}
		/// <summary>
		/// Builds a row with Tätigkeit and Beginn. Both are gated for AV, BV and MV, so for an NV
		/// row this builder can make only Show_Kurzbeurteilung true.
		/// </summary>
		private DataClass ErzeugeMitTaetigkeitUndBeginn(
			(
				int? Vermittlungsart
				, DateTime? VermittlungDatum
				, string Kurzbeurteilung
				, string Anzeigename
				, DateTime? VermittlungWirksamAb
				, string Taetigkeit
			) erg)
		{
			var dc = new DataClass()
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung,
			};

			dc.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.NV) ||
							  (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;

			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Tätigkeit = erg.Taetigkeit;
			dc.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							(IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							(IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Beginn = erg.VermittlungWirksamAb;

			dc.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							(IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							(IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
			dc.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

			return dc;
		}
		/// <summary>
		/// Builds a row where Tätigkeit is the only optional column. It keeps the same AV/BV/MV
		/// gating as the two-column builders.
		/// </summary>
		private DataClass ErzeugeMitTaetigkeit(
			(
				int? Vermittlungsart
				, DateTime? VermittlungDatum
				, string Kurzbeurteilung
				, string Anzeigename
				, string Taetigkeit
			) erg)
		{
			var dc = new DataClass()
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung
			};

			dc.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.NV) ||
							  (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;

			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Tätigkeit = erg.Taetigkeit;
			dc.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							(IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							(IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);


			dc.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
			dc.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

			return dc;
		}
		/// <summary>
		/// Builds a row where Beginn is the only optional column. Here VermittlungWirksamAb comes
		/// before Anzeigename, the reverse of ErzeugeMitVerbleibUndBeginn, so callers must build
		/// the tuple in this order.
		/// </summary>
		private DataClass ErzeugeMitBeginn(
			(
				int? Vermittlungsart
				, DateTime? VermittlungDatum
				, string Kurzbeurteilung
				, DateTime? VermittlungWirksamAb
				, string Anzeigename
			) erg)
		{
			var dc = new DataClass()
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung
			};

			dc.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.NV) ||
							  (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;

			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							  (IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							  (IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			// Unlike the other builders, Beginn is assigned directly after the facility flag, with
			// no other optional column in between. The order does not change the result, because
			// every assignment writes a separate field.
			dc.Beginn = erg.VermittlungWirksamAb;
			dc.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Vermittlungsarten.AV) ||
							(IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Vermittlungsarten.BV) ||
							(IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Vermittlungsarten.MV);

			// The type mapping at the end is the same in all six builders, so a change to the null
			// handling has to be made in each of them.
			dc.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
			dc.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

			return dc;
		}
	}
}
