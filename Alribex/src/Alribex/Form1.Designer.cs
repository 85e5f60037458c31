namespace Alribex
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Status_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HmdStatus_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseStationStatus_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LeftControllerStatus_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RightControllerStatus_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Riftcat_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Gear_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Cardboard_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.turnaroundMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menukeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.touchpadkeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gripkeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nullkeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideModel_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.default_model_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.suspension_model_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.HardwareUpdate_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Language_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Chinese_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.English_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.HelpAndSupport_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CheckUpdate_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.DemoScene_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.Exit_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.contextMenuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Status_toolStripMenuItem,
            this.HmdStatus_ToolStripMenuItem,
            this.BaseStationStatus_ToolStripMenuItem,
            this.LeftControllerStatus_ToolStripMenuItem,
            this.RightControllerStatus_ToolStripMenuItem,
            this.toolStripSeparator1,
            this.Riftcat_ToolStripMenuItem,
            this.turnaroundMenuItem,
            this.hideModel_toolStripMenuItem,
            this.toolStripSeparator2,
            this.HardwareUpdate_ToolStripMenuItem,
            this.toolStripSeparator3,
            this.Language_ToolStripMenuItem,
            this.toolStripSeparator4,
            this.HelpAndSupport_ToolStripMenuItem,
            this.toolStripSeparator5,
            this.CheckUpdate_ToolStripMenuItem,
            this.toolStripSeparator6,
            this.DemoScene_toolStripMenuItem,
            this.toolStripSeparator7,
            this.Exit_ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(339, 410);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // Status_toolStripMenuItem
            // 
            this.Status_toolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.Status_toolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Status_toolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.Status_toolStripMenuItem.Name = "Status_toolStripMenuItem";
            this.Status_toolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.Status_toolStripMenuItem.Text = "状态";
            // 
            // HmdStatus_ToolStripMenuItem
            // 
            this.HmdStatus_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.HmdStatus_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HmdStatus_ToolStripMenuItem.Name = "HmdStatus_ToolStripMenuItem";
            this.HmdStatus_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.HmdStatus_ToolStripMenuItem.Text = "头盔:CV1  状态：未连接";
            // 
            // BaseStationStatus_ToolStripMenuItem
            // 
            this.BaseStationStatus_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.BaseStationStatus_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BaseStationStatus_ToolStripMenuItem.Name = "BaseStationStatus_ToolStripMenuItem";
            this.BaseStationStatus_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.BaseStationStatus_ToolStripMenuItem.Text = "基站:CV1  状态：未连接  电量：30%";
            // 
            // LeftControllerStatus_ToolStripMenuItem
            // 
            this.LeftControllerStatus_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.LeftControllerStatus_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LeftControllerStatus_ToolStripMenuItem.Name = "LeftControllerStatus_ToolStripMenuItem";
            this.LeftControllerStatus_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.LeftControllerStatus_ToolStripMenuItem.Text = "左手柄:CV1  状态：未连接  电量：30%";
            // 
            // RightControllerStatus_ToolStripMenuItem
            // 
            this.RightControllerStatus_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.RightControllerStatus_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RightControllerStatus_ToolStripMenuItem.Name = "RightControllerStatus_ToolStripMenuItem";
            this.RightControllerStatus_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.RightControllerStatus_ToolStripMenuItem.Text = "右手柄:CV1  状态：未连接  电量：30%";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripSeparator1.Size = new System.Drawing.Size(335, 6);
            // 
            // Riftcat_ToolStripMenuItem
            // 
            this.Riftcat_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.Riftcat_ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Gear_ToolStripMenuItem,
            this.Cardboard_ToolStripMenuItem});
            this.Riftcat_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Riftcat_ToolStripMenuItem.Name = "Riftcat_ToolStripMenuItem";
            this.Riftcat_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.Riftcat_ToolStripMenuItem.Text = "Riftcat";
            // 
            // Gear_ToolStripMenuItem
            // 
            this.Gear_ToolStripMenuItem.Name = "Gear_ToolStripMenuItem";
            this.Gear_ToolStripMenuItem.Size = new System.Drawing.Size(162, 26);
            this.Gear_ToolStripMenuItem.Text = "Gear";
            this.Gear_ToolStripMenuItem.Click += new System.EventHandler(this.Gear_ToolStripMenuItem_Click);
            // 
            // Cardboard_ToolStripMenuItem
            // 
            this.Cardboard_ToolStripMenuItem.Name = "Cardboard_ToolStripMenuItem";
            this.Cardboard_ToolStripMenuItem.Size = new System.Drawing.Size(162, 26);
            this.Cardboard_ToolStripMenuItem.Text = "Cardboard";
            this.Cardboard_ToolStripMenuItem.Click += new System.EventHandler(this.Cardboard_ToolStripMenuItem_Click);
            // 
            // turnaroundMenuItem
            // 
            this.turnaroundMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menukeyToolStripMenuItem,
            this.touchpadkeyToolStripMenuItem,
            this.gripkeyToolStripMenuItem,
            this.nullkeyToolStripMenuItem});
            this.turnaroundMenuItem.Name = "turnaroundMenuItem";
            this.turnaroundMenuItem.Size = new System.Drawing.Size(338, 24);
            this.turnaroundMenuItem.Text = "一键转身热键";
            // 
            // menukeyToolStripMenuItem
            // 
            this.menukeyToolStripMenuItem.Name = "menukeyToolStripMenuItem";
            this.menukeyToolStripMenuItem.Size = new System.Drawing.Size(181, 26);
            this.menukeyToolStripMenuItem.Text = "菜单键";
            this.menukeyToolStripMenuItem.Click += new System.EventHandler(this.menukeyToolStripMenuItem_Click);
            // 
            // touchpadkeyToolStripMenuItem
            // 
            this.touchpadkeyToolStripMenuItem.Name = "touchpadkeyToolStripMenuItem";
            this.touchpadkeyToolStripMenuItem.Size = new System.Drawing.Size(181, 26);
            this.touchpadkeyToolStripMenuItem.Text = "触摸板";
            this.touchpadkeyToolStripMenuItem.Click += new System.EventHandler(this.touchpadkeyToolStripMenuItem_Click);
            // 
            // gripkeyToolStripMenuItem
            // 
            this.gripkeyToolStripMenuItem.Name = "gripkeyToolStripMenuItem";
            this.gripkeyToolStripMenuItem.Size = new System.Drawing.Size(181, 26);
            this.gripkeyToolStripMenuItem.Text = "抓握键";
            this.gripkeyToolStripMenuItem.Click += new System.EventHandler(this.gripkeyToolStripMenuItem_Click);
            // 
            // nullkeyToolStripMenuItem
            // 
            this.nullkeyToolStripMenuItem.Name = "nullkeyToolStripMenuItem";
            this.nullkeyToolStripMenuItem.Size = new System.Drawing.Size(181, 26);
            this.nullkeyToolStripMenuItem.Text = "关闭";
            this.nullkeyToolStripMenuItem.Click += new System.EventHandler(this.nullkeyToolStripMenuItem_Click);
            // 
            // hideModel_toolStripMenuItem
            // 
            this.hideModel_toolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.default_model_ToolStripMenuItem,
            this.suspension_model_ToolStripMenuItem});
            this.hideModel_toolStripMenuItem.Name = "hideModel_toolStripMenuItem";
            this.hideModel_toolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.hideModel_toolStripMenuItem.Text = "模式切换";
            this.hideModel_toolStripMenuItem.Click += new System.EventHandler(this.hideModel_toolStripMenuItem_Click);
            // 
            // default_model_ToolStripMenuItem
            // 
            this.default_model_ToolStripMenuItem.Name = "default_model_ToolStripMenuItem";
            this.default_model_ToolStripMenuItem.Size = new System.Drawing.Size(184, 26);
            this.default_model_ToolStripMenuItem.Text = "普通模式";
            this.default_model_ToolStripMenuItem.Click += new System.EventHandler(this.default_model_ToolStripMenuItem_Click);
            // 
            // suspension_model_ToolStripMenuItem
            // 
            this.suspension_model_ToolStripMenuItem.Name = "suspension_model_ToolStripMenuItem";
            this.suspension_model_ToolStripMenuItem.Size = new System.Drawing.Size(184, 26);
            this.suspension_model_ToolStripMenuItem.Text = "悬挂模式(测试)";
            this.suspension_model_ToolStripMenuItem.Click += new System.EventHandler(this.suspension_model_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(335, 6);
            // 
            // HardwareUpdate_ToolStripMenuItem
            // 
            this.HardwareUpdate_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.HardwareUpdate_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HardwareUpdate_ToolStripMenuItem.Name = "HardwareUpdate_ToolStripMenuItem";
            this.HardwareUpdate_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.HardwareUpdate_ToolStripMenuItem.Text = "固件升级器";
            this.HardwareUpdate_ToolStripMenuItem.Click += new System.EventHandler(this.HardwareUpdate_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(335, 6);
            // 
            // Language_ToolStripMenuItem
            // 
            this.Language_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.Language_ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Chinese_ToolStripMenuItem,
            this.English_ToolStripMenuItem});
            this.Language_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Language_ToolStripMenuItem.Name = "Language_ToolStripMenuItem";
            this.Language_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.Language_ToolStripMenuItem.Text = "语言选择";
            // 
            // Chinese_ToolStripMenuItem
            // 
            this.Chinese_ToolStripMenuItem.Name = "Chinese_ToolStripMenuItem";
            this.Chinese_ToolStripMenuItem.Size = new System.Drawing.Size(135, 26);
            this.Chinese_ToolStripMenuItem.Text = "中文";
            this.Chinese_ToolStripMenuItem.Click += new System.EventHandler(this.Chinese_ToolStripMenuItem_Click);
            // 
            // English_ToolStripMenuItem
            // 
            this.English_ToolStripMenuItem.Name = "English_ToolStripMenuItem";
            this.English_ToolStripMenuItem.Size = new System.Drawing.Size(135, 26);
            this.English_ToolStripMenuItem.Text = "English";
            this.English_ToolStripMenuItem.Click += new System.EventHandler(this.English_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(335, 6);
            // 
            // HelpAndSupport_ToolStripMenuItem
            // 
            this.HelpAndSupport_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.HelpAndSupport_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HelpAndSupport_ToolStripMenuItem.Name = "HelpAndSupport_ToolStripMenuItem";
            this.HelpAndSupport_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.HelpAndSupport_ToolStripMenuItem.Text = "帮助支持";
            this.HelpAndSupport_ToolStripMenuItem.Click += new System.EventHandler(this.HelpAndSupport_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(335, 6);
            // 
            // CheckUpdate_ToolStripMenuItem
            // 
            this.CheckUpdate_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.CheckUpdate_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CheckUpdate_ToolStripMenuItem.Name = "CheckUpdate_ToolStripMenuItem";
            this.CheckUpdate_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.CheckUpdate_ToolStripMenuItem.Text = "检查更新";
            this.CheckUpdate_ToolStripMenuItem.Click += new System.EventHandler(this.CheckUpdate_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(335, 6);
            // 
            // DemoScene_toolStripMenuItem
            // 
            this.DemoScene_toolStripMenuItem.Name = "DemoScene_toolStripMenuItem";
            this.DemoScene_toolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.DemoScene_toolStripMenuItem.Text = "DemoScene";
            this.DemoScene_toolStripMenuItem.Click += new System.EventHandler(this.DemoScene_toolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(335, 6);
            // 
            // Exit_ToolStripMenuItem
            // 
            this.Exit_ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.Exit_ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Exit_ToolStripMenuItem.Name = "Exit_ToolStripMenuItem";
            this.Exit_ToolStripMenuItem.Size = new System.Drawing.Size(338, 24);
            this.Exit_ToolStripMenuItem.Text = "退出";
            this.Exit_ToolStripMenuItem.Click += new System.EventHandler(this.Exit_ToolStripMenuItem_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Text = "VALREVIO";
            this.notifyIcon1.Visible = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 324);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem HmdStatus_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BaseStationStatus_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeftControllerStatus_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RightControllerStatus_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Riftcat_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Gear_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Cardboard_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem HardwareUpdate_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem Language_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Chinese_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem English_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem HelpAndSupport_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem CheckUpdate_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem Exit_ToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripMenuItem Status_toolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DemoScene_toolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem turnaroundMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menukeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem touchpadkeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gripkeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nullkeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideModel_toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem default_model_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem suspension_model_ToolStripMenuItem;
    }
}
