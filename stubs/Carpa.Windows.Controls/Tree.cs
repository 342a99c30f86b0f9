// Stand-in for the Carpa framework, which cannot be had: the tree and its nodes, over WPF's TreeView.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;

namespace Carpa.Windows.Controls
{
    public class TreeView : System.Windows.Controls.TreeView
    {
        public event EventHandler TreeNodeClick;

        /// <summary>Raised for each node put into the tree.</summary>
        public event EventHandler<TreeNodeRenderingEventArgs> TreeNodeRendering;

        public IList<TreeNode> ChildNodes
        {
            get { return Items.OfType<TreeNode>().ToList(); }
        }

        public TreeNode SelectedNode
        {
            get { return SelectedItem as TreeNode; }
            set
            {
                if (value != null)
                    value.IsSelected = true;
                else if (SelectedNode != null)
                    SelectedNode.IsSelected = false;
            }
        }

        public new bool IsVisible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The flat list of rows: a node per row (Text its fullname, Data the row) under the node of
        /// the row whose id is its parentid; a row whose parent is not in the list is a top node.
        /// </summary>
        public object DataSource
        {
            set
            {
                Items.Clear();
                List<IHashObject> rows = Hashes.Of(value).ToList();
                var nodes = new Dictionary<string, TreeNode>();
                foreach (IHashObject row in rows)
                    nodes[row.GetValue<string>("id")] = new TreeNode { Text = row.GetValue<string>("fullname"), Data = row };
                foreach (IHashObject row in rows)
                {
                    TreeNode parent;
                    nodes.TryGetValue(row.GetValue<string>("parentid") ?? "", out parent);
                    AppendChild(nodes[row.GetValue<string>("id")], parent);
                }
            }
        }

        /// <summary>Adds the node under parent, or at the top when parent is null.</summary>
        public void AppendChild(TreeNode node, TreeNode parent)
        {
            (parent == null ? Items : parent.Items).Add(node);
            TreeNodeRendering?.Invoke(this, new TreeNodeRenderingEventArgs(node));
        }

        /// <summary>
        /// TreeNodeClick comes once the work at hand is done: the nodes come back at once here, so a host
        /// that hooks it after asking for them (CTypeList.Init) still hears of the first node selected.
        /// </summary>
        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            Dispatcher.BeginInvoke(new Action(() => TreeNodeClick?.Invoke(this, EventArgs.Empty)));
        }
    }

    public class TreeNode : TreeViewItem
    {
        public string Text
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public object Data { get; set; }

        public TreeNode ParentNode
        {
            get { return Parent as TreeNode; }
        }

        public IList<TreeNode> ChildNodes
        {
            get { return Items.OfType<TreeNode>().ToList(); }
        }

        public void Remove()
        {
            (Parent as ItemsControl)?.Items.Remove(this);
        }
    }

    public class TreeNodeRenderingEventArgs : EventArgs
    {
        internal TreeNodeRenderingEventArgs(TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; private set; }
    }
}
