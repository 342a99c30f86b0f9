/**********************************************************************\
 * 程序文件: Minibusiness.Selectors.KtypeSelector
 * 程序说明: 商品仓库选择器 Silverlight 前台
\**********************************************************************/
namespace Minibusiness.Selectors {
    using System;
    using System.Windows.Controls;

    using Carpa.Collections;
    using Carpa.Net;
    using Carpa.Windows.Controls;

    using MinibusinessWeb.Selectors.Proxy;

    /// <summary>
    /// KtypeSelector
    /// </summary>
    [WebServiceProxyType(typeof(KtypeSelectorServiceProxy))]
    public partial class KtypeSelector: Form, ISelectSinglePageForm {
        /// <summary>
        /// Fills the query-mode list in the constructor, so the first mode is already selected
        /// before any query runs.
        /// </summary>
        public KtypeSelector() {
            this.InitializeComponent();

            this.SetQueryModeList();
        }

        #region 一般程序调用部分

        private void SetQueryModeList() {
            IHashObjectList list = new HashObjectList();

            // texts and values are parallel arrays paired by index. The quick-query entry has a
            // null value, which DoQuery sends as queryField.
            string[]
                    texts =  { "快速查询","按编号查询", "按全名查询", "按拼音码查询" },
                    values = { null,      "usercode", "fullname", "pycode"    };
            for( int i = 0; i < texts.Length; ++i ) {
                IHashObject obj = new HashObject();
                obj[ "Text" ] = texts[i];
                obj[ "Value" ] = values[i];
                list.Add( obj );
            }

            this.drpQueryMode.DataSource = list;
            this.drpQueryMode.SelectedIndex = 0;
        }

        #endregion

        #region 控件事件/方法

        /// <summary>
        /// Stores the grid's selected row as SelectedRowData, which callers read through
        /// ISelectSinglePageForm. DoOk is called only when a row is actually selected.
        /// </summary>
        internal void DoSelect( object sender, EventArgs e ) {
            this.SelectedRowData = this.grid.SelectedRowData;
            if( this.SelectedRowData != null ) {
                this.DoOk();
            }
        }

        #endregion

        #region ISelectSinglePageForm 成员

        /// <summary>
        /// The setter is private, so only DoSelect assigns this property.
        /// </summary>
        public IHashObject SelectedRowData { get; private set; }

        #endregion

        /// <summary>
        /// Sends the chosen field name and the typed text to the pager as queryField and
        /// queryValue.
        /// </summary>
        private void DoQuery( object sender, EventArgs e ) {
            // 查询条件
            IHashObject condition = new HashObject( new string[] {
                "queryField",
                "queryValue"
            },
            new object[] {
                this.drpQueryMode.Value,
                this.edtQueryCondition.Value
            } );

            // 执行查询
            this.grid.Pager.Refresh( condition );
        }
    }
}
