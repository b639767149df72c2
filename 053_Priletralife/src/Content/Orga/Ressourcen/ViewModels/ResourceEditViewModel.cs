/*
 * Backs the edit view for one resource and its list of availability entries. The resource's
 * default availability mode drives the rest. The labels switch between blocking and release
 * wording, and every entry is set to the opposite mode: an Allowed default gives Lock entries, any
 * other default gives Allowed entries. This happens at construction and whenever the default
 * changes. Adding creates a pre-filled entry and selects it. Deleting asks for confirmation, flags
 * an already stored row as deleted in the database, then removes the entry from the list.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Priletra.emaw.Core;
using Priletra.connect.core;
using Priletra.life.Content.Orga.Ressourcen.Managers;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Themes;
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
    public class ResourceEditViewModel : ViewModelBase
    {
        public ResourceEditViewModel(ResourceViewModel entry)
        {
            this.Data = entry;
            AddAvailabilityCommand = new RelayCommand("AddAvailabilityCommand", AddAvailabilityCommandExecuted, AddAvailabilityCommandCanExecute);
            DeleteAvailabilityCommand = new RelayCommand<ResourceAvailabilityViewModel>("DeleteAvailabilityCommand", DeleteAvailabilityCommandExecuted, DeleteAvailabilityCommandCanExecute);
            // Runs once here so that entries loaded with the resource match the current default
            // before the view shows them.
            OnDefaultAvailabilityModeChanged();
        }

        public ResourceViewModel Data { get; }

        /// <summary>
        /// Both texts follow the entries' mode: Allowed as default gives the blocking wording, any
        /// other mode the release wording.
        /// </summary>
        public string AvailabilityDisplayText => DefaultAvailabilityMode == ResourceAvailabilityMode.Allowed ? "Sperrzeitraum" : "Freigabezeitraum";
        public string AvailabilityLabelText => DefaultAvailabilityMode == ResourceAvailabilityMode.Allowed ? "Sperrzeiträume:" : "Freigabezeiträume:";
        /// <summary>
        /// Example: with default Allowed this reads "Sperrzeitraum hinzufügen".
        /// </summary>
        public string AddAvailabilityDisplayText => AvailabilityDisplayText + " hinzufügen";
        public string DeleteAvailabilityDisplayText => AvailabilityDisplayText + " löschen";

        public ResourceAvailabilityMode DefaultAvailabilityMode
        {
            get => Data.VerfügbarkeitsmodusStandard;
            set
            {
                Data.VerfügbarkeitsmodusStandard = value;
                // All dependent texts are computed from the mode, so each one must be raised;
                // otherwise the labels would keep the old wording.
                RaisePropertiesChanged("DefaultAvailabilityMode", "AvailabilityDisplayText", "AvailabilityLabelText", "AddAvailabilityDisplayText", "DeleteAvailabilityDisplayText");
                OnDefaultAvailabilityModeChanged();
            }
        }

        private void OnDefaultAvailabilityModeChanged()
        {
            foreach (var entry in Data.Availabilities)
            {
                // Each assignment goes through the entry's Modus setter, which calls
                // SetEditStatus. An entry still in Status None therefore becomes Modified with
                // ServerStatus New, and this also applies on the constructor's call.
                entry.Modus = DefaultAvailabilityMode == ResourceAvailabilityMode.Allowed ? ResourceAvailabilityMode.Lock : ResourceAvailabilityMode.Allowed;
            }
        }

        public ResourceAvailabilityViewModel SelectedAvailability
        {
            get { return GetValue<ResourceAvailabilityViewModel>("SelectedAvailability"); }
            set { SetValue(value, "SelectedAvailability"); }
        }

        #region Commands

        public RelayCommand AddAvailabilityCommand { get; }
        private bool AddAvailabilityCommandCanExecute()
        {
            return true;
        }
        private void AddAvailabilityCommandExecuted()
        {
            AddAvailability();
        }

        public RelayCommand<ResourceAvailabilityViewModel> DeleteAvailabilityCommand { get; }
        private bool DeleteAvailabilityCommandCanExecute(ResourceAvailabilityViewModel relatedField)
        {
            return true;
        }
        private void DeleteAvailabilityCommandExecuted(ResourceAvailabilityViewModel relatedField)
        {
            DeleteAvailability(relatedField);
        }

        #endregion

        /// <summary>
        /// A null list counts as empty, so the add button stays visible; once any entry exists it
        /// collapses.
        /// </summary>
        public Visibility AddAvailabilityVisibility => Data.Availabilities?.Any() == true ? Visibility.Collapsed : Visibility.Visible;

        public void AddAvailability()
        {
            // ID is left unassigned here; DeleteAvailability treats an Id of 0 as not yet stored.
            // Status NotApproved keeps later edits from changing the status through SetEditStatus.
            SelectedAvailability = new ResourceAvailabilityViewModel(new RessourcenVerfügbarkeiten()
            {
                RessourceID = Data.Id,
                Modus = DefaultAvailabilityMode == ResourceAvailabilityMode.Allowed ? (int)ResourceAvailabilityMode.Lock : (int)ResourceAvailabilityMode.Allowed,
                Anzahl = Data.AnzahlStandard,
                ServerStatus = (int)ResourceServerState.New,
                Status = (int)ResourceAvailabilityState.NotApproved,
                StatusState = (int)ResourceStatusState.None,
                StatusZeit = DateTime.Now
            });
            // The new entry is both selected and appended, so the list view shows it highlighted
            // at once.
            Data.Availabilities.Add(SelectedAvailability);
            // Raised by hand because the visibility is computed from the list and has no setter.
            RaisePropertyChanged("AddAvailabilityVisibility");
        }

        /// <summary>
        /// This is async void, so callers cannot await it. The entry is removed from the list only
        /// after the database save has finished.
        /// </summary>
        public async void DeleteAvailability(ResourceAvailabilityViewModel Entry)
        {
            if (Msg.Show("Verfügbarkeit löschen", "Verfügbarkeit löschen", "Wollen Sie wirklich die markierte Verfügbarkeit löschen?",
               MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                // Wenn bereits ein Eintrag in der Datenbank existiert
                if (Entry.Id != 0)
                {
                    // Each delete uses its own context, which is disposed asynchronously when the
                    // method ends.
                    await using var db = ConnectionManager.NewDataContext("DeleteAvailability");
                    // SingleAsync throws if no row, or more than one row, has this ID.
                    var item = await db.RessourcenVerfügbarkeiten.SingleAsync(x => x.ID == Entry.Id);
                    // This is a soft delete: the row stays, marked by Status Deleted plus the
                    // deletion flag, time and user acronym in TechDaten.
                    item.Status = (int)ResourceAvailabilityState.Deleted;
                    var td = item.TechDaten;
                    td.Geloescht = true;
                    td.GeloeschtDatum = DateTime.Now;
                    td.GeloeschtUser = MainModule.ActUser.Acronym;
                    await db.SaveChangesAsync();
                }
                // Runs for stored and unsaved entries alike; an entry with Id 0 never touches the
                // database.
                Data.Availabilities.Remove(Entry);
                RaisePropertyChanged("AddAvailabilityVisibility");
            }

        }

        protected override bool ChangeTrackingEnabled => false;

    }
    }
