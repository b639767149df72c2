/*
 * Turns an exception with an integer priority into a notification. The priority, divided by 100,
 * chooses the Bezeichnung and category flags and blends a background from yellow toward red. Show
 * fills the dialog component's static database and user fields from the Mandant, or neutral values
 * without one, then queues an error dialog on the main window's dispatcher.
 */
using DevExpress.Mvvm;
using Priletra.Security;
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace Priletra.life.drive
{
    public class ErrorNotificationViewModel
    {
        private string _Ursprung;
        public string Ursprung
        {
            get
            {
                return _Ursprung;
            }

            set
            {
                _Ursprung = value;
            }
        }

        private double priority;
        private Exception Exception;
        private MandantViewModel Mandant;

        static Color HighPriority = Colors.Red;
        static Color LowPriority = Colors.Yellow;


        public ErrorNotificationViewModel(MandantViewModel Mandant,string Ursprung, int Priority, Exception ex)
        {
            this.Mandant = Mandant;
            this.Ursprung = Ursprung;
            // Priority 0 to 100 becomes 0.0 to 1.0.
            priority = Priority / 100.0;
            this.Exception = ex;
        }


        static byte MixChannel(byte FromChannel, byte ToChannel, double Scale)
        {
            // Linear blend per channel, clamped to 0–255; scale 1.5 on G gives 255*(-0.5) =
            // -127.5, clamped to 0.
            return (byte)Math.Round(Math.Min(Math.Max(0,FromChannel * (1.0 - Scale) + ToChannel * Scale),255));
        }
        public SolidColorBrush Background
        {
            get
            {
                // At priority 0.5: A and R stay 255, G is 127.5 rounded to 128, B stays 0.
                return new SolidColorBrush(Color.FromArgb(MixChannel(LowPriority.A, HighPriority.A, priority), MixChannel(LowPriority.R, HighPriority.R, priority), MixChannel(LowPriority.G, HighPriority.G, priority), MixChannel(LowPriority.B, HighPriority.B, priority)));
            }
        }

        public string Bezeichnung
        {
            get
            {
                if (IsError)
                    return "Fehler";
                if (IsWarning)
                    return "Warnung";
                return "Information";
            }
        }

        public bool IsError
        {
            get
            {
                // The thresholds 0.65 and 0.35 split priority into three ranges: Priority 80 is an
                // error, 50 a warning, 20 information.
                return priority >= 0.65;
            }
        }

        public bool IsWarning
        {
            get
            {
                return priority < 0.65 && priority >= 0.35;
            }
        }

        public bool IsInfo
        {
            get
            {
                return priority < 0.35;
            }
        }

        static UICommand[] CreateRetryCommands()
        {
            // A fresh pair of commands is built on each call, Wiederholen and Ok.
            return new UICommand[]
            {
                new UICommand(Raldero.Components.Dialogs.DialogResult.Retry, "Wiederholen", (ICommand<CancelEventArgs>)null, false, false),
                new UICommand(Raldero.Components.Dialogs.DialogResult.Ok, "Ok", (ICommand<CancelEventArgs>)null, true, true)
            };
        }

        public void Show()
        {
            if (Mandant!=null)
            {
                Raldero.Components.Dialogs.Msg.DbName = Mandant.DbInfo.Databasename;
                // Username and LoginName both receive the encrypted UserName.
                Raldero.Components.Dialogs.Msg.Username = Crypto.Encrypt(Mandant.UserName);
                Raldero.Components.Dialogs.Msg.LoginName = Crypto.Encrypt(Mandant.UserName);
            }
            else
            {
                Raldero.Components.Dialogs.Msg.DbName = "keine";
                Raldero.Components.Dialogs.Msg.Username = string.Empty;
                Raldero.Components.Dialogs.Msg.LoginName = string.Empty;
            }

            // Only an exception of exactly type Exception, not a subclass, with an inner exception
            // is unwrapped: the inner one is shown with the outer Message as text.
            if (Exception.GetType()==typeof(Exception) && Exception.InnerException!=null)
            {
                // BeginInvoke queues the dialog on the UI thread, so Show returns before it
                // appears.
                MainWindow.Singelton.Dispatcher.BeginInvoke(()=> { Raldero.Components.Dialogs.DialogModern.Error(Exception.InnerException, CreateRetryCommands(), "Priletra.drive", Ursprung, Exception.Message); });
            }
            else 
                MainWindow.Singelton.Dispatcher.BeginInvoke(() => { Raldero.Components.Dialogs.DialogModern.Error(Exception, CreateRetryCommands(), "Priletra.drive", Ursprung, "Es ist ein Fehler aufgetreten. Weitere Informationen finden sie in den Details."); });
        }
    }
}
