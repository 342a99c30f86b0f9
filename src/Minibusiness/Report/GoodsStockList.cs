/*
 * Lists stock in a paged grid, filtered by the goods class chosen in an embedded CTypeList tree
 * and by the stock chosen in a selector. Each filter change copies the grid pager's query params,
 * sets ptypeid and ktypeid, and refreshes the pager. A toggle button switches between tree mode,
 * filtered by the selected class, and list mode, where the tree is hidden and ptypeid is 0. The
 * tree's events are wired in the constructor, before Initialize sets its Kind and so loads it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Carpa.Net;
using Carpa.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.GoodsStock.Proxy;

namespace Minibusiness.Report
{
        [WebServiceProxyType( typeof( GoodsStockListServiceProxy ) )]
        public partial class GoodsStockList : Form
        {
                public GoodsStockList()
                {
                        InitializeComponent();
                        // Overrides the tree's default root of 1 before the tree loads; PageParams
                        // gets the same 0 below.
                        this.tree.RootId = 0;
                        tree.IsInitingLoad = true;
                        // Must be attached here, before the tree's Init, which forwards only the
                        // handlers present at that time.
                        tree.TreeNodeClick += tree_TreeNodeClick;
                        tree.RemoveNodeEventHandler += tree_RemoveNodeEventHandler;
                        // Deleting a class is checked for goods still under it, as in the goods list.
                        this.tree.RemovingNode += Service.IsIncludeGoods;
                        PageParams["nodeid"] = tree.RootId;
                }
                /// <summary>
                /// 分类树上选择一个结点
                /// </summary>
                /// <param name="sender"></param>
                /// <param name="e"></param>
                private void tree_TreeNodeClick( object sender, EventArgs e )
                {
                        GetSelectedNodeGoods();

                }

                /// <summary>
                /// 每当分类树上删除一个结点事都会执行此方法
                /// </summary>
                /// <param name="sender"></param>
                /// <param name="e"></param> 
                /// <returns>返回true为继续执行删除节点的操作,返回false为不继续执行删除节点的操作</returns>
                private bool tree_RemoveNodeEventHandler( object sender, BaseInfo.TreeNodeRemoveEventArgs e )
                {
                        // Always lets the delete go on; the goods check is made later by
                        // Service.IsIncludeGoods through RemovingNode.
                        ulong classId = ((IHashObject)e.Node.Data).GetValue<ulong>( ClassModel.ID );
                        return true;
                }

                private void GetSelectedNodeGoods()
                {
                        // Nothing is queried until a node that carries data is selected.
                        if ( this.tree.tree.SelectedNode == null || this.tree.tree.SelectedNode.Data == null )
                                return;
                        IHashObject data = (IHashObject)tree.tree.SelectedNode.Data;
                        IHashObject parms = grid.Pager.QueryParams.Clone();
                        parms["ptypeid"] = data.GetValue<ulong>( ClassModel.ID );
                        // ktypeid is reset to 0 here, so a chosen stock is not applied when
                        // filtering by class.
                        parms["ktypeid"] = 0;
                        grid.Pager.Refresh( parms );
                }

                public new GoodsStockListServiceProxy Service
                {
                        get { return (GoodsStockListServiceProxy)base.Service; }
                }

                public override void Initialize()
                {
                        base.Initialize();
                        // Setting Kind makes the tree load its nodes if it has not done so yet.
                        this.tree.Kind = MinibusinessWeb.BaseInfo.Proxy.ClassKind.Goods;
                        path.Text = "库存信息";
                }
                private void Stock_SelectorSelected( object sender, SelectorSelectedEventArgs e )
                {
                        Minibusiness.Selectors.KtypeSelector kType = e.Form as Minibusiness.Selectors.KtypeSelector;
                        // Reads the selected row of the selector's grid.
                        SetSelectorEditValue( kType.grid.SelectedRowData, (SelectorEdit)sender );
                       
                }

                private void SetSelectorEditValue( IHashObject data, SelectorEdit edit )
                {
                        // With no selected row, an empty HashObject stands in, so the reads below
                        // do not run on null.
                        data = data ?? new HashObject();
                        Stock.Value = data.GetValue<ulong>( edit.DataField );
                        Stock.Text = data.GetValue<string>( "kfullname" );
                        DataBindByKTypeId( data.GetValue<ulong>( edit.DataField ) );
                }


                private void DataBindByKTypeId( ulong ktypeid )
                {
                        ulong nodeid;
                        // With the tree hidden or nothing selected, ptypeid is 0, as in list mode.
                        if ( tree.tree.SelectedNode == null || tree.tree.SelectedNode.Data == null || !tree.IsVisible)
                                nodeid = 0;
                        else
                        {
                                IHashObject data = (IHashObject)tree.tree.SelectedNode.Data;
                                nodeid = data.GetValue<ulong>( ClassModel.ID );
                        }
                        IHashObject obj = grid.Pager.QueryParams.Clone();
                        obj["ptypeid"] = nodeid;
                        obj["ktypeid"] = ktypeid;
                        grid.Pager.Refresh( obj );
                }

                private void List_Click( object sender, EventArgs e )
                {
                        // The button text holds the mode: 列表 means the tree is shown and a click
                        // switches to the list.
                        if(this.list.Text=="列表")
                        {
                                //隐藏树
                                this.tree.IsVisible = false;
                                this.list.Text = "分组";
                                this.tree.Width = 0;

                                // With no stock chosen, ktypeid is 0; otherwise it is the chosen
                                // stock's ID. The class filter is dropped either way.
                                if ( null == Stock.Value )
                                {
                                        IHashObject parms = grid.Pager.QueryParams.Clone();
                                        parms["ptypeid"] = 0;
                                        parms["ktypeid"] = 0;
                                        grid.Pager.Refresh( parms );
                                }
                                else
                                {
                                        IHashObject parms = grid.Pager.QueryParams.Clone();
                                        parms["ptypeid"] = 0;
                                        parms["ktypeid"] = (ulong)Stock.Value;
                                        grid.Pager.Refresh( parms );
                                }
                                
                        }
                        else
                        {
                                this.tree.IsVisible = true;
                                this.list.Text = "列表";
                                // Back in tree mode the width is restored to 200 and goods are
                                // requested for the selected node, with ktypeid 0.
                                this.tree.Width = 200;
                                GetSelectedNodeGoods();
                        }
                }
        }
}
