/*
 * Keeps a browser-style page history for a WPF navigator and caches the live page instances that
 * the history refers to. Two linked lists hold the pages behind and ahead; the first entry of the
 * backward list is the page being shown. A two-level dictionary keyed by page type and then by
 * Programbereich lets repeated navigation reuse an existing instance. Each navigation reports its
 * phases to Navigate listeners through one shared NavigateEventArgs object, and any listener can
 * stop it by setting Cancel. Pages leave the cache through CheckToRemovePage, which raises
 * FreePage, and history property changes reach bindings through PropertyChanged.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Priletra.life.Infrastructure;
using Priletra.life.Components;
using Priletra.life.Types;
using System.Windows.Input;
using System.Data;

namespace Priletra.Navigator
{
    /// <summary>
    /// 
    /// </summary>
    public class PageHistory : INotifyPropertyChanged
    {
        #region Pages

        /// <summary>
        /// Pages ahead of the current one; the first node is the page NavigateForward moves to.
        /// </summary>
        private LinkedList<BasePageCore> ForwardStack = new LinkedList<BasePageCore>();

        /// <summary>
        /// The first node is the current page and later nodes are older pages, so a history of one
        /// page has Count 1.
        /// </summary>
        private LinkedList<BasePageCore> BackwardStack = new LinkedList<BasePageCore>();

        /// <summary>
        /// Cache of open page instances as type → Programbereich → instance. It is also the lock
        /// object for every method that changes history, and the presence of a type key here is
        /// checked after NavigateFinished to detect pages closed meanwhile.
        /// </summary>
        private Dictionary<Type, Dictionary<string, BasePageCore>> PageCollection = new Dictionary<Type, Dictionary<string, BasePageCore>>();

        /// <summary>
        /// 
        /// </summary>
        public BasePageCore CurrentPage
        {
            get
            {
                // Null when the backward list is empty, for example before StartWithPage or after
                // everything was closed.
                return BackwardStack.FirstOrDefault();
            }
        }

        #endregion Pages

        #region Vorwärts- / Zurück-Historie

        /// <summary>
        /// 
        /// </summary>
        public bool HasForwardHistory
        {
            get
            {
                // Any entry in the forward list counts as forward history.
                return ForwardStack.Count > 0;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasBackHistory
        {
            get
            {
                // Greater than one because the first entry is the current page itself, not
                // history.
                return BackwardStack.Count > 1;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool BackHistoryHasCurrentPage
        {
            get
            {
                // The same instance can be pushed again when NavigateToPage reuses a cached page,
                // so the current page may also appear further back.
                return BackwardStack.Skip(1).Any(x => x == CurrentPage);
            }
        }

        /// <summary>
        /// Set for the length of NavigateToPage; a nested call made while it is true returns the
        /// current page without navigating.
        /// </summary>
        private bool Navigating = false;

        /// <summary>
        /// While true, Changed raises nothing, so multi-step changes publish their property changes
        /// once through NotifyHistoryChanged at the end.
        /// </summary>
        private bool SupressNotification = false;

        /// <summary>
        /// 
        /// </summary>
        public delegate void NavigateEventHandler(object sender, NavigateEventArgs e);

        /// <summary>
        /// 
        /// </summary>
        public event NavigateEventHandler Navigate;

        /// <summary>
        /// 
        /// </summary>
        public void NavigateForward()
        {
            // Moves the first forward page to the front of the backward list, making it current.
            NavigateCore(ForwardStack, BackwardStack);
        }

        /// <summary>
        /// 
        /// </summary>
        public void NavigateBack()
        {
            // Moves the current page onto the forward list, so the next backward entry becomes
            // current; with only one entry left, the backward list empties and CurrentPage becomes
            // null.
            NavigateCore(BackwardStack, ForwardStack);
        }

        /// <summary>
        /// PrimStack is the list the target page is taken from and SecStack the one it is pushed
        /// onto. The current page is asked to leave first, then the target is announced with
        /// NavigateTo. Listeners see NavigateFinished on success and NavigateCancel otherwise.
        /// </summary>
        private void NavigateCore(LinkedList<BasePageCore> PrimStack, LinkedList<BasePageCore> SecStack)
        {
            lock (PageCollection)
            {
                // Nothing to move; no event is raised.
                if (PrimStack.Any() == false)
                {
                    return;
                }

                // Lets a listener repeat the same navigation later, for example after the user
                // answered a prompt, with the same pair of lists.
                var e = new NavigateEventArgs
                {
                    Page = CurrentPage,
                    LastNavigationAction = () => NavigateCore(PrimStack, SecStack)
                };

                if (e.Page != null)
                {
                    // The page itself can veto leaving; only when it agrees is the leave logged
                    // and listeners given their own chance to cancel.
                    if (e.Page.NavigatingFrom(e))
                    {
                        e.Page.LogNavigationFrom();
                        Navigate?.Invoke(this, e);
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }

                if (e.Cancel == false)
                {
                    e.Status = NavigateStatus.NavigateTo;
                    // ClosePage inside the loop calls NotifyHistoryChanged, which stays silent
                    // until the final notification.
                    SupressNotification = true;
                    var title = string.Empty;
                    // Going forward, a rejected target is closed and the next forward page is
                    // tried until one is accepted or none remain; going back, the loop runs once.
                    do
                    {

                        // The page is moved before NavigateTo is raised, so CurrentPage already
                        // returns the target while listeners handle the event.
                        SecStack.AddFirst(PrimStack.FirstOrDefault());
                        PrimStack.RemoveFirst();
                        e.Cancel = false;
                        e.Page = CurrentPage;
                        Navigate?.Invoke(this, e);
                        
                        // Cancel was reset before the event, so a false value here means the
                        // listener accepted the target.
                        if (!e.Cancel)
                        {
                            break;
                        }

                        // The title is read before ClosePage(true) removes the page. Calling
                        // ClosePage under this lock works because a C# lock can be re-entered by
                        // the thread that holds it.
                        title = CurrentPage.Title;
                        ClosePage(true);


                    } while (PrimStack == ForwardStack && HasForwardHistory == true);
                    
                    // Every candidate was rejected; the title of the last rejected page is
                    // reported.
                    if (e.Cancel)
                    {
                        e.CancledPageTitel = title;
                        CurrentPage.LogNavigationCanceled(e.CancelReason);
                        e.Status = NavigateStatus.NavigateCancel;
                        Navigate?.Invoke(this, e);
                    }
                    else
                    {
                        e.Status = NavigateStatus.NavigateFinished;
                        Navigate?.Invoke(this, e);
                        if (CurrentPage != null)
                        {
                            // A NavigateFinished listener may have dropped the page's type from
                            // the cache; that case is logged as a cancellation although the page
                            // stays current.
                            if(PageCollection.ContainsKey(e.Page.GetType()) == false)
                            {
                                e.Cancel = true;
                                e.CancelReason = "Wurde beim Neuladen geschlossen";
                                CurrentPage.LogNavigationCanceled(e.CancelReason);
                            }
                            else
                            {
                                CurrentPage.LogNavigationFinish();
                            }
                        }
                    }
                    SupressNotification = false;
                    // Sends the three history properties together now that the lists are settled.
                    NotifyHistoryChanged();
                }
                else
                {
                    // Reached only when a current page existed and it or a listener refused to
                    // leave; both lists remain unchanged.
                    CurrentPage.LogNavigationCanceled(e.CancelReason);
                    // Reports the title of the page that would have been shown, the first entry of
                    // the source list.
                    e.CancledPageTitel = PrimStack.Select(x => x.Title).FirstOrDefault();
                    e.Status = NavigateStatus.NavigateCancel;
                    Navigate?.Invoke(this, e);
                    return;
                }
            }
        }

        /// <summary>
        /// Called when a new page is pushed, since a new branch makes the pages ahead unreachable.
        /// </summary>
        private void ClearForwardHistory()
        {
            lock (PageCollection)
            {
                foreach (var page in ForwardStack)
                {
                    // checkBack keeps a forward page cached if the same instance is still in the
                    // backward list.
                    CheckToRemovePage(page, true);
                }

                ForwardStack.Clear();
                Changed("HasForwardHistory");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lastFrame"></param>
        /// <param name="frame"></param>
        public void CloseAllPages(bool lastFrame, PageFrame frame)
        {
            // Drops every cached page from both lists. When lastFrame is true, pages of the
            // PageManager.StartPage type are skipped, and the first one found (forward list first)
            // becomes the only remaining entry. Otherwise a fresh start page is opened through the
            // frame.
            lock (PageCollection)
            {
                //remove forward
                BasePageCore StartPage = null;
                foreach (var x in ForwardStack)
                {
                    // Each start page instance is skipped when lastFrame is set, not only the one
                    // kept, so later duplicates are not passed to CheckToRemovePage.
                    if (lastFrame && (x.GetType() == PageManager.StartPage))
                    {
                        if (StartPage == null)
                        {
                            StartPage = x; //Startpage nicht entfernen wenn es sich um das letzte Frame handelt (bool)
                        }
                        continue;
                    }
                    CheckToRemovePage(x);
                }

                //remove back
                foreach (var x in BackwardStack)
                {
                    if (lastFrame && x.GetType() == PageManager.StartPage)
                    {
                        if (StartPage == null)
                        {
                            StartPage = x; //Startpage nicht entfernen wenn es sich um das letzte Frame handelt (bool)
                        }
                        continue;
                    }
                    CheckToRemovePage(x);
                }
                // Cleared only after both loops, since a LinkedList cannot be changed while it is
                // being enumerated.
                ForwardStack.Clear();
                BackwardStack.Clear();
                SupressNotification = true;

                if (StartPage != null)
                {
                    // The kept start page becomes the current page and the only history entry.
                    BackwardStack.AddFirst(StartPage);
                }
                else
                {
                    // Opens the start page with empty parameters and the fixed title and area
                    // "Startseite".
                    frame.OpenPage(PageManager.StartPage, "Startseite", "Startseite", Array.Empty<object>());
                }

                SupressNotification = false;
                NotifyHistoryChanged();
            }
        }

        /// <summary>
        /// Carries the page that has just been taken out of the cache.
        /// </summary>
        internal class FreePageEventArgs : EventArgs
        {
            public BasePageCore Page;
        }

        internal delegate void FreePageEventHandler(object sender, FreePageEventArgs e);

        /// <summary>
        /// Raised by CheckToRemovePage for each page it drops, and also for a page that was not in
        /// the cache.
        /// </summary>
        internal event FreePageEventHandler FreePage;

        /// <summary>
        /// Removes every occurrence of the page from both lists, then removes it from the cache
        /// unless it is still in the backward list.
        /// </summary>
        private void RemovePage(BasePageCore page)
        {
            lock (PageCollection)
            {
                // Matching nodes are collected first and removed afterwards, because removing a
                // node while walking it would reset its Next link and end the walk.
                var CollectionForwardNodes = new List<LinkedListNode<BasePageCore>>();
                var CollectionNode = BackwardStack.First;
                while (CollectionNode != null)
                {
                    if (CollectionNode.Value == page)
                    {
                        // The only occurrence kept is a start page in the last backward node, so
                        // the oldest entry of the history survives closing.
                        if (CollectionNode != BackwardStack.Last || CollectionNode.Value.GetType() != PageManager.StartPage)
                        {
                            CollectionForwardNodes.Add(CollectionNode);
                        }
                    }
                    CollectionNode = CollectionNode.Next;
                }
                foreach (var x in CollectionForwardNodes)
                {
                    BackwardStack.Remove(x);
                }
                CollectionForwardNodes.Clear();

                CollectionNode = ForwardStack.First;
                while (CollectionNode != null)
                {
                    if (CollectionNode.Value == page)
                    {
                        CollectionForwardNodes.Add(CollectionNode);
                    }
                    CollectionNode = CollectionNode.Next;
                }
                foreach (var x in CollectionForwardNodes)
                {
                    ForwardStack.Remove(x);
                }

                // Passing true keeps a start page kept above in the cache, since it is still in
                // the backward list.
                CheckToRemovePage(page, true);
            }
        }

        /// <summary>
        /// Removes one page from the cache, emptying its type entry when no area remains. checkBack
        /// or checkForward make it a no-op for a page still held by that list.
        /// </summary>
        internal void CheckToRemovePage(BasePageCore page, bool checkBack = false, bool checkForward = false)
        {
            // A null page clears both lists and the whole cache; FreePage is not raised in this
            // case.
            if (page == default)
            {
                BackwardStack.Clear();
                ForwardStack.Clear();
                PageCollection.Clear();
                return;
            } else
            {
                if (checkBack && BackwardStack.Contains(page))
                {
                    return;
                }
                if (checkForward && ForwardStack.Contains(page))
                {
                    return;
                }
                // The page is located by its type and its Programbereich, so another instance
                // stored under the same key is removed as well.
                if (PageCollection.ContainsKey(page.GetType()))
                {
                    if (PageCollection[page.GetType()].ContainsKey(page.Programbereich))
                    {
                        PageCollection[page.GetType()].Remove(page.Programbereich);
                    }

                    if (PageCollection[page.GetType()].Any() == false)
                    {
                        PageCollection.Remove(page.GetType());
                    }
                }

                FreePage?.Invoke(this, new FreePageEventArgs { Page = page });
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Cancel"></param>
        /// <param name="page"></param>
        public void ClosePage(bool Cancel, BasePageCore page = null)
        {
            // Closing the current page runs a cancellable save phase first. The next backward page
            // is then brought up, and each page a listener rejects is removed in turn. Closing any
            // other page only removes it from the lists and the cache, without Navigate events.
            lock (PageCollection)
            {
                // With a null page and an empty backward list, page stays null; if no listener
                // cancels, RemovePage passes null down and CheckToRemovePage clears all history.
                if (page is null || page == BackwardStack.FirstOrDefault())
                {
                    if (page is null)
                    {
                        page = BackwardStack.FirstOrDefault();
                    }
                    var e = new NavigateEventArgs
                    {
                        SaveClosing = true,
                        SaveCancel = Cancel,
                        Page = page
                    };
                    // SaveClosing marks this event as the save-before-close phase, and SaveCancel
                    // passes on whether the caller allows the close to be cancelled. A listener
                    // that sets Cancel keeps the page open.
                    Navigate?.Invoke(this, e);
                    e.SaveClosing = false;
                    if (e.Cancel == false)
                    {
                        RemovePage(page);
                        // Stops at the first backward page a listener accepts, or when the
                        // backward list is empty.
                        while (true)
                        {
                            page = BackwardStack.FirstOrDefault();
                            if (page == null)
                            {
                                // Nothing is left to show; listeners get NavigateFinished with a
                                // null Page.
                                e.Status = NavigateStatus.NavigateFinished;
                                e.Page = null;
                                Navigate?.Invoke(this, e);
                                break;
                            }
                            else
                            {
                                e.Status = NavigateStatus.NavigateTo;
                                e.Page = page;
                                e.Cancel = false;
                                Navigate?.Invoke(this, e);
                                if (e.Cancel == false)
                                {
                                    break;
                                }
                                page.LogNavigationCanceled(e.CancelReason);
                                RemovePage(page);
                            }
                        }
                        // Same post-check as in NavigateCore: a page whose type was dropped during
                        // NavigateFinished is logged as cancelled.
                        if (page != null)
                        {
                            e.Status = NavigateStatus.NavigateFinished;
                            Navigate?.Invoke(this, e);
                            if (CurrentPage != null)
                            {
                                if (PageCollection.ContainsKey(e.Page.GetType()) == false)
                                {
                                    e.Cancel = true;
                                    e.CancelReason = "Wurde beim Neuladen geschlossen";
                                    page.LogNavigationCanceled(e.CancelReason);
                                }
                                else
                                {
                                    page.LogNavigationFinish();
                                }
                            }
                        }
                        NotifyHistoryChanged();

                    }
                    else
                    {
                        // The close was refused, so the page still current is reported as the one
                        // that stopped it.
                        e.CancledPageTitel = BackwardStack.FirstOrDefault()?.Title;
                        e.Status = NavigateStatus.NavigateCancel;
                        Navigate?.Invoke(this, e);
                    }
                }
                else
                {
                    // close a page that is not the currently opened one
                    RemovePage(page);
                    NotifyHistoryChanged();
                }

                // Queued at Loaded priority, so the override cursor is cleared once the dispatcher
                // has processed the pending layout after the change; this runs on every path of
                // the method.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    Mouse.OverrideCursor = default;
                }), DispatcherPriority.Loaded);
            }
        }

        /// <summary>
        /// Wenn die gesamte history nicht gespeichert werden kann wird das problematische Programbereich zurückgegeben und in der History weiter nach vorne gegangen. Danach muss entschieden werden ob trotzdem weggenagviert werden soll oder nicht
        /// </summary>
        /// <returns>Title des Programmbereiches wo das Speichern fehl schlag. Null wenn alles erfolgreich gespeichert wurde</returns>
        public string SearchPageThatCantSave(bool isClosing = false)
        {
            // Saves the pages ahead first, then the current page and the pages behind it. The
            // forward scan runs over a ToList copy because the lists are changed before the method
            // returns. At the first page that cannot be saved, the history moves to that page
            // without raising Navigate events.
            lock (PageCollection)
            {
                foreach (var page in ForwardStack.ToList())
                {
                    if (page == null)
                    {
                        continue;
                    }

                    // SavePage runs only when CanSavePage returns true; a page that reports it
                    // cannot save counts as failing.
                    if (page.CanSavePage() && page.SavePage(Closing: isClosing))
                    {
                        continue;
                    }

                    // Example: backward [C,B,A] and forward [D,E] with E failing moves D and then
                    // E, leaving backward [E,D,C,B,A] and forward empty.
                    while (ForwardStack.Any() && BackwardStack.FirstOrDefault() != page)
                    {
                        BackwardStack.AddFirst(ForwardStack.FirstOrDefault());
                        ForwardStack.RemoveFirst();
                    }

                    NotifyHistoryChanged();

                    return page.Title;
                }

                foreach (var page in BackwardStack.ToList())
                {
                    if (page == null)
                    {
                        continue;
                    }

                    if (page.CanSavePage() && page.SavePage(false, isClosing))
                    {
                        continue;
                    }

                    // Example: backward [C,B,A] and forward [D,E] with B failing moves C, giving
                    // forward [C,D,E] and backward [B,A].
                    while (BackwardStack.Any() && BackwardStack.FirstOrDefault() != page)
                    {
                        ForwardStack.AddFirst(BackwardStack.FirstOrDefault());
                        BackwardStack.RemoveFirst();
                    }

                    NotifyHistoryChanged();

                    return page.Title;
                }
            }

            // Every non-null page in both lists saved successfully.
            return null;
        }

        /// <summary>
        /// Raised for all three properties, since one move can change each of them; this is silent
        /// while SupressNotification is set.
        /// </summary>
        private void NotifyHistoryChanged()
        {
            Changed("HasForwardHistory");
            Changed("HasBackHistory");
            Changed("CurrentPage");
        }

        #endregion Vorwärts- / Zurück-Historie

        #region Navigation

        /// <summary>
        /// 
        /// </summary>
        /// <param name="page"></param>
        public void StartWithPage(BasePageCore page)
        {
            // Only seeds an empty cache; once any page is cached the call does nothing, and the
            // page is neither registered nor shown.
            lock (PageCollection)
            {
                if (PageCollection.Any() == false)
                {
                    PageCollection.Add(page.GetType(), new Dictionary<string, BasePageCore>());
                    PageCollection[page.GetType()].Add(page.Programbereich, page);
                    BackwardStack.AddFirst(page);
                    Changed("CurrentPage");
                }
            }
        }

        /// <summary>
        /// Gibt die Instanz der Page zurück die im Cache liegt
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetPage<T>() where T : BasePageCore
        {
            // Throws if the type has no cache entry, and Single throws unless exactly one area is
            // cached for it. The lookup uses the exact type T, so a subclass instance cached under
            // its own type is not found.
            return (T)PageCollection[typeof(T)].Single().Value;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="PageType"></param>
        /// <param name="Bereich"></param>
        /// <param name="Title"></param>
        /// <param name="Params"></param>
        /// <returns></returns>
        public BasePageCore NavigateToPage(Type PageType, string Bereich, string Title, object[] Params)
        {
            // A null parameter list is treated as empty, both for ChangeParameter and for
            // constructor matching.
            if (Params == null)
            {
                Params = new object[] { };
            }

            lock (PageCollection)
            {
                // The lock blocks other threads, so only a call from a Navigate handler on the
                // same thread, which may re-enter the lock, can find this true.
                if (Navigating == false)
                {
                    Navigating = true;
                }
                else
                {
                    return CurrentPage;
                }

                // Leave phase with the default status. Unlike NavigateCore, the current page is
                // not asked through NavigatingFrom; only listeners can cancel.
                var e = new NavigateEventArgs();
                e.Page = CurrentPage;
                if (e.Page != null)
                {
                    e.Page.LogNavigationFrom();
                    Navigate?.Invoke(this, e);
                }

                if (e.Cancel == false)
                {
                    BasePageCore page = null;
                    // A cached instance is reused when both the type and the area key match;
                    // Bereich must not be null, because the Dictionary lookup throws for a null
                    // key.
                    if (PageCollection.ContainsKey(PageType))
                    {
                        if (PageCollection[PageType].ContainsKey(Bereich))
                        {
                            page = PageCollection[PageType][Bereich];
                            e.Status = NavigateStatus.NavigateTo;
                            e.Page = page;
                            Navigate?.Invoke(this, e);
                            if (e.Cancel == false)
                            {
                                // The reused page receives the new parameters only after
                                // NavigateTo was accepted.
                                page.ChangeParameter(Params);
                                e.Status = NavigateStatus.NavigateFinished;
                                Navigate?.Invoke(this, e);
                                // A NavigateFinished listener can close the type; the navigation
                                // then counts as cancelled and nothing is pushed.
                                if (PageCollection.ContainsKey(PageType) == false)
                                {
                                    e.Cancel = true;
                                    e.CancelReason = "Programmbereich wurde beim Neuladen geschlossen";
                                }
                                else
                                {
                                    page.LogNavigationFinish();
                                }

                            }
                            if (e.Cancel == true)
                            {
                                page.LogNavigationCanceled(e.CancelReason);
                                e.CancledPageTitel = Title;
                                e.Status = NavigateStatus.NavigateCancel;
                                Navigate?.Invoke(this, e);
                                Navigating = false;
                                Mouse.OverrideCursor = default;
                                // The lists were not touched, so the page shown before the call is
                                // still current.
                                return CurrentPage;
                            }
                        }
                    }
                    else
                    {
                        // A new type gets its empty area dictionary before construction, so the
                        // presence check after NavigateFinished finds it.
                        PageCollection.Add(PageType, new Dictionary<string, BasePageCore>());
                    }

                    // Reached when no instance is cached for this type and area.
                    if (page == null)
                    {
                        e.Cancel = false;
                        try
                        {
                            // The constructor is chosen to match the types of Params; any
                            // exception becomes CancelError and cancels the navigation.
                            page = (BasePageCore)Activator.CreateInstance(PageType, Params);
                        }
                        catch (Exception ex)
                        {
                            e.CancelReason = "Fehler beim Öffnen des Programmbereiches.";
                            e.CancelError = ex;
                            e.Cancel = true;
                        }

                        if (e.Cancel == false)
                        {
                            page.Title = Title;
                            page.LastParameter = Params;
                            page.LogNavigationTryOpen();
                            e.Status = NavigateStatus.NavigateTo;
                            e.Page = page;
                            // The new page is announced before it is cached, so it is not in the
                            // cache while NavigateTo and NavigateFinished are raised.
                            Navigate?.Invoke(this, e);
                        }
                        if (e.Cancel == false)
                        {
                            e.Status = NavigateStatus.NavigateFinished;
                            Navigate?.Invoke(this, e);
                            if (PageCollection.ContainsKey(PageType) == false)
                            {
                                e.Cancel = true;
                                e.CancelReason = "Programmbereich wurde beim Laden geschlossen.";
                            }
                            else
                            {
                                page.LogNavigationFinish();
                                // Cached only after a finished navigation; the type entry created
                                // above stays when it does not get this far.
                                PageCollection[PageType].Add(Bereich, page);
                            }
                        }
                        if (e.Cancel == true)
                        {
                            // page is null only when construction failed; the attempt is then
                            // logged on the current page with the target type, title and
                            // parameters.
                            if (page != null)
                            {
                                page.LogNavigationCanceled(e.CancelReason);
                            }
                            else
                            {
                                if (CurrentPage != null)
                                {
                                    CurrentPage.LogNavigationCanceled(PageType.Name, Title, Params, e.CancelReason);
                                }
                            }

                            e.Status = NavigateStatus.NavigateCancel;
                            e.CancledPageTitel = Title;
                            Navigate?.Invoke(this, e);
                            Navigating = false;
                            Mouse.OverrideCursor = default;
                            return CurrentPage;
                        }
                    }

                    // Both a reused and a newly created page become the new front of the backward
                    // list.
                    BackwardStack.AddFirst(page);
                    if (HasForwardHistory == true)
                    {
                        // Opening a page discards the pages ahead, as in a browser.
                        ClearForwardHistory();
                    }
                    NotifyHistoryChanged();
                    Navigating = false;
                    return page;
                }
                else
                {
                    // A listener refused to leave the current page; the target was never looked up
                    // or created.
                    CurrentPage?.LogNavigationCanceled(PageType.Name, Title, Params, e.CancelReason);
                    e.CancledPageTitel = Title;
                    e.Status = NavigateStatus.NavigateCancel;
                    Navigate?.Invoke(this, e);
                }
                Navigating = false;
                Mouse.OverrideCursor = default;
                return CurrentPage;
            }
        }

        /// <summary>
        /// Forces Page to reload data from DB the next time it is requested
        /// </summary>
        /// <param name="type"></param>
        /// <param name="Bereich"></param>
        public void ReInit(Type type, string Bereich = null)
        {
            // The current page is refreshed asynchronously on its dispatcher; other cached pages
            // of the type are only flagged through Init. A null Bereich covers every cached area
            // of the type.
            lock (PageCollection)
            {
                if (PageCollection.ContainsKey(type))
                {
                    if (Bereich is null)
                    {
                        foreach (var Page in PageCollection[type].Values)
                        {
                            if (CurrentPage == Page)
                            {
                                // Each foreach iteration has its own Page variable, so the queued
                                // action refers to the page of this iteration. The
                                // DispatcherOperation is discarded, and the refresh runs after the
                                // lock is released.
                                _ = Page.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    Page.RefreshData(null, true);
                                }));
                            }
                            else
                            {
                                Page.Init = true;
                            }
                        }
                    }
                    else
                    {
                        // An empty string is looked up as an ordinary key here, unlike
                        // UpdateEntries, which treats it like null.
                        if (PageCollection[type].ContainsKey(Bereich))
                        {
                            BasePageCore Page = PageCollection[type][Bereich];
                            if (CurrentPage == Page)
                            {
                                _ = Page.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    Page.RefreshData(null, true);
                                }));
                            }
                            else
                            {
                                Page.Init = true;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Passes changed entries to the cached pages of the given type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="Bereich"></param>
        public void UpdateEntries(Type type, string Bereich, BasePageCore sender, object[] entrys)
        {
            lock (PageCollection)
            {
                // Hands the changed entries to every cached page of the type when Bereich is null
                // or empty, otherwise only to that area's page; the calls run synchronously under
                // the lock.
                if (PageCollection.ContainsKey(type))
                {
                    if (String.IsNullOrEmpty(Bereich))
                    {
                        foreach (var Page in PageCollection[type].Values)
                        {
                            Page.UpdateEntrys(sender, entrys);
                        }
                    }
                    else
                    {
                        if (PageCollection[type].ContainsKey(Bereich))
                        {
                            BasePageCore Page = PageCollection[type][Bereich];
                            Page.UpdateEntrys(sender, entrys);
                        }
                    }
                }
            }
        }

        #endregion Navigation

        #region INotifyPropertyChanged

        /// <summary>
        /// 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="PropertyName"></param>
        public void Changed(string PropertyName)
        {
            // Listeners get nothing while a multi-step change is in progress.
            if (SupressNotification == false)
            {
                try
                {
                    // An InvalidOperationException thrown by a handler is swallowed; every other
                    // exception is rethrown unchanged.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
                }
                catch (InvalidOperationException)
                {
                }
                catch
                {
                    throw;
                }
            }
        }

        #endregion INotifyPropertyChanged
    }
}
