/*
 * Tracks which person is active in each group and drives opening, closing and registration
 * switches through events. Open and ActivateRegistration first raise a cancellable BeginOpening or
 * Changing event, then update the shared ActivePersonenList and raise follow-up events.
 * StatusChanged turns each loaded person's status changes into BeginReload, PartialOpened, Opened
 * and Closed events. Most read helpers take the group from MainModule.ActiveGroupId and then query
 * the list. GetActualAbschnitt reads directly from a new data context to pick the current stage of
 * a registration.
 */
using System;
using System.Linq;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Selection;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using System.Collections.Generic;
using Priletra.Navigator;
using System.Security.Principal;
using System.Windows.Input;
using Priletra.life.data.EnhancedProperties;
using Microsoft.EntityFrameworkCore;
#pragma warning disable CS0067 // Das Ereignis wird niemals verwendet.

namespace Priletra.life
{
    public class PersonOperations : ViewModelBase
    {
        /// <summary>
        /// Shared per-group state: which person instance is active in which group and which
        /// registration each has selected; opening, closing and registration changes all go through
        /// it.
        /// </summary>
        private readonly ActiveTnListClass ActivePersonenList = new ActiveTnListClass();

        public PersonOperations()
        {
        }

        public delegate void BeginOpeningEventHandler(object sender, BeginOpeningEventArgs e);

        public delegate void OpenCanceledEventHandler(object sender, OpenCanceledEventArgs e);

        public delegate void PartialOpenedEventHandler(object sender, PartialOpenedEventArgs e);

        public delegate void OpenedEventHandler(object sender, OpenedEventArgs e);

        public delegate void BeginReloadEventHandler(object sender, BeginReloadEventArgs e);

        public delegate void BeginClosingEventHandler(object sender, BeginClosingEventArgs e);

        public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

        public delegate void ActiveRegistrationChangingEventHandler(object sender, ActiveRegistrationChangingEventArgs e);

        public delegate void ActiveRegistrationChangedEventHandler(object sender,
            ActiveRegistrationChangedEventArgs e);

        public event BeginOpeningEventHandler BeginOpening;

        public event OpenCanceledEventHandler OpenCanceled;

        public event PartialOpenedEventHandler PartialOpened;

        public event OpenedEventHandler Opened;

        public event BeginReloadEventHandler BeginReload;

        public event BeginClosingEventHandler BeginClosing;

        public event ClosedEventHandler Closed;

        public event ActiveRegistrationChangingEventHandler ActiveRegistrationChanging;

        public event ActiveRegistrationChangedEventHandler ActiveRegistrationChanged;

        /// <summary>
        /// Evaluated anew on each read, so it follows MainModule.ActiveGroupId; the mutating
        /// methods call Changed("Active") so bindings re-read it.
        /// </summary>
        public AutoLoadPerson? Active => GetActive();

        public AutoLoadPerson? GetActive()
        {
            return GetActive(MainModule.ActiveGroupId);
        }

        public AutoLoadPerson? GetActive(int? GroupId)
        {
            // Returns null both when no group is given and when the group has no person, so
            // callers cannot tell these cases apart.
            if (!GroupId.HasValue || !ActivePersonenList.ContainsByGroup(GroupId.Value)) return null;
            return ActivePersonenList.GetByGroup(GroupId.Value);
        }

        public void Close(int PersonId)
        {
            ActivePersonenList.RemoveTn(PersonId);
            // Notifies bindings on Active, since removing the person may leave the current group
            // without one.
            Changed("Active");
        }

        /// <summary>
        /// Returns null when no group is active and also after a new person was opened into the
        /// group, true when this instance already is the group's person, and false when a
        /// BeginOpening handler cancelled.
        /// </summary>
        public bool? Open(int PersonId)
        {
            if (MainModule.ActiveGroupId is null)
                return null;

            var gid = (int)MainModule.ActiveGroupId;
            var beginOpening = new BeginOpeningEventArgs();

            AutoLoadPerson? tn;
            // An instance already open in any group is reused, so one person object can be shared
            // by several groups; only newly built instances get the StatusChanged handler here.
            if (ActivePersonenList.ContainsByTn(PersonId))
            {
                tn = ActivePersonenList.GetById(PersonId);
            }
            else
            {
                tn = new AutoLoadPerson(PersonId);
                tn.StatusChanged += StatusChanged;
            }

            // An instance whose status fell below Created is not reused; a fresh instance is
            // created and subscribed instead.
            if (tn.Status < TnOpenStatus.Created)
            {
                // Wurde bereits einmal public geschlossen
                tn = new AutoLoadPerson(PersonId);
                tn.StatusChanged += StatusChanged;
            }

            // Only a group whose current person differs from tn goes through the opening steps;
            // opening the same instance again returns true without raising events.
            if (ActivePersonenList.GetByGroup(gid) != tn)
            {
                // OK -> Open()
                beginOpening.GroupId = gid;
                beginOpening.Tn = tn;
                BeginOpening?.Invoke(this, beginOpening);

                // A listener may veto the switch; nothing has been added to the list yet, so the
                // group keeps its previous person.
                if (beginOpening.Cancel)
                {
                    // The cancel event and message are skipped when the group's active person, as
                    // reported by MainModule.TeilnehmerOperations, already is this person.
                    if (MainModule.TeilnehmerOperations.GetActive(gid)?.ID != PersonId)
                    {
                        OpenCanceled?.Invoke(this, new OpenCanceledEventArgs(gid, tn, beginOpening.CancelReason));
                        Msg.Show("Bestandsmanager", "Wechsel nicht möglich",
                                 $"Die aktive Person kann derzeit aus folgendem Grund nicht gewechselt werden:<br/><br/>{beginOpening.CancelReason}");
                    }

                    return false;
                }

                // Added before PartialOpened so that handlers looking up the group already find
                // tn; the event carries only this group and the instance's current status.
                ActivePersonenList.Add(tn, gid);
                
                // Pegt die aktuellen Daten im Datenkontext!!!
                PartialOpened?.Invoke(this, new PartialOpenedEventArgs(new[] { gid }, tn, tn.Status));

                // Page frames are told about the group change before Active bindings are notified.
                PageFrame.GroupsChanging();
                Changed("Active");
            }
            else
                return true;

            return null;
        }

        public void Reload()
        {
            MainModule.GetRightsManager().ReloadZuständigkeiten();
            Active?.Refresh();
        }

        public void ActivateRegistration(int GroupID, AutoLoadPerson Tn, Teilnahmeverlauf? TnV)
        {
            // Registration bookkeeping and events happen only once the person has loaded past
            // Created; in every case the method ends by calling Tn.ActivateRegistration().
            if (Tn.Status > TnOpenStatus.Created)
            {
                // The previous registration is read before listeners run, so both old and new can
                // be passed to Changing and Changed.
                var oldTnV = GetActiveRegistration(Tn, GroupID);
                var changeArgs = new ActiveRegistrationChangingEventArgs(oldTnV, TnV, Tn, GroupID);

                ActiveRegistrationChanging?.Invoke(this, changeArgs);

                if (changeArgs.Cancel) // Keine Änderung
                {
                    // The abort message shows only if the group's active person is this one; this
                    // step expects GetActive(GroupID) to return a person, because its ID is read
                    // directly.
                    if (MainModule.TeilnehmerOperations.GetActive(GroupID).ID == Tn.ID)
                        Msg.Show("Bestandsmanager", "Laden abgebrochen",
                                 $"Das Laden der Teilnahme wurde abgebrochen. Grund:<br/>{changeArgs.CancelReason}");
                }
                else
                {
                    if (Tn.Status > TnOpenStatus.Created)
                    {
                        ActivePersonenList.SetActiveReg(Tn, GroupID, TnV);
                        // Changed is raised in the finally block, so listeners learn of the new
                        // registration even when starting the delayed contract activation throws;
                        // the exception still propagates afterwards.
                        try
                        {
                            // The active contract follows the registration only when the setting
                            // is on and the registration has a contract, and it is started only if
                            // another contract is active; e.g. a registration with contract 7
                            // while 7 is already active starts nothing.
                            if (TnV != null && TnV.AuftragID != null && App.Settings.SyncActivAuftragWithActivTn)
                            {
                                if (AuftragContainer.AktivAuftragID != TnV.AuftragID)
                                {
                                    AuftragContainer.ActivateAuftragDelayed.StartWith(TnV.AuftragID.Value);
                                }
                            }
                        }
                        finally
                        {
                            ActiveRegistrationChanged?.Invoke(
                                this,
                                new ActiveRegistrationChangedEventArgs(oldTnV, TnV, Tn, GroupID));
                        }
                    }
                }
            }

            Tn.ActivateRegistration();
        }
        
        
        /// <summary>
        /// Repeats Tn.ActivateRegistration() for the current group's person without raising the
        /// registration events.
        /// </summary>
        public void UpdateActiveRegistration()
        {
            if (HasActive)
                GetActive().ActivateRegistration();
        }

        public Teilnahmeverlauf? GetActiveRegistration()
        {
            // Without an active group the lookup uses group 0.
            return GetActiveRegistration(MainModule.ActiveGroupId ?? 0);
        }

        public Teilnahmeverlauf GetActiveRegistration(int GroupID)
        {
            return GetActiveRegistration(GetActive(GroupID), GroupID);
        }

        public Teilnahmeverlauf? GetActiveRegistration(AutoLoadPerson? Tn, int GroupID)
        {
            if (Tn is null) return null;

            // A person may have a different selected registration in each group, so the lookup
            // needs both.
            return ActivePersonenList.ActiveReg(Tn, GroupID);
        }

        public int[] GetActiveRegistrationIDs()
        {
            var tn = GetActive();
            // No active person yields an empty array rather than null.
            if (tn is null) return Array.Empty<int>();
            return GetActiveRegistrationIDs(tn, MainModule.ActiveGroupId ?? 0).ToArray();
        }

        public IEnumerable<int> GetActiveRegistrationIDs(AutoLoadPerson Tn, int GroupID)
        {
            // The person decides the order, given the registration selected in this group, which
            // may be null.
            return Tn.GetRegistrationOrder(GetActiveRegistration(Tn, GroupID));
        }

        public TeilnahmeverlaufsStufen? GetActualAbschnitt(int TeilnahmeverlaufID)
        {
            // A separate context named for this call; it is disposed when the method returns.
            using var ctx = ConnectionManager.NewDataContext("PersonOperationsGetActualAbschnitt");

            // The server's time, not the local clock, decides which stages have started or are
            // still running.
            var ActualTime = ctx.ServerTime;
            
            // The first query keeps non-deleted stages with no real start or a real start not
            // after now; it puts still-running ones (no real end, or an end not yet passed) first,
            // then orders by latest real start, earliest real end, latest planned start and
            // earliest planned end, and takes one. The appended query supplies the non-deleted
            // stage with the earliest real start as a fallback. FirstOrDefault takes the first row
            // of the concatenation, or null when no non-deleted stage exists. Example: a stage
            // that ended last month and an open-ended one begun last week both qualify; the open
            // one wins.
            return (from cur in ctx.TeilnahmeverlaufsStufen.Include(n => n.Auftragsstufe)
                    where cur.TeilnahmeverlaufID == TeilnahmeverlaufID && 
                          cur.TechDaten.Geloescht == false && 
                          ( 
                             cur.RealerZeitraum.Von == null ||
                             cur.RealerZeitraum.Von <= ActualTime
                          )
                    orderby (cur.RealerZeitraum.Bis == null || cur.RealerZeitraum.Bis >= ActualTime) descending,
                            cur.RealerZeitraum.Von descending,
                            cur.RealerZeitraum.Bis,
                            cur.GeplanterZeitraum.Von descending,
                            cur.GeplanterZeitraum.Bis
                    select cur).Take(1)
                   .Concat((from cur in ctx.TeilnahmeverlaufsStufen.Include(n => n.Auftragsstufe)
                            where cur.TeilnahmeverlaufID == TeilnahmeverlaufID && cur.TechDaten.Geloescht == false
                            orderby cur.RealerZeitraum.Von
                            select cur).Take(1))
                   .FirstOrDefault();
        }

        private void StatusChanged(object sender, AutoLoadPerson.StatusChangedEventArgs e)
        {
            // Only AutoLoadPerson instances subscribe this handler, through Open, and the cast
            // relies on that.
            var TN = (AutoLoadPerson)sender;
            // Branches are tested in order, so Completed is handled before the general
            // above-Created case, and a Disposed status reaches its branch only if it is not above
            // Created.
            if (e.NewStatus == TnOpenStatus.Created)
            {
                // Every group the person is active in is reported, since one instance may be open
                // in several groups.
                BeginReload?.Invoke(this, new BeginReloadEventArgs(ActivePersonenList.GetGroupIDsOfTn(TN), TN));
            }
            else if (e.NewStatus == TnOpenStatus.Completed)
            {
                // Normal users always get Opened; for support users the short-circuit runs
                // CheckDeletedPerson, whose false result after a restore suppresses Opened.
                if (!Identity.IdentityManager.User.IsSeltaniaSupport || CheckDeletedPerson(TN))
                {
                    Opened?.Invoke(this, new OpenedEventArgs(ActivePersonenList.GetGroupIDsOfTn(TN), TN));
                }

                // Clears the busy cursor that intermediate loading states set.
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            else if(e.NewStatus > TnOpenStatus.Created)
            {
                PartialOpened?.Invoke(this, new PartialOpenedEventArgs(ActivePersonenList.GetGroupIDsOfTn(TN), TN, e.NewStatus));
                // Intermediate states show the app-starting cursor until Completed clears it.
                System.Windows.Input.Mouse.OverrideCursor = Cursors.AppStarting;
            }
            else if (e.NewStatus == TnOpenStatus.Disposed)
            {
                Closed?.Invoke(this, new ClosedEventArgs(TN));
            }
        }

        /// <summary>
        /// Returns true when the person is not deleted or a support user leaves it deleted, and
        /// false when a non-support user meets a deleted person or a support user restores it.
        /// </summary>
        private bool CheckDeletedPerson(AutoLoadPerson Person)
        {
            if (Person.Data.TechDaten.Geloescht)
            {
                if (Identity.IdentityManager.User.IsSeltaniaSupport)
                {
                    var Answer = Msg.Show("Bestandsmanager",
                                          Person.PersonTypeText + " gelöscht",
                                          $"{Person.PersonTypeTextArticleGenusUpper} wurde am {Person.Data.TechDaten.GeloeschtDatum:d} um {Person.Data.TechDaten.GeloeschtDatum:t} Uhr von Benutzer {Person.Data.TechDaten.GeloeschtUser} gelöscht.",
                                          customButtons: new MsgCustomButtons
                                                             {
                                                                 Button1Content = "Ok",
                                                                 Button2Content = "Wiederherstellen",
                                                                 MsgButtons     = MsgButtons.CustomButtons1And2
                                                             },
                                          MsgIcons.Information);
                    // Button2 is the restore choice, and restoring still needs a second Yes;
                    // otherwise the method falls through to true.
                    if (Answer == MsgResult.Button2)
                    {
                        if (Msg.Show("Teilnehmer wiederherstellen", "Hinweis zu EMAW-Daten",
                                     "Falls beim Löschen des Teilnehmers die EMAW-Nachrichten wieder freigegeben worden sind, müssen diese nach dem Wiederherstellen angepasst bzw. neu zugewiesen werden.",
                                     MsgButtons.YesNo,
                                     MsgIcons.Warning)
                            == MsgResult.Yes)
                        {
                            Person.UnDelete();

                            // The person filter is refreshed after the undelete, and returning
                            // false keeps Opened from being raised for this load.
                            TeilnehmerFilter.Refresh();
                            return false;
                        }
                    }
                }
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Method form for a given person and group; the HasActiveRegistration property checks the
        /// current group instead.
        /// </summary>
        public bool get_HasActiveRegistration(AutoLoadPerson Tn, int GroupID)
        {
            return GetActiveRegistration(Tn, GroupID) != null;
        }

        public bool HasActiveRegistration => GetActiveRegistration() != null;

        public bool HasActive => GetActive() != null;

        public void CloseAll()
        {
            // Clears every group, then notifies Active bindings once.
            ActivePersonenList.RemoveAll();

            Changed("Active");
        }

        public void CloseGroup(int GroupID)
        {
            ActivePersonenList.Remove(GroupID);
            Changed("Active");
        }

        public void CopyGroupTN(int OldGroupID, int NewGroupID)
        {
            // Unlike the close methods, this call does not raise Changed, so Active bindings are
            // not notified.
            ActivePersonenList.CopyGroup(OldGroupID, NewGroupID);
        }

        /// <summary>
        /// Detaches the handler that Open attached, after which the instance no longer drives this
        /// object's events.
        /// </summary>
        public void RemoveStatusHandler(AutoLoadPerson tn)
        {
            tn.StatusChanged -= StatusChanged;
        }

        public void RefreshRegistrations(AutoLoadPerson Tn)
        {
            ActivePersonenList.RefreshRegistrations(Tn);
        }

        public void RefreshTn(int TnID)
        {
            // An unknown ID is ignored, since a null lookup result is skipped.
            var Tn = ActivePersonenList.GetById(TnID);
            Tn?.Refresh();
        }

        public void RefreshReg(int TvID)
        {
            // Refreshes whatever GetByReg returns for the registration ID, skipping a null result.
            var Tv = ActivePersonenList.GetByReg(TvID);
            Tv?.Refresh();
        }

        /// <summary>
        /// Compares the enum member's name with the contract type's abbreviation, ordinal and
        /// case-sensitive, and expects the current group to have an active registration with a
        /// contract. A call with a single argument binds to this overload rather than the params
        /// one.
        /// </summary>
        public bool IsAuftragstyp(Auftragstyp projectTypeValue)
        {
            var projectType = GetActiveRegistration().Auftrag.Typ.Kuerzel;
            return String.Compare(Enum.GetName(typeof(Auftragstyp), projectTypeValue),
                                  projectType,
                                  StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// Returns false without an active registration or contract; otherwise it maps the contract
        /// type through AufträgeManager and tests membership.
        /// </summary>
        public bool IsAuftragstyp(params Auftragstyp[] projectTypeValues)
        {
            var projectType = GetActiveRegistration()?.Auftrag;

            if (projectType == null) return false;

            return projectTypeValues.Contains(AufträgeManager.GetAuftragstyp(projectType.Typ));
        }

        public AuftraegeEnhancedProperties GetEnhancedProperties()
        {
            var projectType = GetActiveRegistration()?.Auftrag;
            // Null without an active registration or contract.
            if (projectType == null) return null;

            return AufträgeManager.GetEnhancedProperties(projectType);
        }

        protected override bool ChangeTrackingEnabled => false;

        #region EventArgs

        /// <summary>
        /// Base for events about a single group; PersonGroupEventArgs carries all groups of the
        /// person instead.
        /// </summary>
        public abstract class PersonEventArgs : EventArgs
        {
            protected PersonEventArgs() { }

            public int GroupId { get; set; }

            public AutoLoadPerson Tn { get; set; }
        }

        public abstract class PersonGroupEventArgs : EventArgs
        {
            protected PersonGroupEventArgs()
            {
            }

            public IEnumerable<int> GroupIDs { get; set; }

            public AutoLoadPerson Tn { get; set; }
        }

        #region BeginOpening

        public class BeginOpeningEventArgs : PersonEventArgs
        {
            public BeginOpeningEventArgs()
            {
            }

            /// <summary>
            /// Set by a BeginOpening handler to stop Open; CancelReason then appears in the message
            /// shown to the user.
            /// </summary>
            public bool Cancel { get; set; }

            public string CancelReason { get; set; } = string.Empty;
        }

        #endregion BeginOpening

        #region OpenCanceled

        public class OpenCanceledEventArgs : PersonEventArgs
        {
            public OpenCanceledEventArgs(int GroupId, AutoLoadPerson Tn, string Reason)
            {
                this.GroupId = GroupId;
                this.Tn = Tn;

                this.Reason = Reason;
            }

            public string Reason { get; set; }
        }

        #endregion OpenCanceled

        #region PartialOpened

        public class PartialOpenedEventArgs : PersonGroupEventArgs
        {
            public PartialOpenedEventArgs(IEnumerable<int> GroupIDs, AutoLoadPerson Tn, TnOpenStatus Status)
            {
                this.GroupIDs = GroupIDs;
                this.Status = Status;
                this.Tn = Tn;
            }

            public TnOpenStatus Status { get; set; }
        }

        #endregion PartialOpened

        #region Opened

        public class OpenedEventArgs : PersonGroupEventArgs
        {
            public OpenedEventArgs(IEnumerable<int> GroupIDs, AutoLoadPerson Tn)
            {
                this.GroupIDs = GroupIDs;
                this.Tn = Tn;
            }
        }

        #endregion Opened

        #region Closed

        public class ClosedEventArgs : PersonGroupEventArgs
        {
            /// <summary>
            /// GroupIDs stays unset here, unlike the other group events.
            /// </summary>
            public ClosedEventArgs(AutoLoadPerson Tn)
            {
                this.Tn = Tn;
            }
        }

        #endregion Closed

        #region Closing

        public class BeginClosingEventArgs : PersonGroupEventArgs
        {
            public BeginClosingEventArgs(IEnumerable<int> GroupIDs, AutoLoadPerson Tn)
            {
                this.GroupIDs = GroupIDs;
                this.Tn = Tn;
            }
        }

        #endregion

        #region BeakingReload

        /// <summary>
        /// Raised when a person's status becomes Created, with all groups the person is active in.
        /// </summary>
        public class BeginReloadEventArgs : PersonGroupEventArgs
        {
            public BeginReloadEventArgs(IEnumerable<int> GroupIDs, AutoLoadPerson Tn)
            {
                this.GroupIDs = GroupIDs;
                this.Tn = Tn;
            }
        }

        #endregion BeakingReload

        #region ActiveRegistrationChanging

        public class ActiveRegistrationChangedEventArgs : PersonEventArgs
        {
            public ActiveRegistrationChangedEventArgs(Teilnahmeverlauf OldActiveRegistration,
                                                      Teilnahmeverlauf NewActiveRegistration,
                                                      AutoLoadPerson Tn,
                                                      int GroupID)
            {
                this.OldActiveRegistration = OldActiveRegistration;
                this.NewActiveRegistration = NewActiveRegistration;
                GroupId                    = GroupID;
                this.Tn                    = Tn;
            }

            public Teilnahmeverlauf OldActiveRegistration { get; set; }

            public Teilnahmeverlauf NewActiveRegistration { get; set; }
        }

        /// <summary>
        /// Adds a veto to the changed arguments; when Cancel is set after the Changing event,
        /// ActivateRegistration skips updating the list and raising Changed.
        /// </summary>
        public class ActiveRegistrationChangingEventArgs : ActiveRegistrationChangedEventArgs
        {
            public ActiveRegistrationChangingEventArgs(Teilnahmeverlauf OldActiveRegistration,
                                                       Teilnahmeverlauf NewActiveRegistration,
                                                       AutoLoadPerson Tn,
                                                       int GroupID) : base(OldActiveRegistration,
                                                                           NewActiveRegistration,
                                                                           Tn,
                                                                           GroupID)
            {
            }

            public bool Cancel { get; set; }

            public string CancelReason { get; set; } = string.Empty;
        }

        #endregion ActiveRegistrationChanging;

        #endregion EventArgs

    }
}
