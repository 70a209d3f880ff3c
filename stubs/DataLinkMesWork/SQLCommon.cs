// Stand-in for the maker's SQL Server access library (which cannot be had).
// MariaDB in its MSSQL sql_mode stands in for SQL Server; the calls go through MySqlConnector.
using System;
using System.Data;
using System.Data.SqlClient;
using MySqlConnector;

namespace DataLinkMesWork
{
    public static class SQLCommon
    {
        /// <summary>调用存储过程，dt 为第一个结果集；OUTPUT 参数的值写回 p</summary>
        public static bool ExecuteStoredProcedure(string proc, string connStr, ref SqlParameter[] p, out DataTable dt, out string msg)
        {
            dt = null;
            msg = "";
            try
            {
                using (var conn = Open(connStr))
                using (var cmd = new MySqlCommand(proc, conn) { CommandType = CommandType.StoredProcedure })
                {
                    MySqlCommandBuilder.DeriveParameters(cmd);
                    // SQL Server takes parameters by name and uses the default (NULL) for any left out.
                    foreach (MySqlParameter mp in cmd.Parameters)
                    {
                        // Only the Value of the caller's SqlParameter is used; its SqlDbType and
                        // Size are ignored, whereas SqlClient sends both to the server.
                        SqlParameter sp = Find(p, mp.ParameterName);
                        // In this stub a left-out parameter is always sent as NULL, while SQL
                        // Server applies the default declared in the procedure and reports an
                        // error if there is none.
                        mp.Value = sp?.Value ?? DBNull.Value;
                    }
                    var table = new DataTable();
                    using (var adapter = new MySqlDataAdapter(cmd))
                        adapter.Fill(table);
                    foreach (MySqlParameter mp in cmd.Parameters)
                    {
                        SqlParameter sp = Find(p, mp.ParameterName);
                        if (sp != null && sp.Direction != ParameterDirection.Input)
                            sp.Value = mp.Value ?? DBNull.Value;
                    }
                    dt = table;
                    return true;
                }
            }
            catch (Exception ex)
            {
                dt = null;
                msg = ex.Message;
                return false;
            }
        }

        public static bool ExecuteStoredProcedure(string proc, string connStr, ref SqlParameter[] p, out string msg)
        {
            return ExecuteStoredProcedure(proc, connStr, ref p, out DataTable _, out msg);
        }

        public static bool ExecuteDataTable(string sql, string connStr, out DataTable dt, out string msg)
        {
            dt = null;
            msg = "";
            try
            {
                using (var conn = Open(connStr))
                using (var adapter = new MySqlDataAdapter(sql, conn))
                {
                    var table = new DataTable();
                    adapter.Fill(table);
                    dt = table;
                    return true;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        private static MySqlConnection Open(string connStr)
        {
            var conn = new MySqlConnection(connStr);
            conn.Open();
            // MSSQL mode makes MariaDB read [bracketed] names as SQL Server does.
            using (var mode = new MySqlCommand("SET sql_mode='MSSQL'", conn))
                mode.ExecuteNonQuery();
            return conn;
        }

        private static SqlParameter Find(SqlParameter[] p, string name)
        {
            if (p == null) return null;
            string bare = name.TrimStart('@');
            foreach (SqlParameter sp in p)
                if (sp != null && string.Equals(sp.ParameterName.TrimStart('@'), bare, StringComparison.OrdinalIgnoreCase))
                    return sp;
            return null;
        }
    }
}
