/*
 * Department selection page. Initialize fills the query-mode dropdown. DoQuery refreshes the grid
 * with queryField and queryValue. DoSelect records the grid's selected row and closes with DoOk,
 * and a selector deriving from BaseInfoSelectorBase then reads that row through SelectedRowData.
 */
using Carpa.Windows.Common;
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Common;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Net;
using MinibusinessWeb.Selectors;
using MinibusinessWeb.Selectors.Proxy;
namespace Minibusiness.Selectors
{
    [WebServiceProxyType(typeof(DeptSelectorServiceProxy))]
    public partial class DeptSelector : Form,ISelectSinglePageForm 
    {
        public DeptSelector()
        {
            // 必须首先调用InitializeComponent方法，为所有组件初始化
            InitializeComponent();
        }
        
        public override void Initialize()
        {
            base.Initialize();
            SetQueryModeList();
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DoQuery(object sender, EventArgs e)
        {
            string[] keys = { "queryField", "queryValue" };
            // For quick query the mode value is null, so queryField is sent as null.
            var values = new object[]{ this.drpQueryMode.Value, this.edtQueryCondition.Value};

            var dataParams = new HashObject(keys, values);
            this.grid.Pager.Refresh(dataParams);
        }
        
        /// <summary>
        /// 设置query模式
        /// </summary>
        private void SetQueryModeList()
        {
            var modeList = new HashObjectList();

            var nameList = new string[] {  "快速查询", "按编号查询", "按全名查询", "按拼音码查询" };
            // Pairs with nameList by index. The first entry, quick query with a null value, is
            // selected by default.
            var valueList = new string[] {  null, "usercode", "fullname", "pycode" };
           
            for (int i = 0; i < nameList.Length; i++)
            {
                var each = new HashObject();
                each["Text"] = nameList[i];
                each["Value"] = valueList[i];
                modeList.Add(each);
            }
            this.drpQueryMode.DataSource = modeList;
            this.drpQueryMode.SelectedIndex = 0;
        }
        /// <summary>
        /// 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DoSelect(object sender, EventArgs e)
        {
            // With no grid row selected, the page stays open and nothing is returned.
            SelectedRowData = this.grid.SelectedRowData;
            if (SelectedRowData != null)
            {
                this.DoOk();
            }
         }



        #region ISelectSinglePageForm Members

        private IHashObject _selectedRowData;

        public IHashObject SelectedRowData
        {
            get { return _selectedRowData; }
            // Private setter, so only DoSelect sets the selected row.
            private set { _selectedRowData=value; }
        }
        #endregion
    }
}
