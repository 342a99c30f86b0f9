/*
 * Holds the keys id, ptypeid, ktypeid and qty as static string fields.
 */
using Carpa.Collections;

namespace MinibusinessWeb.Common.Model
{
    public class GoodsStockModel
    {
        public static string ID = "id";
        public static string PTypeID = "ptypeid";
        public static string KTypeID = "ktypeid";
        public static string Qty = "qty";
    }
}
