/*
 * Copies a DataRow into an entity, matching each column to a writable property of the same name
 * found by TypeHelper.GetPropertyInfo. Unmatched columns and DBNull values are skipped, so those
 * properties keep their current values.
 */
using System;
using System.Data;
using System.Reflection;

namespace TELNERA.Util
{
    /// <summary>
    /// 数据绑定辅助方法
    /// </summary>
    public static class BinderUtils
    {
        /// <summary>
        /// 把数据行各列的值写入实体的同名可写属性（DBNull 不写，其余转换为属性类型）
        /// </summary>
        public static void DataRowToObject(DataRow row, object entity)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                PropertyInfo propInfo = TypeHelper.GetPropertyInfo(entity.GetType(), column.ColumnName);
                object value = row[column];
                if (propInfo == null || !propInfo.CanWrite || value == DBNull.Value)
                    continue;

                // Convert.ChangeType cannot target int?, so it converts to int; an SQLite long 5
                // becomes the int 5.
                Type type = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
                propInfo.SetValue(entity, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type), null);
            }
        }
    }
}
