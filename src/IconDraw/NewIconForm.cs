/*
 * Dialog whose radio buttons record the chosen icon size as the string "16", "32" or "48" and the
 * colour count as "16" or "256". Both defaults are "16", which matches the buttons the designer
 * pre-checks, so a dialog closed without changes still reports valid values. OK and Cancel set the
 * dialog result, and the caller reads SizeType and ColorT afterwards.
 */
using System;
using System.Windows.Forms;

namespace IconDraw {
    /// <summary>
    /// 新規アイコン作成時のフォーム
    /// </summary>
    public partial class NewIconForm : Form {
        /// <summary>
        /// サイズタイプ
        /// </summary>
        private string SizeT = "16";

        /// <summary>
        /// カラータイプ
        /// </summary>
        private string Colort = "16";

        /// <summary>
        /// コンボボックスのアイコンタイプを取得するプロパティ
        /// </summary>
        public string SizeType {
            get {
                return SizeT;
            }
            private set {
                SizeT = value;
            }
        }
        
        /// <summary>
        /// コンボボックスのカラータイプを取得するプロパティ
        /// </summary>
        public string ColorT {
            get {
                return Colort;
            }
            private set {
                Colort = value;
            }
        }

        public NewIconForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Changing a radio button raises CheckedChanged on both the newly checked button and the
        /// unchecked one, so each handler acts only when its sender is checked.
        /// </summary>
        private void Size16_CheckedChanged(object sender, EventArgs e) {
            RadioButton RaBu = (RadioButton)sender;
            if (RaBu.Checked) {
                SizeType = "16";
            }
        }

        private void Size32_CheckedChanged(object sender, EventArgs e) {
            RadioButton RaBu = (RadioButton)sender;
            if (RaBu.Checked) {
                SizeType = "32";
            }
        }

        private void Size48_CheckedChanged(object sender, EventArgs e) {
            RadioButton RaBu = (RadioButton)sender;
            if (RaBu.Checked) {
                SizeType = "48";
            }
        }

        private void C16_CheckedChanged(object sender, EventArgs e) {
            RadioButton RaBu = (RadioButton)sender;
            if (RaBu.Checked) {
                ColorT = "16";
            }
        }

        private void C256_CheckedChanged(object sender, EventArgs e) {
            RadioButton RaBu = (RadioButton)sender;
            if (RaBu.Checked) {
                ColorT = "256";
            }
        }
    }
}
