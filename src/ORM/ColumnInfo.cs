namespace TELNERA.ORM
{
    /// <summary>
    /// 实体属性对应的列信息
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// 属性名
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// 所属表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 是否由数据库生成（自动编号）
        /// </summary>
        public bool AutoIdentitiy { get; set; }
    }
}
