/*
 * Builds the table mapping for an entity type by reflection. The one-argument overload takes the
 * table name from [Table] or from the class name and passes it to the two-argument overload. That
 * overload makes one ColumnInfo per public instance property that can be both read and written,
 * naming the column after the property. Primary keys come from [Key], or else from a column named
 * Id. TableName, SourceTableName and DataSource all get the same name, and ListFields is the same
 * comma-joined list as DetailFields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;

namespace TELNERA.ORM
{
    /// <summary>
    /// 实体与表的映射信息（[Table] 指定表名，[Key] 主键（缺省为 Id），[DatabaseGenerated(Identity)] 自动编号）
    /// </summary>
    public class EntityInfo
    {
        #region 映射信息

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 源表名
        /// </summary>
        public string SourceTableName { get; set; }

        /// <summary>
        /// 数据源（FROM 部分）
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// 详细信息的查询字段
        /// </summary>
        public string DetailFields { get; set; }

        /// <summary>
        /// 列表的查询字段
        /// </summary>
        public string ListFields { get; set; }

        /// <summary>
        /// 全部列
        /// </summary>
        public List<ColumnInfo> Columns = new List<ColumnInfo>();

        /// <summary>
        /// 主键列
        /// </summary>
        public List<ColumnInfo> PKColumns = new List<ColumnInfo>();

        #endregion

        #region 生成映射

        /// <summary>
        /// 按实体类型生成映射信息，表名取 [Table]，没有时取类名
        /// </summary>
        public static EntityInfo DeriveEntityInfo(Type entityType)
        {
            // GetCustomAttribute returns null when there is no [Table], so Note maps to table
            // "Note", while Item maps to the name given in its attribute.
            TableAttribute table = (TableAttribute)Attribute.GetCustomAttribute(entityType, typeof(TableAttribute));
            return DeriveEntityInfo(entityType, table != null ? table.Name : entityType.Name);
        }

        /// <summary>
        /// 把实体类型映射到指定的表
        /// </summary>
        public static EntityInfo DeriveEntityInfo(Type entityType, string tableName)
        {
            EntityInfo entityInfo = new EntityInfo();
            entityInfo.TableName = tableName;
            entityInfo.SourceTableName = tableName;
            entityInfo.DataSource = tableName;
            List<string> fields = new List<string>();
            // Columns follow the order GetProperties returns, which reflection does not promise,
            // so DetailFields may not match the order of columns in the table.
            foreach (PropertyInfo propInfo in entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // A property must be both read when writing a row and set when binding one back,
                // so read-only or write-only properties get no column.
                if (!propInfo.CanRead || !propInfo.CanWrite)
                    continue;

                ColumnInfo column = new ColumnInfo();
                column.ColumnName = propInfo.Name;
                column.PropertyName = propInfo.Name;
                column.TableName = tableName;
                DatabaseGeneratedAttribute generated = (DatabaseGeneratedAttribute)Attribute.GetCustomAttribute(propInfo, typeof(DatabaseGeneratedAttribute));
                // Only DatabaseGeneratedOption.Identity sets the flag; Computed, None or no
                // attribute all leave it false.
                column.AutoIdentitiy = generated != null && generated.DatabaseGeneratedOption == DatabaseGeneratedOption.Identity;
                entityInfo.Columns.Add(column);
                // The same ColumnInfo instance goes into both Columns and PKColumns, so a change
                // to one is seen through the other.
                if (Attribute.IsDefined(propInfo, typeof(KeyAttribute)))
                    entityInfo.PKColumns.Add(column);
                fields.Add(column.ColumnName);
            }
            //没有 [Key] 时，Id 列为主键（同 BaseBLL 的默认主键）
            if (entityInfo.PKColumns.Count == 0)
                entityInfo.PKColumns.AddRange(entityInfo.Columns.FindAll(column => column.ColumnName == "Id"));
            // For example, properties Id and Name in that order give "Id,Name".
            entityInfo.DetailFields = string.Join(",", fields);
            entityInfo.ListFields = entityInfo.DetailFields;
            return entityInfo;
        }

        #endregion
    }
}
