/*
 * Drives the main window through a Ui helper that opens an icon of a given size and colour count,
 * presses tool buttons by their labels, picks palette swatches and sends mouse events to the
 * canvas. Cells are 10 pixels wide, so (15, 15) is the centre of cell (1, 1) and (35, 25) that of
 * cell (3, 2). Results are read as text grids, one line a row. In the expected strings '#' marks
 * cells of the given colour, '?' cells of another colour and '.' the rest.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace IconDraw.Tests {
    public class MainFormTests {
        /// <summary>
        /// Each row gives size, colour count and expected palette rows: 16 colours fill one row of
        /// 16 entries, 256 fill 16 rows.
        /// </summary>
        [Theory]
        [InlineData("16", "16", 1)]
        [InlineData("32", "256", 16)]
        [InlineData("48", "16", 1)]
        public void NewIconOpensTheEditorOfItsSizeInsideTheMainWindow(string size, string colors, int paletteRows) {
            using (Ui ui = new Ui(size, colors)) {
                int n = int.Parse(size);
                // The editor form's type is named after the size, for example Form32 for "32".
                Assert.Equal("Form" + size, ui.Editor.GetType().Name);
                // The editor is embedded as a child of the main window, not a top-level form.
                Assert.False(ui.Editor.TopLevel);
                Assert.True(ui.Main.Contains(ui.Editor));
                Assert.Equal(paletteRows, ui.ColorPick.CustomColorPicker.ColorAry.RSize);
                Assert.Equal(16, ui.ColorPick.CustomColorPicker.ColorAry.CSize);
                // The preview is owned by the main window and must be shown once an icon opens.
                Assert.Same(ui.Main, ui.PreView.Owner);
                Assert.True(ui.PreView.Visible);

                // A line along the last row reaches the last cells of that size.
                ui.Tool("直線");
                ui.Swatch(0, 2);
                // y = n × 10 − 5 is the centre of the last row, 155 for size 16. The drag runs
                // from x = n × 10 − 35 to n × 10 − 5, the centres of the last four columns (125 to
                // 155 for 16).
                int y = n * 10 - 5;
                ui.Drag(n * 10 - 35, y, n * 10 - 5, y);
                // The colour is read back from palette entry (0, 2), so the check holds for
                // whatever that entry holds at each colour count.
                Color red = ui.ColorPick.CustomColorPicker.ColorAry[0, 2];
                // Line n − 1 of the grid is the last row of cells, and it must end in exactly four
                // marked cells.
                string last = ui.Cells(red).Split('\n')[n - 1];
                Assert.Equal(new string('.', n - 4) + "####", last);
                // A click without a move draws nothing back to that line's end.
                ui.Click(15, 15);
                // (55, 55) lies on the diagonal from the line's end, n × 10 − 5 in both
                // coordinates, to (15, 15). It would be red had the click joined them.
                Assert.NotEqual(red.ToArgb(), ((Bitmap)ui.Canvas.Image).GetPixel(55, 55).ToArgb());
                // The preview shows the icon at real size, n by n pixels.
                Assert.Equal(new Size(n, n), ui.PreView.PictBox.Image.Size);
            }
        }

        [Fact]
        public void NewIconReplacesTheOpenIconAndClosesItsWindows() {
            using (Ui ui = new Ui()) {
                Form first = ui.Editor;
                PreViewForm firstPreview = ui.PreView;
                Form firstColors = ui.ColorPick;
                // Opening a 32-pixel, 16-colour icon must dispose the first editor, its preview
                // and its colour form, and return a live editor.
                Form second = ui.Main.OpenIcon("32", "16");
                Assert.True(first.IsDisposed);
                Assert.True(firstPreview.IsDisposed);
                Assert.True(firstColors.IsDisposed);
                // GetBitmap now gives the new 32 by 32 icon.
                Assert.Equal(new Size(32, 32), ui.Main.GetBitmap().Size);
                Assert.False(second.IsDisposed);
            }
        }

        [Fact]
        public void NoToolCheckedDrawsNothing() {
            using (Ui ui = new Ui()) {
                // With no tool button checked, DrawButtonCheckedCheck is false and a click in cell
                // (2, 2) must leave the white grid with no marked cell.
                Assert.False(ui.Main.DrawButtonCheckedCheck());
                ui.Click(25, 25);
                Assert.DoesNotContain('#', ui.Cells(Color.White));
            }
        }

        [Fact]
        public void ToolButtonsAreExclusive() {
            using (Ui ui = new Ui()) {
                ui.Tool("直線");
                // Checking the free-line button unchecks the line button, and the editor's Element
                // follows the checked tool.
                ui.Tool("自由線");
                Assert.True(ui.Main.DrawButtonCheckedCheck());
                Assert.Equal(Element.Free, ((Form16)ui.Editor).Element);
                // Pressing the checked button again unchecks it and leaves no tool.
                ui.Tool("自由線");
                Assert.False(ui.Main.DrawButtonCheckedCheck());
            }
        }

        [Fact]
        public void LineBecomesWholeCells() {
            using (Ui ui = new Ui()) {
                ui.Tool("直線");
                ui.Swatch(0, 2);
                // The drag runs from the centre of cell (1, 1) to that of cell (7, 1), so row 1 is
                // filled from column 1 to 7.
                ui.Drag(15, 15, 75, 15);
                // Corner(colour, 8) joins rows of 8 characters with newlines; 26 characters cover
                // three rows (3 × 8 + 2 newlines).
                Assert.Equal("........\n.#######\n........", ui.Corner(Color.Red, 8).Substring(0, 26));
            }
        }

        [Fact]
        public void CanvasReportsItsImageAndTheDragCorners() {
            using (Ui ui = new Ui()) {
                EventImageArgs seen = null;
                // The handler keeps the last event the canvas raised.
                ui.Canvas.PictureBoxImageChange += (c, e) => seen = e;
                ui.Tool("直線");
                // The event must carry the canvas image itself and the raw pixel corners of the
                // drag, not the corners snapped to cells.
                ui.Drag(15, 15, 75, 25);
                Assert.NotNull(seen);
                Assert.Same(ui.Canvas.Image, seen.Image);
                Assert.Equal(new Point(15, 15), seen.ptStart);
                Assert.Equal(new Point(75, 25), seen.ptEnd);
            }
        }

        [Fact]
        public void PolyLineChainsSegmentsUntilRightClick() {
            using (Ui ui = new Ui()) {
                ui.Tool("折れ線");
                ui.Swatch(0, 2);
                // Vertices fall in cells (1, 1), (7, 1) and (7, 4); each left click after the
                // first adds a segment from the previous vertex.
                ui.Click(15, 15);
                ui.Move(75, 15);
                ui.Click(75, 15);
                ui.Move(75, 45);
                ui.Click(75, 45);
                // The right click ends the chain with no segment to its own point.
                ui.Click(35, 65, MouseButtons.Right);
                // Six rows of 8 plus five newlines give 53 characters.
                Assert.Equal(
                    "........\n" +
                    ".#######\n" +
                    ".......#\n" +
                    ".......#\n" +
                    ".......#\n" +
                    "........", ui.Corner(Color.Red, 8).Substring(0, 53));
            }
        }

        [Fact]
        public void FreeLinePaintsEachCellPassed() {
            using (Ui ui = new Ui()) {
                ui.Tool("自由線");
                ui.Swatch(0, 2);
                // (25, 35), (35, 35) and (45, 38) fall in cells (2, 3), (3, 3) and (4, 3), since
                // 38 / 10 is 3. Row 3 gets three marked cells from column 2.
                ui.Down(25, 35);
                ui.Move(35, 35);
                ui.Move(45, 38);
                ui.Up(45, 38);
                Assert.Equal("..###...", ui.Cells(Color.Red).Split('\n')[3].Substring(0, 8));
            }
        }

        [Fact]
        public void RectangleDraggedUpAndLeftIsItsOutline() {
            using (Ui ui = new Ui()) {
                ui.Tool("四角");
                ui.Swatch(0, 2);
                // The drag runs up and left from cell (5, 4) to cell (1, 1), yet the outline must
                // still span columns 1 to 5 and rows 1 to 4.
                ui.Drag(55, 45, 15, 15);
                // Six rows of 7 plus five newlines give 47 characters.
                Assert.Equal(
                    ".......\n" +
                    ".#####.\n" +
                    ".#...#.\n" +
                    ".#...#.\n" +
                    ".#####.\n" +
                    ".......", ui.Corner(Color.Red, 7).Substring(0, 47));
            }
        }

        [Fact]
        public void EllipseStaysInsideItsBoxAndIsHollow() {
            using (Ui ui = new Ui()) {
                ui.Tool("楕円");
                ui.Swatch(0, 2);
                // The box runs from cell (1, 1) to (7, 7) with centre (4, 4). The four extreme
                // cells (4, 1), (1, 4), (7, 4) and (4, 7) must be marked and the centre not, and
                // rows 0 and 8 of the 16-cell grid stay clear.
                ui.Drag(15, 15, 75, 75);
                string[] rows = ui.Cells(Color.Red).Split('\n');
                Assert.Equal('#', rows[1][4]);
                Assert.Equal('#', rows[4][1]);
                Assert.Equal('#', rows[4][7]);
                Assert.Equal('#', rows[7][4]);
                Assert.Equal('.', rows[4][4]);
                Assert.Equal(new string('.', 16), rows[0]);
                Assert.Equal(new string('.', 16), rows[8]);
            }
        }

        [Fact]
        public void FillPaintsTheJoinedAreaOnly() {
            using (Ui ui = new Ui()) {
                ui.Tool("四角");
                ui.Swatch(0, 2);
                // A red outline over cells (1, 1) to (5, 4), leaving a 3 by 2 inside.
                ui.Drag(15, 15, 55, 45);
                ui.Tool("塗りつぶし");
                ui.Swatch(0, 3);
                // Fills from cell (3, 2), inside the outline, with palette entry (0, 3).
                ui.Click(35, 25);
                // Entry (0, 3) is expected to hold RGB (0, 128, 0).
                Color green = Color.FromArgb(0, 128, 0);
                // Only the inside turns green; the red outline ('?') bounds the fill and the
                // outside stays blank.
                Assert.Equal(
                    ".......\n" +
                    ".?????.\n" +
                    ".?###?.\n" +
                    ".?###?.\n" +
                    ".?????.\n" +
                    ".......", ui.Corner(green, 7).Substring(0, 47));
            }
        }

        [Fact]
        public void EraserBlanksTheCellAndKeepsItsGridLine() {
            using (Ui ui = new Ui()) {
                ui.Tool("自由線");
                ui.Swatch(0, 2);
                ui.Down(25, 35);
                ui.Move(35, 35);
                // Cells (2, 3), (3, 3) and (4, 3) are painted red; then the eraser clicks the
                // middle one.
                ui.Move(45, 35);
                ui.Up(45, 35);
                ui.Tool("消しゴム");
                ui.Click(35, 35);
                Assert.Equal("..#.#...", ui.Cells(Color.Red).Split('\n')[3].Substring(0, 8));
                Bitmap image = (Bitmap)ui.Canvas.Image;
                // (30, 35) is on the grid line at the left edge of cell (3, 3) and stays black,
                // while the cell's inside at (35, 35) becomes fully transparent.
                Assert.Equal(Color.Black.ToArgb(), image.GetPixel(30, 35).ToArgb());
                Assert.Equal(0, image.GetPixel(35, 35).A);
            }
        }

        [Fact]
        public void SpoitChoosesThePaletteEntryOfTheCell() {
            using (Ui ui = new Ui()) {
                ui.Tool("自由線");
                ui.Swatch(0, 2);
                // Paints cell (2, 3) with entry (0, 2), then selects entry (0, 1), so the dropper
                // has a change to undo.
                ui.Click(25, 35);
                ui.Swatch(0, 1);
                ui.Tool("スポイト");
                // The dropper on cell (2, 3) must select entry (0, 2) again, as the editor's ROW
                // and COL fields show.
                ui.Click(25, 35);
                Assert.Equal(0, ui.EditorField("ROW"));
                Assert.Equal(2, ui.EditorField("COL"));
                ui.Tool("自由線");
                // Cell (5, 3) is then drawn in that entry's colour, red.
                ui.Click(55, 35);
                Assert.Equal("..#..#..", ui.Cells(Color.Red).Split('\n')[3].Substring(0, 8));
            }
        }

        [Fact]
        public void SwatchClickChoosesTheColourAndRecoloursNothing() {
            using (Ui ui = new Ui()) {
                ui.Tool("自由線");
                ui.Swatch(0, 2);
                ui.Click(25, 35);
                // Blue to yellow passes through red channel by channel.
                ui.Swatch(0, 4);
                // Two swatch clicks must leave entry (0, 7) chosen, yellow. The red cell (2, 3)
                // drawn earlier keeps its colour.
                ui.Swatch(0, 7);
                Assert.Equal(0, ui.EditorField("ROW"));
                Assert.Equal(7, ui.EditorField("COL"));
                Assert.Equal(Color.Yellow.ToArgb(), ui.ColorPick.CustomColorPicker.Color.ToArgb());
                Assert.Equal("..#.....", ui.Cells(Color.Red).Split('\n')[3].Substring(0, 8));
            }
        }

        [Fact]
        public void RgbBarsChangeTheChosenEntryAndItsPixels() {
            using (Ui ui = new Ui()) {
                ui.Tool("自由線");
                ui.Swatch(0, 2);
                // Cell (1, 1) is painted with entry (0, 2), red, and cell (2, 3) with entry (0,
                // 4).
                ui.Click(15, 15);
                ui.Swatch(0, 4);
                ui.Click(25, 35);
                // Setting the green bar to 128 edits entry (0, 4). The test expects (0, 128, 255),
                // so that entry starts as blue.
                ui.Bar("ScrollBarGreen", 128);
                Color edited = Color.FromArgb(0, 128, 255);
                // Cell (2, 3) takes the edited colour, while the red cell (1, 1) shows as another
                // colour.
                Assert.Equal("..#.....", ui.Cells(edited).Split('\n')[3].Substring(0, 8));
                Assert.Equal(".?......", ui.Cells(edited).Split('\n')[1].Substring(0, 8));
                // Preview pixel (2, 3) matches cell (2, 3), one pixel a cell.
                Assert.Equal(edited.ToArgb(), ((Bitmap)ui.PreView.PictBox.Image).GetPixel(2, 3).ToArgb());
                ui.Click(55, 35);
                // New drawing with that entry uses the edited colour.
                Assert.Equal("..#..#..", ui.Cells(edited).Split('\n')[3].Substring(0, 8));
            }
        }

        [Fact]
        public void SaveIconWritesAOneImageIconWithThePng() {
            // A fixed temp file, read back and deleted after the Ui is disposed.
            string path = Path.Combine(Path.GetTempPath(), "icondraw-test.ico");
            using (Ui ui = new Ui("32", "16")) {
                ui.Tool("直線");
                ui.Swatch(0, 2);
                ui.Drag(15, 15, 75, 15);
                ui.Main.SaveIcon(path);
            }
            byte[] file = File.ReadAllBytes(path);
            File.Delete(path);
            BinaryReader r = new BinaryReader(new MemoryStream(file));
            // Directory header: reserved 0, type 1, one image.
            Assert.Equal(new ushort[] { 0, 1, 1 }, new[] { r.ReadUInt16(), r.ReadUInt16(), r.ReadUInt16() });
            // Entry: width 32, height 32, no palette count, reserved byte 0.
            Assert.Equal(new byte[] { 32, 32, 0, 0 }, r.ReadBytes(4));
            // 1 plane and 32 bits a pixel.
            Assert.Equal(new ushort[] { 1, 32 }, new[] { r.ReadUInt16(), r.ReadUInt16() });
            // The image size is everything after the 22-byte header (6 for the directory, 16 for
            // the entry), and the image starts at offset 22.
            Assert.Equal(file.Length - 22, r.ReadInt32());
            Assert.Equal(22, r.ReadInt32());
            // The bytes from offset 22 must decode on their own as a PNG image.
            using (Bitmap png = new Bitmap(new MemoryStream(file, 22, file.Length - 22))) {
                Assert.Equal(new Size(32, 32), png.Size);
                // The line filled cells (1, 1) to (7, 1), which are pixels (1, 1) to (7, 1) of the
                // 32 by 32 image. (8, 1) and (0, 0) stay transparent.
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(1, 1).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(7, 1).ToArgb());
                Assert.Equal(0, png.GetPixel(8, 1).A);
                Assert.Equal(0, png.GetPixel(0, 0).A);
            }
        }
    }
}
