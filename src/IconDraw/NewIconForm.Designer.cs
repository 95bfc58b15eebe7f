namespace IconDraw {
    partial class NewIconForm {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.IconSize = new System.Windows.Forms.GroupBox();
            this.Size48 = new System.Windows.Forms.RadioButton();
            this.Size32 = new System.Windows.Forms.RadioButton();
            this.Size16 = new System.Windows.Forms.RadioButton();
            this.ColorType = new System.Windows.Forms.GroupBox();
            this.C256 = new System.Windows.Forms.RadioButton();
            this.C16 = new System.Windows.Forms.RadioButton();
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.IconSize.SuspendLayout();
            this.ColorType.SuspendLayout();
            this.SuspendLayout();
            // 
            // IconSize
            // 
            this.IconSize.Controls.Add(this.Size48);
            this.IconSize.Controls.Add(this.Size32);
            this.IconSize.Controls.Add(this.Size16);
            this.IconSize.Location = new System.Drawing.Point(3, 12);
            this.IconSize.Name = "IconSize";
            this.IconSize.Size = new System.Drawing.Size(126, 97);
            this.IconSize.TabIndex = 0;
            this.IconSize.TabStop = false;
            this.IconSize.Text = "アイコンサイズ";
            // 
            // Size48
            // 
            this.Size48.AutoSize = true;
            this.Size48.Location = new System.Drawing.Point(17, 66);
            this.Size48.Name = "Size48";
            this.Size48.Size = new System.Drawing.Size(96, 16);
            this.Size48.TabIndex = 2;
            this.Size48.Text = "48×48ピクセル";
            this.Size48.UseVisualStyleBackColor = true;
            this.Size48.CheckedChanged += new System.EventHandler(this.Size48_CheckedChanged);
            // 
            // Size32
            // 
            this.Size32.AutoSize = true;
            this.Size32.Location = new System.Drawing.Point(17, 44);
            this.Size32.Name = "Size32";
            this.Size32.Size = new System.Drawing.Size(96, 16);
            this.Size32.TabIndex = 1;
            this.Size32.Text = "32×32ピクセル";
            this.Size32.UseVisualStyleBackColor = true;
            this.Size32.CheckedChanged += new System.EventHandler(this.Size32_CheckedChanged);
            // 
            // Size16
            // 
            this.Size16.AutoSize = true;
            this.Size16.Checked = true;
            this.Size16.Location = new System.Drawing.Point(17, 22);
            this.Size16.Name = "Size16";
            this.Size16.Size = new System.Drawing.Size(96, 16);
            this.Size16.TabIndex = 0;
            this.Size16.TabStop = true;
            this.Size16.Text = "16×16ピクセル";
            this.Size16.UseVisualStyleBackColor = true;
            this.Size16.CheckedChanged += new System.EventHandler(this.Size16_CheckedChanged);
            // 
            // ColorType
            // 
            this.ColorType.Controls.Add(this.C256);
            this.ColorType.Controls.Add(this.C16);
            this.ColorType.Location = new System.Drawing.Point(135, 12);
            this.ColorType.Name = "ColorType";
            this.ColorType.Size = new System.Drawing.Size(72, 97);
            this.ColorType.TabIndex = 1;
            this.ColorType.TabStop = false;
            this.ColorType.Text = "色数";
            // 
            // C256
            // 
            this.C256.AutoSize = true;
            this.C256.Location = new System.Drawing.Point(13, 57);
            this.C256.Name = "C256";
            this.C256.Size = new System.Drawing.Size(53, 16);
            this.C256.TabIndex = 1;
            this.C256.Text = "256色";
            this.C256.UseVisualStyleBackColor = true;
            this.C256.CheckedChanged += new System.EventHandler(this.C256_CheckedChanged);
            // 
            // C16
            // 
            this.C16.AutoSize = true;
            this.C16.Checked = true;
            this.C16.Location = new System.Drawing.Point(13, 22);
            this.C16.Name = "C16";
            this.C16.Size = new System.Drawing.Size(47, 16);
            this.C16.TabIndex = 0;
            this.C16.TabStop = true;
            this.C16.Text = "16色";
            this.C16.UseVisualStyleBackColor = true;
            this.C16.CheckedChanged += new System.EventHandler(this.C16_CheckedChanged);
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(12, 129);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 2;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(120, 129);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "キャンセル";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // NewIconForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(212, 173);
            this.ControlBox = false;
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.ColorType);
            this.Controls.Add(this.IconSize);
            this.Name = "NewIconForm";
            this.ShowIcon = false;
            this.Text = "新規作成";
            this.IconSize.ResumeLayout(false);
            this.IconSize.PerformLayout();
            this.ColorType.ResumeLayout(false);
            this.ColorType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox IconSize;
        private System.Windows.Forms.RadioButton Size48;
        private System.Windows.Forms.RadioButton Size32;
        private System.Windows.Forms.RadioButton Size16;
        private System.Windows.Forms.GroupBox ColorType;
        private System.Windows.Forms.RadioButton C16;
        private System.Windows.Forms.RadioButton C256;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Cancel;
    }
}
