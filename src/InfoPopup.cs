using System;
using System.Windows.Forms;

namespace ChangeConfig
{
    public partial class InfoPopup : Form, ILocalized
    {
        #region ILocalized
        /// <summary>
        /// https://stackoverflow.com/a/7962231
        /// </summary>
        public System.Globalization.CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                // Unlike Edit, every child control is re-localized, with no exceptions.
                if (_culture != value)
                {
                    ApplyResources(this, "$this", value);
                    _culture = value;
                }
            }
        }
        private System.Globalization.CultureInfo _culture;
        private System.ComponentModel.ComponentResourceManager _resManager;
        private void ApplyResources(Control parent, string name, System.Globalization.CultureInfo culture)
        {
            if (parent == null || string.IsNullOrWhiteSpace(name) || culture == null)
                return;
            _resManager.ApplyResources(parent, name, culture);

            foreach (Control c in parent.Controls)
            {
                ApplyResources(c, c.Name, culture);
            }
        }
        #endregion
        public InfoPopup()
        {
            _resManager = new System.ComponentModel.ComponentResourceManager(this.GetType());
            _culture = System.Globalization.CultureInfo.CurrentUICulture;
            InitializeComponent();
        }
        private Message _message = null;

        /// <summary>
        /// use this method instead of constructor as it was standard form initialization
        /// </summary>
        internal void SetMessage(Message message)
        {
            _message = message;
        }

        /// <summary>
        /// The way to show messages in MVC using the form created here and stored in the View
        /// </summary>
        /// <param name="parent"> parent View (View from MVC)</param>
        /// <param name="message"> text for lbl_message </param>
        /// <param name="title"> custom title for form</param>
        public void ShowMessage(View parent, string message, string title)
        {
            if (string.IsNullOrWhiteSpace(message))
                return;
            // if title is wasn't set -> message of default error. 
            // Set it to default error title. Static constraint in class design 
            if (!string.IsNullOrWhiteSpace(title))
            {
                this.Text = title;
            }
            lbl_message.Text = message;
            // just in case
            if (parent != null)
            { 
                ShowDialog(parent);
            }
            else
            {
                ShowDialog();
            }
            // reset default title. Static constraint in class design 
            this.Text = _resManager.GetString("DefaultTitle", _culture);

        }

        /// <summary>
        /// Hiding a modal form ends ShowDialog without disposing it, so the instance can be shown
        /// again.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}
