using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.DbHelp.ORMModel;


namespace MinibusinessWeb.Common.Model
{
    /// <summary>
    /// 	PTypeModel 
    /// </summary>
    public class PTypeModel
    {
        public PTypeModel() { }

        ///<summary>
        /// PType.id
        ///</summary>
        public static string ID = "id";

        ///<summary>
        /// 编号
        ///</summary>
        public static string UserCode = "usercode";

        ///<summary>
        /// 全称
        ///</summary>
        public static string FullName = "fullname";

        ///<summary>
        /// 简称
        ///</summary>
        public static string Name = "name";

        ///<summary>
        /// 拼音
        ///</summary>
        public static string PyCode = "pycode";

        ///<summary>
        /// 备注
        ///</summary>
        public static string Comment = "comment";

        ///<summary>
        /// 类别ID
        ///</summary>
        public static string ClassID = "classid";

        ///<summary>
        /// 类别
        ///</summary>
        public static string ClassName = "classname";

        ///<summary>
        /// 规格
        ///</summary>
        public static string Standard = "standard";

        ///<summary>
        /// 型号
        ///</summary>
        public static string Model = "model";

        ///<summary>
        /// 产地
        ///</summary>
        public static string Area = "area";
        ///<summary>
        /// 单位
        ///</summary>
        public static string Unit = "unit";

        ///<summary>
        /// 预售价
        ///</summary>
        public static string PrePrice = "preprice";

        ///<summary>
        /// 零售价
        ///</summary>
        public static string RetailPrice = "retailprice";

        ///<summary>
        /// 最近价
        ///</summary>
        public static string RecentPrice = "recentprice";

        ///<summary>
        /// 条码
        ///</summary>
        public static string BarCode = "barcode";

        ///<summary>
        /// 是否删除
        ///</summary>
        public static string IsDeleted = "isdeleted";
    }
}
