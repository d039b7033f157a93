/*
 * Names database kinds as enum members numbered implicitly from zero in declaration order.
 */
namespace TELNERA.Sql
{
    /// <summary>
    /// 数据库连接枚举
    /// </summary>
    public enum DatabaseType
    {
        Access,
        Oracle,
        SqlServer,
        MySql,
        Interbase,
        DB2,
        Sybase,
        dBASE,
        Informix,
        PostgreSql,
        Firebird,
        SQLServerCE,
        OleDb,
        /// <summary>
        /// Unknown takes value 13.
        /// </summary>
        Unknown
    }
}
