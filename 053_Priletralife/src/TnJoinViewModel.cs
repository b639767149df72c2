/*
 * Supports merging records into one main record. The user picks a main ID and collects secondary
 * IDs in SecTns through selection dialogs chosen by the current person-type filter. NextEnabled
 * gates the next step on a main ID, at least one secondary and the main not being among them. The
 * following step lists MaMgClass rows wrapping either a course history (tv) or a membership (mg).
 * Checking a row clears its entity's deleted flag, and FolgeVonID links course rows into
 * predecessor chains. LastEnabled rejects chains that loop, and rows notify each other and the
 * parent view model so dependent lists refresh.
 */
using Raldero.Components;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Model.Entities;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using static Priletra.life.MitarbeiterPage;

namespace Priletra.life
{
    public class TnJoinViewModel : ViewModelBase
    {						 
        #region fields
        private int? _MainTnID;
        private int? _SecTnID;
        private IEnumerable<MaMgClass> _Maßnahmen;
        private IEnumerable<MaMgClass> _Mitgliedschaften;
        #endregion fields

        protected override bool ChangeTrackingEnabled { get { return false; } }

        public int? MainTnID
        {
            get => this._MainTnID;
            set
            {
                _MainTnID = value;
                // A record chosen as main is removed from the secondary list, so it cannot be
                // both. Example: with SecTns (5, …) and (7, …), setting MainTnID to 7 removes (7,
                // …) and leaves SecTnIDs as [5]. Only the first matching entry is removed, and
                // SecTnIDs is announced only when something was removed.
                var MainTnPair = SecTns.Where(pairs => pairs.Item1 == _MainTnID).FirstOrDefault() ;
                if (MainTnPair != null)
                {
                    SecTns.Remove(MainTnPair);
                    Changed(nameof(SecTnIDs));
                }
                Changed("MainTnID");
                Changed("NextEnabled");
            }
        }
        public int? SecTnID
        {
            get => this._SecTnID;
            set
            {
                // This only stores the value and raises notifications; SecTns is not touched.
                _SecTnID = value;
                Changed("SecTnID");
                Changed("NextEnabled");
            }
        }
        public void AddTns()
        {
            // The person type comes from the static filter list. Null, or a type not handled by a
            // case, throws with the same German message.
            var FilterTyp = TeilnehmerFilter.TnFilterListe.CurrentPersonType;
            if (FilterTyp == null)
                throw new Exception ("Bitte Personenart im Personenfilter auswählen.");

            switch (FilterTyp)
            {
                case PersonenFilterMode.Personen1:
                    // Records already chosen and the main record are passed to the dialog so they
                    // can be excluded; a missing main record passes 0.
                    var WindowRueckgabe1 = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>
                       (typeof(TeilnehmerPage), "Tn auswählen", new object[] { SecTnIDs.Concat(new int[] { MainTnID.GetValueOrDefault() }).ToArray(), true });
                    // A null result (dialog cancelled) leaves SecTns unchanged. Each selected
                    // record is appended as (ID, display text).
                    if (WindowRueckgabe1 != null)
                    {
                        foreach (var item in WindowRueckgabe1)
                            SecTns.Add(new Tuple<int, string>(item.ID, item.Nachname + ", " + item.Vorname));
                        Changed(nameof(SecTnIDs));
                        Changed(nameof(NextEnabled));
                    }
                    break;
                case PersonenFilterMode.Fälle1:
                    var WindowRueckgabe4 = Dialog.ShowSelectDialog<IEnumerable<FällePage.SimpleFälle>>
                       (typeof(FällePage), "Fälle auswählen", new object[] { SecTnIDs.Concat(new int[] { MainTnID.GetValueOrDefault() }).ToArray() });
                    if (WindowRueckgabe4 != null)
                    {
                        foreach (var item in WindowRueckgabe4)
                            SecTns.Add(new Tuple<int, string>(item.ID, item.Fallbezeichnung));
                        Changed(nameof(SecTnIDs));
                        Changed(nameof(NextEnabled));
                    }
                    break;
                case PersonenFilterMode.Mitarbeiter1:
                    // Like the other branches this uses GetValueOrDefault, so a missing main
                    // record passes 0 instead of throwing.
                    var WindowRueckgabe2 = Dialog.ShowSelectDialog<object>
                       (typeof(MitarbeiterPage), "Mitarbeiter auswählen", new object[] { SecTnIDs.Concat(new int[] { MainTnID.GetValueOrDefault() }).ToArray(), false });
                    if (WindowRueckgabe2 != null)
                    {
                        // This dialog returns either a single SimpleMitarbeiter or a sequence of
                        // them, so both shapes are handled. An empty sequence or another type adds
                        // nothing, but the notifications below are still raised.
                        if (WindowRueckgabe2 is SimpleMitarbeiter)
                        {
                            var Mitarbeiter = (SimpleMitarbeiter)WindowRueckgabe2;
                            SecTns.Add(new Tuple<int, string>(Mitarbeiter.ID, Mitarbeiter.Name.ToString(NameType.NameFormat.VornameNachname)));
                        }
                        else if (WindowRueckgabe2 is IEnumerable<SimpleMitarbeiter> && ((IEnumerable<SimpleMitarbeiter>)WindowRueckgabe2).Any())
                        {
                            foreach (var item in (IEnumerable<SimpleMitarbeiter>)WindowRueckgabe2)
                                SecTns.Add(new Tuple<int, string>(item.ID, item.Name.ToString(NameType.NameFormat.VornameNachname)));
                        }
                        Changed(nameof(SecTnIDs));
                        Changed(nameof(NextEnabled));
                    }
                    break;
                case PersonenFilterMode.Mitglieder1:
                    var WindowRueckgabe3 = Dialog.ShowSelectDialog<IEnumerable<MitgliederPage.MitgliederAnschrift>>
                       (typeof(MitgliederPage), "Mitglieder auswählen", new object[] { SecTnIDs.Concat(new int[] { MainTnID.GetValueOrDefault() }).ToArray() });
                    if (WindowRueckgabe3 != null)
                    {
                        foreach (var item in WindowRueckgabe3)
                            SecTns.Add(new Tuple<int, string>(item.ID, item.Nachname + ", " + item.Vorname));
                        Changed(nameof(SecTnIDs));
                        Changed(nameof(NextEnabled));
                    }
                    break;
                default:
                    throw new Exception ("Bitte Personenart im Personenfilter auswählen.");
            }
        }
        /// <summary>
        /// Item1 is the record ID and Item2 the display text shown in the list.
        /// </summary>
        public ObservableCollection<Tuple<int, string>> SecTns { get; set; } = new ObservableCollection<Tuple<int, string>>();

        public void DelTn (Tuple<int, string> Tuple)
        {
            // Tuple<int, string> compares by value, so a tuple equal to an entry removes the first
            // matching entry even if it is a different instance.
            SecTns.Remove(Tuple);
            Changed(nameof(SecTnIDs));
            Changed(nameof(NextEnabled));
        }

        /// <summary>
        /// This builds a new list from SecTns on each read, so a copy taken earlier does not follow
        /// later changes.
        /// </summary>
        public IEnumerable<int> SecTnIDs => SecTns.Select(x => x.Item1).ToList();
        
        /// <summary>
        /// Example: MainTnID 3 with SecTnIDs [5] gives true. SecTnIDs [] or [3, 5], or a null
        /// MainTnID, give false.
        /// </summary>
        public bool NextEnabled => MainTnID.HasValue && SecTnIDs.Any() && !SecTnIDs.Contains(MainTnID.Value);
        public IEnumerable<MaMgClass> Maßnahmen
        {
            get => this._Maßnahmen;
            set
            {
                _Maßnahmen = value;
                Changed(nameof(Maßnahmen));
                // LastEnabled depends on Maßnahmen only, so the Mitgliedschaften setter below does
                // not announce it.
                Changed(nameof(LastEnabled));
            }
        }
        public IEnumerable<MaMgClass> Mitgliedschaften
        {
            get => this._Mitgliedschaften;
            set
            {
                _Mitgliedschaften = value;
                Changed(nameof(Mitgliedschaften));
            }
        }

        public bool LastEnabled
        {
            get
            {
                if (Maßnahmen == null)
                    return false;

                // keiner der auswählbaren Teilnahmeverläufe ist Folge eines der wählbaren
                var LstFolge = Maßnahmen.Where(x => x.Checked && x.tv != null && x.FolgeVonID != null).ToList();
                // Each checked course's predecessors are followed back; a chain that comes back to
                // the course itself is a loop, which disables the last step.
                foreach (var tv in LstFolge)
                {
                    // Predecessors are looked up only within LstFolge, so a chain ends (null) at a
                    // predecessor that is unchecked or has no FolgeVonID. Example: A (ID 1,
                    // follows 2) and B (ID 2, follows 1) both checked; starting at A, the lookup
                    // finds B, then A again, so the result is false.
                    var DetachedMa = tv;
                    do
                    {
                        DetachedMa = LstFolge.Where(mn => mn.ID == DetachedMa.FolgeVonID).FirstOrDefault();
                    } while (DetachedMa != null && DetachedMa != tv);
                    if (DetachedMa == tv)
                        return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Wraps exactly one of a course history (tv) or a membership (mg). Join is the owning view
        /// model, which the setters use to reach sibling rows and to announce LastEnabled.
        /// </summary>
        public class MaMgClass : INotifyPropertyChanged
        {
            public data.EntityClasses.Teilnahmeverlauf tv;			 
            public data.EntityClasses.Mitgliedschaften mg;			 
            public TnJoinViewModel Join;
            public string Bezeichnung
            {
                get
                {
                    if (tv == null)
                    {
                        // A membership shows the member person's name, or the company's display
                        // name when there is no person, followed by the period in parentheses.
                        return (mg.MitgliedPerson == null ? mg.MitgliedFirma.Anzeigename : mg.MitgliedPerson.Name.ToString()) + " (" + mg.Zeitraum.ToString() + ")";
                    }
                    else
                    {
                        // A course history shows its order's display name and period; without an
                        // order it shows "Arbeitsverhältnis" and the period.
                        if (tv.Auftrag != null)
                            return tv.Auftrag.Anzeigename + " (" + tv.Zeitraum.ToString() + ")";
                        else
                            return "Arbeitsverhältnis " + tv.Zeitraum.ToString();
                    }
                }
            }
            /// <summary>
            /// This reads tv.ID, so it is valid only for course rows. With tv null, reading it
            /// throws NullReferenceException.
            /// </summary>
            public int ID { get => tv.ID; }
            public int? FolgeVonID
            {
                get { return tv?.FolgeVonID; }
                // For membership rows the value is ignored. After a change, the other course rows
                // refresh their predecessor lists and Join re-evaluates LastEnabled.
                set
                {
                    if (tv != null)
                    {
                        this.tv.FolgeVonID = value;
                        foreach (var mt in Join.Maßnahmen)
                            if (mt != this)
                                if (mt.tv != null)
                                    mt.Changed(nameof(Maßnahmen));
                        Join.Changed(nameof(LastEnabled));
                    }
                }
            }

            /// <summary>
            /// Checked is the inverse of the deleted flag, taken from tv when its TechDaten exist
            /// and otherwise from mg.
            /// </summary>
            public bool Checked { 
                get =>
                   !(tv?.TechDaten?.Geloescht ?? mg.TechDaten.Geloescht);
                set
                {
                    if (tv != null)
                    {
                        // Anmeldungen haben nur ein Kursbeginn (können versehentlich zu Maßnahme geworden sein)
                        if (tv.AuftragID == null)
                        {
                            // Checking a row without an order makes it the only checked course
                            // row, because every other course row is marked deleted. Unchecking
                            // such a row changes no flags here.
                            if (value)
                            {
                                tv.TechDaten.Geloescht = false;
                                foreach (var mt in Join.Maßnahmen)
                                    if (mt != this)
                                        if (mt.tv != null)
                                        {
                                            mt.tv.TechDaten.Geloescht = true;
                                            mt.Changed(nameof(Checked));
                                        }
                            }
                        }
                        else
                        {
                            // Rows with an order flip their own flag. Other checked course rows
                            // are told to refresh their predecessor lists, because this row's
                            // eligibility as a predecessor changed.
                            this.tv.TechDaten.Geloescht = !value;

                            foreach (var mt in Join.Maßnahmen)
                                if (mt != this)
                                    if (mt.tv != null)
                                    {
                                        if (mt.Checked)
                                            mt.Changed(nameof(Maßnahmen));
                                        // Checking a row whose predecessor is unchecked drops that
                                        // link. Unchecking a row drops the links of rows that
                                        // follow it. Example: B follows A (ID 1); unchecking A
                                        // sets B's FolgeVonID to null.
                                        if (value && mt.ID == tv.FolgeVonID)
                                        {
                                            if (!mt.Checked)
                                            {
                                                tv.FolgeVonID = null;
                                                Changed(nameof(FolgeVonID));
                                            }
                                        }
                                        else if (!value && mt.tv.FolgeVonID == tv.ID)
                                        {
                                            mt.tv.FolgeVonID = null;
                                            mt.Changed(nameof(FolgeVonID));
                                        }
                                    }
                        }
                        // A newly checked row refreshes its own list of predecessor candidates.
                        if (value)
                            Changed(nameof(Maßnahmen));
                    }
                    else
                    {
                        // Membership rows only flip their deleted flag; they take no part in
                        // predecessor chains.
                        mg.TechDaten.Geloescht = !value;
                    }
                    Join.Changed(nameof(LastEnabled));
                    Changed(nameof(Checked));
                } 
            }
            /// <summary>
            /// Candidates are the other checked course rows that are not already the predecessor of
            /// another checked course row, ignoring this one. Example: A, B and C checked, B
            /// follows A; C is offered only B, while B is still offered A. Membership rows get an
            /// empty list.
            /// </summary>
            public IEnumerable<MaMgClass> Maßnahmen { get => tv != null ? Join.Maßnahmen.Where(m => m != this && m.Checked && m.tv != null && 
                                                               !Join.Maßnahmen.Where(m2 => (m2 != this && m2.Checked && m2.tv != null && m2.tv.FolgeVonID != null && m2.tv.FolgeVonID == m.ID)).Any()).ToList() :
                                                              Array.Empty<MaMgClass>(); }
            /// <summary>
            /// This is public so that Join and sibling rows can raise notifications on this row.
            /// </summary>
            public void Changed(string Propertyname)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
