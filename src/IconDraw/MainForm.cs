/*
 * Hosts the icon editor. The File menu creates or saves an icon, the tool strip picks the drawing
 * tool, and the editor form for the chosen size is embedded in a fill-docked panel, with the
 * colour picker in its own window. At most one of frm16, frm32 and frm48 is non-null at a time,
 * because OpenIcon clears them all before creating one. Editor, EditCanvas and the bitmap helpers
 * dispatch to whichever is open. The helpers convert between canvas cells and a real-size bitmap,
 * which the editors use for fill, eyedropper, preview and palette edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.IconLib;
using System.Drawing.IconLib.BitmapEncoders;
using System.IO;
using System.Windows.Forms;
using ColorPicker;

namespace IconDraw {
    /// <summary>
    /// メインフォーム
    /// </summary>
    public class MainForm : Form {
        /// <summary>
        /// ツールボタンの名前、Element の順
        /// </summary>
        private static readonly string[] ToolNames = {
            "直線", "折れ線", "自由線", "四角", "楕円", "塗りつぶし", "消しゴム", "スポイト"
        };

        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem newMenu;
        private ToolStripMenuItem saveMenu;
        private ToolStripMenuItem exitMenu;
        private ToolStrip toolStrip;
        /// <summary>
        /// Button i carries (Element)i in its Tag, so ToolNames must follow the order of Element's
        /// values.
        /// </summary>
        private ToolStripButton[] drawButtons;
        private Panel editPanel;

        /// <summary>
        /// 編集中のフォーム、開いているサイズのものだけが null でない
        /// </summary>
        private Form16 frm16;
        private Form32 frm32;
        private Form48 frm48;

        /// <summary>
        /// 色選択フォーム
        /// </summary>
        private ColorPick colorPick;

        public MainForm() {
            InitializeComponent();
        }

        /// <summary>
        /// saveMenu stays disabled until OpenIcon enables it, because GetBitmap needs an open
        /// editor. The panel is added first so that it fills the space left after the menu and tool
        /// strip, which are added later and dock first.
        /// </summary>
        private void InitializeComponent() {
            this.menuStrip = new MenuStrip();
            this.fileMenu = new ToolStripMenuItem("ファイル");
            this.newMenu = new ToolStripMenuItem("新規作成");
            this.saveMenu = new ToolStripMenuItem("名前を付けて保存");
            this.exitMenu = new ToolStripMenuItem("終了");
            this.toolStrip = new ToolStrip();
            this.editPanel = new Panel();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.fileMenu.DropDownItems.AddRange(new ToolStripItem[] { this.newMenu, this.saveMenu, this.exitMenu });
            this.newMenu.Click += new EventHandler(this.NewMenu_Click);
            this.saveMenu.Enabled = false;
            this.saveMenu.Click += new EventHandler(this.SaveMenu_Click);
            this.exitMenu.Click += new EventHandler(this.ExitMenu_Click);
            this.menuStrip.Items.Add(this.fileMenu);
            // 
            // toolStrip
            // 
            this.drawButtons = new ToolStripButton[ToolNames.Length];
            for (int i = 0 ; i < ToolNames.Length ; i++) {
                this.drawButtons[i] = new ToolStripButton(ToolNames[i]);
                this.drawButtons[i].CheckOnClick = true;
                this.drawButtons[i].Tag = (Element)i;
                this.drawButtons[i].CheckedChanged += new EventHandler(this.DrawButton_CheckedChanged);
            }
            this.toolStrip.Items.AddRange(this.drawButtons);
            // 
            // editPanel
            // 
            this.editPanel.BackColor = SystemColors.ControlDark;
            this.editPanel.Dock = DockStyle.Fill;
            // 
            // MainForm
            // 
            this.ClientSize = new Size(500, 540);
            this.Controls.Add(this.editPanel);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.Text = "IconDraw";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region メニューとツールボタン

        /// <summary>
        /// Cancelling the dialog leaves the current icon open.
        /// </summary>
        private void NewMenu_Click(object sender, EventArgs e) {
            using (NewIconForm nf = new NewIconForm()) {
                if (nf.ShowDialog(this) == DialogResult.OK) {
                    OpenIcon(nf.SizeType, nf.ColorT);
                }
            }
        }

        /// <summary>
        /// Nothing is written when the dialog is cancelled.
        /// </summary>
        private void SaveMenu_Click(object sender, EventArgs e) {
            using (SaveFileDialog sfd = new SaveFileDialog()) {
                sfd.Filter = "アイコン (*.ico)|*.ico";
                if (sfd.ShowDialog(this) == DialogResult.OK) {
                    SaveIcon(sfd.FileName);
                }
            }
        }

        private void ExitMenu_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Checking a tool unchecks the others and hands its element to the open editor.
        /// </summary>
        private void DrawButton_CheckedChanged(object sender, EventArgs e) {
            ToolStripButton button = (ToolStripButton)sender;
            // Unchecking the other buttons raises this handler again for each of them, and those
            // calls return here. The buttons therefore act as a radio group that can also be all
            // off: clicking the checked button unchecks it, and DrawButtonCheckedCheck then stops
            // drawing.
            if (!button.Checked) {
                return;
            }
            foreach (ToolStripButton b in drawButtons) {
                if (b != button) {
                    b.Checked = false;
                }
            }
            SetElement((Element)button.Tag);
        }

        /// <summary>
        /// Only the first open editor receives the tool. With no editor open it does nothing, and
        /// OpenIcon applies the checked tool later.
        /// </summary>
        private void SetElement(Element element) {
            if (frm16 != null) {
                frm16.Element = element;
            } else if (frm32 != null) {
                frm32.Element = element;
            } else if (frm48 != null) {
                frm48.Element = element;
            }
        }

        #endregion

        /// <summary>
        /// Opens a new icon of sizeType pixels ("16", "32" or "48") with a palette of colorType
        /// colours ("16" or "256"), in place of the icon that was open.
        /// </summary>
        public Form OpenIcon(string sizeType, string colorType) {
            // colorPick is non-null once an icon has been opened. In that case the previous editor
            // and picker are closed before being replaced.
            if (colorPick != null) {
                Editor.Close();
                colorPick.Close();
                frm16 = null;
                frm32 = null;
                frm48 = null;
            }
            colorPick = new ColorPick();
            // int.Parse throws FormatException on text that is not a number.
            colorPick.CustomColorPicker.SizeType = int.Parse(colorType);
            // Right and Top place the picker just outside this window's right edge.
            colorPick.Location = new Point(Right, Top);
            PreViewForm pv;
            // Any sizeType other than "32" or "48" opens the 16-pixel editor.
            if (sizeType == "32") {
                frm32 = new Form32();
                frm32.frm = this;
                frm32.ColorPick = colorPick;
                colorPick.CustomColorPicker.frm32 = frm32;
                pv = frm32.PreView;
            } else if (sizeType == "48") {
                frm48 = new Form48();
                frm48.frm = this;
                frm48.ColorPick = colorPick;
                colorPick.CustomColorPicker.frm48 = frm48;
                pv = frm48.PreView;
            } else {
                frm16 = new Form16();
                frm16.frm = this;
                frm16.ColorPick = colorPick;
                colorPick.CustomColorPicker.frm16 = frm16;
                pv = frm16.PreView;
            }
            // The palette is built when the colour window is shown, and the editor's Load reads
            // it, so the colour window comes first.
            colorPick.Show(this);
            // The preview sits directly under the picker.
            pv.Location = new Point(colorPick.Left, colorPick.Bottom);
            Form editor = Editor;
            // A form must stop being top-level before it can be added to a panel's Controls.
            editor.TopLevel = false;
            editor.Dock = DockStyle.Fill;
            editPanel.Controls.Add(editor);
            // The tool that is checked, if any, carries over to the new editor.
            foreach (ToolStripButton b in drawButtons) {
                if (b.Checked) {
                    SetElement((Element)b.Tag);
                }
            }
            editor.Show();
            saveMenu.Enabled = true;
            return editor;
        }

        /// <summary>
        /// 編集中のフォーム
        /// </summary>
        private Form Editor {
            get {
                // The editors are checked in the order 16, 32, 48.
                return frm16 != null ? frm16 : frm32 != null ? (Form)frm32 : frm48;
            }
        }

        /// <summary>
        /// 編集中のキャンバス
        /// </summary>
        private Canvas EditCanvas {
            get {
                return frm16 != null ? frm16.Canvas : frm32 != null ? frm32.Canvas : frm48.Canvas;
            }
        }

        /// <summary>
        /// ツールボタンが押されているか
        /// </summary>
        public bool DrawButtonCheckedCheck() {
            // The editors call this before handling any mouse event.
            foreach (ToolStripButton b in drawButtons) {
                if (b.Checked) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the icon at its real size: pixel (i, j) is canvas cell (i, j).
        /// </summary>
        public Bitmap GetBitmap() {
            // Copies the canvas's cell colours into a new square bitmap whose side is
            // (int)Sizetype. Each call makes a new bitmap, which the caller owns.
            Canvas canvas = EditCanvas;
            int size = (int)canvas.Sizetype;
            Color[,] colors = canvas.GetColor();
            Bitmap bmp = new Bitmap(size, size);
            for (int i = 0 ; i < size ; i++) {
                for (int j = 0 ; j < size ; j++) {
                    bmp.SetPixel(i, j, colors[i, j]);
                }
            }
            return bmp;
        }

        /// <summary>
        /// マウスをクリックした位置の色
        /// </summary>
        public Color MouseDownColor(Bitmap bmp, int x, int y) {
            // x and y are cell indices, which equal pixel coordinates in a bitmap from GetBitmap.
            return bmp.GetPixel(x, y);
        }

        /// <summary>
        /// Paints each canvas cell with the colour of its pixel in bmp.
        /// </summary>
        public void SetBitmap(Bitmap bmp) {
            // The array takes bmp's own width and height, so Canvas.SetColor receives one colour
            // per pixel of bmp.
            Color[,] colors = new Color[bmp.Width, bmp.Height];
            for (int i = 0 ; i < bmp.Width ; i++) {
                for (int j = 0 ; j < bmp.Height ; j++) {
                    colors[i, j] = bmp.GetPixel(i, j);
                }
            }
            EditCanvas.SetColor(colors);
        }

        /// <summary>
        /// SetBitmap after a palette entry changed; no mouse up follows, so the grid is drawn
        /// here.
        /// </summary>
        public void SetFromBitmapColor(Bitmap bmp) {
            SetBitmap(bmp);
            if (frm16 != null) {
                frm16.DrawGraph();
            } else if (frm32 != null) {
                frm32.DrawGraph();
            } else {
                frm48.DrawGraph();
            }
        }

        /// <summary>
        /// Returns the cell at the editor's ErasePoint to the blank canvas, keeping its grid line.
        /// </summary>
        public void RectImageErase() {
            // ErasePoint is taken from whichever editor is open, and its two values index
            // CnvsRects directly.
            Point p = frm16 != null ? frm16.ErasePoint : frm32 != null ? frm32.ErasePoint : frm48.ErasePoint;
            Canvas canvas = EditCanvas;
            RectangleF rect = canvas.CnvsRects[p.X, p.Y];
            using (Graphics g = Graphics.FromImage(canvas.Image)) {
                // SourceCopy makes the transparent fill replace the cell's pixels; blending a
                // colour with alpha 0 would leave them unchanged. The mode goes back to SourceOver
                // so the outline blends normally.
                g.CompositingMode = CompositingMode.SourceCopy;
                using (SolidBrush blank = new SolidBrush(Color.Transparent)) {
                    g.FillRectangle(blank, rect);
                }
                g.CompositingMode = CompositingMode.SourceOver;
                g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
            }
            canvas.Invalidate();
        }

        /// <summary>
        /// Returns the pixels of bmp whose ARGB equals cary[row, col].
        /// </summary>
        public Point[] GetColorIndex(Bitmap bmp, ColorAry cary, int row, int col) {
            // Comparing ARGB integers matches a named colour and a pixel read from a bitmap when
            // their values are equal.
            int argb = cary[row, col].ToArgb();
            List<Point> points = new List<Point>();
            for (int i = 0 ; i < bmp.Width ; i++) {
                for (int j = 0 ; j < bmp.Height ; j++) {
                    if (bmp.GetPixel(i, j).ToArgb() == argb) {
                        points.Add(new Point(i, j));
                    }
                }
            }
            return points.ToArray();
        }

        /// <summary>
        /// Writes the icon as a one-image .ico file whose image is a PNG.
        /// </summary>
        public void SaveIcon(string fileName) {
            Bitmap bmp = GetBitmap();
            IconImage iconImage = new IconImage();
            iconImage.Set(bmp, null, Color.Transparent);
            ImageEncoder encoder = iconImage.Encoder;
            using (FileStream fs = new FileStream(fileName, FileMode.Create)) {
                BinaryWriter bw = new BinaryWriter(fs);
                // The icon directory is written first, for one image of the bitmap's size at 32
                // bits per pixel and the encoder's byte size. Flushing the writer before
                // encoder.Write, which writes to fs directly, keeps the directory ahead of the
                // image bytes.
                ImageEncoder.WriteIconDirectory(bw, bmp.Width, bmp.Height, 32, encoder.ImageSize);
                bw.Flush();
                encoder.Write(fs);
            }
            bmp.Dispose();
        }
    }
}
