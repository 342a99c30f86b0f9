using Carpa.Collections;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.BaseInfo
{
    /// <summary>The class trees: the client nests the flat list by parentid.</summary>
    public class CTypeListService
    {
        internal const string Select = "select t.* from class t where t.isdeleted = 0";

        /// <summary>The classes of the kind (ClassKind), a flat list.</summary>
        public IHashObjectList GetNodes(int kind, ulong rootId)
        {
            return DbHelper.Query(Select + " and t.kind = @p0 order by t.id", kind);
        }

        /// <summary>Marks the class deleted; its parent has one child less.</summary>
        public void DeleteNode(ulong classId)
        {
            DbHelper.Execute("update class set sonnum = sonnum - 1 where id = (select parentid from class where id = @p0 and isdeleted = 0)", classId);
            BaseData.Delete("class", new object[] { classId });
        }
    }
}
