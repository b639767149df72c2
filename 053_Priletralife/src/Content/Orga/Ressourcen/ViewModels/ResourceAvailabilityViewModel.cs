/*
 * Wraps one availability entity for data binding. Each property reads from and writes to the
 * wrapped entity and raises a change notification by name. Edits to mode, period, period bounds,
 * remarks or count go through SetEditStatus, which marks a still untouched entry as Modified and
 * server-new. When no entity is set, the getters fall back to null or to fixed defaults (Lock,
 * None, New). WriteValues copies the current values onto another entity instance, assigning each
 * field only when it differs, except TechDaten.
 */
using System;
using System.Windows;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Priletra.emaw.Core;
using Priletra.connect.core;
using Priletra.life.Content.Orga.Ressourcen.Managers;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.RichEdit;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Basis.UI;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Components.UI;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    public class ResourceAvailabilityViewModel : ViewModelBase
    {
        /// <summary>
        /// The wrapped entity. The properties below hold no state of their own, so anything bound
        /// here changes this entity directly.
        /// </summary>
        private RessourcenVerfügbarkeiten _DbEntry;
        private bool _EditIsEnabled = true;

        /// <summary>
        /// Leaves DbEntry null. The guarded getters then return their fallbacks, but Id and the
        /// setters without a null check need DbEntry assigned first.
        /// </summary>
        public ResourceAvailabilityViewModel()
        {
        }

        public ResourceAvailabilityViewModel(RessourcenVerfügbarkeiten DbEntry)
        {
            this.DbEntry = DbEntry;
        }

        public RessourcenVerfügbarkeiten DbEntry
        {
            get { return _DbEntry; }
            // Raises no change notification, so swapping the entity does not refresh existing
            // bindings.
            set { _DbEntry = value; }
        }

        public bool EditIsEnabled
        {
            get { return _EditIsEnabled; }
            set { _EditIsEnabled = value; Changed("EditIsEnabled"); }
        }

        public int Id
        {
            get { return DbEntry.ID; ; }
            set { DbEntry.ID = value;  Changed("Id"); }
        }

        public int? RessourceID
        {
            get { return DbEntry?.RessourceID; }
            set { if (DbEntry != null) DbEntry.RessourceID = value; Changed("RessourceID"); }
        }

        public ResourceAvailabilityMode Modus
        {
            // The entity stores the mode as an int, which is cast back to the enum here; with no
            // entity the mode reads as Lock.
            get { return DbEntry == null ? ResourceAvailabilityMode.Lock : (ResourceAvailabilityMode)DbEntry.Modus; }
            // Without an entity the value is discarded, yet Changed still fires.
            set { if (DbEntry != null) { DbEntry.Modus = (int)value; SetEditStatus(); };  Changed("Modus"); }
        }

        public ZeitraumType Zeitraum
        {
            get { return DbEntry == null ? null : DbEntry.Zeitraum; }
            set { if (DbEntry != null) { DbEntry.Zeitraum = value;  SetEditStatus(); }; Changed("Zeitraum"); }
        }

        public DateTime? ZeitraumVon
        {
            // Reads through Zeitraum. The setter changes the existing Zeitraum object in place, so
            // it needs both DbEntry and Zeitraum to be non-null.
            get { return DbEntry?.Zeitraum.Von; }
            set { DbEntry.Zeitraum.Von = value;  SetEditStatus();  Changed("ZeitraumVon"); }
        }

        public DateTime? ZeitraumBis
        {
            get { return DbEntry?.Zeitraum.Bis; }
            set { DbEntry.Zeitraum.Bis = value;  SetEditStatus();  Changed("ZeitraumBis"); }
        }

        public string Bemerkungen
        {
            get { return DbEntry?.Bemerkungen; }
            set { if (DbEntry != null) { DbEntry.Bemerkungen = value; SetEditStatus(); }; Changed("Bemerkungen"); }
        }

        public int? Anzahl
        {
            get { return DbEntry?.Anzahl; }
            set { if (DbEntry != null) { DbEntry.Anzahl = value; SetEditStatus(); }; Changed("Anzahl"); }
        }

        public ResourceAvailabilityState Status
        {
            get { return DbEntry == null ? ResourceAvailabilityState.None : (ResourceAvailabilityState)DbEntry.Status; }
            // Stamps StatusZeit with local time on every assignment, including the one made by
            // SetEditStatus.
            set { DbEntry.Status = (int)value;  DbEntry.StatusZeit = DateTime.Now; Changed("Status"); }
        }

        public ResourceServerState ServerStatus
        {
            get { return DbEntry == null ? ResourceServerState.New : (ResourceServerState)DbEntry.ServerStatus; }
            set { DbEntry.ServerStatus = (int)value; Changed("ServerStatus"); }
        }

        public ResourceStatusState StatusState
        {
            get { return DbEntry == null ? ResourceStatusState.None : (ResourceStatusState)DbEntry.StatusState; }
            set { DbEntry.StatusState = (int)value; Changed("StatusState"); }
        }

        public DateTime? ServerStatusZeit
        {
            get { return DbEntry?.ServerStatusZeit; }
            set { DbEntry.ServerStatusZeit = value;  Changed("ServerStatusZeit"); }
        }

        private void SetEditStatus()
        {
            // Only the first edit of an untouched entry changes its state. Example: Status None
            // plus a new Anzahl gives Status Modified and ServerStatus New; a second edit finds
            // Modified and leaves both alone. Entries created by ResourceEditViewModel start as
            // NotApproved, so edits never change their status here.
            if (Status == ResourceAvailabilityState.None)
            {
                Status = ResourceAvailabilityState.Modified;
                ServerStatus = ResourceServerState.New;
            }
        }

        public TechDatenType TechDaten
        {
            get { return DbEntry?.TechDaten; }
        }

        /// <summary>
        /// Enum properties are cast to int before comparing. Object.Equals on a boxed enum and a
        /// boxed int is always false, so without the cast every enum field would count as changed.
        /// </summary>
        public void WriteValues(RessourcenVerfügbarkeiten dbItem)
        {
            if (!Object.Equals(this.Id, dbItem.ID)) dbItem.ID = this.Id;
            if (!Object.Equals(this.RessourceID, dbItem.RessourceID)) dbItem.RessourceID = this.RessourceID;
            if (!Object.Equals((int)this.Modus, dbItem.Modus)) dbItem.Modus = (int)this.Modus;
            // Assigns a new ZeitraumType built from this view model's period rather than the same
            // instance.
            if (!Object.Equals(this.Zeitraum, dbItem.Zeitraum)) dbItem.Zeitraum = new ZeitraumType(this.Zeitraum);
            if (!Object.Equals(this.Anzahl, dbItem.Anzahl)) dbItem.Anzahl = this.Anzahl;
            if (!Object.Equals((int)this.Status, dbItem.Status)) dbItem.Status = (int)this.Status;
            if (!Object.Equals((int)this.ServerStatus, dbItem.ServerStatus)) dbItem.ServerStatus = (int)this.ServerStatus;
            if (!Object.Equals((int)this.StatusState, dbItem.StatusState)) dbItem.StatusState = (int)this.StatusState;
            if (!Object.Equals(this.ServerStatusZeit, dbItem.ServerStatusZeit)) dbItem.ServerStatusZeit = this.ServerStatusZeit;
            if (!Object.Equals(this.Bemerkungen, dbItem.Bemerkungen)) dbItem.Bemerkungen = this.Bemerkungen;
            // Assigned without comparison, so dbItem ends up holding the same TechDaten object as
            // DbEntry.
            dbItem.TechDaten = TechDaten;
        }

        private void ApplyWorkingState()
        {
            StatusState = ResourceStatusState.None;
            ServerStatus = ResourceServerState.Modified;
        }
        protected override bool ChangeTrackingEnabled => false;
    }
}
