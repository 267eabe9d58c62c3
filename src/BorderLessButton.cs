/*
 * Button that, after normal painting, strokes a 5-pixel rectangle in its own back color around the
 * client area, covering the drawn border.
 */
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
            using (Pen pen = new Pen(this.BackColor, 5f))
                pevent.Graphics.DrawRectangle(pen, ClientRectangle);
        }
    }
}
