using System.Collections.Generic;
using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows.Controls;
using Minibusiness.BaseInfo;
using Minibusiness.Common;
using MinibusinessWeb.Common.Model;
using Minibusiness.BaseInfo;
using MinibusinessWeb.Misc.Proxy;
using Minibusiness.BaseInfo;
using Carpa.Windows.Common;
using MinibusinessWeb.Misc;

namespace Minibusiness.Misc
{
    /// <summary>
    ///     员工（账套权限）
    /// </summary>
    [WebServiceProxyType(typeof(UserPowersServiceProxy))]
    public partial class UserPowers : Form
    {
        public UserPowers()
        {
            InitializeComponent();
        }

        public new UserPowersServiceProxy Service
        {
            get { return (UserPowersServiceProxy)base.Service; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Add_Click(object sender, System.EventArgs e)
        {
            IHashObject data = new HashObject();
            // An empty object opens the add form, and the created user is appended to the grid
            // through Added.
            UserPowersAdd.Add(data, new OperatedEvent<IHashObject>(Added));
        }

        /// <summary>
        /// 将新增的内容显示在表格的列中
        /// </summary>
        /// <param name="data"></param>
        private void Added(IHashObject data)
        {
            grid.AppendRowData(data);
        }

        /// <summary>
        /// 删除现用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Delete_Click(object sender, System.EventArgs e)
        {
            if (grid.SelectedRowIndex == -1) return;
            MessageBox.Confirm("确定要删除该记录吗？", (result) =>
            {
                if (!result) return;
                // The selected row's id is sent as a one-item list, and the row leaves the grid
                // only after the server call succeeds.
                Service.DeleteETypes(new List<string> { grid.SelectedRowData[UserPowersModel.ID].ToString() }, (count) =>
                {
                    grid.DeleteSelectedRow();
                });
            });
        }

        /// <summary>
        /// 将用户信息部分内容传给用户密码修改窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Password_Click(object sender, System.EventArgs e)
        {
            // The selected row goes to the password form as it is; with no row selected nothing opens.
            if (grid.SelectedRowIndex == -1) return;
            UserPassword.Show(grid.SelectedRowData);
        }

        /// <summary>
        /// 将用户信息部分内容传给用户权限设置窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Privilege_Click(object sender, System.EventArgs e)
        {
            UserPrivilege.Show(grid.SelectedRowData);
        }

        /// <summary>
        /// 将用户信息部分内容传给密码+权限窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenPS(object sender, System.EventArgs e)
        {
            var data = grid.SelectedRowData;
            if (data == null) return;
            UserPassword.Show(grid.SelectedRowData);
        }
    }
}
