/*
 * A selector dialog backed by a grid. A drop-down of query modes and a text box feed `DoQuery`,
 * which refreshes the grid's pager. Double-clicking a row or pressing the confirm button closes
 * the dialog with OK, and the caller reads the chosen row through `Value`.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Carpa.Windows.Common;

namespace Minibusiness.BaseInfo
{
	/// <summary>
	/// 会计科目选择器
	/// </summary>
	[Carpa.Net.WebServiceProxyTypeAttribute(typeof(ClassSelectorServiceProxy))]
    public partial class ClassSelector : Carpa.Windows.Controls.Form
    {
        #region ==========初始化加载============

        public override void Initialize()
        {
            base.Initialize();

            SetQueryModeList();
        }
        public ClassSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when no row is selected (index -1), otherwise the selected row's data.
        /// </summary>
        public IHashObject Value
        {
            get
            {
                if(this.grid.SelectedRowIndex==-1)return null;
                return this.grid.SelectedRowData;
            }
        }
        private string kind; 
        #endregion

        public ClassSelectorServiceProxy Service
        {
            get { return (ClassSelectorServiceProxy) base.Service; }
        }

        #region ==========事件==========
        /// <summary>
        /// Double-clicking a row confirms the same way as the confirm button.
        /// </summary>
        private void grid_RowDoubleClick(object sender, EventArgs e)
        {
            this.DoOk();
        }

        private void Sure_Click(object sender, EventArgs e)
        {
            this.DoOk();
        }
        #endregion

        internal void DoQuery(object sender, EventArgs e)
        {
            // Sends only the chosen field and text as a fresh parameter set, so earlier pager
            // parameters are not carried over. With the first option selected, `queryField` is
            // null.
            IHashObject parameters = new HashObject(
                new String[] { "queryField", "queryValue" },
                new Object[] { drpQueryMode.Value, edtQueryCondition.Value}
            );
            grid.Pager.Refresh(parameters);
        }

        /// <summary>
        /// 设置查询方式下拉框
        /// </summary>
        private void SetQueryModeList()
        {
            IHashObjectList list = new HashObjectList();

            // The two arrays are parallel. The loop runs over `placeholders.Length`, so `values`
            // needs an entry at every index. Index 0 pairs the quick-search text with a null
            // value, and it is selected by default.
            string[] placeholders = { "快速查询", "按编号查询", "按全名查询", "按拼音码查询" };
            string[] values = { null, "usercode", "fullname", "pycode" };
            for (int index = 0; index < placeholders.Length; index++)
            {
                IHashObject item = new HashObject();
                item["Text"] = placeholders[index];
                item["Value"] = values[index];
                list.Add(item);
            }

            drpQueryMode.DataSource = list;
            drpQueryMode.SelectedIndex = 0;
        }
    }
}
