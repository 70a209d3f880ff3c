/*
 * Runs start-up and administration behaviour against the program and its database: the login
 * button and User_Login, the user-management procedures, station loading from the signal table,
 * the PLC monitor grid, alarm opening and closing, and the run log. Forms are driven through Plant
 * by reaching their private controls and handlers by name, so no user has to click anything. Tests
 * that need the main form read Plant.Form first. The user and alarm tests create or restore their
 * own data, so a repeat run finds the same state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using OpcBasic;
using Xunit;

namespace IxraDex.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Fills the name and password boxes, presses 登录 by calling its click handler, and returns
        /// the message label's text, so each refusal can be told apart by its wording.
        /// </summary>
        private static string TryLogin(Frm_Login login, string user, string pwd)
        {
            Plant.Field<TextBox>(login, "txt_LoginID").Text = user;
            Plant.Field<TextBox>(login, "txt_userPassword").Text = pwd;
            Plant.Call(login, "btn_Login_Click", null, EventArgs.Empty);
            return Plant.Field<Label>(login, "lbl_Msg").Text;
        }

        [Fact]
        public void Login_AdminGetsIn_WrongPasswordAndEmptyNameAreRefused()
        {
            using (var login = new Frm_Login())
            {
                // The form opens with no password filled in: 登录 pressed as it stands is refused.
                Plant.Call(login, "btn_Login_Click", null, EventArgs.Empty);
                Assert.Equal("⚠ 登录失败，请检查用户名和密码", Plant.Field<Label>(login, "lbl_Msg").Text);
                Assert.NotEqual(DialogResult.OK, login.DialogResult);

                // A name of one space counts as empty: the answer is the empty-name message, not
                // the wrong-password one.
                Assert.Equal("⚠ 用户名不能为空", TryLogin(login, " ", "admin"));
                Assert.Equal("⚠ 登录失败，请检查用户名和密码", TryLogin(login, "admin", "wrong"));
                Assert.NotEqual(DialogResult.OK, login.DialogResult);
                // Only the correct pair sets DialogResult to OK, and the accepted name is then
                // left in the static MesWorkForm.Curr_LoginID.
                TryLogin(login, "admin", "admin");
                Assert.Equal(DialogResult.OK, login.DialogResult);
                Assert.Equal("admin", MesWorkForm.Curr_LoginID);
            }
        }

        [Fact]
        public void UsersPage_AddedUserIsListedAndCanLogIn_EditAndDeleteTakeEffect()
        {
            // A fresh user name for each run narrows the 分页查询 filter to exactly this user, so
            // exactly one item is expected.
            string user = Plant.NewId("u");
            // User_Login takes the name and password from slots 0 and 1 and hands back 姓名 and 权限
            // in slots 2 and 3. That is why the same array is reused and read back after each
            // call.
            object[] args = { user, "pw1", null, null };
            Assert.True(SqlOperation.ExecuteStoredProcedure("用户管理_增加", new[] {
                new SqlParameter("@用户名", user), new SqlParameter("@密码", "pw1"),
                new SqlParameter("@姓名", "张三"), new SqlParameter("@权限", "操作员") }, out string msg), msg);

            // The pager's output parameters hold the page count and item count after the procedure
            // runs; items is read back just below.
            var (pages, items) = Pages.PagerBar.CreateOutputParams();
            SqlOperation.ExecuteStoredProcedure("用户管理_分页查询", new[] {
                new SqlParameter("@用户名", user), new SqlParameter("@PageCurrent", 1), new SqlParameter("@PageSize", 100), pages, items },
                out DataTable dt, out msg);
            Assert.Equal(1, Convert.ToInt32(items.Value));
            // The ID from the listing is the key that 编辑 and 删除 need.
            int id = Convert.ToInt32(dt.Rows[0]["ID"]);
            using (var form = new Frm_Login())
            {
                Assert.True((bool)Plant.Call(form, "User_Login", args));
                Assert.Equal("张三", args[2]);

                SqlOperation.ExecuteStoredProcedure("用户管理_编辑", new[] { new SqlParameter("@ID", id),
                    new SqlParameter("@用户名", user), new SqlParameter("@密码", "pw2"),
                    new SqlParameter("@姓名", "李四"), new SqlParameter("@权限", "管理员") }, out msg);
                // The edit changed the password to pw2, so the old pw1 still held in args[1] is
                // now refused.
                Assert.False((bool)Plant.Call(form, "User_Login", args));
                args[1] = "pw2";
                Assert.True((bool)Plant.Call(form, "User_Login", args));
                Assert.Equal("管理员", args[3]);

                SqlOperation.ExecuteStoredProcedure("用户管理_删除", new[] { new SqlParameter("@ID", id) }, out msg);
                // Once the user is deleted, even the current password is refused.
                Assert.False((bool)Plant.Call(form, "User_Login", args));
            }
        }

        [Fact]
        public void Start_LoadsBothStationsFromTheSignalTableAndLogsTheStart()
        {
            // Plant.Form is read only so that the main form is in place before the static station
            // lists are checked.
            var _ = Plant.Form;
            Assert.Equal(new[] { "OP10", "OP20" }, MesWorkForm.StationOpNames.ToArray());
            Assert.Equal("OP10-S7", MesWorkForm.StationDisplayNames["OP10"]);
            // Each station's group read is expected to return 24 tags.
            Assert.Equal(24, PlcLinkForm.ReadPLC_GroupData_SingleTag("OP20").Count);
            // The start message is matched with LIKE because 请求内容 may hold more text around it.
            Assert.True(Plant.Query("SELECT AID FROM [记录_日志_项目运行日志] WHERE [请求内容] LIKE @p0", "%称重系统启动成功%").Rows.Count > 0);
        }

        [Fact]
        public void PlcMonitor_ListsEverySignalAndWritesAnEditedValue()
        {
            var _ = Plant.Form;
            using (var monitor = new OpcForm(MesWorkForm.IsDemoMesServer, "MW Scout"))
            {
                monitor.Show();
                // DoEvents lets the shown form run its queued load work, so the grid is filled
                // before it is inspected.
                Application.DoEvents();
                var grid = monitor.Controls.OfType<DataGridView>().Single();
                Assert.Equal(48, grid.Rows.Count);
                // Cell 0 holds the signal key written as station_code. An edit to the 值 cell must
                // reach the engine, which is checked by reading OP20 100180 back as 1.5.
                var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "OP20_100180");
                row.Cells["值"].Value = "1.5";
                Assert.Equal(1.5, Plant.Read("OP20", 100180));
            }
        }

        [Fact]
        public void AlarmSignal_OpensAnAlarmThatTheAlarmBarQueryShows_AndClosesIt()
        {
            // The alarm count taken before the signal is the baseline, since other alarms may
            // already be open.
            B_DB_Opera.Query_AlarmData("", out int before, out _);
            Plant.Write("OP10", 901, true);
            int count = 0; string text = "";
            // The alarm appears after a scan, so the query is polled until the count is exactly
            // one higher; text holds the result of the last poll.
            Assert.True(Plant.WaitUntil(() => { B_DB_Opera.Query_AlarmData("", out count, out text); return count == before + 1; }));
            Assert.Contains("急停报警", text);
            // Lowering the signal closes the alarm, and the count drops back to the baseline.
            Plant.Write("OP10", 901, false);
            Assert.True(Plant.WaitUntil(() => { B_DB_Opera.Query_AlarmData("", out count, out text); return count == before; }));
        }

        [Fact]
        public void RunLog_RequestThenResponsesAreStoredOnOneRow()
        {
            // SaveLog_Request writes the row and returns its AID. Both responses below use that
            // AID to find the same row.
            B_DB_Opera.SaveLog_Request("OP10", Log_Type.ZK_Login, "", Log_FromAndTo.ZK, Log_FromAndTo.ZK, "用户[测试]退出称重系统", out long aid, "");
            Assert.True(aid > 0);
            // Both responses end up in 响应内容, so a second response adds to the text rather than
            // replacing it.
            B_DB_Opera.SaveLog_Response("第一段", aid);
            B_DB_Opera.SaveLog_Response("第二段", aid);
            var row = Plant.Query("SELECT [日志类型],[响应内容] FROM [记录_日志_项目运行日志] WHERE AID=@p0", aid).Rows[0];
            Assert.Equal("ZK_Login", row[0]);
            Assert.Contains("第一段", row[1].ToString());
            Assert.Contains("第二段", row[1].ToString());
        }
    }
}
