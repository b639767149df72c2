/*
 * Loads and saves the attribute rows attached to one contact record. LoadDataAsync opens a fresh
 * data context, fetches the contact with only its applicable filter fields, and exposes them as
 * Items. That same context then tracks the edits, so ChangedItems and SaveData depend on
 * LoadDataAsync having run first.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Managers.Attributes;

public class ContactAttributesDataViewModel : AttributesDataViewModelBase<FilterfelderKontakte>
{
    /// <summary>
    /// The context is replaced on every load and is the change tracker that ChangedItems and
    /// SaveData read from.
    /// </summary>
    private QlDataContext db;

    public override Type EntityType => typeof(Kontakte);

    internal override IEnumerable<FilterfelderKontakte> ChangedItems => Items?.Where(x => db.Entry<FilterfelderKontakte>(x).State != EntityState.Unchanged);

    /// <summary>
    /// This value comes from the global filter field list, not from the loaded Items: it reflects
    /// whether no field flagged as a contact filter exists at all.
    /// </summary>
    public override Visibility HasNoItemsVisibility => (!Listings.Filterfelder.Any(x => x.IstKontaktefilter)).ToVisibility();

    internal override async Task LoadDataAsync(Int32 id, Int32? SubId = null)
    {
        db = ConnectionManager.NewDataContext();

        var identClientId = IdentityManager.ClientId;

        // The filtered include keeps only fields that are not deleted, are flagged for contacts,
        // and belong either to no client or to the current client.
        var kontakt = await db.Kontakte
            .Include(x => x.Filterfelder.Where(ff => !ff.Filterfeld.TechDaten.Geloescht && ff.Filterfeld.IstKontaktefilter && (ff.Filterfeld.MandantID == null || ff.Filterfeld.MandantID.Value == identClientId)))
            .SingleOrDefaultAsync(x => x.ID == id);

        Items = kontakt.Filterfelder;
    }

    internal override Boolean SaveData(Int32 Id, Int32? SubId = null)
    {
        // The loop runs until SaveChanges succeeds or the user picks Ignore or Cancel. Any other
        // dialog result, such as Retry, calls SaveChanges again with the same pending changes.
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
                    // Ignore reports success without anything being stored, and the context keeps
                    // its pending changes.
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
