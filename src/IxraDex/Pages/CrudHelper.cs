/*
 * Shared WinForms building blocks for the management pages: placeholder handling for search boxes,
 * a fixed-size edit dialog that callers fill row by row, and an Excel export flow. Dialog rows are
 * laid out by a y coordinate passed by ref. Each Add method places its controls at the current y
 * and moves it down, so fields appear in call order and AddDialogButtons belongs last.
 * ExportToExcel gathers rows through a caller-supplied query, writes them with ExeclHelper and
 * reports every outcome in a message box.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NPOITest;

namespace IxraDex.Pages
{
    /// <summary>
    /// 通用相关帮助方法
    /// </summary>
    public static class CrudHelper
    {
        /// <summary>带占位提示文字(SearchBox) GotFocus 事件模板</summary>
        public static void SearchBox_GotFocus(TextBox txt, string hint)
        {
            // The hint is cleared only while it is still shown, so text the user typed survives
            // refocus; dark gray marks real input.
            if (txt.Text == hint)
            {
                txt.Text = "";
                txt.ForeColor = Color.FromArgb(31, 41, 55);
            }
        }

        /// <summary>带占位提示文字(SearchBox) LostFocus 事件模板</summary>
        public static void SearchBox_LostFocus(TextBox txt, string hint)
        {
            // Empty or whitespace-only text is replaced by the hint in light gray, which
            // GetSearchKeyword then reads as no keyword.
            if (string.IsNullOrWhiteSpace(txt.Text))
            {
                txt.Text = hint;
                txt.ForeColor = Color.FromArgb(156, 163, 175);
            }
        }

        /// <summary>带占位提示文字(SearchBox) KeyDown 回车搜索模板</summary>
        public static bool SearchBox_KeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // SuppressKeyPress keeps the Enter keystroke from reaching the TextBox; the caller
                // runs its search when true comes back.
                e.SuppressKeyPress = true;
                return true;
            }
            return false;
        }

        /// <summary>获取搜索关键词（排除占位提示文字）</summary>
        public static string GetSearchKeyword(TextBox txt, string hint)
        {
            // Text equal to the hint counts as empty, so a typed keyword identical to the hint is
            // ignored as well.
            return txt.Text == hint ? "" : txt.Text.Trim();
        }

        /// <summary>
        /// 通用编辑弹窗模板 —— 各页面重建 Form 的公共逻辑
        /// </summary>
        public static Form CreateEditDialog(string title, int width, int height)
        {
            // A fixed border without maximize or minimize keeps the size constant, so the absolute
            // positions set by the Add methods stay in place.
            var dlg = new Form
            {
                Text = title,
                Size = new Size(width, height),
                StartPosition = FormStartPosition.CenterParent,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                BackColor = Color.White,
                Font = new Font("微软雅黑", 11)
            };
            return dlg;
        }

        /// <summary>在弹窗底部添加「确定」/「取消」按钮对</summary>
        public static (Button okBtn, Button cancelBtn) AddDialogButtons(Form dlg, ref int y)
        {
            // Adds a gap below the last field. y is not advanced past the buttons, so anything
            // placed after them must add their 36 px height itself.
            y += 16;

            // The buttons sit at x 80 and 220, 120 wide, leaving a 20 px gap. Their DialogResult
            // closes a modal dialog with OK or Cancel without a click handler.
            var okBtn = new Button
            {
                Text = "确 定",
                BackColor = Color.FromArgb(74, 144, 217),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Size = new Size(120, 36),
                Location = new Point(80, y),
                DialogResult = DialogResult.OK
            };
            okBtn.FlatAppearance.BorderSize = 0;

            var cancelBtn = new Button
            {
                Text = "取 消",
                BackColor = Color.FromArgb(229, 231, 235),
                ForeColor = Color.FromArgb(55, 65, 81),
                FlatStyle = FlatStyle.Flat,
                Size = new Size(120, 36),
                Location = new Point(220, y),
                DialogResult = DialogResult.Cancel
            };
            cancelBtn.FlatAppearance.BorderSize = 0;

            dlg.Controls.Add(okBtn);
            dlg.Controls.Add(cancelBtn);
            // Enter triggers OK and Esc triggers Cancel.
            dlg.AcceptButton = okBtn;
            dlg.CancelButton = cancelBtn;

            return (okBtn, cancelBtn);
        }

        /// <summary>添加「标签 + TextBox」控件对，返回 TextBox</summary>
        public static TextBox AddTextField(Form dlg, string label, ref int y, string value,
            int labelX = 30, int inputX = 130, int inputWidth = 240, bool isPassword = false)
        {
            // The label sits 4 px below the 28 px input so the text lines up. Each row then moves
            // y by 42, giving for example rows at 20, 62 and 104.
            dlg.Controls.Add(new Label { Text = label, Location = new Point(labelX, y + 4), AutoSize = true });
            var txt = new TextBox { Text = value ?? "", Location = new Point(inputX, y), Size = new Size(inputWidth, 28), BorderStyle = BorderStyle.FixedSingle };
            if (isPassword) txt.PasswordChar = '*';
            dlg.Controls.Add(txt);
            y += 42;
            return txt;
        }

        /// <summary>添加「标签 + ComboBox」控件对，返回 ComboBox</summary>
        public static ComboBox AddComboField(Form dlg, string label, ref int y, string[] items, string selected,
            int labelX = 30, int inputX = 130, int inputWidth = 240)
        {
            dlg.Controls.Add(new Label { Text = label, Location = new Point(labelX, y + 4), AutoSize = true });
            var cb = new ComboBox { Location = new Point(inputX, y), Size = new Size(inputWidth, 28), DropDownStyle = ComboBoxStyle.DropDownList };
            cb.Items.AddRange(items);
            // With selected null the first item is shown, so items must then be non-empty, because
            // items[0] is read.
            cb.Text = selected ?? items[0];
            dlg.Controls.Add(cb);
            y += 42;
            return cb;
        }

        /// <summary>
        /// 导出 Excel 通用方法：查询全量数据 → SaveFileDialog → 调用 NPOI 导出 → 打开文件夹
        /// </summary>
        /// <param name="sheetName">工作表名（如"任务下发"、"设备管理"、"用户管理"）</param>
        /// <param name="defaultFileName">默认文件名前缀（如"任务下发"、"设备管理"、"用户管理"）</param>
        /// <param name="queryAllData">获取全量数据的委托，返回 DataTable</param>
        /// <param name="hasData">当前是否有数据可导出</param>
        public static void ExportToExcel(string sheetName, string defaultFileName, Func<DataTable> queryAllData,
            bool hasData)
        {
            // Checked before the file dialog, so no dialog appears when nothing has been queried.
            if (!hasData)
            {
                MessageBox.Show("没有数据可导出，请先查询", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "Excel 文件|*.xlsx";
                // The default name is the prefix, an underscore and the current time as
                // yyyyMMdd_HHmmss.
                sfd.FileName = $"{defaultFileName}_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The full data is queried only after a path is chosen; a cancelled dialog
                        // queries nothing.
                        var dataToExport = queryAllData();

                        // A null or empty result is reported as a failed query rather than written
                        // as an empty sheet.
                        if (dataToExport != null && dataToExport.Rows.Count > 0)
                        {
                            bool result = ExeclHelper.DataTableToExcel(dataToExport, sheetName, sfd.FileName);

                            if (result)
                            {
                                MessageBox.Show($"导出成功！共 {dataToExport.Rows.Count} 条记录",
                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // /select opens the containing folder with the new file
                                // highlighted.
                                Process.Start("explorer.exe", $"/select,\"{sfd.FileName}\"");
                            }
                            else
                            {
                                MessageBox.Show("导出失败，请检查文件是否被占用",
                                    "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show("查询全量数据失败，请重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the query and from the export both land here and are
                        // shown with their message.
                        MessageBox.Show($"导出失败：{ex.Message}", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
}
