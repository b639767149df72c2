/*
 * Fills a support-hours message M of schema type emaw218 from the event it refers to and from the
 * window's AsaAblehnungGegenvorschlagItem. Prepare looks up the event named by M.bezugsid, loads
 * its stored document and switches on the document's schema version. Each version branch sets M's
 * month range, hour figure and remark, copies cosachid, and attaches the referenced event to M in
 * emaw218 types. When AsaAblehnungGegenvorschlagItem is null, the range comes from the referenced
 * event and the hour figure is zero. M.bezugsid must be set before the call, because the lookup
 * depends on it.
 */
using System ;
using Raldero.Components.Windows ;
using Priletra.emaw.Core ;
using Priletra.life.Content.Auftrag.Asa ;
using Priletra.life.data.EntityClasses ;
using Priletra.connect.core ;
using emaw212 = Priletra.emaw.Core.emaw212;
using emaw214 = Priletra.emaw.Core.emaw214;
using emaw215 = Priletra.emaw.Core.emaw215;
using emaw216 = Priletra.emaw.Core.emaw216;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life.emawUi ;

public partial class EmawWizardWindow : ThemedWindow
{
	/// <summary>
	/// Changes M in place, and every path that does not throw returns false; an unknown document
	/// version or an unmapped support element throws instead.
	/// </summary>
	private bool Prepare ( emaw218.AsAAblehnungMeldungBegleitungsstundenTyp M )
	{
		// The Guid string constructor throws on a null or malformed bezugsid, so a bad reference
		// fails here, before any lookup.
		Guid id = new ( M.bezugsid ) ;
		// GetEreignis resolves the referenced event, whose DokumentID locates the document that
		// holds its report data.
		Ereignisse ereignis = GetEreignis ( id ) ;
		IEmawData emawXml ;
		// The stream is disposed right after parsing, so emawXml must hold everything the rest of
		// the method reads.
		using ( var stream = Library.GetFileByID ( ereignis.DokumentID ).ToStream () )
			emawXml = EmawData.CreateEmawData ( stream ) ;
		// The version string of the stored document picks the generated type set for reading the
		// referenced event; only exact matches of the listed strings are handled.
		var ereignisVersion = emawXml.Version ;
		switch ( ereignisVersion )
		{
			// Schema 2.12 has no case for an unspecified support element, so the UE-or-hours
			// choice depends only on which element is set.
			case "2.12" :
				// The referenced event is read with the 2.12 types, because its fields must be
				// copied field by field into the emaw218 types on M.
				var item1 = emawXml.Ereignis < emaw212.AsAMeldungBegleitungsstundenTyp > ( ) ;
				// Both the month range and the hour figure below depend on this flag, so a null
				// item falls back to the referenced event's months with zero hours.
				bool exists1 = AsaAblehnungGegenvorschlagItem != null ;
				// gegenvorschlag1 and, further down, einwilligung1 are the same object as M, so
				// every assignment through them changes M.
				var gegenvorschlag1 = M ;
				var begleitungsmonatVon1 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				// When the item exists, Zeitraum.Von and Zeitraum.Bis must have values, because
				// .Value throws on a null date; month and year are written without leading zeros,
				// for example March gives "3".
				begleitungsmonatVon1.jahr = exists1 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Year.ToString ( ) : item1.begleitungsmonatvon.jahr ;
				begleitungsmonatVon1.monat = exists1 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Month.ToString ( ) : item1.begleitungsmonatvon.monat ;
				gegenvorschlag1.begleitungsmonatvon = begleitungsmonatVon1 ;
				var begleitungsmonatBis1 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatBis1.jahr = exists1 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Year.ToString ( ) : item1.begleitungsmonatbis.jahr ;
				begleitungsmonatBis1.monat = exists1 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Month.ToString ( ) : item1.begleitungsmonatbis.monat ;
				gegenvorschlag1.begleitungsmonatbis = begleitungsmonatBis1 ;
				// The StabilisierungbetrieblicherBerufsausbildung element counts in hours; every
				// other element counts in UE and takes the 0.75 factor below.
				var isEinzelfall1 = item1.begleitungselement == emaw212.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
				// The ?? 0 applies to the inner conditional, so a null target value becomes 0; for
				// example, an existing item with GesamtDauerUESoll null and a non-Stabilisierung
				// element gives 0.
				double gesamtDauer1 = exists1 ? (!isEinzelfall1 ? AsaAblehnungGegenvorschlagItem.GesamtDauerUESoll : AsaAblehnungGegenvorschlagItem.GesamtDauerStundenSoll) ?? 0 : 0 ;
				// The German culture formats with a decimal comma, so 2.5 is written as "2,5".
				M.begleitungsstundenmonat = gesamtDauer1.ToString ( new System.Globalization.CultureInfo ( "de-DE" ) ) ;
				// Without an item, bemerkung is not touched here and keeps whatever value M
				// already had.
				if ( exists1 )
				{
					int months = AsaHelper.GetMonths ( AsaAblehnungGegenvorschlagItem.Zeitraum ) ;
					// Total is the per-month figure times the months of the range times a factor;
					// for example 4 UE over 6 months gives 4 × 6 × 0.75 = 18, while 4 hours of
					// Stabilisierung give 24.
					var total = gesamtDauer1 * months * ( isEinzelfall1 ? 1.0 : 0.75 ) ;
					( M ).bemerkung = AsaHelper.GetBegleitungsstundenBemerkung ( total ) ;
				}

				// cosachid always comes from the referenced event, even when the range and hours
				// come from the item.
				gegenvorschlag1.cosachid = item1.cosachid ;
				// The referenced event is rebuilt in emaw218 types, because its 2.12 object cannot
				// be assigned to M.ereignis directly.
				var einwilligung1 = M ;
				emaw218.AsAMeldungBegleitungsstundenTyp ereignis1 = new emaw218.AsAMeldungBegleitungsstundenTyp ( ) ;
				// Only the two known elements are mapped; any other value throws
				// ArgumentOutOfRangeException and M is left only partly filled.
				switch ( item1.begleitungselement )
				{
					case emaw212.UnterstuetzungsElementTyp.StuetzuFoerderunterricht :
						ereignis1.begleitungselement = emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht ;
						break ;
					case emaw212.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung :
						ereignis1.begleitungselement = emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
						break ;
					default : throw new ArgumentOutOfRangeException ( ) ;
				}
				// The specified flag is set to true in this branch, so the element is always
				// written out, whatever the source held.
				ereignis1.begleitungselementSpecified = true ;
				// New month and date objects are built because the source and target types differ;
				// only their field values are carried over.
				ereignis1.begleitungsmonatbis = new emaw218.BegleitungsstundenMonatTyp { monat = item1.begleitungsmonatbis.monat , jahr = item1.begleitungsmonatbis.jahr } ;
				ereignis1.begleitungsmonatvon = new emaw218.BegleitungsstundenMonatTyp { monat = item1.begleitungsmonatvon.monat , jahr = item1.begleitungsmonatvon.jahr } ;
				ereignis1.begleitungsstundenmonat = item1.begleitungsstundenmonat ;
				ereignis1.bemerkung = item1.bemerkung ;
				ereignis1.ereignisid = item1.ereignisid ;
				ereignis1.bezugsid = item1.bezugsid ;
				ereignis1.cosachid = item1.cosachid ;
				// The date is copied part by part as it stands, with no check or reformatting.
				ereignis1.datum = new emaw218.DatumTyp { jahr = item1.datum.jahr , monat = item1.datum.monat , tag = item1.datum.tag } ;
				ereignis1.mnjahr = item1.mnjahr ;
				einwilligung1.ereignis = ereignis1 ;
				break ;
			// Schema 2.14 follows the same steps as 2.12, reading the referenced event with the
			// 2.14 types.
			case "2.14" :
				var item2 = emawXml.Ereignis < emaw214.AsAMeldungBegleitungsstundenTyp > ( ) ;
				bool exists2 = AsaAblehnungGegenvorschlagItem != null ;
				var gegenvorschlag2 = M ;
				var begleitungsmonatVon2 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatVon2.jahr = exists2 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Year.ToString ( ) : item2.begleitungsmonatvon.jahr ;
				begleitungsmonatVon2.monat = exists2 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Month.ToString ( ) : item2.begleitungsmonatvon.monat ;
				gegenvorschlag2.begleitungsmonatvon = begleitungsmonatVon2 ;
				var begleitungsmonatBis2 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatBis2.jahr = exists2 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Year.ToString ( ) : item2.begleitungsmonatbis.jahr ;
				begleitungsmonatBis2.monat = exists2 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Month.ToString ( ) : item2.begleitungsmonatbis.monat ;
				gegenvorschlag2.begleitungsmonatbis = begleitungsmonatBis2 ;
				var isEinzelfall2 = item2.begleitungselement == emaw214.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
				double gesamtDauer2 = exists2 ? (!isEinzelfall2 ? AsaAblehnungGegenvorschlagItem.GesamtDauerUESoll : AsaAblehnungGegenvorschlagItem.GesamtDauerStundenSoll) ?? 0 : 0 ;
				M.begleitungsstundenmonat = gesamtDauer2.ToString ( new System.Globalization.CultureInfo ( "de-DE" ) ) ;
				if ( exists2 )
				{
					int months = AsaHelper.GetMonths ( AsaAblehnungGegenvorschlagItem.Zeitraum ) ;
					var total = gesamtDauer2 * months * ( isEinzelfall2 ? 1.0 : 0.75 ) ;
					( M ).bemerkung = AsaHelper.GetBegleitungsstundenBemerkung ( total ) ;
				}

				gegenvorschlag2.cosachid = item2.cosachid ;
				var einwilligung2 = M ;
				emaw218.AsAMeldungBegleitungsstundenTyp ereignis2 = new emaw218.AsAMeldungBegleitungsstundenTyp ( ) ;
				switch ( item2.begleitungselement )
				{
					case emaw214.UnterstuetzungsElementTyp.StuetzuFoerderunterricht :
						ereignis2.begleitungselement = emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht ;
						break ;
					case emaw214.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung :
						ereignis2.begleitungselement = emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
						break ;
					default : throw new ArgumentOutOfRangeException ( ) ;
				}
				ereignis2.begleitungselementSpecified = true ;
				ereignis2.begleitungsmonatbis = new emaw218.BegleitungsstundenMonatTyp { monat = item2.begleitungsmonatbis.monat , jahr = item2.begleitungsmonatbis.jahr } ;
				ereignis2.begleitungsmonatvon = new emaw218.BegleitungsstundenMonatTyp { monat = item2.begleitungsmonatvon.monat , jahr = item2.begleitungsmonatvon.jahr } ;
				ereignis2.begleitungsstundenmonat = item2.begleitungsstundenmonat ;
				ereignis2.bemerkung = item2.bemerkung ;
				ereignis2.ereignisid = item2.ereignisid ;
				ereignis2.bezugsid = item2.bezugsid ;
				ereignis2.cosachid = item2.cosachid ;
				ereignis2.datum = new emaw218.DatumTyp { jahr = item2.datum.jahr , monat = item2.datum.monat , tag = item2.datum.tag } ;
				ereignis2.mnjahr = item2.mnjahr ;
				einwilligung2.ereignis = ereignis2 ;
				break ;
			// From schema 2.15 on, a missing support element marks a separate case that uses the
			// hours target and a budget total.
			case "2.15" :
				var item3 = emawXml.Ereignis < emaw215.AsAMeldungBegleitungsstundenTyp > ( ) ;
				bool exists3 = AsaAblehnungGegenvorschlagItem != null ;
				var gegenvorschlag3 = M ;
				var begleitungsmonatVon3 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatVon3.jahr = exists3 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Year.ToString ( ) : item3.begleitungsmonatvon.jahr ;
				begleitungsmonatVon3.monat = exists3 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Month.ToString ( ) : item3.begleitungsmonatvon.monat ;
				gegenvorschlag3.begleitungsmonatvon = begleitungsmonatVon3 ;
				var begleitungsmonatBis3 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatBis3.jahr = exists3 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Year.ToString ( ) : item3.begleitungsmonatbis.jahr ;
				begleitungsmonatBis3.monat = exists3 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Month.ToString ( ) : item3.begleitungsmonatbis.monat ;
				gegenvorschlag3.begleitungsmonatbis = begleitungsmonatBis3 ;
				// Stabilisierung counts only when the element is present, so an unspecified
				// element whose field holds the Stabilisierung value is not counted here.
				var isEinzelfall3 = item3.begleitungselementSpecified && item3.begleitungselement == emaw215.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
				// An unspecified element selects GesamtDauerStundenSoll, a factor of 1.0, and
				// unterstuetzungsbudgetgesamt instead of begleitungsstundenmonat.
				var isUnbefristet3 = ! item3.begleitungselementSpecified ;
				// For example, with the element unspecified and GesamtDauerStundenSoll 120,
				// gesamtDauer3 is 120, whatever GesamtDauerUESoll holds.
				double gesamtDauer3 = exists3 ? (!isEinzelfall3 && !isUnbefristet3 ? AsaAblehnungGegenvorschlagItem.GesamtDauerUESoll : AsaAblehnungGegenvorschlagItem.GesamtDauerStundenSoll) ?? 0 : 0 ;
				// Only one of the two hour fields is written on each path; the other keeps its
				// previous value on M.
				if ( isUnbefristet3 )
					M.unterstuetzungsbudgetgesamt = new emaw218.VorkommaNachkomma025SchritteTyp ( gesamtDauer3 ) ;
				else
					M.begleitungsstundenmonat = gesamtDauer3.ToString ( new System.Globalization.CultureInfo ( "de-DE" ) ) ;
				// Total uses a factor of 1.0 when the element is unspecified; for example 120 over
				// 12 months gives 1440.
				if ( exists3 )
				{
					int months =
						AsaHelper.GetMonths ( AsaAblehnungGegenvorschlagItem.Zeitraum ) ;
					var total =
						gesamtDauer3 * months *
						( isEinzelfall3 || isUnbefristet3 ? 1.0 : 0.75 ) ;
					(
							M )
						.bemerkung =
						AsaHelper.GetBegleitungsstundenBemerkung ( total ) ;
				}

				gegenvorschlag3.cosachid = item3.cosachid ;
				var einwilligung3 = M ;
				emaw218.AsAMeldungBegleitungsstundenTyp ereignis3 = new emaw218.AsAMeldungBegleitungsstundenTyp ( ) ;
				// When the element is unspecified its field still holds a value, which is mapped
				// here; the specified flag is copied, so an absent element stays absent.
				switch ( item3.begleitungselement )
				{
					case emaw215.UnterstuetzungsElementTyp.StuetzuFoerderunterricht :
						ereignis3.begleitungselement = emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht ;
						break ;
					case emaw215.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung :
						ereignis3.begleitungselement = emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
						break ;
					default : throw new ArgumentOutOfRangeException ( ) ;
				}
				// Copying the flag, rather than setting it true as the older branches do, keeps an
				// absent element absent in the attached event.
				ereignis3.begleitungselementSpecified = item3.begleitungselementSpecified ;
				ereignis3.begleitungsmonatbis = new emaw218.BegleitungsstundenMonatTyp { monat = item3.begleitungsmonatbis.monat , jahr = item3.begleitungsmonatbis.jahr } ;
				ereignis3.begleitungsmonatvon = new emaw218.BegleitungsstundenMonatTyp { monat = item3.begleitungsmonatvon.monat , jahr = item3.begleitungsmonatvon.jahr } ;
				ereignis3.begleitungsstundenmonat = item3.begleitungsstundenmonat ;
				ereignis3.bemerkung = item3.bemerkung ;
				ereignis3.ereignisid = item3.ereignisid ;
				ereignis3.bezugsid = item3.bezugsid ;
				ereignis3.cosachid = item3.cosachid ;
				ereignis3.datum = new emaw218.DatumTyp { jahr = item3.datum.jahr , monat = item3.datum.monat , tag = item3.datum.tag } ;
				ereignis3.mnjahr = item3.mnjahr ;
				einwilligung3.ereignis = ereignis3 ;
				break ;
			// Schema 2.16 works like 2.15; the hour target is selected with the condition written
			// the other way round, and the result is the same.
			case "2.16" :
				var item4 = emawXml.Ereignis < emaw216.AsAMeldungBegleitungsstundenTyp > ( ) ;
				bool exists4 = AsaAblehnungGegenvorschlagItem != null ;
				var gegenvorschlag4 = M ;
				var begleitungsmonatVon4 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatVon4.jahr = exists4 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Year.ToString ( ) : item4.begleitungsmonatvon.jahr ;
				begleitungsmonatVon4.monat = exists4 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Month.ToString ( ) : item4.begleitungsmonatvon.monat ;
				gegenvorschlag4.begleitungsmonatvon = begleitungsmonatVon4 ;
				var begleitungsmonatBis4 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatBis4.jahr = exists4 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Year.ToString ( ) : item4.begleitungsmonatbis.jahr ;
				begleitungsmonatBis4.monat = exists4 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Month.ToString ( ) : item4.begleitungsmonatbis.monat ;
				gegenvorschlag4.begleitungsmonatbis = begleitungsmonatBis4 ;
				// The element again counts as Stabilisierung only when it is present, as in the
				// 2.15 branch.
				bool isEinzelfall4 = item4.begleitungselementSpecified && item4.begleitungselement == emaw216.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
				bool isUnbefristet4 = ! item4.begleitungselementSpecified ;
				// Stunden is chosen when either flag is set and UE otherwise, which is the inverse
				// form of the 2.15 test, so the same inputs select the same target.
				double gesamtDauer4 = exists4 ? ( isEinzelfall4 || isUnbefristet4 ? AsaAblehnungGegenvorschlagItem.GesamtDauerStundenSoll : AsaAblehnungGegenvorschlagItem.GesamtDauerUESoll ) ?? 0 : 0 ;
				if ( isUnbefristet4 )
					M.unterstuetzungsbudgetgesamt = new emaw218.VorkommaNachkomma025SchritteTyp ( gesamtDauer4 ) ;
				else
					M.begleitungsstundenmonat = gesamtDauer4.ToString ( new System.Globalization.CultureInfo ( "de-DE" ) ) ;
				if ( exists4 )
				{
					int months = AsaHelper.GetMonths ( AsaAblehnungGegenvorschlagItem.Zeitraum ) ;
					var total = gesamtDauer4 * months * ( isEinzelfall4 || isUnbefristet4 ? 1.0 : 0.75 ) ;
					( M ).bemerkung = AsaHelper.GetBegleitungsstundenBemerkung ( total ) ;
				}

				gegenvorschlag4.cosachid = item4.cosachid ;
				var einwilligung4 = M ;
				emaw218.AsAMeldungBegleitungsstundenTyp ereignis4 = new emaw218.AsAMeldungBegleitungsstundenTyp ( ) ;
				switch ( item4.begleitungselement )
				{
					case emaw216.UnterstuetzungsElementTyp.StuetzuFoerderunterricht :
						ereignis4.begleitungselement = emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht ;
						break ;
					case emaw216.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung :
						ereignis4.begleitungselement = emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
						break ;
					default : throw new ArgumentOutOfRangeException ( ) ;
				}
				ereignis4.begleitungselementSpecified = item4.begleitungselementSpecified ;
				ereignis4.begleitungsmonatbis = new emaw218.BegleitungsstundenMonatTyp { monat = item4.begleitungsmonatbis.monat , jahr = item4.begleitungsmonatbis.jahr } ;
				ereignis4.begleitungsmonatvon = new emaw218.BegleitungsstundenMonatTyp { monat = item4.begleitungsmonatvon.monat , jahr = item4.begleitungsmonatvon.jahr } ;
				ereignis4.begleitungsstundenmonat = item4.begleitungsstundenmonat ;
				ereignis4.bemerkung = item4.bemerkung ;
				ereignis4.ereignisid = item4.ereignisid ;
				ereignis4.bezugsid = item4.bezugsid ;
				ereignis4.cosachid = item4.cosachid ;
				ereignis4.datum = new emaw218.DatumTyp { jahr = item4.datum.jahr , monat = item4.datum.monat , tag = item4.datum.tag } ;
				ereignis4.mnjahr = item4.mnjahr ;
				einwilligung4.ereignis = ereignis4 ;
				break ;
			// Schema 2.18 is the target type set itself, so no conversion of the referenced event
			// is needed.
			case "2.18" :
				var item5 = emawXml.Ereignis < emaw218.AsAMeldungBegleitungsstundenTyp > ( ) ;
				bool exists5 = AsaAblehnungGegenvorschlagItem != null ;
				var gegenvorschlag5 = M ;
				var begleitungsmonatVon5 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatVon5.jahr = exists5 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Year.ToString ( ) : item5.begleitungsmonatvon.jahr ;
				begleitungsmonatVon5.monat = exists5 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Von!.Value.Month.ToString ( ) : item5.begleitungsmonatvon.monat ;
				gegenvorschlag5.begleitungsmonatvon = begleitungsmonatVon5 ;
				var begleitungsmonatBis5 = new emaw218.BegleitungsstundenMonatTyp ( ) ;
				begleitungsmonatBis5.jahr = exists5 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Year.ToString ( ) : item5.begleitungsmonatbis.jahr ;
				begleitungsmonatBis5.monat = exists5 ? AsaAblehnungGegenvorschlagItem.Zeitraum.Bis!.Value.Month.ToString ( ) : item5.begleitungsmonatbis.monat ;
				gegenvorschlag5.begleitungsmonatbis = begleitungsmonatBis5 ;
				var isEinzelfall5 = item5.begleitungselementSpecified && item5.begleitungselement == emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung ;
				bool isUnbefristetUe5 = ! item5.begleitungselementSpecified ;
				double gesamtDauer5 = exists5 ? (!isEinzelfall5 && !isUnbefristetUe5 ? AsaAblehnungGegenvorschlagItem.GesamtDauerUESoll : AsaAblehnungGegenvorschlagItem.GesamtDauerStundenSoll) ?? 0 : 0 ;
				if ( isUnbefristetUe5 )
					M.unterstuetzungsbudgetgesamt = new emaw218.VorkommaNachkomma025SchritteTyp ( gesamtDauer5 ) ;
				else
					M.begleitungsstundenmonat = gesamtDauer5.ToString ( new System.Globalization.CultureInfo ( "de-DE" ) ) ;
				if ( exists5 )
				{
					int months = AsaHelper.GetMonths ( AsaAblehnungGegenvorschlagItem.Zeitraum ) ;
					var total = gesamtDauer5 * months * ( isEinzelfall5 || isUnbefristetUe5 ? 1.0 : 0.75 ) ;
					( M ).bemerkung = AsaHelper.GetBegleitungsstundenBemerkung ( total ) ;
				}

				gegenvorschlag5.cosachid = item5.cosachid ;
				// The parsed event object is attached directly, not copied, so M.ereignis is the
				// same instance that emawXml returned.
				M.ereignis = item5 ;
				break ;
			// Any other version stops the preparation with a NotSupportedException whose message
			// names the version found.
			default :
				throw new NotSupportedException ( "Das Bezugsereignis in der EMAW-Version " + emawXml.Version + " wird nicht (mehr) unterstützt." ) ;
		}

		// The false result carries no information from the branches above, so callers learn of a
		// failure only through an exception.
		return false ;
	}
}
