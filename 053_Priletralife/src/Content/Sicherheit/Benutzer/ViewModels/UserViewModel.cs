/*
 * Edits one user record together with its mandant access rows and an optional DeBeV user record,
 * through change-tracked properties backed by GetValue and SetValue. The constructor stores the
 * entity, the extra UserModel data and the access list as snapshots, reads them in, then resets
 * change tracking. SaveData opens a fresh data context, loads the user (or creates it through its
 * person), applies WriteValues, saves, replaces the snapshots with the saved state and reloads
 * from them. Access rows removed in the view are collected in DelMaIds and soft-deleted on write.
 * InitializeMandantAccess and SaveDataAsync are async void, so their callers never wait for them
 * to finish.
 */
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using Raldero.connect.core;
using Priletra.connect.core;
using Priletra.Content.Personal.ViewModels;
using Priletra.life.Content.Sicherheit.Benutzer.Models;
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using static Priletra.Security.Password;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels;

public class UserViewModel : SingleDbDataItemViewModel<User>
{
    public UserViewModel(User dbItem, UserModel userModel, IEnumerable<MandantAccess> mandantAccess)
    {
        // The snapshots are stored before reading so that RestoreOriginalValues can later re-read
        // exactly these objects.
        OriginalItem = dbItem;
        OriginalUserModel = userModel;
        OriginalMandantAccess = mandantAccess;

        ReadData(OriginalItem, OriginalUserModel, OriginalMandantAccess);
        // Reset after reading so that the initial values do not count as user edits.
        ResetChangeTracker();
    }

    public UserViewModel(UserModel user, IEnumerable<MandantAccess> mandantAccess) : this(user.User, user, mandantAccess)
    {
    }

    /// <summary>
    /// When true, WriteValues copies UserSec, UserSecSalt and LastPasswordChangedDate to the
    /// entity; ReadValues sets it back to false.
    /// </summary>
    internal bool PasswordChanged { get; set; }

    public UserModel OriginalUserModel { get; set; }
    public IEnumerable<MandantAccess> OriginalMandantAccess { get; set; }

    public int Id
    {
        get => GetValue<int>();
        set => SetValue(value);
    }
    
    public LockReason LockReason
    {
        get => GetValue<LockReason>();
        set => SetValue(value, OnLockReasonChanged);
    }

    public string Username
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    
    public NameTypeViewModel? PersonName
    {
        get => GetValue<NameTypeViewModel?>();
        set => SetValue(value);
    }

    public string? Kürzel
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }

    public DateTime CreateDate
    {
        get => GetValue<DateTime>();
        set => SetValue(value);
    }
    
    public DateTime? LastLoginDate
    {
        get => GetValue<DateTime?>();
        set => SetValue(value);
    }

    public ZeitraumTypeViewModel ActiveTimespan
    {
        get => GetValue<ZeitraumTypeViewModel>();
        set => SetValue(value);
    }

    public int FailedPasswordAttemptCount
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public ServiceOrderPermissionLevels PrivacyPermissionLevel
    {
        get => GetValue<ServiceOrderPermissionLevels>();
        set => SetValue(value);
    }

    public ObservableCollection<MandantAccessViewModel> MandantenAccess
    {
        get => GetValue<ObservableCollection<MandantAccessViewModel>>()!;
        set => SetValue(value);
    }

    public Guid? ExternalUserId
    {
        get => GetValue<Guid?>();
        set => SetValue(value);
    }

    public PasswortModus PasswordMode
    {
        get => GetValue<PasswortModus>();
        set
        {
            // ChangePasswordOnLogin is derived from this value, so its change is raised here by
            // hand.
            SetValue(value);
            RaisePropertyChanged("ChangePasswordOnLogin");
        }
    }

    public bool ChangePasswordOnLogin
    {
        // True only for the UTF16_Temp mode; every other mode gives false.
        get => PasswordMode is PasswortModus.UTF16_Temp;
    }

    public bool HasDeBeVUser
    {
        get => GetValue<bool>();
        // Turning this on creates an empty DeBeV view model if none exists; turning it off keeps
        // the existing one, and WriteValues then soft-deletes the entity record.
        set => SetValue(value, HasDeBeVUserChanged);
    }

    public DeBeVUserViewModel? DeBeVUser
    {
        get => GetValue<DeBeVUserViewModel?>();
        set => SetValue(value);
    }

    public bool IsGlobalAdmin
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ids of access rows that were already saved and then removed in the view; WriteMandantAccess
    /// soft-deletes each of them.
    /// </summary>
    public List<int> DelMaIds
    {
        get => GetValue<List<int>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Always empty after ReadValues, so the stored password data is never loaded into the view
    /// model.
    /// </summary>
    internal string UserSec
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    internal string UserSecSalt
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    internal DateTime? LastPasswordChangedDate
    {
        get => GetValue<DateTime?>();
        set => SetValue(value);
    }

    public string MandantName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Sets which ends of the active timespan can be seen and edited for the current lock reason,
    /// then discards pending timespan edits through RestoreOriginalValues. For example, Waiting
    /// shows both ends as editable and requires a start date, AutoLock hides the start and locks
    /// the end, and any unlisted reason hides both.
    /// </summary>
    private void OnLockReasonChanged()
    {
        // The setter callback can run before ActiveTimespan is assigned, so there is nothing to
        // configure yet.
        if (ActiveTimespan is null)
        {
            return;
        }
        
        // Both ends are made nullable first, so that only the Waiting case adds a requirement.
        ActiveTimespan!.AllowFromNull = true;
        ActiveTimespan!.AllowToNull = true;

        switch (LockReason)
        {
            case LockReason.AdminLock:
                ActiveTimespan!.IsFromVisible = true;
                ActiveTimespan!.IsFromReadOnly = true;
                ActiveTimespan!.IsToVisible = true;
                ActiveTimespan!.IsToReadOnly = false;
                break;
            case LockReason.Waiting:
                ActiveTimespan!.IsFromVisible = true;
                ActiveTimespan!.IsFromReadOnly = false;
                ActiveTimespan!.IsToVisible = true;
                ActiveTimespan!.IsToReadOnly = false;
                ActiveTimespan!.AllowFromNull = false;
                break;
            case LockReason.AutoLock:
                ActiveTimespan!.IsFromVisible = false;
                ActiveTimespan!.IsFromReadOnly = false;
                ActiveTimespan!.IsToVisible = true;
                ActiveTimespan!.IsToReadOnly = true;
                break;
            default:
                ActiveTimespan!.IsFromVisible = false;
                ActiveTimespan!.IsFromReadOnly = true;
                ActiveTimespan!.IsToVisible = false;
                ActiveTimespan!.IsToReadOnly = true;
                break;
        }

        ActiveTimespan!.RestoreOriginalValues();
    }

    private void HasDeBeVUserChanged()
    {
        if (DeBeVUser is null)
        {
            // For a user that has not been saved yet, Id is still 0, so the new record starts with
            // UserID 0.
            var deBeVUser = new DeBeVUsers(){ UserID = Id};
            DeBeVUser = new DeBeVUserViewModel(deBeVUser);
        }
    }

    public override void ReadValues(User Item)
    {
        Id = Item.ID;
        Username = Item.Username;
        Kürzel = Item.Kürzel;
        CreateDate = Item.CreateDate;
        LastLoginDate = Item.LastLoginDate;
        // Assigned before LockReason, so the lock reason callback finds a timespan to configure.
        ActiveTimespan = new ZeitraumTypeViewModel(Item.ActiveTimespan);
        LockReason = (LockReason)Item.LockReason;
        // Applies the flags to the newly created timespan here as well, not only through the
        // setter callback.
        OnLockReasonChanged();
        FailedPasswordAttemptCount = Item.FaildPasswordAttempCount;
        LastPasswordChangedDate = Item.LastPasswordChangeDate;
        PrivacyPermissionLevel = (ServiceOrderPermissionLevels)Item.PrivacyPermissionLevel;
        ExternalUserId = Item.ExternalUserID;
        PasswordMode = (PasswortModus)Item.PasswordMode; 
        IsGlobalAdmin = Item.IsGlobalAdmin;
        PasswordChanged = false;
        UserSec = string.Empty;
        UserSecSalt = string.Empty;
    }

    public override void WriteValues(User Item)
    {
        // Each scalar is copied only when it differs from the entity value, so unchanged fields
        // stay untouched.
        if (!Equals(Item.LockReason, LockReason))
        {
            Item.LockReason = (int)LockReason;
        }
        if (!Equals(Item.Username, Username))
        {
            Item.Username = Username;
        }
        if (!Equals(Item.Kürzel, Kürzel))
        {
            Item.Kürzel = Kürzel;
        }
        // The timespan writes its own values into the entity's timespan object.
        ActiveTimespan.WriteValues(Item.ActiveTimespan);
        if (!Equals(Item.FaildPasswordAttempCount, FailedPasswordAttemptCount))
        {
            Item.FaildPasswordAttempCount = FailedPasswordAttemptCount;
        }

        if (!Equals(Item.PrivacyPermissionLevel, PrivacyPermissionLevel))
        {
            Item.PrivacyPermissionLevel = (int)PrivacyPermissionLevel;
        }

        if (!Equals(Item.ExternalUserID, ExternalUserId))
        {
            Item.ExternalUserID = ExternalUserId;
        }          

        if (!Equals(Item.PasswordMode, PasswordMode))
        {
            Item.PasswordMode = (int)PasswordMode; 
        }          

        // A DeBeV user that is switched on needs an entity record; SaveDataAsync creates one on
        // the person path before calling this method.
        if (Item.DeBeVUser == null && HasDeBeVUser)
        {
            throw new ArgumentNullException(nameof(Item.DeBeVUser));
        }

        if (Item.DeBeVUser != null)
        {
            // Switched off: the record is soft-deleted once, and an already deleted record is left
            // as it is.
            if (!HasDeBeVUser && !Item.DeBeVUser.TechDaten.Geloescht)
            {
                Item.DeBeVUser.TechDaten.DeletedNow();
            }
            else if (HasDeBeVUser)
            {
                DeBeVUser?.WriteValues(Item.DeBeVUser);
            }
        }

        // Existing access rows can only be written into a loaded collection.
        if (Item.MandantAccess == null && MandantenAccess.Count > 0)
        {
            throw new ArgumentNullException(nameof(Item.MandantAccess));
        }

        WriteMandantAccess(Item);
        
        if (PasswordChanged)
        {
            Item.UserSec = UserSec;
            Item.UserSecSalt = UserSecSalt;
            Item.LastPasswordChangeDate = LastPasswordChangedDate;
        }


    }




    /// <summary>
    /// Entity values are read first, then the model data and finally the access list, which loads
    /// asynchronously.
    /// </summary>
    public void ReadData(User user, UserModel userModel, IEnumerable<MandantAccess> mandantAccess)
    {
        ReadValues(user);
        InitializeAdditionalData(userModel);
        InitializeMandantAccess(mandantAccess);
    }

    private void InitializeAdditionalData(UserModel user)
    {
        // A PersonId of 0 means that no person is linked, so no name is shown.
        if (user.PersonId != 0 && user.Name != null)
        {
            PersonName = new NameTypeViewModel(user.Name);
        }

        if (user.MandantId != null)
        {
            MandantName = user.MandantName;
        }

        // A soft-deleted DeBeV record counts as absent.
        if (user.DeBeVUser != null && !user.DeBeVUser.TechDaten.Geloescht)
        {
            HasDeBeVUser = true;
            DeBeVUser = new DeBeVUserViewModel(user.DeBeVUser);
        }   
    }

    /// <summary>
    /// Uses its own data context to look up the display names of the non-deleted mandants among the
    /// accessed ids, formatted with a four-digit id, for example mandant 42 as "#0042: " followed
    /// by its display name. Every access row, deleted ones included, is mapped; First throws when
    /// no loaded mandant matches a row.
    /// </summary>
    private async void InitializeMandantAccess(IEnumerable<MandantAccess> mandantAccess)
    {
        using var ql = ConnectionManager.NewDataContext(nameof(InitializeMandantAccess));
        var mandantIds = mandantAccess.Where(m => !m.TechDaten.Geloescht).Select(m => m.MandantID).ToArray();
        var mandanten = await ql.Mandanten.Where(m => !m.TechDaten.Geloescht && mandantIds.Contains(m.ID))
            .Select(m => new MandantViewModel(m.ID, $"#{m.ID:0000}: {m.Anzeigename}")).ToArrayAsync();

        MandantenAccess = new ObservableCollection<MandantAccessViewModel>(mandantAccess.Select(ma => new MandantAccessViewModel(ma, mandanten.First(m => m.Id == ma.MandantID).Name)));
    }

    private void WriteMandantAccess(User user)
    {
        var mandantAccess = user.MandantAccess;
        foreach (var ma in MandantenAccess)
        {
            // An Id of 0 marks a row that has never been saved.
            var createNew = ma.Id == 0;
            // Single throws unless the loaded collection holds exactly one row with that id, which
            // is why SaveDataAsync loads the user's access rows first.
            var target = createNew ? new MandantAccess() : mandantAccess.Single(m => m.ID == ma.Id);
            ma.WriteValues(target);

            if (createNew)
            {
                user.MandantAccess.Add(target);
            }
        }

        foreach (var delMaId in DelMaIds)
        {
            // Removed rows are soft-deleted, not taken out of the collection.
            user.MandantAccess.Single(m => m.ID == delMaId).TechDaten.DeletedNow();
        }
    }

    public override void RestoreOriginalValues()
    {
        if (OriginalItem != null)
        {
            ReadValues(OriginalItem);    
        }
        
        RestoreOriginalUserModel();

        InitializeMandantAccess(OriginalMandantAccess);
    }

    private void RestoreOriginalUserModel()
    {
        PersonName?.RestoreOriginalValues();

        // The saved DeBeV record decides the flag; SaveDataAsync stores null here when the record
        // was deleted.
        if (OriginalUserModel.DeBeVUser != null)
        {
            HasDeBeVUser = true;
            if (DeBeVUser != null)
            {
                DeBeVUser.RestoreOriginalValues();
            }
            else
            {
                DeBeVUser = new DeBeVUserViewModel(OriginalUserModel.DeBeVUser);
            }
        }
        else
        {
            HasDeBeVUser = false;
            DeBeVUser = null;
        }
    }

    public MandantAccessViewModel AddMandantenAccess(MandantAccessViewModel vm)
    {
        // Binds the new row to this user before it is added.
        if (vm.UserId != Id)
        {
            vm.UserId = Id;
        }
        
        MandantenAccess.Add(vm);

        return vm;
    }

    public void RemoveMandantAccess(MandantAccessViewModel vm)
    {
        // Only rows that were saved get recorded for deletion; unsaved rows are simply dropped
        // from the list.
        if (vm.Id != 0)
        {
            DelMaIds.Add(vm.Id);    
        }
        
        MandantenAccess.Remove(vm);
    }

    public override bool SupportsTechDaten => false;

    public void SaveData()
    {
        // Starts the save without waiting, so the call returns before the database work is done.
        SaveDataAsync();
    }
    
    /// <summary>
    /// Synchronize the viewmodel with the database person
    /// <para/>
    /// this method is required when new objects are to be written to the database 
    /// and DAO references are to be maintained (MandantAccess, DeBeVUser)
    /// </summary>
    private async void SaveDataAsync()
    {
        // The context lives for this save only and is disposed in the finally block, even when
        // loading or saving fails.
        var dc = ConnectionManager.NewDataContext(nameof(SaveDataAsync));

        User user;

        try
        {
            // A global admin can be edited only by a global admin or by a support user; on this
            // path the user is loaded directly by Id rather than through a person.
            if (IsGlobalAdmin && (Identity.IdentityManager.User.IsGlobalAdmin || Identity.IdentityManager.User.IsSeltaniaSupport))
            {
                user = await dc.User.Include(x => x.DeBeVUser).SingleAsync(u => u.ID == Id);
                // Loading the access rows into the same context fills user.MandantAccess through
                // Entity Framework's relationship fix-up, which the Single lookups in
                // WriteMandantAccess rely on.
                await dc.MandantAccess.Where(m => m.UserID == Id).ToArrayAsync();
            }
            else if (OriginalUserModel.PersonId == 0)
            {
                // Any other user must have a linked person, because the user is reached and
                // created through that person.
                throw new ArgumentException("Für diesen Benutzer ist die Aktion nicht zulässig, da dem Benutzer keine Person zugeordnet ist.");
            }
            else
            {
                var person = await dc.PersonenBase.Include(x => x.User).ThenInclude(x => x.DeBeVUser)
                    .SingleAsync(p => p.ID == OriginalUserModel.PersonId);
                // A person without a user gets a new one, which is attached to the person with the
                // current creation time and an empty access list.
                var userNew = person.User == null;
                user = userNew ? new User() : person.User!;

                if (userNew)
                {
                    // ReSharper disable once PossibleNullReferenceException
                    user.CreateDate = DateTime.Now;
                    person.User = user;
                    user.MandantAccess ??= [];

                }
                else
                {
                    await dc.MandantAccess.Where(m => m.UserID == Id).ToArrayAsync();
                }

                // Creates the DeBeV record before WriteValues, which throws if it is switched on
                // but missing.
                if (user.DeBeVUser == null && HasDeBeVUser)
                {
                    user.DeBeVUser = new DeBeVUsers();
                }
            }

            WriteValues(user);

            await dc.SaveChangesAsync();

            OriginalItem = user;
            // The snapshots now reflect the saved state, and a soft-deleted DeBeV record is stored
            // as none.
            OriginalUserModel.DeBeVUser = user.DeBeVUser?.TechDaten.Geloescht == true ? null : user.DeBeVUser;
            // The filter is deferred and is evaluated against the entity collection each time the
            // snapshot is read.
            OriginalMandantAccess = user.MandantAccess.Where(m => !m.TechDaten.Geloescht);
            // Reloads every property from the new snapshots, which also refreshes the access list.
            RestoreOriginalValues();
        }
        finally
        {
            await dc.DisposeAsync();
        }
    }
}
