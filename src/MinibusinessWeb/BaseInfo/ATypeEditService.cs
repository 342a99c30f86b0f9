/*
 * Adds and updates atype rows through BaseData, each returning the row as ATypeListService.Select
 * reads it.
 */
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo
{
    public class ATypeEditService
    {
        public IAType AddAType(IAType data)
        {
            return BaseData.Add<IAType>("atype", ATypeListService.Select, data);
        }

        /// <summary>initotal arrives as the change of the opening balance.</summary>
        public IAType UpdateAType(IAType data)
        {
            // initotal is added to the stored value, not written over it: a stored 200 with 50
            // sent becomes 250.
            return BaseData.Update<IAType>("atype", ATypeListService.Select, data, "initotal");
        }
    }
}
