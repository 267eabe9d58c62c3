/*
 * Help dialog that re-applies its own and its controls' resource texts in the culture it is given,
 * replacing those InitializeComponent set for the current UI culture; OK closes it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace ChangeConfig
{
    /// <summary>
    /// Help window, opened with F1.
    /// </summary>
    public partial class About : Form
    {
        public About(CultureInfo culture)
        {
            InitializeComponent();
            ComponentResourceManager resManager = new ComponentResourceManager(GetType());
            resManager.ApplyResources(this, "$this", culture);
            foreach (Control c in Controls)
                resManager.ApplyResources(c, c.Name, culture);
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
