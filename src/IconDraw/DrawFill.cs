using System.Collections.Generic;
using System.Drawing;

namespace IconDraw {
    /// <summary>
    /// 塗りつぶし
    /// </summary>
    public class DrawFill {
        private Bitmap bmp;
        private int size;
        private Color target;

        /// <summary>
        /// Fills in bmp itself, inside size by size pixels, the pixels whose ARGB equals target.
        /// </summary>
        public DrawFill(ref Bitmap bmp, int size, Color target) {
            this.bmp = bmp;
            this.size = size;
            this.target = target;
        }

        /// <summary>
        /// Paints the pixels of target joined to (x, y) through their four neighbours.
        /// </summary>
        public void PaintCan(int x, int y, Color color) {
            // A fill with the target colour itself changes nothing.
            if (color.ToArgb() == target.ToArgb()) {
                return;
            }
            Stack<BufStr> buf = new Stack<BufStr>();
            BufStr start;
            start.sx = x;
            start.sy = y;
            buf.Push(start);
            while (buf.Count > 0) {
                BufStr p = buf.Pop();
                if (p.sx < 0 || p.sy < 0 || p.sx >= size || p.sy >= size
                    || bmp.GetPixel(p.sx, p.sy).ToArgb() != target.ToArgb()) {
                    continue;
                }
                bmp.SetPixel(p.sx, p.sy, color);
                buf.Push(Next(p, 1, 0));
                buf.Push(Next(p, -1, 0));
                buf.Push(Next(p, 0, 1));
                buf.Push(Next(p, 0, -1));
            }
        }

        private static BufStr Next(BufStr p, int dx, int dy) {
            BufStr n;
            n.sx = p.sx + dx;
            n.sy = p.sy + dy;
            return n;
        }
    }
}
