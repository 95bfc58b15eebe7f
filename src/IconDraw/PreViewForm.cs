/*
 * A tool window with no control box, kept off the taskbar and placed by code, whose docked picture
 * box shows one image centred at real size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IconDraw {
    /// <summary>
    /// プレビューフォーム
    /// </summary>
    public class PreViewForm : Form {
        /// <summary>
        /// アイコンを実寸で表示するピクチャーボックス
        /// </summary>
        public PictureBox PictBox;

        public PreViewForm() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.PictBox = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PictBox)).BeginInit();
            this.SuspendLayout();
            // 
            // PictBox
            // 
            this.PictBox.Dock = DockStyle.Fill;
            this.PictBox.Name = "PictBox";
            this.PictBox.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // PreViewForm
            // 
            this.ClientSize = new Size(96, 64);
            this.ControlBox = false;
            this.Controls.Add(this.PictBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "PreViewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "プレビュー";
            ((System.ComponentModel.ISupportInitialize)(this.PictBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
