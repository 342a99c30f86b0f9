/*
 * Single-selection form that lists records in a paged grid and returns the chosen row. Initialize
 * fills the query mode drop-down, and DoQuery sends the chosen mode and the typed text to the
 * pager. DoSelect stores the grid's selected row as SelectedRowData and closes through DoOk only
 * when a row is selected.
 */
using System;
using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows;
using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using MinibusinessWeb.Selectors.Proxy;

namespace Minibusiness.Selectors
{
    [WebServiceProxyType(typeof(ATypeSelectorServiceProxy))]
    public partial class AtypeSelector : Form, ISelectSinglePageForm
    {
        public AtypeSelector()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            SetQueryModeList();

        }

        internal void DoQuery(object sender,EventArgs e)
        {
           
            var searchargs = new HashObject(
                new string[] { "queryField", "queryValue" },
                new Object[] { drpQueryMode.Value, edtQueryCondition.Value });
            // The pager receives the query as queryField and queryValue keys; with the first mode
            // selected, queryField is null.
            this.grid.Pager.Refresh(searchargs);
          
        }

        private void SetQueryModeList()
        {
            IHashObjectList list = new HashObjectList();
            foreach (var entry in (new string[][] { 
                new string[] { "Text", "快速查询", null }
                , new string[] { "Text", "按编号查询", "usercode" }
                , new string[] { "Text", "按全名查询", "fullname" }
                , new string[] { "Text", "按拼音码查询", "pycode" }
            }))
            {
                IHashObject item = new HashObject();
                // Each entry's second item becomes the display text and its third item the value;
                // the first entry has a null value and is selected by default at index 0.
                item["Text"] = entry[1];
                item["Value"] = entry[2];
                list.Add(item);
            }
            this.drpQueryMode.DataSource = list;
            this.drpQueryMode.SelectedIndex = 0;
        }

        internal void DoSelect(object sender, EventArgs e)
        {
            this.SelectedRowData = this.grid.SelectedRowData;
            if (this.SelectedRowData != null)
            {
                // With no row selected, the form stays open and SelectedRowData is null.
                this.DoOk();
            }
        }

        IHashObject selected;
        public IHashObject SelectedRowData
        {
            get { return selected; }
            private set { selected = value; }
        }

    }
}
