/*
 * Wraps a role view model for an edit form. It copies the rank once, shows the member id as
 * nullable, and loads all Funktionen rows into Roles in the background. The constructor subscribes
 * to Data's PropertyChanged so that member id changes are raised again under this wrapper's
 * property. Dispose removes that subscription and must be called to detach the wrapper from Data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Club.ViewModels.Editing
{
    internal class MemberRoleEditViewModel : Raldero.Components.UI.ViewModelBase, IDisposable
    {
        public MemberRoleEditViewModel(MemberRoleViewModel editData)
        {
            Data = editData;
            Rang = editData.Rang;
            AddPassThroughHandler();
            // This call is not awaited, so Roles stays null until the query finishes.
            LoadRoles();
        }

        public MemberRoleViewModel Data
        {
            get => GetValue<MemberRoleViewModel>();
            set => SetValue(value);
        }


        public int? MitgliedId
        {
            // Zero means no member: a Data.MitgliedId of 0 reads as null, and setting null stores
            // 0 through GetValueOrDefault.
            get => Data.MitgliedId == 0 ? null : Data.MitgliedId;
            set
            {
                // This compares an int with an int?, so null against a stored 0 counts as
                // different and still raises the change.
                if (Data.MitgliedId == value)
                    return;
                Data.MitgliedId = value.GetValueOrDefault();
                RaisePropertyChanged();
            }
        }

        public int Rang
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public Funktionen[] Roles
        {
            get => GetValue<Funktionen[]>();
            set => SetValue(value);
        }


        private async void LoadRoles()
        {
            await LoadRolesAsync();
        }

        private async Task LoadRolesAsync()
        {
            QlDataContext db = ConnectionManager.NewDataContext("LoadRolesAsync");
            try
            {
                Funktionen[] roles = await db.Funktionen.AsNoTracking().ToArrayAsync();
                Roles = roles;
            }
            finally
            {
                // This runs even if the query throws, so the context is released either way.
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        void PassThroughPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The change is raised again under this wrapper's name so that bindings to the
                // nullable MitgliedId update.
                case nameof(MemberRoleViewModel.MitgliedId):
                    RaisePropertyChanged(nameof(MitgliedId));
                    break;
            }
        }

        public void AddPassThroughHandler()
        {
            Data.PropertyChanged += PassThroughPropertyChanged;
        }
        public void RemovePassThroughHandler()
        {
            Data.PropertyChanged -= PassThroughPropertyChanged;
        }
        protected override bool ChangeTrackingEnabled => false;

        public void Dispose()
        {
            RemovePassThroughHandler();
        }
    }
}
