/*
 * Holds lower-case column keys for class records as static strings; usercode, fullname and pycode
 * are also the values AtypeSelector's query mode list sends as queryField.
 */
using System;

namespace MinibusinessWeb.Common.Model
{
    public class ClassModel
    {
        public ClassModel()
        {
        }

        public static string ID = "id";
        public static string UserCode = "usercode";
        public static string FullName = "fullname";
        public static string Name = "name";
        public static string PyCode = "pycode";
        public static string Comment = "comment";
        public static string ParentID = "parentid";
        public static string Level = "level";
        public static string SonNum = "sonnum";
        public static string TypeCode = "typecode";
        public static string ParentTypeCode = "parenttypecode";
        public static string Kind = "kind";
        public static string IsDeleted = "isdeleted";

    }
}
