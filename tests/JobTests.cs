/*
 * Exercises the helpers that data classes inherit from BaseClass, along with SQLUtility's methods
 * that take a command type by name and Common.GetParameters, against procedures such as
 * Person_Insert, Person_GetPage and Echo. Each test adds rows through Add and then checks the
 * results by column name, by row order and by the type the helper hands back: strings from
 * ExecuteScalar and raw values from GetSingleValue. Within a test, later calls also show whether
 * earlier calls released their connections.
 */
using CommonLibrary;
using DataBaseUtility;
using System;
using System.Collections;
using System.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the jobs of ../shared/jobs.md on the MariaDB that stubs/mariadb loads with
    /// example/schema.sql and tests/schema.sql. The class derives from BaseClass as a data class
    /// does, and every test starts from an empty Person table.
    /// </summary>
    public class JobTests : BaseClass
    {
        #region Setup

        public JobTests()
        {
            // The example's connection string with a pool of one connection, so a call that leaves
            // its connection open makes the next call time out.
            DBUtility._Connection = "Server=localhost;Database=backend;User ID=backend;Password=backend;Maximum Pool Size=1;Connection Timeout=5";
            // Delete also takes plain SQL text, as Delete_RunsTextAsSql shows. Clearing the table
            // here keeps row counts and row positions predictable.
            Delete("DELETE FROM Person");
        }

        private static string Add(string name)
        {
            // The 0 fills the slot of the Id output parameter, because values bind by position.
            // The new id comes back cast to string.
            return (string)InsertWithReturn("Id", "Person_Insert", new ArrayList { name, 0 });
        }

        #endregion Setup

        #region Read

        [Fact]
        public void GetDataTable_BindsOneValueOrAListByPosition()
        {
            Guid guid = Guid.NewGuid();
            Add("Ann");

            Assert.Equal(1, GetDataTable("Person_GetAll").Rows.Count);
            // Echo returns its argument as a string, so a string, an int, a long and a Guid each
            // bind as a single value.
            Assert.Equal("abc", GetDataTable("Echo", "abc").Rows[0]["Value"]);
            Assert.Equal("5", GetDataTable("Echo", 5).Rows[0]["Value"]);
            Assert.Equal("6", GetDataTable("Echo", 6L).Rows[0]["Value"]);
            Assert.Equal(guid.ToString(), GetDataTable("Echo", guid).Rows[0]["Value"]);
            // An ArrayList is unpacked into positional values, so "x" is bound on its own rather
            // than the list being bound as one value.
            Assert.Equal("x", GetDataTable("Echo", new ArrayList { "x" }).Rows[0]["Value"]);
        }

        [Fact]
        public void GetDataSet_HoldsOneTablePerResultSet()
        {
            DataSet dataSet = GetDataSet("TwoResults");

            Assert.Equal(2, dataSet.Tables.Count);
            // The second result set lands in table index 1, whose Second column holds 2.
            Assert.Equal(2, dataSet.Tables[1].Rows[0]["Second"]);
            Assert.Equal("abc", GetDataSet("Echo", "abc").Tables[0].Rows[0]["Value"]);
        }

        [Fact]
        public void GetDataTableWithOut_GivesThePageAndTotalCount()
        {
            Add("Ann");
            Add("Bob");
            Add("Cid");
            int totalRecords;

            // The values are page index 1, page size 2, and a 0 slot for the total output. Rows
            // come newest first, so page 1 holds Cid and Bob.
            DataTable page = GetDataTableWithOut("Person_GetPage", new ArrayList { 1, 2, 0 }, out totalRecords);
            Assert.Equal(3, totalRecords);
            Assert.Equal(new[] { "Cid", "Bob" }, new[] { page.Rows[0]["Name"], page.Rows[1]["Name"] });

            // Page 2 with size 2 holds only the remaining row, Ann, while the total is still 3.
            DataSet lastPage = GetDataSetWithOut("Person_GetPage", new ArrayList { 2, 2, 0 }, out totalRecords);
            Assert.Equal(3, totalRecords);
            Assert.Equal("Ann", lastPage.Tables[0].Rows[0]["Name"]);
        }

        [Fact]
        public void GetDataTableWithOut_ThrowsWithoutTotalCount()
        {
            int totalRecords;

            // Echo has no total output parameter, so the helper throws. ThrowsAny also accepts
            // subclasses of ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => GetDataTableWithOut("Echo", new ArrayList { "x" }, out totalRecords));
        }

        [Fact]
        public void GetDataReader_FreesTheConnectionWhenClosed()
        {
            Add("Ann");

            using (IDataReader reader = SQLUtility.Current.GetDataReader("Echo", "abc"))
            {
                Assert.True(reader.Read());
                Assert.Equal("abc", reader["Value"]);
            }
            // The name "TableDirect" reads every row of the table named Person.
            using (IDataReader reader = SQLUtility.Current.GetDataReaderForQueryCommandType("Person", "TableDirect"))
            {
                Assert.True(reader.Read());
                Assert.Equal("Ann", reader["Name"]);
            }
            // Loading a table reads only the first result set, so the reader must still be closed.
            Assert.Equal(1, GetDataTableFromQuery("TwoResults", "StoredProcedure").Rows[0]["First"]);
            // The pool holds one connection, so this runs only if closing the readers freed it.
            Assert.Equal("1", ExecuteScalar("Person_Count"));
        }

        #endregion Read

        #region Write

        [Fact]
        public void WritesThroughProcedures_GiveRowsAffected()
        {
            string id = Add("Ann");
            Add("Bob");

            // Insert returns the number of rows affected, not the new id.
            Assert.Equal(1, Insert("Person_Insert", new ArrayList { "Cid", 0 }));
            // Person_Rename takes the id first and the new name second.
            Assert.Equal(1, Update("Person_Rename", new ArrayList { int.Parse(id), "Anna" }));
            Assert.Equal(1, Delete("Person_Delete", int.Parse(id)));
            // After Ann is deleted, Person_Upper affects Bob and Cid. Insert and Update both just
            // run the procedure and report rows affected.
            Assert.Equal(2, Insert("Person_Upper"));
            Assert.Equal(2, Update("Person_Upper"));
            // Rows[1] is Cid, now upper-cased.
            Assert.Equal("CID", GetDataTable("Person_GetAll").Rows[1]["Name"]);
        }

        [Fact]
        public void InsertWithReturn_GivesTheOutputParameter()
        {
            string id = Add("Ann");
            int totalRecords;

            DataTable page = GetDataTableWithOut("Person_GetPage", new ArrayList { 1, 10, 0 }, out totalRecords);
            // The only row's Id matches the string that InsertWithReturn returned.
            Assert.Equal(page.Rows[0]["Id"].ToString(), id);
        }

        [Fact]
        public void Delete_RunsTextAsSql()
        {
            Add("Ann");
            Add("Bob");

            Assert.Equal(2, Delete("DELETE FROM Person"));
            Assert.Equal("0", ExecuteScalar("Person_Count"));
        }

        #endregion Write

        #region Scalar

        [Fact]
        public void Scalars_GiveTheFirstValue()
        {
            Add("Ann");
            Add("Bob");

            Assert.Equal("2", ExecuteScalar("Person_Count"));
            // GetSingleValue keeps the raw value, here the long that COUNT returns, while
            // ExecuteScalar gives its text.
            Assert.Equal(2L, GetSingleValue("Person_Count"));
            Assert.Equal("abc", ExecuteScalar("Echo", "abc"));
        }

        [Fact]
        public void ExecuteScalar_GivesEmptyForNull_GetSingleValueTheRawValue()
        {
            // With no rows the scalar is null; a NULL value gives DBNull.
            Assert.Equal("", ExecuteScalar("Person_GetAll"));
            Assert.Equal("", ExecuteScalar("Echo", (string)null));
            Assert.Null(GetSingleValue("Person_GetAll"));
            Assert.Equal(DBNull.Value, GetSingleValue("Echo", (string)null));
        }

        #endregion Scalar

        #region Command type

        [Theory]
        [InlineData("SELECT Id, Name FROM Person ORDER BY Id", "Text")]
        [InlineData("Person_GetAll", "StoredProcedure")]
        [InlineData("Person", "TableDirect")]
        public void CommandTypeNames_RunTheQueryAsThatType(string query, string commandType)
        {
            string id = Add("Ann");
            Add("Bob");
            SQLUtility database = SQLUtility.Current;

            // Each type reads rows in insertion order, so Bob sits at index 1.
            Assert.Equal("Bob", GetDataTableFromQuery(query, commandType).Rows[1]["Name"]);
            Assert.Equal("Bob", database.GetDataTableForQueryCommandType(query, commandType).Rows[1]["Name"]);
            Assert.Equal("Bob", database.GetDataSetForQueryCommandType(query, commandType).Tables[0].Rows[1]["Name"]);
            // The scalar is the first column of the first row, which is Ann's id.
            Assert.Equal(id, database.ExecuteScalarForQueryCommandType(query, commandType));
            Assert.Equal(id, database.GetSingleValueForQueryCommandType(query, commandType).ToString());
        }

        [Fact]
        public void UnknownCommandTypeName_GivesWhatEachMethodSays()
        {
            Add("Ann");
            SQLUtility database = SQLUtility.Current;

            // With an unknown type name the methods fall back differently: an empty table, null,
            // or 0 rows affected.
            Assert.Equal(0, database.GetDataTableForQueryCommandType("Person", "Table").Rows.Count);
            Assert.Null(database.GetDataSetForQueryCommandType("Person", "Table"));
            Assert.Null(database.GetDataReaderForQueryCommandType("Person", "Table"));
            Assert.Null(database.GetSingleValueForQueryCommandType("Person", "Table"));
            Assert.Null(database.ExecuteScalarForQueryCommandType("Person", "Table"));
            Assert.Equal(0, database.UpdateForQueryCommandType("DELETE FROM Person", "Table"));
            // GetDataTableFromQuery throws instead of falling back.
            Assert.Throws<ArgumentNullException>(() => GetDataTableFromQuery("Person", "Table"));
            // A count of 1 shows that the DELETE given with the unknown type never ran.
            Assert.Equal("1", ExecuteScalar("Person_Count"));
        }

        #endregion Command type

        [Fact]
        public void GetParameters_KeepsTheListOrder()
        {
            // The list order is kept, null stays null rather than becoming DBNull, and each value
            // keeps its type.
            Assert.Equal(new object[] { "a", 1, null, 2L }, Common.GetParameters(new ArrayList { "a", 1, null, 2L }));
        }
    }
}
