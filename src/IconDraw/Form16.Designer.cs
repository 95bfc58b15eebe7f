namespace IconDraw {
    partial class Form16 {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form16));
            this.canvas1 = new Canvas(SIZETYPE.SIZE16);
            ((System.ComponentModel.ISupportInitialize)(this.canvas1)).BeginInit();
            this.SuspendLayout();
            // 
            // canvas1
            // 
            this.canvas1.BackColor = System.Drawing.Color.Transparent;
            this.canvas1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("canvas1.BackgroundImage")));
            this.canvas1.CnvsCols = null;
            this.canvas1.DrawSize = 16;
            this.canvas1.FHeight = 160F;
            this.canvas1.FWidth = 160F;
            this.canvas1.Image = ((System.Drawing.Image)(resources.GetObject("canvas1.Image")));
            this.canvas1.Location = new System.Drawing.Point(12, 12);
            this.canvas1.Name = "canvas1";
            this.canvas1.ptEnd = new System.Drawing.Point(-10, -10);
            this.canvas1.ptStart = new System.Drawing.Point(-10, -10);
            this.canvas1.Size = new System.Drawing.Size(160, 160);
            this.canvas1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.canvas1.Sizetype = IconDraw.SIZETYPE.SIZE16;
            this.canvas1.Step = 10F;
            this.canvas1.TabIndex = 0;
            this.canvas1.TabStop = false;
            this.canvas1.Zoom = 1F;
            // 
            // Form16
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(213, 187);
            this.ControlBox = false;
            this.Controls.Add(this.canvas1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form16";
            this.ShowIcon = false;
            this.Text = "Form16";
            this.Load += new System.EventHandler(this.Form16_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form16_FormClosing);
            this.Resize += new System.EventHandler(this.Form16_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.canvas1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Canvas canvas1;
        #endregion


    }
}
