/*
 * Turns an entity object into parameterized INSERT and UPDATE commands for one table. The
 * constructor derives the column mapping once through EntityInfo. Each build method walks
 * Entity.Columns and reads every property by reflection through GetValue. Insert assembles its SQL
 * here, with a SqlFilter collecting the parameters. Update splits the columns into key and non-key
 * lists and hands them to DbLogic.BuildUpdateCommand.
 */
using System;
using System.Collections.Generic;
using TELNERA.Sql;
using TELNERA.Util;

namespace TELNERA.ORM
{
    /// <summary>
    /// 按实体生成插入、更新命令
    /// </summary>
    public class EntityCommandBuilder
    {
        /// <summary>
        /// Shared by every command built here; each SqlFilter and the update builder receive it.
        /// </summary>
        private DbOperator dbHelper;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entityType">实体类型</param>
        /// <param name="dbHelper">数据库操作对象</param>
        /// <param name="tableName">表名</param>
        public EntityCommandBuilder(Type entityType, DbOperator dbHelper, string tableName)
        {
            this.dbHelper = dbHelper;
            Entity = EntityInfo.DeriveEntityInfo(entityType, tableName);
        }

        /// <summary>
        /// 实体映射信息
        /// </summary>
        public EntityInfo Entity { get; private set; }

        /// <summary>
        /// 生成插入命令（不含数据库生成的列）
        /// </summary>
        public SQLCommand BuildInsertCommand(object entity)
        {
            SqlFilter parameters = new SqlFilter(dbHelper);
            List<string> columns = new List<string>();
            List<string> values = new List<string>();
            foreach (ColumnInfo column in Entity.Columns)
            {
                // Columns flagged AutoIdentitiy are left out of both lists, so the INSERT names
                // only the remaining columns.
                if (column.AutoIdentitiy)
                    continue;
                columns.Add(column.ColumnName);
                // AddParameter returns the placeholder text for the value, so columns[i] and
                // values[i] stay paired in Entity.Columns order.
                values.Add(parameters.AddParameter(GetValue(entity, column)));
            }
            SQLCommand cmd = new SQLCommand();
            // Example: if no Book column is auto-identity, this gives INSERT INTO Book (Id, Title,
            // Year) VALUES followed by three placeholders in the same order.
            cmd.CommandText = "INSERT INTO " + Entity.TableName + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", values) + ")";
            cmd.DbDataPrameters = parameters.FilterParameters.ToArray();
            return cmd;
        }

        /// <summary>
        /// 生成更新命令（按主键更新其余各列）
        /// </summary>
        public SQLCommand BuildUpdateCommand(object entity)
        {
            List<string> keys = new List<string>();
            List<object> keyValues = new List<object>();
            List<string> fields = new List<string>();
            List<object> values = new List<object>();
            foreach (ColumnInfo column in Entity.Columns)
            {
                // Columns listed in PKColumns become the filter of the update; every other column
                // goes into the SET list, including any auto-identity column that is not a key.
                if (Entity.PKColumns.Contains(column))
                {
                    keys.Add(column.ColumnName);
                    keyValues.Add(GetValue(entity, column));
                }
                else
                {
                    fields.Add(column.ColumnName);
                    values.Add(GetValue(entity, column));
                }
            }
            return DbLogic.BuildUpdateCommand(dbHelper, Entity.TableName, keys.ToArray(), keyValues.ToArray(), fields.ToArray(), values.ToArray());
        }

        /// <summary>
        /// 读取实体属性值
        /// </summary>
        private static object GetValue(object entity, ColumnInfo column)
        {
            // The property is found by name on the entity's runtime type, ignoring case; if none
            // matches, the lookup yields null and the GetValue call throws NullReferenceException.
            return TypeHelper.GetPropertyInfo(entity.GetType(), column.PropertyName).GetValue(entity, null);
        }
    }
}
