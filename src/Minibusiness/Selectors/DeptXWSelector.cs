/*
 * Shared department selector: a BaseInfoSelectorBase that opens Selectors/DeptSelector.xaml as its
 * selection page and sets DefaultAutoFocusNext to true in the constructor.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Common;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using Carpa.Net;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Selectors;
namespace Minibusiness.Selectors
{
    /// <summary>
    /// 共用部门选择器
    /// </summary>
	public class DeptXWSelector: BaseInfoSelectorBase
	{
		public DeptXWSelector()
		{
			base.DefaultAutoFocusNext = true;
			base.DefaultSelectorPage = "Selectors/DeptSelector.xaml";
		}
	}
    
}
