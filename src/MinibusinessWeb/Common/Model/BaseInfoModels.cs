/*
 * Holds the string keys used to read and write fields of hash-object rows for several record
 * kinds, so callers write a constant such as KTypeModel.FullName instead of the literal. Each
 * value is its field's name in lower case, so PTypeID is ptypeid and IniPreARTotal is
 * inipreartotal.
 */
namespace MinibusinessWeb.Common.Model
{
    public class SaleBillChildModel
    {
        /// <summary>
        /// These fields are static but not readonly, so assigning one at run time changes the key
        /// for every reader of that field.
        /// </summary>
        public static string ID = "id";
        public static string BillType = "billtype";
        public static string Date = "date";
        public static string UserCode = "usercode";
        public static string BTypeName = "btypename";
        public static string FullName = "fullname";
        public static string Name = "name";
        public static string State = "state";
        public static string ETypeName = "etypename";
        public static string Summary = "summary";
        public static string Total = "total";
    }

    /// <summary>
    /// KTypeModel and ETypeModel share the keys id, usercode, fullname, name, pycode, comment and
    /// isdeleted, and each also has keys of its own.
    /// </summary>
    public class KTypeModel
    {
        public static string ID = "id";
        public static string UserCode = "usercode";
        public static string FullName = "fullname";
        public static string Name = "name";
        public static string PyCode = "pycode";
        public static string Comment = "comment";
        public static string ClassID = "classid";
        public static string ClassName = "classname";
        public static string IsDeleted = "isdeleted";
    }

    public class ETypeModel
    {
        public static string ID = "id";
        public static string UserCode = "usercode";
        public static string FullName = "fullname";
        public static string Name = "name";
        public static string PyCode = "pycode";
        public static string Comment = "comment";
        public static string DeptID = "deptid";
        public static string IsOperator = "isoperator";
        public static string IsDeleted = "isdeleted";
        public static string DeptName = "deptname";
    }

    /// <summary>
    /// The balance keys come in four variants each for AR and AP: plain, Ini, Pre and IniPre.
    /// </summary>
    public class BTypeModel
    {
        public static string ID = "id";
        public static string UserCode = "usercode";
        public static string FullName = "fullname";
        public static string Name = "name";
        public static string PyCode = "pycode";
        public static string Comment = "comment";
        public static string ClassName = "classname";
        public static string ClassID = "classid";
        public static string Kind = "kind";
        public static string CreditLimit = "creditlimit";
        public static string CreditDays = "creditdays";
        public static string Area = "area";
        public static string ARTotal = "artotal";
        public static string IniARTotal = "iniartotal";
        public static string PreARTotal = "preartotal";
        public static string IniPreARTotal = "inipreartotal";
        public static string APTotal = "aptotal";
        public static string IniAPTotal = "iniaptotal";
        public static string PreAPTotal = "preaptotal";
        public static string IniPreAPTotal = "inipreaptotal";
        public static string IsDeleted = "isdeleted";
    }

    public class IniGoodsStockCostModel
    {
        public static string ID = "id";
        public static string PTypeID = "ptypeid";
        /// <summary>
        /// Qty, Price and Total hold the same strings that StockOutBill reads as literals in
        /// Qty_change, so changing them here does not change that code.
        /// </summary>
        public static string Qty = "qty";
        public static string Price = "price";
        public static string Total = "total";
    }
}
