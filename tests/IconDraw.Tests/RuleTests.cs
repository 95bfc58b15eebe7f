/*
 * Tests drawing rules without the editor windows. DrawFill is a four-neighbour flood fill with a
 * size limit. RectInPointPos orders two corners and rounds edges out to whole 10-pixel cells.
 * ColorAry stores colours by value, separate PanelAry instances keep separate grids, and
 * MainForm.GetColorIndex matches pixels by full ARGB.
 */
using System.Drawing;
using ColorPicker;
using Xunit;

namespace IconDraw.Tests {
    public class RuleTests {
        [Fact]
        public void FillFollowsFourNeighboursWithinTheSize() {
            // A black row at y = 2 splits the bitmap, and black at (1, 0) and (0, 1) walls off the
            // corner (0, 0) except diagonally.
            Bitmap bmp = new Bitmap(5, 5);
            for (int i = 0; i < 5; i++) {
                bmp.SetPixel(i, 2, Color.Black);
            }
            bmp.SetPixel(1, 0, Color.Black);
            bmp.SetPixel(0, 1, Color.Black);
            // Blank is whatever an untouched pixel reads as, the colour the fill replaces.
            Color blank = bmp.GetPixel(4, 4);
            // Starts at (2, 1) with limit 4, which keeps column 4 out, and replaces blank pixels
            // with red.
            new DrawFill(ref bmp, 4, blank).PaintCan(2, 1, Color.Red);
            // (0, 0) touches the filled area only across a corner, the row below the black line
            // is cut off, and column 4 lies outside the size.
            Assert.Equal(blank.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            // (3, 0) and (1, 1) join the start through edge neighbours, so both turn red.
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(3, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
            Assert.Equal(blank.ToArgb(), bmp.GetPixel(2, 3).ToArgb());
            Assert.Equal(blank.ToArgb(), bmp.GetPixel(4, 1).ToArgb());

            // Filling with the target colour itself changes nothing and ends.
            new DrawFill(ref bmp, 4, Color.Red).PaintCan(2, 1, Color.Red);
            // (2, 1), red from the first fill, stays red.
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(2, 1).ToArgb());
        }

        [Fact]
        public void RectInPointPosSpansTheCellsOfBothPoints() {
            // (57, 12) and (23, 40) become top-left (23, 12) and bottom-right (57, 40).
            RectInPointPos pos = new RectInPointPos(new Point(57, 12), new Point(23, 40));
            WidthHeight wh = pos.CheckRect();
            Assert.Equal(new Point(23, 12), pos.pStart);
            // With 10-pixel cells, 57 / 10 = 5 and (5 + 1) × 10 = 60; 40 / 10 = 4 and (4 + 1) × 10
            // = 50.
            Assert.Equal(60, wh.Width);
            Assert.Equal(50, wh.Height);
        }

        [Fact]
        public void ColorAryKeepsColoursByValueSoNamesMatchPixels() {
            ColorAry cary = new ColorAry(1, 2);
            cary[0, 1] = Color.Black;
            Bitmap bmp = new Bitmap(1, 1);
            bmp.SetPixel(0, 0, Color.Black);
            // Color.Black is a named colour while a pixel read back is not. Equal names mean the
            // array must store the plain ARGB value.
            Assert.Equal(bmp.GetPixel(0, 0).Name, cary[0, 1].Name);
        }

        [Fact]
        public void EachPanelAryKeepsItsOwnGrid() {
            PanelAry first = new PanelAry(1, 2);
            PanelAry second = new PanelAry(1, 2);
            first[0, 1].BackColor = Color.Red;
            // A cell indexes its own grid, as a swatch click does.
            Assert.Same(first[0, 1], first[0, 1][0, 1]);
            // Colouring first's cell must leave second's cell unchanged, so the two grids are
            // separate.
            Assert.NotEqual(Color.Red, second[0, 1].BackColor);
        }

        [Fact]
        public void GetColorIndexFindsPixelsOfTheEntryByArgb() {
            ColorAry cary = new ColorAry(1, 1);
            cary[0, 0] = Color.Red;
            Bitmap bmp = new Bitmap(3, 2);
            bmp.SetPixel(2, 1, Color.Red);
            bmp.SetPixel(0, 0, Color.FromArgb(128, 255, 0, 0));
            using (MainForm main = new MainForm()) {
                // (0, 0) is red at alpha 128, so it differs from the entry by ARGB and is not
                // returned; only (2, 1) matches.
                Assert.Equal(new[] { new Point(2, 1) }, main.GetColorIndex(bmp, cary, 0, 0));
            }
        }
    }
}
