/*
 * Draws an ellipse inscribed in a stored rectangle, using the object's pen colour. It can draw at
 * full size onto a buffered graphics surface, or scaled onto a WinForms panel or a bitmap. Each
 * call creates its own pen and disposes it after the single draw. The scaled variants also create
 * and dispose their own Graphics.
 */
using System.Drawing;

namespace SollaTro
{
    public class EllipseDrawObject : DrawObject
    {
        public Rectangle rect { get; set; }
        public override void Draw(BufferedGraphics panel)
        {
            Pen objNormalPen = new Pen(this.penColor);
            panel.Graphics.DrawEllipse(objNormalPen, this.rect);
            objNormalPen.Dispose();

        }

        public override void DrawScale(System.Windows.Forms.Panel panel, double scale)
        {
            Graphics g = panel.CreateGraphics();
            Pen objNormalPen = new Pen(this.penColor);
            Rectangle recBuffer = this.rect;
            // Position is scaled and then shifted down by half a unit before rounding, while size
            // is only scaled. For example, X=10 at scale 1.5 gives 14.5, which Convert.ToInt32
            // rounds to even, giving 14; Width 10 becomes 15.
            recBuffer.X = System.Convert.ToInt32(recBuffer.X * scale - 0.5);
            recBuffer.Y = System.Convert.ToInt32(recBuffer.Y * scale - 0.5);
            recBuffer.Width = System.Convert.ToInt32(recBuffer.Width * scale);
            recBuffer.Height = System.Convert.ToInt32(recBuffer.Height * scale);

            g.DrawEllipse(objNormalPen, recBuffer);
            objNormalPen.Dispose();
            g.Dispose();
        }

        public override void DrawScale(System.Drawing.Bitmap bt, double scale)
        {

            Graphics g = System.Drawing.Graphics.FromImage(bt);
            Pen objNormalPen = new Pen(this.penColor);
            // Rectangle is a struct, so scaling this local copy leaves the stored rect unchanged
            // for later draws.
            Rectangle recBuffer = this.rect;
            recBuffer.X = System.Convert.ToInt32(recBuffer.X * scale - 0.5);
            recBuffer.Y = System.Convert.ToInt32(recBuffer.Y * scale - 0.5);
            recBuffer.Width = System.Convert.ToInt32(recBuffer.Width * scale);
            recBuffer.Height = System.Convert.ToInt32(recBuffer.Height * scale);

            g.DrawEllipse(objNormalPen, recBuffer);
            objNormalPen.Dispose();
            g.Dispose();
        }
    }
}
