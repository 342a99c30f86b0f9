/*
 * Stores new and edited goods in ptype through BaseData, returning each row as the goods list
 * select reads it.
 */
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo
{
    /// <summary>iniprice and iniqty arrive as the values to keep.</summary>
    public class PTypeEditService
    {
        public IPType AddGoods(IPType data)
        {
            return BaseData.Add<IPType>("ptype", PTypeListService.Select, data);
        }

        public IPType UpdateGoods(IPType data)
        {
            // No change keys are passed, so every sent value replaces the stored one.
            return BaseData.Update<IPType>("ptype", PTypeListService.Select, data);
        }
    }
}
