/*
 * Lists departments in a grid and handles add, edit, delete and search against it. Add and edit
 * open DeptEdit with callbacks that append or replace the grid row once the edit form reports
 * success. Delete asks for confirmation, calls the service with the selected row's ID and removes
 * that row in the service callback. Search opens a condition dialog and refreshes the grid's pager
 * with search parameters.
 */
using System;

using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows.Controls;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Misc;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Carpa.Windows.Common;
using Minibusiness.Misc;


namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof(DeptTypeListServiceProxy))]
    public partial class DeptList : Form
    {
        public DeptList()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();

        }

        #region 服务代理
        /// <summary>
        /// Service
        /// </summary>
        public new DeptTypeListServiceProxy Service
        {
            get
            {
                return (DeptTypeListServiceProxy)base.Service;
            }
        }
        #endregion


        #region 添加
        private void EmptyAdd_Click(object sender, EventArgs e)
        {
            IHashObject row = new HashObject();
            // A new department starts with IsDeleted false and no other fields.
            row[DeptModel.IsDeleted] = false;
            DeptEdit.Add(row, Added);

        }
        #endregion

        #region 修改
        private void Edit_Click(object sender, EventArgs e)
        {
            // With no selected row the edit form is not opened.
            if (grid.SelectedRowData == null) return;
            DeptEdit.Edit(grid.SelectedRowData, Edited);
        }

        private void Edited(IEntity data)
        {
            grid.ModifySelectedRowData(data);
        }
        #endregion

        #region 添加
        private void Added(IEntity data)
        {
            grid.AppendRowData(data);
        }
        #endregion

        #region 删除
        private void Delete_Click(object sender, EventArgs e)
        {
            // A SelectedRowIndex of -1 means no row is selected, so nothing is asked or deleted.
            if (grid.SelectedRowIndex == -1) return;
            MessageBox.Confirm("确定要删除该记录吗？", (result) =>
            {
                if (!result) return;
                // The ID is sent as a one-element array; the returned count is not checked, and
                // the selected row is removed from the grid whenever the callback runs.
                Service.DeleteDeptType(new[] { grid.SelectedRowData[DeptModel.ID].ToString() },
                    (count) =>
                    {
                        grid.DeleteSelectedRow();                        
                    });
            });
        }
        #endregion

        #region 查询
        private void Search_Click(object sender, EventArgs e)
        {
            var condition = new BaseSimpleCondition();
            condition.Ok += (okSender, okArgs) =>
            {
                // An empty query value closes the dialog without refreshing the grid.
                if (condition.edtQueryCondition.Value == null) return;
                // When no query mode is chosen, searchField is sent as an empty string.
                var qmode = "";
                if (null != condition.drpQueryMode.Value)
                    qmode = condition.drpQueryMode.Value.ToString();
                var qcondition = condition.edtQueryCondition.Value.ToString();
                // The pager's current query params are extended with searchMode, searchField and
                // searchText and passed to Refresh, which reloads the grid.
                var param = grid.Pager.QueryParams.Clone();
                param["searchMode"] = true;
                param["searchField"] = qmode;
                param["searchText"] = qcondition;
                grid.Pager.Refresh(param);
            };
            condition.ShowModal();
        }
        #endregion
    }
}
