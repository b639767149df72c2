/*
 * Keeps track of which AutoLoadPerson is active in each group, the distinct persons by ID, and,
 * for each person, the registration (Teilnahmeverlauf) that is active in each group. Add and the
 * Remove overloads keep the three dictionaries in step. A person enters the ID and registration
 * maps when first placed in a group, and leaves them and is disposed once no group points to it.
 * Each dictionary is locked on itself, and nested locks are taken in the order group map, person
 * map, registration map.
 */
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class ActiveTnListClass {

        /// <summary>
        /// Maps a group ID to its active person; the same person instance may sit under several
        /// group IDs.
        /// </summary>
        private readonly Dictionary<int, AutoLoadPerson> ActiveTnListByGroup = new Dictionary<int, AutoLoadPerson>();

        /// <summary>
        /// Holds each person that at least one group refers to, keyed by person ID.
        /// </summary>
        private readonly Dictionary<int, AutoLoadPerson> ActivePersonenIdListWithPerson = new Dictionary<int, AutoLoadPerson>();

        /// <summary>
        /// Maps a person ID to a map from group ID to the active registration; Add creates the
        /// inner map empty.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, Teilnahmeverlauf>> ActiveTvByTnGroup = new Dictionary<int, Dictionary<int, Teilnahmeverlauf>>();

        public bool ContainsByGroup(int GroupID) {
            lock (ActiveTnListByGroup) {
                return ActiveTnListByGroup.ContainsKey(GroupID);
            }
        }

        public bool ContainsByTn(int TnID) {
            lock (ActivePersonenIdListWithPerson) {
                return ActivePersonenIdListWithPerson.ContainsKey(TnID);
            }
        }

        /// <summary>
        /// If the group already holds this exact instance, nothing changes. A person whose ID is
        /// already tracked only gains the group and keeps its existing registration map.
        /// </summary>
        public void Add(AutoLoadPerson Person, int GroupID) {
            lock (ActiveTnListByGroup) {
                if (ContainsByGroup(GroupID)) {
                    if (ActiveTnListByGroup[GroupID] == Person) {
                        return;
                    }
                    // Removing the previous occupant first keeps Dictionary.Add below from
                    // throwing on a duplicate group key.
                    Remove(ActiveTnListByGroup[GroupID], GroupID);
                }

                ActiveTnListByGroup.Add(GroupID, Person);

                if (!ContainsByTn(Person.ID)) {
                    lock (ActivePersonenIdListWithPerson) {
                        ActivePersonenIdListWithPerson.Add(Person.ID, Person);
                        lock (ActiveTvByTnGroup) {
                            ActiveTvByTnGroup.Add(Person.ID, new Dictionary<int, Teilnahmeverlauf>());
                        }
                    }
                }
            }
        }

        public void RemoveAll() {
            lock (ActiveTnListByGroup) {
                lock (ActivePersonenIdListWithPerson) {
                    lock (ActiveTvByTnGroup) {
                        foreach (AutoLoadPerson P in ActivePersonenIdListWithPerson.Values) {
                            P.Dispose();
                        }
                        ActiveTvByTnGroup.Clear();
                        ActivePersonenIdListWithPerson.Clear();
                        ActiveTnListByGroup.Clear();
                    }
                }
            }
        }

        public void Remove(int GroupID) {
            lock (ActiveTnListByGroup) {
                if (ActiveTnListByGroup.ContainsKey(GroupID)) {
                    AutoLoadPerson P = ActiveTnListByGroup[GroupID];
                    Remove(P, GroupID);
                }
            }
        }

        /// <summary>
        /// Tn is dropped and disposed only when this group was its last; for example, with a person
        /// in groups 3 and 5, removing 3 keeps it and then removing 5 disposes it.
        /// </summary>
        public void Remove(AutoLoadPerson Tn, int GroupID) {
            lock (ActiveTnListByGroup) {
                ActiveTnListByGroup.Remove(GroupID);
                if (!ActiveTnListByGroup.ContainsValue(Tn)) {
                    lock (ActivePersonenIdListWithPerson) {
                        ActivePersonenIdListWithPerson.Remove(Tn.ID);
                        Tn.Dispose();
                        lock (ActiveTvByTnGroup) {
                            ActiveTvByTnGroup.Remove(Tn.ID);
                        }
                    }
                }
            }
        }

        public void RemoveTn(int tnid) {
            lock (ActiveTnListByGroup) {
                var Tn = GetById(tnid);
                // GetGroupIDsOfTn returns a materialized list, so Remove can change the group map
                // during this loop.
                foreach (int GroupID in GetGroupIDsOfTn(Tn)) {
                    Remove(Tn, GroupID);
                }
            }
        }

        public IEnumerable<int> GetGroupIDsOfTn(AutoLoadPerson Tn) {
            lock (ActiveTnListByGroup) {
                // Values are compared by reference, not by person ID.
                List<int> GroupIDs = ActiveTnListByGroup.Where(kp => kp.Value == Tn).Select(kp => kp.Key).ToList<int>();
                return GroupIDs;
            }
        }

        public Teilnahmeverlauf ActiveReg(AutoLoadPerson Tn, int GroupID) {
            lock (ActiveTvByTnGroup) {
                if (ActiveTvByTnGroup.ContainsKey(Tn.ID) && ActiveTvByTnGroup[Tn.ID].ContainsKey(GroupID)) {
                    return ActiveTvByTnGroup[Tn.ID][GroupID];
                }
                return null;
            }
        }

        /// <summary>
        /// Does nothing when the person has no registration map, that is, when Add has not tracked
        /// it.
        /// </summary>
        public void SetActiveReg(AutoLoadPerson Tn, int GroupID, Teilnahmeverlauf value) {
            lock (ActiveTvByTnGroup) {
                int TnID = Tn.ID;
                if (ActiveTvByTnGroup.ContainsKey(TnID)) {
                    if (!ActiveTvByTnGroup[TnID].ContainsKey(GroupID)) {
                        ActiveTvByTnGroup[TnID].Add(GroupID, value);
                    } else {
                        ActiveTvByTnGroup[TnID][GroupID] = value;
                    }
                }
            }
        }

        public void RefreshRegistrations(AutoLoadPerson Tn) {
            lock (ActiveTvByTnGroup) {
                // Each stored registration is swapped for the object with the same ID in
                // Tn.Data.Registrierungen. Entries that are null or no longer found are removed,
                // and SingleOrDefault throws if two registrations share that ID.
                if ((int)Tn.Status > (int)TnOpenStatus.Created && ActiveTvByTnGroup.ContainsKey(Tn.ID)) {
                    // The keys are copied because the loop removes entries from the inner
                    // dictionary.
                    foreach (var GroupID in ActiveTvByTnGroup[Tn.ID].Keys.ToList()) {
                        ActiveTvByTnGroup[Tn.ID][GroupID] = Tn.Data.Registrierungen.Where(t => ((ActiveTvByTnGroup[Tn.ID][GroupID] != null) && (t.ID == ActiveTvByTnGroup[Tn.ID][GroupID].ID))).SingleOrDefault();

                        if (ActiveTvByTnGroup[Tn.ID][GroupID] == null) {
                            ActiveTvByTnGroup[Tn.ID].Remove(GroupID);
                        }
                    }
                }
            }
        }

        public AutoLoadPerson GetByGroup(int GroupID) {
            lock (ActiveTnListByGroup) {
                if (ActiveTnListByGroup.ContainsKey(GroupID)) {
                    return ActiveTnListByGroup[GroupID];
                }
                return null;
            }
        }

        public AutoLoadPerson GetById(int TnID) {
            lock (ActivePersonenIdListWithPerson) {
                AutoLoadPerson Tn;
                ActivePersonenIdListWithPerson.TryGetValue(TnID, out Tn);
                return Tn;
            }
        }

        public AutoLoadPerson GetByReg(int TvID) {
            int? TnWithRegistration;
            lock (ActiveTvByTnGroup) {
                // Returns the first person whose map holds a non-null registration with this ID;
                // the registration lock is released before GetById takes the person lock.
                TnWithRegistration = ActiveTvByTnGroup.Where(g => g.Value.Where(v => (v.Value != null && v.Value.ID == TvID)).Any()).Select(g => (int?)g.Key).FirstOrDefault();
            }
            if (TnWithRegistration == null)
                return null;

            return GetById((int)TnWithRegistration);
        }

        public void CopyGroup(int OldGroupID, int NewGroupID) {
            lock (ActiveTnListByGroup) {
                if (ActiveTnListByGroup.ContainsKey(OldGroupID)) {
                    // The new group receives the same person, replacing any other occupant, and
                    // the old group's active registration is copied to it; the old group is left
                    // unchanged.
                    Add(ActiveTnListByGroup[OldGroupID], NewGroupID);
                    SetActiveReg(ActiveTnListByGroup[NewGroupID], NewGroupID, ActiveReg(ActiveTnListByGroup[OldGroupID], OldGroupID));
                }
            }
        }

    }
}
