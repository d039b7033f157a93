/*
 * Checks BaseBLL against SQLite through the Item and Note entities. Most tests start from Seeded,
 * a fresh in-memory database with five rows, which lives only as long as its DbOperator keeps one
 * connection open. The expected values are traced by hand from the seed data, so any change to
 * NewItem or Seeded changes nearly every assertion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using TELNERA.Business;
using TELNERA.Configuration;
using TELNERA.Sql;
using Xunit;

namespace TELNERA.Tests
{
    /// <summary>
    /// Gives the table name explicitly; Note leaves it out to test the fallback to the class name.
    /// </summary>
    [Table("Item")]
    public class Item
    {
        [Key]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Kind { get; set; }
        public int Qty { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Nullable so that a NULL Parent round-trips; NewItem leaves it null.
        /// </summary>
        public int? Parent { get; set; }
    }

    public class ItemBLL : BaseBLL<Item>
    {
        /// <summary>
        /// Opens the database named by BaseSystemInfo, as OpensConfiguredDatabaseOrHandedInOperator
        /// shows.
        /// </summary>
        public ItemBLL()
        {
        }

        public ItemBLL(DbOperator dbHelper)
            : base(dbHelper)
        {
        }

        /// <summary>
        /// Public wrappers hiding the base Add and Update so the tests can call them.
        /// </summary>
        public new int Add(object entity)
        {
            return base.Add(entity);
        }

        public new int Update(object entity)
        {
            return base.Update(entity);
        }
    }

    /// <summary>
    /// 没有 [Table] 的实体，映射到表 Note
    /// </summary>
    public class Note
    {
        /// <summary>
        /// No [Key], so EntityInfo takes this property as the key because of its name.
        /// </summary>
        public int Id { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Stored as INTEGER; BinderUtils turns it back into the enum with Enum.ToObject.
        /// </summary>
        public DayOfWeek Day { get; set; }
    }

    public class NoteBLL : BaseBLL<Note>
    {
        public NoteBLL(DbOperator dbHelper)
            : base(dbHelper)
        {
        }

        public new int Add(object entity)
        {
            return base.Add(entity);
        }

        public new int Update(object entity)
        {
            return base.Update(entity);
        }
    }

    public class BaseBLLTests
    {
        private const string CreateItem = "CREATE TABLE Item (Id INTEGER PRIMARY KEY, Name TEXT, Kind TEXT, Qty INTEGER, Created DATETIME, Parent INTEGER)";

        /// <summary>
        /// Runs once before any DbOperator is built, because DbProviderFactories.GetFactory needs
        /// the name to be registered.
        /// </summary>
        static BaseBLLTests()
        {
            DbProviderFactories.RegisterFactory("System.Data.SQLite", SQLiteFactory.Instance);
        }

        /// <summary>
        /// With ":memory:" each operator gets its own empty database.
        /// </summary>
        private static DbOperator Open(string dataSource)
        {
            ConnectionInfo connectionInfo = new ConnectionInfo();
            connectionInfo.ProviderName = "System.Data.SQLite";
            connectionInfo.ConnectionString = "Data Source=" + dataSource;
            return new DbOperator(connectionInfo);
        }

        private static Item NewItem(int id, string name, string kind, int qty)
        {
            Item item = new Item();
            item.Id = id;
            item.Name = name;
            item.Kind = kind;
            item.Qty = qty;
            // The day of the month is the id, so ids above 31 would throw.
            item.Created = new DateTime(2026, 1, id, 8, 30, 15);
            return item;
        }

        /// <summary>
        /// 内存库的 Item 表：1 a x 10, 2 b y 20, 3 c x 30, 4 d y 40, 5 e x 50
        /// </summary>
        private static ItemBLL Seeded()
        {
            ItemBLL bll = new ItemBLL(Open(":memory:"));
            bll.ExecNonQuery(CreateItem);
            for (int i = 1; i <= 5; i++)
            {
                // For example, i = 1 gives name "a", kind "x", Qty 10, and i = 2 gives "b", "y",
                // 20, so kind x is ids 1, 3 and 5.
                bll.Add(NewItem(i, ((char)('a' + i - 1)).ToString(), i % 2 == 1 ? "x" : "y", i * 10));
            }
            return bll;
        }

        private static int[] Ids(List<Item> items)
        {
            return items.Select(item => item.Id).ToArray();
        }

        private static int[] Ids(DataTable dt)
        {
            // Convert.ToInt32 because SQLite returns integer columns in a DataTable as long.
            return dt.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row["Id"])).ToArray();
        }

        [Fact]
        public void OpensConfiguredDatabaseOrHandedInOperator()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // Static settings shared by every ItemBLL built without an operator, so they stay set
            // for other tests.
            BaseSystemInfo.BusinessDbProviderName = "System.Data.SQLite";
            BaseSystemInfo.BusinessDbConnectionString = "Data Source=" + file;
            ItemBLL configured = new ItemBLL();
            configured.ExecNonQuery(CreateItem);
            configured.Add(NewItem(7, "file", "x", 1));

            // A second operator on the same file sees the row the first one wrote.
            ItemBLL handedIn = new ItemBLL(Open(file));
            Assert.Equal("file", handedIn.GetProperty(7, "Name"));
            // After switching to a new in-memory database the row with id 7 is gone.
            handedIn.SetParameter(Open(":memory:"));
            handedIn.ExecNonQuery(CreateItem);
            Assert.False(handedIn.Exists(7));
            File.Delete(file);

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            ItemBLL later = new ItemBLL(Open(Path.Combine(folder, "later.db")));
            // The folder does not exist yet, so opening fails; once it exists the same operator
            // succeeds, because the connection stayed Closed and is opened again.
            Assert.ThrowsAny<Exception>(() => later.ExecNonQuery(CreateItem));
            Directory.CreateDirectory(folder);
            later.ExecNonQuery(CreateItem);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AddWritesEveryColumn()
        {
            ItemBLL bll = Seeded();
            Item item = NewItem(6, "f", "z", 60);
            item.Parent = 3;
            Assert.Equal(1, bll.Add(item));
            Assert.Equal(1, bll.Add(NewItem(7, "g", "z", 70)));

            DataTable dt = bll.Fill("SELECT Name, Kind, Qty, Created, Parent FROM Item WHERE Id >= 6 ORDER BY Id");
            // Through Fill, Qty and Parent come back as long (60L and 3L), unlike the int
            // properties of Item.
            Assert.Equal(new object[] { "f", "z", 60L, new DateTime(2026, 1, 6, 8, 30, 15), 3L }, dt.Rows[0].ItemArray);
            // The Parent of item 7 was never set, so null was written as DBNull.
            Assert.Equal(DBNull.Value, dt.Rows[1]["Parent"]);
        }

        [Fact]
        public void UpdateChangesOnlyThatRow()
        {
            ItemBLL bll = Seeded();
            Item item = (Item)bll.Get(2);
            item.Name = "B";
            item.Kind = "z";
            item.Qty = 21;
            item.Created = new DateTime(2025, 12, 31, 23, 59, 59);
            item.Parent = 5;
            Assert.Equal(1, bll.Update(item));

            Item read = (Item)bll.Get(2);
            // Read back through Get, the values are converted to the property types, so Qty is int
            // and Parent is int?.
            Assert.Equal(new object[] { 2, "B", "z", 21, new DateTime(2025, 12, 31, 23, 59, 59), (int?)5 }, new object[] { read.Id, read.Name, read.Kind, read.Qty, read.Created, read.Parent });
            Assert.Equal("c", ((Item)bll.Get(3)).Name);
            Assert.Null(((Item)bll.Get(3)).Parent);
        }

        [Fact]
        public void GetsByKeyTextOrFilter()
        {
            ItemBLL bll = Seeded();
            Assert.Equal("b", ((Item)bll.Get(2)).Name);
            Assert.Equal(new DateTime(2026, 1, 2, 8, 30, 15), ((Item)bll.Get(2)).Created);
            Assert.Equal(3, ((Item)bll.Get("Name='c'")).Id);
            IDbDataParameter[] parameters = new IDbDataParameter[] { bll.DbHelper.MakeParameter("@k", "x"), bll.DbHelper.MakeParameter("@q", 30) };
            Assert.Equal(5, ((Item)bll.Get("Kind = @k AND Qty > @q", parameters)).Id);
            // The test expects null for an empty filter with no parameters, as it does for a key
            // with no row.
            Assert.Null(bll.Get(string.Empty, null));
            Assert.Null(bll.Get(9));
        }

        [Fact]
        public void ListsAllByFieldOrByFilter()
        {
            ItemBLL bll = Seeded();
            Assert.Equal(new int[] { 1, 2, 3, 4, 5 }, Ids(bll.GetList()));
            Assert.Equal(new int[] { 2, 4 }, Ids(bll.GetList("Kind", "y")));
            // An array value gives an IN list, here ids 2 and 4.
            Assert.Equal(new int[] { 2, 4 }, Ids(bll.GetList("Id", new int[] { 2, 4 })));
            IDbDataParameter[] parameters = new IDbDataParameter[] { bll.DbHelper.MakeParameter("@k", "x") };
            // Kind x gives Qty 10, 30 and 50; in descending order, the top 2 are ids 5 and 3.
            Assert.Equal(new int[] { 5, 3 }, Ids(bll.GetList("Kind = @k", parameters, "Qty DESC", 2)));

            bll.SelectFields = "Id, Name";
            Item first = bll.GetList()[0];
            Assert.Equal("a", first.Name);
            // Qty is not in SelectFields, so it keeps its default of 0.
            Assert.Equal(0, first.Qty);
        }

        [Fact]
        public void PagesWithRecordCountInBothDirections()
        {
            ItemBLL bll = Seeded();
            int recordCount;
            // The first argument is the page size and the second the page index, as the DESC case
            // shows: size 2, page 3 covers rows 5 and 6, and only id 1 fills row 5.
            Assert.Equal(new int[] { 3, 4 }, Ids(bll.GetList(2, 2, out recordCount, string.Empty, "Qty ASC", null)));
            Assert.Equal(5, recordCount);
            Assert.Equal(new int[] { 1 }, Ids(bll.GetList(2, 3, out recordCount, string.Empty, "Qty DESC", null)));

            IDbDataParameter[] parameters = new IDbDataParameter[] { bll.DbHelper.MakeParameter("@k", "x") };
            // Kind x gives ids 1, 3 and 5; page 2 of size 2 holds only the third, id 5, while the
            // count is 3.
            Assert.Equal(new int[] { 5 }, Ids(bll.GetList(2, 2, out recordCount, "Kind = @k", string.Empty, parameters)));
            Assert.Equal(3, recordCount);

            // The test expects a size and index of 0 to return every matching row.
            Assert.Equal(new int[] { 4, 2 }, Ids(bll.GetList(0, 0, out recordCount, "Kind = 'y'", "Id DESC", null)));
            Assert.Equal(2, recordCount);

            // Size 10, page 1 gives row numbers 1 to 10; DISTINCT leaves two kinds, and the
            // descending sort puts "y" first.
            DataTable kinds = bll.Fill(SQLPageList.GetPageListSql("Item", "Kind", 10, 1, 2, "Kind", 1, string.Empty, "Id", true, "System.Data.SQLite"));
            Assert.Equal(new object[] { "y", "x" }, kinds.Rows.Cast<DataRow>().Select(row => row["Kind"]).ToArray());
        }

        [Fact]
        public void CountsWithPlainWhereOrAndFilter()
        {
            ItemBLL bll = Seeded();
            Assert.Equal(5, bll.GetRecordCount(string.Empty, null));
            Assert.Equal(3, bll.GetRecordCount("Kind = 'x'", null));
            // The test expects the same count whether the filter starts with WHERE, with AND or
            // with neither.
            Assert.Equal(3, bll.GetRecordCount(" WHERE Kind = 'x'", null));
            Assert.Equal(2, bll.GetRecordCount("AND Kind = 'y'", null));
        }

        [Fact]
        public void ReadsDataTables()
        {
            ItemBLL bll = Seeded();
            Assert.Equal(5, bll.GetDT().Rows.Count);
            Assert.Equal(new int[] { 5, 4, 3, 2, 1 }, Ids(bll.GetDT("Qty DESC")));
            Assert.Equal(new int[] { 2, 4 }, Ids(bll.GetDT(new string[] { "2", "4" })));
            Assert.Equal(new int[] { 2, 4 }, Ids(bll.GetDT("Kind", "y")));
            // Kind x and Qty 30 match only id 3.
            Assert.Equal(new int[] { 3 }, Ids(bll.GetDT("Kind", "x", "Qty", 30, "Id")));
            Assert.Equal(new int[] { 3, 2, 1 }, Ids(bll.GetDT("Name", new object[] { "a", "b", "c" }, "Id DESC")));
            // Kind x by Id DESC is 5, 3, 1; the limit of 2 keeps 5 and 3.
            Assert.Equal(new int[] { 5, 3 }, Ids(bll.GetDT(new string[] { "Kind" }, new object[] { "x" }, "Id DESC", 2)));
        }

        [Fact]
        public void ReadsFieldValues()
        {
            ItemBLL bll = Seeded();
            Assert.Equal(new string[] { "1", "2", "3", "4", "5" }, bll.GetIds());
            Assert.Equal(new string[] { "a", "b" }, bll.GetIds("Name", 2));
            // Kind y gives ids 2 and 4, whose names are b and d.
            Assert.Equal(new string[] { "b", "d" }, bll.GetIds("Kind", "y", "Name"));
            Assert.Equal(new string[] { "2", "3" }, bll.GetIds("Name", new object[] { "b", "c" }));
            Assert.Equal("c", bll.GetProperty(3, "Name"));
            Assert.Equal("c", bll.GetProperty("Kind", "x", "Qty", 30, "Name"));
            // No row has Name "zz", so the result is null rather than an empty string.
            Assert.Null(bll.GetProperty("Name", "zz", "Qty"));
            Assert.Equal("4", bll.GetId("Name", "d"));
        }

        [Fact]
        public void SetsFieldValues()
        {
            ItemBLL bll = Seeded();
            Assert.Equal(1, bll.SetProperty(2, "Name", "B"));
            Assert.Equal("B", bll.GetProperty(2, "Name"));
            Assert.Equal(3, bll.SetProperty("Kind", "x", "Qty", 7));
            // The three rows set to 7 in the step before are the ones now moved to 8, so ids 2 and
            // 4 keep 20 and 40.
            Assert.Equal(3, bll.SetProperty("Qty", 7, "Qty", 8));
            Assert.Equal(new string[] { "8", "20", "8", "40", "8" }, bll.GetIds("Qty"));

            Assert.Equal(2, bll.SetProperty(new object[] { 1, 2 }, new string[] { "Name", "Kind" }, new object[] { "n", "z" }));
            Assert.Equal(new string[] { "1", "2" }, bll.GetIds("Kind", "z"));
            Assert.Equal(2, bll.SetProperty("Name", new string[] { "d", "e" }, new string[] { "Kind" }, new object[] { "w" }));
            Assert.Equal(new string[] { "4", "5" }, bll.GetIds("Kind", "w"));
            // With no condition, every row is updated.
            Assert.Equal(5, bll.SetProperty("Parent", 9));
        }

        [Fact]
        public void ChecksExistence()
        {
            ItemBLL bll = Seeded();
            Assert.True(bll.Exists(3));
            Assert.False(bll.Exists(9));
            // True when any of the keys exists: 8 does not, 2 does.
            Assert.True(bll.Exists(new object[] { 8, 2 }));
            Assert.False(bll.Exists(new object[] { 8, 9 }));
            Assert.False(bll.Exists("Kind", "x", "Qty", 20));
            // The results fit the last argument being a key left out of the check: Name c is only
            // id 3, while Kind x still matches ids 1 and 5.
            Assert.False(bll.Exists("Name", "c", 3));
            Assert.True(bll.Exists("Kind", "x", 3));
            Assert.False(bll.Exists("Kind", "x", "Qty", 30, 3));
        }

        [Fact]
        public void DeletesByKeyFieldOrLists()
        {
            ItemBLL bll = Seeded();
            Assert.Equal(1, bll.Delete(1));
            Assert.Equal(1, bll.Delete("Kind", "y", "Qty", 20));
            // Key 9 has no row, so only one row is deleted.
            Assert.Equal(1, bll.BatchDelete(new object[] { 3, 9 }));
            Assert.Equal(1, bll.BatchDelete(new string[] { "Kind", "Name" }, new object[] { "x", "e" }));
            // Ids 1, 2, 3 and 5 are gone by now, leaving only id 4.
            Assert.Equal(new string[] { "4" }, bll.GetIds());
            Assert.Equal(1, bll.BatchDelete("Name", new object[] { "d" }));
            Assert.Equal(0, bll.GetRecordCount(string.Empty, null));
        }

        [Fact]
        public void NextKeyIsOneOnEmptyTableElseMaxPlusOne()
        {
            ItemBLL bll = new ItemBLL(Open(":memory:"));
            bll.ExecNonQuery(CreateItem);
            Assert.Equal(1, bll.GetMaxId());
            bll.Add(NewItem(4, "d", "y", 40));
            // After adding id 4 to an empty table, the next key is 4 + 1.
            Assert.Equal(5, bll.GetMaxId());
        }

        [Fact]
        public void RunsRawSqlWithAndWithoutParameters()
        {
            ItemBLL bll = Seeded();
            DbParameter[] parameters = new DbParameter[] { new SQLiteParameter("@k", "x") };
            // The same parameter array is used in three calls, which works because Execute clears
            // each command's parameters afterwards.
            Assert.Equal(3, bll.ExecNonQuery("UPDATE Item SET Qty = 0 WHERE Kind = @k", parameters));
            // The three x rows now have Qty 0, so the sum is 20 + 40 from the y rows, as a long.
            Assert.Equal(60L, bll.ExecScalar("SELECT SUM(Qty) FROM Item"));
            Assert.Equal(0L, bll.ExecScalar("SELECT SUM(Qty) FROM Item WHERE Kind = @k", parameters));
            Assert.Equal(2, bll.Fill("SELECT * FROM Item WHERE Qty > 0").Rows.Count);
            Assert.Equal(3, bll.Fill("SELECT * FROM Item WHERE Kind = @k", parameters).Rows.Count);
            Assert.Equal(2, bll.ExecNonQuery("DELETE FROM Item WHERE Qty > 0"));
        }

        [Fact]
        public void MapsClassNameOrCurrentTableName()
        {
            DbOperator dbHelper = Open(":memory:");
            NoteBLL notes = new NoteBLL(dbHelper);
            notes.ExecNonQuery("CREATE TABLE Note (Id INTEGER PRIMARY KEY, Text TEXT, Day INTEGER)");
            Note note = new Note();
            note.Id = 1;
            note.Text = "hello";
            note.Day = DayOfWeek.Friday;
            notes.Add(note);
            Assert.Equal("hello", ((Note)notes.Get(1)).Text);
            Assert.Equal(DayOfWeek.Friday, ((Note)notes.Get(1)).Day);
            // The same object is added again under Id 2, so Update on it must change only row 2
            // and leave "hello" in row 1.
            note.Id = 2;
            notes.Add(note);
            note.Text = "bye";
            Assert.Equal(1, notes.Update(note));
            Assert.Equal("hello", ((Note)notes.Get(1)).Text);

            ItemBLL bll = Seeded();
            bll.ExecNonQuery(CreateItem.Replace("Item", "Archive"));
            // Switches the table to Archive; Item keeps its five rows, as the last assertion
            // shows.
            bll.CurrentTableName = "Archive";
            bll.Add(NewItem(9, "old", "x", 1));
            Assert.Equal(new int[] { 9 }, Ids(bll.GetList()));
            Assert.Equal("old", ((Item)bll.Get(9)).Name);
            Assert.Equal(5L, bll.ExecScalar("SELECT COUNT(*) FROM Item"));
        }
    }
}
