using System.Drawing;

namespace ColorPicker {
    /// <summary>
    /// パレットの色を行×列で持つ二次元配列
    /// </summary>
    public class ColorAry {
        private Color[,] colors;

        public ColorAry(int row, int col) {
            colors = new Color[row, col];
        }

        /// <summary>
        /// Each colour is kept by its ARGB value, so its Name is the ARGB hex text, the same as
        /// the Name of a pixel read from a bitmap.
        /// </summary>
        public Color this[int row, int col] {
            get {
                return colors[row, col];
            }
            set {
                colors[row, col] = Color.FromArgb(value.ToArgb());
            }
        }

        /// <summary>
        /// 行数
        /// </summary>
        public int RSize {
            get {
                return colors.GetLength(0);
            }
        }

        /// <summary>
        /// 列数
        /// </summary>
        public int CSize {
            get {
                return colors.GetLength(1);
            }
        }
    }
}
