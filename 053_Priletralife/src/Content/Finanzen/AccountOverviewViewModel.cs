/*
 * Overview list of accounts whose items are AccountEntryViewModel records, hooked into the
 * ListDataItemsViewModel load and save message handling through four overrides.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.TypedViewClasses;
using Microsoft.OData.Client;
using System.Windows.Controls;
using Raldero.Infrastructure.Controls.General;
using Microsoft.EntityFrameworkCore;
using DevExpress.Data.Browsing;

namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Die Übersicht der Konten
    /// </summary>
    public class AccountOverviewViewModel : ListDataItemsViewModel<AccountEntryViewModel>
    {
        public override void LoadData(LoadEventMessage data)
        {
            return;
        }

        /// <summary>
        /// Returns true for every load message, whatever it contains; SaveDataRequested does the
        /// same for save messages.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }
    }

}
