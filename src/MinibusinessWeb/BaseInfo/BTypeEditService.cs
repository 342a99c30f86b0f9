using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo
{
    public class BTypeEditService
    {
        public IBType AddBType(IBType data)
        {
            return BaseData.Add<IBType>("btype", BTypeListService.Select, data);
        }

        /// <summary>iniartotal and iniaptotal arrive as the changes of the opening balances.</summary>
        public IBType UpdateBType(IBType data)
        {
            return BaseData.Update<IBType>("btype", BTypeListService.Select, data, "iniartotal", "iniaptotal");
        }
    }
}
