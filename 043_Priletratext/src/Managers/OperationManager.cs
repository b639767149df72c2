/*
 * Carries out the user's actions on text blocks and sessions: logging out or switching client by
 * swapping the main window for the login window, copying a block to the clipboard, delivering a
 * block into the last remembered foreign window, sending navigation links, and adding or removing
 * hotkeys. Delivery first asks a service, through a ServiceCom created on first use and then
 * shared with the link sender, to hand the text to the target window's process. Only when that
 * answer reports failure does it paste through the clipboard, saving the clipboard's contents
 * beforehand and restoring them afterwards. User data for links and hotkeys comes from the
 * identity client's current result.
 */
using DevExpress.XtraRichEdit;
using Grpc.Core;
using Raldero.connect.core.Clients;
using Raldero.connect.core.Clients.Extensions;
using Raldero.connect.core.Identity;
using Raldero.connect.QlIdClient.Desktop.Managers;
using Priletra.Service;
using Priletra.Service.Model;
using Priletra.text.common;
using Priletra.text.ExternalApi;
using Priletra.text.Models;
using Priletra.text.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Priletra.text.Managers
{
    public class OperationManager
    {
        /// <summary>
        /// Throws once _Instance is set, so after the first read of Instance no second manager can
        /// be built; a call made before that first read still succeeds.
        /// </summary>
        public OperationManager()
        {
            if (_Instance != null)
            {
                throw new InvalidOperationException("This class is singleton.");
            }
        }

        #region Core-Properties
        /// <summary>
        /// Singleton instance of type <see cref="OperationManager" />
        /// </summary>
        private static OperationManager _Instance;
        /// <summary>
        /// Created on the first read and then returned unchanged, since nothing resets _Instance.
        /// </summary>
        internal static OperationManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new OperationManager();
                }
                return _Instance;
            }
        }
        
        /// <summary>
        /// Built on first use by SendTextToWindow or SendLinkToPriletraLifeAsync and then kept, so
        /// later requests reuse the same connection object.
        /// </summary>
        ServiceCom ServiceCom;
        #endregion

        #region Properties
        public QlIdentityClient IdClient
        {
            get { return IdentityManager.Instance.IdClient; }
        }
        /// <summary>
        /// Read anew from IdClient.Result at each access; the link builders and AddHotkey take
        /// DbNo, DbId and ClientId from here.
        /// </summary>
        public QlUser User
        {
            get { return IdClient.Result.User; }
        }
        #endregion

        #region public Methods
        /// <summary>
        /// Acts only when LogoutAsync returns true; otherwise the session and windows stay as they
        /// are.
        /// </summary>
        internal async void Logout(bool AutoLogin)
        {
            var _logoutReturn = await IdClient.LogoutAsync();
            if (_logoutReturn)
            {
                IdentityManager.Instance.Logout();
                // The old window is captured before MainWindow is reassigned so it can still be
                // closed afterwards; with AutoLogin the login window becomes MainWindow first,
                // which matters because under ShutdownMode.OnMainWindowClose closing the current
                // main window ends the application.
                var oldmw = Application.Current.MainWindow;
                if (AutoLogin)
                {
                    IdentityManager.StartLogin(false, true);

                    Application.Current.MainWindow = IdentityManager.Instance.LoginWindow;
                }
                oldmw.Close();
            }
        }
        /// <summary>
        /// Same window swap as in Logout, but unconditional and with the first StartLogin argument
        /// set to true.
        /// </summary>
        internal void ChangeClient()
        {
            var oldmw = Application.Current.MainWindow;

            IdentityManager.StartLogin(true, true);
            Application.Current.MainWindow = IdentityManager.Instance.LoginWindow;
            oldmw.Close();
        }
        internal async void CopyItemToClipboard(TextbausteinViewModel SelectedTextbaustein)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The conversion runs on the thread pool; the clipboard calls after the await run back
            // on the calling context, and WPF clipboard access needs an STA thread such as the UI
            // thread.
            var _data = await PrepareClipboardDataAsync(SelectedTextbaustein);
            try
            {
                Clipboard.Clear();
                // Passing true keeps the data on the clipboard after this application exits.
                Clipboard.SetDataObject(_data, true);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Reset in finally so the wait cursor clears even when the clipboard call throws.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Loads the block's HTML into a RichEditDocumentServer and offers three formats: plain
        /// text and RTF converted by that server, and the HTML unchanged.
        /// </summary>
        private Task<DataObject> PrepareClipboardDataAsync(TextbausteinViewModel SelectedTextbaustein)
        {
            return Task.Run(() =>
            {
                var dataObject = new DataObject();
                DevExpress.XtraRichEdit.RichEditDocumentServer re = new RichEditDocumentServer();
                re.HtmlText = SelectedTextbaustein.TextFormated;
                dataObject.SetData(DataFormats.UnicodeText, re.Text);
                dataObject.SetData(DataFormats.Html, SelectedTextbaustein.TextFormated);
                dataObject.SetData(DataFormats.Rtf, re.RtfText);
                return dataObject;
            });
        }

        internal async void SendTextToWindow(TextbausteinViewModel Item)
        {
            // A zero handle means no target window has been remembered, so nothing is sent.
            if (Application.lastHandle == IntPtr.Zero)
            {
                return;
            }
            // lastHandle is read once here, so a change to it during the awaits below does not
            // redirect this delivery.
            var activeWindowAndText = new Tuple<IntPtr, TextbausteinViewModel>(Application.lastHandle, Item);

            try
            {
                uint dwProcessId = 0;
                // Fills dwProcessId with the process that owns the target window; the service
                // addresses the text by that id.
                WinApi.GetWindowThreadProcessId(activeWindowAndText.Item1, ref dwProcessId);
                if (this.ServiceCom == null)
                {
                    this.ServiceCom = new ServiceCom();
                }
                var _request = TextTransferRequest(IdentityManager.Instance.GetOrigin(), activeWindowAndText.Item2.Text, activeWindowAndText.Item2.TextFormated, (int)dwProcessId);
                var _response = await this.ServiceCom.Client.RequestCommandAsync(_request);

                //Versuch die Zwischenablage zu füllen und WIndow aktiv zu schalten und einzufügen, und dann zu versuchen die Zwischenablage wieder herzustellen
                if (!_response.Success)
                {
                    // Snapshot of every readable clipboard format, kept so the user's clipboard
                    // can be put back after the paste.
                    Dictionary<string, object> _dataobjectcurrent = new Dictionary<string, object>();
                    var _originaldataobject = Clipboard.GetDataObject();
                    // GetFormats(false) lists only the formats stored natively, not those the
                    // clipboard could convert to.
                    string[] _formats = _originaldataobject.GetFormats(false);
                    foreach (string _format in _formats)
                    {
                        try
                        {
                            // A format whose data cannot be read is skipped and is therefore not
                            // restored later.
                            _dataobjectcurrent.Add(_format, _originaldataobject.GetData(Convert.ToString(_format), false));
                        }
                        catch
                        { }
                    }
                    DataObject newdataobject = new DataObject();

                    // With no formatted text the new data object stays empty.
                    if (activeWindowAndText.Item2.TextFormated != null)
                    {

                        DevExpress.XtraRichEdit.RichEditDocumentServer re = new RichEditDocumentServer();
                        re.HtmlText = Convert.ToString(activeWindowAndText.Item2.TextFormated);

                        newdataobject.SetData(DataFormats.UnicodeText, re.Text);
                        newdataobject.SetData(DataFormats.Rtf, re.RtfText);
                    }

                    int _retry =1;
                    bool _success = true;
                    // Up to five attempts with waits of 25, 50, 75, 100 and 125 ms after failures;
                    // success is judged by reading the plain text back and comparing it with what
                    // was set, because SetDataObject can throw while another process holds the
                    // clipboard open.
                    do
                    {
                        _success = true;
                        try
                        {
                            Clipboard.SetDataObject(newdataobject, true);
                        }
                        catch (Exception)
                        {
                            _success = false;
                            Thread.Sleep(25 * _retry);
                        }
                        _success = Convert.ToBoolean(Clipboard.GetData(DataFormats.UnicodeText).Equals(newdataobject.GetData(DataFormats.UnicodeText)));
                        _retry++;
                    } while (!_success && _retry <= 5);
                    // _retry exceeds 5 once the fifth pass has run, and the method then stops
                    // before touching the target window.
                    if (_retry>5)
                    {
                        return;
                    }


                    _retry = 0;
                    // SetForegroundWindow is called once, then polled: the loop sleeps 25, 50, 75,
                    // 100, 125 and 150 ms, about 525 ms in all, and returns without pasting if the
                    // window still is not in front.
                    WinApi.SetForegroundWindow(activeWindowAndText.Item1);
                    while (WinApi.GetForegroundWindow() != activeWindowAndText.Item1)
                    {
                        if (_retry > 5)
                        {
                            return;
                        }
                        _retry++;
                        Thread.Sleep(25 * _retry);
                    }
                    WinApi.SendCtrlVtoActiveWindow();
                    // Gives the target window time to read the clipboard before its earlier
                    // contents are written back.
                    System.Threading.Thread.Sleep(100);
                    var _newdataobject = new DataObject();
                    // Rebuilds the saved clipboard in the original format order; formats with a
                    // null or missing value are left out.
                    foreach (string _format in _formats)
                    {
                        object? _value = null;
                        _dataobjectcurrent.TryGetValue(_format, out _value);
                        if (_value != null)
                        {
                            _newdataobject.SetData(Convert.ToString(_format), _value, false);
                        }
                    }
                    // Same five-attempt retry as above, without the read-back check.
                    _retry = 1;
                    do
                    {
                        _success = true;
                        try
                        {
                            Clipboard.SetDataObject(_newdataobject, true);
                        }
                        catch (Exception)
                        {
                            _success = false;
                            Thread.Sleep(25 * _retry);
                        }
                        _retry++;
                    } while (!_success && _retry <= 5);
                    if (_retry > 5)
                    {
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The text transfer to the window's process: 032 relays it to the client running in that process
        /// (Priletra.life, which reads the keys Text and TextFormatted) and answers unsuccessful when none does.
        /// </summary>
        internal static CommandRequest TextTransferRequest(RequestOrigin Origin, string Text, string TextFormatted, int ProcessId)
        {
            var _Parameter = new
            {
                Text = Text,
                TextFormatted = TextFormatted
            };
            // Example: Text "Hi" and TextFormatted "<b>Hi</b>" serialize to
            // {"Text":"Hi","TextFormatted":"<b>Hi</b>"}; a null string becomes JSON null.
            string _Jsonstr = System.Text.Json.JsonSerializer.Serialize(_Parameter);
            return new Priletra.Service.Model.CommandRequest()
            {
                Origin = Origin,
                Receiver = new Receiver()
                {
                    Type = ReceiverTypes.ProcessId,
                    ProcessId = ProcessId,
                },
                Command = new Command()
                {
                    Id = Commands.TextTransfer,
                    CommandParameter = _Jsonstr
                }
            };
        }

        internal void SendEditRequest(DevExpress.Mvvm.ViewModelBase Item, int CategoryID)
        {
            // The path carries the user's DbNo and ClientId; for DbNo 7, ClientId 3, block ID 42
            // and category 5 the query appended below is
            // ?param1t=Textbaustein&param2i=42&param3i=5.
            var _link = $"priletra://{User.DbNo}.priletra.life/Textbausteine/m{User.ClientId}";

            if (Item is TextbausteinViewModel)
            {
                SendLinkToPriletraLifeAsync($"{_link}?param1t=Textbaustein&param2i={((TextbausteinViewModel)Item).ID}&param3i={CategoryID}");
            }
            else if (Item is TextbausteinCategoryViewModel)
            {
                // A category link carries only its own ID; any other view model type sends no link
                // at all.
                SendLinkToPriletraLifeAsync($"{_link}?param1t=Kategorie&param2i={((TextbausteinCategoryViewModel)Item).ID}");
            }
        }

        /// <summary>
        /// Fire-and-forget: callers do not await the task, the response is not read, and any
        /// exception is swallowed inside, so a failed send leaves no trace.
        /// </summary>
        private Task SendLinkToPriletraLifeAsync(string Url)
        {
            return Task.Run(async () =>
            {
                try
                {
                    //Senden an priletra.life ob die Datenbank geöffnet ist
                    if (this.ServiceCom == null)
                    {
                        this.ServiceCom = new ServiceCom();
                    }
                    var _request = new Priletra.Service.Model.CommandRequest()
                    {
                        Origin = IdentityManager.Instance.GetOrigin(),
                        Receiver = new Receiver()
                        {
                            Type = ReceiverTypes.PriletraLife,
                        },
                        Command = new Command()
                        {
                            Id = Commands.Navigate,
                            CommandParameter = Url
                        }
                    };
                    var _response = await this.ServiceCom.Client.RequestCommandAsync(_request);
                }
                catch (Exception)
                {
                    //nichts machen wenn das Senden nicht funktioniert.
                }
            });
        }

        internal void AddHotkey(HotkeyEditViewModel EditItem, TextbausteinViewModel Item)
        {
            // Ties the hotkey to the current database and client as well as to the block's ID.
            var _newItem = new TextBausteinHotKeyModel()
            {
                DbID = User.DbId,
                MandantID = User.ClientId,
                TextBausteinID = Item.ID,
                HotKey = EditItem.Hotkey
            };
            HotKeyListeViewModel.Instance.AddItem(_newItem);
        }
        internal void DeleteHotkey(TextbausteinViewModel Item)
        {
            // Removal goes through the list's command keyed by the block ID, not by the hotkey.
            HotKeyListeViewModel.Instance.DeleteHotKey.Execute(Item.ID);
        }

        internal async void LoadAndSendTextToWindow(int TextbausteinID)
        {
            var _client = IdClient.CreateDataClient();
            // Blocks whose TechDaten mark them as deleted are excluded from the lookup.
            var _textbaustein = await _client.Textbausteine.Where(x => (x.ID == TextbausteinID) && x.TechDaten.Geloescht == false).SingleAsync();
            // The view model is built only for this delivery, with null as its second argument.
            SendTextToWindow(new TextbausteinViewModel(_textbaustein, null));
        }

        internal void OpenTextbausteinverwaltung()
        {
            // Unlike SendEditRequest, this link targets the app host and puts DbNo in the path as
            // b{DbNo}.
            var _link = $"priletra://app.priletra.life/Textbausteine/b{User.DbNo}/m{User.ClientId}";
            SendLinkToPriletraLifeAsync(_link);
        }

        internal bool ItemHasHotkey(TextbausteinViewModel Item)
        {
            return HotKeyListeViewModel.Instance.Contains(Item);
        }
        #endregion
    }
}
