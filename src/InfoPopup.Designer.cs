namespace ChangeConfig
{
    partial class InfoPopup
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoPopup));
            this.btn_ok = new System.Windows.Forms.Button();
            this.lbl_message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_ok
            // 
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btn_ok, "btn_ok");
            this.btn_ok.Image = global::ChangeConfig.Properties.Resources.ok;
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // lbl_message
            // 
            resources.ApplyResources(this.lbl_message, "lbl_message");
            this.lbl_message.Name = "lbl_message";
            // 
            // InfoPopup
            // 
            this.AcceptButton = this.btn_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_ok;
            this.Controls.Add(this.lbl_message);
            this.Controls.Add(this.btn_ok);
            this.Icon = global::ChangeConfig.Properties.Resources.tool;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoPopup";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Both AcceptButton and CancelButton, with DialogResult Cancel. Enter and Esc each end the
        /// dialog the same way the click does.
        /// </summary>
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Label lbl_message;
    }
}
