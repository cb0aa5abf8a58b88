/*
 * Gives derived classes static shortcuts to SQL Server commands, mostly stored procedures. Each
 * data method reads DataBaseUtility.SQLUtility.Current, which builds a new SQLUtility and
 * SqlDatabase per call, forwards the name and arguments, and returns the result unchanged.
 * Single-value overloads pass that value as a one-element argument array. ArrayList overloads
 * first copy the list into an Object[] through Common.GetParameters. In both cases the values are
 * matched by position to the procedure's parameters. No state is kept here, so calls can be made
 * in any order.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Collections;
using System.Data;

namespace CommonLibrary
{
    /// <summary>
    /// Declares no fields; every member is static, so derived classes call these helpers without an
    /// instance.
    /// </summary>
    [Serializable]
    public class BaseClass
    {
        #region Convert Array List to Object[]

        /// <summary>
        /// Copies the list into a new array in list order; that order is the positional order the
        /// procedure parameters receive, so items must be added in the procedure's declared order.
        /// </summary>
        protected static Object[] GetParams(ArrayList arrayList)
        {
            return Common.GetParameters(arrayList);
        }

        #endregion Convert Array List to Object[]

        #region DataSet

        /// <summary>
        /// Runs sp as a stored procedure with no arguments and returns one DataTable per result set
        /// it produces.
        /// </summary>
        protected static DataSet GetDataSet(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataSet(sp);
        }

        /// <summary>
        /// The String, Int64 and int forms box their value into a one-element array, so it goes to
        /// the procedure's first parameter; e.g. GetDataSet("GetOrder", 42) sends [42].
        /// </summary>
        protected static DataSet GetDataSet(string sp, String param)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataSet(sp, param);
        }

        protected static DataSet GetDataSet(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataSet(sp, param);
        }

        protected static DataSet GetDataSet(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataSet(sp, param);
        }

        /// <summary>
        /// Sends every list item, in order, as the procedure's positional arguments; an empty list
        /// sends an empty array.
        /// </summary>
        protected static DataSet GetDataSet(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataSet(sp, GetParams(arrayList));
        }

        #endregion DataSet

        #region Datatable

        /// <summary>
        /// Returns a single table; result sets after the first are not included, unlike GetDataSet.
        /// </summary>
        protected static DataTable GetDataTable(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataTable(sp);
        }

        protected static DataTable GetDataTable(string sp, String param)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataTable(sp, param);
        }

        protected static DataTable GetDataTable(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataTable(sp, param);
        }

        protected static DataTable GetDataTable(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataTable(sp, param);
        }

        /// <summary>
        /// Guid is accepted only here and in Delete; like the other single-value forms it becomes a
        /// one-element argument array.
        /// </summary>
        protected static DataTable GetDataTable(string sp, Guid param)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataTable(sp, param);
        }

        protected static DataTable GetDataTable(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataTable(sp, GetParams(arrayList));
        }

        /// <summary>
        /// QueryType picks the command type by exact, case-sensitive match against
        /// "StoredProcedure", "TableDirect" or "Text"; with "Text", Query runs as a SQL statement.
        /// The reader is disposed as soon as the table has loaded it.
        /// </summary>
        protected static DataTable GetDataTableFromQuery(string Query, string QueryType)
        {
            DataTable dt = new DataTable();
            using (IDataReader reader = DataBaseUtility.SQLUtility.Current.GetDataReaderForQueryCommandType(Query, QueryType))
            {
                dt.Load(reader);
            }
            return dt;
        }

        /// <summary>
        /// Goes through GetDataSetWithOut and keeps only Tables[0], so the procedure must return at
        /// least one result set; totalRecords comes from its TotalCount output parameter, read
        /// after execution.
        /// </summary>
        protected static DataTable GetDataTableWithOut(string sp, ArrayList arrayList, out int totalRecords)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataSetWithOut(sp, out totalRecords, GetParams(arrayList)).Tables[0];
        }

        protected static DataSet GetDataSetWithOut(string sp, ArrayList arrayList, out int totalRecords)
        {
            return DataBaseUtility.SQLUtility.Current.GetDataSetWithOut(sp, out totalRecords, GetParams(arrayList));
        }

        #endregion Datatable

        #region Insert

        /// <summary>
        /// Insert, Update and Delete return ExecuteNonQuery's affected-row count, e.g. 1 for one
        /// inserted row, or -1 when the procedure sets NOCOUNT ON.
        /// </summary>
        protected static int Insert(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.Insert(sp);
        }

        protected static int Insert(string sp, String param)
        {
            return DataBaseUtility.SQLUtility.Current.Insert(sp, param);
        }

        protected static int Insert(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.Insert(sp, param);
        }

        protected static int Insert(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.Insert(sp, param);
        }

        protected static int Insert(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.Insert(sp, GetParams(arrayList));
        }

        protected static object InsertWithReturn(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.InsertWithReturn(sp);
        }

        /// <summary>
        /// The columnname forms read the output parameter of that name after the procedure runs and
        /// return its text, e.g. a new key of 57 comes back as the string "57" typed as object.
        /// </summary>
        protected static object InsertWithReturn(string columnname, string sp, String param)
        {
            return DataBaseUtility.SQLUtility.Current.InsertWithReturn(columnname, sp, param);
        }

        protected static object InsertWithReturn(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.InsertWithReturn(sp, param);
        }

        protected static object InsertWithReturn(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.InsertWithReturn(sp, param);
        }

        protected static object InsertWithReturn(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.InsertWithReturn(sp, GetParams(arrayList));
        }

        protected static object InsertWithReturn(string columnname, string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.InsertWithReturn(columnname, sp, GetParams(arrayList));
        }

        #endregion Insert

        #region Update

        protected static int Update(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.Update(sp);
        }

        protected static int Update(string sp, String param)
        {
            return DataBaseUtility.SQLUtility.Current.Update(sp, param);
        }

        protected static int Update(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.Update(sp, param);
        }

        protected static int Update(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.Update(sp, param);
        }

        protected static int Update(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.Update(sp, GetParams(arrayList));
        }

        #endregion Update

        #region Delete

        /// <summary>
        /// Unlike Insert(sp) and Update(sp), this form binds to DBUtility.Delete(string query),
        /// which executes sp as SQL text rather than as a procedure name, so sp must hold a full
        /// statement.
        /// </summary>
        protected static int Delete(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.Delete(sp);
        }

        /// <summary>
        /// The Delete forms that take arguments bind to the params overload and run sp as a stored
        /// procedure.
        /// </summary>
        protected static int Delete(string sp, String param)
        {
            return DataBaseUtility.SQLUtility.Current.Delete(sp, param);
        }

        protected static int Delete(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.Delete(sp, param);
        }

        protected static int Delete(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.Delete(sp, param);
        }

        protected static int Delete(string sp, Guid param)
        {
            return DataBaseUtility.SQLUtility.Current.Delete(sp, param);
        }

        protected static int Delete(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.Delete(sp, GetParams(arrayList));
        }

        #endregion Delete

        #region Execute Scalar

        /// <summary>
        /// Returns the first column of the first row as text via Convert.ToString, so no rows and a
        /// NULL value both give an empty string; GetSingleValue below returns the raw object
        /// instead.
        /// </summary>
        protected static string ExecuteScalar(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.ExecuteScalar(sp);
        }

        protected static string ExecuteScalar(string sp, String param)
        {
            return DataBaseUtility.SQLUtility.Current.ExecuteScalar(sp, param);
        }

        protected static string ExecuteScalar(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.ExecuteScalar(sp, param);
        }

        protected static string ExecuteScalar(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.ExecuteScalar(sp, param);
        }

        protected static string ExecuteScalar(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.ExecuteScalar(sp, GetParams(arrayList));
        }

        /// <summary>
        /// Returns the value uncast: null when there are no rows, DBNull.Value for a SQL NULL,
        /// otherwise the column's CLR type such as int or decimal.
        /// </summary>
        protected static object GetSingleValue(string sp)
        {
            return DataBaseUtility.SQLUtility.Current.GetSingleValue(sp);
        }

        protected static object GetSingleValue(string sp, string param)
        {
            return DataBaseUtility.SQLUtility.Current.GetSingleValue(sp, param);
        }

        protected static object GetSingleValue(string sp, Int64 param)
        {
            return DataBaseUtility.SQLUtility.Current.GetSingleValue(sp, param);
        }

        protected static object GetSingleValue(string sp, int param)
        {
            return DataBaseUtility.SQLUtility.Current.GetSingleValue(sp, param);
        }

        protected static object GetSingleValue(string sp, ArrayList arrayList)
        {
            return DataBaseUtility.SQLUtility.Current.GetSingleValue(sp, GetParams(arrayList));
        }

        #endregion Execute Scalar
    }
}
