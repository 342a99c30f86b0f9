using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.Bill
{
    /// <summary>
    /// The bills of every kind: the header in billindex, the lines in billdetail. Forms name the header
    /// keys billid, billcode and billdate (id, usercode and date here) and send the lines under "details".
    /// A draft (state 1) changes nothing; posting (state 2) moves goods stock by kind, a posted buy line
    /// sets the goods' recentprice, and a bill made against a source bill (sourceid) settles it (state 3).
    /// </summary>
    public static class BillStore
    {
        const int Draft = 1, Posted = 2, Settled = 3;

        /// <summary>The header with the names its selector edits show (bfullname for btypeid …).</summary>
        const string HeaderSql = "select b.*, bt.fullname btypename, et.fullname etypename, bt.fullname bfullname, et.fullname efullname,"
            + " dp.fullname dfullname, kt.fullname kfullname, k2.fullname kfullname2, at.fullname afullname, sb.usercode sourcebillcode"
            + " from billindex b left join billindex sb on sb.id = b.sourceid"
            + " left join btype bt on bt.id = b.btypeid left join etype et on et.id = b.etypeid left join dept dp on dp.id = b.deptid"
            + " left join ktype kt on kt.id = b.ktypeid left join ktype k2 on k2.id = b.ktypeid2 left join atype at on at.id = b.atypeid";

        /// <summary>How posting a line moves the stock of its warehouse; a transfer moves it from ktypeid to ktypeid2.</summary>
        static readonly Dictionary<BillKind, int> stockWay = new Dictionary<BillKind, int>
        {
            { BillKind.Buy, 1 }, { BillKind.SaleBack, 1 }, { BillKind.ItemIn, 1 }, { BillKind.InventIncrease, 1 },
            { BillKind.Sale, -1 }, { BillKind.BuyReturn, -1 }, { BillKind.ItemOut, -1 }, { BillKind.InventRreduce, -1 },
        };

        /// <summary>The ServerContext of a bill page: the bill of page param BillID in mode BillMode, or a new bill.</summary>
        public static IHashObject Context(string key, BillKind kind, IHashObject pageParams)
        {
            ulong id = pageParams.GetValue<ulong>("BillID");
            return new HashObject(new[] { key }, id == 0 ? NewBill(kind) : Load(id, pageParams.GetValue<BillMode>("BillMode")));
        }

        static IHashObject NewBill(BillKind kind)
        {
            return new HashObject(new[] { "billid", "billmode", "billcode", "billdate", "details" },
                0UL, BillMode.Insert, NewUserCode(kind), DateTime.Today, new HashObjectList());
        }

        /// <summary>The number after the last one of that kind: its trailing digits counted up.</summary>
        public static string NewUserCode(BillKind kind)
        {
            var last = DbHelper.QueryRow("select usercode from billindex where kind = @p0 and usercode <> '' order by id desc limit 1", kind);
            string code = last == null ? "0000" : last.GetValue<string>("usercode");
            int start = code.Length;
            while (start > 0 && char.IsDigit(code[start - 1])) start--;
            string digits = code.Substring(start);
            long next = (digits.Length == 0 ? 0 : long.Parse(digits)) + 1;
            return code.Substring(0, start) + next.ToString().PadLeft(digits.Length, '0');
        }

        public static IHashObject Load(ulong id, BillMode mode)
        {
            var bill = DbHelper.QueryRow(HeaderSql + " where b.id = @p0", id);
            if (bill == null) throw new AbortException("单据不存在");
            Shape(bill, mode);
            bill["details"] = Details(id);
            return bill;
        }

        /// <summary>A draft opens to be posted: create mode.</summary>
        public static IHashObject LoadDraft(ulong id)
        {
            return Load(id, BillMode.Insert);
        }

        public static IList Details(ulong id)
        {
            return (IList)DbHelper.Query("select d.*, p.usercode pusercode, p.fullname pfullname, k.fullname kfullname, a.fullname afullname from billdetail d"
                + " left join ptype p on p.id = d.ptypeid left join ktype k on k.id = d.ktypeid left join atype a on a.id = d.atypeid where d.billid = @p0 order by d.id", id);
        }

        /// <summary>Header rows for the lists; each also carries billid and the keys a bill page binds.</summary>
        public static IHashObjectList Headers(string where, params object[] values)
        {
            var rows = DbHelper.Query(HeaderSql + " where " + where + " order by b.date, b.id", values);
            foreach (var row in rows)
                Shape(row, BillMode.Insert);
            return rows;
        }

        /// <summary>The posted bills of a kind, to make a bill against; the new bill takes its own number and date.</summary>
        public static IHashObjectList Sources(BillKind kind)
        {
            var rows = Headers("b.kind = @p0 and b.state > 1", kind);
            foreach (var row in rows)
            {
                row["billcode"] = null;
                row["billdate"] = DateTime.Today;
                // the pages that take the bill call etypeselector.Value.ToString(): a bill without employee gives 0
                row["etypeid"] = row.GetValue<ulong>("etypeid");
            }
            return rows;
        }

        static void Shape(IHashObject row, BillMode mode)
        {
            row["billid"] = row.GetValue<ulong>("id");
            row["billcode"] = row["usercode"];
            row["billdate"] = row.GetValue<DateTime?>("date");
            row["gatheringdate"] = row.GetValue<DateTime?>("gatheringdate");
            row["billkind"] = row["kind"] = row["billtype"] = row.GetValue<int>("kind");
            row["state"] = row.GetValue<int>("state");
            row["billmode"] = mode;
        }

        /// <summary>Posts: creating takes over a draft of the same id and kind, updating also a posted bill.</summary>
        public static IHashObject Post(IHashObject bill, bool create)
        {
            return Save(bill, Posted, create);
        }

        public static IHashObject SaveDraft(IHashObject bill)
        {
            return Save(bill, Draft, true);
        }

        static IHashObject Save(IHashObject bill, int state, bool create)
        {
            int kind = bill.GetValue<int>(bill.ContainsKey("kind") ? "kind" : "billkind");
            var old = DbHelper.QueryRow("select id, state from billindex where id = @p0 and kind = @p1", bill.GetValue<ulong>("billid"), kind);
            int oldState = old == null ? 0 : old.GetValue<int>("state");
            // a posted bill is replaced only by an update; a draft saved from it, or a bill created from it, is a bill of its own
            if (oldState > Draft && create) old = null;
            else if (oldState > Draft) Apply(old.GetValue<ulong>("id"), -1);
            if (old != null && oldState == Settled) state = Settled;

            var lines = (bill.GetValue<IEnumerable>("details") ?? new object[0]).Cast<IHashObject>()
                .Where(l => l.GetValue<ulong>("ptypeid") != 0 || l.GetValue<ulong>("atypeid") != 0).ToList();
            var row = bill.Clone();
            row["kind"] = kind;
            row["state"] = state;
            if (bill.ContainsKey("billcode")) row["usercode"] = bill["billcode"];
            if (string.IsNullOrEmpty(row.GetValue<string>("usercode"))) row["usercode"] = NewUserCode((BillKind)kind);
            row["date"] = DateText(bill.GetValue<object>("billdate")) ?? DateTime.Today.ToString("yyyy-MM-dd");
            row["gatheringdate"] = DateText(bill.GetValue<object>("gatheringdate"));
            row["total"] = lines.Sum(l => l.GetValue<decimal>("total"));

            ulong id;
            if (old == null)
                id = DbHelper.Insert("billindex", row);
            else
            {
                id = old.GetValue<ulong>("id");
                row["id"] = id;
                DbHelper.Update("billindex", row);
                DbHelper.Execute("delete from billdetail where billid = @p0", id);
            }
            // a transfer's lines have no warehouse of their own: they move goods between the header's two
            bool transfer = kind == (int)BillKind.TransferBill;
            foreach (var source in lines)
            {
                var line = source.Clone();
                line["billid"] = id;
                line["billkind"] = kind;
                line["billdate"] = row["date"];
                if (transfer || line.GetValue<ulong>("ktypeid") == 0) line["ktypeid"] = row.GetValue<object>("ktypeid");
                if (transfer || line.GetValue<ulong>("ktypeid2") == 0) line["ktypeid2"] = row.GetValue<object>("ktypeid2");
                DbHelper.Insert("billdetail", line);
            }
            if (state != Draft) Apply(id, 1);
            return Load(id, state == Draft ? BillMode.Insert : BillMode.Edit);
        }

        /// <summary>A date as billindex keeps it ('yyyy-MM-dd'), or null.</summary>
        internal static string DateText(object value)
        {
            var date = HashObject.Convert<DateTime?>(value);
            return date == null ? null : date.Value.ToString("yyyy-MM-dd");
        }

        /// <summary>Makes (sign 1) or undoes (sign -1) what posting the stored bill changes.</summary>
        static void Apply(ulong id, int sign)
        {
            var bill = DbHelper.QueryRow("select kind, sourceid from billindex where id = @p0", id);
            var kind = bill.GetValue<BillKind>("kind");
            int way;
            stockWay.TryGetValue(kind, out way);
            foreach (var line in DbHelper.Query("select ptypeid, ktypeid, ktypeid2, qty, price from billdetail where billid = @p0 and ptypeid <> 0", id))
            {
                ulong ptypeid = line.GetValue<ulong>("ptypeid");
                decimal qty = sign * line.GetValue<decimal>("qty");
                if (way != 0) AddStock(ptypeid, line.GetValue<ulong>("ktypeid"), way * qty);
                if (kind == BillKind.TransferBill)
                {
                    AddStock(ptypeid, line.GetValue<ulong>("ktypeid"), -qty);
                    AddStock(ptypeid, line.GetValue<ulong>("ktypeid2"), qty);
                }
                if (kind == BillKind.Buy && sign > 0)
                    DbHelper.Execute("update ptype set recentprice = @p1 where id = @p0", ptypeid, line["price"]);
            }
            if (bill.GetValue<ulong>("sourceid") != 0)
                DbHelper.Execute("update billindex set state = @p1 where id = @p0 and state > @p2",
                    bill.GetValue<ulong>("sourceid"), sign > 0 ? Settled : Posted, Draft);
        }

        static void AddStock(ulong ptypeid, ulong ktypeid, decimal qty)
        {
            if (DbHelper.Execute("update goodsstock set qty = qty + @p2 where ptypeid = @p0 and ktypeid = @p1", ptypeid, ktypeid, qty) == 0)
                DbHelper.Execute("insert into goodsstock (ptypeid, ktypeid, qty) values (@p0, @p1, @p2)", ptypeid, ktypeid, qty);
        }

        /// <summary>A copy of the bill, saved as a new draft under a new number.</summary>
        public static void Copy(ulong id)
        {
            var bill = Load(id, BillMode.Insert);
            bill["billid"] = 0UL;
            bill["billcode"] = null;
            SaveDraft(bill);
        }

        /// <summary>Deletes the bill; a posted one has its changes undone first.</summary>
        public static void Delete(ulong id)
        {
            var bill = DbHelper.QueryRow("select state from billindex where id = @p0", id);
            if (bill != null && bill.GetValue<int>("state") > Draft) Apply(id, -1);
            DbHelper.Execute("delete from billdetail where billid = @p0", id);
            DbHelper.Execute("delete from billindex where id = @p0", id);
        }

        public static string UserCode(ulong id)
        {
            var bill = DbHelper.QueryRow("select usercode from billindex where id = @p0", id);
            return bill == null ? null : bill.GetValue<string>("usercode");
        }

        /// <summary>The department of an employee: deptid and dfullname, or null.</summary>
        public static IHashObject EmployeeDept(string etypeid)
        {
            return DbHelper.QueryRow("select e.deptid, d.fullname dfullname from etype e left join dept d on d.id = e.deptid where e.id = @p0",
                HashObject.Convert<ulong>(etypeid));
        }
    }
}
