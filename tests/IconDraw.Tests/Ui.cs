/*
 * Test helper that shows the main window, opens an icon editor from it, and plays a user against
 * it: tool buttons, palette swatches, RGB scroll bars and canvas mouse events. The editor is held
 * only as a Form, so its members are reached by reflection. Protected event handlers are called
 * directly rather than through real input. The drawn icon is read back as a text grid of cells.
 * The constructor must run before any other member, and Dispose closes the window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ColorPicker;
using IconDraw;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IconDraw.Tests {
    /// <summary>
    /// Drives the program as a user does: the main window, its tool buttons, the palette and the
    /// canvas mouse events.
    /// </summary>
    public sealed class Ui : IDisposable {
        public readonly MainForm Main = new MainForm();
        public Form Editor;

        public Ui(string size = "16", string colors = "16") {
            Main.Show();
            // Editor is whatever form OpenIcon returns for the given size and colour-count
            // strings.
            Editor = Main.OpenIcon(size, colors);
        }

        public ColorPick ColorPick {
            // GetField without binding flags finds only a public field on the editor's runtime
            // type.
            get { return (ColorPick)Editor.GetType().GetField("ColorPick").GetValue(Editor); }
        }

        public Canvas Canvas {
            get { return (Canvas)Editor.GetType().GetProperty("Canvas").GetValue(Editor, null); }
        }

        public PreViewForm PreView {
            get { return (PreViewForm)Editor.GetType().GetProperty("PreView").GetValue(Editor, null); }
        }

        public int EditorField(string name) {
            // Unboxing throws unless the field really holds an int.
            return (int)Editor.GetType().GetField(name).GetValue(Editor);
        }

        public void Tool(string name) {
            // MenuStrip derives from ToolStrip, so the menu bar is excluded to reach the tool bar.
            ToolStrip bar = Main.Controls.OfType<ToolStrip>().First(t => !(t is MenuStrip));
            bar.Items.Cast<ToolStripItem>().First(i => i.Text == name).PerformClick();
        }

        public void Swatch(int row, int col) {
            Invoke(ColorPick.CustomColorPicker.Panels[row, col], "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Moves one of the picker's RGB scroll bars, as a user drags it.
        /// </summary>
        public void Bar(string name, int value) {
            // Setting Value raises ValueChanged as a drag would, and throws outside
            // Minimum..Maximum.
            FieldInfo f = typeof(CustomColorPicker).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            ((ScrollBar)f.GetValue(ColorPick.CustomColorPicker)).Value = value;
        }

        public void Down(int x, int y, MouseButtons button = MouseButtons.Left) {
            Invoke(Canvas, "OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
        }

        public void Move(int x, int y) {
            // Zero clicks with Left held makes this a drag step, not a press.
            Invoke(Canvas, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
        }

        public void Up(int x, int y, MouseButtons button = MouseButtons.Left) {
            Invoke(Canvas, "OnMouseUp", new MouseEventArgs(button, 1, x, y, 0));
        }

        public void Click(int x, int y, MouseButtons button = MouseButtons.Left) {
            Down(x, y, button);
            Up(x, y, button);
        }

        public void Drag(int x0, int y0, int x1, int y1) {
            Down(x0, y0);
            // Only one move step, so a tool sees the start and end points and nothing between.
            Move(x1, y1);
            Up(x1, y1);
        }

        /// <summary>
        /// The icon's cells as text, one line a row: '.' blank, '#' of the given colour, '?' other.
        /// </summary>
        public string Cells(Color color) {
            using (Bitmap bmp = Main.GetBitmap()) {
                return string.Join("\n", Enumerable.Range(0, bmp.Height).Select(y => new string(
                    Enumerable.Range(0, bmp.Width).Select(x => {
                        Color c = bmp.GetPixel(x, y);
                        // Comparing ARGB values makes Color.Red match Color.FromArgb(255, 0, 0),
                        // which Equals would not.
                        return c.A == 0 ? '.' : c.ToArgb() == color.ToArgb() ? '#' : '?';
                    }).ToArray())));
            }
        }

        /// <summary>
        /// Cells as above, trimmed to the first rows and columns for a short picture.
        /// </summary>
        public string Corner(Color color, int size) {
            // Take yields fewer rows when size exceeds the height, but Substring throws when size
            // exceeds the width.
            return string.Join("\n", Cells(color).Split('\n').Take(size).Select(l => l.Substring(0, size)));
        }

        private static void Invoke(Control control, string method, EventArgs e) {
            // The base Control method is looked up, and Invoke still dispatches to any override.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        public void Dispose() {
            Main.Close();
            Main.Dispose();
        }
    }
}
