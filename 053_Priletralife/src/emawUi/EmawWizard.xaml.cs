/*
 * Fills three kinds of outgoing EMAW reply messages in place before they are sent. The two
 * capacity replies follow the same path: M's bezugsid is turned into a Guid, GetEreignis returns
 * the stored event, its document is loaded through Library and parsed by EmawData.CreateEmawData,
 * and the parsed version string chooses which generated notice type is read. Fields from that
 * notice are then copied into M. The hours-change reply instead reads the shared
 * AsaAblehnungGegenvorschlagItem, which must be set before that overload runs. Each overload
 * returns false unless it throws.
 */
using DevExpress.Xpf.DocumentViewer;
using Raldero.Components.Windows;
using Priletra.common.Progress;
using Priletra.connect.core.EntityClasses;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Build;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Logging;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Effects;
using emaw211 = Priletra.emaw.Core.emaw211;
using emaw212 = Priletra.emaw.Core.emaw212;
using emaw214 = Priletra.emaw.Core.emaw214;
using emaw215 = Priletra.emaw.Core.emaw215;
using emaw216 = Priletra.emaw.Core.emaw216;

namespace Priletra.life.emawUi;

/// <summary>
/// Interaktionslogik für EmawWizard.xaml
/// </summary>
public partial class EmawWizardWindow : ThemedWindow
{
	/// <summary>
	/// Prepares a rejection of a capacity increase: it copies the referenced notice's period into
	/// von and bis, clears the new capacity and the reason, and attaches the notice itself as
	/// ereignis.
	/// </summary>
	private bool Prepare(AblehnungAufstockungPlatzkapazitaetTyp M)
	{
		// The reference id is reached through EreignisMitReaktionTyp, so M must also be one; if it
		// is not, item is null and reading bezugsid throws a NullReferenceException.
		var item = M as EreignisMitReaktionTyp;

		// The Guid constructor throws if bezugsid is null or not a GUID string, before any
		// document is loaded.
		var ereignisId = new Guid(item.bezugsid);
		var source = GetEreignis(ereignisId);
		IEmawData emawData;
		// Parsing happens inside the using block, so the stream is closed as soon as
		// CreateEmawData returns. All later steps work only on emawData.
		using (var stream = Library.GetFileByID(source.DokumentID).ToStream())
		{
			emawData = EmawData.CreateEmawData(stream);
		}

		// Each supported version has its own generated notice type, so every case asks Ereignis
		// for the type of its version and copies the fields member by member into the unqualified
		// types. Versions without a case, for example "2.13" or "2.17", reach the default branch.
		switch (emawData.Version)
		{
			case "2.11":
				var mitteilung211 = emawData.Ereignis<emaw211.MitteilungAufstockungPlatzkapazitaetTyp>();

				// von and bis get new DatumTyp objects of their own, separate from the dates
				// inside M.ereignis. Changing one therefore leaves the other as it was.
				M.von = new DatumTyp() {jahr =mitteilung211.fuerzeitraumvonbis.von.jahr, monat = mitteilung211.fuerzeitraumvonbis.von.monat, tag = mitteilung211.fuerzeitraumvonbis.von.tag, };
				M.bis = new DatumTyp() { jahr = mitteilung211.fuerzeitraumvonbis.bis.jahr, monat = mitteilung211.fuerzeitraumvonbis.bis.monat, tag = mitteilung211.fuerzeitraumvonbis.bis.tag };
				// Both fields are reset to null on every call, so calling Prepare again drops any
				// values that M held before.
				M.platzkapazitaetneu = null;
				M.begruendung = null;

				// Builds a copy of the referenced notice in the unqualified type, including its
				// ids and date, with a new DatumTyp for each date.
				M.ereignis = new MitteilungAufstockungPlatzkapazitaetTyp()
				{
					fuerzeitraumvonbis = new DatumsbereichTyp()
					{
						bis = new DatumTyp() { jahr = mitteilung211.fuerzeitraumvonbis.bis.jahr, monat = mitteilung211.fuerzeitraumvonbis.bis.monat, tag = mitteilung211.fuerzeitraumvonbis.bis.tag},
						von = new DatumTyp() { jahr = mitteilung211.fuerzeitraumvonbis.von.jahr, monat = mitteilung211.fuerzeitraumvonbis.von.monat, tag = mitteilung211.fuerzeitraumvonbis.von.tag }
					},
					gesamtanzahlneu = mitteilung211.gesamtanzahlneu,
					bemerkung = mitteilung211.bemerkung,
					ereignisid = mitteilung211.ereignisid,
					bezugsid = mitteilung211.bezugsid,
					datum = new DatumTyp() { jahr = mitteilung211.datum.jahr, monat = mitteilung211.datum.monat, tag = mitteilung211.datum.tag}
				};

				// The cases for 2.12, 2.14, 2.15 and 2.16 below repeat this copy field for field
				// with their own version type.
				break;

			case "2.12":
				var mitteilung212 = emawData.Ereignis<emaw212.MitteilungAufstockungPlatzkapazitaetTyp>();

				M.von = new DatumTyp() { jahr = mitteilung212.fuerzeitraumvonbis.von.jahr, monat = mitteilung212.fuerzeitraumvonbis.von.monat, tag = mitteilung212.fuerzeitraumvonbis.von.tag, };
				M.bis = new DatumTyp() { jahr = mitteilung212.fuerzeitraumvonbis.bis.jahr, monat = mitteilung212.fuerzeitraumvonbis.bis.monat, tag = mitteilung212.fuerzeitraumvonbis.bis.tag };
				M.platzkapazitaetneu = null;
				M.begruendung = null;

				M.ereignis = new MitteilungAufstockungPlatzkapazitaetTyp()
				{
					fuerzeitraumvonbis = new DatumsbereichTyp()
					{
						bis = new DatumTyp() { jahr = mitteilung212.fuerzeitraumvonbis.bis.jahr, monat = mitteilung212.fuerzeitraumvonbis.bis.monat, tag = mitteilung212.fuerzeitraumvonbis.bis.tag },
						von = new DatumTyp() { jahr = mitteilung212.fuerzeitraumvonbis.von.jahr, monat = mitteilung212.fuerzeitraumvonbis.von.monat, tag = mitteilung212.fuerzeitraumvonbis.von.tag }
					},
					gesamtanzahlneu = mitteilung212.gesamtanzahlneu,
					bemerkung = mitteilung212.bemerkung,
					ereignisid = mitteilung212.ereignisid,
					bezugsid = mitteilung212.bezugsid,
					datum = new DatumTyp() { jahr = mitteilung212.datum.jahr, monat = mitteilung212.datum.monat, tag = mitteilung212.datum.tag }
				};
				break;

			case "2.14":
				var mitteilung214 = emawData.Ereignis<emaw214.MitteilungAufstockungPlatzkapazitaetTyp>();

				M.von = new DatumTyp() { jahr = mitteilung214.fuerzeitraumvonbis.von.jahr, monat = mitteilung214.fuerzeitraumvonbis.von.monat, tag = mitteilung214.fuerzeitraumvonbis.von.tag, };
				M.bis = new DatumTyp() { jahr = mitteilung214.fuerzeitraumvonbis.bis.jahr, monat = mitteilung214.fuerzeitraumvonbis.bis.monat, tag = mitteilung214.fuerzeitraumvonbis.bis.tag };
				M.platzkapazitaetneu = null;
				M.begruendung = null;

				M.ereignis = new MitteilungAufstockungPlatzkapazitaetTyp()
				{
					fuerzeitraumvonbis = new DatumsbereichTyp()
					{
						bis = new DatumTyp() { jahr = mitteilung214.fuerzeitraumvonbis.bis.jahr, monat = mitteilung214.fuerzeitraumvonbis.bis.monat, tag = mitteilung214.fuerzeitraumvonbis.bis.tag },
						von = new DatumTyp() { jahr = mitteilung214.fuerzeitraumvonbis.von.jahr, monat = mitteilung214.fuerzeitraumvonbis.von.monat, tag = mitteilung214.fuerzeitraumvonbis.von.tag }
					},
					gesamtanzahlneu = mitteilung214.gesamtanzahlneu,
					bemerkung = mitteilung214.bemerkung,
					ereignisid = mitteilung214.ereignisid,
					bezugsid = mitteilung214.bezugsid,
					datum = new DatumTyp() { jahr = mitteilung214.datum.jahr, monat = mitteilung214.datum.monat, tag = mitteilung214.datum.tag }
				};
				break;

			case "2.15":
				var mitteilung215 = emawData.Ereignis<emaw215.MitteilungAufstockungPlatzkapazitaetTyp>();

				M.von = new DatumTyp() { jahr = mitteilung215.fuerzeitraumvonbis.von.jahr, monat = mitteilung215.fuerzeitraumvonbis.von.monat, tag = mitteilung215.fuerzeitraumvonbis.von.tag, };
				M.bis = new DatumTyp() { jahr = mitteilung215.fuerzeitraumvonbis.bis.jahr, monat = mitteilung215.fuerzeitraumvonbis.bis.monat, tag = mitteilung215.fuerzeitraumvonbis.bis.tag };
				M.platzkapazitaetneu = null;
				M.begruendung = null;

				M.ereignis = new MitteilungAufstockungPlatzkapazitaetTyp()
				{
					fuerzeitraumvonbis = new DatumsbereichTyp()
					{
						bis = new DatumTyp() { jahr = mitteilung215.fuerzeitraumvonbis.bis.jahr, monat = mitteilung215.fuerzeitraumvonbis.bis.monat, tag = mitteilung215.fuerzeitraumvonbis.bis.tag },
						von = new DatumTyp() { jahr = mitteilung215.fuerzeitraumvonbis.von.jahr, monat = mitteilung215.fuerzeitraumvonbis.von.monat, tag = mitteilung215.fuerzeitraumvonbis.von.tag }
					},
					gesamtanzahlneu = mitteilung215.gesamtanzahlneu,
					bemerkung = mitteilung215.bemerkung,
					ereignisid = mitteilung215.ereignisid,
					bezugsid = mitteilung215.bezugsid,
					datum = new DatumTyp() { jahr = mitteilung215.datum.jahr, monat = mitteilung215.datum.monat, tag = mitteilung215.datum.tag }
				};
				break;

			case "2.16":
				var mitteilung216 = emawData.Ereignis<emaw216.MitteilungAufstockungPlatzkapazitaetTyp>();

				M.von = new DatumTyp() { jahr = mitteilung216.fuerzeitraumvonbis.von.jahr, monat = mitteilung216.fuerzeitraumvonbis.von.monat, tag = mitteilung216.fuerzeitraumvonbis.von.tag, };
				M.bis = new DatumTyp() { jahr = mitteilung216.fuerzeitraumvonbis.bis.jahr, monat = mitteilung216.fuerzeitraumvonbis.bis.monat, tag = mitteilung216.fuerzeitraumvonbis.bis.tag };
				M.platzkapazitaetneu = null;
				M.begruendung = null;

				M.ereignis = new MitteilungAufstockungPlatzkapazitaetTyp()
				{
					fuerzeitraumvonbis = new DatumsbereichTyp()
					{
						bis = new DatumTyp() { jahr = mitteilung216.fuerzeitraumvonbis.bis.jahr, monat = mitteilung216.fuerzeitraumvonbis.bis.monat, tag = mitteilung216.fuerzeitraumvonbis.bis.tag },
						von = new DatumTyp() { jahr = mitteilung216.fuerzeitraumvonbis.von.jahr, monat = mitteilung216.fuerzeitraumvonbis.von.monat, tag = mitteilung216.fuerzeitraumvonbis.von.tag }
					},
					gesamtanzahlneu = mitteilung216.gesamtanzahlneu,
					bemerkung = mitteilung216.bemerkung,
					ereignisid = mitteilung216.ereignisid,
					bezugsid = mitteilung216.bezugsid,
					datum = new DatumTyp() { jahr = mitteilung216.datum.jahr, monat = mitteilung216.datum.monat, tag = mitteilung216.datum.tag }
				};
				break;

			case "2.18":
				// For 2.18 the notice is requested directly in the unqualified type, so it needs
				// no conversion.
				var mitteilung218 = emawData.Ereignis<MitteilungAufstockungPlatzkapazitaetTyp>();

				M.von = new DatumTyp() { jahr = mitteilung218.fuerzeitraumvonbis.von.jahr, monat = mitteilung218.fuerzeitraumvonbis.von.monat, tag = mitteilung218.fuerzeitraumvonbis.von.tag, };
				M.bis = new DatumTyp() { jahr = mitteilung218.fuerzeitraumvonbis.bis.jahr, monat = mitteilung218.fuerzeitraumvonbis.bis.monat, tag = mitteilung218.fuerzeitraumvonbis.bis.tag };
				M.platzkapazitaetneu = null;
				M.begruendung = null;

				// Unlike the older versions, the parsed object is assigned as it is and not
				// copied, so M.ereignis and emawData refer to the same notice instance.
				M.ereignis = mitteilung218;
				break;

			default:
				// M is not changed on this path, because the exception is thrown before any
				// assignment.
				throw new NotSupportedException($"Das Bezugsereignis in der EMAW-Version {emawData.Version} wird nicht (mehr) unterstützt.");
		}

		// Every path that does not throw returns false.
		return false;
	}
	/// <summary>
	/// Prepares a confirmation of a capacity increase. It loads the referenced notice the same way
	/// but reads bezugsid directly from M, with no cast, and copies only the period and
	/// gesamtanzahlneu.
	/// </summary>
	private bool Prepare(BestaetigungAufstockungPlatzkapazitaetTyp M)
	{
		var ereignisId = new Guid(M.bezugsid);
		var source = GetEreignis(ereignisId);
		IEmawData emawData;
		using (var stream = Library.GetFileByID(source.DokumentID).ToStream())
		{
			emawData = EmawData.CreateEmawData(stream);
		}

		switch (emawData.Version)
		{
			case "2.11":
				var mitteilung211 = emawData.Ereignis<emaw211.MitteilungAufstockungPlatzkapazitaetTyp>();
				// Each case replaces fuerzeitraumvonbis with a new range built from new DatumTyp
				// objects, so earlier values in M are overwritten.
				M.fuerzeitraumvonbis = new DatumsbereichTyp()
				{
					von = new DatumTyp() { jahr = mitteilung211.fuerzeitraumvonbis.von.jahr, monat = mitteilung211.fuerzeitraumvonbis.von.monat, tag = mitteilung211.fuerzeitraumvonbis.von.tag },
					bis = new DatumTyp() { jahr = mitteilung211.fuerzeitraumvonbis.bis.jahr, monat = mitteilung211.fuerzeitraumvonbis.bis.monat, tag = mitteilung211.fuerzeitraumvonbis.bis.tag }
				};
				// gesamtanzahlneu is taken from the notice as it stands, with no check or
				// conversion.
				M.gesamtanzahlneu = mitteilung211.gesamtanzahlneu;
				break;

			case "2.12":
				var mitteilung212 = emawData.Ereignis<emaw212.MitteilungAufstockungPlatzkapazitaetTyp>();
				M.fuerzeitraumvonbis = new DatumsbereichTyp()
				{
					von = new DatumTyp() { jahr = mitteilung212.fuerzeitraumvonbis.von.jahr, monat = mitteilung212.fuerzeitraumvonbis.von.monat, tag = mitteilung212.fuerzeitraumvonbis.von.tag },
					bis = new DatumTyp() { jahr = mitteilung212.fuerzeitraumvonbis.bis.jahr, monat = mitteilung212.fuerzeitraumvonbis.bis.monat, tag = mitteilung212.fuerzeitraumvonbis.bis.tag }
				};
				M.gesamtanzahlneu = mitteilung212.gesamtanzahlneu;
				break;

			case "2.14":
				var mitteilung214 = emawData.Ereignis<emaw214.MitteilungAufstockungPlatzkapazitaetTyp>();
				M.fuerzeitraumvonbis = new DatumsbereichTyp()
				{
					von = new DatumTyp() { jahr = mitteilung214.fuerzeitraumvonbis.von.jahr, monat = mitteilung214.fuerzeitraumvonbis.von.monat, tag = mitteilung214.fuerzeitraumvonbis.von.tag },
					bis = new DatumTyp() { jahr = mitteilung214.fuerzeitraumvonbis.bis.jahr, monat = mitteilung214.fuerzeitraumvonbis.bis.monat, tag = mitteilung214.fuerzeitraumvonbis.bis.tag }
				};
				M.gesamtanzahlneu = mitteilung214.gesamtanzahlneu;
				break;

			case "2.15":
				var mitteilung215 = emawData.Ereignis<emaw215.MitteilungAufstockungPlatzkapazitaetTyp>();
				M.fuerzeitraumvonbis = new DatumsbereichTyp()
				{
					von = new DatumTyp() { jahr = mitteilung215.fuerzeitraumvonbis.von.jahr, monat = mitteilung215.fuerzeitraumvonbis.von.monat, tag = mitteilung215.fuerzeitraumvonbis.von.tag },
					bis = new DatumTyp() { jahr = mitteilung215.fuerzeitraumvonbis.bis.jahr, monat = mitteilung215.fuerzeitraumvonbis.bis.monat, tag = mitteilung215.fuerzeitraumvonbis.bis.tag }
				};
				M.gesamtanzahlneu = mitteilung215.gesamtanzahlneu;
				break;

			case "2.16":
				var mitteilung216 = emawData.Ereignis<emaw216.MitteilungAufstockungPlatzkapazitaetTyp>();

				M.fuerzeitraumvonbis = new DatumsbereichTyp()
				{
					von = new DatumTyp() { jahr = mitteilung216.fuerzeitraumvonbis.von.jahr, monat = mitteilung216.fuerzeitraumvonbis.von.monat, tag = mitteilung216.fuerzeitraumvonbis.von.tag },
					bis = new DatumTyp() { jahr = mitteilung216.fuerzeitraumvonbis.bis.jahr, monat = mitteilung216.fuerzeitraumvonbis.bis.monat, tag = mitteilung216.fuerzeitraumvonbis.bis.tag }
				};

				M.gesamtanzahlneu = mitteilung216.gesamtanzahlneu;
				break;

			// Even for 2.18 the period is copied into new objects here, while the rejection
			// overload shares the parsed instance.
			case "2.18":
				var mitteilung218 = emawData.Ereignis<MitteilungAufstockungPlatzkapazitaetTyp>();
				M.fuerzeitraumvonbis = new DatumsbereichTyp()
				{
					von = new DatumTyp() { jahr = mitteilung218.fuerzeitraumvonbis.von.jahr, monat = mitteilung218.fuerzeitraumvonbis.von.monat, tag = mitteilung218.fuerzeitraumvonbis.von.tag },
					bis = new DatumTyp() { jahr = mitteilung218.fuerzeitraumvonbis.bis.jahr, monat = mitteilung218.fuerzeitraumvonbis.bis.monat, tag = mitteilung218.fuerzeitraumvonbis.bis.tag }
				};
				M.gesamtanzahlneu = mitteilung218.gesamtanzahlneu;
				break;

			default:
				// As in the rejection overload, unknown versions throw before M is changed.
				throw new NotSupportedException($"Das Bezugsereignis in der EMAW-Version {emawData.Version} wird nicht (mehr) unterstützt.");
		}

		return false;
	}
	/// <summary>
	/// Prepares a change of hours for the support duration from AsaAblehnungGegenvorschlagItem.
	/// Zeitraum.Von and Zeitraum.Bis must both have values, because .Value throws
	/// InvalidOperationException on an empty nullable.
	/// </summary>
	private bool Prepare(AsAAenderungStundenFoerderdauerTyp M)
	{
		var item = AsaAblehnungGegenvorschlagItem;

		// Month and year are written with plain int-to-string conversion, without padding, so
		// March 2024 becomes monat "3" and jahr "2024".
		M.begleitungsmonatvon = new BegleitungsstundenMonatTyp() { monat = item.Zeitraum.Von.Value.Month.ToString(), jahr = item.Zeitraum.Von.Value.Year.ToString() };
		M.begleitungsmonatbis = new BegleitungsstundenMonatTyp() { monat = item.Zeitraum.Bis.Value.Month.ToString(), jahr = item.Zeitraum.Bis.Value.Year.ToString() };

		var monatsAnzahl = AsaHelper.GetMonths(item.Zeitraum);
		var istAsaSbbOderUb = item.IsSbb || item.IsUb;
		// SBB and UB items use GesamtDauerStundenSoll, and all other items use GesamtDauerUESoll.
		// A missing value becomes 0 through GetValueOrDefault and is sent as zero.
		var stundenzahlMonat = istAsaSbbOderUb  ? item.GesamtDauerStundenSoll.GetValueOrDefault() : item.GesamtDauerUESoll.GetValueOrDefault();

		// A UB item sends its hours as a budget value in VorkommaNachkomma025SchritteTyp, and with
		// elementSpecified false no support element is marked as set.
		if(item.IsUb)
		{
			M.unterstuetzungsbudgetgesamt = new VorkommaNachkomma025SchritteTyp(stundenzahlMonat);
			M.elementSpecified = false;
		}
		else
		{
			// A non-UB item must have whole hours: 12.5 % 1 is 0.5 and throws, while 12.0 % 1 is 0
			// and passes.
			if((stundenzahlMonat % 1) != 0)
			{
				throw new Exception("Die zu sendende Stundenzahl darf keine Dezimalzahl sein. Ändern Sie das Kontingent entsprechend ab.");
			}

			// The cast cannot cut off a fraction here because the check above has already passed,
			// so 12.0 is sent as "12".
			M.stundenzahlmonat = $"{(int) stundenzahlMonat}";
			// Only non-UB items reach this line, so anything that is not SBB is sent as
			// StuetzuFoerderunterricht.
			M.element = item.IsSbb ? UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung : UnterstuetzungsElementTyp.StuetzuFoerderunterricht;
			M.elementSpecified = true;
		}

		// The total multiplies the monthly value by the number of months, with factor 1.0 for SBB
		// or UB and 0.75 for the rest. For example, 10 hours over 6 months gives 60, and 8 over 6
		// months gives 36 when the item is neither SBB nor UB.
		var stunden = stundenzahlMonat * monatsAnzahl * (istAsaSbbOderUb ? 1.0 : 0.75);
		// The remark text is generated by AsaHelper from this computed total, not from the monthly
		// value.
		M.bemerkung = AsaHelper.GetBegleitungsstundenBemerkung(stunden);

		// Like the other overloads, this one returns false on success.
		return false;
	}
}
