/*
 * Builds the root node of the page-rights tree and a heading that says whose rights are being
 * edited, inside a nested data provider that raises change notifications. Settings builds the
 * heading from the optional person, Mandant, group, Zuständigkeit and Auftragstyp IDs by looking
 * up their names in db. It caches each label together with the ID it was built for, so repeated
 * reads only query again after an ID changes. PageRightsTree chooses the root caption from the
 * page object, the page name or NonePageModus. Changed raises PropertyChanged so bound views read
 * the properties again.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Globals;
using Priletra.Navigator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class ChangePageRightsWizard : Raldero.Components.Windows.ThemedWindow
    {
        public partial class RightsDataProvider : INotifyPropertyChanged
        {
            /// <summary>
            /// Flat rights entry: a display label, a status text and the AccessRights record it
            /// stands for.
            /// </summary>
            public class RightsTreeData
            {
                public string Bezeichnung { get; set; } = null;
                public string Rightstatus { get; set; }
                public AccessRights PageRight { get; set; } = null;
            }
            public partial class RightsTreeNode
            {
                /// <summary>
                /// Starts as Off; the constructor replaces it with the provider's current mode.
                /// </summary>
                public IPageRightsManager.NonePageModus NonePageModus { get; set; } = IPageRightsManager.NonePageModus.Off;
                public bool Teilnehmer { get; set; } = false;
                public bool HasEntryRights { get; set; } = true;
                public string Caption { get; set; } = null;
                public string SubCaption { get; set; } = null;
                public string Pagename { get; set; } = null;
                /// <summary>
                /// The page's own right, its command rights, and nested nodes for exception rights
                /// and Mandanten, so a node can carry a subtree.
                /// </summary>
                public RightsTreeData PageRight { get; set; } = null;
                public IEnumerable<RightsTreeData> CommandRights { get; set; } = null;
                public IEnumerable<RightsTreeNode> ExceptionRights { get; set; } = null;
                public IEnumerable<RightsTreeNode> Mandanten { get; set; } = null;

                /// <summary>A node of the rights overview; it takes the provider's mode.</summary>
                public RightsTreeNode(bool Teilnehmer, RightsDataProvider DataProvider, string Caption, List<AccessRights> Rights, string SubCaption, string Pagename, RightsTreeData PageRight, IEnumerable<RightsTreeData> CommandRights, IEnumerable<RightsTreeNode> ExceptionRights, IEnumerable<RightsTreeNode> Mandanten)
                {
                    (this.Teilnehmer, this.Caption, this.SubCaption, this.Pagename, this.PageRight) = (Teilnehmer, Caption, SubCaption, Pagename, PageRight);
                    (this.CommandRights, this.ExceptionRights, this.Mandanten) = (CommandRights, ExceptionRights, Mandanten);
                    // The mode is copied at construction, so a later change of the provider's mode
                    // does not reach nodes that already exist.
                    NonePageModus = DataProvider.NonePageModus;
                }
            }

            /// <summary>
            /// Joins the labels that are present in a fixed order (person, Mandant, group,
            /// Zuständigkeit, Auftragstyp), separated by ", ". For example, with only PersonID and
            /// GroupID set, the result is "Berechtigungen für Person: …, Gruppe: …".
            /// </summary>
            public string Settings
            {
                get
                {
                    string rText = null;

                    if (PersonID.HasValue)
                    {
                        // Queries only when the ID differs from the one the cached label was built
                        // for; otherwise the cached text is reused.
                        if (PersonID != lastPID)
                        {
                            // Reads without change tracking, skips records marked deleted, and
                            // formats the name as first name then last name.
                            lastP = "Person: " + (db.PersonenBase
                                .AsNoTracking()
                                .Where(p => PersonID == p.ID)
                                .Where(p => p.TechDaten.Geloescht == false)
                                .Select(p => p.Name)
                                .FirstOrDefault()).ToString(NameType.NameFormat.VornameNachname).Trim();
                            lastPID = PersonID.Value;
                        }

                        rText = lastP;
                    }

                    if (MandantenID.HasValue)
                    {
                        if (MandantenID != lastMID)
                        {
                            var x = db.FirmenBase
                                .Where(m => MandantenID == m.ID)
                                .Where(m => m.TechDaten.Geloescht == false)
                                .Select(m => new
                                {
                                    ID = m.ID,
                                    Name1 = m.Firmenname.Name1,
                                    Name2 = m.Firmenname.Name2,
                                })
                                .FirstOrDefault();

                            // Name1 and Name2 are joined with a space and trimmed, so an empty
                            // Name2 leaves no trailing space.
                            lastM = "Mandant: " + (x.Name1 + " " + x.Name2).Trim();                            
                            lastMID = MandantenID.Value;
                        }

                        // The first label present starts the text; each later label is appended
                        // after ", ".
                        if (rText == null) rText = lastM; else rText += ", "+lastM;
                    }

                    if (GroupID.HasValue)
                    {
                        if (GroupID != lastGID)
                        {
                            // Looks up the group label, skipping records marked deleted.
                            var y = db.Teilnehmerfilter
                                .Where(g => (int?)g.ID == GroupID && g.TechDaten.Geloescht == false)
                                .Select(g => g.Bezeichnung)
                                .FirstOrDefault();

                            lastG = "Gruppe: " + y.Trim();
                            lastGID = GroupID.Value;
                        }

                        if (rText == null) rText = lastG; else rText += ", " + lastG;
                    }

                    if (ZuständigkeitID.HasValue)
                    {
                        if (ZuständigkeitID != lastZID)
                        {
                            // Without a MandantenID the ID is matched against InternArt; with one,
                            // it must be that Mandant's record with that ID. A non-null InternArt
                            // picks the suffix by range: below 50 gives " (P)", 50–99 " (M)",
                            // 100–149 " (A)", 150–199 " (G)", else " (U)" (e.g. 120 gives " (A)").
                            // Otherwise the first set flag, in the order Maßnahme, Reha, Auftrag,
                            // Gruppe, picks it.
                            var y = db.Zustaendigkeiten
                                .Where(z => (MandantenID == null && ZuständigkeitID == z.InternArt) 
                                     || (MandantenID != null && MandantenID == z.MandantID && ZuständigkeitID == z.ID))
                                .Where(z => z.TechDaten.Geloescht == false)
                                .Select(z => new
                                {
                                    bez = z.Bezeichnung,
                                    IstMaßnahmeZust = z.IstMaßnahmeZust,
                                    IstRehaZust = z.IstRehaZust,
                                    IstAuftragZust = z.IstAuftragZust,
                                    IstGruppenZust = z.IstGruppenZust,
                                    InternArt = z.InternArt,
                                })
                                .FirstOrDefault();

                            //Übergreifend
                            //Maßnahme
                            //Reha
                            //Auftrag
                            //Gruppe

                            if (y.InternArt != null)
                                lastZ = "Zuständigkeit: " + y.bez +
                                        (y.InternArt < 50 ? " (P)" :
                                         (y.InternArt < 100 ? " (M)" :
                                         (y.InternArt < 150 ? " (A)" :
                                         (y.InternArt < 200 ? " (G)" : " (U)"))));
                            else
                                lastZ = "Zuständigkeit: " + y.bez +
                                        (y.IstMaßnahmeZust ? " (P)" :
                                         (y.IstRehaZust ? " (M)" :
                                         (y.IstAuftragZust ? " (A)" : 
                                         (y.IstGruppenZust ? " (G)" : 
                                          " (U)"))));

                            lastZID = ZuständigkeitID.Value;
                        }

                        // Unlike the other labels, this one is trimmed each time it is added.
                        if (rText == null) rText = lastZ.Trim(); else rText += ", " + lastZ.Trim();
                    }

                    if (AuftragTypID.HasValue)
                    {
                        if (AuftragTypID != lastTID)
                        {
                            // Auftragstyp lookup by ID only; this query has no deleted filter.
                            var z = db.AuftraegeTypen
                                .Where(z => AuftragTypID == z.ID)
                                .Select(z => z.Bezeichnung)
                                .FirstOrDefault();

                            lastT = "Auftragstyp: " + z.Trim();
                            lastTID = AuftragTypID.Value;
                        }

                        if (rText == null) rText = lastT; else rText += ", " + lastT;
                    }

                    // When no ID is set, rText is null; adding to null in C# yields just
                    // "Berechtigungen" with no "für" suffix.
                    if (rText == null) 
                        rText += "Berechtigungen";
                    else
                        rText = "Berechtigungen für " + rText;


                    return rText;
                }
            }

            /// <summary>
            /// Root of the rights tree for the current selection. Every root built here gets the
            /// full rights list and leaves all child collections null.
            /// </summary>
            public RightsTreeNode PageRightsTree
            {
                get
                {
                    // Without the object and the rights list there is no tree; RightsChanged is
                    // then left untouched.
                    if (obj == null || list == null)
                        return null;

                    // Each read that gets past the null check resets the flag, which starts out
                    // true.
                    RightsChanged = false;

                    if (pageobj == null)
                    {
                        // A null page object for the main window gives the ribbon (Menüband) root.
                        if (PageName == typeof(MainWindow).Name)
                        {
                            return new RightsTreeNode(false, this, "Menüband Berechtigungen", list, null, null, null, null, null, null);
                        }
                        else
                        {
                            // For other pages without a page object the mode selects the caption;
                            // an unlisted mode breaks out and returns null below.
                            switch (NonePageModus)
                            {
                                case IPageRightsManager.NonePageModus.MandantenAdressbuch:
                                    return new RightsTreeNode(false, this, "Mandanten übergreifende Adressbücher", list, null, null, null, null, null, null);
                                case IPageRightsManager.NonePageModus.PersonenKonto:
                                    return new RightsTreeNode(false, this, "Konto Berechtigungen", list, null, null, null, null, null, null);
                                case IPageRightsManager.NonePageModus.ObjectList:
                                    return new RightsTreeNode(false, this, "Verfügbare Kalender", list, null, null, null, null, null, null);
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // With a page object, the node is marked Teilnehmer only when the object's
                        // type equals the Teilnehmer object type.
                        return new RightsTreeNode(pageobj.Objecttype == (int)Priletra.life.Managers.Permissions.ObjectTypen.Teilnehmer, this, "Übersicht über die Berechtigungen", list, null, null, null, null, null, null);
                    }

                    // Reached only when no page object exists, the page is not the main window,
                    // and no mode case matched.
                    return null;
                }
            }

            /// <summary>
            /// Set to false by every PageRightsTree read that passes the null check.
            /// </summary>
            public bool RightsChanged = true;

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged for the given name; when nothing is subscribed, the
            /// null-conditional call does nothing.
            /// </summary>
            public void Changed(string Propertyname)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
            }
        }
    }
}
