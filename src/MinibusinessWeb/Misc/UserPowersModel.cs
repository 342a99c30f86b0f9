using Carpa.Collections;

namespace MinibusinessWeb.Misc
{
    /// <summary>
    /// 	UserPowersModel 
    /// </summary>    
    public class UserPowersModel
    {
        public UserPowersModel() { }


        ///<summary>
        /// DUser.id
        ///</summary>
        public static string ID = "id";
        ///<summary>
        /// 员工编号
        ///</summary>
        public static string UserCode = "usercode";

        ///<summary>
        /// 员工姓名
        ///</summary>
        public static string FullName = "fullname";

        ///<summary>
        /// 员工简称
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
        /// 所属部门
        ///</summary>
        public static string DeptID = "deptid";

        ///<summary>
        /// 是否操作员
        ///</summary>
        public static string IsOperator = "isoperator";
        
        ///<summary>
        /// 是否删除
        ///</summary>
        public static string IsDeleted = "isdeleted";

        /// <summary>
        /// 所属部门名称
        /// </summary>
        public static string DeptName = "deptname";


    }
}
