/*
 * Loads the per-competency results of one profiling form for viewing or editing, and writes
 * changed results back. LoadData picks the form from the navigation parameter, or navigates to the
 * overview view for an auto-load person. It then takes an edit lock that may leave the view
 * read-only, and LoadFormAsync builds one result view model per competency used by the form's
 * indicators, creating unsaved rows where none are stored. SaveData checks two write permissions,
 * inserts or updates the changed rows in one context, then restores the view models from the saved
 * entities. IsLoading and IsSaving block re-entry, and Unload releases the lock when the view is
 * left.
 */
using DevExpress.Xpf.WindowsUI.Navigation;

using Microsoft.EntityFrameworkCore;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.UI;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Permissions;

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class NotesViewModel : NavigationAwareDataViewModelBase
{
    // set while a load or a save runs, so neither starts twice
    internal bool IsLoading;
    internal bool IsSaving;

    #region view wide properties
    
    public bool IsReadOnly
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    
    #endregion

    /// <summary>
    /// Checked together with a second id in SaveData; write access is needed for both.
    /// </summary>
    internal const string ViewPermissionId = "9ACFF8B5-A335-466A-8504-025A444F790A";

    /// <summary>
    /// Set by LoadFormAsync; SaveData uses it to fetch the stored rows of the shown form.
    /// </summary>
    private long CurrentFormId;
    /// <summary>
    /// Chosen in LoadData; its OriginalItem is the entity LockEntity locks.
    /// </summary>
    private AnalysisFormViewModel currentForm;
    
    public override void NavigatedFrom(NavigationEventArgs e)
    {
        // The lock is released before the base navigation handling runs.
        Unload();
        base.NavigatedFrom(e);
    }

    public void Unload()
    {
        DataManager.Unlock(EntityLock);
        // The null-conditional call tolerates a view that is left before any form was locked.
        EntityLock?.Dispose();
        IsReadOnly = false;
    }
        
    #region form props
    public AnalysisFormViewModel Form
    {
        get => GetValue<AnalysisFormViewModel>();
        set => SetValue(value);
    }
    public AnalysisFormResultsViewModel[] Results
    {
        get => GetValue<AnalysisFormResultsViewModel[]>();
        set => SetValue(value);
    }
    #endregion
    
    #region evaluations
    /// <summary>
    /// All competencies of the form's template, loaded by LoadFormAsync; used to fill Kompetenz on
    /// new rows and to reattach it after saving.
    /// </summary>
    private Kompetenzen[] comps;
    #endregion

    #region locking
    TransactionLock EntityLock;
    /// <summary>
    /// Returns true only when the lock comes back as a fake lock with a non-zero key, meaning
    /// another user holds it; the user is told who, and the result becomes IsReadOnly. A fake lock
    /// with key 0 returns false and leaves the form editable.
    /// </summary>
    private bool LockEntity()
    {
        EntityLock = Managers.Data.DataManager.Lock(currentForm.OriginalItem, "Formular-Einschätzung bearbeiten");

        if (EntityLock.IsFakeLock && EntityLock.PrimaryKeyValue != 0)
        {
            string txt = "Stärken-/Schwächenanalyse";
            string title = "Einschätzung wird bearbeitet";

            // The holder is shown by full name or by acronym, depending on the client database
            // setting.
            Msg.Show(txt, title,
                $"Die Einschätzung wird zurzeit von {(App.ClientDbSettings.EnableEmployeeNames ? EntityLock.UserFullname : EntityLock.UserAcronym)} bearbeitet:<br/><br/>{EntityLock.Reason}<br/><br/>Sie können die Daten ansehen, aber nicht bearbeiten.", MsgButtons.OK, MsgIcons.Information);
            return true;
        }

        return false;
    }

    #endregion

    public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
    {
        // Missing parameters or a load already in progress are ignored without any message.
        if (data?.Parameters == null || IsLoading)
            return;

        IsLoading = true;

        NavigationItem navItem;

        Log.Debug($"{nameof(FormsViewModel)}::LoadData begin");

        object x = data.Parameters;

        switch(x)
        {
            // Coming from the profiling page, its selected form is shown.
            case ProfilingPageViewModel ppvm:
                currentForm = ppvm.SelectedForm;
                break;

            case AnalysisFormViewModel afvm:
                // Forms with Id 0 are rejected because LoadFormAsync looks the form up by its Id.
                if(afvm.Id == 0)
                    throw new ArgumentException("Unsaved forms are not supported by this method. Id equals 0.");
                currentForm = afvm;
                break;

            case AutoLoadPerson person:
                var nvm = (HamburgerMenuViewModelBase)this.NavigationViewModel;
                // Single throws unless exactly one menu item targets the overview view; that
                // item's parameter is passed on.
                navItem = nvm.HamburgerMenuItems.OfType<NavigationItem>().Single(x => x.NavigationTarget == typeof(Views.OverviewView));
                nvm.NavigationService.Navigate("OverviewView", null, navItem.NavigationTargetParameter, this, true);
                return;
            default:
                throw new ArgumentException();
        }

        // The lock is taken before loading, so a form held elsewhere opens read-only.
        IsReadOnly = LockEntity();

        SetBusy("Analyseprofil wird abgerufen...");
        await LoadFormAsync(currentForm.Id);
        ClearBusy();

        Log.Debug($"{nameof(FormsViewModel)}::LoadData end");

        IsLoading = false;
        IsLoaded = true;
    }

    private async Task LoadFormAsync(long FormId)
    {
        await using QlDataContext db = ConnectionManager.NewDataContext();

        // SingleAsync throws when no form has this id.
        var tnForm = await db.ProfilingTnFormulare.Include(x => x.ProfilvorlageFormular).SingleAsync(x => x.ID == FormId);
        int formTemplateId = tnForm.ProfilvorlageFormular.ProfilvorlageID;

        // The distinct competency ids reached through the indicators of the form's template form;
        // these decide which rows appear.
        int[] usedComp = await db.ProfilingVorlagenFormulareIndikatoren.Where(x => x.FormularID == tnForm.ProfilvorlageFormularID).Select(x => x.Indikator.Profilkompetenz.KompetenzID).Distinct().ToArrayAsync();
        // May contain more competencies than usedComp, since it covers the whole template.
        this.comps = await db.Kompetenzen.Where(x => x.ProfilingVorlagenKompetenzen.Any(p => p.ProfilvorlageID == formTemplateId)).ToArrayAsync();
        var results = await db.ProfilingTnErgebnisse1.Where(x => x.TnFormularID == FormId).ToArrayAsync();

        // Assumes the parent is the profiling page; its Categories are handed to every result row.
        var parentVm = (ProfilingPageViewModel)this.ParentViewModel;

        this.CurrentFormId = FormId;

        // Example: usedComp [3, 7] with a stored result only for 7 gives a new row for 3 with Id
        // 0, which SaveDataRequested counts as needing a save. comps.Single throws if a used
        // competency is not linked to the template.
        this.Results = usedComp.Select(x =>
        {

            // SingleOrDefault throws if two stored results share a competency.
            var t = results.SingleOrDefault(y => y.KompetenzID == x);
            if(t == null)
            {
                t = new()
                {
                    KompetenzID = x,
                    TnFormularID = FormId,
                    Kompetenz = comps.Single(c => c.ID == x)
                };
            }

            return new AnalysisFormResultsViewModel(t, parentVm.Categories)
            {
            };
        }).ToArray();

    }

    public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
    {
        return !this.IsLoading;
    }
    public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
    {
        // A save is requested only when no save is running and at least one row is changed or
        // unsaved; a null Results yields false.
        return !this.IsSaving && Results?.Any(x => x.HasChanges || x.Id == 0) == true;
    }

    #region saving

    public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
    {
        if(this.IsSaving)
            return false;

        // Reset in the finally block, so a failed permission check or database error does not
        // block later saves.
        this.IsSaving = true;
        try
        {

        // Get Permission granted...
        if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135") || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId))
            throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Formular zu bearbeiten.");


        // Same filter as SaveDataRequested.
        var saveResults = this.Results.Where(x => x.HasChanges || x.Id == 0).ToArray();

        using var db = ConnectionManager.NewDataContext();
        

        // The form's stored rows are read once, and each entry is then matched in memory.
        var selectedFormResults = db.ProfilingTnErgebnisse1.Where(x => x.TnFormularID == CurrentFormId).ToArray();

        foreach(var entry in saveResults)
        {

            // A stored entry is matched by Id, and Single throws if that row is gone. An unsaved
            // entry first reuses a stored row for the same competency, else a new entity is
            // created. Example: entry Id 0 for competency 3 with a stored row for 3 updates that
            // row.
            ProfilingTnErgebnisse1 dataEntry = entry.Id != 0 ? selectedFormResults.Single(x => x.ID == entry.Id) : selectedFormResults.SingleOrDefault(x => x.KompetenzID == entry.KompetenzId) ?? new();

            // Only a row not yet stored is added; a row reused this way is updated in place.
            if(dataEntry.ID == 0)
            {
                db.EntryBase.Add(dataEntry);
            }

            entry.WriteValues(dataEntry);
            // From here on the view model points at the entity being saved.
            entry.OriginalItem = dataEntry;
        }

        // All inserts and updates are committed in one SaveChanges call.
        db.SaveChanges();

        // revert changes
        foreach(var entry in saveResults)
        {
            // The rows read for saving carry no Kompetenz, so it is reattached from comps.
            entry.OriginalItem.Kompetenz = comps.Single(c => c.ID == entry.KompetenzId);

            // Reloads the view model from the entity just saved.
            entry.RestoreOriginalValues();
        }

        return true;
        }
        finally
        {
            this.IsSaving = false;
        }
    }

    #endregion
}
