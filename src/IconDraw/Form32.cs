/*
 * Handles mouse drawing on a 32×32 cell canvas for one icon. MouseDown records the start and
 * applies the one-click tools (fill, free line, eraser, eyedropper). MouseMove tracks the pointer,
 * draws reversible rubber-band outlines on screen and paints free or erase strokes. MouseUp draws
 * lines, rectangles and ellipses into Canvas.Image and widens them to whole cells with
 * CanvasBlockFill. Pixel data passes through frm, whose GetBitmap and SetBitmap convert between
 * cells and a real-size bitmap, and most steps refresh the preview from GetBitmap. CAry, the
 * picker's palette, with ROW and COL, gives the current colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.IconLib;
using System.Windows.Forms;
using System.Collections.Generic;
using ColorPicker;

namespace IconDraw
{
	/// <summary>
	/// Editing window for the 32×32 grid. Mouse handlers do nothing unless frm reports a checked
	/// draw button. frm and ColorPick must be assigned before Load, which reads CAry from the
	/// picker.
	/// </summary>
	public class Form32 : System.Windows.Forms.Form
	{
		// 描画用位置
		private int x0;
		/// <summary>
		/// With x0 above, this is the canvas point where the left button went down. x, y is the
		/// latest pointer position, and cx, cy is its offset from that start. Paint and the
		/// rectangle step in MouseUp use cx, cy as width and height, so they are negative when the
		/// drag goes up or left.
		/// </summary>
		private int y0;
		private int x;
		private int y;
		private int cx;
		private int cy;

		// ドラッグ中
		private bool drag = false;
		// 描画開始判定
		private bool drawFlag = false;

		// ゴム線用の座標
		private System.Drawing.Point ptStart;
		/// <summary>
		/// ptStart and ptEnd are the rubber-band ends in canvas coordinates. A ptEnd.X of -1 means
		/// no outline is on screen yet, so the next move draws without first erasing one.
		/// </summary>
		private System.Drawing.Point ptEnd;
		private Pen drawPen;

		/// <summary>
		/// The code treats the first index of a cell as bitmap x and the second as y. FillPaint and
		/// SpoitPoint pass the cell indices straight to pixel calls.
		/// </summary>
		private System.Drawing.RectangleF[,] Rects;

		/// <summary>
		/// The main form that owns this editor. It reports whether a tool button is checked and
		/// converts between cells and bitmaps. It must be set before Load and before any mouse
		/// event.
		/// </summary>
		public MainForm frm;

		private Graphics g;
		/// <summary>
		/// The current tool, set by MainForm through the Element property when a tool button is
		/// checked.
		/// </summary>
		private Element element = Element.None;

		/// <summary>
		/// The cell last hit by the eraser, as (first index, second index). MainForm.RectImageErase
		/// reads it through ErasePoint.
		/// </summary>
		private System.Drawing.Point Erasepoint;

		private System.Drawing.RectangleF Eraserect;

		/// <summary>
		/// The colour of the pixel under a fill click. DrawFill replaces the region of this colour.
		/// </summary>
		private System.Drawing.Color MouseDownColor = new Color();

		private DrawFill df;

		/// <summary>
		/// Shows GetBitmap at real size. It is shown in Load and closed together with this form.
		/// </summary>
		private PreViewForm pv = new PreViewForm();
		
		public ColorPicker.ColorPick ColorPick;
		
		/// <summary>
		/// The normalised box of the last rectangle or ellipse. Its corner is the smaller
		/// coordinate on each axis and its size is the absolute difference. For example, start (50,
		/// 40) and end (20, 60) give the box (20, 40, 30, 20).
		/// </summary>
		private int rx;
		private int ry;
		private int rw;
		private int rh;
		
		private ColorPicker.ColorAry CAry;
		
		/// <summary>
		/// Index into CAry of the drawing colour. The eyedropper and palette edits set it.
		/// </summary>
		public int ROW = 0;
		public int COL = 0;
		private System.ComponentModel.IContainer components;
		private IconDraw.Canvas canvas2;
		public Form32()
		{
			InitializeComponent();
			ClientSize = new Size(320, 320);
			
			// Must follow InitializeComponent, which creates canvas2; Rects holds the 32×32 cell
			// rectangles.
			Rects = Canvas.CnvsRects;

			Canvas.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			
			// Each handler except Paint returns at once while no tool button is checked.
			Canvas.MouseDown += new MouseEventHandler(Canvas_MouseDown);
			Canvas.MouseMove += new MouseEventHandler(Canvas_MouseMove);
			Canvas.MouseUp += new MouseEventHandler(Canvas_MouseUp);
			Canvas.Paint += new PaintEventHandler(Canvas_Paint);
			
			DrawGraph();
		}
		private void Canvas_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			// The pen is taken from the current palette entry on every paint, so a colour change
			// shows at the next repaint.
			drawPen = new Pen(new SolidBrush(CAry[ROW, COL]), 1.0F);
			
			if(drag == true)
			{
				switch(element)
				{
					case Element.Line:
						g.DrawLine(drawPen, x0, y0, x, y);
						break;
					case Element.PolyLine:
						break;
						case Element.Free:
						break;
					case Element.Rect:
						g.DrawRectangle(drawPen, x0, y0, cx, cy);
						break;
					case Element.Ellipse:
						g.DrawEllipse(drawPen, x0, y0, cx, cy);
						break;
				}
			}
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form32));
			this.canvas2 = new IconDraw.Canvas(SIZETYPE.SIZE32);
			((System.ComponentModel.ISupportInitialize)(this.canvas2)).BeginInit();
			this.SuspendLayout();
			// 
			// canvas2
			// 
			this.canvas2.BackColor = System.Drawing.Color.Transparent;
			this.canvas2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("canvas2.BackgroundImage")));
			this.canvas2.CnvsCols = null;
			this.canvas2.DrawSize = 32;
			this.canvas2.FHeight = 320F;
			this.canvas2.FWidth = 320F;
			this.canvas2.Image = ((System.Drawing.Image)(resources.GetObject("canvas2.Image")));
			this.canvas2.Location = new System.Drawing.Point(12, 12);
			this.canvas2.Name = "canvas2";
			this.canvas2.ptEnd = new System.Drawing.Point(-10, -10);
			this.canvas2.ptStart = new System.Drawing.Point(-10, -10);
			this.canvas2.Size = new System.Drawing.Size(320, 320);
			this.canvas2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.canvas2.Sizetype = IconDraw.SIZETYPE.SIZE32;
			this.canvas2.Step = 10F;
			this.canvas2.TabIndex = 0;
			this.canvas2.TabStop = false;
			this.canvas2.Zoom = 1F;
			// 
			// Form32
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ControlDark;
			this.ClientSize = new System.Drawing.Size(352, 335);
			this.ControlBox = false;
			this.Controls.Add(this.canvas2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form32";
			this.ShowIcon = false;
			this.Text = "Form32";
			this.Load += new System.EventHandler(this.Form32_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form32_FormClosing);
			this.Resize += new System.EventHandler(this.Form32_Resize);
			((System.ComponentModel.ISupportInitialize)(this.canvas2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		/// <summary>
		/// MainForm.SetElement writes this when a tool button is checked.
		/// </summary>
		public Element Element
		{
			get{return element;}
			set{element = value;}
		}
		public Canvas Canvas
		{
			set{canvas2 = value;}
			get{return canvas2;}
		}
		/// <summary>
		/// Centres the canvas. With ClientSize 352×335 and Zoom 1 it lands at (16, 7); a client
		/// area smaller than the scaled canvas gives negative offsets.
		/// </summary>
		private void Form32_Resize(object sender, System.EventArgs e)
		{
			System.Drawing.Size size = this.ClientSize;
			int x = size.Width -(int)(320 * Canvas.Zoom);
			int y = size.Height -(int)(320 * Canvas.Zoom);
			Canvas.Location = new Point(x / 2, y / 2);
		}
		public System.Drawing.Point ErasePoint
		{
			get{return Erasepoint;}
			private set{Erasepoint = value;}
		}
		public System.Drawing.RectangleF EraseRect
		{
			get{return Eraserect;}
			private set{Eraserect = value;}
		}
		public PreViewForm PreView
		{
			set{pv = value;}
			get{return pv;}
		}
		private void Canvas_MouseDown(object sender,
			System.Windows.Forms.MouseEventArgs e)
		{
			if(!frm.DrawButtonCheckedCheck())
			{
				return;
			}
				
			drawPen = new Pen(new SolidBrush(CAry[ROW, COL]), 1.0F);
			// g is the field that FreePaint draws through, so it is opened here and disposed at
			// the end of either branch.
			g = Graphics.FromImage(Canvas.Image);
			
			if(e.Button == MouseButtons.Right)
			{
				drawFlag = false;
				// Drawing the same reversible line a second time restores the screen pixels under
				// it, which removes the rubber line.
				if(ptEnd.X != -1)
				{
					DrawRubberLine(ptStart, ptEnd);
				}
				if(element == Element.Eraser)
				{
					Canvas.Refresh();
				}
				if(g!=null)
				{
					g.Dispose();
				}
			}
			else
			{
				Point p = new Point(e.X, e.Y);
				x0 = p.X;
				y0 = p.Y;
				// The drag end starts at the click, so a click without a move keeps no end point
				// from the last stroke.
				x = x0;
				y = y0;
				drag = true;
				
				//クリック位置を設定
				Canvas.ptStart = e.Location;
				
				if(element == Element.Fill)
				{
					FillPaint(e.Location);
				}
				if(element == Element.Free)
				{
					FreePaint(e.Location);
				}
				
				if(element == Element.Eraser)
				{
					ErasePaint(e.Location);
				}
				if(element == Element.SPoit)
				{
					// Both start at 0, so a pixel whose colour matches no palette entry selects
					// entry [0, 0].
					int row = 0;
					int col = 0;
					
					SpoitPoint(e.Location, CAry, ref row, ref col);
					
					ROW = row;
					COL = col;
					
					// Shows the picked entry's colour in the picker.
					ColorPick.CustomColorPicker.ColorSet(CAry[ROW, COL]);
				}
				// drawFlag stays true through a PolyLine sequence. Later clicks therefore keep
				// ptStart at the end of the last segment rather than at the click. Only a right
				// click clears the flag.
				if(drawFlag == false)
				{
					ptStart.X = e.X;
					ptStart.Y = e.Y;
					drawFlag = true;
					ptEnd.X = -1;
					ptEnd.Y = -1;
				}
				g.Dispose();
			}
		}
		/// <summary>
		/// Does nothing until a left MouseDown sets drawFlag. The shape cases first erase the
		/// previous rubber outline, if ptEnd holds one, and then draw a new one to the pointer,
		/// because reversible drawing toggles screen pixels.
		/// </summary>
		private void Canvas_MouseMove(object sender,
		System.Windows.Forms.MouseEventArgs e)
		{

			if(!frm.DrawButtonCheckedCheck())
			{
				return;
			}
			
			if(drawFlag == false){return;}
			
			Point p = new Point(e.X, e.Y);
			x = p.X;
			y = p.Y;
			cx = x - x0;
			cy = y - y0;
			// The invalidation makes Canvas_Paint draw the live shape at the new position.
			if(drag){this.Canvas.Invalidate();}
			
			Point Epoint = new Point();
			Epoint.X = e.X;
			Epoint.Y = e.Y;
			
			switch(element)
			{
				case Element.Line:
					if(ptEnd.X != -1)
					{
						DrawRubberLine(ptStart, ptEnd);
					}
					ptEnd = Epoint;
					
					Canvas.ptEnd = ptEnd;
					
					DrawRubberLine(ptStart, Epoint);
					break;
				case Element.PolyLine:
					if(ptEnd.X != -1)
					{
						DrawRubberLine(ptStart, ptEnd);
					}
					ptEnd = Epoint;
					
					Canvas.ptEnd = ptEnd;
					
					DrawRubberLine(ptStart, Epoint);
					break;
				case Element.Free:
					// The g opened in MouseDown is already disposed, so a free stroke opens its
					// own graphics for each move.
					g = Graphics.FromImage(Canvas.Image);
					FreePaint(e.Location);
					g.Dispose();
					break;
				case Element.Eraser:
					ErasePaint(e.Location);
					break;
				case Element.Rect:
					if(ptEnd.X != -1)
					{
						DrawRubberRectangle(ptStart, ptEnd);
					}
					ptEnd = Epoint;
					
					pv.PictBox.Image = frm.GetBitmap();
					pv.PictBox.Refresh();
					
					DrawRubberRectangle(ptStart, Epoint);

					break;
				case Element.Ellipse:
					if(ptEnd.X != -1)
					{
						DrawRubberRectangle(ptStart, ptEnd);
					}
					ptEnd = Epoint;
					
					pv.PictBox.Image = frm.GetBitmap();
					pv.PictBox.Refresh();
					
					DrawRubberRectangle(ptStart, Epoint);
					
					break;
			}
			
			g.Dispose();
		}
		
		/// <summary>
		/// Completes the stroke. Free, eraser, fill and eyedropper only end the stroke and refresh,
		/// since MouseDown and MouseMove did their drawing. For line, rectangle and ellipse, the
		/// first switch sets up state and the second draws the shape into Canvas.Image.
		/// CanvasBlockFill then widens the shape to whole cells, and the grid is redrawn last so
		/// its lines lie on top.
		/// </summary>
		private void Canvas_MouseUp(object sender,
		System.Windows.Forms.MouseEventArgs e)
		{
			if(!frm.DrawButtonCheckedCheck())
			{
				return;
			}
			// A right click only ends the sequence, which MouseDown has done.
			if(e.Button == MouseButtons.Right)
			{
				return;
			}
			
			if((element == Element.Free
			   			||element == Element.Eraser
			   			||element == Element.Fill)
			   ||(element == Element.SPoit))

			{
				drawFlag = false;
				
				Canvas.Refresh();
				
				pv.PictBox.Image = frm.GetBitmap();
				pv.PictBox.Refresh();
				
			}
			g = Graphics.FromImage(Canvas.Image);
			// The release point becomes the far corner that GetDrawedPixelPosition scans to.
			ptEnd.X = e.X;
			ptEnd.Y = e.Y;
			
			switch(element)
			{
				case Element.Line:
					
					pv.PictBox.Image = frm.GetBitmap();
					pv.PictBox.Refresh();
					
					drawFlag = false;
					break;
				case Element.PolyLine:

                    // Each release draws one segment and moves ptStart to its end, so the next
                    // segment starts there.
                    g.DrawLine(drawPen, ptStart, ptEnd);
                    CanvasBlockFill();
                    Canvas.Refresh();
					
					pv.PictBox.Image = frm.GetBitmap();
					pv.PictBox.Refresh();
					
					ptStart.X = ptEnd.X;
					ptStart.Y = ptEnd.Y;
					break;
				case Element.Rect:
					// The ellipse drawn in the second switch uses this normalised box.
					if(ptStart.X < ptEnd.X){rx = ptStart.X;}
                    else{rx = ptEnd.X;}
                    if(ptStart.Y < ptEnd.Y){ry = ptStart.Y;}
                    else{ry = ptEnd.Y;}
                    rw = Math.Abs(ptEnd.X - ptStart.X);
                    rh = Math.Abs(ptEnd.Y - ptStart.Y);
                    
                    g.DrawRectangle(drawPen, rx, ry, rw, rh);
                    CanvasBlockFill();
                    Canvas.Refresh();
                    
                    drawFlag = false;
					break;
				case Element.Ellipse:
					if(ptStart.X < ptEnd.X){rx = ptStart.X;}
                    else{rx = ptEnd.X;}
                    if(ptStart.Y < ptEnd.Y){ry = ptStart.Y;}
                    else{ry = ptEnd.Y;}
                    rw = Math.Abs(ptEnd.X - ptStart.X);
                    rh = Math.Abs(ptEnd.Y - ptStart.Y);
                    
                    drawFlag = false;
					break;
					
				case Element.Fill:
					break;
				case Element.Eraser:
					break;
			}
			drawPen.Dispose();
			g.Dispose();
			
			// These are recomputed from the last move position. After a click with no move they
			// are 0, because MouseDown set x and y to the start.
			cx = x - x0;
			cy = y - y0;
			drawPen = new Pen(CAry[ROW, COL], 1.0F);
			
			Canvas.ptEnd = ptEnd;
			
			g = Graphics.FromImage(Canvas.Image);
			
			// Commit using the start from MouseDown and the last position from MouseMove; the
			// ellipse uses the box worked out above.
			// CanvasBlockFill then turns the thin line into whole cells.
			switch(element)
			{
				case Element.Line:
					g.DrawLine(drawPen, x0, y0, x, y);
					CanvasBlockFill();
					Canvas.Refresh();
					break;
				case Element.Ellipse:
					g.DrawEllipse(drawPen, rx, ry, rw, rh);
					CanvasBlockFill();
					Canvas.Refresh();
					break;
				case Element.Rect:
					g.DrawRectangle(drawPen, x0, y0, cx, cy);
					CanvasBlockFill();
					Canvas.Refresh();
					break;
			}
			g.Dispose();
			
			drag = false;
			
			pv.PictBox.Image = frm.GetBitmap();
			pv.PictBox.Refresh();
			pv.Refresh();
			
			DrawGraph();
		}
		
		// ゴム線を引く
		void DrawRubberLine(Point p1, Point p2)
		{
			// ControlPaint draws reversible lines in screen coordinates, so the canvas points are
			// converted first. Drawing the same line twice leaves the screen unchanged.
			p1 = Canvas.PointToScreen(p1);
			p2 = Canvas.PointToScreen(p2);
			ControlPaint.DrawReversibleLine(p1, p2, Canvas.BackColor);
		}
		
		// ゴム長方形を引く
		void DrawRubberRectangle(Point p1, Point p2)
		{
			// The frame also needs screen coordinates and a box with non-negative size. For
			// example, corners (80, 30) and (40, 70) give the box (40, 30, 40, 40).
			p1 = Canvas.PointToScreen(p1);
			p2 = Canvas.PointToScreen(p2);
			Rectangle r =new Rectangle();
			if(p1.X < p2.X){r.X = p1.X;}
			else{r.X = p2.X;}
			if(p1.Y < p2.Y){r.Y = p1.Y;}
			else{r.Y = p2.Y;}
			r.Width = Math.Abs(p2.X - p1.X);
			r.Height = Math.Abs(p2.Y - p1.Y);
			ControlPaint.DrawReversibleFrame(r, Canvas.BackColor, FrameStyle.Dashed);
		}
		
		// 目盛を付ける
		public void DrawGraph()
		{
			// Draws black lines at each multiple of Step across both axes of Canvas.Image. Each
			// call paints over whatever cell colours lie under those lines.
			g = Graphics.FromImage(Canvas.Image);
			float step = Canvas.Step;
			// Lines fall at every multiple of Step. With Step 10, those from i = 33 on lie past
			// the 320-pixel image and are clipped.
			for(int i = 0; i < 32 *24; i++)
			{
				g.DrawLine(Pens.Black, new PointF((i * step), 0), new PointF((i * step), Canvas.FHeight));
			}
			for(int i = 0; i < 32 * 24; i++)
			{
				g.DrawLine(Pens.Black, new PointF(0, (i * step)), new PointF(Canvas.FWidth, (i * step)));
			}
			Canvas.Invalidate();
			g.Dispose();
		}

		/// <summary>
		/// Fills the cell under p with the current colour and outlines it in black. It draws
		/// through the field g, which the caller must have opened on Canvas.Image. The preview is
		/// refreshed for each painted cell.
		/// </summary>
		private void FreePaint(Point p)
		{
			for(int r = 0; r < 32; r++)
			{
				for(int c = 0; c < 32; c++)
				{
					if(Rects[r,c].Contains(p))
					{
						using(SolidBrush brush = new SolidBrush(CAry[ROW, COL]))
						{
							g.FillRectangle(brush, Rects[r,c]);
						}
						
						//Penを使って矩形を描く
						g.DrawRectangle(Pens.Black,
						                Rects[r,c].X,
						                Rects[r,c].Y,
						                Rects[r,c].Width,
						                Rects[r,c].Height);
						
						//再描画
						Canvas.Invalidate();
						pv.PictBox.Image = frm.GetBitmap();
						pv.PictBox.Refresh();
					}
				}
			}
		}
		/// <summary>
		/// Reads the bitmap pixel of the clicked cell and sets x, y to the palette entry with the
		/// same ARGB value. The scan does not stop at a match, so with duplicate palette colours
		/// the last entry in row-major order wins. With no match, x and y keep their incoming
		/// values.
		/// </summary>
		private void SpoitPoint(Point p, ColorAry c, ref int x, ref int y)
		{
			Color getImageColor;
			for(int r = 0; r < 32; r++)
			{
				for(int cl = 0; cl < 32; cl++)
				{
					if(Rects[r, cl].Contains(p))
					{
						using(Bitmap b = new Bitmap(frm.GetBitmap()))
						{
						getImageColor = b.GetPixel(r, cl);
						}
						for(int i = 0;i < c.RSize;i++)
						{
							for(int j = 0;j < c.CSize;j++)
							{
								if(c[i, j].ToArgb() == getImageColor.ToArgb())
								{
									x = i;
									y = j;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Flood-fills from the clicked cell. It turns the canvas into a real-size bitmap and uses
		/// DrawFill to fill the four-connected region of the clicked pixel's colour with the
		/// current colour. SetBitmap then writes the result back cell by cell. When the current
		/// colour equals the clicked colour, nothing changes.
		/// </summary>
		private void FillPaint(Point p)
		{
			for(int r = 0; r < 32; r++)
			{
				for(int c = 0; c < 32; c++)
				{
					if(Rects[r, c].Contains(p))
					{
						Bitmap b = new Bitmap(frm.GetBitmap());
						MouseDownColor = frm.MouseDownColor(b, r, c);
						df = new DrawFill(ref b, 32, MouseDownColor);
						
						df.PaintCan(r,c,CAry[ROW ,COL]);
						
						frm.SetBitmap(b);
						
						Canvas.Refresh();
						
						b.Dispose();
					}
				}
			}
		}
		/// <summary>
		/// Records the cell under p and has the main form blank that cell. If p lies in no cell,
		/// Erasepoint keeps its previous value, which starts at (0, 0), and that cell is blanked.
		/// </summary>
		private void ErasePaint(Point p)
		{
			for(int r = 0;r < 32;r++)
			{
				for(int c = 0;c < 32;c++)
				{
					if(Rects[r,c].Contains(p))
					{
						Erasepoint = new Point(r, c);
					}
				}
			}
			frm.RectImageErase();
			
			pv.PictBox.Image = frm.GetBitmap();
			pv.PictBox.Refresh();
			pv.Refresh();
		}
		
		/// <summary>
		/// Fills every cell that GetDrawedPixelPosition reports with the current colour, which
		/// turns a one-pixel outline into whole cells. It returns without drawing when there is no
		/// start or end point.
		/// </summary>
		private void CanvasBlockFill()
		{
			Point[] drawedPoints = GetDrawedPixelPosition();
			if(drawedPoints == null){return;}
			g = Graphics.FromImage(Canvas.Image);
			
			for(int c = 0; c < drawedPoints.Length; c++)
			{
				using(SolidBrush brush = new SolidBrush(CAry[ROW, COL]))
				{
					g.FillRectangle(brush, Rects[drawedPoints[c].X, drawedPoints[c].Y]);
				}
			}
			Canvas.Invalidate();
			g.Dispose();
		}
		
		/// <summary>
		/// Returns each cell once if it holds a pixel of the current colour, compared by Name. It
		/// returns null when either end point is (-1, -1). Within each cell, offsets 1 to Step−1
		/// are tested on both axes and offset 0 is skipped. With Step 10, that is 81 pixels per
		/// cell. The scan starts at the cell index given by rip.pStart divided by Step.
		/// </summary>
		private Point[] GetDrawedPixelPosition()
		{
			if((ptEnd.Equals(new Point(-1, -1)))||(ptStart.Equals(new Point(-1, -1))))
			{
				return null;
			}

			Bitmap bmp = new Bitmap(Canvas.Image);
			PointF[,] tmpPoints = new PointF[(int)Canvas.Step, (int)Canvas.Step];
			RectInPointPos rip = new RectInPointPos(ptStart, ptEnd);
			WidthHeight wh = rip.CheckRect();
			List<Point> points = new List<Point>();
			
			for(int r = (int)rip.pStart.X / (int)Canvas.Step * (int)Canvas.Zoom;
			    r < (int)wh.Width / ((int)Canvas.Step * (int)Canvas.Zoom); r++)
			{
				for(int c = (int)rip.pStart.Y / (int)Canvas.Step * (int)Canvas.Zoom;
				    c < (int)wh.Height /( (int)Canvas.Step * (int)Canvas.Zoom); c++)
				{
					for(int tr = 1; tr < tmpPoints.GetLength(0); tr++)
					{
						for(int tc = 1; tc < tmpPoints.GetLength(1); tc++)
						{
							tmpPoints[tr, tc] = new PointF(Rects[r, c].Location.X + tr,
							                               Rects[r, c].Location.Y + tc);
							Color color = CAry[ROW, COL];
							
							if((color.Name == bmp.GetPixel((int)tmpPoints[tr, tc].X, (int)tmpPoints[tr, tc].Y).Name)
							  &&(!points.Contains(new Point(r,c))))
							{
								points.Add(new Point(r, c));
							}
						}
					}
				}
			}
			bmp.Dispose();
			return points.ToArray();
		}
		/// <summary>
		/// The picker's palette exists only after ColorPick has been shown, as MainForm.OpenIcon
		/// does before showing this form. Showing the preview with frm as owner keeps it in front
		/// of the main window.
		/// </summary>
		private void Form32_Load(object sender, System.EventArgs e)
		{
			ColorPick.CustomColorPicker.ColorChanged += new ColorPicker.ColorChangedEventHandler(CustomColorPicker_ColorChanged);
			
			CAry = ColorPick.CustomColorPicker.ColorAry;
			
			pv.Show(frm);
            pv.PictBox.Image = frm.GetBitmap();
            pv.PictBox.Refresh();
			
			DrawGraph();
		}
		/// <summary>
		/// Recolours the icon when a palette entry is edited. It finds the pixels with the entry's
		/// old colour, stores the new colour, repaints those pixels and writes the bitmap back,
		/// then makes the edited entry current. The search must run before the store, because the
		/// old colour is gone afterwards.
		/// </summary>
		private void CustomColorPicker_ColorChanged(object sender, ColorPicker.ColorChangedEventArgs e)
		{
			ColorPicker.CustomColorPicker ccp
				= (ColorPicker.CustomColorPicker)sender;
			
			Bitmap bitmap = new Bitmap(frm.GetBitmap());
			
			Point[] points = frm.GetColorIndex(bitmap, CAry, ccp.ROW, ccp.COL);
			
			CAry[ccp.ROW, ccp.COL] = e.Color;
			
			if(points != null && points.Length != 0)
			{
				foreach(Point point in points)
				{
					bitmap.SetPixel(point.X, point.Y, CAry[ccp.ROW, ccp.COL]);
				}
			}
			
			frm.SetFromBitmapColor(bitmap);
			
			pv.PictBox.Image = frm.GetBitmap();
			pv.Refresh();
			
			bitmap.Dispose();
			ROW = ccp.ROW;
			COL = ccp.COL;
		}
		/// <summary>
		/// The preview is a separate top-level window, so it is closed and disposed together with
		/// the editor.
		/// </summary>
		private void Form32_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			pv.Close();
			pv.PictBox.Dispose();
			pv.Dispose();
		}
		
		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
