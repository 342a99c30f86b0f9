/*
 * Edits a transfer bill bound to the form's data source. Initialize takes the bill from the server
 * context, and loading a draft, saving a draft and posting each replace the data source with the
 * bill the service returns. The bill mode sets the save button's label and whether the inputs are
 * locked. RefreshUI applies this again after a create or update. Editing the qty or price column
 * recomputes the selected row's total.
 */
using System;
using Carpa;
using Carpa.Collections;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Carpa.Windows.Framework;
using MinibusinessWeb.Bill;
using Proxy = MinibusinessWeb.Bill.Proxy;


namespace Minibusiness.Bill
{
	[Carpa.Net.WebServiceProxyType(typeof(Proxy.TransferBillServiceProxy))]
	
	public partial class TransferBill : Carpa.Windows.Controls.Form
	{
		private Proxy.BillMode BillMode {
			get {
				return (Proxy.BillMode) this.billmode.Value ;
			}
		}
		
		public TransferBill()
		{
			this.InitializeComponent();
			
			Column qtyColumn = this.grid.FindColumn("qty");
			Column priceColumn = this.grid.FindColumn("price");
			
			// Both handlers call DoChange, so editing either column recomputes the row total.
			qtyColumn.Change += new EventHandler<ColumnChangeEventArgs>(DoQtyChange);
			priceColumn.Change += new EventHandler<ColumnChangeEventArgs>(DoPriceChange);
		}
		
		public override void Initialize(){
			base.Initialize();

            this.DataSource = this.ServerContext["transferbill"];
            this.grid.SetEntityType<MinibusinessWeb.DbHelp.ORMModel.Proxy.IOtherBillDetailEx>();
				
			RefreshUI();
		}

		private void RefreshUI(){
			// The posting label is the default, and Edit mode switches it to the modify label.
			this.btnValidateSave.Text = "单据过账";
			
			if( this.BillMode == Proxy.BillMode.Edit ){
				this.btnValidateSave.Text = "修改单据";
			}
			
			// In AddAndSave mode the grid becomes read-only and the other listed controls are
			// disabled. In any other mode they are editable again. Ids that are not found on the
			// form are skipped.
			foreach( var id in new string[]{
				"billdate", "billcode", "etypeselector", "ktypeselector", 
				"ktypeselector2", "summary", "grid", "btnLoadDraft", 
				"btnValidateDraft", "btnValidateSave"
			}){
				IControl ctrl = this.FindControl<IControl>(id);
				
				if( ctrl == null ) 
					continue;
				else if (ctrl is DataGrid)
					(ctrl as DataGrid).IsReadOnly = this.BillMode == Proxy.BillMode.AddAndSave;
				else
					ctrl.IsEnabled = !(this.BillMode == Proxy.BillMode.AddAndSave);
			}
		}	
		
		public new Proxy.TransferBillServiceProxy Service {
			get {
				return (Proxy.TransferBillServiceProxy) base.Service;
			}
		}
		
		private void DoLoadDraftBill(object sender, EventArgs e){
			DraftBillList selector = new DraftBillList(Proxy.BillKind.TransferBill);
			selector.Ok += new EventHandler<System.ComponentModel.CancelEventArgs>(LoadDraftBill);
			selector.ShowModal();
		}
			
		private void LoadDraftBill(object sender, EventArgs e){
			DraftBillList selector = (DraftBillList) sender;
			IHashObject selectedItem = selector.grid.SelectedRowData;
			
			// The draft returned by the service replaces all of the form's data, not only the
			// changed fields.
			this.Service.LoadDraftBill( selectedItem.GetValue<UInt64>("billid"), delegate( IHashObject newBill){
				this.DataSource = newBill;
			});
		}
		
		private void DoSaveDraft(object sender, EventArgs e){
			MinibusinessWeb.DbHelp.ORMModel.Proxy.IBill bill = this.SaveData<MinibusinessWeb.DbHelp.ORMModel.Proxy.IBill>();
			
			bill.Kind = Proxy.BillKind.TransferBill;
			
			this.Service.SaveDraft( bill, newBill => {
				MessageBox.Show( "已存入草稿" );
				this.DataSource = newBill;
			});
		}
		
		private void DoSaveBill(object sender, EventArgs e){
			MinibusinessWeb.DbHelp.ORMModel.Proxy.IBill bill = this.SaveData<MinibusinessWeb.DbHelp.ORMModel.Proxy.IBill>();
			
			bill.Kind = Proxy.BillKind.TransferBill;
			
			// Only Add mode creates a new bill. Every other mode, Edit included, goes through
			// UpdateBill.
			if( this.BillMode == Proxy.BillMode.Add) {
				this.Service.CreateBill(bill, newBill => {
					MessageBox.Show( "过账成功" );
					this.DataSource = newBill;
					// RefreshUI runs after the data source is swapped, so the button label and the
					// locking are applied again.
					this.RefreshUI();
				});
			} else{
				this.Service.UpdateBill(bill, newBill => {
					MessageBox.Show( "修改成功" );
					this.DataSource = newBill;
					this.RefreshUI();
				});
			}
		}
		
		void DoQtyChange(object sender, ColumnChangeEventArgs e){
			DoChange();
		}

		void DoPriceChange(object sender, ColumnChangeEventArgs e){
			DoChange();
		}
		
		/// <summary>
		/// Computes the total as qty times price, for example qty 3 and price 2.5 give 7.5. It
		/// clears the total when either value is empty, then writes the row back to the grid.
		/// </summary>
		private void DoChange(){
			IHashObject selectedRow = this.grid.SelectedRowData;
			
			if( selectedRow == null) return;
			
			// Rows without a qty key are left unchanged.
			if( !selectedRow.ContainsKey("qty") ) return; 
			
			if( string.IsNullOrEmpty(selectedRow.GetValue<string>("qty")) || string.IsNullOrEmpty(selectedRow.GetValue<string>("price")) ){
				selectedRow["total"] = null;
			}
			else{
				selectedRow["total"] = selectedRow.GetValue<decimal>("qty") * selectedRow.GetValue<decimal>("price");
			}
			this.grid.ModifySelectedRowData(selectedRow);
		}
		
		private void DoSelectionBeforeChanged(object sender, EventArgs e){
		}
	}
}
