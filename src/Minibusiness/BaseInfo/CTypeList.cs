/*
 * Shows a class tree for one ClassKind, loaded from the service under RootId, and lets the user
 * add siblings or children, rename and delete classes through menu handlers. Adding and editing go
 * through CTypeEdit with a cloned copy of the selected node's data. The results come back through
 * callbacks that update the tree, and the parent's SonNum count, in place. Deleting runs in
 * stages: a leaf check, the host's RemoveNodeEventHandler veto, a confirmation through Hotdog,
 * then the host's RemovingNode check before the service delete and node removal. Host forms wire
 * TreeNodeClick, RemoveNodeEventHandler and RemovingNode first, then set Kind, which loads the
 * tree once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Carpa.Net;
using Carpa.Windows;
using Carpa.Windows.Controls;
using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Misc.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Minibusiness.Common;

namespace Minibusiness.BaseInfo
{
        /// <summary>
        /// Returning false stops the delete in DeleteMenuItem_Click before any confirmation is
        /// asked.
        /// </summary>
        public delegate bool TreeNodeRemovingEventHandler(object sender, TreeNodeRemoveEventArgs e);

        /// <summary>
        /// Passes the node about to be deleted to a RemoveNodeEventHandler subscriber; the
        /// constructor is internal, so only this assembly builds it.
        /// </summary>
        public class TreeNodeRemoveEventArgs : EventArgs
        {
                TreeNode node;

                internal TreeNodeRemoveEventArgs(TreeNode treeNode)
                {
                        this.node = treeNode;
                }

                public TreeNode Node
                {
                        get { return node; }
                }
        }

        [WebServiceProxyType( typeof( CTypeListServiceProxy ) )]
        public partial class CTypeList : Form
        {
                /// <summary>
                /// Sent to the service as an int in Init; it stays Goods unless it is set through
                /// the constructor or Kind.
                /// </summary>
                ClassKind classKind = ClassKind.Goods;
                /// <summary>
                /// Guards Init so the nodes are loaded and the click event wired only once, however
                /// many times Initialize runs.
                /// </summary>
                bool isInit = false;
                public CTypeList()
                {
                        InitializeComponent();
                        // Default root; a host can change it before Init runs, as GoodsStockList
                        // sets it to 0.
                        this.RootId = 1;
                }

                public CTypeList( ClassKind classKind)
                    :this()
                {
                        this.classKind = classKind;
                }


                /// <summary>
                /// Init hands the current delegate value of this event to the inner tree, so
                /// handlers must be attached before Init runs; handlers added later are not
                /// forwarded.
                /// </summary>
                public new event EventHandler TreeNodeClick;
                public event TreeNodeRemovingEventHandler RemoveNodeEventHandler;
                /// <summary>
                /// Needed before a confirmed delete: hotdog_Action throws if no handler is
                /// attached, and the handler's callback gets true to keep the class.
                /// </summary>
                public event TreeNodeRemoving RemovingNode;

                /// <summary>
                /// base.Initialize runs on every call, but the tree is loaded only the first time.
                /// </summary>
                public override void Initialize()
                {
                        base.Initialize();
                        if ( isInit ) return;
                        Init();
                        isInit = true;
                }

                public ClassKind Kind
                {
                        get { return classKind; }
                        // Setting Kind before the first Initialize loads the tree for the new
                        // kind; after that the field changes but the loaded nodes stay as they
                        // are.
                        set
                        {
                                classKind = value;
                                if ( !isInit )
                                {
                                        this.Initialize();
                                }
                        }
                }

                /// <summary>
                /// Builds the selected node's chain from the root: for root A, child B and selected
                /// C, the loop yields " A\ B\ C\" and the trailing backslash is trimmed to " A\ B\
                /// C". It is empty when nothing is selected.
                /// </summary>
                public string Path
                {
                        get
                        {
                                StringBuilder path = new StringBuilder();
                                TreeNode node = tree.SelectedNode;
                                while ( node != null )
                                {
                                        path.Insert( 0, String.Format( " {0}\\", node.Text ) );
                                        node = node.ParentNode;
                                }
                                return path.ToString().TrimEnd( new char[] { '\\' } );
                        }
                }

                ulong rootId;
                public ulong RootId
                {
                        get { return rootId; }
                        set { rootId = value; }
                }

                /// <summary>
                /// 树节点是否可视
                /// </summary>
                public new bool IsVisible
                {
                        get
                        {
                                return tree.IsVisible;
                        }
                        set
                        {
                                tree.IsVisible = value;
                        }
                }


                bool isInitingLoad = false;
                public bool IsInitingLoad { get { return isInitingLoad; } set { isInitingLoad = value; } }

                public new CTypeListServiceProxy Service
                {
                        get { return (CTypeListServiceProxy)base.Service; }
                }

                /// <summary>
                /// Asks the service for the nodes of this kind under RootId; the callback binds
                /// them and selects the first top-level node, if there is one. The event wiring and
                /// sizing below run after the request is made, not inside the callback.
                /// </summary>
                private void Init()
                {
                        Service.GetNodes( (int)classKind, RootId, list =>
                        {
                                tree.DataSource = list;
                                if ( tree.ChildNodes.Count > 0 )
                                {
                                        tree.SelectedNode = tree.ChildNodes[0];
                                }
                        } );
                        tree.TreeNodeClick += TreeNodeClick;
                        // The tree takes the form's size as it is at this moment.
                        tree.Width = this.Width;
                        tree.Height = this.Height;
                }

                //节点同级添加操作
                private void AddMenuItem_Click( object sender, EventArgs e )
                {
                        // The editor gets a clone of the selected node's data as the template for
                        // a new sibling; AddItem receives the saved class.
                        CTypeEdit.Add( ((IHashObject)tree.SelectedNode.Data).Clone(), AddItem );
                }

                /// <summary>
                /// Appends the new class under the selected node's parent, which makes it a sibling
                /// of the selection, and counts it in that parent's SonNum; a top-level selection
                /// has no parent data to update.
                /// </summary>
                private void AddItem( IEntity data )
                {
                        IClass item = (IClass)data;
                        TreeNode node = new TreeNode()
                        {
                                Text = item.FullName,
                                Data = item
                        };
                        //在树下添加的节点
                        tree.AppendChild( node, tree.SelectedNode.ParentNode );
                        //满足父节点
                        if ( tree.SelectedNode.ParentNode != null )
                        {
                                IHashObject parentData = (IHashObject)tree.SelectedNode.ParentNode.Data;
                                parentData[ClassModel.SonNum] = parentData.GetValue<int>( ClassModel.SonNum ) + 1;

                        }
                }

                //节点下添加操作
                private void AddChildMenuItem_Click( object sender, EventArgs e )
                {
                        IHashObject parent = ((IHashObject)tree.SelectedNode.Data).Clone();
                        // Turns the clone into a child template: the parent ID becomes the
                        // selected class's ID and the level goes up by one, so ID 7 at level 2
                        // gives ParentID 7 and Level 3.
                        parent[ClassModel.ParentID] = parent[ClassModel.ID];
                        parent[ClassModel.Level] = parent.GetValue<uint>( ClassModel.Level ) + 1;
                        CTypeEdit.Add( parent, AddChildItem );
                }

                /// <summary>
                /// Counts the new child in the selected node's SonNum and appends it under the
                /// selected node.
                /// </summary>
                private void AddChildItem( IEntity data )
                {
                        IClass item = (IClass)data;
                        TreeNode node = new TreeNode()
                        {
                                Text = item.FullName,
                                Data = item
                        };
                        IHashObject selectedData = (IHashObject)tree.SelectedNode.Data;
                        selectedData[ClassModel.SonNum] = selectedData.GetValue<int>( ClassModel.SonNum ) + 1;
                        tree.AppendChild( node, tree.SelectedNode );
                }
                //编辑操作
                private void UpdateMenuItem_Click( object sender, EventArgs e )
                {
                        // Edit gets a clone; EditItem then replaces the node's data with the saved
                        // class.
                        CTypeEdit.Edit( ((IHashObject)tree.SelectedNode.Data).Clone(), EditItem );

                }

                private void EditItem( IEntity data )
                {
                        IClass item = (IClass)data;
                        tree.SelectedNode.Data = item;
                        tree.SelectedNode.Text = item.FullName; //当修改分类的名称时，刷新树
                }

                //删除操作
                private void DeleteMenuItem_Click( object sender, EventArgs e )
                {
                        // Only leaf classes are deleted; for a node with children the click does
                        // nothing and shows no message.
                        if ( tree.SelectedNode.ChildNodes.Count > 0 )
                        {
                                return;
                        }
                        // A host's check may stop the delete before it is confirmed.
                        if ( RemoveNodeEventHandler != null && !RemoveNodeEventHandler( this, new TreeNodeRemoveEventArgs( tree.SelectedNode ) ) )
                        {
                                return;
                        }
                        // 询问是否要删除该记录
                        Hotdog<ulong> hotdog = new Hotdog<ulong>();
                        hotdog.Message = "确定要删除该记录吗？";
                        IHashObject nodeData = (IHashObject)tree.SelectedNode.Data;
                        // The class ID goes in Param, matching the ulong that hotdog_Action takes.
                        hotdog.Param = nodeData.GetValue<ulong>( ClassModel.ID );
                        hotdog.Action += hotdog_Action;
                        hotdog.Start();
                }

                /// <summary>
                /// Runs once the delete is confirmed. It captures the selected node now, so the
                /// callback removes that node even if the selection changes before the reply.
                /// </summary>
                private void hotdog_Action( ulong classId, WebServiceSucceedEventHandler onSuccess )
                {
                        if ( RemovingNode == null )
                                throw new NotImplementedException( "请实现删除节点调用事件" );
                        TreeNode node = tree.SelectedNode;
                        // The host's check decides the outcome; only a false result goes on to the
                        // delete.
                        RemovingNode( classId, new WebServiceSucceedEventHandler<bool>( result =>
                        {
                                        // True means the class still holds records, so it stays.
                                        if ( result ) return;
                                        // The tree node is removed right after the delete request
                                        // is issued, without waiting for a reply, since no
                                        // callback is passed.
                                        Service.DeleteNode( classId, null );
                                        if ( node.ParentNode != null )
                                        {
                                                IHashObject obj = (IHashObject)node.ParentNode.Data;
                                                // Decrements the parent's SonNum before Remove,
                                                // while ParentNode can still be reached through the
                                                // node.
                                                obj[ClassModel.SonNum] = obj.GetValue<int>( ClassModel.SonNum ) - 1;
                                        }
                                        node.Remove();
                        } ) );
                }

                private void tree_TreeNodeRendering( object sender, TreeNodeRenderingEventArgs e )
                {
                        // Expands each node as it renders, so the whole tree shows open.
                        e.Node.IsExpanded = true;
                }
        }
}
