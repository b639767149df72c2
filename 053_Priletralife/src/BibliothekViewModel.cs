/*
 * Backs a document library browser. It keeps a folder tree, the entries and selection of the
 * current folder, search and save-file flags, and the selected tree node. Search text and
 * file-search notifications are debounced through delayed processes on the dispatcher. When a tree
 * selection is cleared to null it is saved, and later restored by a background dispatcher
 * operation. Directory deletions update the current item, the selection and the tree node
 * together. Two helpers follow: one exposes a collection view's current item as a notifying
 * property, and one converter flags root children after the first.
 */
using Priletra.life.Documents;
using DevExpress.Mvvm;
using Raldero.Components.ExHandling;
using Raldero.Components.Extensions;
using Raldero.Components.Tasks;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Raldero.Components;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;

namespace Priletra.life
{
   public class BibliothekViewModel : Raldero.Components.UI.ViewModelBase
	{
        /// <summary>
        /// Used for grid refreshes and by SetCurrentItem. Most callers null-check it, but
        /// SetCurrentItem reads Page.Dispatcher directly, so Page must be assigned before that
        /// call.
        /// </summary>
        public BibliothekPage Page;
        /// <summary>
        /// Plain field with no change notification. It picks the default tree width, so call
        /// UpdateTreeWidth after changing it.
        /// </summary>
        public bool IsEmbeddedInPage;

        public BibliothekViewModel()
        {
            _RootTree = new TreeNode();
            // Applies the search text to the tree only while IsSearch is on. A blank or whitespace
            // text leaves RootTree.Search at its previous value and skips the grid refresh.
            DoSearch = new DelayedProcess<string>(ProcessExecutionMode.Dispatcher, search =>
            {
                if (IsSearch && !string.IsNullOrWhiteSpace(search) && RootTree != null)
                {
                    RootTree.Search = search;
                    Page?.FilesGridUpdate();
                }
            }, 250, 2000, false, DispatcherPriority.Normal);
            // Raises the SearchFile notification on the dispatcher through a delayed process
            // instead of inside the setter.
            UpdateSearchFile = new DelayedSubProcess(ProcessExecutionMode.Dispatcher, () =>
            {
                RaisePropertyChanged(nameof(SearchFile));
            }, 20, 80, false, DispatcherPriority.Normal);
            // This assignment runs while SelectedItemsChanged is still null, so no collection
            // handler is attached yet. Attaching happens when the callback is assigned.
            SelectedItems = new ObservableCollection<DirectoryEntry>();
        }

        /// <summary>
        /// Resolved from the service container on every access, with locally registered services
        /// preferred.
        /// </summary>
        internal virtual ISaveFileDialogService SaveFileDialogService
        {
            get { return ServiceContainer.GetService<ISaveFileDialogService>(ServiceSearchMode.PreferLocal); }
        }

        internal virtual IFolderBrowserDialogService FolderBrowserDialogService
        {
            get { return ServiceContainer.GetService<IFolderBrowserDialogService>(ServiceSearchMode.PreferLocal); }
        }

		public ExternalDocumentBase SelectedDocument { get => GetValue<ExternalDocumentBase>(); set => SetValue(value); }
		private TreeNode _RootTree;
		public TreeNode RootTree { get { return _RootTree; } }
        private readonly ObservableCollection<DirectoryEntry> _Directory = new ObservableCollection<DirectoryEntry>();
		public ObservableCollection<DirectoryEntry> Directory { get { return _Directory; } }

		public bool IsOnlineLib { get { return GetValue<bool>(); } set { SetValue(value, IsOnlineLibChanged); } }
		private void IsOnlineLibChanged() { RaisePropertiesChanged(nameof(IsLocalLib)); }
		public bool IsLocalLib { get { return !IsOnlineLib; } }
		public bool IsSearch { get { return GetValue<bool>(); } set { SetValue(value, IsSearchChanged); } }
        public bool IsInSaveFileMode { get { return GetValue<bool>(); } set { SetValue(value, IsInSaveFileModeChanged); } }

        private void IsInSaveFileModeChanged()
        {
            RaisePropertiesChanged(nameof(IsInSaveFileModeVisibility));
        }

        public bool IsNotSearch { get { return !IsSearch; } }
		public Visibility IsSearchVisibility { get { return IsSearch.ToVisibility(); } }
        public Visibility IsInSaveFileModeVisibility { get { return IsInSaveFileMode.ToVisibility(); } }
        public Visibility IsNotSearchVisibility { get { return IsSearch.ToVisibilityReverse(); } }
		private void IsSearchChanged() { RaisePropertiesChanged(nameof(TreeWidth)); RaisePropertiesChanged(nameof(IsNotSearch)); RaisePropertiesChanged(nameof(IsSearchVisibility)); RaisePropertiesChanged(nameof(IsNotSearchVisibility)); }
		/// <summary>
		/// Search mode always gives Auto. Otherwise a stored Auto becomes a pixel width: 150 when
		/// embedded, 250 when not. For example, IsSearch false, stored Auto and IsEmbeddedInPage
		/// true give 150. Any other stored width is returned as is.
		/// </summary>
		public GridLength TreeWidth { get { var result = GetValue<GridLength>(); if (IsSearch == true) { return GridLength.Auto; } if (result == GridLength.Auto) { return new GridLength(IsEmbeddedInPage ? 150 : 250); } return result; } set { SetValue(value); } }
        /// <summary>
        /// Needed because IsEmbeddedInPage raises no notification of its own, and TreeWidth depends
        /// on it.
        /// </summary>
        public void UpdateTreeWidth() { RaisePropertyChanged(nameof(TreeWidth)); }
		public string Search { get => GetValue<string>(); set => SetValue(value, SearchChanged); }

		internal readonly DelayedProcess<string> DoSearch;

		/// <summary>
		/// Each edit restarts the delayed search with the latest text, so rapid typing produces a
		/// run with the final value rather than one per keystroke.
		/// </summary>
		private void SearchChanged() {  DoSearch.StartWith(Search, 800); }



        /// <summary>
        /// Stored in Dialog rather than in the view model's own property storage.
        /// </summary>
        public string SaveFileName
        {
            get
            {
                return Dialog.SaveFilename;
            }
            set
            {
                Dialog.SaveFilename = value;
                RaisePropertyChanged(nameof(SaveFileName));
                // Clearing the selection fires SelectedItemsChanged with an empty array if a
                // callback is attached.
                SelectedItems?.Clear();
            }
        }

        public string SearchFile
        {
            get { return GetValue<string>(); }
            set { SetValue(value, SearchFileChanged); }
        }
        internal readonly DelayedSubProcess UpdateSearchFile;
        private void SearchFileChanged()
        {
            UpdateSearchFile.Start();
        }

        public DirectoryEntry CurrentItem
        {
            get { return GetValue<DirectoryEntry>(); }
            set { SetValue(value, OnCurrentItemChanged); }
        }

        /// <summary>
        /// Only file entries copy their Bezeichnung into the save file name. Selecting a directory
        /// leaves the name unchanged.
        /// </summary>
        private void OnCurrentItemChanged()
        {
            if (CurrentItem is DirectoryEntryFile)
            {
                Dialog.SaveFilename = CurrentItem.Bezeichnung;
                // Writes Dialog directly and raises the change instead of using the SaveFileName
                // setter, because the setter would clear the selection that just produced this
                // item.
                Changed(nameof(SaveFileName));
            }
        }


        /// <summary>
        /// Two nested BeginInvoke calls. The update runs only after the Normal-priority callback
        /// has executed and then queued a Background-priority one. That second callback waits
        /// behind pending higher-priority dispatcher work. A null Item ends with an empty selection
        /// and a null CurrentItem.
        /// </summary>
        public void SetCurrentItem(DirectoryEntry Item)
        {
            Page.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
            Page.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                SelectedItems?.Clear();
                CurrentItem = Item;
                if (Item != null && SelectedItems != null && !SelectedItems.Contains(Item))
                    SelectedItems?.Add(Item);
            }))));
        }


        private ObservableCollection<DirectoryEntry> _SelectedItems;
		public ObservableCollection<DirectoryEntry> SelectedItems
		{
			get => _SelectedItems;
			set
			{
				// The handler is removed only when a callback exists, matching the condition under
				// which it was added.
				if (_SelectedItems != null && SelectedItemsChanged != null)
					_SelectedItems.CollectionChanged -= OnSelectedItemsChanged;
				_SelectedItems = value;
				if (_SelectedItems != null && SelectedItemsChanged != null)
					_SelectedItems.CollectionChanged += OnSelectedItemsChanged;
				this.RaisePropertyChanged(nameof(SelectedItems));
			}
		}
		void OnSelectedItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Directory entries are filtered out, so the callback receives only files, possibly as
			// an empty array.
			SelectedItemsChanged?.Invoke(SelectedItems.OfType<DirectoryEntryFile>().ToArray());
		}

		private Action<DirectoryEntryFile[]> _SelectedItemsChanged;
		public Action<DirectoryEntryFile[]> SelectedItemsChanged
		{
			get => _SelectedItemsChanged;
			set
			{
				_SelectedItemsChanged = value;
				// Each non-null assignment attaches the handler to the current collection.
				if (_SelectedItemsChanged != null && SelectedItems != null)
					SelectedItems.CollectionChanged += OnSelectedItemsChanged;
			}
		}



		public TreeNode CurrentTreeNode
		{
			get
			{
				return _CurrentTreeNode;
			}
			set
			{
				_SelectionDispatcher.VerifyAccess();

				// No value is how we save the state
				//  in order to restore the selection
				//  after a change. WPF mucks up our selection.
				if (value != null)
				{
					// Choosing any other node cancels a pending restore, so a newer selection is
					// not overwritten.
					if (value != _CurrentTreeNode)
						CancelCurrentTreeNodeRestore();
					// Assigning the first root child while a saved node exists triggers the
					// restore. Ancestors are expanded so the saved node can be shown, and its
					// reselection is queued at Background priority.
					if (RootTree.Children.Any() && value == RootTree.Children[0] && _SaveCurrentTreeNode != null)
					{
						for (var node = _SaveCurrentTreeNode.Parent; node != null; node = node.Parent)
							node.IsExpanded = true;
						_RestoreCurrentTreeNode = _SaveCurrentTreeNode;
						_RestoreCurrentTreeNodeOperation =
							_SelectionDispatcher.BeginInvoke(
								DispatcherPriority.Background,
								new Action(() =>
									{
										// Save a copy as a local in case this instance is
										//  deleted. Making it a local also prevents it from
										//	being changed as part of the deletion process.
										var restore = _RestoreCurrentTreeNode;

										_RestoreCurrentTreeNode = null;
										_RestoreCurrentTreeNodeOperation = null;

										// But, only set it if it's in the current path and
										//  not replaced by some new selection that occurred
										//  immediately after the delete.
										if (IsInCurrentTree(restore))
											CurrentTreeNode = restore;
									}));
						// Cleared so the saved node is restored at most once.
						_SaveCurrentTreeNode = null;
					}
					_CurrentTreeNode = value;
					// Get rid of any selection rendering or stale content from the
					//  directory when the tree item is changed.
					if (Page != null)
                        Page.FilesGridUpdate();
				}
				else
					_SaveCurrentTreeNode = _CurrentTreeNode;

				// Raised for null too, so the view sees the cleared selection even though the
				// field still holds the previous node.
				RaisePropertyChanged(nameof(CurrentTreeNode));
			}
		}
		private TreeNode _SaveCurrentTreeNode;
		private TreeNode _CurrentTreeNode;
		private TreeNode _RestoreCurrentTreeNode;
		private DispatcherOperation _RestoreCurrentTreeNodeOperation;
		/// <summary>
		/// All selection members call VerifyAccess on this dispatcher, so they must run on the
		/// thread that constructed the view model.
		/// </summary>
		private readonly Dispatcher _SelectionDispatcher =
			// Use Dispatcher.CurrentDispatcher instead of Dispatcher.FromThread(Thread.CurrentThread).
			//  This will serve us much better in unit testing contexts.
			Dispatcher.CurrentDispatcher;
		/// <summary>
		/// Explicit selection drops both the pending restore and the saved node. For example,
		/// selecting RootTree.Children[0] through this method then lands on that child, because the
		/// setter's restore branch needs a saved node.
		/// </summary>
		public void SetCurrentTreeNode(TreeNode Node)
		{
			_SelectionDispatcher.VerifyAccess();

			if (Node != null)
			{
				CancelCurrentTreeNodeRestore();
				_SaveCurrentTreeNode = null;
			}
			CurrentTreeNode = Node;
		}

		private void CancelCurrentTreeNodeRestore()
		{
			if (_RestoreCurrentTreeNodeOperation != null)
			{
				_RestoreCurrentTreeNodeOperation.Abort();
				_RestoreCurrentTreeNodeOperation = null;
			}
			_RestoreCurrentTreeNode = null;
		}

		/// <summary>
		/// Walks parents up to RootTree. A node counts as attached only if every step is contained
		/// in its parent's Items. A null start gives true only when RootTree is itself null.
		/// </summary>
		private bool IsInCurrentTree(TreeNode node)
		{
			for (; node != null; node = node.Parent)
			{
				if (node == RootTree)
					// Found the root - we're verified as being in the tree.
					return true;
				if (node.Parent == null || !node.Parent.Items.Contains(node))
					// Don't go up anymore - it's an unattached node hanging
					//  off the side of the tree at this point.
					return false;
			}
			// This means we passed a null node.
			return node == RootTree;
		}

		/// <summary>
		/// Reconciles selection state after deletedNode's subtree is removed. It must run on the
		/// selection dispatcher.
		/// </summary>
		internal void OnDirectoryDeleted(TreeNode deletedNode)
        {
			_SelectionDispatcher.VerifyAccess();

			// Check it before we determine any scenarios.
			var isNodeToRestore = IsInDeleted(_CurrentTreeNode) || IsInDeleted(_RestoreCurrentTreeNode);
			// Since we're definitely deleting the last selected item's tree, discard it.
			if (IsInDeleted(_SaveCurrentTreeNode))
				_SaveCurrentTreeNode = null;

			// If the current directory item is also deleted, we need to rebind so it knows
			//  to stop displaying data.
			if (IsEntryInDeleted(CurrentItem))
                CurrentItem = null;

			// Now remove anything deleted from selection.
			if (SelectedItems != null)
			{
				// The matches are copied to an array first because removing from SelectedItems
				// while enumerating it would fail.
				foreach (var item in SelectedItems.Where(IsEntryInDeleted).ToArray())
					SelectedItems.Remove(item);
			}

			// If this is the current node or the one we planned to restore, cleanup/resetup
			//  the current selection.
			if (isNodeToRestore)
			{
				// We want to select the nearest TreeNode above the one deleted.
				var newTreeNode = deletedNode.Parent;
				// Picks the nearest ancestor that has a Bibliothek and is still attached to the
				// tree. Example: deleting D under C under B, where C has no Bibliothek, moves the
				// selection to B if B is still reachable from RootTree.
				while (newTreeNode != null &&
						(newTreeNode.Bibliothek == null || !IsInCurrentTree(newTreeNode)))
					newTreeNode = newTreeNode.Parent;

				if (newTreeNode != null)
				{
					this.SetCurrentTreeNode(newTreeNode);
				}
				else
				{
					// There is nothing else to select.
					CancelCurrentTreeNodeRestore();
					// Now we're really all done.
					_SaveCurrentTreeNode = null;
					// Sets the field directly because assigning null through the setter would save
					// the node instead of clearing it.
					_CurrentTreeNode = null;
					RaisePropertyChanged(nameof(CurrentTreeNode));
                    Page?.FilesGridUpdate();
				}
			}

			// True for deletedNode itself and every node below it; false for null.
			bool IsInDeleted(TreeNode node)
			{
				for (; node != null; node = node.Parent)
				{
					if (node == deletedNode)
						return true;
				}
				return false;
			}

			bool IsEntryInDeleted(DirectoryEntry entry)
			{
				// A directory entry is judged by its own tree node, a file by its parent tree
				// node. A null entry yields false.
				return IsInDeleted(entry is DirectoryEntryDirectory directory ? directory.TreeNode : entry?.ParentTreeNode);
			}
		}
		/// <summary>
		/// Only nodes whose online flag matches IsOnlinePath are considered. A given TreeNodeID
		/// takes precedence over Path, and Path is then ignored. An ID match uses SingleOrDefault
		/// and throws if two nodes share the ID, whereas a Path match takes the first hit.
		/// </summary>
		internal bool SelectTreeNodeByPath(string Path, bool IsOnlinePath, int? TreeNodeID = null)
		{
			var TempRootTree = RootTree.FlatTree.Where(d => d.IsOnlineTreeNode == IsOnlinePath);
			TreeNode TempTreeNode;
			if (TreeNodeID != null)
				TempTreeNode = TempRootTree.Where(d => d.ID == TreeNodeID).SingleOrDefault();
			else
			{
				TempTreeNode = TempRootTree.Where(d => d.Path == Path).FirstOrDefault();
			}
			if (TempTreeNode == null)
			{
				// A missing node is logged and reported as false instead of throwing, leaving the
				// selection unchanged.
				Log.Info($"BibliothekViewModel::SelectTreeNodeByPath - TempTreeNode NULL (Timingfehler)");
				return false;
			}

			SetCurrentTreeNode(TempTreeNode);
			return true;


		}

		internal bool SelectPersonTreeNode(int PersonID, NameType Name)
		{
			var tn = GetPersonTreeNode(RootTree.FlatTree, PersonID, Name);
			if (tn == null) return false;
			SetCurrentTreeNode(tn);
			return true;
		}
		/// <summary>
		/// Builds the exact internal title from the person ID and the name in surname-first format.
		/// Only an exact match counts, and more than one match throws.
		/// </summary>
		internal static TreeNode GetPersonTreeNode(IEnumerable<TreeNode> SearchTree, int PersonID, NameType Name)
		{
			var InternTitle = $"[intern] Teilnehmer_{PersonID}(Stammakte {Name.ToString(NameType.NameFormat.NachnameVorname)})";
			return SearchTree.Where(d => d.internTitle == InternTitle).SingleOrDefault();
		}

		internal bool SelectDocumentationTreeNode(int TnvID, NameType Name)
		{
			var tn = GetDocumentationTreeNode(RootTree.FlatTree, TnvID, Name);
			if (tn == null) return false;
			SetCurrentTreeNode(tn);
			return true;
		}
		internal static TreeNode GetDocumentationTreeNode(IEnumerable<TreeNode> SearchTree, int TnvID, NameType Name)
		{
			// This pattern stops before a closing parenthesis and is compared with Contains, so
			// titles carrying further text after the name still match. SingleOrDefault throws if
			// several nodes contain it.
			var InternTitle = $"[intern] Teilnehmerverlauf_{TnvID}(Maßnahmeakte {Name.ToString(NameType.NameFormat.NachnameVorname)}";
			return SearchTree.Where(d => d.internTitle.Contains(InternTitle)).SingleOrDefault();
		}

		/// <summary>
		/// Returns the MultiDocID of the parent document stored in the internal tags of the current item
		/// </summary>
		/// <returns> MultiDocID or null</returns>
		/// <remarks>Null is returned when the CurrentItem is not a OnlineDirectoryEntryFile. <br/>
		///  Null is returned, when this is no valid integer.<br/>
		///  It is presumed that the caller will cancel the action or show some message if the value is null.
		/// </remarks>
		internal int? GetMultiDocID()
		{
			if (CurrentItem is OnlineDirectoryEntryFile)
			{
				bool result = int.TryParse(((OnlineDirectoryEntryFile)CurrentItem).GetInternalTagValue("[intern]ParentDocID="), out int intValue);
				return result ? intValue : null;
			}
			return null;
		}

		protected override bool ChangeTrackingEnabled
		{
			get { return false; }
		}
	}

    /// <summary>
    /// Lets bindings treat an ICollectionView's current item as a notifying property. Setting
    /// CurrentItem moves the view's currency, and the view's CurrentChanged event raises
    /// PropertyChanged back.
    /// </summary>
    public class CurrentItemHelper : DependencyObject, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ViewProperty =
            DependencyProperty.Register("View", typeof(ICollectionView), typeof(CurrentItemHelper),
                                        new PropertyMetadata(null, ViewChanged));

        public ICollectionView View
        {
            get { return (ICollectionView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <summary>
        /// Moves the CurrentChanged handler from the old view to the new one. It then raises
        /// CurrentItem once, since the new view's current item may differ.
        /// </summary>
        private static void ViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((ICollectionView)e.OldValue).CurrentChanged -= ((CurrentItemHelper)d).CurrentItemChanged;
            }
            if (e.NewValue != null)
            {
                ((ICollectionView)e.NewValue).CurrentChanged += ((CurrentItemHelper)d).CurrentItemChanged;
            }

            ((CurrentItemHelper)d).CurrentItemChanged(null, null);
        }


        public object CurrentItem
        {
            get { return (View != null) ? View.CurrentItem : null; }
            // Ignored while no View is set, in which case the getter returns null.
            set { if (View != null) { View.MoveCurrentTo(value); } }
        }

        private void CurrentItemChanged(object sender, EventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentItem"));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// Converts a tree node to true only when its parent is the root and it is not the parent's
    /// first child. For example, with root children A and B, A gives false, B gives true, and any
    /// grandchild gives false.
    /// </summary>
    [ValueConversion(typeof(TreeNode), typeof(bool))]
	public class IsLaterRootChildConverter : IValueConverter
	{
		private static IsLaterRootChildConverter _Instance;
		private IsLaterRootChildConverter()
		{
		}
		/// <summary>
		/// Lazily creates one shared instance; the constructor is private, so this is the only way
		/// to obtain the converter.
		/// </summary>
		public static IsLaterRootChildConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new IsLaterRootChildConverter();
				}
				return _Instance;
			}
		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null and DBNull give false. Any other non-TreeNode value throws on the cast. The
			// first-child test compares references.
			if (value == null || value is DBNull || ((TreeNode)value).Parent == null || !((TreeNode)value).Parent.isRoot() || ((TreeNode)value).Parent.Children[0] == value)
				return false;
			return true;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// One-way conversion only; converting back always yields null.
			return null;
		}
	}

}
