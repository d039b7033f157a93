using System.Text;

namespace TELNERA.Sql
{
    /// <summary>
    /// 分页SQL生成
    /// </summary>
    public static class SQLPageList
    {
        /// <summary>
        /// 生成取第 pageIndex 页（从1开始）的SQL，用 ROW_NUMBER() 编号（SQL Server、MySQL 8、MariaDB、PostgreSQL、SQLite 通用）
        /// </summary>
        /// <param name="dataSource">数据源（表名）</param>
        /// <param name="fields">查询字段</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">当前页索引</param>
        /// <param name="recordCount">记录总条数</param>
        /// <param name="sortField">排序字段</param>
        /// <param name="sortType">排序方式（0 升序，1 降序）</param>
        /// <param name="filter">过滤条件（不含 WHERE）</param>
        /// <param name="primaryKey">主键</param>
        /// <param name="distinct">是否去重</param>
        /// <param name="providerName">ADO.NET 提供程序名称</param>
        /// <returns></returns>
        public static string GetPageListSql(string dataSource, string fields, int pageSize, int pageIndex, int recordCount, string sortField, int sortType, string filter, string primaryKey, bool distinct, string providerName)
        {
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.AppendLine("SELECT * FROM (");
            // ROW_NUMBER needs an ORDER BY, so sortField must not be empty. With distinct, the
            // outer select numbers the already de-duplicated rows as PageSource.*.
            sqlStr.AppendLine("SELECT " + (distinct ? "PageSource.*" : fields) + ", ROW_NUMBER() OVER (ORDER BY " + sortField + (sortType == 1 ? " DESC" : " ASC") + ") AS RowNumber");
            if (distinct)
            {
                //先去重再编号
                sqlStr.AppendLine("FROM (SELECT DISTINCT " + fields);
            }
            // dataSource, fields, sortField and filter are concatenated as text, not bound as
            // parameters.
            sqlStr.AppendLine("FROM " + dataSource);
            if (!string.IsNullOrEmpty(filter))
            {
                sqlStr.AppendLine("WHERE " + filter);
            }
            if (distinct)
            {
                sqlStr.AppendLine(") PageSource");
            }
            sqlStr.AppendLine(") PageTable");
            // For example, pageIndex 2 and pageSize 2 select rows 3 to 4. A pageIndex of 0 gives a
            // range ending at 0, so it selects nothing.
            sqlStr.AppendLine("WHERE RowNumber BETWEEN " + ((pageIndex - 1) * pageSize + 1) + " AND " + (pageIndex * pageSize));
            // The order of the subquery does not carry through, so the page is sorted again by its
            // row number.
            sqlStr.AppendLine("ORDER BY RowNumber");
            return sqlStr.ToString();
        }
    }
}
