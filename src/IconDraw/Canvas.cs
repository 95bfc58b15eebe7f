/*
 * Canvas is a PictureBox that holds a square grid of N by N cells, where N is the int value of its
 * SIZETYPE, for drawing an icon pixel by pixel. Init sizes the control and builds a fresh bitmap,
 * one cell rectangle per grid position and a 3D border, all from the current zoom. SetColor paints
 * a colour array into those rectangles, and GetColor reads it back by sampling one pixel inside
 * each cell. Refresh also raises PictureBoxImageChange with the image and a selection rectangle,
 * but only once both selection points have moved off their (-10, -10) sentinel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace IconDraw
{
    public class Canvas : PictureBox
    {
        /// <summary>
        /// Side of one grid cell in pixels at zoom 1; Init multiplies it by zoom to get Step.
        /// </summary>
        public const int STEP = 10;

        /// <summary>
        /// Synchronized add and remove lock on this instance while changing the handler list;
        /// handlers are invoked from Refresh through OnRaisePictureBoxImageChange.
        /// </summary>
        public event PictureBoxImageChange PictureBoxImageChange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { pictureBoxImageChangeHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { pictureBoxImageChangeHandler -= value; }
        }

        /// <summary>
        /// 画像の大きさのPanel
        /// </summary>
        public Panel panel1 = new Panel();

        #region member

        /// <summary>
        /// Stays null while nobody is subscribed, which is why OnRaisePictureBoxImageChange checks
        /// it before invoking.
        /// </summary>
        private PictureBoxImageChange pictureBoxImageChangeHandler;

        /// <summary>
        /// 图片大小
        /// </summary>
        private int size = 16;

        /// <summary>
        /// 格子的大小
        /// </summary>
        private float step = STEP;

        /// <summary>
        /// 画布长
        /// </summary>
        private float[] WIDTH = new float[] { 160f, 320f, 480f };

        /// <summary>
        /// 画布宽
        /// </summary>
        private float[] HEIGHT = new float[] { 160f, 320f, 480f };

        /// <summary>
        /// 矩形
        /// </summary>
        private RectangleF[,] Rects;

        /// <summary>
        /// 缩放倍数
        /// </summary>
        private float zoom = 1;

        /// <summary>
        /// 框选矩形起点
        /// </summary>
        public Point ptstart = new Point(-10, -10);

        /// <summary>
        /// 框选矩形终点
        /// </summary>
        public Point ptend = new Point(-10, -10);

        /// <summary>
        /// 相应尺寸
        /// </summary>
        private SIZETYPE sizeType;

        public SIZETYPE Sizetype
        {
            get { return this.sizeType; }
            set { this.sizeType = value; }
        }

        /// <summary>
        /// 画布的颜色
        /// </summary>
        private Color[] CanvasColor;

        #endregion

        /// <summary>
        /// Each of the three recognised size types sizes the control and calls Init; for any other
        /// value Init never runs, so Image and CnvsRects stay null and GetColor or SetColor would
        /// fail.
        /// </summary>
        public Canvas(SIZETYPE SType)
        {
            Sizetype = SType;
            // Only the 16 size is placed inside panel1, a scrolling host; the larger sizes must be
            // parented by the caller.
            if (Sizetype == SIZETYPE.SIZE16)
            {
                this.Width = STEP * (int)this.sizeType;
                this.Height = STEP * (int)this.sizeType;
                this.Location = new Point(0, 0);
                this.Size = new Size(160, 160);
                this.SizeMode = PictureBoxSizeMode.AutoSize;
                panel1.Size = new Size(160, 160);
                panel1.AutoScroll = true;
                panel1.BackColor = Color.Transparent;
                panel1.ForeColor = Color.Transparent;
                panel1.Margin = new Padding(0);
                panel1.Controls.Add(this);
                Init();
            }
            else if (Sizetype == SIZETYPE.SIZE32)
            {
                this.Width = STEP * (int)this.sizeType;
                this.Height = STEP * (int)this.sizeType;
                this.Location = new Point(0, 0);
                this.Size = new Size(320, 320);
                this.SizeMode = PictureBoxSizeMode.AutoSize;
                Init();
            }
            else if (Sizetype == SIZETYPE.SIZE48)
            {
                this.Width = STEP * (int)this.sizeType;
                this.Height = STEP * (int)this.sizeType;
                this.Location = new Point(0, 0);
                this.Size = new Size(480, 480);
                this.SizeMode = PictureBoxSizeMode.AutoSize;
                Init();
            }
        }

        public Panel Panel
        {
            get { return panel1; }
            set { this.panel1 = value; }
        }

        public int DrawSize
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }
        public float Step
        {
            get
            {
                return this.step;
            }
            set
            {
                this.step = value;
            }
        }
        /// <summary>
        /// Reads and writes the WIDTH slot that matches the current size type, so each type keeps
        /// its own last width; an unrecognised type reads slot 2 but writes nothing. FHeight
        /// follows the same rule with HEIGHT.
        /// </summary>
        public float FWidth
        {
            get
            {
                if (sizeType == SIZETYPE.SIZE16)
                {
                    return WIDTH[0];
                }
                else if (sizeType == SIZETYPE.SIZE32)
                {
                    return WIDTH[1];
                }
                else
                {
                    return WIDTH[2];
                }
            }
            set
            {
                if (sizeType == SIZETYPE.SIZE16)
                {
                    WIDTH[0] = value;
                }
                else if (sizeType == SIZETYPE.SIZE32)
                {
                    WIDTH[1] = value;
                }
                else if (sizeType == SIZETYPE.SIZE48)
                {
                    WIDTH[2] = value;
                }
            }
        }
        public float FHeight
        {
            get
            {
                if (sizeType == SIZETYPE.SIZE16)
                {
                    return HEIGHT[0];
                }
                else if (sizeType == SIZETYPE.SIZE32)
                {
                    return HEIGHT[1];
                }
                else
                {
                    return HEIGHT[2];
                }
            }
            set
            {
                if (sizeType == SIZETYPE.SIZE16)
                {
                    HEIGHT[0] = value;
                }
                else if (sizeType == SIZETYPE.SIZE32)
                {
                    HEIGHT[1] = value;
                }
                else if (sizeType == SIZETYPE.SIZE48)
                {
                    HEIGHT[2] = value;
                }
            }
        }
        /// <summary>
        /// Setting this only stores the value; Step, the cell rectangles and the control size
        /// follow it only after Init is called again.
        /// </summary>
        public float Zoom
        {
            get { return zoom; }
            set { this.zoom = value; }
        }

        //返回画布图片上的像素
        public Color[,] GetColor()
        {
            // Indexed [column, row], matching CnvsRects and the array SetColor expects, so the two
            // methods round-trip.
            Color[,] cls = new Color[(int)this.Sizetype, (int)this.Sizetype];

            // Pixels are read from a copy of Image, which is disposed at the end, so the displayed
            // image is not touched.
            Bitmap bmp = new Bitmap(this.Image);//bitmap
            float x = 0;
            float y = 0;
            int i = 0;
            int j = 0;
            // As in SetColor, the index bound stops float rounding in the accumulated Step from
            // running past the end of the array.
            for (x = 0; x < this.FWidth && j < (int)this.Sizetype; x += this.Step, j++)
            {
                i = 0;
                for (y = 0; y < this.FHeight && i < (int)this.Sizetype; y += this.Step, i++)
                {
                    // GetPixel takes (x, y), and the inner variable y walks the columns here, so
                    // cls[i, j] is sampled one pixel right of and below the cell's top-left
                    // corner, inside the cell rather than on the 3D border drawn along the image
                    // edge. With zoom 2, Step is 20, so column 3 is read at x = 61.
                    cls[i, j] = bmp.GetPixel((int)y + 1, (int)x + 1);

                }

            }
            bmp.Dispose();
            return cls;
        }

        //根据颜色初始化图片
        public void SetColor(Color[,] lc)
        {
            // Needs Image and Rects from Init; lc must be at least N by N and is read as
            // lc[column, row].
            Graphics g = Graphics.FromImage(this.Image);
            float x;
            int i = 0;
            for (x = 0; x < this.FWidth && i < (int)this.sizeType; x += this.Step, i++)
            {
                float y = 0;
                int j = 0;
                for (y = 0; y < this.FHeight && j < (int)this.sizeType; y += this.Step, j++)
                {
                    // One brush per cell, disposed right after its fill, so no GDI handles build
                    // up across the N×N fills.
                    using (SolidBrush brush = new SolidBrush(lc[i, j]))
                    {
                        g.FillRectangle(brush, Rects[i, j]);
                    }
                }
            }
            // The control repaints later and shows the new cell colours.
            this.Invalidate();
            g.Dispose();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // With N = 16 and zoom 1.5, the canvas is 240 by 240 pixels and Step becomes 15.
            float w = STEP * (int)sizeType;
            float h = STEP * (int)sizeType;
            w *= zoom;
            h *= zoom;
            this.FWidth = w;
            this.FHeight = h;
            this.Size = new Size((int)this.FWidth, (int)this.FHeight);
            this.Step = STEP * zoom;
            Rects = new RectangleF[(int)this.sizeType, (int)this.sizeType];
            // Every call replaces Image with a blank bitmap, so any earlier drawing is lost; a
            // caller that changes zoom must save it with GetColor first and restore it with
            // SetColor.
            Bitmap currBitmap = new Bitmap(this.Width, this.Height);
            this.Image = currBitmap;
            Graphics g = Graphics.FromImage(this.Image);
            float x;
            float y;
            int i = 0;
            int j = 0;

            // Same dual bound as GetColor and SetColor; x comes from i, so Rects[i, j] is column
            // i, row j.
            for (x = 0; x < this.FWidth && i < (int)this.sizeType; x += this.Step, i++)
            {
                j = 0;
                for (y = 0; y < this.FHeight && j < (int)this.sizeType; y += this.Step, j++)
                {
                    Rects[i, j] = new RectangleF(x, y, this.Step, this.Step);
                }
            }
            this.BorderStyle = BorderStyle.None;
            Rectangle rect = this.ClientRectangle;
            rect.Inflate(0, 0);
            // The border is drawn into the bitmap itself, so it is part of the pixel data that
            // GetColor samples and SetColor paints over.
            ControlPaint.DrawBorder3D(g, rect, Border3DStyle.RaisedOuter);

            this.Invalidate();
            g.Dispose();
        }

        /// <summary>
        /// Returns the live array, not a copy; changes made through it affect SetColor, and the
        /// next Init replaces it.
        /// </summary>
        public RectangleF[,] CnvsRects
        {
            get
            {
                return this.Rects;
            }
        }
        /// <summary>
        /// A value of (-10, -10) means no selection point yet; RaisePictureBoxImageChange stays
        /// silent until both points differ from it.
        /// </summary>
        public Point ptStart
        {
            get { return this.ptstart; }
            set { this.ptstart = value; }
        }
        public Point ptEnd
        {
            get { return this.ptend; }
            set { this.ptend = value; }
        }

        public new Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }
        /// <summary>
        /// Null until a caller assigns an array; nothing in Canvas fills it.
        /// </summary>
        public Color[] CnvsCols
        {
            get
            {
                if (CanvasColor != null)
                {
                    return CanvasColor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                CanvasColor = value;
            }
        }

        /// <summary>
        /// Repaints first, then notifies subscribers, so handlers see the image as it is now drawn.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RaisePictureBoxImageChange();
        }
        private void RaisePictureBoxImageChange()
        {
            EventImageArgs ex = new EventImageArgs(this.Image, this.ptStart, this.ptEnd);
            Point p = this.ptStart;
            // Start is checked first, then end; if either still holds the sentinel, no event is
            // raised.
            if (!p.Equals(new Point(-10, -10)))
            {
                p = this.ptEnd;
                if (!p.Equals(new Point(-10, -10)))
                {
                    OnRaisePictureBoxImageChange(ex);
                }
            }
        }

        /// <summary>
        /// Subclasses may override this to act on or filter the event; the args hold the Image
        /// reference itself, not a copy.
        /// </summary>
        protected virtual void OnRaisePictureBoxImageChange(EventImageArgs ea)
        {
            if (pictureBoxImageChangeHandler != null)
                pictureBoxImageChangeHandler(this, ea);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Canvas));
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // resourceCanvas1
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// 传递图片过去
    /// </summary>
    public class EventImageArgs : EventArgs
    {
        private System.Drawing.Image image;
        private System.Drawing.Point pointStart;
        private System.Drawing.Point pointEnd;

        #region 属性
        public System.Drawing.Image Image
        {
            get { return this.image; }
            set { this.image = value; }
        }
        public System.Drawing.Point ptStart
        {
            get { return this.pointStart; }
            set { this.pointStart = value; }
        }
        public System.Drawing.Point ptEnd
        {
            get { return this.pointEnd; }
            set { this.pointEnd = value; }
        }
        #endregion

        public EventImageArgs(System.Drawing.Image img, System.Drawing.Point sp, System.Drawing.Point ep)
        {
            this.image = img; this.pointStart = sp; this.pointEnd = ep;
        }
    }
}
