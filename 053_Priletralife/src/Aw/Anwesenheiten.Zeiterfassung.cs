/*
 * Reconciles the attendance records of one time-tracking account with incoming daily entries,
 * handling one participation history at a time. For each group it loads existing records of origin
 * 5 within the group's date range and resolves the attendance key symbols to IDs. It then inserts
 * or updates one record per entry and removes records that end up with no key. Old records whose
 * date is missing from the input are deleted through RemoveAnwesenheit, and two pages are flagged
 * for reload. Changes are only staged on db here; this method does not save them.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Priletra.life.Identity;
using Priletra.life.Precondition;
using Priletra.XTools;
using Priletra.life.aw.AnwesenheitsImport;
using Priletra.life.Import.Aw;
using Priletra.life.Receive;
using Priletra.life.Resources;
using Priletra.life.WorkflowRuntime;
using Priletra.life.Components.Selectors;
using Priletra.life.Compositions;
using Priletra.life.Receive.Rest;
using DevExpress.Xpf.RichEdit;
using System.IO.Compression;
using Priletra.Tools;
using Priletra.life.Images;
using Priletra.life.Types;
using Priletra.life.Receive.Lookups;
using System.Text.Json;
using System.Xml.Linq;
using ServiceReference;
using Priletra.life.Dto;
using Priletra.connect.core.BO;

namespace Priletra.life.Aw
{
	public static partial class Anwesenheiten
	{
		public static void SetZeiterfassungAnwesenheit(QlDataContext db, int ErfassungsKontoID, IEnumerable<ZeiterfassungAw> Anwesenheiten)
		{
			int HerkunftInt = 5;
			Log.Info(@"Abgleich Zeiterfassung mit der Anwesenheitsliste ", null, null);

			// The lock covers every group and the reload flags, so only one reconciliation at a
			// time touches the attendance table.
			using var lockScope = dbLock.EnterScope();

			// Sorting before grouping keeps each group in date order, so First and Last give the
			// range; entries on the 3rd, 1st and 5th yield von = 1st and bis = 5th.
			foreach (var tn in Anwesenheiten.OrderBy(a => a.Datum).GroupBy(a => a.TeilnahmeverlaufID).ToList())
			{
				var von = tn.First().Datum.Date;
				var bis = tn.Last().Datum.Date;

				// Only records of origin 5 that belong to this account or to no account are
				// loaded, so records of any other origin are never matched or deleted.
				var awsalt = db.AnwesenheitTn.Include("Texte").Where(a => a.TeilnahmeverlaufID == tn.Key
															 && a.Datum >= von && a.Datum <= bis
															 && ((a.Herkunft == HerkunftInt && (a.HerkunftID == null || a.HerkunftID == ErfassungsKontoID))))
																.OrderBy(a => a.Datum).ThenBy(a => a.LetzteAenderung).ToArray();

				// suche alle AwIds
				Dictionary<string, int> AWIDs = new Dictionary<string, int>();
				// Primary and secondary symbols are pooled and de-duplicated with blanks dropped,
				// so the key table is queried once per group.
				var KeyStrings = tn.Select(x => x.PrimäreAnwesenheit)
							 .Concat(tn.Select(x => x.SekundäreAnwesenheit))
							 .Where(x => !string.IsNullOrWhiteSpace(x))
							.Distinct().ToList();

				// suche die AuftragID des Teilnahmeverlaufs
				int? AuftragID = db.Teilnahmeverlauf.Where(x => x.ID == tn.Key).Select(x => x.AuftragID).Single();

				// lies die AwIDs ein
				if (AuftragID == null)
				{
					// Without an order, symbols resolve against the client's key table, otherwise
					// against the order's; a symbol found twice aborts with an exception.
					foreach (var un in db.AnwesenheitsschluesselMandanten.Where(x => x.MandantID == IdentityManager.ClientId && KeyStrings.Contains(x.Symbol)).Select(x => new { x.ID, x.Symbol }).ToArray())
					{
						if (AWIDs.ContainsKey(un.Symbol))
							throw new ArgumentException("Doppelter Anwesenheitsschlüssel mit dem Symbol: " + un.Symbol + " vorhanden.");

						AWIDs.Add(un.Symbol, un.ID);
					}
				}
				else
				{
					foreach (var un in db.AnwesenheitsschluesselMassnahmen.Where(x => x.AuftragID == (int?)AuftragID && KeyStrings.Contains(x.Symbol)).Select(x => new { x.ID, x.Symbol }).ToArray())
					{
						if (AWIDs.ContainsKey(un.Symbol))
							throw new ArgumentException("Doppelter Anwesenheitsschlüssel mit dem Symbol: " + un.Symbol + " vorhanden.");

						AWIDs.Add(un.Symbol, un.ID);
					}
				}

				// Any unresolved symbol aborts the call, but changes staged for earlier groups
				// remain on db; missing "K" and "U" gives "Fehlende Anwesenheitsschlüssel mit den
				// Symbolen: K, U.".
				var resKeyString = KeyStrings.Where(s => !AWIDs.ContainsKey(s)).ToList();
				if (resKeyString.Any())
				{
					if (resKeyString.Count == 1)
						throw new ArgumentException("Fehlender Anwesenheitsschlüssel mit dem Symbol: " + resKeyString.First() + ".");
					throw new ArgumentException(string.Format("Fehlende Anwesenheitsschlüssel mit den Symbolen: {0}.", resKeyString.Aggregate(new StringBuilder(), (sb, s) => { if (sb.Length > 0) sb.Append(", "); sb.Append(s); return sb; }, sb => sb.ToString())));
				}




				// Entries match old records by the full Datum value including time, whereas the
				// deletion pass below compares only the calendar date.
				foreach (var newAw in tn)
				{

					// suche die passende AW aus der alten Liste
					var aw = awsalt.FirstOrDefault(a => a.Datum == newAw.Datum);

					// suche die letzte alte AW um alle anderen Daten aus der Anwesenheitstabelle zu übernehmen
					var lastAw = awsalt.Where(a => a.Datum < newAw.Datum).OrderByDescending(a => a.Datum).FirstOrDefault();

					if (aw == null)
					{
						aw = new AnwesenheitTn()
						{
							AnwesenheitsschluesselID = string.IsNullOrWhiteSpace(newAw.PrimäreAnwesenheit) ? (int?)null : AWIDs[newAw.PrimäreAnwesenheit],
							AnwesenheitsschluesselSekundärID = string.IsNullOrWhiteSpace(newAw.SekundäreAnwesenheit) ? (int?)null : AWIDs[newAw.SekundäreAnwesenheit],
							AwMinuten = newAw.AnwesenheitsMinuten,
							FehlMinuten = newAw.FehlMinuten,
							LetzteAenderung = DateTime.Now,
							LetzteAenderungUser = IdentityManager.User.UserId,
							TeilnahmeverlaufID = tn.Key,
							Datum = newAw.Datum,
							Herkunft = HerkunftInt,
							HerkunftID = ErfassungsKontoID,

						};

						if (!string.IsNullOrWhiteSpace(newAw.Bemerkungen))
							aw.Texte.Add(new AnwesenheitTnTexte() { Art = 1, Text = newAw.Bemerkungen }); ;

						// Plan values, secondary minutes and the secondary note (Art 2) are not
						// supplied by time tracking, so they are carried over from the latest
						// older record.
						if (lastAw != null)
						{
							aw.PlanAwMinuten = lastAw.PlanAwMinuten;
							aw.PlanungsschluesselID = lastAw.PlanungsschluesselID;
							aw.PlanungsschluesselSekundärID = lastAw.PlanungsschluesselSekundärID;
							aw.AwMinutenSekundär = lastAw.AwMinutenSekundär;
							aw.FehlMinutenSekundär = lastAw.FehlMinutenSekundär;
							var TextSekViw = lastAw.Texte.FirstOrDefault(x => x.Art == 2 && !string.IsNullOrWhiteSpace(x.Text));
							if (TextSekViw != null)
								aw.Texte.Add(new AnwesenheitTnTexte() { Art = 2, Text = TextSekViw.Text });
						}
						db.AnwesenheitTn.Add(aw);
					}
					else
					{
						// A record without an account is claimed by this account, so later runs
						// with the same account keep matching it.
						if (aw.HerkunftID == null)
						{
							aw.HerkunftID = ErfassungsKontoID;
						}

						aw.AnwesenheitsschluesselID = string.IsNullOrWhiteSpace(newAw.PrimäreAnwesenheit) ? (int?)null : AWIDs[newAw.PrimäreAnwesenheit];
						aw.AnwesenheitsschluesselSekundärID = string.IsNullOrWhiteSpace(newAw.SekundäreAnwesenheit) ? (int?)null : AWIDs[newAw.SekundäreAnwesenheit];
						aw.AwMinuten = newAw.AnwesenheitsMinuten;
						aw.FehlMinuten = newAw.FehlMinuten;



						// The note is looked up on the matched entry.
						var bem = aw.Texte.FirstOrDefault(x => x.Art == 1);
						// An existing note (Art 1) is deleted when the new remark is blank and
						// overwritten otherwise; a missing note is added only for a non-blank
						// remark.
						if (bem != null)
						{
							if (string.IsNullOrWhiteSpace(newAw.Bemerkungen))
								db.AnwesenheitTnTexte.Remove(bem);
							else
								bem.Text = newAw.Bemerkungen;
						}
						else if (!string.IsNullOrWhiteSpace(newAw.Bemerkungen))
							aw.Texte.Add(new AnwesenheitTnTexte() { Art = 1, Text = newAw.Bemerkungen }); ;
					}

					// A record whose primary and secondary keys are both null or 0 is removed,
					// which undoes the Add for new records as well.
					if ((!aw.AnwesenheitsschluesselID.HasValue || aw.AnwesenheitsschluesselID == 0) &&
						(!aw.AnwesenheitsschluesselSekundärID.HasValue || aw.AnwesenheitsschluesselSekundärID == 0))
						db.AnwesenheitTn.Remove(aw);
				}

				// Old records whose date has no entry in this group are deleted with the same
				// origin and account filters.
				foreach (var aw in awsalt.Where(z => !tn.Any(a => a.Datum.Date == z.Datum.Date)).ToArray())
				{
					RemoveAnwesenheit(db, tn.Key, AuftragID, HerkunftInt, ErfassungsKontoID, aw.Datum);
				}

			}

			// Both attendance views are flagged so that they reload the reconciled data.
			BasePage.MustReload(typeof(AnwesenheitListPage));
			BasePage.MustReload(typeof(TeilnehmerAnwesenheit));
		}
	}
}
