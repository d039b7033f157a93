/*
 * Checks against MariaDB or MySQL that Add fills in the key the database generates for an entity
 * marked [DatabaseGenerated(Identity)]. The test runs only when the TELNERA_MYSQL environment
 * variable holds a connection string; otherwise xUnit skips it. It recreates the table so the
 * generated ids start again at 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using MySqlConnector;
using TELNERA.Business;
using TELNERA.Sql;
using Xunit;

namespace TELNERA.Tests
{
    /// <summary>
    /// 需要 MariaDB（或 MySQL）的测试：连接字符串取自环境变量 TELNERA_MYSQL，未设置时跳过（.ci/run 会设置）
    /// </summary>
    public sealed class MySqlFactAttribute : FactAttribute
    {
        public MySqlFactAttribute()
        {
            // Setting Skip makes xUnit report the test as skipped instead of running it.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TELNERA_MYSQL")))
                Skip = "TELNERA_MYSQL is not set";
        }
    }

    [Table("Gen")]
    public class Gen
    {
        /// <summary>
        /// Sets AutoIdentitiy on this column in EntityInfo.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class GenBLL : BaseBLL<Gen>
    {
        public GenBLL(DbOperator dbHelper)
            : base(dbHelper)
        {
        }

        public new int Add(object entity)
        {
            return base.Add(entity);
        }
    }

    public class DatabaseGeneratedKeyTests
    {
        [MySqlFact]
        public void AddSetsTheKeyTheDatabaseGenerated()
        {
            // Must come before the DbOperator constructor looks up the factory by this name.
            DbProviderFactories.RegisterFactory("MySqlConnector", MySqlConnectorFactory.Instance);
            ConnectionInfo connectionInfo = new ConnectionInfo();
            connectionInfo.ProviderName = "MySqlConnector";
            connectionInfo.ConnectionString = Environment.GetEnvironmentVariable("TELNERA_MYSQL");
            GenBLL bll = new GenBLL(new DbOperator(connectionInfo));
            // Dropping the table resets AUTO_INCREMENT, so the three inserts get ids 1, 2 and 3.
            bll.ExecNonQuery("DROP TABLE IF EXISTS Gen");
            bll.ExecNonQuery("CREATE TABLE Gen (Id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(20))");

            List<Gen> added = new List<Gen>();
            foreach (string name in new string[] { "a", "b", "c" })
            {
                Gen gen = new Gen();
                gen.Name = name;
                Assert.Equal(1, bll.Add(gen));
                added.Add(gen);
            }
            // The ids were never set by the test, so they must come from Add.
            Assert.Equal(new int[] { 1, 2, 3 }, added.ConvertAll(gen => gen.Id));
            Assert.Equal("b", ((Gen)bll.Get(2)).Name);
            // The test expects no entity for this string.
            Assert.Null(bll.Get("b\\"));

            int recordCount;
            // Size 1, page 2 in the order 3, 2, 1 is id 2, named "b".
            Assert.Equal("b", bll.GetList(1, 2, out recordCount, string.Empty, "Id DESC", null)[0].Name);
            Assert.Equal(3, recordCount);
        }
    }
}
