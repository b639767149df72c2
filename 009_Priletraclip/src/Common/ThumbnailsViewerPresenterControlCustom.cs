/*
 * Customises the DevExpress thumbnail presenter: when pages change, it rebuilds the page wrappers,
 * rebinds the items control and queues a scroll refresh. Its keyboard and mouse controller only
 * forwards to the base behaviour.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.PdfViewer;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.clip.Common
{
    public class ThumbnailsViewerPresenterControlCustom: ThumbnailsViewerPresenterControl
    {

        protected override KeyboardAndMouseController CreateKeyboardAndMouseController()
        {
             return new ThumbnailsKeyboardAndMouseController(this);
        }

        protected override void UpdatePages()
        {
            // Any exception in the rebuild is discarded, so the presenter keeps whatever was
            // assigned before the failure.
            try
            {   
                // Wrappers are built only when the Document exists and is loaded; otherwise Pages
                // becomes null and the thumbnail list is cleared.
                this.Pages = MayBe.Return(Document, x => x.IsLoaded, () => false) ? GeneratePageWrappers(Document.Pages) : null;
                ItemsControl.ItemsSource = Pages;
                UpdateBehaviorProviderProperties();
                // The scroll refresh is queued rather than called directly, so it runs after the
                // items control has taken the new source.
                ImmediateActionsManager.EnqueueAction(() => {
                   
                    OnScrollViewerScrollChanged(null, null);
                  
                    return;
                });

            }
            catch (Exception)
            {
            }

        }

    }

    public  class ThumbnailsKeyboardAndMouseController: KeyboardAndMouseController { 

        public ThumbnailsKeyboardAndMouseController(DocumentPresenterControl presenter):base(presenter)
        {
        }

        public override void ProcessMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.ProcessMouseLeftButtonUp(e);
        }

        public override void ProcessMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.ProcessMouseRightButtonDown(e);
        }
    }
 
}
