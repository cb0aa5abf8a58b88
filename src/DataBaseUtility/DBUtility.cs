/*
 * Wraps an Enterprise Library SqlDatabase with helpers that run stored procedures or, in the
 * ForQueryCommandType methods, a command type chosen by name. They return DataTables, DataSets,
 * readers, scalars or affected-row counts. The connection string is read once from the
 * DefaultConnection entry into a static field shared by every instance, while each instance builds
 * its own SqlDatabase. Methods taking params object[] let the library match values to the
 * procedure's parameters by position; those without run the string under an explicit CommandType.
 * ResultSet and ResultSetList hold result sets detached from a reader as DataViews.
 */
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Configuration;
using System.Data;
using System.Text;

namespace DataBaseUtility
{
    public class DBUtility : IDisposable
    {
        #region Members

        /// <summary>
        /// Assigned only in the constructor and cleared by Dispose; every query method goes through
        /// it, so an instance cannot run commands after Dispose.
        /// </summary>
        protected SqlDatabase defaultDatabase;
        /// <summary>
        /// Shared by all instances; assigning a non-empty string before an instance is created
        /// overrides the config entry for every instance built afterwards.
        /// </summary>
        public static string _Connection;

        #endregion Members

        #region Constructor

        public DBUtility()
        {
            // Null or empty triggers a read of the DefaultConnection entry; if that entry is
            // absent, the indexer returns null and the .ConnectionString access throws
            // NullReferenceException.
            if (_Connection == null || _Connection == "")
            {
                _Connection = ConfigurationManager.ConnectionStrings["DefaultConnection"]
                .ConnectionString;
            }
            defaultDatabase = new SqlDatabase(_Connection);
        }

        #endregion Constructor

        #region Database Methods

        /// <summary>
        /// Builds a new instance on every access, so two reads of Current give two SqlDatabase
        /// objects; only _Connection is reused.
        /// </summary>
        public static DBUtility Current
        {
            get
            {
                return new DBUtility();
            }
        }

        /// <summary>
        /// Only drops the SqlDatabase reference; later calls on this instance throw
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            defaultDatabase = null;
        }

        #endregion Database Methods

        #region For Data Set Return

        /// <summary>
        /// Detach always adds at least one entry, so index [0] always exists even when the
        /// procedure returns no rows.
        /// </summary>
        private ResultSet GetList(string procedureName, params object[] parameters)
        {
            return GetLists(procedureName, parameters)[0];
        }

        private ResultSetList GetLists(string procedureName, params object[] parameters)
        {
            ResultSetList resultSet = null;
            using (IDataReader reader = defaultDatabase.ExecuteReader(procedureName, parameters))
            {
                resultSet = Detach(reader);
            }
            return resultSet;
        }

        /// <summary>
        /// DataTable.Load moves the reader to its next result set when one remains and closes it
        /// after the last. The loop therefore turns each result set into one ResultSet and stops
        /// once IsClosed is true; e.g. a procedure with two SELECTs yields a two-entry list.
        /// </summary>
        private ResultSetList Detach(IDataReader dataReader)
        {
            ResultSetList list = new ResultSetList();
            do
            {
                DataTable table = new DataTable();
                table.Load(dataReader);

                list.Add(new ResultSet(table));
            } while (!dataReader.IsClosed);
            return list;
        }

        public virtual DataTable GetDataTable(string query)
        {
            DataTable dt = new DataTable();
            // Load reads only the first result set, so the reader is disposed here.
            using (IDataReader reader = defaultDatabase.ExecuteReader(CommandType.StoredProcedure, query))
            {
                dt.Load(reader);
            }

            return dt;
        }

        /// <summary>
        /// Returns an empty table, not null, when commandType is not one of the three exact names;
        /// each branch disposes its reader after loading.
        /// </summary>
        public DataTable GetDataTableForQueryCommandType(string query, string commandType)
        {
            DataTable dt = new DataTable();

            switch (commandType)
            {
                case "StoredProcedure":
                    using (IDataReader reader = defaultDatabase.ExecuteReader(CommandType.StoredProcedure, query))
                    {
                        dt.Load(reader);
                    }
                    break;

                case "TableDirect":
                    using (IDataReader reader = defaultDatabase.ExecuteReader(CommandType.TableDirect, query))
                    {
                        dt.Load(reader);
                    }
                    break;

                case "Text":
                    using (IDataReader reader = defaultDatabase.ExecuteReader(CommandType.Text, query))
                    {
                        dt.Load(reader);
                    }
                    break;
            }
            return dt;
        }

        /// <summary>
        /// Runs a stored procedure with positional arguments and keeps only its first result set.
        /// </summary>
        public DataTable GetDataTable(string procedureName, params object[] parameters)
        {
            DataTable dt = new DataTable();
            using (IDataReader reader = defaultDatabase.ExecuteReader(procedureName, parameters))
            {
                dt.Load(reader);
            }

            return dt;
        }

        /// <summary>
        /// Fills one DataTable per result set of the procedure.
        /// </summary>
        public virtual DataSet GetDataSet(string storedProcedure)
        {
            return defaultDatabase.ExecuteDataSet(CommandType.StoredProcedure, storedProcedure);
        }

        /// <summary>
        /// Returns null for any commandType other than the three exact, case-sensitive names; the
        /// other ForQueryCommandType methods match the same way.
        /// </summary>
        public DataSet GetDataSetForQueryCommandType(string query, string commandType)
        {
            switch (commandType)
            {
                case "StoredProcedure":
                    return defaultDatabase.ExecuteDataSet(CommandType.StoredProcedure, query);

                case "TableDirect":
                    return defaultDatabase.ExecuteDataSet(CommandType.TableDirect, query);

                case "Text":
                    return defaultDatabase.ExecuteDataSet(CommandType.Text, query);
            }
            return null;
        }

        public DataSet GetDataSet(string storedProcedure, params object[] parameters)
        {
            return defaultDatabase.ExecuteDataSet(storedProcedure, parameters);
        }

        /// <summary>
        /// The command is built first so the same object can be queried once ExecuteDataSet has
        /// run, which is when the TotalCount output value is available. That value's text goes
        /// through int.Parse: a NULL output (DBNull, whose text is empty) throws FormatException,
        /// while an output of 250 gives totalRecords = 250.
        /// </summary>
        public DataSet GetDataSetWithOut(string storedProcedure, out int totalRecords, params object[] parameters)
        {
            var cmd = defaultDatabase.GetStoredProcCommand(storedProcedure, parameters);
            var dataSet = defaultDatabase.ExecuteDataSet(cmd);
            object returnValue = defaultDatabase.GetParameterValue(cmd, "TotalCount");
            totalRecords = int.Parse(returnValue.ToString());
            return dataSet;
        }

        /// <summary>
        /// The caller owns the open reader and must dispose it; until then the database connection
        /// stays in use.
        /// </summary>
        public IDataReader GetDataReader(string storedProcedure, params object[] parameters)
        {
            return defaultDatabase.ExecuteReader(storedProcedure, parameters);
        }

        public IDataReader GetDataReaderForQueryCommandType(string query, string commandType)
        {
            switch (commandType)
            {
                case "StoredProcedure":
                    return defaultDatabase.ExecuteReader(CommandType.StoredProcedure, query);

                case "TableDirect":
                    return defaultDatabase.ExecuteReader(CommandType.TableDirect, query);

                case "Text":
                    return defaultDatabase.ExecuteReader(CommandType.Text, query);
            }
            return null;
        }

        /// <summary>
        /// Virtual so SQLUtility can override it; returns null for no rows and DBNull.Value for a
        /// NULL value.
        /// </summary>
        public virtual object GetSingleValue(string storedProcedure)
        {
            return defaultDatabase.ExecuteScalar(CommandType.StoredProcedure, storedProcedure);
        }

        public object GetSingleValueForQueryCommandType(string query, string commandType)
        {
            switch (commandType)
            {
                case "StoredProcedure":
                    return defaultDatabase.ExecuteScalar(CommandType.StoredProcedure, query);

                case "TableDirect":
                    return defaultDatabase.ExecuteScalar(CommandType.TableDirect, query);

                case "Text":
                    return defaultDatabase.ExecuteScalar(CommandType.Text, query);
            }
            return null;
        }

        #endregion For Data Set Return

        #region For Complex Result Return

        public object GetSingleValue(string storedProcedure, params object[] parameters)
        {
            return defaultDatabase.ExecuteScalar(storedProcedure, parameters);
        }

        /// <summary>
        /// Returns null for an unknown commandType, but an empty string when the command yields no
        /// rows or NULL, because Convert.ToString maps both null and DBNull to empty.
        /// </summary>
        public string ExecuteScalarForQueryCommandType(string query, string commandType)
        {
            switch (commandType)
            {
                case "StoredProcedure":
                    return Convert.ToString(defaultDatabase.ExecuteScalar(CommandType.StoredProcedure, query));

                case "TableDirect":
                    return Convert.ToString(defaultDatabase.ExecuteScalar(CommandType.TableDirect, query));

                case "Text":
                    return Convert.ToString(defaultDatabase.ExecuteScalar(CommandType.Text, query));
            }
            return null;
        }

        /// <summary>
        /// The raw scalar becomes text, so 42 is returned as "42" and no rows as "".
        /// </summary>
        public string ExecuteScalar(string procedureName, params object[] parameters)
        {
            return Convert.ToString(defaultDatabase.ExecuteScalar(procedureName, parameters));
        }

        public string ExecuteScalar(string storedProcedure)
        {
            return Convert.ToString(defaultDatabase.ExecuteScalar(CommandType.StoredProcedure, storedProcedure));
        }

        /// <summary>
        /// Appends each value's text plus a comma, with null contributing only the comma, then
        /// removes the last character; e.g. (5, "a", null) builds "5,a,," and returns "5,a,". With
        /// no values the string is empty and Remove(-1, 1) throws ArgumentOutOfRangeException.
        /// </summary>
        private string ConvertParamToString(params object[] parameters)
        {
            string _params = string.Empty;
            foreach (object o in parameters)
            {
                _params += o?.ToString() + ",";
            }
            _params = _params.Remove((_params.Length - 1), 1);
            return _params;
        }

        /// <summary>
        /// Returns ExecuteNonQuery's count of affected rows; the catch throws the same exception
        /// on, so database errors reach the caller.
        /// </summary>
        public int Update(string storedProcedure, params object[] parameters)
        {
            int rowAffected = 0;
            try
            {
                rowAffected = defaultDatabase.ExecuteNonQuery(storedProcedure, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rowAffected;
        }

        public int Update(string storedProcedure)
        {
            int rowAffected = 0;
            try
            {
                rowAffected = defaultDatabase.ExecuteNonQuery(CommandType.StoredProcedure, storedProcedure);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rowAffected;
        }

        /// <summary>
        /// Returns 0 when commandType matches none of the three names, the same value as a command
        /// that changed no rows.
        /// </summary>
        public int UpdateForQueryCommandType(string query, string commandType)
        {
            switch (commandType)
            {
                case "StoredProcedure":
                    return defaultDatabase.ExecuteNonQuery(CommandType.StoredProcedure, query);

                case "TableDirect":
                    return defaultDatabase.ExecuteNonQuery(CommandType.TableDirect, query);

                case "Text":
                    return defaultDatabase.ExecuteNonQuery(CommandType.Text, query);
            }

            return 0;
        }

        public int Insert(string procedureName, params object[] parameters)
        {
            int rowAffected = 0;
            try
            {
                rowAffected = defaultDatabase.ExecuteNonQuery(procedureName, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rowAffected;
        }

        /// <summary>
        /// Prepares the command before executing so the same command object can then be asked for
        /// the output parameter named columnName; its value comes back via ToString, e.g. 57 as
        /// "57".
        /// </summary>
        public string InsertWithReturn(string columnName, string procedureName, params object[] parameters)
        {
            try
            {
                var cmd = defaultDatabase.GetStoredProcCommand(procedureName, parameters);
                defaultDatabase.ExecuteNonQuery(cmd);
                object returnValue = defaultDatabase.GetParameterValue(cmd, columnName);
                return returnValue.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public object InsertWithReturn(string procedureName, params object[] parameters)
        {
            try
            {
                var cmd = defaultDatabase.GetStoredProcCommand(procedureName, parameters);
                defaultDatabase.ExecuteNonQuery(cmd);
                return defaultDatabase.GetParameterValue(cmd, "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs query as a stored procedure name, whereas Delete(string) below executes its
        /// argument as SQL text.
        /// </summary>
        public int Insert(string query)
        {
            int rowAffected = 0;
            try
            {
                rowAffected = defaultDatabase.ExecuteNonQuery(CommandType.StoredProcedure, query);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rowAffected;
        }

        /// <summary>
        /// Uses CommandType.Text, so query must be a complete SQL statement; no parameters are
        /// attached.
        /// </summary>
        public int Delete(string query)
        {
            int rowAffected = 0;
            try
            {
                rowAffected = defaultDatabase.ExecuteNonQuery(CommandType.Text, query);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rowAffected;
        }

        public int Delete(string procedureName, params object[] parameters)
        {
            int rowAffected = 0;

            try
            {
                rowAffected = defaultDatabase.ExecuteNonQuery(procedureName, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return rowAffected;
        }

        #endregion For Complex Result Return

        #region Parameter to string

        /// <summary>
        /// Builds a readable record of a call: the header, then "[index]value," per argument, with
        /// DateTime cut to its short date and other types via ToString. For example, ("GetUser", 7,
        /// true) gives "SP : GetUser Parameters :[0]7,[1]True,". Types are matched by their short
        /// Name, and a null argument throws at GetType().
        /// </summary>
        private string ConvertParamsToString(String sp, params object[] parameters)
        {
            StringBuilder txt = new StringBuilder();
            txt.Append("SP : " + sp + " Parameters :");
            int i = 0;
            foreach (var obj in parameters)
            {
                if (obj.GetType().Name == typeof(string).Name)
                    txt.Append("[" + i.ToString() + "]" + (string)obj + ",");
                else if (obj.GetType().Name == typeof(DateTime).Name)
                    txt.Append("[" + i.ToString() + "]" + ((DateTime)obj).ToShortDateString() + ",");
                else if (obj.GetType().Name == typeof(bool).Name)
                    txt.Append("[" + i.ToString() + "]" + ((bool)obj).ToString() + ",");
                else if (obj.GetType().Name == typeof(int).Name)
                    txt.Append("[" + i.ToString() + "]" + ((int)obj).ToString() + ",");
                else if (obj.GetType().Name == typeof(long).Name)
                    txt.Append("[" + i.ToString() + "]" + ((long)obj).ToString() + ",");
                else if (obj.GetType().Name == typeof(double).Name)
                    txt.Append("[" + i.ToString() + "]" + ((double)obj).ToString() + ",");
                else
                    txt.Append("[" + i.ToString() + "]" + obj.ToString() + ",");

                i += 1;
            }

            return txt.ToString();
        }

        #endregion Parameter to string
    }

    /// <summary>
    /// Presents a table detached from a reader as a DataView, so callers can sort or filter the
    /// view without reordering the table.
    /// </summary>
    public class ResultSet : DataView
    {
        public ResultSet(DataTable table) : base(table)
        {
        }
    }

    /// <summary>
    /// Holds result sets in the order the reader produced them.
    /// </summary>
    public class ResultSetList : System.Collections.Generic.List<ResultSet>
    {
        public ResultSetList()
        {
        }
    }
}
