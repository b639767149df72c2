/*
 * Edits the dated history of access rights for one object in the page-rights wizard, driven by
 * bound trigger properties rather than methods. Setting newRight to true applies the level
 * newLevel from newDate onward. It first finds the entries that lie before newDate, contain it and
 * follow it, then trims, merges, marks deleted or splits them so their periods line up with the
 * new one, and finally adds any remaining new entry to _rights, DataProvider.list and db. Setting
 * endRight to true closes the open-ended manual entry at newDate and puts an AUTO entry at
 * parentLevel first in the lists. Entries whose GeaendertUser is "AUTO" are removed from the lists
 * without the deletion mark that manual entries get. Both setters raise change notifications and
 * set DataProvider.RightsChanged (endRight only when it found an entry), and they suggest a
 * follow-up newLevel after adding an entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using System.ComponentModel;
using Priletra.life.Enumerations;
using Priletra.life.data;
using Raldero.Components.Controls;
using DevExpress.Xpf.Editors;

namespace Priletra.life {
    /// <summary>
    /// Interaction logic for ChangePageRightsWizard.xaml
    /// </summary>
    public partial class ChangePageRightsWizard : Raldero.Components.Windows.ThemedWindow {

        public partial class RightsDataProvider : INotifyPropertyChanged {

            public partial class RightObject : INotifyPropertyChanged {
                /// <summary>
                /// Returns a fresh list copied from _rights on each read, so the queries below work
                /// on a snapshot and each Changed("Rights") hands bindings a new collection
                /// instance.
                /// </summary>
                public IEnumerable<AccessRights> Rights => _rights.ToList();

                /// <summary>
                /// Opening the input resets newDate to the current local time cut to whole minutes,
                /// e.g. 14:37:52.123 becomes 14:37:00; closing it leaves newDate unchanged. The
                /// newDate notification is raised before the one for newRightOpen.
                /// </summary>
                public bool newRightOpen {
                    get { return _newRightOpen; }
                    set {
                        _newRightOpen = value;
                        if (value) {
                            DateTime now = DateTime.Now;
                            newDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0, 0); 
                            Changed("newDate");
                        }
                        Changed("newRightOpen");
                    }
                }
                /// <summary>
                /// Command-style property: reads always give false, and only setting true applies
                /// newLevel from newDate; setting false does nothing.
                /// </summary>
                public bool newRight {
                    get { return false; }
                    set {
                        if (value) {

                            // Logs the target object, each DataProvider key (written as NULL when
                            // unset) and the description of newLevel, looked up through the type
                            // of LevelEnum.
                            Log.Info("Berechtigungs-Assistent Setze Berechtigung: Object=" + this.Bezeichnung + " PersonID=" + ((DataProvider.PersonID == null) ? "NULL" : DataProvider.PersonID.ToString()) + " MandantID=" + ((DataProvider.MandantenID == null) ? "NULL" : DataProvider.MandantenID.ToString()) + " GruppenID=" + ((DataProvider.GroupID == null) ? "NULL" : DataProvider.GroupID.ToString()) + " ZuständigkeitID=" + ((DataProvider.ZuständigkeitID == null) ? "NULL" : DataProvider.ZuständigkeitID.ToString()) + " TypID=" + ((DataProvider.AuftragTypID == null) ? "NULL" : DataProvider.AuftragTypID.ToString()) + " -> " + EnumFunctions.GetEnumDescription(newLevel, LevelEnum.GetType(), true));
                            // Candidate entry starting at newDate with the filter keys from
                            // DataProvider. Only the branches that fit it against a later entry
                            // set its end, and it becomes null wherever an existing entry absorbs
                            // the change.
                            AccessRights new_ar = new AccessRights() {
                                AuftragstypID = DataProvider.AuftragTypID,
                                MandantID = DataProvider.MandantenID,
                                PersonID = DataProvider.PersonID,
                                ZuständigkeitID = DataProvider.ZuständigkeitID,
                                TeilnehmerfilterID = DataProvider.GroupID,
                                ObjectID = this.ObjectID,
                                Zeitraum = new data.ValueTypeClasses.ZeitraumType() {
                                    Von = newDate,
                                },
                                Level = newLevel
                            };
                            // Insertion position in _rights for the new entry: 0 puts it first, -1
                            // appends it, and any other value places it just before the neighbour
                            // found below.
                            int index = 0;
                            // Latest-starting entry before newDate: either bounded and ending at
                            // or before it, or open-ended and starting before it (or with no
                            // start). Example: with one entry ending 1 March, one open-ended from
                            // 5 March and newDate on 10 March, the 5 March entry is chosen.
                            AccessRights prevRight = Rights.Where(r => (r.Zeitraum.Bis == null && (r.Zeitraum.Von == null || r.Zeitraum.Von < newDate)) || (r.Zeitraum.Bis != null && r.Zeitraum.Bis <= newDate)).OrderByDescending(r => r.Zeitraum.Von).FirstOrDefault();
                            // Bounded entry whose period contains newDate, with the start
                            // inclusive and the end exclusive; entries without a start or without
                            // an end never match here.
                            AccessRights endRight = Rights.Where(r => r.Zeitraum.Von != null && r.Zeitraum.Von <= newDate && (r.Zeitraum.Bis != null && r.Zeitraum.Bis > newDate)).FirstOrDefault();
                            // Earliest entry after newDate: either one starting later, or one with
                            // no start that ends after newDate. Ascending order puts a missing
                            // start first, so such a start-less entry wins over any later-starting
                            // one.
                            AccessRights nextRight = Rights.Where(r => (r.Zeitraum.Von == null && (r.Zeitraum.Bis != null && r.Zeitraum.Bis > newDate)) || (r.Zeitraum.Von != null && r.Zeitraum.Von > newDate)).OrderBy(r => r.Zeitraum.Von).FirstOrDefault();
                            if (endRight != null) {
                                // Nothing changes when the containing entry is manual and already
                                // has the requested level; an AUTO containing entry is handled
                                // even at the same level.
                                if (endRight.Level != new_ar.Level || endRight.TechDaten.GeaendertUser == "AUTO") {
                                    // The entry directly after the containing one already has the
                                    // requested level, so it is stretched back to newDate instead
                                    // of adding a new entry.
                                    if (nextRight != null && nextRight.Zeitraum.Von == endRight.Zeitraum.Bis && nextRight.Level == new_ar.Level) {
                                        // The containing entry starts exactly at newDate, so it is
                                        // fully covered and can be removed.
                                        if (endRight.Zeitraum.Von == new_ar.Zeitraum.Von) {
                                            // A manual predecessor that ends where the containing
                                            // entry starts also has the level. It absorbs the
                                            // whole span up to the follower's end, and both the
                                            // containing entry and the follower are removed, so
                                            // three entries merge into one.
                                            if (prevRight != null && prevRight.Zeitraum.Bis == endRight.Zeitraum.Von && prevRight.Level == new_ar.Level && prevRight.TechDaten.GeaendertUser != "AUTO") {
                                                prevRight.Zeitraum.Bis = nextRight.Zeitraum.Bis;
                                                prevRight.TechDaten.GeaendertDatum = DateTime.Now;
                                                // Manual entries are marked deleted with the time
                                                // and the acronym of the current RightsGuard user;
                                                // AUTO entries are only dropped from the lists
                                                // below.
                                                if (endRight.TechDaten.GeaendertUser != "AUTO") {
                                                    endRight.TechDaten.Geloescht = true;
                                                    endRight.TechDaten.GeloeschtDatum = DateTime.Now;
                                                    endRight.TechDaten.GeloeschtUser = ((RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                                                }
                                                nextRight.TechDaten.Geloescht = true;
                                                nextRight.TechDaten.GeloeschtDatum = DateTime.Now;
                                                nextRight.TechDaten.GeloeschtUser = ((RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                                                // Removed from both the wizard's own list and
                                                // DataProvider.list so that the two stay in step.
                                                _rights.Remove(endRight);
                                                _rights.Remove(nextRight);
                                                DataProvider.list.Remove(endRight);
                                                DataProvider.list.Remove(nextRight);
                                            } else {
                                                // Without a matching predecessor, the follower
                                                // simply starts at newDate and takes the place of
                                                // the containing entry.
                                                nextRight.Zeitraum.Von = new_ar.Zeitraum.Von;
                                                nextRight.TechDaten.GeaendertDatum = DateTime.Now;
                                                if (endRight.TechDaten.GeaendertUser != "AUTO") {
                                                    endRight.TechDaten.Geloescht = true;
                                                    endRight.TechDaten.GeloeschtDatum = DateTime.Now;
                                                    endRight.TechDaten.GeloeschtUser = ((RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                                                }
                                                _rights.Remove(endRight);
                                                DataProvider.list.Remove(endRight);
                                            }
                                        } else {
                                            // The containing entry starts before newDate, so it is
                                            // cut at newDate and the follower starts there.
                                            // Example: a containing entry for 1–20 March, a
                                            // follower from 20 March and newDate on 10 March give
                                            // 1–10 March and a follower from 10 March.
                                            endRight.Zeitraum.Bis = new_ar.Zeitraum.Von;
                                            endRight.TechDaten.GeaendertDatum = DateTime.Now;
                                            nextRight.Zeitraum.Von = new_ar.Zeitraum.Von;
                                        }
                                        // The follower carries the new level, so no separate entry
                                        // is added.
                                        new_ar = null;
                                    } else if (endRight.Zeitraum.Von == new_ar.Zeitraum.Von) {
                                        // A manual predecessor with the requested level that ends
                                        // at newDate takes over the containing entry's span.
                                        if (prevRight != null && prevRight.Zeitraum.Bis == endRight.Zeitraum.Von && prevRight.Level == new_ar.Level && prevRight.TechDaten.GeaendertUser != "AUTO") {
                                            prevRight.Zeitraum.Bis = endRight.Zeitraum.Bis;
                                            prevRight.TechDaten.GeaendertDatum = DateTime.Now;
                                            if (endRight.TechDaten.GeaendertUser != "AUTO") {
                                                endRight.TechDaten.Geloescht = true;
                                                endRight.TechDaten.GeloeschtDatum = DateTime.Now;
                                                endRight.TechDaten.GeloeschtUser = ((RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                                            }
                                            _rights.Remove(endRight);
                                            DataProvider.list.Remove(endRight);
                                            new_ar = null;
                                        } else {
                                            // A manual containing entry simply gets the new level
                                            // in place.
                                            if (endRight.TechDaten.GeaendertUser != "AUTO") {
                                                endRight.Level = new_ar.Level;
                                                endRight.TechDaten.GeaendertDatum = DateTime.Now;
                                                new_ar = null;
                                            } else {
                                                // An AUTO containing entry is swapped for the new
                                                // entry, which inherits its end; index stays 0, so
                                                // the new entry goes first.
                                                new_ar.Zeitraum.Bis = endRight.Zeitraum.Bis;
                                                _rights.Remove(endRight);
                                                DataProvider.list.Remove(endRight);
                                            }
                                        }
                                    } else {
                                        // Split: the new entry covers newDate up to the old end,
                                        // and the containing entry is cut back to newDate.
                                        // Example: a containing entry for 1–20 March and newDate
                                        // on 10 March give 1–10 March plus a new entry for 10–20
                                        // March.
                                        new_ar.Zeitraum.Bis = endRight.Zeitraum.Bis;
                                        endRight.Zeitraum.Bis = new_ar.Zeitraum.Von;
                                        endRight.TechDaten.GeaendertDatum = DateTime.Now;
                                        // The new entry is inserted directly before the entry it
                                        // was split from.
                                        index = _rights.IndexOf(endRight);
                                    }
                                } else {
                                    // A manual entry already at the requested level leaves nothing
                                    // to do.
                                    new_ar = null;
                                }
                            } else if (prevRight == null) {
                                if (nextRight == null) {
                                    // No entries exist yet, so the new right starts open-ended.
                                    index = 0;
                                } else if (nextRight.Zeitraum.Von == null) {
                                    // This follower has no start but ends after newDate, so it
                                    // covers newDate; it is cut back to end at newDate.
                                    nextRight.Zeitraum.Bis = new_ar.Zeitraum.Von;
                                    nextRight.TechDaten.GeaendertDatum = DateTime.Now;

                                    // Next entry that actually starts after newDate. If it already
                                    // has the requested level, it is pulled back to newDate and
                                    // takes the place of a new entry.
                                    AccessRights nextNextRight = Rights.Where(r => (r.Zeitraum.Von != null && r.Zeitraum.Von > newDate)).OrderBy(r => r.Zeitraum.Von).FirstOrDefault();
                                    if (nextNextRight != null && nextNextRight.Level == new_ar.Level) {
                                        nextNextRight.Zeitraum.Von = new_ar.Zeitraum.Von;
                                        new_ar = null;
                                    } else {
                                        // Otherwise the new entry is inserted at the position of
                                        // the cut start-less entry.
                                        new_ar.Zeitraum.Bis = nextRight.Zeitraum.Bis;
                                        index = _rights.IndexOf(nextRight);
                                    }
                                } else if (nextRight.Level == new_ar.Level) {
                                    nextRight.Zeitraum.Von = new_ar.Zeitraum.Von;
                                    nextRight.TechDaten.GeaendertDatum = DateTime.Now;
                                    new_ar = null;
                                } else {
                                    // The new entry fills the stretch from newDate to the
                                    // follower's start and is appended at the end of _rights.
                                    // Example: a follower from 20 March and newDate on 10 March
                                    // give a new entry for 10–20 March.
                                    new_ar.Zeitraum.Bis = nextRight.Zeitraum.Von;
                                    index = -1;
                                }
                            } else if (nextRight == null) {
                                index = 0;
                                // The predecessor is open-ended and started before newDate.
                                if (prevRight.Zeitraum.Bis == null) {
                                    // A manual open-ended predecessor at the requested level
                                    // already grants it, so nothing is added. Otherwise the
                                    // predecessor is closed at newDate and the new entry follows
                                    // it.
                                    if (prevRight.Level == new_ar.Level && prevRight.TechDaten.GeaendertUser != "AUTO") {
                                        new_ar = null;
                                    } else {
                                        prevRight.Zeitraum.Bis = new_ar.Zeitraum.Von;
                                        prevRight.TechDaten.GeaendertDatum = DateTime.Now;
                                    }
                                } else {
                                    // The predecessor is already closed. This looks for an
                                    // open-ended entry starting where it ends, such as one
                                    // starting exactly at newDate, which none of the three queries
                                    // above matches.
                                    nextRight = Rights.Where(r => r.Zeitraum.Von == prevRight.Zeitraum.Bis && r.Zeitraum.Bis == null).FirstOrDefault();
                                    if (nextRight != null) {
                                        // An AUTO fallback after prevRight is removed. If
                                        // prevRight already holds the requested level it is
                                        // reopened, otherwise the new entry takes over. A manual
                                        // follower instead takes the new level in place.
                                        if (nextRight.TechDaten.GeaendertUser == "AUTO") {
                                            _rights.Remove(nextRight);
                                            DataProvider.list.Remove(nextRight);
                                            if (prevRight.Level == new_ar.Level) {
                                                prevRight.Zeitraum.Bis = null;
                                                prevRight.TechDaten.GeaendertDatum = DateTime.Now;
                                                new_ar = null;
                                            }
                                        } else {
                                            if (nextRight.Level != new_ar.Level) {
                                                nextRight.Level = new_ar.Level;
                                                nextRight.TechDaten.GeaendertDatum = DateTime.Now;
                                            }
                                            new_ar = null;
                                        }
                                    } else {
                                        // With no such follower, the predecessor's end moves to
                                        // newDate so it reaches the new entry. Example: a
                                        // predecessor ending 1 March and newDate on 10 March give
                                        // a predecessor ending 10 March.
                                        prevRight.Zeitraum.Bis = new_ar.Zeitraum.Von;
                                        prevRight.TechDaten.GeaendertDatum = DateTime.Now;
                                    }
                                }
                            } else {
                                // newDate lies in a gap, or on a boundary, between a predecessor
                                // and a later follower. A predecessor ending exactly at newDate
                                // with the requested level is stretched up to the follower's
                                // start, which covers the gap without a new entry.
                                if (prevRight.Zeitraum.Bis == new_ar.Zeitraum.Von && prevRight.Level == new_ar.Level) {
                                    prevRight.Zeitraum.Bis = nextRight.Zeitraum.Von;
                                    prevRight.TechDaten.GeaendertDatum = DateTime.Now;
                                    new_ar = null;
                                } else {
                                    // Otherwise the new entry spans from newDate up to the
                                    // follower's start and is inserted at the predecessor's
                                    // position.
                                    new_ar.Zeitraum.Bis = nextRight.Zeitraum.Von;
                                    index = _rights.IndexOf(prevRight);
                                }
                            }

                            // Each branch that did not set new_ar to null adds it to _rights at
                            // the chosen index; DataProvider.list always receives it at the end.
                            if (new_ar != null) {
                                if (index == -1) {
                                    _rights.Add(new_ar);
                                } else {
                                    _rights.Insert(index, new_ar);
                                }
                                DataProvider.list.Add(new_ar);
                            }


                            // Only the registration with db runs under the lock; the list edits
                            // above run outside it.
                            lock (db){
                                if (new_ar != null) {
                                    new_ar.TechDaten.GeaendertDatum = DateTime.Now;
                                    db.AccessRights.Add(new_ar);
                                    // After an actual insertion, the inputs are prepared for the
                                    // next one: newDate moves one day ahead, and newLevel gets a
                                    // suggested value based on the type of LevelEnum. When an
                                    // existing entry absorbed the change, both stay as they were.
                                    newDate = newDate.Value.AddDays(1);
                                    // Suggestions by level type: TnFilter gives 10 after 0 and 0
                                    // otherwise; Page and Command give 0 after 10 and 10
                                    // otherwise.
                                    switch (LevelEnum) {
                                        case AccessLevelTnFilter t:
                                            newLevel = (new_ar.Level == 0) ? 10 : 0;
                                            break;
                                        case AccessLevelPage t:
                                            if (new_ar.Level == 10) {
                                                newLevel = 0;
                                            } else {
                                                newLevel = 10;
                                            }
                                            break;
                                        case AccessLevelCommand t:
                                            if (new_ar.Level == 10) {
                                                newLevel = 0;
                                            } else {
                                                newLevel = 10;
                                            }
                                            break;
                                        case AccessLevelKontakt t:
                                            // Kontakt levels 10 and 5 swap, 0 stays 0, and any
                                            // other value leaves newLevel unchanged.
                                            switch (new_ar.Level) {
                                                case 10:
                                                    newLevel = 5;
                                                    break;
                                                case 5:
                                                    newLevel = 10;
                                                    break;
                                                case 0:
                                                    newLevel = 0;
                                                    break;
                                            }
                                            break;
                                        case AccessLevelKonten t:
                                            // Konten levels step 0, 10, 20, 30 and then back to
                                            // 20, so 20 and 30 alternate after the first pass;
                                            // other values leave newLevel unchanged.
                                            switch (new_ar.Level) {
                                                case 0:
                                                    newLevel = 10;
                                                    break;
                                                case 10:
                                                    newLevel = 20;
                                                    break;
                                                case 20:
                                                    newLevel = 30;
                                                    break;
                                                case 30:
                                                    newLevel = 20;
                                                    break;
                                            }
                                            break;

                                    }
                                }
                            }
                            // Notifications cover the inputs and the Rights snapshot. Closing the
                            // input raises newRightOpen as well, and RightsChanged is set even
                            // when no entry was added.
                            Changed("newDate");
                            Changed("newLevel");
                            Changed("newRight");
                            Changed("Rights");
                            newRightOpen = false;
                            DataProvider.RightsChanged = true;
                        }
                    }
                }

                /// <summary>
                /// Open state of the end-right input; unlike newRightOpen, it does not touch
                /// newDate.
                /// </summary>
                public bool endRightOpen {
                    get { return _endRightOpen; }
                    set {
                        _endRightOpen = value;
                        Changed("endRightOpen");
                    }
                }
                /// <summary>
                /// Command-style property like newRight: reads always give false, and only setting
                /// true ends the current manual right at newDate.
                /// </summary>
                public bool endRight {
                    get { return false; }
                    set {
                        if (value) {
                            // First open-ended manual entry that started at or before newDate, or
                            // has no start. AUTO entries are skipped, so an AUTO fallback is never
                            // ended this way.
                            AccessRights end_ar = Rights.Where(r => ((r.Zeitraum.Von == null || r.Zeitraum.Von <= newDate) && (r.Zeitraum.Bis == null && r.TechDaten.GeaendertUser != "AUTO"))).FirstOrDefault();
                            if (end_ar != null) {
                                Log.Info("Berechtigungs-Assistent Beende Berechtigung: Object=" + Bezeichnung + " PersonID=" + ((end_ar.PersonID == null) ? "NULL" : end_ar.PersonID.ToString()) + " MandantID=" + ((end_ar.MandantID == null) ? "NULL" : end_ar.MandantID.ToString()) + " GruppenID=" + ((end_ar.TeilnehmerfilterID == null) ? "NULL" : end_ar.TeilnehmerfilterID.ToString()) + " ZuständigkeitID=" + ((end_ar.ZuständigkeitID == null) ? "NULL" : end_ar.ZuständigkeitID.ToString()) + " TypID=" + ((end_ar.AuftragstypID == null) ? "NULL" : end_ar.AuftragstypID.ToString()) + " -> " + EnumFunctions.GetEnumDescription(end_ar.Level, LevelEnum.GetType(), true));
                                // The entry is closed at newDate, and an open-ended AUTO entry at
                                // parentLevel takes over from that moment.
                                end_ar.Zeitraum.Bis = newDate;
                                end_ar.TechDaten.GeaendertDatum = DateTime.Now;
                                // Built from the closed entry's Object and DataProvider's keys;
                                // its Zeitraum begins at the new end and has no end.
                                AccessRights new_ar = new AccessRights() {
                                    Object = end_ar.Object,
                                    MandantID = DataProvider.MandantenID,
                                    PersonID = DataProvider.PersonID,
                                    TeilnehmerfilterID = DataProvider.GroupID,
                                    ZuständigkeitID = DataProvider.ZuständigkeitID,
                                    AuftragstypID = DataProvider.AuftragTypID,
                                    Zeitraum = new data.ValueTypeClasses.ZeitraumType(end_ar.Zeitraum.Bis, null),
                                    Level = parentLevel
                                };
                                // The AUTO marker lets later newRight calls drop this entry
                                // without a deletion mark, and it keeps the entry out of the
                                // lookup above.
                                new_ar.TechDaten.GeaendertUser = "AUTO";
                                // The AUTO entry goes first in both _rights and DataProvider.list.
                                _rights.Insert(0, new_ar);
                                DataProvider.list.Insert(0, new_ar);
                                // newLevel gets the same suggestion as after newRight, based on
                                // the AUTO entry's level; newDate is left unchanged.
                                switch (LevelEnum) {
                                    case AccessLevelTnFilter t:
                                        newLevel = (new_ar.Level == 0) ? 10 : 0;
                                        break;
                                    case AccessLevelPage t:
                                        if (new_ar.Level == 10) {
                                            newLevel = 0;
                                        } else {
                                            newLevel = 10;
                                        }
                                        break;
                                    case AccessLevelCommand t:
                                        if (new_ar.Level == 10) {
                                            newLevel = 0;
                                        } else {
                                            newLevel = 10;
                                        }
                                        break;
                                    case AccessLevelKontakt t:
                                        switch (new_ar.Level) {
                                            case 5:
                                                newLevel = 10;
                                                break;
                                            case 0:
                                                newLevel = 0;
                                                break;
                                            case 10:
                                                newLevel = 5;
                                                break;
                                        }
                                        break;
                                    case AccessLevelKonten t:
                                        switch (new_ar.Level) {
                                            case 0:
                                                newLevel = 10;
                                                break;
                                            case 10:
                                                newLevel = 20;
                                                break;
                                            case 20:
                                                newLevel = 30;
                                                break;
                                            case 30:
                                                newLevel = 20;
                                                break;
                                        }
                                        break;

                                }
                                // RightsChanged is set only when an entry was ended.
                                DataProvider.RightsChanged = true;
                            }
                            // The input closes and notifications are raised whether or not a
                            // matching entry was found.
                            endRightOpen = false;
                            Changed("newLevel");
                            Changed("endRight");
                            Changed("Rights");
                        }

                    }
                }
            }

        }
    }
}
