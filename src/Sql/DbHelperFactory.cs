/*
 * Builds a new DbOperator on each call from the current BaseSystemInfo business provider name and
 * connection string. Those values must therefore be set first, and later changes apply from the
 * next call on.
 */
using TELNERA.Configuration;

namespace TELNERA.Sql
{
    /// <summary>
    /// 数据库操作对象工厂
    /// </summary>
    public static class DbHelperFactory
    {
        /// <summary>
        /// 按系统配置创建业务数据库的操作对象
        /// </summary>
        /// <returns></returns>
        public static DbOperator GetHelper()
        {
            ConnectionInfo connectionInfo = new ConnectionInfo();
            connectionInfo.ProviderName = BaseSystemInfo.BusinessDbProviderName;
            connectionInfo.ConnectionString = BaseSystemInfo.BusinessDbConnectionString;
            return new DbOperator(connectionInfo);
        }
    }
}
