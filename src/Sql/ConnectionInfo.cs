namespace TELNERA.Sql
{
    /// <summary>
    /// 数据库连接信息
    /// </summary>
    public class ConnectionInfo
    {
        /// <summary>
        /// ADO.NET 提供程序固定名称（如 System.Data.SQLite）
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString { get; set; }
    }
}
