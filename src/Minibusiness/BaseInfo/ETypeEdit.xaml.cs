/*
 * Edits one EType record in a modal form bound to the supplied data hash. The static Add and Edit
 * methods create the form, attach the caller's callback to operated, and point Confirmed at
 * AddEType or UpdateEType. Sure_Click saves the form, copies the department selector's text into
 * DeptName and raises Confirmed. The service callback writes that name into the record it hands to
 * operated and then closes the form with DoOk. The deptname field carries the name from the click
 * to the callback.
 */
using System;
using Carpa.Common;
using Carpa.Net;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using MinibusinessWeb;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Misc;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Carpa.Collections;
using Minibusiness.Selectors;


namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof(ETypeEditServiceProxy))]
    public partial class ETypeEdit : Form
    {


        public override void Initialize()
        {
            base.Initialize();
            // DataBind sets the data source only when data is not null, so a form built with null
            // shows empty fields.
            DataBind();
        }

        public ETypeEdit(IHashObject data)
        {
            InitializeComponent();
            this.data = data;
        }
        public new ETypeEditServiceProxy Service
        {
            get
            {
                return (ETypeEditServiceProxy)base.Service;
            }
        }

        #region 原有数据
        private IHashObject data;
        #endregion

        #region 确认返回的结果
        public IEntity ResultData { get; private set; }


        #endregion

        #region 绑定窗口数据
        private void DataBind()
        {
            if (data == null) return;
            this.DataSource = data;
        }
        #endregion

        /// <summary>
        /// 获取表单要包含的数据
        /// </summary>
        /// <returns>已包含表单数据的HashObject</returns>
        private IHashObject GetFormData()
        {
            return this.SaveData();
        }

        #region 添加/编辑

        #region 按钮事件
        private void Sure_Click(object sender, EventArgs e)
        {
            IHashObject formData = this.SaveData<IEType>();
            // The department selector's Value holds the dept id and its Text holds the full name,
            // both set in selectorDept_SelectorSelected. The name is taken from Text.
            deptname = selectorDept.Text;
            formData[ETypeModel.DeptName] = deptname;
            this.Confirmed((IEType)formData);
        }
        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        } 
        #endregion


        #region 添加
        private void AddEType(IEType data)
        {
            this.Service.AddEType(data,
                   (IEType result) =>
                   {
                       IHashObject rd = result;
                       // The record returned by AddEType gets the department name before it is
                       // passed to the caller.
                       rd[ETypeModel.DeptName] = deptname;
                       this.operated((IEType)rd);
                       DoOk();
                   });
        } 
        #endregion

        #region 修改
        private void UpdateEType(IEType data)
        {
            this.Service.UpdateEType(data,
                 () =>
                 {
                     // UpdateEType's callback has no result, so the submitted data itself gets the
                     // department name and is passed on.
                     data[ETypeModel.DeptName] = deptname;
                     this.operated(data);
                     DoOk();
                 });
        } 
        #endregion

        #endregion

        #region 参数载入时载入
        /// <summary>
        /// 添加验证事件的委托类型
        /// </summary>
        private event ConfirmedEvent<IEType> Confirmed;
        private OperatedEvent<IEType> operated;
        private string deptname;
        #endregion

        #region 打开编辑窗口的静态方法
        /// <summary>
        /// 添加子项的方法
        /// </summary>        
        /// <param name="data">The data.</param>
        /// <param name="operated">The operated.</param>
        internal static void Add(IHashObject data, OperatedEvent<IEType> operated)
        {
            if (operated == null) return;
            // Removing the ID makes the copied row go to AddEType as a new record.
            if (null!=data)
                data.Remove(ETypeModel.ID);
            // The new record is marked as not deleted.
            data[ETypeModel.IsDeleted] = false;
            var edit = new ETypeEdit(data);
            edit.operated+=operated;
            edit.Confirmed += edit.AddEType;
            edit.ShowModal();

        }

        /// <summary>
        /// 修改子项的数据
        /// </summary>        
        /// <param name="data">The data.</param>
        /// <param name="operated">The operated.</param>
        internal static void Edit(IHashObject data, OperatedEvent<IEType> operated)
        {
            if (operated == null) return;
            var edit = new ETypeEdit(data);
            edit.operated += operated;
            edit.Confirmed += edit.UpdateEType;
            edit.ShowModal();
        }
        #endregion

        private void selectorDept_SelectorSelected(object sender, SelectorSelectedEventArgs e)
        {
            // The sending form is a DeptSelector, whose selected row supplies the deptid and
            // dfullname values.
            var selector = (DeptSelector)e.Form;
            selectorDept.Value = selector.SelectedRowData.GetValue<string>("deptid");
            selectorDept.Text = selector.SelectedRowData.GetValue<string>("dfullname");
        }

        private void textFullName_LostFocus(object sender, EventArgs e)
        {
            // Leaving the full name field replaces the pinyin box with a code generated from the
            // full name.
            textPy.Text = StringUtils.GetPinyinCode(textFullName.Text);
        }


    }
}
