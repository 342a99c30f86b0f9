using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.BaseInfo
{
    /// <summary>
    /// What the base-data lists, edit forms and pickers share. A select names its table t and ends in a
    /// where clause that leaves deleted rows out; its own values are @p0 … .
    /// </summary>
    public static class BaseData
    {
        static readonly string[] quickFields = { "usercode", "fullname", "pycode" };
        static readonly string[] fields = { "usercode", "fullname", "pycode", "standard", "model", "area" };

        /// <summary>
        /// The rows of a paged grid: with searchMode, those whose searchField holds searchText; otherwise those
        /// whose queryField holds queryValue (the pickers) in the class classId and its sub-classes (0 = all).
        /// An empty field is a quick search over usercode, fullname and pycode.
        /// </summary>
        public static IHashObjectList Page(string select, IHashObject query, params object[] values)
        {
            bool search = query.GetValue<bool>("searchMode");
            string field = query.GetValue<string>(search ? "searchField" : "queryField");
            string text = query.GetValue<string>(search ? "searchText" : "queryValue");
            ulong classId = search ? 0 : query.GetValue<ulong>("classId");
            var parameters = new List<object>(values);
            string sql = select;
            if (classId != 0)
            {
                sql += " and t.classid in (with recursive sub(id) as (select @p" + parameters.Count
                    + " union all select k.id from class k join sub on k.parentid = sub.id) select id from sub)";
                parameters.Add(classId);
            }
            if (!string.IsNullOrEmpty(text))
            {
                if (!string.IsNullOrEmpty(field) && !fields.Contains(field))
                    throw new AbortException("不能按" + field + "查询");
                string[] searched = string.IsNullOrEmpty(field) ? quickFields : new[] { field };
                sql += " and (" + string.Join(" or ", searched.Select(f => "t." + f + " like @p" + parameters.Count)) + ")";
                parameters.Add("%" + text + "%");
            }
            return DbHelper.Query(sql + " order by t.id", parameters.ToArray());
        }

        /// <summary>Stores a new row and returns it as select reads it, with its new id.</summary>
        public static T Add<T>(string table, string select, IHashObject data) where T : class, IHashObject
        {
            return Row<T>(select, DbHelper.Insert(table, data));
        }

        /// <summary>
        /// Stores the row data["id"] and returns it as select reads it; the values of the keys named in changes
        /// are added to the stored ones (the forms send the change of an opening balance).
        /// </summary>
        public static T Update<T>(string table, string select, IHashObject data, params string[] changes) where T : class, IHashObject
        {
            IHashObject row = data.Clone();
            ulong id = row.GetValue<ulong>("id");
            foreach (string key in changes)
            {
                DbHelper.Execute("update " + table + " set " + key + " = " + key + " + @p0 where id = @p1", row.GetValue<decimal>(key), id);
                row.Remove(key);
            }
            DbHelper.Update(table, row);
            return Row<T>(select, id);
        }

        /// <summary>Marks the rows deleted; returns how many.</summary>
        public static int Delete(string table, IEnumerable<object> ids)
        {
            return ids.Sum(id => DbHelper.Execute("update " + table + " set isdeleted = 1 where id = @p0", id));
        }

        /// <summary>Fails while the class still holds records of table; otherwise false.</summary>
        public static bool CheckClassEmpty(string table, ulong classId, string records)
        {
            if (DbHelper.QueryRow("select id from " + table + " where classid = @p0 and isdeleted = 0", classId) != null)
                throw new AbortException("该类别下还有" + records + "，不能删除");
            return false;
        }

        static T Row<T>(string select, ulong id) where T : class, IHashObject
        {
            IHashObject row = DbHelper.QueryRow(select + " and t.id = @p0", id);
            T entity = HashEntity.Create<T>();
            foreach (var pair in row)
                entity[pair.Key] = pair.Value;
            return entity;
        }
    }
}
