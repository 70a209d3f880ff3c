/*
 * Shows tool records in a read-only grid, loaded a page at a time through the paged query
 * procedure and filtered by the tool-name keyword from the search box. Search, refresh, page
 * changes, delete and save all end in LoadData, so the grid and the pager are filled by one path.
 * Add and edit share one modal dialog; delete and save call their own procedures and then reload
 * with the current keyword. Export runs the same query again, as page 1 with a very large page
 * size, to fetch every matching row at once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    public partial class UC_ToolMgmt : UserControl
    {
        private const string SEARCH_HINT = "输入工具名称搜索...";
        /// <summary>
        /// Its page number and page size are read by every query, and it is given the output
        /// parameters after each query, so it belongs to this control for the control's lifetime.
        /// </summary>
        private PagerBar _pager;

        public UC_ToolMgmt()
        {
            InitializeComponent();
            InitColumns();

            _pager = new PagerBar();
            // Reads the keyword the same way the search button does: the hint text counts as an
            // empty keyword, and any other text is trimmed.
            _pager.PageChanged += (s, e) => LoadData(txt_Search.Text == SEARCH_HINT ? "" : txt_Search.Text.Trim());
            // The designer's status bar and its record-count label are taken out, and the pager is
            // shown in their place.
            Controls.Remove(pnl_StatusBar);
            Controls.Add(_pager);
            // After the removal the order is grid 0, toolbar 1, and the pager is added at 2;
            // moving it to Count - 2, which is 1, keeps the grid at index 0, so the grid's Fill
            // docking is laid out after the other docked controls.
            Controls.SetChildIndex(_pager, Controls.Count - 2);
        }

        private void InitColumns()
        {
            // Without this the grid would add a column for every field in the returned table, and
            // not just the ones listed here.
            dgv_Data.AutoGenerateColumns = false;
            dgv_Data.Columns.Clear();
            // The hidden ID column is where edit and delete read the record key.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "ID", HeaderText = "ID", DataPropertyName = "ID", Visible = false });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "工具名称", HeaderText = "工具名称", DataPropertyName = "工具名称", FillWeight = 110 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "说明", HeaderText = "说明", DataPropertyName = "说明", FillWeight = 120 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "校准值", HeaderText = "校准值", DataPropertyName = "校准值", FillWeight = 70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "校准时间", HeaderText = "校准时间", DataPropertyName = "校准时间", FillWeight = 90 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "使用次数", HeaderText = "使用次数", DataPropertyName = "使用次数", FillWeight = 60 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "使用次数变更时间", HeaderText = "次数变更时间", DataPropertyName = "使用次数变更时间", FillWeight = 90 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "创建时间", HeaderText = "创建时间", DataPropertyName = "创建时间", FillWeight = 90 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "修改时间", HeaderText = "修改时间", DataPropertyName = "修改时间", FillWeight = 90 });
        }

        /// <summary>
        /// Errors are shown in a message box rather than thrown.
        /// </summary>
        public void LoadData(string keyword = "")
        {
            try
            {
                // Both output parameters go into the query and are then passed to the pager, which
                // takes its page totals from them once the procedure has run.
                var (pTotalPage, pTotal) = PagerBar.CreateOutputParams();
                SqlParameter[] p = {
                    new SqlParameter("@工具名称", keyword ?? ""),
                    new SqlParameter("@PageCurrent", _pager.CurrentPage),
                    new SqlParameter("@PageSize", _pager.PageSize),
                    pTotalPage, pTotal
                };
                DataTable dt;
                string msg;
                SqlOperation.ExecuteStoredProcedure("工具管理_分页查询", p, out dt, out msg);
                // A null table leaves the previous rows on screen, but the pager is still updated.
                if (dt != null) dgv_Data.DataSource = dt;
                _pager.UpdateState(pTotalPage, pTotal);
            }
            catch (Exception ex) { MessageBox.Show("查询失败：" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void txt_Search_GotFocus(object sender, EventArgs e) { CrudHelper.SearchBox_GotFocus(txt_Search, SEARCH_HINT); }
        private void txt_Search_LostFocus(object sender, EventArgs e) { CrudHelper.SearchBox_LostFocus(txt_Search, SEARCH_HINT); }
        /// <summary>
        /// When the helper returns true, the keystroke runs the same search as the button.
        /// </summary>
        private void txt_Search_KeyDown(object sender, KeyEventArgs e) { if (CrudHelper.SearchBox_KeyDown(e)) btn_Search_Click(sender, e); }
        /// <summary>
        /// Goes back to the first page first, so a new keyword is not queried at a page number
        /// carried over from an earlier result.
        /// </summary>
        private void btn_Search_Click(object sender, EventArgs e) { _pager.ResetPage(); LoadData(txt_Search.Text == SEARCH_HINT ? "" : txt_Search.Text.Trim()); }
        private void btn_Add_Click(object sender, EventArgs e) => ShowEditDialog(null);

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            if (dgv_Data.CurrentRow != null) ShowEditDialog(dgv_Data.CurrentRow);
            else MessageBox.Show("请先选择一条记录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btn_Delete_Click(object sender, EventArgs e)
        {
            // A message shows instead when no row is current.
            if (dgv_Data.CurrentRow == null) { MessageBox.Show("请先选择一条记录", "提示"); return; }
            string name = dgv_Data.CurrentRow.Cells["工具名称"]?.Value?.ToString() ?? "";
            if (MessageBox.Show("确认删除工具「" + name + "」？", "确认删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) return;
            try
            {
                string msg;
                // A missing ID value becomes 0, and text that is not a number makes int.Parse
                // throw, which the catch below reports.
                SqlParameter[] p = { new SqlParameter("@ID", int.Parse(dgv_Data.CurrentRow.Cells["ID"]?.Value?.ToString() ?? "0")) };
                if (!SqlOperation.ExecuteStoredProcedure("工具管理_删除", p, out msg)) MessageBox.Show("删除失败：" + msg);
                // The list is reloaded with the keyword still in the search box.
                LoadData(CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT));
            }
            catch (Exception ex) { MessageBox.Show("删除失败：" + ex.Message); }
        }

        /// <summary>
        /// Queries with an empty keyword but leaves the search box text as it is.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e) { _pager.ResetPage(); LoadData(); }
        /// <summary>
        /// A row index of -1 means the header was double-clicked, which does nothing.
        /// </summary>
        private void dgv_Data_CellDoubleClick(object sender, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) btn_Edit_Click(sender, e); }

        private void ShowEditDialog(DataGridViewRow row)
        {
            bool isEdit = row != null;
            using (Form f = CrudHelper.CreateEditDialog(isEdit ? "修改工具" : "新增工具", 420, 380))
            {
                int y = 20;
                // Each field moves y down by ref, so the order of these calls sets the order of
                // the fields in the dialog.
                var txtName = CrudHelper.AddTextField(f, "工具名称：", ref y, isEdit ? row.Cells["工具名称"]?.Value?.ToString() : "");
                var txtDesc = CrudHelper.AddTextField(f, "说明：", ref y, isEdit ? row.Cells["说明"]?.Value?.ToString() : "");
                var txtCal = CrudHelper.AddTextField(f, "校准值：", ref y, isEdit ? row.Cells["校准值"]?.Value?.ToString() : "0");
                // A new record starts with today's date as its calibration time.
                var txtCalT = CrudHelper.AddTextField(f, "校准时间：", ref y, isEdit ? row.Cells["校准时间"]?.Value?.ToString() : DateTime.Now.ToString("yyyy-MM-dd"));
                var txtCount = CrudHelper.AddTextField(f, "使用次数：", ref y, isEdit ? row.Cells["使用次数"]?.Value?.ToString() : "0");
                CrudHelper.AddDialogButtons(f, ref y);

                if (f.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Both procedures get the same parameters; the edit one also gets @ID as
                        // its first parameter.
                        string sp = isEdit ? "工具管理_编辑" : "工具管理_增加";
                        var ps = new System.Collections.Generic.List<SqlParameter>
                        {
                            new SqlParameter("@工具名称", txtName.Text.Trim()),
                            new SqlParameter("@说明", txtDesc.Text.Trim()),
                            new SqlParameter("@校准值", txtCal.Text.Trim()),
                            new SqlParameter("@校准时间", DateTime.Parse(txtCalT.Text)),
                            new SqlParameter("@使用次数", int.Parse(txtCount.Text)),
                        };
                        if (isEdit) ps.Insert(0, new SqlParameter("@ID", int.Parse(row.Cells["ID"]?.Value?.ToString() ?? "0")));
                        string msg;
                        // A refused save (a 校准值 that is not a number, say) shows the procedure's message.
                        if (!SqlOperation.ExecuteStoredProcedure(sp, ps.ToArray(), out msg)) MessageBox.Show("保存失败：" + msg);
                        // The reload runs whether the save succeeded or failed.
                        LoadData(CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT));
                    }
                    catch (Exception ex) { MessageBox.Show("保存失败：" + ex.Message); }
                }
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            CrudHelper.ExportToExcel("工具管理", "工具管理",
                () =>
                {
                    string keyword = CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT);
                    var (pTotalPage, pTotal) = PagerBar.CreateOutputParams();
                    SqlParameter[] p = {
                        new SqlParameter("@工具名称", keyword),
                        new SqlParameter("@PageCurrent", 1),
                        new SqlParameter("@PageSize", 9999999),
                        pTotalPage, pTotal
                    };
                    SqlOperation.ExecuteStoredProcedure("工具管理_分页查询", p, out DataTable dt, out string msg);
                    return dt;
                },
                dgv_Data.Rows.Count > 0);
        }

        /// <summary>
        /// Loads the data the first time the control becomes visible. Because a null table leaves
        /// DataSource unset, it tries again each time it is shown until a load succeeds.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); if (Visible && dgv_Data.DataSource == null) LoadData(); }
        protected override void Dispose(bool disposing) { if (disposing && (components != null)) components.Dispose(); base.Dispose(disposing); }
    }
}
