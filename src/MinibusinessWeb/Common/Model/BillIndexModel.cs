/*
 * Holds the lower-case key names of bill index records as static strings, so code can read and
 * write those fields of hash-object rows by name instead of repeating literals.
 */
namespace MinibusinessWeb.Common.Model
{
    public class BillIndexModel
    {
        /// <summary>
        /// These fields are static but not readonly, so an assignment anywhere would change the key
        /// that every reader uses.
        /// </summary>
        public static string ID = "id";
        public static string UserCode = "usercode";
        public static string Kind = "kind";
        public static string Date = "date";
        public static string Summary = "summary";
        public static string BTypeID = "btypeid";
        public static string ETypeID = "etypeid";
        public static string KTypeID = "ktypeid";
        public static string KTypeID2 = "ktypeid2";
        public static string ATypeID = "atypeid";
        public static string BillerID = "billerid";
        public static string AuditorID = "auditorid";
        public static string Period = "period";
        public static string IsRedWord = "isredword";
        public static string IsRedWordOld = "isredwordold";
        public static string State = "state";
        public static string Total = "total";
        public static string GatheringDate = "gatheringdate";
        public static string SourceID = "sourceid";
        public static string SourceKind = "sourcekind";
    }
}
