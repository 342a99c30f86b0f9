using Carpa.Collections;
using MinibusinessWeb.BaseInfo;

namespace MinibusinessWeb.Selectors
{
    /// <summary>
    /// A picker's rows by queryField and queryValue (a null field is a quick search), keyed as the bill pages
    /// read them: the picked row's keys are copied into a bill line.
    /// </summary>
    public abstract class SelectorService
    {
        readonly string select;

        protected SelectorService(string select)
        {
            this.select = select;
        }

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BaseData.Page(select, queryParams);
        }
    }

    /// <summary>Accounts (the bill pages send the page param kind = "Account": every account).</summary>
    public class ATypeSelectorService : SelectorService
    {
        public ATypeSelectorService()
            : base("select t.id as atypeid, t.usercode as ausercode, t.fullname as afullname from atype t where t.isdeleted = 0") { }
    }

    public class BTypeSelectorService : SelectorService
    {
        public BTypeSelectorService()
            : base("select t.id as btypeid, t.usercode as busercode, t.fullname as bfullname, t.area from btype t where t.isdeleted = 0") { }
    }

    public class DeptSelectorService : SelectorService
    {
        public DeptSelectorService()
            : base("select t.id as deptid, t.usercode as dusercode, t.fullname as dfullname from dept t where t.isdeleted = 0") { }
    }

    /// <summary>Employees with their department, which the bill pages take over.</summary>
    public class EtypeSelectorService : SelectorService
    {
        public EtypeSelectorService()
            : base("select t.id as etypeid, t.usercode as eusercode, t.fullname as efullname, t.deptid, d.fullname as dfullname"
                + " from etype t left join dept d on d.id = t.deptid where t.isdeleted = 0") { }
    }

    public class KtypeSelectorService : SelectorService
    {
        public KtypeSelectorService()
            : base("select t.id as ktypeid, t.usercode as kusercode, t.fullname as kfullname from ktype t where t.isdeleted = 0") { }
    }

    /// <summary>The second warehouse of a transfer.</summary>
    public class KtypeSelectorService2 : SelectorService
    {
        public KtypeSelectorService2()
            : base("select t.id as ktypeid2, t.usercode as kusercode2, t.fullname as kfullname2 from ktype t where t.isdeleted = 0") { }
    }

    /// <summary>Goods with the buy price (recentprice) and sale price (preprice) a bill line starts from.</summary>
    public class PtypeSelectorService : SelectorService
    {
        public PtypeSelectorService()
            : base("select t.id as ptypeid, t.usercode as pusercode, t.fullname as pfullname, t.standard, t.model, t.area,"
                + " t.recentprice, t.preprice from ptype t where t.isdeleted = 0") { }
    }
}
