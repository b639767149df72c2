/*
 * Keeps the list of Account objects in step with one XML string stored in
 * App.ClientDbSettings.KursNetAccounts. The constructor loads at once, because LoadDataRequested
 * always returns true. LoadData deserializes the string as an Account array into Items. SaveData
 * serializes all of Items back into the same setting, overwriting it.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.life.Kursnet
{
    public class AccountManager
        : Raldero.Components.BaseClasses.ListDataItemsViewModel<Account>
    {
        #region Konstruktor

        public AccountManager()
        {
            if (LoadDataRequested(null))
                LoadData(null);
        }

        public override void LoadData(
            Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            // A null or empty setting leaves Items exactly as it was; the list is cleared only
            // when there is XML to replace it.
            if (!string.IsNullOrEmpty(App.ClientDbSettings.KursNetAccounts))
            {
                Items.Clear();

                string accounts = App.ClientDbSettings.KursNetAccounts;

                // Loading and saving both use typeof(Account[]), so the stored XML has the array
                // as its root; the two must keep matching or saved strings can no longer be read
                // back.
                var serializer = new XmlSerializer(typeof(Account[]));
                foreach (Account account in (Account[])serializer.Deserialize(new StringReader(accounts)))
                    Items.Add(account);
            }
        }

        public override bool LoadDataRequested(
            Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            return true;
        }

        #endregion

        #region Datenspeicherung

        /// <summary>
        /// An empty list is never offered for saving, so the setting keeps its last non-empty
        /// content.
        /// </summary>
        public override bool SaveDataRequested(
            Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            //true, wenn die Datenspeicherung ausgelöst werden kann
            return Items.Count > 0;
        }

        public override bool SaveData(
            Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            var serializer = new XmlSerializer(typeof(Account[]));
            System.Text.StringBuilder sb = new();
            serializer.Serialize(new StringWriter(sb), Items.ToArray());

            App.ClientDbSettings.KursNetAccounts = sb.ToString();

            return true;
        }

        #endregion
    }
}
