/*
 * Edits a sale-return bill made of header fields and a grid of product lines. RefreshUI uses the
 * mode from the billmode control to decide which controls are editable and what the save button
 * says. Posting creates or updates the bill, drafts go to SaveDraft, and each callback replaces
 * DataSource with the bill the server returns. The form can also be filled from a draft picked in
 * DraftBillList, or from a sale bill picked in SaleBillChild whose lines come from GetDetailEx.
 * Change handlers on qty and the three price columns keep each line's totals equal to qty times
 * price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Net;
using Carpa.Windows.Common;
using Minibusiness.BaseInfo;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common.Model;


namespace Minibusiness.Bill
{
    [WebServiceProxyType(typeof(SaleBackBillServiceProxy))]
    public partial class SaleBackBill : Form
    {
        /// <summary>
        /// Reads the mode from the billmode control on every access instead of caching it.
        /// </summary>
        BillMode BillMode
        {
            get
            {
                return (BillMode)billmode.Value;
            }
        }


     
        /// <summary>
        /// Initial
        /// </summary>
        public SaleBackBill()
        {
            InitializeComponent();
            var qtyColumn = grid.FindColumn("qty");
            var priceColumn = grid.FindColumn("price");
            var discountPriceColumn = grid.FindColumn("discountprice");
            var taxPriceColumn = grid.FindColumn("taxprice");

            // Handlers are attached after InitializeComponent, because the columns are looked up
            // only once it has built the grid.
            qtyColumn.Change += new System.EventHandler<ColumnChangeEventArgs>(DoQtyChange);
            priceColumn.Change += new System.EventHandler<ColumnChangeEventArgs>(DoPriceChange);
            discountPriceColumn.Change += new System.EventHandler<ColumnChangeEventArgs>(DoDiscountPriceChange);
            taxPriceColumn.Change += new System.EventHandler<ColumnChangeEventArgs>(DoTaxPriceChange);
        }

        public override void Initialize()
        {
            base.Initialize();
            // Binds the bill sent in the server context before RefreshUI reads the mode.
            base.DataSource = ServerContext["salebackbill"];
            grid.SetEntityType<MinibusinessWeb.DbHelp.ORMModel.Proxy.IBillDetailEx>();
            // Passes kind=Account as the account selector's page parameter.
            account.SelectorPageParams = new HashObject(new string[] { "kind" }, new object[] { "Account" });
            RefreshUI();
        }

        void RefreshUI()
        {
            btnValidateSave.Text = "单据过账";
            // Only Edit changes the label; New and Show keep the posting label.
            if (BillMode == BillMode.Edit)
                btnValidateSave.Text = "修改单据";
            var ctrlNames = new string[] { "billdate", "billcode", "gatheringdate", "btypeselector", "etypeselector",
                "ktypeselector", "deptselector", "summary", "grid", "account", "gatheringtotal", "btnLoadSaleBill",
                "btnLoadDraft", "btnValidateDraft", "btnValidateSave"
            };
            foreach (string ctrlName in ctrlNames)
            {
                IControl control = FindControl<IControl>(ctrlName);
                // A name that finds no control is skipped; the controls listed after it still follow
                // the mode.
                if (control == null) continue;
                // In Show mode a grid is made read-only rather than disabled, while every other
                // listed control is disabled.
                if (control is DataGrid)
                {
                    (control as DataGrid).IsReadOnly = BillMode == BillMode.Show;
                }
                else
                {
                    control.IsEnabled = BillMode != BillMode.Show;
                }
            }
        }
         

       

        void DoSaveBill(object sender, EventArgs e)
        {
            IBill bill = SaveData<IBill>();
            bill.Kind = BillKind.SaleBackBill;

            // New creates the bill; any other mode, including Show, goes to UpdateBill.
            if (BillMode == BillMode.New)
            {
                Service.CreateBill(bill, delegate(IHashObject newBill)
                 {
                     MessageBox.Show("过账成功");
                     // Binding the returned bill makes the form show what the server stored.
                     DataSource = newBill;
                 });
            }
            else
            {
                Service.UpdateBill(bill, delegate(IHashObject newBill)
                {
                    MessageBox.Show("修改成功");
                    DataSource = newBill;
                });
            }
        }

        void DoSaveDraft(object sender, EventArgs e)
        {
            IBill bill = SaveData<IBill>();
            bill.Kind = BillKind.SaleBackBill;
            Service.SaveDraft(bill, delegate(IHashObject newBill)
            {
                MessageBox.Show("已存入草稿");
                DataSource = newBill;
            });
        }

        void DoLoadDraftBill(object sender, EventArgs e)
        {
            var pager = new DraftBillList(BillKind.SaleBackBill);
            pager.ShowModal();
            pager.Ok += new EventHandler<CancelEventArgs>(LoadDraftBill);
        }

        void LoadDraftBill(object sender, EventArgs e)
        {
            IHashObject selectedData = (sender as DraftBillList).grid.SelectedRowData;
            // Draft rows carry the bill key as billid, not id as in the bill list.
            UInt64 billid = selectedData.GetValue<ulong>("billid");
            Service.LoadDraftBill(billid, delegate(IHashObject newBill)
            {
                DataSource = newBill;
            });
        }

        void BtnLoadSaleBill_Click(object sender, EventArgs e)
        {
            var billChildData = new HashObject();
            var pager = new SaleBillChild(billChildData);
            // The ID key is removed from the object given to SaleBillChild before it goes to Add
            // with the Added callback, which appends each row it receives to this grid.
            billChildData.Remove(SaleBillChildModel.ID);
            pager.Add(billChildData, new OperatedEvent<IHashObject>(Added));
            pager.Ok += new EventHandler<CancelEventArgs>(LoadingPageToParent);
            // Subscribed after LoadingPageToParent, so the department lookup follows the binding
            // of the chosen sale bill.
            pager.Ok += new EventHandler<CancelEventArgs>(etypeselector_selected);
            pager.ShowModal();
        }

 
        private void Added(IHashObject data)
        {
            grid.AppendRowData(data);
        }

       
        void LoadingPageToParent(object sender, EventArgs e)
        {
            var pager = sender as SaleBillChild;
            DataBind(pager.grid.SelectedRowData);
        }

        void DataBind(IHashObject data)
        {
            DataSource = data;
            // The header binds at once, and the detail lines for that bill id arrive later and
            // replace the grid's rows.
            Service.GetDetailEx(data.GetValue<UInt64>(BillModel.BillID), delegate(System.Collections.IList list)
            {
                grid.DataSource = list;
            });
        }


        public SaleBackBillServiceProxy Service
        {
            get
            {
                return (SaleBackBillServiceProxy)base.Service;
            }
        }


        /// <summary>
        /// 行选中之前
        /// </summary>
        void DoSelectionBeforeChanged(object sender, EventArgs e)
        {
            IHashObject row = (sender as DataGrid).SelectedRowData;
            if (row == null)
                return;

            string pcode = row.GetValue<string>("pusercode");
            string pname = row.GetValue<string>("pfullname");

            // A line with no product code or no product name cannot stay selected, so its
            // selection data is cleared.
            if (string.IsNullOrEmpty(pcode) || string.IsNullOrEmpty(pname))
            {
                (sender as DataGrid).ClearSelectedRowData();
            }
        }

        void DoQtyChange(object sender, ColumnChangeEventArgs e)
        {
            // A new qty changes all three totals, so each price and total pair is recomputed.
            DoChange("price", "total");
            DoChange("discountprice", "discounttotal");
            DoChange("taxprice", "taxtotal");
        }

        void DoPriceChange(object sender, ColumnChangeEventArgs e)
        {
            DoChange("price", "total");
        }

        void DoDiscountPriceChange(object sender, ColumnChangeEventArgs e)
        {
            DoChange("discountprice", "discounttotal");
        }

        void DoTaxPriceChange(object sender, ColumnChangeEventArgs e)
        {
            DoChange("taxprice", "taxtotal");
        }


        /// <summary>
        /// Sets one line total to qty times the given price; for example, qty 3 and price 12.5 give
        /// 37.5. Nothing happens when no row is selected or the price is missing or empty.
        /// </summary>
        void DoChange(string priceField, string totalField)
        {

            IHashObject row = grid.SelectedRowData;
            if (row == null)
                return;
            if (row.ContainsKey(priceField) == false)
                return;
            if (String.IsNullOrEmpty(row.GetValue<string>(priceField)))
                return;
            // An empty qty clears all three totals, not just the one named by totalField, so no
            // line keeps a total for a quantity that is gone.
            if (String.IsNullOrEmpty(row.GetValue<string>("qty")))
            {
                row["total"] = null;
                row["taxtotal"] = null;
                row["discounttotal"] = null;
            }
            else
                row[totalField] = row.GetValue<Decimal>("qty") * row.GetValue<Decimal>(priceField);

            // Writes the changed row back to the grid so the new totals show.
            grid.ModifySelectedRowData(row);

        }
      

        void etypeselector_selected(object sender, EventArgs e)
        {
            // Looks up the department for the chosen employee id; a null result leaves the
            // department selector as it was.
            string etypeid = etypeselector.Value.ToString();
            Service.GetBTypeByETypeId(etypeid, delegate(IHashObject result)
            {
                if (null == result)
                    return;

                deptselector.Value = result.GetValue<string>("deptid");
                deptselector.Text = result.GetValue<string>("dfullname");
            });
        }

        void ptypeselector_selected(object sender, SelectorSelectedEventArgs e)
        {
            var row = grid.SelectedRowData;

            string ktypename = row.GetValue<string>("kfullname");
            UInt64 ktypeid = row.GetValue<UInt64>("ktypeid");

            // A line with no store takes the store from the header selector, and a line that
            // already has one keeps it.
            if (ktypeid == 0 || String.IsNullOrEmpty(ktypename))
            {

                row["ktypeid"] = ktypeselector.Value;
                row["kfullname"] = ktypeselector.Text;
            }

            grid.ModifySelectedRowData(row);
        }

        void Show_BuyBill(object sender, EventArgs e)
        {
 
        }

      

    }
}
