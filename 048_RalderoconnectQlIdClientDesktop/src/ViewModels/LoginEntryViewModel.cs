using Raldero.Components.BaseClasses;
using Priletra.Service.Model;

namespace Raldero.connect.QlIdClient.Desktop.ViewModels
{
    //This class represents one login entry.
    public class LoginEntryViewModel : SingleDataItemViewModel<TokenInfo>
    {
        public LoginEntryViewModel()
        {

        }

        /// <summary>
        /// ReadValues fills every displayed field from the entry; WriteValues writes nothing back.
        /// </summary>
        public LoginEntryViewModel(TokenInfo DbEntry) : this()
        {
            this.OriginalItem = DbEntry;
            ReadValues(OriginalItem);
        }

        //Gets or sets the username returned by the login credentials.
        public string Username
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        //Gets or sets the source returned by the login credentials.
        public string Source
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        //Gets or sets the dbName returned by the login credentials.
        public string DbName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        //Gets or sets the clientName returned by the login credentials.
        public string Clientname
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        //Gets or sets the refresh token returned by the login credentials.
        public string Token
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public TokenInfo TokenInfo
        {
            get => GetValue<TokenInfo>();
            set => SetValue(value);
        }


        public override void ReadValues(TokenInfo Item)
        {
            Username = Item.Name;
            // The client name comes from AdditionalInfo.
            Clientname = Item.AdditionalInfo;
            Token = Item.Token;
            // Entries without an origin show a fixed fallback label.
            Source = Item.Origin?.Name ?? "Unbekannte Herkunft";
            TokenInfo = Item;
        }

        public override void WriteValues(TokenInfo Item)
        {
            //Not needed here
        }
    }
}
