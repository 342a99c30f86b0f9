/*
 * Lets the user pick a row from a grid and adds it through the service's AddEType call. The static
 * Add method is the entry point: it removes the id key from the given data, stores the callback
 * and shows the form modally. Confirming or selecting a row calls AddEType, then hands the same
 * row to the callback and closes the form with OK.
 */
using System;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Minibusiness.BaseInfo;
using MinibusinessWeb.Misc;
using Proxy = MinibusinessWeb.Misc.Proxy;



namespace Minibusiness.Misc
{
	
	[Carpa.Net.WebServiceProxyType(typeof(Proxy.UserPowersAddServiceProxy))]

	public partial class UserPowersAdd : Carpa.Windows.Controls.Form
	{

		private IHashObject data;
		
		public override void Initialize(){
			base.Initialize();

		}
		
		private OperatedEvent<IHashObject> operated;
		
		
		public UserPowersAdd(IHashObject data)
		{
			this.InitializeComponent();
			this.data = data;
		}
		
		public new Proxy.UserPowersAddServiceProxy Service {
			get {
				return (Proxy.UserPowersAddServiceProxy) base.Service;
			}
		}
		
		private void Sure_Click(object sender, EventArgs e){
			IHashObject hash = this.grid.SelectedRowData;
			if (hash == null) return;
			
			this.Service.AddEType( hash, delegate(){
				operated(hash);
				this.DoOk();
			});
		}
		
		private void Cancel_Click(object sender, EventArgs e){
			this.Close();
		}
		
		void DoSelect(object sender, EventArgs e){
			IHashObject hash = this.grid.SelectedRowData;
			if (hash == null) return;
			
			this.Service.AddEType( hash, delegate(){
				operated(hash);
				this.DoOk();
			});
		}
		
		internal static void Add( IHashObject data, OperatedEvent<IHashObject> operated ){
			// Without a callback nothing is shown.
			if( operated == null ) return;
			
			// The caller's own object is modified, so it loses its id key.
			data.Remove( UserPowersModel.ID );
			
			new UserPowersAdd(data){ operated = operated }.ShowModal();
		}
		
		private IHashObject GetFormData(){
			return this.SaveData();
		}
	}
}
