/*
 * Wraps a stored send order and its positions as two bindable view models whose property setters
 * write straight through to the underlying entity and then raise Changed. SendelisteViewModel
 * holds the order and an observable collection of SendJobViewModel, each wrapping one position and
 * holding a reference to that parent. When a job's State is set, it calls back into its parent,
 * which re-announces Status and HasJobs. The parent computes Status from its jobs' states, so the
 * whole list's status follows from the individual jobs. Adding or removing jobs triggers the same
 * re-announcement.
 */
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawConnect;
using Priletra.life.Resources;
using Priletra.life.Sende;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;



namespace Priletra.life
{
    public class SendelisteViewModel : ViewModelBase
    {

        private readonly Sendeaufträge _DbEntry;
        public SendelisteViewModel(Sendeaufträge DbEntry)
        {
            this._DbEntry = DbEntry;
            // Hooking CollectionChanged here makes adding, removing or replacing jobs re-raise
            // Status and HasJobs, since both are computed from the collection rather than stored.
            this.SendJobs.CollectionChanged += OnSendJobsChanged;
        }
        public Sendeaufträge DbEntry
        {
            get { return _DbEntry; }
        }

        private readonly ObservableCollection<SendJobViewModel> _SendJobs = new ObservableCollection<SendJobViewModel>();
        public ObservableCollection<SendJobViewModel> SendJobs
        {
            get { return _SendJobs; }
        }
        private void OnSendJobsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateStatusProperties();
        }
        internal void JobStateChanged(SendJobViewModel Job)
        {
            UpdateStatusProperties();
        }
        private void UpdateStatusProperties()
        {
            Changed(nameof(Status));
            Changed(nameof(HasJobs));
        }

        private SendJobViewModel _SelectedSendJob;
        public SendJobViewModel SelectedSendJob
        {
            get { return _SelectedSendJob; }
            set
            {
                _SelectedSendJob = value;
                Changed(nameof(SelectedSendJob));
            }
        }
        private List<object> _SelectedSendJobs = new List<object>();
        /// <summary>
        /// Replacing the list raises a change notification; adding to or removing from the existing
        /// list does not.
        /// </summary>
        public List<object> SelectedSendJobs
        {
            get { return _SelectedSendJobs; }
            set { _SelectedSendJobs = value; Changed(nameof(SelectedSendJobs)); }
        }

        public string JobName
        {
            get { return DbEntry.Bezeichnung; }
            set { DbEntry.Bezeichnung = value; Changed(nameof(JobName)); }
        }
        public Nullable<DateTime> StartTime
        {
            get { return DbEntry.GestartetZeit; }
            set { DbEntry.GestartetZeit = value; Changed(nameof(StartTime)); }
        }
        public Nullable<DateTime> EndTime
        {
            get { return DbEntry.BeendetZeit; }
            set { DbEntry.BeendetZeit = value; Changed(nameof(EndTime)); }
        }

        public bool HasJobs
        {
            get { return SendJobs.Any(); }
        }


        /// <summary>
        /// Unlike the job-level TechDaten, this setter raises no change notification.
        /// </summary>
        public TechDatenType TechDaten
        {
            get { return DbEntry.TechDaten; }
            set { this.DbEntry.TechDaten = value; }
        }

        private SendStates _Status;
        /// <summary>
        /// The setter's value is returned only while the list has no jobs; once jobs exist, Status
        /// is derived from them.
        /// </summary>
        public SendStates Status
        {
            set
            {
                _Status = value;
                this.Changed(nameof(Status));
            }
            get
            {
                // Rules in order: a uniform state across all jobs wins, then any Processing job,
                // and any other mix counts as ProcessedWithError. For example, one Processed and
                // one Canceled job give ProcessedWithError, while Processed plus Processing give
                // Processing.
                if (!SendJobs.Any()) return _Status;
                if (SendJobs.All(x => x.State == SendStates.Unprocessed)) return SendStates.Unprocessed;
                if (SendJobs.All(x => x.State == SendStates.Processed)) return SendStates.Processed;
                if (SendJobs.All(x => x.State == SendStates.ProcessedWithError)) return SendStates.ProcessedWithError;
                if (SendJobs.All(x => x.State == SendStates.Canceled)) return SendStates.Canceled;
                if (SendJobs.Any(x => x.State == SendStates.Processing)) return SendStates.Processing;
                return SendStates.ProcessedWithError;
            }
        }
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
    public class SendJobViewModel : ViewModelBase
    {
        private readonly SendeaufträgePositionen _DbEntry;
        private readonly SendelisteViewModel _ParentView;
        /// <summary>
        /// The constructor does not add the job to the parent's SendJobs. ParentView must be set,
        /// because the State setter calls into it.
        /// </summary>
        public SendJobViewModel(SendeaufträgePositionen DbEntry, SendelisteViewModel ParentView)
        {
            this._DbEntry = DbEntry;
            _ParentView = ParentView;
        }
        public SendeaufträgePositionen DbEntry
        {
            get { return _DbEntry; }
        }
        public string Receiver
        {
            get { return this._DbEntry.Empfängername; }
            set { this._DbEntry.Empfängername = value; Changed(nameof(Receiver)); }
        }
        public string ReceiverAddress 
        { get { 
                return this._DbEntry.Empfängeradresse; 
            } 
            set { this._DbEntry.Empfängeradresse = value; Changed(nameof(ReceiverAddress)); }
        }
        public SendModes SendeMode
        {
            // The column holds the mode's number as text; an empty one is read as Mail.
            get { return int.TryParse(DbEntry.Sendemodus, out int Modus) ? (SendModes)Modus : SendModes.Mail; }
            // Stores the enum's numeric value as text, which the getter parses back.
            set { DbEntry.Sendemodus = ((int)value).ToString(); Changed(nameof(SendeMode)); }
        }
        public SendStates State
        {
            get { return (SendStates)DbEntry.Übermittlungsstatus; }
            set
            {
                DbEntry.Übermittlungsstatus = (int)value;
                Changed(nameof(State));
                // Notifies the parent after the entity holds the new value, so its recomputed
                // Status already sees this job's new state.
                _ParentView.JobStateChanged(this);
            }
        }
        public string Subject
        {
            get { return this._DbEntry.Betreff; }
            set { this._DbEntry.Betreff = value; Changed(nameof(Subject)); }
        }
        public string Body
        {
            // Text holds the body followed, optionally, by the marker and a comma-separated list
            // of attachment ids. The body is the part before the marker. The setter stores the
            // value as the whole Text, so the attachment part survives only if the value itself
            // contains it.
            get { return this._DbEntry.Text.Split(new[] { "##ATTACHEMENTS##" }, StringSplitOptions.RemoveEmptyEntries)[0]; }
            set { this._DbEntry.Text = value; Changed(nameof(Body)); }
        }
        public bool HasAttachements
        {
            // Parses Text on every call; true when a part follows the marker.
            get { return this.AttachementIds != null; }
        }
        public int[] AttachementIds
        {
            get
            {
                // For "Hello##ATTACHEMENTS##3,7", the split gives ["Hello", "3,7"], so the result
                // is [3, 7]. Without a second part, the result is null.
                var s = this._DbEntry.Text.Split(new[] { "##ATTACHEMENTS##" }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length > 1)
                {
                    string? attachids = s[1];
                    var Ids = new int[attachids.Split(',').Length];
                    int i = 0;
                    foreach (var id in attachids.Split(','))
                    {
                        // Convert.ToInt32 throws a FormatException for any id that is not a whole
                        // number, for example an empty entry from "3,,7".
                        Ids[i] = Convert.ToInt32(id);
                        i++;
                    }
                    return Ids;
                }
                else
                {
                    return null;
                }
            }
        }
        private Exception _SendException;
        public Exception SendException
        {
            get { return _SendException; }
            // Only the message is written to the entity, through SendExceptionText into
            // Fehlertext. The Exception object itself lives only in this view model, and setting
            // null clears the stored text.
            set
            {
                _SendException = value;
                Changed(nameof(SendException));
                if (_SendException != null)
                {
                    this.SendExceptionText = _SendException.Message;
                }
                else
                {
                    this.SendExceptionText = null;
                }
            }
        }
        public string SendExceptionText
        {
            get { return this._DbEntry.Fehlertext; }
            set { this._DbEntry.Fehlertext = value; Changed(nameof(SendExceptionText)); }
        }
        public TechDatenType TechDaten
        {
            get { return DbEntry.TechDaten; }
            set { this.DbEntry.TechDaten = value; Changed(nameof(TechDaten)); }
        }
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
