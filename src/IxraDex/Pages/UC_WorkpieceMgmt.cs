/*
 * Lists, searches, adds, edits, deletes and exports workpiece records through stored procedures,
 * showing them in a paged grid. Every reload goes through LoadData, which passes the keyword and
 * the pager's current page and size, then hands the procedure's two output parameters back to the
 * pager. The pager's PageChanged event and every button handler reload through this one path. Add
 * and edit share a single dialog built on demand, and a failed save or delete still refreshes the
 * grid with the current search keyword.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    public partial class UC_WorkpieceMgmt : UserControl
    {
        private const string SEARCH_HINT = "输入机型号搜索...";
        /// <summary>
        /// Replaces the status bar panel at runtime; its page and size values feed every paged
        /// query.
        /// </summary>
        private PagerBar _pager;
        public UC_WorkpieceMgmt()
        {
            InitializeComponent();
            InitColumns();
            _pager = new PagerBar();
            // Page changes keep the current search, treating the placeholder hint text as an empty
            // keyword.
            _pager.PageChanged += (s, e) => LoadData(txt_Search.Text == SEARCH_HINT ? "" : txt_Search.Text.Trim());
            this.Controls.Remove(pnl_StatusBar);
            this.Controls.Add(_pager);
            // Sets the pager's place in the control z-order, which WinForms uses to order docking
            // among sibling controls.
            this.Controls.SetChildIndex(_pager, this.Controls.Count - 2);
        }
        private void InitColumns()
        {
            // Columns are declared by hand and bound through DataPropertyName, so each Name must
            // match the procedure's result column names.
            dgv_Data.AutoGenerateColumns = false; dgv_Data.Columns.Clear();
            // Kept hidden rather than omitted, because delete and edit read the row key from
            // Cells["ID"].
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="ID", HeaderText="ID", DataPropertyName="ID", Visible=false });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="机型号", HeaderText="机型号", DataPropertyName="机型号", FillWeight=120 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="说明", HeaderText="说明", DataPropertyName="说明", FillWeight=130 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="加油量", HeaderText="加油量(L)", DataPropertyName="加油量", FillWeight=70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="抽油量", HeaderText="抽油量(L)", DataPropertyName="抽油量", FillWeight=70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="密度", HeaderText="密度(kg/L)", DataPropertyName="密度", FillWeight=70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="残油量上限", HeaderText="残油量上限(L)", DataPropertyName="残油量上限", FillWeight=70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="残油量下限", HeaderText="残油量下限(L)", DataPropertyName="残油量下限", FillWeight=70 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="创建时间", HeaderText="创建时间", DataPropertyName="创建时间", FillWeight=100 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name="修改时间", HeaderText="修改时间", DataPropertyName="修改时间", FillWeight=100 });
        }
        /// <summary>
        /// A null keyword is sent as an empty string.
        /// </summary>
        public void LoadData(string keyword = "")
        {
            try {
                // The output parameters must be the same objects passed to the procedure, since
                // UpdateState reads the values the procedure wrote into them.
                var (p1, p2) = PagerBar.CreateOutputParams();
                var parms = new[]{
                    new SqlParameter("@机型号", keyword??""),
                    new SqlParameter("@PageCurrent", _pager.CurrentPage),
                    new SqlParameter("@PageSize", _pager.PageSize), p1, p2
                };
                SqlOperation.ExecuteStoredProcedure("工件管理_分页查询", parms,
                    out DataTable dt, out string _);
                // When no table comes back, the grid keeps showing its previous rows.
                if (dt != null) dgv_Data.DataSource = dt;
                _pager.UpdateState(p1, p2);
            } catch (Exception ex) { MessageBox.Show("查询失败：" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        private void txt_Search_GotFocus(object sender, EventArgs e)
            => CrudHelper.SearchBox_GotFocus(txt_Search, SEARCH_HINT);
        private void txt_Search_LostFocus(object sender, EventArgs e)
            => CrudHelper.SearchBox_LostFocus(txt_Search, SEARCH_HINT);
        private void txt_Search_KeyDown(object sender, KeyEventArgs e)
        {
            // The helper decides which key counts as a search; when it does, the search button's
            // handler runs, resetting the page as well.
            if (CrudHelper.SearchBox_KeyDown(e))
                btn_Search_Click(sender, e);
        }
        /// <summary>
        /// Resets to the first page first, so a new keyword never asks for a page beyond its
        /// smaller result set.
        /// </summary>
        private void btn_Search_Click(object sender, EventArgs e) { _pager.ResetPage(); LoadData(txt_Search.Text == SEARCH_HINT ? "" : txt_Search.Text.Trim()); }
        private void btn_Add_Click(object sender, EventArgs e) => ShowEditDialog(null);
        private void btn_Edit_Click(object sender, EventArgs e) { if (dgv_Data.CurrentRow != null) ShowEditDialog(dgv_Data.CurrentRow); else MessageBox.Show("请先选择一条记录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            if (dgv_Data.CurrentRow == null) { MessageBox.Show("请先选择一条记录", "提示"); return; }
            // Used only in the confirmation text; an empty cell shows an empty name.
            var 名 = dgv_Data.CurrentRow.Cells["机型号"]?.Value?.ToString() ?? "";
            if (MessageBox.Show($"确认删除工件「{名}」？", "确认删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            { try { if (!SqlOperation.ExecuteStoredProcedure("工件管理_删除", new[]{ new SqlParameter("@ID", int.Parse(dgv_Data.CurrentRow.Cells["ID"]?.Value?.ToString() ?? "0")) }, out string msg)) MessageBox.Show("删除失败：" + msg); LoadData(CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT)); } catch (Exception ex) { MessageBox.Show("删除失败：" + ex.Message); } }
        }
        private void btn_Refresh_Click(object sender, EventArgs e) { _pager.ResetPage(); LoadData(""); }
        /// <summary>
        /// Row index −1 is the header row, so double-clicking a header does not open the editor.
        /// </summary>
        private void dgv_Data_CellDoubleClick(object sender, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) btn_Edit_Click(sender, e); }
        /// <summary>
        /// A null row means add; otherwise the dialog is prefilled from that row's cells and saves
        /// through the edit procedure.
        /// </summary>
        private void ShowEditDialog(DataGridViewRow row)
        {
            bool isEdit = row != null;
            using (var dlg = CrudHelper.CreateEditDialog(isEdit ? "修改工件" : "新增工件", 500, 450))
            {
                int y = 20;
                // Each AddTextField call lays out one field at y and advances y by ref, so the
                // order of these calls sets the on-screen order.
                var t机型号 = CrudHelper.AddTextField(dlg, "机型号：", ref y, isEdit ? row.Cells["机型号"]?.Value?.ToString() : "");
                var t说明 = CrudHelper.AddTextField(dlg, "说明：", ref y, isEdit ? row.Cells["说明"]?.Value?.ToString() : "");
                var t加油量 = CrudHelper.AddTextField(dlg, "加油量(L)：", ref y, isEdit ? row.Cells["加油量"]?.Value?.ToString() : "0");
                var t抽油量 = CrudHelper.AddTextField(dlg, "抽油量(L)：", ref y, isEdit ? row.Cells["抽油量"]?.Value?.ToString() : "0");
                var t密度 = CrudHelper.AddTextField(dlg, "密度(kg/L)：", ref y, isEdit ? row.Cells["密度"]?.Value?.ToString() : "0.85");
                var t残上 = CrudHelper.AddTextField(dlg, "残油量上限(L)：", ref y, isEdit ? row.Cells["残油量上限"]?.Value?.ToString() : "0");
                var t残下 = CrudHelper.AddTextField(dlg, "残油量下限(L)：", ref y, isEdit ? row.Cells["残油量下限"]?.Value?.ToString() : "0");
                CrudHelper.AddDialogButtons(dlg, ref y);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // decimal.Parse throws on non-numeric input, and that is caught below and
                    // reported as a save failure.
                    try {
                        string proc = isEdit ? "工件管理_编辑" : "工件管理_增加";
                        var p = new System.Collections.Generic.List<SqlParameter> {
                            new SqlParameter("@机型号", t机型号.Text.Trim()),
                            new SqlParameter("@说明", t说明.Text.Trim()),
                            new SqlParameter("@加油量", decimal.Parse(t加油量.Text)),
                            new SqlParameter("@抽油量", decimal.Parse(t抽油量.Text)),
                            new SqlParameter("@密度", decimal.Parse(t密度.Text)),
                            new SqlParameter("@残油量上限", decimal.Parse(t残上.Text)),
                            new SqlParameter("@残油量下限", decimal.Parse(t残下.Text))
                        };
                        // Only the edit procedure takes @ID, so it is prepended here and left out
                        // when adding.
                        if (isEdit) p.Insert(0, new SqlParameter("@ID", int.Parse(row.Cells["ID"]?.Value?.ToString() ?? "0")));
                        // A refused save (a 机型号 already taken, say) shows the procedure's message.
                        if (!SqlOperation.ExecuteStoredProcedure(proc, p.ToArray(), out string msg)) MessageBox.Show("保存失败：" + msg);
                        // Reloads with the current keyword while leaving the page unchanged.
                        LoadData(CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT));
                    } catch (Exception ex) { MessageBox.Show("保存失败：" + ex.Message); }
                }
            }
        }
        /// <summary>
        /// Export runs the paging procedure again for page 1 with a very large page size, so it
        /// gets every row matching the keyword and not just the page on screen; the final argument
        /// reports whether the grid currently has rows.
        /// </summary>
        private void btn_Export_Click(object sender, EventArgs e) { CrudHelper.ExportToExcel("工件管理", "工件管理", () => { var kw = CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT); var (p1,p2) = PagerBar.CreateOutputParams(); var dp = new[]{ new SqlParameter("@机型号", kw), new SqlParameter("@PageCurrent", 1), new SqlParameter("@PageSize", 9999999), p1, p2 }; SqlOperation.ExecuteStoredProcedure("工件管理_分页查询", dp, out DataTable dt, out string _); return dt; }, dgv_Data.Rows.Count > 0); }
        /// <summary>
        /// Loads only the first time the control becomes visible; later show and hide cycles keep
        /// the existing DataSource and do not query again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); if (Visible && dgv_Data.DataSource == null) LoadData(""); }
    }
}
