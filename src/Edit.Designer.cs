namespace ChangeConfig
{
    partial class Edit
    {
        /// <summary>
        /// Covers the editor during loading. It is added to Controls first, so it sits on top in
        /// z-order.
        /// </summary>
        private System.Windows.Forms.Label lbl_Loaded;

        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit));
            this.rtb_xml = new System.Windows.Forms.RichTextBox();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.pnl_find = new System.Windows.Forms.Panel();
            this.btn_close = new ChangeConfig.BorderLessButton();
            this.btn_find = new ChangeConfig.BorderLessButton();
            this.tb_find = new System.Windows.Forms.TextBox();
            this.lbl_position = new System.Windows.Forms.Label();
            this.btn_validate = new System.Windows.Forms.Button();
            this.lbl_Loaded = new System.Windows.Forms.Label();
            this.pnl_find.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtb_xml
            // 
            resources.ApplyResources(this.rtb_xml, "rtb_xml");
            this.rtb_xml.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb_xml.Name = "rtb_xml";
            this.rtb_xml.SelectionChanged += new System.EventHandler(this.Cursor_Changed);
            this.rtb_xml.CursorChanged += new System.EventHandler(this.Cursor_Changed);
            this.rtb_xml.TextChanged += new System.EventHandler(this.Text_Changed);
            this.rtb_xml.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Key_Down);
            this.rtb_xml.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Key_Press);
            // 
            // btn_save
            // 
            resources.ApplyResources(this.btn_save, "btn_save");
            this.btn_save.Name = "btn_save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.Save_Click);
            this.btn_save.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Key_Down);
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.Close_EditForm);
            this.btn_cancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Key_Down);
            // 
            // pnl_find
            // 
            resources.ApplyResources(this.pnl_find, "pnl_find");
            this.pnl_find.Controls.Add(this.btn_close);
            this.pnl_find.Controls.Add(this.btn_find);
            this.pnl_find.Controls.Add(this.tb_find);
            this.pnl_find.Name = "pnl_find";
            this.pnl_find.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Preview_KeyDown);
            // 
            // btn_close
            // 
            this.btn_close.BackgroundImage = global::ChangeConfig.Properties.Resources.cancel;
            resources.ApplyResources(this.btn_close, "btn_close");
            this.btn_close.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btn_close.FlatAppearance.BorderSize = 0;
            this.btn_close.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            this.btn_close.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlDark;
            this.btn_close.Name = "btn_close";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.Close_FindForm);
            this.btn_close.MouseEnter += new System.EventHandler(this.Mouse_Enter);
            this.btn_close.MouseLeave += new System.EventHandler(this.Mouse_Leave);
            this.btn_close.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Preview_KeyDown);
            // 
            // btn_find
            // 
            this.btn_find.BackgroundImage = global::ChangeConfig.Properties.Resources.arrow;
            resources.ApplyResources(this.btn_find, "btn_find");
            this.btn_find.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btn_find.FlatAppearance.BorderSize = 0;
            this.btn_find.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            this.btn_find.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlDark;
            this.btn_find.Name = "btn_find";
            this.btn_find.UseVisualStyleBackColor = true;
            this.btn_find.Click += new System.EventHandler(this.Find_Click);
            this.btn_find.MouseEnter += new System.EventHandler(this.Mouse_Enter);
            this.btn_find.MouseLeave += new System.EventHandler(this.Mouse_Leave);
            this.btn_find.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Preview_KeyDown);
            // 
            // tb_find
            // 
            this.tb_find.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tb_find, "tb_find");
            this.tb_find.Name = "tb_find";
            this.tb_find.TextChanged += new System.EventHandler(this.Find_TextChanged);
            this.tb_find.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Key_Down);
            // 
            // lbl_position
            // 
            resources.ApplyResources(this.lbl_position, "lbl_position");
            this.lbl_position.Name = "lbl_position";
            this.lbl_position.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Preview_KeyDown);
            // 
            // btn_validate
            // 
            resources.ApplyResources(this.btn_validate, "btn_validate");
            this.btn_validate.Name = "btn_validate";
            this.btn_validate.UseVisualStyleBackColor = true;
            this.btn_validate.Click += new System.EventHandler(this.btn_validate_Click);
            this.btn_validate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Key_Down);
            // 
            // lbl_Loaded
            // 
            resources.ApplyResources(this.lbl_Loaded, "lbl_Loaded");
            this.lbl_Loaded.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_Loaded.Name = "lbl_Loaded";
            this.lbl_Loaded.UseWaitCursor = true;
            // 
            // Edit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_Loaded);
            this.Controls.Add(this.btn_validate);
            this.Controls.Add(this.lbl_position);
            this.Controls.Add(this.pnl_find);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.rtb_xml);
            this.Icon = global::ChangeConfig.Properties.Resources.tool;
            this.Name = "Edit";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Edit_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Key_Down);
            this.pnl_find.ResumeLayout(false);
            this.pnl_find.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Its TextChanged subscription from the designer is also switched by EnableTextChangeRTB.
        /// Both SelectionChanged and CursorChanged refresh the position label.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtb_xml;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Panel pnl_find;
        private System.Windows.Forms.TextBox tb_find;
        private BorderLessButton btn_close;
        private BorderLessButton btn_find;
        private System.Windows.Forms.Label lbl_position;
        private System.Windows.Forms.Button btn_validate;
    }
}
