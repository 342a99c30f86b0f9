/******************************************************************\
 * 程序文件: Minibusiness.Bill.BuyBill
 * 程序说明: 采购单singlepage的后台代码
  ******************************************************************/
namespace Minibusiness.Bill {
    using System;

    using Carpa.Collections;
    using Carpa.Windows.Controls;
    using Carpa.Windows;
    using Carpa.Windows.Common;
    using Carpa.Net;

    using MinibusinessWeb.Bill.Proxy;
    using MinibusinessWeb.DbHelp.ORMModel.Proxy;

    using Minibusiness.Selectors;

    /// <summary>
    ///   BuyBill
    /// </summary>
    [WebServiceProxyType(typeof(BuyBillServiceProxy))]
    public partial class BuyBill: Form {

        #region 构造函数

        /// <summary>
        /// InitializeComponent must run first so that FindColumn can find the grid's columns. A
        /// change to quantity recomputes all three totals, while a change to one price column
        /// recomputes only the total paired with it.
        /// </summary>
        public BuyBill() {
            this.InitializeComponent();

            // 设置grid的单元格事件
            Column columnQty = this.grid.FindColumn( "qty" );
            Column columnPrice = this.grid.FindColumn( "price" );
            Column columnDiscountPrice = this.grid.FindColumn( "discountprice" );
            Column columnTaxPrice = this.grid.FindColumn( "taxprice" );
            columnQty.Change += this.DoQtyChange;
            columnPrice.Change += this.DoPriceChange;
            columnDiscountPrice.Change += this.DoDiscountPriceChange;
            columnTaxPrice.Change += this.DoTaxPriceChange;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// Casts the billmode control's Value to the proxy enum. RefreshUI uses it to choose the
        /// button text and the read-only state, and PostBill uses it to choose between create and
        /// update.
        /// </summary>
        private MinibusinessWeb.Bill.Proxy.BillMode BillMode {
            get { return (MinibusinessWeb.Bill.Proxy.BillMode)this.billmode.Value ; }
        }

        #endregion

        #region 控件事件/方法

        #region 注册控件事件/方法

        /// <summary>
        /// 模板初始化
        /// </summary>
        public override void Initialize() {
            base.Initialize();

            //非常重要这行
            this.DataSource = this.ServerContext[ "bill" ];
            //设置明细的实体类型
            this.grid.SetEntityType<IBillDetailEx>();

            //默认账户
            this.account.SelectorPageParams = new HashObject( new string[]{"kind"}, new object[]{"Account"} );

            // RefreshUI runs after the data source and the grid entity type are set, so it reads
            // BillMode from the state this initialization leaves.
            this.RefreshUI();
        }

        /// <summary>
        ///该对话框内所有界面UI的状态更新
        /// </summary>
        private void RefreshUI() {
            // Only Update mode shows the modify caption; Insert and View both show the posting
            // caption.
            this.btnValidateSave.Text = this.BillMode == MinibusinessWeb.Bill.Proxy.BillMode.Update ? "修改单据" : "单据过账";
            // These names must match control names in the page markup, because FindControl looks
            // each control up by name.
            string[] names = {
                "billdate",
                "billcode",
                "gatheringdate",
                "btypeselector",
                "etypeselector",
                "ktypeselector",
                "deptselector",
                "summary",
                "grid",
                "account",
                "gatheringtotal",
                "btnLoadDraft",
                "btnValidateDraft",
                "btnValidateSave"
            };
            foreach( string name in names ) {
                Carpa.Windows.Controls.IControl ctrl = this.FindControl<Carpa.Windows.Controls.IControl>( name );
                // The loop returns at the first name that FindControl cannot resolve, so the
                // controls listed after it keep their previous state.
                if( ctrl == null ) {
                    return;
                }
                // The detail grid is made read-only rather than disabled in View mode. Every other
                // control in the list is disabled in View mode and enabled in Insert or Update
                // mode.
                if( ctrl is DataGrid ) {
                    ( ctrl as DataGrid ).IsReadOnly = ( this.BillMode == MinibusinessWeb.Bill.Proxy.BillMode.View );
                } else {
                    ctrl.IsEnabled = !( this.BillMode == MinibusinessWeb.Bill.Proxy.BillMode.View );
                }
            }
        }

        #endregion

        #region 程序调用

        /// <summary>
        /// Casts the base form's service to the proxy type named in the class's WebServiceProxyType
        /// attribute.
        /// </summary>
        public BuyBillServiceProxy Service {
            get { return (BuyBillServiceProxy)base.Service; }
        }

        #endregion

        #region 按钮事件处理

        /// <summary>
        /// 存草稿单据
        /// </summary>
        private void DoSaveDraft( object sender, EventArgs e ) {
            // SaveData gathers the form's bound values into an IBill. The kind is set to BuyDraft
            // before the asynchronous save, and the callback rebinds the form to the bill the
            // server returns.
            IBill bill = this.SaveData<IBill>();
            bill.Kind = BillKind.BuyDraft;
            this.Service.SaveBuyBillDraft( bill,
                delegate( IHashObject newBill ) {
                    this.DataSource = newBill;
                    MessageBox.Show( "已存入草稿" );
                }
            );
        }

        /// <summary>
        /// 保存单据
        /// </summary>
        private void DoSaveBill( object sender, EventArgs e ) {
            // Saving and modifying both go through PostBill, which decides between create and
            // update by the mode.
            this.PostBill();
        }

        #endregion

        #region 处理方法

        /// <summary>
        /// 过账
        /// </summary>
        private void PostBill() {
            IBill bill = this.SaveData<IBill>();
            // 保存的单据标识写死
            bill.Kind = BillKind.BuyDraft;
            // Only Insert mode creates a new bill. Any other mode, View included, sends an update.
            if( this.BillMode == MinibusinessWeb.Bill.Proxy.BillMode.Insert ) {
                this.Service.CreateBuyBill( bill,
                    delegate( IHashObject newBill ) {
                        // The form is rebound and the message shown only inside the callback,
                        // after the server has answered.
                        this.DataSource = newBill;
                        MessageBox.Show( "过账成功" );
                    }
                );
            } else {
                this.Service.UpdateBuyBill( bill,
                    delegate( IHashObject newBill ) {
                        this.DataSource = newBill;
                        MessageBox.Show( "修改成功" );
                    }
                );
            }
        }

        /// <summary>
        /// 表格的选择行发生改变之前
        /// </summary>
        private void DoSelectionBeforeChanged( object sender, EventArgs e ) {
            // 如果没有选中任何行，那么不做任何处理
            IHashObject row = ( sender as DataGrid ).SelectedRowData;
            // If pusercode or pfullname is empty, the row counts as blank and its selection data
            // is cleared before the selection moves.
            if( row == null )
                return ;

            // 判定是否是白纸
            string pusercode = row.GetValue<string>( "pusercode" );
            string pfullname = row.GetValue<string>( "pfullname" );
            if( string.IsNullOrEmpty( pusercode ) || string.IsNullOrEmpty( pfullname ) ) {
                ( sender as DataGrid ).ClearSelectedRowData();
            }
        }

        /// <summary>
        /// 加载草稿单
        /// </summary>
        private void DoLoadDraftBill( object sender, EventArgs e ) {
            // Opens the draft list filtered to purchase drafts. LoadDraftBill is attached to Ok
            // before ShowModal, so it runs when the user confirms a draft.
            DraftBillList form = new DraftBillList( BillKind.BuyDraft);
            form.Ok += this.LoadDraftBill;
            form.ShowModal();
        }

        /// <summary>
        /// The sender is the DraftBillList that raised Ok. The billid of its selected row goes to
        /// the service, and the bill the service returns replaces the form's data source.
        /// </summary>
        private void LoadDraftBill( object sender, EventArgs e ) {
            DraftBillList form = (DraftBillList)sender;
            IHashObject selectedRow = form.grid.SelectedRowData;
            this.Service.LoadDraftBill( selectedRow.GetValue<UInt64>( "billid" ), 
                    delegate( IHashObject newBill ) {
                        this.DataSource = newBill;
                    }
            );
        }

        #endregion

        #region Grid单元格事件处理

        /// <summary>
        /// qty feeds all three totals, so a quantity change recomputes every one of them.
        /// </summary>
        internal void DoQtyChange( object sender, ColumnChangeEventArgs e ) {
            CalcAllTotal();
        }

        internal void DoPriceChange( object sender, ColumnChangeEventArgs e ) {
            this.CalcTotal( "price", "total" );
        }

        internal void DoDiscountPriceChange( object sender, ColumnChangeEventArgs e ) {
            this.CalcTotal( "discountprice", "discounttotal" );
        }

        internal void DoTaxPriceChange( object sender, ColumnChangeEventArgs e ) {
            this.CalcTotal( "taxprice", "taxtotal" );
        }

        /// <summary>
        /// 计算该行所有的价格
        /// </summary>
        private void CalcAllTotal() {
            // Works on the grid's selected row, which is the row whose cell just changed.
            IHashObject row = this.grid.SelectedRowData;
            if( row == null )
                return ;
            // An empty qty clears the totals and writes the row back. Otherwise CalcTotal computes
            // each price and total pair in turn and writes the row back itself.
            if( string.IsNullOrEmpty( row.GetValue<string>( "qty" ) ) ) {
                row[ "total" ] = null;
                row[ "taxtotal" ] = null;
                row[ "discounttotal" ] = null;
                row[ "taxtotal" ] = null;
                this.grid.ModifySelectedRowData( row );
            } else {
                this.CalcTotal( "price", "total" );
                this.CalcTotal( "discountprice", "discounttotal" );
                this.CalcTotal( "taxprice", "taxtotal" );
            }
        }

        /// <summary>
        /// 计算总价
        /// </summary>
        private void CalcTotal( string priceField, string totalField ) {
            // Does nothing when no row is selected, when the row has no such price field, or when
            // the price is empty.
            IHashObject row = this.grid.SelectedRowData;
            if( row == null )
                return ;

            // 可能出现没有该列
            if( !row.ContainsKey( priceField ) )
                return ;

            // 避免重复计算或者vaule无法转换成decimal
            if( string.IsNullOrEmpty( row.GetValue<string>( priceField ) ) )
                return ;

            if( string.IsNullOrEmpty( row.GetValue<string>( "qty" ) ) ) {
                row[ totalField ] = null;
            } else {
                // For example, qty 3 and price 12.50 give a total of 37.50. ModifySelectedRowData
                // then pushes the changed row back into the grid.
                row[ totalField ] = row.GetValue<decimal>( "qty" ) * row.GetValue<decimal>( priceField );
                this.grid.ModifySelectedRowData( row );
            }
        }

        /// <summary>
        /// 选择职员之后，使用该职员的部门
        /// </summary>
        private void DoETypeSelectorSelected( object sender, SelectorSelectedEventArgs e ) {
            // Copies the chosen employee's department id and full name into the department
            // selector, so the department follows the employee. Nothing changes when no employee
            // row is selected.
            EtypeSelector selector = (EtypeSelector)e.Form;
            IHashObject selectedRow = selector.grid.SelectedRowData;
            if( selectedRow == null )
                return ;

            this.deptselector.Value = selectedRow.GetValue<UInt64>( "deptid" );
            this.deptselector.Text = selectedRow.GetValue<string>( "dfullname" );
        }

        /// <summary>
        /// When a product is picked for the current detail row, its recentprice becomes the row's
        /// price.
        /// </summary>
        private void DoPTypeSelectorSelected( object sender, SelectorSelectedEventArgs e ) {
            IHashObject row = grid.SelectedRowData;
            UInt64 ktypeid = row.GetValue<UInt64>( "ktypeid" );
            string kfullname = row.GetValue<string>( "kfullname" );

            ISelectSinglePageForm selector = e.Form as ISelectSinglePageForm;
            row[ "price" ] = selector.SelectedRowData.GetValue<decimal>( "recentprice" );

            // A row with no warehouse (ktypeid 0 or an empty kfullname) takes the header warehouse
            // selector's value and text. A row that already has a warehouse keeps it.
            if( ktypeid == 0 || string.IsNullOrEmpty(kfullname) ) {
                row[ "ktypeid" ] = ktypeselector.Value;
                row[ "kfullname" ] = ktypeselector.Text;
            }
            this.grid.ModifySelectedRowData( row );
        }

        #endregion

        #endregion
    }
}
