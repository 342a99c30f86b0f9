using MinibusinessWeb.DbHelp;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo
{
    public class CTypeEditService
    {
        /// <summary>Stores the class (with no children: the tree sends a copy of a sibling or the parent); its parent has one child more.</summary>
        public IClass AddNode(IClass data)
        {
            data["sonnum"] = 0;
            IClass stored = BaseData.Add<IClass>("class", CTypeListService.Select, data);
            DbHelper.Execute("update class set sonnum = sonnum + 1 where id = @p0", stored.ParentID);
            return stored;
        }

        public void UpdateNode(IClass data)
        {
            BaseData.Update<IClass>("class", CTypeListService.Select, data);
        }
    }
}
