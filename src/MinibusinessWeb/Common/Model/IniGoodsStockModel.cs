/*
 * Lists four column keys, id, ptypeid, ktypeid and qty, as shared static strings.
 */
namespace MinibusinessWeb.Common.Model
{
    /// <summary>
    /// 期初库存数据库
    /// </summary>
    public class IniGoodsStockModel
    {
        public static string ID = "id";
        public static string PTypeID = "ptypeid";
        public static string KTypeID = "ktypeid";
        public static string Qty = "qty";
    }
}
