/*
 * Computes one day's customer statistics from a shared statistics model, filling only those counts
 * whose property names appear in the selected list. Update narrows databases, orders, errors and
 * users to the day in Tag, and LoadValue computes each count at most once per instance by
 * recording the names it has loaded. Order, error and user subsets are wrapped in a caching
 * enumerable, so several counts share one evaluation and none is evaluated if no selected count
 * needs it. Later Update calls only fill newly selected counts, except the site count, which is
 * redone when site filtering is switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.UI;
using Raldero.Components.Context;

namespace Priletra.life {
	public class KundenStatistikTagViewModel : ViewModelBase {

		/// <summary>
		/// Formatted with the current culture's short date pattern.
		/// </summary>
		public string TagString { get { return Tag.ToShortDateString(); } }

		public DateTime Tag { get { return GetValue<DateTime>(); } set { SetValue<DateTime>(value); } }

		private int _AnzahlStandorte; public int AnzahlStandorte { get { return _AnzahlStandorte; } }
		private int _MaxBenutzer; public int MaxBenutzer { get { return _MaxBenutzer; } }
		private int _MaxBenutzerDB; public int MaxBenutzerDB { get { return _MaxBenutzerDB; } }
		private int _AnzahlBenutzer; public int AnzahlBenutzer { get { return _AnzahlBenutzer; } }
		private int _AnzahlAufträge; public int AnzahlAufträge { get { return _AnzahlAufträge; } }
		private int _AnzahlBamfAufträge; public int AnzahlBamfAufträge { get { return _AnzahlBamfAufträge; } }
		private int _AnzahlEmawAufträge; public int AnzahlEmawAufträge { get { return _AnzahlEmawAufträge; } }
		private int _AnzahlJnwAufträge; public int AnzahlJnwAufträge { get { return _AnzahlJnwAufträge; } }
		private int _AnzahlLbrAufträge; public int AnzahlLbrAufträge { get { return _AnzahlLbrAufträge; } }
		private int _AnzahlKunden; public int AnzahlKunden { get { return _AnzahlKunden; } }
		private int _AnzahlTn; public int AnzahlTn { get { return _AnzahlTn; } }
		private int _AnzahlBamfTn; public int AnzahlBamfTn { get { return _AnzahlBamfTn; } }
		private int _AnzahlEmawTn; public int AnzahlEmawTn { get { return _AnzahlEmawTn; } }
		private int _AnzahlJnwTn; public int AnzahlJnwTn { get { return _AnzahlJnwTn; } }
		private int _AnzahlLbrTn; public int AnzahlLbrTn { get { return _AnzahlLbrTn; } }
		private int _AnzahlDb; public int AnzahlDb { get { return _AnzahlDb; } }
		private int _AnzahlFehlerTyp; public int AnzahlFehlerTyp { get { return _AnzahlFehlerTyp; } }
		private int _AnzahlExceptions; public int AnzahlExceptions { get { return _AnzahlExceptions; } }
		private int _AnzahlWarnung; public int AnzahlWarnung { get { return _AnzahlWarnung; } }
		private int _AnzahlFehler; public int AnzahlFehler { get { return _AnzahlFehler; } }
		private int _AnzahlSicherheitsFehler; public int AnzahlSicherheitsFehler { get { return _AnzahlSicherheitsFehler; } }
		private int _AnzahlSicherheitsWarnungen; public int AnzahlSicherheitsWarnungen { get { return _AnzahlSicherheitsWarnungen; } }

		/// <summary>
		/// Property names of counts already computed; LoadValue skips these, so a value stays as
		/// first computed across later Update calls.
		/// </summary>
		private List<string> LoadedStatistics = new List<string>();
		/// <summary>
		/// Site filter state that was in effect when AnzahlStandorte was last computed.
		/// </summary>
		private bool StandorteOnlineFiltered;
		/// <summary>
		/// Participant counts of one order on the day: the total and one per category.
		/// </summary>
		private struct AuftragCount {

			public int Count;
			public int BamfCount;
			public int EmawCount;
			public int JnwCount;
			public int LbrCount;
		}

		/// <summary>
		/// Tag is set first because every filter in Update compares against it.
		/// </summary>
		internal KundenStatistikTagViewModel(DateTime Tag, KundenStatistikDataModel Statistik, string[] SelectedStatistics) {
			
			this.Tag = Tag;
			Update(Statistik, SelectedStatistics);

		}

		/// <summary>
		/// Runs Load and stores its result only if FieldName is selected and not yet loaded; the
		/// name is recorded before Load runs, so a Load that throws leaves the name marked and the
		/// field unchanged.
		/// </summary>
		private void LoadValue<T>(ref T Field, string FieldName, Func<T> Load, string[] SelectedStatistics) {
			if(SelectedStatistics.Contains(FieldName) && !LoadedStatistics.Contains(FieldName)) {
				LoadedStatistics.Add(FieldName);
				Field = Load();
			}
		}

		/// <summary>
		/// Deferred sequence that runs Load on the first enumeration and replays the cached array
		/// on every later one.
		/// </summary>
		private class Lazy<T> : IEnumerable<T> {

			private T[] Loaded;
			private Func<IEnumerable<T>> Load;

			public Lazy(Func<IEnumerable<T>> Load) {
				this.Load = Load;
			}

			public IEnumerator<T> GetEnumerator() {
				if(Loaded == null) {
					Loaded = Load().ToArray();
				}
				// OfType drops null entries of reference types; for the AuftragCount struct every
				// entry passes.
				return Loaded.OfType<T>().GetEnumerator();
			}
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return GetEnumerator();
			}
		}

		public void Update(KundenStatistikDataModel Statistik, string[] SelectedStatistics) {
		
			// Databases switched on by Tag and not switched off before it, both ends inclusive: on
			// 1.3 and off 5.3 counts for Tag 5.3 but not for 6.3. This query is not cached, so
			// each count using it enumerates it again.
			var aktDatenbanken = Statistik.Datenbanken.Where(k => k.AnschaltDatum <= Tag && (!k.AbschaltDatum.HasValue || k.AbschaltDatum.Value >= Tag));

			LoadValue(ref _AnzahlDb, nameof(AnzahlDb), () => aktDatenbanken.Count(), SelectedStatistics);
			LoadValue(ref _AnzahlKunden, nameof(AnzahlKunden), () => aktDatenbanken.Select(d => d.Kunde).Distinct().Count(), SelectedStatistics);

			// Keeps only orders with at least one participant active on the day, then collects
			// their per-category participant counts.
			var aktAufträge = new Lazy<AuftragCount>(() => Statistik.Aufträge.Select(a => new AuftragMitAnzahl<KundenStatistikAuftragDataModel, int>(a, a.AktivAm(Tag))).Where(a => a.Count > 0).Select(a => new AuftragCount() {
				Count = a.Count,
				BamfCount = a.a.AktivAlsBamfAm(Tag),
				EmawCount = a.a.AktivAlsEmawAm(Tag),
				JnwCount = a.a.AktivAlsJnwAm(Tag),
				LbrCount = a.a.AktivAlsLbrAm(Tag)
			}));

			// Sums participants over the day's orders; DefaultIfEmpty keeps a day without orders
			// at 0.
			LoadValue(ref _AnzahlTn, nameof(AnzahlTn), () => aktAufträge.Select(a => a.Count).DefaultIfEmpty(0).Sum(), SelectedStatistics);
			LoadValue(ref _AnzahlBamfTn, nameof(AnzahlBamfTn), () => aktAufträge.Select(a => a.BamfCount).DefaultIfEmpty(0).Sum(), SelectedStatistics);
			LoadValue(ref _AnzahlEmawTn, nameof(AnzahlEmawTn), () => aktAufträge.Select(a => a.EmawCount).DefaultIfEmpty(0).Sum(), SelectedStatistics);
			LoadValue(ref _AnzahlJnwTn, nameof(AnzahlJnwTn), () => aktAufträge.Select(a => a.JnwCount).DefaultIfEmpty(0).Sum(), SelectedStatistics);
			LoadValue(ref _AnzahlLbrTn, nameof(AnzahlLbrTn), () => aktAufträge.Select(a => a.LbrCount).DefaultIfEmpty(0).Sum(), SelectedStatistics);

			// These count orders rather than participants: orders with 3 (2 as Bamf) and 1 (0 as
			// Bamf) give AnzahlTn 4, AnzahlBamfTn 2, AnzahlAufträge 2 and AnzahlBamfAufträge 1.
			LoadValue(ref _AnzahlAufträge, nameof(AnzahlAufträge), () => aktAufträge.Count(), SelectedStatistics);
			LoadValue(ref _AnzahlBamfAufträge, nameof(AnzahlBamfAufträge), () => aktAufträge.Count(a => a.BamfCount > 0), SelectedStatistics);
			LoadValue(ref _AnzahlEmawAufträge, nameof(AnzahlEmawAufträge), () => aktAufträge.Count(a => a.EmawCount > 0), SelectedStatistics);
			LoadValue(ref _AnzahlJnwAufträge, nameof(AnzahlJnwAufträge), () => aktAufträge.Count(a => a.JnwCount > 0), SelectedStatistics);
			LoadValue(ref _AnzahlLbrAufträge, nameof(AnzahlLbrAufträge), () => aktAufträge.Count(a => a.LbrCount > 0), SelectedStatistics);

			// Exact equality, so only entries whose Datum equals Tag including its time part are
			// counted.
			var aktFehler = new Lazy<KundenStatistikFehlerDataModel>(() => Statistik.Fehler.Where(f => f.Datum == Tag));

			LoadValue(ref _AnzahlFehlerTyp, nameof(AnzahlFehlerTyp), () => aktFehler.Select(f => f.Fehlermeldung).Distinct().Count(), SelectedStatistics);
			// Total of Anzahl over all entries of the day, whatever their Art.
			LoadValue(ref _AnzahlExceptions, nameof(AnzahlExceptions), () => aktFehler.Sum(f => f.Anzahl), SelectedStatistics);
			// Each of these sums only entries whose Art is exactly the given string; entries of
			// any other Art count only in AnzahlExceptions.
			LoadValue(ref _AnzahlWarnung, nameof(AnzahlWarnung), () => aktFehler.Where(f => f.Art == "WarningIcon").Sum(f => f.Anzahl), SelectedStatistics);
			LoadValue(ref _AnzahlFehler, nameof(AnzahlFehler), () => aktFehler.Where(f => f.Art == "ErrorMsgSmileyIcon").Sum(f => f.Anzahl), SelectedStatistics);
			LoadValue(ref _AnzahlSicherheitsFehler, nameof(AnzahlSicherheitsFehler), () => aktFehler.Where(f => f.Art == "ShieldRedIcon").Sum(f => f.Anzahl), SelectedStatistics);
			LoadValue(ref _AnzahlSicherheitsWarnungen, nameof(AnzahlSicherheitsWarnungen), () => aktFehler.Where(f => f.Art == "ShieldOrangeIcon").Sum(f => f.Anzahl), SelectedStatistics);

			var aktBenutzer = new Lazy<KundenStatistikBenutzerDataModel>(() => Statistik.Benutzer.Where(b => b.LoggedInAm(Tag)));

			LoadValue(ref _MaxBenutzer, nameof(MaxBenutzer), () => KundenStatistikBenutzerDataModel.MaxParallel(aktBenutzer, Tag), SelectedStatistics);
			// Takes the highest parallel-user figure among the databases; without DefaultIfEmpty,
			// Max would throw on a day with no users.
			LoadValue(ref _MaxBenutzerDB, nameof(MaxBenutzerDB), () => aktBenutzer.GroupBy(b => b.Datenbank).Select(g => KundenStatistikBenutzerDataModel.MaxParallel(g, Tag)).DefaultIfEmpty(0).Max(), SelectedStatistics);
			// Counts matching user entries, not distinct users.
			LoadValue(ref _AnzahlBenutzer, nameof(AnzahlBenutzer), () => aktBenutzer.Count(), SelectedStatistics);

			// Once computed, the site count is dropped from the loaded set when the model switches
			// from unfiltered to online-filtered, so the following LoadValue recomputes it; a
			// switch back does not trigger recomputation.
			if(LoadedStatistics.Contains(nameof(AnzahlStandorte))) {
				if(Statistik.StandorteOnlineFiltered && !StandorteOnlineFiltered) {
					LoadedStatistics.Remove(nameof(AnzahlStandorte));
				}
				StandorteOnlineFiltered = Statistik.StandorteOnlineFiltered;
			}

			// Counts sites for which GültigAm(Tag) holds.
			LoadValue(ref _AnzahlStandorte, nameof(AnzahlStandorte), () => Statistik.Standorte.Count(s => s.GültigAm(Tag)), SelectedStatistics);

		}

		protected override bool ChangeTrackingEnabled => false;

		/// <summary>
		/// An order with the number of its participants active on the day.
		/// </summary>
		private record AuftragMitAnzahl<T1, T2>(T1 a, T2 Count);

	}

}
