#pragma warning disable 1591

#region Generate Code by CODEGEN.
namespace MinibusinessWeb.Common.Model { 
 
		/// <summary>
		/// Each field holds a column name used as a key into row data, so each value must match the
		/// server's column name exactly.
		/// </summary>
		public class IniBTypeAccountModel { 
		public static string ID = "id"; 
		public static string ATypeID = "atypeid"; 
		public static string BTypeID = "btypeid"; 
		public static string IniDebitTotal = "inidebittotal"; 
		public static string IniCreditTotal = "inicredittotal"; 
		public static string IniDebit = "inidebit"; 
		public static string IniCredit = "inicredit"; 
	} 
 
		/// <summary>
		/// Same pattern for department rows; IsDeleted names the column and holds no flag value.
		/// </summary>
		public class DeptModel { 
		public static string ID = "id"; 
		public static string UserCode = "usercode"; 
		public static string FullName = "fullname"; 
		public static string Name = "name"; 
		public static string PyCode = "pycode"; 
		public static string Comment = "comment"; 
		public static string IsDeleted = "isdeleted"; 
	} 
 
}
#endregion

#pragma warning restore 1591
