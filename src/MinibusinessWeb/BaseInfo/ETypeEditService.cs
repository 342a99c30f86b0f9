/*
 * Adds and updates etype rows through BaseData; adding returns the stored row as
 * ETypeListService.Select reads it, with its deptname.
 */
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo
{
    public class ETypeEditService
    {
        public IEType AddEType(IEType data)
        {
            return BaseData.Add<IEType>("etype", ETypeListService.Select, data);
        }

        public void UpdateEType(IEType data)
        {
            BaseData.Update<IEType>("etype", ETypeListService.Select, data);
        }
    }
}
