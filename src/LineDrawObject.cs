/*
 * Draws a segment from start to stop in penColor: unscaled into a buffer, through a scale
 * transform on a panel, or with hand-scaled endpoints onto a bitmap.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SollaTro
{
    public class LineDrawObject : DrawObject
    {
        public PointF start { set; get; }
        public PointF stop { set; get; }
        public override void Draw(BufferedGraphics panel)
        {
            Pen p = new Pen(penColor);
            panel.Graphics.DrawLine(p, start, stop);
            p.Dispose();
        }
        public override void DrawScale(Panel panel, double scale)
        {
            Graphics g = panel.CreateGraphics();
            Pen p = new Pen(penColor);
            // The transform scales the drawing, so start and stop are passed unscaled.
            g.ScaleTransform((float)scale,(float)scale);      
            g.DrawLine(p, start, stop);
            p.Dispose();
            g.Dispose();
        }
        public override void DrawScale(Bitmap bt, double scale)
        {
            Graphics g = Graphics.FromImage(bt);
            Pen p = new Pen(penColor);
            // Each endpoint is scaled, then shifted half a pixel up and left; start (3,4) at scale
            // 2 becomes (5.5,7.5).
            PointF pt1 = this.start;
            pt1.X *= (float)scale;
            pt1.Y *= (float)scale;
            pt1.X -= 0.5f;
            pt1.Y -= 0.5f;
            PointF pt2 = this.stop;
            pt2.X *= (float)scale;
            pt2.Y *= (float)scale;
            pt2.X -= 0.5f;
            pt2.Y -= 0.5f;
            g.DrawLine(p, pt1,pt2);
            p.Dispose();
            g.Dispose();
        }
    }
}
