/*
 * Shows a filtered query result three ways: as a grid, as summary statistics and as a hand-drawn
 * line chart. The analyze button sends the date range and the two text filters to a stored
 * procedure and binds the returned table to the grid. It then computes statistics into the
 * side-card labels and rebuilds the point list that the chart panel's Paint handler draws.
 * CalculateStatistics must run before the repaint, because the dashed average line reads the mean
 * it stores in _avgValue. An empty result clears the point list, so Paint draws a centered hint
 * instead of points. Export runs the same query again with the current inputs and passes it to
 * CrudHelper.ExportToExcel as a callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    /// <summary>
    /// 统计分析 - 趋势图 + 统计指标，数据来自SqlServer
    /// </summary>
    public class UC_Statistics : UserControl
    {
        #region 颜色常量

        /// <summary>
        /// Palette shared by the chart drawing and the statistics labels; CLR_AVG_LINE draws both
        /// the dashed mean line and its label.
        /// </summary>
        private static readonly Color CLR_PRIMARY = Color.FromArgb(74, 144, 217);
        private static readonly Color CLR_PRIMARY_DARK = Color.FromArgb(30, 58, 95);
        private static readonly Color CLR_AVG_LINE = Color.FromArgb(245, 158, 11);
        private static readonly Color CLR_GRID = Color.FromArgb(236, 239, 243);
        private static readonly Color CLR_TEXT = Color.FromArgb(55, 65, 81);
        private static readonly Color CLR_TEXT_LIGHT = Color.FromArgb(107, 114, 128);
        private static readonly Color CLR_DOT_FILL = Color.FromArgb(74, 144, 217);
        private static readonly Color CLR_CARD_BG = Color.FromArgb(248, 250, 252);

        #endregion

        #region 控件声明

        private Panel pnl_QueryBar;
        private Label lbl_DateFrom;
        private DateTimePicker dtp_Start;
        private Label lbl_DateTo;
        private DateTimePicker dtp_End;
        private TextBox txt_ModelNo;
        private TextBox txt_OrderNo;
        private Button btn_Analyze;
        private Button btn_Export;

        private Panel pnl_ChartArea;
        private Panel pnl_Chart;
        private Label lbl_ChartTitle;

        private Panel pnl_StatsCard;
        private Label lbl_StatsTitle;
        private Label lbl_StatMax, lbl_StatMin, lbl_StatAvg;
        private Label lbl_StatMedian, lbl_StatRange;
        private Label lbl_StatVariance, lbl_StatStdDev;
        private Label lbl_StatCount;

        private DataGridView dgv_Data;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 字段

        /// <summary>
        /// One entry per returned row, in row order, rebuilt by BuildChartData; Paint places each
        /// point by its index in this list and plots its value.
        /// </summary>
        private List<(DateTime date, double value, string label)> _chartData = new List<(DateTime, double, string)>();
        /// <summary>
        /// Mean written by CalculateStatistics and read by Paint for the dashed line;
        /// ClearStatLabels does not reset it, but Paint only uses it while _chartData has points.
        /// </summary>
        private double _avgValue = 0;

        #endregion

        #region 构造

        public UC_Statistics()
        {
            // InitColumns must follow InitializeComponent, because dgv_Data is only created there.
            InitializeComponent();
            InitColumns();
            // Default range is the last 30 days up to today.
            dtp_Start.Value = DateTime.Today.AddDays(-30);
            dtp_End.Value = DateTime.Today;
            pnl_Chart.Paint += pnl_Chart_Paint;
            // The whole chart layout is computed from the panel's current size, so any resize
            // needs a full repaint.
            pnl_Chart.Resize += (s, ev) => pnl_Chart.Invalidate();

            // 设置 TextBox 占位提示
            SetHint(txt_ModelNo, "机型号筛选...");
            SetHint(txt_OrderNo, "订单号筛选...");
        }

        /// <summary>
        /// 为 TextBox 设置占位提示（灰色提示文本）
        /// </summary>
        private void SetHint(TextBox txt, string hint)
        {
            // The hint is stored in Tag so GetHintValue can recognise placeholder text later and
            // report it as empty.
            txt.Tag = hint;
            txt.Text = hint;
            txt.ForeColor = Color.FromArgb(156, 163, 175);

            txt.GotFocus += (s, e) =>
            {
                // Only clears the box when it still shows the hint, so text the user has typed
                // survives a refocus.
                if (txt.Text == hint)
                {
                    txt.Text = "";
                    txt.ForeColor = CLR_PRIMARY_DARK;
                }
            };

            txt.LostFocus += (s, e) =>
            {
                // Empty or whitespace-only input brings back the grey hint on blur.
                if (string.IsNullOrWhiteSpace(txt.Text))
                {
                    txt.Text = hint;
                    txt.ForeColor = Color.FromArgb(156, 163, 175);
                }
            };
        }

        /// <summary>
        /// 判断 TextBox 当前是否为提示文本（视为空值）
        /// </summary>
        private string GetHintValue(TextBox txt)
        {
            // Returns "" while the box shows its hint; otherwise the trimmed text. For example, "
            // A12 " gives "A12". Typing exactly the hint text also yields "".
            return txt.Text == txt.Tag?.ToString() ? "" : txt.Text.Trim();
        }

        #endregion

        #region 初始化

        private void InitColumns()
        {
            // With auto-generation off, only the columns below appear; each one binds to the table
            // column named in DataPropertyName. 序号 has no binding and is filled by FillRowNumbers,
            // and ID stays hidden.
            dgv_Data.AutoGenerateColumns = false;
            dgv_Data.Columns.Clear();
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "序号", HeaderText = "序号", Width = 50, FillWeight = 30 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "ID", HeaderText = "ID", DataPropertyName = "ID", Visible = false });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "测试时间", HeaderText = "检测时间", DataPropertyName = "测试时间", FillWeight = 100 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "发动机号", HeaderText = "工件编号", DataPropertyName = "发动机号", FillWeight = 100 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "订单号", HeaderText = "订单号", DataPropertyName = "订单号", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "机型号", HeaderText = "机型号", DataPropertyName = "机型号", FillWeight = 70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "残留量", HeaderText = "机油残留(mg)", DataPropertyName = "残留量", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "设备编号", HeaderText = "设备编号", DataPropertyName = "设备编号", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "操作员", HeaderText = "操作员", DataPropertyName = "操作员", FillWeight = 60 });
        }

        #endregion

        #region 查询 + 统计

        private void btn_Analyze_Click(object sender, EventArgs e)
        {
            try
            {
                // The procedure declares these two output parameters, so they must be supplied;
                // their values are not read here.
                var paramOut0 = new SqlParameter("@PageCount", SqlDbType.Int) { Direction = ParameterDirection.Output };
                var paramOut1 = new SqlParameter("@ItemCount", SqlDbType.Int) { Direction = ParameterDirection.Output };
                // Page 1 with page size 9999999 pulls the whole range in one call. The end bound is
                // the day after the picked date, so the chosen end day is covered.
                var ps = new SqlParameter[]
                {
                    new SqlParameter("@发动机号", ""),
                    new SqlParameter("@机型号", GetHintValue(txt_ModelNo)),
                    new SqlParameter("@工单号", GetHintValue(txt_OrderNo)),
                    new SqlParameter("@开始时间", dtp_Start.Value.ToString("yyyy-MM-dd")),
                    new SqlParameter("@结束时间", dtp_End.Value.AddDays(1).ToString("yyyy-MM-dd")),
                    new SqlParameter("@PageCurrent", 1),
                    new SqlParameter("@PageSize", 9999999),
                    paramOut0, paramOut1
                };

                // Errors thrown during the call land in the catch below; msg is not inspected.
                SqlOperation.ExecuteStoredProcedure("称重记录_分页查询", ps, out DataTable dt, out string msg);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Binding comes first so FillRowNumbers has rows to number. Statistics then
                    // set _avgValue before Invalidate triggers Paint.
                    dgv_Data.DataSource = dt;
                    FillRowNumbers();
                    CalculateStatistics(dt);
                    BuildChartData(dt);
                    pnl_Chart.Invalidate();
                }
                else
                {
                    // Clearing the grid and the chart data makes Paint show the empty-state hint
                    // instead of stale points, and export sees no rows.
                    dgv_Data.DataSource = dt;
                    _chartData.Clear();
                    ClearStatLabels();
                    pnl_Chart.Invalidate();
                    MessageBox.Show("查询范围内无数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // On an exception, the grid, chart and labels keep whatever the previous query
                // left.
                MessageBox.Show($"查询失败：{ex.Message}", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FillRowNumbers()
        {
            // Writes 1-based row numbers into the unbound 序号 column after each binding.
            for (int i = 0; i < dgv_Data.Rows.Count; i++)
                dgv_Data.Rows[i].Cells["序号"].Value = i + 1;
        }

        private void BuildChartData(DataTable dt)
        {
            _chartData.Clear();
            // Picks the time column and the value column by fixed name preference (value: 残油量,
            // then 残留量, then 放油量). Either one missing leaves the list empty, and the chart shows
            // its hint.
            string timeCol = dt.Columns.Contains("进站时间") ? "进站时间"
                : (dt.Columns.Contains("测试时间") ? "测试时间" : null);
            string valueCol = dt.Columns.Contains("残油量") ? "残油量"
                : (dt.Columns.Contains("残留量") ? "残留量"
                    : (dt.Columns.Contains("放油量") ? "放油量" : null));
            string labelCol = dt.Columns.Contains("发动机号") ? "发动机号" : null;

            if (timeCol == null || valueCol == null) return;

            foreach (DataRow row in dt.Rows)
            {
                string label = labelCol != null ? (row[labelCol]?.ToString() ?? "") : "";
                // An unparsable time falls back to the current time, and a null, DBNull or
                // non-numeric value is plotted as 0, so every row still yields a point.
                if (!DateTime.TryParse(row[timeCol]?.ToString(), out DateTime date)) date = DateTime.Now;
                if (!(row[valueCol] != null && row[valueCol] != DBNull.Value && double.TryParse(row[valueCol]?.ToString(), out double value)))
                    value = 0;
                _chartData.Add((date, value, label));
            }
        }

        #endregion

        #region 趋势折线图绘制

        private void pnl_Chart_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // The margins reserve 80 px for Y labels, 60 px for X labels and 50 px at the top,
            // which keeps the plot below the 32 px title label docked in this panel.
            Rectangle r = pnl_Chart.ClientRectangle;
            int marginL = 80, marginR = 40, marginT = 50, marginB = 60;
            int chartW = r.Width - marginL - marginR;
            int chartH = r.Height - marginT - marginB;

            // If the plot area would be under 50 px in either direction, nothing is painted, not
            // even the background.
            if (chartW < 50 || chartH < 50) return;

            // 白色背景
            using (SolidBrush bg = new SolidBrush(Color.White))
                g.FillRectangle(bg, r);

            if (_chartData.Count == 0)
            {
                using (Font ef = new Font("微软雅黑", 14f))
                using (SolidBrush es = new SolidBrush(Color.FromArgb(156, 163, 175)))
                {
                    string emptyMsg = "📊 设置筛选条件后点击「统计分析」查看趋势图";
                    SizeF ems = g.MeasureString(emptyMsg, ef);
                    g.DrawString(emptyMsg, ef, es, (r.Width - ems.Width) / 2, (r.Height - ems.Height) / 2);
                }
                return;
            }

            // Pads the value range by 12% on each side. Values 10..20 give an axis of 8.8..21.2. A
            // flat series gets a synthetic range, so the axis never collapses: all 5 gives
            // 4.88..5.12, and all 0 gives -0.12..0.12 before the clamp.
            double dataMin = _chartData.Min(d => d.value);
            double dataMax = _chartData.Max(d => d.value);
            double range = dataMax - dataMin;
            if (range < 0.001) range = Math.Max(Math.Abs(dataMax) * 0.2, 1.0);
            double minVal = dataMin - range * 0.12;
            double maxVal = dataMax + range * 0.12;
            // Non-negative data never gets a negative axis; the all-0 case becomes 0..0.12.
            if (minVal < 0 && dataMin >= 0) minVal = 0;

            int count = _chartData.Count;
            // Roughly one X label per 40 px. With chartW 800 and 100 points, xGridCount is 20 and
            // the interval is 99/19 = 5, giving labels 1, 6, …, 96. At most 20 points gets a label
            // on every point.
            int xGridCount = Math.Max(1, chartW / 40);
            int xGridInterval = Math.Max(1, (count - 1) / Math.Max(xGridCount - 1, 1));
            if (count <= xGridCount) xGridInterval = 1;

            // 坐标轴、网格线与刻度
            using (var gridPen = new Pen(CLR_GRID, 1f) { DashStyle = DashStyle.Dot })
            using (Font labelFont = new Font("微软雅黑", 9f))
            using (SolidBrush labelBrush = new SolidBrush(CLR_TEXT_LIGHT))
            using (var axisPen = new Pen(Color.FromArgb(200, 210, 220), 1f))
            {
                g.DrawLine(axisPen, marginL, marginT, marginL, marginT + chartH);
                g.DrawLine(axisPen, marginL, marginT + chartH, marginL + chartW, marginT + chartH);

                for (int i = 0; i <= 5; i++)
                {
                    // Six Y ticks from minVal to maxVal. The grid line at i = 0 is skipped because
                    // the X axis is drawn there.
                    int y = marginT + chartH - (int)(chartH * i / 5.0);
                    if (i > 0) g.DrawLine(gridPen, marginL + 1, y, marginL + chartW, y);
                    double val = minVal + (maxVal - minVal) * i / 5.0;
                    string label = val.ToString("F2");
                    SizeF ls = g.MeasureString(label, labelFont);
                    g.DrawString(label, labelFont, labelBrush, marginL - ls.Width - 6, y - ls.Height / 2f);
                }

                for (int i = 0; i < count; i += xGridInterval)
                {
                    // Points spread evenly across the width; a single point sits in the middle.
                    // The labels are 1-based sample indexes, not dates.
                    float x = count == 1 ? marginL + chartW / 2f : marginL + (float)chartW * i / (count - 1);
                    string idxLabel = (i + 1).ToString();
                    SizeF ls = g.MeasureString(idxLabel, labelFont);
                    g.DrawString(idxLabel, labelFont, labelBrush, x - ls.Width / 2, marginT + chartH + 8);
                    g.DrawLine(axisPen, (int)x, marginT + chartH, (int)x, marginT + chartH + 5);
                }
                // Adds a label at the right edge when the stepping skipped the last point; in the
                // 100-point example, 99 % 5 = 4, so "100" is added.
                if (count > 1 && (count - 1) % xGridInterval != 0)
                {
                    float lastX = marginL + chartW;
                    string lastLabel = count.ToString();
                    SizeF ls = g.MeasureString(lastLabel, labelFont);
                    g.DrawString(lastLabel, labelFont, labelBrush, lastX - ls.Width / 2, marginT + chartH + 8);
                    g.DrawLine(axisPen, (int)lastX, marginT + chartH, (int)lastX, marginT + chartH + 5);
                }
            }

            // 坐标点
            PointF[] pts = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                float x = count == 1 ? marginL + chartW / 2f : marginL + (float)chartW * i / (count - 1);
                // Linear mapping: minVal lands on the plot bottom and maxVal on the top. The
                // padding keeps maxVal − minVal above zero.
                float y = marginT + chartH - (float)(chartH * (_chartData[i].value - minVal) / (maxVal - minVal));
                pts[i] = new PointF(x, y);
            }

            // The area fill and the lines need at least two points; a single sample is drawn only
            // as a dot.
            if (pts.Length >= 2)
            {
                using (var path = new GraphicsPath())
                {
                    path.AddLines(pts);
                    // Closes the polyline down to the baseline and back to the first X, so the
                    // vertical gradient (alpha 50 at the top down to 3) fills only under the
                    // curve.
                    path.AddLine(pts.Last(), new PointF(pts.Last().X, marginT + chartH));
                    path.AddLine(new PointF(pts.Last().X, marginT + chartH), new PointF(pts.First().X, marginT + chartH));
                    path.CloseFigure();
                    using (var fb = new LinearGradientBrush(
                        new Point(0, marginT), new Point(0, marginT + chartH),
                        Color.FromArgb(50, 74, 144, 217),
                        Color.FromArgb(3, 74, 144, 217)))
                        g.FillPath(fb, path);
                }

                // A 5 px translucent pen is drawn first and the 2.5 px line over it, giving a soft
                // edge. Points are drawn later, so they sit on top.
                using (var glowPen = new Pen(Color.FromArgb(30, 74, 144, 217), 5f)
                { LineJoin = LineJoin.Round })
                    g.DrawLines(glowPen, pts);

                using (var mainPen = new Pen(CLR_PRIMARY, 2.5f)
                { LineJoin = LineJoin.Round })
                    g.DrawLines(mainPen, pts);
            }

            // 均线
            if (_chartData.Count > 0)
            {
                float avgY = marginT + chartH - (float)(chartH * (_avgValue - minVal) / (maxVal - minVal));
                // The mean line and its label are skipped when the stored mean maps outside the
                // plot's vertical bounds.
                if (avgY >= marginT && avgY <= marginT + chartH)
                {
                    using (var dp = new Pen(CLR_AVG_LINE, 1.8f) { DashStyle = DashStyle.Dash })
                        g.DrawLine(dp, marginL, avgY, marginL + chartW, avgY);
                    using (Font af = new Font("微软雅黑", 9f, FontStyle.Bold))
                    using (SolidBrush ab = new SolidBrush(CLR_AVG_LINE))
                    {
                        string alabel = $"▶ 平均 {_avgValue:F2}";
                        SizeF als = g.MeasureString(alabel, af);
                        // The label is right-aligned just above the line on a mostly opaque white
                        // box. The small triangle sits past the right plot edge, pointing at the
                        // line.
                        float lx = marginL + chartW - als.Width - 4;
                        float ly = avgY - als.Height - 3;
                        using (var bgb = new SolidBrush(Color.FromArgb(220, 255, 255, 255)))
                            g.FillRectangle(bgb, lx - 3, ly, als.Width + 6, als.Height + 2);
                        g.DrawString(alabel, af, ab, lx, ly);
                        PointF[] ap = { new PointF(marginL + chartW + 2, avgY), new PointF(marginL + chartW + 10, avgY - 5), new PointF(marginL + chartW + 10, avgY + 5) };
                        g.FillPolygon(ab, ap);
                    }
                }
            }

            // 数据点
            for (int i = 0; i < pts.Length; i++)
            {
                // Each point is three stacked circles: a 16 px translucent halo, a 10 px white
                // ring and an 8 px solid center.
                PointF pt = pts[i];
                using (SolidBrush db = new SolidBrush(Color.FromArgb(40, 74, 144, 217)))
                    g.FillEllipse(db, pt.X - 8, pt.Y - 8, 16, 16);
                g.FillEllipse(Brushes.White, pt.X - 5, pt.Y - 5, 10, 10);
                using (SolidBrush df = new SolidBrush(CLR_DOT_FILL))
                    g.FillEllipse(df, pt.X - 4, pt.Y - 4, 8, 8);
                // Value captions (one decimal) are drawn only for 15 points or fewer; larger
                // series show dots alone.
                if (_chartData.Count <= 15)
                {
                    using (Font vf = new Font("微软雅黑", 8f))
                    using (SolidBrush vb = new SolidBrush(CLR_PRIMARY_DARK))
                    {
                        string vs = _chartData[i].value.ToString("F1");
                        SizeF vs2 = g.MeasureString(vs, vf);
                        g.DrawString(vs, vf, vb, pt.X - vs2.Width / 2, pt.Y - vs2.Height - 6);
                    }
                }
            }

            using (Font sf = new Font("微软雅黑", 8f))
            using (SolidBrush sb = new SolidBrush(Color.FromArgb(80, 156, 163, 175)))
            {
                string sampleText = $"共 {_chartData.Count} 个样本";
                SizeF ss = g.MeasureString(sampleText, sf);
                // Sample count in faint text at the plot's top-right corner.
                g.DrawString(sampleText, sf, sb, marginL + chartW - ss.Width, marginT + 4);
            }
        }

        #endregion

        #region 统计指标计算

        private void CalculateStatistics(DataTable dt)
        {
            List<double> values = new List<double>();
            // Value column lookup: 残油量, then 残留量, then the first column whose name contains 残留, 残油
            // or 重量.
            string valueCol = dt.Columns.Contains("残油量") ? "残油量"
                : (dt.Columns.Contains("残留量") ? "残留量" : null);
            if (valueCol == null)
            {
                foreach (DataColumn col in dt.Columns)
                    if (col.ColumnName.Contains("残留") || col.ColumnName.Contains("残油") || col.ColumnName.Contains("重量"))
                    { valueCol = col.ColumnName; break; }
            }
            if (valueCol != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    object val = row[valueCol];
                    // Non-numeric or null cells count as 0, so they lower the mean and widen the
                    // spread rather than being dropped.
                    if (val != null && val != DBNull.Value && double.TryParse(val.ToString(), out double v)) values.Add(v);
                    else values.Add(0);
                }
            }
            // No value column or no rows leaves the placeholders; _avgValue keeps its earlier
            // value.
            if (values.Count == 0) { ClearStatLabels(); return; }
            // Sorting is needed for the median by index. [1,2,3,4] gives (2+3)/2 = 2.5, and
            // [1,2,3] gives 2.
            values.Sort();
            double max = values.Max(); double min = values.Min();
            double avg = values.Average(); _avgValue = avg;
            double median = values.Count % 2 == 0 ? (values[values.Count / 2 - 1] + values[values.Count / 2]) / 2 : values[values.Count / 2];
            double range = max - min;
            // Population variance (divides by n). For [1,2,3] the mean is 2, the variance 2/3 ≈
            // 0.6667 and the standard deviation ≈ 0.8165.
            double variance = values.Sum(v => Math.Pow(v - avg, 2)) / values.Count;
            double stdDev = Math.Sqrt(variance);
            lbl_StatMax.Text = $"最大值  {max:F4}"; lbl_StatMin.Text = $"最小值  {min:F4}";
            lbl_StatAvg.Text = $"平均值  {avg:F4}"; lbl_StatMedian.Text = $"中位数  {median:F4}";
            lbl_StatRange.Text = $"极差    {range:F4}"; lbl_StatVariance.Text = $"方差    {variance:F4}";
            lbl_StatStdDev.Text = $"标准差  {stdDev:F4}"; lbl_StatCount.Text = $"样本数  {values.Count}";
        }

        private void ClearStatLabels()
        {
            // Restores the dash placeholders and a zero sample count.
            lbl_StatMax.Text = "最大值  —"; lbl_StatMin.Text = "最小值  —"; lbl_StatAvg.Text = "平均值  —";
            lbl_StatMedian.Text = "中位数  —"; lbl_StatRange.Text = "极差    —"; lbl_StatVariance.Text = "方差    —";
            lbl_StatStdDev.Text = "标准差  —"; lbl_StatCount.Text = "样本数  0";
        }

        #endregion

        #region 导出Excel

        private void btn_Export_Click(object sender, EventArgs e)
        {
            // The callback re-queries with the inputs as they are at click time, not the last
            // analyzed ones. The final argument tells the helper whether the grid currently holds
            // rows.
            CrudHelper.ExportToExcel("统计分析", "统计分析", () =>
            {
                var (paramOut0, paramOut1) = PagerBar.CreateOutputParams();
                var ps = new SqlParameter[]
                {
                    new SqlParameter("@发动机号", ""),
                    new SqlParameter("@机型号", GetHintValue(txt_ModelNo)),
                    new SqlParameter("@工单号", GetHintValue(txt_OrderNo)),
                    new SqlParameter("@开始时间", dtp_Start.Value.ToString("yyyy-MM-dd")),
                    new SqlParameter("@结束时间", dtp_End.Value.AddDays(1).ToString("yyyy-MM-dd")),
                    new SqlParameter("@PageCurrent", 1), new SqlParameter("@PageSize", 9999999),
                    paramOut0, paramOut1
                };
                SqlOperation.ExecuteStoredProcedure("称重记录_分页查询", ps, out DataTable dtResult, out string m);
                return dtResult;
            }, dgv_Data.Rows.Count > 0);
        }

        #endregion

        #region 设计器生成代码

        protected override void Dispose(bool disposing)
        {
            // Releases the components container, if one was created, before the base control
            // cleans up.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the child controls. Docking follows reverse add order: the query
        /// bar, added last, takes the top, then the 400 px chart area, and the grid fills the rest.
        /// Inside the chart area, the 260 px statistics card docks right and the chart panel fills
        /// what is left.
        /// </summary>
        private void InitializeComponent()
        {
            // pnl_QueryBar
            this.pnl_QueryBar = new Panel();
            this.lbl_DateFrom = new Label(); this.dtp_Start = new DateTimePicker();
            this.lbl_DateTo = new Label(); this.dtp_End = new DateTimePicker();
            this.txt_ModelNo = new TextBox(); this.txt_OrderNo = new TextBox();
            this.btn_Analyze = new Button(); this.btn_Export = new Button();

            // pnl_ChartArea
            this.pnl_ChartArea = new Panel(); this.pnl_Chart = new Panel(); this.lbl_ChartTitle = new Label();
            this.pnl_StatsCard = new Panel(); this.lbl_StatsTitle = new Label();
            this.lbl_StatMax = new Label(); this.lbl_StatMin = new Label(); this.lbl_StatAvg = new Label();
            this.lbl_StatMedian = new Label(); this.lbl_StatRange = new Label();
            this.lbl_StatVariance = new Label(); this.lbl_StatStdDev = new Label(); this.lbl_StatCount = new Label();

            // dgv_Data
            this.dgv_Data = new DataGridView();
            this.pnl_QueryBar.SuspendLayout(); this.pnl_ChartArea.SuspendLayout();
            this.pnl_Chart.SuspendLayout(); this.pnl_StatsCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).BeginInit();
            this.SuspendLayout();


            // ========== pnl_QueryBar ==========
            this.pnl_QueryBar.BackColor = Color.White;
            this.pnl_QueryBar.Controls.Add(this.btn_Export); this.pnl_QueryBar.Controls.Add(this.btn_Analyze);
            this.pnl_QueryBar.Controls.Add(this.txt_OrderNo); this.pnl_QueryBar.Controls.Add(this.txt_ModelNo);
            this.pnl_QueryBar.Controls.Add(this.dtp_End); this.pnl_QueryBar.Controls.Add(this.lbl_DateTo);
            this.pnl_QueryBar.Controls.Add(this.dtp_Start); this.pnl_QueryBar.Controls.Add(this.lbl_DateFrom);
            this.pnl_QueryBar.Dock = DockStyle.Top; this.pnl_QueryBar.Size = new Size(1820, 56);
            this.pnl_QueryBar.Name = "pnl_QueryBar"; this.pnl_QueryBar.Padding = new Padding(16, 0, 16, 0);

            this.lbl_DateFrom.AutoSize = true; this.lbl_DateFrom.Font = new Font("微软雅黑", 10f);
            this.lbl_DateFrom.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_DateFrom.Location = new Point(16, 17); this.lbl_DateFrom.Name = "lbl_DateFrom"; this.lbl_DateFrom.Text = "从";
            this.dtp_Start.Font = new Font("微软雅黑", 10f); this.dtp_Start.Format = DateTimePickerFormat.Short;
            this.dtp_Start.Location = new Point(40, 13); this.dtp_Start.Name = "dtp_Start"; this.dtp_Start.Size = new Size(130, 25);
            this.lbl_DateTo.AutoSize = true; this.lbl_DateTo.Font = new Font("微软雅黑", 10f);
            this.lbl_DateTo.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_DateTo.Location = new Point(178, 17); this.lbl_DateTo.Name = "lbl_DateTo"; this.lbl_DateTo.Text = "到";
            this.dtp_End.Font = new Font("微软雅黑", 10f); this.dtp_End.Format = DateTimePickerFormat.Short;
            this.dtp_End.Location = new Point(200, 13); this.dtp_End.Name = "dtp_End"; this.dtp_End.Size = new Size(130, 25);

            this.txt_ModelNo.BorderStyle = BorderStyle.FixedSingle; this.txt_ModelNo.Font = new Font("微软雅黑", 10f);
            this.txt_ModelNo.Location = new Point(350, 13); this.txt_ModelNo.Name = "txt_ModelNo"; this.txt_ModelNo.Size = new Size(140, 27);
            this.txt_OrderNo.BorderStyle = BorderStyle.FixedSingle; this.txt_OrderNo.Font = new Font("微软雅黑", 10f);
            this.txt_OrderNo.Location = new Point(500, 13); this.txt_OrderNo.Name = "txt_OrderNo"; this.txt_OrderNo.Size = new Size(140, 27);

            this.btn_Analyze.BackColor = Color.FromArgb(74, 144, 217); this.btn_Analyze.Cursor = Cursors.Hand;
            this.btn_Analyze.FlatAppearance.BorderSize = 0; this.btn_Analyze.FlatStyle = FlatStyle.Flat;
            this.btn_Analyze.Font = new Font("微软雅黑", 10f, FontStyle.Bold); this.btn_Analyze.ForeColor = Color.White;
            this.btn_Analyze.Location = new Point(660, 12); this.btn_Analyze.Name = "btn_Analyze"; this.btn_Analyze.Size = new Size(110, 30); this.btn_Analyze.Text = "📊 统计分析"; this.btn_Analyze.UseVisualStyleBackColor = false;
            this.btn_Analyze.Click += btn_Analyze_Click;

            this.btn_Export.Anchor = AnchorStyles.Top | AnchorStyles.Right; this.btn_Export.BackColor = Color.FromArgb(5, 150, 105);
            this.btn_Export.Cursor = Cursors.Hand; this.btn_Export.FlatAppearance.BorderSize = 0; this.btn_Export.FlatStyle = FlatStyle.Flat;
            this.btn_Export.Font = new Font("微软雅黑", 10f, FontStyle.Bold); this.btn_Export.ForeColor = Color.White;
            this.btn_Export.Location = new Point(1700, 12); this.btn_Export.Name = "btn_Export"; this.btn_Export.Size = new Size(104, 30); this.btn_Export.Text = "📥 导出数据"; this.btn_Export.UseVisualStyleBackColor = false;
            this.btn_Export.Click += btn_Export_Click;

            // ========== pnl_ChartArea ==========
            this.pnl_ChartArea.Dock = DockStyle.Top; this.pnl_ChartArea.Height = 400; this.pnl_ChartArea.Name = "pnl_ChartArea"; this.pnl_ChartArea.Padding = new Padding(12, 8, 12, 8);
            this.pnl_ChartArea.Controls.Add(this.pnl_Chart); this.pnl_ChartArea.Controls.Add(this.pnl_StatsCard);

            this.pnl_Chart.BackColor = Color.White; this.pnl_Chart.Dock = DockStyle.Fill;
            this.pnl_Chart.Name = "pnl_Chart"; this.pnl_Chart.Padding = new Padding(16, 8, 16, 8);
            this.pnl_Chart.Controls.Add(this.lbl_ChartTitle);

            this.lbl_ChartTitle.Dock = DockStyle.Top; this.lbl_ChartTitle.Font = new Font("微软雅黑", 12f, FontStyle.Bold);
            this.lbl_ChartTitle.ForeColor = Color.FromArgb(30, 58, 95); this.lbl_ChartTitle.Height = 32;
            this.lbl_ChartTitle.Name = "lbl_ChartTitle"; this.lbl_ChartTitle.Text = "📈 机油残留量趋势分析"; this.lbl_ChartTitle.TextAlign = ContentAlignment.MiddleLeft;

            this.pnl_StatsCard.BackColor = Color.FromArgb(248, 250, 252); this.pnl_StatsCard.Dock = DockStyle.Right;
            this.pnl_StatsCard.Width = 260; this.pnl_StatsCard.Name = "pnl_StatsCard"; this.pnl_StatsCard.Padding = new Padding(20, 8, 20, 8);
            this.pnl_StatsCard.Controls.Add(this.lbl_StatCount); this.pnl_StatsCard.Controls.Add(this.lbl_StatStdDev);
            this.pnl_StatsCard.Controls.Add(this.lbl_StatVariance); this.pnl_StatsCard.Controls.Add(this.lbl_StatRange);
            this.pnl_StatsCard.Controls.Add(this.lbl_StatMedian); this.pnl_StatsCard.Controls.Add(this.lbl_StatAvg);
            this.pnl_StatsCard.Controls.Add(this.lbl_StatMin); this.pnl_StatsCard.Controls.Add(this.lbl_StatMax);
            this.pnl_StatsCard.Controls.Add(this.lbl_StatsTitle);

            this.lbl_StatsTitle.Dock = DockStyle.Top; this.lbl_StatsTitle.Font = new Font("微软雅黑", 12f, FontStyle.Bold);
            this.lbl_StatsTitle.ForeColor = Color.FromArgb(30, 58, 95); this.lbl_StatsTitle.Height = 36;
            this.lbl_StatsTitle.Name = "lbl_StatsTitle"; this.lbl_StatsTitle.Text = "📋 统计指标"; this.lbl_StatsTitle.TextAlign = ContentAlignment.MiddleLeft;

            this.lbl_StatMax.AutoSize = true; this.lbl_StatMax.Font = new Font("微软雅黑", 10.5f);
            this.lbl_StatMax.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_StatMax.Location = new Point(20, 50);
            this.lbl_StatMax.Name = "lbl_StatMax"; this.lbl_StatMax.Text = "最大值  —";

            this.lbl_StatMin.AutoSize = true; this.lbl_StatMin.Font = new Font("微软雅黑", 10.5f);
            this.lbl_StatMin.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_StatMin.Location = new Point(20, 82);
            this.lbl_StatMin.Name = "lbl_StatMin"; this.lbl_StatMin.Text = "最小值  —";

            this.lbl_StatAvg.AutoSize = true; this.lbl_StatAvg.Font = new Font("微软雅黑", 10.5f, FontStyle.Bold);
            this.lbl_StatAvg.ForeColor = Color.FromArgb(245, 158, 11); this.lbl_StatAvg.Location = new Point(20, 114);
            this.lbl_StatAvg.Name = "lbl_StatAvg"; this.lbl_StatAvg.Text = "平均值  —";

            this.lbl_StatMedian.AutoSize = true; this.lbl_StatMedian.Font = new Font("微软雅黑", 10.5f);
            this.lbl_StatMedian.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_StatMedian.Location = new Point(20, 146);
            this.lbl_StatMedian.Name = "lbl_StatMedian"; this.lbl_StatMedian.Text = "中位数  —";

            this.lbl_StatRange.AutoSize = true; this.lbl_StatRange.Font = new Font("微软雅黑", 10.5f);
            this.lbl_StatRange.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_StatRange.Location = new Point(20, 178);
            this.lbl_StatRange.Name = "lbl_StatRange"; this.lbl_StatRange.Text = "极差    —";

            this.lbl_StatVariance.AutoSize = true; this.lbl_StatVariance.Font = new Font("微软雅黑", 10.5f);
            this.lbl_StatVariance.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_StatVariance.Location = new Point(20, 210);
            this.lbl_StatVariance.Name = "lbl_StatVariance"; this.lbl_StatVariance.Text = "方差    —";

            this.lbl_StatStdDev.AutoSize = true; this.lbl_StatStdDev.Font = new Font("微软雅黑", 10.5f);
            this.lbl_StatStdDev.ForeColor = Color.FromArgb(55, 65, 81); this.lbl_StatStdDev.Location = new Point(20, 242);
            this.lbl_StatStdDev.Name = "lbl_StatStdDev"; this.lbl_StatStdDev.Text = "标准差  —";

            this.lbl_StatCount.AutoSize = true; this.lbl_StatCount.Font = new Font("微软雅黑", 10.5f, FontStyle.Bold);
            this.lbl_StatCount.ForeColor = Color.FromArgb(74, 144, 217); this.lbl_StatCount.Location = new Point(20, 282);
            this.lbl_StatCount.Name = "lbl_StatCount"; this.lbl_StatCount.Text = "样本数  0";

            // ========== dgv_Data ==========
            this.dgv_Data.AllowUserToAddRows = false; this.dgv_Data.AllowUserToDeleteRows = false; this.dgv_Data.AllowUserToResizeRows = false;
            this.dgv_Data.BackgroundColor = Color.White; this.dgv_Data.BorderStyle = BorderStyle.None;
            this.dgv_Data.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_Data.ColumnHeadersHeight = 40; this.dgv_Data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_Data.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(232, 237, 242);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(30, 58, 95);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.Font = new Font("微软雅黑", 10f, FontStyle.Bold);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dgv_Data.DefaultCellStyle.ForeColor = Color.FromArgb(31, 41, 55);
            this.dgv_Data.DefaultCellStyle.Font = new Font("微软雅黑", 10f);
            this.dgv_Data.DefaultCellStyle.SelectionBackColor = Color.FromArgb(219, 234, 254);
            this.dgv_Data.DefaultCellStyle.SelectionForeColor = Color.FromArgb(30, 58, 95);
            this.dgv_Data.DefaultCellStyle.Padding = new Padding(6, 0, 6, 0);
            this.dgv_Data.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(248, 250, 252);
            this.dgv_Data.Dock = DockStyle.Fill; this.dgv_Data.EnableHeadersVisualStyles = false;
            this.dgv_Data.GridColor = Color.FromArgb(229, 231, 235); this.dgv_Data.MultiSelect = false;
            this.dgv_Data.Name = "dgv_Data"; this.dgv_Data.ReadOnly = true; this.dgv_Data.RowHeadersVisible = false; this.dgv_Data.RowTemplate.Height = 36;
            this.dgv_Data.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // ========== UC_Statistics 顶层 ==========
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(245, 247, 250);
            this.Controls.Add(this.dgv_Data); this.Controls.Add(this.pnl_ChartArea); this.Controls.Add(this.pnl_QueryBar);
            this.Name = "UC_Statistics"; this.Size = new Size(1820, 1000);
            this.pnl_QueryBar.ResumeLayout(false); this.pnl_QueryBar.PerformLayout();
            this.pnl_ChartArea.ResumeLayout(false); this.pnl_Chart.ResumeLayout(false);
            this.pnl_StatsCard.ResumeLayout(false); this.pnl_StatsCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
