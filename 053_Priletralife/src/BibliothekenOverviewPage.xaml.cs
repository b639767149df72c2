/*
 * Shows a client's online document library as a tree of categories, folders, files and versions,
 * with running byte totals, and lets the user delete old versions, promote an old version to
 * current or delete whole branches. The loader pages version rows out of db on a background worker
 * and hands each row to LoadDataAsyncPartial, which finds or creates the category, folder and file
 * nodes for it and adds its bytes to every level and to Info. Every node keeps Size, the bytes of
 * current versions only, and FullSize, which also counts old versions. The delete and promote
 * handlers keep the same totals and counters in step by hand, mark the entities deleted with date
 * and user, and then call db.SaveChanges under dbLock.
 */
#region

using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.ReportDesigner;
using DevExpress.XtraPrinting;
using seltania.controlsWPF;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.connect.core;
using Priletra.connect.core.Attributes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.Navigator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Text.RegularExpressions;
#endregion

namespace Priletra.life;
/// <summary>
/// Interaction logic for BibliothekenOverviewPage.xaml
/// </summary>
public partial class BibliothekenOverviewPage : BasePage
{
    /// <summary>
    /// Each handler pair further down serves one of these three commands: removing old versions,
    /// making an old version current, and deleting a node completely.
    /// </summary>
    public static RoutedCommand DelVersionCommand = new("Version_DEL", typeof(BibliothekenOverviewPage));
    public static RoutedCommand SetVersionCommand = new("Version_REPLAY", typeof(BibliothekenOverviewPage));
    public static RoutedCommand DelCommand = new("Full_DEL", typeof(BibliothekenOverviewPage));

    /// <summary>
    /// This is the same object as the "Info" ObjectDataProvider resource, so totals changed in code
    /// show up in whatever binds to that resource.
    /// </summary>
    public Information Info;

    /// <summary>
    /// The roots of the tree. The constructor sets this collection as the source of the
    /// KategorienViewSource resource, so it must be filled and cleared in place and never replaced.
    /// </summary>
    private readonly ObservableCollection<Kategorie> kategorien = [];

    public BibliothekenOverviewPage()
    {
        InitializeComponent();
        PreviewKeyDown += BibliothekenOverviewPage_PreviewKeyDown;

        // FindResource throws when a key is missing, so the XAML must define both resources.
        var src = (CollectionViewSource)FindResource("KategorienViewSource");
        src.Source = kategorien;

        var prv = (ObjectDataProvider)FindResource("Info");

        Info = (Information)prv.ObjectInstance;
    }
    /// <summary>
    /// Base of every tree node. Size holds the bytes of current versions and FullSize the bytes of
    /// all versions, so FullSize minus Size is what old versions occupy. Example: a file with a
    /// 15-byte current version and a 10-byte old one has Size 15 and FullSize 25.
    /// </summary>
    private class OverviewObject : INotifyPropertyChanged
    {
        private long _FullSize;
        public virtual long FullSize 
        { 
            get => _FullSize; 
            set
            {
                _FullSize = value;
                changed("FullSize");                 
            }
        }
        private long _Size;
        public virtual long Size 
        {
            get => _Size;
            set
            {
                _Size = value;
                this.changed("Size");
            }
        }
        /// <summary>
        /// Public so that code outside the node, such as SetVersionCommandExecuted, can raise a
        /// notification for a property whose value it changed indirectly.
        /// </summary>
        public void changed(string parametername) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(parametername));
        public event PropertyChangedEventHandler? PropertyChanged;
    }
    /// <summary>
    /// A category node. Name holds the raw category name, and Bezeichnung is the label derived from
    /// it.
    /// </summary>
    private class Kategorie : OverviewObject
    {
        public string Name { get; set; }
        public string Bezeichnung
        {
            get
            {
                // A name containing "[intern]" and ending in a parenthesised group gives the text
                // inside that last group, with one level of inner parentheses allowed: "[intern] X
                // (A (B) C)" gives "A (B) C". Any other "[intern]" name gives its trailing run of
                // characters that are not ']', '_' or space: "[intern]_Foo" gives "Foo". All other
                // names are returned unchanged.
                if (Regex.IsMatch(Name, @"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$"))
                    return Regex.Match(Name, @"[^\(]*(\([^\(]*\)[^\(]*)*\)$").Value[..^1];
                else if(Regex.IsMatch(Name, @"\[intern\].*$"))
                    return Regex.Match(Name, @"[^\]_ ]*$").Value;
                else
                    return Name;
            }
        }
        /// <summary>
        /// Filled and emptied in place by the loader and the delete handlers, so the same instance
        /// stays bound.
        /// </summary>
        public ObservableCollection<Verzeichnis> Verzeichnisse { get; set; }
        public int ID { get; set; }
    }
    /// <summary>
    /// A folder node. ID is the DokumentPfade key, and IsRoot marks the path whose L value is 1.
    /// </summary>
    private class Verzeichnis : OverviewObject
    {
        public int ID;
        public string Name { get; set; }
        public string Bezeichnung
        {
            get
            {
                // Uses only the first rule of Kategorie.Bezeichnung; a folder name without a
                // trailing parenthesised group is returned unchanged.
                if (Regex.IsMatch(Name, @"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$"))
                    return Regex.Match(Name, @"[^\(]*(\([^\(]*\)[^\(]*)*\)$").Value[..^1];
                else
                    return Name;
            }
        }
        /// <summary>
        /// The editable list of files. Dateien is a sorted copy of it that is rebuilt on every
        /// CollectionChanged, so files are added and removed here and read through Dateien.
        /// </summary>
        private ObservableCollection<Datei> _internDateien;
        public ObservableCollection<Datei> internDateien
        {
            // Synchronized locks the node instance for the whole getter or setter.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get => _internDateien;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_internDateien != null)
                {
                    _internDateien.CollectionChanged -= (_, __) =>
                    {
                        versionchanged();
                    };
                }
                _internDateien = value;
                if (_internDateien != null)
                {
                    _internDateien.CollectionChanged += (_, __) =>
                    {
                        versionchanged();
                    };
                }
            }
        }
        /// <summary>
        /// Stays null until internDateien first changes. Every folder the loader creates gets a
        /// file straight away, so reads of loaded folders see an array.
        /// </summary>
        private IEnumerable<Datei> _Dateien;
        public IEnumerable<Datei> Dateien => _Dateien;
        private void versionchanged()
        {
            // Newest first by the current version's creation date. The result is an array, so
            // loops over Dateien are not disturbed when internDateien changes during the loop.
            _Dateien = internDateien.OrderByDescending(v => v.ErstelltAm).ToArray();
            changed("Dateien");
        }
        /// <summary>
        /// Kategorie is the back link the delete handlers follow to correct the category totals.
        /// </summary>
        public bool IsRoot;
        public Kategorie Kategorie;
    }
    /// <summary>
    /// A file node. File is the tracked Dokumente entity, which the delete handlers mark as
    /// deleted.
    /// </summary>
    private class Datei : OverviewObject
    {
        public int ID;
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Holds the current version and the old versions together. Versionen and the current
        /// version are both derived from this list, and each change to it rebuilds them.
        /// </summary>
        private ObservableCollection<VersionClass> _internVersionen;
        public ObservableCollection<VersionClass> internVersionen
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get => _internVersionen;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_internVersionen != null)
                {
                    _internVersionen.CollectionChanged -= (_, __) =>
                    {
                        versionchanged();
                    };
                }
                _internVersionen = value;
                if (_internVersionen != null)
                {
                    _internVersionen.CollectionChanged += (_, __) =>
                    {
                        versionchanged();
                    };
                }
            }
        }
        private VersionClass _AktVersion;

        /// <summary>
        /// Old versions only, as an array, so code can walk it while internVersionen changes.
        /// </summary>
        private IEnumerable<VersionClass> _Versionen;
        public IEnumerable<VersionClass> Versionen => _Versionen;

        public Verzeichnis Directory;
        public Dokumente File;

        private void versionchanged()
        {
            // Old versions are sorted oldest number first. The current one is the IsLast entry
            // with the highest number, and the loader and SetVersionCommandExecuted keep exactly
            // one such entry per file.
            _Versionen = internVersionen.Where(v => !v.Aktuell).OrderBy(v => v.Version).ToArray();
            _AktVersion = internVersionen.Where(v => v.Aktuell).OrderByDescending(v => v.Version).FirstOrDefault();
            changed("Versionen");
        }

        /// <summary>
        /// Null until the first version is added, because the current version is only set inside
        /// versionchanged.
        /// </summary>
        public string ErstelltVon => _AktVersion?.ErstelltVon;

        public DateTime? ErstelltAm => _AktVersion?.ErstelltAm;
    }
    /// <summary>
    /// One version of a file. IsLast marks the current version, and flipping it raises no
    /// notification, so a caller has to change internVersionen to get the file's views rebuilt.
    /// </summary>
    private class VersionClass : OverviewObject
    {
        public string DateiBezeichnung;
        /// <summary>
        /// For example, file "Plan.pdf" with Meta.Version 3 gives "Plan.pdf (Version: 3)".
        /// </summary>
        public string Bezeichnung => DateiBezeichnung + " (Version: " + Version.ToString() + ")";
        public int Version => Meta.Version;
        public bool IsLast;
        public DokumenteMeta Meta;
        /// <summary>
        /// The setter discards the value, so a version's Size always equals Meta.Groesse, while its
        /// FullSize can still be set.
        /// </summary>
        public override long Size { get => Meta.Groesse; set { } }
        public string ErstelltVon => Meta.TechDaten.ErstelltUser;
        public DateTime ErstelltAm => Meta.TechDaten.ErstelltDatum;
        public Datei Datei;
        public bool Aktuell => IsLast;
    }

    /// <summary>
    /// One loaded version row carrying its file, folder and category, as the loader passes it to
    /// LoadDataAsyncPartial.
    /// </summary>
    private class TransportLoadClass
    {
        public int KategorieID;
        public string KategorieBezeichnung;
        public int PfadID;
        public string PfadBezeichnung;
        public bool PfadIsRoot;
        public DokumenteMeta Version;
        public Dokumente Datei;
    }

    /// <summary>
    /// Both overloads return Nicht_Zuständig whatever their arguments.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Nicht_Zuständig;

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Nicht_Zuständig;

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.CLOSE, false, BasePageCore.IconColors.KEIN_ZUSATZ, BasePageCore.IconColors.STANDARD_ORANGE, false);
    }

    /// <summary>
    /// Resets all of Info's counters and sizes and empties the tree from the bottom up before a
    /// reload. Every version Meta and file entity is passed to db.Detach first. The return value is
    /// always true.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        BusyIndicator.BusyContent = "Die Bibliothek wird initialisiert...";
        BusyIndicator.IsBusy = true;
        Info.Size = 0;
        Info.FullSize = 0;
        Info.KategorieCount = 0;
        Info.VerzeichnisCount = 0;
        Info.DateiCount = 0;
        Info.VersionCount = 0;
        // dir.Dateien is an array copy, so clearing each file's versions and then the folder's
        // files inside these loops does not disturb the loops.
        foreach (var itm in kategorien)
        {
            foreach (var dir in itm.Verzeichnisse)
            {
                foreach (var datei in dir.Dateien)
                {
                    foreach (var v in datei.internVersionen)
                    {
                        db.Detach(v.Meta);
                    }
                    db.Detach(datei.File);
                    datei.internVersionen.Clear();
                }
                dir.internDateien.Clear();
            }
            itm.Verzeichnisse.Clear();
        }
        kategorien.Clear();
        return true;
    }

    /// <summary>
    /// Ctrl+Alt+F12 sets ShowAll from the key's toggle state, so each press switches between this
    /// client's library and every client's library.
    /// </summary>
    void BibliothekenOverviewPage_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.F12)
        {
            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    ShowAll = e.IsToggled;
                }
            }
        }
    }
    bool _ShowAll;
    /// <summary>
    /// Only a real change reloads. RefreshData runs with the new value, and LoadDataAsync reads it
    /// into All at the start of the load.
    /// </summary>
    bool ShowAll
    {
        get => _ShowAll;
        set
        {
            if(_ShowAll != value)
            {                
                _ShowAll = value;
                RefreshData(null, true);
            }
        }
    }
    /// <summary>
    /// Merges one loaded version into the tree. There are four cases: a new category, a new folder
    /// in a known category, a new file in a known folder, or another version of a known file. Each
    /// case adds the version's bytes to FullSize at every level, and to Size only where the version
    /// becomes current.
    /// </summary>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // The cast throws unless the loader reported a TransportLoadClass.
        TransportLoadClass dta = (TransportLoadClass)PartialLoadedData;

        var KategorieID = dta.KategorieID;
        // SingleOrDefault throws if two categories have the same ID. The lookups below rely on IDs
        // being unique at each level.
        var k = kategorien.Where(kat => kat.ID == KategorieID).SingleOrDefault();
        if (k == null)
        {
            k = new Kategorie()
            {
                ID = dta.KategorieID,
                Name = dta.KategorieBezeichnung,
                FullSize = dta.Version.Groesse,
                Verzeichnisse = []
            };
            var v = new Verzeichnis()
            {
                ID = dta.PfadID,
                Name = dta.PfadBezeichnung,
                IsRoot = dta.PfadIsRoot,
                FullSize = dta.Version.Groesse,
                Kategorie = k,
                internDateien = []
            };
            var d = new Datei()
            {
                ID = dta.Datei.ID,
                File = dta.Datei,
                Bezeichnung = dta.Datei.Bezeichnung,
                FullSize = dta.Version.Groesse,
                Directory = v,
                internVersionen = []
            };
            var i = new VersionClass()
            {
                Meta = dta.Version,
                DateiBezeichnung = dta.Datei.Bezeichnung,
                Datei = d,
                IsLast = true
            };
            d.internVersionen.Add(i);
            v.internDateien.Add(d);
            k.Verzeichnisse.Add(v);
            kategorien.Add(k);
            // A brand-new branch, so every level simply takes the version's size, and every
            // counter goes up by one.
            d.Size = i.Size;
            Info.Size += i.Size;
            d.FullSize = i.Size;
            Info.FullSize += i.Size;
            k.Size = i.Size;
            v.Size = i.Size;
            k.FullSize = i.Size;
            v.FullSize = i.Size;
            Info.KategorieCount++;
            Info.VerzeichnisCount++;
            Info.DateiCount++;
            Info.VersionCount++;
        }
        else
        {
            // Known category: from here on the category totals are added to, while a new folder or
            // file starts from this version's size.
            var PfadID = dta.PfadID;
            var v = k.Verzeichnisse.Where(pfad => pfad.ID == PfadID).SingleOrDefault();

            if (v == null)
            {
                v = new Verzeichnis()
                {
                    ID = dta.PfadID,
                    Name = dta.PfadBezeichnung,
                    IsRoot = dta.PfadIsRoot,
                    FullSize = dta.Version.Groesse,
                    Kategorie = k,
                    internDateien = []
                };
                var d = new Datei()
                {
                    ID = dta.Datei.ID,
                    File = dta.Datei,
                    Bezeichnung = dta.Datei.Bezeichnung,
                    FullSize = dta.Version.Groesse,
                    Directory = v,
                    internVersionen = []
                };
                var i = new VersionClass()
                {
                    Meta = dta.Version,
                    DateiBezeichnung = dta.Datei.Bezeichnung,
                    Datei = d,
                    IsLast = true
                };
                d.internVersionen.Add(i);
                v.internDateien.Add(d);
                k.Verzeichnisse.Add(v);
                d.Size = i.Size;
                Info.Size += i.Size;
                d.FullSize = i.Size;
                Info.FullSize += i.Size;
                // The category already holds other folders, so its sizes grow with +=, while the
                // new folder takes the value with =.
                k.Size += i.Size;
                v.Size = i.Size;
                k.FullSize += i.Size;
                v.FullSize = i.Size;
                Info.VerzeichnisCount++;
                Info.DateiCount++;
                Info.VersionCount++;
            }
            else
            {
                // v.Dateien is already filled here, because adding the folder's first file rebuilt
                // it.
                var DateiID = dta.Datei.ID;
                var d = v.Dateien.Where(dat => dat.ID == DateiID).SingleOrDefault();

                if (d == null)
                {
                    d = new Datei()
                    {
                        ID = dta.Datei.ID,
                        File = dta.Datei,
                        Bezeichnung = dta.Datei.Bezeichnung,
                        FullSize = dta.Version.Groesse,
                        Directory = v,
                        internVersionen = []
                    };
                    var i = new VersionClass()
                    {
                        Meta = dta.Version,
                        DateiBezeichnung = dta.Datei.Bezeichnung,
                        Datei = d,
                        IsLast = true
                    };
                    d.internVersionen.Add(i);
                    v.internDateien.Add(d);
                    d.Size = i.Size;
                    Info.Size += i.Size;
                    d.FullSize = i.Size;
                    Info.FullSize += i.Size;
                    // Known folder with a new file: folder and category grow by the new current
                    // version.
                    k.Size += i.Size;
                    v.Size += i.Size;
                    k.FullSize += i.Size;
                    v.FullSize += i.Size; 
                    Info.DateiCount++;
                    Info.VersionCount++;
                }
                else
                {
                    // Single throws unless the file has exactly one current version, which the
                    // branches above and below keep true.
                    var i = d.internVersionen.Where(dat => dat.IsLast).Single();

                    // Rows arrive in Meta ID order, not version order. A row with a lower number
                    // than the current version joins as an old version and adds only to FullSize.
                    // An equal or higher number replaces the current version.
                    if (i.Version > dta.Version.Version)
                    {
                        i = new VersionClass()
                        {
                            Meta = dta.Version,
                            DateiBezeichnung = dta.Datei.Bezeichnung,
                            Datei = d,
                            IsLast = false
                        };
                        d.internVersionen.Add(i);
                    }
                    else
                    {
                        // Takes the old current bytes out of Size before adding the new ones.
                        // Example: current v1 of 10 bytes, then v2 of 15 arrives: the folder's
                        // Size goes 10 to 0 to 15, d.Size becomes 15, and FullSize becomes 10 + 15
                        // = 25.
                        v.Size -= i.Size;
                        k.Size -= i.Size;
                        Info.Size -= i.Size;
                        i.IsLast = false;
                        i = new VersionClass()
                        {
                            Meta = dta.Version,
                            DateiBezeichnung = dta.Datei.Bezeichnung,
                            Datei = d,
                            IsLast = true
                        };
                        d.internVersionen.Add(i);
                        Info.Size += i.Size;
                        d.Size = i.Size;
                        k.Size += i.Size;
                        v.Size += i.Size;
                    }
                    // In both cases the new version's bytes count toward FullSize, because
                    // FullSize covers old versions too.
                    Info.FullSize += i.Size;
                    d.FullSize += i.Size;
                    k.FullSize += i.Size;
                    v.FullSize += i.Size;
                    Info.VersionCount++;
                }
            }
        }
    }

    /// <summary>
    /// Every version that is not deleted of every live file, folder and category of this client
    /// (of all clients while ShowAll is on), in batches, each reported with its file, folder and
    /// category; file and version stay tracked so the deletions save through the page.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        // The query below reads db under dbLock, the same lock the UI handlers take around
        // SaveChanges.
        RenewContext(worker);
        int ClientId = IdentityManager.ClientId;
        // ShowAll is read once, so each page of one load uses the same client filter even if the
        // flag changes mid-load.
        bool All = ShowAll;

        // The page size doubles before each query while it is below 1000: 100, 200, 400, 800, then
        // 1600 for every later page.
        int pagesize = 50;
        int count;
        int skip = 0;
        do
        {
            if (pagesize < 1000) pagesize *= 2;

            TransportLoadClass[] Versionen;
            // The lock is held only for the query. Progress is reported outside it, and
            // cancellation is checked both inside and after it.
            using (dbLock.EnterScope())
            {
                if (worker.CancellationPending) return null;
                // The first ToArray runs the query with file, folder and category loaded alongside
                // each Meta; the mapping to TransportLoadClass happens in memory. Skip/Take on ID
                // order makes the paging stable. A folder is a root when its L value is 1.
                Versionen = db.DokumenteMeta
                    .Where(m => m.TechDaten.Geloescht == false && m.Dokument.TechDaten.Geloescht == false &&
                                m.Dokument.Pfad.TechDaten.Geloescht == false && m.Dokument.Pfad.Dokumentkategorien.TechDaten.Geloescht == false &&
                                (All || m.Dokument.Pfad.Dokumentkategorien.MandantenId == ClientId))
                    .OrderBy(m => m.ID).Skip(skip).Take(pagesize)
                    .Select(m => new { Meta = m, m.Dokument, m.Dokument.Pfad, m.Dokument.Pfad.Dokumentkategorien })
                    .ToArray()
                    .Select(x => new TransportLoadClass
                    {
                        KategorieID = x.Dokumentkategorien.ID,
                        KategorieBezeichnung = x.Dokumentkategorien.Bezeichnung,
                        PfadID = x.Pfad.ID,
                        PfadBezeichnung = x.Pfad.Bezeichnung,
                        PfadIsRoot = x.Pfad.L == 1,
                        Version = x.Meta,
                        Datei = x.Dokument
                    }).ToArray();
            }
            // Each row is handed to ReportProgress with percentage 0. Nothing is collected here,
            // so the method returns null.
            foreach (var Version in Versionen)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, Version);
            }
            // A page shorter than pagesize ends the loop. A full final page costs one more query,
            // which returns 0 rows.
            count = Versionen.Length;
            skip += count;
        }
        while (count == pagesize);

        return null;
    }

    /// <summary>
    /// On error the user picks from a dialog. Retry hides the busy indicator and returns true.
    /// Ignore returns false. Abort returns true with the indicator still showing. A load with no
    /// error that was cancelled also keeps the indicator on.
    /// </summary>
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        if (Exception != null)
        {
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception))
            {
                case MsgResult.Retry:
                    BusyIndicator.IsBusy = false;
                    break;
                case MsgResult.Ignore:
                    return false;
            }
        }
        else if(!Canceled)
        {
            BusyIndicator.IsBusy = false;
        }
        return true;
    }

    /// <summary>
    /// Nothing is pending here, because every handler calls SaveChanges itself straight after
    /// changing entities.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        return true;
    }
    /// <summary>
    /// The page is closed before the base class handles the client closing.
    /// </summary>
    public override void MandantClosed()
    {
        ClosePage(false);
        base.MandantClosed();
    }
    /// <summary>
    /// The navigation chain follows the node properties Verzeichnisse, Dateien and Versionen, so
    /// the report lists files newest first and, under Versionen, only old versions.
    /// </summary>
    public override void Print(bool Preview, bool Design)
    {
        EntityDataProvider.NavigationProperties l1 = new("Kategorien", "", null);
        l1.Add("Verzeichnisse").Add("Dateien").Add("Versionen");
        Dictionary<string, object> Reportparameter = [];

        base.Print(Raldero.Types.Enums.PrintDocument.Bibliothek_Uebersicht, kategorien, l1, Reportparameter, Preview, Design);
    }
    static public string GetTitle => "Online-Dokumentenverwaltung Überblick";
    /// <summary>
    /// The totals object bound on the page. Each setter raises the names of every derived property
    /// that depends on it, because the derived getters raise nothing themselves.
    /// </summary>
    public class Information : INotifyPropertyChanged
    {
        public Information()
        {
            // Subscribed once per instance. A "Teilnehmer" change in the filter list only
            // refreshes TeilnehmerRatio.
            TeilnehmerFilter.TnFilterListe.PropertyChanged += TeilnehmerChanged;
        }
        private long _FullSize;
        /// <summary>
        /// Besides FullSize itself, the setter notifies DeltaSize, FreeSize, FreeSizeIsNegative and
        /// all four ratios.
        /// </summary>
        public long FullSize 
        { 
            get => _FullSize; 
            set
            {
                _FullSize = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FullSize)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DeltaSize)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FreeSize)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FreeSizeIsNegative)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TeilnehmerRatio)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(KategorieRatio)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VerzeichnisRatio)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DateiRatio)));
            }
        }
        private long _Size;
        public long Size
        {
            get => _Size;
            set
            {
                _Size = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Size)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DeltaSize)));
            }
        }
        /// <summary>
        /// The bytes held by old versions. Example: FullSize 25 and Size 15 give 10.
        /// </summary>
        public double DeltaSize => FullSize - Size;
        /// <summary>
        /// Bytes per filtered Teilnehmer ID. With no IDs it returns 0 instead of dividing.
        /// </summary>
        public double TeilnehmerRatio
        {
            get
            {
                int c = TeilnehmerFilter.GetFilteredTnIDs().Count();
                if (c > 0)
                    return (double)FullSize / c;
                else
                    return 0;
            }
        }
        private void TeilnehmerChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "Teilnehmer")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TeilnehmerRatio)));
            }
        }
        /// <summary>
        /// These three divide without a guard, so a count of 0 gives Infinity, or NaN when FullSize
        /// is also 0.
        /// </summary>
        public double KategorieRatio => (double)FullSize / KategorieCount;
        public double VerzeichnisRatio => (double)FullSize / VerzeichnisCount;
        public double DateiRatio => (double)FullSize / DateiCount;
        /// <summary>
        /// Compares against the licensed library size from Licensing. FreeSize goes negative by the
        /// same amount.
        /// </summary>
        public bool FreeSizeIsNegative => FullSize > Licensing.MandantOnlineLibrarySize;
        public long FreeSize => Licensing.MandantOnlineLibrarySize - FullSize;
        private long _KategorieCount;
        public long KategorieCount
        {
            get => _KategorieCount;
            set
            {
                _KategorieCount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(KategorieRatio)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(KategorieCount)));
            }
        }
        private long _VerzeichnisCount;
        public long VerzeichnisCount
        {
            get => _VerzeichnisCount;
            set
            {
                _VerzeichnisCount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VerzeichnisRatio)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VerzeichnisCount)));
            }
        }
        private long _DateiCount;
        public long DateiCount
        {
            get => _DateiCount;
            set
            {
                _DateiCount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DateiRatio)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DateiCount)));
            }
        }

        private long _VersionCount;
        public long VersionCount
        {
            get => _VersionCount;
            set
            {
                _VersionCount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VersionCount)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Removes old versions below the chosen node, or one old version. The node's exact runtime
    /// type chooses the branch. Each branch asks first, marks each removed Meta deleted with date
    /// and user, lowers FullSize at the node and every level above it, and then saves. Size never
    /// changes, because current versions stay.
    /// </summary>
    private void DelVersionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        OverviewObject dta =(OverviewObject)e.Parameter;
        Type t = dta.GetType();
        if(t == typeof(Kategorie))
        {
            if(Msg.Show("Online-Dokumentenverwaltung", "alte Versionen löschen", "Dies löscht die alten Versionen aller Dokumente der Kategorie unwiederbringlich und gibt den Speicherplatz wieder frei.", MsgButtons.OKCancel) == MsgResult.OK)
            {
                var k = (Kategorie)dta;
                foreach (var dir in k.Verzeichnisse)
                {
                    foreach (var d in dir.Dateien)
                    {
                        // Counted before the loop, because each Remove rebuilds Versionen.
                        Info.VersionCount -= d.Versionen.Count();
                        // ToList walks a copy taken before the loop, because each Remove below
                        // replaces Versionen.
                        foreach (var v in d.Versionen.ToList())
                        {
                            d.internVersionen.Remove(v);
                            var td = v.Meta.TechDaten;
                            td.Geloescht = true;
                            td.GeloeschtDatum = DateTime.Now;
                            td.GeloeschtUser = MainModule.ActUser.Acronym;
                        }
                        d.FullSize = d.Size;
                    }
                    dir.FullSize = dir.Size;
                }
                // The category's old-version bytes, FullSize minus Size, are read before FullSize
                // is reset. Example: FullSize 25 and Size 15 take 10 off Info.FullSize.
                Info.FullSize -= k.FullSize - k.Size;
                k.FullSize = k.Size;
                lock(dbLock)
                    db.SaveChanges();
            }
        }
        else if (t == typeof(Verzeichnis))
        {
            if (Msg.Show("Online-Dokumentenverwaltung", "alte Versionen löschen", "Dies löscht die alten Versionen aller Dokumente des Verzeichnisses unwiederbringlich und gibt den Speicherplatz wieder frei.", MsgButtons.OKCancel) == MsgResult.OK)
            {
                var k =(Verzeichnis)dta;
                foreach (var d in k.Dateien)
                {
                    Info.VersionCount -= d.Versionen.Count();
                    foreach (var v in d.Versionen.ToList())
                    {
                        d.internVersionen.Remove(v);
                        var td = v.Meta.TechDaten;
                        td.Geloescht = true;
                        td.GeloeschtDatum = DateTime.Now;
                        td.GeloeschtUser = MainModule.ActUser.Acronym;
                    }
                    d.FullSize = d.Size;
                }
                Info.FullSize -= k.FullSize - k.Size;
                // The folder's old-version bytes also come off its category, so both are read
                // before the folder's FullSize is reset.
                k.Kategorie.FullSize -= k.FullSize - k.Size;
                k.FullSize = k.Size;
                lock (dbLock)
                    db.SaveChanges();
            }
        }
        else if (t == typeof(Datei))
        {
            if (Msg.Show("Online-Dokumentenverwaltung", "alte Versionen löschen", "Dies löscht die alten Versionen des Dokumentes unwiederbringlich und gibt den Speicherplatz wieder frei.", MsgButtons.OKCancel) == MsgResult.OK)
            {
                var d =(Datei)dta;
                Info.VersionCount -= d.Versionen.Count();
                foreach (var v in d.Versionen.ToList())
                {
                    d.internVersionen.Remove(v);
                    var td = v.Meta.TechDaten;
                    td.Geloescht = true;
                    td.GeloeschtDatum = DateTime.Now;
                    td.GeloeschtUser = MainModule.ActUser.Acronym;
                }
                // The same difference is taken off Info, the folder and the category before the
                // file's own FullSize is reset, because that reset makes the difference 0.
                Info.FullSize -= d.FullSize - d.Size;
                d.Directory.FullSize -= d.FullSize - d.Size;
                d.Directory.Kategorie.FullSize -= d.FullSize - d.Size;
                d.FullSize = d.Size;
                lock (dbLock)
                    db.SaveChanges();
            }
        }
        else if (t == typeof(VersionClass))
        {
            if (Msg.Show("Online-Dokumentenverwaltung", "Version löschen", "Dies löscht die alte Version des Dokumentes unwiederbringlich und gibt den Speicherplatz wieder frei.", MsgButtons.OKCancel) == MsgResult.OK)
            {
                // CanExecute only allows old versions here, so Size, which counts current versions
                // only, stays unchanged at every level.
                var v =(VersionClass)dta;
                var td = v.Meta.TechDaten;
                td.Geloescht = true;
                td.GeloeschtDatum = DateTime.Now;
                td.GeloeschtUser = MainModule.ActUser.Acronym;
                Info.VersionCount--;
                Info.FullSize -= v.Size;
                v.Datei.internVersionen.Remove(v);
                v.Datei.FullSize -= v.Size;
                v.Datei.Directory.FullSize -= v.Size;
                v.Datei.Directory.Kategorie.FullSize -= v.Size;
                lock (dbLock)
                    db.SaveChanges();
            }
        }
    }

    private void DelVersionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled only when a node holds old versions, or when the node is itself an old version.
        e.CanExecute = e.Parameter is VersionClass vc ? !vc.Aktuell : e.Parameter is OverviewObject o && o.FullSize > o.Size;
    }

    /// <summary>
    /// Makes an old version current by giving it the next number after the current one. Size at
    /// each level moves by the size difference, while FullSize stays the same, because both
    /// versions are already counted in it.
    /// </summary>
    private void SetVersionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var v = (VersionClass)e.Parameter;
        // fv is the version that is current now. When the chosen version is itself current, fv and
        // v are the same object, delta is 0 and only its number goes up by one.
        var fv = v.Datei.internVersionen.Where(v => v.IsLast).FirstOrDefault();
        v.Meta.Version = fv.Version + 1;
        // Example: current v3 of 20 bytes, chosen v1 of 12 bytes: v1 becomes version 4, and delta
        // is -8 at the file's Size, the folder, the category and Info.
        var delta = v.Size - fv.Size;
        fv.IsLast = false;
        v.IsLast = true;
        v.Datei.Size = v.Size;
        v.Datei.Directory.Size += delta;
        v.Datei.Directory.Kategorie.Size += delta;
        Info.Size += delta;
        // Flipping IsLast raises nothing, so removing and re-adding the version raises
        // CollectionChanged, which rebuilds Versionen and the current version from the new flags.
        v.Datei.internVersionen.Remove(v);
        v.Datei.internVersionen.Add(v);
        v.Datei.changed("Versionen");
        lock (dbLock)
            db.SaveChanges();
    }

    /// <summary>
    /// Any version qualifies, including the current one. That case only raises its number.
    /// </summary>
    private void SetVersionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute =  e.Parameter is VersionClass;
    }

    /// <summary>
    /// Deletes a category, a folder or a file with all its versions. The folder branch keeps the
    /// nested-set L and R values of the remaining paths consistent.
    /// </summary>
    private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        object o = e.Parameter;
        // A root folder is handled like its whole category.
        if (o is Kategorie || (o is Verzeichnis rootDir && rootDir.IsRoot ))
        {
            if (Msg.Show("Bibliothek", "Verzeichnis löschen", "Diese Funktion <u>löscht alle Dokumente</u> in diesem Verzeichnis und seinen Unterverzeichnissen mit allen Versionen unwiederbringlich und gibt den Speicherplatz frei.<br/><br/>Eine Wiederherstellung von gelöschten Dokumenten ist später nicht mehr oder nur mit enormen Aufwand möglich.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
            {
                var k = o is Verzeichnis vz ? vz.Kategorie : (Kategorie)o;
                DokumentPfade stamm;
                IEnumerable<DokumentPfade> e1;
                lock (dbLock)
                {
                    // Joins each path of the category to every path of the same category and
                    // groups by the root (L == 1). The group then holds every live path of the
                    // category, the root itself included.
                    var group = db.DokumentPfade.Join(db.DokumentPfade, p => p.DokumentkategorienId, o => o.DokumentkategorienId, (p, o) => new { p, o }).Where(h => h.p.L == 1 && h.p.DokumentkategorienId == k.ID && h.p.TechDaten.Geloescht == false && h.o.TechDaten.Geloescht == false).GroupBy(h => h.p, h => h.o).FirstOrDefault();
                    stamm = group?.Key;
                    e1 = group;
                }
                if (stamm != null)
                {
                    // Setting L 1 and R 2 leaves the root as a node with no children.
                    stamm.L = 1;
                    stamm.R = 2;
                    // Every path in the group, the root included, is marked deleted.
                    foreach (var p in e1)
                    {
                        var td = p.TechDaten;
                        td.Geloescht = true;
                        td.GeloeschtDatum = DateTime.Now;
                        td.GeloeschtUser = MainModule.ActUser.Acronym;
                    }
                    // Info.Size drops by the category's Size and Info.FullSize by its FullSize. Old
                    // versions are counted only in FullSize.
                    Info.Size -= k.Size;
                    Info.FullSize -= k.FullSize;
                    // Every loaded folder of the category has its files and versions marked
                    // deleted, and the counters drop. The category's sizes are then set to 0
                    // anyway.
                    foreach (var dir in k.Verzeichnisse)
                    {
                        foreach (var data in dir.Dateien)
                        {
                            var td = data.File.TechDaten;
                            td.Geloescht = true;
                            td.GeloeschtDatum = DateTime.Now;
                            td.GeloeschtUser = MainModule.ActUser.Acronym;
                            foreach (var v in data.internVersionen)
                            {
                                var tdv = v.Meta.TechDaten;
                                tdv.Geloescht = true;
                                tdv.GeloeschtDatum = DateTime.Now;
                                tdv.GeloeschtUser = MainModule.ActUser.Acronym;
                            }
                            Info.VersionCount -= data.internVersionen.Count();
                        }
                        Info.DateiCount -= dir.Dateien.Count();
                        dir.Kategorie.FullSize -= dir.FullSize;
                        dir.Kategorie.Size -= dir.Size;
                    }
                    Info.VerzeichnisCount -= k.Verzeichnisse.Count();
                    k.Verzeichnisse.Clear();
                    k.FullSize = 0;
                    k.Size = 0;

                }
            }
            lock (dbLock)
                db.SaveChanges();
        }
        else if (o is Verzeichnis)
        {
            if (Msg.Show("Bibliothek", "Verzeichnis löschen", "Diese Funktion <u>löscht alle Dokumente</u> in diesem Verzeichnis und seinen Unterverzeichnissen mit allen Versionen unwiederbringlich und gibt den Speicherplatz frei.<br/><br/>Eine Wiederherstellung von gelöschten Dokumenten ist später nicht mehr oder nur mit enormen Aufwand möglich.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
            {
                // Deletes a non-root folder and its subtree in the nested set.
                var stamm =(Verzeichnis)o;
                DokumentPfade p;
                IEnumerable<DokumentPfade> l;
                lock (dbLock)
                {
                    // The filter keeps paths with R or L greater than the folder's own. These are
                    // ancestors (R greater), paths to the right (both greater) and descendants (L
                    // greater, R smaller). Paths to the left and the folder itself drop out.
                    var group = db.DokumentPfade.Join(db.DokumentPfade, p => p.DokumentkategorienId, o => o.DokumentkategorienId, (p, o) => new { p, o }).Where(h => h.p.ID == stamm.ID && h.o.TechDaten.Geloescht == false && (h.o.R > h.p.R || h.o.L > h.p.L)).GroupBy(h => h.p, h => h.o).FirstOrDefault();
                    p = group.Key;
                    l = group;
                }
                var td = p.TechDaten;
                td.Geloescht = true;
                td.GeloeschtDatum = DateTime.Now;
                td.GeloeschtUser = MainModule.ActUser.Acronym;
                // dist is the width of the removed subtree, which is also how far everything to
                // its right moves left. Example: root 1-8, A 2-5, A1 3-4, B 6-7. Deleting A gives
                // dist 4, so root becomes 1-4, B becomes 2-3, and A1 is deleted.
                var dist = p.R - p.L + 1;
                foreach (var v in l)
                {
                    // An ancestor only shrinks at R; a path wholly to the right also moves L.
                    // Anything else here is a descendant.
                    if(v.R > p.R)
                    {
                        v.R -= dist;
                        if ( v.L > p.R)
                        {
                            v.L -= dist;
                        }
                    }
                    else
                    {
                        // A descendant's path is marked deleted. If it is loaded in the tree, its
                        // files and versions are marked too and its totals come off the category
                        // and Info.
                        var td2 = v.TechDaten;
                        td2.Geloescht = true;
                        td2.GeloeschtDatum = DateTime.Now;
                        td2.GeloeschtUser = MainModule.ActUser.Acronym;
                        var sv = stamm.Kategorie.Verzeichnisse.Where(DataItem => DataItem.ID == v.ID).FirstOrDefault();
                        if (sv != null)
                        {
                            foreach (var data in sv.Dateien)
                            {
                                var td3 = data.File.TechDaten;
                                td3.Geloescht = true;
                                td3.GeloeschtDatum = DateTime.Now;
                                td3.GeloeschtUser = MainModule.ActUser.Acronym;
                                foreach (var v2 in data.internVersionen)
                                {
                                    var tdv = v2.Meta.TechDaten;
                                    tdv.Geloescht = true;
                                    tdv.GeloeschtDatum = DateTime.Now;
                                    tdv.GeloeschtUser = MainModule.ActUser.Acronym;
                                }
                                Info.VersionCount -= data.internVersionen.Count();
                            }
                            Info.DateiCount -= sv.Dateien.Count();
                            sv.Kategorie.FullSize -= sv.FullSize;
                            sv.Kategorie.Size -= sv.Size;
                            Info.VerzeichnisCount--;
                            Info.Size -= sv.Size;
                            Info.FullSize -= sv.FullSize;
                            sv.Kategorie.Verzeichnisse.Remove(sv);
                        }
                    }
                }
                // The chosen folder's own files and versions, then its counts and sizes, which
                // come off the category before it is detached from it.
                foreach (var data in stamm.Dateien)
                {
                    var td3 = data.File.TechDaten;
                    td3.Geloescht = true;
                    td3.GeloeschtDatum = DateTime.Now;
                    td3.GeloeschtUser = MainModule.ActUser.Acronym;
                    foreach (var v in data.internVersionen)
                    {
                        var tdv = v.Meta.TechDaten;
                        tdv.Geloescht = true;
                        tdv.GeloeschtDatum = DateTime.Now;
                        tdv.GeloeschtUser = MainModule.ActUser.Acronym;
                    }
                    Info.VersionCount -= data.internVersionen.Count();
                }
                Info.DateiCount -= stamm.Dateien.Count();
                Info.VerzeichnisCount--;
                Info.Size -= stamm.Size;
                Info.FullSize -= stamm.FullSize;
                stamm.Kategorie.Verzeichnisse.Remove(stamm);
                stamm.Kategorie.FullSize -= stamm.FullSize;
                stamm.Kategorie.Size -= stamm.Size;
               

            }
            lock (dbLock)
                db.SaveChanges();
        }
        else if (o is Datei datei)
        {
            // Deletes one file: its entity and every version are marked deleted, and its totals
            // come off Info and every level above.
            if (Msg.Show("Bibliothek", "Datei löschen", "Diese Funktion löscht das gesamte Dokument mit allen Versionen und gibt den Speicherplatz frei.<br/><br/>Eine Wiederherstellung von gelöschten Dokumenten ist später nicht mehr oder nur mit enormen Aufwand möglich.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
            {
                datei.File.TechDaten.Geloescht = true;
                datei.File.TechDaten.GeloeschtDatum = DateTime.Now;
                datei.File.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                foreach (var v in datei.internVersionen)
                {
                    var tdv = v.Meta.TechDaten;
                    tdv.Geloescht = true;
                    tdv.GeloeschtDatum = DateTime.Now;
                    tdv.GeloeschtUser = MainModule.ActUser.Acronym;
                }
                Info.VersionCount -= datei.internVersionen.Count();
                Info.DateiCount--;
                // Info.Size drops by the file's Size and Info.FullSize by its FullSize, the same as
                // in the category branch.
                Info.Size -= datei.Size;
                Info.FullSize -= datei.FullSize;
                // Remove rebuilds the folder's Dateien, so the check below already sees the folder
                // without this file.
                datei.Directory.internDateien.Remove(datei);
                // A folder left empty is dropped from its category and counted off. Only its own
                // sizes are left alone, because the folder is no longer shown. Its path entity is
                // not marked deleted here.
                if (datei.Directory.Dateien.Any())
                {
                    datei.Directory.FullSize -= datei.FullSize;
                    datei.Directory.Size -= datei.Size;
                    datei.Directory.Kategorie.FullSize -= datei.FullSize;
                    datei.Directory.Kategorie.Size -= datei.Size;
                }
                else
                {
                    datei.Directory.Kategorie.FullSize -= datei.FullSize;
                    datei.Directory.Kategorie.Size -= datei.Size;
                    datei.Directory.Kategorie.Verzeichnisse.Remove(datei.Directory);
                    Info.VerzeichnisCount--;
                }
                lock (dbLock)
                    db.SaveChanges();
            }
        }
    }

    /// <summary>
    /// Any node can be deleted; DelCommandExecuted chooses the branch by node type.
    /// </summary>
    private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = e.Parameter is OverviewObject;
    }
}
