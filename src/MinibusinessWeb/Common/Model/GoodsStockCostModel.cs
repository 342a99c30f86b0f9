using Carpa.Collections;

namespace MinibusinessWeb.Common.Model
{
    /// <summary>
    /// 	GoodsStockCostModel 
    /// </summary>    
    public class GoodsStockCostModel
    {
        public GoodsStockCostModel() { }


        ///<summary>
        /// PTypeID
        ///</summary>
        public static string ID = "id";
        ///<summary>
        /// 货品内码
        ///</summary>
        public static string PTypeID = "ptypeid";

        ///<summary>
        /// 数量
        ///</summary>
        public static string Qty = "qty";

        ///<summary>
        /// 成本单价
        ///</summary>
        public static string Price = "price";

        ///<summary>
        /// 成本总额
        ///</summary>
        public static string Total = "total";
    }
}
