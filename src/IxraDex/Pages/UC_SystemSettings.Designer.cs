using System;
using System.Drawing;
using System.Windows.Forms;
using MesWork.MesCore;

namespace IxraDex.Pages
{
    partial class UC_SystemSettings
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnl_Header = new Panel();
            lbl_Title = new Label();
            grp_Scanner1 = new GroupBox();
            grp_Scanner2 = new GroupBox();
            timer_Refresh = new System.Windows.Forms.Timer(components);
            this.SuspendLayout();

            // pnl_Header
            pnl_Header.BackColor = Color.White;
            pnl_Header.Dock = DockStyle.Top;
            pnl_Header.Height = 56;
            pnl_Header.Padding = new Padding(24, 0, 0, 0);
            pnl_Header.Name = "pnl_Header";
            pnl_Header.Controls.Add(lbl_Title);

            lbl_Title.AutoSize = true;
            lbl_Title.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            lbl_Title.ForeColor = Color.FromArgb(30, 58, 95);
            lbl_Title.Location = new Point(24, 14);
            lbl_Title.Name = "lbl_Title";
            lbl_Title.Text = "系统设置";

            // OP10 扫码枪面板
            grp_Scanner1.Font = new Font("微软雅黑", 11F, FontStyle.Bold);
            grp_Scanner1.ForeColor = Color.FromArgb(30, 58, 95);
            grp_Scanner1.Location = new Point(30, 76);
            grp_Scanner1.Name = "grp_Scanner1";
            grp_Scanner1.Size = new Size(700, 200);
            grp_Scanner1.Text = "  OP10 扫码枪  ";

            // OP20 扫码枪面板
            grp_Scanner2.Font = new Font("微软雅黑", 11F, FontStyle.Bold);
            grp_Scanner2.ForeColor = Color.FromArgb(30, 58, 95);
            grp_Scanner2.Location = new Point(30, 296);
            grp_Scanner2.Name = "grp_Scanner2";
            grp_Scanner2.Size = new Size(700, 200);
            grp_Scanner2.Text = "  OP20 扫码枪  ";

            // timer_Refresh
            timer_Refresh.Interval = 1000;
            timer_Refresh.Tick += new EventHandler(timer_Refresh_Tick);

            // 主控件
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(245, 247, 250);
            this.Controls.Add(grp_Scanner1);
            this.Controls.Add(grp_Scanner2);
            this.Controls.Add(pnl_Header);
            this.Name = "UC_SystemSettings";
            this.Size = new Size(1820, 1000);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
