/*
 * Shows station pass-through records in a read-only grid, one page at a time, filtered by a date
 * range, an engine number and a model number, and exports the whole filtered set to an .xlsx file.
 * The constructor builds fixed grid columns, sets a seven-day default range and replaces the
 * designer's status panel with a PagerBar. Each page change reruns LoadData. LoadData and the
 * export call the same stored procedure with the same filter parameters. The export differs only
 * in asking for page 1 with a very large page size.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    public partial class UC_StationRecord : UserControl
    {
        /// <summary>
        /// LoadData reads the current page and page size from the pager, and after each load the
        /// pager is updated from the procedure's output parameters.
        /// </summary>
        private PagerBar _pager;

        public UC_StationRecord()
        {
            InitializeComponent();
            InitColumns();

            // 默认最近7天
            dtp_Start.Value = DateTime.Today.AddDays(-7);
            // Both pickers hold midnight values. Because the end date is sent as the following
            // day, the default range runs from seven days ago up to the start of tomorrow.
            dtp_End.Value = DateTime.Today;

            // 创建分页栏
            _pager = new PagerBar();
            // Each page change reads the filter boxes again, so text edited after the last Query
            // click already applies to the next page.
            _pager.PageChanged += (s, e) => LoadData();

            // 将 StatusBar 替换为 PagerBar
            this.Controls.Remove(pnl_StatusBar);
            // After the removal the grid sits at index 0 and the query bar at index 1. The new
            // pager is appended at index 2, and the next line moves it to index 1. That is the
            // removed status bar's old slot, so the fill-docked grid is laid out after both bars.
            this.Controls.Add(_pager);
            // 确保 PagerBar 在底部
            this.Controls.SetChildIndex(_pager, this.Controls.Count - 2);
        }

        private void InitColumns()
        {
            // With auto-generation off, only these columns appear. Each DataPropertyName must
            // match a column name in the procedure's result set, or that column stays empty.
            dgv_Data.AutoGenerateColumns = false;
            dgv_Data.Columns.Clear();
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "ID", HeaderText = "ID", DataPropertyName = "ID", Visible = false });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "发动机号", HeaderText = "发动机号", DataPropertyName = "发动机号", FillWeight = 100 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "机型号", HeaderText = "机型号", DataPropertyName = "机型号", FillWeight = 70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "工单号", HeaderText = "订单号", DataPropertyName = "工单号", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "工位号", HeaderText = "工位号", DataPropertyName = "工位号", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "工位名称", HeaderText = "工位名称", DataPropertyName = "工位名称", FillWeight = 70 });
            // The format pattern takes effect only when the bound values are DateTime; string
            // values are shown exactly as returned.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "到站时间", HeaderText = "到达时间", DataPropertyName = "到站时间", FillWeight = 110, DefaultCellStyle = new DataGridViewCellStyle { Format = "yyyy/MM/dd HH:mm:ss" } });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "离站时间", HeaderText = "离开时间", DataPropertyName = "离站时间", FillWeight = 110, DefaultCellStyle = new DataGridViewCellStyle { Format = "yyyy/MM/dd HH:mm:ss" } });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "停站时间", HeaderText = "在位(秒)", DataPropertyName = "停站时间", FillWeight = 55 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "称重重量", HeaderText = "称重重量(kg)", DataPropertyName = "称重重量", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "加油量", HeaderText = "加油量", DataPropertyName = "加油量", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "抽油量", HeaderText = "抽油量", DataPropertyName = "抽油量", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "油密度", HeaderText = "油密度", DataPropertyName = "油密度", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "操作者", HeaderText = "操作员", DataPropertyName = "操作者", FillWeight = 60 });
        }

        private void btn_Query_Click(object sender, EventArgs e)
        {
            // Going back to the first page stops a new search from asking for a page number left
            // over from the previous result set.
            _pager.ResetPage();
            LoadData();
        }

        private void LoadData()
        {
            try
            {
                // New output parameters are made on every call. The procedure fills them with the
                // page count and record count, which UpdateState reads after the call.
                var (outPages, outCount) = PagerBar.CreateOutputParams();
                var parameters = new SqlParameter[]
                {
                    new SqlParameter("@发动机号", txt_EngineNo.Text.Trim()),
                    new SqlParameter("@机型号", txt_ModelNo.Text.Trim()),
                    new SqlParameter("@开始时间", dtp_Start.Value.ToString("yyyy-MM-dd")),
                    new SqlParameter("@结束时间", dtp_End.Value.AddDays(1).ToString("yyyy-MM-dd")),
                    new SqlParameter("@PageCurrent", _pager.CurrentPage),
                    new SqlParameter("@PageSize", _pager.PageSize),
                    outPages,
                    outCount,
                };

                SqlOperation.ExecuteStoredProcedure("过站记录_分页查询", parameters, out DataTable data, out string msg);
                // When no table comes back, the error is shown and the grid keeps its previous
                // rows, but the pager is still updated.
                if (data != null) dgv_Data.DataSource = data;
                else MessageBox.Show($"查询失败：{msg}", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _pager.UpdateState(outPages, outCount);
            }
            catch (Exception ex)
            {
                // An exception skips UpdateState, so the pager keeps its previous state.
                MessageBox.Show($"查询失败：{ex.Message}", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            // This check only looks at the page on screen. The export below queries again and does
            // not use the grid rows.
            if (dgv_Data.Rows.Count == 0)
            {
                MessageBox.Show("没有数据可导出，请先查询", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "Excel 文件|*.xlsx";
                sfd.FileName = $"过站记录_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (sfd.ShowDialog() != DialogResult.OK) return;

                try
                {
                    // 查询全量数据（不分页）
                    var (outPages, outCount) = PagerBar.CreateOutputParams();
                    // Page 1 with a page size of 9999999 returns the whole filtered set as one
                    // table. The filter boxes are read now, so edits made since the last query
                    // apply to the export.
                    var parameters = new SqlParameter[]
                    {
                        new SqlParameter("@发动机号", txt_EngineNo.Text.Trim()),
                        new SqlParameter("@机型号", txt_ModelNo.Text.Trim()),
                        new SqlParameter("@开始时间", dtp_Start.Value.ToString("yyyy-MM-dd")),
                        new SqlParameter("@结束时间", dtp_End.Value.AddDays(1).ToString("yyyy-MM-dd")),
                        new SqlParameter("@PageCurrent", 1),
                        new SqlParameter("@PageSize", 9999999),
                        outPages,
                        outCount,
                    };

                    SqlOperation.ExecuteStoredProcedure("过站记录_分页查询", parameters, out DataTable allData, out string msg);

                    // A null table and an empty table both end in the warning below.
                    if (allData != null && allData.Rows.Count > 0)
                    {
                        // A false result is reported as a file-in-use error.
                        bool ok = NPOITest.ExeclHelper.DataTableToExcel(allData, "过站记录", sfd.FileName);
                        if (ok)
                        {
                            MessageBox.Show(
                                $"导出成功！共 {allData.Rows.Count} 条记录",
                                "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // The path is quoted so that Explorer selects the file even when the
                            // path contains spaces.
                            Process.Start("explorer.exe", "/select,\"" + sfd.FileName + "\"");
                        }
                        else
                        {
                            MessageBox.Show("导出失败，请检查文件是否被占用", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("查询全量数据失败，请重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"导出失败：{ex.Message}", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
