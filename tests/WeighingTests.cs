/*
 * Drives the weighing jobs end to end through PLC signals and checks the rows left in 过站记录, 称重记录,
 * the curve tables, 设备状态记录 and the run log. Each test adds its own workpiece through 工件管理_增加 and
 * uses fresh engine and model names, so rows are found by those names without clearing any table.
 * The helpers follow the station handshake in order: Present writes the workpiece, RequestWork
 * raises 44 and waits for 66, and RequestSave writes the weight, raises 19 and reads 21 once 20 is
 * up. Reset, always in a finally, lowers the inputs and settles. The oil figures follow drained =
 * (before − after) / density and residual = 加油量 − 抽油量 − drained, judged against the workpiece's
 * limits.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace IxraDex.Tests
{
    /// <summary>
    /// The weighing jobs, played as a person plays the PLC in the monitor window: the
    /// signals are written into the engine, its scan raises the changes into MesWorkForm's
    /// handlers, and the tests wait for the PLC outputs and the database rows. The signals are
    /// shared by every test (one engine per run), so each test puts back what it set.
    /// </summary>
    public class WeighingTests
    {
        /// <summary>
        /// The exact request text logged for a 44 trigger; the log queries below match rows on it.
        /// </summary>
        private const string RequestWorkText = "触发信号【44-请求工作】";

        // ---------------------------------------------------------------- helpers

        private static bool B(string op, int code) => Convert.ToBoolean(Plant.Read(op, code));
        private static int I(string op, int code) => Convert.ToInt32(Plant.Read(op, code));

        /// <summary>A workpiece row made with the program's own procedure; returns its unique model name.</summary>
        private static string AddWorkpiece(decimal addOil, decimal extractOil, decimal density, decimal upper, decimal lower)
        {
            // A unique model name for each call keeps one test's workpiece out of another test's
            // lookups.
            string model = Plant.NewId("M");
            var spar = new[]
            {
                new SqlParameter("@机型号", model), new SqlParameter("@说明", "称重测试"),
                new SqlParameter("@加油量", addOil), new SqlParameter("@抽油量", extractOil),
                new SqlParameter("@密度", density),
                new SqlParameter("@残油量上限", upper), new SqlParameter("@残油量下限", lower)
            };
            // If the procedure fails, its own message becomes the assertion text.
            Assert.True(SqlOperation.ExecuteStoredProcedure("工件管理_增加", spar, out DataTable _, out string msg), msg);
            return model;
        }

        /// <summary>The workpiece the PLC presents at a station (10/11/39/80).</summary>
        private static void Present(string op, string engine, string model, string order = "WO-1", string pallet = "P-1")
        {
            // Engine, model, order and pallet must all be in place before 44 rises, because the
            // work handler reads them at that moment.
            Plant.Write(op, 10, engine);
            Plant.Write(op, 11, model);
            Plant.Write(op, 39, order);
            Plant.Write(op, 80, pallet);
        }

        private static void RequestWork(string op)
        {
            // If 66 never rises, the failure message names the code that was waited for.
            Plant.Write(op, 44, true);
            Assert.True(Plant.WaitUntil(() => B(op, 66)), op + ": 66 (允许工作) not set");
        }

        /// <summary>Weight on 100140, 19 → 1, waits for 20; returns 21 as it stood when 20 came.</summary>
        private static int RequestSave(string op, double weight)
        {
            // The weight is written before 19 rises, so the save handler reads this value and not
            // the previous one.
            Plant.Write(op, 100140, weight);
            Plant.Write(op, 19, true);
            // Only 20 is waited for; 21 is read afterwards.
            Assert.True(Plant.WaitUntil(() => B(op, 20)), op + ": 20 (保存完成) not set");
            return I(op, 21);
        }

        /// <summary>Puts the station's inputs back to rest and waits for the program to clear its outputs.</summary>
        private static void Reset(string op)
        {
            // Every input a test may have raised is lowered, and 112 is zeroed because refusal
            // codes are left on it.
            Plant.Write(op, 44, false);
            Plant.Write(op, 19, false);
            Plant.Write(op, 2, false);
            Plant.Write(op, 112, 0);
            // The wait is not asserted, so a reset inside a finally never hides the test's own
            // failure with a new one.
            Plant.WaitUntil(() => !B(op, 66) && !B(op, 20) && I(op, 21) == 0);
            Settle();
        }

        /// <summary>
        /// Lets the scan see the last writes (so the next 0 → 1 is a change) and lets the handlers it
        /// queued on the thread pool run before the next step: an item queued now starts after them.
        /// </summary>
        private static void Settle()
        {
            Thread.Sleep(150);
            using (var done = new ManualResetEvent(false))
            {
                ThreadPool.QueueUserWorkItem(_ => done.Set());
                // The 10 s bound keeps a starved pool from hanging the test; a timeout here goes
                // unreported.
                done.WaitOne(10000);
            }
        }

        /// <summary>OP10 work + save (before oil), then OP20 work + save (after oil); returns OP20's 21.</summary>
        private static int WeighHanging(string engine, string model, double before, double after)
        {
            // OP10 must answer 1 for the before-oil save before OP20 is tried. A failure at OP10
            // still resets OP10 and skips OP20 entirely.
            try
            {
                Present("OP10", engine, model);
                RequestWork("OP10");
                Assert.Equal(1, RequestSave("OP10", before));
            }
            finally { Reset("OP10"); }
            try
            {
                Present("OP20", engine, model);
                RequestWork("OP20");
                // OP20's 21 is the pass flag: 1 inside the limits and 2 outside, as the after-oil
                // tests check.
                return RequestSave("OP20", after);
            }
            finally { Reset("OP20"); }
        }

        /// <summary>
        /// Any count other than one row fails here, so duplicate and missing rows are both caught.
        /// </summary>
        private static DataRow Single(string sql, params object[] values)
        {
            DataTable dt = Plant.Query(sql, values);
            Assert.Equal(1, dt.Rows.Count);
            return dt.Rows[0];
        }

        private static DataRow WeighingRecord(string engine) =>
            Single("SELECT * FROM [称重记录] WHERE [发动机号]=@p0", engine);

        /// <summary>
        /// Returns the first column of the first row, which suits COUNT(*) queries.
        /// </summary>
        private static int Count(string sql, params object[] values) =>
            Convert.ToInt32(Plant.Query(sql, values).Rows[0][0]);

        /// <summary>
        /// The value is converted to decimal, so comparisons with decimal literals such as 3.5m are
        /// exact.
        /// </summary>
        private static decimal D(DataRow r, string col) => Convert.ToDecimal(r[col]);

        // ---------------------------------------------------------------- request work

        [Fact]
        public void RequestWork_OnOP10_OpensPassAndHangingRecord_Sets66AndLogs_44Off_Clears66()
        {
            // Workpiece: 加油量 25, 抽油量 1.5, density 0.85, residual limits 4 (upper) and 3 (lower);
            // the record must copy these figures.
            string model = AddWorkpiece(25m, 1.5m, 0.85m, 4m, 3m);
            string engine = Plant.NewId("E");
            string order = Plant.NewId("W");
            try
            {
                // A unique order and a named pallet show that both are copied from the signals
                // into the pass row.
                Present("OP10", engine, model, order, "P-07");
                RequestWork("OP10");

                DataRow pass = Single("SELECT * FROM [过站记录] WHERE [发动机号]=@p0", engine);
                Assert.Equal("OP10", pass["工位号"]);
                Assert.Equal("放油前", pass["工位名称"]);
                Assert.Equal(model, pass["机型号"]);
                Assert.Equal(order, pass["工单号"]);
                Assert.Equal("P-07", pass["托盘号"]);
                // 离站时间 stays null while the engine is at the station; the save fills it in, as the
                // next test shows.
                Assert.Equal(DBNull.Value, pass["离站时间"]);
                Assert.Equal(25m, D(pass, "加油量"));
                Assert.Equal(1.5m, D(pass, "抽油量"));
                Assert.Equal(0.85m, D(pass, "油密度"));

                DataRow rec = WeighingRecord(engine);
                Assert.Equal("空中", rec["称重类型"]);
                Assert.Equal("OP10", rec["工位号"]);
                Assert.Equal(model, rec["机型号"]);
                Assert.Equal(order, rec["工单号"]);
                Assert.Equal(25m, D(rec, "加油量"));
                Assert.Equal(1.5m, D(rec, "抽油量"));
                Assert.Equal(0.85m, D(rec, "密度"));
                Assert.Equal(4m, D(rec, "残油量上限"));
                Assert.Equal(3m, D(rec, "残油量下限"));
                // 进站重量 and 是否完成 start at 0 and are only filled by the OP10 and OP20 saves.
                Assert.Equal(0m, D(rec, "进站重量"));
                Assert.Equal(0, Convert.ToInt32(rec["是否完成"]));

                // The same request text is logged by every test, so the row is narrowed to this
                // engine by searching the response.
                DataRow log = Single("SELECT [请求内容],[响应内容] FROM [记录_日志_项目运行日志] " +
                                     "WHERE [工位号]='OP10' AND [请求内容]=@p0 AND [响应内容] LIKE @p1",
                                     RequestWorkText, "%" + engine + "%");
                Assert.Contains("读取工件：发动机=" + engine + "，机型=" + model, log["响应内容"].ToString());
                Assert.Contains("放油前准备完成", log["响应内容"].ToString());

                // Lowering 44 while the engine is still at the station must drop 66 by itself,
                // before Reset runs.
                Plant.Write("OP10", 44, false);
                Assert.True(Plant.WaitUntil(() => !B("OP10", 66)), "44 → 0 did not clear 66");
            }
            finally { Reset("OP10"); }
        }

        [Fact]
        public void RequestWork_ModelNotInWorkpieces_Writes112Code3_AndNothingElse()
        {
            string engine = Plant.NewId("E");
            string model = Plant.NewId("NoSuchModel");
            try
            {
                Present("OP10", engine, model);
                // 44 is written directly instead of through RequestWork, because 66 must not rise
                // here.
                Plant.Write("OP10", 44, true);
                // The handler reports the unknown model on 112 with the value 3.
                Assert.True(Plant.WaitUntil(() => I("OP10", 112) == 3), "112 is not 3");
                // The handler has finished: its last step after 112 is the log response.
                Assert.True(Plant.WaitUntil(() => Count("SELECT COUNT(*) FROM [记录_日志_项目运行日志] " +
                    "WHERE [请求内容]=@p0 AND [响应内容] LIKE @p1", RequestWorkText, "%未找到机型[" + model + "]%") == 1));
                // The handler has finished, so no 66 and no rows show it stopped before any write.
                Assert.False(B("OP10", 66));
                Assert.Equal(0, Count("SELECT COUNT(*) FROM [称重记录] WHERE [发动机号]=@p0", engine));
                Assert.Equal(0, Count("SELECT COUNT(*) FROM [过站记录] WHERE [发动机号]=@p0", engine));
            }
            finally { Reset("OP10"); }
        }

        // ---------------------------------------------------------------- request save (before oil)

        [Fact]
        public void RequestSave_OnOP10_ClosesPassWithWeight_StoresBeforeOilWeight_Writes21Then20_19OffClears()
        {
            string model = AddWorkpiece(25m, 1.5m, 0.85m, 4m, 3m);
            string engine = Plant.NewId("E");
            try
            {
                Present("OP10", engine, model);
                RequestWork("OP10");
                // 100180 is stored as 水含量 at save time, so it has to be set before 19 rises.
                Plant.Write("OP10", 100180, 0.25);

                // 21 is written before 20, so it holds the result once 20 is seen.
                Assert.Equal(1, RequestSave("OP10", 180.5));

                DataRow pass = Single("SELECT * FROM [过站记录] WHERE [发动机号]=@p0", engine);
                Assert.NotEqual(DBNull.Value, pass["离站时间"]);
                // 停站时间 is the stay between arrival and departure and is never negative.
                Assert.True(Convert.ToInt32(pass["停站时间"]) >= 0);
                Assert.Equal(180.5m, D(pass, "称重重量"));

                DataRow rec = WeighingRecord(engine);
                Assert.Equal(180.5m, D(rec, "进站重量"));
                Assert.Equal(0.25m, D(rec, "水含量"));
                Assert.NotEqual(DBNull.Value, rec["放油前时间"]);
                Assert.Equal(0, Convert.ToInt32(rec["是否完成"]));

                // Lowering 19 must clear both 20 and 21, ready for the next save's 0 → 1 change.
                Plant.Write("OP10", 19, false);
                Assert.True(Plant.WaitUntil(() => !B("OP10", 20) && I("OP10", 21) == 0), "19 → 0 did not clear 20 and 21");
            }
            finally
            {
                // 100180 is zeroed before Reset, so a later save does not record this water value.
                Plant.Write("OP10", 100180, 0.0);
                Reset("OP10");
            }
        }

        // ---------------------------------------------------------------- after oil on OP20

        [Fact]
        public void AfterOil_OnOP20_ComputesDrainedAndResidual_PassInsideLimits_FailOutsideWithReason()
        {
            // (180.5 − 163.5) / 0.85 = 20 L drained, 25 − 1.5 − 20 = 3.5 L left: inside [3, 4].
            string model = AddWorkpiece(25m, 1.5m, 0.85m, 4m, 3m);
            string good = Plant.NewId("E");
            Assert.Equal(1, WeighHanging(good, model, 180.5, 163.5));

            DataRow rec = WeighingRecord(good);
            Assert.Equal(180.5m, D(rec, "进站重量"));
            Assert.Equal(163.5m, D(rec, "离站重量"));
            Assert.Equal(20m, D(rec, "放油量"));
            Assert.Equal(3.5m, D(rec, "残油量"));
            // 合格标志 1, 是否完成 1 and 完成工位号 OP20 mark the record as finished at the after-oil station.
            Assert.Equal(1, Convert.ToInt32(rec["合格标志"]));
            Assert.Equal(1, Convert.ToInt32(rec["是否完成"]));
            Assert.Equal("OP20", rec["完成工位号"]);
            DataRow pass20 = Single("SELECT * FROM [过站记录] WHERE [发动机号]=@p0 AND [工位号]='OP20'", good);
            Assert.Equal("放油后", pass20["工位名称"]);
            Assert.Equal(163.5m, D(pass20, "称重重量"));

            // (180.5 − 165.2) / 0.85 = 18 L drained, 25 − 1.5 − 18 = 5.5 L left: above 4.
            string bad = Plant.NewId("E");
            // Same model and before weight, but a heavier after weight: less oil is drained, the
            // residual is over the limit, and 21 is 2.
            Assert.Equal(2, WeighHanging(bad, model, 180.5, 165.2));

            rec = WeighingRecord(bad);
            Assert.Equal(18m, D(rec, "放油量"));
            Assert.Equal(5.5m, D(rec, "残油量"));
            Assert.Equal(2, Convert.ToInt32(rec["合格标志"]));
            // 判定说明 holds the reason text, and the OP20 save log must carry it right after the
            // flag.
            string reason = rec["判定说明"].ToString();
            Assert.Contains("超出范围", reason);
            DataRow log = Single("SELECT [响应内容] FROM [记录_日志_项目运行日志] WHERE [工位号]='OP20' " +
                                 "AND [请求内容]='触发信号【19-请求保存】' AND [响应内容] LIKE @p0", "%" + bad + "%");
            Assert.Contains("合格标志=2，" + reason, log["响应内容"].ToString());
        }

        [Fact]
        public void AfterOil_ResidualExactlyAtALimitPasses_JustOutsideFails()
        {
            // Density 1: drained = before − after; residual = 25 − 1.5 − drained, limits [3.5, 4.5].
            string model = AddWorkpiece(25m, 1.5m, 1m, 4.5m, 3.5m);
            // With a before weight of 100, drained = 100 − after. For example, 79.9999 gives
            // 20.0001 drained and 23.5 − 20.0001 = 3.4999 left, below 3.5.
            var cases = new[]
            {
                (after: 80.0,    residual: 3.5m,    flag: 1),   // at the lower limit
                (after: 79.9999, residual: 3.4999m, flag: 2),   // just below it
                (after: 81.0,    residual: 4.5m,    flag: 1),   // at the upper limit
                (after: 81.0001, residual: 4.5001m, flag: 2),   // just above it
            };
            foreach (var c in cases)
            {
                string engine = Plant.NewId("E");
                // A fresh engine for each case lets WeighingRecord find exactly that case's row.
                int flag = WeighHanging(engine, model, 100.0, c.after);
                DataRow rec = WeighingRecord(engine);
                // Residual and flag are compared as one tuple, so a mismatch shows both. The
                // limits count as inside at both ends, and the residual must match to four
                // decimals.
                Assert.Equal((c.residual, c.flag), (D(rec, "残油量"), flag));
                Assert.Equal(c.flag, Convert.ToInt32(rec["合格标志"]));
            }
        }

        [Fact]
        public void RequestWork_OnOP20_WithoutBeforeOilRecord_Writes112Code3()
        {
            string model = AddWorkpiece(25m, 1.5m, 0.85m, 4m, 3m);
            string engine = Plant.NewId("E");
            try
            {
                // No OP10 save has happened for this engine, so OP20 has no 空中 record to continue
                // from.
                Present("OP20", engine, model);
                Plant.Write("OP20", 44, true);
                Assert.True(Plant.WaitUntil(() => I("OP20", 112) == 3), "112 is not 3");
                Assert.True(Plant.WaitUntil(() => Count("SELECT COUNT(*) FROM [记录_日志_项目运行日志] " +
                    "WHERE [请求内容]=@p0 AND [响应内容] LIKE @p1", RequestWorkText, "%未找到发动机[" + engine + "]的空中称重记录%") == 1));
                Assert.False(B("OP20", 66));
                // The refusal creates no weighing record at all.
                Assert.Equal(0, Count("SELECT COUNT(*) FROM [称重记录] WHERE [发动机号]=@p0", engine));
            }
            finally { Reset("OP20"); }
        }

        // ---------------------------------------------------------------- ground weighing

        [Fact]
        public void GroundWeighing_OneStationWorkAndSave_GiveTheCommentsFigures()
        {
            // WeighingType is static and shared by every test, so it is saved here and put back in
            // finally.
            string saved = MesWorkForm.WeighingType;
            MesWorkForm.WeighingType = "Ground";
            string model = AddWorkpiece(25m, 1.5m, 0.85m, 4m, 3m);
            string engine = Plant.NewId("E");
            try
            {
                // Ground weighing uses one station: work at OP20 opens the 地面 record itself, with
                // no OP10 step.
                Present("OP20", engine, model);
                RequestWork("OP20");
                DataRow rec = WeighingRecord(engine);
                Assert.Equal("地面", rec["称重类型"]);
                Assert.Equal("OP20", rec["工位号"]);
                Assert.Equal("地面", Single("SELECT [工位名称] FROM [过站记录] WHERE [发动机号]=@p0", engine)[0]);

                // 17.0 kg / 0.85 = 20 L, 25 − 1.5 − 20 = 3.5 L: inside [3, 4].
                Assert.Equal(1, RequestSave("OP20", 17.0));
                rec = WeighingRecord(engine);
                // In ground mode the single weight is the drained oil mass, and it is stored as
                // 离站重量.
                Assert.Equal(17m, D(rec, "离站重量"));
                Assert.Equal(20m, D(rec, "放油量"));
                Assert.Equal(3.5m, D(rec, "残油量"));
                Assert.Equal(1, Convert.ToInt32(rec["合格标志"]));
                Assert.Equal(1, Convert.ToInt32(rec["是否完成"]));
                Assert.Equal(17m, D(Single("SELECT [称重重量] FROM [过站记录] WHERE [发动机号]=@p0", engine), "称重重量"));
            }
            finally
            {
                Reset("OP20");
                MesWorkForm.WeighingType = saved;
            }
        }

        // ---------------------------------------------------------------- live curve

        [Fact]
        public void Curve_ArrivalSamplesInBatches_SaveLinksTheSegmentWithItsStatistics()
        {
            string model = AddWorkpiece(25m, 1.5m, 0.85m, 4m, 3m);
            string engine = Plant.NewId("E");
            try
            {
                Present("OP10", engine, model);
                // A weight is on 100220 before 2 rises, so the first samples have a known value.
                Plant.Write("OP10", 100220, 12.5);
                // Raising 2 starts a curve segment for the engine just presented.
                Plant.Write("OP10", 2, true);

                long seg = 0;
                Assert.True(Plant.WaitUntil(() =>
                {
                    DataTable s = Plant.Query("SELECT [ID] FROM [称重曲线段] WHERE [发动机号]=@p0", engine);
                    // seg is set only when exactly one segment row exists for this engine.
                    if (s.Rows.Count == 1) seg = Convert.ToInt64(s.Rows[0][0]);
                    return seg > 0;
                }), "no 称重曲线段 row");
                // Sleeps of 700 ms spread the weights 12.5, 14 and 11 across the sampling, so the
                // segment sees all three.
                Thread.Sleep(700);
                Plant.Write("OP10", 100220, 14.0);
                Thread.Sleep(700);
                Plant.Write("OP10", 100220, 11.0);

                // Points arrive ten at a time: the first count seen above 0 is 10, about 200 ms apart.
                int first = 0;
                // The count is assigned inside the lambda, so the first nonzero value seen is kept
                // for the check below.
                Assert.True(Plant.WaitUntil(() => (first = Count("SELECT COUNT(*) FROM [称重曲线点] WHERE [段ID]=@p0", seg)) > 0));
                Assert.Equal(10, first);
                DataRow span = Single("SELECT MIN([序号]) a, MAX([序号]) b, " +
                    "TIMESTAMPDIFF(MICROSECOND, MIN([采样时间]), MAX([采样时间])) / 1000 ms FROM [称重曲线点] WHERE [段ID]=@p0", seg);
                // Sample numbers run from 1 to 10 in the first batch. Nine gaps of about 200 ms
                // make roughly 1.8 s, inside the 1.7–4 s range allowed.
                Assert.Equal((1, 10), (Convert.ToInt32(span["a"]), Convert.ToInt32(span["b"])));
                Assert.InRange(Convert.ToDouble(span["ms"]), 1700, 4000);

                // Work and save come after the segment has started, and the save links the segment
                // to the record it writes.
                RequestWork("OP10");
                Assert.Equal(1, RequestSave("OP10", 180.5));

                long recId = Convert.ToInt64(WeighingRecord(engine)["ID"]);
                DataRow s1 = Single("SELECT * FROM [称重曲线段] WHERE [ID]=@p0", seg);
                DataRow pts = Single("SELECT COUNT(*) n, MAX([重量]) mx, MIN([重量]) mn, CAST(AVG([重量]) AS DECIMAL(18,4)) av " +
                                     "FROM [称重曲线点] WHERE [段ID]=@p0", seg);
                Assert.Equal(recId, Convert.ToInt64(s1["称重记录ID"]));
                Assert.Equal(0, Convert.ToInt32(s1["是否异常"]));
                Assert.NotEqual(DBNull.Value, s1["结束时间"]);
                // The segment's count and statistics are checked against the stored points
                // themselves, so they cover every batch written up to the save.
                Assert.True(Convert.ToInt32(s1["点数"]) >= 10);
                Assert.Equal(Convert.ToInt32(pts["n"]), Convert.ToInt32(s1["点数"]));
                // 14 and 11 are the extremes written above; 12.5 lies between them.
                Assert.Equal(14m, D(s1, "最大重量"));
                Assert.Equal(11m, D(s1, "最小重量"));
                Assert.Equal(D(pts, "av"), D(s1, "平均重量"));
                Assert.Equal(D(pts, "mx"), D(s1, "最大重量"));
                Assert.Equal(D(pts, "mn"), D(s1, "最小重量"));
            }
            finally
            {
                Reset("OP10");
                // 100220 is zeroed after the reset, so no later segment starts with this weight.
                Plant.Write("OP10", 100220, 0.0);
            }
        }

        [Fact]
        public void Curve_ArrivalResetWithoutSave_EndsTheSegmentUnlinkedAndAbnormal()
        {
            string engine = Plant.NewId("E");
            try
            {
                // The model is never added, so opening a segment does not depend on a known
                // workpiece.
                Present("OP20", engine, Plant.NewId("M"));
                Plant.Write("OP20", 100220, 9.5);
                Plant.Write("OP20", 2, true);
                long seg = 0;
                Assert.True(Plant.WaitUntil(() =>
                {
                    DataTable s = Plant.Query("SELECT [ID] FROM [称重曲线段] WHERE [发动机号]=@p0", engine);
                    if (s.Rows.Count == 1) seg = Convert.ToInt64(s.Rows[0][0]);
                    return seg > 0;
                }), "no 称重曲线段 row");
                // The 500 ms pause lets samples build up before the reset.
                Thread.Sleep(500);

                // Lowering 2 without any save ends the segment with no record linked.
                Plant.Write("OP20", 2, false);
                Assert.True(Plant.WaitUntil(() => Plant.Query("SELECT 1 FROM [称重曲线段] WHERE [ID]=@p0 AND [结束时间] IS NOT NULL", seg).Rows.Count == 1),
                    "the segment was not ended");
                DataRow s1 = Single("SELECT * FROM [称重曲线段] WHERE [ID]=@p0", seg);
                Assert.Equal(DBNull.Value, s1["称重记录ID"]);
                Assert.Equal(1, Convert.ToInt32(s1["是否异常"]));
                Assert.Equal("未关联称重记录", s1["异常说明"]);
                // The samples still buffered at the reset are written before the segment ends.
                int n = Convert.ToInt32(s1["点数"]);
                Assert.True(n > 0);
                Assert.Equal(n, Count("SELECT COUNT(*) FROM [称重曲线点] WHERE [段ID]=@p0", seg));
                // Every sample was 9.5, so the average is exactly 9.5.
                Assert.Equal(9.5m, D(s1, "平均重量"));
            }
            finally
            {
                Reset("OP20");
                Plant.Write("OP20", 100220, 0.0);
            }
        }

        // ---------------------------------------------------------------- heartbeat, device status

        [Fact]
        public void Heartbeat14_IsEchoedOn15_And203ChangeRecordsTheDeviceStatus()
        {
            try
            {
                // 15 has to follow 14 in both directions, not only on the rising edge.
                Plant.Write("OP20", 14, true);
                Assert.True(Plant.WaitUntil(() => B("OP20", 15)), "15 did not follow 14 → 1");
                Plant.Write("OP20", 14, false);
                Assert.True(Plant.WaitUntil(() => !B("OP20", 15)), "15 did not follow 14 → 0");

                // A random status of 1000 or more makes the row unique to this run, and the
                // one-minute window ignores older rows with the same value.
                int status = new Random().Next(1000, 1000000);
                Plant.Write("OP10", 203, status);
                Assert.True(Plant.WaitUntil(() => Count("SELECT COUNT(*) FROM [设备状态记录] WHERE [工位号]='OP10' AND [设备状态]=@p0 " +
                    "AND [变化时间] > NOW(3) - INTERVAL 1 MINUTE", status.ToString()) == 1), "no 设备状态记录 row");
            }
            finally
            {
                // The heartbeat and status are put back so later tests start from rest.
                Plant.Write("OP20", 14, false);
                Plant.Write("OP10", 203, 0);
                Settle();
            }
        }

        // ---------------------------------------------------------------- barcode

        [Fact]
        public void BarcodeScan_WritesCodeTo102500_Pulses100016ForAboutOneSecond_AndLogsIt()
        {
            // The program joins BarcodeManager.OnBarcodeScanned to this handler in its constructor
            // (login window first), which tests cannot run, so the handler is called as that hook does.
            string code = Plant.NewId("BC");
            try
            {
                var sw = Stopwatch.StartNew();
                // The handler is called on the test thread, so 102500 and 100016 can be checked as
                // soon as it returns.
                Plant.Form.Barcode_HandleScan("OP10", code);
                Assert.Equal(code, Plant.Read("OP10", 102500));
                Assert.True(B("OP10", 100016));
                Assert.True(Plant.WaitUntil(() => !B("OP10", 100016), 5000), "100016 was not cleared");
                // 900 to 3000 ms brackets a pulse of about one second plus the polling and scan
                // delay.
                Assert.InRange(sw.ElapsedMilliseconds, 900, 3000);

                DataRow log = Single("SELECT [请求内容],[响应内容] FROM [记录_日志_项目运行日志] WHERE [工位号]='OP10' AND [请求内容]=@p0",
                                     "扫码枪触发【OP10】码值=" + code);
                Assert.Contains("扫码完成：码值=" + code, log["响应内容"].ToString());
            }
            finally
            {
                // 102500 is emptied so a later scan's code is written into a cleared signal.
                Plant.Write("OP10", 102500, "");
                Settle();
            }
        }
    }
}
