/*
 * Holds the per-object rights editing logic and a selection item type for the page-rights wizard.
 * delRight removes one dated access right from a chain of consecutive rights. It marks that right
 * deleted with the current user's acronym, then closes the gap by stretching, reopening or merging
 * neighbouring rights, or by adding a filler right tagged AUTO. Each change is applied to both the
 * object's own _rights list and the shared DataProvider.list so the two stay in step. Afterwards
 * DataProvider.RightsChanged is set and a "Rights" notification is raised for bindings.
 */
using DevExpress.Xpf.Core;
using Raldero.Components;
using Priletra.life.Controls;
using Priletra.life.Controls.DataControls;
using Priletra.life.Controls.DataControls.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for ChangePageRightsWizard.xaml
	/// </summary>
	public partial class ChangePageRightsWizard : Raldero.Components.Windows.ThemedWindow
	{
        public partial class RightsDataProvider : INotifyPropertyChanged
        {
            public partial class RightObject : INotifyPropertyChanged
            {
                #region Di
                /// <summary>
                /// Neighbours are found by date alone: the predecessor is the right with the latest
                /// end at or before this right's start, and the successor is the one with the
                /// earliest start at or after this right's end. Rights tagged AUTO are treated as
                /// filler that can be stretched or dropped, while user-made rights keep their own
                /// bounds unless they are merged.
                /// </summary>
                public void delRight(AccessRights right)
                {
                    // A right without a start date is left in place; only the changed flag and
                    // notification at the end still run.
                    if (right.Zeitraum.Von != null)
                    {
                        var predRight = _rights.Where(r => r.Zeitraum.Bis != null && r.Zeitraum.Bis <= right.Zeitraum.Von).OrderByDescending(r => r.Zeitraum.Bis).FirstOrDefault();

                        if (right.Zeitraum.Bis == null)
                        {
                            // An open-ended AUTO right is not deleted here, so the chain keeps its
                            // open tail.
                            if (right.TechDaten.GeaendertUser != "AUTO")
                            {
                                right.TechDaten.Geloescht = true;
                                right.TechDaten.GeloeschtDatum = DateTime.Now;
                                right.TechDaten.GeloeschtUser = ((Managers.Permissions.RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                                _rights.Remove(right);
                                DataProvider.list.Remove(right);

                                // If the predecessor is filler, it becomes the open tail again;
                                // otherwise a new AUTO right at parentLevel takes over the freed
                                // period from this right's start onward.
                                if (predRight.TechDaten.GeaendertUser == "AUTO")
                                {
                                    predRight.Zeitraum.Bis = null;
                                    predRight.TechDaten.GeaendertDatum = DateTime.Now;
                                }
                                else
                                {
                                    AccessRights newRight = new AccessRights() { Object = right.Object, MandantID = DataProvider.MandantenID, PersonID = DataProvider.PersonID, TeilnehmerfilterID = DataProvider.GroupID, ZuständigkeitID = DataProvider.ZuständigkeitID, AuftragstypID = DataProvider.AuftragTypID, Zeitraum = new data.ValueTypeClasses.ZeitraumType(right.Zeitraum.Von, null), Level = parentLevel };
                                    newRight.TechDaten.GeaendertUser = "AUTO";

                                    // Inserted at position 0 in both lists so they keep the same
                                    // order.
                                    _rights.Insert(0, newRight);
                                    DataProvider.list.Insert(0, newRight);
                                }
                            }
                        }
                        else
                        {
                            var nextRight = _rights.Where(r => r.Zeitraum.Von != null && r.Zeitraum.Von >= right.Zeitraum.Bis).OrderBy(r => r.Zeitraum.Von).FirstOrDefault();

                            // A closed period sits between two neighbours, so which of them
                            // absorbs the gap depends on which are filler.
                            if (predRight.TechDaten.GeaendertUser == "AUTO")
                            {
                                // Both neighbours are filler, so the predecessor takes over the
                                // gap and the successor's period, and the successor is dropped;
                                // e.g. pred ends at 10, right spans 10–20 and next spans 20–30,
                                // which leaves pred ending at 30.
                                if (nextRight.TechDaten.GeaendertUser == "AUTO")
                                {
                                    predRight.Zeitraum.Bis = nextRight.Zeitraum.Bis;
                                    predRight.TechDaten.GeaendertDatum = DateTime.Now;
                                    _rights.Remove(nextRight);
                                    DataProvider.list.Remove(nextRight);
                                }
                                else
                                {
                                    // Only the predecessor is filler, so it stretches up to the
                                    // successor's start.
                                    predRight.Zeitraum.Bis = nextRight.Zeitraum.Von;	
                                    predRight.TechDaten.GeaendertDatum = DateTime.Now;
                                }
                            }
                            else
                            {
                                if (nextRight.TechDaten.GeaendertUser == "AUTO")
                                {
                                    // The successor is filler, so it is pulled back to start where
                                    // the deleted right started.
                                    nextRight.Zeitraum.Von = right.Zeitraum.Von;
                                    nextRight.TechDaten.GeaendertDatum = DateTime.Now;
                                }
                                else
                                {
                                    // Two manual neighbours that touch the deleted right on both
                                    // sides and share a level are merged into the predecessor. For
                                    // example, pred ends at 10, right spans 10–20 and next spans
                                    // 20–30, all at level 2; this leaves one right ending at 30,
                                    // and next is marked deleted.
                                    if (predRight.Zeitraum.Bis == right.Zeitraum.Von && right.Zeitraum.Bis == nextRight.Zeitraum.Von && predRight.Level == nextRight.Level)
                                    {
                                        // Unify
                                        predRight.Zeitraum.Bis = nextRight.Zeitraum.Bis;
                                        predRight.TechDaten.GeaendertDatum = DateTime.Now;
                                        nextRight.TechDaten.Geloescht = true;
                                        nextRight.TechDaten.GeloeschtDatum = DateTime.Now;
                                        nextRight.TechDaten.GeloeschtUser = ((Managers.Permissions.RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                                        _rights.Remove(nextRight);
                                        DataProvider.list.Remove(nextRight);
                                    }
                                    else
                                    {
                                        // Otherwise the manual predecessor is extended across the
                                        // deleted period and ends where the deleted right ended.
                                        predRight.Zeitraum.Bis = right.Zeitraum.Bis;
                                        predRight.TechDaten.GeaendertDatum = DateTime.Now;
                                    }
                                }
                            }

                            // The deleted right is flagged as deleted in its TechDaten and is also
                            // removed from both lists.
                            right.TechDaten.Geloescht = true;
                            right.TechDaten.GeloeschtDatum = DateTime.Now;
                            right.TechDaten.GeloeschtUser = ((Managers.Permissions.RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                            _rights.Remove(right);
                            DataProvider.list.Remove(right);
                        }
                    }

                    // Set on every path, even when nothing was removed.
                    DataProvider.RightsChanged = true;

                    Changed("Rights");
                }
                #endregion

                #region Datum
                public DateTime? newDate { get; set; }
                #endregion

                #region Level, ParentLevel
                public int newLevel { get; set; }
                /// <summary>
                /// Level given to the AUTO right created when an open-ended right is deleted.
                /// </summary>
                public int parentLevel { get; set; }
                public Enum LevelEnum { get; set; }
                #endregion

                #region PropretyChanged-Overhang
                /// <summary>
                /// Raises PropertyChanged for the given name; with no subscribers nothing happens.
                /// </summary>
                public void Changed(string Propertyname)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(Propertyname));
                    }
                }

                public event PropertyChangedEventHandler PropertyChanged;
                #endregion
            }
        }
#pragma warning restore 1591

        public class AuswahlClass
        {
            public int ID { get; set; }

            public string Bezeichnung { get; set; }

            public IEnumerable<int> MandantIDs { get; set; }

            private string _Art;

            public string Art
            {
                // Shows only the first letter in parentheses, so a stored value of "Gruppe" reads
                // " (G)"; a non-empty value must be set before reading.
                get { return " (" + _Art.Substring(0, 1) + ")"; }
                set { _Art = value; }
            }

            public bool IstIntern { get; set; }

            public int? InternID { get; set; }

            /// <summary>
            /// Uses the full stored value, unlike Art.
            /// </summary>
            public string GruppenArt { get { return "Gruppen: " + _Art; } }
        }
    }
}
