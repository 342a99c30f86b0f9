/*
 * A selector form for bills. DoSelect copies the grid's selected row into SelectedRowData and
 * closes with DoOk only when a row is selected. Otherwise the form stays open with SelectedRowData
 * null.
 */
using Carpa.Windows.Controls;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Misc;
using Carpa.Collections;
using Carpa.Net;
using MinibusinessWeb.Selectors.Proxy;
using Carpa.Common;
using Carpa.Windows.Common;
using MinibusinessWeb.Common;

namespace Minibusiness.Selectors
{
    /// <summary>
    /// BillSelector
    /// </summary>
    [WebServiceProxyType(typeof(BillSelectorServiceProxy))]
    public partial class BillSelector : Form,ISelectSinglePageForm
    {
        public BillSelector()
        {
            InitializeComponent();
        }
        /// <summary>
        /// When nothing is selected SelectedRowData is set to null and DoOk is not called.
        /// </summary>
        internal void DoSelect(object sender, System.EventArgs e)
        {
            this.SelectedRowData = grid.SelectedRowData;
            if (null != SelectedRowData)
            {
                this.DoOk();
            }
        }
        /// <summary>
        /// 返回选取的数据
        /// </summary>
        public IHashObject SelectedRowData { get; private set; }

    }
}
