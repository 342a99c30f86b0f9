/*
 * Edits one department record in a modal form. Add or Edit opens it with a hash object, and the
 * form binds that object to its controls. The OK button reads the fields back as an IDeptType. Add
 * and Edit each wire Confirmed to either the add or the update service call. They also store the
 * caller's operated callback, which runs with the saved record before the form closes with DoOk.
 */
using System;
using Carpa.Collections;
using Carpa.Common;
using Carpa.Net;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;

using MinibusinessWeb.BaseInfo;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace Minibusiness.BaseInfo
{
    /// <summary>
    /// 部门编辑界面
    /// </summary>
    [WebServiceProxyType(typeof (DeptTypeEditServiceProxy))]
    public partial class DeptEdit : Form
    {
        private IHashObject data;
        private OperatedEvent<IDeptType> operated;
        /// <summary>
        /// Set for each form by Add or Edit; Sure_Click raises it once the full name is filled.
        /// </summary>
        private ConfirmedEvent<IDeptType> Confirmed;

        public DeptEdit(IHashObject data)
        {
            this.InitializeComponent();

            this.data = data;
        }

        public override void Initialize()
        {
            base.Initialize();
            this.DataBind();
        }

        /// <summary>
        /// 输出数据
        /// </summary>
        public IEntity ResultData { get; private set; }

        public new DeptTypeEditServiceProxy Service
        {
            get { return (DeptTypeEditServiceProxy) base.Service; }
        }

        private void DataBind()
        {
            // With null data, DataSource is left unset.
            if (this.data == null) return;

            this.DataSource = this.data;
        }

        private IHashObject GetFormData()
        {
            return base.SaveData();
        }

        private void AddDeptType(IDeptType data)
        {
            this.Service.AddDept(data, result =>
                                           {
                                               // The record returned by the service is passed on,
                                               // not the one the form sent.
                                               this.operated(result);
                                               base.DoOk();
                                           });
        }

        private void UpdateDept(IDeptType data)
        {
            this.Service.UpdateDept(data, () =>
                                              {
                                                  // The update call hands back nothing, so the form's
                                                  // own data is reported to the caller.
                                                  this.operated(data);
                                                  this.DoOk();
                                              });
        }

        internal static void Add(IHashObject data, OperatedEvent<IDeptType> operated)
        {
            // Without a callback the form is not shown at all.
            if (operated == null) return;
            // Dropping the ID makes the record save as new; this changes the caller's own hash
            // object as well.
            data.Remove(DeptModel.ID);
            var form = new DeptEdit(data);
            form.operated = operated;
            form.Confirmed += form.AddDeptType;
            form.ShowModal();
        }

        internal static void Edit(IHashObject data, OperatedEvent<IDeptType> operated)
        {
            if (operated == null) return;
            var form = new DeptEdit(data);
            form.operated = operated;
            form.Confirmed += form.UpdateDept;
            form.ShowModal();
        }

        private void Sure_Click(object sender, EventArgs e)
        {
            var data = base.SaveData<IDeptType>();
            // Full name is the one required field; when it is empty the form stays open and
            // nothing is sent.
            if (string.IsNullOrEmpty(data.GetValue<string>("fullname")))
            {
                MessageBox.Show("全名不能为空！");
            }
            else
            Confirmed(data);
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void textFullName_LostFocus(object sender, EventArgs e)
        {
            // Leaving the full name box recomputes the pinyin code from it, overwriting whatever
            // was typed there.
            this.textPyCode.Text = StringUtils.GetPinyinCode(this.textFullName.Text);
        }
    }
}
