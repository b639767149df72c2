/*
 * Lets an entry pick its parent entries from a tree of candidate items, and keeps the chosen links
 * in step with the database. Candidate items for each TeilnahmeVerlaufID are loaded once into a
 * static cache that all instances share. The cache has a timestamp that tells other instances when
 * to rebuild their tree, and the static helpers patch or drop the cache after edits. The usual
 * flow is this: LoadParents or TakeParentsOf fills Parents, LoadItemsAsync builds Items, and
 * SelectParents marks the matching nodes in SelectedParents. UpdateParents turns the selection
 * back into Parents, and Save writes the difference between Parents and DbParents as link deletes
 * and inserts.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Priletra.life.Classes.Zielzuordnung;
using Priletra.life.Controls.Zielzuordnung;
using Raldero.Enums;
using System.Threading.Tasks;

namespace Priletra.life;

public class DokuHierarchieBoxViewModel : ViewModelBase
{

    private bool _ShowCheckBox;
    /// <summary>
    /// Key into ItemCache. It is null until LoadParents runs and again after ClearParents, and
    /// while it is null LoadItemsAsync does nothing.
    /// </summary>
    private int? TeilnahmeVerlaufID;
    /// <summary>
    /// Used as the child of new links. LoadParents stores the absolute value of a negative ID, and
    /// Save overwrites it with the ID it saved under.
    /// </summary>
    private long EntryID;
    private Raldero.Enums.EntryType EntryType;
    /// <summary>
    /// Re-entrancy guard shared by SelectParents and UpdateParents: while either one runs, a nested
    /// call to either returns at once.
    /// </summary>
    private bool UpdateSelection;
    /// <summary>
    /// Time this instance last rebuilt its tree. A cache entry stamped later means another instance
    /// changed it, which forces a rebuild in LoadItemsAsync.
    /// </summary>
    private DateTime LastCacheTime;

    /// <summary>
    /// Shared by all instances. For each TeilnahmeVerlaufID it holds the time of the last load or
    /// patch and the flat list of candidate items. The patch code changes those item objects in
    /// place.
    /// </summary>
    private static readonly ConcurrentDictionary<int, Tuple<DateTime, IEnumerable<ItemModel>>> ItemCache = new ConcurrentDictionary<int, Tuple<DateTime, IEnumerable<ItemModel>>>();

    private string _NullText = "kein übergeordnetes Element";
    public string NullText
    {
        get => _NullText;
        set
        {
            _NullText = value;
            Changed();
        }
    }


    /// <summary>
    /// Tree nodes built from the cache. Null means not built yet, which forces the next
    /// LoadItemsAsync to rebuild.
    /// </summary>
    private ItemViewModel[] items;
    private IEnumerable<ParentItemModel> _PreselectedParents;
    /// <summary>
    /// Set when PreselectedParents is assigned, so the next LoadParents keeps those entries in
    /// Parents instead of clearing them. That call resets the flag.
    /// </summary>
    private bool HasPreselectedParents;

    public bool ShowCheckBox
    {
        get => _ShowCheckBox;
        internal set
        {
            _ShowCheckBox = value;
        }
    }

    /// <summary>
    /// Returns the instance to its unloaded state. Nulling items and the ID means nothing is
    /// rebuilt until LoadParents sets a new ID.
    /// </summary>
    public void ClearParents()
    {
        SelectedParents.Clear();
        DbParents.Clear();
        Parents.Clear();
        this.TeilnahmeVerlaufID = null;
        this.items = null;

    }

    /// <summary>
    /// Because this is async void, the caller gets control back at the first await, before Items is
    /// built, and cannot catch load errors. The sign of EntryID picks the mode. A negative ID loads
    /// the links of entry -EntryID into Parents only, so Save later inserts them as new links; for
    /// example, -42 copies the parents of 42. A positive ID loads them into both Parents and
    /// DbParents as the saved state. Zero loads nothing.
    /// </summary>
    public async void LoadParents(int TeilnahmeVerlaufID, long EntryID, EntryType EntryType, DokuModus Modus)
    {
        // The setter has already added the preselected parents to Parents, so clearing here would
        // discard them.
        if (!HasPreselectedParents)
        {
            ClearParents();
        }
        else
        {
            HasPreselectedParents = false;
        }


        this.TeilnahmeVerlaufID = TeilnahmeVerlaufID;
        this.EntryType = EntryType;
        this.Modus = Modus;
        if (EntryID < 0)
        {
            this.EntryID = -EntryID;
            foreach (var p in ParentItemModel.LoadEntryParentsSafe(TeilnahmeVerlaufID, this.EntryID, EntryType).OrderBy(x => x.Bezeichnung))
            {
                this.Parents.Add(p);
            }
        }
        else if(EntryID>0)
        {
            this.EntryID = EntryID;
            foreach (var p in ParentItemModel.LoadEntryParentsSafe(TeilnahmeVerlaufID, EntryID, EntryType).OrderBy(x => x.Bezeichnung))
            {
                this.Parents.Add(p);
                DbParents.Add(p);
            }
        }

        // SelectParents runs only if LoadItemsAsync actually rebuilds the tree.
        await LoadItemsAsync(SelectParents);
    }

    /// <summary>
    /// Creates a copy of parent references from another entry
    /// </summary>
    /// <param name="TeilnahmeVerlaufID"></param>
    /// <param name="EntryID"></param>
    /// <param name="EntryType"></param>
    public async void TakeParentsOf(int TeilnahmeVerlaufID, long EntryID, EntryType EntryType)
    {
        // Replaces only Parents. DbParents still holds this entry's saved links, so Save turns the
        // difference into deletes and inserts. A negative ID is taken by its absolute value, as in
        // LoadParents.
        Parents.Clear();
        foreach (var p in ParentItemModel.LoadEntryParentsSafe(TeilnahmeVerlaufID, EntryID < 0 ? -EntryID : EntryID, EntryType).OrderBy(x => x.Bezeichnung))
        {
            this.Parents.Add(p);
        }

        await LoadItemsAsync(SelectParents);
        // LoadItemsAsync calls SelectParents only when it rebuilds, so when the tree was already
        // current this call applies the copied parents to the selection. It is skipped while no
        // tree exists.
        if (items != null)
        {
            SelectParents();
        }
    }


    /// <summary>
    /// Rebuilds SelectedParents from Parents by matching each link's parent type and ID against the
    /// data of the tree nodes. An item that appears under several parents has several nodes, and
    /// all of them get selected. Items has to be built once Parents has entries.
    /// </summary>
    private void SelectParents()
    {
        if (!UpdateSelection)
        {
            UpdateSelection = true;
            try
            {
                SelectedParents.Clear();
                foreach (var ParentBez in Parents)
                {
                    foreach (var c in Items.Where(x => x.Data.EntryID == ParentBez.ParentEntryId && x.Data.EntryType == ParentBez.ParentEntryType))
                    {
                        SelectedParents.Add(c);
                    }
                }
            }
            finally
            {
                UpdateSelection = false;
            }

        }
    }

    /// <summary>
    /// Thin static wrappers over the model loaders, usable without an instance.
    /// </summary>
    public static IEnumerable<ParentItemModel> GetParents(int TeilnahmeVerlaufID, long EntryID, EntryType EntryType)
    {
        return ParentItemModel.LoadEntryParentsSafe(TeilnahmeVerlaufID, EntryID, EntryType);
    }

    public static IEnumerable<ParentItemModel> GetParentLinksForIDs(int TvID, IEnumerable<long> EntryIDs, EntryType EntryType)
    {
        return ParentItemModel.LoadEntryParentsByIDsSafe(TvID, EntryIDs, EntryType);
    }

    /// <summary>
    /// Groups the parent links by child ID and joins each child's parent display texts with
    /// newlines. For example, child 7 linked to A and B maps to A and B on two lines. Children
    /// without links are absent from the result.
    /// </summary>
    public static async Task<Dictionary<long, string>> GetParentDisplayTextsAsync(int TvID, long[] EntryIDs, EntryType EntryType)
    {
        return (await ParentItemModel.LoadParentsByIDsAsync(TvID, EntryIDs, EntryType))
                .GroupBy(
                        link => link.ChildEntryId,
                        link => link.DisplayText
                )
                .Select(
                    Group => new
                    {
                        ID = Group.Key,
                        Parents = string.Join(Environment.NewLine, Group)
                    }
                )
                .ToDictionary(x => x.ID, x => x.Parents);
    }

    /// <summary>
    /// Runs one query for each distinct pair of TeilnahmeverlaufId and ItemType, with duplicate IDs
    /// removed, and then sets each item's text. Items with no parent links get null, so old texts
    /// are cleared.
    /// </summary>
    public static async Task ApplyParentDisplayTextsAsync(params IZuordnungableItem[] items)
    {
        foreach (var itemGroup in items.GroupBy(x => new
        {
            x.TeilnahmeverlaufId,
            x.ItemType
        }))
        {
            var ids = itemGroup.Select(x => x.Id).Distinct().ToArray();

            var dict = await GetParentDisplayTextsAsync(
                itemGroup.Key.TeilnahmeverlaufId,
                ids,
                itemGroup.Key.ItemType
            );

            foreach (var item in itemGroup)
            {
                if (dict.TryGetValue(item.Id, out var parents))
                {
                    item.ParentItemsDisplayText = parents;
                }
                else
                {
                    item.ParentItemsDisplayText = null;
                }
            }
        }
    }


    public static IEnumerable<ChildCountModel> GetChildrenCounts(long[] ParentEntryIDs, EntryType ParentEntryType)
    {
        return ChildCountModel.LoadSafe(ParentEntryIDs, ParentEntryType);
    }

    /// <summary>
    /// Returns 0 when the loader yields no row for the ID.
    /// </summary>
    public static int GetChildrenCount(long ParentEntryID, EntryType ParentEntryType)
    {
        return ChildCountModel.LoadSafe(new long[] { ParentEntryID }, ParentEntryType).FirstOrDefault()?.Anzahl ?? 0;
    }

    /// <summary>
    /// Wenn gesetzt, werden Änderungen in UpdateParents direkt in der DB gespeichert
    /// </summary>
    public bool SaveOnDisplayClosed { get; set; }

    /// <summary>
    /// Updatet die Basis für alle weiteren Funktionen, gleicht die Parents an die Auswahl an
    /// </summary>
    public void UpdateParents()
    {
        if (!UpdateSelection)
        {
            UpdateSelection = true;
            try
            {
                // Links in Parents whose parent is no longer among the selected nodes. The two
                // collections hold different types, so they are compared by parent type and ID.
                ParentItemModel[] DelParents = Parents.Where(x => !SelectedParents.Any(y => x.ParentEntryType == y.Data.EntryType && x.ParentEntryId == y.Data.EntryID)).ToArray();
                // Selected parents that are not yet in Parents. Nodes built from one cache item
                // share the same Data object, and Distinct collapses them to one.
                ItemModel[] NewParents = SelectedParents.Select(x => x.Data).Distinct().Where(y => !Parents.Any(x => x.ParentEntryType == y.EntryType && x.ParentEntryId == y.EntryID)).ToArray();

                foreach (var del in DelParents)
                {
                    // With SaveOnDisplayClosed, the link is deleted in the database at once and
                    // DbParents follows, so a later Save finds no difference for it. Otherwise
                    // only Parents changes, and Save does the delete.
                    if (SaveOnDisplayClosed)
                    {

                        EntryLinkModel.DeleteLink(del.ID);
                        DbParents.Remove(del);
                    }
                    Parents.Remove(del);

                }

                foreach (var newParent in NewParents)
                {
                    if (SaveOnDisplayClosed)
                    {
                        // The returned link goes into both collections, so Parents and DbParents
                        // agree on it.
                        var l = EntryLinkModel.AddLink((int)EntryType, EntryID, newParent);
                        Parents.Add(l);
                        DbParents.Add(l);
                    }
                    else
                    {
                        // Unsaved link with no ID set. Save inserts it later because DbParents
                        // lacks it.
                        Parents.Add(new ParentItemModel
                        {
                            Bezeichnung = newParent.Bezeichnung,
                            ChildEntryId = EntryID,
                            ChildEntryType = (int)EntryType,
                            ParentEntryId = newParent.EntryID,
                            ParentEntryType = newParent.EntryType,
                            Details = newParent.Details
                        });
                    }
                }

                // ObservableCollection has no in-place sort, so the sorted copy is written back by
                // clearing and re-adding.
                var sorted = Parents.OrderBy(x => x.Bezeichnung).ToArray();
                Parents.Clear();
                foreach (var s in sorted)
                {
                    Parents.Add(s);
                }


                // The cache is patched only when links were written to the database here, Modus is
                // below 3 and a cache exists for this ID. Each ParentIDs value is a semicolon list
                // of type:id keys, such as 2:15;2:17.
                if (SaveOnDisplayClosed && (int)Modus < 3 && TeilnahmeVerlaufID.HasValue && ItemCache.ContainsKey(TeilnahmeVerlaufID.Value))
                {
                    var list = ItemCache[TeilnahmeVerlaufID.Value].Item2;
                    foreach (var del in DelParents)
                    {
                        var pid = $"{del.ParentEntryType}:{del.ParentEntryId}";
                        var x = list.FirstOrDefault(x => x.EntryID == del.ChildEntryId && x.EntryType == del.ChildEntryType);

                        //Falls nichts getroffen wurde, ist der Cache nicht mehr aktuell
                        if (x == null || string.IsNullOrWhiteSpace(x.ParentIDs) || !x.ParentIDs.Contains(pid))
                        {
                            // Dropping the entry makes every instance reload from the database on
                            // its next LoadItemsAsync. The return skips the rest of the patch, and
                            // the finally block still clears the guard.
                            ItemCache.TryRemove(TeilnahmeVerlaufID.Value, out _);
                            return;
                        }

                        // For example, removing 2:15 from 2:15;2:17 leaves 2:17.
                        x.ParentIDs = string.Join(";", x.ParentIDs.Split(';').Except(new[] { pid }));
                    }
                    foreach (var newParent in NewParents)
                    {
                        var pid = $"{newParent.EntryType}:{newParent.EntryID}";
                        // Each new link has this entry as its child, so the lookup uses EntryID
                        // and EntryType.
                        var x = list.FirstOrDefault(x => x.EntryID == EntryID && x.EntryType == (int)EntryType);

                        //Falls nichts getroffen wurde, ist der Cache nicht mehr aktuell
                        if (x == null || x.ParentIDs != null && x.ParentIDs.Contains(pid))
                        {
                            ItemCache.TryRemove(TeilnahmeVerlaufID.Value, out _);
                            return;
                        }

                        // An empty list becomes just the new key. Otherwise the key is appended,
                        // so 2:17 plus 3:4 gives 2:17;3:4.
                        x.ParentIDs = string.IsNullOrWhiteSpace(x.ParentIDs) ? pid : string.Join(";", x.ParentIDs.Split(';').Concat(new[] { pid }));
                    }

                    // Restamping with the current time makes other instances, whose LastCacheTime
                    // is older, rebuild their trees from the patched list.
                    ItemCache[TeilnahmeVerlaufID.Value] = new Tuple<DateTime, IEnumerable<ItemModel>>(DateTime.Now, list);
                }
            }
            finally
            {
                UpdateSelection = false;
            }
        }
    }

    /// <summary>
    /// Speichert die geänderten Parents in der DB ab
    /// </summary>
    /// <param name="EntryID"></param>
    public void Save(long EntryID)
    {
        ParentItemModel[] DelParents;
        ParentItemModel[] NewParents;

        // DbParents is brought in line with Parents under a lock, so a second concurrent Save on
        // this instance finds nothing left to do for the same changes. The database calls run
        // after the lock is released.
        lock (DbParents)
        {
            DelParents = DbParents.Where(x => !Parents.Any(y => x.ParentEntryType == y.ParentEntryType && x.ParentEntryId == y.ParentEntryId)).ToArray();
            NewParents = Parents.Where(y => !DbParents.Any(x => x.ParentEntryType == y.ParentEntryType && x.ParentEntryId == y.ParentEntryId)).ToArray();

            // DelParents was taken from DbParents, so these are the same objects and are removed
            // by reference.
            DbParents.RemoveAll(x => DelParents.Contains(x));
            DbParents.AddRange(NewParents);
        }

        foreach (var del in DelParents)
        {
            EntryLinkModel.DeleteLink(del.ID);
        }

        foreach (var newParent in NewParents)
        {
            // New links are written under the EntryID passed in, which is then stored so later
            // calls use it.
            EntryLinkModel.AddLink((int)EntryType, EntryID, newParent);
        }

        this.EntryID = EntryID;

        // Same cache patch as in UpdateParents, except that new links take their child from the
        // link itself.
        if ((int)Modus < 3 && TeilnahmeVerlaufID.HasValue && ItemCache.ContainsKey(TeilnahmeVerlaufID.Value))
        {
            var list = ItemCache[TeilnahmeVerlaufID.Value].Item2;
            foreach (var del in DelParents)
            {
                var pid = $"{del.ParentEntryType}:{del.ParentEntryId}";
                var x = list.Where(x => x.EntryID == del.ChildEntryId && x.EntryType == del.ChildEntryType).FirstOrDefault();

                //Falls nichts getroffen wurde, ist der Cache nicht mehr aktuell
                if (x == null || string.IsNullOrWhiteSpace(x.ParentIDs) || !x.ParentIDs.Contains(pid))
                {
                    ItemCache.TryRemove(TeilnahmeVerlaufID.Value, out _);
                    return;
                }

                x.ParentIDs = string.Join(";", x.ParentIDs.Split(';').Except(new[] { pid }));
            }
            foreach (var newParent in NewParents)
            {
                var pid = $"{newParent.ParentEntryType}:{newParent.ParentEntryId}";
                var x = list.Where(x => x.EntryID == newParent.ChildEntryId && x.EntryType == newParent.ChildEntryType).FirstOrDefault();

                //Falls nichts getroffen wurde, ist der Cache nicht mehr aktuell
                if (x == null || x.ParentIDs != null && x.ParentIDs.Contains(pid))
                {
                    ItemCache.TryRemove(TeilnahmeVerlaufID.Value, out _);
                    return;
                }

                x.ParentIDs = string.IsNullOrWhiteSpace(x.ParentIDs) ? pid : string.Join(";", x.ParentIDs.Split(';').Concat(new[] { pid }));
            }

            ItemCache[TeilnahmeVerlaufID.Value] = new Tuple<DateTime, IEnumerable<ItemModel>>(DateTime.Now, list);
        }
    }

    /// <summary>
    /// Controls how many levels the tree gets. Above 0 adds items of Modus 0 as roots, above 1 adds
    /// items of Modus 1, and above 2 adds items of Modus 2.
    /// </summary>
    public DokuModus Modus { get; set; }

    /// <summary>
    /// Trägt das Item in den Cache für die TvID ein, sofern dieser existiert
    /// </summary>
    /// <param name="TvID"></param>
    /// <param name="EntryType"></param>
    /// <param name="EntryID"></param>
    /// <param name="Modus"></param>
    /// <param name="Bezeichnung"></param>
    /// <param name="Details"></param>
    public static void AddParent(int TvID, EntryType EntryType, long EntryID, DokuModus Modus, string Bezeichnung, string Details = null)
    {
        // The new item starts with no parent keys. If no cache exists for TvID, the item is
        // dropped and the next load reads from the database.
        var n = new ItemModel
        {
            Bezeichnung = Bezeichnung,
            EntryID = EntryID,
            EntryType = (int)EntryType,
            ParentIDs = "",
            Modus = (int)Modus,
            Details = Details
        };


        if (ItemCache.ContainsKey(TvID))
        {
            // A new array replaces the old sequence, and the new timestamp prompts other instances
            // to rebuild.
            ItemCache[TvID] = new Tuple<DateTime, IEnumerable<ItemModel>>(DateTime.Now, ItemCache[TvID].Item2.Concat(new[] { n }).ToArray());
        }
    }

    /// <summary>
    /// ändert die Bezeichnung des Elements im Cache der TvID
    /// </summary>
    /// <param name="TvID"></param>
    /// <param name="EntryType"></param>
    /// <param name="EntryID"></param>
    /// <param name="Bezeichnung"></param>
    public static void ChangeBezeichnung(int TvID, EntryType EntryType, long EntryID, string Bezeichnung)
    {
        if (ItemCache.ContainsKey(TvID))
        {
            // The name is changed on the cached object itself.
            var x = ItemCache[TvID].Item2.Where(x => x.EntryID == EntryID && x.EntryType == (int)EntryType).FirstOrDefault();
            //Falls nichts getroffen wurde, ist der Cache nicht mehr aktuell
            if (x == null)
            {
                // Clears the cache of every TeilnahmeVerlaufID, not just TvID.
                ReloadParents();
                return;
            }
            else
            {
                x.Bezeichnung = Bezeichnung;
            }

            // Only the timestamp is new, so other instances rebuild and pick up the changed name.
            ItemCache[TvID] = new Tuple<DateTime, IEnumerable<ItemModel>>(DateTime.Now, ItemCache[TvID].Item2);
        }
    }

    /// <summary>
    /// Entfernt ein Element aus dem Cache und aus den ParentIDs der übrigen Elemente
    /// </summary>
    /// <param name="TvID"></param>
    /// <param name="EntryType"></param>
    /// <param name="EntryID"></param>
    public static void RemoveParent(int TvID, EntryType EntryType, long EntryID)
    {
        if (ItemCache.ContainsKey(TvID))
        {
            var list = new List<ItemModel>();
            // The key other items use in ParentIDs; for example, type 2 and ID 15 give 2:15.
            var pid = $"{(int)EntryType}:{EntryID}";
            foreach (var item in ItemCache[TvID].Item2)
            {
                // Skips the removed item itself and strips its key from each remaining item's
                // parent list, so its children lose that parent.
                if (item.EntryType != (int)EntryType || item.EntryID != EntryID)
                {
                    if (item.ParentIDs != null && item.ParentIDs.Contains(pid))
                    {
                        item.ParentIDs = string.Join(";", item.ParentIDs.Split(';').Except(new[] { pid }));
                    }
                    list.Add(item);
                }
            }
            ItemCache[TvID] = new Tuple<DateTime, IEnumerable<ItemModel>>(DateTime.Now, list.ToArray());
        }
    }

    /// <summary>
    /// Drops the cached items for all IDs, so each instance reloads on its next LoadItemsAsync.
    /// </summary>
    public static void ReloadParents()
    {
        ItemCache.Clear();

    }

    public ItemViewModel[] Items
    {
        get
        {
            return items;
        }
    }

    /// <summary>
    /// Shows a busy message while loading and clears it only after the load finishes.
    /// </summary>
    internal async void StartLoadItemsAsync()
    {
        SetBusy("Einträge werden abgerufen...");
        await LoadItemsAsync(SelectParents);
        ClearBusy();
    }

    /// <summary>
    /// Builds Items from the cached candidates and then runs the callback. It does nothing when no
    /// ID is set, or when the tree exists and the cache was not stamped after this instance's last
    /// rebuild.
    /// </summary>
    private async Task LoadItemsAsync(System.Action callback)
    {
        if (!TeilnahmeVerlaufID.HasValue)
        {
            return;
        }
        int tnvId = TeilnahmeVerlaufID.Value;

        if (items == null || !ItemCache.ContainsKey(tnvId) || ItemCache[tnvId].Item1 > LastCacheTime)
        {
            LastCacheTime = DateTime.Now;
            ItemModel[] cache = Array.Empty<ItemModel>();

            // No cache yet, so load and add one. If another instance added one in the meantime,
            // TryAdd keeps that one, and this instance still builds from its own load.
            if (!ItemCache.ContainsKey(tnvId))
            {
                cache = await ItemModel.LoadItemsAsync(tnvId);
                //Hat in der Zeit schon jemand anders gesetzt, soll der entscheiden
                ItemCache.TryAdd(tnvId, new Tuple<DateTime, IEnumerable<ItemModel>>(LastCacheTime, cache));
            }
            else if (ItemCache[tnvId].Item1.AddMinutes(5) < LastCacheTime)
            {
                // Entries older than five minutes are reloaded and replaced. For example, an entry
                // stamped six minutes ago is reloaded.
                cache = await ItemModel.LoadItemsAsync(tnvId);
                ItemCache[tnvId] = new Tuple<DateTime, IEnumerable<ItemModel>>(LastCacheTime, cache);
            }
            else
            {
                // Copies the shared sequence, so later replacements in the cache do not change
                // this build.
                cache = ItemCache[tnvId].Item2.ToArray();
            }

            List<ItemViewModel> tree = new();

            // Items of Modus 0 become roots with the key type:id and an empty ParentID.
            if (Modus>0)
            {
                tree.AddRange(cache.Where(x => x.Modus == 0).Select(x=> new ItemViewModel
                {
                    ID = $"{x.EntryType}:{x.EntryID}",
                    ParentID = "",
                    Data = x
                }));
            }
            if((int)Modus >1)
            { 
                // Items of Modus 1 get one node per parent key, and the node ID starts with that
                // key. For example, parent 2:15 and item 3:4 give 2:15;3:4, so one item under two
                // parents yields two distinct nodes. A null or empty ParentIDs yields one node
                // with an empty parent key.
                tree.AddRange(cache.Where(x => x.Modus == 1).SelectMany(x => (x.ParentIDs ?? "").Split(';').Select(pid =>
                                             new ItemViewModel
                                             {
                                                 ID = $"{pid};{x.EntryType}:{x.EntryID}",
                                                 ParentID = pid,
                                                 Data = x
                                             }))
                                         );
            }
            if((int)Modus >2)
            { 
            // Items of Modus 2 are placed, for each parent key, under every existing node whose ID
            // ends in a semicolon plus the key and under the node whose ID equals it. With no
            // match, one node points at the key directly. ToArray runs the lookup before AddRange,
            // so it sees only the Modus 0 and 1 nodes and the list is not changed while it is
            // read.
            tree.AddRange(cache.Where(x => x.Modus == 2).SelectMany(x => (x.ParentIDs ?? "").Split(';').SelectMany(pid =>
                          {
                              if (tree.Any(t => t.ID == pid || t.ID.EndsWith(";" + pid)))
                              {
                                  return tree.Where(t => t.ID.EndsWith(";" + pid)).Select(t =>
                                                     new ItemViewModel
                                                     {
                                                         ID = $"{t.ID};{x.EntryType}{x.EntryID}",
                                                         ParentID = t.ID,
                                                         Data = x
                                                     })
                                             .Concat(tree.Where(t => t.ID == pid).Select(t =>
                                                     new ItemViewModel
                                                     {
                                                         ID = $"{t.ID};;{x.EntryType}{x.EntryID}",
                                                         ParentID = t.ID,
                                                         Data = x
                                                     })
                                             );
                              }
                              else
                              {
                                  return new[] {
                                            new ItemViewModel
                                            {
                                                ID = $";;{x.EntryType}:{x.EntryID}",
                                                ParentID = pid,
                                                Data = x
                                            }
                                  };
                              }
                          }))
                              .ToArray()
                          );
            }
            // Keeps the first node of each ID, which removes duplicates that arise when the same
            // item and parent key occur twice.
            items = tree.GroupBy(p => p.ID).Select(grp => grp.FirstOrDefault()).ToArray();

            // The callback runs before the change notification, so SelectedParents is already
            // updated when Items is announced.
            callback();
            Changed(nameof(Items));
        }
    }

    /// <summary>
    /// Vorausgewählte Parents, werden beim Setzen in die Parents übernommen
    /// </summary>
    public IEnumerable<ParentItemModel> PreselectedParents
    {
        get => _PreselectedParents;
        set
        {
            _PreselectedParents = value;
            OnPreselectedParentsChanged();
        }
    }

    /// <summary>
    /// Copies the preselected links into Parents and sets the flag that stops the next LoadParents
    /// from clearing them. Setting the property back to null re-enters the setter, which then does
    /// nothing, so the getter returns null afterwards.
    /// </summary>
    private void OnPreselectedParentsChanged()
    {
        if (PreselectedParents != null)
        {
            foreach (var p in PreselectedParents)
            {
                Parents.Add(p);
            }
            HasPreselectedParents = true;
            PreselectedParents = null;
        }

    }

    /// <summary>
    /// Returns the parents' display texts on separate lines, or an empty string when there are
    /// none.
    /// </summary>
    public static string GetParentsDisplayText(int tnvId, long itemId, EntryType entryType)
    {
        return String.Join
            (
                Environment.NewLine,
                GetParents(tnvId, itemId, entryType).Select(x => x.DisplayText)
            );
    }

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
    /// <summary>
    /// Selected tree nodes: SelectParents rebuilds them and UpdateParents reads them.
    /// </summary>
    public ObservableCollection<ItemViewModel> SelectedParents { get; set; } = new ObservableCollection<ItemViewModel>();

    /// <summary>
    /// Working set of parent links. The loaders add them in Bezeichnung order, and UpdateParents
    /// re-sorts them.
    /// </summary>
    public ObservableCollection<ParentItemModel> Parents { get; set; } = new ObservableCollection<ParentItemModel>();

    /// <summary>
    /// Die Parents, wie sie in der DB gespeichert sind
    /// </summary>
    public List<ParentItemModel> DbParents { get; set; } = new List<ParentItemModel>();
}
