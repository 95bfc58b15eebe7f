using System;
using System.Drawing;

namespace IconDraw {
    /// <summary>
    /// 矩形の右端と下端
    /// </summary>
    public struct WidthHeight {
        public int Width;
        public int Height;
    }

    /// <summary>
    /// 二点が作る矩形の位置
    /// </summary>
    public class RectInPointPos {
        /// <summary>
        /// 左上の点
        /// </summary>
        public Point pStart;

        /// <summary>
        /// 右下の点
        /// </summary>
        private Point pEnd;

        public RectInPointPos(Point ptStart, Point ptEnd) {
            pStart = new Point(Math.Min(ptStart.X, ptEnd.X), Math.Min(ptStart.Y, ptEnd.Y));
            pEnd = new Point(Math.Max(ptStart.X, ptEnd.X), Math.Max(ptStart.Y, ptEnd.Y));
        }

        /// <summary>
        /// The right and bottom edges are taken to the far side of the cell that holds the
        /// bottom-right point, so that cell is still scanned.
        /// </summary>
        public WidthHeight CheckRect() {
            WidthHeight wh;
            wh.Width = (pEnd.X / Canvas.STEP + 1) * Canvas.STEP;
            wh.Height = (pEnd.Y / Canvas.STEP + 1) * Canvas.STEP;
            return wh;
        }
    }
}
