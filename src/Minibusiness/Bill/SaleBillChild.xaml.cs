/*
 * A form for a sales sub-bill. It is constructed with a data hash and sets up the grid's `state`
 * and `kind` drop-down columns when initialized. `DoSelect` closes it with OK, and `GetFormData`
 * returns its field values through `SaveData`. Service calls go through the
 * `SaleBillChildServerProxy` proxy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Minibusiness.BaseInfo;
using Carpa.Windows.Controls;

namespace Minibusiness.Bill
{
    /// <summary>
    /// 销售子单
    /// </summary>
    [Carpa.Net.WebServiceProxyTypeAttribute(typeof(SaleBillChildServerProxy))]
    public partial class SaleBillChild : Form
    {
        #region ==========字段==========
        private IHashObject data;
        private OperatedEvent<IHashObject> operated;
        #endregion

        #region ========加载数据========
        /// <summary>
        /// Keeps the passed hash in the `data` field.
        /// </summary>
        public SaleBillChild(IHashObject data)
        {
            InitializeComponent();
            this.data = data;
        }
        public override void Initialize()
        {
            base.Initialize();
            // State options map 草稿, 已过帐 and 已结清 to 1, 2 and 3. The grid's `state` column shows
            // these names for those stored numbers.
            IHashObjectList listState = new HashObjectList();
            listState.Add(NewState("草稿", 1));
            listState.Add(NewState("已过帐", 2));
            listState.Add(NewState("已结清", 3));
            ((grid.Columns["state"] as Carpa.Windows.Controls.DropDownColumn).DataSource) = listState;

            IHashObjectList listKind = new HashObjectList();
            // The `kind` column offers a single option, 销售单, with the numeric value of
            // `BillKind.Sale`.
            listKind.Add(NewState("销售单", (int)BillKind.Sale));
            
            ((grid.Columns["kind"] as Carpa.Windows.Controls.DropDownColumn).DataSource) = listKind;
        }
        /// <summary>
        /// Builds an option with `name` for display and `value` for the stored number, the same
        /// shape the drop-down columns read.
        /// </summary>
        private IHashObject NewState(string name, int value)
        {
            IHashObject hash = new HashObject();
            hash["name"] = name;
            hash["value"] = value;
            return hash;
        }
        #endregion

        #region ============方法=============
        /// <summary>
        /// 添加
        /// </summary>
        public void Add(IHashObject data, OperatedEvent<IHashObject> operated)
        {
            if (operated == null)
            {
                return;
            }
        }
        
        /// <summary>
        /// 获取字段值
        /// </summary>
        private IHashObject GetFormData()
        {
            // Collects the form's current field values through `SaveData`.
            return this.SaveData();
        }
        #endregion
        public SaleBillChildServerProxy Service
        {
            get { return (SaleBillChildServerProxy) base.Service; }
        }


        /// <summary>
        /// Closes the form with the OK result.
        /// </summary>
        private void DoSelect(object sender, EventArgs e)
        {
            this.DoOk();
        }
    }
}
