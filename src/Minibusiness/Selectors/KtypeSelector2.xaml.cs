/*
 * A single-pick selector for warehouses. The query mode list is built in the constructor rather
 * than in Initialize, and DoQuery turns the mode and the typed condition into pager filters.
 * DoSelect stores the highlighted row in SelectedRowData and closes with DoOk.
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
    /// 仓库选择
    /// </summary>
    [WebServiceProxyType(typeof (KtypeSelectorService2Proxy))]
    public partial class KtypeSelector2 : Form, ISelectSinglePageForm
    {
        private IHashObject selected;

        public KtypeSelector2()
        {
            this.InitializeComponent();

            // Filling the list here means the dropdown is ready as soon as the form is
            // constructed.
            this.SetQueryModeList();
        }

        private void SetQueryModeList()
        {
            var list = new HashObjectList();
            string[] texts = {"快速查询", "按编号查询", "按全名查询", "按拼音码查询"};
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
            // With nothing highlighted, the stored selection becomes null and the form stays open.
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
            // The filter keys pair by position with the mode value, which is null for quick query,
            // and with the typed text.
            var filters = new HashObject(
                new[] {"queryField", "queryValue"},
                new[] {drpQueryMode.Value, edtQueryCondition.Value});
            this.grid.Pager.Refresh(filters);
        }
    }
}
