/*
 * Edits one BType record in a modal form. The static Add and Edit methods build the form from a
 * data hash and point its Confirmed event at AddBtype or UpdateBtype. They point Operated at the
 * caller's callback. Sure_Click reads the form, turns both opening balances into differences from
 * the values held at construction, and removes the class name before raising Confirmed. The
 * service callback writes that class name back into the result, hands it to Operated and closes
 * the form with DoOk, so className is shared between the click and the callback.
 */
using System;
using Carpa.Collections;
using Carpa.Windows.Controls;
using MinibusinessWeb;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using Carpa.Common;
using MinibusinessWeb.Misc;
using MinibusinessWeb.Common;
using Carpa.Windows.Common;
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;


namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof(BTypeEditServiceProxy))]
    public partial class BTypeEdit : Form
    {


        public override void Initialize()
        {
            base.Initialize();
            //数据源
            this.DataSource = data;
            //客户类别选择
            this.textKind.DataSource = data["kindlist"];
        }
        private decimal oldIniArTotal = 0;
        private decimal oldIniApTotal = 0;
        #region 初始化
        public BTypeEdit(IHashObject data)
        {
            InitializeComponent();
            // The opening balances loaded here are the baseline that Sure_Click subtracts from, so
            // only the change is sent.
            this.data = data; oldIniArTotal = data.GetValue<decimal>("iniartotal");
            oldIniApTotal = data.GetValue<decimal>("iniaptotal");
        }
        #endregion

        public new BTypeEditServiceProxy Service
        {
            get
            {
                return (BTypeEditServiceProxy)base.Service;
            }
        }

        #region 参数载入时载入
        private IHashObject data;
        private event ConfirmedEvent<IBType> Confirmed;
        private OperatedEvent<IBType> Operated;
        string className;
        #endregion


        #region 按钮的事件
        private void Sure_Click(object sender, EventArgs e)
        {
            IHashObject formData = this.SaveData<IBType>();

            // The class name is kept in a field because it is removed from formData below, and the
            // service callbacks put it back on the returned record.
            className = formData.GetValue<string>(BTypeModel.ClassName);
            // Example: loaded iniartotal 100 and entered 150 sends 50; when opened through Add the
            // baseline is 0, so 150 is sent.
            formData["iniartotal"] = formData.GetValue<decimal>("iniartotal") - oldIniArTotal;
            formData["iniaptotal"] = formData.GetValue<decimal>("iniaptotal") - oldIniApTotal;
            
            formData.Remove(BTypeModel.ClassName);
            // The Confirmed event is bound by Add or Edit; it has a single handler.
            this.Confirmed((IBType)formData);
        }

        private void AddBtype(IBType data)
        {
            this.Service.AddBType(data,
            (IBType result) =>
            {
                // The result is handled as IHashObject so the class name key can be set before it
                // is cast back for Operated.
                IHashObject rd = result;
                rd[BTypeModel.ClassName] = className;
                this.Operated((IBType)rd);
                DoOk();
            });
        }


        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void UpdateBtype(IBType data)
        {
            this.Service.UpdateBType(data,
            (IBType result) =>
            {
                result[BTypeModel.ClassName] = className;
                this.Operated(result);
                DoOk();
            });
        }
        #endregion

        #region 打开编辑窗口的静态方法
        internal static void Add(IHashObject data, OperatedEvent<IBType> operated)
        {
            // Without a callback no form is opened at all.
            if (operated == null) return;
            // The source row's ID is dropped so the data reaches AddBType without one.
            if (data.ContainsKey(BTypeModel.ID))
            {
                data.Remove(BTypeModel.ID);
            }
            var edit = new BTypeEdit(data);
            // A copy starts from no old opening balances, so the whole balances shown are sent.
            edit.oldIniArTotal = edit.oldIniApTotal = 0;
            edit.Operated += operated;
            edit.Confirmed += edit.AddBtype;
            edit.ShowModal();
        }

        internal static void Edit(IHashObject data, OperatedEvent<IBType> operated)
        {
            if (operated == null) return;
            var edit = new BTypeEdit(data);
            edit.Operated += operated;
            edit.Confirmed += edit.UpdateBtype;
            edit.ShowModal();
        }

        #endregion





        private void textFullName_LostFocus(object sender, EventArgs e)
        {
            // Leaving the full name field overwrites the pinyin box with a code generated from the
            // full name, replacing anything typed there.
            textPy.Text = StringUtils.GetPinyinCode(textFullName.Text);
        }

    }
}
