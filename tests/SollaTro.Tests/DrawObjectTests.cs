/*
 * Checks that draw objects multiply their coordinates by the factor given to DrawScale before
 * painting onto a 16×16 white bitmap. Each test counts the pixels that are no longer white, either
 * over the whole bitmap or in one column, to see where the ink landed.
 */
using System.Drawing;
using Xunit;

namespace SollaTro.Tests
{
    public class DrawObjectTests
    {
        /// <summary>
        /// Fully opaque, so pixels compared through ToArgb match this value exactly.
        /// </summary>
        private static readonly Color Ink = Color.FromArgb(255, 255, 0, 0);

        private static Bitmap Blank()
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(Color.White);
            return bitmap;
        }

        private static int InkedPixels(Bitmap bitmap)
        {
            int count = 0;
            for (int x = 0; x < 16; x++)
                for (int y = 0; y < 16; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                        count++;
            return count;
        }

        [Fact]
        public void PointIsScaledOntoTheGridOrLeftOut()
        {
            using (Bitmap bitmap = Blank())
            {
                // (40,60) × 0.1 gives (4,6), so exactly one pixel is expected there.
                new PointDrawObj { CurPoint = new PointF(40, 60), penColor = Ink }.DrawScale(bitmap, 0.1);
                Assert.Equal(Ink.ToArgb(), bitmap.GetPixel(4, 6).ToArgb());
                Assert.Equal(1, InkedPixels(bitmap));

                // (170,20) × 0.1 gives (17,2); x lies past column 15, so nothing is drawn and the
                // count stays 1.
                new PointDrawObj { CurPoint = new PointF(170, 20), penColor = Ink }.DrawScale(bitmap, 0.1);
                Assert.Equal(1, InkedPixels(bitmap));
            }
        }

        [Fact]
        public void LineAndEllipseAreDrawnAtTheScale()
        {
            using (Bitmap bitmap = Blank())
            {
                // The ends scale to (2,2) and (2,12), a vertical line about 11 pixels long. The
                // test accepts ink in column 1 or 2, but needs at least 10 pixels and none outside
                // those columns.
                new LineDrawObject { start = new PointF(20, 20), stop = new PointF(20, 120), penColor = Ink }.DrawScale(bitmap, 0.1);
                Assert.True(InkedColumn(bitmap, 1) + InkedColumn(bitmap, 2) >= 10);
                Assert.Equal(InkedPixels(bitmap), InkedColumn(bitmap, 1) + InkedColumn(bitmap, 2));
            }
            using (Bitmap bitmap = Blank())
            {
                // The rectangle scales to (2,2,10,10), spanning columns 2 to 12. Its centre (7,7)
                // must stay white, so the ellipse is outlined rather than filled, and column 14
                // lies outside it.
                new EllipseDrawObject { rect = new Rectangle(20, 20, 100, 100), penColor = Ink }.DrawScale(bitmap, 0.1);
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(7, 7).ToArgb());
                Assert.True(InkedPixels(bitmap) > 0);
                Assert.Equal(0, InkedColumn(bitmap, 14));
            }
        }

        /// <summary>
        /// Counts the pixels in column x that are not white.
        /// </summary>
        private static int InkedColumn(Bitmap bitmap, int x)
        {
            int count = 0;
            for (int y = 0; y < 16; y++)
                if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                    count++;
            return count;
        }
    }
}
