/*
 * Maps an Auftragstyp, and for some types also an LuvTypen value, to a fixed ordered list of
 * Kompetenz numbers and to a heading text for the result. Both methods are static lookups with no
 * shared state, so they can be called in any order and each call stands alone.
 */
using System;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Zielzuordnung.Models;

namespace Priletra.life.Ziele;

public partial class Zielvereinbarung : ViewModelBase, IZuordnungableItem
{
	/// <summary>
	/// The numbers come back in the order written in each case, not in ascending order. LuvTyp is
	/// read only inside the ESF_INNodes, Projekt, QualLife, GML, GMLBasic, GEP/PEG and HKJ_KJP
	/// branches and is ignored for every other type. Each non-empty result is a new array, so a
	/// caller may change it without affecting later calls. For example, Projekt with JMD_St gives
	/// {4,1,3,2,6,5,8,7}, which has eight entries.
	/// </summary>
	public static int[] GetSortedKompetenzen(Auftragstyp Auftragstyp, LuvTypen LuvTyp)
	{
		switch (Auftragstyp)
		{
			case Auftragstyp.ESF_INNodes:
			{
				// APR_ST and JMD_St share one list here, and JMW_Gz gets a shorter list of four
				// entries. Any other LuvTyp reaches the final return of this branch.
				if (LuvTyp == LuvTypen.APR_ST || LuvTyp == LuvTypen.JMD_St)
					return new[] { 4, 1, 3, 2, 6, 7 };

				if (LuvTyp == LuvTypen.JMW_Gz)
					return new[] { 1, 3, 2, 6 };

				return new[] { 3, 1, 4, 2, 6, 7 };
			}
			case Auftragstyp.ESF_BQ:
			case Auftragstyp.JMD_ESFPlus:
			case Auftragstyp.ESF_OS:
			case Auftragstyp.ESF_AJUBI:
				return new[] { 4, 1, 3, 2, 6, 7 };

			case Auftragstyp.ESF_QualInfra:
				return new[] { 4, 1, 3, 2, 5, 8 };

			case Auftragstyp.ESFJugend:
				return new[] { 4, 1, 3, 2, 6, 7 };

			case Auftragstyp.ESF_IDA:
				return new[] { 1, 2, 3, 5 };

			case Auftragstyp.JMD:
			case Auftragstyp.QualiApp:
			case Auftragstyp.mia_verteilen:
				return new[] { 3, 1, 4, 2, 6, 7 };

			case Auftragstyp.ESF_BMFT:
				return new[] { 1, 3, 2, 5 };

			case Auftragstyp.ESF_BAMF_AVGS:
			case Auftragstyp.ESF_BAMF:
			case Auftragstyp.ESF_Regionen:
				// These three types give an empty array rather than null, so a loop over the
				// result simply runs zero times. Array.Empty hands back a shared instance, not a
				// new one.
				return System.Array.Empty<int>();

			case Auftragstyp.ESF_KOFA:
				return new[] { 5, 4, 1, 3, 2 };

			case Auftragstyp.ESF_MBE:
				return new[] { 3, 1, 4, 2, 5, 6, 7 };

			case Auftragstyp.Projekt:
			{
				// The checks run top to bottom and each one returns at once, so only the first
				// LuvTyp that matches applies. The last return covers every other value.
				if (LuvTyp == LuvTypen.APR_ST)
					return new[] { 4, 1, 3, 2, 6 };

				if (LuvTyp == LuvTypen.JMD_St)
					return new[] { 4, 1, 3, 2, 6, 5, 8, 7 };

				if (LuvTyp == LuvTypen.JMW_Gz)
					return new[] { 4, 1, 3, 2, 5 };

				return new[] { 3, 1, 4, 2, 6, 7 };
			}
			case Auftragstyp.QualLife:
			{
				if (LuvTyp == LuvTypen.APR_ST)
					return new[] { 4, 1, 3, 2, 6, 8, 7 };

				if (LuvTyp == LuvTypen.JMD_St)
					return new[] { 4, 1, 3, 2, 6, 8, 7 };

				if (LuvTyp == LuvTypen.JMW_Gz)
					return new[] { 4, 1, 3, 2, 5 };

				return new[] { 3, 1, 4, 2, 6, 7 };
			}
			case Auftragstyp.ESFBegleitung:
			case Auftragstyp.ESF_HaKo:
			case Auftragstyp.ESF_HARTZ:
				return new[] { 4, 1, 3, 2, 6, 8 };

			case Auftragstyp.ESFModellprojekt:
				return new[] { 4, 1, 3, 2, 6, 8 };

			case Auftragstyp.INNodes:
				return new[] { 4, 1, 3, 2, 5 };

			case Auftragstyp.ESF_BAMF_Calypso:
				return new[] { 4, 1, 3, 2, 8, 5, 7, 6 };

			case Auftragstyp.GML:
			{
				// Only the APR_ST lists of GML and GMLBasic contain 101, which lies outside the 1
				// to 8 range that every other list uses.
				if (LuvTyp == LuvTypen.APR_ST)
					return new[] { 4, 1, 3, 2, 6, 8, 5, 101, 7 };

				return new[] { 4, 1, 3, 2, 5, 7 };
			}
			case Auftragstyp.GMLBasic:
			{
				if (LuvTyp == LuvTypen.APR_ST)
					return new[] { 4, 1, 3, 2, 6, 8, 5, 101, 7 };

				return new[] { 4, 1, 3, 2, 5, 7 };
			}
			case Auftragstyp.GEP:
			case Auftragstyp.PEG:
			{
				if (LuvTyp == LuvTypen.APR_ST)
					return new[] { 4, 1, 3, 2, 6, 7 };

				return new[] { 4, 1, 3, 2, 5, 7 };
			}
			case Auftragstyp.Allgemein:
			case Auftragstyp.LJC:
			case Auftragstyp.LuvTypen:
			case Auftragstyp.JMD_P:
				return new[] { 4, 1, 3, 2, 5 };

			case Auftragstyp.HKJ_KJP:
			{
				if (LuvTyp == LuvTypen.APR_ST)
					return new[] { 4, 1, 3, 2, 5 };

				return new[] { 4, 1, 3, 2, 5, 6 };
			}
			case Auftragstyp.JJL_ISA:
				return new[] { 4, 1, 3, 2, 5, 6 };

			case Auftragstyp.ESFProvider:
				return new[] { 3, 1, 4, 2, 6, 7 };

			case Auftragstyp.AGH:
				return new[] { 3, 1, 4, 2, 6, 7 };

			case Auftragstyp.mia:
				return new[] { 3, 1, 4, 2, 6, 7 };

			// Any Auftragstyp without a case of its own gets the same list as JMD, ESFProvider,
			// AGH and mia.
			default:
				return new[] { 3, 1, 4, 2, 6, 7 };
		}
	}

	/// <summary>
	/// Chooses a fixed German heading from the Auftragstyp alone. Types that are not listed, such
	/// as JMD, QualiApp, mia, mia_verteilen, ESF_MBE, ESFProvider and AGH, fall through to the
	/// default text.
	/// </summary>
	public static string GetErgebnisText(Raldero.Types.Enums.Auftragstyp Auftragstyp)
	{
		switch (Auftragstyp)
		{
			case Auftragstyp.ESF_BAMF:
			case Auftragstyp.ESF_BAMF_Calypso:
				return "Aussagen zum Verbleib des Teilnehmers";

			case Auftragstyp.ESF_BAMF_AVGS:
				return "Aussage zum Verbleib bzw. zur Eingliederung";

			case Auftragstyp.Allgemein:
			case Auftragstyp.ESF_BQ:
			case Auftragstyp.QualLife:
			case Auftragstyp.Projekt:
			case Auftragstyp.ESF_KOFA:
			case Auftragstyp.GML:
			case Auftragstyp.JJL_ISA:
			case Auftragstyp.HKJ_KJP:
			case Auftragstyp.GMLBasic:
			case Auftragstyp.GEP:
			case Auftragstyp.LJC:
			case Auftragstyp.LuvTypen:
			case Auftragstyp.JMD_P:
			case Auftragstyp.JMD_ESFPlus:
			case Auftragstyp.ESF_OS:
			case Auftragstyp.ESF_AJUBI:
			case Auftragstyp.PEG:
				return "Aussagen zum Eingliederungsergebnis";

			// This group returns the singular form "Aussage", while the larger group above returns
			// the plural "Aussagen".
			case Auftragstyp.ESF_INNodes:
			case Auftragstyp.ESF_BMFT:
			case Auftragstyp.INNodes:
			case Auftragstyp.ESFJugend:
				return "Aussage zum Eingliederungsergebnis";

			case Auftragstyp.ESF_Regionen:
				return "Aussagen zum Verbleib des Teilnehmers/ der Teilnehmerin";

			case Auftragstyp.ESF_QualInfra:
				return "Aussage zur beruflichen Perspektive";

			case Auftragstyp.ESFBegleitung:
			case Auftragstyp.ESF_HaKo:
			case Auftragstyp.ESF_HARTZ:
			case Auftragstyp.ESFModellprojekt:
				return "Ergebnis der Teilhabebegleitung";

			case Auftragstyp.ESF_IDA:
				return "Aussagen zum Eingliederungsergebnis bzw. zur Vermittlungsfähigkeit";

			default:
				return "Ergebnis";
		}
	}
}
