using Carpa.Collections;

namespace MinibusinessWeb.Common.Model
{
    public class DraftBillDetailModel
    {
        public static string ID = "id";
        public static string BillID = "billid";
        /// <summary>
        /// 单据类型
        /// </summary>
        public static string BillKind = "billkind";
        public static string BillDate = "billdate";
        /// <summary>
        /// 会计期间
        /// </summary>
        public static string Period = "period";
        public static string ATypeID = "atypeid";
        /// <summary>
        /// 往来单位ID
        /// </summary>
        public static string BTypeID = "btypeid";
        /// <summary>
        /// 业务员ID
        /// </summary>
        public static string ETypeID = "etypeid";
        public static string KTypeID = "ktypeid";
        /// <summary>
        /// This key is "ketypeid2", which does not follow the naming of KTypeID.
        /// </summary>
        public static string KTypeID2 = "ketypeid2";
        /// <summary>
        /// 商品ID
        /// </summary>
        public static string PTypeID = "ptypeid";
        public static string Comment = "comment";
        /// <summary>
        /// This key reads "qry", not "qty"; code that reads the same column must use this constant.
        /// </summary>
        public static string Qty = "qry";
        /// <summary>
        /// 单价
        /// </summary>
        public static string Price = "price";
        /// <summary>
        /// 总价
        /// </summary>
        public static string Total = "total";
        /// <summary>
        /// 折扣
        /// </summary>
        public static string Discount = "discount";
        /// <summary>
        /// 折扣单价
        /// </summary>
        public static string DiscountPrice = "discountprice";
        /// <summary>
        /// 折扣总价
        /// </summary>
        public static string DiscountTotal = "discounttotal";
        /// <summary>
        /// 税率
        /// </summary>
        public static string TaxRate = "taxrate";
        /// <summary>
        /// 含税单价
        /// </summary>
        public static string TaxPrice = "taxprice";
        /// <summary>
        /// 税额
        /// </summary>
        public static string Tax = "tax";
        /// <summary>
        /// 含税合计
        /// </summary>
        public static string TaxTotal = "taxtotal";
        public static string CostPrice = "costprice";
        public static string CostTotal = "costtotal";
        public static string ToQty = "toqty";
        /// <summary>
        /// 红字标记
        /// </summary>
        public static string IsRedWord = "isredword";
        /// <summary>
        /// Kept alongside IsRedWord so the flag as it was before editing can be compared with its
        /// current value.
        /// </summary>
        public static string IsRedWordOld = "isredwordold";
        /// <summary>
        /// 原ID
        /// </summary>
        public static string SourceBillID = "sourcebillid";
        /// <summary>
        /// 原类型
        /// </summary>
        public static string SourceBillKind = "sourcebillkind";
        /// <summary>
        /// Together with SourceBillID and SourceBillKind, this links a detail row back to the row
        /// of the bill it was drawn from.
        /// </summary>
        public static string SourceDetailID = "sourcedetailid";
        public static string DetailKind = "detailkind";
    }
}
