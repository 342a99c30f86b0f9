/*
 * A single-select page for choosing a row from a paged grid. Initialize fills the query-mode
 * dropdown. DoQuery sends the chosen field and the typed condition to the grid's pager. DoSelect
 * stores the grid's selected row and closes with OK only when a row is selected. Callers read the
 * choice through SelectedRowData.
 */
using System;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Windows.Framework;
using MinibusinessWeb.Selectors;
using Proxy = MinibusinessWeb.Selectors.Proxy;



namespace Minibusiness.Selectors
{
	
	[Carpa.Net.WebServiceProxyType(typeof(Proxy.PtypeSelectorServiceProxy))]
	public partial class PtypeSelector : Carpa.Windows.Controls.Form, ISelectSinglePageForm
	{
		private IHashObject selectedRowData;
		
		
		public PtypeSelector()
		{
			this.InitializeComponent();
		}
		
		public override void Initialize(){
			base.Initialize();

			SetQueryModeList();
		}
		
		internal void DoSelect(object sender, EventArgs e){
			this.SelectedRowData = this.grid.SelectedRowData;
			
			if( this.SelectedRowData != null ){
				this.DoOk();
			}
		}

		internal void DoQuery(object sender, EventArgs e){
			IHashObject query = new HashObject(new string[]{ "queryField", "queryValue" }, new object[]{
				this.drpQueryMode.Value, this.edtQueryCondition.Value
			});

			this.grid.Pager.Refresh(query);
		}
		
		void SetQueryModeList(){
			IHashObjectList list = new HashObjectList();
			
			string[] texts = new string[]{
				"快速查询", "按编号查询", "按全名查询", "按拼音码查询", "按规格查询", "按型号查询", "按产地查询"
			};

			// Values pair with texts by index, and the first entry, quick query, has a null field.
			string[] values = new string[]{
				null, "usercode", "fullname", "pycode", "standard", "model", "area"
			};

			for( int i = 0; i < texts.Length; i ++ ){
				IHashObject item = new HashObject();

				item["Text"] = texts[i];
				item["Value"] = values[i];

				list.Add(item);
			}
			
			this.drpQueryMode.DataSource = list;
			// Index 0 makes the null-field quick query the default mode.
			this.drpQueryMode.SelectedIndex = 0;
		}
		
		public IHashObject SelectedRowData {
			get { return this.selectedRowData; }
			private set { this.selectedRowData = value; }
		}
	}
}
