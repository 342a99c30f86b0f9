/*
 * A purchase-return bill form whose header fields and detail grid are bound to the bill placed in
 * the server context. BillMode, read from the billmode control, drives RefreshUI: it sets the post
 * button caption and decides which named controls can be edited. Saving a draft, posting, loading
 * a draft and loading a purchase bill all call the service proxy with a callback that replaces
 * DataSource; posting also reruns RefreshUI. Change handlers on qty and the three price columns
 * recompute the selected row's totals as qty times price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Collections;
using Carpa.Windows;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

using Minibusiness.BaseInfo;
using MinibusinessWeb.Bill.Proxy;
using Carpa.Net;
using System.ComponentModel;
using MinibusinessWeb.Common.Model;
using MessageBox = Carpa.Windows.Common.MessageBox;

namespace Minibusiness.Bill
{
    [WebServiceProxyType(typeof(ReturnBuyBillServiceProxy))]
    public partial class ReturnBuyBill : Form
    {
        private BillMode BillMode
        {
            // The unboxing cast requires the billmode control to hold a BillMode value.
            get { return (BillMode)billmode.Value; }
        }
        public ReturnBuyBill()
        {
            InitializeComponent();
            //绑定单元格改变事件。
            Column qty = grid.FindColumn("qty");
            Column price = grid.FindColumn("price");
            Column discountPrice = grid.FindColumn("discountprice");
            Column taxPrice = grid.FindColumn("taxprice");

            // FindColumn results are used without null checks, so all four column names must exist
            // in the grid.
            qty.Change += new EventHandler<ColumnChangeEventArgs>(DoQtyChange);
            price.Change += new EventHandler<ColumnChangeEventArgs>(DoPriceChange);
            discountPrice.Change += new EventHandler<ColumnChangeEventArgs>(DoDiscountPriceChange);
            taxPrice.Change += new EventHandler<ColumnChangeEventArgs>(DoTaxPriceChange);

        }
        public override void Initialize()
        {
            base.Initialize();

            this.DataSource = ServerContext["bill"];

            grid.SetEntityType<IBillDetailEx>();

            //供应商查询时，只显示供应商。
            account.SelectorPageParams = new HashObject(new string[] { "kind" }, "Account");

            RefreshUI();
        }

        /// <summary>
        /// 根据状态界面相应变化
        /// </summary>
        private void RefreshUI()
        {
            btnValidateSave.Text = "单据过账";
            // New and View keep the posting caption, and only Edit switches it. In View the button
            // is disabled anyway.
            if (BillMode == BillMode.Edit)
                btnValidateSave.Text = "修改单据";

            // These names must match x:Name values in the XAML; a name not found is skipped.
            string[] fields = new string[] { "billdate", "billcode", "gatheringdate", "btypeselector", "etypeselector", "ktypeselector", 
                "deptselector", "summary", "grid", "account", "gatheringtotal", "btnLoadBuyBill", "btnLoadDraft", "btnValidateDraft", "btnValidateSave" };

            foreach (string field in fields)
            {
                IControl control = this.FindControl<IControl>(field);
                if (control == null)
                {
                    continue;
                }
                // The grid is made read-only rather than disabled. Every other control found is
                // disabled only in View mode, so New and Edit leave all of them editable.
                if (control is DataGrid)
                    (control as DataGrid).IsReadOnly = BillMode == BillMode.View;
                else
                    control.IsEnabled = !(BillMode == BillMode.View);
                
            }

        }

        public ReturnBuyBillServiceProxy Service
        {
            get { return (ReturnBuyBillServiceProxy)base.Service; }
        }

        private void DoSaveDraft(object sender, EventArgs e)
        {
            IBill bill = SaveData<IBill>();
            // Kind is set to ReturnBuy on every path that sends SaveData's result, including the
            // draft save and both posting branches.
            bill.Kind = BillKind.ReturnBuy;
            Service.SaveBuyBillDraft(bill, newBill =>
                                               {
                                                   MessageBox.Show("已存入草稿");
                                                   // The server's returned bill replaces the form data,
                                                   // so later saves use what the server sent back.
                                                   this.DataSource = newBill;
                                               });
        }

        private void DoSaveBill(object sender, EventArgs e)
        {
            PostBill();
        }


        /// <summary>
        /// 单据过账,此时执行库存等相关操作
        /// </summary>
        private void PostBill()
        {
            IBill bill = SaveData<IBill>();
            bill.Kind = BillKind.ReturnBuy;

            //单据过账
            if (BillMode == BillMode.New)
            {
                // New creates the bill; any other mode, including View, goes to UpdateBuyBill.
                // Both callbacks rerun RefreshUI so that the caption and enabled state follow the
                // current BillMode.
                Service.CreateBuyBill(bill, (IHashObject newBill) =>
                {
                    MessageBox.Show("过账成功");
                    DataSource = newBill;
                    RefreshUI();
                });
            }
            else
            {
                Service.UpdateBuyBill(bill, (IHashObject newBill) =>
                {
                    MessageBox.Show("修改成功");
                    DataSource = newBill;
                    RefreshUI();
                });
            }

        }

        private void DoSelectionBeforeChanged(object sender, EventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            IHashObject rowData = dataGrid.SelectedRowData;
            if (rowData == null)
                return;
            string pusercode = rowData.GetValue<string>("pusercode");
            string pfullname = rowData.GetValue<string>("pfullname");
            // A detail row missing either the product code or the full name is cleared, for
            // example a row where only qty was typed.
            if (string.IsNullOrEmpty(pusercode) || string.IsNullOrEmpty(pfullname))
            {
                dataGrid.ClearSelectedRowData();
            }
        }

        //载入草稿
        private void DoLoadDraftBill(object sender, EventArgs e)
        {
            // The draft list is built for the ReturnBuy kind only.
            DraftBillList list = new DraftBillList(BillKind.ReturnBuy);
            list.Ok += new EventHandler<CancelEventArgs>(LoadDraftBill);
            list.ShowModal();
        }

        //从前一个按钮跳转到这里来，这里会记录这个前一个按钮动作
        private void LoadDraftBill(object sender, EventArgs e)
        {
            //加载草稿列表
            var container = sender as DraftBillList;

            IHashObject rowData = container.grid.SelectedRowData;

            // The billid of the row selected in the draft list picks the draft; the returned bill
            // replaces the whole form data.
            Service.LoadDraftBill(rowData.GetValue<ulong>("billid"), (IHashObject newBill) =>
            {
                DataSource = newBill;
            });
        }

        private void BtnLoadBuyBill_Click(object sender, EventArgs e)
        {
            IHashObject filterData = new HashObject();
            BuyBillChild billChildList = new BuyBillChild(filterData);

            //新增时打算选中这个字段，这里先进行删除处理
            filterData.Remove(BuyBillChildModel.ID);
            // Rows added in the child dialog are appended to this form's detail grid through
            // Added.
            billChildList.Add(filterData, Added);
            // Ok handlers run in subscription order, so the chosen purchase bill is bound first
            // and then the employee selector's value is used to fetch the department.
            billChildList.Ok += new EventHandler<CancelEventArgs>(LoadingPageToParent);
            //新增入购入商品数据
            billChildList.Ok += new EventHandler<CancelEventArgs>(etypeselector_Selected);
            billChildList.ShowModal();
        }

        private void LoadingPageToParent(object sender, EventArgs e)
        {
            BuyBillChild container = sender as BuyBillChild;
            //加装父容器的相关信息
            DataBind(container.grid.SelectedRowData);
        }

        private void DataBind(IHashObject data)
        {
            DataSource = data;

            // A bill loaded this way is marked New, so posting creates a return bill instead of
            // updating the source bill. Its details are fetched by BillID and replace the grid
            // rows.
            billmode.Value = BillMode.New;
            Service.GetDetailEx(data.GetValue<ulong>(BillModel.BillID), delegate(IList list)
            {
                grid.DataSource = list;
            });
        }


        private void Added(IHashObject data)
        {
            grid.AppendRowData(data);
        }


        #region TextEdit TextChanged handle

        internal void DoQtyChange(object sender, ColumnChangeEventArgs e)
        {
            //商品个数改变时改变价格相关信息
            CalcAllTotal();
        }
        internal void DoPriceChange(object sender, ColumnChangeEventArgs e)
        {
            CalcTotal("price", "total");
        }

        internal void DoDiscountPriceChange(object sender, ColumnChangeEventArgs e)
        {
            CalcTotal("discountprice", "discounttotal");
        }

        internal void DoTaxPriceChange(object sender, ColumnChangeEventArgs e)
        {
            CalcTotal("taxprice", "taxtotal");
        }
        /// <summary>
        /// 重新计算价格
        /// </summary>
        private void CalcAllTotal()
        {
            IHashObject rowData = grid.SelectedRowData;
            if (rowData == null)
                return;

            // An empty qty clears all the totals on the selected row and writes the row back to
            // the grid.
            if (string.IsNullOrEmpty(rowData.GetValue<string>("qty")))
            {
                rowData["total"] = null;
                rowData["taxtotal"] = null;
                rowData["discounttotal"] = null;
                rowData["taxtotal"] = null;
                grid.ModifySelectedRowData(rowData);
                return;
            }
            else//重新计算价格
            {
                // Each pair is recomputed on its own; CalcTotal skips a pair whose price field is
                // absent or blank, which leaves that total unchanged.
                this.CalcTotal("price", "total");
                this.CalcTotal("discountprice", "discounttotal");
                this.CalcTotal("taxprice", "taxtotal");
            }
            return;
        }

        private void CalcTotal(string priceField, string totalField)
        {
            IHashObject rowData = grid.SelectedRowData;
            if (rowData == null)
                return;
            //当没有转入报价字段时返回
            if (!rowData.ContainsKey(priceField))
                return;
            if (string.IsNullOrEmpty(rowData.GetValue<string>(priceField)))
                return;

            if (string.IsNullOrEmpty(rowData.GetValue<string>("qty")))
            {
                rowData[totalField] = null;
            }
            else//重新计算价格
            {
                // For example, qty 3 and price 12.50 give total 37.50, which is written back
                // through ModifySelectedRowData.
                rowData[totalField] = rowData.GetValue<decimal>("qty") * rowData.GetValue<decimal>(priceField);
                grid.ModifySelectedRowData(rowData);
            }
            return;
        }

        #endregion

        //选择往来单位后自动根据往来单位的部门ID取出往来单位部门信息
        private void etypeselector_Selected(object sender, EventArgs e)
        {
            // ToString is called on the selector value directly, so an employee must already be
            // selected.
            string etypeid = etypeselector.Value.ToString();

            Service.GetBTypeByETypeId(etypeid, delegate(IHashObject result)
            {
                // A null result leaves the department selector as it was; otherwise both its id
                // value and its display text are set.
                if (null == result) return;
                this.deptselector.Value = result.GetValue<string>("deptid");
                this.deptselector.Text  = result.GetValue<string>("dfullname");
            });
        }

    }
}
