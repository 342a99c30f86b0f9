/*
 * Maps selector keys to selector types in the XWSelectorManager registry. DoRegister holds all
 * twelve registrations. It is called both from Register, the IPlugin entry point, and from App's
 * static constructor.
 */
using Carpa.Windows.Framework;
using Carpa.Windows.Controls.XiWa;
using Minibusiness.BaseInfo;
using Minibusiness.Bill;

namespace Minibusiness{
	public class Plugin : IPlugin {
		public void Register(){
			DoRegister();
		}
		
		internal static void DoRegister(){
			XWSelectorManager.RegisterSelector( "ptype", typeof(Minibusiness.Selectors.PtypeXWSelector) );
			XWSelectorManager.RegisterSelector( "btype", typeof(Minibusiness.Selectors.BtypeXWSelector) );
			XWSelectorManager.RegisterSelector( "etype", typeof(Minibusiness.Selectors.EtypeXWSelector) );
			XWSelectorManager.RegisterSelector( "ktype", typeof(Minibusiness.Selectors.KtypeXWSelector) );
			// ktype and ktype2 map to two distinct selector types, and TransferBill lists both a
			// ktypeselector and a ktypeselector2 control.
			XWSelectorManager.RegisterSelector( "ktype2", typeof(Minibusiness.Selectors.KtypeXWSelector2) );
			XWSelectorManager.RegisterSelector( "dept", typeof(Minibusiness.Selectors.DeptXWSelector) );
			XWSelectorManager.RegisterSelector( "atype", typeof(Minibusiness.Selectors.AtypeXWSelector) );
			XWSelectorManager.RegisterSelector( "bill", typeof(Minibusiness.Selectors.BillXWSelector) );
			// The userpowers selector type lives in the Misc namespace, not Selectors.
			XWSelectorManager.RegisterSelector( "userpowers", typeof(Minibusiness.Misc.UserPowersXWSelector) );
			
			// These class selectors come from the BaseInfo namespace.
			XWSelectorManager.RegisterSelector( "ptypeClassSelector", typeof(Minibusiness.BaseInfo.PtypeClassSelector) );
			XWSelectorManager.RegisterSelector( "btypeClassSelector", typeof(Minibusiness.BaseInfo.BtypeClassSelector) );
			XWSelectorManager.RegisterSelector( "ktypeClassSelector", typeof(Minibusiness.BaseInfo.KtypeClassSelector) );
		}
	}
}
