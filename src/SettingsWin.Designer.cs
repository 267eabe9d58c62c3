namespace ChangeConfig
{
    partial class SettingsWin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsWin));
            this.btn_ok = new System.Windows.Forms.Button();
            this.txt_id = new System.Windows.Forms.TextBox();
            this.txt_keyWord = new System.Windows.Forms.TextBox();
            this.txt_buttName = new System.Windows.Forms.TextBox();
            this.lbl_ID = new System.Windows.Forms.Label();
            this.lbl_keyWord = new System.Windows.Forms.Label();
            this.lbl_buttName = new System.Windows.Forms.Label();
            this.lbl_hotkey = new System.Windows.Forms.Label();
            this.lbl_path = new System.Windows.Forms.Label();
            this.txt_path = new System.Windows.Forms.TextBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.lbl_error = new System.Windows.Forms.Label();
            this.btn_chooseFolder = new System.Windows.Forms.Button();
            this.btn_delete = new System.Windows.Forms.Button();
            this.btn_new = new System.Windows.Forms.Button();
            this.ltb_configfiles = new System.Windows.Forms.ListBox();
            this.gb_configFiles = new System.Windows.Forms.GroupBox();
            this.gb_detailConfigFile = new System.Windows.Forms.GroupBox();
            this.txt_hotKey = new System.Windows.Forms.TextBox();
            this.chb_minimized = new System.Windows.Forms.CheckBox();
            this.chb_startMinimized = new System.Windows.Forms.CheckBox();
            this.lbl_language = new System.Windows.Forms.Label();
            this.cb_Language = new System.Windows.Forms.ComboBox();
            this.lbl_wholeFileName = new System.Windows.Forms.Label();
            this.tb_fileExtension = new System.Windows.Forms.TextBox();
            this.tb_fileName = new System.Windows.Forms.TextBox();
            this.lbl_fileExtension = new System.Windows.Forms.Label();
            this.lbl_fileName = new System.Windows.Forms.Label();
            this.gb_configFiles.SuspendLayout();
            this.gb_detailConfigFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_ok
            // 
            resources.ApplyResources(this.btn_ok, "btn_ok");
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // txt_id
            // 
            this.txt_id.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_id, "txt_id");
            this.txt_id.Name = "txt_id";
            this.txt_id.TextChanged += new System.EventHandler(this.DetailConfigFileChanged);
            // 
            // txt_keyWord
            // 
            this.txt_keyWord.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_keyWord, "txt_keyWord");
            this.txt_keyWord.Name = "txt_keyWord";
            this.txt_keyWord.TextChanged += new System.EventHandler(this.DetailConfigFileChanged);
            // 
            // txt_buttName
            // 
            this.txt_buttName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_buttName, "txt_buttName");
            this.txt_buttName.Name = "txt_buttName";
            this.txt_buttName.TextChanged += new System.EventHandler(this.DetailConfigFileChanged);
            // 
            // lbl_ID
            // 
            resources.ApplyResources(this.lbl_ID, "lbl_ID");
            this.lbl_ID.Name = "lbl_ID";
            // 
            // lbl_keyWord
            // 
            resources.ApplyResources(this.lbl_keyWord, "lbl_keyWord");
            this.lbl_keyWord.Name = "lbl_keyWord";
            // 
            // lbl_buttName
            // 
            resources.ApplyResources(this.lbl_buttName, "lbl_buttName");
            this.lbl_buttName.Name = "lbl_buttName";
            // 
            // lbl_hotkey
            // 
            resources.ApplyResources(this.lbl_hotkey, "lbl_hotkey");
            this.lbl_hotkey.Name = "lbl_hotkey";
            // 
            // lbl_path
            // 
            resources.ApplyResources(this.lbl_path, "lbl_path");
            this.lbl_path.Name = "lbl_path";
            // 
            // txt_path
            // 
            this.txt_path.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_path, "txt_path");
            this.txt_path.Name = "txt_path";
            this.txt_path.TextChanged += new System.EventHandler(this.Path_TextChanged);
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // btn_save
            // 
            resources.ApplyResources(this.btn_save, "btn_save");
            this.btn_save.Name = "btn_save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.Save_Click);
            // 
            // lbl_error
            // 
            resources.ApplyResources(this.lbl_error, "lbl_error");
            this.lbl_error.ForeColor = System.Drawing.Color.DarkRed;
            this.lbl_error.Name = "lbl_error";
            // 
            // btn_chooseFolder
            // 
            resources.ApplyResources(this.btn_chooseFolder, "btn_chooseFolder");
            this.btn_chooseFolder.Name = "btn_chooseFolder";
            this.btn_chooseFolder.UseVisualStyleBackColor = true;
            this.btn_chooseFolder.Click += new System.EventHandler(this.ChooseFolder_Click);
            // 
            // btn_delete
            // 
            resources.ApplyResources(this.btn_delete, "btn_delete");
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.UseVisualStyleBackColor = true;
            this.btn_delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // btn_new
            // 
            resources.ApplyResources(this.btn_new, "btn_new");
            this.btn_new.Name = "btn_new";
            this.btn_new.UseVisualStyleBackColor = true;
            this.btn_new.Click += new System.EventHandler(this.New_Click);
            // 
            // ltb_configfiles
            // 
            this.ltb_configfiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ltb_configfiles.FormattingEnabled = true;
            resources.ApplyResources(this.ltb_configfiles, "ltb_configfiles");
            this.ltb_configfiles.Name = "ltb_configfiles";
            this.ltb_configfiles.SelectedIndexChanged += new System.EventHandler(this.Ltb_Select);
            // 
            // gb_configFiles
            // 
            resources.ApplyResources(this.gb_configFiles, "gb_configFiles");
            this.gb_configFiles.Controls.Add(this.ltb_configfiles);
            this.gb_configFiles.Controls.Add(this.btn_delete);
            this.gb_configFiles.Controls.Add(this.btn_new);
            this.gb_configFiles.Name = "gb_configFiles";
            this.gb_configFiles.TabStop = false;
            // 
            // gb_detailConfigFile
            // 
            resources.ApplyResources(this.gb_detailConfigFile, "gb_detailConfigFile");
            this.gb_detailConfigFile.Controls.Add(this.lbl_ID);
            this.gb_detailConfigFile.Controls.Add(this.txt_id);
            this.gb_detailConfigFile.Controls.Add(this.lbl_keyWord);
            this.gb_detailConfigFile.Controls.Add(this.btn_save);
            this.gb_detailConfigFile.Controls.Add(this.lbl_buttName);
            this.gb_detailConfigFile.Controls.Add(this.lbl_hotkey);
            this.gb_detailConfigFile.Controls.Add(this.txt_keyWord);
            this.gb_detailConfigFile.Controls.Add(this.txt_buttName);
            this.gb_detailConfigFile.Controls.Add(this.txt_hotKey);
            this.gb_detailConfigFile.Name = "gb_detailConfigFile";
            this.gb_detailConfigFile.TabStop = false;
            // 
            // txt_hotKey
            // 
            this.txt_hotKey.BackColor = System.Drawing.SystemColors.Window;
            this.txt_hotKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_hotKey, "txt_hotKey");
            this.txt_hotKey.Name = "txt_hotKey";
            this.txt_hotKey.ReadOnly = true;
            this.txt_hotKey.TextChanged += new System.EventHandler(this.DetailConfigFileChanged);
            this.txt_hotKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_hotKey_KeyDown);
            this.txt_hotKey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_hotKey_KeyUp);
            // 
            // chb_minimized
            // 
            resources.ApplyResources(this.chb_minimized, "chb_minimized");
            this.chb_minimized.Name = "chb_minimized";
            this.chb_minimized.UseVisualStyleBackColor = true;
            this.chb_minimized.Click += new System.EventHandler(this.Minimized_CheckedChanged);
            this.chb_minimized.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Minimized_KeyDown);
            // 
            // chb_startMinimized
            // 
            resources.ApplyResources(this.chb_startMinimized, "chb_startMinimized");
            this.chb_startMinimized.Name = "chb_startMinimized";
            this.chb_startMinimized.UseVisualStyleBackColor = true;
            this.chb_startMinimized.CheckedChanged += new System.EventHandler(this.Minimized_CheckedChanged);
            this.chb_startMinimized.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Minimized_KeyDown);
            // 
            // lbl_language
            // 
            resources.ApplyResources(this.lbl_language, "lbl_language");
            this.lbl_language.Name = "lbl_language";
            // 
            // cb_Language
            // 
            this.cb_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cb_Language, "cb_Language");
            this.cb_Language.FormattingEnabled = true;
            this.cb_Language.Name = "cb_Language";
            this.cb_Language.SelectedIndexChanged += new System.EventHandler(this.cb_Language_SelectedIndexChanged);
            // 
            // lbl_wholeFileName
            // 
            resources.ApplyResources(this.lbl_wholeFileName, "lbl_wholeFileName");
            this.lbl_wholeFileName.Name = "lbl_wholeFileName";
            // 
            // tb_fileExtension
            // 
            resources.ApplyResources(this.tb_fileExtension, "tb_fileExtension");
            this.tb_fileExtension.Name = "tb_fileExtension";
            this.tb_fileExtension.TextChanged += new System.EventHandler(this.RewriteFileName);
            // 
            // tb_fileName
            // 
            resources.ApplyResources(this.tb_fileName, "tb_fileName");
            this.tb_fileName.Name = "tb_fileName";
            this.tb_fileName.TextChanged += new System.EventHandler(this.RewriteFileName);
            // 
            // lbl_fileExtension
            // 
            resources.ApplyResources(this.lbl_fileExtension, "lbl_fileExtension");
            this.lbl_fileExtension.Name = "lbl_fileExtension";
            // 
            // lbl_fileName
            // 
            resources.ApplyResources(this.lbl_fileName, "lbl_fileName");
            this.lbl_fileName.Name = "lbl_fileName";
            // 
            // SettingsWin
            // 
            this.AcceptButton = this.btn_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_wholeFileName);
            this.Controls.Add(this.tb_fileExtension);
            this.Controls.Add(this.tb_fileName);
            this.Controls.Add(this.lbl_fileExtension);
            this.Controls.Add(this.lbl_fileName);
            this.Controls.Add(this.cb_Language);
            this.Controls.Add(this.lbl_language);
            this.Controls.Add(this.gb_detailConfigFile);
            this.Controls.Add(this.chb_startMinimized);
            this.Controls.Add(this.chb_minimized);
            this.Controls.Add(this.gb_configFiles);
            this.Controls.Add(this.btn_chooseFolder);
            this.Controls.Add(this.lbl_error);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.txt_path);
            this.Controls.Add(this.lbl_path);
            this.Controls.Add(this.btn_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ChangeConfig.Properties.Resources.tool;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsWin";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsWin_FormClosing);
            this.gb_configFiles.ResumeLayout(false);
            this.gb_configFiles.PerformLayout();
            this.gb_detailConfigFile.ResumeLayout(false);
            this.gb_detailConfigFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.TextBox txt_id;
        private System.Windows.Forms.TextBox txt_keyWord;
        private System.Windows.Forms.TextBox txt_buttName;
        private System.Windows.Forms.Label lbl_ID;
        private System.Windows.Forms.Label lbl_keyWord;
        private System.Windows.Forms.Label lbl_buttName;
        private System.Windows.Forms.Label lbl_hotkey;
        private System.Windows.Forms.Label lbl_path;
        private System.Windows.Forms.TextBox txt_path;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Label lbl_error;
        private System.Windows.Forms.Button btn_chooseFolder;
        private System.Windows.Forms.Button btn_delete;
        private System.Windows.Forms.Button btn_new;
        private System.Windows.Forms.ListBox ltb_configfiles;
        private System.Windows.Forms.GroupBox gb_configFiles;
        private System.Windows.Forms.GroupBox gb_detailConfigFile;
        private System.Windows.Forms.CheckBox chb_minimized;
        private System.Windows.Forms.CheckBox chb_startMinimized;
        private System.Windows.Forms.Label lbl_language;
        private System.Windows.Forms.ComboBox cb_Language;
        private System.Windows.Forms.TextBox txt_hotKey;
        private System.Windows.Forms.Label lbl_wholeFileName;
        private System.Windows.Forms.TextBox tb_fileExtension;
        private System.Windows.Forms.TextBox tb_fileName;
        private System.Windows.Forms.Label lbl_fileExtension;
        private System.Windows.Forms.Label lbl_fileName;
    }
}
