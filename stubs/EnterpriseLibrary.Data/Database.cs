// Stands in for Enterprise Library's Data block, which can't be had here: it holds only the members
// that DBUtility and SQLUtility call, and runs their commands on MariaDB through MySqlConnector.
using MySqlConnector;
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Each call opens a connection of its own from the connection string and closes it when done,
    /// except a reader, whose connection closes when the caller closes the reader.
    /// </summary>
    public abstract class Database
    {
        #region Members

        private readonly string connectionString;

        #endregion Members

        #region Constructor

        protected Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        #endregion Constructor

        #region Commands

        /// <summary>
        /// Discovers the procedure's parameters from the database and binds the values to them by
        /// position; a count of values that differs from the count of parameters throws.
        /// </summary>
        public DbCommand GetStoredProcCommand(string storedProcedureName, params object[] parameterValues)
        {
            MySqlCommand command = new MySqlCommand(storedProcedureName);
            command.CommandType = CommandType.StoredProcedure;
            using (command.Connection = Open())
            {
                MySqlCommandBuilder.DeriveParameters(command);
            }
            if (command.Parameters.Count != parameterValues.Length)
            {
                throw new InvalidOperationException("The number of parameter values does not match the number of parameters of " + storedProcedureName + ".");
            }
            for (int i = 0; i < parameterValues.Length; i++)
            {
                command.Parameters[i].Value = parameterValues[i] ?? DBNull.Value;
            }
            return command;
        }

        /// <summary>
        /// MySqlConnector refuses TableDirect, so that type selects all rows of the table named.
        /// </summary>
        private DbCommand GetCommand(CommandType commandType, string commandText)
        {
            if (commandType == CommandType.TableDirect)
            {
                return new MySqlCommand("SELECT * FROM `" + commandText.Replace("`", "``") + "`");
            }
            MySqlCommand command = new MySqlCommand(commandText);
            command.CommandType = commandType;
            return command;
        }

        /// <summary>
        /// Gives the value of the named parameter once the command has run.
        /// </summary>
        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        private MySqlConnection Open()
        {
            MySqlConnection connection = new MySqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        #endregion Commands

        #region Execute

        public IDataReader ExecuteReader(string storedProcedureName, params object[] parameterValues)
        {
            return ExecuteReader(GetStoredProcCommand(storedProcedureName, parameterValues));
        }

        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return ExecuteReader(GetCommand(commandType, commandText));
        }

        private IDataReader ExecuteReader(DbCommand command)
        {
            command.Connection = Open();
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                command.Connection.Dispose();
                throw;
            }
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            return ExecuteDataSet(GetStoredProcCommand(storedProcedureName, parameterValues));
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            return ExecuteDataSet(GetCommand(commandType, commandText));
        }

        /// <summary>
        /// Fills one table per result set.
        /// </summary>
        public DataSet ExecuteDataSet(DbCommand command)
        {
            DataSet dataSet = new DataSet();
            using (command.Connection = Open())
            {
                new MySqlDataAdapter((MySqlCommand)command).Fill(dataSet);
            }
            return dataSet;
        }

        public object ExecuteScalar(string storedProcedureName, params object[] parameterValues)
        {
            return ExecuteScalar(GetStoredProcCommand(storedProcedureName, parameterValues));
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(GetCommand(commandType, commandText));
        }

        private object ExecuteScalar(DbCommand command)
        {
            using (command.Connection = Open())
            {
                return command.ExecuteScalar();
            }
        }

        public int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            return ExecuteNonQuery(GetStoredProcCommand(storedProcedureName, parameterValues));
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(GetCommand(commandType, commandText));
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (command.Connection = Open())
            {
                return command.ExecuteNonQuery();
            }
        }

        #endregion Execute
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    /// <summary>
    /// The database that DBUtility builds from its connection string.
    /// </summary>
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString) : base(connectionString)
        {
        }
    }
}
