/*
 * Loads and saves the attribute rows attached to one contract version. LoadDataAsync creates a new
 * data context, loads the contract's Merkmale filtered to applicable fields, and assigns them to
 * Items. The context stays alive afterwards, so change detection and SaveData both work on the
 * entities it tracks from that load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Resources;

namespace Priletra.life.Managers.Attributes;

public class ContractAttributesDataViewModel : AttributesDataViewModelBase<FilterfelderVerträge>
{
    private QlDataContext db;

    public override Type EntityType => typeof(Verträge);

    /// <summary>
    /// This is null when no items are loaded; otherwise it yields each row whose tracked state is
    /// anything other than Unchanged, meaning added, modified or deleted.
    /// </summary>
    internal override IEnumerable<FilterfelderVerträge> ChangedItems => Items?.Where(x => db.Entry<FilterfelderVerträge>(x).State != EntityState.Unchanged);

    /// <summary>
    /// The result depends only on whether any field in Listings.Filterfelder is flagged as a
    /// contract filter, whatever the loaded rows are.
    /// </summary>
    public override Visibility HasNoItemsVisibility => (!Listings.Filterfelder.Any(x => x.IstVerträgefilter)).ToVisibility();

    internal override async Task LoadDataAsync(Int32 id, Int32? subId = null)
    {
        db = ConnectionManager.NewDataContext();

        var identClientId = IdentityManager.ClientId;

        // The lookup pairs id with VertragsNr and subId with Version, so the same contract number
        // with another version loads different rows. Fields are kept only when they are not
        // deleted, are flagged for contracts, and are unassigned or assigned to the current
        // client.
        var verträge = await db.Verträge.Include(x => x.Merkmale.Where(ff => !ff.Filterfeld.TechDaten.Geloescht && ff.Filterfeld.IstVerträgefilter && (ff.Filterfeld.MandantID == null || ff.Filterfeld.MandantID.Value == identClientId)))
            .SingleOrDefaultAsync(x => x.VertragsNr == id && x.Version == subId);

        Items = verträge.Merkmale;
    }

    internal override Boolean SaveData(Int32 Id, Int32? SubId = null)
    {
        // The error dialog defaults to Cancel. Retry loops back to SaveChanges, Ignore returns
        // true and Cancel returns false.
        while (true)
        {
            try
            {
                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                var result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Cancel, ex);

                switch (result)
                {
                    // Ignore returns true even though SaveChanges failed, so the caller treats the
                    // save as done.
                    case MsgResult.Ignore:
                        return true;
                    case MsgResult.Cancel:
                        return false;
                    default:
                        continue;
                }
            }
        }
    }
}
