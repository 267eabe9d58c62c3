using System.Windows.Forms;
using System.Drawing;

namespace ChangeConfig
{
    public class BorderLessButton : Button
    {
        public BorderLessButton() { }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            pevent.Graphics.DrawRectangle(new Pen(this.BackColor, 5f), ClientRectangle);
        }
    }
}
