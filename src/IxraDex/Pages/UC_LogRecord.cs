/*
 * Queries a run-log table by date range, log type and keyword, shows the rows in a read-only grid
 * tinted by type, and writes the same result set to an Excel file. The constructor builds the grid
 * columns, fills the filter controls and hooks the binding event. Query, Enter in the keyword box,
 * Refresh and the first time the control becomes visible all go through btn_Query_Click. That
 * method takes its SQL from BuildQuerySql and binds the returned table. Export calls BuildQuerySql
 * again, so it reads the filter controls as they stand at export time, not the rows in the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataLinkMesWork;
using NPOITest;

namespace IxraDex.Pages
{
    /// <summary>
    /// 生产运行记录页面
    /// 项目运行日志查询，支持按时间、类型、关键字过滤
    /// </summary>
    public class UC_LogRecord : System.Windows.Forms.UserControl
    {
        #region 控件声明

        private Panel pnl_Toolbar;
        private DateTimePicker dtp_Start;
        private Label lbl_To;
        private DateTimePicker dtp_End;
        private ComboBox cmb_Type;
        private TextBox txt_Keyword;
        private Button btn_Query;
        private Button btn_Refresh;
        private System.Windows.Forms.Button btn_Export;
        private DataGridView dgv_Data;
        private Panel pnl_Footer;
        private Label lbl_RecordCount;

        #endregion

        #region 常量

        /// <summary>
        /// Placeholder shown in the empty keyword box; BuildQuerySql reads text equal to it as no
        /// keyword, so it is never searched for.
        /// </summary>
        private const string KEYWORD_HINT = "关键字搜索...";

        #endregion

        public UC_LogRecord()
        {
            // 自动生成的组件初始化代码
            this.InitializeComponent();

            // 初始化列定义
            InitColumns();

            // 初始化过滤条件数据
            InitFilterData();

            // 绑定数据绑定完成事件（设置行样式）
            dgv_Data.DataBindingComplete += dgv_Data_DataBindingComplete;
        }

        /// <summary>
        /// 初始化DataGridView列定义
        /// AID列设置Visible=false
        /// </summary>
        private void InitColumns()
        {
            // Keeps the grid to the columns defined here instead of generating them from the bound
            // table's schema; each DataPropertyName below must equal an alias in BuildQuerySql's
            // SELECT, or that column stays empty.
            dgv_Data.AutoGenerateColumns = false;
            dgv_Data.Columns.Clear();

            // AID is fetched because BuildQuerySql adds it by default, and is kept with each row
            // but not shown.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "AID",
                HeaderText = "AID",
                DataPropertyName = "AID",
                Visible = false
            });

            // With the grid in Fill mode, visible columns share the width by FillWeight; the
            // visible weights total 900, so 请求内容 at 200 gets about 22% of the width and FROM at 50
            // about 6%.
            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "工位号",
                HeaderText = "工位号",
                DataPropertyName = "工位号",
                FillWeight = 70
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "类型",
                HeaderText = "类型",
                DataPropertyName = "类型",
                FillWeight = 70
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "请求时间",
                HeaderText = "请求时间",
                DataPropertyName = "请求时间",
                FillWeight = 100
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "请求内容",
                HeaderText = "请求内容",
                DataPropertyName = "请求内容",
                FillWeight = 200
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "响应时间",
                HeaderText = "响应时间",
                DataPropertyName = "响应时间",
                FillWeight = 100
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "响应内容",
                HeaderText = "响应内容",
                DataPropertyName = "响应内容",
                FillWeight = 200
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "CMD",
                HeaderText = "CMD",
                DataPropertyName = "CMD",
                FillWeight = 60
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "FROM",
                HeaderText = "FROM",
                DataPropertyName = "FROM",
                FillWeight = 50
            });

            dgv_Data.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "TO",
                HeaderText = "TO",
                DataPropertyName = "TO",
                FillWeight = 50
            });
        }

        /// <summary>
        /// 初始化过滤条件数据
        /// 类型下拉框数据源与枚举保持一致
        /// </summary>
        private void InitFilterData()
        {
            // 类型下拉
            cmb_Type.Items.Add("全部");
            // Enum.GetNames returns the names in ascending value order, ZK_Alarm first and
            // Undefined last, after 全部 at index 0; the selected text is compared as-is with
            // [日志类型], so that column is matched by these names.
            foreach (string name in Enum.GetNames(typeof(global::Log_Type)))
                cmb_Type.Items.Add(name);
            // Index 0 is 全部, which BuildQuerySql turns into no type condition.
            cmb_Type.SelectedIndex = 0;

            // 时间范围默认
            dtp_End.Value = DateTime.Now.AddDays(1);
            // Default window runs from the start of the day three days ago to the end of
            // tomorrow. Both days are cut in BuildQuerySql.
            dtp_Start.Value = DateTime.Now.AddDays(-3);

            // 关键字提示
            txt_Keyword.GotFocus += (s, e) =>
            {
                // Only the placeholder is cleared, so text the user typed survives focus changes;
                // the dark colour marks real input.
                if (txt_Keyword.Text == KEYWORD_HINT)
                {
                    txt_Keyword.Text = "";
                    txt_Keyword.ForeColor = Color.FromArgb(31, 41, 55);
                }
            };
            txt_Keyword.LostFocus += (s, e) =>
            {
                // A blank box gets the placeholder back in the grey set by the designer, which
                // BuildQuerySql then reads as no keyword.
                if (string.IsNullOrWhiteSpace(txt_Keyword.Text))
                {
                    txt_Keyword.Text = KEYWORD_HINT;
                    txt_Keyword.ForeColor = Color.FromArgb(156, 163, 175);
                }
            };
            txt_Keyword.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Runs the query directly; SuppressKeyPress stops the Enter key press from
                    // being passed on to the text box.
                    btn_Query_Click(s, e);
                    e.SuppressKeyPress = true;
                }
            };
        }

        #region 按钮事件

        /// <summary>
        /// 查询按钮点击事件
        /// 构建SQL并查询
        /// </summary>
        private void btn_Query_Click(object sender, EventArgs e)
        {
            try
            {
                // Building and running the query both sit inside the try, so an exception ends in
                // the same error dialog as a failed query.
                string sql = BuildQuerySql();
                DataTable dt = null;
                string txt = "";
                // When dt is null, the error text is shown and the previous rows and record count
                // stay on screen.
                SQLCommon.ExecuteDataTable(sql, MesWorkForm.ConnectionString, out dt, out txt);

                if (dt != null)
                {
                    // Setting the data source raises DataBindingComplete, which recolours the
                    // rows; the count comes from the table.
                    dgv_Data.DataSource = dt;
                    lbl_RecordCount.Text = string.Format("共 {0} 条记录", dt.Rows.Count);
                }
                else
                {
                    MessageBox.Show("查询失败：" + txt, "错误",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("查询失败：" + ex.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// DataGridView绑定完成后设置类型行样式
        /// </summary>
        private void dgv_Data_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // 类型行样式（用「类型」列名，不用硬编码列索引）
            for (int i = 0; i < dgv_Data.Rows.Count; i++)
            {
                // Looks the cell up by the column Name set in InitColumns; a null value becomes ""
                // and falls to the default case.
                string type = dgv_Data.Rows[i].Cells["类型"]?.Value?.ToString() ?? "";
                Color bg;
                switch (type)
                {
                    // Only these exact type names get a tint; ZK_Alarm and ZK_Delete share one
                    // colour.
                    case "ZK_Alarm":
                    case "ZK_Delete":
                        bg = Color.FromArgb(254, 226, 226);
                        break;
                    case "ZK_Login":
                        bg = Color.FromArgb(220, 252, 231);
                        break;
                    case "ZK_Tip":
                        bg = Color.FromArgb(254, 249, 195);
                        break;
                    // A row's own BackColor takes precedence over the grid's alternating style, so
                    // striping for untinted rows is redone here with the same colour: row 0 white,
                    // row 1 light grey, row 2 white.
                    default:
                        bg = i % 2 == 0 ? Color.White : Color.FromArgb(248, 250, 252);
                        break;
                }
                dgv_Data.Rows[i].DefaultCellStyle.BackColor = bg;
            }
            // Binding leaves the first row selected; clearing it keeps that row's tint from being
            // covered by the selection colour.
            dgv_Data.ClearSelection();
        }

        /// <summary>
        /// 导出Excel按钮点击事件
        /// 使用DataTableToExcel导出当前查询条件下的所有数据
        /// </summary>
        private void btn_Export_Click(object sender, EventArgs e)
        {
            // Only checks that the grid has rows; the export runs a fresh query from the current
            // filters, which may differ from what the grid shows.
            if (dgv_Data.Rows.Count == 0)
            {
                MessageBox.Show("没有数据可导出，请先查询", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel 文件|*.xlsx";
                // The default name carries the current time as yyyyMMdd_HHmmss, so two exports get
                // different names unless made in the same second.
                dialog.FileName = $"运行日志_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string sql = BuildQuerySql();
                        DataTable dt;
                        string txt;
                        SQLCommon.ExecuteDataTable(sql, MesWorkForm.ConnectionString, out dt, out txt);

                        // A null table and an empty result both end in the same warning.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // Writes dt to a sheet named 运行日志 at the chosen path; a false return
                            // is reported as the file probably being in use.
                            bool success = ExeclHelper.DataTableToExcel(dt, "运行日志", dialog.FileName);
                            if (success)
                            {
                                MessageBox.Show($"导出成功！共 {dt.Rows.Count} 条记录", "提示",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // /select opens the folder with the new file highlighted; the path
                                // is quoted so spaces in it stay one argument.
                                System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + dialog.FileName + "\"");
                            }
                            else
                            {
                                MessageBox.Show("导出失败，请检查文件是否被占用", "错误",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show("查询数据失败，请重试", "提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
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

        /// <summary>
        /// 构建查询SQL（导出和查询共用，保证条件一致）
        /// </summary>
        private string BuildQuerySql(bool includeAID = true)
        {
            // Only the date part of these values is used below; the format strings drop the time
            // of day.
            DateTime startTime = dtp_Start.Value;
            DateTime endTime = dtp_End.Value;
            // The placeholder counts as empty before trimming; surrounding spaces are then
            // removed, so "  abc " searches for abc.
            string keyword = txt_Keyword.Text == KEYWORD_HINT ? "" : txt_Keyword.Text.Trim();
            string type = cmb_Type.Text == "全部" ? "" : cmb_Type.Text;
            // Doubling single quotes keeps a value inside its SQL string literal: a'b is written
            // as 'a''b'.
            keyword = keyword.Replace("'", "''");
            type = type.Replace("'", "''");

            // The start is the picked date from midnight; the picker shows no time of day. The end
            // uses only the date plus 23:59:59, with a strict <. Example: end picker on the 6th
            // gives < '…-06 23:59:59'. Both are written the same under every culture.
            string whereClause = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                " AND [请求时间] >= '{0:yyyy-MM-dd}' AND [请求时间] < '{1:yyyy-MM-dd 23:59:59}'",
                startTime, endTime);

            // The keyword is matched as a substring against request text, response text and
            // station number; a match in any one keeps the row.
            if (!string.IsNullOrEmpty(keyword))
            {
                whereClause += " AND ([请求内容] LIKE '%" + keyword + "%' OR [响应内容] LIKE '%" + keyword + "%' OR [工位号] LIKE '%" + keyword + "%')";
            }
            if (!string.IsNullOrEmpty(type))
            {
                // An exact match on the type name; choosing 全部 leaves type empty, so no condition
                // is added.
                whereClause += " AND [日志类型] = '" + type + "'";
            }

            // WHERE 1=1 lets every condition above start with AND. The quoted aliases are the
            // DataPropertyName values in InitColumns and the column headers of the export file.
            // Rows come newest request first, and includeAID appends AID last.
            string sql = " SELECT [工位号] '工位号',[日志类型] '类型',[请求时间] '请求时间',[请求内容] '请求内容',[响应时间] '响应时间',[响应内容] '响应内容',[请求CMD] 'CMD',[请求FROM] 'FROM',[请求TO] 'TO'" +
                         (includeAID ? ",[AID] 'AID'" : "") +
                         " FROM [记录_日志_项目运行日志] WHERE 1=1 " + whereClause +
                         " ORDER BY [请求时间] DESC";
            return sql;
        }

        /// <summary>
        /// 刷新按钮点击事件
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            // Restores the same defaults as InitFilterData, including the placeholder and its grey
            // colour, then queries.
            cmb_Type.SelectedIndex = 0;
            txt_Keyword.Text = KEYWORD_HINT;
            txt_Keyword.ForeColor = Color.FromArgb(156, 163, 175);
            dtp_Start.Value = DateTime.Now.AddDays(-3);
            dtp_End.Value = DateTime.Now.AddDays(1);
            btn_Query_Click(sender, e);
        }

        #endregion

        #region 窗体生命周期

        /// <summary>
        /// 页面显示时自动查询
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // DataSource stays null until a query succeeds, so only the first showing queries
            // automatically; after a failed first query the next showing tries again.
            if (this.Visible && dgv_Data.DataSource == null)
                btn_Query_Click(this, EventArgs.Empty);
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control components; child controls are
            // disposed through the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改这个方法的内容。
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnl_Toolbar = new System.Windows.Forms.Panel();
            this.btn_Export = new System.Windows.Forms.Button();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.btn_Query = new System.Windows.Forms.Button();
            this.txt_Keyword = new System.Windows.Forms.TextBox();
            this.cmb_Type = new System.Windows.Forms.ComboBox();
            this.dtp_End = new System.Windows.Forms.DateTimePicker();
            this.lbl_To = new System.Windows.Forms.Label();
            this.dtp_Start = new System.Windows.Forms.DateTimePicker();
            this.dgv_Data = new System.Windows.Forms.DataGridView();
            this.pnl_Footer = new System.Windows.Forms.Panel();
            this.lbl_RecordCount = new System.Windows.Forms.Label();
            this.pnl_Toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).BeginInit();
            this.pnl_Footer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Toolbar
            // 
            this.pnl_Toolbar.BackColor = System.Drawing.Color.White;
            this.pnl_Toolbar.Controls.Add(this.btn_Export);
            this.pnl_Toolbar.Controls.Add(this.btn_Refresh);
            this.pnl_Toolbar.Controls.Add(this.btn_Query);
            this.pnl_Toolbar.Controls.Add(this.txt_Keyword);
            this.pnl_Toolbar.Controls.Add(this.cmb_Type);
            this.pnl_Toolbar.Controls.Add(this.dtp_End);
            this.pnl_Toolbar.Controls.Add(this.lbl_To);
            this.pnl_Toolbar.Controls.Add(this.dtp_Start);
            this.pnl_Toolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Toolbar.Location = new System.Drawing.Point(0, 0);
            this.pnl_Toolbar.Margin = new System.Windows.Forms.Padding(4);
            this.pnl_Toolbar.Name = "pnl_Toolbar";
            this.pnl_Toolbar.Padding = new System.Windows.Forms.Padding(18, 12, 18, 12);
            this.pnl_Toolbar.Size = new System.Drawing.Size(2730, 75);
            this.pnl_Toolbar.TabIndex = 2;
            // 
            // btn_Export
            // 
            this.btn_Export.BackColor = System.Drawing.Color.FromArgb(5, 150, 105);
            this.btn_Export.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Export.FlatAppearance.BorderSize = 0;
            this.btn_Export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Export.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.btn_Export.ForeColor = System.Drawing.Color.White;
            this.btn_Export.Location = new System.Drawing.Point(1305, 12);
            this.btn_Export.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(180, 48);
            this.btn_Export.TabIndex = 0;
            this.btn_Export.Text = "📥 导出Excel";
            this.btn_Export.UseVisualStyleBackColor = false;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.BackColor = System.Drawing.Color.FromArgb(229, 231, 235);
            this.btn_Refresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Refresh.FlatAppearance.BorderSize = 0;
            this.btn_Refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Refresh.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.btn_Refresh.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.btn_Refresh.Location = new System.Drawing.Point(1170, 12);
            this.btn_Refresh.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(120, 48);
            this.btn_Refresh.TabIndex = 1;
            this.btn_Refresh.Text = "↻ 刷新";
            this.btn_Refresh.UseVisualStyleBackColor = false;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // btn_Query
            // 
            this.btn_Query.BackColor = System.Drawing.Color.FromArgb(74, 144, 217);
            this.btn_Query.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Query.FlatAppearance.BorderSize = 0;
            this.btn_Query.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Query.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.btn_Query.ForeColor = System.Drawing.Color.White;
            this.btn_Query.Location = new System.Drawing.Point(1035, 12);
            this.btn_Query.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Query.Name = "btn_Query";
            this.btn_Query.Size = new System.Drawing.Size(120, 48);
            this.btn_Query.TabIndex = 2;
            this.btn_Query.Text = "🔍 查询";
            this.btn_Query.UseVisualStyleBackColor = false;
            this.btn_Query.Click += new System.EventHandler(this.btn_Query_Click);
            // 
            // txt_Keyword
            // 
            this.txt_Keyword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Keyword.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.txt_Keyword.ForeColor = System.Drawing.Color.FromArgb(156, 163, 175);
            this.txt_Keyword.Location = new System.Drawing.Point(712, 15);
            this.txt_Keyword.Margin = new System.Windows.Forms.Padding(4);
            this.txt_Keyword.Name = "txt_Keyword";
            this.txt_Keyword.Size = new System.Drawing.Size(299, 34);
            this.txt_Keyword.TabIndex = 3;
            this.txt_Keyword.Text = "关键字搜索...";
            // 
            // cmb_Type
            // 
            this.cmb_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Type.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.cmb_Type.Location = new System.Drawing.Point(480, 15);
            this.cmb_Type.Margin = new System.Windows.Forms.Padding(4);
            this.cmb_Type.Name = "cmb_Type";
            this.cmb_Type.Size = new System.Drawing.Size(208, 35);
            this.cmb_Type.TabIndex = 4;
            // 
            // dtp_End
            // 
            this.dtp_End.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.dtp_End.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_End.Location = new System.Drawing.Point(262, 15);
            this.dtp_End.Margin = new System.Windows.Forms.Padding(4);
            this.dtp_End.Name = "dtp_End";
            this.dtp_End.Size = new System.Drawing.Size(193, 34);
            this.dtp_End.TabIndex = 5;
            // 
            // lbl_To
            // 
            this.lbl_To.AutoSize = true;
            this.lbl_To.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lbl_To.ForeColor = System.Drawing.Color.FromArgb(107, 114, 128);
            this.lbl_To.Location = new System.Drawing.Point(222, 21);
            this.lbl_To.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_To.Name = "lbl_To";
            this.lbl_To.Size = new System.Drawing.Size(32, 27);
            this.lbl_To.TabIndex = 6;
            this.lbl_To.Text = "→";
            // 
            // dtp_Start
            // 
            this.dtp_Start.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.dtp_Start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Start.Location = new System.Drawing.Point(18, 15);
            this.dtp_Start.Margin = new System.Windows.Forms.Padding(4);
            this.dtp_Start.Name = "dtp_Start";
            this.dtp_Start.Size = new System.Drawing.Size(193, 34);
            this.dtp_Start.TabIndex = 7;
            // 
            // dgv_Data
            // 
            this.dgv_Data.AllowUserToAddRows = false;
            this.dgv_Data.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(248, 250, 252);
            this.dgv_Data.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_Data.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Data.BackgroundColor = System.Drawing.Color.White;
            this.dgv_Data.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_Data.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(232, 237, 242);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(232, 237, 242);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_Data.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_Data.ColumnHeadersHeight = 36;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(219, 234, 254);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(30, 58, 95);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Data.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Data.EnableHeadersVisualStyles = false;
            this.dgv_Data.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.dgv_Data.GridColor = System.Drawing.Color.FromArgb(232, 237, 242);
            this.dgv_Data.Location = new System.Drawing.Point(0, 75);
            this.dgv_Data.Margin = new System.Windows.Forms.Padding(4);
            this.dgv_Data.Name = "dgv_Data";
            this.dgv_Data.ReadOnly = true;
            this.dgv_Data.RowHeadersVisible = false;
            this.dgv_Data.RowHeadersWidth = 62;
            this.dgv_Data.RowTemplate.Height = 32;
            this.dgv_Data.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Data.Size = new System.Drawing.Size(2730, 1371);
            this.dgv_Data.TabIndex = 0;
            // 
            // pnl_Footer
            // 
            this.pnl_Footer.BackColor = System.Drawing.Color.White;
            this.pnl_Footer.Controls.Add(this.lbl_RecordCount);
            this.pnl_Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Footer.Location = new System.Drawing.Point(0, 1446);
            this.pnl_Footer.Margin = new System.Windows.Forms.Padding(4);
            this.pnl_Footer.Name = "pnl_Footer";
            this.pnl_Footer.Size = new System.Drawing.Size(2730, 54);
            this.pnl_Footer.TabIndex = 1;
            // 
            // lbl_RecordCount
            // 
            this.lbl_RecordCount.AutoSize = true;
            this.lbl_RecordCount.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lbl_RecordCount.ForeColor = System.Drawing.Color.FromArgb(107, 114, 128);
            this.lbl_RecordCount.Location = new System.Drawing.Point(18, 9);
            this.lbl_RecordCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_RecordCount.Name = "lbl_RecordCount";
            this.lbl_RecordCount.Size = new System.Drawing.Size(116, 27);
            this.lbl_RecordCount.TabIndex = 0;
            this.lbl_RecordCount.Text = "共 0 条记录";
            // 
            // UC_LogRecord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(245, 247, 250);
            this.Controls.Add(this.dgv_Data);
            this.Controls.Add(this.pnl_Footer);
            this.Controls.Add(this.pnl_Toolbar);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UC_LogRecord";
            this.Size = new System.Drawing.Size(2730, 1500);
            this.pnl_Toolbar.ResumeLayout(false);
            this.pnl_Toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).EndInit();
            this.pnl_Footer.ResumeLayout(false);
            this.pnl_Footer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
