/*
 * Draws a point either as the filled 10-by-10 grid cell that contains it, or as one bitmap pixel
 * after scaling.
 */
using System;
using System.Drawing;

namespace SollaTro
{
    public class PointDrawObj : DrawObject
    {
        public PointF CurPoint { set; get; }
        public override void Draw(BufferedGraphics panel)
        {
            Rectangle rect = new Rectangle();
            // Truncating X/10 snaps to the cell origin: X 37.9 gives 30, while -5 truncates toward
            // zero and gives 0.
            rect.X = (Convert.ToInt32((Math.Truncate(CurPoint.X / 10))) * 10) ;
            rect.Y = (Convert.ToInt32((Math.Truncate(CurPoint.Y / 10))) * 10);
            rect.Width = 10;
            rect.Height = 10;
            Brush b = new SolidBrush(penColor);
            panel.Graphics.FillRectangle(b, rect);
            b.Dispose();
        }
        public override void DrawScale(Bitmap bt, double scale)
        {
            PointF pt = CurPoint;
            pt.X *= (float)scale;
            pt.Y *= (float)scale;
            pt.X -= 0.5f;
            pt.Y -= 0.5f;
            // Points outside the open range 0 to 15.5 are skipped; Convert.ToInt32 then rounds, so
            // 15.4 plots at 15.
            if (pt.X > 0 && pt.Y > 0 && pt.X < 15.5 && pt.Y < 15.5)
            {
                bt.SetPixel(Convert.ToInt32(pt.X), Convert.ToInt32(pt.Y), penColor);
            }
        }
    }
}
