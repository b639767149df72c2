/*
 * Mirrors the active person from MainModule.TeilnehmerOperations into bindable values for the
 * person info pane: name, data, photo, registrations and the active registration.
 * UpdateTnDisplayData compares each part that the person's status flags mark as loaded with what
 * is shown, and posts only the differing parts to the UI dispatcher. Setters raise notifications
 * for the computed properties that depend on them. AuftragAuswahlCommand either activates a chosen
 * registration or opens the wizard, and its CanExecute uses a permission result that is cached
 * once it is obtained.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.Imaging;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.AutoSubmit;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using System.Windows.Threading;

namespace Priletra.life
{
    /// <summary>
    /// Summary for CurrentPersonInfoPaneViewModel
    /// </summary>
    [SuppressMessage("ReSharper", "CheckNamespace")]
    public class CurrentPersonInfoPaneViewModel : ViewModelBase
    {
        #region &b Member Variables &B

        /// <summary>
        /// Photo last queued for display. It is set before the dispatcher applies Foto, so later
        /// calls do not post the same photo again.
        /// </summary>
        private TeilnehmerFotos NextFoto;
        private PersonenBase _TnData;

        private NameType _Name = new NameType();
        private TeilnehmerFotos _Foto;
        private ObservableCollection<CurrentInfoPaneRegistrationViewModel> _Registrations;
        /// <summary>
        /// Cached wizard permission. It stays null until CheckWizardPermission runs while a right
        /// manager is available.
        /// </summary>
        private bool? StartWizardIsAllowed;
        private Teilnahmeverlauf _ActiveRegistration;

        #endregion
        #region &b .Ctor &B        

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentPersonInfoPaneViewModel"/> class.
        /// </summary>
        public CurrentPersonInfoPaneViewModel()
        {
            AuftragAuswahlCommand = new RelayCommand(AuftragAuswahlCommandExecuted, AuftragAuswahlCommandCanExecute);
        }
        #endregion

        #region &b Properties &B

        /// <summary>
        /// Each status flag is checked on its own, so one call can queue up to four separate
        /// dispatcher updates. Values are handed to BeginInvoke as arguments and are read when the
        /// delegate runs.
        /// </summary>
        public void UpdateTnDisplayData()
        {
            var ActiveTn = MainModule.TeilnehmerOperations.GetActive();
            if (ActiveTn != null)
            {
                // Holds the person's lock only while its status and data are compared. The queued
                // delegates run later on the dispatcher, outside this lock.
                lock (ActiveTn)
                {
                    // Tn is replaced as soon as the person is created, before its data is loaded,
                    // and only when it is a different instance.
                    if (ActiveTn.HasStatus(TnOpenStatus.Created) && Tn != ActiveTn)
                    {

                        Application.Current.Dispatcher.BeginInvoke(new Action<object>(Instance =>
                        {
                            Tn = (AutoLoadPerson)Instance;
                        }), ActiveTn);
                    }
                    // Name and TnData are replaced together only when title, salutation, last name
                    // or first name differ from the shown Name. Other changes to the data do not
                    // trigger an update here.
                    if (ActiveTn.HasStatus(TnOpenStatus.TnLoaded))
                        if (ActiveTn.Data != null)
                            if (ActiveTn.Data.Name.Titel != Name.Titel ||
                                ActiveTn.Data.Name.Anrede != Name.Anrede ||
                                ActiveTn.Data.Name.Nachname != Name.Nachname ||
                                ActiveTn.Data.Name.Vorname != Name.Vorname)
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action<object>(Instance =>
                                {
                                    Name = ((PersonenBase)Instance).Name;
                                    TnData = ((PersonenBase)Instance);
                                }), ActiveTn.Data);
                            }

                    // The list is rebuilt when the active registration differs by reference or
                    // when the number of entries differs.
                    if (ActiveTn.HasStatus(TnOpenStatus.AufträgeLoaded))
                        if (ActiveTn.ActiveRegistration != ActiveRegistration ||
                            (ActiveTn.Registrierungen?.Count() ?? 0) != (Registrations?.Count ?? 0))
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action<object>(Instance =>
                            {
                                ActiveRegistration = Instance != null ? (Teilnahmeverlauf)Instance : null;
                                // A null Registrierungen gives an empty list. The Registrations
                                // getter leaves an empty list without a start item.
                                Registrations = new ObservableCollection<CurrentInfoPaneRegistrationViewModel>(
                                    (ActiveTn.Registrierungen ?? new List<Teilnahmeverlauf>()).Select(d => new CurrentInfoPaneRegistrationViewModel(d)));
                                // Runs after the assignment so it works on the new list. Reading
                                // the list through the getter has already inserted the start item
                                // at index 0.
                                ReorderRegistrationsByDokuID();

                            }), ActiveTn.ActiveRegistration);
                        }

                    if (ActiveTn.HasStatus(TnOpenStatus.PhotoLoaded))
                        if (ActiveTn.Data != null && NextFoto != ActiveTn.Data.Foto)
                        {
                            NextFoto = ActiveTn.Data.Foto;
                            Application.Current.Dispatcher.BeginInvoke(new Action<object>(Instance =>
                            {
                                Foto = Instance != null ? (TeilnehmerFotos)Instance : null ;
                            }), NextFoto);
                        }
                }
            }
            else
            {
                // With no active person, all shown values are cleared on the UI thread. Name
                // becomes an empty NameType rather than null.
                Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    TnData = null;
                    ActiveRegistration = null;
                    Tn = null;
                    Name = new NameType();
                    Foto = null;
                });
            }
        }

        public AutoLoadPerson Tn { get; set; }

        /// <summary>
        /// Raises notifications for every property computed from TnData, since those have no
        /// setters of their own.
        /// </summary>
        public PersonenBase TnData
        {
            get => _TnData;
            set
            {
                _TnData = value;
                Changed("TnData");
                Changed("Geschlecht");
                Changed("EmptyFotoSign");
                Changed("HasTnDataVisibility");
                Changed("HasTnData");
                Changed("IsMitarbeiter");
            }
        }

        public bool IsMitarbeiter => TnData is Mitarbeiter;
        public bool HasTnData => TnData != null;
        public Visibility HasTnDataVisibility => HasTnData.ToVisibility();
        

        public NameType Name
        {
            get => _Name;
            set
            {
                _Name = value;
                Changed("Name");
            }
        }

        /// <summary>
        /// Casts the stored value to the Geschlecht enum. A missing value stays null.
        /// </summary>
        public Geschlecht? Geschlecht => TnData?.Geschlecht == null ? null : (Geschlecht)TnData.Geschlecht.Value;
        /// <summary>
        /// M gives the male sign and W the female sign. Null or any other value falls through to
        /// the general sign.
        /// </summary>
        public EmptyImageSign EmptyFotoSign
        {
            get
            {
                switch (Geschlecht ?? Raldero.Types.Enums.Geschlecht.undefiniert)
                {
                    case Raldero.Types.Enums.Geschlecht.M:
                        return EmptyImageSign.EmptyMaleSign;
                    case Raldero.Types.Enums.Geschlecht.W:
                        return EmptyImageSign.EmptyFemaleSign;
                    default:
                        return EmptyImageSign.PriletraLife;
                }
            }
        }

        public string AuftragAnzeigename => HasAuftrag ? ActiveRegistration.Auftrag.Anzeigename : null;
        public bool AuftragArchiviert => HasAuftrag && ActiveRegistration.Auftrag.TechDaten.Archiviert;

        public string AuftragTyp => HasAuftrag && ActiveRegistration.Auftrag.Typ != null ? ActiveRegistration.Auftrag.Typ.Kurzname : null;
        /// <summary>
        /// Collapsed when there is no Auftrag or no type, or when the type maps to
        /// Mitarbeiterunterstützung.
        /// </summary>
        public Visibility AuftragTypVisibility => HasAuftrag && ActiveRegistration.Auftrag.Typ != null && AufträgeManager.GetAuftragstyp(ActiveRegistration.Auftrag.Typ) != Auftragstyp.Mitarbeiterunterstützung ? Visibility.Visible : Visibility.Collapsed;


        /// <summary>
        /// With no active registration the status reads Beendet.
        /// </summary>
        public Teilnahmestatus TnStatus => ActiveRegistration != null
                                               ? (Teilnahmestatus)ActiveRegistration.Status
                                               : Teilnahmestatus.Beendet;
        

        public ZeitraumType Zeitraum => ActiveRegistration?.Zeitraum;

        public TeilnehmerFotos Foto
        {
            get => _Foto;
            set
            {
                _Foto = value;
                Changed("Foto");
            }
        }
        public bool HasAuftrag => ActiveRegistration != null && ActiveRegistration.Auftrag != null;

        /// <summary>
        /// Reading a non-empty list inserts a start item at index 0 if none is there yet, which
        /// raises the collection's change event. A null or empty list is returned as it is.
        /// </summary>
        public ObservableCollection<CurrentInfoPaneRegistrationViewModel> Registrations
        {
            get
            {
                if (_Registrations != null && _Registrations.Any())
                {
                    if (!_Registrations.Where(x => x.IsMaßnahmeAssistentStartItem).Any())
                        _Registrations.Insert(0, new CurrentInfoPaneRegistrationViewModel());
                }
                return _Registrations;
            }
            set
            {
                _Registrations = value;
                Changed("Registrations");
            }
        }

        public RelayCommand AuftragAuswahlCommand { get; private set; }

        /// <summary>
        /// Every CurrentInfoPaneRegistrationViewModel, the start item included, takes the first
        /// branch. It activates the entry for the current group (0 when none is set), re-reads the
        /// active registration and notifies IsChecked on every item. Any other parameter opens the
        /// wizard when it is STARTASSI, or when the list is null or holds at most one real
        /// registration.
        /// </summary>
        public void AuftragAuswahlCommandExecuted(object Parameter)
        {
            if (Parameter is CurrentInfoPaneRegistrationViewModel)
            {
                MainModule.TeilnehmerOperations.ActivateRegistration(
                    MainModule.ActiveGroupId.GetValueOrDefault(), Tn, 
                    ((CurrentInfoPaneRegistrationViewModel)Parameter).DbEntry);
                ActiveRegistration = MainModule.TeilnehmerOperations.GetActiveRegistration();
                // Iterates a snapshot of the list, taken through the getter.
                foreach (var Registration in Registrations.ToArray())
                    Registration.Changed("IsChecked");
            }

            else if (Parameter?.ToString() == "STARTASSI" || _Registrations == null || _Registrations.Count(x => !x.IsMaßnahmeAssistentStartItem) <= 1)
            {
                // Employees never reach the wizard, whichever condition led into this branch.
                if (Tn != null && !Tn.IsMitarbeiter)
                    MainWindow.Instance.StartMaßnahmeAssi(Tn);
            }
        }

        /// <summary>
        /// Requires a login and a current Tn. For STARTASSI it also requires the wizard permission
        /// and a Tn that is a Teilnehmer or a Fall, and a permission still unknown counts as
        /// denied.
        /// </summary>
        public bool AuftragAuswahlCommandCanExecute(object Parameter)
        {
            var result = IdentityManager.IsLoggedIn && Tn != null;
            if (result && Parameter?.ToString() == "STARTASSI")
            {
                CheckWizardPermission();
                result = (StartWizardIsAllowed ?? false) && (Tn.IsTeilnehmer || Tn.IsFall);
            }

            return result;
        }

        private void CheckWizardPermission()
        {
            // The PermissionManager result is stored and reused. While RightManager() returns null
            // nothing is cached, so the check is tried again on the next call.
            if (!StartWizardIsAllowed.HasValue && MainModule.RightManager() != null)
                StartWizardIsAllowed = PermissionManager.ProtectCommand("2EF35265-93B1-4F67-9B62-C5D83B14AB74",
                    "939F8C6C-5A04-4C9D-95B6-161D37AE73CD", true);
        }

        /// <summary>
        /// Every property derived from the active registration is notified along with it.
        /// </summary>
        public Teilnahmeverlauf ActiveRegistration

        {
            get => _ActiveRegistration;
            set
            {
                _ActiveRegistration = value;
                Changed("ActiveRegistration");
                Changed("TnStatus");
                Changed("HasAuftrag");
                Changed("AuftragAnzeigename");
                Changed("Zeitraum");
                Changed("AuftragTyp");
                Changed("AuftragTypVisibility");
            }
        }
        #endregion

        /// <summary>
        /// Registrations that have a DokuID are taken in descending ID order. Each one is moved
        /// directly after the entry whose ID equals its DokuID. Example: in [start, 5, 7, 9], where
        /// 9 has DokuID 5, OldIndex is 3 and TargetIndex is 1, so the move goes to index 2, giving
        /// [start, 5, 9, 7]. When the target comes later, as in [start, 9, 5, 7], Move(1, 2) also
        /// lands 9 right after 5.
        /// </summary>
        internal void ReorderRegistrationsByDokuID()
        {
            if (Registrations != null)
            {
                var listOfRetrosorted = Registrations.Where(x => x.DokuID != null).OrderByDescending(x => x.ID).ToArray();
                for (int i = 0; i < listOfRetrosorted.Length; i++)
                {
                    var Reg = listOfRetrosorted[i];
                    // SingleOrDefault throws if more than one entry carries that ID.
                    var Target = Registrations.Where(x => x.ID == (Reg.DokuID ?? 0)).SingleOrDefault();
                    if (Target != null)
                    {
                        var OldIndex = Registrations.IndexOf(Reg);
                        var TargetIndex = Registrations.IndexOf(Target);
                        Registrations.Move(OldIndex, OldIndex < TargetIndex ? TargetIndex : TargetIndex + 1);
                    }
                }
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
