/*
 * A single-pick selector for business units. Initialize fills the query mode dropdown, DoQuery
 * reloads the grid's pager with the chosen field and the typed value, and DoSelect keeps the
 * highlighted row and closes the form. Callers read the pick from SelectedRowData once the form is
 * done.
 */
using System;
using Carpa.Collections;
using Carpa.Common;
using Carpa.Net;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Selectors;
using MinibusinessWeb.Selectors.Proxy;
using Carpa.Windows;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace Minibusiness.Selectors
{
    /// <summary>
    /// 客户往来单位选择
    /// </summary>
    [WebServiceProxyType(typeof (BTypeSelectorServiceProxy))]
    public partial class BtypeSelector : Form, ISelectSinglePageForm
    {
        private IHashObject selected;

        public BtypeSelector()
        {
            this.InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            this.SetQueryModeList();
        }

        internal void DoSelect(object sender, EventArgs e)
        {
            // The row is stored even when null, but the form closes only when a row is selected.
            SelectedRowData = this.grid.SelectedRowData;
            if (this.SelectedRowData != null)
            {
                DoOk();
            }
        }

        public IHashObject SelectedRowData
        {
            get { return this.selected; }
            private set { this.selected = value; }
        }


        private void DoQuery(object sender, EventArgs e)
        {
            // The two filter keys pair by position with the mode value, which is null for quick
            // query, and with the typed text.
            var filters = new HashObject(new[] {"queryField", "queryValue"},
                                         new[] {drpQueryMode.Value, edtQueryCondition.Value});
            this.grid.Pager.Refresh(filters);
        }

        private void SetQueryModeList()
        {
            var list = new HashObjectList();
            string[] texts = {"快速查询", "按编号查询", "按全名查询", "按拼音码查询", "按地区查询"};
            // Besides the usual fields, units can be searched by area.
            string[] values = {null, "usercode", "fullname", "pycode", "area"};
            for (int i = 0; i < texts.Length; i++)
            {
                var item = new HashObject();
                item["Text"] = texts[i];
                item["Value"] = values[i];
                list.Add(item);
            }
            this.drpQueryMode.DataSource = list;
            this.drpQueryMode.SelectedIndex = 0;
        }
    }
}
