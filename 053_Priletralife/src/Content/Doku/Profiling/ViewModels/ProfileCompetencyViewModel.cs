/*
 * Wraps one competency entity of a profile template for editing and selection in the UI.
 * ReadValues copies the entity into observable properties, builds the indicator view models from
 * its non-deleted indicators ordered by Reihenfolge, and looks up the base competency in the
 * owning profile. WriteValues copies edits back, including changed indicators of an already stored
 * competency. UpdateItemAsync checks write permission, loads or creates the entity in a fresh data
 * context, writes, saves and reads the result back. Selection moves down to the indicators through
 * SetIsSelected(bool), and the lock flag makes the three-argument SetIsSelected ignore calls while
 * that runs.
 */
using ISelectable = DevExpress.Xpf.WindowsUI.Internal.ISelectable;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI.Internal;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Profiling.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Raldero.Components.UI;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class ProfileCompetencyViewModel : SingleDbDataItemViewModel<ProfilingVorlagenKompetenzen>,
                                              IExpandableChild, ISelectable, IComparable, IProfilingAverageValue
    {
        #region Properties

        /// <summary>
        /// Only ReadValues sets this, from the entity's ID; UpdateItemAsync treats 0 as a
        /// competency not yet stored.
        /// </summary>
        public int Id
        {
            get => GetValue<int>();
            private set => SetValue(value);
        }

        public int KompetenzId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int ProfilvorlageId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int Reihenfolge
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string? Bezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public double? Durchschnitt
        {
            get => GetValue<double?>();
            set => SetValue(value);
        }

        public string? DurchschnittText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string? DurchschnittAkronym
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string? Beschreibung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ProfilingVorlagenKompetenzenEnhancedProperties Eigenschaften
        {
            get => GetValue<ProfilingVorlagenKompetenzenEnhancedProperties>();
            set => SetValue(value);
        }

        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Filled by ReadValues with view models for the entity's indicators whose
        /// TechDaten.Geloescht is false, sorted by Reihenfolge.
        /// </summary>
        public ObservableCollection<ProfileIndicatorViewModel> Indikatoren
        {
            get => GetValue<ObservableCollection<ProfileIndicatorViewModel>>();
            set => SetValue(value);
        }


        /// <summary>
        /// Set by ReadValues when the profile has a base competency with the same Id as
        /// KompetenzId, or by ChangeBaseCompetency; otherwise it keeps its previous value.
        /// RefreshGroups dereferences it.
        /// </summary>
        public BaseCompetencyViewModel Basiskompetenz
        {
            get => GetValue<BaseCompetencyViewModel>();
            set => SetValue(value);
        }

        public KompetenzModel[] Basiskompetenzen
        {
            get => GetValue<KompetenzModel[]>();
            set => SetValue(value);
        }

        public KompetenzModel SelectedBasiskompetenz
        {
            get => GetValue<KompetenzModel>();
            set => SetValue(value);
        }

        public override bool SupportsTechDaten => true;
        #endregion

        #region Constructor

        /// <summary>
        /// Profile must be assigned before ReadValues, because ReadValues falls back to empty
        /// objects while Profile is null.
        /// </summary>
        public ProfileCompetencyViewModel(ProfilingVorlagenKompetenzen comp, ProfileViewModel Profile) : base(comp)
        {
            IsExpanded = true;
            this.Profile = Profile;
            ReadValues(comp);
        }

        #endregion

        #region Converters
        public override string ToString()
        {
            return Bezeichnung ?? $"Id: {Id}";
        }

        #region IComparable

        /// <summary>
        /// Orders competencies by Reihenfolge; for example 2 against 5 gives a negative result.
        /// Null or any other type throws ArgumentException.
        /// </summary>
        public int CompareTo(object? obj)
        {
            if (obj is not ProfileCompetencyViewModel compVm)
            {
                throw new ArgumentException();
            }

            return Reihenfolge.CompareTo(compVm.Reihenfolge);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// With no profile or no entity, the three object properties get empty instances rather
        /// than null, and the change tracker is not reset.
        /// </summary>
        public sealed override void ReadValues(ProfilingVorlagenKompetenzen? Item)
        {
            if (Profile == null || Item == null)
            {
                TechDaten = new TechDatenType();
                Eigenschaften = new ProfilingVorlagenKompetenzenEnhancedProperties();
                Indikatoren = new ObservableCollection<ProfileIndicatorViewModel>();
                return;
            }

            Beschreibung = Item.Beschreibung;
            Bezeichnung = Item.Bezeichnung;
            Eigenschaften = Item.EnhancedProps;
            Id = Item.ID;
            KompetenzId = Item.KompetenzID;
            ProfilvorlageId = Item.ProfilvorlageID;
            Reihenfolge = Item.Reihenfolge;
            TechDaten = Item.TechDaten;
            // Each indicator gets a delegate returning this view model's profile and a reference
            // to this competency as its parent.
            Indikatoren = new ObservableCollection<ProfileIndicatorViewModel>(Item.Indikatoren.Where(x => !x.TechDaten.Geloescht)
                                                                                  .OrderBy(x => x.Reihenfolge)
                                                                                  .Select(x => new ProfileIndicatorViewModel(x, () => Profile, this)));

            // Any is checked first because Single throws when nothing matches; Single still throws
            // if two base competencies share the Id.
            if (Item.KompetenzID != default && Profile.Basiskompetenzen.Any(x => x.Id == Item.KompetenzID))
            {
                Basiskompetenz = Profile.Basiskompetenzen.Single(x => x.Id == Item.KompetenzID);
            }

            // Resetting last makes the values just loaded count as unchanged, which HasChanges in
            // UpdateItemAsync relies on.
            ResetChangeTracker();
        }

        public override void WriteValues(ProfilingVorlagenKompetenzen Item)
        {
            WriteValue(Beschreibung, Item.Beschreibung, value => Item.Beschreibung = value);
            WriteValue(Bezeichnung, Item.Bezeichnung, value => Item.Bezeichnung = value);
            WriteValue(Id, Item.ID, value => Item.ID = value);
            WriteValue(KompetenzId, Item.KompetenzID, value => Item.KompetenzID = value);
            WriteValue(ProfilvorlageId, Item.ProfilvorlageID, value => Item.ProfilvorlageID = value);
            WriteValue(Reihenfolge, Item.Reihenfolge, value => Item.Reihenfolge = value);

            PropertyManager.SetPropertyString(Item, Eigenschaften);
            WriteTechDaten(Item.TechDaten, TechDaten);

            var IsAdd = Item.ID == default;

            foreach (var ind in Indikatoren)
            {
                if (!IsAdd && ind.Id != default)
                {
                    // Only the listed properties, including the nested TechDaten.Geloescht flag,
                    // count as a change worth writing.
                    if (ind.AnyPropertyChanged(nameof(ind.Bezeichnung), nameof(ind.Beschreibung), nameof(ind.Reihenfolge), $"{nameof(ind.TechDaten)}.{nameof(ind.TechDaten.Geloescht)}"))
                    {
                        // The entity's Indikatoren must be loaded and contain this Id, or Single
                        // throws; UpdateItemAsync loads them with Include.
                        ind.WriteValues(Item.Indikatoren.Single(x => x.ID == ind.Id));
                    }
                }
            }
        }

        #endregion

        #region IProfilingAverageValue
        #endregion

        #region IExpandableChild

        /// <summary>
        /// Excluded from change tracking, so collapsing or expanding never marks the competency as
        /// changed. The event reports !value as the old value.
        /// </summary>
        [ChangeTrackerExclude]
        [DefaultValue(true)]
        public bool IsExpanded
        {
            get => GetValue<bool>();
            set => SetValue(value, () =>
            {
                IsExpandedChanged?.Invoke(this, new ValueChangedEventArgs<bool>(!value, value));
            });
        }

        public double CollapseWidth { get; set; }
        public double ExpandedWidth { get; set; }
        public event ValueChangedEventHandler<bool>? IsExpandedChanged;

        #endregion

        #region ISelectable

        /// <summary>
        /// True while OnIsSelectedChanged pushes the selection to the indicators; the
        /// three-argument SetIsSelected returns at once during that time.
        /// </summary>
        private bool SetIsSelectedIsLocked;
        public ProfileFormViewModel? CurrentForm;
        public ProfileViewModel? CurrentProfile;
        /// <summary>
        /// Fixed in the constructor; ReadValues and profileIndikatoren read indicators and base
        /// competencies through it.
        /// </summary>
        private readonly ProfileViewModel Profile;

        #region IsSelected
        /// <summary>
        /// Excluded from change tracking, so selecting never makes the competency count as edited.
        /// </summary>
        [ChangeTrackerExclude]
        public bool IsSelected
        {
            get => GetValue<bool>();
            set
            {
                // Nur auf Änderung der UI-Aktion reagieren,
                // dann wird über SetIsSelected() der neue Wert
                // im ViewModel gesetzt, ohne dass es zu einer
                // unnötigen Rekusrion kommt
                if (KeyboardManager.HoldsShortcutForGroupSelecting())
                {
                    SetIsSelected(value);
                }
            }
        }
        #endregion

        #region ProfileIndikatoren

        /// <summary>
        /// Matches indicators by reference to this instance and copies them to a new array on each
        /// read; null when the profile's indikatoren is null.
        /// </summary>
        public IEnumerable<ProfileIndicatorViewModel>? profileIndikatoren
            => Profile.indikatoren?.Where(x => x.Competency == this)
                      .ToArray();

        #endregion

        #region SelectedCompetenciesCount
        public int SelectedCompetenciesCount
            => profileIndikatoren?.Count(x => x.IsSelected) ?? 0;
        #endregion

        #region CompetenciesCount
        public int CompetenciesCount
            => profileIndikatoren?.Count() ?? 0;
        #endregion

        #region HasAllCompetenciesSelected
        /// <summary>
        /// Also true with no indicators at all: 0 selected equals 0 total. With 3 of 3 selected it
        /// is true, with 2 of 3 false.
        /// </summary>
        public bool HasSelectedAllCompetenciesCount => SelectedCompetenciesCount == CompetenciesCount;
        #endregion

        private void OnIsSelectedChanged()
        {
            LockSelection();

            // ToArray takes a snapshot before the indicators' IsSelected is changed inside the
            // loop.
            foreach (var comp in Indikatoren.Where(x => x.IsSelected != IsSelected)
                                            .ToArray())
            {
                comp.IsSelected = IsSelected;
            }

            UnlockSelection();

            // The counts depend on the indicators just changed, so they are raised after the loop
            // and the unlock.
            RaisePropertiesChanged(nameof(SelectedCompetenciesCount),
                                   nameof(CompetenciesCount),
                                   nameof(HasSelectedAllCompetenciesCount));
        }

        private void UnlockSelection() => SetIsSelectedIsLocked = false;

        private void LockSelection() => SetIsSelectedIsLocked = true;

        #endregion

        /// <summary>
        /// Stores the value without calling OnIsSelectedChanged, so the indicators stay as they
        /// are; only the counts are refreshed.
        /// </summary>
        public void SetIsSelected(ProfileViewModel? currentProfile, ProfileFormViewModel? currentForm, bool newIsSelected)
        {
            if (SetIsSelectedIsLocked)
            {
                return;
            }

            SetValue(newIsSelected, nameof(IsSelected));
            CurrentForm = currentForm;
            CurrentProfile = currentProfile;

            RaisePropertiesChanged(nameof(SelectedCompetenciesCount),
                                   nameof(CompetenciesCount),
                                   nameof(HasSelectedAllCompetenciesCount));
        }

        public void SetIsSelected(bool value)
        {
            // Passing OnIsSelectedChanged as the callback makes every indicator of this competency
            // follow the new value.
            SetValue(value, OnIsSelectedChanged, nameof(IsSelected));
        }

        public Task<bool> UpdateItemAsync()
        {
            return UpdateItemAsync(this);
        }

        private async Task<bool> UpdateItemAsync(ProfileCompetencyViewModel editedComp)
        {
            // Without write access to the profile page, a PermissionException is thrown before any
            // database work.
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ProfileContentViewModel.ViewPermissionId, true))
            {
                throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Analyseprofil zu ändern.");
            }

            var IsAdd = editedComp.Id == default;

            // An existing competency with no tracked changes returns true with no database access;
            // a new one is always saved.
            if (!IsAdd && !editedComp.HasChanges)
            {
                return true;
            }

            Log.Info($"Profiling Competency Id {editedComp.Id} hat Änderungen.");

            // Each call gets its own data context, disposed in the finally block whether or not
            // the save throws.
            var db = ConnectionManager.NewDataContext();

            try
            {
                // Indicators are included because WriteValues looks up each changed indicator in
                // dbItem.Indikatoren.
                var dbItem = IsAdd
                                 ? new ProfilingVorlagenKompetenzen()
                                 : await db.ProfilingVorlagenKompetenzen
                                           .Include(nameof(ProfilingVorlagenKompetenzen.Indikatoren))
                                           .SingleAsync(x => x.ID == editedComp.Id);

                if (IsAdd)
                {
                    db.ProfilingVorlagenKompetenzen.Add(dbItem);
                }

                editedComp.WriteValues(dbItem);

                await db.SaveChangesAsync();

                // Reading back copies the values the save left on the entity into the view model,
                // rebuilds Indikatoren and resets the change tracker.
                editedComp.ReadValues(dbItem);

                Log.Info($"Profiling Competency Id {editedComp.Id} gespeichert.");
            }
            finally
            {
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }

            return true;
        }

        public void ChangeBaseCompetency(BaseCompetencyViewModel newBaseCompetency)
        {
            Basiskompetenz = newBaseCompetency;
        }

        /// <summary>
        /// Sets IsSelected straight to whether all indicators are selected, skipping
        /// OnIsSelectedChanged and the lock, then cascades to the base competency, which must not
        /// be null.
        /// </summary>
        public void RefreshGroups()
        {
            SetValue(HasSelectedAllCompetenciesCount, nameof(IsSelected));
            RaisePropertiesChanged(nameof(CompetenciesCount),
                                   nameof(SelectedCompetenciesCount),
                                   nameof(HasSelectedAllCompetenciesCount),
                                   nameof(IsSelected));

            Basiskompetenz.RefreshGroups();
        }
    }
}
