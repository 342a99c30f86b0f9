/*
 * Gathers the lowercase key strings used for buy bill child rows in one place, so code can read a
 * field by a name such as Total instead of repeating "total".
 */
namespace MinibusinessWeb.Common.Model
{
	public class BuyBillChildModel
	{

		public BuyBillChildModel()
		{
		}
		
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
}
