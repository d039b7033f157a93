/*
 * Runs a small end-to-end demo against a fresh SQLite file. It registers the provider and points
 * the business connection settings at the file. It then creates the Book table through BookBLL,
 * adds five books, updates one, reads one sorted page and deletes one row, printing each result.
 * The provider name set here is the exact string that DbLogic.Select compares against to choose
 * LIMIT over TOP.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using TELNERA.Business;
using TELNERA.Configuration;

namespace Demo
{
    /// <summary>
    /// 示例实体：表 Book
    /// </summary>
    [Table("Book")]
    public class Book
    {
        [Key]
        public int Id { get; set; }
        public string Title { get; set; }
        public int Year { get; set; }
    }

    /// <summary>
    /// 示例业务类，公开受保护的 Add、Update
    /// </summary>
    public class BookBLL : BaseBLL<Book>
    {
        /// <summary>
        /// The new modifier hides the base member so the demo can call it on a BookBLL; both Add
        /// and Update only forward to the base class.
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

    public class Program
    {
        public static void Main()
        {
            //注册 ADO.NET 提供程序，并指向临时目录下的业务数据库
            DbProviderFactories.RegisterFactory("System.Data.SQLite", SQLiteFactory.Instance);
            string file = Path.Combine(Path.GetTempPath(), "telnera-demo.db");
            // File.Delete does not throw when the file is absent, so each run starts from an empty
            // database and the CREATE TABLE below does not meet an existing table.
            File.Delete(file);
            BaseSystemInfo.BusinessDbProviderName = "System.Data.SQLite";
            BaseSystemInfo.BusinessDbConnectionString = "Data Source=" + file;

            BookBLL bll = new BookBLL();
            bll.ExecNonQuery("CREATE TABLE Book (Id INTEGER PRIMARY KEY, Title TEXT, Year INTEGER)");

            string[] titles = new string[] { "Dune", "Emma", "Ulysses", "Walden", "Beloved" };
            for (int i = 0; i < titles.Length; i++)
            {
                Book book = new Book();
                // GetMaxId is called before each Add, so each call sees the rows added by earlier
                // passes of the loop.
                book.Id = bll.GetMaxId();
                book.Title = titles[i];
                // Years run from 1900 for Dune to 1904 for Beloved.
                book.Year = 1900 + i;
                bll.Add(book);
                Console.WriteLine("Added:   " + book.Id + " " + book.Title + " " + book.Year);
            }

            Book emma = (Book)bll.Get(2);
            emma.Year = 1815;
            bll.Update(emma);
            // Reads the row back so the printed year is the stored one, not the edited in-memory
            // object.
            emma = (Book)bll.Get(2);
            Console.WriteLine("Updated: " + emma.Id + " " + emma.Title + " " + emma.Year);

            int recordCount;
            // Sorted by title, the five rows run Beloved, Dune, Emma, Ulysses, Walden; recordCount
            // comes back through the out parameter.
            List<Book> page = bll.GetList(2, 2, out recordCount, string.Empty, "Title ASC", null);
            Console.WriteLine("Page 2 of size 2 by title, " + recordCount + " records:");
            foreach (Book book in page)
            {
                Console.WriteLine("         " + book.Id + " " + book.Title + " " + book.Year);
            }

            bll.Delete(3);
            Console.WriteLine("Deleted: 3; left " + bll.GetRecordCount(string.Empty, null) + " records");
        }
    }
}
