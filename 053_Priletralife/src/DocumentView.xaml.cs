/*
 * Hosts the file list for one internal library folder and passes dropped files to a
 * DocumentViewModel taken from its own resources. Mode, DirectoryName and LinkID are dependency
 * properties, and a non-zero LinkID starts Init, which hands all three to the view model. Mode and
 * DirectoryName must therefore be set before LinkID to take effect. Drops are handled in order of
 * source: entries in BibliothekPage.DragDropList, then file-system paths, then virtual file
 * objects.
 */
using Raldero.Components.GridControl;
using Raldero.Components.Shell;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für DocumentView.xaml
    /// </summary>
    public partial class DocumentView : UserControl
    {
        public ObservableCollection<FileStream> InsertCollection
        {
            get { return (ObservableCollection<FileStream>)GetValue(InsertCollectionProperty); }
            set { SetValue(InsertCollectionProperty, value); }
        }

        /// <summary>
        /// Registered with a null default and a change callback; the value is read only by that
        /// callback.
        /// </summary>
        public static readonly DependencyProperty InsertCollectionProperty =
                DependencyProperty.Register("InsertCollection", typeof(ObservableCollection<FileStream>),
                typeof(DocumentView), new PropertyMetadata(null, OnInsertCollectionChanged));

        private static void OnInsertCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is not null)
                if (e.NewValue is INotifyCollectionChanged o)
                {

                }
        }


        public InterneBibliotheksarten Mode
        {
            get { return (InterneBibliotheksarten)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// Defaults to None; it is read only when Init runs, so a later change has no effect.
        /// </summary>
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(InterneBibliotheksarten), 
                typeof(DocumentView), new PropertyMetadata(InterneBibliotheksarten.None));
        
        public string DirectoryName
        {
            get { return (string)GetValue(DirectoryNameProperty); }
            set { SetValue(DirectoryNameProperty, value); }
        }

        public static readonly DependencyProperty DirectoryNameProperty =
            DependencyProperty.Register("DirectoryName", typeof(string),
                typeof(DocumentView), new PropertyMetadata(null));


        public int? LinkID
        {
            get { return (int?)GetValue(LinkIDProperty); }
            set { SetValue(LinkIDProperty, value); }
        }

        /// <summary>
        /// Defaults to null; changes go to OnLinkIDChanged, which starts loading.
        /// </summary>
        public static readonly DependencyProperty LinkIDProperty =
            DependencyProperty.Register("LinkID", typeof(int?),
                typeof(DocumentView), new PropertyMetadata(null, OnLinkIDChanged));

        private static void OnLinkIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DocumentView oView = (DocumentView)d;
            // Null and 0 are ignored, so binding 0 first and 42 later loads only once, for 42.
            // Because the view model's Initialize returns early once initialized, a second
            // non-zero value does not reload anything.
            if (e.NewValue is not null && ((int)e.NewValue!=0))
                oView.Init();
        }

        private readonly DocumentViewModel ViewModel;
        public DocumentView()
        {
            InitializeComponent();
            // FindResource throws if the "ViewModel" resource is missing, while TryFindResource
            // yields null, so FilePropertiesTemplate may be null.
            ViewModel = (DocumentViewModel)this.FindResource("ViewModel");
            ViewModel.FilePropertiesTemplate = (DataTemplate)TryFindResource("FilePropertiesTemplate");
        }
        private void Init()
        {
            if (LinkID.HasValue)
                ViewModel.Initialize(Mode, LinkID.Value, DirectoryName);
        }

        private void GridControl_Drop(object sender, DragEventArgs e)
        {
            // An internal drag list takes priority over any data on the drag itself. It is cleared
            // after use so that a later drop from outside is not taken for an internal one.
            if (BibliothekPage.DragDropList?.Any() == true)
            {
                if (BibliothekPage.DragDropList?.Any() == true)
                {
                    ViewModel.DropInternalFiles(BibliothekPage.DragDropList!);
                    BibliothekPage.DragDropList = null;
                }
                return;
            }
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
            {
                var FileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                // DropFilesAsync is async void, so the handler returns before the files are added.
                ViewModel.DropFilesAsync(FileList!);
                return;
            }
            // Handles virtual file objects; each item's Data is cast to MemoryStream, so a
            // different stream type throws InvalidCastException.
            if (e.Data.IsFile())
                if (e.Data.IsFile())
                    foreach (var File in VirtualFileDataObject.GetFiles(e.Data))
                        ViewModel.AddFile(File.Name, (MemoryStream)File.Data);
        }
    }
}
