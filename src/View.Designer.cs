namespace ChangeConfig
{
    partial class View
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View));
            this.pnl_buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_info = new System.Windows.Forms.Label();
            this.btn_edit = new System.Windows.Forms.Button();
            this.btn_settings = new System.Windows.Forms.Button();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cms_tray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tss_configs = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_open = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_settings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_tray.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_buttons
            // 
            resources.ApplyResources(this.pnl_buttons, "pnl_buttons");
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.WrapContents = false;
            // 
            // lbl_info
            // 
            resources.ApplyResources(this.lbl_info, "lbl_info");
            this.lbl_info.Name = "lbl_info";
            // 
            // btn_edit
            // 
            resources.ApplyResources(this.btn_edit, "btn_edit");
            this.btn_edit.Name = "btn_edit";
            this.btn_edit.UseVisualStyleBackColor = true;
            this.btn_edit.Click += new System.EventHandler(this.Edit_Click);
            // 
            // btn_settings
            // 
            resources.ApplyResources(this.btn_settings, "btn_settings");
            this.btn_settings.Name = "btn_settings";
            this.btn_settings.UseVisualStyleBackColor = true;
            this.btn_settings.Click += new System.EventHandler(this.Settings_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.cms_tray;
            this.notifyIcon.Icon = global::ChangeConfig.Properties.Resources.tool;
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon_MouseClick);
            // 
            // cms_tray
            // 
            this.cms_tray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tss_configs,
            this.tsmi_open,
            this.tsmi_settings,
            this.tsmi_exit});
            this.cms_tray.Name = "cms_tray";
            resources.ApplyResources(this.cms_tray, "cms_tray");
            // 
            // tss_configs
            // 
            this.tss_configs.Name = "tss_configs";
            resources.ApplyResources(this.tss_configs, "tss_configs");
            // 
            // tsmi_open
            // 
            this.tsmi_open.Name = "tsmi_open";
            resources.ApplyResources(this.tsmi_open, "tsmi_open");
            this.tsmi_open.Click += new System.EventHandler(this.Open_Click);
            // 
            // tsmi_settings
            // 
            this.tsmi_settings.Name = "tsmi_settings";
            resources.ApplyResources(this.tsmi_settings, "tsmi_settings");
            this.tsmi_settings.Click += new System.EventHandler(this.Settings_Click);
            // 
            // tsmi_exit
            // 
            this.tsmi_exit.Name = "tsmi_exit";
            resources.ApplyResources(this.tsmi_exit, "tsmi_exit");
            this.tsmi_exit.Click += new System.EventHandler(this.Exit_Click);
            // 
            // View
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_settings);
            this.Controls.Add(this.btn_edit);
            this.Controls.Add(this.lbl_info);
            this.Controls.Add(this.pnl_buttons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::ChangeConfig.Properties.Resources.tool;
            this.MaximizeBox = false;
            this.Name = "View";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.Load += new System.EventHandler(this.View_Load);
            this.Resize += new System.EventHandler(this.View_Resize);
            this.cms_tray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnl_buttons;
        private System.Windows.Forms.Label lbl_info;
        private System.Windows.Forms.Button btn_edit;
        private System.Windows.Forms.Button btn_settings;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip cms_tray;
        private System.Windows.Forms.ToolStripSeparator tss_configs;
        private System.Windows.Forms.ToolStripMenuItem tsmi_open;
        private System.Windows.Forms.ToolStripMenuItem tsmi_settings;
        private System.Windows.Forms.ToolStripMenuItem tsmi_exit;
    }
}
