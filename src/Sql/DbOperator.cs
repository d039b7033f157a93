/*
 * Runs SQL through an ADO.NET provider factory looked up by its registered name. Every public
 * method goes through Execute, which creates one connection on first use, opens it whenever it is
 * Closed and leaves it open afterwards. Each call then builds a fresh command, adds the given
 * parameters, runs a delegate for the wanted result and clears the parameters again. Because the
 * connection stays open, an SQLite ":memory:" database lives on across calls on the same operator.
 */
using System;
using System.Data;
using System.Data.Common;

namespace TELNERA.Sql
{
    /// <summary>
    /// 数据库操作对象（首次使用时打开连接，之后的命令共用该连接）
    /// </summary>
    public class DbOperator
    {
        #region 私有成员

        /// <summary>
        /// Fixed at construction; it creates the connection, the data adapters and the parameters,
        /// so they all belong to the same provider.
        /// </summary>
        private DbProviderFactory factory;
        /// <summary>
        /// Stays null until the first Execute.
        /// </summary>
        private DbConnection connection = null;

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionInfo">连接信息</param>
        public DbOperator(ConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
            // The provider name must already be registered with DbProviderFactories, otherwise
            // GetFactory throws and the operator is never built.
            factory = DbProviderFactories.GetFactory(connectionInfo.ProviderName);
        }

        #endregion

        /// <summary>
        /// 连接信息
        /// </summary>
        public ConnectionInfo ConnectionInfo { get; private set; }

        #region 执行命令

        /// <summary>
        /// 执行SQL命令，返回受影响的行数
        /// </summary>
        public int ExecNonQuery(string commandText)
        {
            return ExecNonQuery(commandText, null);
        }

        /// <summary>
        /// 执行SQL命令，返回受影响的行数
        /// </summary>
        public int ExecNonQuery(string commandText, IDbDataParameter[] parameters)
        {
            // ExecuteNonQuery returns an int, so the boxed result unboxes cleanly.
            return (int)Execute(commandText, parameters, delegate (DbCommand command) { return command.ExecuteNonQuery(); });
        }

        /// <summary>
        /// 执行SQL命令，返回第一行第一列的内容
        /// </summary>
        public object ExecScalar(string commandText)
        {
            return ExecScalar(commandText, null);
        }

        /// <summary>
        /// 执行SQL命令，返回第一行第一列的内容
        /// </summary>
        public object ExecScalar(string commandText, IDbDataParameter[] parameters)
        {
            // ExecuteScalar returns null when there is no row and DBNull for a NULL value; the
            // type is the provider's own, such as long for an SQLite SUM.
            return Execute(commandText, parameters, delegate (DbCommand command) { return command.ExecuteScalar(); });
        }

        /// <summary>
        /// 执行查询语句，返回DataTable对象
        /// </summary>
        public DataTable Fill(string commandText)
        {
            return Fill(commandText, null);
        }

        /// <summary>
        /// 执行查询语句，返回DataTable对象
        /// </summary>
        public DataTable Fill(string commandText, IDbDataParameter[] parameters)
        {
            return (DataTable)Execute(commandText, parameters, delegate (DbCommand command)
            {
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataTable dataTable = new DataTable();
                // DbDataAdapter.Fill leaves an already open connection open, so the shared
                // connection survives the call.
                adapter.Fill(dataTable);
                return dataTable;
            });
        }

        /// <summary>
        /// 创建参数（null 转为 DBNull）
        /// </summary>
        /// <param name="name">参数名（如 @p0）</param>
        /// <param name="value">参数值</param>
        /// <returns></returns>
        public IDbDataParameter MakeParameter(string name, object value)
        {
            DbParameter parameter = factory.CreateParameter();
            parameter.ParameterName = name;
            // ADO.NET treats a null Value as no value supplied, so DBNull is needed to send SQL
            // NULL.
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 在共用连接上创建命令并执行，执行后释放参数以便再次使用
        /// </summary>
        private object Execute(string commandText, IDbDataParameter[] parameters, Func<DbCommand, object> action)
        {
            // The connection string is read only here, so later changes to
            // ConnectionInfo.ConnectionString do not reach an existing connection.
            if (connection == null)
            {
                connection = factory.CreateConnection();
                connection.ConnectionString = ConnectionInfo.ConnectionString;
            }
            // If Open throws, for example because the database folder does not exist yet, the
            // state stays Closed and the next call tries again.
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            // Only the command is disposed here; the connection is kept for later calls.
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = commandText;
                if (parameters != null)
                {
                    foreach (IDbDataParameter parameter in parameters)
                        command.Parameters.Add(parameter);
                }
                try
                {
                    return action(command);
                }
                finally
                {
                    // In finally so it runs even when the command throws; a parameter can sit in
                    // only one command's collection, and clearing lets callers reuse the same
                    // array.
                    command.Parameters.Clear();
                }
            }
        }

        #endregion
    }
}
