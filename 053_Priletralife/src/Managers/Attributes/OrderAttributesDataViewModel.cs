/*
 * Loads and saves the attribute rows of one order. Unlike the contact and contract versions, the
 * load includes every filter field of the order, with no filtering by deletion or client. Saving
 * also marks a course-report page for reload whenever the context has pending changes.
 */
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Managers.Attributes;

public class OrderAttributesDataViewModel : AttributesDataViewModelBase<FilterfelderAufträge>
{
    private QlDataContext db;

    /// <summary>
    /// This is null when nothing is loaded; otherwise it holds the rows the context tracks in any
    /// state other than Unchanged.
    /// </summary>
    internal override IEnumerable<FilterfelderAufträge> ChangedItems => Items?.Where(x => db.Entry<FilterfelderAufträge>(x).State != EntityState.Unchanged);

    public override Type EntityType => typeof(Auftraege);

    /// <summary>
    /// This reflects whether no field in the global list is flagged as an order filter, and ignores
    /// the loaded rows.
    /// </summary>
    public override Visibility HasNoItemsVisibility => (!Listings.Filterfelder.Any(x => x.IstAuftragsfilter)).ToVisibility();

    internal override async Task LoadDataAsync(Int32 Id, Int32? SubId = null)
    {
        db = ConnectionManager.NewDataContext();
        // The include is named by string, and SingleAsync throws when no order or more than one
        // order has this ID.
        var order = await db.Auftraege.Include("Filterfelder").Where(x => x.ID == Id).SingleAsync();
        Items = order.Filterfelder;
    }

    internal override Boolean SaveData(Int32 Id, Int32? SubId = null)
    {
        while (true)
        {
            try
            {
                // The reload mark for KursmeldungenPage is set before SaveChanges. It therefore
                // stays set even if the save fails and the user cancels, and a retry sets it
                // again.
                if (db.HasChanges())
                {
                    BasePage.MustReload<KursmeldungenPage>();
                }

                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                var result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Cancel, ex);

                switch (result)
                {
                    // Ignore returns true without a successful save, and the pending changes
                    // remain tracked in the context.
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
