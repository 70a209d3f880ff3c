/*
 * Shows a two-station weighing page: each station panel has a header with engine, model, order and
 * pallet values, a grid of twelve signal lights, a weight card, a water card, six smaller metric
 * cards and an alarm line, with a message log docked below. At runtime the constructor runs
 * InitializeComponent, then a size-driven layout pass that positions and reparents the cards, then
 * builds the signal dots, sets station titles from configuration and schedules a delayed start for
 * PLC polling. After a 3 s delay, polling runs every 500 ms on the UI thread. It reads each
 * station's tags through PlcLinkForm.ReadPLC by op name and writes the lights, weight, water,
 * pallet, quality and alarm text. Other code pushes values in through the public Update methods
 * and AppendLog, and most of these marshal onto the UI thread first.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using OpcBasic;

namespace IxraDex.Pages
{
    /// <summary>
    /// Each station's controls are separate S1/S2 fields, so every layout and update method takes
    /// or picks the matching set by station number, and any number other than 1 means station 2.
    /// </summary>
    public class UC_Weighing : UserControl
    {
        /// <summary>
        /// Holds one dot panel per SignalNames entry, in the same order, so index i shows tag
        /// SignalTagCodes[i]. Both arrays stay null until InitSignalLights runs, which never
        /// happens in design mode.
        /// </summary>
        private Panel[] _s1Signals, _s2Signals;
        /// <summary>
        /// The 500 ms poll timer, created in InitPLCTimer and started only once station 1 has an op
        /// name.
        /// </summary>
        private Timer _tmrPLC;
        /// <summary>
        /// Op names passed to ReadPLC for each station. Both stay null until the 3 s startup delay
        /// ends, and with a single configured op both hold the same name.
        /// </summary>
        private string _op1, _op2;
        /// <summary>
        /// Re-entrancy guard: the layout pass changes heights and widths, which raise Resize events
        /// that would otherwise call ApplyMetricCardLayout again from inside itself.
        /// </summary>
        private bool _isApplyingMetricLayout = false;

        // ── 信号定义 ──
        private static readonly string[] SignalNames =
            { "工件到位", "读取完成", "开始称重", "称重完成", "请求工作", "允许工作", "请求保存", "保存完成", "等待放行", "PLC心跳", "PC心跳", "合格标志" };

        // PLC点位代码，与信号名一一对应
        private static readonly int[] SignalTagCodes =
            { 2, 100001, 100002, 100003, 44, 66, 19, 20, 100004, 14, 15, 21 };

        /// <summary>
        /// Light colours are on (green), off (grey) and bad (red). Red is used both for a fail
        /// quality result and for any positive alarm code.
        /// </summary>
        private static readonly Color C_SignalOn = Color.FromArgb(16, 185, 129);
        private static readonly Color C_SignalOff = Color.FromArgb(209, 213, 219);
        private static readonly Color C_SignalBad = Color.FromArgb(239, 68, 68);
        /// <summary>
        /// Indexed directly by the alarm code read from the PLC: code 0 is the no-alarm text and
        /// codes 1 to 3 map to the other entries. Codes outside 0..3 are shown as unknown together
        /// with the number.
        /// </summary>
        private static readonly string[] AlarmCodeTexts =
        {
            "无报警",
            "获取工厂数据接口调用失败",
            "上传工厂数据接口调用失败",
            "发动机号错误"
        };

        /// <summary>
        /// Order matters: controls must exist before layout, signal dots and titles touch them. The
        /// Resize handlers are attached before the first explicit layout so that later size changes
        /// keep the cards in step.
        /// </summary>
        public UC_Weighing()
        {
            InitializeComponent();

            // Design mode gets a fixed preview and returns early, so no Resize handlers, signal
            // dots or timers are created inside the designer.
            if (IsInDesignMode())
            {
                ApplyDesignerPreviewLayout();
                ApplyWeighingType();
                return;
            }

            Resize += (s, e) => ApplyMetricCardLayout();
            pnl_Stations.Resize += (s, e) => ApplyMetricCardLayout();
            ApplyMetricCardLayout();

            InitSignalLights();

            // 存放类型初始化
            ApplyWeighingType();

            // This only schedules polling; the first PLC read happens at least 3 s later.
            InitPLCTimer();
        }

        /// <summary>
        /// Lays out the whole page from the current size: log panel height and station 1 width,
        /// then the header, metric cards and alarm line of both stations.
        /// </summary>
        private void ApplyMetricCardLayout()
        {
            // Skips while a pass is already running and while pnl_Stations has no width yet,
            // because every width below is derived from it.
            if (IsInDesignMode() || _isApplyingMetricLayout || pnl_Stations.ClientSize.Width <= 0)
                return;

            _isApplyingMetricLayout = true;
            try
            {
                // Log height is a quarter of the control height, clamped to 210..280. A 1500-high
                // control gives 375, clamped to 280; a 600-high one gives 150, raised to 210.
                int logHeight = Math.Max(210, Math.Min(280, Height / 4));
                // Height is assigned only when it changes, so an unchanged value raises no further
                // Resize.
                if (pnl_Log.Height != logHeight) pnl_Log.Height = logHeight;

                pnl_Stations.Padding = new Padding(12, 12, 12, 10);
                int contentWidth = pnl_Stations.ClientSize.Width - pnl_Stations.Padding.Left - pnl_Stations.Padding.Right;
                const int columnGap = 14;
                // Only station 1 gets an explicit width; station 2 is docked Fill and takes the
                // rest. With pnl_Stations 2730 wide, content is 2730-24 = 2706 and the width is
                // (2706-14)/2 = 1346.
                int stationWidth = Math.Max(620, (contentWidth - columnGap) / 2);
                pnl_Station1.Width = stationWidth;

                LayoutStationHeaderSection(
                    pnl_Station1, pnl_S1_Header, lbl_S1_Title,
                    lbl_S1_EngineLabel, lbl_S1_EngineVal, lbl_S1_ModelLabel, lbl_S1_ModelVal,
                    lbl_S1_OrderLabel, lbl_S1_OrderVal, lbl_S1_PalletLabel, lbl_S1_PalletVal);
                LayoutStationHeaderSection(
                    pnl_Station2, pnl_S2_Header, lbl_S2_Title,
                    lbl_S2_EngineLabel, lbl_S2_EngineVal, lbl_S2_ModelLabel, lbl_S2_ModelVal,
                    lbl_S2_OrderLabel, lbl_S2_OrderVal, lbl_S2_PalletLabel, lbl_S2_PalletVal);

                // Card layout reads each station's ClientSize, so it has to run after the width
                // above is set.
                LayoutStationMetricCards(
                    pnl_Station1, pnl_S1_WeightBox, lbl_S1_WeightTitle, lbl_S1_Weight, lbl_S1_WeightUnit,
                    pnl_S1_WaterBox, lbl_S1_WaterTitle, lbl_S1_WaterVal, lbl_S1_WaterUnit,
                    pnl_S1_MetricBox, pnl_S1_DensityBox, lbl_S1_DensityTitle, lbl_S1_DensityVal, lbl_S1_DensityUnit,
                    pnl_S1_AddOilBox, lbl_S1_AddOilTitle, lbl_S1_AddOilVal, lbl_S1_AddOilUnit,
                    pnl_S1_ExtractOilBox, lbl_S1_ExtractOilTitle, lbl_S1_ExtractOilVal, lbl_S1_ExtractOilUnit,
                    pnl_S1_OilReleaseBox, lbl_S1_OilReleaseTitle, lbl_S1_OilReleaseVal, lbl_S1_OilReleaseUnit,
                    pnl_S1_ResidualOilBox, lbl_S1_ResidualOilTitle, lbl_S1_ResidualOilVal, lbl_S1_ResidualOilUnit,
                    pnl_S1_QualityBox, lbl_S1_QualityTitle, lbl_S1_QualityVal);
                LayoutStationMetricCards(
                    pnl_Station2, pnl_S2_WeightBox, lbl_S2_WeightTitle, lbl_S2_Weight, lbl_S2_WeightUnit,
                    pnl_S2_WaterBox, lbl_S2_WaterTitle, lbl_S2_WaterVal, lbl_S2_WaterUnit,
                    pnl_S2_MetricBox, pnl_S2_DensityBox, lbl_S2_DensityTitle, lbl_S2_DensityVal, lbl_S2_DensityUnit,
                    pnl_S2_AddOilBox, lbl_S2_AddOilTitle, lbl_S2_AddOilVal, lbl_S2_AddOilUnit,
                    pnl_S2_ExtractOilBox, lbl_S2_ExtractOilTitle, lbl_S2_ExtractOilVal, lbl_S2_ExtractOilUnit,
                    pnl_S2_OilReleaseBox, lbl_S2_OilReleaseTitle, lbl_S2_OilReleaseVal, lbl_S2_OilReleaseUnit,
                    pnl_S2_ResidualOilBox, lbl_S2_ResidualOilTitle, lbl_S2_ResidualOilVal, lbl_S2_ResidualOilUnit,
                    pnl_S2_QualityBox, lbl_S2_QualityTitle, lbl_S2_QualityVal);
                ConfigureAlarmLine(pnl_Station1, lbl_S1_AlarmLabel, lbl_S1_AlarmVal);
                ConfigureAlarmLine(pnl_Station2, lbl_S2_AlarmLabel, lbl_S2_AlarmVal);
            }
            finally
            {
                // Cleared in finally so an exception during layout cannot lock out every later
                // resize.
                _isApplyingMetricLayout = false;
            }
        }

        /// <summary>
        /// Places the weight and water cards side by side, with a white box below holding two rows
        /// of three smaller cards, and reparents every card and label into place. For a 1346-wide
        /// station, usable = 1306, weightWidth = (1306-16)/2 = 645 and miniWidth = (1306-32)/3 =
        /// 424. The water card then starts at x = 20+645+16 = 681 and the small cards at x = 0, 440
        /// and 880.
        /// </summary>
        private void LayoutStationMetricCards(
            Panel station,
            Panel weightBox, Label weightTitle, Label weightValue, Label weightUnit,
            Panel waterBox, Label waterTitle, Label waterValue, Label waterUnit,
            Panel metricBox,
            Panel densityBox, Label densityTitle, Label densityValue, Label densityUnit,
            Panel addOilBox, Label addOilTitle, Label addOilValue, Label addOilUnit,
            Panel extractOilBox, Label extractOilTitle, Label extractOilValue, Label extractOilUnit,
            Panel oilReleaseBox, Label oilReleaseTitle, Label oilReleaseValue, Label oilReleaseUnit,
            Panel residualOilBox, Label residualOilTitle, Label residualOilValue, Label residualOilUnit,
            Panel qualityBox, Label qualityTitle, Label qualityValue)
        {
            const int outerMargin = 20;
            const int gap = 16;
            // The floors of 620, 560, 250 and 165 mean that on narrow stations the cards keep
            // these minimum sizes rather than shrinking further.
            int stationWidth = Math.Max(620, station.ClientSize.Width);
            int usableWidth = Math.Max(560, stationWidth - outerMargin * 2);
            int weightWidth = Math.Max(250, (usableWidth - gap) / 2);
            int miniWidth = Math.Max(165, (usableWidth - gap * 2) / 3);
            const int weightTop = 262;
            // The weight row spans y 262..390. The metric box starts at 408 and is 160 high, which
            // fits two 74-high rows with the 12-pixel gap (74+12+74 = 160).
            const int metricTop = 408;
            const int metricBoxPadding = 12;

            ConfigureWeightCard(weightBox, weightTitle, weightValue, weightUnit, weightWidth, 128, 41f);
            weightBox.Location = new Point(outerMargin, weightTop);

            ConfigureMetricCard(station, waterBox, waterTitle, waterValue, waterUnit,
                "水含量", "%", outerMargin + weightWidth + gap, weightTop, weightWidth, 128, 28f);

            metricBox.BackColor = Color.White;
            metricBox.Location = new Point(outerMargin, metricTop);
            metricBox.Size = new Size(usableWidth, 160);
            // Adding the box to station.Controls moves it out of any other parent, since a
            // WinForms control has only one parent at a time.
            if (metricBox.Parent != station)
                station.Controls.Add(metricBox);

            ConfigureMetricCard(metricBox, densityBox, densityTitle, densityValue, densityUnit,
                "油密度", "KG/L", 0, 0, miniWidth, 74, 18f);
            ConfigureMetricCard(metricBox, addOilBox, addOilTitle, addOilValue, addOilUnit,
                "加油量", "L", miniWidth + gap, 0, miniWidth, 74, 18f);
            ConfigureMetricCard(metricBox, extractOilBox, extractOilTitle, extractOilValue, extractOilUnit,
                "抽油量", "L", (miniWidth + gap) * 2, 0, miniWidth, 74, 18f);

            ConfigureMetricCard(metricBox, oilReleaseBox, oilReleaseTitle, oilReleaseValue, oilReleaseUnit,
                "放油量", "L", 0, 74 + metricBoxPadding, miniWidth, 74, 18f);
            ConfigureMetricCard(metricBox, residualOilBox, residualOilTitle, residualOilValue, residualOilUnit,
                "残油量", "L", miniWidth + gap, 74 + metricBoxPadding, miniWidth, 74, 18f);
            // The quality card has no unit label, so ConfigureMetricCard gives its value a wider
            // area.
            ConfigureMetricCard(metricBox, qualityBox, qualityTitle, qualityValue, null,
                "合格结果", "", (miniWidth + gap) * 2, 74 + metricBoxPadding, miniWidth, 74, 18f);
        }

        /// <summary>
        /// Sets the compact header and a 2×2 grid of label/value pairs. For a 1346-wide station,
        /// stationWidth = 1306, columnWidth = (1306-26)/2 = 640 and valueWidth = 640-94-6 = 540.
        /// The right column starts at 20+640+26 = 686, and the rows sit at y = 56 and 94.
        /// </summary>
        private void LayoutStationHeaderSection(
            Panel station, Panel headerPanel, Label titleLabel,
            Label engineLabel, Label engineValue, Label modelLabel, Label modelValue,
            Label orderLabel, Label orderValue, Label palletLabel, Label palletValue)
        {
            const int outerMargin = 20;
            const int columnGap = 26;
            const int labelWidth = 94;
            const int pairGap = 6;
            const int compactHeaderHeight = 44;
            const int rowHeight = 38;
            const int firstRowY = compactHeaderHeight + 12;

            int stationWidth = Math.Max(560, station.ClientSize.Width - outerMargin * 2);
            int columnWidth = (stationWidth - columnGap) / 2;
            int valueWidth = Math.Max(120, columnWidth - labelWidth - pairGap);

            headerPanel.Height = compactHeaderHeight;
            titleLabel.Font = new Font("微软雅黑", 12.5f, FontStyle.Bold);
            titleLabel.Padding = new Padding(18, 0, 0, 0);

            ConfigureInfoPair(engineLabel, engineValue, outerMargin, firstRowY, labelWidth, valueWidth, rowHeight);
            ConfigureInfoPair(modelLabel, modelValue, outerMargin + columnWidth + columnGap, firstRowY, labelWidth, valueWidth, rowHeight);
            ConfigureInfoPair(orderLabel, orderValue, outerMargin, firstRowY + rowHeight, labelWidth, valueWidth, rowHeight);
            ConfigureInfoPair(palletLabel, palletValue, outerMargin + columnWidth + columnGap, firstRowY + rowHeight, labelWidth, valueWidth, rowHeight);
        }

        /// <summary>
        /// The alarm line sits at y 590, below the metric box, which ends at 408+160 = 568. The
        /// value fills the station width minus 136 (its x of 116 plus a 20 margin), with a floor of
        /// 240.
        /// </summary>
        private void ConfigureAlarmLine(Panel station, Label alarmLabel, Label alarmValue)
        {
            const int top = 590;
            alarmLabel.Font = new Font("微软雅黑", 11.5f, FontStyle.Bold);
            alarmLabel.ForeColor = Color.FromArgb(107, 114, 128);
            alarmLabel.Location = new Point(20, top);
            alarmLabel.Size = new Size(96, 34);
            alarmLabel.BringToFront();

            alarmValue.Font = new Font("微软雅黑", 11.5f, FontStyle.Bold);
            alarmValue.Location = new Point(116, top);
            alarmValue.Size = new Size(Math.Max(240, station.ClientSize.Width - 136), 34);
            alarmValue.BringToFront();
        }

        /// <summary>
        /// Styles the large weight card in place; its title is always set to the weight caption and
        /// its unit to KG, whatever the designer set.
        /// </summary>
        private void ConfigureWeightCard(Panel panel, Label titleLabel, Label valueLabel, Label unitLabel, int width, int height, float valueFontSize)
        {
            panel.BackColor = Color.FromArgb(248, 250, 252);
            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.Size = new Size(width, height);

            titleLabel.AutoSize = false;
            titleLabel.Font = new Font("宋体", 14f, FontStyle.Bold);
            titleLabel.ForeColor = Color.Black;
            titleLabel.Location = new Point(14, 8);
            titleLabel.Size = new Size(178, 30);
            titleLabel.Text = "实时重量";
            titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            if (titleLabel.Parent != panel)
                panel.Controls.Add(titleLabel);

            valueLabel.AutoSize = false;
            valueLabel.Font = new Font("Consolas", valueFontSize, FontStyle.Bold);
            valueLabel.ForeColor = Color.FromArgb(30, 58, 95);
            valueLabel.Location = new Point(34, 20);
            // The value spans x 34 to width-88, leaving room for the unit at width-82. For a
            // 645-wide card the value is 523 wide and the unit starts at 563.
            valueLabel.Size = new Size(Math.Max(150, width - 122), height - 40);
            // Each layout pass keeps the weight on show; only blank text becomes "0.00".
            valueLabel.Text = NormalizeMetricValue(valueLabel.Text);
            valueLabel.TextAlign = ContentAlignment.MiddleCenter;
            if (valueLabel.Parent != panel)
                panel.Controls.Add(valueLabel);

            unitLabel.AutoSize = false;
            unitLabel.Font = new Font("微软雅黑", 18f, FontStyle.Bold);
            unitLabel.ForeColor = Color.FromArgb(107, 114, 128);
            unitLabel.Location = new Point(width - 82, height - 44);
            unitLabel.Size = new Size(66, 34);
            unitLabel.Text = "KG";
            unitLabel.TextAlign = ContentAlignment.BottomRight;
            if (unitLabel.Parent != panel)
                panel.Controls.Add(unitLabel);

            // The value label overlaps the title and unit areas, so those two are raised above it
            // to stay visible.
            unitLabel.BringToFront();
            titleLabel.BringToFront();
        }

        /// <summary>
        /// Styles one card, places it at (x, y) inside parent and reparents its labels into it. A
        /// height of 100 or more selects the large fonts and offsets used by the water card; the
        /// 74-high small cards get the compact ones.
        /// </summary>
        private void ConfigureMetricCard(Control parent, Panel panel, Label titleLabel, Label valueLabel, Label unitLabel,
            string title, string unit, int x, int y, int width, int height, float valueFontSize)
        {
            panel.BackColor = Color.FromArgb(248, 250, 252);
            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.Location = new Point(x, y);
            panel.Margin = new Padding(4, 0, 4, 0);
            panel.Size = new Size(width, height);
            if (panel.Parent != parent)
                parent.Controls.Add(panel);

            titleLabel.AutoSize = false;
            titleLabel.Font = new Font("宋体", height >= 100 ? 14f : 10.5f, FontStyle.Bold);
            titleLabel.ForeColor = Color.Black;
            titleLabel.Location = new Point(12, 7);
            titleLabel.Size = new Size(width - 24, height >= 100 ? 30 : 22);
            titleLabel.Text = title;
            titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            if (titleLabel.Parent != panel)
                panel.Controls.Add(titleLabel);

            valueLabel.AutoSize = false;
            valueLabel.BorderStyle = BorderStyle.None;
            valueLabel.BackColor = panel.BackColor;
            valueLabel.Font = new Font("微软雅黑", valueFontSize, FontStyle.Bold);
            valueLabel.ForeColor = Color.FromArgb(30, 58, 95);
            // The KG/L unit gets a wider slot than % or L. With no unit label only 16 px is
            // reserved on the right, otherwise unitWidth+24. For a 424-wide L card the reserve is
            // 62, the value width is 424-20-62 = 342 and the unit sits at x 374, y 74-28 = 46.
            int unitWidth = unit == "KG/L" ? 66 : 38;
            int rightReserve = unitLabel == null ? 16 : unitWidth + 24;
            valueLabel.Location = new Point(20, height >= 100 ? 24 : 20);
            valueLabel.Size = new Size(Math.Max(72, width - 20 - rightReserve), height >= 100 ? height - 40 : height - 24);
            // Existing text is kept but normalised, so a designer caption of the form name：value
            // collapses to just the value.
            valueLabel.Text = NormalizeMetricValue(valueLabel.Text);
            valueLabel.TextAlign = ContentAlignment.MiddleCenter;
            if (valueLabel.Parent != panel)
                panel.Controls.Add(valueLabel);

            if (unitLabel != null)
            {
                unitLabel.AutoSize = false;
                unitLabel.Font = new Font("微软雅黑", height >= 100 ? 18f : 11f, FontStyle.Bold);
                unitLabel.ForeColor = Color.FromArgb(107, 114, 128);
                unitLabel.Location = new Point(width - unitWidth - 12, height - (height >= 100 ? 42 : 28));
                unitLabel.Size = new Size(unitWidth, height >= 100 ? 30 : 20);
                unitLabel.Text = unit;
                unitLabel.TextAlign = ContentAlignment.BottomRight;
                if (unitLabel.Parent != panel)
                    panel.Controls.Add(unitLabel);
                unitLabel.BringToFront();
            }

            titleLabel.BringToFront();
        }

        private void ConfigureInfoPair(Label titleLabel, Label valueLabel, int x, int y, int titleWidth, int valueWidth, int height)
        {
            titleLabel.Font = new Font("微软雅黑", 12f, FontStyle.Bold);
            titleLabel.ForeColor = Color.FromArgb(107, 114, 128);
            titleLabel.Location = new Point(x, y);
            titleLabel.Size = new Size(titleWidth, height);
            titleLabel.TextAlign = ContentAlignment.MiddleLeft;

            valueLabel.Font = new Font("微软雅黑", 13f, FontStyle.Bold);
            valueLabel.ForeColor = Color.FromArgb(30, 58, 95);
            valueLabel.Location = new Point(x + titleWidth + 6, y);
            valueLabel.Size = new Size(valueWidth, height);
            valueLabel.TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Reduces a label's text to a bare value. Blank text gives 0.00. Text after the first
        /// full-width colon is kept when that colon is not the last character, and a lone dash
        /// becomes 0.00. So X：0.00 gives 0.00, X：— gives — and then 0.00, and 12.5 is returned
        /// unchanged.
        /// </summary>
        private string NormalizeMetricValue(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return "0.00";
            int index = text.IndexOf('：');
            if (index >= 0 && index < text.Length - 1)
                text = text.Substring(index + 1).Trim();
            text = text.Trim();
            return text == "—" ? "0.00" : text;
        }

        /// <summary>
        /// Station titles prefer the display name mapped from each station's op name. Only when
        /// that lookup fails does the WeighingType setting pick a fallback: Ground, in any case,
        /// selects one pair of titles, and any other value, including the default Hanging used when
        /// the key is missing, selects the other pair.
        /// </summary>
        private void ApplyWeighingType()
        {
            var displayNames = MesWorkForm.StationDisplayNames;
            var opNames = MesWorkForm.StationOpNames;
            string wt = System.Configuration.ConfigurationManager.AppSettings["WeighingType"] ?? "Hanging";
            bool isGround = wt.Equals("Ground", System.StringComparison.OrdinalIgnoreCase);
            string displayName1 = null;
            string displayName2 = null;
            string s1Name = opNames.Count >= 1 && displayNames.TryGetValue(opNames[0], out displayName1)
                ? displayName1
                : (isGround ? "工位1 — 地面称重" : "工位1 — 放油前称重");
            // Station 2 falls back unless at least two op names exist.
            string s2Name = opNames.Count >= 2 && displayNames.TryGetValue(opNames[1], out displayName2)
                ? displayName2
                : (isGround ? "工位2 — 地面称重" : "工位2 — 放油后称重");
            lbl_S1_Title.Text = s1Name;
            lbl_S2_Title.Text = s2Name;
        }

        /// <summary>
        /// Both grids start at (20, 136) with 198 px columns and 36 px rows. The three rows of dots
        /// therefore span y 138 to 232, between the header pairs ending at 132 and the weight card
        /// at 262.
        /// </summary>
        private void InitSignalLights()
        {
            _s1Signals = CreateSignalGrid(pnl_Station1, 20, 136, 198, 36, 22, 12.5f);
            _s2Signals = CreateSignalGrid(pnl_Station2, 20, 136, 198, 36, 22, 12.5f);
        }

        /// <summary>
        /// Shorter overload with 200×32 grid spacing, 20 px dots and 10 pt captions.
        /// </summary>
        private Panel[] CreateSignalGrid(Panel parent, int startX, int startY)
        {
            return CreateSignalGrid(parent, startX, startY, 200, 32, 20, 10f);
        }

        /// <summary>
        /// Builds one dot and one caption per signal name in a 4-column grid and returns the dots
        /// in name order. For i = 5: col 1, row 1, so x = 20+198 = 218 and y = 136+36 = 172; the
        /// dot is at (218, 174) and its caption at x 218+22+8 = 248.
        /// </summary>
        private Panel[] CreateSignalGrid(Panel parent, int startX, int startY, int colSpacing, int rowSpacing, int dotSize, float fontSize)
        {
            Panel[] signals = new Panel[SignalNames.Length];
            for (int i = 0; i < SignalNames.Length; i++)
            {
                int col = i % 4;
                int row = i / 4;
                int x = startX + col * colSpacing;
                int y = startY + row * rowSpacing;

                Panel dot = new Panel()
                {
                    BackColor = C_SignalOff,
                    Location = new Point(x, y + 2),
                    Size = new Size(dotSize, dotSize),
                    Name = $"sig_{parent.Name}_{i}"
                };

                // A Panel draws as a square, so this handler paints the parent's colour over it
                // and fills a circle in the dot's BackColor. Setting BackColor and calling
                // Invalidate is therefore all a colour change needs.
                dot.Paint += (s, e) =>
                {
                    Panel p = (Panel)s;
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    using (var bg = new SolidBrush(p.BackColor))
                    {
                        e.Graphics.Clear(p.Parent.BackColor);
                        // Width-1 and Height-1 keep the ellipse's right and bottom edges inside
                        // the panel.
                        e.Graphics.FillEllipse(bg, 0, 0, p.Width - 1, p.Height - 1);
                    }
                };

                Label lbl = new Label()
                {
                    Text = SignalNames[i],
                    Font = new Font("微软雅黑", fontSize, FontStyle.Bold),
                    ForeColor = Color.FromArgb(55, 65, 81),
                    Location = new Point(x + dotSize + 8, y),
                    AutoSize = true
                };

                parent.Controls.Add(dot);
                parent.Controls.Add(lbl);
                signals[i] = dot;
            }
            return signals;
        }

        /// <summary>
        /// DesignMode is still false while a constructor runs, because the site is not yet set; the
        /// LicenseManager check is what detects the designer at construction time.
        /// </summary>
        private bool IsInDesignMode()
        {
            return System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime
                || DesignMode || Site?.DesignMode == true;
        }

        /// <summary>
        /// Only station 2 gets the preview arrangement.
        /// </summary>
        private void ApplyDesignerPreviewLayout()
        {
            MirrorDesignerStationLayout(
                pnl_Station2, pnl_S2_WeightBox, lbl_S2_WeightTitle, lbl_S2_Weight, lbl_S2_WeightUnit, lbl_S2_WaterVal,
                pnl_S2_MetricBox, lbl_S2_DensityVal, lbl_S2_AddOilVal, lbl_S2_ExtractOilVal,
                lbl_S2_OilReleaseVal, lbl_S2_ResidualOilVal, lbl_S2_QualityVal, lbl_S2_AlarmLabel, lbl_S2_AlarmVal);
        }

        /// <summary>
        /// Rebuilds a station for designer preview using flat bordered labels at fixed pixel
        /// positions. The water box is removed and its value label sits directly on the station;
        /// the metric box is emptied and refilled with the six value labels, each showing caption
        /// and value in one text.
        /// </summary>
        private void MirrorDesignerStationLayout(
            Panel station,
            Panel weightBox, Label weightTitle, Label weightValue, Label weightUnit, Label waterValue,
            Panel metricBox, Label densityValue, Label addOilValue, Label extractOilValue,
            Label oilReleaseValue, Label residualOilValue, Label qualityValue,
            Label alarmLabel, Label alarmValue)
        {
            // This removes the pnl_S2_WaterBox field rather than a parameter, so the method fits
            // station 2 only.
            station.Controls.Remove(pnl_S2_WaterBox);
            station.Controls.Add(waterValue);
            station.Controls.Add(metricBox);
            station.Controls.Add(weightBox);
            station.Controls.Add(alarmLabel);
            station.Controls.Add(alarmValue);

            metricBox.Controls.Clear();
            metricBox.Controls.Add(qualityValue);
            metricBox.Controls.Add(residualOilValue);
            metricBox.Controls.Add(oilReleaseValue);
            metricBox.Controls.Add(densityValue);
            metricBox.Controls.Add(extractOilValue);
            metricBox.Controls.Add(addOilValue);

            weightBox.Location = new Point(30, 401);
            weightBox.Size = new Size(599, 164);
            weightTitle.Location = new Point(15, 9);
            weightTitle.Size = new Size(137, 30);
            weightTitle.Font = new Font("宋体", 15f, FontStyle.Bold);
            weightTitle.Text = "实时重量";
            weightTitle.AutoSize = true;
            weightValue.Location = new Point(114, 9);
            weightValue.Size = new Size(327, 144);
            weightValue.Font = new Font("Consolas", 54f, FontStyle.Bold);
            weightValue.TextAlign = ContentAlignment.MiddleRight;
            weightUnit.Location = new Point(456, 60);
            weightUnit.Size = new Size(135, 87);
            weightUnit.Font = new Font("微软雅黑", 20f, FontStyle.Bold);
            weightUnit.TextAlign = ContentAlignment.BottomLeft;

            waterValue.BackColor = Color.FromArgb(248, 250, 252);
            waterValue.BorderStyle = BorderStyle.FixedSingle;
            waterValue.Font = new Font("微软雅黑", 18f, FontStyle.Bold);
            waterValue.Location = new Point(660, 401);
            waterValue.Size = new Size(599, 164);
            waterValue.Text = "水含量：0.00";
            waterValue.TextAlign = ContentAlignment.MiddleCenter;
            waterValue.AutoSize = false;

            metricBox.Location = new Point(30, 594);
            metricBox.Size = new Size(1230, 174);
            metricBox.BackColor = Color.White;
            // Three 389-wide labels per row at x 0, 420 and 840, in two rows at y 0 and 93, inside
            // the 1230×174 box.
            ConfigureDesignerMetricLabel(densityValue, "油密度：0.00", 0, 0);
            ConfigureDesignerMetricLabel(addOilValue, "加油量：0.00", 420, 0);
            ConfigureDesignerMetricLabel(extractOilValue, "抽油量：0.00", 840, 0);
            ConfigureDesignerMetricLabel(oilReleaseValue, "放油量：0.00", 0, 93);
            ConfigureDesignerMetricLabel(residualOilValue, "残油量：0.00", 420, 93);
            ConfigureDesignerMetricLabel(qualityValue, "合格结果：--", 840, 93);

            alarmLabel.Font = new Font("微软雅黑", 13f, FontStyle.Bold);
            alarmLabel.Location = new Point(30, 792);
            alarmLabel.Size = new Size(112, 42);
            alarmValue.Font = new Font("微软雅黑", 13f, FontStyle.Bold);
            alarmValue.Location = new Point(180, 792);
            alarmValue.Size = new Size(1080, 42);
            alarmValue.Text = "无报警";
        }

        private void ConfigureDesignerMetricLabel(Label label, string text, int x, int y)
        {
            label.BackColor = Color.FromArgb(248, 250, 252);
            label.BorderStyle = BorderStyle.FixedSingle;
            label.Font = new Font("微软雅黑", 13f, FontStyle.Bold);
            label.ForeColor = Color.FromArgb(55, 65, 81);
            label.Location = new Point(x, y);
            label.Size = new Size(389, 80);
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.AutoSize = false;
        }

        /// <summary>
        /// A one-shot 3 s timer stops and disposes itself on its first tick, then reads the op
        /// names and starts the 500 ms poll. No PLC read happens before that tick.
        /// </summary>
        private void InitPLCTimer()
        {
            _tmrPLC = new Timer() { Interval = 500 };
            _tmrPLC.Tick += TmrPLC_Tick;
            var tmrDelay = new Timer() { Interval = 3000 };
            tmrDelay.Tick += (s, e) =>
            {
                tmrDelay.Stop();
                tmrDelay.Dispose();

                // 工位1/2 取设备配置，设计器界面不读取 PLC。
                var stationOps = MesWorkForm.StationOpNames;
                // With two or more names, the first two go to stations 1 and 2. Exactly one name
                // is used for both stations, and none leaves both fields null.
                if (stationOps != null && stationOps.Count >= 2)
                {
                    _op1 = stationOps[0];
                    _op2 = stationOps[1];
                }
                else if (stationOps != null && stationOps.Count == 1)
                {
                    _op1 = stationOps[0];
                    _op2 = stationOps[0];
                }

                // Polling depends only on station 1's op; without it nothing starts and the log
                // says so.
                if (!string.IsNullOrEmpty(_op1))
                {
                    _tmrPLC.Start();
                    AppendLog("PLC配置读取，工位1=" + _op1 + "，工位2=" + (_op2 ?? "无"));
                }
                else
                {
                    AppendLog("未检测到设备工位配置，PLC轮询未启动");
                }
            };
            tmrDelay.Start();
        }

        /// <summary>
        /// Runs on the UI thread like any WinForms timer tick, so PollStation can set label text
        /// directly. Each station is polled only when its op name is set, and with one op both
        /// stations read the same tags.
        /// </summary>
        private void TmrPLC_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(_op1))
                    PollStation(1, _op1, _s1Signals, lbl_S1_Weight, lbl_S1_WaterVal, lbl_S1_AddOilVal, lbl_S1_PalletVal, lbl_S1_AlarmVal);
                if (!string.IsNullOrEmpty(_op2))
                    PollStation(2, _op2, _s2Signals, lbl_S2_Weight, lbl_S2_WaterVal, lbl_S2_AddOilVal, lbl_S2_PalletVal, lbl_S2_AlarmVal);
            }
            catch { }
        }

        /// <summary>
        /// Reads one station's tags by op name and updates that station's lights and labels. Each
        /// read has its own try, so a failing tag leaves its control unchanged and the remaining
        /// reads still run.
        /// </summary>
        private void PollStation(int station, string opName,
            Panel[] signals, Label lblWeight, Label lblWater, Label lblOil,
            Label lblPallet, Label lblAlarm)
        {
            try
            {
                // 前 11 个信号灯
                for (int s = 0; s < 11; s++)
                {
                    try
                    {
                        object val = PlcLinkForm.ReadPLC(SignalTagCodes[s], opName);
                        // A tag counts as on when its text, lower-cased with true/false mapped to
                        // 1/0, equals exactly 1. True and 1 light green; 0, 2, null or any other
                        // text stay grey.
                        Color c = (val != null && val.ToString().ToLower().Replace("true", "1").Replace("false", "0") == "1")
                            ? C_SignalOn : C_SignalOff;
                        // BackColor and Invalidate are touched only on change, so an unchanged
                        // light is not repainted every 500 ms.
                        if (signals[s].BackColor != c)
                        {
                            signals[s].BackColor = c;
                            signals[s].Invalidate();
                        }
                    }
                    catch { }
                }

                // 第 12 个信号灯独立展示合格/不合格两种颜色
                try
                {
                    // Tag 21 is read separately because it has three states: 1 is pass (green), 2 is
                    // fail (red), and anything else, including null, is grey.
                    object qVal = PlcLinkForm.ReadPLC(SignalTagCodes[11], opName);
                    int qualifiedValue = qVal != null ? Convert.ToInt32(qVal) : 0;
                    Color signalColor = qualifiedValue == 1 ? C_SignalOn : qualifiedValue == 2 ? C_SignalBad : C_SignalOff;
                    if (signals[11].BackColor != signalColor)
                    {
                        signals[11].BackColor = signalColor;
                        signals[11].Invalidate();
                    }

                    // The quality card is chosen by station number rather than passed in. Value 1
                    // shows the pass text, 2 shows the fail text in red, and anything else shows
                    // --.
                    Label qualityLabel = station == 1 ? lbl_S1_QualityVal : lbl_S2_QualityVal;
                    qualityLabel.Text = qualifiedValue == 1 ? "合格" : qualifiedValue == 2 ? "不合格" : "--";
                    qualityLabel.ForeColor = qualifiedValue == 2 ? C_SignalBad : Color.FromArgb(30, 58, 95);
                }
                catch { }

                // 重量
                try
                {
                    object wVal = PlcLinkForm.ReadPLC(100220, opName);
                    if (wVal != null)
                    {
                        // Weight is formatted with two decimals, so 1234.5 becomes 1234.50, and
                        // written only when the text changes. A null read keeps the last value.
                        string s = Convert.ToDouble(wVal).ToString("F2");
                        if (lblWeight.Text != s) lblWeight.Text = s;
                    }
                }
                catch { }

                // 水分
                try
                {
                    object wVal = PlcLinkForm.ReadPLC(100180, opName);
                    // lblWater is the water card's value label.
                    if (wVal != null) lblWater.Text = Convert.ToDouble(wVal).ToString("F2");
                }
                catch { }

                // 托盘号
                try
                {
                    object pVal = PlcLinkForm.ReadPLC(80, opName);
                    if (pVal != null)
                    {
                        string ps = DC_A95.PLC_R.GetString_CleanGarbled(pVal);
                        // An empty decoded string keeps the previous pallet number rather than
                        // blanking it.
                        if (!string.IsNullOrEmpty(ps)) lblPallet.Text = ps;
                    }
                }
                catch { }

                // 报警代码
                try
                {
                    object aVal = PlcLinkForm.ReadPLC(112, opName);
                    int code = aVal != null ? Convert.ToInt32(aVal) : 0;
                    // A null read counts as code 0. For example, code 7 is outside the table and
                    // is shown as the unknown text with 7 in parentheses.
                    string message = code >= 0 && code < AlarmCodeTexts.Length
                        ? AlarmCodeTexts[code]
                        : $"未知({code})";
                    lblAlarm.Text = message;
                    // Any positive code, known or not, is shown in red; 0 and negative codes are
                    // grey.
                    lblAlarm.ForeColor = code > 0 ? C_SignalBad : Color.FromArgb(107, 114, 128);
                }
                catch { }
            }
            catch { }
        }

        // ── 外部调用接口 ──

        public void UpdateSignal(int station, int index, bool active)
        {
            // Any station other than 1 selects station 2. The index is range-checked, and the call
            // is ignored before InitSignalLights has run. There is no Invoke, so callers must be
            // on the UI thread.
            Panel[] signals = station == 1 ? _s1Signals : _s2Signals;
            if (signals != null && index >= 0 && index < signals.Length)
            {
                signals[index].BackColor = active ? C_SignalOn : C_SignalOff;
                signals[index].Invalidate();
            }
        }

        /// <summary>
        /// From another thread this blocks on Invoke until the label's UI thread has set the text;
        /// the text always has two decimals.
        /// </summary>
        public void UpdateWeight(int station, double weight)
        {
            Label lbl = station == 1 ? lbl_S1_Weight : lbl_S2_Weight;
            if (lbl.InvokeRequired)
                lbl.Invoke(new Action(() => lbl.Text = weight.ToString("F2")));
            else
                lbl.Text = weight.ToString("F2");
        }

        /// <summary>
        /// Null arguments show as a dash. From another thread the setter runs through a blocking
        /// Invoke.
        /// </summary>
        public void UpdateStationInfo(int station, string engineNo, string modelNo, string orderNo)
        {
            Action setter = () =>
            {
                if (station == 1)
                {
                    lbl_S1_EngineVal.Text = engineNo ?? "—";
                    lbl_S1_ModelVal.Text = modelNo ?? "—";
                    lbl_S1_OrderVal.Text = orderNo ?? "—";
                }
                else
                {
                    lbl_S2_EngineVal.Text = engineNo ?? "—";
                    lbl_S2_ModelVal.Text = modelNo ?? "—";
                    lbl_S2_OrderVal.Text = orderNo ?? "—";
                }
            };
            if (InvokeRequired) Invoke(setter);
            else setter();
        }

        /// <summary>
        /// Short form: density, release and residual are shown as zero, so density reads 0.0000 and
        /// the other two 0.00.
        /// </summary>
        public void UpdateOilInfo(int station, decimal addOilQty, decimal extractOilQty)
        {
            UpdateOilInfo(station, addOilQty, extractOilQty, 0m, 0m, 0m);
        }

        /// <summary>
        /// Density uses four decimals (0.85 becomes 0.8500) and the volumes use two.
        /// </summary>
        public void UpdateOilInfo(int station, decimal addOilQty, decimal extractOilQty,
            decimal density, decimal oilReleaseQty, decimal residualOilQty)
        {
            Action setter = () =>
            {
                if (station == 1)
                {
                    lbl_S1_AddOilVal.Text = addOilQty.ToString("F2");
                    lbl_S1_ExtractOilVal.Text = extractOilQty.ToString("F2");
                    lbl_S1_DensityVal.Text = density.ToString("F4");
                    lbl_S1_OilReleaseVal.Text = oilReleaseQty.ToString("F2");
                    lbl_S1_ResidualOilVal.Text = residualOilQty.ToString("F2");
                }
                else
                {
                    lbl_S2_AddOilVal.Text = addOilQty.ToString("F2");
                    lbl_S2_ExtractOilVal.Text = extractOilQty.ToString("F2");
                    lbl_S2_DensityVal.Text = density.ToString("F4");
                    lbl_S2_OilReleaseVal.Text = oilReleaseQty.ToString("F2");
                    lbl_S2_ResidualOilVal.Text = residualOilQty.ToString("F2");
                }
            };
            if (InvokeRequired) Invoke(setter);
            else setter();
        }

        /// <summary>
        /// Updates only the release and residual cards, leaving add, extract and density untouched.
        /// </summary>
        public void UpdateOilResult(int station, decimal oilReleaseQty, decimal residualOilQty)
        {
            Action setter = () =>
            {
                if (station == 1)
                {
                    lbl_S1_OilReleaseVal.Text = oilReleaseQty.ToString("F2");
                    lbl_S1_ResidualOilVal.Text = residualOilQty.ToString("F2");
                }
                else
                {
                    lbl_S2_OilReleaseVal.Text = oilReleaseQty.ToString("F2");
                    lbl_S2_ResidualOilVal.Text = residualOilQty.ToString("F2");
                }
            };
            if (InvokeRequired) Invoke(setter);
            else setter();
        }

        /// <summary>
        /// water lands in the water value and addOil in the add-oil value. Null becomes empty. There
        /// is no Invoke here, so call it on the UI thread.
        /// </summary>
        public void UpdateAuxInfo(int station, string water, string addOil)
        {
            if (station == 1)
            {
                lbl_S1_WaterVal.Text = water ?? "";
                lbl_S1_AddOilVal.Text = addOil ?? "";
            }
            else
            {
                lbl_S2_WaterVal.Text = water ?? "";
                lbl_S2_AddOilVal.Text = addOil ?? "";
            }
        }

        /// <summary>
        /// New entries go on top of the log with an HH:mm:ss stamp.
        /// </summary>
        public void AppendLog(string msg)
        {
            if (txt_Log == null) return;
            if (txt_Log.InvokeRequired)
            {
                // Calls from other threads are re-run on the UI thread through this same method.
                txt_Log.Invoke(new Action(() => AppendLog(msg)));
                return;
            }
            // The newest lines are at the start, so cutting to the first 30000 characters once the
            // text passes 50000 drops the oldest ones; the cut can fall mid-line.
            if (txt_Log.Text.Length > 50000)
                txt_Log.Text = txt_Log.Text.Substring(0, 30000);
            txt_Log.Text = $"{DateTime.Now:HH:mm:ss}  {msg}\r\n{txt_Log.Text}";
        }

        /// <summary>
        /// Maps an op name back to a station number. An unknown name returns 1, and so does any
        /// matching name when both stations share one op.
        /// </summary>
        public int GetStationIndex(string opName)
        {
            if (opName == _op1) return 1;
            if (opName == _op2) return 2;
            return 1;
        }

        // ── Designer ──
        private Panel pnl_Stations;
        /// <summary>
        /// Station 1 is docked Left with its width set by ApplyMetricCardLayout, station 2 is
        /// docked Fill, and the log panel is docked Bottom beneath both.
        /// </summary>
        private Panel pnl_Station1, pnl_Station2;
        private Panel pnl_S1_Header, pnl_S2_Header;
        private Label lbl_S1_Title, lbl_S2_Title;
        private Label lbl_S1_EngineLabel, lbl_S1_EngineVal;
        private Label lbl_S1_ModelLabel, lbl_S1_ModelVal;
        private Label lbl_S1_OrderLabel, lbl_S1_OrderVal;
        private Label lbl_S1_PalletLabel, lbl_S1_PalletVal;
        private Panel pnl_S1_WeightBox;
        private Label lbl_S1_Weight, lbl_S1_WeightUnit;
        private Panel pnl_S1_MetricBox, pnl_S1_WaterBox;
        private Label lbl_S1_WaterTitle, lbl_S1_WaterUnit;
        private Panel pnl_S1_AddOilBox;
        private Label lbl_S1_AddOilTitle, lbl_S1_AddOilUnit;
        private Panel pnl_S1_ExtractOilBox;
        private Label lbl_S1_ExtractOilTitle, lbl_S1_ExtractOilUnit;
        private Panel pnl_S1_DensityBox;
        private Label lbl_S1_DensityTitle, lbl_S1_DensityUnit;
        private Panel pnl_S1_OilReleaseBox;
        private Label lbl_S1_OilReleaseTitle, lbl_S1_OilReleaseUnit;
        private Panel pnl_S1_ResidualOilBox;
        private Label lbl_S1_ResidualOilTitle, lbl_S1_ResidualOilUnit;
        private Panel pnl_S1_QualityBox;
        private Label lbl_S1_QualityTitle;
        private Label lbl_S1_WaterVal, lbl_S1_AddOilVal;
        private Label lbl_S1_ExtractOilVal, lbl_S1_DensityVal;
        private Label lbl_S1_OilReleaseVal, lbl_S1_ResidualOilVal, lbl_S1_QualityVal;
        private Label lbl_S1_AlarmLabel, lbl_S1_AlarmVal;
        private Label lbl_S2_WeightTitle;
        private Label lbl_S2_EngineLabel, lbl_S2_EngineVal;
        private Label lbl_S2_ModelLabel, lbl_S2_ModelVal;
        private Label lbl_S2_OrderLabel, lbl_S2_OrderVal;
        private Label lbl_S2_PalletLabel, lbl_S2_PalletVal;
        private Panel pnl_S2_WeightBox;
        private Label lbl_S2_Weight, lbl_S2_WeightUnit;
        private Panel pnl_S2_WaterBox;
        private Label lbl_S2_WaterTitle, lbl_S2_WaterUnit;
        private Panel pnl_S2_MetricBox;
        private Panel pnl_S2_DensityBox;
        private Label lbl_S2_DensityTitle, lbl_S2_DensityUnit;
        private Panel pnl_S2_AddOilBox;
        private Label lbl_S2_AddOilTitle, lbl_S2_AddOilUnit;
        private Panel pnl_S2_ExtractOilBox;
        private Label lbl_S2_ExtractOilTitle, lbl_S2_ExtractOilUnit;
        private Panel pnl_S2_OilReleaseBox;
        private Label lbl_S2_OilReleaseTitle, lbl_S2_OilReleaseUnit;
        private Panel pnl_S2_ResidualOilBox;
        private Label lbl_S2_ResidualOilTitle, lbl_S2_ResidualOilUnit;
        private Panel pnl_S2_QualityBox;
        private Label lbl_S2_QualityTitle;
        private Label lbl_S2_WaterVal, lbl_S2_AddOilVal;
        private Label lbl_S2_DensityVal, lbl_S2_ExtractOilVal;
        private Label lbl_S2_OilReleaseVal, lbl_S2_ResidualOilVal, lbl_S2_QualityVal;
        private Label lbl_S2_AlarmLabel, lbl_S2_AlarmVal;
        private Panel pnl_Log;
        private Label lbl_LogTitle;
        private TextBox txt_Log;
        private Label lbl_S1_WeightTitle;
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            // Polling stops with the page.
            if (disposing) _tmrPLC?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer controls. Station 1's value labels, and station 2's after the
        /// closing pnl_Station2 section, sit directly in the metric box as captioned labels, and
        /// the per-card panels are attached nowhere. The runtime layout pass is what moves each
        /// label into its card.
        /// </summary>
        private void InitializeComponent()
        {
            pnl_Stations = new Panel();
            pnl_Station2 = new Panel();
            lbl_S2_AlarmVal = new Label();
            lbl_S2_AlarmLabel = new Label();
            lbl_S2_AddOilVal = new Label();
            lbl_S2_WaterVal = new Label();
            lbl_S2_DensityVal = new Label();
            lbl_S2_ExtractOilVal = new Label();
            lbl_S2_OilReleaseVal = new Label();
            lbl_S2_ResidualOilVal = new Label();
            lbl_S2_QualityVal = new Label();
            pnl_S2_WaterBox = new Panel();
            lbl_S2_WaterTitle = new Label();
            lbl_S2_WaterUnit = new Label();
            pnl_S2_MetricBox = new Panel();
            pnl_S2_DensityBox = new Panel();
            lbl_S2_DensityTitle = new Label();
            lbl_S2_DensityUnit = new Label();
            pnl_S2_AddOilBox = new Panel();
            lbl_S2_AddOilTitle = new Label();
            lbl_S2_AddOilUnit = new Label();
            pnl_S2_ExtractOilBox = new Panel();
            lbl_S2_ExtractOilTitle = new Label();
            lbl_S2_ExtractOilUnit = new Label();
            pnl_S2_OilReleaseBox = new Panel();
            lbl_S2_OilReleaseTitle = new Label();
            lbl_S2_OilReleaseUnit = new Label();
            pnl_S2_ResidualOilBox = new Panel();
            lbl_S2_ResidualOilTitle = new Label();
            lbl_S2_ResidualOilUnit = new Label();
            pnl_S2_QualityBox = new Panel();
            lbl_S2_QualityTitle = new Label();
            lbl_S2_WeightTitle = new Label();
            pnl_S2_WeightBox = new Panel();
            lbl_S2_WeightUnit = new Label();
            lbl_S2_Weight = new Label();
            lbl_S2_PalletVal = new Label();
            lbl_S2_PalletLabel = new Label();
            lbl_S2_OrderVal = new Label();
            lbl_S2_OrderLabel = new Label();
            lbl_S2_ModelVal = new Label();
            lbl_S2_ModelLabel = new Label();
            lbl_S2_EngineVal = new Label();
            lbl_S2_EngineLabel = new Label();
            pnl_S2_Header = new Panel();
            lbl_S2_Title = new Label();
            pnl_Station1 = new Panel();
            lbl_S1_AlarmVal = new Label();
            lbl_S1_AlarmLabel = new Label();
            pnl_S1_WaterBox = new Panel();
            lbl_S1_WaterTitle = new Label();
            lbl_S1_WaterUnit = new Label();
            lbl_S1_WaterVal = new Label();
            pnl_S1_MetricBox = new Panel();
            pnl_S1_QualityBox = new Panel();
            lbl_S1_QualityTitle = new Label();
            lbl_S1_QualityVal = new Label();
            pnl_S1_ResidualOilBox = new Panel();
            lbl_S1_ResidualOilTitle = new Label();
            lbl_S1_ResidualOilUnit = new Label();
            lbl_S1_ResidualOilVal = new Label();
            pnl_S1_OilReleaseBox = new Panel();
            lbl_S1_OilReleaseTitle = new Label();
            lbl_S1_OilReleaseUnit = new Label();
            lbl_S1_OilReleaseVal = new Label();
            pnl_S1_DensityBox = new Panel();
            lbl_S1_DensityTitle = new Label();
            lbl_S1_DensityUnit = new Label();
            lbl_S1_DensityVal = new Label();
            pnl_S1_ExtractOilBox = new Panel();
            lbl_S1_ExtractOilTitle = new Label();
            lbl_S1_ExtractOilUnit = new Label();
            lbl_S1_ExtractOilVal = new Label();
            pnl_S1_AddOilBox = new Panel();
            lbl_S1_AddOilTitle = new Label();
            lbl_S1_AddOilUnit = new Label();
            lbl_S1_AddOilVal = new Label();
            pnl_S1_WeightBox = new Panel();
            lbl_S1_WeightUnit = new Label();
            lbl_S1_Weight = new Label();
            lbl_S1_PalletVal = new Label();
            lbl_S1_PalletLabel = new Label();
            lbl_S1_OrderVal = new Label();
            lbl_S1_OrderLabel = new Label();
            lbl_S1_ModelVal = new Label();
            lbl_S1_ModelLabel = new Label();
            lbl_S1_EngineVal = new Label();
            lbl_S1_EngineLabel = new Label();
            pnl_S1_Header = new Panel();
            lbl_S1_Title = new Label();
            pnl_Log = new Panel();
            txt_Log = new TextBox();
            lbl_LogTitle = new Label();
            lbl_S1_WeightTitle = new Label();
            pnl_Stations.SuspendLayout();
            pnl_Station2.SuspendLayout();
            pnl_S2_WaterBox.SuspendLayout();
            pnl_S2_MetricBox.SuspendLayout();
            pnl_S2_WeightBox.SuspendLayout();
            pnl_S2_Header.SuspendLayout();
            pnl_Station1.SuspendLayout();
            pnl_S1_MetricBox.SuspendLayout();
            pnl_S1_WeightBox.SuspendLayout();
            pnl_S1_Header.SuspendLayout();
            pnl_Log.SuspendLayout();
            SuspendLayout();
            // 
            // pnl_Stations
            // 
            pnl_Stations.Controls.Add(pnl_Station2);
            pnl_Stations.Controls.Add(pnl_Station1);
            pnl_Stations.Dock = DockStyle.Fill;
            pnl_Stations.Location = new Point(0, 0);
            pnl_Stations.Margin = new Padding(4);
            pnl_Stations.Name = "pnl_Stations";
            pnl_Stations.Padding = new Padding(18);
            pnl_Stations.Size = new Size(2730, 975);
            pnl_Stations.TabIndex = 0;
            // 
            // pnl_Station2
            // 
            pnl_Station2.BackColor = Color.White;
            pnl_Station2.Controls.Add(lbl_S2_AlarmVal);
            pnl_Station2.Controls.Add(lbl_S2_AlarmLabel);
            pnl_Station2.Controls.Add(lbl_S2_AddOilVal);
            pnl_Station2.Controls.Add(lbl_S2_WaterVal);
            pnl_Station2.Controls.Add(pnl_S2_WaterBox);
            pnl_Station2.Controls.Add(pnl_S2_MetricBox);
            pnl_Station2.Controls.Add(pnl_S2_WeightBox);
            pnl_Station2.Controls.Add(lbl_S2_PalletVal);
            pnl_Station2.Controls.Add(lbl_S2_PalletLabel);
            pnl_Station2.Controls.Add(lbl_S2_OrderVal);
            pnl_Station2.Controls.Add(lbl_S2_OrderLabel);
            pnl_Station2.Controls.Add(lbl_S2_ModelVal);
            pnl_Station2.Controls.Add(lbl_S2_ModelLabel);
            pnl_Station2.Controls.Add(lbl_S2_EngineVal);
            pnl_Station2.Controls.Add(lbl_S2_EngineLabel);
            pnl_Station2.Controls.Add(pnl_S2_Header);
            pnl_Station2.Dock = DockStyle.Fill;
            pnl_Station2.Location = new Point(1323, 18);
            pnl_Station2.Margin = new Padding(4);
            pnl_Station2.Name = "pnl_Station2";
            pnl_Station2.Size = new Size(1389, 939);
            pnl_Station2.TabIndex = 0;
            // 
            // lbl_S2_AlarmVal
            // 
            lbl_S2_AlarmVal.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold);
            lbl_S2_AlarmVal.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S2_AlarmVal.Location = new Point(132, 504);
            lbl_S2_AlarmVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_AlarmVal.Name = "lbl_S2_AlarmVal";
            lbl_S2_AlarmVal.Size = new Size(600, 36);
            lbl_S2_AlarmVal.TabIndex = 0;
            lbl_S2_AlarmVal.Text = "无报警";
            // 
            // lbl_S2_AlarmLabel
            // 
            lbl_S2_AlarmLabel.Font = new Font("微软雅黑", 10.5F);
            lbl_S2_AlarmLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S2_AlarmLabel.Location = new Point(30, 504);
            lbl_S2_AlarmLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_AlarmLabel.Name = "lbl_S2_AlarmLabel";
            lbl_S2_AlarmLabel.Size = new Size(98, 36);
            lbl_S2_AlarmLabel.TabIndex = 1;
            lbl_S2_AlarmLabel.Text = "报警：";
            // 
            // lbl_S2_AddOilVal
            // 
            lbl_S2_AddOilVal.AutoSize = true;
            lbl_S2_AddOilVal.Font = new Font("微软雅黑", 10.5F);
            lbl_S2_AddOilVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S2_AddOilVal.Location = new Point(390, 462);
            lbl_S2_AddOilVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_AddOilVal.Name = "lbl_S2_AddOilVal";
            lbl_S2_AddOilVal.Size = new Size(119, 28);
            lbl_S2_AddOilVal.TabIndex = 2;
            lbl_S2_AddOilVal.Text = "加油量：—";
            // 
            // lbl_S2_WaterVal
            // 
            lbl_S2_WaterVal.AutoSize = true;
            lbl_S2_WaterVal.Font = new Font("微软雅黑", 10.5F);
            lbl_S2_WaterVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S2_WaterVal.Location = new Point(30, 462);
            lbl_S2_WaterVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_WaterVal.Name = "lbl_S2_WaterVal";
            lbl_S2_WaterVal.Size = new Size(119, 28);
            lbl_S2_WaterVal.TabIndex = 3;
            lbl_S2_WaterVal.Text = "水含量：—";
            // 
            // pnl_S2_WaterBox
            // 
            pnl_S2_WaterBox.BackColor = Color.White;
            pnl_S2_WaterBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_WaterBox.Controls.Add(lbl_S2_WaterTitle);
            pnl_S2_WaterBox.Controls.Add(lbl_S2_WaterVal);
            pnl_S2_WaterBox.Controls.Add(lbl_S2_WaterUnit);
            pnl_S2_WaterBox.Location = new Point(390, 330);
            pnl_S2_WaterBox.Margin = new Padding(4, 0, 4, 0);
            pnl_S2_WaterBox.Name = "pnl_S2_WaterBox";
            pnl_S2_WaterBox.Size = new Size(389, 119);
            pnl_S2_WaterBox.TabIndex = 4;
            // 
            // lbl_S2_WaterTitle
            // 
            lbl_S2_WaterTitle.AutoSize = true;
            lbl_S2_WaterTitle.Font = new Font("宋体", 11F, FontStyle.Bold);
            lbl_S2_WaterTitle.Location = new Point(15, 9);
            lbl_S2_WaterTitle.Name = "lbl_S2_WaterTitle";
            lbl_S2_WaterTitle.Size = new Size(100, 19);
            lbl_S2_WaterTitle.TabIndex = 0;
            lbl_S2_WaterTitle.Text = "水含量";
            // 
            // lbl_S2_WaterUnit
            // 
            lbl_S2_WaterUnit.AutoSize = true;
            lbl_S2_WaterUnit.Font = new Font("微软雅黑", 11F, FontStyle.Bold);
            lbl_S2_WaterUnit.Location = new Point(346, 82);
            lbl_S2_WaterUnit.Name = "lbl_S2_WaterUnit";
            lbl_S2_WaterUnit.Size = new Size(18, 19);
            lbl_S2_WaterUnit.TabIndex = 1;
            lbl_S2_WaterUnit.Text = "%";
            // 
            // pnl_S2_MetricBox
            // 
            pnl_S2_MetricBox.BackColor = Color.White;
            pnl_S2_MetricBox.Controls.Add(pnl_S2_DensityBox);
            pnl_S2_MetricBox.Controls.Add(pnl_S2_AddOilBox);
            pnl_S2_MetricBox.Controls.Add(pnl_S2_ExtractOilBox);
            pnl_S2_MetricBox.Controls.Add(pnl_S2_OilReleaseBox);
            pnl_S2_MetricBox.Controls.Add(pnl_S2_ResidualOilBox);
            pnl_S2_MetricBox.Controls.Add(pnl_S2_QualityBox);
            pnl_S2_MetricBox.Location = new Point(30, 470);
            pnl_S2_MetricBox.Margin = new Padding(4, 0, 4, 0);
            pnl_S2_MetricBox.Name = "pnl_S2_MetricBox";
            pnl_S2_MetricBox.Size = new Size(1230, 150);
            pnl_S2_MetricBox.TabIndex = 3;
            // 
            // pnl_S2_DensityBox
            // 
            pnl_S2_DensityBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_DensityBox.Controls.Add(lbl_S2_DensityTitle);
            pnl_S2_DensityBox.Controls.Add(lbl_S2_DensityVal);
            pnl_S2_DensityBox.Controls.Add(lbl_S2_DensityUnit);
            pnl_S2_DensityBox.Location = new Point(0, 0);
            pnl_S2_DensityBox.Name = "pnl_S2_DensityBox";
            pnl_S2_DensityBox.Size = new Size(389, 72);
            // 
            // lbl_S2_DensityTitle
            // 
            lbl_S2_DensityTitle.Location = new Point(15, 7);
            lbl_S2_DensityTitle.Name = "lbl_S2_DensityTitle";
            lbl_S2_DensityTitle.Size = new Size(120, 22);
            lbl_S2_DensityTitle.Text = "油密度";
            // 
            // lbl_S2_DensityVal
            // 
            lbl_S2_DensityVal.Location = new Point(40, 22);
            lbl_S2_DensityVal.Name = "lbl_S2_DensityVal";
            lbl_S2_DensityVal.Size = new Size(260, 42);
            lbl_S2_DensityVal.Text = "0.00";
            lbl_S2_DensityVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_DensityUnit
            // 
            lbl_S2_DensityUnit.Location = new Point(320, 44);
            lbl_S2_DensityUnit.Name = "lbl_S2_DensityUnit";
            lbl_S2_DensityUnit.Size = new Size(60, 22);
            lbl_S2_DensityUnit.Text = "KG/L";
            // 
            // pnl_S2_AddOilBox
            // 
            pnl_S2_AddOilBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_AddOilBox.Controls.Add(lbl_S2_AddOilTitle);
            pnl_S2_AddOilBox.Controls.Add(lbl_S2_AddOilVal);
            pnl_S2_AddOilBox.Controls.Add(lbl_S2_AddOilUnit);
            pnl_S2_AddOilBox.Location = new Point(420, 0);
            pnl_S2_AddOilBox.Name = "pnl_S2_AddOilBox";
            pnl_S2_AddOilBox.Size = new Size(389, 72);
            // 
            // lbl_S2_AddOilTitle
            // 
            lbl_S2_AddOilTitle.Location = new Point(15, 7);
            lbl_S2_AddOilTitle.Name = "lbl_S2_AddOilTitle";
            lbl_S2_AddOilTitle.Size = new Size(120, 22);
            lbl_S2_AddOilTitle.Text = "加油量";
            // 
            // lbl_S2_AddOilVal
            // 
            lbl_S2_AddOilVal.Location = new Point(40, 22);
            lbl_S2_AddOilVal.Size = new Size(260, 42);
            lbl_S2_AddOilVal.Text = "0.00";
            lbl_S2_AddOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_AddOilUnit
            // 
            lbl_S2_AddOilUnit.Location = new Point(342, 44);
            lbl_S2_AddOilUnit.Name = "lbl_S2_AddOilUnit";
            lbl_S2_AddOilUnit.Size = new Size(36, 22);
            lbl_S2_AddOilUnit.Text = "L";
            // 
            // pnl_S2_ExtractOilBox
            // 
            pnl_S2_ExtractOilBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_ExtractOilBox.Controls.Add(lbl_S2_ExtractOilTitle);
            pnl_S2_ExtractOilBox.Controls.Add(lbl_S2_ExtractOilVal);
            pnl_S2_ExtractOilBox.Controls.Add(lbl_S2_ExtractOilUnit);
            pnl_S2_ExtractOilBox.Location = new Point(840, 0);
            pnl_S2_ExtractOilBox.Name = "pnl_S2_ExtractOilBox";
            pnl_S2_ExtractOilBox.Size = new Size(389, 72);
            // 
            // lbl_S2_ExtractOilTitle
            // 
            lbl_S2_ExtractOilTitle.Location = new Point(15, 7);
            lbl_S2_ExtractOilTitle.Name = "lbl_S2_ExtractOilTitle";
            lbl_S2_ExtractOilTitle.Size = new Size(120, 22);
            lbl_S2_ExtractOilTitle.Text = "抽油量";
            // 
            // lbl_S2_ExtractOilVal
            // 
            lbl_S2_ExtractOilVal.Location = new Point(40, 22);
            lbl_S2_ExtractOilVal.Name = "lbl_S2_ExtractOilVal";
            lbl_S2_ExtractOilVal.Size = new Size(260, 42);
            lbl_S2_ExtractOilVal.Text = "0.00";
            lbl_S2_ExtractOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_ExtractOilUnit
            // 
            lbl_S2_ExtractOilUnit.Location = new Point(342, 44);
            lbl_S2_ExtractOilUnit.Name = "lbl_S2_ExtractOilUnit";
            lbl_S2_ExtractOilUnit.Size = new Size(36, 22);
            lbl_S2_ExtractOilUnit.Text = "L";
            // 
            // pnl_S2_OilReleaseBox
            // 
            pnl_S2_OilReleaseBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_OilReleaseBox.Controls.Add(lbl_S2_OilReleaseTitle);
            pnl_S2_OilReleaseBox.Controls.Add(lbl_S2_OilReleaseVal);
            pnl_S2_OilReleaseBox.Controls.Add(lbl_S2_OilReleaseUnit);
            pnl_S2_OilReleaseBox.Location = new Point(0, 78);
            pnl_S2_OilReleaseBox.Name = "pnl_S2_OilReleaseBox";
            pnl_S2_OilReleaseBox.Size = new Size(389, 72);
            // 
            // lbl_S2_OilReleaseTitle
            // 
            lbl_S2_OilReleaseTitle.Location = new Point(15, 7);
            lbl_S2_OilReleaseTitle.Name = "lbl_S2_OilReleaseTitle";
            lbl_S2_OilReleaseTitle.Size = new Size(120, 22);
            lbl_S2_OilReleaseTitle.Text = "放油量";
            // 
            // lbl_S2_OilReleaseVal
            // 
            lbl_S2_OilReleaseVal.Location = new Point(40, 22);
            lbl_S2_OilReleaseVal.Name = "lbl_S2_OilReleaseVal";
            lbl_S2_OilReleaseVal.Size = new Size(260, 42);
            lbl_S2_OilReleaseVal.Text = "0.00";
            lbl_S2_OilReleaseVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_OilReleaseUnit
            // 
            lbl_S2_OilReleaseUnit.Location = new Point(342, 44);
            lbl_S2_OilReleaseUnit.Name = "lbl_S2_OilReleaseUnit";
            lbl_S2_OilReleaseUnit.Size = new Size(36, 22);
            lbl_S2_OilReleaseUnit.Text = "L";
            // 
            // pnl_S2_ResidualOilBox
            // 
            pnl_S2_ResidualOilBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_ResidualOilBox.Controls.Add(lbl_S2_ResidualOilTitle);
            pnl_S2_ResidualOilBox.Controls.Add(lbl_S2_ResidualOilVal);
            pnl_S2_ResidualOilBox.Controls.Add(lbl_S2_ResidualOilUnit);
            pnl_S2_ResidualOilBox.Location = new Point(420, 78);
            pnl_S2_ResidualOilBox.Name = "pnl_S2_ResidualOilBox";
            pnl_S2_ResidualOilBox.Size = new Size(389, 72);
            // 
            // lbl_S2_ResidualOilTitle
            // 
            lbl_S2_ResidualOilTitle.Location = new Point(15, 7);
            lbl_S2_ResidualOilTitle.Name = "lbl_S2_ResidualOilTitle";
            lbl_S2_ResidualOilTitle.Size = new Size(120, 22);
            lbl_S2_ResidualOilTitle.Text = "残油量";
            // 
            // lbl_S2_ResidualOilVal
            // 
            lbl_S2_ResidualOilVal.Location = new Point(40, 22);
            lbl_S2_ResidualOilVal.Name = "lbl_S2_ResidualOilVal";
            lbl_S2_ResidualOilVal.Size = new Size(260, 42);
            lbl_S2_ResidualOilVal.Text = "0.00";
            lbl_S2_ResidualOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_ResidualOilUnit
            // 
            lbl_S2_ResidualOilUnit.Location = new Point(342, 44);
            lbl_S2_ResidualOilUnit.Name = "lbl_S2_ResidualOilUnit";
            lbl_S2_ResidualOilUnit.Size = new Size(36, 22);
            lbl_S2_ResidualOilUnit.Text = "L";
            // 
            // pnl_S2_QualityBox
            // 
            pnl_S2_QualityBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_QualityBox.Controls.Add(lbl_S2_QualityTitle);
            pnl_S2_QualityBox.Controls.Add(lbl_S2_QualityVal);
            pnl_S2_QualityBox.Location = new Point(840, 78);
            pnl_S2_QualityBox.Name = "pnl_S2_QualityBox";
            pnl_S2_QualityBox.Size = new Size(389, 72);
            // 
            // lbl_S2_QualityTitle
            // 
            lbl_S2_QualityTitle.Location = new Point(15, 7);
            lbl_S2_QualityTitle.Name = "lbl_S2_QualityTitle";
            lbl_S2_QualityTitle.Size = new Size(120, 22);
            lbl_S2_QualityTitle.Text = "合格结果";
            // 
            // lbl_S2_QualityVal
            // 
            lbl_S2_QualityVal.Location = new Point(40, 22);
            lbl_S2_QualityVal.Name = "lbl_S2_QualityVal";
            lbl_S2_QualityVal.Size = new Size(260, 42);
            lbl_S2_QualityVal.Text = "--";
            lbl_S2_QualityVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnl_S2_WeightBox
            // 
            pnl_S2_WeightBox.BackColor = Color.FromArgb(248, 250, 252);
            pnl_S2_WeightBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S2_WeightBox.Controls.Add(lbl_S2_WeightTitle);
            pnl_S2_WeightBox.Controls.Add(lbl_S2_WeightUnit);
            pnl_S2_WeightBox.Controls.Add(lbl_S2_Weight);
            pnl_S2_WeightBox.Location = new Point(30, 330);
            pnl_S2_WeightBox.Margin = new Padding(4);
            pnl_S2_WeightBox.Name = "pnl_S2_WeightBox";
            pnl_S2_WeightBox.Size = new Size(539, 119);
            pnl_S2_WeightBox.TabIndex = 4;
            // 
            // lbl_S2_WeightUnit
            // 
            lbl_S2_WeightUnit.Font = new Font("微软雅黑", 16F, FontStyle.Bold);
            lbl_S2_WeightUnit.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S2_WeightUnit.Location = new Point(417, 36);
            lbl_S2_WeightUnit.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_WeightUnit.Name = "lbl_S2_WeightUnit";
            lbl_S2_WeightUnit.Size = new Size(90, 72);
            lbl_S2_WeightUnit.TabIndex = 0;
            lbl_S2_WeightUnit.Text = "KG";
            lbl_S2_WeightUnit.TextAlign = ContentAlignment.BottomLeft;
            // 
            // lbl_S2_Weight
            // 
            lbl_S2_Weight.Font = new Font("Consolas", 42F, FontStyle.Bold);
            lbl_S2_Weight.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S2_Weight.Location = new Point(6, 6);
            lbl_S2_Weight.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_Weight.Name = "lbl_S2_Weight";
            lbl_S2_Weight.Size = new Size(405, 108);
            lbl_S2_Weight.TabIndex = 1;
            lbl_S2_Weight.Text = "0.00";
            lbl_S2_Weight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl_S2_PalletVal
            // 
            lbl_S2_PalletVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_PalletVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S2_PalletVal.Location = new Point(780, 132);
            lbl_S2_PalletVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_PalletVal.Name = "lbl_S2_PalletVal";
            lbl_S2_PalletVal.Size = new Size(450, 45);
            lbl_S2_PalletVal.TabIndex = 5;
            lbl_S2_PalletVal.Text = "—";
            // 
            // lbl_S2_PalletLabel
            // 
            lbl_S2_PalletLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S2_PalletLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S2_PalletLabel.Location = new Point(645, 132);
            lbl_S2_PalletLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_PalletLabel.Name = "lbl_S2_PalletLabel";
            lbl_S2_PalletLabel.Size = new Size(128, 45);
            lbl_S2_PalletLabel.TabIndex = 6;
            lbl_S2_PalletLabel.Text = "托盘号：";
            // 
            // lbl_S2_OrderVal
            // 
            lbl_S2_OrderVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_OrderVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S2_OrderVal.Location = new Point(177, 132);
            lbl_S2_OrderVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_OrderVal.Name = "lbl_S2_OrderVal";
            lbl_S2_OrderVal.Size = new Size(420, 45);
            lbl_S2_OrderVal.TabIndex = 7;
            lbl_S2_OrderVal.Text = "—";
            // 
            // lbl_S2_OrderLabel
            // 
            lbl_S2_OrderLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S2_OrderLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S2_OrderLabel.Location = new Point(30, 132);
            lbl_S2_OrderLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_OrderLabel.Name = "lbl_S2_OrderLabel";
            lbl_S2_OrderLabel.Size = new Size(128, 45);
            lbl_S2_OrderLabel.TabIndex = 8;
            lbl_S2_OrderLabel.Text = "订单号：";
            // 
            // lbl_S2_ModelVal
            // 
            lbl_S2_ModelVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_ModelVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S2_ModelVal.Location = new Point(780, 81);
            lbl_S2_ModelVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_ModelVal.Name = "lbl_S2_ModelVal";
            lbl_S2_ModelVal.Size = new Size(450, 45);
            lbl_S2_ModelVal.TabIndex = 9;
            lbl_S2_ModelVal.Text = "—";
            // 
            // lbl_S2_ModelLabel
            // 
            lbl_S2_ModelLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S2_ModelLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S2_ModelLabel.Location = new Point(645, 81);
            lbl_S2_ModelLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_ModelLabel.Name = "lbl_S2_ModelLabel";
            lbl_S2_ModelLabel.Size = new Size(128, 45);
            lbl_S2_ModelLabel.TabIndex = 10;
            lbl_S2_ModelLabel.Text = "机型号：";
            // 
            // lbl_S2_EngineVal
            // 
            lbl_S2_EngineVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_EngineVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S2_EngineVal.Location = new Point(177, 81);
            lbl_S2_EngineVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_EngineVal.Name = "lbl_S2_EngineVal";
            lbl_S2_EngineVal.Size = new Size(420, 45);
            lbl_S2_EngineVal.TabIndex = 11;
            lbl_S2_EngineVal.Text = "—";
            // 
            // lbl_S2_EngineLabel
            // 
            lbl_S2_EngineLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S2_EngineLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S2_EngineLabel.Location = new Point(30, 81);
            lbl_S2_EngineLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_EngineLabel.Name = "lbl_S2_EngineLabel";
            lbl_S2_EngineLabel.Size = new Size(142, 45);
            lbl_S2_EngineLabel.TabIndex = 12;
            lbl_S2_EngineLabel.Text = "发动机号：";
            // 
            // pnl_S2_Header
            // 
            pnl_S2_Header.BackColor = Color.FromArgb(13, 148, 136);
            pnl_S2_Header.Controls.Add(lbl_S2_Title);
            pnl_S2_Header.Dock = DockStyle.Top;
            pnl_S2_Header.Location = new Point(0, 0);
            pnl_S2_Header.Margin = new Padding(4);
            pnl_S2_Header.Name = "pnl_S2_Header";
            pnl_S2_Header.Size = new Size(1389, 63);
            pnl_S2_Header.TabIndex = 13;
            // 
            // lbl_S2_Title
            // 
            lbl_S2_Title.Dock = DockStyle.Fill;
            lbl_S2_Title.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            lbl_S2_Title.ForeColor = Color.White;
            lbl_S2_Title.Location = new Point(0, 0);
            lbl_S2_Title.Margin = new Padding(4, 0, 4, 0);
            lbl_S2_Title.Name = "lbl_S2_Title";
            lbl_S2_Title.Padding = new Padding(24, 0, 0, 0);
            lbl_S2_Title.Size = new Size(1389, 63);
            lbl_S2_Title.TabIndex = 0;
            lbl_S2_Title.Text = "工位2 — 放油后称重";
            lbl_S2_Title.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnl_Station1
            // 
            pnl_Station1.BackColor = Color.White;
            pnl_Station1.Controls.Add(lbl_S1_AlarmVal);
            pnl_Station1.Controls.Add(lbl_S1_AlarmLabel);
            pnl_Station1.Controls.Add(lbl_S1_WaterVal);
            pnl_Station1.Controls.Add(pnl_S1_MetricBox);
            pnl_Station1.Controls.Add(pnl_S1_WeightBox);
            pnl_Station1.Controls.Add(lbl_S1_PalletVal);
            pnl_Station1.Controls.Add(lbl_S1_PalletLabel);
            pnl_Station1.Controls.Add(lbl_S1_OrderVal);
            pnl_Station1.Controls.Add(lbl_S1_OrderLabel);
            pnl_Station1.Controls.Add(lbl_S1_ModelVal);
            pnl_Station1.Controls.Add(lbl_S1_ModelLabel);
            pnl_Station1.Controls.Add(lbl_S1_EngineVal);
            pnl_Station1.Controls.Add(lbl_S1_EngineLabel);
            pnl_Station1.Controls.Add(pnl_S1_Header);
            pnl_Station1.Dock = DockStyle.Left;
            pnl_Station1.Location = new Point(18, 18);
            pnl_Station1.Margin = new Padding(0, 0, 18, 0);
            pnl_Station1.Name = "pnl_Station1";
            pnl_Station1.Size = new Size(1305, 939);
            pnl_Station1.TabIndex = 1;
            // 
            // lbl_S1_AlarmVal
            // 
            lbl_S1_AlarmVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_AlarmVal.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S1_AlarmVal.Location = new Point(180, 768);
            lbl_S1_AlarmVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_AlarmVal.Name = "lbl_S1_AlarmVal";
            lbl_S1_AlarmVal.Size = new Size(1080, 42);
            lbl_S1_AlarmVal.TabIndex = 0;
            lbl_S1_AlarmVal.Text = "无报警";
            // 
            // lbl_S1_AlarmLabel
            // 
            lbl_S1_AlarmLabel.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_AlarmLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S1_AlarmLabel.Location = new Point(30, 768);
            lbl_S1_AlarmLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_AlarmLabel.Name = "lbl_S1_AlarmLabel";
            lbl_S1_AlarmLabel.Size = new Size(112, 42);
            lbl_S1_AlarmLabel.TabIndex = 1;
            lbl_S1_AlarmLabel.Text = "报警：";
            // 
            // lbl_S1_WaterVal
            // 
            lbl_S1_WaterVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S1_WaterVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S1_WaterVal.Font = new Font("微软雅黑", 18F, FontStyle.Bold);
            lbl_S1_WaterVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S1_WaterVal.Location = new Point(660, 375);
            lbl_S1_WaterVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_WaterVal.Name = "lbl_S1_WaterVal";
            lbl_S1_WaterVal.Size = new Size(599, 164);
            lbl_S1_WaterVal.TabIndex = 2;
            lbl_S1_WaterVal.Text = "水含量：0.00";
            lbl_S1_WaterVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnl_S1_MetricBox
            // 
            pnl_S1_MetricBox.BackColor = Color.White;
            pnl_S1_MetricBox.Controls.Add(lbl_S1_QualityVal);
            pnl_S1_MetricBox.Controls.Add(lbl_S1_ResidualOilVal);
            pnl_S1_MetricBox.Controls.Add(lbl_S1_OilReleaseVal);
            pnl_S1_MetricBox.Controls.Add(lbl_S1_DensityVal);
            pnl_S1_MetricBox.Controls.Add(lbl_S1_ExtractOilVal);
            pnl_S1_MetricBox.Controls.Add(lbl_S1_AddOilVal);
            pnl_S1_MetricBox.Location = new Point(30, 570);
            pnl_S1_MetricBox.Margin = new Padding(4);
            pnl_S1_MetricBox.Name = "pnl_S1_MetricBox";
            pnl_S1_MetricBox.Size = new Size(1230, 174);
            pnl_S1_MetricBox.TabIndex = 3;
            // 
            // lbl_S1_QualityVal
            // 
            lbl_S1_QualityVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S1_QualityVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S1_QualityVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_QualityVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S1_QualityVal.Location = new Point(840, 93);
            lbl_S1_QualityVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_QualityVal.Name = "lbl_S1_QualityVal";
            lbl_S1_QualityVal.Size = new Size(389, 80);
            lbl_S1_QualityVal.TabIndex = 0;
            lbl_S1_QualityVal.Text = "合格结果：--";
            lbl_S1_QualityVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S1_ResidualOilVal
            // 
            lbl_S1_ResidualOilVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S1_ResidualOilVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S1_ResidualOilVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_ResidualOilVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S1_ResidualOilVal.Location = new Point(420, 93);
            lbl_S1_ResidualOilVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_ResidualOilVal.Name = "lbl_S1_ResidualOilVal";
            lbl_S1_ResidualOilVal.Size = new Size(389, 80);
            lbl_S1_ResidualOilVal.TabIndex = 1;
            lbl_S1_ResidualOilVal.Text = "残油量：0.00";
            lbl_S1_ResidualOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S1_OilReleaseVal
            // 
            lbl_S1_OilReleaseVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S1_OilReleaseVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S1_OilReleaseVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_OilReleaseVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S1_OilReleaseVal.Location = new Point(0, 93);
            lbl_S1_OilReleaseVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_OilReleaseVal.Name = "lbl_S1_OilReleaseVal";
            lbl_S1_OilReleaseVal.Size = new Size(389, 80);
            lbl_S1_OilReleaseVal.TabIndex = 2;
            lbl_S1_OilReleaseVal.Text = "放油量：0.00";
            lbl_S1_OilReleaseVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S1_DensityVal
            // 
            lbl_S1_DensityVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S1_DensityVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S1_DensityVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_DensityVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S1_DensityVal.Location = new Point(0, 0);
            lbl_S1_DensityVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_DensityVal.Name = "lbl_S1_DensityVal";
            lbl_S1_DensityVal.Size = new Size(389, 80);
            lbl_S1_DensityVal.TabIndex = 3;
            lbl_S1_DensityVal.Text = "油密度：0.00";
            lbl_S1_DensityVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S1_ExtractOilVal
            // 
            lbl_S1_ExtractOilVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S1_ExtractOilVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S1_ExtractOilVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_ExtractOilVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S1_ExtractOilVal.Location = new Point(840, 0);
            lbl_S1_ExtractOilVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_ExtractOilVal.Name = "lbl_S1_ExtractOilVal";
            lbl_S1_ExtractOilVal.Size = new Size(389, 80);
            lbl_S1_ExtractOilVal.TabIndex = 4;
            lbl_S1_ExtractOilVal.Text = "抽油量：0.00";
            lbl_S1_ExtractOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S1_AddOilVal
            // 
            lbl_S1_AddOilVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S1_AddOilVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S1_AddOilVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_AddOilVal.ForeColor = Color.FromArgb(55, 65, 81);
            lbl_S1_AddOilVal.Location = new Point(420, 0);
            lbl_S1_AddOilVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_AddOilVal.Name = "lbl_S1_AddOilVal";
            lbl_S1_AddOilVal.Size = new Size(389, 80);
            lbl_S1_AddOilVal.TabIndex = 5;
            lbl_S1_AddOilVal.Text = "加油量：0.00";
            lbl_S1_AddOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnl_S1_WeightBox
            // 
            pnl_S1_WeightBox.BackColor = Color.FromArgb(248, 250, 252);
            pnl_S1_WeightBox.BorderStyle = BorderStyle.FixedSingle;
            pnl_S1_WeightBox.Controls.Add(lbl_S1_WeightTitle);
            pnl_S1_WeightBox.Controls.Add(lbl_S1_WeightUnit);
            pnl_S1_WeightBox.Controls.Add(lbl_S1_Weight);
            pnl_S1_WeightBox.Location = new Point(30, 375);
            pnl_S1_WeightBox.Margin = new Padding(4);
            pnl_S1_WeightBox.Name = "pnl_S1_WeightBox";
            pnl_S1_WeightBox.Size = new Size(599, 164);
            pnl_S1_WeightBox.TabIndex = 4;
            // 
            // lbl_S1_WeightUnit
            // 
            lbl_S1_WeightUnit.Font = new Font("微软雅黑", 20F, FontStyle.Bold);
            lbl_S1_WeightUnit.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S1_WeightUnit.Location = new Point(456, 60);
            lbl_S1_WeightUnit.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_WeightUnit.Name = "lbl_S1_WeightUnit";
            lbl_S1_WeightUnit.Size = new Size(135, 87);
            lbl_S1_WeightUnit.TabIndex = 0;
            lbl_S1_WeightUnit.Text = "KG";
            lbl_S1_WeightUnit.TextAlign = ContentAlignment.BottomLeft;
            // 
            // lbl_S1_Weight
            // 
            lbl_S1_Weight.Font = new Font("Consolas", 54F, FontStyle.Bold);
            lbl_S1_Weight.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S1_Weight.Location = new Point(114, 9);
            lbl_S1_Weight.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_Weight.Name = "lbl_S1_Weight";
            lbl_S1_Weight.Size = new Size(327, 144);
            lbl_S1_Weight.TabIndex = 1;
            lbl_S1_Weight.Text = "0.00";
            lbl_S1_Weight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl_S1_PalletVal
            // 
            lbl_S1_PalletVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_PalletVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S1_PalletVal.Location = new Point(780, 132);
            lbl_S1_PalletVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_PalletVal.Name = "lbl_S1_PalletVal";
            lbl_S1_PalletVal.Size = new Size(450, 45);
            lbl_S1_PalletVal.TabIndex = 5;
            lbl_S1_PalletVal.Text = "—";
            // 
            // lbl_S1_PalletLabel
            // 
            lbl_S1_PalletLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S1_PalletLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S1_PalletLabel.Location = new Point(645, 132);
            lbl_S1_PalletLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_PalletLabel.Name = "lbl_S1_PalletLabel";
            lbl_S1_PalletLabel.Size = new Size(128, 45);
            lbl_S1_PalletLabel.TabIndex = 6;
            lbl_S1_PalletLabel.Text = "托盘号：";
            // 
            // lbl_S1_OrderVal
            // 
            lbl_S1_OrderVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_OrderVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S1_OrderVal.Location = new Point(177, 132);
            lbl_S1_OrderVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_OrderVal.Name = "lbl_S1_OrderVal";
            lbl_S1_OrderVal.Size = new Size(420, 45);
            lbl_S1_OrderVal.TabIndex = 7;
            lbl_S1_OrderVal.Text = "—";
            // 
            // lbl_S1_OrderLabel
            // 
            lbl_S1_OrderLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S1_OrderLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S1_OrderLabel.Location = new Point(30, 132);
            lbl_S1_OrderLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_OrderLabel.Name = "lbl_S1_OrderLabel";
            lbl_S1_OrderLabel.Size = new Size(128, 45);
            lbl_S1_OrderLabel.TabIndex = 8;
            lbl_S1_OrderLabel.Text = "订单号：";
            // 
            // lbl_S1_ModelVal
            // 
            lbl_S1_ModelVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_ModelVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S1_ModelVal.Location = new Point(780, 81);
            lbl_S1_ModelVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_ModelVal.Name = "lbl_S1_ModelVal";
            lbl_S1_ModelVal.Size = new Size(450, 45);
            lbl_S1_ModelVal.TabIndex = 9;
            lbl_S1_ModelVal.Text = "—";
            // 
            // lbl_S1_ModelLabel
            // 
            lbl_S1_ModelLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S1_ModelLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S1_ModelLabel.Location = new Point(645, 81);
            lbl_S1_ModelLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_ModelLabel.Name = "lbl_S1_ModelLabel";
            lbl_S1_ModelLabel.Size = new Size(128, 45);
            lbl_S1_ModelLabel.TabIndex = 10;
            lbl_S1_ModelLabel.Text = "机型号：";
            // 
            // lbl_S1_EngineVal
            // 
            lbl_S1_EngineVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S1_EngineVal.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_S1_EngineVal.Location = new Point(177, 81);
            lbl_S1_EngineVal.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_EngineVal.Name = "lbl_S1_EngineVal";
            lbl_S1_EngineVal.Size = new Size(420, 45);
            lbl_S1_EngineVal.TabIndex = 11;
            lbl_S1_EngineVal.Text = "—";
            // 
            // lbl_S1_EngineLabel
            // 
            lbl_S1_EngineLabel.Font = new Font("微软雅黑", 12.5F, FontStyle.Bold);
            lbl_S1_EngineLabel.ForeColor = Color.FromArgb(107, 114, 128);
            lbl_S1_EngineLabel.Location = new Point(30, 81);
            lbl_S1_EngineLabel.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_EngineLabel.Name = "lbl_S1_EngineLabel";
            lbl_S1_EngineLabel.Size = new Size(142, 45);
            lbl_S1_EngineLabel.TabIndex = 12;
            lbl_S1_EngineLabel.Text = "发动机号：";
            // 
            // pnl_S1_Header
            // 
            pnl_S1_Header.BackColor = Color.FromArgb(74, 144, 217);
            pnl_S1_Header.Controls.Add(lbl_S1_Title);
            pnl_S1_Header.Dock = DockStyle.Top;
            pnl_S1_Header.Location = new Point(0, 0);
            pnl_S1_Header.Margin = new Padding(4);
            pnl_S1_Header.Name = "pnl_S1_Header";
            pnl_S1_Header.Size = new Size(1305, 63);
            pnl_S1_Header.TabIndex = 13;
            // 
            // lbl_S1_Title
            // 
            lbl_S1_Title.Dock = DockStyle.Fill;
            lbl_S1_Title.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            lbl_S1_Title.ForeColor = Color.White;
            lbl_S1_Title.Location = new Point(0, 0);
            lbl_S1_Title.Margin = new Padding(4, 0, 4, 0);
            lbl_S1_Title.Name = "lbl_S1_Title";
            lbl_S1_Title.Padding = new Padding(24, 0, 0, 0);
            lbl_S1_Title.Size = new Size(1305, 63);
            lbl_S1_Title.TabIndex = 0;
            lbl_S1_Title.Text = "工位1 — 放油前称重";
            lbl_S1_Title.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnl_Log
            // 
            pnl_Log.BackColor = Color.White;
            pnl_Log.Controls.Add(txt_Log);
            pnl_Log.Controls.Add(lbl_LogTitle);
            pnl_Log.Dock = DockStyle.Bottom;
            pnl_Log.Location = new Point(0, 975);
            pnl_Log.Margin = new Padding(4);
            pnl_Log.Name = "pnl_Log";
            pnl_Log.Padding = new Padding(24, 6, 24, 12);
            pnl_Log.Size = new Size(2730, 525);
            pnl_Log.TabIndex = 1;
            // 
            // txt_Log
            // 
            txt_Log.BackColor = Color.FromArgb(248, 250, 252);
            txt_Log.BorderStyle = BorderStyle.None;
            txt_Log.Dock = DockStyle.Fill;
            txt_Log.Font = new Font("Consolas", 10F);
            txt_Log.ForeColor = Color.FromArgb(55, 65, 81);
            txt_Log.Location = new Point(24, 48);
            txt_Log.Margin = new Padding(4);
            txt_Log.Multiline = true;
            txt_Log.Name = "txt_Log";
            txt_Log.ReadOnly = true;
            txt_Log.ScrollBars = ScrollBars.Vertical;
            txt_Log.Size = new Size(2682, 465);
            txt_Log.TabIndex = 0;
            // 
            // lbl_LogTitle
            // 
            lbl_LogTitle.Dock = DockStyle.Top;
            lbl_LogTitle.Font = new Font("微软雅黑", 11F, FontStyle.Bold);
            lbl_LogTitle.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_LogTitle.Location = new Point(24, 6);
            lbl_LogTitle.Margin = new Padding(4, 0, 4, 0);
            lbl_LogTitle.Name = "lbl_LogTitle";
            lbl_LogTitle.Size = new Size(2682, 42);
            lbl_LogTitle.TabIndex = 1;
            lbl_LogTitle.Text = "操作消息";
            lbl_LogTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbl_S1_WeightTitle
            // 
            lbl_S1_WeightTitle.AutoSize = true;
            lbl_S1_WeightTitle.Font = new Font("宋体", 15F, FontStyle.Bold);
            lbl_S1_WeightTitle.Location = new Point(15, 9);
            lbl_S1_WeightTitle.Name = "lbl_S1_WeightTitle";
            lbl_S1_WeightTitle.Size = new Size(137, 30);
            lbl_S1_WeightTitle.TabIndex = 2;
            lbl_S1_WeightTitle.Text = "实时重量";
            // 
            // pnl_Station2
            // 
            pnl_Station2.Controls.Remove(pnl_S2_WaterBox);
            pnl_Station2.Controls.Add(lbl_S2_WaterVal);
            pnl_Station2.Controls.Add(pnl_S2_MetricBox);
            pnl_Station2.Controls.Add(pnl_S2_WeightBox);
            pnl_Station2.Controls.Add(lbl_S2_AlarmLabel);
            pnl_Station2.Controls.Add(lbl_S2_AlarmVal);
            // 
            // pnl_S2_MetricBox children order and layout
            // 
            pnl_S2_MetricBox.Controls.Clear();
            pnl_S2_MetricBox.Controls.Add(lbl_S2_QualityVal);
            pnl_S2_MetricBox.Controls.Add(lbl_S2_ResidualOilVal);
            pnl_S2_MetricBox.Controls.Add(lbl_S2_OilReleaseVal);
            pnl_S2_MetricBox.Controls.Add(lbl_S2_DensityVal);
            pnl_S2_MetricBox.Controls.Add(lbl_S2_ExtractOilVal);
            pnl_S2_MetricBox.Controls.Add(lbl_S2_AddOilVal);
            // 
            // pnl_S2_WeightBox
            // 
            pnl_S2_WeightBox.Location = new Point(30, 375);
            pnl_S2_WeightBox.Size = new Size(599, 164);
            // 
            // lbl_S2_WeightTitle
            // 
            lbl_S2_WeightTitle.AutoSize = true;
            lbl_S2_WeightTitle.Font = new Font("宋体", 15F, FontStyle.Bold);
            lbl_S2_WeightTitle.Location = new Point(15, 9);
            lbl_S2_WeightTitle.Size = new Size(137, 30);
            lbl_S2_WeightTitle.Text = "实时重量";
            // 
            // lbl_S2_Weight
            // 
            lbl_S2_Weight.Font = new Font("Consolas", 54F, FontStyle.Bold);
            lbl_S2_Weight.Location = new Point(114, 9);
            lbl_S2_Weight.Size = new Size(327, 144);
            lbl_S2_Weight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl_S2_WeightUnit
            // 
            lbl_S2_WeightUnit.Font = new Font("微软雅黑", 20F, FontStyle.Bold);
            lbl_S2_WeightUnit.Location = new Point(456, 60);
            lbl_S2_WeightUnit.Size = new Size(135, 87);
            lbl_S2_WeightUnit.TextAlign = ContentAlignment.BottomLeft;
            // 
            // lbl_S2_WaterVal
            // 
            lbl_S2_WaterVal.AutoSize = false;
            lbl_S2_WaterVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S2_WaterVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S2_WaterVal.Font = new Font("微软雅黑", 18F, FontStyle.Bold);
            lbl_S2_WaterVal.Location = new Point(660, 375);
            lbl_S2_WaterVal.Size = new Size(599, 164);
            lbl_S2_WaterVal.Text = "水含量：0.00";
            lbl_S2_WaterVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnl_S2_MetricBox
            // 
            pnl_S2_MetricBox.Location = new Point(30, 570);
            pnl_S2_MetricBox.Size = new Size(1230, 174);
            // 
            // lbl_S2_DensityVal
            // 
            lbl_S2_DensityVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S2_DensityVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S2_DensityVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_DensityVal.Location = new Point(0, 0);
            lbl_S2_DensityVal.Size = new Size(389, 80);
            lbl_S2_DensityVal.Text = "油密度：0.00";
            lbl_S2_DensityVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_AddOilVal
            // 
            lbl_S2_AddOilVal.AutoSize = false;
            lbl_S2_AddOilVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S2_AddOilVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S2_AddOilVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_AddOilVal.Location = new Point(420, 0);
            lbl_S2_AddOilVal.Size = new Size(389, 80);
            lbl_S2_AddOilVal.Text = "加油量：0.00";
            lbl_S2_AddOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_ExtractOilVal
            // 
            lbl_S2_ExtractOilVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S2_ExtractOilVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S2_ExtractOilVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_ExtractOilVal.Location = new Point(840, 0);
            lbl_S2_ExtractOilVal.Size = new Size(389, 80);
            lbl_S2_ExtractOilVal.Text = "抽油量：0.00";
            lbl_S2_ExtractOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_OilReleaseVal
            // 
            lbl_S2_OilReleaseVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S2_OilReleaseVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S2_OilReleaseVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_OilReleaseVal.Location = new Point(0, 93);
            lbl_S2_OilReleaseVal.Size = new Size(389, 80);
            lbl_S2_OilReleaseVal.Text = "放油量：0.00";
            lbl_S2_OilReleaseVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_ResidualOilVal
            // 
            lbl_S2_ResidualOilVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S2_ResidualOilVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S2_ResidualOilVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_ResidualOilVal.Location = new Point(420, 93);
            lbl_S2_ResidualOilVal.Size = new Size(389, 80);
            lbl_S2_ResidualOilVal.Text = "残油量：0.00";
            lbl_S2_ResidualOilVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_QualityVal
            // 
            lbl_S2_QualityVal.BackColor = Color.FromArgb(248, 250, 252);
            lbl_S2_QualityVal.BorderStyle = BorderStyle.FixedSingle;
            lbl_S2_QualityVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_QualityVal.Location = new Point(840, 93);
            lbl_S2_QualityVal.Size = new Size(389, 80);
            lbl_S2_QualityVal.Text = "合格结果：--";
            lbl_S2_QualityVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_S2_AlarmLabel
            // 
            lbl_S2_AlarmLabel.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_AlarmLabel.Location = new Point(30, 768);
            lbl_S2_AlarmLabel.Size = new Size(112, 42);
            // 
            // lbl_S2_AlarmVal
            // 
            lbl_S2_AlarmVal.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lbl_S2_AlarmVal.Location = new Point(180, 768);
            lbl_S2_AlarmVal.Size = new Size(1080, 42);
            lbl_S2_AlarmVal.Text = "无报警";
            // 
            // UC_Weighing
            // 
            AutoScaleDimensions = new SizeF(144F, 144F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.FromArgb(245, 247, 250);
            Controls.Add(pnl_Stations);
            Controls.Add(pnl_Log);
            Margin = new Padding(4);
            Name = "UC_Weighing";
            Size = new Size(2730, 1500);
            pnl_Stations.ResumeLayout(false);
            pnl_Station2.ResumeLayout(false);
            pnl_Station2.PerformLayout();
            pnl_S2_WaterBox.ResumeLayout(false);
            pnl_S2_WaterBox.PerformLayout();
            pnl_S2_MetricBox.ResumeLayout(false);
            pnl_S2_WeightBox.ResumeLayout(false);
            pnl_S2_WeightBox.PerformLayout();
            pnl_S2_Header.ResumeLayout(false);
            pnl_Station1.ResumeLayout(false);
            pnl_S1_MetricBox.ResumeLayout(false);
            pnl_S1_WeightBox.ResumeLayout(false);
            pnl_S1_WeightBox.PerformLayout();
            pnl_S1_Header.ResumeLayout(false);
            pnl_Log.ResumeLayout(false);
            pnl_Log.PerformLayout();
            ResumeLayout(false);
        }
    }
}
