/*
 * Builds a WHERE fragment without the keyword, together with its parameters. Each Add appends one
 * condition whose values become parameters made through the shared DbOperator, and FilterSql joins
 * the conditions with AND. Parameter names are numbered from the current length of
 * FilterParameters, so they stay unique only while every parameter of the command is added through
 * this filter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace TELNERA.Sql
{
    /// <summary>
    /// 参数化的过滤条件
    /// </summary>
    public class SqlFilter
    {
        #region 私有成员

        private DbOperator dbHelper;
        private List<string> conditions = new List<string>();

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public SqlFilter(DbOperator dbHelper)
        {
            this.dbHelper = dbHelper;
        }

        /// <summary>
        /// 过滤条件的参数
        /// </summary>
        public List<IDbDataParameter> FilterParameters = new List<IDbDataParameter>();

        /// <summary>
        /// 过滤条件（以 AND 连接，不含 WHERE）
        /// </summary>
        public string FilterSql
        {
            // With no conditions this is an empty string.
            get { return string.Join(" AND ", conditions); }
        }

        /// <summary>
        /// 添加条件 name = value（值为数组时为 name IN (...)，byte[] 除外）
        /// </summary>
        /// <param name="name">字段名称</param>
        /// <param name="value">字段值</param>
        public void Add(string name, object value)
        {
            // A byte[] is one binary value, so it is kept out of the IN branch.
            Array values = value as Array;
            if (values == null || value is byte[])
            {
                // Only the value is a parameter; the field name goes into the SQL text as given.
                conditions.Add(name + " = " + AddParameter(value));
                return;
            }
            List<string> parameterNames = new List<string>();
            foreach (object item in values)
                parameterNames.Add(AddParameter(item));
            // For example, Add("Id", new int[] { 2, 4 }) on an empty filter gives "Id IN (@p0,
            // @p1)".
            conditions.Add(name + " IN (" + string.Join(", ", parameterNames) + ")");
        }

        /// <summary>
        /// 添加一个参数，返回其名称（同一命令中不重复）
        /// </summary>
        internal string AddParameter(object value)
        {
            // The count is read before adding, so the first parameter is @p0 and the next is @p1.
            string parameterName = "@p" + FilterParameters.Count;
            FilterParameters.Add(dbHelper.MakeParameter(parameterName, value));
            return parameterName;
        }
    }
}
