/*
 * Exercises the management and query pages against a live database in two ways. Helpers such as
 * Paged, Exec and the Save…LikePage methods call the pages' stored procedures with the same names
 * and parameter shapes. Other tests host the real page controls on a shown form and fire their
 * private handlers through Plant's reflection helpers. AnsweringMessages runs a handler while a UI
 * timer closes each message box and fills the expected edit dialog, and returns the box texts.
 * WithDatabaseRefusing changes the shared static connection string only for the length of one
 * action. The export test writes each query to xlsx and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataLinkMesWork;
using IxraDex.Pages;
using NPOITest;
using Xunit;

namespace IxraDex.Tests
{
    /// <summary>
    /// The management and query pages: each job through the procedure calls the page makes
    /// (same names, same SqlParameters), the statistics and log pages through the page itself.
    /// Every test filters on its own unique names, so other tests' rows never count.
    /// </summary>
    public class PagesTests
    {
        // ---------- helpers ----------

        private static SqlParameter P(string name, object value) => new SqlParameter(name, value);

        /// <summary>A paging procedure called as the pages call it: filters, @PageCurrent, @PageSize, then PagerBar's output pair.</summary>
        private static (DataTable dt, int pages, int items) Paged(string proc, int page, int size, params SqlParameter[] filters)
        {
            // The output pair comes from PagerBar, so it matches what the pages pass; Paged reads
            // its Value fields only after the call has filled them.
            var (pageCount, itemCount) = PagerBar.CreateOutputParams();
            // The order is filters, @PageCurrent, @PageSize, then the outputs, as in
            // UC_UserMgmt.LoadData. For example, Paged(proc, 1, 2, P("@机型号", x)) sends five
            // parameters.
            var ps = filters.Concat(new[] { P("@PageCurrent", page), P("@PageSize", size), pageCount, itemCount }).ToArray();
            // The procedure's msg becomes the assertion text, so a refused call shows the
            // database's reason in the test output.
            Assert.True(SqlOperation.ExecuteStoredProcedure(proc, ps, out DataTable dt, out string msg), msg);
            // A query with no match gives 0 pages and 0 items here. The pager turns that into page
            // 1 of 1, as the paging test checks.
            return (dt, Convert.ToInt32(pageCount.Value), Convert.ToInt32(itemCount.Value));
        }

        private static void Exec(string proc, params SqlParameter[] ps)
        {
            // This is for calls that must succeed. Save helpers that expect a refusal use
            // SaveToolLikePage's bool and msg instead.
            Assert.True(SqlOperation.ExecuteStoredProcedure(proc, ps, out string msg), msg);
        }

        /// <summary>The dates the report, pass and statistics pages send: picked start, the day after the picked end.</summary>
        private static SqlParameter[] Range(DateTime start, DateTime end) => new[]
        {
            P("@开始时间", start.ToString("yyyy-MM-dd")),
            P("@结束时间", end.AddDays(1).ToString("yyyy-MM-dd")),
        };

        /// <summary>
        /// Grid columns with no DataPropertyName bind nothing and are dropped. The tests then check
        /// that each remaining name is a column of the procedure's result.
        /// </summary>
        private static string[] GridProperties(UserControl page) =>
            Plant.Field<DataGridView>(page, "dgv_Data").Columns.Cast<DataGridViewColumn>()
                .Select(c => c.DataPropertyName).Where(n => !string.IsNullOrEmpty(n)).ToArray();

        /// <summary>Shows a page on a form, as the main window does, so its grid binds rows.</summary>
        private static Form Host(UserControl page)
        {
            // A large form gives the grid room to lay out rows, and ShowInTaskbar false keeps the
            // test window off the taskbar.
            var form = new Form { Size = new Size(1900, 1000), ShowInTaskbar = false };
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            // The form is shown before handlers run so that handles exist and visibility events
            // fire; UC_UserMgmt, for one, loads its grid only when it becomes visible.
            form.Show();
            // DoEvents processes the messages that showing the form queued, so that layout and any
            // first load finish before the test acts.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Runs a page action that shows message boxes, answers each with OK and returns their texts
        /// (Mono's MessageBoxForm keeps its text in msgbox_text; a WinForms timer still ticks in its modal loop).
        /// An edit dialog titled <paramref name="dialog"/> is filled by <paramref name="fill"/> and closed with 确定.
        /// </summary>
        private static List<string> AnsweringMessages(Action act, string dialog = null, Action<Form> fill = null)
        {
            // Texts are collected in the order the boxes appear. A test that expects one box
            // asserts on a single-element list.
            var texts = new List<string>();
            // Forms already handled are kept here, so a box still open at the next tick is not
            // answered or filled twice.
            var answered = new List<Form>();
            // This is a Windows Forms timer, so its Tick runs on this thread inside any modal loop
            // that act starts. Disposing it with using stops it before later tests run.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The snapshot with ToArray is needed because setting DialogResult closes
                    // forms and changes OpenForms while the loop runs.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Except(answered).ToArray())
                    {
                        // The lookup of the private msgbox_text field is what marks a form as a
                        // message box; other forms return null here.
                        var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text == null)
                        {
                            // A non-message form is touched only when its title equals dialog.
                            // With dialog null, the hosting form (whose Text is empty, not null)
                            // is skipped.
                            if (f.Text != dialog) continue;
                            answered.Add(f);
                            // fill runs before DialogResult is set, so the page finds the changed
                            // values when its ShowDialog returns. A matching dialog with fill null
                            // would throw here.
                            fill(f);
                            // Setting DialogResult on a modal form ends its ShowDialog with that
                            // result, so the page takes its OK path.
                            f.DialogResult = DialogResult.OK;
                            continue;
                        }
                        answered.Add(f);
                        texts.Add((string)text.GetValue(f));
                        // Every message box is answered with OK, so a confirmation such as the
                        // delete prompt always proceeds.
                        f.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                // act runs synchronously; each modal box it opens is closed by a later tick. An
                // action that shows no box returns an empty list.
                act();
            }
            return texts;
        }

        /// <summary>Runs a page action while the database refuses the program's connection (a wrong password); returns the messages.</summary>
        private static List<string> WithDatabaseRefusing(Action act)
        {
            // ConnectionString is static, so every page query in the action uses the changed
            // string.
            string conn = MesWorkForm.ConnectionString;
            // The extra Password key is appended to the working string rather than replacing it.
            MesWorkForm.ConnectionString = conn + ";Password=wrong";
            // The finally restores the saved string even when the action or an assertion throws,
            // so later tests connect normally.
            try { return AnsweringMessages(act); }
            finally { MesWorkForm.ConnectionString = conn; }
        }

        /// <summary>The workpiece dialog's save, as UC_WorkpieceMgmt.ShowEditDialog builds it from the text boxes.</summary>
        private static void SaveWorkpieceLikePage(int? id, string model, string note, string add, string extract, string density, string upper, string lower)
        {
            // The procedure is picked the way the page picks it: 编辑 when an ID is given, 增加
            // otherwise.
            string proc = id.HasValue ? "工件管理_编辑" : "工件管理_增加";
            // Each decimal.Parse runs while the list is being built, so a non-numeric figure
            // throws FormatException before any database call; the workpiece test relies on this.
            var p = new List<SqlParameter> {
                new SqlParameter("@机型号", model.Trim()),
                new SqlParameter("@说明", note.Trim()),
                new SqlParameter("@加油量", decimal.Parse(add)),
                new SqlParameter("@抽油量", decimal.Parse(extract)),
                new SqlParameter("@密度", decimal.Parse(density)),
                new SqlParameter("@残油量上限", decimal.Parse(upper)),
                new SqlParameter("@残油量下限", decimal.Parse(lower))
            };
            // Only the edit gets @ID, inserted at index 0 ahead of the fields, matching the page's
            // list.
            if (id.HasValue) p.Insert(0, new SqlParameter("@ID", id.Value));
            Exec(proc, p.ToArray());
        }

        /// <summary>The tool dialog's save, as UC_ToolMgmt.ShowEditDialog builds it from the text boxes.</summary>
        private static bool SaveToolLikePage(int? id, string name, string note, string cal, string calTime, string count, out string msg)
        {
            // Unlike Exec, this helper returns the procedure's result and message, so a test can
            // assert on a refusal.
            string sp = id.HasValue ? "工具管理_编辑" : "工具管理_增加";
            var ps = new List<SqlParameter>
            {
                new SqlParameter("@工具名称", name.Trim()),
                new SqlParameter("@说明", note.Trim()),
                new SqlParameter("@校准值", cal.Trim()),
                new SqlParameter("@校准时间", DateTime.Parse(calTime)),
                new SqlParameter("@使用次数", int.Parse(count)),
            };
            // @ID goes first for an edit, as in the workpiece helper.
            if (id.HasValue) ps.Insert(0, new SqlParameter("@ID", id.Value));
            return SqlOperation.ExecuteStoredProcedure(sp, ps.ToArray(), out msg);
        }

        /// <summary>One 空中 engine weighed as the program does: record at OP10, before-oil save at OP10, after-oil save at OP20.</summary>
        private static long HangingRecord(string engine, string model, string order, decimal residual)
        {
            // The returned id is what the two UpdateWeighingComplete calls target; a positive
            // value means the row was inserted.
            long id = B_DB_Opera.InsertWeighingRecord("OP10", "空中", engine, model, order, "T07", 0, 0,
                5.5m, 1.2m, 0.86m, 1m, 0m, 0, 0, 0, 0, "PLC", "admin", 0);
            Assert.True(id > 0);
            // The first out value must be 1 after the before-oil save at OP10.
            Assert.True(B_DB_Opera.UpdateWeighingComplete(id, "空中放油前", "OP10", 120.5m, 0, 0, 0.1m, out int q1, out _));
            Assert.Equal(1, q1);
            // residual ends up as 残留量: the report test passes 0.5m and reads 0.5m back, next to
            // 进站重量 120.5 and 离站重量 110.2 from these two saves.
            Assert.True(B_DB_Opera.UpdateWeighingComplete(id, "空中放油后", "OP20", 110.2m, 10.3m, residual, 0.2m, out _, out _));
            return id;
        }

        /// <summary>One 地面 engine weighed and completed at OP10 with the given residual oil.</summary>
        private static void GroundRecord(string engine, string model, string order, decimal residual)
        {
            // A ground engine gets one insert and one completion, both at OP10.
            long id = B_DB_Opera.InsertWeighingRecord("OP10", "地面", engine, model, order, "T08", 0, 0,
                5m, 1m, 0.85m, 20m, 0m, 0, 0, 0, 0, "PLC", "admin", 0);
            Assert.True(id > 0);
            // residual is the figure the statistics page analyses: the statistics test feeds 3, 1,
            // 4, 2 and 10 through here.
            Assert.True(B_DB_Opera.UpdateWeighingComplete(id, "地面", "OP10", 100m, 4m, residual, 0m, out int q, out string msg));
            Assert.Equal(1, q);
        }

        // ---------- 工件管理 ----------

        [Fact]
        public void Workpieces_AddSearchEditDelete_AndANonNumericOilFigureSavesNothing()
        {
            // A fresh model means the searches below count only this test's rows.
            string model = Plant.NewId("WP-");
            SaveWorkpieceLikePage(null, model, "新机型", "5.5", "1.25", "0.85", "0.8", "0.2");

            // Search by a piece of the model, as the search box sends it.
            var (dt, _, items) = Paged("工件管理_分页查询", 1, 100, P("@机型号", model.Substring(3, 6)));
            // Exactly one match shows that the search matches part of a name, since only
            // characters 4 to 9 of the model were sent.
            Assert.Equal(1, items);
            DataRow row = dt.Rows[0];
            Assert.Equal(model, row["机型号"]);
            // The Equal with 1.25m passes only if the column comes back as decimal with the saved
            // value.
            Assert.Equal(1.25m, row["抽油量"]);
            Assert.Equal(0.2m, row["残油量下限"]);
            Assert.NotEqual(DBNull.Value, row["创建时间"]);
            // The key read from the row feeds the edit, the failed saves and the delete.
            int id = Convert.ToInt32(row["ID"]);

            // Edit: the dialog starts from the grid cells' text.
            SaveWorkpieceLikePage(id, row["机型号"].ToString(), "改过", "6", row["抽油量"].ToString(), row["密度"].ToString(),
                row["残油量上限"].ToString(), row["残油量下限"].ToString());
            // The reread uses the full model, which still finds only this row.
            row = Paged("工件管理_分页查询", 1, 100, P("@机型号", model)).dt.Rows[0];
            Assert.Equal("改过", row["说明"]);
            Assert.Equal(6m, row["加油量"]);
            Assert.NotEqual(DBNull.Value, row["修改时间"]);

            // A non-numeric oil figure: decimal.Parse throws before any call (the page shows 保存失败), nothing changes.
            Assert.Throws<FormatException>(() => SaveWorkpieceLikePage(id, model, "坏", "六", "1", "0.85", "0.8", "0.2"));
            // The second case is an add with a new model whose 抽油量 is not a number; it too throws
            // before the procedure is called.
            Assert.Throws<FormatException>(() => SaveWorkpieceLikePage(null, model + "X", "坏", "5", "abc", "0.85", "0.8", "0.2"));
            // The earlier edit's 说明 survives, so the failed edit changed nothing.
            Assert.Equal("改过", Paged("工件管理_分页查询", 1, 100, P("@机型号", model)).dt.Rows[0]["说明"]);
            // No row exists for model + "X", so the failed add inserted nothing.
            Assert.Equal(0, Paged("工件管理_分页查询", 1, 100, P("@机型号", model + "X")).items);

            // A second workpiece of the same model is refused.
            Assert.False(SqlOperation.ExecuteStoredProcedure("工件管理_增加", new[] { P("@机型号", model), P("@说明", ""),
                P("@加油量", 1m), P("@抽油量", 1m), P("@密度", 1m), P("@残油量上限", 1m), P("@残油量下限", 0m) }, out string dupMsg));
            // The refusal comes from the add procedure, and its message contains 已存在.
            Assert.Contains("已存在", dupMsg);

            // After the delete, the search by the full model finds no items.
            Exec("工件管理_删除", P("@ID", id));
            Assert.Equal(0, Paged("工件管理_分页查询", 1, 100, P("@机型号", model)).items);
        }

        // ---------- 工具管理 ----------

        [Fact]
        public void Tools_AddSearchEditDelete_UseCountTimeMovesOnlyWhenTheCountChanges()
        {
            // A fresh tool name keeps the searches to this test's row.
            string name = Plant.NewId("扳手-");
            Assert.True(SaveToolLikePage(null, name, "扭力扳手", "12.5", DateTime.Now.ToString("yyyy-MM-dd"), "3", out string msg), msg);

            // The search sends the name from its fifth character on, which is still a partial
            // match.
            var (dt, _, items) = Paged("工具管理_分页查询", 1, 100, P("@工具名称", name.Substring(4)));
            Assert.Equal(1, items);
            DataRow row = dt.Rows[0];
            Assert.Equal(12.5m, row["校准值"]);
            // The calibration time was sent as today's date string, so it comes back as midnight
            // today.
            Assert.Equal(DateTime.Today, row["校准时间"]);
            Assert.Equal(3, Convert.ToInt32(row["使用次数"]));
            int id = Convert.ToInt32(row["ID"]);
            var old = new DateTime(2000, 1, 1);
            // Setting the count-change time to a fixed old value makes any later move visible.
            Plant.Query("UPDATE [工具管理] SET [使用次数变更时间]=@p0 WHERE [ID]=@p1", old, id);

            // Edit from the grid cells' text, count unchanged: the count time stays.
            Assert.True(SaveToolLikePage(id, name, "已校准", row["校准值"].ToString(), row["校准时间"].ToString(), row["使用次数"].ToString(), out msg), msg);
            row = Paged("工具管理_分页查询", 1, 100, P("@工具名称", name)).dt.Rows[0];
            Assert.Equal("已校准", row["说明"]);
            // Saving with the same 使用次数 leaves the change time at the old value.
            Assert.Equal(old, row["使用次数变更时间"]);

            // Count changed: the count time moves to now.
            Assert.True(SaveToolLikePage(id, name, "已校准", row["校准值"].ToString(), row["校准时间"].ToString(), "4", out msg), msg);
            row = Paged("工具管理_分页查询", 1, 100, P("@工具名称", name)).dt.Rows[0];
            Assert.Equal(4, Convert.ToInt32(row["使用次数"]));
            // A new count moves the change time to within the last minute.
            Assert.True((DateTime)row["使用次数变更时间"] > DateTime.Now.AddMinutes(-1));

            // A non-numeric count throws in the page (保存失败); a non-numeric calibration value is refused by the procedure.
            Assert.Throws<FormatException>(() => SaveToolLikePage(id, name, "坏", "12.5", DateTime.Now.ToString("yyyy-MM-dd"), "五", out _));
            // The count "五" throws in int.Parse before any call.
            Assert.False(SaveToolLikePage(id, name, "坏", "abc", DateTime.Now.ToString("yyyy-MM-dd"), "9", out msg));
            // 校准值 is sent as a string, so it is the procedure that refuses "abc" and says why.
            Assert.Contains("校准值必须是数字", msg);
            // The row still holds 已校准 and count 4 after both failed saves.
            row = Paged("工具管理_分页查询", 1, 100, P("@工具名称", name)).dt.Rows[0];
            Assert.Equal("已校准", row["说明"]);
            Assert.Equal(4, Convert.ToInt32(row["使用次数"]));

            Exec("工具管理_删除", P("@ID", id));
            Assert.Equal(0, Paged("工具管理_分页查询", 1, 100, P("@工具名称", name)).items);
        }

        /// <summary>
        /// This runs the same refusal through the real page and its dialog instead of the helper.
        /// </summary>
        [Fact]
        public void ToolsPage_ARefusedSaveSaysWhy()
        {
            string name = Plant.NewId("钳-");
            Assert.True(SaveToolLikePage(null, name, "", "1", DateTime.Now.ToString("yyyy-MM-dd"), "0", out string msg), msg);

            using (var page = new UC_ToolMgmt())
            using (Host(page))
            {
                // Setting the search text directly bypasses the focus handlers, so the hint never
                // replaces the name.
                Plant.Field<TextBox>(page, "txt_Search").Text = name;
                Plant.Call(page, "btn_Search_Click", null, EventArgs.Empty);
                // One grid row after searching means the page's search found the new tool.
                Assert.Equal(1, Plant.Field<DataGridView>(page, "dgv_Data").Rows.Count);

                // 修改 with a 校准值 that is not a number: the procedure refuses, and the page says why.
                var texts = AnsweringMessages(() => Plant.Call(page, "btn_Edit_Click", null, EventArgs.Empty),
                    "修改工具", dlg => dlg.Controls.OfType<TextBox>().ElementAt(2).Text = "abc");
                // The only box is the save failure, whose text is 保存失败： followed by the
                // procedure's message. ElementAt(2) is the third text box in the dialog, which
                // this test treats as 校准值.
                Assert.Equal(new[] { "保存失败：校准值必须是数字" }, texts);
            }
            // The stored 校准值 is still 1 after the refused save.
            Assert.Equal(1m, Paged("工具管理_分页查询", 1, 100, P("@工具名称", name)).dt.Rows[0]["校准值"]);
        }

        // ---------- paging and search rules (the management pages' list) ----------

        [Fact]
        public void Paging_CountsPages_ServesTheLastPartialPage_AndAnEmptySearch()
        {
            // Five workpieces share one fresh prefix, so paging counts only them.
            string prefix = Plant.NewId("PG-");
            for (int i = 1; i <= 5; i++)
                SaveWorkpieceLikePage(null, prefix + "-" + i, "", "1", "1", "0.85", "1", "0");

            var page1 = Paged("工件管理_分页查询", 1, 2, P("@机型号", prefix));
            // Five items at two per page give ceil(5 / 2) = 3 pages.
            Assert.Equal((3, 5), (page1.pages, page1.items));
            // Newest first.
            Assert.Equal(new[] { prefix + "-5", prefix + "-4" }, page1.dt.Rows.Cast<DataRow>().Select(r => (string)r["机型号"]).ToArray());
            var last = Paged("工件管理_分页查询", 3, 2, P("@机型号", prefix));
            // The last page holds the single leftover row, the oldest.
            Assert.Equal(new[] { prefix + "-1" }, last.dt.Rows.Cast<DataRow>().Select(r => (string)r["机型号"]).ToArray());
            // A page past the end, page 4 here, returns no rows rather than failing.
            Assert.Equal(0, Paged("工件管理_分页查询", 4, 2, P("@机型号", prefix)).dt.Rows.Count);

            // Empty keyword (the hint counts as empty) lists everything; no match gives 0 rows and 0 pages.
            Assert.True(Paged("工件管理_分页查询", 1, 2, P("@机型号", "")).items >= 5);
            // A keyword that matches nothing gives no rows and reports 0 pages and 0 items.
            var none = Paged("工件管理_分页查询", 1, 2, P("@机型号", prefix + "-none"));
            Assert.Equal((0, 0, 0), (none.dt.Rows.Count, none.pages, none.items));
            // The page's pager shows an empty result as page 1 of 1.
            var pager = new PagerBar();
            // Those zero outputs are fed straight into a fresh pager to see how it shows an empty
            // result.
            var (pc, ic) = PagerBar.CreateOutputParams();
            pc.Value = none.pages; ic.Value = none.items;
            pager.UpdateState(pc, ic);
            Assert.Equal("第 1 页 / 共 1 页", Plant.Field<Label>(pager, "lbl_PageInfo").Text);
        }

        // ---------- 报告查询 ----------

        [Fact]
        public void Report_QueriesByDateEngineAndModel_WithPaging_AndFillsEveryGridColumn()
        {
            // Three engines share one model and order; because each engine is inserted in turn,
            // engines[0] is the oldest.
            string model = Plant.NewId("RM-"), order = Plant.NewId("RO-");
            string[] engines = Enumerable.Range(1, 3).Select(i => Plant.NewId("RE-")).ToArray();
            foreach (var e in engines) HangingRecord(e, model, order, 0.5m);

            string[] columns;
            // The columns are read from a page that is never shown; InitColumns-style setup in the
            // constructor is enough.
            using (var page = new UC_Report()) columns = GridProperties(page);

            // By engine: one row, every column the grid binds present and filled.
            var (dt, _, items) = Paged("称重记录_分页查询", 1, 50,
                new[] { P("@发动机号", engines[0]), P("@机型号", "") }.Concat(Range(DateTime.Today, DateTime.Today)).ToArray());
            // The filter by engine finds only engines[0] within today's range.
            Assert.Equal(1, items);
            DataRow row = dt.Rows[0];
            foreach (string c in columns)
            {
                Assert.True(dt.Columns.Contains(c), "missing column " + c);
                // Each bound column must be present and hold a non-empty value, not only exist.
                Assert.False(row[c] == DBNull.Value || row[c].ToString() == "", "empty column " + c);
            }
            // These are the figures from HangingRecord: 120.5 and 110.2 from the two saves,
            // residual 0.5m, and 合格标志 1.
            Assert.Equal((120.5m, 110.2m, 0.5m, 1), ((decimal)row["进站重量"], (decimal)row["离站重量"], (decimal)row["残留量"], Convert.ToInt32(row["合格标志"])));
            Assert.Equal((order, "空中", "admin"), (row["订单号"], row["称重类型"], row["操作员"]));

            // By model, two per page: 2 pages, the last holds the oldest.
            var p2 = Paged("称重记录_分页查询", 2, 2, new[] { P("@发动机号", ""), P("@机型号", model) }.Concat(Range(DateTime.Today.AddDays(-7), DateTime.Today)).ToArray());
            // Three items at two per page give 2 pages.
            Assert.Equal((2, 3), (p2.pages, p2.items));
            // Page 2 holds only engines[0], because newest-first ordering leaves the oldest for
            // last.
            Assert.Equal(engines[0], p2.dt.Rows.Cast<DataRow>().Single()["发动机号"]);

            // Date ranges that leave today out find nothing.
            Assert.Equal(0, Paged("称重记录_分页查询", 1, 50, new[] { P("@发动机号", ""), P("@机型号", model) }.Concat(Range(DateTime.Today.AddDays(1), DateTime.Today.AddDays(2))).ToArray()).items);
            // Ending yesterday sends today as the end, and today's rows are still left out, so the
            // end bound excludes that day.
            Assert.Equal(0, Paged("称重记录_分页查询", 1, 50, new[] { P("@发动机号", ""), P("@机型号", model) }.Concat(Range(DateTime.Today.AddDays(-7), DateTime.Today.AddDays(-1))).ToArray()).items);

            // The page's 查询 while the database refuses the connection says that it failed.
            using (var page = new UC_Report())
            using (Host(page))
            {
                // With the connection refused, the handler's catch shows a single box that begins
                // 查询失败：.
                var texts = WithDatabaseRefusing(() => Plant.Call(page, "btn_Query_Click", null, EventArgs.Empty));
                Assert.StartsWith("查询失败：", Assert.Single(texts));
            }
        }

        // ---------- 过站记录 ----------

        [Fact]
        public void StationPasses_QueryByDateEngineAndModel_ShowArrivalDepartureAndSeconds()
        {
            // One model gets two engines; only one of their passes is completed below.
            string model = Plant.NewId("SM-"), engine = Plant.NewId("SE-"), other = Plant.NewId("SE-");
            Assert.True(B_DB_Opera.InsertStationRecord(engine, model, "WO-1", "T01", "OP10", "OP10-S7", 5m, 1m, 0.85m, "admin") > 0);
            Assert.True(B_DB_Opera.InsertStationRecord(other, model, "WO-2", "T02", "OP10", "OP10-S7", 5m, 1m, 0.85m, "admin") > 0);
            // The engine arrived 7 s ago, then leaves with its weight.
            Plant.Query("UPDATE [过站记录] SET [到站时间]=DATE_SUB([到站时间], INTERVAL 7 SECOND) WHERE [发动机号]=@p0", engine);
            // Completing the pass gives engine its departure time and its 101.25 weight.
            Assert.True(B_DB_Opera.UpdateStationComplete(engine, "OP10", 101.25m));

            string[] columns;
            using (var page = new UC_StationRecord()) columns = GridProperties(page);
            var (dt, _, items) = Paged("过站记录_分页查询", 1, 100,
                new[] { P("@发动机号", engine), P("@机型号", "") }.Concat(Range(DateTime.Today.AddDays(-7), DateTime.Today)).ToArray());
            Assert.Equal(1, items);
            DataRow row = dt.Rows[0];
            // Every bound grid column must exist in the result; unlike the report test, it may be
            // empty.
            Assert.All(columns, c => Assert.True(dt.Columns.Contains(c), "missing column " + c));
            // 停站时间 comes back as whole seconds: 7 for the shifted arrival.
            Assert.Equal(7, Convert.ToInt32(row["停站时间"]));
            // Departure minus arrival also comes to 7 seconds, checked with no decimal places.
            Assert.Equal(7.0, ((DateTime)row["离站时间"] - (DateTime)row["到站时间"]).TotalSeconds, 0);
            Assert.Equal((101.25m, "OP10-S7", "WO-1"), ((decimal)row["称重重量"], row["工位名称"], row["工单号"]));

            // By model: both passes, the open one without departure; a range before today: none.
            var byModel = Paged("过站记录_分页查询", 1, 100, new[] { P("@发动机号", ""), P("@机型号", model) }.Concat(Range(DateTime.Today, DateTime.Today)).ToArray());
            // Both passes of the model are found, the completed one and the open one.
            Assert.Equal(2, byModel.items);
            // The other engine was never completed, so its 离站时间 is DBNull.
            Assert.Equal(DBNull.Value, byModel.dt.Rows.Cast<DataRow>().Single(r => (string)r["发动机号"] == other)["离站时间"]);
            // A range ending yesterday finds neither pass.
            Assert.Equal(0, Paged("过站记录_分页查询", 1, 100, new[] { P("@发动机号", ""), P("@机型号", model) }.Concat(Range(DateTime.Today.AddDays(-7), DateTime.Today.AddDays(-1))).ToArray()).items);
        }

        // ---------- 统计分析 ----------

        [Fact]
        public void Statistics_AnalysesByModelAndOrder_GridChartAndResidualOilFigures()
        {
            // Four residuals share model and order; a fifth, 10, has the same model but another
            // order.
            string model = Plant.NewId("TM-"), order = Plant.NewId("TO-");
            foreach (var r in new[] { 3m, 1m, 4m, 2m }) GroundRecord(Plant.NewId("TE-"), model, order, r);
            GroundRecord(Plant.NewId("TE-"), model, Plant.NewId("TX-"), 10m);

            using (var page = new UC_Statistics())
            using (Host(page))
            {
                // Stat reads a label's current text by field name.
                string Stat(string label) => Plant.Field<Label>(page, label).Text;
                Plant.Field<TextBox>(page, "txt_ModelNo").Text = model;
                Plant.Field<TextBox>(page, "txt_OrderNo").Text = order;
                Plant.Call(page, "btn_Analyze_Click", null, EventArgs.Empty);

                // Model and order: 1, 2, 3, 4 (even count: the median is the middle two's mean).
                Assert.Equal(4, Plant.Field<DataGridView>(page, "dgv_Data").Rows.Count);
                // The chart has one point per record, four here.
                Assert.Equal(4, Plant.Field<System.Collections.IList>(page, "_chartData").Count);
                // For 1, 2, 3, 4: the mean is 2.5; the median is (2 + 3) / 2 = 2.5; the range is
                // 3. Squared deviations 2.25 + 0.25 + 0.25 + 2.25 = 5, divided by 4, give a
                // variance of 1.25, and the square root of 1.25 is 1.1180.
                Assert.Equal(new[] { "最大值  4.0000", "最小值  1.0000", "平均值  2.5000", "中位数  2.5000", "极差    3.0000", "方差    1.2500", "标准差  1.1180", "样本数  4" },
                    new[] { "lbl_StatMax", "lbl_StatMin", "lbl_StatAvg", "lbl_StatMedian", "lbl_StatRange", "lbl_StatVariance", "lbl_StatStdDev", "lbl_StatCount" }.Select(Stat).ToArray());

                // Model only (the order hint counts as empty): 1, 2, 3, 4, 10 (odd count).
                var orderBox = Plant.Field<TextBox>(page, "txt_OrderNo");
                // The order box's Tag holds its hint; putting the hint in the box makes the order
                // filter empty.
                orderBox.Text = orderBox.Tag.ToString();
                Plant.Call(page, "btn_Analyze_Click", null, EventArgs.Empty);
                // For 1, 2, 3, 4, 10: the mean is 4 and the median is 3. Squared deviations 9 + 4
                // + 1 + 0 + 36 = 50, divided by 5, give a variance of 10, and its square root is
                // 3.1623.
                Assert.Equal(new[] { "最大值  10.0000", "平均值  4.0000", "中位数  3.0000", "方差    10.0000", "标准差  3.1623", "样本数  5" },
                    new[] { "lbl_StatMax", "lbl_StatAvg", "lbl_StatMedian", "lbl_StatVariance", "lbl_StatStdDev", "lbl_StatCount" }.Select(Stat).ToArray());
                var grid = Plant.Field<DataGridView>(page, "dgv_Data");
                // 序号 numbers the grid rows from 1 to 5.
                Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["序号"].Value).ToArray());
                Assert.Equal("OP10", grid.Rows[0].Cells["设备编号"].Value);

                // The chart paints its points without error.
                var chart = Plant.Field<Panel>(page, "pnl_Chart");
                // DrawToBitmap runs the chart's paint code; any exception thrown while drawing
                // fails the test.
                using (var bmp = new Bitmap(chart.Width, chart.Height))
                    chart.DrawToBitmap(bmp, new Rectangle(0, 0, chart.Width, chart.Height));

                // The export button lies inside its query bar, where the mouse reaches it.
                Assert.InRange(Plant.Field<Button>(page, "btn_Export").Right, 0, Plant.Field<Panel>(page, "pnl_QueryBar").ClientSize.Width);

                // A range without this model's data: the page says so and clears the figures and the chart.
                Plant.Field<DateTimePicker>(page, "dtp_End").Value = DateTime.Today.AddDays(-1);
                // An end date of yesterday leaves out every record, and the page shows a single
                // no-data box.
                Assert.Equal(new[] { "查询范围内无数据" }, AnsweringMessages(() => Plant.Call(page, "btn_Analyze_Click", null, EventArgs.Empty)));
                // The figures are reset to a dash and a count of 0.
                Assert.Equal(("最大值  —", "样本数  0"), (Stat("lbl_StatMax"), Stat("lbl_StatCount")));
                Assert.Equal(0, grid.Rows.Count);
                // The grid and the chart data are emptied along with the figures.
                Assert.Empty(Plant.Field<System.Collections.IList>(page, "_chartData"));
            }
        }

        // ---------- 日志查询 ----------

        [Fact]
        public void RunLog_QueriesByDatesTypeAndKeyword_ColoursRowsByType_AndRefreshResets()
        {
            string key = Plant.NewId("LOG-");
            // The out values are the log rows' AIDs, which the queries below compare.
            B_DB_Opera.SaveLog_Request("OP10", Log_Type.ZK_Alarm, "", Log_FromAndTo.PLC, Log_FromAndTo.ZK, "急停 " + key, out long alarmAid);
            B_DB_Opera.SaveLog_Request("OP20", Log_Type.ZK_Tip, "", Log_FromAndTo.ZK, Log_FromAndTo.PLC, "提示 " + key, out long tipAid);

            using (var page = new UC_LogRecord())
            using (Host(page))
            {
                var grid = Plant.Field<DataGridView>(page, "dgv_Data");
                var type = Plant.Field<ComboBox>(page, "cmb_Type");
                var keyword = Plant.Field<TextBox>(page, "txt_Keyword");
                var start = Plant.Field<DateTimePicker>(page, "dtp_Start");
                var end = Plant.Field<DateTimePicker>(page, "dtp_End");
                long[] Query()
                {
                    Plant.Call(page, "btn_Query_Click", null, EventArgs.Empty);
                    return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["AID"].Value)).OrderBy(a => a).ToArray();
                }
                DataGridViewRow Row(long aid) => grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt64(r.Cells["AID"].Value) == aid);

                // The start is ten minutes ago and the end is today, and both new entries are
                // still found.
                start.Value = DateTime.Now.AddMinutes(-10);
                end.Value = DateTime.Today;
                keyword.Text = key;
                // The AIDs are sorted ascending, so the alarm, logged first, comes first.
                Assert.Equal(new[] { alarmAid, tipAid }, Query());
                Assert.Equal("共 2 条记录", Plant.Field<Label>(page, "lbl_RecordCount").Text);
                // Each row's back colour follows its type: one colour for ZK_Alarm, another for
                // ZK_Tip.
                Assert.Equal(Color.FromArgb(254, 226, 226), Row(alarmAid).DefaultCellStyle.BackColor);
                Assert.Equal(Color.FromArgb(254, 249, 195), Row(tipAid).DefaultCellStyle.BackColor);
                Assert.Equal(("ZK_Tip", "OP20", "PLC"), (Row(tipAid).Cells["类型"].Value, Row(tipAid).Cells["工位号"].Value, Row(tipAid).Cells["TO"].Value));

                type.SelectedItem = "ZK_Alarm";
                // Filtering by ZK_Alarm leaves only the alarm entry.
                Assert.Equal(new[] { alarmAid }, Query());
                // The keyword also matches the station.
                type.SelectedItem = "ZK_Tip";
                keyword.Text = "OP20";
                // With ZK_Tip and the keyword OP20, the tip is found through its station and the
                // alarm is left out.
                var byStation = Query();
                Assert.Contains(tipAid, byStation);
                Assert.DoesNotContain(alarmAid, byStation);

                // The start picker shows only the date: a start later today still takes in today's
                // entries. A start tomorrow, or an end before today, leaves them out.
                type.SelectedIndex = 0; keyword.Text = key;
                // A start of 23:59 today still finds both entries, so only the date part of the
                // start counts.
                start.Value = DateTime.Today.AddHours(23).AddMinutes(59);
                Assert.Equal(new[] { alarmAid, tipAid }, Query());
                // A start tomorrow finds nothing.
                start.Value = DateTime.Today.AddDays(1);
                Assert.Empty(Query());
                // An end of yesterday finds nothing, even with a start three days back.
                start.Value = DateTime.Now.AddDays(-3); end.Value = DateTime.Today.AddDays(-1);
                Assert.Empty(Query());

                // 刷新: type 全部, keyword hint, last three days to tomorrow, queried again.
                Plant.Call(page, "btn_Refresh_Click", null, EventArgs.Empty);
                // The refresh puts back the type 全部 and the keyword hint.
                Assert.Equal(("全部", "关键字搜索..."), (type.Text, keyword.Text));
                // The end moves to tomorrow.
                Assert.Equal(DateTime.Today.AddDays(1), end.Value.Date);
                // The refresh queries again with no keyword, so both entries appear among the
                // rows.
                var all = grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["AID"].Value)).ToArray();
                Assert.Contains(alarmAid, all);
                Assert.Contains(tipAid, all);
            }
        }

        // ---------- 导出 ----------

        [Fact]
        public void Export_EachPagesFullQueryWritesAnXlsxThatReadsBackTheSame()
        {
            // One tag names a row on every page, so each export query has at least one row.
            string tag = Plant.NewId("EX-");
            SaveWorkpieceLikePage(null, tag, "导出", "5.5", "1.2", "0.85", "1", "0");
            Assert.True(SaveToolLikePage(null, tag, "导出", "", DateTime.Now.ToString("yyyy-MM-dd"), "2", out string msg), msg);
            HangingRecord(tag + "-E", tag, tag + "-O", 0.4m);
            GroundRecord(tag + "-G", tag, tag + "-O", 2m);
            B_DB_Opera.InsertStationRecord(tag + "-E", tag, tag + "-O", "T01", "OP10", "OP10-S7", 5m, 1m, 0.85m, "admin");
            B_DB_Opera.SaveLog_Request("OP10", Log_Type.ZK_Tip, "", Log_FromAndTo.ZK, Log_FromAndTo.ZK, "导出 " + tag, out _);

            // Each page's export query: page 1, page size 9999999, the page's filters.
            var dates = Range(DateTime.Today.AddDays(-7), DateTime.Today);
            // Each export query asks for page 1 with a page size of 9999999, so all matches fit on
            // one page.
            var exports = new List<(string sheet, DataTable dt)>
            {
                ("工件管理", Paged("工件管理_分页查询", 1, 9999999, P("@机型号", tag)).dt),
                ("工具管理", Paged("工具管理_分页查询", 1, 9999999, P("@工具名称", tag)).dt),
                ("称重记录", Paged("称重记录_分页查询", 1, 9999999, new[] { P("@发动机号", ""), P("@机型号", tag) }.Concat(dates).ToArray()).dt),
                ("过站记录", Paged("过站记录_分页查询", 1, 9999999, new[] { P("@发动机号", ""), P("@机型号", tag) }.Concat(dates).ToArray()).dt),
                ("统计分析", Paged("称重记录_分页查询", 1, 9999999, new[] { P("@发动机号", ""), P("@机型号", tag), P("@工单号", tag + "-O") }.Concat(dates).ToArray()).dt),
            };
            using (var page = new UC_LogRecord())
            {
                Plant.Field<TextBox>(page, "txt_Keyword").Text = tag;
                // BuildQuerySql is called through reflection with true, and its SQL is run
                // directly on the shared connection string.
                Assert.True(SQLCommon.ExecuteDataTable((string)Plant.Call(page, "BuildQuerySql", true), MesWorkForm.ConnectionString, out DataTable log, out msg), msg);
                exports.Add(("运行日志", log));
            }

            // The temporary folder is named by the tag, so parallel runs do not share files.
            string dir = Path.Combine(Path.GetTempPath(), tag);
            Directory.CreateDirectory(dir);
            // The finally deletes the folder and its files whether or not an assertion fails.
            try
            {
                foreach (var (sheet, dt) in exports)
                {
                    Assert.True(dt.Rows.Count > 0, sheet + " has no rows");
                    string file = Path.Combine(dir, sheet + ".xlsx");
                    // DataTableToExcel must return true for each sheet before the file is read
                    // back.
                    Assert.True(ExeclHelper.DataTableToExcel(dt, sheet, file), sheet);
                    DataTable back = ExeclHelper.ExcelToDataTable(file, sheet, true);
                    // Column names and their order must come back unchanged.
                    Assert.Equal(dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName), back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                    Assert.Equal(dt.Rows.Count, back.Rows.Count);
                    for (int r = 0; r < dt.Rows.Count; r++)
                        for (int c = 0; c < dt.Columns.Count; c++)
                        {
                            object v = dt.Rows[r][c];
                            // A DateTime is expected back in yyyy-MM-dd HH:mm:ss form; every other
                            // value is expected as its Convert.ToString text.
                            string expected = v is DateTime t ? t.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v);
                            Assert.Equal(expected, back.Rows[r][c]);
                        }
                }

                // After saving, the page opens the folder with the Explorer stand-in.
                using (var explorer = Process.Start("explorer.exe", "/select,\"" + Path.Combine(dir, "工件管理.xlsx") + "\""))
                {
                    // The process must exit within 10 seconds with code 0.
                    Assert.True(explorer.WaitForExit(10000));
                    Assert.Equal(0, explorer.ExitCode);
                }
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
