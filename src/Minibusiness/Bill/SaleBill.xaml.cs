/*
 * Handles a sales bill form. Initialize binds the server's "salebill" context, types the grid rows
 * as IBillDetailEx, and enables or locks controls according to the bill mode. Posting sets Kind to
 * Sale and calls CreateBill in New mode or UpdateBill otherwise. Saving and loading drafts also go
 * through the service, and every callback replaces DataSource with the returned bill. Grid column
 * changes recompute line totals as qty × price. Selectors fill in defaults: goods rows take the
 * header stock and a preset price, and choosing an employee fills the department.
 */
using System;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Minibusiness.BaseInfo;
using Minibusiness.Common;
using Minibusiness.Report;
using Minibusiness.Selectors;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Carpa.Windows;
using Carpa.Collections;
using Carpa.Net;

namespace Minibusiness.Bill
{
    [Carpa.Net.WebServiceProxyType(typeof(SaleBillServiceProxy))]
    public partial class SaleBill : Form
    {
        public SaleBill()
        {
            InitializeComponent();
            Column qtyColumn = grid.FindColumn("qty");
            Column priceColumn = grid.FindColumn("price");
            Column discountpriceColumn = grid.FindColumn("discountprice");
            Column taxpriceColumn = grid.FindColumn("taxprice");

            // Each of the three price columns recomputes only its own total; a qty change
            // recomputes all three.
            qtyColumn.Change += DoQtyChange;
            priceColumn.Change += DoPriceChange;
            discountpriceColumn.Change += DoDiscountPriceChange;
            taxpriceColumn.Change += DoTaxPriceChange;
        }

       

        public override void Initialize()
        {
            base.Initialize();
            DataSource = ServerContext["salebill"];
            grid.SetEntityType<IBillDetailEx>();
            account.SelectorPageParams = new HashObject(new[] { "kind" }, new object[] { "Account" });
            RefreshUI();
        }
        /// <summary>
        /// Read from the billmode control on every access, so RefreshUI and DoSaveBill see its
        /// current value.
        /// </summary>
        private BillMode BillMode { get { return (BillMode) billmode.Value; }}

        private void RefreshUI()
        {
            // Stays as the posting label in every mode except Modify.
            btnValidateSave.Text = "单据过账";
            if (BillMode == BillMode.Modify)
                btnValidateSave.Text = "修改单据";
            foreach (var controlName in new[]{
                                    "BillDate", "BillCode", "GatheringDate", "btypeselector", "etypeselector",
                                    "ktypeselector", "deptselector", "summary", "grid", "account", "gatheringtotal",
                                    "btnLoadDraft",
                                    "btnValidateDraft",
                                    "btnValidateSave"
                            })
            {
                IControl control = FindControl<IControl>(controlName);
                // Names with no matching control on the form are skipped.
                if (control == null)
                    continue;
                // The grid is made read-only rather than disabled. Every other listed control is
                // disabled in View mode and enabled in any other mode.
                if (control is DataGrid)
                    (control as DataGrid).IsReadOnly = BillMode == BillMode.View;
                else
                    control.IsEnabled = !(BillMode == BillMode.View);
            }
        }

        public SaleBillServiceProxy Service
        {
            get { return (SaleBillServiceProxy)base.Service; }
        }

        #region 事件
        private void DoSaveBill(Object sender, EventArgs e)
        {
            IBill bill = this.SaveData<IBill>();
            bill.Kind = BillKind.Sale;

            // Every mode other than New, Modify included, goes to UpdateBill.
            if (this.BillMode == BillMode.New)
            {
                Service.CreateBill(bill, newBill => { MessageBox.Show("过账成功"); DataSource = newBill; });
            }
            else 
            {                
                Service.UpdateBill(bill, newBill => { MessageBox.Show("修改成功"); DataSource = newBill; });
            }

        }

        private void DoSaveDraft(Object sender, EventArgs e)
        {
            IBill bill = this.SaveData<IBill>();
            bill.Kind = BillKind.Sale;

            Service.SaveDraft(bill, (newBill) =>
                                        {
                                            MessageBox.Show("已存入草稿");
                                            DataSource = newBill;
                                        });
        }

        private void DoLoadDraftBill(Object sender, EventArgs e)
        {
            DraftBillList draftbilllist = new DraftBillList(BillKind.Sale);
            draftbilllist.ShowModal();
            draftbilllist.Ok += LoadDraftBill;
        }

        /// <summary>
        /// The draft list arrives as sender. Its selected row supplies the billid of the draft to
        /// fetch, and the fetched bill replaces the form's data.
        /// </summary>
        private void LoadDraftBill(object sender, EventArgs e)
        {
            DraftBillList list = (DraftBillList) sender;
            IHashObject o = list.grid.SelectedRowData;
            ulong billid = o.GetValue<ulong>("billid");
            Service.LoadDraftBill(billid, data => { DataSource = data; });
        }

        private void DoSelectionBeforeChanged(Object sender, EventArgs e)
        {
        }

        private void DoQtyChange(Object sender, ColumnChangeEventArgs e)
        {
            DoChange("price", "total");
            DoChange("discountprice", "discounttotal");
            DoChange("taxprice", "taxtotal");
        }

        private void DoPriceChange(Object sender, ColumnChangeEventArgs e)
        {
            DoChange("price", "total");

        }

        private void DoDiscountPriceChange(Object sender, ColumnChangeEventArgs e)
        {
            DoChange("discountprice", "discounttotal");
        }

        private void DoTaxPriceChange(Object sender, ColumnChangeEventArgs e)
        {
            DoChange("taxprice", "taxtotal");
        }

        /// <summary>
        /// Works on the selected grid row. It returns unchanged if there is no row or if priceField
        /// is missing or empty. Example: qty 3 and price 2.5 give total 7.5.
        /// </summary>
        private void DoChange(string priceField, string totalField)
        {
           IHashObject data = grid.SelectedRowData;
            if (data == null)
                return;
            if(!data.ContainsKey(priceField))
                return;
            if(string.IsNullOrEmpty(data.GetValue<string>(priceField)))
                return;
            // An empty qty clears all three totals, not just totalField, since none of them can be
            // computed.
            if (string.IsNullOrEmpty(data.GetValue<string>("qty")))
            {
                data["total"] = null;
                data["taxtotal"] = null;
                data["discounttotal"] = null;

            }
            else
                data[totalField] = data.GetValue<decimal>("qty")*data.GetValue<decimal>(priceField);
            // The edited row is written back to the grid so the new totals show.
            grid.ModifySelectedRowData(data);
        }

        private void ptypeselector_selected(object sender, SelectorSelectedEventArgs e)
        {
            IHashObject data = grid.SelectedRowData;
            string kfullname = data.GetValue<string>("kfullname");
            ulong ktypeid = data.GetValue<ulong>("ktypeid");
            // A row with no stock (id 0 or empty name) takes the stock chosen in the header
            // selector.
            if (ktypeid == 0 ||string.IsNullOrEmpty(kfullname))
            {
                data["ktypeid"] = ktypeselector.Value;
                data["kfullname"] = this.ktypeselector.Text;
            }
            decimal preprice = data.GetValue<decimal>("preprice");
            // The preset price is copied into price only once a customer is chosen in
            // btypeselector.
            if (btypeselector.Value != null)
            {
                data["price"] = preprice;
            }
            grid.ModifySelectedRowData(data);
        }

        private void etypeselector_selected(object sender, SelectorSelectedEventArgs e)
        {
            EtypeSelector etypeselector = (EtypeSelector)e.Form;
            // The department is filled from the chosen employee's row; with no row selected it is
            // left as it was.
            IHashObject data = etypeselector.SelectedRowData;
            if (data != null)
            {
                this.deptselector.Value = data.GetValue<ulong>("deptid");
                this.deptselector.Text = data.GetValue<string>("dfullname");
            }
        }
        #endregion
    }
}
