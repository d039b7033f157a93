/*
 * Generic data access base for an entity type T. The constructor reads T's mapping metadata once
 * to set CurrentTableName and PrimaryKey. Every operation runs through the DbHelper property,
 * which creates a DbOperator on first use unless one was injected. Get, GetList and GetRecordCount
 * build their own SELECT text from EntityInfo fields and DataSource. They strip a leading WHERE or
 * AND from the caller's filter, run the query through Fill and map the rows to T by reflection.
 * Most other overloads forward CurrentTableName, PrimaryKey and their arguments to DbLogic, while
 * Add and Update get their commands from EntityCommandBuilder. CurrentTableName, PrimaryKey and
 * SelectFields are read at call time, so changes to them affect every later call on the instance.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using TELNERA.Util;
using TELNERA.Sql;
using TELNERA.ORM;

namespace TELNERA.Business
{
    /// <summary>
    /// 业务逻辑处理基础类
    /// </summary>
    public abstract class BaseBLL<T>
    {
        #region 私有成员

        /// <summary>
        /// Backing field for SelectFields; while null or empty, GetList and the paged GetList
        /// select the entity's ListFields instead.
        /// </summary>
        private string selectFields;
        /// <summary>
        /// Metadata derived from T in the constructor and used only there to seed PrimaryKey and
        /// CurrentTableName; the query methods derive their own local EntityInfo with the current
        /// table name instead of reading this field.
        /// </summary>
        private EntityInfo entityInfo = null;
        /// <summary>
        /// Static in a generic class, so there is one lock object per closed type BaseBLL&lt;T&gt;,
        /// shared by every instance with the same T, while each instance still keeps its own
        /// _dbHelper.
        /// </summary>
        private static object locker = new object();   //主要用于给_dbHelper线程加锁

        #endregion

        #region 主键配置

        /// <summary>
        /// 主键
        /// </summary>
        public string PrimaryKey = "Id";

        #endregion

        #region 数据库连接

        /// <summary>
        /// 数据库操作对象
        /// </summary>
        private DbOperator _dbHelper = null;
        /// <summary>
        /// 数据库操作对象
        /// </summary>
        public DbOperator DbHelper
        {
            // Lazy getter with double-checked locking: the outer test skips the lock once a helper
            // exists, and the inner test stops a thread that waited on the lock from replacing the
            // helper another thread has just created.
            get
            {
                if (_dbHelper == null)
                {
                    lock (locker)
                    {
                        if (_dbHelper == null)
                        {
                            // Only reached when no helper was supplied through the constructor,
                            // the setter or SetParameter; the factory result is then kept for the
                            // life of this instance.
                            _dbHelper = DbHelperFactory.GetHelper();
                        }
                    }
                }
                return _dbHelper;
            }
            // Assigning null is accepted; the next read of DbHelper then falls back to
            // DbHelperFactory.GetHelper() again.
            set { _dbHelper = value; }
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseBLL()
        {
            // Reads the mapping metadata of T. When at least one primary key column is declared,
            // the first one's column name replaces the default "Id". With a composite key, every
            // PrimaryKey-based method below matches only that first column.
            entityInfo = EntityInfo.DeriveEntityInfo(typeof(T));
            if (entityInfo.PKColumns.Count > 0)
                PrimaryKey = entityInfo.PKColumns[0].ColumnName;

            // CurrentTableName is a public field, so a caller may point this instance at another
            // table after construction; every query and DbLogic call below reads it at call time.
            CurrentTableName = entityInfo.TableName;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseBLL(DbOperator dbHelper)
            : this()
        {
            // this() has already run the parameterless constructor, so the metadata is in place
            // before the injected helper is stored, and the factory is not consulted.
            DbHelper = dbHelper;
        }

        /// <summary>
        /// 外部设置DbOperator参数
        /// </summary>
        /// <param name="dbHelper"></param>
        public virtual void SetParameter(DbOperator dbHelper)
        {
            // Same effect as the DbHelper setter; being virtual, a subclass may override it to
            // react to a new helper.
            DbHelper = dbHelper;
        }
        #endregion

        #region 基本信息

        /// <summary>
        /// 当前操作表名
        /// </summary>
        public string CurrentTableName = string.Empty;

        /// <summary>
        /// 获取当前表中记录主键的最大值（通常应用与自定义主键）
        /// </summary>
        public int GetMaxId()
        {
            // Uses the key derived from T, which is "Id" when T declares no key column.
            return GetMaxId(PrimaryKey);
        }

        /// <summary>
        /// 获取当前表中记录主键的最大值（通常应用与自定义主键）
        /// </summary>
        public int GetMaxId(string name)
        {
            // Lets the database compute the next value: with a current maximum of 41 the query
            // returns 42. The column and table names become part of the SQL text, so name must be
            // a column of CurrentTableName.
            object result = ExecScalar("SELECT MAX(" + name + ") + 1 FROM " + CurrentTableName);
            // On an empty table MAX yields NULL, which arrives here as DBNull, so the first value
            // handed out is 1.
            return result != null && result != DBNull.Value ? Convert.ToInt32(result) : 1;
        }

        /// <summary>
        /// 设置查询字段
        /// </summary>
        public string SelectFields
        {
            get { return selectFields; }
            set { selectFields = value; }
        }

        #endregion

        #region 常用的CRUD基础数据操作

        /// <summary>
        /// 根据主键值（或含“=”的过滤条件）获取实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual object Get(object id)
        {
            // A value whose text contains "=" is taken as a ready-made filter such as "Code =
            // 'A01'" and passed on without parameters; any other value, e.g. 5, is treated as a
            // primary key value.
            if (!id.ToString().Contains("="))
            {
                // SqlFilter produces filter text plus matching parameters, and the two are handed
                // together to the filter overload below.
                SqlFilter filter = new SqlFilter(DbHelper);
                // The column is qualified as Table.Key, e.g. "Orders.Id", and the key value is
                // passed as its string form, so 5 becomes "5".
                filter.Add(CurrentTableName + "." + PrimaryKey, id.ToString());
                return Get(filter.FilterSql, filter.FilterParameters.ToArray());
            }
            else
                return Get(id.ToString(), null);
        }

        /// <summary>
        /// 根据过滤条件获取实体
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="parameters">参数化</param>
        /// <returns></returns>
        public virtual object Get(string filter, IDbDataParameter[] parameters)
        {
            // A null or empty filter returns null without touching the database, so this overload
            // never fetches a record by an empty condition.
            if (string.IsNullOrEmpty(filter))
                return null;

            // Re-derived with CurrentTableName, so a table name changed after construction is
            // reflected in DetailFields and DataSource.
            EntityInfo entityInfo = EntityInfo.DeriveEntityInfo(typeof(T), CurrentTableName);
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.AppendLine("SELECT");
            // Get always selects DetailFields; SelectFields is not consulted here.
            sqlStr.AppendLine(entityInfo.DetailFields);
            sqlStr.AppendLine("FROM");
            // DataSource comes from the entity metadata and is placed after FROM as it is.
            sqlStr.AppendLine(entityInfo.DataSource);
            //处理过滤条件Where头部
            if (filter.TrimStart().ToUpper().StartsWith("WHERE"))
            {
                // "  WHERE Id=5" becomes "Id=5": TrimStart removes the leading blanks, and
                // Substring(6) removes the five letters of WHERE plus the one character after
                // them. Callers may therefore pass a filter with or without its own WHERE.
                filter = filter.TrimStart().Substring(6);
            }
            //处理过滤条件And头部
            if (filter.TrimStart().ToUpper().StartsWith("AND"))
            {
                // Removes a leading "AND " (three letters and the following character), so "AND
                // Status=1" becomes "Status=1" and filters written for appending to another
                // condition work here too.
                filter = filter.Substring(4);
            }
            // Exactly one WHERE is emitted, which is why any leading WHERE or AND was removed
            // above.
            sqlStr.AppendLine("WHERE");
            sqlStr.AppendLine(filter);
            // The parameters must match the placeholders in filter; when Get(object) received a
            // raw "=" filter, null is passed through.
            DataTable dt = DbHelper.Fill(sqlStr.ToString(), parameters);
            // Only the first row is mapped; further rows are ignored, and an empty result gives
            // null.
            return DataTableToEntity(dt);
        }

        /// <summary>
        /// 添加一条新纪录
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected virtual int Add(object entity)
        {
            // The builder gets the runtime type of entity and CurrentTableName; its Entity
            // metadata is read again below to find identity columns.
            EntityCommandBuilder cmdBuilder = new EntityCommandBuilder(entity.GetType(), DbHelper, CurrentTableName);
            SQLCommand cmd = cmdBuilder.BuildInsertCommand(entity);
            // ret is the affected-row count reported by the helper, and it is what Add returns on
            // every path.
            int ret = DbHelper.ExecNonQuery(cmd.CommandText, cmd.DbDataPrameters);

            //数据库直接连接
            if (DbHelper.ConnectionInfo != null)
            {
                // Only runs when ConnectionInfo is set. Key columns are visited in order, and the
                // method returns right after writing the first auto-identity key of the source
                // table whose identity query produced a value.
                foreach (ColumnInfo pkInfo in cmdBuilder.Entity.PKColumns)
                {
                    //只有属于同一个表的主键才允许设置标识字段
                    if (pkInfo.TableName != cmdBuilder.Entity.SourceTableName) continue;

                    // Key columns not marked as identity are left untouched on the entity.
                    if (pkInfo.AutoIdentitiy)
                    {//如果有identity列,获取最后插入的记录的IDENTITY列值
                        // Runs immediately after the insert on the same helper, since SELECT
                        // @@IDENTITY reports the last identity value generated on the connection.
                        object pkValue = DbHelper.ExecScalar("SELECT @@IDENTITY");
                        // When no identity value is available, the entity keeps its key and the
                        // loop moves on to the next key column.
                        if (pkValue == DBNull.Value)
                            continue;

                        // Finds the property mapped to the key column on the entity's runtime
                        // type, so the new value lands where the caller reads it.
                        PropertyInfo propInfo = TypeHelper.GetPropertyInfo(entity.GetType(), pkInfo.PropertyName);
                        Type pkType = propInfo.PropertyType;
                        // For a key declared as int? the underlying int is used instead, because
                        // Convert.ChangeType cannot convert to a Nullable type directly.
                        if (pkType.IsGenericType && pkType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            pkType = Nullable.GetUnderlyingType(pkType);
                        }
                        // The database may return the identity as, say, decimal 42; this converts
                        // it to the property type, e.g. int 42, before SetValue.
                        pkValue = Convert.ChangeType(pkValue, pkType);

                        // 给客户端程序设置主键值
                        propInfo.SetValue(entity, pkValue, null);

                        // Stops after the first identity is written; ret is still the insert's row
                        // count, not the new key.
                        return ret;
                    }
                }
            }

            // Reached when ConnectionInfo is null, when no key is an identity of the source table,
            // or when every identity query returned DBNull.
            return ret;
        }

        /// <summary>
        /// 更新现有记录
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected virtual int Update(object entity)
        {
            // BuildUpdateCommand decides from entity which row is targeted and which columns are
            // set; the command is built for CurrentTableName.
            SQLCommand cmd = new EntityCommandBuilder(entity.GetType(), DbHelper, CurrentTableName).BuildUpdateCommand(entity);
            // Returns whatever count the helper reports for the update command.
            return DbHelper.ExecNonQuery(cmd.CommandText, cmd.DbDataPrameters);
        }

        /// <summary>
        /// 根据记录Id删除一条记录（主键必须是自动编号Id）
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int Delete(object id)
        {
            // Deletes by PrimaryKey; with a composite key only its first column is matched.
            return Delete(PrimaryKey, id);
        }

        /// <summary>
        /// 通过外键删除相关联的记录
        /// </summary>
        /// <param name="name">外键字段名称</param>
        /// <param name="value">外键值</param>
        public virtual int Delete(string name, object value)
        {
            // This overload and the Delete, BatchDelete, GetDT, GetIds, GetProperty, SetProperty
            // and Exists overloads below delegate to DbLogic, passing the current helper and
            // CurrentTableName first; the SQL is built there.
            return DbLogic.Delete(DbHelper, CurrentTableName, name, value);
        }

        /// <summary>
        /// Both field/value pairs are forwarded together to DbLogic.Delete.
        /// </summary>
        public virtual int Delete(string name1, object value1, string name2, object value2)
        {
            return DbLogic.Delete(DbHelper, CurrentTableName, name1, value1, name2, value2);
        }

        /// <summary>
        /// 根据主键删除一批记录（支持多个IDS,主键必须是自动编号Id）
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int BatchDelete(object[] ids)
        {
            // Forwards the whole id array, with PrimaryKey as the column to match.
            return DbLogic.BatchDelete(DbHelper, CurrentTableName, PrimaryKey, ids);
        }

        /// <summary>
        /// 根据名称/值数组批量删除指定的记录（支持多个数据集）
        /// </summary>
        /// <param name="name">字段名称</param>
        /// <param name="values">待删除值集合</param>
        /// <returns>成功删除记录的条数</returns>
        public virtual int BatchDelete(string name, object[] values)
        {
            // Like the id version, but matches an arbitrary column, such as a foreign key, against
            // the array of values.
            return DbLogic.BatchDelete(DbHelper, CurrentTableName, name, values);
        }

        /// <summary>
        /// 多参数批量删除指定的记录（支持多个数据集）
        /// </summary>
        /// <param name="names">字段名称数组</param>
        /// <param name="values">待删除值集合数组</param>
        /// <returns>成功删除记录的条数</returns>
        public virtual int BatchDelete(string[] names, object[] values)
        {
            // names and values are passed as parallel arrays; pairing them by position is left to
            // DbLogic.
            return DbLogic.BatchDelete(DbHelper, CurrentTableName, names, values);
        }

        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetDT()
        {
            // Reads CurrentTableName directly, whereas GetList reads the entity's DataSource.
            return DbLogic.GetDT(DbHelper, CurrentTableName);
        }

        /// <summary>
        /// 获取排序的数据集
        /// </summary>
        /// <param name="order">排序</param>
        /// <returns></returns>
        public virtual DataTable GetDT(string order)
        {
            // order is forwarded exactly as given.
            return DbLogic.GetDT(DbHelper, CurrentTableName, order);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="ids">多个IDS</param>
        /// <returns></returns>
        public virtual DataTable GetDT(string[] ids)
        {
            // The ids arrive as strings; PrimaryKey is not passed, so the column they are matched
            // against is chosen inside DbLogic.
            return DbLogic.GetDT(DbHelper, CurrentTableName, ids);
        }

        /// <summary>
        /// 获取指定字段和值的数据集
        /// </summary>
        /// <param name="name">指定字段</param>
        /// <param name="value">指定的值</param>
        /// <returns></returns>
        public virtual DataTable GetDT(string name, object value)
        {
            // Single-column match on CurrentTableName, without ordering.
            return DbLogic.GetDT(DbHelper, CurrentTableName, name, value);
        }

        /// <summary>
        /// 多条件查询数据集
        /// </summary>
        /// <param name="name1">字段名</param>
        /// <param name="value1">值1</param>
        /// <param name="name2">字段名</param>
        /// <param name="value2">值2</param>
        /// <param name="order">排序</param>
        /// <returns></returns>
        public virtual DataTable GetDT(string name1, object value1, string name2, object value2, string order)
        {
            // Two field/value pairs plus an order string, all forwarded in this order.
            return DbLogic.GetDT(DbHelper, CurrentTableName, name1, value1, name2, value2, order);
        }

        /// <summary>
        /// 获取指定字段和值的数据集，并按指定字段排序
        /// </summary>
        /// <param name="name">指定字段</param>
        /// <param name="value">指定值</param>
        /// <param name="order">排序字段</param>
        /// <returns>数据集</returns>
        public virtual DataTable GetDT(string name, object value, string order)
        {
            // Same match as the two-argument version, with order forwarded.
            return DbLogic.GetDT(DbHelper, CurrentTableName, name, value, order);
        }

        /// <summary>
        /// 获取指定字段和值数组的数据集，并按指定字段排序
        /// </summary>
        /// <param name="name">指定字段</param>
        /// <param name="values">指定值数组</param>
        /// <param name="order">排序字段</param>
        /// <returns>数据集</returns>
        public virtual DataTable GetDT(string name, object[] values, string order)
        {
            // values is an array, so the rows matched are those whose name column equals any of
            // them, as decided by DbLogic.
            return DbLogic.GetDT(DbHelper, CurrentTableName, name, values, order);
        }

        /// <summary>
        /// 获取指定字段和值并按指定字段排序的Top记录的数据集
        /// </summary>
        /// <param name="name">指定字段</param>
        /// <param name="value">指定值</param>
        /// <param name="topLimit">Top限定</param>
        /// <param name="order">排序字段</param>
        /// <returns>数据集</returns>
        public virtual DataTable GetDT(string name, object value, string order, int topLimit)
        {
            // order comes before topLimit in this signature, and both go on to DbLogic unchanged.
            return DbLogic.GetDT(DbHelper, CurrentTableName, name, value, order, topLimit);
        }

        /// <summary>
        /// 获取指定和值数组的数据集
        /// </summary>
        /// <param name="names">指定多个字段</param>
        /// <param name="values">指定多个值</param>
        /// <returns>数据集</returns>
        public virtual DataTable GetDT(string[] names, object[] values)
        {
            // Parallel names and values arrays describe several conditions.
            return DbLogic.GetDT(DbHelper, CurrentTableName, names, values);
        }

        /// <summary>
        /// 获取指定和值数组的数据集
        /// </summary>
        /// <param name="names">指定多个字段</param>
        /// <param name="values">指定多个值</param>
        /// <param name="order">排序字段</param>
        /// <returns>数据集</returns>
        public virtual DataTable GetDT(string[] names, object[] values, string order)
        {
            // Same conditions as above, with order forwarded.
            return DbLogic.GetDT(DbHelper, CurrentTableName, names, values, order);
        }

        /// <summary>
        /// 获取指定和值数组的数据集
        /// </summary>
        /// <param name="names">指定多个字段</param>
        /// <param name="values">指定多个值</param>
        /// <param name="topLimit">Top记录限定</param>
        /// <param name="order">排序字段</param>
        /// <returns>数据集</returns>
        public virtual DataTable GetDT(string[] names, object[] values, string order, int topLimit)
        {
            // topLimit caps the number of rows DbLogic returns.
            return DbLogic.GetDT(DbHelper, CurrentTableName, names, values, order, topLimit);
        }

        /// <summary>
        /// 列表（根据当前表名）
        /// </summary>
        /// <returns></returns>
        public virtual List<T> GetList()
        {
            // An empty filter, an empty parameter array and a topLimit of 0 mean no WHERE clause
            // and no row limit.
            return GetList(string.Empty, new IDbDataParameter[] { }, string.Empty, 0);
        }

        /// <summary>
        /// 根据字段和值取列表
        /// </summary>
        /// <param name="name">字段名称</param>
        /// <param name="value">字段值</param>
        /// <returns></returns>
        public virtual List<T> GetList(string name, object value)
        {
            // Builds a parameterized condition from one column and value.
            SqlFilter filter = new SqlFilter(DbHelper);
            filter.Add(name, value);
            // Reuses the filter overload with no ordering and a limit of 0.
            return GetList(filter.FilterSql, filter.FilterParameters.ToArray(), "", 0);
        }

        /// <summary>
        /// 根据过滤条件取列表
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="parameters">参数化</param>
        /// <param name="order">排序方式</param>
        /// <param name="topLimit">限制行数</param>
        /// <returns></returns>
        public virtual List<T> GetList(string filter, IDbDataParameter[] parameters, string order, int topLimit)
        {
            // This local shadows the field and is derived with the current table name, so
            // ListFields and DataSource follow any change to CurrentTableName.
            EntityInfo entityInfo = EntityInfo.DeriveEntityInfo(typeof(T), CurrentTableName);
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.AppendLine("SELECT");
            if (topLimit > 0)
            {
                // With a positive limit, every provider except System.Data.SQLite gets TOP n right
                // after SELECT; SQLite gets its limit at the end instead. Reading ProviderName
                // requires ConnectionInfo to be set whenever topLimit is above 0.
                if (DbHelper.ConnectionInfo.ProviderName != "System.Data.SQLite")
                    sqlStr.AppendLine("TOP " + topLimit);   //支持主流数据库
            }
            // A non-empty SelectFields replaces ListFields, so e.g. "Id, Name" limits the columns
            // the query returns for each T.
            if (!string.IsNullOrEmpty(SelectFields))
                sqlStr.AppendLine(SelectFields);
            else
                sqlStr.AppendLine(entityInfo.ListFields);
            sqlStr.AppendLine("FROM");
            sqlStr.AppendLine(entityInfo.DataSource);
            // An empty filter omits the WHERE clause entirely and returns every row of DataSource.
            if (!string.IsNullOrEmpty(filter))
            {
                //处理过滤条件Where头部
                if (filter.TrimStart().ToUpper().StartsWith("WHERE"))
                {
                    // Same leading-WHERE removal as in Get: TrimStart, then five letters and one
                    // following character.
                    filter = filter.TrimStart().Substring(6);
                }
                //处理过滤条件And头部
                if (filter.TrimStart().ToUpper().StartsWith("AND"))
                {
                    // Same leading-AND removal as in Get.
                    filter = filter.Substring(4);
                }

                sqlStr.AppendLine("WHERE");
                sqlStr.AppendLine(filter);
            }
            if (!string.IsNullOrEmpty(order))
            {
                // order is appended verbatim, e.g. "Name DESC, Id".
                sqlStr.AppendLine("ORDER BY " + order);
            }
            if (topLimit > 0)//支持 SQLite
            {
                //SQLite的Limit放在Order By末尾, 用法：select * from MyTable order by name desc limit 0, 100
                if (DbHelper.ConnectionInfo.ProviderName == "System.Data.SQLite")
                {
                    // "Limit 0,n" skips 0 rows and takes n; it follows ORDER BY so that sorting
                    // happens before the limit.
                    sqlStr.AppendLine("Limit 0," + topLimit);//支持 SQLite
                }
            }
            // The caller's parameters must match the placeholders in filter; GetList() passes an
            // empty array.
            DataTable dt = DbHelper.Fill(sqlStr.ToString(), parameters);
            // Each row becomes a new T; an empty table gives an empty list, not null.
            return DataTableToList(dt);
        }

        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">当前页索引</param>
        /// <param name="recordCount">记录总条数</param>
        /// <param name="filter">过滤条件(如Where name='TELNERA'就输入"name='TELNERA"</param>
        /// <param name="order">排序字段（如ID DESC)</param>
        /// <returns>返回当前分页列表列表</returns>
        public List<T> GetList(int pageSize, int pageIndex, out int recordCount, string filter, string order, IDbDataParameter[] parameters)
        {
            //判断分页参数正确性
            if (!(pageSize > 0 && pageIndex > 0))
            {
                // A page size or page index of 0 or less disables paging, and pageSize is then
                // used as the row limit: (10, 0) returns at most 10 rows, (0, 3) returns every
                // matching row.
                List<T> list = GetList(filter, parameters, order, pageSize);
                // Without paging, recordCount is simply the number of rows returned, not the
                // result of a separate COUNT query.
                recordCount = list.Count;
                return list;
            }

            //获取记录条数
            recordCount = GetRecordCount(filter, parameters);

            #region 获取排序字段与排序方式

            //取出Order By的排序条件拆分order by部分
            string sortField = order;
            // recordCount has just been computed by GetRecordCount with the same filter and
            // parameters, so it counts all matching rows, not only this page. sortType 0 means
            // ascending, 1 descending.
            int sortType = 0;
            if (string.IsNullOrEmpty(sortField))
            {
                // With no order given, pages are sorted ascending by the primary key.
                sortField = PrimaryKey;
            }
            else
            {
                //把排序分开
                sortField = sortField.Trim();
                // Case-insensitive through ToUpper: "CreateTime DESC" gives sortType 1 and
                // sortField "CreateTime " with the keyword cut off and the preceding blank kept.
                if (sortField.ToUpper().EndsWith("DESC"))
                {
                    sortType = 1;
                    sortField = sortField.Substring(0, sortField.Length - 4);
                }
                else if (sortField.ToUpper().EndsWith("ASC"))
                {
                    // "Name ASC" gives sortType 0 and sortField "Name "; an order with neither
                    // suffix passes through unchanged and counts as ascending.
                    sortType = 0;
                    sortField = sortField.Substring(0, sortField.Length - 3);
                }
            }

            #endregion

            string pageListSql = string.Empty;
            // ListFields and DataSource are re-derived for CurrentTableName, so the paged query
            // reads the same source as GetRecordCount.
            EntityInfo entityInfo = EntityInfo.DeriveEntityInfo(typeof(T), CurrentTableName);

            // Sql简易分页
            if (string.IsNullOrEmpty(SelectFields))
                pageListSql = SQLPageList.GetPageListSql(entityInfo.DataSource, entityInfo.ListFields, pageSize, pageIndex, recordCount, sortField, sortType, filter, PrimaryKey, false, DbHelper.ConnectionInfo.ProviderName);
            else
                pageListSql = SQLPageList.GetPageListSql(entityInfo.DataSource, SelectFields, pageSize, pageIndex, recordCount, sortField, sortType, filter, PrimaryKey, false, DbHelper.ConnectionInfo.ProviderName);
            // The page text includes the filter string, so the parameters passed here must match
            // the placeholders in filter, just as they did for the count.
            DataTable dt = DbHelper.Fill(pageListSql, parameters);
            // Maps only the rows of the requested page.
            return DataTableToList(dt);
        }

        /// <summary>
        /// 获取当前表的编号列表
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetIds()
        {
            // Returns values of CurrentTableName as strings; no column is passed, so which one is
            // read is decided in DbLogic.
            return DbLogic.GetIds(DbHelper, CurrentTableName);
        }

        /// <summary>
        /// 获取指定字段和值的列表的第一条记录的字段值
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetIds(string targetField)
        {
            // Reads targetField from every row of the table.
            return DbLogic.GetIds(DbHelper, CurrentTableName, targetField);
        }

        /// <summary>
        /// 获取指定字段和值的列表的第一条记录的字段值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="topLimit">顶部记录限定</param>
        /// <returns></returns>
        public virtual string[] GetIds(string targetField, int topLimit)
        {
            // topLimit caps how many values come back.
            return DbLogic.GetIds(DbHelper, CurrentTableName, targetField, topLimit);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetIds(string name, object value)
        {

            // name and value select the rows; the column returned is left to DbLogic.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name, value);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string[] GetIds(string name, object value, string targetField)
        {

            // Rows are selected by name and value, and targetField is the column returned.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name, value, targetField);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="topLimit">Top记录限定</param>
        /// <returns></returns>
        public virtual string[] GetIds(string name, object value, string targetField, int topLimit)
        {
            // Like the overload above, with at most topLimit values.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name, value, targetField, topLimit);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="name1">字段1名</param>
        /// <param name="value1">字段1值</param>
        /// <param name="name2">字段2名</param>
        /// <param name="value2">字段2值</param>
        /// <returns></returns>
        public virtual string[] GetIds(string name1, object value1, string name2, object value2)
        {
            // Two field/value pairs select the rows.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name1, value1, name2, value2);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="name1">字段1名</param>
        /// <param name="value1">字段1值</param>
        /// <param name="name2">字段2名</param>
        /// <param name="value2">字段2值</param>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string[] GetIds(string name1, object value1, string name2, object value2, string targetField)
        {
            // Two field/value pairs select the rows, and targetField is read from them.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name1, value1, name2, value2, targetField);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="topLimit">Top记录限定</param>
        /// <returns></returns>
        public virtual string[] GetIds(string name1, object value1, string name2, object value2, string targetField, int topLimit)
        {
            // Same as above, capped at topLimit values.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name1, value1, name2, value2, targetField, topLimit);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetIds(string name, object[] values)
        {
            // values is an array of candidates for the single name column.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name, values);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string[] GetIds(string name, object[] values, string targetField)
        {
            // Candidate values for name, returning targetField.
            return DbLogic.GetIds(DbHelper, CurrentTableName, name, values, targetField);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetIds(string[] names, object[] values)
        {
            // Parallel names and values arrays select the rows.
            return DbLogic.GetIds(DbHelper, CurrentTableName, names, values);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string[] GetIds(string[] names, object[] values, string targetField)
        {
            // Parallel arrays select the rows, and targetField is returned.
            return DbLogic.GetIds(DbHelper, CurrentTableName, names, values, targetField);
        }

        /// <summary>
        /// 根据多个Id获取数据集
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="topLimit">Top记录限定</param>
        /// <returns></returns>
        public virtual string[] GetIds(string[] names, object[] values, string targetField, int topLimit)
        {
            // Parallel arrays, targetField returned, capped at topLimit.
            return DbLogic.GetIds(DbHelper, CurrentTableName, names, values, targetField, topLimit);
        }

        /// <summary>
        /// 获取一个字段的值
        /// </summary>
        /// <param name="id">主键</param>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string GetProperty(object id, string targetField)
        {
            // Reads targetField from the row whose PrimaryKey equals id; the value comes back as a
            // string.
            return DbLogic.GetProperty(DbHelper, CurrentTableName, PrimaryKey, id, targetField);
        }

        /// <summary>
        /// 获取一个字段的值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string GetProperty(string name, object value, string targetField)
        {
            // The row is found by an arbitrary column instead of the key.
            return DbLogic.GetProperty(DbHelper, CurrentTableName, name, value, targetField);
        }

        /// <summary>
        /// 获取一个字段的值
        /// </summary>
        /// <param name="name1">字段名称1</param>
        /// <param name="value1">字段值1</param>
        /// <param name="name2">字段名称2</param>
        /// <param name="value2">字段值2</param>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string GetProperty(string name1, object value1, string name2, object value2, string targetField)
        {
            // Two field/value pairs locate the row whose targetField is read.
            return DbLogic.GetProperty(DbHelper, CurrentTableName, name1, value1, name2, value2, targetField);
        }

        /// <summary>
        /// 获取一个字段的值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <returns></returns>
        public virtual string GetProperty(string[] names, object[] values, string targetField)
        {
            // Parallel names and values arrays locate the row.
            return DbLogic.GetProperty(DbHelper, CurrentTableName, names, values, targetField);
        }

        /// <summary>
        /// 获取主键的值
        /// </summary>
        /// <returns></returns>
        public virtual string GetId(string name, object value)
        {
            // GetProperty with PrimaryKey as the target: finds the key of a row located by another
            // column, e.g. name "Code" and value "A01".
            return DbLogic.GetProperty(DbHelper, CurrentTableName, name, value, PrimaryKey);
        }

        /// <summary>
        /// 获取主键的值
        /// </summary>
        /// <param name="name1">字段名称1</param>
        /// <param name="value1">字段值1</param>
        /// <param name="name2">字段名称2</param>
        /// <param name="value2">字段值2</param>
        /// <returns></returns>
        public virtual string GetId(string name1, object value1, string name2, object value2)
        {
            // Two field/value pairs locate the row whose key is returned.
            return DbLogic.GetProperty(DbHelper, CurrentTableName, name1, value1, name2, value2, PrimaryKey);
        }

        /// <summary>
        /// 获取主键的值
        /// </summary>
        /// <returns></returns>
        public virtual string GetId(string[] names, object[] values)
        {
            // Parallel arrays locate the row whose key is returned.
            return DbLogic.GetProperty(DbHelper, CurrentTableName, names, values, PrimaryKey);
        }

        #endregion

        #region 公共方法(非CRUD操作)

        /// <summary>
        /// 将DataTable数据集转化为实体
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public object DataTableToEntity(DataTable dataTable)
        {
            // Starts as null, so an empty table yields null.
            object entity = null;
            foreach (DataRow dr in dataTable.Rows)
            {
                // Passing true allows T to use a non-public parameterless constructor; a T with no
                // parameterless constructor at all fails here at run time.
                entity = Activator.CreateInstance(typeof(T), true);
                // BinderUtils copies the row's column values into the new object.
                BinderUtils.DataRowToObject(dr, entity);
                // Only the first row is used; later rows are never read.
                break;
            }
            return entity;
        }

        /// <summary>
        /// 将DataTable数据集转化为实体List集合
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public List<T> DataTableToList(DataTable dataTable)
        {
            // Starts empty, so a table without rows yields an empty list.
            List<T> list = new List<T>();
            foreach (DataRow dr in dataTable.Rows)
            {
                // Each row gets a fresh instance; nothing is shared between list entries.
                object entity = Activator.CreateInstance(typeof(T), true);
                BinderUtils.DataRowToObject(dr, entity);
                // The cast always succeeds, because the object was created from typeof(T).
                list.Add((T)entity);
            }
            return list;
        }

        /// <summary>
        /// 获取记录总条数(支持条件查询)
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <returns></returns>
        public virtual int GetRecordCount(string filter, IDbDataParameter[] parameters)
        {
            // Uses the same metadata and data source as GetList, so the count agrees with what the
            // list and paged queries read.
            EntityInfo entityInfo = EntityInfo.DeriveEntityInfo(typeof(T), CurrentTableName);
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.AppendLine("SELECT");
            // COUNT(*) ignores SelectFields and any ordering.
            sqlStr.AppendLine("COUNT(*)");
            sqlStr.AppendLine("FROM");
            sqlStr.AppendLine(entityInfo.DataSource);
            if (!string.IsNullOrEmpty(filter))
            {
                //处理过滤条件Where头部
                if (filter.TrimStart().ToUpper().StartsWith("WHERE"))
                {
                    // Same leading-WHERE removal as in GetList, needed because the paged GetList
                    // reuses its filter string here.
                    filter = filter.TrimStart().Substring(6);
                }
                //处理过滤条件And头部
                if (filter.TrimStart().ToUpper().StartsWith("AND"))
                {
                    // Same leading-AND removal as in GetList.
                    filter = filter.Substring(4);
                }

                sqlStr.AppendLine("WHERE");
                sqlStr.AppendLine(filter);
            }
            // The caller's parameters must match the placeholders in filter.
            object value = DbHelper.ExecScalar(sqlStr.ToString(), parameters);
            // A missing or DBNull scalar counts as 0.
            return value != null && value != DBNull.Value ? Convert.ToInt32(value) : 0;
        }

        /// <summary>
        /// 设置一个字段的值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="targetValue">目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(string targetField, object targetValue)
        {
            // No key or condition is passed, so which rows change is decided by DbLogic from the
            // table alone.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, targetField, targetValue);
        }

        /// <summary>
        /// 设置一个字段的值
        /// </summary>
        /// <param name="id">主键</param>
        /// <param name="targetField">目标字段</param>
        /// <param name="targetValue">目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(object id, string targetField, object targetValue)
        {
            // Updates targetField on the row whose PrimaryKey equals id and returns the helper's
            // count.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, PrimaryKey, id, targetField, targetValue);
        }

        /// <summary>
        /// 设置多个字段的值
        /// </summary>
        /// <param name="id">主键</param>
        /// <param name="targetFields">多个目标字段</param>
        /// <param name="targetValues">多个目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(object id, string[] targetFields, object[] targetValues)
        {
            // targetFields and targetValues are parallel arrays, paired by position.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, PrimaryKey, id, targetFields, targetValues);
        }

        /// <summary>
        /// 设置多个字段的值
        /// </summary>
        /// <param name="name">字段名称</param>
        /// <param name="value">字段值</param>
        /// <param name="targetFields">多个目标字段</param>
        /// <param name="targetValues">多个目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(string name, object value, string[] targetFields, object[] targetValues)
        {
            // The rows are selected by name and value instead of the key.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, name, value, targetFields, targetValues);
        }

        /// <summary>
        /// 设置多个字段的值
        /// </summary>
        /// <param name="name">字段名称</param>
        /// <param name="values">多个字段值</param>
        /// <param name="targetFields">多个目标字段</param>
        /// <param name="targetValues">多个目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(string name, string[] values, string[] targetFields, object[] targetValues)
        {
            // values here is a string array for the name column, forwarded as a whole to DbLogic.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, name, values, targetFields, targetValues);
        }

        /// <summary>
        /// 设置多个字段的值
        /// </summary>
        /// <param name="ids">多个主键</param>
        /// <param name="targetFields">多个目标字段</param>
        /// <param name="targetValues">多个目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(object[] ids, string[] targetFields, object[] targetValues)
        {
            // Applies the same assignments to every row whose primary key is in ids, in one
            // DbLogic call.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, PrimaryKey, ids, targetFields, targetValues);
        }

        /// <summary>
        /// 设置一个字段的值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="targetValue">目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(string name, object value, string targetField, object targetValue)
        {
            // Single target field, with the rows selected by one field/value pair.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, name, value, targetField, targetValue);
        }

        /// <summary>
        /// 设置一个字段的值
        /// </summary>
        /// <param name="name1">字段1名称</param>
        /// <param name="value1">字段1值</param>
        /// <param name="name2">字段2名称</param>
        /// <param name="value2">字段2值</param>
        /// <param name="targetField">目标字段</param>
        /// <param name="targetValue">目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(string name1, object value1, string name2, object value2, string targetField, object targetValue)
        {
            // Two field/value pairs select the rows to update.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, name1, value1, name2, value2, targetField, targetValue);
        }

        /// <summary>
        /// 设置一个字段的值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="targetValue">目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(string name, object[] values, string targetField, object targetValue)
        {
            // Sums the counts returned by each DbLogic call.
            int ret = 0;
            if (values == null)
            {
                // A null array does not skip the update: it issues one call that matches name
                // against string.Empty.
                ret += DbLogic.SetProperty(DbHelper, CurrentTableName, name, string.Empty, targetField, targetValue);
            }
            else
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // One call per value: for values {3, 7, 9}, each matching one row, ret ends at
                    // 3. An empty array makes no calls and returns 0.
                    ret += DbLogic.SetProperty(DbHelper, CurrentTableName, name, values[i], targetField, targetValue);
                }
            }
            return ret;
        }

        /// <summary>
        /// 设置一个字段的值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="targetValue">目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(object[] ids, string targetField, object targetValue)
        {
            // Unlike the name/values overload above, the whole ids array goes to DbLogic in a
            // single call.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, PrimaryKey, ids, targetField, targetValue);
        }

        /// <summary>
        /// 设置一个字段的值
        /// </summary>
        /// <param name="targetField">目标字段</param>
        /// <param name="targetValue">目标字段值</param>
        /// <returns></returns>
        public virtual int SetProperty(string[] names, object[] values, string targetField, object targetValue)
        {
            // Parallel names and values arrays select the rows to update.
            return DbLogic.SetProperty(DbHelper, CurrentTableName, names, values, targetField, targetValue);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        public virtual bool Exists(object id)
        {
            // Checks for a row whose PrimaryKey equals id.
            return DbLogic.Exists(DbHelper, CurrentTableName, PrimaryKey, id);
        }
        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        public virtual bool Exists(object[] ids)
        {
            // The whole ids array is checked in one DbLogic call.
            return DbLogic.Exists(DbHelper, CurrentTableName, PrimaryKey, ids);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="name">字段名称</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public virtual bool Exists(string name, object value)
        {
            // Checks an arbitrary column instead of the key.
            return DbLogic.Exists(DbHelper, CurrentTableName, name, value);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="name">字段名称</param>
        /// <param name="value">值</param>
        /// <param name="id">编号(Id)</param>
        /// <returns></returns>
        public virtual bool Exists(string name, object value, object id)
        {
            string[] names = new String[] { name };
            object[] values = new object[] { value };
            // The single pair is wrapped into one-element arrays so the array overload of
            // DbLogic.Exists can also receive PrimaryKey and id.
            return DbLogic.Exists(DbHelper, CurrentTableName, names, values, PrimaryKey, id);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="name1">字段1名称</param>
        /// <param name="value1">字段1值</param>
        /// <param name="name2">字段2名称</param>
        /// <param name="value2">字段2值</param>
        /// <returns></returns>
        public virtual bool Exists(string name1, object value1, string name2, object value2)
        {
            // Two field/value pairs forwarded together.
            return DbLogic.Exists(DbHelper, CurrentTableName, name1, value1, name2, value2);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="name1">字段1名称</param>
        /// <param name="value1">字段1值</param>
        /// <param name="name2">字段2名称</param>
        /// <param name="value2">字段2值</param>
        /// <param name="id">编号(Id)</param>
        /// <returns></returns>
        public virtual bool Exists(string name1, object value1, string name2, object value2, object id)
        {
            // PrimaryKey and id are passed as an extra pair after the two conditions.
            return DbLogic.Exists(DbHelper, CurrentTableName, name1, value1, name2, value2, PrimaryKey, id);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="names">字段名称</param>
        /// <param name="values">值</param>
        /// <returns></returns>
        public virtual bool Exists(string[] names, object[] values)
        {
            // Parallel names and values arrays.
            return DbLogic.Exists(DbHelper, CurrentTableName, names, values);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="names">字段名称</param>
        /// <param name="values">值</param>
        /// <param name="id">编号(Id)</param>
        /// <returns></returns>
        public virtual bool Exists(string[] names, object[] values, object id)
        {
            // PrimaryKey and id are passed after the parallel condition arrays.
            return DbLogic.Exists(DbHelper, CurrentTableName, names, values, PrimaryKey, id);
        }

        #endregion

        #region 公共方法(DbHelper)

        /// <summary>
        /// 执行SQL命令，返回受影响的行数 
        /// <remarks>
        /// <note type="caution">
        /// 适用于增、删、改操作。
        /// </note>
        /// </remarks> 
        /// </summary>
        /// <param name="commandText">Sql语句</param> 
        /// <returns>受影响的行数</returns> 
        public int ExecNonQuery(string commandText)
        {
            // These pass-throughs all go through the DbHelper property, so calling one first
            // creates the helper from the factory when none was set.
            return DbHelper.ExecNonQuery(commandText);
        }

        /// <summary> 执行SQL命令，返回受影响的行数 
        /// <remarks>
        /// <note type="caution">
        /// 适用于增、删、改操作。
        /// </note>
        /// </remarks> 
        /// </summary>
        /// <param name="commandText">Sql语句</param> 
        /// <param name="dbParameters">参数标记</param> 
        /// <returns>受影响的行数</returns> 
        public int ExecNonQuery(string commandText, DbParameter[] dbParameters)
        {
            // Takes DbParameter[], whereas the query methods above take IDbDataParameter[].
            return DbHelper.ExecNonQuery(commandText, dbParameters);
        }


        /// <summary> 
        /// 执行SQL命令，返回第一行第一列的内容
        /// </summary>
        /// <remarks>
        /// <note type="caution">
        /// 常用于查询最大编号、符合条件的记录条数或者其他汇总数据。
        /// </note>
        /// </remarks> 
        /// <param name="commandText">Sql语句</param> 
        /// <returns>第一行第一列的内容</returns> 
        public object ExecScalar(string commandText)
        {
            // GetMaxId relies on this; the result may be null or DBNull, and callers handle both
            // as GetMaxId does.
            return DbHelper.ExecScalar(commandText);
        }

        /// <summary> 
        /// 执行SQL命令，返回第一行第一列的内容
        /// </summary>
        /// <remarks>
        /// <note type="caution">
        /// 常用于查询最大编号、符合条件的记录条数或者其他汇总数据。
        /// </note>
        /// </remarks> 
        /// <param name="commandText">Sql语句</param> 
        /// <param name="dbParameters">参数标记</param> 
        /// <returns>第一行第一列的内容</returns> 
        public object ExecScalar(string commandText, DbParameter[] dbParameters)
        {
            // The parameters must match the placeholders in commandText.
            return DbHelper.ExecScalar(commandText, dbParameters);
        }

        /// <summary> 
        /// 执行查询语句，返回DataTable对象
        /// </summary> 
        /// <param name="commandText">查询语句。</param>
        /// <returns>返回DataTable对象</returns> 
        public DataTable Fill(string commandText)
        {
            // Runs the text as it is and returns the filled table.
            return DbHelper.Fill(commandText);
        }

        /// <summary>
        /// 执行查询语句，返回DataTable对象
        /// </summary> 
        /// <param name="commandText">查询语句。</param>
        /// <param name="dbParameters">参数标记</param> 
        /// <returns>返回DataTable对象</returns> 
        public DataTable Fill(string commandText, DbParameter[] dbParameters)
        {
            // Same as Fill above, with the parameters bound to the command.
            return DbHelper.Fill(commandText, dbParameters);
        }

        #endregion

    }
}
