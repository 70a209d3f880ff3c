/*
 * Provides a paging bar docked to the bottom of a form, with a record-count label on the left and
 * the page-size box, previous/next buttons and page label on the right. The two buttons and the
 * page-size box change the page state first and then raise PageChanged, and the handler reads
 * CurrentPage and PageSize to run the next query. After that query runs, UpdateState reads the
 * stored procedure's OUTPUT values and refreshes the labels and button states. CreateOutputParams
 * builds the parameter pair that UpdateState expects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    /// <summary>
    /// 分页控件 — 绑定存储过程 OUTPUT 分页参数
    /// </summary>
    public class PagerBar : Panel
    {
        /// <summary>
        /// One-based page index; UpdateState displays it but never clamps it against _totalPage.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Kept at least 1 by UpdateState, so the bar shows page 1 of 1 before any query or on an
        /// empty result.
        /// </summary>
        private int _totalPage = 1;
        private int _totalCount = 0;
        /// <summary>
        /// Matches the "100" preselected in the page-size box.
        /// </summary>
        private int _pageSize = 100;

        private Label lbl_RecordCount;
        private ComboBox cmb_PageSize;
        private Button btn_Prev;
        private Label lbl_PageInfo;
        private Button btn_Next;

        /// <summary>翻页时触发</summary>
        public event EventHandler PageChanged;

        /// <summary>当前页码</summary>
        public int CurrentPage { get { return _currentPage; } }

        /// <summary>每页显示条数</summary>
        public int PageSize { get { return _pageSize; } }

        /// <summary>总条数</summary>
        public int TotalCount { get { return _totalCount; } }

        public PagerBar()
        {
            BackColor = Color.White;
            Dock = DockStyle.Bottom;
            Height = 40;

            TableLayoutPanel tlp = new TableLayoutPanel()
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = 1
            };
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            Controls.Add(tlp);

            // 左侧：记录总数
            lbl_RecordCount = new Label()
            {
                AutoSize = true,
                Font = new Font("微软雅黑", 10),
                ForeColor = Color.FromArgb(55, 65, 81),
                Anchor = AnchorStyles.Left,
                Margin = new Padding(16, 0, 0, 0),
                Text = "共 0 条记录"
            };
            tlp.Controls.Add(lbl_RecordCount, 0, 0);

            // 右侧：页码按钮区
            FlowLayoutPanel flp = new FlowLayoutPanel()
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.RightToLeft,
                WrapContents = false
            };
            tlp.Controls.Add(flp, 1, 0);

            // 下一页
            btn_Next = CreatePageButton("下一页 ▶");
            // Before the first UpdateState, _totalPage is 1, so this does nothing; the page moves
            // before the event fires, so the handler reads the new page.
            btn_Next.Click += (s, e) =>
            {
                if (_currentPage < _totalPage)
                {
                    _currentPage++;
                    PageChanged?.Invoke(this, EventArgs.Empty);
                }
            };
            // With right-to-left flow, the first control added sits rightmost, so the row reads:
            // 每页, size box, previous, page label, next.
            flp.Controls.Add(btn_Next);

            // 页码标签
            lbl_PageInfo = new Label()
            {
                AutoSize = true,
                Font = new Font("微软雅黑", 10),
                ForeColor = Color.FromArgb(55, 65, 81),
                Margin = new Padding(4, 10, 4, 0),
                Text = "第 1 页 / 共 1 页"
            };
            flp.Controls.Add(lbl_PageInfo);

            // 上一页
            btn_Prev = CreatePageButton("◀ 上一页");
            // Mirrors the next-page guard: page 1 is the lower bound and nothing is raised there.
            btn_Prev.Click += (s, e) =>
            {
                if (_currentPage > 1)
                {
                    _currentPage--;
                    PageChanged?.Invoke(this, EventArgs.Empty);
                }
            };
            flp.Controls.Add(btn_Prev);

            // 每页条数选择
            cmb_PageSize = new ComboBox()
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Font = new Font("微软雅黑", 9),
                Size = new Size(70, 26),
                Margin = new Padding(4, 7, 8, 0)
            };
            cmb_PageSize.Items.AddRange(new object[] { "50", "100", "200", "500", "1000" });
            // Set before the handler is attached, so construction raises no PageChanged.
            cmb_PageSize.SelectedItem = "100";
            cmb_PageSize.SelectedIndexChanged += (s, e) =>
            {
                // Every item is numeric, so Parse succeeds; the page returns to 1 because the old
                // page can be out of range, e.g. page 5 at 100 rows with 450 records becomes 1
                // page at 500.
                _pageSize = int.Parse(cmb_PageSize.Text);
                _currentPage = 1;
                PageChanged?.Invoke(this, EventArgs.Empty);
            };
            flp.Controls.Add(cmb_PageSize);

            Label lbl_Size = new Label()
            {
                AutoSize = true,
                Font = new Font("微软雅黑", 9),
                ForeColor = Color.FromArgb(100, 116, 139),
                Margin = new Padding(4, 11, 0, 0),
                Text = "每页"
            };
            flp.Controls.Add(lbl_Size);
        }

        /// <summary>
        /// 重置到第1页，用于查询/搜索时调用
        /// </summary>
        public void ResetPage()
        {
            // Raises no event and leaves the labels as they are; the caller's next query and
            // UpdateState refresh them.
            _currentPage = 1;
        }

        /// <summary>
        /// 从 SP 的 OUTPUT 参数更新分页状态
        /// </summary>
        public void UpdateState(SqlParameter pageCountParam, SqlParameter itemCountParam)
        {
            // Output values are filled only after the command runs, so call this after execution;
            // a DBNull falls back to 1 page and 0 records.
            _totalPage = pageCountParam.Value != DBNull.Value
                ? Convert.ToInt32(pageCountParam.Value) : 1;
            _totalCount = itemCountParam.Value != DBNull.Value
                ? Convert.ToInt32(itemCountParam.Value) : 0;

            // A stored procedure returning 0 pages for no rows is shown as page 1 of 1.
            if (_totalPage < 1) _totalPage = 1;

            lbl_RecordCount.Text = string.Format("共 {0} 条记录", _totalCount);
            lbl_PageInfo.Text = string.Format("第 {0} 页 / 共 {1} 页", _currentPage, _totalPage);
            // Example: page 3 of 3 enables previous and disables next.
            btn_Prev.Enabled = _currentPage > 1;
            btn_Next.Enabled = _currentPage < _totalPage;
        }

        /// <summary>
        /// 直接更新记录总数显示
        /// </summary>
        public void UpdateCount(int count)
        {
            // Changes only the label text; _totalCount, the page label and the buttons stay
            // unchanged.
            lbl_RecordCount.Text = string.Format("共 {0} 条记录", count);
        }

        /// <summary>
        /// 创建标准 OUTPUT 分页参数对
        /// </summary>
        public static (SqlParameter pageCountParam, SqlParameter itemCountParam) CreateOutputParams()
        {
            // The names must match the stored procedure's OUTPUT parameters; each call returns a
            // new pair to add to one command.
            return (
                new SqlParameter("@PageCount", SqlDbType.Int) { Direction = ParameterDirection.Output },
                new SqlParameter("@ItemCount", SqlDbType.Int) { Direction = ParameterDirection.Output }
            );
        }

        private Button CreatePageButton(string text)
        {
            Button btn = new Button()
            {
                BackColor = Color.FromArgb(74, 144, 217),
                Cursor = Cursors.Hand,
                FlatStyle = FlatStyle.Flat,
                Font = new Font("微软雅黑", 9, FontStyle.Bold),
                ForeColor = Color.White,
                Margin = new Padding(4, 6, 4, 0),
                Size = new Size(72, 28),
                Text = text,
                UseVisualStyleBackColor = false
            };
            // Removes the flat-style border so only the blue fill shows.
            btn.FlatAppearance.BorderSize = 0;
            return btn;
        }
    }
}
