/*
 * Lists ETypes in a paged grid and keeps the grid in step with the server. Blank-add, copy-add and
 * edit open ETypeEdit with the callbacks Added or Edited, which append the returned record or
 * replace the selected row. Delete asks for confirmation, sends the selected id to the service and
 * removes the row only after the reply. Search collects a field and text in a condition dialog and
 * refreshes the pager with search parameters. A selector base passes a fixed kind to ClassSelector
 * and writes the chosen id and name back to its edit box; three subclasses fix that kind.
 */
using System;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Carpa.Net;
using Minibusiness.Misc;
using Minibusiness.BaseInfo;
using MinibusinessWeb.Common.Model;

namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof(ETypeListServiceProxy))]
    public partial class ETypeList : Form
    {
        public ETypeList()
        {
            InitializeComponent();
        }

        public ETypeListServiceProxy Service
        {
            get{
                return base.Service as ETypeListServiceProxy;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        private void DoInit()
        {
            TreeNode node = new TreeNode();
        }

        private void EmptyAdd_Click(object sender, EventArgs e)
        {
            // New record starting from nothing but a cleared IsDeleted flag.
            IHashObject nilEtype = new HashObject();
            nilEtype[ETypeModel.IsDeleted] = false;
            ETypeEdit.Add(nilEtype, Added);
        }

        private void CopyAdd_Click(object sender, EventArgs e)
        {
            // Copy-add does nothing without a selected row.
            if (grid.SelectedRowData == null) return;
            // Copy-add passes a copy of the selected row as the template for the new record.
            ETypeEdit.Add(grid.SelectedRowData.Clone(), Added);
        }

        private void Edit_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRowData == null) return;
            // Passes the selected row object itself, not a clone.
            ETypeEdit.Edit(grid.SelectedRowData, Edited);
        }

        private void Edited(IEntity data)
        {
            // Writes the result into whichever row is selected when the callback runs.
            grid.ModifySelectedRowData(data);
        }

        private void Added(IEntity data)
        {
            grid.AppendRowData(data);
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // An index of -1 means no row is selected.
            if (grid.SelectedRowIndex == -1) return;
            MessageBox.Confirm("确定要删除该记录吗？", result =>
            {
                if (!result) return;
                // Sends a one-item id list; the row is removed only in the success callback, and
                // the returned count is not checked.
                Service.DeleteETypes(new System.Collections.Generic.List<string>() { grid.SelectedRowData[ETypeModel.ID].ToString() }, count =>
                {
                    grid.DeleteSelectedRow();
                });
            });
        }

        /// <summary>
        /// Clears the fuzzy-query keys on a copy of the pager's parameters and reloads, which drops
        /// any queryField/queryValue filter.
        /// </summary>
        private void DataBind()
        {
            IHashObject query = grid.Pager.QueryParams.Clone();
            query["queryField"] = null;
            query["queryValue"] = null;  
            grid.Pager.Refresh(query);
        }

        private void Search_Click(object sender, EventArgs e)
        {
            var condition = new BaseSimpleCondition();
            condition.Ok += delegate(object okSender, System.ComponentModel.CancelEventArgs okArgs)
            {
                // An empty condition leaves the grid unchanged.
                if (condition.edtQueryCondition.Value == null) 
                    return;
                string queryField = "";
                // Without a chosen mode, searchField is sent as an empty string.
                if (null != condition.drpQueryMode.Value)
                    queryField = condition.drpQueryMode.Value.ToString();
                string queryValue = condition.edtQueryCondition.Value.ToString();
                // The search uses the keys searchMode/searchField/searchText, separate from the
                // queryField/queryValue keys set by GetEtypesLikeKey.
                IHashObject query = grid.Pager.QueryParams.Clone();
                query["searchMode"] = true;
                query["searchField"] = queryField;
                query["searchText"] = queryValue;
                grid.Pager.Refresh(query,()=>{});
            };
            condition.ShowModal();
        }

        /// <summary>
        /// 模糊查询
        /// </summary>
        /// <param name="queryField"></param>
        /// <param name="queryValue"></param>
        private void GetEtypesLikeKey(string queryField, string queryValue)
        {
            // A null or empty value does nothing, so the current filter stays.
            if (string.IsNullOrEmpty(queryValue)) return;
            IHashObject query = grid.Pager.QueryParams.Clone();
            query["queryField"] = queryField;
            query["queryValue"] = queryValue;
            grid.Pager.Refresh(query);
        }
    }

    public class ClassSelectorBase : XWSelector
    {
        /// <summary>
        /// The kind string is sent to the selector page as the "kind" parameter.
        /// </summary>
        public ClassSelectorBase(string kind)
        {
            this.Kind = kind;
        }

        protected override void DoButtonClick()
        {
            // Runs the base click handling before opening the class selector.
            base.DoButtonClick();

            var selector = new ClassSelector();
            selector.PageParams["kind"] = this.Kind;
            selector.Ok += delegate(object sender, System.ComponentModel.CancelEventArgs e)
            {

                //类别对象赋值
                this.OwningEdit.Value = selector.Value.GetValue<string>("id");
                // The edit box keeps the chosen row's id as its value and shows its name as text.
                this.OwningEdit.Text = selector.Value.GetValue<string>("name");
            };

            selector.ShowModal();
        }


        public string Kind { get; set; }
    }


    /// <summary>
    /// The three subclasses differ only in the fixed kind passed: "0", "1" and "2".
    /// </summary>
    public class PtypeClassSelector : ClassSelectorBase
    {
        public PtypeClassSelector()
            : base("0")
        {
        }

    }


    public class BtypeClassSelector : ClassSelectorBase
    {
        public BtypeClassSelector()
            : base("1")
        {

        }
    }


    public class KtypeClassSelector : ClassSelectorBase
    {
        public KtypeClassSelector()
            : base("2")
        {

        }
    }
   
}
