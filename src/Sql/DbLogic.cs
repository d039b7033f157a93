/*
 * Builds and runs single-table DELETE, SELECT and UPDATE statements from parallel arrays of column
 * names and values. Every public overload only packs its arguments into those arrays and forwards
 * them. All work therefore ends in BatchDelete, in Select (reached through GetDT and GetIds), and
 * in the private SetProperty with BuildUpdateCommand. Each of these calls MakeFilter to turn the
 * pairs into a SqlFilter, then Where to attach its SQL. Values travel as parameters, while table
 * names, column names, target fields and order text are concatenated into the SQL as given.
 */
using System;
using System.Data;
using System.Collections.Generic;
using TELNERA.ORM;

namespace TELNERA.Sql
{
    /// <summary>
    /// 按字段和值操作单表的通用数据逻辑（值一律参数化；值为数组时表示“属于其中之一”）
    /// </summary>
    public static class DbLogic
    {
        #region 删除

        /// <summary>
        /// 删除 name = value 的记录
        /// </summary>
        public static int Delete(DbOperator dbHelper, string tableName, string name, object value)
        {
            return BatchDelete(dbHelper, tableName, new string[] { name }, new object[] { value });
        }

        /// <summary>
        /// 删除两个字段都相等的记录
        /// </summary>
        public static int Delete(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2)
        {
            // Both pairs go into one filter, in the same way as the two-field GetDT, GetIds,
            // SetProperty and Exists overloads.
            return BatchDelete(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 });
        }

        /// <summary>
        /// 删除 name 属于 values 的记录
        /// </summary>
        public static int BatchDelete(DbOperator dbHelper, string tableName, string name, object[] values)
        {
            // values is placed whole inside a one-element object[], so it reaches SqlFilter.Add as
            // one value for one name rather than being spread over several names.
            return BatchDelete(dbHelper, tableName, new string[] { name }, new object[] { values });
        }

        /// <summary>
        /// 删除 names[i] = values[i] 的记录
        /// </summary>
        public static int BatchDelete(DbOperator dbHelper, string tableName, string[] names, object[] values)
        {
            SqlFilter filter = MakeFilter(dbHelper, names, values);
            // Where supplies the leading space, so the text reads DELETE FROM table followed by
            // the WHERE clause, or just DELETE FROM table when the filter has no SQL.
            return dbHelper.ExecNonQuery("DELETE FROM " + tableName + Where(filter), filter.FilterParameters.ToArray());
        }

        #endregion

        #region 数据集

        /// <summary>
        /// 获取全部记录
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName)
        {
            // Empty name and value arrays give MakeFilter nothing to add, and a topLimit of 0 adds
            // neither TOP nor LIMIT.
            return GetDT(dbHelper, tableName, new string[0], new object[0], string.Empty, 0);
        }

        /// <summary>
        /// 获取排序的全部记录
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string order)
        {
            return GetDT(dbHelper, tableName, new string[0], new object[0], order, 0);
        }

        /// <summary>
        /// 根据多个Id获取记录
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string[] ids)
        {
            // The column is fixed to Id, and the string[] of ids is wrapped as a single value, the
            // same way as in BatchDelete.
            return GetDT(dbHelper, tableName, new string[] { "Id" }, new object[] { ids }, string.Empty, 0);
        }

        /// <summary>
        /// 获取 name = value 的记录
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string name, object value)
        {
            return GetDT(dbHelper, tableName, new string[] { name }, new object[] { value }, string.Empty, 0);
        }

        /// <summary>
        /// 获取两个字段都相等的记录，并排序
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2, string order)
        {
            return GetDT(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 }, order, 0);
        }

        /// <summary>
        /// 获取 name = value 的记录，并排序
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string name, object value, string order)
        {
            return GetDT(dbHelper, tableName, new string[] { name }, new object[] { value }, order, 0);
        }

        /// <summary>
        /// 获取 name 属于 values 的记录，并排序
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string name, object[] values, string order)
        {
            // values is wrapped whole, so it forms one set condition on name, and the given order
            // is applied.
            return GetDT(dbHelper, tableName, new string[] { name }, new object[] { values }, order, 0);
        }

        /// <summary>
        /// 获取 name = value 的前 topLimit 条记录，并排序
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string name, object value, string order, int topLimit)
        {
            return GetDT(dbHelper, tableName, new string[] { name }, new object[] { value }, order, topLimit);
        }

        /// <summary>
        /// 获取 names[i] = values[i] 的记录
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string[] names, object[] values)
        {
            return GetDT(dbHelper, tableName, names, values, string.Empty, 0);
        }

        /// <summary>
        /// 获取 names[i] = values[i] 的记录，并排序
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string[] names, object[] values, string order)
        {
            return GetDT(dbHelper, tableName, names, values, order, 0);
        }

        /// <summary>
        /// 获取 names[i] = values[i] 的前 topLimit 条记录（topLimit 为0时不限），并排序
        /// </summary>
        public static DataTable GetDT(DbOperator dbHelper, string tableName, string[] names, object[] values, string order, int topLimit)
        {
            // Every GetDT overload ends here; the column list is *, so all columns are returned.
            return Select(dbHelper, tableName, "*", names, values, order, topLimit);
        }

        #endregion

        #region 字段值列表

        /// <summary>
        /// 获取全部Id
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName)
        {
            // GetIds overloads that omit them use target field Id and a topLimit of 0, which means
            // no limit.
            return GetIds(dbHelper, tableName, new string[0], new object[0], "Id", 0);
        }

        /// <summary>
        /// 获取全部记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string targetField)
        {
            return GetIds(dbHelper, tableName, new string[0], new object[0], targetField, 0);
        }

        /// <summary>
        /// 获取前 topLimit 条记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string targetField, int topLimit)
        {
            // With no conditions and a positive topLimit, this returns the target field of the
            // first topLimit rows in whatever order the database returns them.
            return GetIds(dbHelper, tableName, new string[0], new object[0], targetField, topLimit);
        }

        /// <summary>
        /// 获取 name = value 的记录的Id
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name, object value)
        {
            return GetIds(dbHelper, tableName, new string[] { name }, new object[] { value }, "Id", 0);
        }

        /// <summary>
        /// 获取 name = value 的记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name, object value, string targetField)
        {
            return GetIds(dbHelper, tableName, new string[] { name }, new object[] { value }, targetField, 0);
        }

        /// <summary>
        /// 获取 name = value 的前 topLimit 条记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name, object value, string targetField, int topLimit)
        {
            return GetIds(dbHelper, tableName, new string[] { name }, new object[] { value }, targetField, topLimit);
        }

        /// <summary>
        /// 获取两个字段都相等的记录的Id
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2)
        {
            return GetIds(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 }, "Id", 0);
        }

        /// <summary>
        /// 获取两个字段都相等的记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2, string targetField)
        {
            return GetIds(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 }, targetField, 0);
        }

        /// <summary>
        /// 获取两个字段都相等的前 topLimit 条记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2, string targetField, int topLimit)
        {
            return GetIds(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 }, targetField, topLimit);
        }

        /// <summary>
        /// 获取 name 属于 values 的记录的Id
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name, object[] values)
        {
            return GetIds(dbHelper, tableName, new string[] { name }, new object[] { values }, "Id", 0);
        }

        /// <summary>
        /// 获取 name 属于 values 的记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string name, object[] values, string targetField)
        {
            return GetIds(dbHelper, tableName, new string[] { name }, new object[] { values }, targetField, 0);
        }

        /// <summary>
        /// 获取 names[i] = values[i] 的记录的Id
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string[] names, object[] values)
        {
            return GetIds(dbHelper, tableName, names, values, "Id", 0);
        }

        /// <summary>
        /// 获取 names[i] = values[i] 的记录的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string[] names, object[] values, string targetField)
        {
            return GetIds(dbHelper, tableName, names, values, targetField, 0);
        }

        /// <summary>
        /// 获取 names[i] = values[i] 的前 topLimit 条记录（topLimit 为0时不限）的目标字段值
        /// </summary>
        public static string[] GetIds(DbOperator dbHelper, string tableName, string[] names, object[] values, string targetField, int topLimit)
        {
            // GetIds passes no order, so no ORDER BY is emitted; with a topLimit, the rows kept
            // are whichever the database returns first.
            DataTable dt = Select(dbHelper, tableName, targetField, names, values, string.Empty, topLimit);
            string[] ids = new string[dt.Rows.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                // Only the first column is read; Convert.ToString turns a DBNull into an empty
                // string, so a NULL value shows as "" and not as null.
                ids[i] = Convert.ToString(dt.Rows[i][0]);
            }
            return ids;
        }

        #endregion

        #region 读取字段值

        /// <summary>
        /// 获取 name = value 的第一条记录的目标字段值，没有记录时为 null
        /// </summary>
        public static string GetProperty(DbOperator dbHelper, string tableName, string name, object value, string targetField)
        {
            return GetProperty(dbHelper, tableName, new string[] { name }, new object[] { value }, targetField);
        }

        /// <summary>
        /// 获取两个字段都相等的第一条记录的目标字段值，没有记录时为 null
        /// </summary>
        public static string GetProperty(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2, string targetField)
        {
            return GetProperty(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 }, targetField);
        }

        /// <summary>
        /// 获取 names[i] = values[i] 的第一条记录的目标字段值，没有记录时为 null
        /// </summary>
        public static string GetProperty(DbOperator dbHelper, string tableName, string[] names, object[] values, string targetField)
        {
            // Limiting to one row and returning null only when no row came back lets callers tell
            // a missing record (null) from one whose field is NULL (empty string, via GetIds).
            string[] ids = GetIds(dbHelper, tableName, names, values, targetField, 1);
            return ids.Length > 0 ? ids[0] : null;
        }

        #endregion

        #region 设置字段值

        /// <summary>
        /// 设置全部记录的目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string targetField, object targetValue)
        {
            // No conditions are passed, so the update targets every row of the table.
            return SetProperty(dbHelper, tableName, new string[0], new object[0], new string[] { targetField }, new object[] { targetValue });
        }

        /// <summary>
        /// 设置 name = value 的记录的目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string name, object value, string targetField, object targetValue)
        {
            return SetProperty(dbHelper, tableName, new string[] { name }, new object[] { value }, new string[] { targetField }, new object[] { targetValue });
        }

        /// <summary>
        /// 设置 name = value 的记录的多个目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string name, object value, string[] targetFields, object[] targetValues)
        {
            return SetProperty(dbHelper, tableName, new string[] { name }, new object[] { value }, targetFields, targetValues);
        }

        /// <summary>
        /// 设置 name 属于 values 的记录的多个目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string name, string[] values, string[] targetFields, object[] targetValues)
        {
            // The string[] is wrapped like an id array; which of this overload and the object[]
            // one is chosen depends only on the static type of the argument.
            return SetProperty(dbHelper, tableName, new string[] { name }, new object[] { values }, targetFields, targetValues);
        }

        /// <summary>
        /// 设置 name 属于 ids 的记录的多个目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string name, object[] ids, string[] targetFields, object[] targetValues)
        {
            return SetProperty(dbHelper, tableName, new string[] { name }, new object[] { ids }, targetFields, targetValues);
        }

        /// <summary>
        /// 设置两个字段都相等的记录的目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2, string targetField, object targetValue)
        {
            return SetProperty(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 }, new string[] { targetField }, new object[] { targetValue });
        }

        /// <summary>
        /// 设置 name 属于 ids 的记录的目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string name, object[] ids, string targetField, object targetValue)
        {
            return SetProperty(dbHelper, tableName, new string[] { name }, new object[] { ids }, new string[] { targetField }, new object[] { targetValue });
        }

        /// <summary>
        /// 设置 names[i] = values[i] 的记录的目标字段值
        /// </summary>
        public static int SetProperty(DbOperator dbHelper, string tableName, string[] names, object[] values, string targetField, object targetValue)
        {
            return SetProperty(dbHelper, tableName, names, values, new string[] { targetField }, new object[] { targetValue });
        }

        #endregion

        #region 判断存在

        /// <summary>
        /// 是否存在 name = value 的记录
        /// </summary>
        public static bool Exists(DbOperator dbHelper, string tableName, string name, object value)
        {
            return Exists(dbHelper, tableName, new string[] { name }, new object[] { value });
        }

        /// <summary>
        /// 是否存在 name 属于 ids 的记录
        /// </summary>
        public static bool Exists(DbOperator dbHelper, string tableName, string name, object[] ids)
        {
            // ids is wrapped as a single value, so this asks whether any row's name falls in that
            // set.
            return Exists(dbHelper, tableName, new string[] { name }, new object[] { ids });
        }

        /// <summary>
        /// 是否存在两个字段都相等的记录
        /// </summary>
        public static bool Exists(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2)
        {
            return Exists(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 });
        }

        /// <summary>
        /// 除主键为 id 的记录外，是否还有两个字段都相等的记录
        /// </summary>
        public static bool Exists(DbOperator dbHelper, string tableName, string name1, object value1, string name2, object value2, string primaryKey, object id)
        {
            // primaryKey and id are forwarded so that a matching row whose key equals id is not
            // counted.
            return Exists(dbHelper, tableName, new string[] { name1, name2 }, new object[] { value1, value2 }, primaryKey, id);
        }

        /// <summary>
        /// 是否存在 names[i] = values[i] 的记录
        /// </summary>
        public static bool Exists(DbOperator dbHelper, string tableName, string[] names, object[] values)
        {
            // Selecting the constant 1 with topLimit 1 only checks that a row exists. With no
            // names, SQLite gets SELECT 1 FROM t LIMIT 1 and any other provider gets SELECT TOP 1
            // 1 FROM t.
            return GetIds(dbHelper, tableName, names, values, "1", 1).Length > 0;
        }

        /// <summary>
        /// 除主键为 id 的记录外，是否还有 names[i] = values[i] 的记录
        /// </summary>
        public static bool Exists(DbOperator dbHelper, string tableName, string[] names, object[] values, string primaryKey, object id)
        {
            // All matching keys are fetched without a limit and compared as strings to
            // Convert.ToString(id); the result is true if any of them differs. Example: matches 4
            // and 7 with id 4 give true, only 4 gives false, and no match gives false.
            string[] ids = GetIds(dbHelper, tableName, names, values, primaryKey, 0);
            return Array.Exists(ids, delegate (string other) { return other != Convert.ToString(id); });
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 设置 names[i] = values[i] 的记录的多个目标字段值
        /// </summary>
        private static int SetProperty(DbOperator dbHelper, string tableName, string[] names, object[] values, string[] targetFields, object[] targetValues)
        {
            SQLCommand cmd = BuildUpdateCommand(dbHelper, tableName, names, values, targetFields, targetValues);
            // Returns the affected-row count reported by ExecNonQuery, using the command text and
            // parameters that were built together.
            return dbHelper.ExecNonQuery(cmd.CommandText, cmd.DbDataPrameters);
        }

        /// <summary>
        /// 生成更新命令：names[i] = values[i] 的记录的 targetFields[i] 设为 targetValues[i]
        /// </summary>
        internal static SQLCommand BuildUpdateCommand(DbOperator dbHelper, string tableName, string[] names, object[] values, string[] targetFields, object[] targetValues)
        {
            // The WHERE conditions are added first and the SET values then go into the same
            // filter, so one FilterParameters array carries the parameters of both clauses.
            SqlFilter filter = MakeFilter(dbHelper, names, values);
            List<string> sets = new List<string>();
            // targetValues is indexed by targetFields, so it needs at least as many entries; extra
            // values are ignored. Example: targetFields {Year} on Book gives UPDATE Book SET Year
            // = followed by a placeholder, plus any WHERE clause.
            for (int i = 0; i < targetFields.Length; i++)
            {
                sets.Add(targetFields[i] + " = " + filter.AddParameter(targetValues[i]));
            }
            SQLCommand cmd = new SQLCommand();
            // SET comes before WHERE in the text, even though its parameters were added after the
            // conditions.
            cmd.CommandText = "UPDATE " + tableName + " SET " + string.Join(", ", sets) + Where(filter);
            cmd.DbDataPrameters = filter.FilterParameters.ToArray();
            return cmd;
        }

        /// <summary>
        /// 查询 names[i] = values[i] 的记录
        /// </summary>
        private static DataTable Select(DbOperator dbHelper, string tableName, string fields, string[] names, object[] values, string order, int topLimit)
        {
            SqlFilter filter = MakeFilter(dbHelper, names, values);
            // An exact, case-sensitive match on the provider name decides the row-limit syntax;
            // every other provider name gets TOP.
            bool sqlite = dbHelper.ConnectionInfo.ProviderName == "System.Data.SQLite";
            // Example with no filter, topLimit 5 and order Title ASC: SQLite yields SELECT * FROM
            // Book ORDER BY Title ASC LIMIT 5, and any other provider yields SELECT TOP 5 * FROM
            // Book ORDER BY Title ASC. A topLimit of 0 or below adds neither.
            string sql = "SELECT " + (topLimit > 0 && !sqlite ? "TOP " + topLimit + " " : string.Empty) + fields + " FROM " + tableName + Where(filter);
            // A null or empty order adds no ORDER BY.
            if (!string.IsNullOrEmpty(order))
                sql += " ORDER BY " + order;
            if (topLimit > 0 && sqlite)
                sql += " LIMIT " + topLimit;   //SQLite的Limit放在Order By末尾
            return dbHelper.Fill(sql, filter.FilterParameters.ToArray());
        }

        /// <summary>
        /// 生成过滤条件 names[i] = values[i]
        /// </summary>
        private static SqlFilter MakeFilter(DbOperator dbHelper, string[] names, object[] values)
        {
            SqlFilter filter = new SqlFilter(dbHelper);
            // Pairs are read by index up to names.Length, so values needs at least that many
            // entries or an IndexOutOfRangeException is thrown; extra values are ignored. An array
            // value is passed on as one object, leaving its handling to SqlFilter.Add.
            for (int i = 0; i < names.Length; i++)
            {
                filter.Add(names[i], values[i]);
            }
            return filter;
        }

        /// <summary>
        /// 过滤条件的 WHERE 子句，没有条件时为空
        /// </summary>
        private static string Where(SqlFilter filter)
        {
            // The leading space lets callers append the result straight after the table name.
            return filter.FilterSql.Length > 0 ? " WHERE " + filter.FilterSql : string.Empty;
        }

        #endregion
    }
}
