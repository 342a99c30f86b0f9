/*
 * Holds the same column keys as BillModel, with equal field names and values, as static strings.
 * The two classes do not share storage, so assigning a field in one leaves the other unchanged.
 */
namespace MinibusinessWeb.Common.Model
{
    public class BuyBillModel
    {
        public BuyBillModel()
        {
        }

        /// <summary>
        /// The constructor is empty and every member is static, so no instance is needed to read a
        /// key.
        /// </summary>
        public static string ID = "id";
        public static string BillID = "billid";
        public static string BillKind = "billkind";
        public static string BillDate = "billdate";
        public static string Period = "period";
        public static string ATypeID = "atypeid";
        public static string BTypeID = "btypeid";
        public static string ETypeID = "etypeid";
        public static string KTypeID = "ktypeid";
        public static string PTypeID = "ptypeid";
        public static string Comment = "comment";
        /// <summary>
        /// qty, price and total are the literals GridCalcRunner reads and writes when it
        /// recalculates a row.
        /// </summary>
        public static string Qty = "qty";
        public static string Price = "price";
        public static string Total = "total";
        public static string Discount = "discount";
        public static string DiscountPrice = "discountprice";
        public static string DiscountTotal = "discounttotal";
        public static string TaxRate = "taxrate";
        public static string TaxPrice = "taxprice";
        public static string Tax = "tax";
        public static string TaxTotal = "taxtotal";
        public static string CostPrice = "costprice";
        public static string CostTotal = "costtotal";
        public static string ToQty = "toqty";
        public static string IsRedWord = "isredword";
        public static string IsRedWordOld = "isredwordold";
        public static string SourceBillID = "sourcebillid";
        public static string SourceDetailID = "sourcedetailid";

    }
}
