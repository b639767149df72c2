/*
 * Represents one document in a database-backed online library: File holds the document row, and
 * LastMeta holds the version currently shown. Each database access opens a short-lived data
 * context from DbConnectionString, so SetBibliothek must run before any member that reads or
 * writes data. Update reloads File, LastMeta, the type name and the icon from the newest undeleted
 * version allowed by maxversion, and most actions call it first. Content moves through
 * OnlineDokumentCache: ToStream copies a cached stream or file into memory, and Save,
 * FillWithStream and OverrideWithStream pass content back to the library as a new or replaced
 * version. Open, OpenAs, Print, Mail and Edit each start an STA thread that works on a cached
 * copy; editing also records a checkout that names this machine's workspace.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Threading;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.FileSystem;
using seltania.controlsWPF;

namespace Priletra.life;

public class OnlineDirectoryEntryFile : DirectoryEntryFile, IDisposable
{
    /// <summary>
    /// Together with _KatID, this value is passed to the right manager in StreamContents, so
    /// permission to read the content is checked for this category.
    /// </summary>
    public string _KatBez;
    public int _KatID;
    /// <summary>
    /// Built in the constructor with SaveTags as its callback and started from TagsChanged, so
    /// edits to Tags reach the database through this delayed process rather than on each collection
    /// change.
    /// </summary>
    private readonly DelayedSubProcess ChangeTags;
    /// <summary>
    /// Upper bound on the version number that Update and NextVersion will load; null means no
    /// bound. When it is set and qstandard is true, CheckForVersions does no query at all.
    /// </summary>
    public int? maxversion;
    public bool qstandard;
    private Dokumente _File;
    private DokumenteMeta _LastMeta;
    private string _Typ;
    public SecureString DbConnectionString;
    /// <summary>
    /// In-memory working copy that ToStream returns and Save writes back. This object owns it:
    /// ToStream disposes it before replacing it, and Dispose releases it.
    /// </summary>
    private MemoryStream Daten;
    private System.Windows.DataTemplate _TypIcon;
    /// <summary>
    /// Static so that all entries share one fallback template once it has been found in the main
    /// window's resources.
    /// </summary>
    private static System.Windows.DataTemplate _Unbekannt;
    private bool _HasPrevVersion;
    private bool _HasNextVersion;
    internal OnlineDokumentenBibliothek _Bibliothek;
    private TreeNode _ParentTreeNode;
    private bool disposedValue;
    /// <summary>
    /// Records where Daten was last filled from: true for the file cache, false for the RAM stream
    /// cache. Save writes Daten back into the stream cache only when this is false.
    /// </summary>
    private bool DatenFromFileCache = true;
    /// <summary>
    /// Starts one minute in the past, so the first CheckForVersions call queries the database
    /// instead of being throttled.
    /// </summary>
    private DateTime lastCheck = DateTime.Now.AddMinutes(-1);
    /// <summary>
    /// Re-entrancy guard for the TypId setter. It is cleared while the library's setTyp runs, so a
    /// TypId assignment made during that call skips the type lookup.
    /// </summary>
    private bool NoLoop = true;

    public OnlineDirectoryEntryFile()
    {
        // The values 5000 and 10000 are passed unchanged to DelayedSubProcess, which sets the
        // timing of the delayed SaveTags runs.
        ChangeTags = new DelayedSubProcess(ProcessExecutionMode.Default, SaveTags, 5000, 10000, false, DispatcherPriority.Normal);
    }

    public override int TypId
    {
        get
        {
            return File.DokumententypId;
        }
        // Assigning the current value does nothing. A new value is written both to the cached File
        // and to the database row with the same ID.
        set
        {
            if (File.DokumententypId != value)
            {
                File.DokumententypId = value;

                using (var ctx = ConnectionManager.NewDataContext("TypID setzen", DbConnectionString))
                {
                    // Single throws if the document row no longer exists, so the setter fails
                    // instead of silently writing nothing.
                    ctx.Dokumente.Where(x => x.ID == File.ID).Single().DokumententypId = value;
                    ctx.SaveChanges();

                    if (NoLoop)
                    {
                        // The file extension of Bezeichnung is passed along with the id, so the
                        // library can pick a type when the id alone is not enough.
                        var typ = _Bibliothek.GetDokumententyp(value, Path.GetExtension(Bezeichnung));
                        if (typ != null)
                        {
                            // When the lookup yields the internal unknown type, the library is
                            // asked to determine a type for this entry. Otherwise, the type name
                            // and icon are copied into Typ and Icon for display.
                            if (typ.Bezeichnung == "[intern] Typ(Unbekannt)")
                            {
                                NoLoop = false;
                                ((OnlineDokumentenBibliothek)Bibliothek).setTyp(this);
                                NoLoop = true;
                            }
                            else
                            {
                                Typ = typ.Bezeichnung;
                                Icon = typ.Icon;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Comes from the current version's creation date, so browsing to another version with
    /// PrevVersion or NextVersion changes this value.
    /// </summary>
    public override DateTime? Changed
    {
        get
        {
            return LastMeta.TechDaten.ErstelltDatum;
        }
    }

    public override DateTime? Created
    {
        get
        {
            return File.TechDaten.ErstelltDatum;
        }
    }

    internal void ChangeCreatedDate(DateTime newDatum)
    {
        using (var ctx = ConnectionManager.NewDataContext("Change Send-Date", DbConnectionString))
        {
            ctx.Dokumente.Where(x => x.ID == File.ID).Single().TechDaten.ErstelltDatum = newDatum;
            ctx.SaveChanges();
        }
    }

    /// <summary>
    /// Returns the document's last modification date, or its creation date if it was never
    /// modified. CheckOut and CheckIn both set GeaendertDatum, so after either one this shows the
    /// checkout time.
    /// </summary>
    public override DateTime? Checked
    {
        get
        {
            if (File.TechDaten.GeaendertDatum.HasValue)
                return File.TechDaten.GeaendertDatum.Value;
            else
                return File.TechDaten.ErstelltDatum;
        }
    }

    public override BibliothekFileStatus? Status
    {
        get
        {
            // A plain cast of the stored number. CheckOut writes 1 and CheckIn writes 0.
            return (BibliothekFileStatus)File.Status;
        }
    }

    /// <summary>
    /// Unlike OverrideWithStream, a read-only document throws here instead of returning false. The
    /// library creates the new version from the stream, with the optional crc and version values.
    /// </summary>
    public override bool FillWithStream(Stream Stream, int? crc = default, int? version = default)
    {
        if (IsReadOnly)
            throw new Exception("Dieses Dokument ist schreibgeschützt und kann daher nicht geändert werden.");

        var newmeta = ((OnlineDokumentenBibliothek)Bibliothek).AddNewMeta(Stream, this, crc, version);

        if (newmeta != null)
        {
            LastMeta = newmeta;
            // A freshly added version is the newest one, so there must be an older version and
            // there cannot be a newer one; the flags are set without querying.
            _HasPrevVersion = true;
            _HasNextVersion = false;

            return true;
        }

        return false;
    }

    public override bool OverrideWithStream(MemoryStream Stream)
    {
        if (IsReadOnly)
            return false;

        // The new content first replaces the cache entry for LastMeta. The library then stores the
        // version from that cache stream, and UseEnd releases the entry only after OverrideMeta
        // has read it.
        var scache = OnlineDokumentCache.GetStream(this, LastMeta);
        scache.OverrideStream(Stream);

        var ret = ((OnlineDokumentenBibliothek)Bibliothek).OverrideMeta(scache.Stream, this);
        scache.UseEnd();

        return ret;
    }

    public void FreeFromContext()
    {
    }

    protected override long? GetLinkId => File.LinkID;
    /// <summary>
    /// The link id is written through the library right away, while SetLinkType below only changes
    /// the in-memory row.
    /// </summary>
    protected override void SetLinkId(long? id)
    {
        File.LinkID = id;
        ((OnlineDokumentenBibliothek)Bibliothek).UpdateFileLinkId(File);
    }
    protected override DocumentLinkType GetLinkType => File.LinkType;
    protected override void SetLinkType(DocumentLinkType type)
    {
        File.LinkType = type;
    }
    /// <summary>
    /// Visible when any internal tag starts with the ParentDocID marker; false when no tags could
    /// be loaded.
    /// </summary>
    public override bool IsMultiReferenceDocVisible => InternalTags?.Any(x => x != null && x.StartsWith("[intern]ParentDocID=")) ?? false;

    /// <summary>
    /// The permission check runs each time the returned delegate is invoked, not when the property
    /// is read. A denied check throws SecurityException and writes nothing to the target.
    /// </summary>
    public override Action<Stream> StreamContents
    {
        get
        {
            return targetStream =>
            {
                if (MainModule.RightManager().AllowCommand(typeof(BibliothekPage), BibliothekPage.ExtractCommand.Name, new object[] { _KatID, _KatBez }))
                {
                    // With OnlyRead set and CacheInRAM cleared, ToStream reads the file cache into
                    // a new MemoryStream, which this using block disposes. Daten is left
                    // untouched.
                    using (var myfile = ToStream(UpdateFirst: true, OnlyRead: true, CacheInRAM: false))
                    {
                        myfile.CopyTo(targetStream);
                        myfile.Flush();
                    }
                }
                else
                {
                    throw new SecurityException("Ihre Berechtigungen reichen für den Zugriff auf diesen Datenstream nicht aus.");
                }
            };
        }
    }

    /// <summary>
    /// Yields 0, not null, when no File is loaded.
    /// </summary>
    public int? ID
    {
        get
        {
            return File?.ID ?? 0;
        }
    }

    public override string Beschreibung
    {
        get
        {
            return File?.Beschreibung;
        }
        set
        {
            // For a read-only document the value is dropped, but PropChanged still fires, so bound
            // views re-read and show the unchanged description.
            if (!IsReadOnly)
            {
                File.Beschreibung = value;
                UpdateDbEntryDescription(value);
            }

            PropChanged("Beschreibung");
        }
    }

    /// <summary>
    /// Updates only the Beschreibung column of the matching row. Single throws if the row is
    /// missing.
    /// </summary>
    private void UpdateDbEntryDescription(string value)
    {
        using var ctx = ConnectionManager.NewDataContext("NextVersion", DbConnectionString);

        ctx.Dokumente.Single(x => x.ID == File.ID).Beschreibung = value;
        ctx.SaveChanges();
    }

    ObservableCollection<string> _Tags;
    /// <summary>
    /// Tags are stored as one string joined by this record-separator character, both when split in
    /// Tags and when joined in SaveTags.
    /// </summary>
    const char Separator = '\x1E';
    public IEnumerable<string> _InternalTags;
    /// <summary>
    /// Built lazily from File.Tags on first read. Entries starting with the internal marker go to
    /// _InternalTags, and all others go to the observable collection; nothing is built while File
    /// is null.
    /// </summary>
    public ObservableCollection<string> Tags
    {
        get
        {
            if (_Tags == null && File != null)
            {
                // The handler is attached before the stored tags are added, so these loading adds
                // also start ChangeTags. SaveTags then finds no difference and writes nothing.
                _Tags = [];
                var Tags = new List<string>();
                _InternalTags = Tags;
                if (!IsReadOnly)
                {
                    _Tags.CollectionChanged += TagsChanged;
                }

                if (!string.IsNullOrWhiteSpace(File.Tags))
                {
                    foreach (var tag in File.Tags.Split(Separator))
                    {
                        if (!string.IsNullOrWhiteSpace(tag))
                        {
                            // For example, a stored string holding "Rechnung" and
                            // "[intern]ParentDocID=12" yields Tags = {"Rechnung", null} and
                            // InternalTags = {"[intern]ParentDocID=12"}.
                            if (tag.StartsWith("[intern]"))
                            {
                                Tags.Add(tag);
                            }
                            else
                            {
                                _Tags.Add(tag);
                            }
                        }
                    }
                }

                // A null entry always ends the collection. SaveTags removes it again through its
                // IsNullOrWhiteSpace filters.
                _Tags.Add(null);
            }

            return _Tags;
        }
    }

    public IEnumerable<string> InternalTags
    {
        // Reading Tags fills _InternalTags as a side effect. If File is null, this still returns
        // null.
        get { if (_InternalTags == null) { _ = Tags; } return _InternalTags; }
        set
        {
            // Unlike edits to Tags, which go through the delayed ChangeTags, replacing the
            // internal tags saves immediately.
            _InternalTags = value;
            SaveTags();
        }
    }

    /// <summary>
    /// Returns the text after the prefix from the last matching internal tag. For
    /// "[intern]ParentDocID=12" with the prefix "[intern]ParentDocID=", the result is "12". An
    /// empty remainder or no match gives null.
    /// </summary>
    internal string GetInternalTagValue(string StartsWith)
    {
        if (this.InternalTags != null && this.InternalTags.Any())
        {
            var matchingTag = InternalTags.Where(t => t != null && t.StartsWith(StartsWith)).LastOrDefault();
            if (matchingTag != null)
            {
                var retVal = matchingTag.Substring(StartsWith.Length);
                if (!string.IsNullOrEmpty(retVal))
                {
                    return retVal;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Every kind of collection change (add, remove, replace, reset) restarts the delayed save;
    /// read-only documents never save tag edits.
    /// </summary>
    void TagsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (!IsReadOnly)
        {
            ChangeTags.Start();
        }
    }

    /// <summary>
    /// Compares the stored tag string with the current user tags plus internal tags, and writes to
    /// the database only when a tag was added or removed.
    /// </summary>
    void SaveTags()
    {
        var oldT = File.Tags == null ? new List<string>() : File.Tags.Split(Separator).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
        var newT = _Tags?.Where(x => !string.IsNullOrWhiteSpace(x)).ToList() ?? [];
        // Internal tags are appended after the user tags, so the saved string lists user tags
        // first.
        var t = InternalTags?.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray() ?? [];
        if (t.Any())
        {
            newT.AddRange(t);
        }

        // Matching ignores case and surrounding spaces, so changing "Rechnung" to "rechnung"
        // counts as neither added nor removed, and nothing is saved. Duplicate tags in newT are
        // kept.
        var addT = newT.Where(x => oldT.All(y => x != null && x.Trim().ToLower() != y.Trim().ToLower())).ToArray();
        var remT = oldT.Where(x => newT.All(y => x.Trim().ToLower() != y.Trim().ToLower())).ToArray();

        if (addT.Any() || remT.Any())
        {
            // The change summary built here lists each added and removed tag in angle brackets. It
            // is assembled only when something changed.
            var log = new StringBuilder();
            log.Append("TagChange - File #");
            log.Append(File.ID);

            if (addT.Any())
            {
                log.Append(" Tags Added:");

                foreach (var tag in addT)
                {
                    log.Append(" <");
                    log.Append(tag);
                    log.Append(">");
                }
            }

            if (remT.Any())
            {
                log.Append(" Tags Removed:");

                foreach (var tag in remT)
                {
                    log.Append(" <");
                    log.Append(tag);
                    log.Append(">");
                }
            }

            // Joins the trimmed tags with Separator. For example, {"A ", " B"} becomes "A", the
            // separator, then "B".
            File.Tags = newT.Aggregate(new StringBuilder(), (sb, tag) =>
            {
                if (sb.Length > 0)
                {
                    sb.Append(Separator);
                }

                if (tag != null)
                {
                    sb.Append(tag.Trim());
                }

                return sb;
            },
            sb => sb.ToString());

            using var ctx = ConnectionManager.NewDataContext("SaveTags", DbConnectionString);
            // Only the Tags column of the matching row is written. The in-memory File already
            // holds the same string.
            ctx.Dokumente.Single(x => x.ID == File.ID).Tags = File.Tags;
            ctx.SaveChanges();
        }
    }

    // Nicht von der DB kommendes (Start)
    public Dokumente File
    {
        get
        {
            return _File;
        }
        // Beschreibung is read from File, so replacing File also raises a change notification for
        // it.
        set
        {
            _File = value;

            PropChanged("File");
            PropChanged("Beschreibung");
        }
    }

    public DokumenteMeta LastMeta
    {
        get
        {
            return _LastMeta;
        }
        set
        {
            _LastMeta = value;

            PropChanged("LastMeta");
        }
    }

    public string Typ
    {
        set
        {
            // Internal type names keep only the text inside their final parentheses. For "[intern]
            // Typ(Unbekannt)", the second match is "Unbekannt)" and dropping the last character
            // gives "Unbekannt". Any other name is stored unchanged.
            if (Regex.IsMatch(value, @"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$"))
            {
                var match = Regex.Match(value, @"[^\(]*(\([^\(]*\)[^\(]*)*\)$").Value;
                _Typ = match.Substring(0, match.Length - 1);
            }
            else
            {
                _Typ = value;
            }

            PropChanged("TypBezeichnung");
        }
    }

    protected override string getBezeichnung
    {
        get
        {
            return File.Bezeichnung;
        }
    }

    public override string internBezeichnung
    {
        get
        {
            return File.Bezeichnung;
        }
    }
    /// <summary>
    /// A missing LastMeta reports a size of 0 rather than null.
    /// </summary>
    public override long? Size
    {
        get
        {
            return LastMeta?.Groesse ?? 0;
        }
    }

    /// <summary>
    /// Archive, DeArchive and UnDelete only pass this entry to the owning library and return its
    /// result.
    /// </summary>
    public bool Archive()
    {
        var bib = (OnlineDokumentenBibliothek)Bibliothek;
        return bib.Archive(this);
    }

    public bool DeArchive()
    {
        var bib = (OnlineDokumentenBibliothek)Bibliothek;
        return bib.DeArchive(this);
    }

    public bool UnDelete()
    {
        var bib = (OnlineDokumentenBibliothek)Bibliothek;
        return bib.UnDelete(this);
    }

    /// <summary>
    /// Passes the current version number, so the library decides which versions count as older than
    /// the one shown.
    /// </summary>
    internal void DeleteOlderVersions()
    {
        var bib = (OnlineDokumentenBibliothek)Bibliothek;
        bib.DeleteOlderVersions(this, LastMeta.Version);
    }

    /// <summary>
    /// The current version is marked deleted in memory, with the current user and time. A version
    /// whose ID is still 0 is never written to the database.
    /// </summary>
    public void DeleteLastMeta()
    {
        LastMeta.TechDaten.Geloescht = true;
        LastMeta.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
        LastMeta.TechDaten.GeloeschtDatum = DateTime.Now;

        if (LastMeta.ID != 0)
        {
            using var ctx = ConnectionManager.NewDataContext("DeleteLastMeta", DbConnectionString);
            // The in-memory values set above are copied to the stored row, so the memory and the
            // database carry the same user and timestamp.
            var meta = ctx.DokumenteMeta.Where(x => x.ID == LastMeta.ID).SingleOrDefault();
            meta.TechDaten.Geloescht = true;
            meta.TechDaten.GeloeschtUser = LastMeta.TechDaten.GeloeschtUser;
            meta.TechDaten.GeloeschtDatum = LastMeta.TechDaten.GeloeschtDatum;
            ctx.SaveChanges();
        }
    }

    public override string CreatedUser
    {
        get
        {
            return File.TechDaten.ErstelltUser;
        }
    }

    /// <summary>
    /// Like Changed, this follows the version being shown rather than the document row.
    /// </summary>
    public override string ChangedUser
    {
        get
        {
            return LastMeta.TechDaten.ErstelltUser;
        }
    }

    /// <summary>
    /// Same choice as Checked: the modifying user if a modification date exists, otherwise the
    /// creator.
    /// </summary>
    public override string CheckedUser
    {
        get
        {
            if (File.TechDaten.GeaendertDatum.HasValue)
                return File.TechDaten.GeaendertUser;
            else
                return File.TechDaten.ErstelltUser;
        }
    }

    public MemoryStream GetStream()
    {
        return GetStream(LastMeta);
    }

    /// <summary>
    /// Loads the raw bytes stored under the version's ID and throws when no data row exists.
    /// </summary>
    public MemoryStream GetStream(DokumenteMeta meta)
    {
        using (var ctx = ConnectionManager.NewDataContext("GetStream", DbConnectionString))
        {
            var data = ctx.DokumenteDaten.Where(datei => datei.ID == meta.ID).Select(datei => datei.Daten).SingleOrDefault();

            if (data == null)
            { 
                throw new Exception("Die Dokumentdaten mit der internen Id wurde nicht gefunden.");
            }

            MemoryStream ms = new MemoryStream(data);

            // Equal plain and compressed sizes mean the bytes were stored as they are. For
            // example, Groesse 1000 with GroesseCompressed 400 sends the stream through the LibZip
            // decompression. The returned stream stays open for the caller after the context is
            // disposed.
            if (meta.Groesse == meta.GroesseCompressed)
            {
                return ms;
            }
            else
            {
                return Priletra.life.Managers.FileSystem.CompressionHelper.DecompressLibZipStream(ms);
            }            
        }
    }

    /// <summary>
    /// Returns either the cached working copy Daten, rewound, or with OnlyRead a new independent
    /// copy the caller must dispose.
    /// </summary>
    public override MemoryStream ToStream(bool UpdateFirst = true, bool OnlyRead = false, bool CacheInRAM = true)
    {
        // Evaluated as ((UpdateFirst && Update()) || Daten == null) && !OnlyRead, then ||
        // OnlyRead, then || !Daten.CanRead. OnlyRead always reloads. Otherwise, Daten is refilled
        // when Update found newer data, when Daten is missing, or when it became unreadable.
        // Update runs whenever UpdateFirst is set, even with OnlyRead.
        if ((UpdateFirst && Update() || Daten == null) && !OnlyRead || OnlyRead || !Daten.CanRead)
        {
            // CacheInRAM chooses the source: the in-memory stream cache or a file on disk. Each
            // path calls UseEnd once it has copied the data.
            if (CacheInRAM)
            {
                var scache = OnlineDokumentCache.GetStream(this, LastMeta);
                if (OnlyRead)
                {
                    var retms = new MemoryStream();
                    scache.Stream.CopyTo(retms);
                    scache.UseEnd();

                    retms.Position = 0;
                    return retms;
                }
                else
                {
                    // The previous working copy is disposed before being replaced, so any stream
                    // reference a caller kept from an earlier call is closed.
                    if (Daten != null)
                    {
                        Daten.Close();
                        Daten.Dispose();
                    }
                    DatenFromFileCache = false;
                    Daten = new MemoryStream();
                    scache.Stream.CopyTo(Daten);
                    scache.UseEnd();
                }
            }
            else
            {
                var fcache = OnlineDokumentCache.GetFile(this, LastMeta);
                if (OnlyRead)
                {
                    var retms = new MemoryStream();
                    // FileShare.ReadWrite lets the copy proceed while an editor still has the
                    // cached file open.
                    using (var fs = new FileStream(fcache.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        fs.CopyTo(retms);
                    fcache.UseEnd();
                 
                    retms.Position = 0;
                    return retms;
                }
                else
                {
                    if (Daten != null)
                    {
                        Daten.Close();
                        Daten.Dispose();
                    }
                    DatenFromFileCache = true;
                    Daten = new MemoryStream();
                    using (var fs = new FileStream(fcache.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        fs.CopyTo(Daten);
                    fcache.UseEnd();
                }
            }
        }

        // Both return paths rewind, so callers always read from the start, even when the existing
        // Daten is returned again.
        Daten.Position = 0;
        return Daten;
    }

    public override string TypBezeichnung
    {
        get
        {
            if (!string.IsNullOrWhiteSpace(_Typ))
            {
                return _Typ;
            }
            else
            {
                return "Unbekannt";
            }
        }
    }
    /// <summary>
    /// When no type icon has been set, the shared unknown-type template is returned. It stays null
    /// until the resource can be found.
    /// </summary>
    public override System.Windows.DataTemplate TypIcon
    {
        get
        {
            if (_TypIcon == null)
            {
                if (_Unbekannt == null)
                {
                    if (App.MainWindow.FindResource(DokumentenBibliothek.DokumentIcons.FileTyp_Unbekannt.ToString()) is System.Windows.DataTemplate template)
                    {
                        _Unbekannt = template;
                    }
                }

                return _Unbekannt;
            }

            return _TypIcon;
        }
    }

    public override string FullPath { get; set; }
    /// <summary>
    /// Joins the path segments with backslashes after trimming each one. For example, {"Akten ", "
    /// 2"} gives FullPath "Akten\2".
    /// </summary>
    public IEnumerable<string> parentpath
    {
        set
        {
            FullPath = value.Aggregate(new StringBuilder(), (sb, path) =>
            {
                if (sb.Length > 0)
                {
                    sb.Append(@"\");
                }

                sb.Append(path.Trim());

                return sb;
            },
            sb => sb.ToString());
        }
    }

    /// <summary>
    /// Shared by all entries and keyed by icon enum. GetOrAdd also stores a null result, so an icon
    /// whose template is not found is never looked up again.
    /// </summary>
    private static readonly ConcurrentDictionary<DokumentenBibliothek.DokumentIcons, System.Windows.DataTemplate> _iconTemplateCache = new();

    public int? Icon
    {
        set
        {
            // Null clears the icon at once on the calling thread; any other value is resolved
            // later on the UI dispatcher.
            if (!value.HasValue)
            {
                _TypIcon = null;
                PropChanged("TypIcon");
                return;
            }

            App.Dispatcher.BeginInvoke((Action)(() =>
            {
                // An icon already set is kept, so only a null assignment can replace it. Nothing
                // is resolved before the main window exists, but the change notification still
                // fires.
                if (_TypIcon == null && App.MainWindow != null)
                {
                    // Cache the template for this icon
                    if (_iconTemplateCache.GetOrAdd((DokumentenBibliothek.DokumentIcons)value.Value, x => App.FindDataTemplate(x.ToString()) as System.Windows.DataTemplate) is { } cachedTemplate)
                    {
                        _TypIcon = cachedTemplate;
                    }
                }
                PropChanged("TypIcon");
            }));
        }
    }

    /// <summary>
    /// Reloads the newest undeleted version within the version cap and returns true when it differs
    /// from LastMeta by ID or modification date. LastMeta must already be set, because its ID and
    /// version are read.
    /// </summary>
    public bool Update(bool OnlyCurrentVersion = false)
    {
        int? maxversion = this.maxversion;
        // The | binds tighter than &&, so this applies only with OnlyCurrentVersion. It then
        // lowers the cap to the current version: with LastMeta.Version 3, a cap of null or 5
        // becomes 3, while a cap of 2 stays 2.
        if (OnlyCurrentVersion && maxversion.HasValue == false | maxversion > LastMeta.Version)
        {
            maxversion = LastMeta.Version;
        }

        using var ctx = ConnectionManager.NewDataContext("Update", DbConnectionString);
        // Joins each document row to its versions and keeps this document's undeleted versions up
        // to the cap. Ordering by descending version makes FirstOrDefault pick the newest,
        // together with the type's name and icon.
        var obj = ctx.Dokumente.Join(ctx.DokumenteMeta, file => file.ID, meta => meta.DokumentID, (file, meta) => new
        {
            file,
            meta
        }).Where(
            o => o.meta.TechDaten.Geloescht == false && o.file.ID == File.ID &&
            (maxversion == null || o.meta.Version <= maxversion)).OrderByDescending(o => o.meta.Version).Select(o => new Triple<Dokumente, DokumenteMeta, WritableTuple<string, int?>>
            {
                First = o.file,
                Second = o.meta,
                Third = new WritableTuple<string, int?>()
                {
                    Item1 = o.file.Dokumententyp.Bezeichnung,
                    Item2 = o.file.Dokumententyp.Icon
                }
            }).FirstOrDefault();

        // With no matching version, File and LastMeta are left as they were.
        if (obj == null)
        {
            return false;
        }
        else
        {
            // uptodate is computed before LastMeta is replaced, since it compares the loaded row
            // with the previous LastMeta.
            var uptodate = obj.Second.ID == LastMeta.ID &&
                obj.Second.TechDaten.GeaendertDatum == LastMeta.TechDaten.GeaendertDatum;

            LastMeta = obj.Second;

            // A stored name that AsFilenameName would change is corrected and saved in the same
            // context before File is replaced.
            if (obj.First.Bezeichnung != obj.First.Bezeichnung.AsFilenameName())
            {
                obj.First.Bezeichnung = obj.First.Bezeichnung.AsFilenameName();
                ctx.SaveChanges();
            }

            File = obj.First;
            Typ = obj.Third.Item1;
            Icon = obj.Third.Item2;
            return !uptodate;
        }
    }
    /// <summary>
    /// Makes the given version current by renumbering it above the highest undeleted version;
    /// versions of other documents are ignored.
    /// </summary>
    public void SetLastMeta(DokumenteMeta meta)
    {
        if (meta.DokumentID == File.ID)
        {
            using (var ctx = ConnectionManager.NewDataContext("SetLastMeta", DbConnectionString))
            {
                // Max is taken over undeleted versions of this document only; the row for the
                // given meta is then reloaded by ID in this context.
                var HighestVersion = ctx.DokumenteMeta.Where(m => File.ID == m.DokumentID && m.TechDaten.Geloescht == false).Select(m => m.Version).Max();

                int MetaId = meta.ID;
                meta = ctx.DokumenteMeta.Where(m => m.ID == MetaId).FirstOrDefault();

                // For example, with versions 1 to 5 and meta at version 2, it becomes version 6
                // and the modification fields are stamped. A meta already at the highest version
                // keeps its number.
                if (meta.Version < HighestVersion)
                {
                    meta.Version = HighestVersion + 1;
                    meta.TechDaten.GeaendertDatum = DateTime.Now;
                    meta.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                }
                ctx.SaveChanges();
            }
            // Update reloads the newest version within maxversion, so the renumbered version
            // appears as LastMeta only if the cap allows it.
            Update();
        }
    }

    /// <summary>
    /// Moves LastMeta to the next lower undeleted version. For example, with versions 1, 2 and 3
    /// and current 3, the query yields [2, 1]: LastMeta becomes 2 and HasPrev is true because a
    /// second row was found.
    /// </summary>
    public bool PrevVersion(bool StillHasNext = true)
    {
        IEnumerable<DokumenteMeta> list;
        using (var ctx = ConnectionManager.NewDataContext("PrevVersion", DbConnectionString))
        {
            list = ctx.DokumenteMeta.Where(meta => File.ID == meta.DokumentID && meta.TechDaten.Geloescht == false && meta.Version < LastMeta.Version).OrderByDescending(meta => meta.Version).Take(2).ToArray();
        }

        if (!list.Any())
        {
            return false;
        }

        LastMeta = list.ElementAtOrDefault(0);
        _HasPrevVersion = list.Count() == 2;
        // The caller states whether a newer version remains, since only versions below the current
        // one are queried.
        _HasNextVersion = StillHasNext;

        return true;
    }
    /// <summary>
    /// Moves LastMeta to the next higher undeleted version within maxversion. Taking two rows shows
    /// whether one more version exists beyond it.
    /// </summary>
    public bool NextVersion(bool StillHasPrev = true)
    {
        IEnumerable<DokumenteMeta> limit;
        using (var ctx = ConnectionManager.NewDataContext("NextVersion", DbConnectionString))
        {
            if (!maxversion.HasValue)
            {
                limit = ctx.DokumenteMeta.Where(meta => File.ID == meta.DokumentID && meta.TechDaten.Geloescht == false && meta.Version > LastMeta.Version).OrderBy(meta => meta.Version).Take(2).ToArray();
            }
            else
            {
                limit = ctx.DokumenteMeta.Where(meta => File.ID == meta.DokumentID && meta.TechDaten.Geloescht == false && meta.Version > LastMeta.Version && (meta.Version <= maxversion) == true).OrderBy(meta => meta.Version).Take(2).ToArray();
            }
        }

        if (!limit.Any())
        {
            return false;
        }

        LastMeta = limit.ElementAtOrDefault(0);
        _HasPrevVersion = StillHasPrev;
        _HasNextVersion = limit.Count() == 2;

        return true;
    }

    /// <summary>
    /// Sets both version flags from the database, but at most once per minute unless forced. With
    /// qstandard and a maxversion both set, the flags keep whatever PrevVersion, NextVersion or
    /// FillWithStream set.
    /// </summary>
    private void CheckForVersions(bool force = false)
    {
        if (!qstandard || !maxversion.HasValue)
        {
            DateTime now = DateTime.Now;
            if (force || lastCheck < now.AddMinutes(-1))
            {
                IEnumerable<bool> retlist;
                using (var ctx = ConnectionManager.NewDataContext("CheckForVersions", DbConnectionString))
                {
                    // Grouping by "version below current" yields at most two keys: true means an
                    // older version exists, and false means a newer one exists.
                    retlist = ctx.DokumenteMeta.Where(meta => File.ID == meta.DokumentID && meta.TechDaten.Geloescht == false && meta.Version != LastMeta.Version).GroupBy(meta => meta.Version < LastMeta.Version).Select(Group => Group.Key).ToArray();
                }
                _HasPrevVersion = false;
                _HasNextVersion = false;

                foreach (var item in retlist)
                {
                    if (item)
                    {
                        _HasPrevVersion = true;
                    }
                    else
                    {
                        _HasNextVersion = true;
                    }
                }

                // The throttle uses the time after the query, so the next query waits at least one
                // full minute after this one finished.
                lastCheck = DateTime.Now;
            }
        }
    }

    /// <summary>
    /// HasPrevVersion and HasNextVersion may return cached flags when called within a minute of the
    /// last check; force always queries.
    /// </summary>
    public bool HasPrevVersion(bool force = false)
    {
        CheckForVersions(force);
        return _HasPrevVersion;
    }

    public bool HasNextVersion(bool force = false)
    {
        CheckForVersions(force);
        return _HasNextVersion;
    }

    /// <summary>
    /// Must run before any database access, since every data context is opened with the connection
    /// taken here from the library.
    /// </summary>
    public void SetBibliothek(OnlineDokumentenBibliothek Bibliothek)
    {
        this.CheckWorkspace();
        _Bibliothek = Bibliothek;
        DbConnectionString = _Bibliothek.GetContext();
    }
    public override Priletra.life.DokumentenBibliothek Bibliothek
    {
        get
        {
            return _Bibliothek;
        }
    }
    public void SetParentTreeNode(TreeNode ParentTreeNode)
    {
        _ParentTreeNode = ParentTreeNode;
    }
    public override TreeNode ParentTreeNode
    {
        get
        {
            return _ParentTreeNode;
        }
    }

    /// <summary>
    /// Saves Daten only when ToStream has loaded it and the document is writable; otherwise returns
    /// false.
    /// </summary>
    public override bool Save(bool OverrideVersion = false)
    {
        if (Daten != null && !IsReadOnly)
        {
            MemoryStream ms = Daten;
            ms.Position = 0;

            // Content taken from the RAM cache is written back into that cache first, so later
            // cache reads see the saved content.
            if (!DatenFromFileCache)
            {
                var scache = OnlineDokumentCache.GetStream(this, LastMeta);
                scache.OverrideStream(ms);
                scache.UseEnd();

                ms.Position = 0;
            }

            // OverrideVersion replaces the current version's content; otherwise a new version is
            // added and becomes LastMeta.
            if (OverrideVersion)
            {
                return ((OnlineDokumentenBibliothek)Bibliothek).OverrideMeta(ms, this);
            }
            else
            {
                var newmeta = ((OnlineDokumentenBibliothek)Bibliothek).AddNewMeta(ms, this);

                if (newmeta != null)
                {
                    LastMeta = newmeta;

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Runs on the thread started by Print, using a cached file for the given version. The cache
    /// entry is released only after printing has finished.
    /// </summary>
    private void PrintFile(object MetaObj)
    {
        CheckWorkspace();
        if (MetaObj is DokumenteMeta meta)
        {
            var fcache = OnlineDokumentCache.GetFile(this, meta);

            // Unless the client settings allow read-only opening, a document checked out on
            // another workspace is not printed; a notice is shown instead.
            if (!App.ClientDbSettings.LIBOpenReadOnly && IsCheckedOutByOther())
            {
                Msg.ShowThread("Datei drucken", "Datei wird schon bearbeitet", "Die Datei " + File.Bezeichnung + " wird auf " + LastMeta.ArbeitsbereichHost + " von " + LastMeta.ArbeitsbereichUsername + " bearbeitet.");
                return;
            }

            // Shell execution with the print verb hands the file to the program registered for its
            // type. A failure to start is shown to the user rather than thrown.
            Process printJob = new Process();
            printJob.StartInfo.CreateNoWindow = false;
            printJob.StartInfo.Verb = "print";
            printJob.StartInfo.FileName = fcache.FullPath;
            printJob.StartInfo.UseShellExecute = true;

            try
            {
                Log.Info($"OnlineLib: Drucke Datei: MetaID:{meta.ID} Dateiname:{fcache.Filename} Path:{ParentTreeNode.RootPath}");
                printJob.Start();
            }
            catch (Exception)
            {
                Msg.ShowThread("Datei drucken", "Standardprogramm", "Es wurde keine Software zum Drucken der Datei \"" + File.Bezeichnung + "\" gefunden.", icon: MsgIcons.Error);
                printJob = null;
            }

            try
            {
                if (printJob != null)
                {
                    printJob.WaitForExit();
                }
            }
            catch (Exception)
            {
                printJob = null;
            }

            // After the print program exits, this polls once per second, without a time limit,
            // until the file can be opened with FileShare.None. This means no other process still
            // holds it.
            bool readOnly = System.IO.File.GetAttributes(fcache.FullPath).HasFlag(FileAttributes.ReadOnly);
            while (true)
            {
                try
                {
                    FileStream fs = System.IO.File.Open(fcache.FullPath, FileMode.Open, readOnly ? FileAccess.Read : FileAccess.ReadWrite, FileShare.None);
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    break;
                }
                catch (Exception)
                {
                    Thread.Sleep(1000);
                }
            }

            fcache.UseEnd();
        }
    }

    /// <summary>
    /// Returns true as soon as the thread starts, before printing runs, so the result does not
    /// report whether printing succeeded.
    /// </summary>
    public override bool Print()
    {
        Thread PrintThread = new Thread(PrintFile);
        PrintThread.SetApartmentState(ApartmentState.STA);
        PrintThread.Name = "Priletra.life.LocalDirectoryEntryFile.PrintFile";
        PrintThread.Start(LastMeta);

        return true;
    }

    /// <summary>
    /// Only versions belonging to this document are printed; any other meta is ignored without
    /// notice.
    /// </summary>
    public void Print(DokumenteMeta meta)
    {
        if (meta.DokumentID == File.ID)
        {
            Thread PrintThread = new Thread(PrintFile);
            PrintThread.SetApartmentState(ApartmentState.STA);
            PrintThread.Name = "Priletra.life.OnlineDirectoryEntryFile.Print";
            PrintThread.Start(meta);
        }
    }

    private void MailFile(object MetaObj)
    {
        CheckWorkspace();
        if (MetaObj is DokumenteMeta meta)
        {
            var fcache = OnlineDokumentCache.GetFile(this, meta);

            // Unlike PrintFile, this continues after the notice, so the file is still attached and
            // mailed.
            if (!App.ClientDbSettings.LIBOpenReadOnly && IsCheckedOutByOther())
            {
                Msg.ShowThread("Datei drucken", "Datei wird schon bearbeitet", "Die Datei " + File.Bezeichnung + " wird auf " + LastMeta.ArbeitsbereichHost + " von " + LastMeta.ArbeitsbereichUsername + " bearbeitet.");
            }

            try
            {
                // MAPI opens a mail window with the cached file as attachment and the document
                // name as subject. A failure shows an error instead of throwing.
                var mapi = new MAPI();
                mapi.AddAttachment(fcache.FullPath);
                mapi.SendMailPopup(Bezeichnung, "siehe Anhang");
            }
            catch (Exception)
            {
                Msg.ShowThread("Datei drucken", "Standard Mailprogramm fehlt", "Es wurde kein Standard-Mailprogramm gefunden.", icon: MsgIcons.Error);
            }

            fcache.UseEnd();
        }
    }
    public override bool Mail()
    {
        Thread MailThread = new Thread(MailFile);
        MailThread.SetApartmentState(ApartmentState.STA);
        MailThread.Name = "Priletra.life.LocalDirectoryEntryFile.MailFile";

        // Update runs on the calling thread before the mail thread starts, so the newest LastMeta
        // is mailed.
        Update();
        MailThread.Start(LastMeta);

        return true;
    }

    public bool Mail(DokumenteMeta meta)
    {
        if (meta.DokumentID == File.ID)
        {
            Thread MailThread = new Thread(MailFile);
            MailThread.SetApartmentState(ApartmentState.STA);
            MailThread.Name = "Priletra.life.OnlineDirectoryEntryFile.Mail";
            MailThread.Start(meta);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Copies the current version from the cache to the given full path and opens that copy with
    /// its associated program.
    /// </summary>
    private void OpenFileAs(object PathObj)
    {
        var _Fullpath = PathObj?.ToString();

        CheckWorkspace();
        DokumenteMeta meta = LastMeta;
        if (meta != null)
        {
            var myMeta = meta;
            var fcache = OnlineDokumentCache.GetFile(this, myMeta);
            try
            {

                // This return is inside the try block, so the finally below still releases the
                // cache entry.
                if (!App.ClientDbSettings.LIBOpenReadOnly && IsCheckedOutByOther())
                {
                    Msg.ShowThread("Datei öffnen", "Datei wird bearbeitet", "Die Datei " + File.Bezeichnung + " wird auf " + LastMeta.ArbeitsbereichHost + " von " + LastMeta.ArbeitsbereichUsername + " bearbeitet.");
                    return;
                }

                Log.Info($"OnlineLib: Öffne Datei: MetaID:{myMeta.ID} Dateiname:{fcache.Filename} Path:{ParentTreeNode?.RootPath} As:{_Fullpath}");

                var path = System.IO.Path.GetDirectoryName(_Fullpath);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // An existing target file is reused only if both its length and its CRC32 match
                // the cached version; otherwise it is deleted.
                if (System.IO.File.Exists(_Fullpath))
                {
                    if (new FileInfo(_Fullpath).Length != fcache.Size || MainModule.CRC32.Instance.GetCrc32(_Fullpath) != fcache.CRC32)
                    {
                        try
                        {
                            System.IO.File.Delete(_Fullpath);
                        }
                        catch (Exception ex)
                        {
                            // When deletion fails, the user chooses whether to open the existing,
                            // different file. Answering No stops without opening.
                            if (Msg.ShowThreadWait("Datei öffnen", "Fehler beim Öffnen", "Es gab einen Fehler beim Öffnen der Datei '" + _Fullpath + "'. Eine Datei mit diesem Namen und anderem Inhalt existiert schon und kann nicht überschrieben werden." + "<br />Soll diese Datei (möglicherweise ältere Version oder ganz andere Datei) stattdessen geöffnet werden?", MsgButtons.YesNo, MsgIcons.Error, MsgResult.No, ex) == MsgResult.No)
                            {
                                return;
                            }
                        }
                    }
                }

                // Copying happens only when no target file remains, so a matching or accepted
                // existing file is never overwritten.
                if (!System.IO.File.Exists(_Fullpath))
                {
                    System.IO.File.Copy(fcache.FullPath, _Fullpath);
                }

                var psi = new ProcessStartInfo(_Fullpath)
                {
                    UseShellExecute = true, // Important for launching associated app
                };

                try
                {
                    Process.Start(psi);
                }
                catch (Exception ex)
                {
                    Msg.ShowThread("Datei öffnen", "Fehler beim Öffnen", "Es gab einen Fehler beim Öffnen der Datei '" + _Fullpath + "'. Dies könnte z.B. daran liegen das in Windows kein Standardprogramm für die Dateiendung angegeben ist." + "<br />Die genaue Fehlermeldung entnehmen sie den Details.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
                    return;
                }
            }
            finally
            {
                fcache?.UseEnd();
            }
        }
    }

    /// <summary>
    /// Opens a cached copy of the given version and waits until it is closed, so the cache entry is
    /// released only afterwards.
    /// </summary>
    private void OpenFile(object MetaObj)
    {
        CheckWorkspace();
        if (MetaObj is DokumenteMeta meta)
        {
            var fcache = OnlineDokumentCache.GetFile(this, meta);

            // A cache file that is not checked out is renamed to the document name. Failures are
            // ignored because the file is only being opened.
            if (!fcache.CheckedOut && fcache.Filename != Bezeichnung)
            {
                try
                {
                    System.IO.File.Move(fcache.FullPath, System.IO.Path.Combine(fcache.FolderPath, Bezeichnung));
                }
                catch (System.Exception)
                {
                    // Ignorieren da Datei nur geöffnet wird
                }
            }

            if (!App.ClientDbSettings.LIBOpenReadOnly && IsCheckedOutByOther())
            {
                Msg.ShowThread("Datei öffnen", "Datei wird bearbeitet", "Die Datei " + File.Bezeichnung + " wird auf " + LastMeta.ArbeitsbereichHost + " von " + LastMeta.ArbeitsbereichUsername + " bearbeitet.");
                return;
            }

            Log.Info($"OnlineLib: Öffne Datei: MetaID:{meta.ID} Dateiname:{fcache.Filename} Path:{ParentTreeNode?.RootPath}");

            Process LinuxWaitFor;
            var SelEvent = false;
            LinuxWaitFor = fcache.Open(ref SelEvent);

            // When the cache returns a process, this thread waits for it to exit before polling
            // the file.
            if (LinuxWaitFor != null)
            {
                LinuxWaitFor.WaitForExit();
            }

            // Like PrintFile, this polls once per second until an exclusive open succeeds; a
            // read-only file is tested with read access only.
            var attributes = System.IO.File.GetAttributes(fcache.FullPath);
            bool readOnly = attributes.HasFlag(FileAttributes.ReadOnly);
            while (true)
            {
                try
                {
                    FileStream fs = System.IO.File.Open(fcache.FullPath, FileMode.Open, readOnly ? FileAccess.Read : (FileAccess.Read | FileAccess.Write), FileShare.None);
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    break;
                }
                catch (Exception)
                {
                    Thread.Sleep(1000);
                }
            }
            fcache.UseEnd();
        }
    }

    /// <summary>
    /// Open and OpenAs call Update on the caller's thread first, then start an STA thread; they
    /// return true before anything is opened.
    /// </summary>
    public override bool Open()
    {
        Thread OpenThread = new Thread(OpenFile);
        OpenThread.SetApartmentState(ApartmentState.STA);
        OpenThread.Name = "Priletra.life.LocalDirectoryEntryFile.OpenFile";

        Update();
        OpenThread.Start(LastMeta);

        return true;
    }

    public override bool OpenAs(string Folder, string Filename)
    {
        Thread OpenThread = new Thread(OpenFileAs);
        OpenThread.SetApartmentState(ApartmentState.STA);
        OpenThread.Name = "Priletra.life.LocalDirectoryEntryFile.OpenFileAs";

        Update();
        OpenThread.Start(System.IO.Path.Combine(Folder, Filename));

        return true;
    }

    /// <summary>
    /// Only versions belonging to this document are opened; for other versions it returns false
    /// without starting a thread.
    /// </summary>
    public bool Open(DokumenteMeta meta)
    {
        if (meta.DokumentID == File.ID)
        {
            Thread OpenThread = new Thread(OpenFile);
            OpenThread.SetApartmentState(ApartmentState.STA);
            OpenThread.Name = "Priletra.life.OnlineDirectoryEntryFile.Open";
            OpenThread.Start(meta);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Refreshes with OnlyCurrentVersion, so LastMeta cannot move past the version being viewed.
    /// The document counts as checked out by another workspace when its status is 1 and any of
    /// host, domain or user name differs from this session.
    /// </summary>
    public bool IsCheckedOutByOther()
    {
        Update(OnlyCurrentVersion: true);
        return File.Status == 1 && (LastMeta.ArbeitsbereichHost != Environment.MachineName || LastMeta.ArbeitsbereichDomain != Environment.UserDomainName || LastMeta.ArbeitsbereichUsername != Environment.UserName);
    }

    /// <summary>
    /// Records this machine, domain, user and the given path as the current version's workspace and
    /// sets status 1. Without Force, it returns false when another workspace holds the checkout.
    /// </summary>
    public bool CheckOut(string Fullpath, bool Force = false)
    {
        if (!Force && File.Status == 1)
        {
            if (LastMeta.ArbeitsbereichHost != Environment.MachineName || LastMeta.ArbeitsbereichDomain != Environment.UserDomainName || LastMeta.ArbeitsbereichUsername != Environment.UserName)
            {
                return false;
            }
        }

        // The values are set on the in-memory objects first and then copied to freshly loaded
        // rows, so both carry the same user and timestamps.
        File.Status = 1;
        File.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
        File.TechDaten.GeaendertDatum = DateTime.Now;

        LastMeta.ArbeitsbereichHost = Environment.MachineName;
        LastMeta.ArbeitsbereichDomain = Environment.UserDomainName;
        LastMeta.ArbeitsbereichUsername = Environment.UserName;
        LastMeta.ArbeitsbereichPath = Path.GetDirectoryName(Fullpath);
        LastMeta.ArbeitsbereichFilename = Path.GetFileName(Fullpath);
        LastMeta.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
        LastMeta.TechDaten.GeaendertDatum = DateTime.Now;

        using (var ctx = ConnectionManager.NewDataContext("CheckOut", DbConnectionString))
        {
            var file = ctx.Dokumente.Where(x => x.ID == File.ID).Single();
            file.Status = 1;
            file.TechDaten.GeaendertUser = File.TechDaten.GeaendertUser;
            file.TechDaten.GeaendertDatum = File.TechDaten.GeaendertDatum;

            var meta = ctx.DokumenteMeta.Where(x => x.ID == LastMeta.ID).Single();
            meta.ArbeitsbereichHost = LastMeta.ArbeitsbereichHost;
            meta.ArbeitsbereichDomain = LastMeta.ArbeitsbereichDomain;
            meta.ArbeitsbereichUsername = LastMeta.ArbeitsbereichUsername;
            meta.ArbeitsbereichPath = LastMeta.ArbeitsbereichPath;
            meta.ArbeitsbereichFilename = LastMeta.ArbeitsbereichFilename;
            meta.TechDaten.GeaendertUser = LastMeta.TechDaten.GeaendertUser;
            meta.TechDaten.GeaendertDatum = LastMeta.TechDaten.GeaendertDatum;

            ctx.SaveChanges();
        }

        // The result is read from LastMeta after Update, so it reflects the workspace actually
        // stored rather than the values just assigned.
        Update();

        return LastMeta.ArbeitsbereichHost == Environment.MachineName && LastMeta.ArbeitsbereichDomain == Environment.UserDomainName && LastMeta.ArbeitsbereichUsername == Environment.UserName;
    }

    public bool CheckOut(bool Force = false)
    {
        Update();

        return false;
    }

    /// <summary>
    /// Only resets the status and the modification fields; the workspace fields on the version are
    /// left as they are.
    /// </summary>
    public void CheckIn()
    {
        File.Status = 0;
        File.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
        File.TechDaten.GeaendertDatum = DateTime.Now;

        using (var ctx = ConnectionManager.NewDataContext("CheckIn", DbConnectionString))
        {
            var file = ctx.Dokumente.Where(x => x.ID == File.ID).Single();
            file.Status = File.Status;
            file.TechDaten.GeaendertUser = File.TechDaten.GeaendertUser;
            file.TechDaten.GeaendertDatum = File.TechDaten.GeaendertDatum;

            ctx.SaveChanges();
        }
    }

    /// <summary>
    /// Checks the cached file out for this workspace and then opens it for editing. Returns false
    /// when the checkout is refused or released.
    /// </summary>
    private bool EditFile(string DefaultFileExtension = null)
    {
        CheckWorkspace();
        Update();

        var fcache = OnlineDokumentCache.GetFile(this, LastMeta, DefaultFileExtension);

        // A cache entry already marked as checked out skips the checkout, and the file is opened
        // directly.
        if (!fcache.CheckedOut)
        {
            if (CheckOut(fcache.FullPath))
            {
                fcache.CheckedOut = true;
                // The checkout string joins domain, host, user name, path and file name with
                // colons, in that order.
                fcache.CheckOutString = LastMeta.ArbeitsbereichDomain + ":" + LastMeta.ArbeitsbereichHost + ":" + LastMeta.ArbeitsbereichUsername + ":" + LastMeta.ArbeitsbereichPath + ":" + LastMeta.ArbeitsbereichFilename;
                OnlineDokumentCache.COFilesChanged();
            }
            else
            {
                // Client admins may release another workspace's checkout with CheckIn. This only
                // frees the document; it is not opened in the same call.
                if (IdentityManager.User.IsClientAdmin && System.Windows.MessageBox.Show("Die Datei wird von einem anderen Benutzer bearbeitet. Möchten sie diese nun wieder freigeben? Dies sollte nur gemacht werden wenn es nicht mehr möglich ist die Bearbeitung der Datei auf dem entsprechenden Rechner zu beenden.", "Datei bearbeiten", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
                {
                    CheckIn();
                    OnlineDokumentCache.COFilesChanged();

                    return false;
                }
                else
                {
                    // When read-only opening is allowed, the user is told and the method continues
                    // to open the file; otherwise it returns false. An admin who declined the
                    // release sees no further notice.
                    if (App.ClientDbSettings.LIBOpenReadOnly)
                    {
                        Msg.ShowThread("Datei bearbeiten", "Datei wird schon bearbeitet", "Die Datei " + File.Bezeichnung + " wird schon auf " + LastMeta.ArbeitsbereichHost + " von " + LastMeta.ArbeitsbereichUsername + " bearbeitet. Deswegen wird die Datei schreibgeschützt geöffnet.");
                    }
                    else
                    {
                        if (!IdentityManager.User.IsClientAdmin)
                            Msg.ShowThread("Datei bearbeiten", "Datei wird schon bearbeitet", "Die Datei " + File.Bezeichnung + " wird schon auf " + LastMeta.ArbeitsbereichHost + " von " + LastMeta.ArbeitsbereichUsername + " bearbeitet.");
                        return false;
                    }
                }
            }
        }

        Log.Info($"OnlineLib: Bearbeite Datei: DokumentID: {File.ID}; Dateiname: {fcache.Filename}; Pfad: {ParentTreeNode?.RootPath}");

        var SelEvent = false;
        fcache.Open(ref SelEvent);

        return true;
    }

    public override bool Edit()
    {
        return Edit(null);
    }

    /// <summary>
    /// Returns true as soon as the thread starts; the result of EditFile is discarded.
    /// </summary>
    public bool Edit(string DefaultFileExtension)
    {
        Thread OpenThread = new Thread(() => EditFile(DefaultFileExtension));
        OpenThread.SetApartmentState(ApartmentState.STA);
        OpenThread.Name = "Priletra.life.OnlineDirectoryEntryFile.EditFile";
        OpenThread.Start();

        return true;
    }
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            // Releases the working copy and drops the references to File and LastMeta. Setting
            // File to null still raises its change notifications.
            if (disposing)
            {
                if (Daten != null)
                {
                    Daten.Close();
                    Daten.Dispose();
                    Daten = null;
                }

                if (File != null)
                {
                    File = null;
                }

                if (LastMeta != null)
                {
                    // The version's Daten reference is cleared before LastMeta itself is dropped.
                    if (LastMeta.Daten != null)
                    {
                        LastMeta.Daten = null;
                    }
                    LastMeta = null;
                }
            }
        }

        // The flag is set on every call, so later calls skip the release block.
        disposedValue = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
