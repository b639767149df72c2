/*
 * Runs a SQL script against a filtered, user-checked set of databases and collects the results in
 * a WPF view model. The filter properties (search text, setup state and two flags) each raise a
 * change for DatenbankenInView, and every run and summary reads that list to pick its targets.
 * ExecuteScript resets the checked entries and starts ExecuteDo on a background task. ExecuteDo
 * splits the script at GO lines, connects to each database in turn, runs the batches under a
 * static lock and posts tables and status back through the UI dispatcher. CreateResultsSummary
 * merges the results of all databases into tables tagged with the database name, and separate
 * async methods repair missing person info records and copy one profiling template into each
 * checked database.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.sql;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life
{
	/// <summary>
	/// Each setter raises Changed itself, also for the computed DatenbankenInView, so bound lists
	/// refresh as soon as a filter value changes.
	/// </summary>
	public class MultiScriptManagerViewModel : ViewModelBase
	{
		private MultiScriptDatenbankenPage Parent;
		private string _SearchText;
		/// <summary>
		/// Acts as a lower bound: the view keeps only entries whose setup state, compared as an
		/// int, is at least this value.
		/// </summary>
		private PriletraDbEinrichtungszustände _Einrichtungszustand = PriletraDbEinrichtungszustände.Einrichtung;
		private bool _IstQL5 = false;
		/// <summary>
		/// Starts as true, so at first only entries flagged IstQL6 are listed until the user clears
		/// the flag.
		/// </summary>
		private bool _IstQL6 = true;
		private List<CheckableDatenbankenViewModel> _Datenbanken = new();
		private bool _ResultSummaryPageIsSelected;
		private CheckableDatenbankenViewModel _SelectedDbItem;
		private Stream _Script;
		private string _Log;
		/// <summary>
		/// Set by ExecuteScript on the calling thread and read by ExecuteDo on the background task
		/// to choose between master mode and per-database transactions.
		/// </summary>
		private bool UseMaster;
		/// <summary>
		/// Static, so it is shared by every instance: batches run against one database at a time,
		/// while connecting happens before the lock is taken.
		/// </summary>
		private static readonly Lock MultiscriptSync = new();
		internal bool FillSummaryTable = false;
		public ZeitraumType TnCountZeitraum { get; set; } = new();
		public DateTime TnCountVon { get; set; } = DateTime.Now.Date;

		public void SetParent(MultiScriptDatenbankenPage parent)
		{
			Parent = parent;
		}

		public string SearchText
		{
			get => _SearchText;
			set
			{
				_SearchText = value;
				Changed(nameof(SearchText));
				Changed(nameof(DatenbankenInView));
			}
		}

		public PriletraDbEinrichtungszustände Einrichtungszustand
		{
			get => _Einrichtungszustand;
			set
			{
				_Einrichtungszustand = value;
				Changed(nameof(Einrichtungszustand));
				Changed(nameof(DatenbankenInView));
			}
		}

		public bool IstQL5
		{
			get => _IstQL5;
			set
			{
				_IstQL5 = value;
				Changed(nameof(IstQL5));
				Changed(nameof(DatenbankenInView));
			}
		}

		public bool IstQL6
		{
			get => _IstQL6;
			set
			{
				_IstQL6 = value;
				Changed(nameof(IstQL6));
				Changed(nameof(DatenbankenInView));
			}
		}

		public bool ResultSummaryPageIsSelected
		{
			get => _ResultSummaryPageIsSelected;
			set
			{
				_ResultSummaryPageIsSelected = value;
				Changed(nameof(ResultSummaryPageIsSelected));
				// Selecting the summary page builds it from the current results and deselecting
				// empties it; ExecuteEnded rebuilds it when a run finishes while the page is
				// selected.
				if (value)
					CreateResultsSummary();
				else
					SummaryPages.Clear();
			}
		}

		public List<CheckableDatenbankenViewModel> Datenbanken
		{
			get => _Datenbanken;
			set
			{
				_Datenbanken = value;
				Changed(nameof(Datenbanken));
			}
		}

		/// <summary>
		/// Builds a new list on every read, so callers work on a snapshot and later filter changes
		/// don't alter a loop already running.
		/// </summary>
		public List<CheckableDatenbankenViewModel> DatenbankenInView
		{
			get
			{
				// A set flag requires the entry's matching flag, and a cleared flag imposes
				// nothing; the search is a case-insensitive substring test on DbName. Example:
				// with IstQL5 false and IstQL6 true, an entry with IstQL6 false is dropped
				// whatever its name.
				return string.IsNullOrEmpty(SearchText) ? Datenbanken.Where(x => (!IstQL5 || (IstQL5 && x.IstQL5)) && (!IstQL6 || (IstQL6 && x.IstQL6)) && (int)x.Einrichtungszustand >= (int) Einrichtungszustand).ToList() : Datenbanken.Where(x => (!IstQL5 || (IstQL5 && x.IstQL5)) && (!IstQL6 || (IstQL6 && x.IstQL6)) && (int)x.Einrichtungszustand >= (int)Einrichtungszustand && x.DbName.ToLower().Contains(SearchText.ToLower())).ToList();
			}
		}

		/// <summary>
		/// The list is changed in place, so only DatenbankenInView is notified, which is the list
		/// the UI filters through.
		/// </summary>
		public void AddRange(IEnumerable<CheckableDatenbankenViewModel> DatenbankEntrys)
		{
			Datenbanken.AddRange(DatenbankEntrys);
			Changed(nameof(DatenbankenInView));
		}

		public void Clear()
		{
			Datenbanken.Clear();
			Changed(nameof(DatenbankenInView));
		}

		public CheckableDatenbankenViewModel SelectedDbItem
		{
			get => _SelectedDbItem;
			set
			{
				_SelectedDbItem = value;
				Changed(nameof(SelectedDbItem));
			}
		}

		public ObservableCollection<TableViewModel> SummaryPages { get; set; } = new();
		public ObservableCollection<string> Columns { get; set; } = new();

		public Stream Script
		{
			get
			{
				// Rewinds before every read so the script can be read again on later runs;
				// ScriptAsString disposes the reader but leaves the stream open.
				if (_Script != null)
					_Script.Position = 0;
				return _Script;
			}
			set
			{
				_Script = value;
				Changed(nameof(Script));
			}
		}

		private string ScriptAsString()
		{
			// leaveOpen keeps the stream alive after the reader is disposed, so the Script getter
			// can rewind it for the next run.
			using var srArchData = new StreamReader(Script, leaveOpen: true);
			return srArchData.ReadToEnd();
		}

		public string Log
		{
			get => _Log;
			set
			{
				_Log = value;
				Changed(nameof(Log));
			}
		}

		public void AddLogEntry(string Content)
		{
			// Posted to the dispatcher because ExecuteDo calls this from a background thread and
			// Log is bound to the UI.
			Application.Current.Dispatcher.BeginInvoke(() =>
			{
				var zeit = DateTime.Now.ToString("hh:mm:ss");

				// Each new entry is prepended, so the log reads newest first, for example
				// "10:00:05 - B" above "10:00:01 - A".
				Log = string.IsNullOrEmpty(Log) ? zeit + " - " + Content : zeit + " - " + Content + Environment.NewLine + Log;
			});
		}

		ObservableCollection<DataTable> _Results = new ObservableCollection<DataTable>();
		public ObservableCollection<DataTable> Results
		{
			get => _Results;
			set
			{
				_Results = value;
				Changed(nameof(Results));
			}
		}

		/// <summary>
		/// Resets status, details and results of the checked entries on the calling thread, then
		/// returns without waiting for the run; errors inside ExecuteDo show up in the log and the
		/// per-database status instead.
		/// </summary>
		public void ExecuteScript(bool UseMaster)
		{
			ClearLog();
			this.UseMaster = UseMaster;
			foreach (var impl in DatenbankenInView.Where(x => x.IsChecked).ToList())
			{
				impl.ExecuteStatus = ExecuteStates.Waiting;
				impl.LogDetails = string.Empty;
				impl.Result = null;
				impl.Results.Clear();
			}
			try
			{
				Task.Run(ExecuteDo);
			}
			catch (Exception)
			{
				throw;
			}
		}

		private void ClearLog()
		{
			Results?.Clear();
			Log = string.Empty;
		}

		private void ExecuteDo()
		{
			try
			{
				Database db;
				var sScriptContents = ScriptAsString();
				// Multiline lets ^ and $ match at every line break, so a line that holds only GO,
				// in any case and with optional blanks, becomes a separator. Example: "A\nGO\nB"
				// splits into "A\n" and "\nB".
				var splitter = new Regex(@"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
				var scriptSteps = splitter.Split(sScriptContents);
				foreach (var Datenbank in DatenbankenInView.Where(x => x.IsChecked).ToList())
				{
					var connectionStringBuilder = new SqlConnectionStringBuilder()
					{
						DataSource = Datenbank.Server.Replace(".de", ".net"),
						InitialCatalog = UseMaster ? "MASTER" : Datenbank.DbName,
						IntegratedSecurity = true,
						ConnectTimeout = 10
					};

					// Uses the same host mapping as the connection strings, with integrated
					// Windows login.
					ServerConnection connection = new ServerConnection(Datenbank.Server.Replace(".de", ".net"))
					{
						LoginSecure = true
					};
					// Server messages go to SqlServerMessage, which writes the relevant ones to
					// the log during the run.
					connection.AddServerMessageHandler(SqlServerMessage);

					connection.ApplicationName = "Priletra.life";

					// Bound entry properties are changed through the dispatcher because this loop
					// runs on a background thread.
					Application.Current.Dispatcher.BeginInvoke(() =>
					{
						Datenbank.ExecuteStatus = ExecuteStates.Progress;
					});

					AddLogEntry("DATENBANK: " + Datenbank.DbName);
					AddLogEntry("STATUS: Verbindungsaufbau zur Datenbank '" + Datenbank.DbName + "'");
					try
					{
					    // A failed connection marks the entry DoneNok and moves on to the next
					    // database, so one unreachable server doesn't stop the rest.
					    connection.Connect();
					}
					catch (SqlServerManagementException ex)
					{
						AddLogEntry($"ERROR 1: Fehler bei der DB-Verbindung{Environment.NewLine}{ex.Message}");
						Application.Current.Dispatcher.BeginInvoke(() =>
						{
							Datenbank.ExecuteStatus = ExecuteStates.DoneNok;
							Datenbank.LogDetails += $"{DateTime.Now.ToString("hh:mm:ss")} - ERROR 1: Fehler bei der DB-Verbindung{Environment.NewLine}{ex.Message}";
						});
						continue;
					}
					catch (Exception ex)
					{
						AddLogEntry($"ERROR 1.1: Fehler bei der DB-Verbindung{Environment.NewLine}{ex.Message}");
						Application.Current.Dispatcher.BeginInvoke(() =>
						{
							Datenbank.ExecuteStatus = ExecuteStates.DoneNok;
							Datenbank.LogDetails += $"{DateTime.Now.ToString("hh:mm:ss")} - ERROR 1.1: Fehler bei der DB-Verbindung{Environment.NewLine}{ex.Message}";
						});
						continue;
					}

					db = new Priletra.sql.Server(connection).GetDatabase(Datenbank.DbName);
					// Declared outside the try so the general catch can report the batch that was
					// running when the error occurred.
					var ScriptStep = string.Empty;
					lock (MultiscriptSync)
					{
						try
						{
							AddLogEntry("STATUS: Scriptausführung...");
							// Counts every split segment, blank ones included, so result numbering
							// follows the position in the script. Example: "A", a blank segment,
							// then "B" gives B's tables the name "Abfrage 3".
							int QueryCount = 0;

							// Outside master mode all batches for one database share one
							// transaction, so they commit or roll back together.
							if (!UseMaster)
								connection.BeginTransaction();
							foreach (var step in scriptSteps)
							{
								QueryCount++;
								ScriptStep = step;
								if (string.IsNullOrEmpty(ScriptStep.Trim()) || ScriptStep.Trim() == Environment.NewLine)
									continue;
								// The {DBNAME} placeholder is replaced with the entry's database
								// name only in master mode; otherwise the batch is sent unchanged.
								var result = db.ExecuteWithResults(UseMaster ? step.Replace("{DBNAME}", Datenbank.DbName) : step);
								ReportExecutionResults(Datenbank, QueryCount, result);
							}

							if (!UseMaster)
								connection.CommitTransaction();
							AddLogEntry("STATUS: Script wurde erfolgreich ausgeführt");
							Application.Current.Dispatcher.BeginInvoke(() =>
							{
								Datenbank.ExecuteStatus = ExecuteStates.DoneOk;
								Datenbank.LogDetails += $"{DateTime.Now.ToString("hh:mm:ss")} - Script wurde erfolgreich ausgeführt";
							});
						}
						catch (FailedOperationException fe)
						{
							var CombinedError = string.Empty;
							AddLogEntry(fe.Message);
							CombinedError += fe.Message;
							if (fe.InnerException != null)
							{
								AddLogEntry("--" + fe.InnerException.Message);
								CombinedError += Environment.NewLine + "--" + fe.InnerException.Message;
								if (fe.InnerException.InnerException != null)
								{
									AddLogEntry("----" + fe.InnerException.InnerException.Message);
									CombinedError += Environment.NewLine + "----" + fe.InnerException.InnerException.Message;
								}
							}
							Application.Current.Dispatcher.BeginInvoke(() =>
							{
								Datenbank.ExecuteStatus = ExecuteStates.DoneNok;
								Datenbank.LogDetails += CombinedError;
							});
							if (!UseMaster)
								connection.RollBackTransaction();
						}
						catch (Exception Ex)
						{
							// Logs the failing batch text and the full exception text, including
							// its stack trace.
							AddLogEntry($"ERROR 103: Fehler bei der Ausführung des Datenbankscripts. Scriptabschnitt: {ScriptStep}{Environment.NewLine}{Ex.ToString()}");
							Application.Current.Dispatcher.BeginInvoke(() =>
							{
								Datenbank.ExecuteStatus = ExecuteStates.DoneNok;
								Datenbank.LogDetails += $"{DateTime.Now.ToString("hh:mm:ss")} - ERROR 103: Fehler bei der Ausführung des Datenbankscripts. Scriptabschnitt: {ScriptStep}{Environment.NewLine}{Ex.ToString()}";
							});
							if (!UseMaster)
								connection.RollBackTransaction();
						}
						finally
						{
							// Disconnects after success or failure alike, still inside the lock,
							// before the next database is taken.
							connection.Disconnect();
						}
					}
				}
				ExecuteEnded();
			}
			catch (TaskCanceledException)
			{
			}
		}

		private void ReportExecutionResults(CheckableDatenbankenViewModel Datenbank, int QueryCount, DataSet Result)
		{
			// Batches that return no tables add nothing, so Result stays null for a database whose
			// script only changes data.
			if (Result.Tables.Count > 0)
			{
				for (var i = 0; i < Result.Tables.Count; i++)
					Result.Tables[i].TableName = i == 0 ? $"Abfrage {QueryCount.ToString()}" : $"Abfrage {QueryCount.ToString()}.{i.ToString()}";
				Application.Current.Dispatcher.BeginInvoke(() =>
				{
					// The first result set becomes Result and later ones are merged into it by
					// table name on the UI thread.
					if (Datenbank.Result == null)
						Datenbank.Result = Result;
					else
						Datenbank.Result.Merge(Result);
					foreach (DataTable table in Result.Tables)
						Datenbank.Results.Add(new TableViewModel(table));
					Datenbank.Changed(nameof(CheckableDatenbankenViewModel.Results));
				});
			}
		}

		private void ExecuteEnded()
		{
			Application.Current.Dispatcher.BeginInvoke(() =>
			{
				if (ResultSummaryPageIsSelected)
					CreateResultsSummary();
			});
		}

		/// <summary>
		/// Only checked entries in the current view are summarised, so changing the filter between
		/// run and summary changes which databases appear.
		/// </summary>
		private void CreateResultsSummary()
		{
			SummaryPages.Clear();
			DataSet ds = new DataSet();
			foreach (var Datenbank in DatenbankenInView.Where(x => x.IsChecked).ToArray())
			{
				// A new column object is created for each table because one DataColumn can
				// belong to only one table; with several tables per database, a shared column's
				// second Add throws.
				if (Datenbank.Result != null)
				{
					foreach (DataTable table in Datenbank.Result.Tables)
					{
						// The Contains check keeps repeated summaries from adding the column twice
						// to the same stored tables.
						if (!table.Columns.Contains("DbName"))
						{
							var colDatenbankName = new DataColumn("DbName");
							table.Columns.Add(colDatenbankName);
							foreach (DataRow row in table.Rows)
								row[colDatenbankName] = Datenbank.DbName;
						}
					}
					// DataSet.Merge joins tables with the same name, so "Abfrage 1" from every
					// database becomes one table whose rows are told apart by DbName.
					ds.Merge(Datenbank.Result);
				}
			}

			foreach (DataTable dt in ds.Tables)
				SummaryPages.Add(new TableViewModel(dt));
			Changed(nameof(SummaryPages));
		}

		private void SqlServerMessage(object sender, ServerMessageEventArgs e)
		{
			// Logs only messages with a nonzero class and skips those with number 5701.
			if (e.Error.Class != 0 && e.Error.Number != 5701)
			{
				 AddLogEntry(e.Error.Message);
			}
		}

		private void SqlServerInfoMessage(object sender, SqlInfoMessageEventArgs e)
		{
			AddLogEntry(e.Message);
		}

		public class StufeLoad
		{
			public DateTime? Eintritt;
			public DateTime? Austritt;
			public DateTime? Ende;
			public int? Status;
			public bool Aktuell;
		}

		public class MassnahmeLoad
		{
			public IQueryable<StufeLoad> _Stufen;
			public List<StufeLoad> StufenList;
			/// <summary>
			/// Runs the query on first read and caches the list; later changes to _Stufen are
			/// ignored once cached, and a null query gives an empty list.
			/// </summary>
			public List<StufeLoad> Stufen
			{
				get
				{
					if (StufenList == null)
					{
						if (_Stufen != null)
							StufenList = _Stufen.ToList();
						else
							StufenList = new List<StufeLoad>();
					}
					return StufenList;
				}
				set => StufenList = value;
			}
		}

		public class TnLoad
		{
			public CheckableDatenbankenViewModel Datenbank { get; set; }
			public string Vorname { get; set; }
			public string Nachname { get; set; }
			public IEnumerable<MassnahmeLoad> _Massnahmen;
			public List<MassnahmeLoad> _MassnahmenList;
			/// <summary>
			/// Same lazy caching as Stufen: the sequence is read once and stored, and a null
			/// sequence gives an empty list.
			/// </summary>
			public List<MassnahmeLoad> Massnahmen
			{
				get
				{
					if (_MassnahmenList == null)
					{
						if (_Massnahmen != null)
							_MassnahmenList = _Massnahmen.ToList();
						else
							_MassnahmenList = new List<MassnahmeLoad>();
					}
					return _MassnahmenList;
				}
				set => _MassnahmenList = value;
			}
		}

		public class TnStatClass
		{
			public DateTime Datum { get; set; }
			public IEnumerable<TnLoad> Teilnehmer { get; set; }
			/// <summary>
			/// Enumerates Teilnehmer again on every read.
			/// </summary>
			public int TnCount => Teilnehmer.Count();
		}

		public IEnumerable<TnLoad> AktiveTn { get; set; }
		public IEnumerable<TnStatClass> TnStatistik { get; set; }
		/// <summary>
		/// "LIST" sets an empty participant list, "GRAPH" builds the statistic, and any other value
		/// leaves both properties unchanged.
		/// </summary>
		public void GetActiveTn(string parameter)
		{
			switch (parameter)
			{
				case "LIST":
					AktiveTn = new List<TnLoad>();
					Changed(nameof(AktiveTn));
					break;
				case "GRAPH":
					var MonthsInRange = new List<DateTime>();
					var MonthIterator = TnCountZeitraum.Von.Value;
					// TnCountZeitraum.Von must have a value. The do-while always adds the start
					// month, then steps a month while before Bis. Example: Von on 15 Jan and Bis
					// on 1 Mar give 15 Jan and 15 Feb.
					do
					{
						MonthsInRange.Add(MonthIterator);
						MonthIterator = MonthIterator.AddMonths(1);
					} while (MonthIterator < TnCountZeitraum.Bis);
					var BasisList = new Dictionary<DateTime, List<TnLoad>>();
					TnStatistik = BasisList.Select(a => new TnStatClass { Datum = a.Key, Teilnehmer = a.Value }).ToList();
					Changed(nameof(TnStatistik));
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Handles checked databases one after another, each in its own context with a save of its
		/// own, so databases finished earlier keep their changes if a later one fails.
		/// </summary>
		public async void StartFixPersonInfo()
		{
			var sDatabase = DatenbankenInView.Where(x => x.IsChecked==true);
			foreach (var Database in sDatabase.ToArray())
			{
				var connectionString = new SqlConnectionStringBuilder()
				{
					DataSource = Database.Server.Replace(".de", ".net"),
					InitialCatalog = Database.DbName,
					IntegratedSecurity = true,
					ConnectTimeout = 120
				}.ConnectionString;
				await using var qldb = ConnectionManager.NewDataContext("StartFixPersonInfo",connectionString.ToSecure());

				// Loads only records not marked deleted that lack an info object; participants
				// also count if only Zusatzinfos is missing.
				var oldTeilnehmer = await qldb.Teilnehmer.Include("Infos").Include("Zusatzinfos").Where(x => x.TechDaten.Geloescht == false && (x.Infos == null || x.Zusatzinfos == null)).ToArrayAsync();
				var oldMitarbeiter = await qldb.Mitarbeiter.Include("Infos").Where(x => x.TechDaten.Geloescht == false && x.Infos == null).ToArrayAsync();
				var oldMitglieder = await qldb.Mitglieder.Include("Infos").Where(x => x.TechDaten.Geloescht == false && x.Infos == null).ToArrayAsync();

				// OfType gives the three arrays the common element type PersonenBase so they can
				// be joined into one sequence.
				foreach (var personWithoutinfo in  oldTeilnehmer.OfType<PersonenBase>().Concat(oldMitarbeiter).Concat(oldMitglieder))
				{
					// Only participants carry Zusatzinfos; every person gets a new empty Infos
					// object when it has none.
					if (personWithoutinfo is Teilnehmer TrainingsTn && TrainingsTn.Zusatzinfos == null)
						TrainingsTn.Zusatzinfos = new TeilnehmerInfos();

					var Person = personWithoutinfo;
					if (Person.Infos == null)
						Person.Infos = new PersonenInfos();
				}
				await qldb.SaveChangesAsync();
			}
		}


		/// <summary>
		/// Single requires the source name to appear exactly once in the full list, not just in the
		/// filtered view. Targets that already hold a template whose V5ID equals the source ID are
		/// skipped, so repeated runs don't insert it twice.
		/// </summary>
		public async void DistributeSSATemplate()
		{
			var entwicklerDatabase = Datenbanken.Single(x => x.DbName == "KD11111-LIFE");
			var connectionString = GetSqlConnectionString(entwicklerDatabase);
			await using var entwicklerDb = ConnectionManager.NewDataContext("DistributeSSATemplate", connectionString.ToSecure());
			// Filtered includes load only non-deleted children, and AsSplitQuery sends a separate
			// SQL query for each included collection.
			var ssaProfileTemplate = await entwicklerDb.ProfilingVorlagen.Include(x => x.Kompetenzen.Where(k => k.TechDaten.Geloescht == false))
				.ThenInclude(x => x.Basiskompetenz)
				.Include(x => x.Kompetenzen.Where(k => k.TechDaten.Geloescht == false))
				.ThenInclude(x => x.Indikatoren.Where(k => k.TechDaten.Geloescht == false))
				.Include(x => x.Formulare.Where(k => k.TechDaten.Geloescht == false))
				.ThenInclude(x => x.Indikatoren)
				.Include(x => x.Punkte.Where(k => k.TechDaten.Geloescht == false))
				.AsSplitQuery()
				.Where(x => x.ID == 66)
				.SingleAsync();

			foreach (var Database in DatenbankenInView.Where(x => x.IsChecked).ToArray())
			{
				var connectionStringTarget = GetSqlConnectionString(Database);
				await using var targetDb = ConnectionManager.NewDataContext("DistributeSSATemplate", connectionStringTarget.ToSecure());
				if (!await targetDb.ProfilingVorlagen.AnyAsync(x => x.TechDaten.V5ID == ssaProfileTemplate.ID))
				{
					var Duplikat = await CloneTemplateForInsertAsync(ssaProfileTemplate, targetDb);
					Duplikat.TechDaten.V5ID = ssaProfileTemplate.ID;
					Duplikat.TechDaten.V5DbName = entwicklerDatabase.DbName;
					targetDb.ProfilingVorlagen.Add(Duplikat);
					// An existing template with this name is renamed and tagged in the same save
					// as the insert; SingleOrDefault throws if more than one has the name.
					var branchSSA = await targetDb.ProfilingVorlagen.Where(x => x.Bezeichnung == "QS: Standard-Stärken-/Schwächenanalyse").SingleOrDefaultAsync();
					if (branchSSA != null)
					{
						branchSSA.Bezeichnung = "Standard-Stärken-/Schwächenanalyse (bis 09/2023)";
						branchSSA.TechDaten.V5ID = 11;
						branchSSA.TechDaten.V5DbName = entwicklerDatabase.DbName;
					}
					await targetDb.SaveChangesAsync();
				}
			}

			// Shown only after every target is done; an exception from the clone ends the loop
			// before later databases and before this message.
			Raldero.Components.Dialogs.Msg.Show("Verteilung SSA", "Vorgang erfolgreich abgeschlossen", "Die gewählten Profile wurden erfolgreich verteilt.", MsgButtons.Ok, MsgIcons.Succes, MsgResult.None);
		}

		/// <summary>
		/// Builds a new object graph without keys so the target context inserts new rows. Base
		/// competencies are not copied but matched by name in the target, and form-indicator links
		/// are pointed at the new indicators through a map.
		/// </summary>
		private async Task<ProfilingVorlagen> CloneTemplateForInsertAsync(ProfilingVorlagen sProfil, QlDataContext targetdb)
		{
			// Loaded once per target: only non-deleted competencies whose MandantID is null can be
			// matched.
			var kompetenzenZiel = await targetdb.Kompetenzen.WhereNotDeleted().Where(x => x.MandantID == null).ToArrayAsync();
			var zProfil = new ProfilingVorlagen();
			// Copies every property except the key, the child collections and the mandant link;
			// children are rebuilt below so they belong to the new graph.
			sProfil.CopyProperties(zProfil,
				f => f.Name is not ("ID" or nameof(ProfilingVorlagen.Kompetenzen) or nameof(ProfilingVorlagen.Formulare)
					or nameof(ProfilingVorlagen.Punkte) or nameof(ProfilingVorlagen.Mandant) or nameof(ProfilingVorlagen.MandantID))
			);

			foreach (var sPunkte in sProfil.Punkte)
			{
				var zPunkte = new ProfilingVorlagenPunkte();
				zProfil.Punkte.Add(zPunkte);
				sPunkte.CopyProperties(zPunkte,
					f => f.Name is not (nameof(ProfilingVorlagenPunkte.ID) or nameof(ProfilingVorlagenPunkte.Vorlage)
						or nameof(ProfilingVorlagenPunkte.VorlageID))
				);
			}

			// Maps each source indicator to its copy so the form level, built afterwards, can link
			// to the new objects.
			var profileIndicatorMap = new Dictionary<ProfilingVorlagenIndikatoren, ProfilingVorlagenIndikatoren>();

			//Zweite Ebene:  Kompetenzen
			foreach (var sKomp in sProfil.Kompetenzen)
			{
				var zKomp = new ProfilingVorlagenKompetenzen();
				zProfil.Kompetenzen.Add(zKomp);
				sKomp.CopyProperties(zKomp,
					f => f.Name is not (nameof(ProfilingVorlagenKompetenzen.ID) or nameof(ProfilingVorlagenKompetenzen.Profilvorlage)
						or nameof(ProfilingVorlagenKompetenzen.ProfilvorlageID) or nameof(ProfilingVorlagenKompetenzen.Basiskompetenz)
						or nameof(ProfilingVorlagenKompetenzen.KompetenzID) or nameof(ProfilingVorlagenKompetenzen.Indikatoren))
				);

				// Matching is by name, ignoring case; the first match wins if the target holds
				// several with that name.
				var entsprechendeKompetenz = kompetenzenZiel.FirstOrDefault(x => string.Compare(x.Bezeichnung, sKomp.Basiskompetenz.Bezeichnung, StringComparison.OrdinalIgnoreCase) == 0);
				// Throws before anything is saved, so the target database is left unchanged for
				// this template.
				if (entsprechendeKompetenz == null)
					throw new ArgumentException($"Die Basiskompetenz \"{sKomp.Basiskompetenz.Bezeichnung}\" existiert nicht im Ziel-Datenbestand oder ist für den Zielmandanten nicht zugreifbar. Alle im Profil verwendeten Kompetenzen müssen dort bereits angelegt und für den Zielmandanten zugreifbar sein. Verglichen wird die Bezeichnung der Kompetenz.");
				zKomp.Basiskompetenz = entsprechendeKompetenz;
				zKomp.KompetenzID = entsprechendeKompetenz.ID;

				//Dritte Ebene: Indikatoren
				foreach (var sIndikator in sKomp.Indikatoren)
				{
					var zIndikator = new ProfilingVorlagenIndikatoren();
					profileIndicatorMap.Add(sIndikator, zIndikator);
					zKomp.Indikatoren.Add(zIndikator);
					sIndikator.CopyProperties(zIndikator,
						f => f.Name is not (nameof(ProfilingVorlagenIndikatoren.ID) or nameof(ProfilingVorlagenIndikatoren.Profilkompetenz)
							or nameof(ProfilingVorlagenIndikatoren.ProfilkompetenzID) or nameof(ProfilingVorlagenIndikatoren.ProfilingVorlagenFormulareIndikatoren))
					);
				}
			}

			//Zweite Ebene:  Formulare
			foreach (var sForm in sProfil.Formulare)
			{
				var zForm = new ProfilingVorlagenFormulare();
				zProfil.Formulare.Add(zForm);
				sForm.CopyProperties(zForm,
					f => f.Name is not (nameof(ProfilingVorlagenFormulare.ID) or nameof(ProfilingVorlagenFormulare.Profilvorlage)
						or nameof(ProfilingVorlagenFormulare.ProfilvorlageID) or nameof(ProfilingVorlagenFormulare.Indikatoren))
				);

				foreach (var sIndikator in sForm.Indikatoren)
				{
					var zIndikator = new ProfilingVorlagenFormulareIndikatoren();
					zForm.Indikatoren.Add(zIndikator);
					zIndikator.Formular = zForm;
					// Requires every form indicator to point at an indicator already copied under
					// a competency; otherwise the dictionary lookup throws.
					zIndikator.Indikator = profileIndicatorMap[sIndikator.Indikator];
				}
			}

			return zProfil;
		}

		/// <summary>
		/// Uses the same host mapping and integrated login as StartFixPersonInfo, with a 120-second
		/// connect timeout.
		/// </summary>
		private static string GetSqlConnectionString(CheckableDatenbankenViewModel database)
		{
			var connectionStringTarget = new SqlConnectionStringBuilder
			{
				DataSource = database.Server.Replace(".de", ".net"),
				InitialCatalog = database.DbName,
				IntegratedSecurity = true,
				ConnectTimeout = 120
			}.ConnectionString;
			return connectionStringTarget;
		}
		protected override bool ChangeTrackingEnabled => false;
	}
}
