/*
 * Hosts the billing-profile editor and keeps one standard profile per resource type in an online
 * document library. Three dependency properties pass their values into the view model taken from
 * the XAML resource "ViewModel", so bindings on the control drive the editor. The public load and
 * save methods mark the caller's view model busy and run the library work on a thread-pool task.
 * They then clear busy and offer a retry dialog; the private workers return any exception instead
 * of throwing. Loading and saving share _LastMetaID, so a file version that was already read or
 * just written is not read again.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure.Xml;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life;

/// <summary>
/// Interaction logic for BillingProfilControl.xaml
/// </summary>
  public partial class BillingProfilControl : UserControl
  {
        /// <summary>
        /// Null by default. The change callback copies each new value into viewModel; no callback
        /// runs for the default, so viewModel keeps its own value until one is set here.
        /// </summary>
        public static readonly DependencyProperty WirtschaftsjahrIDProperty = DependencyProperty.Register("WirtschaftsjahrID", typeof(int?), typeof(BillingProfilControl), new FrameworkPropertyMetadata(null, WirtschaftsIDChanged));
        public static readonly DependencyProperty SteuerartenProperty = DependencyProperty.Register("Steuerarten", typeof(IEnumerable<Steuerarten>), typeof(BillingProfilControl), new FrameworkPropertyMetadata(null, SteuerartenChanged));
        /// <summary>
        /// The default collection is never handed to viewModel, because a default raises no change
        /// callback. viewModel keeps the collection it made itself until a collection is explicitly
        /// assigned to this property.
        /// </summary>
        public static readonly DependencyProperty BillingProfilesProperty = DependencyProperty.Register("BillingProfiles", typeof(ObservableCollection<BillingProfilViewModel>), typeof(BillingProfilControl), new FrameworkPropertyMetadata(new ObservableCollection<BillingProfilViewModel>(), BillingProfilesChanged));
        /// <summary>
        /// Every property callback and both workers write through this field. It is set right after
        /// InitializeComponent, so it is null while that call runs.
        /// </summary>
        public BillingProfilControlViewModel viewModel;
        /// <summary>
        /// The library that holds the stored profiles. The load and save workers both resolve the
        /// same directory path under its root.
        /// </summary>
        private readonly OnlineDokumentenBibliothek BillingLibary = new("ResBilling", MainModule.DbConnectionString, "[intern] AbrechnungsProfile_(AbrechnungsProfile)", InterneBibliotheksarten.ProfileSystem);
        /// <summary>
        /// The metadata ID of the standard profile last read or written here.
        /// BillingProfilesChanged resets it to 0 when a new collection is bound, so the next load
        /// reads the file into that collection even if the stored version is unchanged.
        /// </summary>
        private int _LastMetaID = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="BillingProfilControl" /> class.
        /// </summary>
        public BillingProfilControl()
        {
            this.InitializeComponent();
            // This lookup must follow InitializeComponent, which builds the resources it reads.
            // FindResource throws if the key is missing.
            this.viewModel = (BillingProfilControlViewModel)this.FindResource("ViewModel");
        }

        /// <summary>
        /// Wirtschafts ID changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The event arguments.</param>
        private static void WirtschaftsIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((BillingProfilControl)d).viewModel.WirtschaftsjahrID = (int?)e.NewValue;

        /// <summary>
        /// Gets or sets the ID of the Wirtschaftsjahr.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public int? WirtschaftsjahrID
        {
            get => (int?)GetValue(WirtschaftsjahrIDProperty);
            set => SetValue(WirtschaftsjahrIDProperty, value);
        }

        /// <summary>
        /// Steuerarten the changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The event arguments.</param>
        private static void SteuerartenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((BillingProfilControl)d).viewModel.Steuerarten = (IEnumerable<Steuerarten>)e.NewValue;

        /// <summary>
        /// Gets or sets the tax types.
        /// </summary>
        /// <value>
        /// The tax types.
        /// </value>
        public IEnumerable<Steuerarten> Steuerarten
        {
            get => (IEnumerable<Steuerarten>)GetValue(SteuerartenProperty);
            set => SetValue(SteuerartenProperty, value);
        }

        /// <summary>
        /// Billing profiles the changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The event arguments.</param>
        private static void BillingProfilesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BillingProfilControl)d).viewModel.BillingProfiles = (ObservableCollection<BillingProfilViewModel>)e.NewValue;
            ((BillingProfilControl)d)._LastMetaID = 0;
        }

        /// <summary>
        /// Gets or sets the billing profiles.
        /// </summary>
        /// <value>
        /// The billing profiles.
        /// </value>
        public ObservableCollection<BillingProfilViewModel> BillingProfiles
        {
            get => (ObservableCollection<BillingProfilViewModel>)GetValue(BillingProfilesProperty);
            set => SetValue(BillingProfilesProperty, value);
        }

        /// <summary>
        /// Extracts the billing profiles of the resources asynchronous.
        /// </summary>
        /// <param name="ViewModel">The view model.</param>
        /// <param name="ResourcenartID">The resourcenart id.</param>
        /// <param name="ResourcenartName">Name of the resourcenart.</param>
        /// <returns>A boolean.</returns>
        public async Task<bool> LoadProfilAsync(ViewModelBase ViewModel, int ResourcenartID, string ResourcenartName)
        {
            // Dispatcher.Invoke blocks until the UI thread has run the delegate. Busy is therefore
            // shown before the load starts, even when this method is called off the UI thread.
            this.Dispatcher.Invoke(() =>
            {
                ViewModel.SetBusy("Berechnungsprofil wird abgerufen...");
            });
            // The worker catches every exception and returns it, or null on success. A failure
            // therefore reaches the dialog below instead of faulting this task.
            Exception ex = await this.LoadProfilAsync(ResourcenartID, ResourcenartName);
            bool retry = false;
            this.Dispatcher.Invoke(() =>
            {
                ViewModel.ClearBusy();
                // retry is written inside the synchronous Invoke and read after it returns, so its
                // value is final at the check below. When ex is null, the && short-circuits and no
                // dialog appears.
                retry = ex != null && Msg.Show("Berechnungsprofil", "Fehler beim Laden", "Das Berechnungsprofil konnten nicht geladen werden. Genauere Informationen über die Ursache entnehmen Sie den Details.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler, MsgResult.Abbrechen, ex) == MsgResult.Wiederholen;
            });
            if (retry)
            {
                // Each retry recurses and sets busy again, so the result is that of the last
                // attempt. Example: fail, retry, succeed returns true.
                return await this.LoadProfilAsync(ViewModel, ResourcenartID, ResourcenartName);
            }
            // False only when an error occurred and the user chose Abbrechen.
            return ex == null;
        }

        /// <summary>
        /// Extracts the standard profile.
        /// </summary>
        /// <param name="ResourcenartID">The resourcenart id.</param>
        /// <returns>A Task.</returns>
        private async Task<Exception> LoadProfilAsync(int ResourcenartID, string ResourcenartName)
        {
            // Library access runs on a thread-pool thread. Every change to the bound collection
            // goes back through the dispatcher.
            return await Task.Run<Exception>(() =>
            {
                try
                {
                    // The path is root, then directory 1 (Ressourcenarten), then the directory
                    // keyed by ResourcenartID. SaveProfilAsync writes to the same path, so IDs and
                    // names must stay in step in both workers.
                    TreeNode Ressourcenarten = this.BillingLibary.DirectoryRootTreeNode.GetOrCreateChildDirectory(1, $"[intern] AbrechnungsProfile_{1}(Ressourcenarten)");
                    if (Ressourcenarten != null)
                    {
                        TreeNode Ressourcenart = Ressourcenarten.GetOrCreateChildDirectory(ResourcenartID, $"[intern] AbrechnungsProfile_{ResourcenartID}({ResourcenartName})");
                        if (Ressourcenart != null)
                        {
                            // Each resource-type directory is searched for Standardprofil.qpp, the
                            // name SaveProfilAsync writes.
                            DirectoryEntryFile FStandardProfil = Ressourcenart.GetFile("Standardprofil.qpp", 0);
                            if (FStandardProfil != null)
                            {
                                ((OnlineDirectoryEntryFile)FStandardProfil).Update(false);
                                // The entry is updated first, then its LastMeta ID is compared. An
                                // unchanged ID skips deserialization and leaves the current list
                                // as it is, for example right after SaveProfilAsync stored the ID
                                // it wrote.
                                if (((OnlineDirectoryEntryFile)FStandardProfil).LastMeta.ID != this._LastMetaID)
                                {
                                    using (MemoryStream Ms = FStandardProfil.ToStream(false, true, true))
                                    {
                                        this._LastMetaID = ((OnlineDirectoryEntryFile)FStandardProfil).LastMeta.ID;
                                        XmlSerializer Ser = ManagedXmlSerializer.Create(typeof(BillingProfilViewModel[]));
                                        StreamReader Sr = new(Ms);
                                        BillingProfilViewModel[] Profiles = (BillingProfilViewModel[])Ser.Deserialize(Sr);
                                        // An empty stored array is treated like a missing file:
                                        // nothing is replaced, and control falls through to the
                                        // fallback below.
                                        if (Profiles.Any())
                                        {
                                            this.Dispatcher.Invoke(() =>
                                            {
                                                // Clearing and refilling on the UI thread keeps the
                                                // same collection instance. The view model's
                                                // CollectionChanged handler then gives each added
                                                // row a parent if it has none.
                                                this.viewModel.BillingProfiles.Clear();
                                                foreach (BillingProfilViewModel item in Profiles)
                                                {
                                                    this.viewModel.BillingProfiles.Add(item);
                                                }
                                            });
                                            return null;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // This fallback covers a missing directory or file, an unchanged version and
                    // an empty stored array. The current list is kept, but if it has no rows, one
                    // new BillingProfilViewModel is added so the editor is never empty.
                    this.Dispatcher.Invoke(() =>
                    {
                        if (!this.viewModel.BillingProfiles.Any())
                        {
                            this.viewModel.BillingProfiles.Add(new BillingProfilViewModel(this.viewModel));
                        }
                    });
                    return null;
                }
                catch (Exception ex)
                {
                    // The exception is returned rather than thrown; the public overload turns it
                    // into the retry dialog.
                    return ex;
                }
            });
        }

        /// <summary>
        /// Saves the billing profiles of the resources asynchronous.
        /// </summary>
        /// <param name="ViewModel">The view model.</param>
        /// <param name="ResourcenartID">The resourcenart id.</param>
        /// <param name="ResourcenartName">Name of the resourcenart.</param>
        /// <returns>A boolean.</returns>
        public async Task<bool> SaveProfilAsync(ViewModelBase ViewModel, int ResourcenartID, string ResourcenartName)
        {
            this.Dispatcher.Invoke(() =>
            {
                ViewModel.SetBusy("Speichere Profil");
            });
            Exception ex = await this.SaveProfilAsync(ResourcenartID, ResourcenartName);
            bool retry = false;
            this.Dispatcher.Invoke(() =>
            {
                ViewModel.ClearBusy();
                // This is the same retry dialog as for loading. Choosing Abbrechen keeps ex, so
                // the method returns false.
                retry = ex != null && Msg.Show("Preisprofil speichern", "Fehler beim Speichern", "Das Profil konnten nicht gespeichert werden. Genauere Informationen über die Ursache entnehmen Sie den Details.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler, MsgResult.Abbrechen, ex) == MsgResult.Wiederholen;
            });
            if (retry)
            {
                return await this.SaveProfilAsync(ViewModel, ResourcenartID, ResourcenartName);
            }
            return ex == null;
        }

        /// <summary>
        /// Saves the standard profile.
        /// </summary>
        /// <param name="ResourcenartID">The ResourcenartID.</param>
        /// <param name="ResourcenartName">Name of the resourcenart.</param>
        /// <returns>A boolean.</returns>
        private async Task<Exception> SaveProfilAsync(int ResourcenartID, string ResourcenartName)
        {
            return await Task.Run<Exception>(() =>
            {
                try
                {
                    // The profiles are serialized as one array into a string first, then written
                    // through a StreamWriter into Ms.
                    XmlSerializer Ser = ManagedXmlSerializer.Create(typeof(BillingProfilViewModel[]));
                    StringWriter Sw = new();
                    Ser.Serialize(Sw, this.viewModel.BillingProfiles.ToArray());
                    using (MemoryStream Ms = new())
                    {
                        StreamWriter Sr = new(Ms);
                        Sr.Write(Sw.ToString());
                        // Flush moves the buffered text into Ms, and Position 0 rewinds it.
                        // FillWithStream and CreateFile then read the whole document; without the
                        // rewind they would start at the end.
                        Sr.Flush();
                        Ms.Position = 0;
                        // This is the same directory path the loader reads, with the same IDs and
                        // names.
                        TreeNode Ressourcenarten = this.BillingLibary.DirectoryRootTreeNode.GetOrCreateChildDirectory(1, $"[intern] AbrechnungsProfile_{1}(Ressourcenarten)");
                        if (Ressourcenarten != null)
                        {
                            TreeNode Ressourcenart = Ressourcenarten.GetOrCreateChildDirectory(ResourcenartID, $"[intern] AbrechnungsProfile_{ResourcenartID}({ResourcenartName})");
                            if (Ressourcenart != null)
                            {
                                DirectoryEntryFile FStdProfil = Ressourcenart.GetFile("Standardprofil.qpp", 0);
                                // An existing Standardprofil.qpp is overwritten in place;
                                // otherwise it is created under the name the loader looks up.
                                if (FStdProfil != null)
                                {
                                    FStdProfil.FillWithStream(Ms);
                                }
                                else
                                {
                                    FStdProfil = Ressourcenart.CreateFile(Ms, "Standardprofil.qpp", 0);
                                }
                                // Storing the written version's ID makes the next LoadProfilAsync
                                // find it unchanged, so it keeps the in-memory list instead of
                                // rereading what was just saved.
                                this._LastMetaID = ((OnlineDirectoryEntryFile)FStdProfil).LastMeta.ID;
                            }
                        }
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    return ex;
                }
            });
        }
    }
