/*
 * A folder node in a document-library tree, bound by WPF views. Each node holds its children in
 * Items and its parent in Parent. It delegates create, rename, delete, copy and file lookups to
 * its DokumentenBibliothek. Structural changes raise Items, Children and FlatTree notifications on
 * the node and every ancestor so bound views refresh. Read-only state is inherited from the
 * library and the ancestors unless pinned. While a search text is set, Children yields a single
 * SearchTreeNode in place of the real children. Titles of "[intern]" folders keep a trailing
 * parenthesised part, and only its inner text is shown as Title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using Raldero.Components.UI;

namespace Priletra.life
{
	public class TreeNode : ViewModelBase
	{
		/// <summary>
		/// A non-null Path marks a local node; null marks an online one, see IsOnlineTreeNode.
		/// </summary>
		public string Path;
		public long? LinkID;
		public int ID;
		private bool? _IsReadOnly;
		private readonly DokumentenBibliothek _Bibliothek;
		private TreeNode _Parent;
		private bool _IsExpanded;
		private TreeNode _SearchNode;
		/// <summary>
		/// When true, the Title setter stores the value directly without renaming through the
		/// library.
		/// </summary>
		public bool UpdateTitel = false;

		/// <summary>
		/// internDirectoryRegex needs "[intern]" followed by a closing parenthesised group,
		/// allowing one level of nesting. directoryRegex captures that group's inner text plus its
		/// closing parenthesis. Example: "[intern] Docs (a (b))" gives "a (b))".
		/// </summary>
		private static readonly Regex internDirectoryRegex = new Regex(@"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$", RegexOptions.Compiled);
		private static readonly Regex directoryRegex = new Regex(@"[^\(]*(\([^\(]*\)[^\(]*)*\)$", RegexOptions.Compiled);

		public event updateDirectoryEventHandler updateDirectory;

		public delegate void updateDirectoryEventHandler(object sender, EventArgs e);

		protected string _Title;

		public TreeNode(string Path, string Title, long? LinkID, DokumentenBibliothek Bibliothek) : this(Bibliothek, Title)
		{
			this.Path = Path;
			this.LinkID = LinkID;
		}



		public TreeNode(int ID, string Title, long? LinkId, DokumentenBibliothek Bibliothek) : this(Bibliothek, Title)
		{
			LinkID = LinkId;
			this.ID = ID;
		}

		public string RootPath
		{
			get
			{
				// Example: a root has no parent, so its ParentRootPath is its Guid; its child "A"
				// with ID 7 gives "<guid>/A[7]". IDs of 0 or less add no suffix.
				return ParentRootPath + "/" + Title + (ID > 0 ? $"[{ID}]" : "");
			}
		}


		public string ParentRootPath
		{
			get
			{
				// A per-instance Guid stands in for a root's path, so paths from different trees
				// differ.
				return Parent?.RootPath ?? Guid.ToString();
			}
		}

		/// <summary>
		/// Lists all descendants depth-first in pre-order, excluding this node; it goes through
		/// Children, so during a search it walks the search node.
		/// </summary>
		public IEnumerable<TreeNode> FlatTree => Children.SelectMany(x => new[] { x }.Concat(x.FlatTree));

		public bool IsOnlineTreeNode => Path == null;
		public bool IsLocalTreeNode => Path != null;

		public bool IsReadOnly
		{
			get
			{
				if (_IsReadOnly == null)
				{
					// Unless pinned, computed on each read so the rule is always inherited from
					// the current ancestors.
					return (Bibliothek?.IsReadOnly ?? false) || (Parent?.IsReadOnly ?? false);
				}

				return (bool)_IsReadOnly;
			}
			set
			{
				// Only true can be pinned; assigning false removes the pin and returns the node to
				// the inherited value, which may still be true.
				if (value == true)
					_IsReadOnly = true;
				else
					_IsReadOnly = null;

				Changed("IsReadOnly");
			}
		}

		public DokumentenBibliothek Bibliothek => _Bibliothek;

		public TreeNode Parent
		{
			get
			{
				return _Parent;
			}
			set
			{
				_Parent = value;
				// Re-parenting drops any pinned read-only flag, so a moved node inherits from its
				// new ancestors.
				_IsReadOnly = null;
				Changed("Parent");
				Changed("IsReadOnly");

			}
		}

		public string Search
		{
			get { return GetValue<string>("Search"); }
			set { SetValue(value, SearchChanged, "Search"); }
		}

		private void SearchChanged()
		{
			// Keeps the search node's text in step with this node's.
			if (_SearchNode != null) _SearchNode.Search = Search;

			Changed("Children");
			UpdateFlatTree();

		}

		public bool IsExpanded
		{
			get
			{
				return _IsExpanded;
			}
			set
			{
				_IsExpanded = value;
				Changed("IsExpanded");
			}
		}

		public bool IsnewGroup { get; set; }

		public List<TreeNode> Items { get; set; } = new List<TreeNode>();
		public virtual IList<TreeNode> Children
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Search))
				{
					return Items;
				}
				if (_SearchNode == null)
				{
					// Created once with no library and no parent, then reused for later search
					// texts.
					_SearchNode = new SearchTreeNode(Search, "Suchergebnisse");
				}

				// A new list on each read, so callers changing it leave the tree untouched.
				return new[] { _SearchNode }.ToList();
			}
		}

		public void Remove(TreeNode node)
		{
			if (Items.Contains(node))
			{
				Items.Remove(node);
				var tmp = this;
				while (tmp != null)
				{
					// Notifies this node and every ancestor so every bound level refreshes.
					tmp.Changed("Items");
					tmp.Changed("Children");
					UpdateFlatTree();
					tmp = tmp.Parent;
				}
			}
		}

		public void Clear()
		{
			Items.Clear();
			var tmp = this;
			while (tmp != null)
			{
				tmp.Changed("Items");
				tmp.Changed("Children");
				UpdateFlatTree();
				tmp = tmp.Parent;
			}
		}

		public virtual string Title
		{
			get
			{
				var title = _Title;
				// Example: a stored "[intern] Docs (x)" reads as "x", the inner text of the
				// trailing group minus its closing parenthesis.
				if (internDirectoryRegex.IsMatch(title))
				{
					var match = directoryRegex.Match(title).Value;
					return match.Substring(0, match.Length - 1);
				}
				return title;
			}
			set
			{
				// Nodes without a library, or with UpdateTitel set, take the value without any
				// rename.
				if (Bibliothek == null || UpdateTitel)
				{
					_Title = value;
				}
				else if (!(internDirectoryRegex.IsMatch(_Title) ^ internDirectoryRegex.IsMatch(value)))
				{
					// Reached when the old and new titles are both intern or both plain; values
					// over 255 characters are cut to 255.
					if (value.Length > 255) value = value.Substring(0, 255);

					// The stored title changes only if the library rename succeeds; a blank stored
					// title, as on a fresh node, takes the value regardless.
					if (_Title != value && !IsReadOnly && Bibliothek.Rename(this, value))
						_Title = value;
					else if (string.IsNullOrWhiteSpace(_Title))
						_Title = value;
				}
				else if (internDirectoryRegex.IsMatch(_Title) && !string.IsNullOrWhiteSpace(value))
				{
					// Only the trailing group of an intern title is replaced. Example: "[intern]
					// Docs (x)" with value "y" gives "[intern] Docs (y)", which reads back as "y".
					var NewValue = Regex.Replace(_Title, @"\([^\(]*(\([^\(]*\)[^\(]*)*\)$", "(" + value + ")");
					// Truncates the inner text so the whole stays at 255. Example: with a
					// 10-character rest and a 290-character value, the value is cut to 245.
					if (NewValue.Length > 255)
						NewValue = Regex.Replace(_Title, @"\([^\(]*(\([^\(]*\)[^\(]*)*\)$", "(" + value.Substring(0, 255 - (NewValue.Length - value.Length)) + ")");

					if (_Title != NewValue && !IsReadOnly && Bibliothek.Rename(this, NewValue))
						_Title = NewValue;
					else if (string.IsNullOrWhiteSpace(_Title))
						_Title = value;
				}
				else
				{
					// A plain title receiving an intern one, or an intern title receiving a blank
					// value, is stored without a library rename.
					_Title = value;

				}
				Changed("Title");
			}

		}

		/// <summary>
		/// The stored title, including an intern folder's full text, as opposed to the displayed
		/// Title.
		/// </summary>
		public string internTitle
		{
			get
			{
				return _Title;
			}
		}


		public TreeNode() : this(null, "")
		{

		}


		Guid Guid = Guid.NewGuid();
		public TreeNode(DokumentenBibliothek Bibliothek, string Title)
		{
			this._Bibliothek = Bibliothek;
			_Title = Title;
		}

		public bool isRoot()
		{
			return Parent == null;
		}

		class TreeNodeComparer : IComparer<TreeNode>
		{
			public int Compare(TreeNode x, TreeNode y)
			{
				// Orders by displayed Title, ignoring case.
				return string.Compare(x.Title, y.Title, StringComparison.OrdinalIgnoreCase);
			}
		}

		public void AddSorted(TreeNode item)
		{
			// Removing first means re-adding an existing child moves it to its sorted place.
			if (Items.Contains(item))
				Items.Remove(item);

			item.Parent = this;
			// BinarySearch assumes Items is already sorted by this comparer. Example: Items
			// "a","c" with "B" gives ~1, so "B" is inserted at index 1.
			var index = Items.BinarySearch(item, new TreeNodeComparer());

			if (index < 0)
			{
				index = ~index;
			}
			Items.Insert(index, item);

			// Without a WPF Application, the calling thread's dispatcher is used, which always has
			// access; otherwise Invoke blocks until the UI thread has raised the notifications.
			var dispatcher = System.Windows.Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
			if (dispatcher.CheckAccess())
			{
				UpdateUiChanges();
			}
			else
			{
				dispatcher.Invoke(new Action(UpdateUiChanges));
			}
		}

		internal void UpdateUiChanges()
		{
			try
			{
				var tmp = this;
				while (tmp != null)
				{
					tmp.Changed("Items");
					tmp.Changed("Children");
					tmp = tmp.Parent;
				}
				UpdateFlatTree();
			}
			catch (Exception ex)
			{
				// Exceptions thrown by notification handlers are written to the console and not
				// rethrown.
				Console.WriteLine(ex);
			}
		}

		/// <summary>
		/// Unlike AddSorted, appends without sorting or checking whether the node is already
		/// present.
		/// </summary>
		public void Add(TreeNode item)
		{
			item.Parent = this;
			Items.Add(item);
			var tmp = this;
			while (tmp != null)
			{
				tmp.Changed("Items");
				tmp.Changed("Children");
				UpdateFlatTree();
				tmp = tmp.Parent;
			}
		}

		public virtual DirectoryEntryFile CreateFile(Stream FileStream, string Filename, long? LinkID = null, int? FileExtensionID = null, int? crc = null, int? version = null)
		{
			// The creation methods return null on a read-only node instead of calling the library.
			if (!IsReadOnly)
				return Bibliothek.CreateFile(FileStream, this, Filename, LinkID, FileExtensionID, crc, true, version);

			return null;
		}

		public virtual DirectoryEntryFile CreateFile(byte[] Data, string Filename, long? LinkID = null, int? FileExtensionID = null)
		{
			if (!IsReadOnly)
				return Bibliothek.CreateFile(Data, this, Filename, LinkID, FileExtensionID);

			return null;
		}

		public virtual TreeNode CreateDirectory(string Bezeichnung, long? LinkID = null)
		{
			if (!IsReadOnly)
				return Bibliothek.CreateDirectory(this, Bezeichnung, LinkID);

			return null;
		}

		public virtual List<DirectoryEntry> GetFileList(bool ExcludeDirectoryNavigators = false)
		{
			return Bibliothek.GetFileList(this, ExcludeDirectoryNavigators);
		}

		public virtual bool Delete()
		{
			return ((!IsReadOnly) && Bibliothek.Delete(this));
		}

		public virtual DirectoryEntryFile AddFile(string File, int? FileExtensionID = null)
		{
			if (!IsReadOnly)
				return Bibliothek.Copy(File, this, FileExtensionID);

			return null;
		}

		public virtual bool Rename(string NewName)
		{
			if (!IsReadOnly)
			{
				return Title == NewName;
			}
			return false;
		}

		public virtual bool Move(TreeNode Target)
		{
			return Bibliothek.Move(this, Target);
		}

		public virtual DirectoryEntryDirectory Copy(TreeNode Target)
		{
			return Bibliothek.Copy(this, Target);
		}

		public TreeNode GetChildDirectoryIfExist(long LinkID)
		{
			// SingleOrDefault throws if two children share the LinkID.
			return Items.Where((node) => node.LinkID == LinkID).SingleOrDefault();
		}

		/// <summary>
		/// Looks the child up by LinkID first. Failing that, it adopts a same-named child without a
		/// LinkID, or else creates one. A child found by LinkID is retitled, which may rename it
		/// through the library.
		/// </summary>
		public TreeNode GetOrCreateChildDirectory(long LinkID, string DirectoryName)
		{
			var Directory = GetChildDirectoryIfExist(LinkID);

			if (Directory == null)
			{

				if (IsReadOnly) return null;

				Directory = GetChildDirectoryIfExist(DirectoryName, true);
				if (Directory == null)
					return CreateDirectory(DirectoryName, LinkID);
				((OnlineDokumentenBibliothek)Directory.Bibliothek).setLinkID(Directory, LinkID);
				// The cast requires the child's library to be an OnlineDokumentenBibliothek; any
				// other type throws InvalidCastException.
				if (Directory.LinkID == LinkID)
					return Directory;

				//HAck LinkId wird nicht gesetzt, halt immer neu Anlegen
				return CreateDirectory(DirectoryName, LinkID);


			}
			Directory.Title = DirectoryName;
			return Directory;
		}

		public TreeNode GetOrCreateChildDirectory(string DirectoryName, long? LinkID = null)
		{
			// A read-only node only looks children up and never creates them.
			if (IsReadOnly)
			{
				if (LinkID == null)
					return GetChildDirectoryIfExist(DirectoryName, false);
				return GetChildDirectoryIfExist(LinkID.Value);
			}

			if (LinkID == null)
				return GetOrCreateChildDirectory(DirectoryName);

			return GetOrCreateChildDirectory(LinkID.Value, DirectoryName);

		}

		/// <summary>
		/// For an intern name, matches by the part before the trailing group, then retitles the
		/// child. Example: "[intern] Docs (x)" matches a child stored as "[intern] Docs (old)" and
		/// renames it. Plain names compare displayed Titles; both comparisons ignore case.
		/// </summary>
		public TreeNode GetChildDirectoryIfExist(string DirectoryName, bool LinkIDMustBeNothing = false)
		{
			if (internDirectoryRegex.IsMatch(DirectoryName))
			{
				var matchStr = directoryRegex.Match(DirectoryName).Value;
				var storeStr = DirectoryName.Substring(0, DirectoryName.Length - matchStr.Length);
				foreach (var node in Items)
				{
					if (node._Title.ToLower().StartsWith(storeStr.ToLower()))
					{
						// With LinkIDMustBeNothing set, children that already have a LinkID are
						// skipped.
						if (!node.LinkID.HasValue || LinkIDMustBeNothing == false)
						{
							// An empty trailing "()" yields ")" and leaves the matched child's
							// title alone.
							if ((node._Title.ToLower() != DirectoryName.ToLower() && matchStr != ")"))
								node.Title = DirectoryName;
							return node;
						}
					}
				}
			}
			else
			{
				foreach (var node in Items)
				{
					if (node.Title.ToLower() == DirectoryName.ToLower())
					{
						if (!node.LinkID.HasValue || LinkIDMustBeNothing == false)
						{
							return node;
						}
					}
				}
			}
			return null;
		}

		public TreeNode GetOrCreateChildDirectory(string DirectoryName)
		{
			var Directory = GetChildDirectoryIfExist(DirectoryName);
			if (Directory != null)
			{
				return Directory;
			}

			if (IsReadOnly) return null;

			// A new child takes this folder's LinkID, as copied and moved folders and a linked
			// root's standard subfolders do.
			return CreateDirectory(DirectoryName, LinkID);
		}

		public virtual List<DirectoryEntryDirectory> GetChildDirectorys()
		{
			var deList = new List<DirectoryEntryDirectory>();
			foreach (var directory in Items)
			{
				// Each child is wrapped with this node as its parent.
				deList.Add(new DirectoryEntryDirectory(Bibliothek, this, directory));
			}
			return deList;
		}

		public virtual DirectoryEntryDirectory ToDirectoryEntry()
		{
			// A root passes itself as its own parent.
			return new DirectoryEntryDirectory(Bibliothek, Parent ?? this, this);
		}

		public virtual bool HasFileRecusive(string Filename, bool LinkIDMustBeNothing = false)
		{
			// A node without a library, such as a search node, searches its children, which can
			// ask their own libraries.
			if (Bibliothek == null)
			{
				foreach (var node in Children)
				{
					if (node.HasFileRecusive(Filename, LinkIDMustBeNothing))
						return true;
				}

				return false;
			}

			return Bibliothek.HasFileRecusive(this, Filename, LinkIDMustBeNothing: LinkIDMustBeNothing);
		}

		public virtual bool HasFile(string Filename, bool LinkIDMustBeNothing = false)
		{
			return Bibliothek.HasFile(this, Filename, LinkIDMustBeNothing: LinkIDMustBeNothing);
		}

		public virtual int CountFilesWithLinkID(long LinkID)
		{
			return Bibliothek.CountFilesWithLinkID(this, LinkID);
		}

		public virtual DirectoryEntryFile GetFile(string Filename, bool LinkIDMustBeNothing = false)
		{
			return Bibliothek.GetFile(this, Filename, LinkIDMustBeNothing: LinkIDMustBeNothing);
		}

		public virtual DirectoryEntryFile GetFile(long LinkID)
		{
			return Bibliothek.GetFile(this, LinkID);
		}

		public virtual DirectoryEntryFile GetFile(string Filename, long LinkID)
		{
			return Bibliothek.GetFile(this, LinkID, Filename: Filename);
		}


		/// <summary>
		/// Refreshes depth-first, children before parents, then raises updateDirectory.
		/// </summary>
		public void update()
		{
			foreach (var node in Items)
			{
				node.update();
			}
			Changed("Items");
			Changed("Children");
			UpdateFlatTree();
			updateDirectory?.Invoke(this, EventArgs.Empty);
		}



		protected override bool ChangeTrackingEnabled => false;

		private uint Hash()
		{
			// Subtracting int.MinValue shifts the title hash into 0 to 2^32-1 (hash -1 gives
			// 2147483647); child hashes are added modulo 2^32.
			long Result = (long)Title.GetHashCode() - int.MinValue;

			foreach (var node in Children)
			{
				Result = (Result + node.Hash()) % (((long)uint.MaxValue) + 1);
			}

			return (uint)Result;
		}

		/// <summary>
		/// Raises FlatTree here and, recursively, on every ancestor; exceptions are written to the
		/// console at each level.
		/// </summary>
		private void UpdateFlatTree(bool force = false)
		{
			try
			{
				Changed("FlatTree");
				Parent?.UpdateFlatTree(force);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		/// <summary>
		/// True when the target is this node or lies below it, and only when both share the same
		/// library.
		/// </summary>
		internal bool IsParentOf(TreeNode targetTreeNode)
		{
			if (Bibliothek == targetTreeNode.Bibliothek)
			{
				var Parent = targetTreeNode;
				while (Parent != null)
				{
					if (Parent == this)
					{
						return true;
					}
					Parent = Parent.Parent;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Written from TreeNode's Children (no part holds it): the single node a tree shows in place
	/// of its children while a search text is set; the owning node keeps its Search in step. Its
	/// own children are its Items, so it never nests a further search node.
	/// </summary>
	public class SearchTreeNode : TreeNode
	{
		/// <summary>
		/// No library, so Title values are stored directly and file lookups recurse through the
		/// children.
		/// </summary>
		public SearchTreeNode(string Search, string Title) : base(null, Title)
		{
			this.Search = Search;
		}

		public override IList<TreeNode> Children => Items;
	}
}
