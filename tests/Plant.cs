using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using MySqlConnector;
using OpcBasic;

namespace IxraDex.Tests
{
    /// <summary>
    /// The program's PLC side, started once per run by MesWorkForm.OnStart (the login window,
    /// which its constructor shows, is left out), and the database the tests read back.
    /// </summary>
    static class Plant
    {
        private static readonly object Gate = new object();
        private static MesWorkForm _form;

        public static MesWorkForm Form
        {
            get
            {
                lock (Gate)
                {
                    if (_form == null)
                    {
                        MesWorkForm.BasicDataTableFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BasicData.xlsx");
                        // Leaves the configured port to a running program.
                        MesWorkForm.WebApi_Port += 11;
                        var form = (MesWorkForm)FormatterServices.GetUninitializedObject(typeof(MesWorkForm));
                        form.OnStart();
                        // The program scans every 2 s; the tests wait on a faster scan.
                        form.StartServer(50);
                        _form = form;
                    }
                    return _form;
                }
            }
        }

        public static void Write(string op, int code, object value) { var _ = Form; PlcLinkForm.WritePLC(code, op, value); }

        public static object Read(string op, int code) => PlcLinkForm.ReadPLC(code, op);

        public static bool WaitUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < timeoutMs)
            {
                if (condition()) return true;
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>Runs a query with its values as parameters @p0, @p1, …</summary>
        public static DataTable Query(string sql, params object[] values)
        {
            using (var conn = new MySqlConnection(MesWorkForm.ConnectionString))
            {
                conn.Open();
                new MySqlCommand("SET sql_mode='MSSQL'", conn).ExecuteNonQuery();
                var cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                var dt = new DataTable();
                new MySqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        /// <summary>A page's or form's private field, as its own handlers see it.</summary>
        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>Calls a page's or form's private handler.</summary>
        public static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        public static string NewId(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
    }
}
