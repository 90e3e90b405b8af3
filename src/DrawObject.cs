/*
 * Base for shapes drawn in penColor; each draw method here is empty, so subclasses override only
 * what they support.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SollaTro
{
    public  abstract class DrawObject
    {
        public virtual void Draw(BufferedGraphics panel) { }
        public virtual void DrawScale(Panel panel, double scale) { }
        public virtual void DrawScale(Bitmap bt, double scale) { }
        public Color penColor { set; get; }
    }
}
