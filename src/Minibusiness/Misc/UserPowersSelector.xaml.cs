/*
 * A selector dialog that records the grid's selected row in `SelectedRowData` and closes with OK
 * only when a row is actually selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Misc.Proxy;
using Carpa.Windows.Common;
using Carpa.Windows.Gaml;
using Carpa.Windows.Controls;

namespace Minibusiness.Misc
{
	/// <summary>
	/// 人员选择器
	/// </summary>
	[Carpa.Net.WebServiceProxyTypeAttribute(typeof(UserPowersSelectorServiceProxy))]
    public partial class UserPowersSelector : Form
    {
        #region======字段====

        #endregion

        #region ==============属性====
		/// <summary>
		/// Set only by `DoSelect`, so after an OK close it holds the chosen row.
		/// </summary>
		public IHashObject SelectedRowData { get; private set; }
        #endregion

        #region ==========初始化加载============
        public UserPowersSelector()
        {
            InitializeComponent();
        }
        #endregion
    

        internal void DoSelect(object sender, EventArgs e)
        {
            // When no row is selected, the property is set to null and the dialog stays open.
            SelectedRowData = grid.SelectedRowData;
            if (null != this.SelectedRowData)
            {
                this.DoOk();
            }
        }
    }
}
