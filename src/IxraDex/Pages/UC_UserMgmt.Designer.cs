using System.Drawing;
using System.Windows.Forms;

namespace IxraDex.Pages
{
    partial class UC_UserMgmt
    {
        private System.ComponentModel.IContainer components = null;

        private Panel pnl_Toolbar;
        private TextBox txt_Search;
        private Button btn_Search;
        private Button btn_Add;
        private Button btn_Edit;
        private Button btn_Delete;
        private Button btn_Refresh;
        private Button btn_Export;
        private DataGridView dgv_Data;
        private Panel pnl_StatusBar;
        private Label lbl_RecordCount;

        private void InitializeComponent()
        {
            this.pnl_Toolbar = new Panel();
            this.txt_Search = new TextBox();
            this.btn_Search = new Button();
            this.btn_Add = new Button();
            this.btn_Edit = new Button();
            this.btn_Delete = new Button();
            this.btn_Refresh = new Button();
            this.btn_Export = new Button();
            this.dgv_Data = new DataGridView();
            this.pnl_StatusBar = new Panel();
            this.lbl_RecordCount = new Label();
            this.pnl_Toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).BeginInit();
            this.pnl_StatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Toolbar
            // 
            this.pnl_Toolbar.BackColor = Color.White;
            this.pnl_Toolbar.Controls.Add(this.btn_Export);
            this.pnl_Toolbar.Controls.Add(this.btn_Refresh);
            this.pnl_Toolbar.Controls.Add(this.btn_Delete);
            this.pnl_Toolbar.Controls.Add(this.btn_Edit);
            this.pnl_Toolbar.Controls.Add(this.btn_Add);
            this.pnl_Toolbar.Controls.Add(this.btn_Search);
            this.pnl_Toolbar.Controls.Add(this.txt_Search);
            this.pnl_Toolbar.Dock = DockStyle.Top;
            this.pnl_Toolbar.Location = new Point(0, 0);
            this.pnl_Toolbar.Name = "pnl_Toolbar";
            this.pnl_Toolbar.Padding = new Padding(16, 12, 16, 12);
            this.pnl_Toolbar.Size = new Size(1820, 56);
            this.pnl_Toolbar.TabIndex = 0;
            // 
            // txt_Search
            // 
            this.txt_Search.BorderStyle = BorderStyle.FixedSingle;
            this.txt_Search.Font = new Font("微软雅黑", 11F);
            this.txt_Search.ForeColor = Color.FromArgb(156, 163, 175);
            this.txt_Search.Location = new Point(16, 13);
            this.txt_Search.Name = "txt_Search";
            this.txt_Search.Size = new Size(280, 27);
            this.txt_Search.TabIndex = 0;
            this.txt_Search.Text = SEARCH_HINT;
            this.txt_Search.GotFocus += new System.EventHandler(this.txt_Search_GotFocus);
            this.txt_Search.LostFocus += new System.EventHandler(this.txt_Search_LostFocus);
            this.txt_Search.KeyDown += new KeyEventHandler(this.txt_Search_KeyDown);
            // 
            // btn_Search
            // 
            this.btn_Search.BackColor = Color.FromArgb(74, 144, 217);
            this.btn_Search.Cursor = Cursors.Hand;
            this.btn_Search.FlatAppearance.BorderSize = 0;
            this.btn_Search.FlatStyle = FlatStyle.Flat;
            this.btn_Search.Font = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btn_Search.ForeColor = Color.White;
            this.btn_Search.Location = new Point(306, 12);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new Size(80, 30);
            this.btn_Search.TabIndex = 1;
            this.btn_Search.Text = "🔍 搜索";
            this.btn_Search.UseVisualStyleBackColor = false;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // btn_Add
            // 
            this.btn_Add.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Add.BackColor = Color.FromArgb(74, 144, 217);
            this.btn_Add.Cursor = Cursors.Hand;
            this.btn_Add.FlatAppearance.BorderSize = 0;
            this.btn_Add.FlatStyle = FlatStyle.Flat;
            this.btn_Add.Font = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btn_Add.ForeColor = Color.White;
            this.btn_Add.Location = new Point(1334, 12);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new Size(88, 30);
            this.btn_Add.TabIndex = 2;
            this.btn_Add.Text = "＋ 新增";
            this.btn_Add.UseVisualStyleBackColor = false;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_Edit
            // 
            this.btn_Edit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Edit.BackColor = Color.FromArgb(245, 158, 11);
            this.btn_Edit.Cursor = Cursors.Hand;
            this.btn_Edit.FlatAppearance.BorderSize = 0;
            this.btn_Edit.FlatStyle = FlatStyle.Flat;
            this.btn_Edit.Font = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btn_Edit.ForeColor = Color.White;
            this.btn_Edit.Location = new Point(1430, 12);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new Size(88, 30);
            this.btn_Edit.TabIndex = 3;
            this.btn_Edit.Text = "✏ 修改";
            this.btn_Edit.UseVisualStyleBackColor = false;
            this.btn_Edit.Click += new System.EventHandler(this.btn_Edit_Click);
            // 
            // btn_Delete
            // 
            this.btn_Delete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Delete.BackColor = Color.FromArgb(239, 68, 68);
            this.btn_Delete.Cursor = Cursors.Hand;
            this.btn_Delete.FlatAppearance.BorderSize = 0;
            this.btn_Delete.FlatStyle = FlatStyle.Flat;
            this.btn_Delete.Font = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btn_Delete.ForeColor = Color.White;
            this.btn_Delete.Location = new Point(1526, 12);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new Size(88, 30);
            this.btn_Delete.TabIndex = 4;
            this.btn_Delete.Text = "✕ 删除";
            this.btn_Delete.UseVisualStyleBackColor = false;
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Refresh.BackColor = Color.FromArgb(107, 114, 128);
            this.btn_Refresh.Cursor = Cursors.Hand;
            this.btn_Refresh.FlatAppearance.BorderSize = 0;
            this.btn_Refresh.FlatStyle = FlatStyle.Flat;
            this.btn_Refresh.Font = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btn_Refresh.ForeColor = Color.White;
            this.btn_Refresh.Location = new Point(1718, 12);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new Size(88, 30);
            this.btn_Refresh.TabIndex = 5;
            this.btn_Refresh.Text = "↻ 刷新";
            this.btn_Refresh.UseVisualStyleBackColor = false;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // btn_Export
            // 
            this.btn_Export.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Export.BackColor = Color.FromArgb(5, 150, 105);
            this.btn_Export.Cursor = Cursors.Hand;
            this.btn_Export.FlatAppearance.BorderSize = 0;
            this.btn_Export.FlatStyle = FlatStyle.Flat;
            this.btn_Export.Font = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btn_Export.ForeColor = Color.White;
            this.btn_Export.Location = new Point(1622, 12);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new Size(88, 30);
            this.btn_Export.TabIndex = 6;
            this.btn_Export.Text = "📥 导出";
            this.btn_Export.UseVisualStyleBackColor = false;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // dgv_Data
            // 
            this.dgv_Data.AllowUserToAddRows = false;
            this.dgv_Data.AllowUserToDeleteRows = false;
            this.dgv_Data.AllowUserToResizeRows = false;
            this.dgv_Data.BackgroundColor = Color.White;
            this.dgv_Data.BorderStyle = BorderStyle.None;
            this.dgv_Data.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_Data.ColumnHeadersHeight = 42;
            this.dgv_Data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_Data.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(232, 237, 242);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(30, 58, 95);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.Font = new Font("微软雅黑", 11F, FontStyle.Bold);
            this.dgv_Data.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dgv_Data.DefaultCellStyle.ForeColor = Color.FromArgb(31, 41, 55);
            this.dgv_Data.DefaultCellStyle.Font = new Font("微软雅黑", 11F);
            this.dgv_Data.DefaultCellStyle.SelectionBackColor = Color.FromArgb(219, 234, 254);
            this.dgv_Data.DefaultCellStyle.SelectionForeColor = Color.FromArgb(30, 58, 95);
            this.dgv_Data.DefaultCellStyle.Padding = new Padding(8, 0, 8, 0);
            this.dgv_Data.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(248, 250, 252);
            this.dgv_Data.Dock = DockStyle.Fill;
            this.dgv_Data.EnableHeadersVisualStyles = false;
            this.dgv_Data.GridColor = Color.FromArgb(229, 231, 235);
            this.dgv_Data.MultiSelect = false;
            this.dgv_Data.Name = "dgv_Data";
            this.dgv_Data.ReadOnly = true;
            this.dgv_Data.RowHeadersVisible = false;
            this.dgv_Data.RowTemplate.Height = 38;
            this.dgv_Data.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Data.TabIndex = 1;
            this.dgv_Data.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_Data_CellDoubleClick);
            // 
            // pnl_StatusBar
            // 
            this.pnl_StatusBar.BackColor = Color.White;
            this.pnl_StatusBar.Controls.Add(this.lbl_RecordCount);
            this.pnl_StatusBar.Dock = DockStyle.Bottom;
            this.pnl_StatusBar.Location = new Point(0, 964);
            this.pnl_StatusBar.Name = "pnl_StatusBar";
            this.pnl_StatusBar.Padding = new Padding(16, 6, 16, 6);
            this.pnl_StatusBar.Size = new Size(1820, 36);
            this.pnl_StatusBar.TabIndex = 2;
            // 
            // lbl_RecordCount
            // 
            this.lbl_RecordCount.AutoSize = true;
            this.lbl_RecordCount.Font = new Font("微软雅黑", 10F);
            this.lbl_RecordCount.ForeColor = Color.FromArgb(55, 65, 81);
            this.lbl_RecordCount.Location = new Point(16, 8);
            this.lbl_RecordCount.Name = "lbl_RecordCount";
            this.lbl_RecordCount.Size = new Size(82, 20);
            this.lbl_RecordCount.TabIndex = 0;
            this.lbl_RecordCount.Text = "共 0 条记录";
            // 
            // UC_UserMgmt
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(245, 247, 250);
            this.Controls.Add(this.dgv_Data);
            this.Controls.Add(this.pnl_StatusBar);
            this.Controls.Add(this.pnl_Toolbar);
            this.Name = "UC_UserMgmt";
            this.Size = new Size(1820, 1000);
            this.pnl_Toolbar.ResumeLayout(false);
            this.pnl_Toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).EndInit();
            this.pnl_StatusBar.ResumeLayout(false);
            this.pnl_StatusBar.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
