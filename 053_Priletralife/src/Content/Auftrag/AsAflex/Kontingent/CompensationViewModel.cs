/*
 * Sub-view of the contingent page whose loading selects the previous year on the parent and whose
 * action menu offers one export item; load and save requests are always accepted and saving stores
 * nothing.
 */
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public class CompensationViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
{
    

    /// <summary>
    /// The cast throws if the navigation view model is of another type.
    /// </summary>
    public AsaContingentPageViewModel Parent => (AsaContingentPageViewModel)NavigationViewModel;

    public override void LoadData(LoadEventMessage data)
    {
        this.Parent.SelectPreviousYear();
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }

    #region ISupportsActionMenu Members

    public ActionItemBase[]? ActionMenuItems
    {
        get
        {
            // Built anew on each read; the item sends EXPORTYEAR as its parameter to the parent's
            // ActionCommand.
            return new ActionItemBase[]
            {
                new ActionItem("Vordruck Ausgleichszahlung ausfüllen...", "FileTyp_Excel", this.Parent.ActionCommand, "EXPORTYEAR")
            };
        }
    }

    public ActionItemBase[]? ContextMenuItems
    {
        get { return null; }
    }

    #endregion

    public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }
}
