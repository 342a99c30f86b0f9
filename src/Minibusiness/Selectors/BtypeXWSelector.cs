/*
 * Configures a BaseInfoSelectorBase selector that opens the Selectors/BtypeSelector.xaml page with
 * DefaultAutoFocusNext turned on.
 */
#region

using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows;
using Carpa.Windows.Controls;
using Minibusiness.Common;
using MinibusinessWeb;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

#endregion

namespace Minibusiness.Selectors
{
    public class BtypeXWSelector : BaseInfoSelectorBase
    {
        #region 初使化

        /// <summary>
        /// Both defaults are set in the constructor, before any caller can read them.
        /// </summary>
        public BtypeXWSelector()
        {
            DefaultAutoFocusNext = true;
            DefaultSelectorPage = "Selectors/BtypeSelector.xaml";
        }

        #endregion
    }
}
