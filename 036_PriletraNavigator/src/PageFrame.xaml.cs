using Raldero.Infrastructure.Extensions;
using DevExpress.Data.Helpers;
using DevExpress.Xpf.Docking;
using seltania.controlsWPF;
using Raldero.Components.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.Navigator;

/// <summary>
/// Interaktionslogik für PageFrame.xaml
/// </summary>
public partial class PageFrame : UserControl, INotifyPropertyChanged, IDisposable
{
    public static PageManager Manager { get; } = new();
    public Navigator Navigator;
    public PageFrame(BasePageCore Page)
        : this()
    {
        if (Page == null)
        {
            OpenPage(PageManager.StartPage, "Startseite", "Startseite");
        }
        else
        {
            History.StartWithPage(Page);
        }
    }
    /// <summary>
    /// Steuert History in diesem PageFrame
    /// </summary>
    public PageHistory History { get; } = new PageHistory();

    public PageFrame()
    {
        InitializeComponent();
        AddHandlers();
        InitializeCommands();
    }

    public PageManager GetManager
    {
        get
        {
            return Manager;
        }
    }

    /// <summary>
    /// Derzeit geöffnete Seite
    /// </summary>
    public BasePageCore CurrentPage
    {
        get
        {
            return History.CurrentPage;
        }
    }

    /// <summary>
    /// Gibt es andere Tabs, in die die aktuelle Seite Verschoben werden kann
    /// </summary>
    public bool CanFloatPage
    {
        get
        {
            // Only a frame docked in another tabbed group counts; a float group cannot take the
            // page.
            return Manager.GetFrames.Any(x => x != this && x.Tab?.Parent is TabbedGroup); // muss ein Tabbed Group Wechsel sein, sonst kann es auch in einen Float gehen
        }
    }
    /// <summary>
    /// Ist dieser Frame derzeit sichtbar
    /// </summary>
    public bool IsCurrentFrame
    {
        get
        {
            return Manager.CurrentFrame != null && Manager.CurrentFrame == this;
        }
    }

    /// <summary>
    /// Template für den Tabkopf für Zusatzinformationen
    /// </summary>
    public DataTemplate TabExtendTemplate
    {
        get
        {
            return Manager.TabExtendTemplate;
        }
    }

    /// <summary>
    /// Template für den Tabkopf mit Kontextmenü
    /// </summary>
    public DataTemplate TabRightClickTemplate
    {
        get
        {
            return Manager.TabRightClickTemplate;
        }
    }

    internal static Dictionary<object, int> GroupIDs = [];
    private int _GroupID;
    public static int nextGroupID { get { return nID + 1; } }
    private static int nID = 0;
    // indicates if only one group exists
    private static int? SharedGroupID = 1;
    public int GroupID
    {
        get
        {
            // While a shared group is active, every frame reports the same ID no matter which
            // docking parent holds its tab.
            if (SharedGroupID != null) return (int)SharedGroupID;

            // A tab without a parent gets the ID the next new group would receive, without
            // reserving it, so two unparented frames report the same value until they are docked.
            if (Tab?.Parent == null)
                return nID + 1;

            // The first frame asking for a new parent assigns its ID and tells every frame the
            // groups changed; later frames under the same parent reuse that entry. With nID at 2,
            // a third parent gets 3.
            lock (GroupIDs)
            {
                if (!GroupIDs.ContainsKey(Tab.Parent))
                {
                    nID++;
                    GroupIDs.Add(Tab.Parent, nID);
                    GroupsChanged?.Invoke(this, new());
                }
                _GroupID = GroupIDs[Tab.Parent];
            }
            return _GroupID;
        }
    }

    public bool MenuOpen { get; set; }
    public bool HasOwnGroup
    {
        get
        {
            return SharedGroupID == null;
        }
        set
        {
            if (value)
            {
                // Leaving the shared group only happens when CanAllPagesSave returns an empty or
                // blank message; any text it returns keeps the grouping unchanged.
                if (SharedGroupID != null && string.IsNullOrWhiteSpace(Manager.CanAllPagesSave(false)))
                {
                    SharedGroupID = null;
                    GroupsChanged?.Invoke(null, new());
                }
            }
            else
            {
                // Going back to a shared group adopts this frame's own group ID, so its pages set
                // the shared value. The same save check guards it.
                if (SharedGroupID == null || SharedGroupID != GroupID)
                {
                    if (string.IsNullOrWhiteSpace(Manager.CanAllPagesSave(false)))
                    {
                        SharedGroupID = GroupID;
                        GroupsChanged?.Invoke(null, new());
                    }
                }
            }
            // The frame that changed the grouping becomes the current frame even when the save
            // check rejected the change.
            Manager.CurrentFrame = this;
            Changed("HasOwnGroup");
        }
    }

    /// <summary>
    /// Ereignis um alle UIs zu informieren, dass sich die Gruppen geändert haben
    /// vor Nutzung muss eine Liste mit allen GroupIDs vorbereitet werden (GroupIDs & nID, aus vergangener Navigator-Session)
    /// </summary>
    private delegate void GroupsChangedEventHandler(object sender, EventArgs e);
    private static event GroupsChangedEventHandler GroupsChanged;
    /// <summary>
    /// gibt bekannt, dass sich die Gruppen gleich ändern (Tabs wechseln, oder Floaten)
    /// wird von den Funktionen verwendet, die auf Groupchanging reagieren sollen
    /// Wird vor dem eigentlichen Verschieben ausgelöst
    /// </summary>
    public static void GroupsChanging()
    {
        GroupsChanged?.Invoke(null, new());
    }

    /// <summary>
    /// Wird direkt ausgelöst nach wechsel/floaten
    /// Sollte eigentlich nicht benötigt werden, da tiefere Ereignisse scheiben
    /// </summary>
    public void Update()
    {
        Changed("GroupsVisible");
        Changed("GroupsVisibility");
    }

    /// <summary>
    /// Wird ausgelöst, wenn sich die Gruppierung ändert
    /// </summary>
    private void GCh(object sender, EventArgs e)
    {
        Changed("HasOwnGroup");
        Update();

        var page = CurrentPage;
        if (page != null)
        {
            page.GroupMightHaveChanged(GroupID);
            page.GroupContentChanged();
        }
    }
    /// <summary>
    /// ist mehr als 1 Gruppe zu einem Zeitpunkt sichtbar?
    /// </summary>
    public bool GroupsVisible
    {
        get
        {
            // In shared mode, only frames whose tabs sit in a layout parent are counted, one per
            // distinct parent. Otherwise the registered groups are counted by ID, and only those
            // still visible.
            return SharedGroupID != null ?
                (Manager.GetFrames.Where(g => g.Tab.Parent != null).GroupBy(g => g.Tab.Parent).Count() > 1)//nur wenn die Gruppe gemeinsam benutzt wird (also noch im Layout existiert)
                :
                (GroupIDs.Where(g =>  // nur sichtbar zählen
                     {
                         if (g.Key is FrameworkElement fe)
                         {
                             if (!fe.IsVisible)
                             {
                                 // A hidden element still counts when it is a FloatGroup whose
                                 // ActualVisibility is Visible.
                                 return fe is FloatGroup fg && fg.ActualVisibility == Visibility.Visible;
                             }
                             return true;
                         }
                         return false;
                     }).GroupBy(g => g.Value).Count() > 1);//andernfalls alle zählen
        }
    }

    /// <summary>
    /// Welche Sichtbarkeit haben die Tabs von diesem Frame
    /// </summary>
    public Visibility GroupsVisibility
    {
        get
        {
            return GroupsVisible.ToVisibility();
        }
    }

    public Raldero.Components.Commands.RelayCommand OpenActionMenuCommand { get; set; }
    public ICommand RefreshPageCommand { get; set; }
    public ICommand NextPageCommand { get; set; }
    public ICommand PrevPageCommand { get; set; }
    public ICommand NewTabCommand { get; set; }
    public ConditionCommand ClosePageCommand { get; set; }
    public ConditionCommand ResizeFloatCommand { get; set; }

    private void InitializeCommands()
    {
        OpenActionMenuCommand = new Raldero.Components.Commands.RelayCommand(OpenActionMenuCommandExecuted);
        // Refresh is allowed only when the current page would agree to close, because refreshing
        // discards its state.
        RefreshPageCommand = new ConditionCommand(RefreshPageCommandExecuted, this).AddCondition(new BooleanCondition<PageFrame>(this, (frame, parameter) => frame.CurrentPage != null && frame.CurrentPage.canClose(true)));
        NextPageCommand = new ConditionCommand(NextPageCommandExecuted, this).AddCondition(new BooleanCondition<PageFrame>(this, (frame, parameter) => frame.History.HasForwardHistory));
        PrevPageCommand = new ConditionCommand(PrevPageCommandExecuted, this).AddCondition(new BooleanCondition<PageFrame>(this, (frame, parameter) => frame.History.HasBackHistory));
        NewTabCommand = new ConditionCommand(NewTabCommandExecuted, this);
        // Closing is allowed unless this is the only frame showing the start page with no back
        // history.
        ClosePageCommand = new ConditionCommand(ClosePageCommandExecuted, this).AddCondition(new BooleanCondition<PageFrame>(this, (frame, parameter) => frame.GetManager.GetFrames.Count() > 1 || frame.History.HasBackHistory || (frame.CurrentPage != null && frame.CurrentPage.GetType() != PageManager.StartPage)));
        ResizeFloatCommand = new ConditionCommand(ResizeFloatCommandExecuted, this);
    }

    private void ResizeFloatCommandExecuted(object Argument)
    {
        ResizeFloatCommandExecute(Argument);
    }

    private void ClosePageCommandExecuted(object Argument)
    {
        ClosePageExecute(Argument);
    }
    private void NewTabCommandExecuted(object Argument)
    {
        Navigator.NewTab();
    }
    private void PrevPageCommandExecuted(object Argument)
    {
        History.NavigateBack();
    }


    private void NextPageCommandExecuted(object Argument)
    {
        History.NavigateForward();
    }

    private void RefreshPageCommandExecuted(object Argument)
    {
        CurrentPage.RefreshData(null, true);
        CurrentPage.ExplicitRefreshData();
    }

    private void OpenActionMenuCommandExecuted(object Argument)
    {
        // Focus moves away first, and the menu toggles at idle priority, after the focus change
        // has been handled.
        MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        Dispatcher.BeginInvoke(() =>
        {
            MenuOpen = !MenuOpen;
            Changed("MenuOpen");
        }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
    }
    /// <summary>
    /// kann diese Seite erneut geladen werden mit dem selben Inhalt (auch bei abweichender Referenz der Parameter, bei gleichem Inhalt)
    /// </summary>
    /// <param name="Param1">Referenz 1</param>
    /// <param name="Param2">Referenz 2</param>
    /// <returns>nicht neu laden = <see langword="true"/></returns>
    private bool EqualParameter(IEnumerable Param1, IEnumerable Param2)
    {
        if (Param1 == null || Param2 == null)
        {
            // Two null parameter lists count as equal; one null against one non-null does not.
            return Param1 == null && Param2 == null;
        }
        var x = Param1.GetEnumerator();
        var y = Param2.GetEnumerator();
        var xh = x.MoveNext();
        var yh = y.MoveNext();
        for (; xh && yh; xh = x.MoveNext(), yh = y.MoveNext())
        {
            var xp = x.Current;
            var yp = y.Current;
            // Reference inequality only starts the detailed check: strings compare ordinally,
            // nested sequences recurse, comparables use CompareTo, everything else falls back to
            // Equals. Values of different runtime types are never equal, so the int 1 and the long
            // 1 differ.
            if (xp != yp)
            {
                if (xp != null && yp != null && yp.GetType() == xp.GetType())
                {
                    if (xp is string sxp && yp is string syp)
                    {
                        if (string.CompareOrdinal(sxp, syp) == 0)
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    if (xp is IEnumerable xpa && yp is IEnumerable ypa)
                    {
                        if (EqualParameter(xpa, ypa))//Rekursiv
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    if ((xp is IComparable xpc && yp is IComparable ypc))
                    {
                        if (xpc.CompareTo(ypc) == 0)
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    if (!xp.Equals(yp))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        // The loop stops at the end of the shorter sequence, so a leftover element on either side
        // means different lengths and returns false; two empty sequences compare equal.
        return !(xh || yh);
    }
    public T GetPage<T>() where T : BasePageCore
    {
        return CurrentPage is T typedPage ? typedPage : History.GetPage<T>();
    }
    /// <summary>
    /// Seite in diesem Frame öffnen
    /// </summary>
    /// <param name="NewPageType">Seitentyp</param>
    /// <param name="Bereich">Parameter</param>
    /// <param name="Title">Titel der Seite</param>
    /// <returns>aktuell angezeigt Instanz</returns>
    public BasePageCore OpenPage(Type NewPageType, string Bereich, string Title, params object[] Params)
    {
        Params ??= [];
        //nur neu laden, wenn sich Titel, Programmbereich, Seitentyp oder Parameter ändern
        if (CurrentPage == null || CurrentPage.GetType() != NewPageType || CurrentPage.Programbereich != Bereich || CurrentPage.Title != Title)
        {
            return History.NavigateToPage(NewPageType, Bereich, Title, Params);
        }
        else
        {
            if (!EqualParameter(Params, CurrentPage.LastParameter))
            {
                CurrentPage.ChangeParameter(Params);
                CurrentPage.RefreshData(null, false);
            }
            else
            {
                // Same page, same parameters: nothing reloads, so the wait cursor a caller may
                // have set is cleared here.
                Mouse.OverrideCursor = null;
            }
            return CurrentPage;
        }
    }

    private void ClosePageExecute(object Parameter)
    {
        // The back step applies only to docked tabs with history, and only while neither Ctrl key
        // is held; holding Ctrl, or closing from a float, goes to the frame-closing branch.
        if (Tab?.Parent is not FloatGroup && History.HasBackHistory && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
        {
            // The current page also appears earlier in the back history, so stepping back does not
            // need to remove it.
            if (History.BackHistoryHasCurrentPage)//wenn die aktuelle Seite im HistoryPath liegt, kann Seite problemlos zurückgesetzt werden
            {
                History.NavigateBack();
            }
            else// ansonsten aktuelle Seite entfernen
            {
                // The page closes when canClose agrees, or when the user confirms the message box;
                // the box is skipped when the page suppresses it or no box is registered.
                if (CurrentPage.canClose(true) || (!CurrentPage.SuppressForceClosePageMessageWindow && PageManager.TabCanNotBeClosedMSGBox != null && PageManager.TabCanNotBeClosedMSGBox(CurrentPage.Title) == true))
                {
                    NavigateEventArgs e = new()
                    {
                        Page = CurrentPage,
                        LastNavigationAction = () => ClosePage(false, null, false, true)
                    }; //beim zweiten Aufrufen Aufrufen Annehmen, wenn nicht anders möglich
                    if (CurrentPage.NavigatingFrom(e))
                    {
                        ClosePage(false, null, false, true);
                    }
                }
            }
        }
        else //wenn die aktuelle Seite die erste Seite im FrameHistory ist, gibt es keine Backhistory, oder Neuer Tab wird aus einem Tab geworfen...
        {
            // The whole frame is removed only if it floats or another docked tabbed frame remains.
            // Otherwise this is the last docked tab, and it keeps existing with its pages cleared.
            if (Tab?.Parent is FloatGroup || Manager.GetFrames.Any(x => x != this && x.Tab?.Parent is TabbedGroup)) // dann auch Tab entfernen, wenn anzeigbar. Floating Groups dürfen alle schließen
            {
                Manager.CloseFrame(this, false);
            }
            else
            {
                if (CurrentPage.canClose(true) || (!CurrentPage.SuppressForceClosePageMessageWindow && PageManager.TabCanNotBeClosedMSGBox != null && PageManager.TabCanNotBeClosedMSGBox(CurrentPage.Title) == true))
                {
                    History.CloseAllPages(true, this);
                }
            }
        }
    }

    private void ResizeFloatCommandExecute(object Parameter)
    {
        FloatGroup fg = (FloatGroup)Parameter;
        if (fg.IsMaximized == true)
        {
            LayoutItemsHelper.GetDockLayoutManager(fg).MDIController.Restore(fg);
        }
        else
        {
            LayoutItemsHelper.GetDockLayoutManager(fg).MDIController.Maximize(fg);
        }
    }
    /// <summary>
    /// Seite schließen
    /// </summary>
    /// <param name="Cancel">letzter Aufruf (nicht mehr auf canclose() reagieren)</param>
    /// <param name="page">zu schließende Seite, wenn nicht im aktuellen PageFrame vorhanden, kein schließen</param>
    /// <param name="SkipCanClose">soll canClose()==true</param>
    public void ClosePage(bool Cancel, BasePageCore page = null, bool closeTabWhenEmpty = false, bool SkipCanClose = false)
    {
        page ??= History.CurrentPage; //Wenn keine andere Page explizit mitgegeben wird, dann die Aktuelle verwenden.
        if (page != null && (SkipCanClose || page.canClose(false)))
        {
            MouseOverrideCursor(Cursors.Wait);
            // With no back history and the start page showing, there is nothing to go back to, so
            // the frame itself is closed, but only if other frames exist or the caller asks for
            // it.
            if (History.HasBackHistory || page.GetType() != PageManager.StartPage)
            {
                History.ClosePage(Cancel, page);
            }
            else
            {
                if ((Manager.GetFrames.Count() > 1) || closeTabWhenEmpty)
                {
                    Manager.CloseFrame(this, false);
                }
                // The cursor is reset only on this path; on the History.ClosePage path the wait
                // cursor stays until navigation resets it.
                MouseOverrideCursor(null);
            }
        }
    }
    private void MouseOverrideCursor(Cursor OverrideCursor)
    {
        // Sets the cursor directly on the UI thread; from other threads it waits on the
        // dispatcher.
        if (Dispatcher.CheckAccess())
        {
            Mouse.OverrideCursor = OverrideCursor;
        }
        else
        {
            Dispatcher.Invoke(() =>
            {
                Mouse.OverrideCursor = OverrideCursor;
            });
        }
    }
    private void FreePage(object sender, PageHistory.FreePageEventArgs e)
    {
        BasePageCore Page = e.Page;
        FreePageSub(Page, true);
    }
    private void FreePageSub(BasePageCore page, bool Wait = true)
    {
        // A page is disposed only when it can load, is not loading, and the call is the delayed
        // retry. The first call from FreePage always goes through the delayed path.
        if (page.canLoad && !page.IsLoading && !Wait)
        {
            try
            {
                page.Dispose();
            }
            catch (Exception)
            {
            } // nicht zurslösen, wird später erzwungen und falls egal wenn TAB nicht mehr existiert
        }
        else
        {
            Task.Run(async () =>
            {
                if (Wait)
                {
                    // Gives a page that is still loading or locked 1.5 seconds before the retry;
                    // the retry runs on the UI thread with Wait false.
                    await Task.Delay(1500); //Warten, falls die Blockade Aufgehoben wird
                }
                Dispatcher.BeginInvoke(() => FreePageSub(page, false));//Jetzt wird kein Task mehr erzeugt.
            });
        }
    }
    public void CloseAllPages()
    {
        History.CloseAllPages(true, this);
    }
    private void PageChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "CurrentPage")
        {
            if (CurrentPage == null)
            {
                // This frame's tab panel is taken out of the document group after CloseFrame, and
                // an empty group is removed from its parent.
                PageFrame frame = this;
                if (Manager.CloseFrame(this, false))
                {
                    if (frame.Parent is ContentPresenter cp && cp.Parent is DocumentPanel dp && dp.Parent is DocumentGroup g)
                    {
                        g.Items.Remove(dp);
                        if (!g.Items.Any())
                        {
                            g.Parent?.Remove(g);
                        }
                    }
                }
                //Remark: wird ein Wert auf NULL gesetzt, ist dieses Fenster überflüssig. 
                //Die 2. Navigation auf NULL wird gemacht, wenn die Seite geschlossen wird, dann ist der Frame überflüssig.
                //Die Ausnahme ist der StartFrame, der immer gehalten wird...

            }
            else
            {
                Manager.NavigateToPage(this, CurrentPage);
                if (Tab != null)
                {
                    Tab.Caption = CurrentPage.Title;
                    // Focus is set at idle priority so the new page's content exists before it is
                    // focused.
                    Dispatcher.BeginInvoke(() =>
                    {
                        CurrentPage?.Focus();
                        FocusManager.SetFocusedElement(Tab, CurrentPage);
                    }, DispatcherPriority.ApplicationIdle);
                }
                Changed(e.PropertyName);
            }
        }
    }

    private void Navigate(object sender, NavigateEventArgs e)
    {
        switch (e.Status)
        {
            case NavigateStatus.NavigateFrom:
                if (e.Page != null)
                {
                    if (e.Page.IsLoading)
                    {
                        e.Page.OnDataLoadingCanceled();
                    }
                    else if (!e.Page.SavePage(e.SaveCancel, e.SaveClosing))
                    {
                        e.CancelReason = "Fehler beim Speichern des aktuell geöffneten Programmbereichs";
                        e.Cancel = true;
                    }
                    if (!e.Cancel)
                    {
                        e.Page.NavigatingInFrameFrom(e);
                    }
                }
                break;
            case NavigateStatus.NavigateTo:
                // The first frame that shows a page becomes its owner and sets its navigator;
                // later frames leave it alone.
                if (e.Page.Frame == null)
                {
                    e.Page.Navigator = Manager;
                    e.Page.Frame = this;
                }
                e.Page.GroupMightHaveChanged(GroupID);
                if (e.Page.MustClose)
                {
                    e.CancelReason = "Bedingungen zum Öffnen der Seite nicht erfüllt (z.B. ausgewählte Tn)";
                    e.Cancel = true;
                }
                else
                {
                    var c_allow = Manager.RightManager?.AllowViewPage(e.Page);
                    // A missing right manager or a null answer allows the page; only an explicit
                    // false blocks it.
                    if (!c_allow ?? false)
                    {
                        e.CancelReason = "fehlende Berechtigung für den Seitenzugriff";
                        e.Cancel = true;
                    }
                }
                if (!e.Cancel)
                {
                    e.Page.NavigatingInFrameTo(e);
                }
                break;
            case NavigateStatus.NavigateCancel:
                Navigator.CantOpenNewPage(e.CancledPageTitel, e.CancelReason, e.CancelError);
                break;
            case NavigateStatus.NavigateFinished:
                // When no data load starts, the wait cursor is cleared at Loaded priority so it
                // runs after cursor changes queued earlier.
                if (!(e.Page?.RefreshData(null, e.Page.AutoReload || e.Page.Init || (!e.Page.IsLoading && !e.Page.IsLoadedComplete)) == true))
                {//extra Blöcke notwendig, da sonst vorher festgelegter Cursor wieder überschrieben wird.
                    Dispatcher.BeginInvoke(() => Mouse.OverrideCursor = null, DispatcherPriority.Loaded);
                }
                if (e.Page != null)
                {
                    DevExpress.Xpf.Docking.VisualElements.DockPane.SetHitTestType(e.Page, DevExpress.Xpf.Docking.Base.HitTestType.Content);
                }
                break;
        }
    }

    public DocumentPanel Tab
    {
        get
        {
            return _Tab;
        }
        set
        {
            _Tab = value;
            Changed("Tab");
        }
    }
    private DocumentPanel _Tab;
    #region Interfacekuppler
    public void Changed(string PropertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
    }
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion
    private void PageFrame_LayoutUpdated(object sender, EventArgs e)
    {
        Changed("CanFloatPage");
    }

    private void AddHandlers()
    {
        // The static GroupsChanged event holds this frame until Dispose removes the handler.
        GroupsChanged += GCh;
        LayoutUpdated += PageFrame_LayoutUpdated;
        History.PropertyChanged += PageChanged;
        History.Navigate += Navigate;
        History.FreePage += FreePage;
    }
    private void RemoveHandlers()
    {
        GroupsChanged -= GCh;
        LayoutUpdated -= PageFrame_LayoutUpdated;
        History.PropertyChanged -= PageChanged;
        History.Navigate -= Navigate;
        History.FreePage -= FreePage;
    }
    #region IDisposable Support
    private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                RemoveHandlers();
                // Dispose detaches every handler before the current page is checked for removal,
                // so the removal raises no events back into this frame.
                History.CheckToRemovePage(History.CurrentPage, false, false);
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
    }

    #endregion 
}
