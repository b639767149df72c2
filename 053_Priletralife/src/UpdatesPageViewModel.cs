/*
 * Keeps a list of update entries and tracks which one is selected. From these it derives three
 * lists on each read: the distinct product names, the products still available as requirements,
 * and the earlier versions of the selected product. Replacing or changing the collection, or
 * changing the selection, raises change notifications for these derived lists. The selected update
 * also fixes the remote folder path that the upload code uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Cryptography;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.ObjectModel;

namespace Priletra.life
{
    public partial class UpdatesPageViewModel : ViewModelBase
    {
        private const string ServerUri = "ftp://files.example";
        private const string DownloadBaseUrl = "https://downloads.example";
        internal const string LocalInstallationsbuildUri = @"\\buildserver.example\Company\!Release-Setups";
        private const string FtpUser = "<FTP_USER>";
        private const string FtpSec = "<FTP_PASSWORD>";

        public UpdatesPageViewModel()
        {
            SelectedItems = new List<UpdateViewModel>();
            _Updates = new ObservableCollection<UpdateViewModel>();
        }

        private ObservableCollection<UpdateViewModel> __Updates;
        /// <summary>
        /// The setter unhooks the handler from the old collection before hooking the new one, so a
        /// replaced collection stops raising notifications here. The synchronized accessors lock on
        /// the instance.
        /// </summary>
        private ObservableCollection<UpdateViewModel> _Updates
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get => __Updates;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (__Updates != null)
                {
                    __Updates.CollectionChanged -= UpdatesChanged;
                }
                __Updates = value;
                if (__Updates != null)
                {
                    __Updates.CollectionChanged += UpdatesChanged;
                }
            }
        }

        public ObservableCollection<UpdateViewModel> Updates => _Updates;

        /// <summary>
        /// The derived lists are computed again from Updates on every read, so any change to the
        /// collection must re-announce all three.
        /// </summary>
        private void UpdatesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Changed("Produkte");
            Changed("OtherProdukte");
            Changed("ProduktUpdates");
        }

        public string Produkt
        {
            get => SelectedUpdate?.Produkt;
            // With no update selected, the assigned value is dropped and no notification is
            // raised.
            set
            {
                if (SelectedUpdate != null)
                {
                    SelectedUpdate.Produkt = value;
                    Changed("Produkt");
                    Changed("ProduktUpdates");
                }
            }
        }

        public IEnumerable<string> Produkte => Updates.Select(x => x.Produkt).Distinct().ToArray();

        /// <summary>
        /// For example, with products A, B and C where A is selected and already requires B, only C
        /// is returned. With no selection the result is empty.
        /// </summary>
        public IEnumerable<string> OtherProdukte => Updates.Select(x => x.Produkt).Where(x => x != Produkt && SelectedUpdate != null && !SelectedUpdate._Requirements.Any(y => y.Produkt == x)).Distinct().ToArray();

        public IEnumerable<UpdateViewModel> ProduktUpdates
        {
            get
            {
                // Products match ignoring case and the version must be strictly lower, newest
                // first. For example, with Foo 2.1 selected, entries foo 1.0, FOO 2.0 and Foo 2.1
                // yield 2.0 and then 1.0.
                if (SelectedUpdate != null)
                    return Updates.Where(x => x.Produkt.ToLower() == SelectedUpdate.Produkt?.ToLower() && x.Version < SelectedUpdate.Version).OrderByDescending(x => x.Version).ToArray();
                else
                    return Array.Empty<UpdateViewModel>();
            }
        }

        private UpdateViewModel _SelectedUpdate;
        public UpdateViewModel SelectedUpdate
        {
            get => _SelectedUpdate;
            set
            {
                _SelectedUpdate = value;
                Changed("SelectedUpdate");
                Changed("Produkt");
                // Called with null args only to refresh the derived lists, which depend on the
                // selection.
                UpdatesChanged(this, null);
            }
        }

        public List<UpdateViewModel> SelectedItems
        {
            get => GetValue<List<UpdateViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Uses Major, Minor and Revision but not Build, so Major 3, Minor 2, Revision 7 gives
        /// Foo/3.2.7/. Throws when nothing is selected. The trailing slash lets file names be
        /// appended directly.
        /// </summary>
        public string GetSelectedUpdatePath => $"{ServerUri}/{SelectedUpdate.Produkt}/{SelectedUpdate.Version.Major}.{SelectedUpdate.Version.Minor}.{SelectedUpdate.Version.Revision}/";
    }
}
