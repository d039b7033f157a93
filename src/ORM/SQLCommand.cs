using System.Data;

namespace TELNERA.ORM
{
    /// <summary>
    /// 参数化的SQL命令
    /// </summary>
    public class SQLCommand
    {
        /// <summary>
        /// SQL语句
        /// </summary>
        public string CommandText { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public IDbDataParameter[] DbDataPrameters { get; set; }
    }
}
