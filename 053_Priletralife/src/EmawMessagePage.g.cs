using System;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Ink;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using DataObject = System.Windows.DataObject;

namespace Priletra.life
{
    public partial class EmawMessagePage : BasePage
    {
        public class DataClass : INotifyPropertyChanged
        {
            public QlDataContext db;

            private emawUi.IEmawData _data;

            private bool _Process = true;

            private bool _MaßnahmeAssistent = true;

            private bool _SaveVerlaufErfolg;

            private bool _SaveSozpädBet;

            private bool _SaveNotizen;

            public emawUi.IEmawData Data
            {
                get { return _data; }
                set
                {
                    _data = value;
                    Changed("Art");
                    Changed("Message");
                    Changed("IsMessage");
                    Changed("SubEntry");
                    Changed("HasBeurteilung");
                    Changed("HasVerlängerung");
                    Changed("HasFormular");
                    Changed("HasTn");
                    Changed("IsChangingStatus");
                    Changed("Bemerkung");
                }
            }

            public string Art
            {
                get { return Data != null ? emawUi.EmawData.ArtToText(Data.Ereignisart) : null; }
            }

            public string SubEntry
            {
                get
                {
                    if (Data == null || IsMessage)
                        return null;
                    string date = GetInnerDate();
                    return string.IsNullOrWhiteSpace(date) ? emawUi.EmawData.ArtToText(GetInnerArt()) : emawUi.EmawData.ArtToText(GetInnerArt()) + " vom " + date;
                }
            }

            public string Message
            {
                get { return Data != null ? Data.Message : null; }
            }

            public string Bemerkung
            {
                get { return Data != null ? Data.Bemerkung : null; }
            }

            public bool IsMessage
            {
                get { return Data != null && Data.Ereignisart == "Mitteilung"; }
            }

            private string GetInnerArt()
            {
                if (Data == null || Data.Ereignisart == "Mitteilung")
                    return string.Empty;
                var eninner = Data.EreignisObject.GetType().GetProperty("ereignis");
                if (eninner == null)
                    return string.Empty;

                var gbi = eninner.GetValue(Data.EreignisObject, null);
                if (gbi == null)
                    return String.Empty;

                eninner = gbi.GetType().GetProperty("art");
                if (eninner == null)
                    return String.Empty;

                gbi = eninner.GetValue(gbi, null);
                return gbi == null ? String.Empty : gbi.ToString();
            }

            private string GetInnerDate()
            {
                if (Data == null || Data.Ereignisart == "Mitteilung")
                    return null;
                var eninner = Data.EreignisObject.GetType().GetProperty("ereignis");
                if (eninner == null)
                    return null;

                var gbi = eninner.GetValue(Data.EreignisObject, null);
                if (gbi == null)
                    return null;

                eninner = gbi.GetType().GetProperty("datum");
                if (eninner == null)
                    return null;

                gbi = eninner.GetValue(gbi, null);
                return gbi?.ToString();
            }

            public bool HasBeurteilung
            {
                get { return GetInnerArt() == "Beurteilung"; }
            }

            public bool HasVerlängerung
            {
                get { return GetInnerArt() == "Verlaengerung"; }
            }

            public bool HasFormular
            {
                get { return Data != null && Data.Ereignisart == "AGHErledigungMassnahmebericht"; }
            }

            public bool IsChangingStatus
            {
                get { return Data != null && Data.Ereignisart == "AGHBestaetigungAustritt"; }
            }

            public bool HasTn
            {
                get { return Data != null && Data.Kunde != null; }
            }

            public bool Process
            {
                get { return _Process; }
                set
                {
                    _Process = value;
                    Changed("Process");
                }
            }

            public bool MaßnahmeAssistent
            {
                get { return _MaßnahmeAssistent; }
                set
                {
                    _MaßnahmeAssistent = value;

                    Changed("MaßnahmeAssistent");
                }
            }

            public bool SaveVerlaufErfolg
            {
                get { return _SaveVerlaufErfolg; }
                set
                {
                    _SaveVerlaufErfolg = value;
                    Changed("SaveVerlaufErfolg");
                }
            }

            public bool SaveSozpädBet
            {
                get { return _SaveSozpädBet; }
                set
                {
                    _SaveSozpädBet = value;
                    Changed("SaveSozpädBet");
                }
            }

            public bool SaveNotizen
            {
                get { return _SaveNotizen; }
                set
                {
                    _SaveNotizen = value;
                    Changed("SaveNotizen");
                }
            }

            public void Changed(string Propertyname)
            {
                var p = PropertyChanged;
                p?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        private readonly DataClass Data;

        public EmawMessagePage(emawUi.IEmawData emawData)
        {
            InitializeComponent();
            Data = (DataClass)((ObjectDataProvider)FindResource("Data")).ObjectInstance;
            Data.db = ConnectionManager.NewDataContext();
            Data.Data = emawData;
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Keine;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Keine;
        }

        public override void NavigatedTo(object[] Params)
        {
            Data.db = ConnectionManager.NewDataContext();
            Data.Data = (emawUi.IEmawData)Params[0];
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Exit);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            while (true)
                try
                {
                    Cancel = false;
                    return true;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.IgnoreAbortRetry, MsgIcons.Error, MsgResult.Abort, ex))
                    {
                        case MsgResult.Abort:
                            return false;
                        case MsgResult.Ignore:
                            return true;
                    }
                }
        }

        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
                try
                {
                    return true;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreAbortRetry, MsgIcons.Error, MsgResult.Abort, ex))
                    {
                        case MsgResult.Abort:
                            return false;
                        case MsgResult.Ignore:
                            return true;
                    }
                }
        }

        public override void Print(bool Preview, bool Design)
        {
        }

        public override object GetReturnValue()
        {
            return Data;
        }
    }
}
