/*
 * Lists K-type records in a paged grid, filtered by the class chosen in a side tree. Every refresh
 * works on a copy of the pager's current query parameters and sets searchMode, classId or search
 * fields. A tree click narrows the grid to the selected class. The List button switches between
 * the grouped tree view and a flat list, and Search hides the tree and queries by a field and
 * text. Add, copy and edit open KTypeEdit, whose callbacks append or update grid rows. Delete asks
 * for confirmation and calls the service before it removes the row.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Common;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using Carpa.Net;
using Minibusiness.Misc;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.BaseInfo;
namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof(KTypeListServiceProxy))]
    public partial class KTypeList : Form
    {
        public KTypeList()
        {
            InitializeComponent();
            // Root id 0 is also what GetSelectedClassId returns when no node is selected, and what
            // List_Click sends for the flat list.
            tree.RootId = 0ul;
            tree.IsInitingLoad = true;
            tree.TreeNodeClick += tree_TreeNodeClick;
            // Node removal is routed through the service's IsIncludeKtype method.
            tree.RemovingNode += new TreeNodeRemoving(Service.IsIncludeKtype);
            // Seeds the page parameter nodeid with the root id before any node is chosen.
            this.PageParams["nodeid"] = tree.RootId;
        }

        void tree_TreeNodeClick(object sender, EventArgs e)
        {
            var p = grid.Pager.QueryParams.Clone();
            // Clearing searchMode drops any earlier search, so the grid shows only the clicked
            // class.
            p["searchMode"] = false;
            p["classId"] = GetSelectedClassId();
            // The path label is rebuilt only after the refresh completes, as the tree path under
            // the fixed root text.
            grid.Pager.Refresh(p, () =>
            {
                path.Text = "仓库\\" + tree.Path;
            });
        }

        public override void Initialize()
        {
            base.Initialize();
            path.Text = "仓库";
            tree.Kind = ClassKind.KType;
            grid.SetEntityType<IClass>();
        }

        public new KTypeListServiceProxy Service
        {
            get { return (KTypeListServiceProxy)base.Service; }
        }

        /// <summary>
        /// Returns 0 when there is no selected node or the node has no data. Otherwise it reads
        /// ClassModel.ID from the node's hash object as a ulong.
        /// </summary>
        private ulong GetSelectedClassId()
        {
            if (tree.tree.SelectedNode == null || tree.tree.SelectedNode.Data == null)
            {
                return 0ul;
            }
            return (tree.tree.SelectedNode.Data as IHashObject).GetValue<ulong>(ClassModel.ID);
        }

        /// <summary>
        /// Prefills the new record's class from the selected grid row first, then from the selected
        /// tree node's ID and FullName. With neither, it shows a message and opens no dialog.
        /// </summary>
        void Empty_Click(object sender, EventArgs e)
        {
            IHashObject p = new HashObject();
            if (grid.SelectedRowData != null)
            {
                p[KTypeModel.ClassID] = grid.SelectedRowData[KTypeModel.ClassID];
                p[KTypeModel.ClassName] = grid.SelectedRowData[KTypeModel.ClassName];
            }
            else if (tree.tree.SelectedNode != null)
            {
                var nodeData = (IHashObject)tree.tree.SelectedNode.Data;
                p[KTypeModel.ClassID] = nodeData.GetValue<string>(ClassModel.ID);
                p[KTypeModel.ClassName] = nodeData.GetValue<string>(ClassModel.FullName);
            }
            else
            {
                Carpa.Windows.Common.MessageBox.Show("请选择结点再添加！");
                return;
            }
            p[KTypeModel.IsDeleted] = false;
            KTypeEdit.Add(p, new OperatedEvent<IKType>(Added));
        }

        void CopyAdd_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null) return;
            // The new record starts from the selected row's values and is appended as a new row on
            // success.
            KTypeEdit.Add(grid.SelectedRowData.Clone(), new OperatedEvent<IKType>(Added));
        }

        void Edit_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null) return;
            KTypeEdit.Edit(grid.SelectedRowData, new OperatedEvent<IKType>(Edited));
        }

        void Edited(IEntity data)
        {
            grid.ModifySelectedRowData(data);
        }

        void Added(IEntity data)
        {
            grid.AppendRowData(data);
        }

        void Delete_Click(object sender, EventArgs e)
        {
            // Throws when no row is selected, because SelectedRowIndex is -1.
            if (grid.SelectedRowIndex == -1) throw new Exception("选择为空");
            Carpa.Windows.Common.MessageBox.Confirm("确定要删除该记录吗？", result =>
            {
                if (!result) return;
                // The grid row is removed only in the service callback, after the server delete
                // returns.
                Service.DeleteKtype(grid.SelectedRowData.GetValue<ulong>(KTypeModel.ID), () =>
                {
                    grid.DeleteSelectedRow();
                });
            });
        }

        void List_Click(object sender, EventArgs e)
        {
            // Button text "列表" means the grouped view is showing. For example, with text "列表",
            // isList is true, so the tree is hidden at width 0, classId is 0 and the text becomes
            // "分组". Otherwise the tree returns at width 200 with the selected class.
            bool isList = this.List.Text == "列表";
            tree.IsVisible = !isList;
            tree.Width = isList ? 0 : 200;
            var p = grid.Pager.QueryParams.Clone();
            p["searchMode"] = false;
            p["classId"] = isList ? 0ul : GetSelectedClassId();
            grid.Pager.Refresh(p, () =>
            {
                this.List.Text = isList ? "分组" : "列表";
                path.Text = "仓库";
            });
        }

        void Search_Click(object sender, EventArgs e)
        {
            var condition = new BaseSimpleCondition();
            condition.Ok += (okSender, okArgs) =>
            {
                // An empty condition closes without querying. When no mode is chosen, the field is
                // sent as an empty string.
                if (condition.edtQueryCondition.Value == null) return;
                string field = "";
                if (condition.drpQueryMode.Value != null) field = condition.drpQueryMode.Value.ToString();
                string text = condition.edtQueryCondition.Value.ToString();
                var p = grid.Pager.QueryParams.Clone();
                p["searchMode"] = true;
                p["searchField"] = field;
                p["searchText"] = text;
                grid.Pager.Refresh(p, () =>
                {
                    // After a search the tree is hidden and the button reads "分组", so the next
                    // List click restores the grouped tree view.
                    tree.IsVisible = false;
                    tree.Width = 0d;
                    this.List.Text = "分组";
                });
            };
            condition.ShowModal();
        }
    }
}
