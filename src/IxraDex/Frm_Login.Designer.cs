namespace IxraDex
{
    public class Frm_Login : System.Windows.Forms.Form
    {
        private System.Drawing.Image _bgImage;
        private System.Windows.Forms.Panel pnl_Card;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Label lbl_SubTitle;
        private System.Windows.Forms.Label lbl_User;
        private System.Windows.Forms.TextBox txt_LoginID;
        private System.Windows.Forms.Label lbl_Pwd;
        private System.Windows.Forms.TextBox txt_userPassword;
        private System.Windows.Forms.Button btn_Login;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label lbl_Msg;

        public Frm_Login() : base()
        {
            InitializeComponent();
            DoubleBuffered = true;
            LoadBackgroundImage();
            LoadIcon();
        }

        private void LoadIcon()
        {
            IconHelper.ApplyIcon(this);
        }

        private void LoadBackgroundImage()
        {
            try
            {
                // 尝试加载背景图片
                string imgPath = System.IO.Path.Combine(
                    System.AppDomain.CurrentDomain.BaseDirectory, "Resources", "login_bg.png");
                if (System.IO.File.Exists(imgPath))
                    _bgImage = System.Drawing.Image.FromFile(imgPath);
            }
            catch { /* 图片加载失败时使用默认背景 */ }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            if (_bgImage != null)
            {
                // 绘制背景图片（缩放填充）
                g.DrawImage(_bgImage, 0, 0, ClientSize.Width, ClientSize.Height);
                // 半透明遮罩
                using (var mask = new System.Drawing.SolidBrush(
                    System.Drawing.Color.FromArgb(180, 255, 255, 255)))
                {
                    g.FillRectangle(mask, ClientSize.Width / 2, 0,
                        ClientSize.Width / 2, ClientSize.Height);
                }
            }
            else
            {
                // 默认渐变背景
                using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    ClientRectangle,
                    System.Drawing.Color.FromArgb(30, 58, 95),
                    System.Drawing.Color.FromArgb(240, 244, 248),
                    System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                {
                    g.FillRectangle(brush, ClientRectangle);
                }
            }

            // 底部版本信息
            using (var font = new System.Drawing.Font("微软雅黑", 9f))
            using (var brush = new System.Drawing.SolidBrush(
                System.Drawing.Color.FromArgb(160, 120, 120, 120)))
            {
                string ver = "v1.0.0  |  示例集团 · 称重数据采集分析管理系统";
                var size = g.MeasureString(ver, font);
                g.DrawString(ver, font, brush, ClientSize.Width - size.Width - 20,
                    ClientSize.Height - 36);
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (pnl_Card != null)
            {
                // 右侧居中
                int rightX = ClientSize.Width / 2 + ClientSize.Width / 4;
                pnl_Card.Location = new System.Drawing.Point(
                    rightX - pnl_Card.Width / 2,
                    (ClientSize.Height - pnl_Card.Height) / 2);
            }
        }

        private void pnl_Card_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // 卡片圆角
            var panel = (System.Windows.Forms.Panel)sender;
            // 卡片尺寸固定，圆角区域只设置一次：每次绘制都新建会泄漏句柄并再次触发重绘
            if (panel.Region != null) return;
            int radius = 12;
            var rect = new System.Drawing.Rectangle(0, 0, panel.Width - 1, panel.Height - 1);
            using (var path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddArc(rect.X, rect.Y, radius * 2, radius * 2, 180, 90);
                path.AddArc(rect.Right - radius * 2, rect.Y, radius * 2, radius * 2, 270, 90);
                path.AddArc(rect.Right - radius * 2, rect.Bottom - radius * 2, radius * 2, radius * 2, 0, 90);
                path.AddArc(rect.X, rect.Bottom - radius * 2, radius * 2, radius * 2, 90, 90);
                path.CloseFigure();
                panel.Region = new System.Drawing.Region(path);
            }
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            if (MesWorkForm.Curr_UserName == "")
                System.Windows.Forms.Application.Exit();
            else
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btn_Login_Click(object sender, System.EventArgs e)
        {
            if (txt_LoginID.Text.Trim() == "")
            {
                lbl_Msg.Text = "⚠ 用户名不能为空";
                lbl_Msg.Visible = true;
                return;
            }

            string name, permission;
            bool result = User_Login(txt_LoginID.Text.Trim(), txt_userPassword.Text,
                out name, out permission);
            if (result)
            {
                MesWorkForm.Curr_LoginID = txt_LoginID.Text.Trim();
                MesWorkForm.Curr_UserPassWord = txt_userPassword.Text;
                MesWorkForm.Curr_UserName = name;
                try
                {
                    B_DB_Opera.SaveLog_Request(MesWorkForm.Curr_Station, Log_Type.ZK_Login, "",
                        Log_FromAndTo.ZK, Log_FromAndTo.ZK,
                        "用户[" + name + "(" + txt_LoginID.Text.Trim() + ")]登录系统", out _, "");
                }
                catch { }
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                lbl_Msg.Text = "⚠ 登录失败，请检查用户名和密码";
                lbl_Msg.Visible = true;
            }
        }

        private bool User_Login(string userName, string pwd, out string name, out string permission)
        {
            name = "";
            permission = "";
            try
            {
                string storedName = "用户管理_登录验证";
                System.Data.SqlClient.SqlParameter[] p = new System.Data.SqlClient.SqlParameter[]
                {
                    new System.Data.SqlClient.SqlParameter("@用户名", userName),
                    new System.Data.SqlClient.SqlParameter("@密码", pwd)
                };
                System.Data.DataTable dt;
                string msg;
                SqlOperation.ExecuteStoredProcedure(storedName, p, out dt, out msg);
                if (dt != null && dt.Rows.Count > 0)
                {
                    name = dt.Rows[0]["姓名"].ToString();
                    permission = dt.Rows[0]["权限"].ToString();
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                MesWorkForm.WriteLog_Info("Login", "登录异常：" + ex.Message, ex);
            }
            return false;
        }

        private void txt_LoginID_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                txt_userPassword.Focus();
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>Enter in the user box goes to its KeyDown, not to the form's AcceptButton.</summary>
        private void txt_LoginID_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                e.IsInputKey = true;
        }

        private void txt_userPassword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                btn_Login_Click(sender, e);
                e.SuppressKeyPress = true;
            }
        }

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            _bgImage?.Dispose();
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnl_Card = new System.Windows.Forms.Panel();
            lbl_Title = new System.Windows.Forms.Label();
            lbl_SubTitle = new System.Windows.Forms.Label();
            lbl_User = new System.Windows.Forms.Label();
            txt_LoginID = new System.Windows.Forms.TextBox();
            lbl_Pwd = new System.Windows.Forms.Label();
            txt_userPassword = new System.Windows.Forms.TextBox();
            btn_Login = new System.Windows.Forms.Button();
            btn_Cancel = new System.Windows.Forms.Button();
            lbl_Msg = new System.Windows.Forms.Label();
            pnl_Card.SuspendLayout();
            SuspendLayout();

            // 卡片面板
            pnl_Card.BackColor = System.Drawing.Color.White;
            pnl_Card.Location = new System.Drawing.Point(310, 180);
            pnl_Card.Name = "pnl_Card";
            pnl_Card.Size = new System.Drawing.Size(400, 380);
            pnl_Card.TabIndex = 0;
            pnl_Card.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Card_Paint);

            // 标题
            lbl_Title.Font = new System.Drawing.Font("微软雅黑", 20F, System.Drawing.FontStyle.Bold);
            lbl_Title.ForeColor = System.Drawing.Color.FromArgb(30, 58, 95);
            lbl_Title.Location = new System.Drawing.Point(20, 30);
            lbl_Title.Name = "lbl_Title";
            lbl_Title.Size = new System.Drawing.Size(360, 40);
            lbl_Title.TabIndex = 0;
            lbl_Title.Text = "⚖  称重数据采集分析";
            lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 副标题
            lbl_SubTitle.Font = new System.Drawing.Font("微软雅黑", 11F);
            lbl_SubTitle.ForeColor = System.Drawing.Color.FromArgb(107, 114, 128);
            lbl_SubTitle.Location = new System.Drawing.Point(20, 72);
            lbl_SubTitle.Name = "lbl_SubTitle";
            lbl_SubTitle.Size = new System.Drawing.Size(360, 24);
            lbl_SubTitle.TabIndex = 1;
            lbl_SubTitle.Text = "管理系统";
            lbl_SubTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 用户名标签
            lbl_User.Font = new System.Drawing.Font("微软雅黑", 10F);
            lbl_User.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            lbl_User.Location = new System.Drawing.Point(40, 120);
            lbl_User.Name = "lbl_User";
            lbl_User.Size = new System.Drawing.Size(60, 24);
            lbl_User.TabIndex = 2;
            lbl_User.Text = "👤 用户名";

            // 用户名输入
            txt_LoginID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txt_LoginID.Font = new System.Drawing.Font("微软雅黑", 12F);
            txt_LoginID.Location = new System.Drawing.Point(40, 148);
            txt_LoginID.Name = "txt_LoginID";
            txt_LoginID.Size = new System.Drawing.Size(320, 29);
            txt_LoginID.TabIndex = 1;
            txt_LoginID.Text = "admin";
            txt_LoginID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LoginID_KeyDown);
            txt_LoginID.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_LoginID_PreviewKeyDown);

            // 密码标签
            lbl_Pwd.Font = new System.Drawing.Font("微软雅黑", 10F);
            lbl_Pwd.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            lbl_Pwd.Location = new System.Drawing.Point(40, 195);
            lbl_Pwd.Name = "lbl_Pwd";
            lbl_Pwd.Size = new System.Drawing.Size(60, 24);
            lbl_Pwd.TabIndex = 4;
            lbl_Pwd.Text = "🔒 密码";

            // 密码输入
            txt_userPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txt_userPassword.Font = new System.Drawing.Font("微软雅黑", 12F);
            txt_userPassword.Location = new System.Drawing.Point(40, 223);
            txt_userPassword.Name = "txt_userPassword";
            txt_userPassword.PasswordChar = '*';
            txt_userPassword.Size = new System.Drawing.Size(320, 29);
            txt_userPassword.TabIndex = 2;
            txt_userPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_userPassword_KeyDown);

            // 登录按钮
            btn_Login.BackColor = System.Drawing.Color.FromArgb(74, 144, 217);
            btn_Login.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_Login.FlatAppearance.BorderSize = 0;
            btn_Login.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btn_Login.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            btn_Login.ForeColor = System.Drawing.Color.White;
            btn_Login.Location = new System.Drawing.Point(40, 280);
            btn_Login.Name = "btn_Login";
            btn_Login.Size = new System.Drawing.Size(150, 42);
            btn_Login.TabIndex = 3;
            btn_Login.Text = "登  录";
            btn_Login.UseVisualStyleBackColor = false;
            btn_Login.Click += new System.EventHandler(this.btn_Login_Click);

            // 取消按钮
            btn_Cancel.BackColor = System.Drawing.Color.White;
            btn_Cancel.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_Cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(209, 213, 219);
            btn_Cancel.FlatAppearance.BorderSize = 1;
            btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btn_Cancel.Font = new System.Drawing.Font("微软雅黑", 12F);
            btn_Cancel.ForeColor = System.Drawing.Color.FromArgb(107, 114, 128);
            btn_Cancel.Location = new System.Drawing.Point(210, 280);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(150, 42);
            btn_Cancel.TabIndex = 4;
            btn_Cancel.Text = "取  消";
            btn_Cancel.UseVisualStyleBackColor = false;
            btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);

            // 提示信息
            lbl_Msg.Font = new System.Drawing.Font("微软雅黑", 9F);
            lbl_Msg.ForeColor = System.Drawing.Color.FromArgb(239, 68, 68);
            lbl_Msg.Location = new System.Drawing.Point(40, 332);
            lbl_Msg.Name = "lbl_Msg";
            lbl_Msg.Size = new System.Drawing.Size(320, 24);
            lbl_Msg.TabIndex = 8;
            lbl_Msg.Visible = false;

            pnl_Card.Controls.Add(lbl_Title);
            pnl_Card.Controls.Add(lbl_SubTitle);
            pnl_Card.Controls.Add(lbl_User);
            pnl_Card.Controls.Add(txt_LoginID);
            pnl_Card.Controls.Add(lbl_Pwd);
            pnl_Card.Controls.Add(txt_userPassword);
            pnl_Card.Controls.Add(btn_Login);
            pnl_Card.Controls.Add(btn_Cancel);
            pnl_Card.Controls.Add(lbl_Msg);

            // 窗体
            AcceptButton = btn_Login;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.FromArgb(240, 244, 248);
            ClientSize = new System.Drawing.Size(1024, 720);
            Controls.Add(pnl_Card);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Name = "Frm_Login";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "称重数据采集分析管理系统 - 登录";

            pnl_Card.ResumeLayout(false);
            pnl_Card.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
