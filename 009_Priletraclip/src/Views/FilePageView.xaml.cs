/*
 * Carries the PDF viewer's zoom, page layout and dock layout across loads by keeping them on the
 * shared MainController. On load it applies the stored values and restores the dock layout, taking
 * the built-in resource layout when none is stored. On unload it writes the current values and
 * serialized layout back. _oldManager links the two handlers and guards against restoring twice.
 */
using DevExpress.Xpf.Bars.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.PdfViewer;
using Priletra.clip.Controller;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xaml;

namespace Priletra.clip.Views
{
    /// <summary>
    /// Interaction logic for FilePageView.xaml
    /// </summary>
    public partial class FilePageView : UserControl
    {
        /// <summary>
        /// Dock manager restored on the last load; cleared on unload.
        /// </summary>
        DockLayoutManager _oldManager;
		
        public FilePageView()
        {
            InitializeComponent();
        }

        private void FilePageView_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext == null) return;
			if (!(sender is PdfViewerControl pdfView)) return;
			var dockManager = TreeHelper.GetChild<DockLayoutManager>(pdfView);
			// A repeated Loaded for the same dock manager skips restoring, so the user's current
			// layout is not reset.
			if (dockManager == _oldManager) return;
			_oldManager = dockManager;
			pdfView.ZoomFactor = MainController.Instance.PdfViewerZoomFactor;
			pdfView.PageLayout = MainController.Instance.PdfViewerPageLayout;
            pdfView.ZoomMode = MainController.Instance.PdfViewerZoomMode;

            var mainC = MainController.Instance;
			// With nothing saved yet, the layout embedded in the resources is used.
			if (mainC.PdfViewerLayout == null) mainC.PdfViewerLayout = Properties.Resources.PdfViewerBytes;
			if (MainController.Instance.PdfViewerLayout == null) return;

			try
			{
				using var memStream = new MemoryStream(MainController.Instance.PdfViewerLayout!);
                _oldManager?.RestoreLayoutFromStream(memStream);
            }
            catch (XamlParseException) { }
            catch (System.Windows.Markup.XamlParseException)
            {
				// When this parse error occurs, the stored layout is replaced by the resource
				// layout, so the next load starts from that.
				mainC.PdfViewerLayout = Properties.Resources.PdfViewerBytes;
			}
        }

        private void FilePageView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Without a restore on load there is nothing to save.
            if (_oldManager == null) return;
			if (sender is PdfViewerControl pdfView)
			{
				MainController.Instance.PdfViewerZoomFactor = pdfView.ZoomFactor;
				MainController.Instance.PdfViewerPageLayout = pdfView.PageLayout;
				MainController.Instance.PdfViewerZoomMode = pdfView.ZoomMode;
            }

			try
			{
				using MemoryStream memStream = new MemoryStream();
				// The saved bytes become the layout restored on the next Loaded.
				_oldManager.SaveLayoutToStream(memStream);
				// ToArray copies only the written layout data, not the whole internal buffer.
				MainController.Instance.PdfViewerLayout = memStream.ToArray();
			}
			catch
			{
                return;
			}
			finally
			{
				// Clearing it even when saving fails lets the next Loaded restore again, even with
				// the same dock manager.
				_oldManager = null;
            }
		}
	}
}
