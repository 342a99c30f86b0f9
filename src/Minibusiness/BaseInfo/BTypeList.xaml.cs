/*
 * A list page for trading partners (客户 and 供应商 kinds), shown as a class tree beside a paged grid.
 * Tree clicks, the list/group toggle and the search dialog all copy the pager's current query
 * parameters, change `searchMode` and either `classId` or the search fields, and refresh the grid.
 * The add, copy and edit buttons build a parameter hash that always carries the shared `kindList`
 * and open `BTypeEdit`. That form reports back through `Added` or `Edited`, which update the grid
 * locally. Deletion goes to the service first and removes the grid row only in its callback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Carpa.Windows.Common;
using System.Windows.Controls.Primitives;
using Minibusiness.Misc;

namespace Minibusiness.BaseInfo
{
    /// <summary>
    /// 客户供货商列表
    /// </summary>
    [Carpa.Net.WebServiceProxyTypeAttribute(typeof(BTypeListServiceProxy))]
    public partial class BTypeList : Carpa.Windows.Controls.Form
    {
        #region ==========字段==========
        /// <summary>
        /// 往来单位分类列表
        /// </summary>
        IHashObjectList kindList = new HashObjectList();
        #endregion

        #region ==========加载数据==========

        /// <summary>
        /// Builds the two kind options (客户 = 0, 供应商 = 1) and binds them to the grid's `kind`
        /// drop-down column. The same list object is later passed to the edit form, so both show
        /// the same kinds.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.tree.Kind = ClassKind.BTypeClass;
            this.path.Text = "往来单位";
            this.grid.SetEntityType<IClass>();
            this.kindList.Add(NewKind("客户", 0));
            this.kindList.Add(NewKind("供应商", 1));
            ((grid.Columns["kind"] as Carpa.Windows.Controls.DropDownColumn).DataSource) = kindList;
        }
        /// <summary>
        /// Makes one drop-down option whose `name` is the shown text and whose `value` is the
        /// stored number, the shape the `kind` column reads.
        /// </summary>
        private IHashObject NewKind(string name, int value)
        {
            IHashObject hash = new HashObject();
            hash["name"] = name;
            hash["value"] = value;
            return hash;
        }
        #endregion

        #region ==========事件==========

        /// <summary>
        /// 选择左边结点
        /// </summary>
        void tree_TreeNodeClick(object sender, EventArgs e)
        {
            // Cloning keeps the pager's other parameters. Setting `searchMode` to false leaves any
            // earlier search, so the grid is filtered only by the clicked class.
            IHashObject parameters = this.grid.Pager.QueryParams.Clone();
            parameters["searchMode"] = false;
            parameters["classId"] = GetSelectedClassId();
            // The path label is updated only after the refresh completes, so it never names a
            // class whose rows are not yet shown.
            this.grid.Pager.Refresh(parameters, () =>
                {
                    path.Text =" 往来单位\\"+this.tree.Path;
                });
        }
        #endregion
        #region==========初始化加载============

        public BTypeList()
        {
            InitializeComponent();

            // Root id 0 matches what `GetSelectedClassId` returns with no selection and what list
            // mode sends as `classId`.
            this.tree.RootId = 0;
            this.tree.IsInitingLoad = true;
            this.tree.TreeNodeClick += this.tree_TreeNodeClick;
            // Node removal in the tree is handed to the service's `IsIncludeBtype` method.
            this.tree.RemovingNode += this.Service.IsIncludeBtype;
            this.PageParams["nodeid"] = this.tree.RootId;
        }
        #endregion

        public BTypeListServiceProxy Service
        {
            get { return (BTypeListServiceProxy) base.Service; }
        }


        /// <summary>
        /// 添加
        /// </summary>
        private void EmptyAdd_Click(object sender, EventArgs e)
        {
            IHashObject param = new HashObject();
            param["kindlist"] = kindList;

            // A selected grid row supplies its class as the default for the new record. Otherwise
            // the selected tree node does. With neither, the user is told to pick a node and
            // nothing opens.
            if (grid.SelectedRowData != null)
            {
                param["classid"] = grid.SelectedRowData[BTypeModel.ClassID];
                param["classname"] = grid.SelectedRowData[BTypeModel.ClassName];
            }
            else
            {
                if (this.tree.tree.SelectedNode != null)
                {
                    param[BTypeModel.ClassID] = ((IHashObject)this.tree.tree.SelectedNode.Data).GetValue<string>(ClassModel.ID);
                    param[BTypeModel.ClassName] = ((IHashObject)this.tree.tree.SelectedNode.Data).GetValue<string>(ClassModel.FullName);
                }
                else
                {
                    Carpa.Windows.Common.MessageBox.Show("请选择结点再添加！");
                    return;
                }
            }
            param[BTypeModel.IsDeleted] = false;

            BTypeEdit.Add(param, new OperatedEvent<IBType>(Added));
        }
        /// <summary>
        /// 复制新增
        /// </summary>
        private void CopyAdd_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null)
                return;
            // Copies the selected row, turns `kind` into a string and drops `id`, so
            // `BTypeEdit.Add` receives the row's values without the original's id.
            IHashObject param = grid.SelectedRowData.Clone();
            param["kind"] = param.GetValue<string>("kind");
            param["kindlist"] = kindList;
            param.Remove("id");
            BTypeEdit.Add(param, new OperatedEvent<IBType>(Added));
        }
        /// <summary>
        /// 编辑
        /// </summary>
        private void Edit_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null)
                return;
            // Edits a clone, so the grid row stays unchanged until `Edited` replaces it with the
            // saved entity.
            IHashObject param = grid.SelectedRowData.Clone();
            param["kind"] = param.GetValue<string>("kind");
            param["kindlist"] = kindList;
            BTypeEdit.Edit(param, new OperatedEvent<IBType>(Edited));
        }

        private void Edited(IEntity data)
        {
            this.grid.ModifySelectedRowData(data);
        }
        private void Added(IEntity data)
        {
            this.grid.AppendRowData(data);
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void Delete_Click(object sender, EventArgs e)
        {
            // The confirmation callback reads `SelectedRowData` when the user answers, and the row
            // is removed from the grid only after `DeleteBtype` calls back.
            if (grid.SelectedRowIndex == -1) return;
            Carpa.Windows.Common.MessageBox.Confirm("确定要删除该记录吗？", (result) =>
                {
                    if (!result) return;
                    ulong id = grid.SelectedRowData.GetValue<ulong>("id");
                    this.Service.DeleteBtype(id, () =>
                    {
                        grid.DeleteSelectedRow();
                    });
                });
        }
        /// <summary>
        /// 列表
        /// </summary>
        private void List_Click(object sender, EventArgs e)
        {
            // The button caption holds the current mode. Example: with caption "列表", `isList` is
            // true, the tree is hidden at width 0, `classId` 0 is sent, and after the refresh the
            // caption becomes "分组". The next click reverses this and filters by the selected node.
            bool isList = List.Text == "列表";
            this.tree.IsVisible = !isList;
            this.tree.Width = isList ? 0d : 200d;
            IHashObject param = this.grid.Pager.QueryParams.Clone();
            param["searchMode"] = false;
            param["classId"] = isList ? 0 : GetSelectedClassId();
            this.grid.Pager.Refresh(param, () =>
            {
                this.List.Text = isList ? "分组" : "列表";
            });
        }
        private ulong GetSelectedClassId()
        {
            // Returns 0 when no node or node data is selected, the same value list mode sends.
            if (this.tree.tree.SelectedNode == null || this.tree.tree.SelectedNode.Data == null)
            {
                return 0;
            }
            return (this.tree.tree.SelectedNode.Data as IHashObject).GetValue<ulong>(ClassModel.ID);
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void Search_Click(object sender, EventArgs e)
        {
            //搜索条件窗体
            BaseSimpleCondition condition = new BaseSimpleCondition();
            condition.Ok += (okSender, okArgs) =>
            {
                // An empty query value cancels the search. The quick-search option has a null
                // value, so `fieldname` stays "" in that case.
                if (condition.edtQueryCondition.Value == null) return;
                string fieldname = "";
                if (condition.drpQueryMode.Value != null)
                    fieldname = condition.drpQueryMode.Value.ToString();

                string queryValue = condition.edtQueryCondition.Value.ToString();

                #region 构建查询条件
                IHashObject param = this.grid.Pager.QueryParams.Clone();
                param["searchMode"] = true;
                param["searchField"] = fieldname;
                param["searchText"] = queryValue;

                #endregion

                // After the search results arrive, the tree is hidden and the caption set to "分组".
                // The next `List_Click` then returns to tree mode filtered by the selected node.
                this.grid.Pager.Refresh(param, () =>
                {
                    this.tree.IsVisible = false;
                    this.tree.Width = 0d;
                    this.List.Text = "分组";
                });
            };
            condition.ShowModal();
        }
    }
}
