/*
 * Hosts popup content through two dependency properties, PopupContent and PopupContentTemplate. A
 * mouse-up on the popup border starts a delayed process, while a MouseUp that bubbles up to the
 * border cancels it. The delayed action switches off hit-testing on the border and queues its
 * re-enabling at Background priority. Until queued higher-priority dispatcher work has finished,
 * the border therefore ignores the mouse.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für PopupContentControl.xaml
    /// </summary>
    public partial class PopupContentControl :ContentControl
    {
        /// <summary>
        /// Captured from the sender of the first PreviewMouseUp, so the delayed action does nothing
        /// before the border has been clicked once.
        /// </summary>
        private Border PopupBorder;
        private readonly DelayedSubProcess ClosePopupLater;
        public PopupContentControl()
        {

            // Created before InitializeComponent so it already exists when the border's mouse
            // handlers can fire.
            ClosePopupLater=new DelayedSubProcess(ProcessExecutionMode.Local,()=>
                                                  {
                                                      if (PopupBorder != null)
                                                      {
                                                          PopupBorder.IsHitTestVisible = false;
                                                          Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                                                                                 new Action(() => PopupBorder.IsHitTestVisible = true));
                                                      }
                                                  },100,400);
            InitializeComponent();
        }

        private void PopupBorder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ClosePopupLater.Cancel();
        }

        /// <summary>
        /// PreviewMouseUp tunnels down before MouseUp bubbles back up. The delay is therefore
        /// started first and is cancelled only when the matching MouseUp reaches the border's
        /// handler, which does not happen when a child element marks it as handled.
        /// </summary>
        private void PopupBorder_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (PopupBorder==null)
                PopupBorder=(Border)sender;
             ClosePopupLater.Start();
        }



        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register("PopupContent", typeof(object), 
                typeof(PopupContentControl), new FrameworkPropertyMetadata(null));

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
     }


        public static readonly DependencyProperty PopupContentTemplateProperty =
            DependencyProperty.Register("PopupContentTemplate", typeof(DataTemplate),
                typeof(PopupContentControl), new FrameworkPropertyMetadata(null));

        public DataTemplate PopupContentTemplate
        {
            get { return (DataTemplate) GetValue(PopupContentTemplateProperty); }
            set { SetValue(PopupContentTemplateProperty, value); }
        }
    }
}
