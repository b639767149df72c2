using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Security;
using Log = Priletra.life.data.EntityClasses.Log;

namespace Priletra.life
{
    public class LogviewerPageViewModel : ViewModelBase
    {
        private PreselectedLogviewerData PreselectedData = null;

        private readonly IEnumerable<string> ProtectedDatabaseNames = new[]
        {
            "KD111112-LIFE"
        };



        public LogviewerPageViewModel()
        {
            this.Databases = new ObservableCollection<CheckableDatenbankenViewModel>();
            this.LogSessions = new ObservableCollection<LogViewerSessionModel>();
            this.Logs = new ObservableCollection<Log>();
        }


        public ObservableCollection<CheckableDatenbankenViewModel> Databases { get => GetValue<ObservableCollection<CheckableDatenbankenViewModel>>(); set => SetValue(value); }
        public CheckableDatenbankenViewModel SelectedDatabase { get => GetValue<CheckableDatenbankenViewModel>(); set => SetValue(value, LoadLogSessions); }
        public ObservableCollection<LogViewerSessionModel> LogSessions { get => GetValue<ObservableCollection<LogViewerSessionModel>>(); set => SetValue(value); }

        internal int[] LastSelectedSessions;

        /// <summary>
        /// Captures the IDs before a reload clears LogSessions, so LoadLogSessions can reselect the
        /// same sessions afterwards. Stays null when nothing is selected.
        /// </summary>
        internal void StoreLastSelectedSessions() => this.LastSelectedSessions = this.SelectedLogSessions?.OfType<LogViewerSessionModel>()?.Select(s => s.ID)?.ToArray();


        private List<object> _SelectedLogSessions = new List<object>();
        /// <summary>
        /// Assigning a new list, not changing the existing one, is what starts LoadLog.
        /// </summary>
        public List<object> SelectedLogSessions { get => this._SelectedLogSessions; set => SetProperty(ref this._SelectedLogSessions, value, nameof(SelectedLogSessions), new System.Action(LoadLog)); }
        public ObservableCollection<Log> Logs { get => GetValue<ObservableCollection<Log>>(); set => SetValue(value); }

        public Log SelectedLog { get => GetValue<Log>(); set => SetValue(value); }

        /// <summary>
        /// Must run before InitializeDatabases so the preselection is applied.
        /// </summary>
        public void Initialize(PreselectedLogviewerData PreselectedData = null)
        {
            this.PreselectedData = PreselectedData;
        }

        /// <summary>
        /// async void: exceptions are not returned to the caller, and the busy state is not cleared
        /// if the query fails.
        /// </summary>
        public async void InitializeDatabases()
        {
            this.Databases.Clear();

            await using (var db = ConnectionManager.NewDataContext("InitializeDatabases", (SecureString)null))
            {
                // Only rows not deleted and with status 1 are listed; names in
                // ProtectedDatabaseNames show up only for global administrators.
                var Databases = await db.PriletraVerträgeDatenbanken
                    .Where(x => x.TechDaten.Geloescht == false && x.Status == 1 && (MainModule.ActUser.IsGlobalAdmin || !ProtectedDatabaseNames.Contains(x.DbName)))
                    .OrderBy(x => x.DbName)
                    .Select(x => new CheckableDatenbankenViewModel
                    {
                        Title = x.Bezeichnung,
                        DbName = x.DbName,
                        Server = x.Server,
                        CN = x.ConnectionString,
                        Einrichtungszustand = (PriletraDbEinrichtungszustände)x.Einrichtungszustand,
                        IstQL5 = x.IstQL5,
                        IstQL6 = x.IstQL6,
                    })
                    .ToArrayAsync();

                foreach (var database in Databases)
                {
                    this.Databases.Add(database);
                }
            }
            // With no preselection the busy indicator is cleared here; with one, setting
            // SelectedDatabase starts LoadLogSessions, which clears it after the sessions load, so
            // both branches end not busy.
            if (PreselectedData != null)
            {
                // SingleOrDefault yields null when the preselected name is missing, which leaves
                // the session list empty; two databases with the same name would throw.
                this.SelectedDatabase = this.Databases.Where(d => d.DbName == this.PreselectedData.DatabaseName).SingleOrDefault();
            }
            else
            {
                this.ClearBusy();
            }
        }

        public async void LoadLogSessions()
        {
            this.SetBusy("Sessions werden abgerufen...");
            this.LogSessions.Clear();
            if (this.SelectedDatabase != null)
            {
                string ApName = PreselectedData?.ApName;

                // Each load opens its own context on the selected database's connection string and
                // disposes it even when the query fails.
                var db = ConnectionManager.NewDataContext("LoadLogSessions", this.SelectedDatabase.CN);
                try
                {
                    // A null ApName keeps every session; otherwise the match is a case-insensitive
                    // substring of the workstation name. Newest 1000 by ID only, so older sessions
                    // are never listed.
                    foreach (Sessions s in (
                        await db.Sessions
                        .Where(x => ApName == null ? true : x.Name.ToLower().Contains(ApName.ToLower()))
                        .OrderByDescending(x => x.ID)
                        .Take(1000)
                        .ToArrayAsync()))
                    {
                        this.LogSessions.Add(s.As<LogViewerSessionModel, Sessions>());
                    }
                }
                finally
                {
                    if (db != null) await db.DisposeAsync();
                }
            }
            // Restores the previous selection only for sessions still among the 1000 loaded;
            // setting SelectedLogSessions triggers LoadLog, so the logs reload after every session
            // refresh.
            if (this.LastSelectedSessions != null && this.LastSelectedSessions.Any())
            {
                this.SelectedLogSessions = this.LogSessions.Where(s => this.LastSelectedSessions.Contains(s.ID)).Select(s => (object)s).ToList();
            }
            this.ClearBusy();
        }

        public async void LoadLog()
        {
            this.SetBusy("Logs werden abgerufen...");
            this.Logs.Clear();
            if (this.SelectedLogSessions != null)
            {
                // Non-session objects in the selection are ignored; an empty result skips the
                // query and leaves Logs empty.
                int[] SelectedSessions = this.SelectedLogSessions.OfType<LogViewerSessionModel>().Select(s => s.ID).ToArray();

                if (SelectedSessions.Any())
                {
                    var db = ConnectionManager.NewDataContext("LoadLog", this.SelectedDatabase.CN);
                    try
                    {
                        // Log rows without a session ID never match. All entries of the chosen
                        // sessions load with no limit, newest first by ID.
                        foreach (var l in (
                            await db.Log
                            .Where(x => (x.SessionID.HasValue ?
                            SelectedSessions.Contains(x.SessionID.Value) : false))
                            .OrderByDescending(x => x.ID)
                            .ToArrayAsync()))
                        {
                            this.Logs.Add(l);
                        }
                    }
                    finally
                    {
                        if (db != null) await db.DisposeAsync();
                    }
                }
            }
            this.ClearBusy();
        }

        protected override bool ChangeTrackingEnabled => false;


    }

    public class LogViewerSessionModel : Sessions
    {



        public LogViewerSessionModel()
        {

        }
    }

    public class PreselectedLogviewerData
    {
        public string DatabaseName;
        public string ApName;
        public PreselectedLogviewerData(string DatabaseName, string ApName)
        { 
            this.DatabaseName = DatabaseName;
            this.ApName = ApName;
        }
    }
}
