/*
 * View model for one filter field value of a Vorgang, together with its database access.
 * ReadValues loads the keys, the Eintrag and a display label, then resets change tracking.
 * UpdateDbEntry later saves only when something has changed, finding or creating the record by
 * FilterfeldID and VorgangID and retrying on errors at the user's choice. Static helpers build
 * view models either from a query or from a Vorgang's already loaded collection.
 */
using System.Data;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// It can serve as an editor's FilterFieldVm, so edits arrive through Eintrag.
    /// </summary>
    public class FilterFieldProcessViewModel : SingleDbDataItemViewModel<FilterfelderVorgänge>, IFilterFieldViewModel
    {
        public FilterFieldProcessViewModel() {}

        public FilterFieldProcessViewModel(FilterfelderVorgänge filterfelderVorgänge) : base(filterfelderVorgänge) {}

        public override void ReadValues(FilterfelderVorgänge Item)
        {
            FilterfeldID = Item.FilterfeldID;
            VorgangID = Item.VorgangID;
            Eintrag = Item.Eintrag;
            // Falls back to a marker text when the Filterfeld navigation was not loaded. For
            // example, FilterfeldID 7 gives "Filterfeld (7) nicht geladen?".
            Bezeichnung = Item.Filterfeld?.Bezeichnung ?? $"Filterfeld ({Item.FilterfeldID}) nicht geladen?";
            // Without this reset, the values just loaded would count as edits, and UpdateDbEntry
            // would write unchanged records.
            ResetChangeTracker();
        }

        /// <summary>
        /// Name of the <see cref="FilterfelderVorgänge"/>
        /// </summary>
        /// <remarks>Not transfered to database record.</remarks>
        public string Bezeichnung { 
            get=>GetValue<string>();
            set => SetValue(value);
        }

        #region IFilterFieldViewModel

        public object Eintrag
        {
            get { return GetValue<object>(); }
            set { SetValue(value); }
        }

        public int VorgangID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public int FilterfeldID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Bezeichnung is not written. Eintrag is stored as its string form.
        /// </summary>
        public override void WriteValues(FilterfelderVorgänge Item)
        {
            if (!Equals(Item.Eintrag, Eintrag))
                Item.Eintrag = Eintrag?.ToString();
            if (!Equals(Item.VorgangID, VorgangID))
                Item.VorgangID = VorgangID;
            if (!Equals(Item.FilterfeldID, FilterfeldID))
                Item.FilterfeldID = FilterfeldID;
        }
        /// <summary>
        /// This getter-only auto-property has no initializer and no setter, so it always returns
        /// false.
        /// </summary>
        public override bool SupportsTechDaten { get; }
        public DateTime? AsDate()
        {
            return DateTime.TryParse(Eintrag?.ToString(), out DateTime t) ? t : null;
        }
        #endregion

        #region Database

        /// <summary>
        /// Loops until the save succeeds or the user aborts. Each attempt opens a fresh data
        /// context, and the method returns true when there is nothing to save.
        /// </summary>
        public bool UpdateDbEntry()
        {
            while (true)
            {
                try
                {
                    if (!HasChanges)
                        return true;

                    using var context = ConnectionManager.NewDataContext();

                    // The lookup uses the pair FilterfeldID and VorgangID, and a new empty entity
                    // is used when no row matches.
                    var entry = context.FilterfelderVorgänge.FirstOrDefault(x => x.FilterfeldID == FilterfeldID && x.VorgangID == VorgangID) ?? new FilterfelderVorgänge();
                    
                    // A newly created entity still has the default VorgangID of 0, which marks it
                    // for insertion. WriteValues then fills in its keys.
                    if (entry.VorgangID == 0)
                        context.FilterfelderVorgänge.Add(entry);

                    WriteValues(entry);

                    context.SaveChanges();
                    return true;
                }
                catch (Exception exception)
                {
                    // Only an Abort answer ends the method with false. Retry and Ignore both run
                    // the loop again.
                    if (Msg.Show(
                            "Speicherfehler",
                            "Speichervorgang abgebrochen",
                            "Beim speichern des Merkmals ist ein Fehler aufgetreten.<br/>Sie können diesen Vorgang erneut versuchen, oder abbrechen. Bei einem Abbruch werden die von Ihnen eingetragenen Daten nicht gespeichert.",
                            MsgButtons.AbortRetryIgnore,
                            MsgIcons.Stop,
                            MsgResult.Retry,
                            exception
                        ) == MsgResult.Abort)
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// The query is read without tracking and includes Filterfeld, so each record's Bezeichnung
        /// source is present. The array is materialized before the context is disposed. Select is
        /// lazy, so each enumeration creates new view model instances.
        /// </summary>
        public static async Task<IEnumerable<FilterFieldProcessViewModel>> GetEnumerableAsync(int vorgangId)
        {
            await using var db = ConnectionManager.NewDataContext();
            // Materializing with ToArrayAsync lets the result be used after the context is
            // disposed.
            var data = await db.FilterfelderVorgänge.AsNoTracking().Where(x => x.VorgangID == vorgangId).Include(x => x.Filterfeld).ToArrayAsync();

            return data.Select(x => new FilterFieldProcessViewModel(x));
        }

        /// <summary>
        /// A null collection gives an empty sequence. Filterfeld must already be loaded on each
        /// item, otherwise the marker label appears.
        /// </summary>
        public static IEnumerable<FilterFieldProcessViewModel> GetEnumerable(Vorgänge vorgang)
        {
            var processFields = vorgang.FilterfelderVorgänge ?? [];
            return processFields.Select(x => new FilterFieldProcessViewModel(x));
        }
        #endregion
    }
}
