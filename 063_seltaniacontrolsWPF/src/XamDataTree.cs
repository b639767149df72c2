using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Tree over ItemsSource whose entries are reached as <see cref="XamDataTreeNode"/>s (Nodes,
    /// ActiveNode). A node's children are the collection named by the Key of a GlobalNodeLayouts
    /// entry that the item has, else the item itself when it is a collection.
    /// </summary>
    public class XamDataTree : TreeView
    {
        private List<XamDataTreeNode> _Nodes;
        private XamDataTreeNode _ActiveNode;

        public ObservableCollection<NodeLayout> GlobalNodeLayouts { get; } = new();

        public event EventHandler<ActiveNodeChangedEventArgs> ActiveNodeChanged;

        public class ActiveNodeChangedEventArgs : EventArgs
        {
            public XamDataTreeNode OriginalActiveTreeNode { get; set; }
            public XamDataTreeNode NewActiveTreeNode { get; set; }
        }

        /// <summary>The nodes of the top level, one per item of ItemsSource.</summary>
        public IEnumerable<XamDataTreeNode> Nodes => _Nodes = CreateNodes(ItemsSource, null, _Nodes);

        public XamDataTreeNode ActiveNode
        {
            get => _ActiveNode;
            set
            {
                if (_ActiveNode == value)
                    return;
                var Old = _ActiveNode;
                _ActiveNode = value;
                ActiveNodeChanged?.Invoke(this, new ActiveNodeChangedEventArgs { OriginalActiveTreeNode = Old, NewActiveTreeNode = value });
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            _Nodes = null;
            _ActiveNode = null;
            if (ItemTemplate == null && GlobalNodeLayouts.Count > 0)
            {
                // Children and text come from the first layout.
                var Layout = GlobalNodeLayouts[0];
                var Text = new FrameworkElementFactory(typeof(TextBlock));
                Text.SetBinding(TextBlock.TextProperty, new Binding(Layout.DisplayMemberPath ?? ""));
                ItemTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding(Layout.Key), VisualTree = Text };
            }
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            ActiveNode = e.NewValue == null ? null : FindNode(Nodes, e.NewValue);
        }

        private static XamDataTreeNode FindNode(IEnumerable<XamDataTreeNode> NodeList, object Data)
        {
            foreach (var Node in NodeList)
            {
                if (Node.Data == Data)
                    return Node;
                var Found = FindNode(Node.Nodes, Data);
                if (Found != null)
                    return Found;
            }
            return null;
        }

        /// <summary>
        /// One node per item as the items stand now; the node of an item already known is kept, so
        /// nodes stay the same objects while the collections change.
        /// </summary>
        internal List<XamDataTreeNode> CreateNodes(IEnumerable Items, XamDataTreeNode Parent, List<XamDataTreeNode> Known)
            => Items?.Cast<object>().Select(Item => Known?.FirstOrDefault(n => n.Data == Item) ?? new XamDataTreeNode(this, Parent, Item)).ToList() ?? new List<XamDataTreeNode>();

        internal IEnumerable GetChildren(object Data)
        {
            foreach (var Layout in GlobalNodeLayouts)
            {
                if (Layout.Key != null && Data?.GetType().GetProperty(Layout.Key) is { } Property)
                    return Property.GetValue(Data) as IEnumerable;
            }
            return Data is IEnumerable Children and not string ? Children : null;
        }
    }

    /// <summary>
    /// One item of a <see cref="XamDataTree"/>: Data is the item, Nodes its children; IsSelected
    /// and IsExpanded reach the item's TreeViewItem once it exists.
    /// </summary>
    public class XamDataTreeNode : INotifyPropertyChanged
    {
        private readonly XamDataTree Tree;
        private readonly XamDataTreeNode ParentNode;
        private List<XamDataTreeNode> _Nodes;
        private bool _IsSelected;
        private bool _IsExpanded;

        internal XamDataTreeNode(XamDataTree Tree, XamDataTreeNode ParentNode, object Data)
        {
            this.Tree = Tree;
            this.ParentNode = ParentNode;
            this.Data = Data;
        }

        public object Data { get; }

        public IEnumerable<XamDataTreeNode> Nodes => _Nodes = Tree.CreateNodes(Tree.GetChildren(Data), this, _Nodes);

        public bool IsSelected
        {
            get => Container?.IsSelected ?? _IsSelected;
            set
            {
                _IsSelected = value;
                if (Container is { } Item)
                    Item.IsSelected = value;
                Changed(nameof(IsSelected));
            }
        }

        public bool IsExpanded
        {
            get => Container?.IsExpanded ?? _IsExpanded;
            set
            {
                _IsExpanded = value;
                if (Container is { } Item)
                    Item.IsExpanded = value;
                Changed(nameof(IsExpanded));
            }
        }

        private TreeViewItem Container
            => (ParentNode == null ? Tree.ItemContainerGenerator : ParentNode.Container?.ItemContainerGenerator)?.ContainerFromItem(Data) as TreeViewItem;

        public event PropertyChangedEventHandler PropertyChanged;

        private void Changed(string PropertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
    }
}
