/*
 * A product list form that pairs a class tree with a paged grid. Tree node clicks, the list/group
 * toggle and the search dialog each clone the pager's current query params, override only
 * searchMode and either classId or the search fields, and refresh the grid. Each refresh callback
 * then updates the path label, the toggle caption or the tree's visibility. Add, copy-add, edit
 * and double-click open PTypeEdit with start data and a callback: Added appends the returned
 * entity to the grid, and Edited replaces the selected row. Delete builds a Hotdog from the
 * selected row's id.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;

using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

using MinibusinessWeb.Common.Model;
using Minibusiness.Misc;
using Carpa.Net;
using Minibusiness.Common;
using MessageBox = Carpa.Windows.Common.MessageBox;


namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof(PTypeListServiceProxy))]
    // 这是一个表格编辑窗口。
    public partial class PTypeList : Form
    {
        public override void Initialize()
        {
            base.Initialize();

            tree.Kind = ClassKind.PType;

            // The label starts at the root text, and tree clicks replace it with the same prefix
            // plus tree.Path.
            path.Text = "全部商品";
        }
        /// <summary>
        /// 树状结构节点点击操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_TreeNodeClick(object sender, EventArgs e)
        {
            //列表形式
            IHashObject pageParams = grid.Pager.QueryParams.Clone();
            // Cloning keeps the other pager params while these keys are overridden. Setting
            // searchMode to false leaves any text search that Search_Click turned on.
            pageParams["searchMode"] = false;

            //以ID来方便检索
            pageParams["classId"] = GetSelectedClassId();
            // The label update is passed as the refresh callback, so the path is shown together
            // with the refreshed rows.
            grid.Pager.Refresh(pageParams, () => path.Text = " 全部商品\\" + tree.Path);
        }

        public PTypeList()
        {
            this.InitializeComponent();

            // Root id 0 is also what GetSelectedClassId returns with no node selected, and what
            // List_Click sends in list mode, so classId 0 stands for the whole tree.
            tree.RootId = 0;
            tree.IsInitingLoad = true;
            tree.TreeNodeClick += tree_TreeNodeClick;

            // Service is read here in the constructor, so the proxy must already be reachable
            // before Initialize runs; node removal then goes through its IsIncludeGoods method.
            this.tree.RemovingNode += Service.IsIncludeGoods;
            PageParams["classId"] = tree.RootId;
        }

        public PTypeListServiceProxy Service
        {
            get { return (PTypeListServiceProxy)base.Service; }
        }

        // 新增
        private void EmptyAdd_Click(object sender, EventArgs e)
        {
            IHashObject initData = new HashObject();
            // The class for a new product comes from the selected grid row first, then from the
            // selected tree node. With neither selected, the user is asked to pick a node and no
            // editor opens.
            if (grid.SelectedRowData != null)
            {
                initData[PTypeModel.ClassID] = grid.SelectedRowData[PTypeModel.ClassID];
                initData[PTypeModel.ClassName] = grid.SelectedRowData[PTypeModel.ClassName];
            }
            else
            {
                if (tree.tree.SelectedNode != null)
                {
                    initData[PTypeModel.ClassID] = ((IHashObject)tree.tree.SelectedNode.Data).GetValue<string>(ClassModel.ID);
                    initData[PTypeModel.ClassName] = ((IHashObject)tree.tree.SelectedNode.Data).GetValue<string>(ClassModel.FullName);
                }
                else
                {
                    MessageBox.Show("请选择结点再添加！");
                    return;
                }
            }

            // New products start with IsDeleted false, and whatever entity the editor returns is
            // appended by Added.
            initData[PTypeModel.IsDeleted] = false;
            PTypeEdit.Add(initData, Added);
        }

        // 复制新增
        private void CopyAdd_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null)
                return;

            // A copy of the selected row is passed as the start data for a new product.
            PTypeEdit.Add(grid.SelectedRowData.Clone(), Added);
        }

        // 编辑
        private void Edit_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null)
                return;

            PTypeEdit.Edit(grid.SelectedRowData.Clone(), Edited);
        }

        private void Edited(IEntity data)
        {
            // The entity replaces the row that is selected when the callback runs, so the
            // selection must not move while the editor is open.
            grid.ModifySelectedRowData(data);
        }

        private void Added(IEntity data)
        {
            grid.AppendRowData(data);
        }

        // 删除
        private void Delete_Click(object sender, EventArgs e)
        {
            // An index of -1 means no row is selected; otherwise the row's id is read as ulong.
            if (grid.SelectedRowIndex == -1)
                return;

            ulong id = grid.SelectedRowData.GetValue<ulong>(PTypeModel.ID);

            // The Hotdog carries the confirmation text, the service delete as its action, the row
            // id as its parameter, and removal of the selected grid row as its teardown.
            Hotdog<ulong> dog = new Hotdog<ulong>();
            dog.Message = "确定要删除该记录吗？";
            dog.Action += Service.DeleteGoods;
            dog.Param = id;
            dog.Teardown += grid.DeleteSelectedRow;

            dog.Start();
        }

        private void List_Click(object sender, EventArgs e)
        {
            // The caption holds the current mode. For example, with the caption "列表", isList is
            // true: the tree is hidden at width 0, classId 0 is sent, and the caption becomes
            // "分组". The next click reverses this, restoring width 200 and the selected node's
            // class.
            bool isList = List.Text == "列表";

            tree.IsVisible = !isList;
            tree.Width = isList ? 0 : 200;

            //列表形式
            IHashObject pageParams = grid.Pager.QueryParams.Clone();
            pageParams["searchMode"] = false;
            //一显示列表形式时的显示全部
            pageParams["classId"] = isList ? 0 : GetSelectedClassId();
            grid.Pager.Refresh(pageParams, () => List.Text = isList ? "分组" : "列表");
        }
        //ID搜索
        private ulong GetSelectedClassId()
        {
            // Returns 0 when no node is selected or the node carries no data, which queries from
            // the root.
            if (tree.tree.SelectedNode == null || tree.tree.SelectedNode.Data == null)
            {
                return 0;
            }
            return (tree.tree.SelectedNode.Data as IHashObject).GetValue<ulong>(ClassModel.ID);
        }

        // 搜索
        private void Search_Click(object sender, EventArgs e)
        {
            PTypeCondition condition = new PTypeCondition();
            condition.Ok += (okSender, okArgs) =>
                                {
                                    // With an empty query box, the grid and tree are left
                                    // unchanged.
                                    if (null == condition.edtQueryCondition.Value)
                                        return ;

                                    // When no query mode is chosen, an empty searchField is sent.
                                    string queryMode = "";
                                    if (null != condition.drpQueryMode.Value)
                                        queryMode = condition.drpQueryMode.Value.ToString();

                                    string queryText = condition.edtQueryCondition.Value.ToString();
                                    IHashObject pageParams = grid.Pager.QueryParams.Clone();
                                    pageParams["searchMode"] = true;
                                    pageParams["searchField"] = queryMode;
                                    pageParams["searchText"] = queryText;
                                    
                                    grid.Pager.Refresh(pageParams,
                                                       () =>
                                                           {
                                                               // After a search, the form is put in the same state
                                                               // as list mode, so the next List click returns to
                                                               // the grouped view.
                                                               tree.IsVisible = false;
                                                               tree.Width = 0;
                                                               List.Text = "分组";
                                                           });
                                };

            condition.ShowModal();
        }

        // 返回
        private void Return_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Grid_RowDoubleClick(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null)
                return;

            // Double-clicking a row behaves exactly like the Edit button.
            PTypeEdit.Edit(grid.SelectedRowData.Clone(), Edited);
        }
    }
}
