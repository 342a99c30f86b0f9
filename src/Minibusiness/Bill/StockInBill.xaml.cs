/*
 * Code-behind for the stock-in bill form, which edits one bill header plus its detail grid and
 * sends it to the stock-in web service. Initialize binds the bill handed over in the server
 * context, and each server reply handled here replaces DataSource with the returned bill.
 * RefreshUI turns the bill mode into control state: the save button label, and whether the listed
 * controls can be edited. Grid handlers keep detail rows consistent: they clear rows that have no
 * product code or name, and they fill a missing ktypeid and kfullname from the header
 * ktypeselector. The draft list dialog and the employee selector feed in data from other forms.
 */
using System;
using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common;
using Carpa.Windows;
using Minibusiness.Selectors;

namespace Minibusiness.Bill
{
    [WebServiceProxyType(typeof(StockInBillServiceProxy))]
    public partial class StockInBill : Form
    {
        public StockInBill()
        {
            InitializeComponent();
        }

        private BillMode BillMode
        {
            get
            {
                // The mode is read from the billmode control's value each time, so it reflects
                // whatever that control holds at the moment of the call.
                return (BillMode)this.billmode.Value;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            // The bill is bound and the grid entity type set before RefreshUI runs, so the control
            // states are applied after the form has its data.
            this.DataSource = this.ServerContext["bill"];
            this.grid.SetEntityType<IBillDetailEx>();
            RefreshUI();
        }
        public new StockInBillServiceProxy Service
        {
            get
            {
                return (StockInBillServiceProxy)base.Service;
            }
        }

        private void DoSelectionBeforeChanged(object sender, EventArgs e)
        {
            var _grid = sender as DataGrid;
            var data = _grid.SelectedRowData;
            if (data == null)
                return;
            string pusercode = data.GetValue<string>("pusercode");
            string pfullname = data.GetValue<string>("pfullname");
            if (string.IsNullOrEmpty(pusercode) || string.IsNullOrEmpty(pfullname))
            {
                // The row is cleared when either pusercode or pfullname is empty, so a detail row
                // must hold both to be kept.
                _grid.ClearSelectedRowData();
            }
        }

        private void DoSaveBill(object sender, EventArgs e)
        {            
            PostBill();
        }

        private void PostBill()
        {
            // SaveData collects the form's current values into an IBill, and Kind is forced to
            // StockIn before either service call.
            IBill data = this.SaveData<IBill>();
            data.Kind = BillKind.StockIn;
            // Only New creates a bill; every other mode, Update and Get included, goes through
            // UpdateOtherBill.
            if (this.BillMode == BillMode.New)
            {

                this.Service.CreateStockInBill(data, (newBill) =>
                {
                    MessageBox.Show("过账成功");
                    // After creation the UI follows the mode the server sends back.
                    this.DataSource = newBill;
                    // The replies arrive as callbacks, so the message, the rebinding and the
                    // refresh all run only after the server answers.
                    RefreshUI();
                  
                });    
            }
            else
            {
                this.Service.UpdateOtherBill(data, (newBill) =>
                {
                    MessageBox.Show("修改成功");
                    this.DataSource = newBill;
                    RefreshUI();
                });
            }
        }

        private void RefreshUI()
        {
            // The label is reset first, so a form that leaves Update mode does not keep the update
            // text.
            btnValidateSave.Text = "单据过账";
            if (this.BillMode == BillMode.Update)
                btnValidateSave.Text = "修改单据";

            string[] nameList=new string[]{
                "billdate"
                ,"billcode"                
                ,"etypeselector"               
                ,"ktypeselector"        
                ,"deptselector"        
                ,"summary"       
                ,"grid"     
                ,"btnLoadDraft"   
                ,"btnValidateDraft"   
                ,"btnValidateSave"
            };    

         
            foreach (string controlName in nameList)
            {
                IControl control = this.FindControl<IControl>(controlName);
                // A control that cannot be found is skipped, and the rest of the list still follows
                // the mode.
                if(control==null)//有些控件自定义名字跟通用控件列表一模一样没有Name
                {
                    continue;
                }
                // Get mode is the read-only view: the grid is made read-only and every other
                // listed control, the save and draft buttons included, is disabled; any other mode
                // enables them all.
                if (control is DataGrid)
                {
                    (control as DataGrid).IsReadOnly = (this.BillMode == BillMode.Get);
                }
                else {
                    control.IsEnabled = !(this.BillMode == BillMode.Get);
                }
            }
        }

      

        private void DoLoadDraftBill(object sender, EventArgs e)
        {
            DraftBillList list = new DraftBillList(BillKind.StockIn);
            // LoadDraftBill runs when the dialog raises Ok, and the handler is attached before
            // ShowModal opens the list.
            list.Ok += new EventHandler<System.ComponentModel.CancelEventArgs>(LoadDraftBill);
            list.ShowModal();
        }

        private void LoadDraftBill(object sender, EventArgs e)
        {
            DraftBillList list = (sender as DraftBillList);
            IHashObject row = list.grid.SelectedRowData;
            // With no row selected in the draft list, nothing is loaded and the form keeps its
            // current bill.
            if (row == null)
                return;

            this.Service.LoadDraftBill(
                row.GetValue<ulong>("billid")
                , (newBill) =>
            {
                this.DataSource = newBill;
            });
        }

        private void DoETypeSelectorSelected(object sender, SelectorSelectedEventArgs e)
        {
            var etypeselector = ((EtypeSelector)e.Form);
            var data =etypeselector.grid.SelectedRowData;
            if (data == null) return;
            // Picking an employee copies that employee's deptid and dfullname into the department
            // selector, overwriting any department already chosen.
            deptselector.Value = data.GetValue<ulong>("deptid");
            deptselector.Text = data.GetValue<string>("dfullname"); 

        }

        private void DoPTypeSelectorSelected(object sender, SelectorSelectedEventArgs e)
        {
            IHashObject data = this.grid.SelectedRowData;
            ulong ktypeId = data.GetValue<ulong>("ktypeid");
            string ktypeName = data.GetValue<string>("kfullname");
            // Existing row values win: the row takes the header ktypeselector's value and text
            // only when ktypeid is 0 or kfullname is empty.
            if (ktypeId == 0 || string.IsNullOrEmpty(ktypeName))
            {
                data["ktypeid"] = ktypeselector.Value;
                data["kfullname"] = ktypeselector.Text;

                this.grid.ModifySelectedRowData(data);
            }
            
        }



        private void DoSaveDraft(object sender, EventArgs e)
        {
            IBill master = this.SaveData<IBill>();
            master.Kind = BillKind.StockIn;

            // Sends the same collected data as PostBill, but through the draft service, and
            // rebinds the reply without calling RefreshUI.
            this.Service.SaveStockInBillDraft(master
                , (newBill) =>
            {
                MessageBox.Show("已存入草稿");
                this.DataSource = newBill;
            });
        }

        private void Qty_change(object sender, EventArgs e)
        {
            IHashObject row = this.grid.SelectedRowData;
            if (row == null)
                return;
            // Nothing is computed until the row has a non-empty price; after that, qty 4 with
            // price 2.5 gives total 10.
            if (!row.ContainsKey("price")) return;
            if (string.IsNullOrEmpty(row.GetValue<string>("price"))) return;
            if (string.IsNullOrEmpty(row.GetValue<string>("qty")))
            {
                row["total"] = null;
            }
            else
            {
                row["total"] = row.GetValue<decimal>("qty") * row.GetValue<decimal>("price");
                grid.ModifySelectedRowData(row);
            }
        }

        private void ktypeselector_SelectorSelected(object sender, SelectorSelectedEventArgs e)
        {

        }

    }
}
