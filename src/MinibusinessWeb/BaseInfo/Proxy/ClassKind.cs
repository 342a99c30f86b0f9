namespace MinibusinessWeb.BaseInfo.Proxy
{
    /// <summary>The class trees: goods, units and warehouses.</summary>
    public enum ClassKind
    {
        Goods = 0,
        PType = Goods,
        BTypeClass = 1,
        KType = 2,
    }
}
