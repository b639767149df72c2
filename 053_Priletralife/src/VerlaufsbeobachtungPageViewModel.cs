using System;
using System.Collections.ObjectModel;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Configurations;
using Priletra.life.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources;
using MsgBox = Raldero.Components.Dialogs.Msg;
using Priletra.life.Enumerations;

namespace Priletra.life;

public class VerlaufsbeobachtungPageViewModel : ViewModelBase
{
    internal VerlaufsbeobachtungPage Parent;

    public ObservableCollection<VerlaufsbeobachtungPage.CommonVerlaufItem> AllgemeineVerlaufsbeobachtungen { get; private set; }
    public ObservableCollection<VerlaufsbeobachtungPage.AbhVerlaufItem> AbhVerlaufsbeobachtungen { get; private set; }
    
    public ObservableCollection<VerlaufsbeobachtungPage.BvbVerlaufItem> BvbVerlaufsbeobachtungen { get; private set; }

    private DateTime _SelectedFilterDate;
    

    public DateTime SelectedFilterDate
    {
        get { return _SelectedFilterDate; }
        set
        {
            // Setting the date always forces a reload, even when the value is unchanged; Parent
            // must be assigned before the first set.
            _SelectedFilterDate = value;
            Changed(nameof(SelectedFilterDate));

            Parent.RefreshData(null, true);
        }
    }

    /// <summary>
    /// All three lists are emptied on each load, including those the current mode does not fill.
    /// </summary>
    public void Clear()
    {
        AllgemeineVerlaufsbeobachtungen.Clear();
        AbhVerlaufsbeobachtungen.Clear();
        BvbVerlaufsbeobachtungen.Clear();
    }

    /// <summary>
    /// This is a read-only view, so no edits are tracked.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
