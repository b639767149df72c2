/*
 * Code-behind for the application's main window, kept as a single instance that other code reaches
 * through the static field to raise error notifications. The constructor registers the window as
 * that instance, copies an icon resource into a static byte array, takes the view model from the
 * window resources and hands the window to it. While StopClosing is true, closing is intercepted:
 * pending work on a drive, a new drive or the settings is offered for saving, and the window is
 * only hidden. Error reports are queued onto the UI thread and shown as custom notifications.
 * Mouse handlers on the chart turn drags that start on a series point into rotation angles stored
 * in the view model.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Xpand = DevExpress.Xpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.VisualBasic;
using System.Windows.Threading;
using System.Linq.Expressions;
using Priletra.Communication;
using Raldero.Components.Windows;
using DevExpress.Xpf.Charts;
using System.Windows.Media.Animation;
using DevExpress.Mvvm.UI;
using Priletra.life.drive;
using DevExpress.Mvvm;
using static Priletra.life.drive.MainWindowViewModel;
using Raldero.Components.Dialogs;
using Priletra.Security;
using DialogAnswer = Raldero.Components.Dialogs.DialogResult;

namespace Priletra.life.drive
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow: ThemedWindow
    {

        /// <summary>
        /// Flag für das Schließen des Haupfensters. Wenn <see langword="true"/>, wird die Anwendung nicht beendet, das Fenster wird nur ausgeblendet.
        /// </summary>
        public bool StopClosing;

        /// <summary>
        /// Instanz des ViewModels für das MainWindow
        /// </summary>
        internal MainWindowViewModel ViewModel;

        /// <summary>
        /// Singleton-Instanz des MainWindows
        /// </summary>
        internal static MainWindow Singelton;

        #region Ereignisbehandlung

        /// <summary>
        /// Konstruktor des <see cref="MainWindow"/>-Fensters.
        /// </summary>
        /// <exception cref="InvalidOperationException">Falls bereits eine Instanz des <see cref="MainWindow"/>-Fensters besteht.</exception>
        public MainWindow()
        {
            // Subscribed first so that text typed into a TextBox is pushed to its binding whenever
            // the window loses activation, for the whole lifetime of the window.
            Deactivated += MainWindow_Deactivated;
            // Starts as true, so the close button only hides the window; OnClosing reaches
            // ViewModel.Clear and the base close only after code sets this to false.
            StopClosing = true;

            // Singleton-Instanz anlegen
            if(Singelton == null)
            {
                // The instance is registered before InitializeComponent runs, so AddError can
                // already reach this window during the rest of the setup.
                Singelton = this;
            }
            else
            {
                // A second construction throws, and the first instance stays the only target of
                // AddError.
                throw new InvalidOperationException("Es darf nur ein MainWindow erstellt werden.");
            }

            // Creates the named XAML elements, such as chart, which is animated at the end of the
            // constructor.
            InitializeComponent();

            // Icon laden
            using(var iconstream = Application.GetResourceStream(new Uri(@"pack://application:,,,/Priletra.drive;component/QD1.ico")).Stream)
            {
                // The whole icon resource is copied into a byte array sized to the stream length
                // and stored in the static IconData property for use outside this window.
                byte[] b = new byte[iconstream.Length];
                iconstream.Read(b, 0, (int)iconstream.Length);
                QLCBFileSystem.IconData = b;
            }

            // ViewModel laden und initialisieren
            ViewModel = (MainWindowViewModel)FindResource("VM");
            // DataContext is set before Initialize, so bindings already point to the view model
            // when Initialize(this) runs.
            DataContext = ViewModel;

            ViewModel.Initialize(this);

            // Diagramm-Animation starten
            chart.Animate();
            
        }

        /// <summary>
        /// Wird aufgerufen, wenn das Fenster geschlossen wird.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Das MainWindow versteckt sich nur
            if (StopClosing)
            {
                // This flag decides only visibility. True hides the window after the edit is
                // resolved, and false keeps it visible when Cancel is chosen or a save fails.
                // Closing itself is cancelled in every case below.
                bool cancel = true;

                // Beim Bearbeiten muss dieser Prozess verhindert werden.
                if (ViewModel.Editmode != EditModes.None)
                {
                    // Drive edits need a selected drive, but settings edits do not, so Settings
                    // passes even with none selected. In Add or Edit mode with no selection
                    // nothing is asked, and the window is hidden with the edit mode unchanged.
                    if(ViewModel.SelectedMandant != null || ViewModel.Editmode == EditModes.Settings)
                    {
                        switch (ViewModel.Editmode)
                        {
                            case EditModes.Add:
                                // Saving is offered only for a complete new drive: it needs a
                                // NewMandantId, a non-blank NewMountPoint and a non-blank
                                // Bezeichnung. An incomplete new drive is discarded silently
                                // through CancelCommand.
                                if(ViewModel.SelectedMandant != null && ViewModel.SelectedMandant.NewMandantId.HasValue && !string.IsNullOrWhiteSpace(ViewModel.SelectedMandant.NewMountPoint) && !string.IsNullOrWhiteSpace(ViewModel.SelectedMandant.Bezeichnung))
                                {
                                    // The Msg fields are filled from the selected drive before the
                                    // dialog opens. The database name falls back to "keine" when
                                    // DbInfo is null, and the user name goes through
                                    // Crypto.Encrypt for both Username and LoginName.
                                    Msg.DbName = ViewModel.SelectedMandant.DbInfo?.Databasename ?? "keine";
                                    Msg.Username = Crypto.Encrypt(ViewModel.SelectedMandant.UserName);
                                    Msg.LoginName = Crypto.Encrypt(ViewModel.SelectedMandant.UserName);
                                    // The dialog returns one of three answers, and Cancel is the
                                    // default result.
                                    switch (DialogModern.Message($"Priletra.drive - {ViewModel.SelectedMandant.MountPoint}", $"Neues Laufwerk speichern?", "Möchten Sie das neu angelegte Laufwerk speichern?", new UICommand[] {
                                        new UICommand(DialogAnswer.Yes, "Ja", (ICommand<CancelEventArgs>)null, isDefault: false, isCancel: false),
                                        new UICommand(DialogAnswer.No, "Nein", (ICommand<CancelEventArgs>)null, isDefault: true, isCancel: true),
                                        new UICommand(DialogAnswer.Cancel, "Abbrechen", (ICommand<CancelEventArgs>)null, isDefault: true, isCancel: true)
                                    }, Icon: DialogIcons.Warning, DefaultResult: DialogAnswer.Cancel))
                                    {
                                        
                                        case DialogAnswer.Yes:
                                            // A successful save returns the edit mode to None. A
                                            // failed save keeps the edit mode and leaves the
                                            // window shown.
                                            if(ViewModel.SelectedMandant.Save())
                                            {
                                                ViewModel.Editmode = EditModes.None;
                                            }
                                            else { cancel = false; }
                                            break;
                                        case DialogAnswer.No:
                                            // The new drive is discarded through its CancelCommand
                                            // without a parameter, and the window is then hidden.
                                            ViewModel.SelectedMandant.CancelCommand.Execute(null);
                                            break;
                                        case DialogAnswer.Cancel:
                                            // Cancel changes nothing, and the window stays visible
                                            // in the current edit mode.
                                            cancel = false;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Reached when the new drive is incomplete, which discards it
                                    // without asking.
                                    ViewModel.SelectedMandant.CancelCommand.Execute(null);
                                }
                                break;

                            case EditModes.Edit:
                                // Only a drive with HasChanges triggers the dialog. An unchanged
                                // drive is left through its CancelCommand.
                                if(ViewModel.SelectedMandant != null && ViewModel.SelectedMandant.HasChanges)
                                {
                                    Msg.DbName = ViewModel.SelectedMandant.DbInfo?.Databasename ?? "keine";
                                    Msg.Username = Crypto.Encrypt(ViewModel.SelectedMandant.UserName);
                                    Msg.LoginName = Crypto.Encrypt(ViewModel.SelectedMandant.UserName);
                                    switch (DialogModern.Message($"Priletra.drive - {ViewModel.SelectedMandant.MountPoint}", $"Änderungen speichern?", "Möchten Sie die Änderungen am ausgewählten Laufwerk speichern?", new UICommand[] {
                                        new UICommand(DialogAnswer.Yes, "Ja", (ICommand<CancelEventArgs>)null, isDefault: false, isCancel: false),
                                        new UICommand(DialogAnswer.No, "Nein", (ICommand<CancelEventArgs>)null, isDefault: true, isCancel: true),
                                        new UICommand(DialogAnswer.Cancel, "Abbrechen", (ICommand<CancelEventArgs>)null, isDefault: true, isCancel: true)
                                    }, Icon: DialogIcons.Warning, DefaultResult: DialogAnswer.Cancel))
                                    {
                                        
                                        // Same three-way handling as for a new drive: save,
                                        // discard, or stay visible.
                                        case DialogAnswer.Yes:
                                            if (ViewModel.SelectedMandant.Save())
                                            {
                                                ViewModel.Editmode = EditModes.None;
                                            }
                                            else { cancel = false; }
                                            break;
                                        case DialogAnswer.No:
                                            ViewModel.SelectedMandant.CancelCommand.Execute(null);
                                            break;
                                        case DialogAnswer.Cancel:
                                            cancel = false;
                                            break;
                                    }
                                }
                                else
                                {
                                    ViewModel.SelectedMandant.CancelCommand.Execute(null);
                                }
                                break;

                            case EditModes.Settings:
                                
                                // Unchanged settings end settings mode without a dialog.
                                if (!ViewModel.HasChangedSettings())
                                {
                                    ViewModel.Editmode = EditModes.None;
                                }
                                else
                                {
                                    // No drive is involved here, so the Msg fields are reset to
                                    // "keine" and empty strings instead of drive data.
                                    Msg.DbName = "keine";
                                    Msg.Username = string.Empty;
                                    Msg.LoginName = string.Empty;

                                    switch (DialogModern.Message("Priletra.drive", $"Einstellungen speichern?", "Möchten Sie die Änderungen in den Einstellungen speichern?", new UICommand[] {
                                        new UICommand(DialogAnswer.Yes, "Ja", (ICommand<CancelEventArgs>)null, isDefault: false, isCancel: false),
                                        new UICommand(DialogAnswer.No, "Nein", (ICommand<CancelEventArgs>)null, isDefault: true, isCancel: true),
                                        new UICommand(DialogAnswer.Cancel, "Abbrechen", (ICommand<CancelEventArgs>)null, isDefault: true, isCancel: true)
                                    }, Icon: DialogIcons.Warning, DefaultResult: DialogAnswer.Cancel))
                                    {
                                        
                                        case DialogAnswer.Yes:
                                            if (ViewModel.SaveSettings())
                                            {
                                                ViewModel.Editmode = EditModes.None;
                                            }
                                            else { cancel = false; }
                                            break;
                                        case DialogAnswer.No:
                                            // Declining only ends settings mode; unlike the drive
                                            // cases, no cancel command is executed.
                                            ViewModel.Editmode = EditModes.None;
                                            break;
                                        case DialogAnswer.Cancel:
                                            cancel = false;
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                }

                // For example, in Edit mode with changes, choosing Cancel makes cancel false.
                // IsHidden then becomes false, e.Cancel is true, and the window stays open in Edit
                // mode.
                ViewModel.IsHidden = cancel;
                // Closing is cancelled whenever StopClosing is true, whatever the answer was.
                e.Cancel = true;
                return;
            }

            // Reached only with StopClosing false. The view model is cleared before the base class
            // raises Closing.
            ViewModel.Clear();
            base.OnClosing(e);
        }

        /// <summary>
        /// Überträgt den Inhalt der fokussierten TextBox in ihre Bindungsquelle, wenn das Fenster deaktiviert wird.
        /// </summary>
        private void MainWindow_Deactivated(object sender, EventArgs e)
        {
            IInputElement focusElement = Keyboard.FocusedElement;
            // Only a TextBox is handled; other focused controls keep their own update behaviour.
            if (focusElement != null && focusElement is TextBox)
            {
                var tbox = (TextBox)focusElement;

                var binding = tbox.GetBindingExpression(TextBox.TextProperty);
                // The binding expression is null when Text is not bound, and then nothing is
                // pushed. Otherwise the pending text reaches the view model, so checks such as
                // HasChanges see it.
                binding?.UpdateSource();

            }
        }

        #endregion

        #region Fehlerbehandlung
        /// <summary>
        /// Zeigt eine für Fehlerbenachrichtigungen angepasste Benachrichtigung im MainWindow über das <see cref="MainWindowViewModel.ErrorNotification"/> an.
        /// </summary>
        /// <param name="notification">ViewModel für eine Fehlerbenachrichtigung</param>
        public void ShowCustomNotification(ErrorNotificationViewModel notification)
        {
            // The notification is shown asynchronously. The continuation opens the full view
            // through notification.Show only when the user activated the notification.
            ErrorNotifications
                .CreateCustomNotification(notification)
                .ShowAsync()
                .ContinueWith(x =>
                {
                    // Any other result ends without further action.
                    if (x.Result == NotificationResult.Activated)
                    {
                        notification.Show();
                    }
                });
        }

        /// <summary>
        /// Erstellt <see cref="ErrorNotificationViewModel"/>-Instanz für die Fehlerbenachrichtigung und zeigt sie an.
        /// </summary>
        /// <param name="Mandant">Dem Fehler zugewiesener Mandant.</param>
        /// <param name="Ursprung">Bezeichnung des Ursprungs des Fehlers</param>
        /// <param name="Priority">Priorität der Benachrichtigung zwischen 0 (niedrigste) 100 (höchste - keine Umwandlung).</param>
        /// <param name="ex">Exception des Fehlers</param>
        private void ShowError(MandantViewModel Mandant, string Ursprung, Int32 Priority, Exception ex)
        {
            // zwingen zum Wertebereich
            Priority = Math.Min(Math.Max(0, Priority), 100);
            
            // UI-Thread aufrufen
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Benachrichtigung über Besonderheiten des Mandanten im MainWindow anzeigen
                ShowCustomNotification(new ErrorNotificationViewModel(Mandant: Mandant, Ursprung: Ursprung, Priority: Priority, ex: ex));

            }), null);
        }

        /// <summary>
        /// Zeigt über die Singleton-Instanz des <see cref="MainWindow"/> eine Fehlerbenachrichtigung an.
        /// </summary>
        /// <param name="Mandant">Dem Fehler zugewiesener Mandant.</param>
        /// <param name="Ursprung">Bezeichnung des Ursprungs des Fehlers</param>
        /// <param name="Priority">Priorität der Benachrichtigung zwischen 0 (niedrigste) 100 (höchste - keine Umwandlung).</param>
        /// <param name="ex">Exception des Fehlers</param>
        public static void AddError(MandantViewModel Mandant, string Ursprung, Int32 Priority, Exception ex)
        {
            // Static entry point for code that has no window reference, so Singelton must have
            // been set by the constructor first. ShowError clamps the priority to 0..100 (150
            // becomes 100, -5 becomes 0). It then queues the notification on the window's
            // dispatcher, so this can be called from any thread.
            Singelton.ShowError(Mandant, Ursprung, Priority, ex);
        }
        #endregion

        #region "WindowSettings"
        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called only while the left button is pressed, because WPF's DragMove
            // throws otherwise. This lets the border act as a drag handle for the window.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion

        private void Chart_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the mouse over the chart ends any rotation started in Chart_MouseDown.
            rotate = false;
        }

        #region "Diagram"
        /// <summary>
        /// True only between a mouse-down on a series point and the next mouse-up on the chart.
        /// </summary>
        private bool rotate = false;
        /// <summary>
        /// The last pointer position used for the angle. It is updated after each move, so each
        /// angle is incremental.
        /// </summary>
        private Point startPosition;
        /// <summary>
        /// Measured in milliseconds: moves within 200 ms of the mouse-down count as part of a click
        /// and do not rotate.
        /// </summary>
        private const int clickDelta = 200;
        private DateTime mouseDownTime;

        private bool IsClick(DateTime mouseUpTime)
        {
            // For example, a press at t and a move at t+150 ms gives 150 < 200, which counts as a
            // click with no rotation. A move at t+250 ms rotates.
            return ((mouseUpTime - mouseDownTime).TotalMilliseconds < clickDelta);
        }

        private double CalcAngle(Point p1, Point p2)
        {
            // The centre is taken from the diagram's width and the chart's height, and both points
            // are made relative to it.
            Point pMiddle = new Point(chart.Diagram.ActualWidth / 2, chart.ActualHeight / 2);
            Point pone = new Point(p1.X - pMiddle.X, p1.Y - pMiddle.Y);
            Point ptwo = new Point(p2.X - pMiddle.X, p2.Y - pMiddle.Y);

            // Atan2 with X as its first argument gives each point's direction around the centre,
            // and the difference is the swept angle in radians.
            double angle1 = Math.Atan2(pone.X, pone.Y);
            double angle2 = Math.Atan2(ptwo.X, ptwo.Y);

            // For example, a difference of π/2 radians gives π/2 · 180 / (2π) = 45.
            var angle = (angle2 - angle1) * 180.0 / (2 * Math.PI);

            // Large values are folded back: 100 becomes 80, and -100 becomes 180 - 100 = 80.
            if (angle > 90)
            {
                angle = 180 - angle;
            }
            else if (angle < -90)
            {
                angle = 180 + angle;
            }

            return angle;
        }

        private void Chart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The time is stored for IsClick on every press, even one off a series point.
            mouseDownTime = DateTime.Now;

            Point p = e.GetPosition(chart);
            var hi = chart.CalcHitInfo(p);
            // Rotation starts only when the press hits a series point; a press elsewhere leaves
            // rotate unchanged.
            if((hi != null) && (hi.SeriesPoint != null))
            {
                rotate = true;
                startPosition = p;
            }
        }

        private void Chart_MouseMove(object sender, MouseEventArgs e)
        {
            Point Position = e.GetPosition(chart);
            var hi = chart.CalcHitInfo(Position);
            // Rotation needs hit info, an active drag, and a press older than the click time.
            if (hi != null && rotate && !IsClick(DateTime.Now))
            {
                var serie = chart.Diagram.Series[0];

                
                var angle = CalcAngle(startPosition, Position);
                // Keeps the rotation within -360..360. For example, 100 + 20 gives 120, and 350 +
                // 15 = 365 sets -360. Likewise -350 - 15 = -365 falls to the else branch and sets
                // 360, as does an exact 360.
                if (Math.Abs(ViewModel.ChartRotation + angle) < 360)
                {
                    ViewModel.ChartRotation += angle;
                }
                else if (ViewModel.ChartRotation + angle > 360)
                {
                    ViewModel.ChartRotation = -360;
                }
                else
                {
                    ViewModel.ChartRotation = 360;
                }

                // The next move measures from here, so the angles add up step by step instead of
                // from the press point.
                startPosition = Position;
            }
          
        }

        private void Chart_QueryChartCursor(object sender, QueryChartCursorEventArgs e)
        {
            var hi = chart.CalcHitInfo(e.Position);
            if (hi != null && hi.SeriesPoint != null)
            {
                // A hand cursor over series points marks them as draggable; elsewhere the cursor
                // is left unchanged.
                e.Cursor = Cursors.Hand;
            }
        }
        #endregion
    }
}
