/*
 * A WinForms user control that runs a paged stored procedure with a date range and two trimmed
 * text filters, shows the result in a read-only grid, and exports the whole filtered result to an
 * .xlsx file. LoadData and the export handler build the same parameter list; LoadData takes page
 * number and size from PagerBar, while the export asks for page 1 with a very large page size.
 * PagerBar's PageChanged event reruns LoadData, and after each call the pager gets the procedure's
 * two output parameters. Grid columns bind by DataPropertyName, so result column names must match
 * them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    public class UC_Report : UserControl
    {
        /// <summary>
        /// Created in the constructor and takes over the slot the designer gave pnl_StatusBar; it
        /// supplies CurrentPage and PageSize to every LoadData call.
        /// </summary>
        private PagerBar _pager;
        private Panel pnl_QueryBar;
        private Label lbl_DateFrom;
        private DateTimePicker dtp_Start;
        private Label lbl_DateTo;
        private DateTimePicker dtp_End;
        private Label lbl_EngineNo;
        private TextBox txt_EngineNo;
        private Label lbl_ModelNo;
        private TextBox txt_ModelNo;
        private Button btn_Query;
        private Button btn_Export;
        private DataGridView dgv_Data;
        private Panel pnl_StatusBar;

        public UC_Report()
        {
            InitializeComponent();
            InitColumns();

            // Default filter covers the last seven days up to today.
            dtp_Start.Value = DateTime.Today.AddDays(-7);
            dtp_End.Value = DateTime.Today;

            _pager = new PagerBar();
            _pager.PageChanged += (s, e) => LoadData();
            // After the status bar is removed the collection holds the grid (0) and the query bar
            // (1); the pager is added at 2 and moved to Count - 2 = 1. The grid stays at index 0,
            // where the Fill-docked grid is laid out last and takes the remaining space.
            this.Controls.Remove(pnl_StatusBar);
            this.Controls.Add(_pager);
            this.Controls.SetChildIndex(_pager, this.Controls.Count - 2);
        }

        private void InitColumns()
        {
            // With auto-generation off only the columns below appear; any other result column is
            // ignored, and a column whose DataPropertyName is missing from the result stays empty.
            dgv_Data.AutoGenerateColumns = false;
            dgv_Data.Columns.Clear();
            // Bound but hidden, so the key travels with each row without being shown.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "ID", HeaderText = "ID", DataPropertyName = "ID", Visible = false });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "发动机号", HeaderText = "发动机号", DataPropertyName = "发动机号", FillWeight = 100 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "机型号", HeaderText = "机型号", DataPropertyName = "机型号", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "订单号", HeaderText = "订单号", DataPropertyName = "订单号", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "称重类型", HeaderText = "称重类型", DataPropertyName = "称重类型", FillWeight = 70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "托盘号", HeaderText = "托盘号", DataPropertyName = "托盘号", FillWeight = 60 });
            // Name and DataPropertyName keep the bare column name; only HeaderText adds the unit.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "进站重量", HeaderText = "进站重量(KG)", DataPropertyName = "进站重量", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "离站重量", HeaderText = "离站重量(KG)", DataPropertyName = "离站重量", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "加油量", HeaderText = "加油量", DataPropertyName = "加油量", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "抽油量", HeaderText = "抽油量", DataPropertyName = "抽油量", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "放油量", HeaderText = "放油量", DataPropertyName = "放油量", FillWeight = 70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "残留量", HeaderText = "残留量", DataPropertyName = "残留量", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "油密度", HeaderText = "油密度", DataPropertyName = "油密度", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "合格标志", HeaderText = "合格", DataPropertyName = "合格标志", FillWeight = 50 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "操作员", HeaderText = "操作员", DataPropertyName = "操作员", FillWeight = 60 });
            // The header text differs from the bound column; a data change must use
            // DataPropertyName, not the header.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "进站时间", HeaderText = "检测时间", DataPropertyName = "进站时间", FillWeight = 100 });
        }

        private void btn_Query_Click(object sender, EventArgs e)
        {
            // LoadData reads _pager.CurrentPage, so the pager is reset before the load rather than
            // after it.
            _pager.ResetPage();
            LoadData();
        }

        private void LoadData()
        {
            try
            {
                // A fresh pair is created per call; the procedure fills them and UpdateState reads
                // them afterwards.
                var (pPagesOut, pTotalOut) = PagerBar.CreateOutputParams();

                // Dates go as yyyy-MM-dd strings with no time part. The end value is the day after
                // the picker's date: an end of the 10th sends the 11th.
                var parameters = new SqlParameter[]
                {
                    new SqlParameter("@发动机号", txt_EngineNo.Text.Trim()),
                    new SqlParameter("@机型号", txt_ModelNo.Text.Trim()),
                    new SqlParameter("@开始时间", dtp_Start.Value.ToString("yyyy-MM-dd")),
                    new SqlParameter("@结束时间", dtp_End.Value.AddDays(1).ToString("yyyy-MM-dd")),
                    new SqlParameter("@PageCurrent", _pager.CurrentPage),
                    new SqlParameter("@PageSize", _pager.PageSize),
                    pPagesOut,
                    pTotalOut
                };

                SqlOperation.ExecuteStoredProcedure("称重记录_分页查询", parameters, out DataTable dt, out string err);

                // When no table comes back, the error is shown and the grid keeps the rows it had
                // before.
                if (dt != null)
                    dgv_Data.DataSource = dt;
                else
                    MessageBox.Show("查询失败：" + err, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Runs even when no table came back, so the pager reflects whatever the output
                // parameters hold after a failed call.
                _pager.UpdateState(pPagesOut, pTotalOut);
            }
            catch (Exception ex)
            {
                // Catches exceptions thrown by the call or by UpdateState and shows their message
                // in the same dialog used for a null table.
                MessageBox.Show("查询失败：" + ex.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            // Checks only the grid currently on screen; the export itself queries again and does
            // not read the grid's rows.
            if (dgv_Data.Rows.Count == 0)
            {
                MessageBox.Show("没有数据可导出，请先查询", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Excel 文件|*.xlsx";
                // Default name carries the current local time to the second, for example
                // 称重报告_20240102_030405.xlsx.
                dlg.FileName = string.Format("称重报告_{0:yyyyMMdd_HHmmss}.xlsx", DateTime.Now);
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        var (pPagesOut, pTotalOut) = PagerBar.CreateOutputParams();

                        // Page 1 with page size 9999999 asks for every matching row in a single
                        // page.
                        var parameters = new SqlParameter[]
                        {
                            new SqlParameter("@发动机号", txt_EngineNo.Text.Trim()),
                            new SqlParameter("@机型号", txt_ModelNo.Text.Trim()),
                            new SqlParameter("@开始时间", dtp_Start.Value.ToString("yyyy-MM-dd")),
                            new SqlParameter("@结束时间", dtp_End.Value.AddDays(1).ToString("yyyy-MM-dd")),
                            new SqlParameter("@PageCurrent", 1),
                            new SqlParameter("@PageSize", 9999999),
                            pPagesOut,
                            pTotalOut
                        };

                        SqlOperation.ExecuteStoredProcedure("称重记录_分页查询", parameters, out DataTable dt, out string err);

                        // An empty table and a null table both end in the same warning; err is not
                        // shown here.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // A false return is reported as the file possibly being in use.
                            bool ok = NPOITest.ExeclHelper.DataTableToExcel(dt, "称重记录", dlg.FileName);
                            if (ok)
                            {
                                MessageBox.Show(
                                    string.Format("导出成功！共 {0} 条记录", dt.Rows.Count),
                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Opens Explorer with the new file selected; the path is quoted so
                                // spaces in it do not split the argument.
                                System.Diagnostics.Process.Start("explorer.exe",
                                    "/select,\"" + dlg.FileName + "\"");
                            }
                            else
                            {
                                MessageBox.Show("导出失败，请检查文件是否被占用", "错误",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show("查询全量数据失败，请重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("导出失败：" + ex.Message, "错误",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region 设计器代码
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the fixed layout: the query bar docked at the top with absolutely placed inputs,
        /// the grid filling the rest, and a bottom panel that the constructor later swaps for the
        /// pager. The grid is added first so it sits at index 0 and fills after the docked bars.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnl_QueryBar = new Panel();
            this.lbl_DateFrom = new Label();
            this.dtp_Start = new DateTimePicker();
            this.lbl_DateTo = new Label();
            this.dtp_End = new DateTimePicker();
            this.lbl_EngineNo = new Label();
            this.txt_EngineNo = new TextBox();
            this.lbl_ModelNo = new Label();
            this.txt_ModelNo = new TextBox();
            this.btn_Query = new Button();
            this.btn_Export = new Button();
            this.dgv_Data = new DataGridView();
            this.pnl_StatusBar = new Panel();
            this.pnl_QueryBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).BeginInit();
            this.SuspendLayout();

            // pnl_QueryBar
            this.pnl_QueryBar.BackColor = System.Drawing.Color.White;
            this.pnl_QueryBar.Controls.Add(this.btn_Export);
            this.pnl_QueryBar.Controls.Add(this.btn_Query);
            this.pnl_QueryBar.Controls.Add(this.txt_ModelNo);
            this.pnl_QueryBar.Controls.Add(this.lbl_ModelNo);
            this.pnl_QueryBar.Controls.Add(this.txt_EngineNo);
            this.pnl_QueryBar.Controls.Add(this.lbl_EngineNo);
            this.pnl_QueryBar.Controls.Add(this.dtp_End);
            this.pnl_QueryBar.Controls.Add(this.lbl_DateTo);
            this.pnl_QueryBar.Controls.Add(this.dtp_Start);
            this.pnl_QueryBar.Controls.Add(this.lbl_DateFrom);
            this.pnl_QueryBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_QueryBar.Height = 56;
            this.pnl_QueryBar.Name = "pnl_QueryBar";
            this.pnl_QueryBar.Padding = new System.Windows.Forms.Padding(16, 12, 16, 12);

            // lbl_DateFrom
            this.lbl_DateFrom.AutoSize = true;
            this.lbl_DateFrom.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lbl_DateFrom.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.lbl_DateFrom.Location = new System.Drawing.Point(16, 17);
            this.lbl_DateFrom.Name = "lbl_DateFrom";
            this.lbl_DateFrom.Text = "从";

            // dtp_Start
            this.dtp_Start.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.dtp_Start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Start.Location = new System.Drawing.Point(40, 13);
            this.dtp_Start.Name = "dtp_Start";
            this.dtp_Start.Size = new System.Drawing.Size(130, 25);

            // lbl_DateTo
            this.lbl_DateTo.AutoSize = true;
            this.lbl_DateTo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lbl_DateTo.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.lbl_DateTo.Location = new System.Drawing.Point(178, 17);
            this.lbl_DateTo.Name = "lbl_DateTo";
            this.lbl_DateTo.Text = "到";

            // dtp_End
            this.dtp_End.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.dtp_End.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_End.Location = new System.Drawing.Point(200, 13);
            this.dtp_End.Name = "dtp_End";
            this.dtp_End.Size = new System.Drawing.Size(130, 25);

            // lbl_EngineNo
            this.lbl_EngineNo.AutoSize = true;
            this.lbl_EngineNo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lbl_EngineNo.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.lbl_EngineNo.Location = new System.Drawing.Point(360, 17);
            this.lbl_EngineNo.Name = "lbl_EngineNo";
            this.lbl_EngineNo.Text = "发动机号";

            // txt_EngineNo
            this.txt_EngineNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_EngineNo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.txt_EngineNo.Location = new System.Drawing.Point(430, 13);
            this.txt_EngineNo.Name = "txt_EngineNo";
            this.txt_EngineNo.Size = new System.Drawing.Size(160, 25);

            // lbl_ModelNo
            this.lbl_ModelNo.AutoSize = true;
            this.lbl_ModelNo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lbl_ModelNo.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.lbl_ModelNo.Location = new System.Drawing.Point(610, 17);
            this.lbl_ModelNo.Name = "lbl_ModelNo";
            this.lbl_ModelNo.Text = "机型号";

            // txt_ModelNo
            this.txt_ModelNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_ModelNo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.txt_ModelNo.Location = new System.Drawing.Point(666, 13);
            this.txt_ModelNo.Name = "txt_ModelNo";
            this.txt_ModelNo.Size = new System.Drawing.Size(160, 25);

            // btn_Query
            this.btn_Query.BackColor = System.Drawing.Color.FromArgb(74, 144, 217);
            this.btn_Query.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Query.FlatAppearance.BorderSize = 0;
            this.btn_Query.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Query.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.btn_Query.ForeColor = System.Drawing.Color.White;
            this.btn_Query.Location = new System.Drawing.Point(850, 12);
            this.btn_Query.Name = "btn_Query";
            this.btn_Query.Size = new System.Drawing.Size(88, 30);
            this.btn_Query.Text = "🔍 查询";
            this.btn_Query.UseVisualStyleBackColor = false;
            this.btn_Query.Click += new System.EventHandler(this.btn_Query_Click);

            // btn_Export
            this.btn_Export.BackColor = System.Drawing.Color.FromArgb(5, 150, 105);
            this.btn_Export.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Export.FlatAppearance.BorderSize = 0;
            this.btn_Export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Export.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.btn_Export.ForeColor = System.Drawing.Color.White;
            this.btn_Export.Location = new System.Drawing.Point(950, 12);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(104, 30);
            this.btn_Export.Text = "📥 导出 Excel";
            this.btn_Export.UseVisualStyleBackColor = false;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);

            // dgv_Data
            this.dgv_Data.AllowUserToAddRows = false;
            this.dgv_Data.AllowUserToDeleteRows = false;
            this.dgv_Data.AllowUserToResizeRows = false;
            this.dgv_Data.BackgroundColor = System.Drawing.Color.White;
            this.dgv_Data.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_Data.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_Data.ColumnHeadersHeight = 42;
            this.dgv_Data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_Data.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(232, 237, 242);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(30, 58, 95);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.dgv_Data.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(31, 41, 55);
            this.dgv_Data.DefaultCellStyle.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.dgv_Data.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(219, 234, 254);
            this.dgv_Data.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(30, 58, 95);
            this.dgv_Data.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(248, 250, 252);
            this.dgv_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Data.EnableHeadersVisualStyles = false;
            this.dgv_Data.GridColor = System.Drawing.Color.FromArgb(229, 231, 235);
            this.dgv_Data.MultiSelect = false;
            this.dgv_Data.Name = "dgv_Data";
            this.dgv_Data.ReadOnly = true;
            this.dgv_Data.RowHeadersVisible = false;
            this.dgv_Data.RowTemplate.Height = 38;
            this.dgv_Data.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Data.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;

            // pnl_StatusBar
            this.pnl_StatusBar.BackColor = System.Drawing.Color.White;
            this.pnl_StatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_StatusBar.Height = 40;
            this.pnl_StatusBar.Name = "pnl_StatusBar";

            // UC_Report
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(245, 247, 250);
            this.Controls.Add(this.dgv_Data);
            this.Controls.Add(this.pnl_StatusBar);
            this.Controls.Add(this.pnl_QueryBar);
            this.Name = "UC_Report";
            this.Size = new System.Drawing.Size(1820, 1000);
            this.pnl_QueryBar.ResumeLayout(false);
            this.pnl_QueryBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
