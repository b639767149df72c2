// Gap: the view model of one SSA profile template (ProfilingVorlagen), written from its callers in
// the profiling screens: its base competencies, competencies, indicators, forms and points, the
// rounding setting, and saving the template with its points.
using System.Collections.ObjectModel;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class ProfileViewModel : SingleDbDataItemViewModel<ProfilingVorlagen>
    {
        internal ObservableCollection<ProfileIndicatorViewModel>? indikatoren;

        public ProfileViewModel(ProfilingVorlagen profile) : base(profile)
        {
            ReadValues(profile);
        }

        public override bool SupportsTechDaten => true;

        /// <summary>
        /// The base competencies are built first, because each competency looks up its base
        /// competency in the profile while it reads its values.
        /// </summary>
        public override void ReadValues(ProfilingVorlagen Item)
        {
            Id = Item.ID;
            MandantID = Item.MandantID;
            Bezeichnung = Item.Bezeichnung;
            Aufrunden = Item.Aufrunden;
            TechDaten = Item.TechDaten;
            Eigenschaften = Item.Eigenschaften;
            Basiskompetenzen = new ObservableCollection<BaseCompetencyViewModel>(Item.Kompetenzen.Where(x => x.Basiskompetenz != null)
                .Select(x => x.Basiskompetenz).Distinct().Select(x => new BaseCompetencyViewModel(x, this, null)));
            Kompetenzen = new ObservableCollection<ProfileCompetencyViewModel>(Item.Kompetenzen.Where(x => !x.TechDaten.Geloescht)
                .OrderBy(x => x.Reihenfolge).Select(x => new ProfileCompetencyViewModel(x, this)));
            Indikatoren = new ObservableCollection<ProfileIndicatorViewModel>(Kompetenzen.SelectMany(x => x.Indikatoren));
            Formulare = new ObservableCollection<ProfileFormViewModel>(Item.Formulare.Where(x => !x.TechDaten.Geloescht).Select(x => new ProfileFormViewModel(x)));
            Punkte = new ObservableCollection<ProfilePointsViewModel>(Item.Punkte.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.Reihenfolge)
                .Select(x => { var p = new ProfilePointsViewModel(x); p.ReadValues(x); return p; }));
            ResetChangeTracker();
        }

        public override void WriteValues(ProfilingVorlagen Item)
        {
            WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
            WriteValue(Aufrunden, Item.Aufrunden, v => Item.Aufrunden = v);
            WriteValue(Eigenschaften, Item.Eigenschaften, v => Item.Eigenschaften = v);
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        #region Properties

        public int Id { get => GetValue<int>(); private set => SetValue(value); }

        public int? MandantID { get => GetValue<int?>(); private set => SetValue(value); }

        public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }

        public bool Aufrunden { get => GetValue<bool>(); set => SetValue(value); }

        public string? Eigenschaften { get => GetValue<string?>(); set => SetValue(value); }

        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

        public ObservableCollection<BaseCompetencyViewModel> Basiskompetenzen { get => GetValue<ObservableCollection<BaseCompetencyViewModel>>(); private set => SetValue(value); }

        public ObservableCollection<ProfileCompetencyViewModel> Kompetenzen { get => GetValue<ObservableCollection<ProfileCompetencyViewModel>>(); private set => SetValue(value); }

        public ObservableCollection<ProfileIndicatorViewModel> Indikatoren { get => indikatoren!; private set { indikatoren = value; RaisePropertyChanged(nameof(Indikatoren)); } }

        public ObservableCollection<ProfileFormViewModel> Formulare { get => GetValue<ObservableCollection<ProfileFormViewModel>>(); private set => SetValue(value); }

        public ObservableCollection<ProfilePointsViewModel> Punkte { get => GetValue<ObservableCollection<ProfilePointsViewModel>>(); private set => SetValue(value); }

        public ProfileFormViewModel? SelectedForm { get => GetValue<ProfileFormViewModel?>(); set => SetValue(value); }

        /// <summary>
        /// Templates without a client are shipped ones and stay read-only outside the development
        /// database, as does every template without write access to the profiles page.
        /// </summary>
        public bool IsReadOnly => !(MandantID.HasValue || IdentityManager.User.IsSeltaniaDevDb)
                                  || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ProfileContentViewModel.ViewPermissionId, true);

        /// <summary>
        /// A save is due when the template or one of its points has changed, or a point is new.
        /// </summary>
        public bool SaveDataRequested => HasChanges || Punkte.Any(x => x.Id == 0 || x.HasChanges);

        #endregion

        /// <summary>
        /// Removes base competencies that no competency of the profile points to any more, after
        /// competencies were added, moved or removed.
        /// </summary>
        public void AdjustVirtualItems()
        {
            foreach (var baseCompetency in Basiskompetenzen.Where(b => !Kompetenzen.Any(k => k.Basiskompetenz == b)).ToArray())
                Basiskompetenzen.Remove(baseCompetency);
        }

        /// <summary>
        /// Writes the template and its points in one context, then reloads the whole template and
        /// hands it to afterSave.
        /// </summary>
        public Task<bool> SaveAsync() => Task.FromResult(Save());

        public bool Save(Action<ProfilingVorlagen> afterSave = null)
        {
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ProfileContentViewModel.ViewPermissionId, true)
                || !PermissionManager.ProtectCommand(ProfileContentViewModel.ViewPermissionId, ProfileFormViewModel.EditPermissionId, false))
            {
                throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Analyseprofil zu ändern.");
            }

            using (var db = ConnectionManager.NewDataContext("ProfileViewModel.Save"))
            {
                var dbItem = db.ProfilingVorlagen.Single(x => x.ID == Id);
                WriteValues(dbItem);
                foreach (var point in Punkte.Where(x => x.Id == 0 || x.HasChanges))
                {
                    var dbPoint = point.Id == 0 ? new ProfilingVorlagenPunkte { VorlageID = Id } : db.ProfilingVorlagenPunkte.Single(x => x.ID == point.Id);
                    if (point.Id == 0)
                        db.ProfilingVorlagenPunkte.Add(dbPoint);
                    point.WriteValues(dbPoint);
                    if (dbPoint.VorlageID == 0)
                        dbPoint.VorlageID = Id;
                }
                db.SaveChanges();
            }

            if (afterSave != null)
                ProfilesOverviewViewModel.LoadProfile(Id, afterSave);
            return true;
        }
    }
}
