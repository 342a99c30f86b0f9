/*
 * Shows bills in a grid whose state and kind columns are drop-down columns. Initialize gives each
 * of these columns a list of name/value items built by NewState. State values 1, 2 and 3 map to
 * draft, posted and settled. The kind list holds only the purchase bill kind. DoSelect closes the
 * form with DoOk.
 */
using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows.Controls;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Minibusiness.BaseInfo;

namespace Minibusiness.Bill
{
    [WebServiceProxyType(typeof(BuyBillChildServerProxy))]
    public partial class BuyBillChild : Form
    {
        private IHashObject data;
        private OperatedEvent<IHashObject> operated;

        public override void Initialize()
        {
            base.Initialize();
            var stateList = new HashObjectList();
            // The grid's state column stores the numbers 1–3 and shows the matching names from
            // this list.
            stateList.Add(NewState("草稿", 1));
            stateList.Add(NewState("已过帐", 2));
            stateList.Add(NewState("已结清", 3));          
            (this.grid.Columns["state"] as DropDownColumn).DataSource = stateList;

            var kindList = new HashObjectList();
            // The kind value comes from the BillKind enum cast to int, so the column shows a name
            // only for purchase bills.
            kindList.Add(NewState("进货单", (int)BillKind.Buy));
            (this.grid.Columns["kind"] as DropDownColumn).DataSource = kindList;
        }

        /// <summary>
        /// Builds one drop-down item with the keys "name" and "value" that both columns' lists use.
        /// </summary>
        private IHashObject NewState(string name, int value)
        {
            var item = new HashObject();
            item["name"] = name;
            item["value"] = value;

            return item;
        }


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="data"></param>
        public BuyBillChild(IHashObject data)
        {
            InitializeComponent();
            this.data = data;  

        }
        public new BuyBillChildServerProxy Service
        {
            get
            {
                return (BuyBillChildServerProxy)base.Service;
            }
        }

        public void Add(IHashObject data, OperatedEvent<IHashObject> operated)
        {
            if (operated == null) { return; } 
        }

        /// <summary>
        /// 获取表单要包含的数据
        /// </summary>
        /// <returns>已包含表单数据的HashObject</returns>
        private IHashObject GetFormData()
        {
            return this.SaveData();
        }
          private void DoSelect(object sender, System.EventArgs e)
        {
            this.DoOk();
        }

    }
}
