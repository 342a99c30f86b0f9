/*
 * A single-pick selector for employees, built like the business unit selector. The query mode list
 * is built in Initialize, and DoQuery sends the mode field and the typed value as pager filters.
 * DoSelect records the highlighted row as SelectedRowData before closing with DoOk.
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
    /// 员工选择
    /// </summary>
    [WebServiceProxyType(typeof (EtypeSelectorServiceProxy))]
    public partial class EtypeSelector : Form, ISelectSinglePageForm
    {
        private IHashObject selected;

        public EtypeSelector()
        {
            this.InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            this.SetQueryModeList();
        }

        internal void DoQuery(object sender, EventArgs e)
        {
            // queryField takes the mode's value, null for quick query, and queryValue takes the
            // typed condition; the pager refreshes the grid with them.
            var filters = new HashObject(
                new[] {"queryField", "queryValue"},
                new[] {drpQueryMode.Value, edtQueryCondition.Value});
            this.grid.Pager.Refresh(filters);
        }

        private void SetQueryModeList()
        {
            var list = new HashObjectList();
            string[] texts = {"快速查询", "按编号查询", "按全名查询", "按拼音码查询"};
            // Values pair by index with texts; quick query has no field name.
            string[] values = {null, "usercode", "fullname", "pycode"};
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

        internal void DoSelect(object sender, EventArgs e)
        {
            // A null selection is stored, yet the form only closes when a row is highlighted.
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
    }
}
