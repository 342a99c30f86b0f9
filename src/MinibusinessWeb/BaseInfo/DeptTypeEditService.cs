/*
 * Adds and updates dept rows through BaseData; adding returns the stored row as
 * DeptTypeListService.Select reads it, while updating returns nothing.
 */
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo
{
    public class DeptTypeEditService
    {
        public IDeptType AddDept(IDeptType data)
        {
            return BaseData.Add<IDeptType>("dept", DeptTypeListService.Select, data);
        }

        public void UpdateDept(IDeptType data)
        {
            BaseData.Update<IDeptType>("dept", DeptTypeListService.Select, data);
        }
    }
}
