/*
 * Builds one row of the page-rights wizard for a single permission object. It first works out a
 * fallback level, either from the parent node or from the object type. It then repairs the
 * object's list of time-bounded access rights so its timeline has no gaps: each gap, or the whole
 * timeline when the list is empty, gets a new right marked "AUTO" at the fallback level. Rights
 * marked "AUTO" can be reset to that level, and every right added to or removed from the object's
 * list is mirrored into the shared DataProvider.list. Last, it proposes a start time cut to the
 * minute and a suggested next level taken from the current right, per object type.
 */
using Raldero.Components.Windows;
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedListClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for ChangePageRightsWizard.xaml
    /// </summary>
    public partial class ChangePageRightsWizard : ThemedWindow
    {
        public partial class RightsDataProvider : INotifyPropertyChanged
        {
            public partial class RightsTreeNode
            {
            }

            public partial class RightObject : INotifyPropertyChanged
            {
                /// <summary>
                /// Database context taken from the data provider; used here only to remove an
                /// open-start right that is being turned into an automatic one.
                /// </summary>
                private readonly QlDataContext db;
                private readonly int ObjectID;
                private RightsDataProvider _DataProvider;
                /// <summary>
                /// Holds the caller's list itself, not a copy, so gaps filled and rights removed in
                /// the constructor change the list the caller passed in.
                /// </summary>
                internal List<AccessRights> _rights;
                private bool _newRightOpen;
                private bool _endRightOpen;


                /// <summary>
                /// Setting it raises a change notification through Changed.
                /// </summary>
                public RightsDataProvider DataProvider
                {
                    get { return _DataProvider; }
                    set { _DataProvider = value; Changed("DataProvider"); }
                }
                /// <summary>
                /// Gibt zurück ob die Seite für einen Ansprechpartner is, also ob kein Filter gesetzt ist.
                /// </summary>
                public bool OnlyPersonMandant
                {
                    // Reads the provider's filter IDs, so DataProvider must be set before this is
                    // read.
                    get { return DataProvider.GroupID == null && DataProvider.ZuständigkeitID == null && DataProvider.PersonID != null; }
                }

                public string Bezeichnung { get; set; }
                public string Beschreibung { get; set; }
                /// <summary>
                /// rights is edited in place. parent, when given, supplies the fallback level.
                /// current is the right in effect now and only steers the suggested next level.
                /// </summary>
                public RightObject(RightsDataProvider DataProvider, Objects Obj, List<AccessRights> rights, AccessRights current, AccessRights parent)
                {
                    // Set first because db, the filter IDs and the shared list below are all read
                    // through the provider.
                    this.DataProvider = DataProvider;
                    this.db = DataProvider.db;
                    this.ObjectID = Obj.ID;
                    this.Bezeichnung = Obj.Displayname;
                    this.Beschreibung = Obj.Description;
                    // Without a parent node the fallback comes from the object type; an object
                    // type not listed here leaves parentLevel as it was.
                    if (parent == null)
                    {
                        // Being in RightsGuard.StandartBlockedRights lowers the default to 0 for
                        // pages, commands and Konten, but raises it to 10 for Kontakt objects,
                        // whose unlisted ones default to 0.
                        if (Obj.Objecttype == (int)ObjectTypen.Teilnehmer) { this.parentLevel = 0; }
                        else if (Obj.Objecttype == (int)ObjectTypen.Page) { this.parentLevel = RightsGuard.StandartBlockedRights.Contains(Obj.Objectname) ? 0 : 20; }
                        else if (Obj.Objecttype == (int)ObjectTypen.Command) { this.parentLevel = RightsGuard.StandartBlockedRights.Contains(Obj.Objectname) ? 0 : 10; }
                        else if (Obj.Objecttype == (int)ObjectTypen.Kontakt) { this.parentLevel = RightsGuard.StandartBlockedRights.Contains(Obj.Objectname) ? 10 : 0; }
                        else if (Obj.Objecttype == (int)ObjectTypen.SchedulerResources) { this.parentLevel = 10; }
                        else if (Obj.Objecttype == (int)ObjectTypen.Konten) { this.parentLevel = RightsGuard.StandartBlockedRights.Contains(Obj.Objectname) ? 0 : 10; }
                    }
                    else
                    {
                        // With a parent, the object inherits its level, so automatic rights follow
                        // the parent.
                        this.parentLevel = parent.Level;
                    }


                    // Holds the Bis of the previous right in Von order; null means either that no
                    // right has been seen yet or that the previous right is open-ended.
                    DateTime? parentDate = null;
                    this._rights = rights;
                    // With no rights at all, one AUTO right with no start and no end covers the
                    // whole timeline at the fallback level.
                    if (!rights.Any())
                    {

                        var r = new AccessRights
                        {
                            Object = Obj,
                            MandantID = DataProvider.MandantenID,
                            PersonID = DataProvider.PersonID,
                            TeilnehmerfilterID = DataProvider.GroupID,
                            ZuständigkeitID = DataProvider.ZuständigkeitID,
                            AuftragstypID = DataProvider.AuftragTypID,
                            Zeitraum = new ZeitraumType(null, null),
                            Level = parentLevel,
                            TechDaten = { GeaendertUser = "AUTO" }
                        };
                        // Added to both the object's list and the provider's list so the two stay
                        // in step.
                        rights.Add(r);
                        DataProvider.list.Add((r));
                    }
                    else
                    {
                        // The previous right in Von order; when it has no end, it is cut back to
                        // the start of the right that follows it.
                        AccessRights last = null;
                        // Sorting by Von lets each step compare a right with the end of the one
                        // before; a null Von sorts first.
                        foreach (var x in rights.OrderBy(x => x.Zeitraum.Von).ToList()) //Damit die Änderungen nicht die foreach Schleife zerstören
                        {
                            if (parentDate == null)
                            {
                                // The previous right had no end, so it is closed at this right's
                                // start. A following right with no start would then overlap it, so
                                // it is dropped from both lists.
                                if (last != null)
                                {
                                    last.Zeitraum.Bis = x.Zeitraum.Von;
                                    last.TechDaten.GeaendertDatum = DateTime.Now;
                                    if (x.Zeitraum.Von == null)
                                    {
                                        rights.Remove(x);
                                        DataProvider.list.Remove((x));
                                    }
                                    else if (x.Zeitraum.Von > parentDate)
                                    {
                                        var r = new AccessRights
                                        {
                                            Object = Obj,
                                            MandantID = DataProvider.MandantenID,
                                            PersonID = DataProvider.PersonID,
                                            TeilnehmerfilterID = DataProvider.GroupID,
                                            ZuständigkeitID = DataProvider.ZuständigkeitID,
                                            AuftragstypID = DataProvider.AuftragTypID,
                                            Zeitraum = new ZeitraumType(parentDate, x.Zeitraum.Von),
                                            Level = parentLevel,
                                            TechDaten = { GeaendertUser = "AUTO" }
                                        };
                                        rights.Add(r);
                                        DataProvider.list.Add((r));
                                    }
                                    else if (x.TechDaten.GeaendertUser == "AUTO")
                                    {
                                        // An AUTO right takes the fallback level again so it
                                        // follows changes to the parent; rights set by a user keep
                                        // their level.
                                        x.Level = parentLevel;
                                    }
                                }
                                else if (x.Zeitraum.Von == null && !RightsGuard.AdminRestrictedPages.Contains(Obj.Objectname))
                                {
                                    // The earliest right has no start. If a user set it, it is
                                    // marked AUTO and passed to db.AccessRights.Remove, yet it
                                    // stays in both lists at the fallback level. Admin-restricted
                                    // pages skip this branch and keep such a right as it is.
                                    if (x.TechDaten.GeaendertUser != "AUTO")
                                    {
                                        x.TechDaten.GeaendertUser = "AUTO";
                                        db.AccessRights.Remove(x);
                                    }
                                    x.Level = parentLevel;
                                }
                                else
                                {
                                    // The earliest right starts later, so an AUTO right from no
                                    // start up to that start fills the time before it. For
                                    // example, a single right from T1 to T2 gets (null, T1) here
                                    // and, after the loop, (T2, null).
                                    if (x.Zeitraum.Von != null)
                                    {
                                        var r = new AccessRights
                                        {
                                            Object = Obj,
                                            MandantID = DataProvider.MandantenID,
                                            PersonID = DataProvider.PersonID,
                                            TeilnehmerfilterID = DataProvider.GroupID,
                                            ZuständigkeitID = DataProvider.ZuständigkeitID,
                                            AuftragstypID = DataProvider.AuftragTypID,
                                            Zeitraum = new ZeitraumType(null, x.Zeitraum.Von),
                                            Level = parentLevel,
                                            TechDaten = { GeaendertUser = "AUTO" }
                                        };
                                        rights.Add(r);
                                        DataProvider.list.Add((r));
                                    }
                                }
                            }
                            else
                            {
                                // The previous right ended at parentDate. A right with no start
                                // would overlap it, so it is dropped from both lists.
                                if (x.Zeitraum.Von == null)
                                {
                                    rights.Remove(x);
                                    DataProvider.list.Remove((x));
                                }
                                else if (x.Zeitraum.Von > parentDate)
                                {
                                    // A gap between the previous end and this start gets an AUTO
                                    // right spanning exactly that gap: a previous Bis of T2 and
                                    // this Von of T3 give (T2, T3).
                                    var r1 = new AccessRights
                                    {
                                        Object = Obj,
                                        MandantID = DataProvider.MandantenID,
                                        PersonID = DataProvider.PersonID,
                                        TeilnehmerfilterID = DataProvider.GroupID,
                                        ZuständigkeitID = DataProvider.ZuständigkeitID,
                                        AuftragstypID = DataProvider.AuftragTypID,
                                        Zeitraum = new ZeitraumType(parentDate, x.Zeitraum.Von),
                                        Level = parentLevel,
                                        TechDaten = { GeaendertUser = "AUTO" }
                                    };
                                    rights.Add(r1);
                                    DataProvider.list.Add((r1));
                                }
                                else if (x.TechDaten.GeaendertUser == "AUTO")
                                {
                                    // A right starting at or before the previous end leaves no
                                    // gap; if it is AUTO it is only reset to the fallback level.
                                    x.Level = parentLevel;

                                }
                            }
                            // The next right is compared with this end. A null Bis sends the next
                            // step to the branch that closes this right at the next start.
                            parentDate = x.Zeitraum.Bis;
                            last = x;
                        }
                        //End
                        if (parentDate != null)
                        {
                            // The last right ended at a fixed time, so an open-ended AUTO right
                            // from that time on closes the timeline; when the last right has no
                            // end, nothing is added.
                            var r = new AccessRights
                            {
                                Object = Obj,
                                MandantID = DataProvider.MandantenID,
                                PersonID = DataProvider.PersonID,
                                TeilnehmerfilterID = DataProvider.GroupID,
                                ZuständigkeitID = DataProvider.ZuständigkeitID,
                                AuftragstypID = DataProvider.AuftragTypID,
                                Zeitraum = new ZeitraumType(parentDate, null),
                                Level = parentLevel,
                                TechDaten = { GeaendertUser = "AUTO" }
                            };
                            rights.Add(r);
                            DataProvider.list.Add((r));
                        }
                    }

                    var dd = DateTime.Now;
                    // Zeroes seconds and fractions so a new right starts on a whole minute, e.g.
                    // 14:37:52.4 becomes 14:37:00.
                    this.newDate = new DateTime(dd.Year, dd.Month, dd.Day, dd.Hour, dd.Minute, 0); //sekunden nullen

                    // The rest sets LevelEnum to the enum used for this object's levels and
                    // suggests the level a new right would get, mostly as a toggle or step from
                    // the current level.
                    if (Obj.Objecttype == (int)ObjectTypen.Teilnehmer)
                    {
                        LevelEnum = (AccessLevelTnFilter)AccessLevelTnFilter.Hide;
                        // Teilnehmer levels are compared with the page enum's L00_NoAccess: no
                        // current right, or one at that level, suggests Show; any other level
                        // suggests Hide.
                        this.newLevel = current == null || current.Level == (int)AccessLevelPage.L00_NoAccess
                            ? (int)AccessLevelTnFilter.Show
                            : (int)AccessLevelTnFilter.Hide;
                    }
                    else if (Obj.Objecttype == (int)ObjectTypen.Page)
                    {
                        LevelEnum = (AccessLevelPage)AccessLevelPage.L00_NoAccess;
                        // For pages, no current right or one at level 10 suggests L00_NoAccess;
                        // any other current level suggests 10.
                        if (current == null)
                            this.newLevel = (int)AccessLevelPage.L00_NoAccess;
                        else if (current.Level == 10)
                            this.newLevel = (int)AccessLevelPage.L00_NoAccess;
                        else
                            this.newLevel = 10;
                    }
                    else if (Obj.Objecttype == (int)ObjectTypen.Command)
                    {
                        LevelEnum = (AccessLevelCommand)AccessLevelCommand.NoAccess;
                        // Commands toggle: no current right or ExecuteAccess suggests NoAccess,
                        // and anything else suggests ExecuteAccess.
                        if (current == null || current.Level == (int)AccessLevelCommand.ExecuteAccess)
                            this.newLevel = (int)AccessLevelCommand.NoAccess;
                        else
                            this.newLevel = (int)AccessLevelCommand.ExecuteAccess;
                    }
                    else if (Obj.Objecttype == (int)ObjectTypen.Kontakt)
                    {
                        LevelEnum = (AccessLevelKontakt)AccessLevelKontakt.NoAccess;
                        if (current == null)
                            this.newLevel = (int)AccessLevelKontakt.WriteAccess;
                        else
                        {
                            // Kontakt swaps ReadAccess and WriteAccess, and NoAccess stays
                            // NoAccess; a level not listed leaves newLevel unchanged.
                            switch (current.Level)
                            {
                                case (int)AccessLevelKontakt.ReadAccess:
                                    this.newLevel = (int)AccessLevelKontakt.WriteAccess;
                                    break;
                                case (int)AccessLevelKontakt.NoAccess:
                                    this.newLevel = (int)AccessLevelKontakt.NoAccess;
                                    break;
                                case (int)AccessLevelKontakt.WriteAccess:
                                    this.newLevel = (int)AccessLevelKontakt.ReadAccess;
                                    break;
                            }
                        }
                    }
                    else if (Obj.Objecttype == (int)ObjectTypen.SchedulerResources)
                    {
                        LevelEnum = (AccessLevelSchedulerResources)AccessLevelSchedulerResources.NoAccess;
                        if (current == null)
                            this.newLevel = (int)AccessLevelSchedulerResources.AccessAllowed;
                        else
                        {
                            // Scheduler resources swap ReadAccess and AccessAllowed; other levels,
                            // including NoAccess, leave newLevel unchanged.
                            switch (current.Level)
                            {
                                case (int)AccessLevelSchedulerResources.ReadAccess:
                                    this.newLevel = (int)AccessLevelSchedulerResources.AccessAllowed;
                                    break;

                                case (int)AccessLevelSchedulerResources.AccessAllowed:
                                    this.newLevel = (int)AccessLevelSchedulerResources.ReadAccess;
                                    break;

                            }
                        }
                    }
                    else if (Obj.Objecttype == (int)ObjectTypen.Konten)
                    {
                        LevelEnum = (AccessLevelKonten)AccessLevelKonten.Hide;
                        if (current == null)
                            this.newLevel = (int)AccessLevelKonten.ShowKonto;
                        else
                        {
                            // Konten steps up from Hide to ShowKonto, ShowPublicEntries and
                            // ShowAllEntries. From ShowAllEntries it steps back to
                            // ShowPublicEntries, so repeated changes alternate between the two top
                            // levels.
                            switch (current.Level)
                            {
                                case (int)AccessLevelKonten.Hide:
                                    this.newLevel = (int)AccessLevelKonten.ShowKonto;
                                    break;
                                case (int)AccessLevelKonten.ShowKonto:
                                    this.newLevel = (int)AccessLevelKonten.ShowPublicEntries;
                                    break;
                                case (int)AccessLevelKonten.ShowPublicEntries:
                                    this.newLevel = (int)AccessLevelKonten.ShowAllEntries;
                                    break;
                                case (int)AccessLevelKonten.ShowAllEntries:
                                    this.newLevel = (int)AccessLevelKonten.ShowPublicEntries;
                                    break;
                            }
                        }
                    }
                }
            }
        }

    }
}
