/*
 * Shows user accounts in a paged, searchable grid with add, edit, delete, refresh and export to
 * Excel. Every grid fetch goes through LoadData, which sends the keyword and the pager's page and
 * size to the procedure 用户管理_分页查询, binds the returned table, and passes the output parameters to
 * the PagerBar so it can show the totals. The search box shows the hint text when it holds
 * nothing, so each caller turns the hint into an empty keyword before querying. Add and edit share
 * one dialog, and after any save or delete the grid reloads on the same page with the current
 * keyword. The first load happens when the control becomes visible, not in the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    public partial class UC_UserMgmt : UserControl
    {
        /// <summary>
        /// The designer also puts this text into the box as its starting value, so the comparisons
        /// below treat the box as empty until the user types.
        /// </summary>
        private const string SEARCH_HINT = "输入用户名搜索...";
        /// <summary>
        /// Holds the current page and page size that LoadData reads, and gets the totals back
        /// through UpdateState.
        /// </summary>
        private PagerBar _pager;

        public UC_UserMgmt()
        {
            // InitColumns needs dgv_Data, which exists only after InitializeComponent.
            InitializeComponent();
            InitColumns();

            _pager = new PagerBar();
            // The keyword is read again from the box on each page change, so paging keeps the
            // filter, and the hint text becomes "" (all users).
            _pager.PageChanged += (s, e) => LoadData(txt_Search.Text == SEARCH_HINT ? "" : txt_Search.Text.Trim());
            // The designer's status bar, together with its record-count label, is taken off the
            // control, and the pager takes its place.
            Controls.Remove(pnl_StatusBar);
            Controls.Add(_pager);
            // Index 1 puts the pager between the toolbar and the grid; the grid stays at index 0,
            // is docked last, and fills the space left.
            Controls.SetChildIndex(_pager, Controls.Count - 2);
        }

        private void InitColumns()
        {
            // The query also returns 密码, but no column shows it; the edit dialog reads it from
            // the bound row instead.
            dgv_Data.AutoGenerateColumns = false;
            // With AutoGenerateColumns off, only the columns added here appear, and columns the
            // procedure returns but are not listed here stay hidden.
            dgv_Data.Columns.Clear();
            // Hidden, but edit and delete read the row's key from it.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "ID", HeaderText = "ID", DataPropertyName = "ID", Visible = false });
            // Name is the key the handlers use in Cells["..."], and DataPropertyName must match a
            // column of the result table or the cell stays empty.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "用户名", HeaderText = "用户名", DataPropertyName = "用户名", FillWeight = 110 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "姓名", HeaderText = "姓名", DataPropertyName = "姓名", FillWeight = 110 });
            // With Fill sizing, the visible columns share the width by weight: 110+110+80+100+100
            // = 500, so 权限 gets 80/500, or 16%.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "权限", HeaderText = "权限", DataPropertyName = "权限", FillWeight = 80 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "创建时间", HeaderText = "创建时间", DataPropertyName = "创建时间", FillWeight = 100 });
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn { Name = "修改时间", HeaderText = "修改时间", DataPropertyName = "修改时间", FillWeight = 100 });
        }

        /// <summary>
        /// A null keyword is sent as an empty string, and any exception is shown in a box rather
        /// than thrown.
        /// </summary>
        public void LoadData(string keyword = "")
        {
            try
            {
                // The output parameters go into the call so UpdateState can read the totals.
                var (pTotalPage, pTotal) = PagerBar.CreateOutputParams();
                SqlParameter[] p = {
                    new SqlParameter("@用户名", keyword ?? ""),
                    new SqlParameter("@PageCurrent", _pager.CurrentPage),
                    new SqlParameter("@PageSize", _pager.PageSize),
                    pTotalPage, pTotal
                };
                DataTable dt;
                string msg;
                SqlOperation.ExecuteStoredProcedure("用户管理_分页查询", p, out dt, out msg);
                // When the procedure gives no table, the grid keeps its previous rows.
                if (dt != null) dgv_Data.DataSource = dt;
                // UpdateState runs after the call, once the output parameters hold the totals.
                _pager.UpdateState(pTotalPage, pTotal);
            }
            catch (Exception ex) { MessageBox.Show("查询失败：" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void txt_Search_GotFocus(object sender, EventArgs e) { CrudHelper.SearchBox_GotFocus(txt_Search, SEARCH_HINT); }
        private void txt_Search_LostFocus(object sender, EventArgs e) { CrudHelper.SearchBox_LostFocus(txt_Search, SEARCH_HINT); }
        /// <summary>
        /// Enter-style keys run the same search as the button, including the return to page one.
        /// </summary>
        private void txt_Search_KeyDown(object sender, KeyEventArgs e) { if (CrudHelper.SearchBox_KeyDown(e)) btn_Search_Click(sender, e); }
        /// <summary>
        /// Back to page one first, because the current page can lie past the last page of the new
        /// result.
        /// </summary>
        private void btn_Search_Click(object sender, EventArgs e) { _pager.ResetPage(); LoadData(txt_Search.Text == SEARCH_HINT ? "" : txt_Search.Text.Trim()); }
        private void btn_Add_Click(object sender, EventArgs e) => ShowEditDialog(null);

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            // MultiSelect is off and the grid selects whole rows, so CurrentRow is the highlighted
            // row.
            if (dgv_Data.CurrentRow != null) ShowEditDialog(dgv_Data.CurrentRow);
            else MessageBox.Show("请先选择一条记录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btn_Delete_Click(object sender, EventArgs e)
        {
            if (dgv_Data.CurrentRow == null) { MessageBox.Show("请先选择一条记录", "提示"); return; }
            // The name is used only in the confirmation text, and a missing value gives an empty
            // name.
            string name = dgv_Data.CurrentRow.Cells["用户名"]?.Value?.ToString() ?? "";
            if (MessageBox.Show("确认删除用户「" + name + "」？", "确认删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) return;
            try
            {
                string msg;
                // A null cell gives "0", but a DBNull cell gives "", and int.Parse then throws,
                // which ends in the catch below.
                SqlParameter[] p = { new SqlParameter("@ID", int.Parse(dgv_Data.CurrentRow.Cells["ID"]?.Value?.ToString() ?? "0")) };
                if (!SqlOperation.ExecuteStoredProcedure("用户管理_删除", p, out msg)) MessageBox.Show("删除失败：" + msg);
                // The grid reloads even when the delete fails, so it matches the table either way.
                LoadData(CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT));
            }
            catch (Exception ex) { MessageBox.Show("删除失败：" + ex.Message); }
        }

        /// <summary>
        /// Refresh lists all users from page one, whatever the search box holds.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e) { _pager.ResetPage(); LoadData(); }
        /// <summary>
        /// RowIndex -1 is the column header, and a double-click there does not open the editor.
        /// </summary>
        private void dgv_Data_CellDoubleClick(object sender, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) btn_Edit_Click(sender, e); }

        private void ShowEditDialog(DataGridViewRow row)
        {
            bool isEdit = row != null;
            // The using block disposes the form only after the field values below have been read.
            using (Form f = CrudHelper.CreateEditDialog(isEdit ? "修改用户" : "新增用户", 420, 340))
            {
                // y is passed by ref to each Add* call in turn, so each call sees the value the
                // previous one left.
                int y = 20;
                var txtUser = CrudHelper.AddTextField(f, "用户名：", ref y, isEdit ? row.Cells["用户名"]?.Value?.ToString() : "");
                // No column shows the password, so it comes from the bound row; saving an edit
                // without retyping it keeps the old one.
                var txtPwd = CrudHelper.AddTextField(f, "密码：", ref y, isEdit ? (row.DataBoundItem as DataRowView)?["密码"]?.ToString() : "", isPassword: true);
                var txtName = CrudHelper.AddTextField(f, "姓名：", ref y, isEdit ? row.Cells["姓名"]?.Value?.ToString() : "");
                // The choices are fixed to these two, and a new user starts as 操作员.
                var cbRole = CrudHelper.AddComboField(f, "权限：", ref y, new[] { "管理员", "操作员" }, isEdit ? row.Cells["权限"]?.Value?.ToString() : "操作员");
                CrudHelper.AddDialogButtons(f, ref y);

                if (f.ShowDialog() == DialogResult.OK)
                {
                    // The check runs after the dialog has closed, so an empty name discards the
                    // whole entry.
                    if (txtUser.Text.Trim() == "") { MessageBox.Show("用户名不能为空", "提示"); return; }
                    try
                    {
                        string sp = isEdit ? "用户管理_编辑" : "用户管理_增加";
                        // The password is sent untrimmed, unlike the other text fields.
                        var ps = new System.Collections.Generic.List<SqlParameter>
                        {
                            new SqlParameter("@用户名", txtUser.Text.Trim()),
                            new SqlParameter("@密码", txtPwd.Text),
                            new SqlParameter("@姓名", txtName.Text.Trim()),
                            new SqlParameter("@权限", cbRole.Text),
                        };
                        // An edit finds its record by the hidden ID column, with the same parse
                        // rules as delete.
                        if (isEdit) ps.Insert(0, new SqlParameter("@ID", int.Parse(row.Cells["ID"]?.Value?.ToString() ?? "0")));
                        string msg;
                        // The procedure refuses a 用户名 that is already taken; its message is shown.
                        if (!SqlOperation.ExecuteStoredProcedure(sp, ps.ToArray(), out msg)) MessageBox.Show("保存失败：" + msg);
                        LoadData(CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT));
                    }
                    catch (Exception ex) { MessageBox.Show("保存失败：" + ex.Message); }
                }
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            // The last argument is whether the current page shows any rows.
            CrudHelper.ExportToExcel("用户管理", "用户管理",
                () =>
                {
                    string keyword = CrudHelper.GetSearchKeyword(txt_Search, SEARCH_HINT);
                    var (pTotalPage, pTotal) = PagerBar.CreateOutputParams();
                    SqlParameter[] p = {
                        new SqlParameter("@用户名", keyword),
                        new SqlParameter("@PageCurrent", 1),
                        new SqlParameter("@PageSize", 9999999),
                        pTotalPage, pTotal
                    };
                    // The totals in the output parameters are not read here.
                    SqlOperation.ExecuteStoredProcedure("用户管理_分页查询", p, out DataTable dt, out string msg);
                    // The grid hides the password, and so does the file.
                    if (dt != null && dt.Columns.Contains("密码")) dt.Columns.Remove("密码");
                    return dt;
                },
                dgv_Data.Rows.Count > 0);
        }

        /// <summary>
        /// Loads only while DataSource is still null, so a failed first load is retried the next
        /// time the control is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); if (Visible && dgv_Data.DataSource == null) LoadData(); }
        /// <summary>
        /// The pager is in Controls, so base.Dispose disposes it along with the other child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) { if (disposing && (components != null)) components.Dispose(); base.Dispose(disposing); }
    }
}
