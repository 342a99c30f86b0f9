/*
 * Holds the field-name strings used as keys for gathering bill detail records, in the same way
 * ClassModel and KTypeModel keys index IHashObject data elsewhere.
 */
namespace MinibusinessWeb.Common.Model
{
        public class GatheringBillDetailModel
        {
                public GatheringBillDetailModel()
                {
                }

                public static string ID = "id";
                public static string BTypeID = "btypeid";
                public static string BillID = "billid";
                public static string ATypeID = "atypeid";
                public static string Total = "total";
                public static string SourceBillID = "sourcebillid";
                public static string DetailKind = "detailkind";
        }
}
