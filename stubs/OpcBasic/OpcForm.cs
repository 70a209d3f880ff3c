// Stand-in for the maker's PLC engine (which cannot be had): its monitor window. It lists every
// simulated PLC signal with its live value; in demo mode (isDemo = 1) the 值 column is editable
// and an edit is written to the simulated PLC, which is how a person plays the PLC here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DeviceDriver_BasicData;
using MesWork.MesCore;

namespace OpcBasic
{
    public class OpcForm : Form
    {
        private const int ColValue = 5;
        private readonly int _isDemo;
        private readonly DataGridView _grid;
        private readonly Label _lblStatus;
        private readonly Timer _timer;
        private bool _updating;   // 程序刷新单元格时为 true，不当作人工编辑

        public OpcForm(int isDemo, string title)
        {
            _isDemo = isDemo;
            Text = "PLC监控 - " + title + (isDemo == 1 ? "（模拟PLC：双击或F2编辑“值”，回车写入）" : "");
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font("微软雅黑", 9F);

            _grid = new DataGridView();
            _grid.Dock = DockStyle.Fill;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.RowHeadersVisible = false;
            _grid.MultiSelect = false;
            _grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.BackgroundColor = Color.White;
            AddColumn("TagID", 18);
            AddColumn("工位号", 10);
            AddColumn("TagTypeCodeID", 14);
            AddColumn("ItemName", 18);
            AddColumn("类型", 8);
            AddColumn("值", 32);
            if (isDemo == 1)
            {
                _grid.ReadOnly = false;
                for (int i = 0; i < _grid.Columns.Count; i++)
                    _grid.Columns[i].ReadOnly = i != ColValue;
                _grid.Columns[ColValue].DefaultCellStyle.BackColor = Color.FromArgb(255, 250, 220);
                _grid.CellValueChanged += Grid_CellValueChanged;
            }
            else
            {
                _grid.ReadOnly = true;
            }

            _lblStatus = new Label();
            _lblStatus.Dock = DockStyle.Bottom;
            _lblStatus.Height = 24;
            _lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            _lblStatus.Text = isDemo == 1 ? "模拟模式：可编辑“值”列" : "只读监控";

            Controls.Add(_grid);
            Controls.Add(_lblStatus);

            _timer = new Timer();
            _timer.Interval = 500;
            _timer.Tick += (s, e) => RefreshValues();
            Load += (s, e) => { RefreshValues(); _timer.Start(); };
            // A form disposed without being closed (no FormClosed) must not keep refreshing its
            // disposed grid.
            Disposed += (s, e) => _timer.Dispose();
        }

        private void AddColumn(string name, float weight)
        {
            int i = _grid.Columns.Add(name, name);
            _grid.Columns[i].FillWeight = weight;
            _grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        private static string ValueText(object v)
        {
            return Convert.ToString(v, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>刷新值列；信号清单变化（重新加载）时重建所有行。</summary>
        private void RefreshValues()
        {
            List<TagFormat> tags = TagStore.Snapshot(null);
            _updating = true;
            try
            {
                bool same = _grid.Rows.Count == tags.Count;
                for (int i = 0; same && i < tags.Count; i++)
                    same = (string)_grid.Rows[i].Cells[0].Value == tags[i].TagID;
                if (!same)
                {
                    if (_grid.IsCurrentCellInEditMode)
                        _grid.CancelEdit();
                    _grid.Rows.Clear();
                    foreach (TagFormat t in tags)
                    {
                        int r = _grid.Rows.Add(t.TagID, t.OpName, t.TagTypeCodeID.ToString(), t.ItemName,
                                               t.TagTypeID.ToString(), ValueText(t.Value));
                        _grid.Rows[r].Tag = t;
                    }
                    return;
                }
                for (int i = 0; i < tags.Count; i++)
                {
                    DataGridViewCell cell = _grid.Rows[i].Cells[ColValue];
                    if (_grid.IsCurrentCellInEditMode && cell == _grid.CurrentCell)
                        continue;
                    string text = ValueText(tags[i].Value);
                    if ((cell.Value as string) != text)
                        cell.Value = text;
                }
            }
            finally
            {
                _updating = false;
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_updating || e.RowIndex < 0 || e.ColumnIndex != ColValue)
                return;
            TagFormat t = _grid.Rows[e.RowIndex].Tag as TagFormat;
            if (t == null)
                return;
            string text = Convert.ToString(_grid.Rows[e.RowIndex].Cells[ColValue].Value) ?? "";
            try
            {
                PlcLinkForm.WritePLC(t.TagTypeCodeID, t.OpName, text);
                _lblStatus.ForeColor = Color.Black;
                _lblStatus.Text = "已写入 " + t.TagID + "[" + t.ItemName + "] = " + text;
            }
            catch (Exception ex)
            {
                _lblStatus.ForeColor = Color.Red;
                _lblStatus.Text = "写入失败 " + t.TagID + "：" + ex.Message;
            }
            // 下一次刷新显示PLC里的实际值（写入失败时恢复原值）
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Stop();
            _timer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
