/*
 * Turns the rights records held in list into RightObject views for the wizard, filtered by the
 * selected MandantenID, PersonID, GroupID, ZuStändigkeitID and AuftragTypID. PageRights builds one
 * view for the object in pageobj, and PageCommandRights builds one for each qualifying entry of
 * obj. Both getters work from the same shared fields and compute their result again on every read,
 * so they follow the selection at the moment they are read. For each object, three things are
 * derived: rights defined exactly for the selection, the right that applies now, and the best
 * right that applies now from a wider scope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Windows;
using Priletra.life.Component.Trees;

namespace Priletra.life;

public partial class ChangePageRightsWizard : ThemedWindow
{
    public partial class RightsDataProvider : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null until both list and pageobj are set. Otherwise it returns a new RightObject
        /// for pageobj built from three queries over list. The second argument is the first right,
        /// ranked by RightsGuard.SortRights, that is valid now (Von null or not after now, Bis null
        /// or after now) and whose every scope field is either null or equal to the selection, so
        /// wider rights count too. The third applies the same test but drops exact matches, which
        /// leaves the best-ranked right that applies from a wider scope.
        /// </summary>
        public RightObject PageRights
        {
            get
            {
                if (list is null || pageobj is null)
                {
                    return null;
                }
                // Exact-match rights are listed newest Zeitraum.Von first. Because a null Nullable
                // sorts below any date in LINQ ordering, rights without a start date come last.
                return new RightObject(this, pageobj, list.Where(r =>
                {
                    // A right counts as exact only when each of the five scope fields matches the
                    // selection, with null pairing only with null. Example: with MandantenID 5 and
                    // the other selections null, a right with MandantID 5 and the other scopes
                    // null is exact. A right with MandantID null is not exact, but it still passes
                    // the applicable test as a wider right, so it can appear in the third
                    // argument. A right with PersonID 7 fails both tests because no person is
                    // selected.
                    if (r.ObjectID == pageobj.ID
                        && (MandantenID is null && r.MandantID is null || MandantenID is not null && r.MandantID is not null && r.MandantID == MandantenID)
                        && (PersonID is null && r.PersonID is null || PersonID is not null && r.PersonID is not null && r.PersonID == PersonID)
                        && (GroupID is null && r.TeilnehmerfilterID is null || GroupID is not null && r.TeilnehmerfilterID is not null && r.TeilnehmerfilterID == GroupID)
                        && (ZuständigkeitID is null && r.ZuständigkeitID is null || ZuständigkeitID is not null && r.ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID)
                        && (AuftragTypID is null && r.AuftragstypID is null || AuftragTypID is not null && r.AuftragstypID is not null && r.AuftragstypID == AuftragTypID))
                    {
                        return true;
                    }
                    return false;
                }).OrderByDescending(r => r.Zeitraum.Von).ToList(),
                    list.Where(r => r.ObjectID == pageobj.ID
                        && (r.Zeitraum.Von is null || r.Zeitraum.Von <= DateTime.Now)
                        && (r.Zeitraum.Bis is null || r.Zeitraum.Bis > DateTime.Now)
                        && (r.MandantID is not null && MandantenID is not null && r.MandantID == MandantenID || r.MandantID is null)
                        && (r.PersonID is not null && PersonID is not null && r.PersonID == PersonID || r.PersonID is null)
                        && (r.TeilnehmerfilterID is not null && GroupID is not null && r.TeilnehmerfilterID == GroupID || r.TeilnehmerfilterID is null)
                        && (r.ZuständigkeitID is not null && ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID || r.ZuständigkeitID is null)
                        && (r.AuftragstypID is not null && AuftragTypID is not null && r.AuftragstypID == AuftragTypID || r.AuftragstypID is null))
                    .OrderBy(r => Managers.Permissions.RightsGuard.SortRights(r)).FirstOrDefault(),
                    list.Where(r => r.ObjectID == pageobj.ID
                        && (r.Zeitraum.Von is null || r.Zeitraum.Von <= DateTime.Now)
                        && (r.Zeitraum.Bis is null || r.Zeitraum.Bis > DateTime.Now)
                        && (r.MandantID is not null && MandantenID is not null && r.MandantID == MandantenID || r.MandantID is null)
                        && (r.PersonID is not null && PersonID is not null && r.PersonID == PersonID || r.PersonID is null)
                        && (r.TeilnehmerfilterID is not null && GroupID is not null && r.TeilnehmerfilterID == GroupID || r.TeilnehmerfilterID is null)
                        && (r.ZuständigkeitID is not null && ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID || r.ZuständigkeitID is null)
                        && (r.AuftragstypID is not null && AuftragTypID is not null && r.AuftragstypID == AuftragTypID || r.AuftragstypID is null)
                        && !((MandantenID is not null && r.MandantID is not null && r.MandantID == MandantenID || MandantenID is null && r.MandantID is null) &&
                        (PersonID is not null && r.PersonID is not null && r.PersonID == PersonID || PersonID is null && r.PersonID is null) &&
                        (GroupID is not null && r.TeilnehmerfilterID is not null && r.TeilnehmerfilterID == GroupID || GroupID is null && r.TeilnehmerfilterID is null) &&
                        (ZuständigkeitID is not null && r.ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID || ZuständigkeitID is null && r.ZuständigkeitID is null) &&
                        (AuftragTypID is not null && r.AuftragstypID is not null && r.AuftragstypID == AuftragTypID || AuftragTypID is null && r.AuftragstypID is null)))
                    .OrderBy(r => Managers.Permissions.RightsGuard.SortRights(r)).FirstOrDefault()
                    );
            }
        }

        /// <summary>
        /// Yields one RightObject per qualifying entry in obj, in obj's order. It uses the same
        /// three queries as PageRights, but keyed on each object's ID instead of pageobj's.
        /// </summary>
        public IEnumerable<RightObject> PageCommandRights
        {
            get
            {
                // Returns an empty sequence rather than null, unlike PageRights, so callers can
                // enumerate it without a null check.
                if (obj is null || list is null)
                {
                    return [];
                }
                // A new list is built on every read, so repeated reads give separate RightObject
                // instances.
                List<RightObject> res = [];
                foreach (Objects o in obj)
                {
                    // An object is included when its Objecttype is anything other than Command. It
                    // is also included when NonePageObjects has an entry whose First equals its
                    // Objectname and whose Third is null or equals MandantenID. Command objects
                    // not listed there are skipped.
                    if ((o.Objecttype != (int)Priletra.life.Managers.Permissions.ObjectTypen.Command &&
                        o.Objecttype != (int)Priletra.life.Managers.Permissions.ObjectTypen.Command &&
                        o.Objecttype != (int)Priletra.life.Managers.Permissions.ObjectTypen.Command) ||
                        NonePageObjects.Where(k => k.First == o.Objectname && (k.Third is null || k.Third == MandantenID)).Any()
                        )
                    {
                        // Scope matching, validity at DateTime.Now and SortRights ranking here
                        // repeat those in PageRights. A change to the filters of one getter needs
                        // the same change in the other to keep the page and command views
                        // consistent.
                        res.Add(new RightObject(this, o, list.Where(r =>
                        {
                            if (r.ObjectID == o.ID
                        && (MandantenID is null && r.MandantID is null || MandantenID is not null && r.MandantID is not null && r.MandantID == MandantenID)
                        && (PersonID is null && r.PersonID is null || PersonID is not null && r.PersonID is not null && r.PersonID == PersonID)
                        && (GroupID is null && r.TeilnehmerfilterID is null || GroupID is not null && r.TeilnehmerfilterID is not null && r.TeilnehmerfilterID == GroupID)
                        && (ZuständigkeitID is null && r.ZuständigkeitID is null || ZuständigkeitID is not null && r.ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID)
                        && (AuftragTypID is null && r.AuftragstypID is null || AuftragTypID is not null && r.AuftragstypID is not null && r.AuftragstypID == AuftragTypID)
                        )
                            {
                                return true;
                            }
                            return false;
                        }).OrderByDescending(r => r.Zeitraum.Von).ToList(),
                        list.Where(r => r.ObjectID == o.ID
                        && (r.Zeitraum.Von is null || r.Zeitraum.Von <= DateTime.Now)
                        && (r.Zeitraum.Bis is null || r.Zeitraum.Bis > DateTime.Now)
                        && (r.MandantID is not null && MandantenID is not null && r.MandantID == MandantenID || r.MandantID is null)
                        && (r.PersonID is not null && PersonID is not null && r.PersonID == PersonID || r.PersonID is null)
                        && (r.TeilnehmerfilterID is not null && GroupID is not null && r.TeilnehmerfilterID == GroupID || r.TeilnehmerfilterID is null)
                        && (r.ZuständigkeitID is not null && ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID || r.ZuständigkeitID is null)
                        && (r.AuftragstypID is not null && AuftragTypID is not null && r.AuftragstypID == AuftragTypID || r.AuftragstypID is null))
                        .OrderBy(r => Managers.Permissions.RightsGuard.SortRights(r)).FirstOrDefault(),
                        list.Where(r => r.ObjectID == o.ID
                        && (r.Zeitraum.Von is null || r.Zeitraum.Von <= DateTime.Now)
                        && (r.Zeitraum.Bis is null || r.Zeitraum.Bis > DateTime.Now)
                        && (r.MandantID is not null && MandantenID is not null && r.MandantID == MandantenID || r.MandantID is null)
                        && (r.PersonID is not null && PersonID is not null && r.PersonID == PersonID || r.PersonID is null)
                        && (r.TeilnehmerfilterID is not null && GroupID is not null && r.TeilnehmerfilterID == GroupID || r.TeilnehmerfilterID is null)
                        && (r.ZuständigkeitID is not null && ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID || r.ZuständigkeitID is null)
                        && (r.AuftragstypID is not null && AuftragTypID is not null && r.AuftragstypID == AuftragTypID || r.AuftragstypID is null)
                        && !((MandantenID is not null && r.MandantID is not null && r.MandantID == MandantenID || MandantenID is null && r.MandantID is null) &&
                        (PersonID is not null && r.PersonID is not null && r.PersonID == PersonID || PersonID is null && r.PersonID is null) &&
                        (GroupID is not null && r.TeilnehmerfilterID is not null && r.TeilnehmerfilterID == GroupID || GroupID is null && r.TeilnehmerfilterID is null) &&
                        (ZuständigkeitID is not null && r.ZuständigkeitID is not null && r.ZuständigkeitID == ZuständigkeitID || ZuständigkeitID is null && r.ZuständigkeitID is null) &&
                        (AuftragTypID is not null && r.AuftragstypID is not null && r.AuftragstypID == AuftragTypID || AuftragTypID is null && r.AuftragstypID is null)))
                        .OrderBy(r => Managers.Permissions.RightsGuard.SortRights(r)).FirstOrDefault()));
                    }
                }
                // The result reflects the selection and time at this read. Later changes to the
                // selection need a fresh read of the property.
                return res;
            }
        }
    }
}
