/*
 * Turns one placement result, passed in as a named tuple, into a DataClass that holds each report
 * value next to a Show_ flag saying whether that value is displayed. There are five GetVermittlung
 * overloads, one for each tuple shape. Each overload copies the tuple values across and then works
 * out every flag from two things: the placement type in Vermittlungsart (NV, AV, BV or MV) and
 * this module's visibility setting for that value and type. Each overload ends the same way: it
 * stores the type as a number and as its enum description, and uses NV's description when the type
 * is null.
 */
using System;
using CL = Raldero.Types.Enums;
using QLE = Priletra.life.Enumerations;

namespace Priletra.life
{
	public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
	{
		#region helper

		/// <summary>
		/// This is the eight-element shape: int?, DateTime?, five strings, DateTime?. It is the
		/// only overload that carries Verbleib, and it has no Begruendung, so Begründung and
		/// Show_Begründung are never assigned here and keep whatever DataClass starts them with.
		/// The compiler picks an overload by element count and element types only. Tuple names play
		/// no part, so a caller's strings land in fields strictly by position. Here the third
		/// element is Verbleib, while in every other overload the third element is
		/// Vermittlungsfähigkeit.
		/// </summary>
		private DataClass GetVermittlung(
			(int? Vermittlungsart, DateTime? VermittlungDatum, string AussagenVerbleib,
				string AussagenVermittlungsfaehigkeit, string Kurzbeurteilung, string Anzeigename, string TaetigkeitProfiling,
				DateTime? Beginn) erg)
		{
			// Each clause is true only when the type matches and its setting compares equal to
			// true. If Vermittlungsart is null, every lifted int? comparison is false, so the flag
			// ends up false. Example: type AV with IsKurzbeurteilungAVSichtbar true gives true.
			// The same AV type with only the NV setting true gives false.
			var dc = new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung,
				// Sichtbarkeit Kurzbeurteilung (IsKurzbeurteilungXYSichtbar wird aus den Properties geholt)
				Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				                       (IsKurzbeurteilungAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				                       (IsKurzbeurteilungBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				                       (IsKurzbeurteilungMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV)
			};
			// The text is copied whatever the flag says, so hidden values still travel in the
			// DataClass; only Show_Vermittlungsfähigkeit decides whether they appear.
			dc.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
			// Sichtbarkeit Vermittlungsfähigkeit (IsVermittlungsfähigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Vermittlungsfähigkeit =
				(IsVermittlungsfähigkeitNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				(IsVermittlungsfähigkeitAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				(IsVermittlungsfähigkeitBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				(IsVermittlungsfähigkeitMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// There is no NV clause here, so for an NV placement Show_Einrichtung is false
			// whatever the settings say.
			dc.Einrichtung = erg.Anzeigename;
			// Sichtbarkeit Einrichtung (IsEinrichtungSichtbarXY wird aus den Properties geholt)
			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                      (IsEinrichtungSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                      (IsEinrichtungSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// Only NV and MV are checked for Verbleib, so AV and BV placements never show it, and
			// a null type hides it too.
			dc.Verbleib = erg.AussagenVerbleib;
			// Sichtbarkeit Verbleib (IsVerbleibSichtbarXY wird aus den Properties geholt)
			dc.Show_Verbleib = (IsVerbleibSichtbarNV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
			                   (IsVerbleibSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// Tätigkeit checks AV, BV and MV only, so an NV placement always has Show_Tätigkeit
			// false.
			dc.Tätigkeit = erg.TaetigkeitProfiling;
			// Sichtbarkeit Tätigkeit (IsTätigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Tätigkeit = (IsTätigkeitSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                    (IsTätigkeitSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                    (IsTätigkeitSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// Beginn follows the same three-type rule as Tätigkeit, so NV and a null type leave
			// Show_Beginn false.
			dc.Beginn = erg.Beginn;
			// Sichtbarkeit Beginn (IsBeginnXYSichtbar wird aus den Properties geholt)
			dc.Show_Beginn = (IsBeginnSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                 (IsBeginnSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                 (IsBeginnSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// A null type is stored as 0. The description in the next statement is chosen
			// separately and falls back to NV instead, so the two fields come from different rules
			// when the type is null.
			dc.VermittlungsartInt = erg.Vermittlungsart ?? 0;
			// The (int) cast on the nullable type is only reached in the non-null branch, so it
			// cannot throw for a missing value. The else branch always asks for NV's description.
			dc.Vermittlungsart = erg.Vermittlungsart != null
				? QLE.EnumFunctions.GetEnumDescription((int)erg.Vermittlungsart, typeof(CL.Vermittlungsarten), true)
				: QLE.EnumFunctions.GetEnumDescription((int)CL.Vermittlungsarten.NV, typeof(CL.Vermittlungsarten), true);

			// Each call builds and returns a fresh DataClass and keeps no reference to it, so
			// callers may change the result freely.
			return dc;
		}

		/// <summary>
		/// This is the seven-element shape: int?, DateTime?, five strings. It carries Begruendung
		/// in place of Verbleib and Beginn, so Verbleib, Beginn and their flags are left
		/// unassigned. Because the element types differ from the other seven-element overload
		/// (which has a DateTime? in sixth place), the two never compete for the same call.
		/// </summary>
		private DataClass GetVermittlung((int? Vermittlungsart, DateTime? VermittlungDatum, string AussagenVermittlungsfaehigkeit,
			string Kurzbeurteilung, string Anzeigename, string TaetigkeitProfiling, string Begruendung) erg)
		{
			// The Kurzbeurteilung rule is identical in every overload: a matching type plus a
			// setting equal to true, with all four types covered.
			var dc = new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung,
				// Sichtbarkeit Kurzbeurteilung (IsKurzbeurteilungXYSichtbar wird aus den Properties geholt)
				Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				                       (IsKurzbeurteilungAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				                       (IsKurzbeurteilungBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				                       (IsKurzbeurteilungMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV)
			};

			dc.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
			// Sichtbarkeit Vermittlungsfähigkeit (IsVermittlungsfähigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Vermittlungsfähigkeit =
				(IsVermittlungsfähigkeitNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				(IsVermittlungsfähigkeitAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				(IsVermittlungsfähigkeitBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				(IsVermittlungsfähigkeitMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;
			// Sichtbarkeit Einrichtung (IsEinrichtungSichtbarXY wird aus den Properties geholt)
			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                      (IsEinrichtungSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                      (IsEinrichtungSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// Show_Begründung is set to true whatever the type and settings, even when Begruendung
			// is null or empty, so Begründung is the only value here that is never hidden by
			// configuration.
			dc.Begründung = erg.Begruendung;
			// Sichtbarkeit Begründung (immer sichtbar)
			dc.Show_Begründung = true;

			dc.Tätigkeit = erg.TaetigkeitProfiling;
			// Sichtbarkeit Tätigkeit (IsTätigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Tätigkeit = (IsTätigkeitSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                    (IsTätigkeitSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                    (IsTätigkeitSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// The numeric and text type fields use the same rules as in the first overload, with 0
			// for the number and NV for the text when the type is null.
			dc.VermittlungsartInt = erg.Vermittlungsart ?? 0;
			dc.Vermittlungsart = erg.Vermittlungsart != null
				? QLE.EnumFunctions.GetEnumDescription((int)erg.Vermittlungsart, typeof(CL.Vermittlungsarten), true)
				: QLE.EnumFunctions.GetEnumDescription((int)CL.Vermittlungsarten.NV, typeof(CL.Vermittlungsarten), true);

			return dc;
		}
		
		/// <summary>
		/// This is the other eight-element shape: int?, DateTime?, four strings, DateTime?, string.
		/// It is the same as the previous overload with Beginn added. It differs from the first
		/// overload at positions seven and eight, so a caller passing a DateTime? in seventh place
		/// lands here.
		/// </summary>
		private DataClass GetVermittlung((int? Vermittlungsart, DateTime? VermittlungDatum, string AussagenVermittlungsfaehigkeit,
			string Kurzbeurteilung, string Anzeigename, string TaetigkeitProfiling, DateTime? Beginn, string Begruendung) erg)
		{
			var dc = new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung,
				// Sichtbarkeit Kurzbeurteilung (IsKurzbeurteilungXYSichtbar wird aus den Properties geholt)
				Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				                       (IsKurzbeurteilungAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				                       (IsKurzbeurteilungBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				                       (IsKurzbeurteilungMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV)
			};

			dc.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
			// Sichtbarkeit Vermittlungsfähigkeit (IsVermittlungsfähigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Vermittlungsfähigkeit =
				(IsVermittlungsfähigkeitNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				(IsVermittlungsfähigkeitAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				(IsVermittlungsfähigkeitBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				(IsVermittlungsfähigkeitMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;
			// Sichtbarkeit Einrichtung (IsEinrichtungSichtbarXY wird aus den Properties geholt)
			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                      (IsEinrichtungSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                      (IsEinrichtungSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.Begründung = erg.Begruendung;
			// Sichtbarkeit Begründung (immer sichtbar)
			dc.Show_Begründung = true;

			dc.Tätigkeit = erg.TaetigkeitProfiling;
			// Sichtbarkeit Tätigkeit (IsTätigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Tätigkeit = (IsTätigkeitSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                    (IsTätigkeitSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                    (IsTätigkeitSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// The Beginn flag uses the AV, BV and MV settings only, so NV placements never show
			// Beginn in this shape either.
			dc.Beginn = erg.Beginn;
			// Sichtbarkeit Beginn (IsBeginnXYSichtbar wird aus den Properties geholt)
			dc.Show_Beginn = (IsBeginnSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                 (IsBeginnSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                 (IsBeginnSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.VermittlungsartInt = erg.Vermittlungsart ?? 0;
			dc.Vermittlungsart = erg.Vermittlungsart != null
				? QLE.EnumFunctions.GetEnumDescription((int)erg.Vermittlungsart, typeof(CL.Vermittlungsarten), true)
				: QLE.EnumFunctions.GetEnumDescription((int)CL.Vermittlungsarten.NV, typeof(CL.Vermittlungsarten), true);

			return dc;
		}

		/// <summary>
		/// This is the seven-element shape with a DateTime? in sixth place: int?, DateTime?, three
		/// strings, DateTime?, string. There is no TaetigkeitProfiling, so Tätigkeit and
		/// Show_Tätigkeit are left unassigned.
		/// </summary>
		private DataClass GetVermittlung((int? Vermittlungsart, DateTime? VermittlungDatum, string AussagenVermittlungsfaehigkeit,
			string Kurzbeurteilung, string Anzeigename, DateTime? Beginn, string Begruendung) erg)
		{
			var dc = new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung,
				// Sichtbarkeit Kurzbeurteilung (IsKurzbeurteilungXYSichtbar wird aus den Properties geholt)
				Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				                       (IsKurzbeurteilungAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				                       (IsKurzbeurteilungBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				                       (IsKurzbeurteilungMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV)
			};

			dc.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
			// Sichtbarkeit Vermittlungsfähigkeit (IsVermittlungsfähigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Vermittlungsfähigkeit =
				(IsVermittlungsfähigkeitNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				(IsVermittlungsfähigkeitAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				(IsVermittlungsfähigkeitBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				(IsVermittlungsfähigkeitMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;
			// Sichtbarkeit Einrichtung (IsEinrichtungSichtbarXY wird aus den Properties geholt)
			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                      (IsEinrichtungSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                      (IsEinrichtungSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			// As in the other shapes that carry a Begruendung, Begründung is always marked
			// visible.
			dc.Begründung = erg.Begruendung;
			// Sichtbarkeit Begründung (immer sichtbar)
			dc.Show_Begründung = true;

			dc.Beginn = erg.Beginn;
			// Sichtbarkeit Beginn (IsBeginnXYSichtbar wird aus den Properties geholt)
			dc.Show_Beginn = (IsBeginnSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                 (IsBeginnSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                 (IsBeginnSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.VermittlungsartInt = erg.Vermittlungsart ?? 0;
			dc.Vermittlungsart = erg.Vermittlungsart != null
				? QLE.EnumFunctions.GetEnumDescription((int)erg.Vermittlungsart, typeof(CL.Vermittlungsarten), true)
				: QLE.EnumFunctions.GetEnumDescription((int)CL.Vermittlungsarten.NV, typeof(CL.Vermittlungsarten), true);

			return dc;
		}
		
		/// <summary>
		/// This is the six-element shape: int?, DateTime?, four strings. Verbleib, Tätigkeit and
		/// Beginn, together with their flags, are never assigned here. Only the Kurzbeurteilung,
		/// Vermittlungsfähigkeit, Einrichtung and Begründung values are filled.
		/// </summary>
		private DataClass GetVermittlung((int? Vermittlungsart, DateTime? VermittlungDatum, string AussagenVermittlungsfaehigkeit,
			string Kurzbeurteilung, string Anzeigename, string Begruendung) erg)
		{
			var dc = new DataClass
			{
				Vermittlungsdatum = erg.VermittlungDatum,
				Kurzbeurteilung = erg.Kurzbeurteilung,
				// Sichtbarkeit Kurzbeurteilung (IsKurzbeurteilungXYSichtbar wird aus den Properties geholt)
				Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				                       (IsKurzbeurteilungAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				                       (IsKurzbeurteilungBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				                       (IsKurzbeurteilungMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV)
			};

			dc.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
			// Sichtbarkeit Vermittlungsfähigkeit (IsVermittlungsfähigkeitXYSichtbar wird aus den Properties geholt)
			dc.Show_Vermittlungsfähigkeit =
				(IsVermittlungsfähigkeitNVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.NV) ||
				(IsVermittlungsfähigkeitAVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
				(IsVermittlungsfähigkeitBVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
				(IsVermittlungsfähigkeitMVSichtbar == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.Einrichtung = erg.Anzeigename;
			// Sichtbarkeit Einrichtung (IsEinrichtungSichtbarXY wird aus den Properties geholt)
			dc.Show_Einrichtung = (IsEinrichtungSichtbarAV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.AV) ||
			                      (IsEinrichtungSichtbarBV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.BV) ||
			                      (IsEinrichtungSichtbarMV == true && erg.Vermittlungsart == (int)CL.Vermittlungsarten.MV);

			dc.Begründung = erg.Begruendung;
			// Sichtbarkeit Begründung (immer sichtbar)
			dc.Show_Begründung = true;

			// This uses the same null handling as every overload: 0 for the number and NV's
			// description for the text.
			dc.VermittlungsartInt = erg.Vermittlungsart ?? 0;
			dc.Vermittlungsart = erg.Vermittlungsart != null
				? QLE.EnumFunctions.GetEnumDescription((int)erg.Vermittlungsart, typeof(CL.Vermittlungsarten), true)
				: QLE.EnumFunctions.GetEnumDescription((int)CL.Vermittlungsarten.NV, typeof(CL.Vermittlungsarten), true);

			// The caller receives the object with every flag that matters for this shape already
			// set, so none needs to be computed afterwards.
			return dc;
		}
		#endregion helper
	}
}
