/*
 * Represents one named date range used as a filter by a Kontomanager view model. Changing FromDate
 * or ToDate while the range picker is visible starts a delayed refresh of the parent page's data,
 * with a forced reload. FullName renders the name together with the range for display.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using DevExpress.Xpf.Grid;
using Raldero.Components.Threading;
using Priletra.life.Enumerations;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public class ZeitraumfilterWert
{

    private readonly KontomanagerViewModel ParentViewModel = null;
    private DateTime _FromDate = default;
    private DateTime _ToDate = default;
    private readonly DelayedSubProcess RefreshParentData = null;

    public Visibility TimeSpanChooseVisibility
    { get; set; } = Visibility.Collapsed;


    public ZeitraumfilterWert(KontomanagerViewModel ViewModel, DateTime FromDate, DateTime ToDate, string Name)
    {
        // The lambda reads ParentViewModel only when the delayed process runs, so assigning the
        // field on the next line is early enough.
        this.RefreshParentData = new(ProcessExecutionMode.Taskbar, () => ParentViewModel.ParentPage.RefreshData(null, true));
        this.ParentViewModel = ViewModel;
        // The backing fields are set directly, so construction never starts a refresh.
        this._FromDate = FromDate;
        this._ToDate = ToDate;
        this.Name = Name;
    }

    public DateTime FromDate
    {
        get { return this._FromDate; }
        set 
        { 
            this._FromDate = value;
            // A change triggers the refresh only while TimeSpanChooseVisibility is Visible, and it
            // starts out Collapsed.
            if (this.TimeSpanChooseVisibility == Visibility.Visible)
                this.RefreshParentData.Start();
        }
    }

    public DateTime ToDate
    {
        get { return this._ToDate; }
        set
        {
            this._ToDate = value;
            if (this.TimeSpanChooseVisibility == Visibility.Visible)
                this.RefreshParentData.Start();
        }
    }

    public string Name
    { get; set; }

    /// <summary>
    /// Both dates use the current culture's short date pattern "d", shown in parentheses after the
    /// name and joined by a dash.
    /// </summary>
    public string FullName
    { get { return $"{this.Name} ({this.FromDate:d} - {this.ToDate:d})"; } }

}
