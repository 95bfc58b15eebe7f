/*
 * Hosts the 16×16 icon canvas and turns mouse gestures into edits according to the current Element
 * tool. MouseDown starts a stroke, MouseMove tracks it with rubber-band outlines drawn reversibly
 * on screen, and MouseUp commits the shape into the canvas image, then snaps it to whole cells
 * through GetDrawedPixelPosition and CanvasBlockFill. The helpers share one Graphics field g,
 * which is recreated over Canvas.Image and disposed within a handler, and they share the palette
 * entry CAry[ROW, COL] as the drawing colour. ptStart and ptEnd use -1 to mean no point yet, and
 * drawFlag marks an active stroke; for PolyLine drawFlag stays set so that segments chain until a
 * right click. After an edit the preview form reloads the main form's bitmap, and frm and
 * ColorPick must be assigned before Load runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ColorPicker;

namespace IconDraw {
    /// <summary>
    /// 基本フォーム
    /// </summary>
    public partial class Form16 : Form {
        /// <summary>
        /// ドラッグしているかどうかを真偽値で返す
        /// </summary>
        private bool drag;

        /// <summary>
        /// ドローフラグ
        /// </summary>
        private bool drawFlag;

        /// <summary>
        /// ドラッグ始点x
        /// </summary>
        private int x0;

        /// <summary>
        /// ドラッグ始点y
        /// </summary>
        private int y0;

        /// <summary>
        /// ドラッグ終点x
        /// </summary>
        private int x;

        /// <summary>
        /// ドラッグ終点y
        /// </summary>
        private int y;

        /// <summary>
        /// ドラッグ幅
        /// </summary>
        private int cx;

        /// <summary>
        /// ドラッグ高さ
        /// </summary>
        private int cy;

        /// <summary>
        /// 描画開始座標
        /// </summary>
        private Point ptStart;

        /// <summary>
        /// 描画終了座標
        /// </summary>
        private Point ptEnd;

        /// <summary>
        /// 直線用のペン
        /// </summary>
        private Pen drawPen;

        /// <summary>
        /// 矩形配列
        /// </summary>
        private RectangleF[,] Rects;

        /// <summary>
        /// 色選択フォーム
        /// </summary>
        public ColorPick ColorPick;

        /// <summary>
        /// 親フォーム
        /// </summary>
        public MainForm frm;

        /// <summary>
        /// グラフィックスオブジェクト
        /// </summary>
        private Graphics g;

        /// <summary>
        /// 長方形x座標
        /// </summary>
        private int rx;

        /// <summary>
        /// 長方形y座標
        /// </summary>
        private int ry;

        /// <summary>
        /// 長方形横縦サイズ
        /// </summary>
        private int rw;
        /// <summary>
        /// Height of the box MouseUp builds for Rect and Ellipse; like rw it is an absolute
        /// difference, so it is never negative.
        /// </summary>
        private int rh;

        /// <summary>
        /// 消しゴム始点
        /// </summary>
        private Point Erasepoint;
        private RectangleF Eraserect;

        /// <summary>
        /// マウスをクリックした時点での色
        /// </summary>
        private Color MouseDownColor;

        /// <summary>
        /// ぬりつぶし用
        /// </summary>
        private DrawFill df;

        /// <summary>
        /// 色選択用2次元配列
        /// </summary>
        private ColorAry CAry;

        /// <summary>
        /// プレビューフォーム
        /// </summary>
        private PreViewForm pv = new PreViewForm();

        /// <summary>
        /// 選択行
        /// </summary>
        public int ROW;

        /// <summary>
        /// 選択列
        /// </summary>
        public int COL;

        /// <summary>
        /// 描画要素を設定するプロパティ
        /// </summary>
        private Element element = Element.None;


        /// <summary>
        /// InitializeComponent must run first because Canvas returns canvas1, which it creates; the
        /// client area is then cut to the 160×160 canvas, replacing the designer size.
        /// </summary>
        public Form16() {
            InitializeComponent();
            ClientSize = new Size(160 , 160);
            // Rects holds the canvas's per-cell rectangles; the helpers here scan its first 16×16
            // entries to map a mouse point to a cell (i, j).
            Rects = Canvas.CnvsRects;
            Canvas.SizeMode = PictureBoxSizeMode.AutoSize;
            Canvas.MouseDown += Canvas_MouseDown;
            Canvas.MouseMove += Canvas_MouseMove;
            Canvas.MouseUp += Canvas_MouseUp;
            Canvas.Paint += Canvas_Paint;
        }

        /// <summary>
        /// ペイントイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_Paint(object sender, PaintEventArgs e) {
            // Draws only the live preview shape onto the paint surface while a drag is in
            // progress; nothing reaches Canvas.Image here. The pen is rebuilt on each paint so it
            // follows palette changes.
            g = e.Graphics;
            drawPen = new Pen(new SolidBrush(CAry[ROW , COL]) , 1.0f);
            if (drag) {
                switch (element) {
                    case Element.Line:
                        g.DrawLine(drawPen , x0 , y0 , x , y);
                        break;
                    case Element.Ellipse:
                        // cx and cy come from MouseMove as the signed offset from the press point;
                        // for example, a press at (40, 30) with the cursor at (70, 50) gives a
                        // 30×20 box.
                        g.DrawEllipse(drawPen , x0 , y0 , cx , cy);
                        break;
                    case Element.Rect:
                        g.DrawRectangle(drawPen , x0 , y0 , cx , cy);
                        break;
                }
            }
        }

        #region 厄介なプロパティ
        /// <summary>
        /// 描画要素を取得、設定するプロパティ
        /// </summary>
        public Element Element {
            get {
                return element;
            }
            set {
                element = value;
            }
        }

        /// <summary>
        /// 消しゴムの座標情報を取得するプロパティ
        /// </summary>
        public Point ErasePoint {
            // Holds the cell indices (i, j) of the last cell the eraser hit, not pixel
            // coordinates; ErasePaint sets it before it calls the main form's erase.
            get {
                return Erasepoint;
            }
            private set {
                Erasepoint = value;
            }
        }

        /// <summary>
        /// 消しゴムの座標情報を取得するプロパティ
        /// </summary>
        public RectangleF EraseRect {
            get {
                return Eraserect;
            }
            private set {
                Eraserect = value;
            }
        }

        /// <summary>
        /// キャンバスを設定するプロパティ
        /// </summary>
        public Canvas Canvas {
            get {
                return canvas1;
            }
            set {
                canvas1 = value;
            }
        }

        /// <summary>
        /// プレビューフォームを設定するプロパティ
        /// </summary>
        public PreViewForm PreView {
            get {
                return pv;
            }
            set {
                pv = value;
            }
        }
        #endregion

        #region フォームイベント

        /// <summary>
        /// リサイズイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form16_Resize(object sender , EventArgs e) {
            // Centres the canvas in the client area using its zoomed 160-pixel size. With the
            // designer's 213×187 client and Zoom 1, the offsets are 53 and 27, which gives
            // location (26, 13); a client smaller than the canvas gives negative offsets.
            Size fsize = ClientSize;
            int Bwidth = fsize.Width - (int)(160.0f * Canvas.Zoom);
            int Bheight = fsize.Height - (int)(160.0f * Canvas.Zoom);
            Canvas.Location = new Point(Bwidth / 2 , Bheight / 2);
        }

        /// <summary>
        /// マウスダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_MouseDown(object sender , MouseEventArgs e) {
            // Each of the three mouse handlers does nothing unless the main form's draw-button
            // check passes.
            if (!frm.DrawButtonCheckedCheck()) {
                return;
            }
            // The pen and Graphics are set up before the tool branches because FreePaint draws
            // through the shared g.
            drawPen = new Pen(new SolidBrush(CAry[ROW , COL]) , 1.0f);
            g = Graphics.FromImage(Canvas.Image);
            // A right click ends the current stroke or polyline chain. Redrawing the last rubber
            // line at the same points removes it from the screen, and clearing drawFlag makes
            // later moves be ignored.
            if (e.Button == MouseButtons.Right) {
                drawFlag = false;
                if (ptEnd.X != -1) {
                    DrawRubberLine(ptStart , ptEnd);
                }
                if (element == Element.Eraser) {
                    Canvas.Refresh();
                }
                if (g != null) {
                    g.Dispose();
                }
                return;
            }
            // Records the press point; MouseMove measures cx and cy from x0 and y0, and the Line
            // and Rect commits in MouseUp draw from it.
            Point point = new Point(e.X , e.Y);
            x0 = point.X;
            y0 = point.Y;
            // The drag end starts at the click, so a click without a move keeps no end point
            // from the last stroke.
            x = x0;
            y = y0;
            drag = true;

            Canvas.ptStart = e.Location;

            if (element == Element.Fill) {
                FillPaint(e.Location);
            }

            if (element == Element.Free) {
                FreePaint(e.Location);
            }

            if (element == Element.Eraser) {
                ErasePaint(e.Location);
            }

            // row and col start at 0, and SpoitPoint only overwrites them on a palette match, so a
            // sampled colour that is not in the palette selects entry [0, 0]. The picker is then
            // set to the chosen entry.
            if (element == Element.SPoit) {
                int row = 0;
                int col = 0;

                SpoitPoint(e.Location , CAry , ref row , ref col);
                ROW = row;
                COL = col;
                ColorPick.CustomColorPicker.ColorSet(CAry[ROW , COL]);
            }

            // Only a fresh stroke resets ptStart. During a polyline chain drawFlag is still set,
            // so the new segment starts where the last one ended. A ptEnd of -1 marks that no
            // rubber line is on screen yet.
            if (!drawFlag) {//巡回中でなければ巡回開始
                ptStart.X = e.X;
                ptStart.Y = e.Y;
                drawFlag = true;
                ptEnd.X = -1;
                ptEnd.Y = -1;
            }
            // Disposes the Graphics made above; later steps build their own.
            g.Dispose();
        }

        /// <summary>
        /// マウスムーブイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_MouseMove(object sender , MouseEventArgs e) {
            if (!frm.DrawButtonCheckedCheck()) {
                return;
            }
            // A move counts only inside a stroke that MouseDown started and that neither MouseUp
            // nor a right click has ended.
            if (!drawFlag) {
                return;
            }
            Point point = new Point(e.X , e.Y);
            x = point.X;
            y = point.Y;
            // cx and cy are signed, so dragging up or to the left gives negative sizes.
            cx = x - x0;
            cy = y - y0;

            // Invalidate leads to Canvas_Paint, which draws the preview shape from the values just
            // stored.
            if (drag) {
                Canvas.Invalidate();
            }

            Point p = new Point();
            p.X = e.X;
            p.Y = e.Y;

            switch (element) {
                // The old rubber line is drawn again at ptEnd to remove it, and then the new one
                // is drawn to the cursor; the -1 check skips the removal on the first move.
                // PolyLine does the same.
                case Element.Line:
                    if (ptEnd.X != -1) {
                        DrawRubberLine(ptStart , ptEnd);
                    }
                    ptEnd = p;
                    Canvas.ptEnd = ptEnd;
                    DrawRubberLine(ptStart , p);
                    break;

                case Element.PolyLine:
                    if (ptEnd.X != -1) {
                        DrawRubberLine(ptStart , ptEnd);
                    }
                    ptEnd = p;
                    Canvas.ptEnd = ptEnd;
                    DrawRubberLine(ptStart , p);
                    break;

                // A fresh Graphics is needed because the one from MouseDown is already disposed;
                // each move paints the cell under the cursor.
                case Element.Free:
                    g = Graphics.FromImage(Canvas.Image);
                    FreePaint(e.Location);
                    g.Dispose();
                    break;

                case Element.Eraser:
                    ErasePaint(e.Location);
                    break;

                // Rect and Ellipse both show a dashed rubber rectangle; for the ellipse it is the
                // bounding box. The old frame is removed the same way as the rubber line.
                case Element.Rect:
                case Element.Ellipse:
                    if (ptEnd.X != -1) {
                        DrawRubberRectangle(ptStart , ptEnd);
                    }
                    ptEnd = p;
                    //ちらつき対策
                    pv.PictBox.Image = frm.GetBitmap();
                    pv.PictBox.Refresh();
                    DrawRubberRectangle(ptStart , p);
                    break;
            }
            g.Dispose();
        }

        /// <summary>
        /// マウスアップイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_MouseUp(object sender , MouseEventArgs e) {
            if (!frm.DrawButtonCheckedCheck()) {
                return;
            }
            // A right click only ends the chain, which MouseDown has done.
            if (e.Button == MouseButtons.Right) {
                return;
            }

            // Single-click and freehand tools end the stroke here and push the edited bitmap to
            // the preview.
            if (element == Element.Free || element == Element.Eraser
                        || element == Element.Fill || element == Element.SPoit) {
                drawFlag = false;
                Canvas.Refresh();
                pv.PictBox.Image = frm.GetBitmap();
                pv.PictBox.Refresh();
            }

            // ptEnd now becomes the release point, which PolyLine, Rect and Ellipse use below.
            g = Graphics.FromImage(Canvas.Image);
            ptEnd.X = e.X;
            ptEnd.Y = e.Y;

            switch (element) {
                // The line itself is committed in the second switch; this step refreshes the
                // preview and ends the stroke.
                case Element.Line:
                    pv.PictBox.Image = frm.GetBitmap();
                    pv.PictBox.Refresh();
                    drawFlag = false;
                    break;

                // Each segment is written into the image from ptStart to the release point, and
                // then ptStart moves to that point. drawFlag stays true, so the next click and
                // drag continues the chain.
                case Element.PolyLine:
                    g.DrawLine(drawPen , ptStart , ptEnd);
                    CanvasBlockFill();
                    Canvas.Refresh();
                    pv.PictBox.Image = frm.GetBitmap();
                    pv.PictBox.Refresh();
                    ptStart.X = ptEnd.X;
                    ptStart.Y = ptEnd.Y;
                    break;

                // Orders the two corners into a top-left origin and a positive size. For example,
                // start (50, 40) and end (20, 70) give rx 20, ry 40, rw 30 and rh 30.
                case Element.Rect:
                    if (ptStart.X < ptEnd.X) {
                        rx = ptStart.X;
                    } else {
                        rx = ptEnd.X;
                    }
                    if (ptStart.Y < ptEnd.Y) {
                        ry = ptStart.Y;
                    } else {
                        ry = ptEnd.Y;
                    }
                    rw = Math.Abs(ptEnd.X - ptStart.X);
                    rh = Math.Abs(ptEnd.Y - ptStart.Y);
                    g.DrawRectangle(drawPen , rx , ry , rw , rh);
                    CanvasBlockFill();
                    Canvas.Refresh();
                    drawFlag = false;
                    break;

                // Only the box is computed here; the ellipse is drawn in the second switch from
                // rx, ry, rw and rh.
                case Element.Ellipse:
                    if (ptStart.X < ptEnd.X) {
                        rx = ptStart.X;
                    } else {
                        rx = ptEnd.X;
                    }
                    if (ptStart.Y < ptEnd.Y) {
                        ry = ptStart.Y;
                    } else {
                        ry = ptEnd.Y;
                    }
                    rw = Math.Abs(ptEnd.X - ptStart.X);
                    rh = Math.Abs(ptEnd.Y - ptStart.Y);
                    drawFlag = false;
                    break;


            }
            drawPen.Dispose();
            g.Dispose();
            // The committed line and rectangle use the last mouse move position, not the mouse up
            // point; the ellipse uses the box worked out above.
            cx = x - x0;
            cy = y - y0;
            // A new pen in the same palette colour replaces the disposed one.
            drawPen = new Pen(CAry[ROW , COL] , 1.0f);
            Canvas.ptEnd = ptEnd;
            g = Graphics.FromImage(Canvas.Image);
            // Commits the shape into Canvas.Image; CanvasBlockFill then fills the cells that hold
            // the stroke's colour, so the shape matches the cell grid.
            switch (element) {
                case Element.Line:
                    g.DrawLine(drawPen , x0 , y0 , x , y);
                    CanvasBlockFill();
                    Canvas.Refresh();
                    break;
                case Element.Ellipse:
                    g.DrawEllipse(drawPen , rx , ry , rw , rh);
                    CanvasBlockFill();
                    Canvas.Refresh();
                    break;
                case Element.Rect:
                    g.DrawRectangle(drawPen , x0 , y0 , cx , cy);
                    CanvasBlockFill();
                    Canvas.Refresh();
                    break;
                
            }
            g.Dispose();
            // Clearing drag stops Canvas_Paint from drawing the preview; DrawGraph then redraws
            // the grid lines that the fills covered.
            drag = false;
            CanvasBlockFill();
            Canvas.Refresh();
            pv.PictBox.Image = frm.GetBitmap();
            pv.PictBox.Refresh();
            pv.Refresh();
            DrawGraph();
        }
        #endregion

        /// <summary>
        /// ラバー線を描画して戻す
        /// </summary>
        /// <param name="p1">開始座標</param>
        /// <param name="p2">終了座標</param>
        private void DrawRubberLine(Point p1, Point p2) {
            // ControlPaint.DrawReversibleLine works in screen coordinates, so both ends are
            // converted from canvas client coordinates. Drawing the same line twice restores the
            // screen, which is how callers remove the previous rubber line.
            p1 = Canvas.PointToScreen(p1);
            p2 = Canvas.PointToScreen(p2);
            ControlPaint.DrawReversibleLine(p1, p2, Canvas.BackColor);
        }

        /// <summary>
        /// ラバー矩形を描画して戻す
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        private void DrawRubberRectangle(Point p1, Point p2) {
            // Converts the points to screen coordinates and orders the corners, since the frame is
            // built as a Rectangle with a top-left origin and a non-negative size; a second call
            // with the same points removes the frame.
            p1 = Canvas.PointToScreen(p1);
            p2 = Canvas.PointToScreen(p2);
            Rectangle r = new Rectangle();
            if (p1.X < p2.X) {
                r.X = p1.X;
            } else {
                r.X = p2.X;
            }
            if (p1.Y < p2.Y) {
                r.Y = p1.Y;
            } else {
                r.Y = p2.Y;
            }
            r.Width = Math.Abs(p2.X - p1.X);
            r.Height = Math.Abs(p2.Y - p1.Y);
            ControlPaint.DrawReversibleFrame(r , Canvas.BackColor , FrameStyle.Dashed);
            g.Dispose();
        }

        /// <summary>
        /// グラフを描画
        /// </summary>
        public void DrawGraph() {
            // Draws 128 vertical and 128 horizontal black lines Step pixels apart over the image;
            // lines past its edge are clipped. With Step 10, the lines at 0 through 150 fall
            // inside a 160-pixel image.
            g = Graphics.FromImage(Canvas.Image);
            float Step = Canvas.Step;
            for (int i = 0 ; i < 128 ; i++) {
                g.DrawLine(Pens.Black , new PointF(i * Step , 0) , new PointF(i * Step , Canvas.FHeight));
            }
            for (int i = 0 ; i < 128 ; i++) {
                g.DrawLine(Pens.Black , new PointF(0 , i * Step) , new PointF(Canvas.FWidth , i * Step));
            }
            Canvas.Invalidate();
            g.Dispose();
        }

        /// <summary>
        /// フリー描画
        /// </summary>
        /// <param name="p">筆の場所</param>
        private void FreePaint(Point p) {
            // Scans the 16×16 cells. The cell containing p is filled with the current colour and
            // re-outlined in black so the grid stays visible, and the preview is refreshed. The
            // caller must supply a live g. RectangleF.Contains includes the left and top edges but
            // not the right and bottom ones, so a point on a shared edge hits only one cell.
            for (int i = 0 ; i < 16 ; i++) {
                for (int j = 0 ; j < 16 ; j++) {
                    if (Rects[i , j].Contains(p)) {
                        using (SolidBrush brush = new SolidBrush(CAry[ROW , COL])) {
                            g.FillRectangle(brush , Rects[i , j]);
                        }
                        g.DrawRectangle(Pens.Black , Rects[i , j].X , Rects[i , j].Y , Rects[i , j].Width , Rects[i , j].Height);
                        Canvas.Invalidate();
                        pv.PictBox.Image = frm.GetBitmap();
                        pv.PictBox.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// スポイド描画
        /// </summary>
        /// <param name="p">位置座標</param>
        /// <param name="c">二次元配列</param>
        /// <param name="x">行</param>
        /// <param name="y">列</param>
        private void SpoitPoint(Point p , ColorAry c , ref int x , ref int y) {
            // Finds the cell under p and reads the pixel at (i, j) of a copy of the main form's
            // bitmap, so that bitmap is indexed one pixel per cell. It then searches the palette
            // for an equal ARGB value. The last match wins; with no match, x and y are left as
            // passed in.
            Color color;
            for (int i = 0 ; i < 16 ; i++) {
                for (int j = 0 ; j < 16 ; j++) {
                    if (Rects[i , j].Contains(p)) {
                        using (Bitmap bmap = new Bitmap(frm.GetBitmap())) {
                            color = bmap.GetPixel(i , j);
                        }
                        for (int a = 0 ; a < c.RSize ; a++) {
                            for (int b = 0 ; b < c.CSize ; b++) {
                                if (c[a , b].ToArgb() == color.ToArgb()) {
                                    x = a;
                                    y = b;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 塗りつぶし
        /// </summary>
        /// <param name="p"></param>
        private void FillPaint(Point p) {
            // For the cell under p, takes the colour at that cell from a copy of the main form's
            // bitmap, runs DrawFill.PaintCan from (i, j) with the current palette colour, and
            // hands the result back through SetBitmap.
            for (int i = 0 ; i < 16 ; i++) {

                for (int j = 0 ; j < 16 ; j++) {

                    if (Rects[i , j].Contains(p)) {
                        Bitmap bufBmp = new Bitmap(frm.GetBitmap());
                        MouseDownColor = frm.MouseDownColor(bufBmp , i , j);
                        df = new DrawFill(ref bufBmp , 16 , MouseDownColor);
                        df.PaintCan(i , j , CAry[ROW , COL]);
                        frm.SetBitmap(bufBmp);
                        Canvas.Refresh();
                        bufBmp.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 消しゴム
        /// </summary>
        /// <param name="p"></param>
        private void ErasePaint(Point p) {
            // Stores the hit cell's indices in Erasepoint before asking the main form to erase; a
            // point outside every cell leaves the previous value in place. The preview then
            // reloads.
            for (int i = 0 ; i < 16 ; i++) {
                for (int j = 0 ; j < 16 ; j++) {
                    if (Rects[i , j].Contains(p)) {
                        Erasepoint = new Point(i , j);
                    }
                }
            }
            frm.RectImageErase();
            pv.PictBox.Image = frm.GetBitmap();
            pv.PictBox.Refresh();
            pv.Refresh();
        }

        /// <summary>
        /// 矩形
        /// </summary>
        private void CanvasBlockFill() {
            // Fills each cell returned by GetDrawedPixelPosition with the current colour. A null
            // result, which comes back while ptStart or ptEnd is still -1, leaves the image
            // untouched.
            Point[] p = GetDrawedPixelPosition();
            if (p == null) {
                return;
            }
            g = Graphics.FromImage(Canvas.Image);
            for (int i = 0 ; i < p.Length ; i++) {
                using (SolidBrush brush = new SolidBrush(CAry[ROW , COL])) {
                    g.FillRectangle(brush , Rects[p[i].X , p[i].Y]);
                }
            }
            Canvas.Invalidate();
            g.Dispose();
        }

        /// <summary>
        /// 描かれているピクセルの位置を取得する
        /// </summary>
        /// <returns></returns>
        private Point[] GetDrawedPixelPosition() {
            // (-1, -1) marks an unset point, so no cells are reported.
            if (ptEnd.Equals(new Point(-1 , -1)) ||
                ptStart.Equals(new Point(-1 , -1))) {
                return null;
            }

            RectInPointPos RectPos;
            WidthHeight WidthAndHeight;

            Bitmap bmap = new Bitmap(Canvas.Image);

            PointF[,] ps = new PointF[(int)Canvas.Step , (int)Canvas.Step];

            // RectInPointPos and CheckRect supply the scan origin and the width and height that
            // bound the cell loops.
            RectPos = new RectInPointPos(ptStart , ptEnd);
            WidthAndHeight = RectPos.CheckRect();

            List<Point> list = new List<Point>();
            // The first cell index is the start coordinate divided by Step and then multiplied by
            // the integer Zoom; with Step 10 and Zoom 1, a start x of 35 gives cell 3.
            for (int i = (int)RectPos.pStart.X / (int)Canvas.Step * (int)Canvas.Zoom ;
                i < (int)WidthAndHeight.Width / ((int)Canvas.Step * (int)Canvas.Zoom) ;
                i++) {
                for (
                    int j = (int)RectPos.pStart.Y / (int)Canvas.Step * (int)Canvas.Zoom ;
                    j < (int)WidthAndHeight.Height / ((int)Canvas.Step * (int)Canvas.Zoom) ;
                    j++) {
                    // Samples the cell's pixels at offsets 1 to Step-1 from its corner. A cell is
                    // listed once when any sample's Color.Name equals the current colour's
                    // Color.Name.
                    for (int k = 1 ; k < ps.GetLength(0) ; k++) {
                        for (int l = 1 ; l < ps.GetLength(1) ; l++) {
                            ps[k , l] = new PointF((Rects[i , j]).Location.X + k ,
                                                    (Rects[i , j]).Location.Y + l);

                            Color c = CAry[ROW , COL];
                            if (c.Name == bmap.GetPixel((int)ps[k , l].X , (int)ps[k , l].Y).Name) {
                                if (!list.Contains(new Point(i , j))) {
                                    list.Add(new Point(i , j));
                                }
                            }

                        }
                    }
                }
            }
            bmap.Dispose();
            return list.ToArray();
        }

        /// <summary>
        /// フォームロード時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form16_Load(object sender, EventArgs e) {
            // Subscribes to palette changes, binds CAry to the picker's palette, shows the preview
            // owned by the main form, loads the preview image and draws the grid; frm and
            // ColorPick must be set beforehand.
            ColorPick.CustomColorPicker.ColorChanged += CustomColorPicker_ColorChanged;
            CAry = ColorPick.CustomColorPicker.ColorAry;
            pv.Show(frm);
            pv.PictBox.Image = frm.GetBitmap();
            pv.PictBox.Refresh();
            DrawGraph();

        }

        //色が変更された場合、パレットの色も変わる
        private void CustomColorPicker_ColorChanged(object sender, ColorChangedEventArgs e) {
            // GetColorIndex runs before the palette entry is overwritten, so it sees the old
            // colour. The points it returns are repainted with the new colour in a bitmap copy,
            // the copy is handed back through SetFromBitmapColor, and the changed entry becomes
            // the drawing colour.
            CustomColorPicker ccp = (CustomColorPicker)sender;
            Bitmap bmp = new Bitmap(frm.GetBitmap());
            Point[] SamePoints;
            SamePoints = frm.GetColorIndex(bmp , CAry , ccp.ROW , ccp.COL);
            CAry[ccp.ROW , ccp.COL] = e.Color;
            if (SamePoints != null && SamePoints.Length != 0) {
                foreach (Point p in SamePoints) {
                    bmp.SetPixel(p.X , p.Y , CAry[ccp.ROW , ccp.COL]);
                }
            }

            frm.SetFromBitmapColor(bmp);
            pv.PictBox.Image = frm.GetBitmap();
            pv.Refresh();
            bmp.Dispose();
            ROW = ccp.ROW;
            COL = ccp.COL;
        }

        /// <summary>
        /// Closes the preview and disposes it, together with its picture box, when this form
        /// closes.
        /// </summary>
        private void Form16_FormClosing(object sender , FormClosingEventArgs e) {
            pv.Close();
            pv.PictBox.Dispose();
            pv.Dispose();
        }
    }
}
