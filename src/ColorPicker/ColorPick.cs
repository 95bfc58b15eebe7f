using System.Drawing;
using System.Windows.Forms;

namespace ColorPicker {
    /// <summary>
    /// 色選択フォーム
    /// </summary>
    public class ColorPick : Form {
        private CustomColorPicker customColorPicker;

        /// <summary>
        /// The picker builds its palette when this window is first shown, so its SizeType and
        /// editor form must be set before Show.
        /// </summary>
        public ColorPick() {
            InitializeComponent();
        }

        public CustomColorPicker CustomColorPicker {
            get {
                return customColorPicker;
            }
        }

        private void InitializeComponent() {
            this.customColorPicker = new CustomColorPicker();
            this.SuspendLayout();
            // 
            // customColorPicker
            // 
            this.customColorPicker.Location = new Point(0, 0);
            this.customColorPicker.Name = "customColorPicker";
            // 
            // ColorPick
            // 
            this.ClientSize = this.customColorPicker.Size;
            this.ControlBox = false;
            this.Controls.Add(this.customColorPicker);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ColorPick";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "色選択";
            this.ResumeLayout(false);
        }
    }
}
