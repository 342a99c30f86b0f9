using System;
using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.DbHelp.ORMModel;

namespace MinibusinessWeb.Common.Model
{
    /// <summary>
    /// 	ATypeModel 
    /// </summary>
    public class ATypeModel
    {
        public ATypeModel() { }

        ///<summary>
        /// AType.id
        ///</summary>
        public static string ID = "id";

        ///<summary>
        /// 编号
        ///</summary>
        public static string UserCode = "usercode";

        ///<summary>
        /// 全名
        ///</summary>
        public static string FullName = "fullname";

        ///<summary>
        /// 简名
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
        /// 上级ID
        ///</summary>
        public static string ParentID = "parentid";

        ///<summary>
        /// 层次
        ///</summary>
        public static string Level = "level";

        ///<summary>
        /// 下级数
        ///</summary>
        public static string SonNum = "sonnum";

        ///<summary>
        /// 代码
        ///</summary>
        public static string TypeCode = "typecode";

        ///<summary>
        /// 上级代码
        ///</summary>
        public static string ParentTypeCode = "parenttypecode";

        ///<summary>
        /// 类型
        ///</summary>
        public static string Kind = "kind";

        ///<summary>
        /// 是否对应单位资料
        ///</summary>
        public static string IsCheckBType = "ischeckbtype";

        ///<summary>
        /// 是否系统预置
        ///</summary>
        public static string IsSys = "issys";

        ///<summary>
        /// 是否删除
        ///</summary>
        public static string IsDeleted = "isdeleted";

        ///<summary>
        /// 余额
        ///</summary>
        public static string Total = "total";

        ///<summary>
        /// 初期余额
        ///</summary>
        public static string IniTotal = "initotal";
    }
}
