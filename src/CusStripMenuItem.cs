/*
 * Menu item that can be marked as selected with a colored background and that shows its image as a
 * square edit area at its right edge. The area spans from Width − Height − 5 to Width − 5 pixels.
 * OnMouseMove outlines it while the pointer is inside, and OnMouseDown records in ClickEdit
 * whether a press landed there, so click handlers can tell an edit request from a normal
 * selection.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ChangeConfig
{
    public class CusStripMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Выбран ли item
        /// </summary>
        public bool IsSelected { get; set; } = false;

        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Key word
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// Кликнули ли правку или нет
        /// </summary>
        public bool ClickEdit { get; private set; }

        /// <summary>
        /// Set once the outline is drawn, so it is drawn once per entry instead of on every move;
        /// it is cleared on leaving the area or the item.
        /// </summary>
        private bool _isEditHighLighted = false;

        public CusStripMenuItem(string text, Image image) : base(text, image) { }

        public CusStripMenuItem(string text) : base(text) { }

        public CusStripMenuItem() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSelected)
            {
                // The fill is inset 3 pixels from the left and narrowed by 5 before the base item
                // paints over it.
                Brush brush = new SolidBrush(Color.FromArgb(255, Color.BurlyWood));
                e.Graphics.FillRectangle(brush, e.ClipRectangle.Location.X + 3, e.ClipRectangle.Location.Y, e.ClipRectangle.Size.Width - 5, e.ClipRectangle.Size.Height);
                brush.Dispose();
            }            

            //рисуем item
            base.OnPaint(e);

            if (this.Image != null)
            {
                // The image is drawn again, scaled to the item height, at the right edge inside
                // the edit area.
                using (Image scaled = ScaleImage(this.Image, this.Height, this.Height))
                    e.Graphics.DrawImage(scaled, this.Width - this.Height - 5, 0);
            }
        }

        protected override void OnMouseMove(MouseEventArgs mea)
        {
            base.OnMouseMove(mea);

            if (mea.X < this.Width - 5 && mea.X > this.Width - this.Height - 5)
            {
                if (!_isEditHighLighted)
                {
                    Graphics g = Parent.CreateGraphics();
                    Pen pen = new Pen(this.BackColor);
                    g.DrawRectangle(pen, this.Bounds.Location.X + 2, this.Bounds.Location.Y, this.Width - 4, this.Height - 1);
                    g.DrawRectangle(Pens.Black, this.Width - this.Height - 5, this.Bounds.Location.Y, this.Height - 1, this.Height - 1);
                    pen.Dispose();
                    g.Dispose();
                    _isEditHighLighted = true;
                }
                    
            }
            else
            {
                if (_isEditHighLighted)
                {
                    // Invalidate repaints the item and erases the outline drawn directly on the
                    // parent.
                    Invalidate();
                    _isEditHighLighted = false;
                }              
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _isEditHighLighted = false;
        }

        protected override void OnMouseDown(MouseEventArgs mea)
        {
            base.OnMouseDown(mea);
            ClickEdit = mea.X < this.Width - 5 && mea.X > this.Width - this.Height - 5;
        }

        private static Image ScaleImage(Image image, int maxWidth, int maxHeight)
        {
            // The smaller ratio keeps the aspect: a 32x16 image fitted into 20x20 uses 0.625 and
            // becomes 20x10. The caller disposes the returned bitmap.
            var ratioX = (double)maxWidth / image.Width;
            var ratioY = (double)maxHeight / image.Height;
            var ratio = System.Math.Min(ratioX, ratioY);

            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);

            var newImage = new Bitmap(newWidth, newHeight);

            using (var graphics = Graphics.FromImage(newImage))
            {
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }

            return newImage;
        }
    }
}
