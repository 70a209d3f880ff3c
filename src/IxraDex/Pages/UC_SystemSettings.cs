/*
 * Shows a settings page for two barcode scanners keyed "OP10" and "OP20", each in its own group
 * box with COM port selection, connect, disconnect, port refresh and manual barcode send. The
 * constructor builds both panels through BuildScannerPanel, which hands the created controls back
 * to the fields through ref parameters. The shared state is BarcodeManager.Scanners, keyed by
 * station name: DoConnect may create and register a scanner there, and the one-second timer reads
 * the same entries to update status, last barcode and scan time. When BarcodeManager.IsEnabled is
 * false, the panels are still built but disabled, and the timer is never started.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MesWork.MesCore;

namespace IxraDex.Pages
{
    public partial class UC_SystemSettings : UserControl
    {
        // OP10 扫码枪控件
        private ComboBox cmb_Com1;
        /// <summary>
        /// These OP10 controls, like the OP20 ones below, stay null until the constructor's
        /// BuildScannerPanel call assigns them through ref.
        /// </summary>
        private Button btn_Connect1;
        private Button btn_Disconnect1;
        private Button btn_ManualSend1;
        private Label lbl_Status1;
        private Label lbl_ScanTime1;
        private TextBox txt_Barcode1;

        // OP20 扫码枪控件
        private ComboBox cmb_Com2;
        private Button btn_Connect2;
        private Button btn_Disconnect2;
        private Button btn_ManualSend2;
        private Label lbl_Status2;
        private Label lbl_ScanTime2;
        private TextBox txt_Barcode2;

        /// <summary>
        /// Created and laid out in InitializeComponent; the scanner group boxes start empty and are
        /// filled at runtime.
        /// </summary>
        private Panel pnl_Header;
        private Label lbl_Title;
        private GroupBox grp_Scanner1;
        private GroupBox grp_Scanner2;
        private Timer timer_Refresh;
        /// <summary>
        /// Owns timer_Refresh, so disposing this container in Dispose also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public UC_SystemSettings()
        {
            InitializeComponent();

            // Both branches build the same panels; the flag only decides whether they stay usable
            // and whether status polling runs.
            if (BarcodeManager.IsEnabled)
            {
                // 构建OP10扫码枪面板
                BuildScannerPanel(grp_Scanner1, "OP10",
                    ref cmb_Com1, ref lbl_Status1, ref txt_Barcode1, ref lbl_ScanTime1,
                    ref btn_Connect1, ref btn_Disconnect1, ref btn_ManualSend1);

                // 构建OP20扫码枪面板
                BuildScannerPanel(grp_Scanner2, "OP20",
                    ref cmb_Com2, ref lbl_Status2, ref txt_Barcode2, ref lbl_ScanTime2,
                    ref btn_Connect2, ref btn_Disconnect2, ref btn_ManualSend2);

                // Started only after both panels exist, because the tick handler reads the label
                // and textbox fields those calls assign.
                timer_Refresh.Start();
            }
            else
            {
                BuildScannerPanel(grp_Scanner1, "OP10",
                    ref cmb_Com1, ref lbl_Status1, ref txt_Barcode1, ref lbl_ScanTime1,
                    ref btn_Connect1, ref btn_Disconnect1, ref btn_ManualSend1);

                BuildScannerPanel(grp_Scanner2, "OP20",
                    ref cmb_Com2, ref lbl_Status2, ref txt_Barcode2, ref lbl_ScanTime2,
                    ref btn_Connect2, ref btn_Disconnect2, ref btn_ManualSend2);

                // Disabling a group box disables every child control, so no connect, send or
                // refresh click can reach BarcodeManager.
                grp_Scanner1.Enabled = false;
                grp_Scanner2.Enabled = false;
            }
        }

        /// <summary>构建扫码枪面板</summary>
        private void BuildScannerPanel(GroupBox grp, string opName,
            ref ComboBox cmb, ref Label lblStatus, ref TextBox txtBar, ref Label lblTime,
            ref Button btnConn, ref Button btnDisc, ref Button btnSend)
        {
            // One pair of fonts per panel, shared by all controls built in this call.
            Font f = new Font("微软雅黑", 10F);
            Font fb = new Font("微软雅黑", 10F, FontStyle.Bold);

            // Row baselines for the three rows; labels sit at +4 and buttons at -2 so text lines
            // up with the 28-pixel inputs.
            int y1 = 35, y2 = 75, y3 = 115;

            // COM口
            Label lblCom = new Label
            {
                Text = "COM口:",
                Font = f,
                ForeColor = Color.FromArgb(55, 65, 81),
                Location = new Point(20, y1 + 4),
                AutoSize = true
            };
            grp.Controls.Add(lblCom);

            // DropDownList allows only listed items, so SelectedItem is either null or one of the
            // port strings.
            cmb = new ComboBox
            {
                Font = f,
                Location = new Point(90, y1),
                Size = new Size(110, 28),
                DropDownStyle = ComboBoxStyle.DropDownList
            };
            // Fills the list and preselects the port an existing scanner for this station already
            // uses.
            RefreshComPorts(cmb, opName);
            grp.Controls.Add(cmb);

            // 捕获局部变量用于事件处理
            ComboBox localCmb = cmb;
            // Lambdas cannot capture ref parameters, hence the locals; txtBar is still null here,
            // and localTxtBar is reassigned after the TextBox is created. The send lambda captures
            // the variable, so it sees the new value.
            TextBox localTxtBar = txtBar;

            // 连接按钮
            btnConn = new Button
            {
                Text = "🔗 连接",
                Font = fb,
                Size = new Size(90, 30),
                Location = new Point(215, y1 - 2),
                BackColor = Color.FromArgb(74, 144, 217),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand
            };
            btnConn.FlatAppearance.BorderSize = 0;
            // Reads the combo's selection at click time, not at build time.
            btnConn.Click += (s, e) => DoConnect(opName, localCmb);
            grp.Controls.Add(btnConn);

            // 断开按钮
            btnDisc = new Button
            {
                Text = "⛔ 断开",
                Font = fb,
                Size = new Size(90, 30),
                Location = new Point(315, y1 - 2),
                BackColor = Color.FromArgb(239, 68, 68),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand
            };
            btnDisc.FlatAppearance.BorderSize = 0;
            // Acts on whatever scanner is registered for this station, not on the combo selection.
            btnDisc.Click += (s, e) => DoDisconnect(opName);
            grp.Controls.Add(btnDisc);

            // 刷新按钮
            Button btnRefresh = new Button
            {
                Text = "🔄",
                Font = f,
                Size = new Size(36, 30),
                Location = new Point(415, y1 - 2),
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand,
                BackColor = Color.FromArgb(229, 231, 235)
            };
            btnRefresh.FlatAppearance.BorderSize = 0;
            // Rebuilding the list clears the current selection; only a registered scanner's port
            // gets reselected.
            btnRefresh.Click += (s, e) => RefreshComPorts(localCmb, opName);
            grp.Controls.Add(btnRefresh);

            // 连接状态
            lblStatus = new Label
            {
                Text = "● 未连接",
                Font = fb,
                ForeColor = Color.FromArgb(156, 163, 175),
                Location = new Point(470, y1 + 4),
                AutoSize = true
            };
            // Text and colour are overwritten each second by RefreshScannerStatus once the timer
            // runs.
            grp.Controls.Add(lblStatus);

            // 条码值
            Label lblBar = new Label
            {
                Text = "码值:",
                Font = f,
                ForeColor = Color.FromArgb(55, 65, 81),
                Location = new Point(20, y2 + 4),
                AutoSize = true
            };
            grp.Controls.Add(lblBar);

            txtBar = new TextBox
            {
                Font = f,
                Location = new Point(90, y2),
                Size = new Size(300, 28),
                BorderStyle = BorderStyle.FixedSingle
            };

            // 局部变量引用（lambda 捕获）
            localTxtBar = txtBar;
            grp.Controls.Add(txtBar);

            // 手动发送按钮
            btnSend = new Button
            {
                Text = "📤 手动发送",
                Font = fb,
                Size = new Size(120, 30),
                Location = new Point(405, y2 - 2),
                BackColor = Color.FromArgb(5, 150, 105),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand
            };
            btnSend.FlatAppearance.BorderSize = 0;
            // Sends whatever text the box holds at click time, either typed by hand or copied from
            // the scanner by the timer.
            btnSend.Click += (s, e) => DoManualSend(opName, localTxtBar);
            grp.Controls.Add(btnSend);

            // 扫码时间
            Label lblTimeLabel = new Label
            {
                Text = "扫码时间:",
                Font = f,
                ForeColor = Color.FromArgb(55, 65, 81),
                Location = new Point(20, y3 + 4),
                AutoSize = true
            };
            grp.Controls.Add(lblTimeLabel);

            // Keeps "--" until the timer finds a scanner with a LastScanTime.
            lblTime = new Label
            {
                Text = "--",
                Font = f,
                ForeColor = Color.FromArgb(31, 41, 55),
                Location = new Point(110, y3 + 4),
                AutoSize = true
            };
            grp.Controls.Add(lblTime);
        }

        /// <summary>连接扫码枪</summary>
        private void DoConnect(string opName, ComboBox cmb)
        {
            // Null when nothing is selected, for example after a refresh that found no ports or
            // whose list lacked the scanner's port.
            string com = cmb.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(com))
            {
                MessageBox.Show("请选择COM口", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            BarcodeScanner scanner;
            // A scanner is created here only when none is registered for this station yet; later
            // connects reuse it.
            if (!BarcodeManager.Scanners.TryGetValue(opName, out scanner))
            {
                // 扫码枪未初始化，按需创建（使用MES通讯波特率）
                scanner = new BarcodeScanner(opName, MesWorkForm.BarcodeBaudRate);
                // Scanned barcodes take the same route as DoManualSend, so both reach
                // BarcodeManager.ManualSend with the station name.
                scanner.BarcodeReceived += (op, code) => BarcodeManager.ManualSend(op, code);
                BarcodeManager.Scanners[opName] = scanner;
            }

            // The result only chooses the message; status text is left to the next timer tick.
            bool ok = scanner.Connect(com);

            MessageBox.Show(ok
                ? opName + " 扫码枪已连接 (" + com + ")"
                : opName + " 连接失败，请检查COM口",
                "连接结果", MessageBoxButtons.OK,
                ok ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        /// <summary>断开扫码枪</summary>
        private void DoDisconnect(string opName)
        {
            BarcodeScanner scanner;
            // Without a registered scanner the click does nothing and shows no message.
            if (BarcodeManager.Scanners.TryGetValue(opName, out scanner))
            {
                scanner.Disconnect();
                MessageBox.Show(opName + " 扫码枪已断开", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>手动发送条码</summary>
        private void DoManualSend(string opName, TextBox txtBar)
        {
            // Trimming makes a whitespace-only entry count as empty.
            string barcode = txtBar.Text.Trim();
            if (string.IsNullOrEmpty(barcode))
            {
                MessageBox.Show("请输入条码值", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            BarcodeManager.ManualSend(opName, barcode);

            MessageBox.Show("已手动发送条码：" + barcode + "\n工位：" + opName,
                "发送成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>刷新COM口列表（复用BarcodeManager.GetAvailablePorts）</summary>
        private void RefreshComPorts(ComboBox cmb, string opName)
        {
            // Clearing first keeps ports that have disappeared from staying in the list.
            cmb.Items.Clear();
            string[] ports = BarcodeManager.GetAvailablePorts();
            foreach (string p in ports) cmb.Items.Add(p);

            BarcodeScanner scanner;
            // Example: ports COM3 and COM5 with scanner.ComPort "COM5" gives idx 1, which is
            // selected; if COM5 is gone, IndexOf returns -1 and the selection stays empty.
            if (BarcodeManager.Scanners.TryGetValue(opName, out scanner) && !string.IsNullOrEmpty(scanner.ComPort))
            {
                int idx = cmb.Items.IndexOf(scanner.ComPort);
                if (idx >= 0) cmb.SelectedIndex = idx;
            }
        }

        /// <summary>定时刷新扫码枪状态</summary>
        private void timer_Refresh_Tick(object sender, EventArgs e)
        {
            // Both stations are polled on every tick, whether or not they have a scanner.
            RefreshScannerStatus("OP10", lbl_Status1, txt_Barcode1, lbl_ScanTime1);
            RefreshScannerStatus("OP20", lbl_Status2, txt_Barcode2, lbl_ScanTime2);
        }

        /// <summary>刷新指定扫码枪状态</summary>
        private void RefreshScannerStatus(string opName, Label lblStatus, TextBox txtBar, Label lblTime)
        {
            // Guards against a panel whose controls were never assigned.
            if (lblStatus == null) return;

            BarcodeScanner scanner;
            if (BarcodeManager.Scanners.TryGetValue(opName, out scanner))
            {
                // The COM port is shown in both states, so a disconnected scanner still shows
                // which port it last used.
                if (scanner.IsConnected)
                {
                    lblStatus.Text = "● 已连接 (" + scanner.ComPort + ")";
                    lblStatus.ForeColor = Color.FromArgb(16, 185, 129);
                }
                else
                {
                    lblStatus.Text = "● 未连接 (" + scanner.ComPort + ")";
                    lblStatus.ForeColor = Color.FromArgb(239, 68, 68);
                }

                // The box is left alone while it has focus, so polling does not overwrite text the
                // user is typing.
                if (!string.IsNullOrEmpty(scanner.LastBarcode)
                    && txtBar.Text != scanner.LastBarcode
                    && !txtBar.Focused)
                {
                    txtBar.Text = scanner.LastBarcode;
                }

                // Example: a scan at 9:05:07 on 3 March 2024 shows "2024-03-03 09:05:07"; with no
                // scan yet it shows "--".
                lblTime.Text = scanner.LastScanTime.HasValue
                    ? scanner.LastScanTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : "--";
            }
            else
            {
                // No scanner is registered for this station until DoConnect creates one.
                lblStatus.Text = "● 未配置";
                lblStatus.ForeColor = Color.FromArgb(156, 163, 175);
                lblTime.Text = "--";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; scanners in BarcodeManager.Scanners
            // are not disconnected.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
