/*
 * A selector preset to open Selectors/PtypeSelector.xaml, with DefaultAutoFocusNext turned on.
 */
using Carpa.Collections;
using Carpa.Windows.Controls;
using Minibusiness.Selectors;
using Minibusiness.BaseInfo;



namespace Minibusiness.Selectors
{
	public class PtypeXWSelector : BaseInfoSelectorBase {
		public PtypeXWSelector(){
			this.DefaultAutoFocusNext = true;
			this.DefaultSelectorPage = "Selectors/PtypeSelector.xaml";
		}
	}
}
