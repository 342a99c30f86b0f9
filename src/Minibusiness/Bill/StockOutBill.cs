/*
 * Drives a stock-out bill form that loads the bill from ServerContext, lets the user fill header
 * selectors and a detail grid, and then posts it, updates it or saves it as a draft through
 * StockOutBillServiceProxy. Each save path builds the bill with SaveData<IBill>(), stamps it
 * BillKind.StockOut and puts the bill the server returns into DataSource. The mode read from the
 * billmode control decides three things: which service call posting uses, the save button's text,
 * and whether the listed controls can be edited.
 */
#region

using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Minibusiness.Common;
using Minibusiness.Misc;
using Minibusiness.Selectors;
using MinibusinessWeb;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

#endregion

namespace Minibusiness.Bill
{
    /// <summary>
    ///     退货出库单
    /// </summary>
    [WebServiceProxyType(typeof (StockOutBillServiceProxy))]
    public partial class StockOutBill : Form
    {
        private BillMode BillMode
        {
            // The mode is read from the billmode control on each access, so it reflects whatever
            // that control holds at the moment.
            get { return (BillMode) billmode.Value; }
        }

        public StockOutBill()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            // DataSource and the grid's entity type are set before RefreshUI, which then enables
            // or locks the controls for the current mode.
            DataSource = ServerContext["bill"];
            grid.SetEntityType<IBillDetailEx>();
            RefreshUI();
        }

        public new StockOutBillServiceProxy Service
        {
            get { return (StockOutBillServiceProxy) base.Service; }
        }

        private void DoSelectionBeforeChanged(object sender, System.EventArgs e)
        {
            // This runs before the selection changes: a row whose pusercode or pfullname is empty
            // is cleared from the selection.
            var row = (sender as DataGrid).SelectedRowData;
            if (row == null) return;

            var puserCode = row.GetValue<string>("pusercode");
            var pusername = row.GetValue<string>("pfullname");

            if (string.IsNullOrEmpty(puserCode) || string.IsNullOrEmpty(pusername))
            {
                (sender as DataGrid).ClearSelectedRowData();
            }
        }

        private void DoSaveBill(object sender, System.EventArgs e)
        {
            PostBill();
        }

        private void PostBill()
        {
            var bill = SaveData<IBill>();
            bill.Kind = BillKind.StockOut;
            // Only Normal creates a new bill; any other mode, Modify or View, goes to
            // UpdateOtherBill.
            if (BillMode == BillMode.Normal)
            {
                Service.CreateStockOutBill(bill, (newBill) =>
                {
                    MessageBox.Show("过账成功");
                    // The returned bill replaces DataSource, and RefreshUI runs again so the
                    // button text and control states are recomputed from billmode once the new
                    // data is in place.
                    DataSource = newBill;
                    RefreshUI();
                });
            }
            else //修改单据
            {
                Service.UpdateOtherBill(bill, (newBill) =>
                {
                    MessageBox.Show("修改成功");
                    DataSource = newBill;
                    RefreshUI();
                });
            }
        }

        private void RefreshUI()
        {
            // The default text is for posting. Modify switches it, and View keeps the posting text
            // while the loop below disables the button itself.
            btnValidateSave.Text = "单据过账";
            if (BillMode == BillMode.Modify)
                btnValidateSave.Text = "修改单据";
            var list = new[]
            {
                "billdate", "billcode", "etypeselector", "ktypeselector", "deptselector", "summary", "grid", "btnLoadDraft", "btnValidateDraft", "btnValidateSave"
            };
            foreach (string name in list)
            {
                IControl control = FindControl<IControl>(name);
                // A name it cannot find is skipped, and the controls listed after it still follow
                // the mode.
                if (control == null)
                {
                    continue;
                }
                // In View the grid is made read-only rather than disabled, and every other listed
                // control is disabled; Normal and Modify make all of them editable.
                if (control is DataGrid)
                    (control as DataGrid).IsReadOnly = (BillMode == BillMode.View);
                else
                    control.IsEnabled = !(BillMode == BillMode.View);
            }
        }

        private void DoLoadDraftBill(object sender, System.EventArgs e)
        {
            // The draft list is opened for BillKind.StockOut, and LoadDraftBill runs when the user
            // confirms a choice in it.
            var list = new DraftBillList(BillKind.StockOut);
            list.Ok += LoadDraftBill;
            list.ShowModal();
        }

        private void LoadDraftBill(object sender, System.EventArgs e)
        {
            var list = (DraftBillList) sender;
            var data = list.grid.SelectedRowData;

            // The draft's billid is read as a ulong from the list's selected row, and the loaded
            // bill replaces DataSource; RefreshUI is not called here.
            Service.LoadDraftBill(data.GetValue<ulong>("billid"), (newBill) => { DataSource = newBill; });
        }

        private void DoETypeSelectorSelected(object sender, SelectorSelectedEventArgs e)
        {
            var list = (EtypeSelector) e.Form;
            var data = list.grid.SelectedRowData;
            if (data == null)
            {
            }
        }

        private void DoPTypeSelectorSelected(object sender, SelectorSelectedEventArgs e)
        {
            // When the selected row's ktypeid is 0 or its kfullname is empty, the header
            // ktypeselector's value and text are copied into the row; a row that already has both
            // keeps them.
            var row = grid.SelectedRowData;

            var ktypeId = row.GetValue<ulong>("ktypeid");
            var ktypeName = row.GetValue<string>("kfullname");

            if (ktypeId == 0 || string.IsNullOrEmpty(ktypeName))
            {
                row["ktypeid"] = ktypeselector.Value;
                row["kfullname"] = ktypeselector.Text;
                grid.ModifySelectedRowData(row);
            }
        }

        private void DoSaveDraft(object sender, System.EventArgs e)
        {
            // Saving a draft uses the same SaveData and kind as posting but a different service
            // call, and it does not run RefreshUI afterwards.
            var bill = SaveData<IBill>();
            bill.Kind = BillKind.StockOut;
            Service.SaveStockOutBillDraft(bill, (newBill) =>
            {
                MessageBox.Show("已存入草稿");
                DataSource = newBill;
            });
        }

        private void Qty_change(object sender, System.EventArgs e)
        {
            var row = grid.SelectedRowData;
            if (row == null) return;
            if (!row.ContainsKey("price")) return;
            // A missing or empty price leaves total untouched, whatever the quantity.
            if (string.IsNullOrEmpty(row.GetValue<string>("price"))) return;
            // An empty quantity clears the total, and the row goes back to the grid either way.
            if (string.IsNullOrEmpty(row.GetValue<string>("qty")))
            {
                row["total"] = null;
                grid.ModifySelectedRowData(row);
            }
            else
            {
                // Both values are read as decimal; for example, qty 3 and price 2.5 give a total
                // of 7.5, and the row is written back so the grid shows it.
                row["total"] = row.GetValue<decimal>("qty")*
                               row.GetValue<decimal>("price");
                grid.ModifySelectedRowData(row);
            }
        }

        private void ktypeselector_SelectorSelected(object sender, SelectorSelectedEventArgs e)
        {
        }
    }
}
