/*
 * Adds and updates ktype rows through BaseData; adding returns the stored row as
 * KTypeListService.Select reads it, with its classname.
 */
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo
{
    public class KTypeEditService
    {
        public IKType AddKType(IKType data)
        {
            return BaseData.Add<IKType>("ktype", KTypeListService.Select, data);
        }

        public void UpdateKType(IKType data)
        {
            BaseData.Update<IKType>("ktype", KTypeListService.Select, data);
        }
    }
}
