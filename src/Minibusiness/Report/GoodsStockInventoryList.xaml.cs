/*
 * Shows stock by warehouse in a paged grid and turns counted quantities into inventory gain or
 * loss drafts. A query opens a warehouse condition dialog, and its Ok handler reloads the pager
 * with that ktypeid added to the current query parameters. Editing actually_qty recomputes the
 * row's total as the difference from stock times the price. The inventory action saves the form
 * data, builds one line for each detail whose count differs from stock, and sends those lines to
 * the service as a draft bill under the "params" key.
 */
namespace Minibusiness.Report {
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System;

    using Carpa.Collections;
    using Carpa.Windows.Controls;
    using Carpa.Windows.Common;
    using Carpa.Net;

    using MinibusinessWeb.Report.Proxy;
    using MinibusinessWeb.Bill.Proxy;
    using MinibusinessWeb.DbHelp.ORMModel.Proxy;

    /// <summary>
    /// 库存查询
    /// </summary>
    [WebServiceProxyType( typeof(GoodsStockInventoryListServiceProxy) )]
    public partial class GoodsStockInventoryList: Form {

        public GoodsStockInventoryList() {
            this.InitializeComponent();
        }

        public override void Initialize() {
            base.Initialize();
        }

        /// <summary>
        /// Cloning keeps the existing query conditions and leaves the pager's own parameter object
        /// unchanged. Only ktypeid is replaced before the refresh.
        /// </summary>
        private void DataBind( UInt64 ktypeid ) {
            IHashObject condition = this.grid.Pager.QueryParams.Clone();
            condition[ "ktypeid" ] = ktypeid;
            this.grid.Pager.Refresh( condition );
        }

        public GoodsStockInventoryListServiceProxy Service {
            get { return (GoodsStockInventoryListServiceProxy)base.Service; }
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void DoQuery( object sender, EventArgs e ) {
            Minibusiness.Misc.KTypeCondition condition = new Minibusiness.Misc.KTypeCondition();
            // The closure reads the warehouse chosen in the dialog and casts it to UInt64 when Ok
            // fires.
            condition.Ok += delegate( object okSender, CancelEventArgs okArgs ) {
                this.DataBind( ( UInt64 )condition.selectorKtype.Value );
            };
            condition.ShowModal();
        }

        /// <summary>
        /// 盘盈盘亏
        /// </summary>
        private void DoInventory(object sender, EventArgs e) {
            IHashObject data = this.SaveData();
            List<IGoodsStockInventory> goodsList = new List<IGoodsStockInventory>();
            // 收集输入了盘点数的明细
            SetParams( data, goodsList );
            // Nothing is sent when no detail has a count or every count equals the stock.
            if ( goodsList.Count == 0 ) {
                MessageBox.Show("没有输入盘点数量！");
            } else {
                IHashObject param = HashEntity.Create<IHashObject>();
                param.Add( "params", goodsList );
                Service.CreateOtherDraftBill( param, delegate() {
                    MessageBox.Show("盘盈盘亏保存草稿成功！");
                } );
            }
        }

        private static void SetParams(IHashObject obj, IList<IGoodsStockInventory> goodsList ) {
            IList list = obj.GetValue<IList>( "details" );
            // Only detail items that carry both actually_qty and id can produce a line.
            foreach ( HashObject item in list ) {
                if ( item.ContainsKey( "actually_qty" ) && item.ContainsKey( "id" ) ) 
                    SetSingleParam( goodsList, item );
            }
        }

        /// <summary>
        /// For example, actually_qty 8 against qty 10 gives a difference of -2, which becomes Qty 2
        /// with InventRreduce, and 12 against 10 gives Qty 2 with InventIncrease. Qty is never
        /// negative; the bill kind carries the sign.
        /// </summary>
        private static void SetSingleParam( IList<IGoodsStockInventory> goodsList, HashObject item ) {
            // 判断库存
            decimal difference = item.GetValue<decimal>( "actually_qty" )
                    - item.GetValue<decimal>( "qty" );
            // A count equal to the stock makes no line.
            if ( difference == 0 )
                return;
            // 盘点单据体
            IGoodsStockInventory param = HashEntity.Create<IGoodsStockInventory>();
            param.PTypeID = item.GetValue<ulong>( "ptypeid" );
            param.KTypeID = item.GetValue<ulong>( "ktypeid" );
            param.Qty = Math.Abs( difference );
            param.Price = item.GetValue<decimal>( "price" );
            // The bill date is the client clock at the moment the line is built.
            param.BillDate = DateTime.Now;
            // 判断数量大于0 则为盘盈，否则为盘亏
            if ( difference > 0 )
                param.BillKind = BillKind.InventIncrease;
            else
                param.BillKind = BillKind.InventRreduce;
            goodsList.Add( param );
        }

        /// <summary>
        /// 计算盈亏金额
        /// </summary>
        private void Actually_qty_change( object sender, EventArgs e ) {
            // For example, counted 8 against stock 10 at price 5 gives a total of -10, where a
            // negative total means a loss. An empty actually_qty clears the total instead.
            IHashObject row = this.grid.SelectedRowData;
            if ( row == null ) 
                return;
            
            if ( !row.ContainsKey( "price" ) ) 
                return;
            // 不应该在这个地方出现空的情况
            if ( string.IsNullOrEmpty( row.GetValue<string>( "price" ) ) ) 
                return;
            if ( string.IsNullOrEmpty( row.GetValue<string>( "actually_qty" ) ) ) {
                row[ "total" ] = null;
                this.grid.ModifySelectedRowData( row );
            } else {
                decimal difference = row.GetValue<decimal>( "actually_qty" )
                    - row.GetValue<decimal>( "qty" );
                row[ "total" ] = difference * row.GetValue<decimal>( "price" );
                this.grid.ModifySelectedRowData( row );
            }
        }
    }
}
