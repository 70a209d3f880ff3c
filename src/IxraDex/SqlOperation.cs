/*
 * Runs stored procedures on the connection string from MesWorkForm.ConnectionString by passing
 * each call straight to SQLCommon.
 */
using System.Data;
using System.Data.SqlClient;
using DataLinkMesWork;

namespace IxraDex
{
    /// <summary>
    /// 存储过程调用（使用 MesWorkForm.ConnectionString）
    /// </summary>
    public static class SqlOperation
    {
        public static bool ExecuteStoredProcedure(string procName, SqlParameter[] spar, out DataTable dt, out string msg)
        {
            // spar is a by-value parameter here, so if the callee assigns a new array through ref,
            // the caller never sees it; only changes to the array's elements reach the caller.
            return SQLCommon.ExecuteStoredProcedure(procName, MesWorkForm.ConnectionString, ref spar, out dt, out msg);
        }

        public static bool ExecuteStoredProcedure(string procName, SqlParameter[] spar, out string msg)
        {
            return SQLCommon.ExecuteStoredProcedure(procName, MesWorkForm.ConnectionString, ref spar, out msg);
        }
    }
}
