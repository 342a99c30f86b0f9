/*
 * Edits a goods record (IPType) in a modal dialog. Add or Edit set operated and choose AddPType or
 * UpdatePType as Confirmed. Initialize binds the data and keeps the opening iniprice and iniqty.
 * Sure_Click saves the form, records the new values and the class name, removes the class name,
 * and calls Confirmed. The service call runs through a Hotdog whose Teardown is HandlePType, which
 * restores the class name, notifies operated and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.BaseInfo.Proxy;
using Minibusiness.Common;
using Carpa.Common;

namespace Minibusiness.BaseInfo
{
    [Carpa.Net.WebServiceProxyType(typeof(PTypeEditServiceProxy))]
    public partial class PTypeEdit
    {      
        private IHashObject data;
        private OperatedEvent<IPType> operated;
        /// <summary>
        /// Taken off the saved object before the service call and written back onto the result in
        /// HandlePType.
        /// </summary>
        private string className;
        /// <summary>
        /// Opening values as loaded. They are compared with price and qty to decide whether to ask
        /// before updating.
        /// </summary>
        private decimal iniPrice;
        private int iniQty;
        private decimal price;//与iniprice
        private int qty;
        public override void Initialize()
        {
            base.Initialize();
            DataSource = data;
            #region 保存修改前期初
            iniPrice = data.GetValue<decimal>("iniprice");
            iniQty = data.GetValue<int>("iniqty");
            #endregion
        }
        /// <summary>
        /// Private because only Add and Edit set the operated and Confirmed delegates the dialog
        /// relies on.
        /// </summary>
        private PTypeEdit(IHashObject data)
        {
            this.InitializeComponent();
            this.data = data;
        }

        public PTypeEditServiceProxy Service
        {
            get { return (PTypeEditServiceProxy)base.Service; }
        }

        private ConfirmedEvent<IPType> Confirmed { get; set; }

        private void Sure_Click(Object sender, EventArgs e)
        {
            IHashObject dataPType = this.SaveData<IPType>();
            #region 判断修改期初 
            //如果保存的和原来的期初值不相同，询问是否要修改
            price = dataPType.GetValue<decimal>("iniprice");
            qty = dataPType.GetValue<int>("iniqty");
            #endregion
            // Read before the Remove on the next line; otherwise it would be lost for HandlePType.
            className = dataPType.GetValue<string>(PTypeModel.ClassName);
            dataPType.Remove(PTypeModel.ClassName);
            Confirmed((IPType)dataPType);
        }

        private void AddPType(IPType data)
        {
            Hotdog<IPType, IPType> action = new Hotdog<IPType, IPType>();
            action.Action += Service.AddGoods;
            action.Param = data;
            action.Teardown += HandlePType;
            action.Start();
        }
        private void UpdatePType(IPType data)
        {
            // Example: opened with iniprice 5 and saved with 6. The values differ, so the user is
            // asked. Answering no puts 5 and the old quantity back into the boxes and into data
            // before UpdateGoods; answering yes sends 6.
            if (iniPrice != price || iniQty != qty)
            {
                MessageBox.Confirm("是否要修改期初值？", result =>
                                                            {
                                                                if (result == false)
                                                                {
                                                                    //还原成修改前的值
                                                                    Price.Value = iniPrice.ToString();
                                                                    Qty.Value = iniQty.ToString();
                                                                    data.IniPrice = iniPrice;
                                                                    data.IniQty = iniQty;
                                                                }
                                                               
                                                                // Runs after either answer, so declining only
                                                                // reverts the opening values and the rest of the
                                                                // edit is still saved.
                                                                Hotdog < IPType, IPType > action = new Hotdog<IPType, IPType>();
                                                                    action.Action += Service.UpdateGoods;
                                                                    action.Param = data;
                                                                    action.Teardown += HandlePType;
                                                                    action.Start();
                                                            });
            }
            else
            {
                Hotdog<IPType, IPType> action = new Hotdog<IPType, IPType>();
                action.Action += Service.UpdateGoods;
                action.Param = data;
                action.Teardown += HandlePType;
                action.Start();
            } 
        }

        private void HandlePType(IPType result)
        {
            // The class name is written through the hash view of the result, since it is not set
            // as a property on IPType here.
            IHashObject o = result;
            o[PTypeModel.ClassName] = className;//修改后该商品在原节点或者新节点
            operated(((IPType)o));
            DoOk();
        }

        internal static void Add(IHashObject data, OperatedEvent<IPType> operated)
        {
            // Unlike Edit, Add also returns when data is null.
            if (operated == null||data == null)
                return;
            if (data.ContainsKey(PTypeModel.ID))
                data.Remove(PTypeModel.ID);//IPType接受不了id，当第一次新建，选中类目左键添加后，再不刷新界面，重复新建
            PTypeEdit edit = new PTypeEdit(data);
            edit.operated = operated;
            edit.Confirmed = edit.AddPType;
            edit.ShowModal();
        }

        internal static void Edit(IHashObject data, OperatedEvent<IPType> operated)
        {
            if (operated == null)
                return;
            // Edit keeps the ID in data, so UpdateGoods receives the existing record's key.
            PTypeEdit edit = new PTypeEdit(data);
            edit.operated = operated;
            edit.Confirmed = edit.UpdatePType;
            edit.ShowModal();
        }

        #region 拼音码
        private void textFullName_LostFocus(object sender, EventArgs e)
        {
            // Recomputed each time the full name loses focus, overwriting any code typed by hand.
            textPy.Text = StringUtils.GetPinyinCode(textFullName.Text);
        }
        #endregion
    }
}
