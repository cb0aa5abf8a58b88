using CommonLibrary;
using System;
using System.Collections;
using System.Data;

namespace Example
{
    /// <summary>
    /// A data class as the library's callers write them: each method runs one procedure of
    /// schema.sql through BaseClass's helpers.
    /// </summary>
    public class Person : BaseClass
    {
        /// <summary>
        /// Gives the new row's id, read back from the procedure's Id output parameter.
        /// </summary>
        public static string Add(string name)
        {
            // Values are bound by position, so the output parameter takes a place in the list too.
            ArrayList arrayList = new ArrayList { name, 0 };
            return (string)InsertWithReturn("Id", "Person_Insert", arrayList);
        }

        public static DataTable GetPage(int pageIndex, int pageSize, out int totalRecords)
        {
            ArrayList arrayList = new ArrayList { pageIndex, pageSize, 0 };
            return GetDataTableWithOut("Person_GetPage", arrayList, out totalRecords);
        }

        public static string Count()
        {
            return ExecuteScalar("Person_Count");
        }
    }

    /// <summary>
    /// Adds each name given on the command line, then prints the newest page of rows, the total
    /// and the count.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (string name in args)
            {
                Console.WriteLine("Added " + name + " with id " + Person.Add(name));
            }

            int totalRecords;
            DataTable page = Person.GetPage(1, 20, out totalRecords);
            foreach (DataRow row in page.Rows)
            {
                Console.WriteLine(row["Id"] + "\t" + row["Name"]);
            }
            Console.WriteLine("Total: " + totalRecords);
            Console.WriteLine("Count: " + Person.Count());
        }
    }
}
