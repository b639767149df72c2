/*
 * Lists the participants of one order whose MAE amount differs from a target value, filtered by a
 * chosen set of participation statuses. Setting Status starts an asynchronous query that loads the
 * name and MAE amount of matching, non-deleted participations. A result that arrives after Status
 * has changed again is dropped. The Mae comparison is applied when Teilnehmer is read, so changing
 * Mae re-filters the loaded rows without another query.
 */
using DevExpress.Spreadsheet;
using DevExpress.Xpf.Bars;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Miscellaneous;
using System;
using System.Collections.Generic;
using System.Linq;

using Raldero.Types.Enums;
using System.Windows.Threading;
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class MaeEditViewModel : ViewModelBase
    {
        public Dispatcher _Dispatcher;

        /// <summary>
        /// The status field is set directly to the first entry, so construction triggers no load;
        /// rows appear only once Status is assigned.
        /// </summary>
        public MaeEditViewModel(decimal Mae, int AuftragId)
        {
            _Status = StatusList.First();
            this.Mae = Mae;
            AuftragID = AuftragId;
        }
        public int? AuftragID;

        /// <summary>
        /// Each entry maps a label to the status values included in the query; ShowWarning is false
        /// only for the first entry.
        /// </summary>
        public IEnumerable<StatusObject> StatusList { get; set; } = new StatusObject[]
        {
            new StatusObject
            {
                Bezeichnung = "Wartet", Status = new[]{  Teilnahmestatus.Wartet }, ShowWarning = false
            },
            new StatusObject
            {
                Bezeichnung = "Aktiv", Status = new[]{  Teilnahmestatus.Aktiv }
            },
            new StatusObject
            {
                Bezeichnung = "Aktiv & wartet", Status = new[]{  Teilnahmestatus.Wartet, Teilnahmestatus.Aktiv }
            },
            new StatusObject
            {
                Bezeichnung = "Alle außer inaktiv", Status = new[]{  Teilnahmestatus.Wartet, Teilnahmestatus.Aktiv, Teilnahmestatus.Abgebrochen, Teilnahmestatus.Beendet }
            },
            new StatusObject
            {
                Bezeichnung = "Alle", Status = new[]{  Teilnahmestatus.Wartet, Teilnahmestatus.Aktiv, Teilnahmestatus.Abgebrochen, Teilnahmestatus.Beendet, Teilnahmestatus.Inaktiv }
            }
        };
        StatusObject _Status;

        /// <summary>
        /// Sets and gets the Status property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public StatusObject Status
        {
            get
            {
                return _Status;
            }
            // Every assignment reloads, even when the same entry is set again.
            set
            {
                _Status = value;
                Changed(() => Status);
                OnStatusChanged();
            }
        }

        private void OnStatusChanged()
        {
            LoadTn();
        }

        decimal _Mae;
        /// <summary>
        /// Only re-raises Teilnehmer and IsEmpty, because the Mae filter runs in the Teilnehmer
        /// getter on the rows already loaded.
        /// </summary>
        public decimal Mae
        {
            get
            {
                return _Mae;
            }
            set
            {
                _Mae = value;
                Changed(() => Mae);
                Changed(() => Teilnehmer);
                Changed(() => IsEmpty);
            }
        }

        /// <summary>
        /// Queries through its own data context and projects only the name and MAE amount. The enum
        /// statuses are converted to ints so the Contains filter can be translated into the query.
        /// </summary>
        private async void LoadTn()
        {
            _LastLoadedStatus = Status;
            var loadStatus = Status;
            using var db = new QlDataContext();
            var status = _LastLoadedStatus.Status.Select(x => (int)x).ToArray();
            var tn = (await db.TeilnehmerMaßnahmedaten
                .AsNoTracking()
                .Where(x => x.Teilnahmeverlauf.AuftragID == AuftragID
                && x.Teilnahmeverlauf.TechDaten.Geloescht == false
                && status.Contains(x.Teilnahmeverlauf.Status))
                .Select(x => new { x.Teilnahmeverlauf.Teilnehmer.Name, x.AghBetragMAE })
                .ToArrayAsync())
                .Select(x => new MaeTn
                {
                    _Name = x.Name,
                    Mae = x.AghBetragMAE,
                });

            // Status is compared by reference. If another entry was chosen while this query ran,
            // its results are dropped, so an older load cannot replace newer data.
            if (!ReferenceEquals(loadStatus, Status))
                return;

            // The field is written directly and the notifications are raised by hand.
            _Teilnehmer = tn;
            Changed(nameof(Teilnehmer));
            Changed(nameof(IsEmpty));
        }

        IEnumerable<MaeTn> _Teilnehmer = Array.Empty<MaeTn>();
        public IEnumerable<MaeTn> Teilnehmer
        {
            get
            {
                // Keeps rows with no MAE amount or with one that differs from Mae; with Mae 100,
                // rows of null, 100 and 80 leave null and 80.
                return _Teilnehmer.Where(x => !x.Mae.HasValue || x.Mae.Value != Mae).ToArray();
            }
            set
            {
                _Teilnehmer = value;
                Changed(() => Teilnehmer);
                Changed(() => IsEmpty);
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Runs the Teilnehmer filter again, so it follows changes to Mae.
                return !Teilnehmer.Any();
            }
        }

        public class StatusObject
        {
            public string? Bezeichnung { get; set; }
            public IEnumerable<Teilnahmestatus> Status { get; set; }
            public bool ShowWarning { get; set; } = true;
        }

        /// <summary>
        /// Name shows the participant's name as last name, then first name.
        /// </summary>
        public class MaeTn
        {
            public NameType _Name = default!;
            public string Name => _Name.ToString(NameType.NameFormat.NachnameVorname);
            public decimal? Mae { get; set; }

        }

        #region Override
        protected override bool ChangeTrackingEnabled => false;
        /// <summary>
        /// Status used by the most recent LoadTn call.
        /// </summary>
        StatusObject _LastLoadedStatus = default!;
        #endregion
    }
}
