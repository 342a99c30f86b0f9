using Carpa.Collections;

namespace MinibusinessWeb.BaseInfo
{
    public class ClassSelectorService
    {
        /// <summary>The classes of the kind the page params name ("0" goods, "1" units, "2" warehouses).</summary>
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            string kind = queryParams.GetValue<string>("kind");
            return string.IsNullOrEmpty(kind)
                ? BaseData.Page(CTypeListService.Select, queryParams)
                : BaseData.Page(CTypeListService.Select + " and t.kind = @p0", queryParams, kind);
        }
    }
}
