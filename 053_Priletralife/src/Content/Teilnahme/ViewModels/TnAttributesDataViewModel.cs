/*
 * Loads and saves the FilterfelderTn entries of one Teilnahmeverlauf through a single data
 * context. LoadDataAsync creates that context and fills Items from the entity's included entries.
 * ChangedItems and SaveData read and write through the same context, so LoadDataAsync must run
 * before either of them. SaveData keeps retrying until the save succeeds or the user chooses
 * Ignore or Abort.
 */
using DevExpress.Xpf.Grid;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Helpers;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Hooks;
using Priletra.life.Printing;
using Priletra.life.Printing.FormatResults;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Printing.PrintModels.Places;
using Priletra.life.Printing.PrintModels.Tokens;
using Priletra.life.Printing.Services;
using Priletra.life.Supports.Documents.ViewModels;
using Priletra.life.Supports.Tasks.ViewModels;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Priletra.life.Enumerations;
using Microsoft.EntityFrameworkCore;
using Priletra.ai.Models;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    public class TnAttributesDataViewModel : AttributesDataViewModelBase<FilterfelderTn>
    {
        QlDataContext db;

        /// <summary>
        /// Changes are taken from the context's change tracker, so any entry whose state is not
        /// Unchanged counts. With no Items, an empty list is returned.
        /// </summary>
        internal override IEnumerable<FilterfelderTn> ChangedItems => Items?.Where(x => db.Entry(x).State != EntityState.Unchanged).ToList() ?? new List<FilterfelderTn>();
        public override Type EntityType => typeof(Teilnahmeverlauf);

        /// <summary>
        /// Depends only on whether Listings has a filter field marked as a person filter, not on
        /// Items.
        /// </summary>
        public override System.Windows.Visibility HasNoItemsVisibility =>
            (!Listings.Filterfelder.Any(x => x.IstPersonenfilter)).ToVisibility();

        internal override async Task LoadDataAsync(int Id, int? SubId = null)
        {
            db = ConnectionManager.NewDataContext();

            // The Include loads the entries into this context so that edits to them are tracked
            // and written by SaveData.
            var item = await db.Teilnahmeverlauf.Include(nameof(Teilnahmeverlauf.FilterfelderTnEintraege)).SingleOrDefaultAsync(x => x.ID == Id);

            Items = item.FilterfelderTnEintraege;
        }

        internal override bool SaveData(int Id, int? SubId = null)
        {
            // Each failed save shows a dialog. Ignore returns true with the changes still pending,
            // Abort returns false, and Retry or any other result runs SaveChanges again.
            while (true)
            {
                try
                {
                    db.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    MsgResult res = Msg.Show(Resources.Strings.SaveErrorMessageDialogTilte, Resources.Strings.SaveErrorMessageTitle,
                    Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnor, MsgIcons.Stop, MsgResult.Abort, ex);
                    switch (res)
                    {
                        case MsgResult.Ignore: return true;
                        case MsgResult.Abort: return false;
                    }
                }
            }
        }
    }
}
