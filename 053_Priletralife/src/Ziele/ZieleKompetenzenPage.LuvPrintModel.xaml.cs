/*
 * Builds a LuvPrintModel for printing a goal agreement from the participant's current training
 * record, the agreement's field rows, its task tables and its competency rows. Most values are set
 * by reflection, with property names derived from each row's field kind or header, so the model
 * needs matching properties. Text values are not written directly: they are queued on the shared
 * _tokenizer between BeginCollection and ExecuteCollection, and their callbacks write into the
 * model or into local lists. The method blocks until the collection has run, then attaches the
 * support-need list and returns the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;

namespace Priletra.life.Ziele
{
    public partial class ZieleKompetenzenPage : BasePage
    {
		private LuvPrintModel GetLuvPrintModel(Zielvereinbarung ZV)
		{
			LuvPrintModel PrintObject = new LuvPrintModel { MaßnahmeTyp = (int)ActMT };
			Type ZvPoType = typeof(LuvPrintModel);

			// Opens the batch that every later Collect call joins; it is run once, at the end of
			// the method.
			_tokenizer.BeginCollection();
			var AufgabenList = new Dictionary<String, List<LuvPrintModel.AufgabePrintObject>>();

			//Ausbildung
			var Ausbildung = db.BerufsdatenAusbildungen.AsNoTracking().Where(x => x.IstAktuell && x.TechDaten.Geloescht == false && x.BerufsdatenTeilnehmerID == TnData.ID).Select(x => new { x.ID, x.AusbildungsbetriebID, x.Ausbildungsberuf }).SingleOrDefault();
			// The query above uses SingleOrDefault, so more than one current, non-deleted training
			// record throws instead of picking one.
			if (Ausbildung != null)
			{
				PrintObject.Ausbildungsberuf = Ausbildung.Ausbildungsberuf;

				if (Ausbildung.AusbildungsbetriebID != null)
				{
					var Betrieb = db.Kontakte.AsNoTracking().Where(x => x.ID == Ausbildung.AusbildungsbetriebID.Value).Select(x => new { x.ID, x.Anzeigename }).FirstOrDefault();
					if (Betrieb != null)
					{
						// SingleOrDefault throws if the company has several non-deleted
						// correspondence addresses.
						var BetriebAnschrift = db.FirmenAdressen.AsNoTracking().Where(x => x.FirmaId == Betrieb.ID && x.TechDaten.Geloescht == false && x.IstKorrespondenzanschrift).Select(x => new { x.Anzeigename, x.Anschrift }).SingleOrDefault();
						if (BetriebAnschrift == null)
						{
							// Fallback that also accepts deleted addresses, taking the most
							// recently deleted one first.
							BetriebAnschrift = db.FirmenAdressen.AsNoTracking().Where(x => x.FirmaId == Betrieb.ID && x.IstKorrespondenzanschrift).OrderByDescending(x => x.TechDaten.GeloeschtDatum).Select(x => new { x.Anzeigename, x.Anschrift }).FirstOrDefault();
						}

						// Without an address only the company name is printed; otherwise street
						// and postal code plus town are appended with line breaks. Postal code and
						// town are joined by a space and trimmed, so an empty postal code with
						// town "Bern" gives "Bern".
						PrintObject.Ausbildungsbetrieb = BetriebAnschrift == null ? Betrieb.Anzeigename : Betrieb.Anzeigename.ConcatString(BetriebAnschrift.Anschrift.Strasse, Environment.NewLine).ConcatString(String.Format("{0} {1}", BetriebAnschrift.Anschrift.Plz, BetriebAnschrift.Anschrift.Ort).Trim(), Environment.NewLine);
					}
				}
			}

			//Text/Datum/Auswahl/DateTime
			foreach (var item in ZV.ZielvereinbarungFields.Concat(ZV.AfterZielvereinbarungFields))
			{
				String name;

				// The combo-box check comes first, so a row matching several of these types takes
				// the earliest branch.
				if (item is ZvInhaltComboBoxRow cbZV)
				{
					name = ConvertFieldArt(cbZV.Art);

					// GetProperty returns null for a missing property, so each field kind needs
					// Name, Name_Vorhanden and Name_Text properties or SetValue throws.
					ZvPoType.GetProperty(name + "_Vorhanden").SetValue(PrintObject, true);
					ZvPoType.GetProperty(name + "_Text").SetValue(PrintObject, cbZV.Header);

					// Stores the display text (Item1) of the first item whose key (Item2) equals
					// the selected value, or null when none matches.
					_tokenizer.Collect(cbZV._Items.Where(item => item.Item2 == cbZV.Value).Select(item => item.Item1).FirstOrDefault(), x => ZvPoType.GetProperty(name).SetValue(PrintObject, x));
				}
				else if (item is ZvDateRow zvDZ)
				{
					name = ConvertFieldArt(zvDZ.Art);

					ZvPoType.GetProperty(name + "_Vorhanden").SetValue(PrintObject, true);
					ZvPoType.GetProperty(name + "_Text").SetValue(PrintObject, zvDZ.Header);
					ZvPoType.GetProperty(name).SetValue(PrintObject, zvDZ.Value);
				}
				else if (item is ZvInhaltRow zvZV)
				{
					name = ConvertFieldArt(zvZV.Art);

					ZvPoType.GetProperty(name + "_Vorhanden").SetValue(PrintObject, true);
					ZvPoType.GetProperty(name + "_Text").SetValue(PrintObject, zvZV.Header);
					_tokenizer.Collect(zvZV.Value, x => ZvPoType.GetProperty(name).SetValue(PrintObject, x));
				}
				else if (item is ZvFixedZeitraumRow zvFZ)
				{
					// The property name comes from the header, e.g. "Zeitraum (von)" becomes
					// "Zeitraum_von".
					name = zvFZ.Header.Replace(" ", "_").Replace("(", "").Replace(")", "").Trim();

					// String properties go through the tokenizer; any other property type gets the
					// raw value.
					if (ZvPoType.GetProperty(name).PropertyType == typeof(string))
					{
						_tokenizer.Collect(zvFZ.Value.ToString(), x => ZvPoType.GetProperty(name).SetValue(PrintObject, x));
					}
					else
					{
						ZvPoType.GetProperty(name).SetValue(PrintObject, zvFZ.Value);
					}
				}
			}

			var AufgabenRows = new List<ZvAufgabenTableRow>();
			if (ActMT == Raldero.Types.Enums.Auftragstyp.Übergang_HF | ActMT == Raldero.Types.Enums.Auftragstyp.Übergang_Praktikum | ActMT == Raldero.Types.Enums.Auftragstyp.Übergang_Ausbildungsvorbereitung_Bvb__BaE_)
			{
				AufgabenRows = ZV.ZielvereinbarungFields.OfType<ZvAufgabenTableRow>().ToList();
			}
			else
			{
				// The competency row without a KompetenzID holds the general tasks; rows with one
				// are handled in the competency loop below.
				var Row = ZV.KompetenzenFields.OfType<ZvDoubleRow>().FirstOrDefault(x => !x.KompetenzID.HasValue);
				if (Row?.Aufgaben != null)
				{
					AufgabenRows = Row.Aufgaben.ToList();
				}
			}

			//Übergangsmanagement
			foreach (var Row in AufgabenRows)
			{
				// Rows sharing an Ausführender value share one property set and one list entry.
				String name = $"Aufgaben_{Row.Ausführender}";

				ZvPoType.GetProperty(name + "_Vorhanden").SetValue(PrintObject, true);
				ZvPoType.GetProperty(name + "_Text").SetValue(PrintObject, Row.Header);

				foreach(var item in Row.SubItems)
				{
					// Blank tasks are skipped entirely, so no Id is read for them.
					if (!String.IsNullOrWhiteSpace(item.Aufgabe))
					{
						if (AufgabenList.ContainsKey(name) == false)
						{
							AufgabenList.Add(name, new List<LuvPrintModel.AufgabePrintObject>());
						}
						AufgabenList[name].Add(new LuvPrintModel.AufgabePrintObject { Id = item.ID.Value, Status = item.Status });

						// The callback finds the task by Id with First, so duplicate Ids would all
						// update the first entry.
						_tokenizer.Collect(Raldero.Tokens.Tokenizer.Summarize(new[] { item.Aufgabe, item.Ergebnis }), x => AufgabenList[name].First(y => y.Id == item.ID.Value).Text = x);
					}
				}
			}
			//Kompetenz
			foreach (var fz in ZV.KompetenzenFields.OfType<ZvDoubleRow>().Where(x => x.KompetenzID.HasValue))
			{
				String Kompetenz = fz.KompetenzBezeichnung;

				foreach (var Row in fz.Aufgaben)
				{
					String name = $"Aufgaben_{Row.Ausführender}";

					ZvPoType.GetProperty(name + "_Vorhanden").SetValue(PrintObject, true);
					ZvPoType.GetProperty(name + "_Text").SetValue(PrintObject, Row.Header);

					foreach (var item in Row.SubItems)
					{
						if (!String.IsNullOrWhiteSpace(item.Aufgabe))
						{
							if (AufgabenList.ContainsKey(name) == false)
							{
								AufgabenList.Add(name, new List<LuvPrintModel.AufgabePrintObject>());
							}
							AufgabenList[name].Add(new LuvPrintModel.AufgabePrintObject {Id = item.ID.Value, Status = item.Status });

							// The competency name prefixes the task, e.g. "Teamarbeit" and
							// "Planen" give "Teamarbeit: Planen".
							_tokenizer.Collect(Raldero.Tokens.Tokenizer.Summarize(new[] { Kompetenz + ": " + item.Aufgabe, item.Ergebnis }), x => AufgabenList[name].First(y => y.Id == item.ID.Value).Text = x);
						}
					}
				}
			}

			var Förderbedarfe = new List<LuvPrintModel.FoerderbedarfPrintObject>();
			foreach (var k in ZV.KompetenzenFields.OfType<ZvDoubleRow>())
			{
				// With a right side the right value is summarized before the left; with only a
				// left side that value stands alone; rows with neither add nothing.
				if (k.RightSide != null)
				{
					var r = k.RightSide;
					var l = k.LeftSide;

					_tokenizer.Collect(Raldero.Tokens.Tokenizer.Summarize(new[] { r.Value, l.Value }), x => Förderbedarfe.Add(new LuvPrintModel.FoerderbedarfPrintObject { Text = x }));
				}
				else if(k.LeftSide != null)
				{
					var fbr = k.LeftSide;

					_tokenizer.Collect(fbr.Value, x => Förderbedarfe.Add(new LuvPrintModel.FoerderbedarfPrintObject { Text = x }));
				}
			}
			// Runs the collected work on the thread pool and blocks until all callbacks have
			// finished.
			Task.Run(() => _tokenizer.ExecuteCollection()).GetAwaiter().GetResult();

			// The list is only complete after the collection above has run its callbacks.
			PrintObject.Förderbedarf = Förderbedarfe;

			return PrintObject;
		}
	}
}
