/*
 * Recomputes the amount columns of one bill grid row from its quantity and unit prices. Each Do
 * handler takes the grid from the column that raised the change and reads the selected row. It
 * then recalculates one or all totals on that row object and writes the row back with
 * ModifyRowData, so the grid shows the new values only after that call. CalcAllTotal runs the
 * three calculators in turn. Each calculator first goes through CheckAvailQty, so a row without a
 * qty value gets that total blanked instead of computed.
 */
using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using Carpa.Collections;

namespace Minibusiness.Bill
{
    /// <summary>
    /// 单据字段的计算类
    /// </summary>
    public class GridCalcRunner
    {
        /// <summary>
        /// 单据字段的计算类
        /// </summary>
        public GridCalcRunner()
        {
        }

        internal void DoQtyChange(object sender, ColumnChangeEventArgs e)
        {
            // The row comes from the grid's current selection, not from the event args, so the
            // handler relies on the edited cell belonging to the selected row.
            DataGrid _grid = ((Column)sender).OwningGrid;
            int rowIndex = _grid.SelectedRowIndex;
            IHashObject data = _grid.GetRowData(rowIndex);
            if (data == null) return;


           
            // Empty or missing qty text blanks the derived totals; any other text goes through the
            // full recalculation.
            if (string.IsNullOrEmpty(data.GetValue<string>("qty")))
            {
                data["total"] = null;
                data["taxtotal"] = null;
                data["discounttotal"] = null;
                data["taxtotal"] = null;
            }
            else
            {
  
                CalcAllTotal(data);
            }
            _grid.ModifyRowData(rowIndex, data);
        }

    

        internal void DoPriceChange(object sender, ColumnChangeEventArgs e)
        {
            DataGrid _grid = ((Column)sender).OwningGrid;
            int rowIndex = _grid.SelectedRowIndex;

            IHashObject data = _grid.GetRowData(rowIndex);
            // When price is empty the handler returns before ModifyRowData, so the row keeps
            // whatever total it already had.
            if (string.IsNullOrEmpty(data.GetValue<string>("price")))
                return;
            CalcTotal(data);

            _grid.ModifyRowData(rowIndex, data);
        }

        internal void DoDiscountPriceChange(object sender, ColumnChangeEventArgs e)
        {

            DataGrid _grid = ((Column)sender).OwningGrid;
            int rowIndex = _grid.SelectedRowIndex;

            IHashObject data = _grid.GetRowData(rowIndex);
            if (string.IsNullOrEmpty(data.GetValue<string>("discountprice")))
                return;


            CalcDiscountTotal(data);

            _grid.ModifyRowData(rowIndex, data);
        }

        internal void DoTaxPriceChange(object sender, ColumnChangeEventArgs e)
        {

            DataGrid _grid = ((Column)sender).OwningGrid;
            int rowIndex = _grid.SelectedRowIndex;

            IHashObject data = _grid.GetRowData(rowIndex);
            if (string.IsNullOrEmpty(data.GetValue<string>("taxprice")))
                return;

            CalcTaxTotal(data);

            _grid.ModifyRowData(rowIndex, data);
        }


        /// <summary>
        /// The order of the three calls does not change the result, because each one reads only qty
        /// and its own price and writes a different column.
        /// </summary>
        public void CalcAllTotal(IHashObject data)
        {
          
            CalcTotal(data);
           
            CalcDiscountTotal(data);

            CalcTaxTotal(data);
        }


        /// <summary>
        /// Blanks the given total when qty is missing or null; the caller then leaves it blank.
        /// </summary>
        private bool CheckAvailQty(IHashObject data,string totalDataField)
        {
            // A key holding an empty string still counts as present here; only a missing key or a
            // null value blanks the total.
            bool canQty=data.ContainsKey("qty") && data["qty"] != null;
            if(!canQty)
                data[totalDataField]=null;
            return canQty;
        }

        public void CalcTaxTotal(IHashObject data)
        {
            if (!CheckAvailQty(data,"taxtotal")) return;
            if (data.ContainsKey("taxprice") && data.ContainsKey("qty"))
            {
                // If taxprice is absent, the existing taxtotal is left as it was; qty 4 and
                // taxprice 11.3 give taxtotal 45.2.
                data["taxtotal"] = data.GetValue<decimal>("qty") * data.GetValue<decimal>("taxprice");
            }
        }

        public void CalcDiscountTotal(IHashObject data)
        {
            if (!CheckAvailQty(data, "discounttotal")) return;
            if (data.ContainsKey("discountprice") && data.ContainsKey("qty"))
            {
                data["discounttotal"] = data.GetValue<decimal>("qty") * data.GetValue<decimal>("discountprice");
            }
            
        }

        public void CalcTotal(IHashObject data)
        {
            if (!CheckAvailQty(data, "total")) return;
            if (data.ContainsKey("price") && data.ContainsKey("qty"))
            {
                // qty 3 and price 2.5 give total 7.5; without a price key the old total stays.
                data["total"] = data.GetValue<decimal>("qty") * data.GetValue<decimal>("price");
            }
        }
    }

}
