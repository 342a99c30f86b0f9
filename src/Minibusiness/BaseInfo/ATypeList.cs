/*
 * Lists account sets in a grid and keeps the grid in step with an edit form and a web service
 * without reloading the whole list. Add, copy-add and edit open ATypeEdit and hand it a callback,
 * Added or Edited, that writes the returned entity into the grid. Delete asks for confirmation,
 * sends the selected row's id to ATypeListServiceProxy and removes the selected row once the
 * service answers. Search builds its query from the pager's current parameters and makes the pager
 * fetch again.
 */
#region

using System.Collections.Generic;
using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Minibusiness.Common;
using MinibusinessWeb;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;

#endregion

namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof (ATypeListServiceProxy))]
    public partial class ATypeList : Form
    {
        #region 初使化

        public ATypeList()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public new ATypeListServiceProxy Service
        {
            get { return (ATypeListServiceProxy) base.Service; }
        }

        #endregion
        #region 对账套集合的操作

        /// <summary>
        ///     新增账套
        /// </summary>
        private void EmptyAdd_Click(object sender, System.EventArgs e)
        {
            // A new empty hash object starts the add form with no fields filled, and Added appends
            // whatever entity the form returns.
            IHashObject data = new HashObject();
            ATypeEdit.Add(data, Added);
        }

        /// <summary>
        ///     复制增加
        /// </summary>
        private void CopyAdd_Click(object sender, System.EventArgs e)
        {
            if (grid.SelectedRowData == null) return;
            // The copy form gets Clone() of the selected row rather than the row object itself,
            // and its result is appended as a new row through Added; with no selection nothing
            // opens.
            ATypeEdit.Add(grid.SelectedRowData.Clone(), Added);
        }

        /// <summary>
        ///     编辑账套
        /// </summary>
        private void Edit_Click(object sender, System.EventArgs e)
        {
            if (grid.SelectedRowData == null) return;
            // Unlike copy-add, the selected row itself goes to the edit form, and Edited writes
            // the returned entity over the row that is selected when the callback runs.
            ATypeEdit.Edit(grid.SelectedRowData, Edited);
        }

        /// <summary>
        ///     修改账套成功后
        /// </summary>
        private void Edited(IEntity data)
        {
            grid.ModifySelectedRowData(data);
        }

        /// <summary>
        ///     保存账套成功后
        /// </summary>
        private void Added(IEntity data)
        {
            grid.AppendRowData(data);
        }

        /// <summary>
        ///     删除账套
        /// </summary>
        private void Delete_Click(object sender, System.EventArgs e)
        {
            // A SelectedRowIndex of -1 means no row is selected, so nothing is asked or deleted.
            if (grid.SelectedRowIndex == -1) return;
            MessageBox.Confirm("确定要删除该记录吗？", (result) =>
                                                           {
                                                               if (!result) return;
                                                               // The id is read from the selected row after the
                                                               // user confirms and is sent as a one-item list. The
                                                               // grid drops its selected row only in the success
                                                               // callback, whatever count comes back.
                                                               Service.DeleteATypes(
                                                                   new List<string>
                                                                       {
                                                                           grid.SelectedRowData[ATypeModel.ID].ToString()
                                                                       },
                                                                   (count) => { grid.DeleteSelectedRow(); });
                                                           });
        }

        /// <summary>
        ///     查询账套
        /// </summary>
        private void Search_Click(object sender, System.EventArgs e)
        {
            var condition = new Misc.BaseSimpleCondition();
            condition.Ok += ((okSender, okArgs) =>
                                 {
                                     // An empty query value closes the dialog with no search,
                                     // while an empty mode still searches with searchField set to
                                     // an empty string.
                                     if (condition.edtQueryCondition.Value == null) return;
                                     string field = "";
                                     if (null != condition.drpQueryMode.Value)
                                         field = condition.drpQueryMode.Value.ToString();
                                     string searchtext =
                                         condition.edtQueryCondition.Value.ToString();
                                     // Starting from QueryParams.Clone() carries the current
                                     // paging parameters into the request, and the three search
                                     // keys are added on top; for example, mode usercode and text
                                     // A01 give searchMode true, searchField usercode and
                                     // searchText A01.
                                     IHashObject data = grid.Pager.QueryParams.Clone();
                                     data["searchMode"] = true;
                                     data["searchField"] = field;
                                     data["searchText"] = searchtext;
                                     grid.Pager.Refresh(data, () => { });
                                 });
            condition.ShowModal();
        }

        private void GetAtypesLikeKey(string queryField, string queryValue)
        {
            // A null or empty value ends here; otherwise the refresh uses the queryField and
            // queryValue keys, which differ from the searchField and searchText keys set by
            // Search_Click.
            if (string.IsNullOrEmpty(queryValue)) return;
            IHashObject data = grid.Pager.QueryParams.Clone();
            data["queryField"] = queryField;
            data["queryValue"] = queryValue;
            grid.Pager.Refresh(data);
        }

        #endregion
    }
}
