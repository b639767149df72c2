/*
 * Collects one user's login periods in parallel arrays, together with the OS, .NET and software
 * version of each period. Each version string is stored once in a per-kind list, and each period
 * stores only its index into that list. The static helpers scan each user's periods for one
 * calendar day, either to count version strings or to find the highest number of overlapping
 * periods. The scans walk the arrays from the front, so they rely on periods being added in
 * ascending time order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
	/// <summary>
	/// Datenmodell für die Zeiträume einer Benutzeranmeldung an dem System -
	/// für die Aktivitäts-Statistik
	/// </summary>
	/// <remarks>
	/// Erstellt eine Instanz des Datenmodells.
	/// </remarks>
	public class KundenStatistikBenutzerDataModel(string Datenbank, string Kürzel)
	{
		/// <summary>
		/// Returns the position of Version in the list and appends it when it is missing, so an
		/// index stays valid because the list only grows. A null version is also stored once and
		/// gets its own index.
		/// </summary>
		private int IndexOrAdd(List<string> Versions, string? Version)
		{
			lock (Versions)
			{
				int idx = Versions.IndexOf(Version!);
				if (idx == -1)
				{
					idx = Versions.Count;

					Versions.Add(Version!);
				}

				return idx;
			}
		}
		public readonly string Datenbank = Datenbank;
		public readonly string Kürzel = Kürzel;

		/// <summary>
		/// Only the first len slots of these arrays are filled; slot i of every array belongs to
		/// the same period.
		/// </summary>
		private System.DateTime[] VonDates = new System.DateTime[1000];
		private System.DateTime[] BisDates = new System.DateTime[1000];

		private List<string> OsVersions = new List<string>();
		private List<string> DotNetVersions = new List<string>();
		private List<string> SoftwareVersions = new List<string>();

		/// <summary>
		/// Each entry is an index into the matching version list, not the version text.
		/// </summary>
		private int[] OsVersionAtDate = new int[1000];
		private int[] DotNetVersionAtDate = new int[1000];
		private int[] SoftwareVersionAtDate = new int[1000];

		private int len = 0;

		/// <summary>
		/// Fügt einen neuen Zeitraum in die Liste ein. Gleichzeit für
		/// alle Einträge der Versionen (Damit auch die Indexe passen).
		/// </summary>
		/// <param name="Von">Beginn des Zeitraums.</param>
		/// <param name="Bis">Ende des Zeitraums.</param>
		public void AddZeitraum(System.DateTime Von, System.DateTime Bis, string? OSVersion, string? NetFxVersion, string? SoftwareVersion)
		{
			lock (this)
			{
				// All five arrays grow together so one index addresses one period everywhere, for
				// example from 1000 to 2000 slots when the 1001st period arrives.
				if (len == VonDates.Length)
				{
					Array.Resize(ref VonDates, len * 2);
					Array.Resize(ref BisDates, len * 2);

					Array.Resize(ref OsVersionAtDate, len * 2);
					Array.Resize(ref DotNetVersionAtDate, len * 2);
					Array.Resize(ref SoftwareVersionAtDate, len * 2);
				}

				VonDates[len] = Von;
				BisDates[len] = Bis;

				OsVersionAtDate[len] = IndexOrAdd(OsVersions, OSVersion);
				DotNetVersionAtDate[len] = IndexOrAdd(DotNetVersions, NetFxVersion);
				SoftwareVersionAtDate[len] = IndexOrAdd(SoftwareVersions, SoftwareVersion);

				++len;
			}
		}

		/// <summary>
		/// erstellt eine Liste mit allen Tagen an denen es in diesem Benutzerzeitraum eine Aenderung des einen oder
		/// anderen Endes gab.
		/// </summary>
		public IEnumerable<System.DateTime> GetImportantDates()
		{
			// Start days and the day after each end. Example: periods on Mon and Tue give starts
			// {Mon, Tue} and ends {Tue, Wed}, and the result is Mon and Wed, where a continuous
			// run of days begins or has just ended.
			System.DateTime[] daystart = VonDates.Take(len).Select(v => v.Date).Distinct().ToArray();
			System.DateTime[] dayEnds = BisDates.Take(len).Select(b => b.Date.AddDays(1)).Distinct().ToArray();

			System.Collections.Generic.IEnumerable<System.DateTime> NowStarted = dayEnds.Except(daystart);

			return daystart.Except(dayEnds).Concat(NowStarted);

		}
		public bool LoggedInAm(System.DateTime Tag)
		{
			int di = 0;

			// Skips the periods that ended on an earlier day; Tag counts as logged in only if the
			// first remaining period began on or before it.
			while (di < len && BisDates[di].Date < Tag)
				++di;

			return (di < len && VonDates[di].Date <= Tag);
		}

		internal static string OsVersionen(IEnumerable<KundenStatistikBenutzerDataModel> Benutzer, DateTime Tag)
		{
			System.DateTime NextDay = Tag.AddDays(1);

			// Lists one line per distinct OS version with its count, for example "3x value".
			return string.Join(Environment.NewLine,
				Benutzer.SelectMany(b =>
				 {
					 // The window is every period with end after Tag and start before the next
					 // midnight, so periods reaching into the day from either side are counted.
					 int startIndex = 0;
					 while (startIndex < b.len && b.BisDates[startIndex] <= Tag)
						 ++startIndex;

					 int endIndix = startIndex;
					 while (endIndix < b.len && b.VonDates[endIndix] < NextDay)
						 ++endIndix;

					 return b.OsVersionAtDate
						.Skip(startIndex)
						.Take(endIndix - startIndex)
						.Select(x => b.OsVersions[x]);

				 })
				 .GroupBy(x => x)
				 .Select(x => $"{x.Count()}x {x.Key}")
			 );

		}

		internal static string DotNetVersionen(IEnumerable<KundenStatistikBenutzerDataModel> Benutzer, DateTime Tag)
		{
			System.DateTime NextDay = Tag.AddDays(1);

			return string.Join(Environment.NewLine,
				Benutzer.SelectMany(b =>
				{
					int startIndex = 0;
					while (startIndex < b.len && b.BisDates[startIndex] <= Tag)
						++startIndex;

					int endIndix = startIndex;
					while (endIndix < b.len && b.VonDates[endIndix] < NextDay)
						++endIndix;

					// Same day window as the OS variant, resolved against the .NET version list.
					return b.DotNetVersionAtDate
					   .Skip(startIndex)
					   .Take(endIndix - startIndex)
					   .Select(x => b.DotNetVersions[x]);
				})
				.GroupBy(x => x)
				.Select(x => $"{x.Count()}x {x.Key}")
			);
		}

		internal static string QlVersionen(IEnumerable<KundenStatistikBenutzerDataModel> Benutzer, DateTime Tag)
		{
			System.DateTime NextDay = Tag.AddDays(1);

			return string.Join(Environment.NewLine,
				Benutzer.SelectMany(b =>
				{
					int startIndex = 0;
					while (startIndex < b.len && b.BisDates[startIndex] <= Tag)
						++startIndex;

					int endIndix = startIndex;
					while (endIndix < b.len && b.VonDates[endIndix] < NextDay)
						++endIndix;

					// Same day window, resolved against the software version list.
					return b.SoftwareVersionAtDate
					   .Skip(startIndex)
					   .Take(endIndix - startIndex)
					   .Select(x => b.SoftwareVersions[x]);

				})
				.GroupBy(x => x)
				.Select(x => $"{x.Count()}x {x.Key}")
			);
		}

		internal static int MaxParallel(IEnumerable<KundenStatistikBenutzerDataModel> Benutzer, DateTime Tag)
		{
			System.DateTime NextDay = Tag.AddDays(1);

			var DateRanges = Benutzer.Select(b =>
			{
				int startIndex = 0;
				while (startIndex < b.len && b.BisDates[startIndex] <= Tag)
					++startIndex;

				int endIndix = startIndex;
				while (endIndix < b.len && b.VonDates[endIndix] < NextDay)
					++endIndix;

				// Users without a period on that day yield null, which the filter below removes.
				if (endIndix <= startIndex)
					return null!;

				return new
				{
					vonDates = b.VonDates.Skip(startIndex).Take(endIndix - startIndex).ToArray(),
					bisDates = b.BisDates.Skip(startIndex).Take(endIndix - startIndex).ToArray()
				};

			})
			.Where(z => z is not null)
			.ToArray();

			if (DateRanges.Any())
			{
				System.DateTime[] starts = DateRanges.SelectMany(z => z.vonDates).OrderBy(v => v).ToArray();
				int si = 0;

				while (si < starts.Length && starts[si] < Tag)
					++si;

				// Periods that began before Tag are still running at midnight and form the
				// starting count.
				int anzahl = si;

				if (si < starts.Length)
				{
					// Schleifendurchlauf nur noch für die Beobachtungszeit
					System.DateTime[] ends = DateRanges.SelectMany(z => z.bisDates).Where(z => z < NextDay).OrderBy(v => v).ToArray();
					// Only ends within the day lower the count; later ends stay open to the end of
					// the day.
					int ei = 0;

					while (ei < ends.Length)
					{
						while (si < starts.Length && starts[si] < ends[ei])
							++si;

						// Started minus ended gives the concurrent count just before ends[ei].
						// Example: 8–12, 10–14 and 13–15 give 2 at 12 and 2 again at 14.
						int cnt = si - ei;
						if (cnt > anzahl)
							anzahl = cnt;

						if (si < starts.Length)
						{
							while (ei < ends.Length && starts[si] >= ends[ei])
								++ei;
						}
						else
							return anzahl;
					}

					// After the last end inside the day, every start before midnight can still
					// raise the count.
					while (si < starts.Length && starts[si] < NextDay)
						++si;

					int cnta = si - ei;

					if (cnta <= anzahl)
						return anzahl;

					return cnta;
				}
				else
					return anzahl;
			}

			return 0;
		}
	}
}
