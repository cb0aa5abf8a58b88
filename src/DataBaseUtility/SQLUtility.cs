/*
 * Derives from DBUtility and hides its Current with one returning a new SQLUtility on each access.
 * Callers get the base helpers plus a GetSingleValue override that runs the procedure exactly as
 * the base does.
 */
using System.Data;

namespace DataBaseUtility
{
    public class SQLUtility : DBUtility
    {
        private static volatile SQLUtility database;

        public static SQLUtility Current
        {
            get
            {
                return new SQLUtility();
            }
        }

        public static new void Dispose()
        {
            database = null;
        }

        #region For Data Set Return

        public override object GetSingleValue(string storedProcedure)
        {
            return defaultDatabase.ExecuteScalar(CommandType.StoredProcedure, storedProcedure);
        }

        #endregion For Data Set Return
    }
}
