using System.Drawing;
using System.Windows.Forms;

namespace ChangeConfig
{
    /// <summary>
    /// Small window shown while the program starts; it names the current start-up step.
    /// </summary>
    public class Splash : Form
    {
        private readonly Label _lblText = new Label();

        public Splash()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 60);
            Text = "ChangeConfig";
            _lblText.Dock = DockStyle.Fill;
            _lblText.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(_lblText);
        }

        /// <summary>
        /// Shows the step at once, before the blocking work that follows it.
        /// </summary>
        public void SetText(string text)
        {
            _lblText.Text = text;
            Refresh();
        }
    }
}
