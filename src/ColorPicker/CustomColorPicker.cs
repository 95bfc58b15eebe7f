/*
 * Lets the user pick an RGB colour with three scroll bar and number box pairs or by clicking a
 * cell in a palette grid, and reports each change through the ColorChanged event. Each scroll bar
 * and its box mirror each other, and only the scroll bar handlers raise the event. The scroll bars
 * therefore hold the current colour, and the Color property reads and writes them. The Load
 * handler builds the palette, 1 by 16 or 16 by 16 cells as SizeType chooses. A click sets Color
 * and passes the cell's row and column to one host form. The swatch label changes colour only
 * through ColorSet.
 */
namespace ColorPicker
	{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using IconDraw;

	/// <summary>
	/// RGB指定とカラーパレットによる色選択コントロール
	/// </summary>
	public class CustomColorPicker : System.Windows.Forms.UserControl
		{
		/// <summary>
		/// Grid of palette cells. It stays null until the Load handler builds it for SizeType 16 or
		/// 256. Each element its indexer returns is itself a PanelAry, and each is added to
		/// ColorPanel as a clickable cell.
		/// </summary>
		public PanelAry Panels;			//16色の表現に使うPanel
		private System.Drawing.Bitmap imgColors = new Bitmap(256,256);
		/// <summary>
		/// Backing value for EnableContinuousScrollZ. It starts at the same constant that the
		/// property's DefaultValue attribute names, so the designer treats a fresh control as
		/// holding its default.
		/// </summary>
		private bool bContinuousScrollZAxis = defaultContinuousScroll;
											//カラー状態
		private System.Windows.Forms.NumericUpDown NumericUpDownRed;
											//赤のNumericUpDown
		private System.Windows.Forms.NumericUpDown NumericUpDownGreen;
											//緑のNumericUpDown
		private System.Windows.Forms.NumericUpDown NumericUpDownBlue;
											//青のNumericUpDown
		private System.Windows.Forms.HScrollBar ScrollBarRed;
											//赤のスクロールバー
		private System.Windows.Forms.HScrollBar ScrollBarGreen;
											//緑のスクロールバー
		private System.Windows.Forms.HScrollBar ScrollBarBlue;
											//青のスクロールバー
		private System.Windows.Forms.Label ColorLabel;
											//指定カラーを表示するラベル
		private System.Windows.Forms.Panel ColorPanel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelR;
		private System.Windows.Forms.Label labelG;
		private System.Windows.Forms.Label labelB;
		/// <summary>
		/// Used both by the field initialiser above and by the DefaultValue attribute on
		/// EnableContinuousScrollZ. Changing it here keeps the two equal.
		/// </summary>
		private const bool defaultContinuousScroll = true;		//デフォルトカラー状態
		/// <summary>
		/// Private delegate behind the custom ColorChanged accessors. It is null while nobody is
		/// subscribed, which FireColorChangedEvent and OnColorChanged both test.
		/// </summary>
		private  ColorChangedEventHandler colorChangedHandler;					//カラー変更イベント保持
		/// <summary>
		/// True only while the Color setter writes its three scroll bars. While it is set,
		/// FireColorChangedEvent raises nothing.
		/// </summary>
		private bool settingColor;		//Colorプロパティで色を設定中
		/// <summary>
		/// Host form fields set from outside. Pary_Click hands the clicked row and column to the
		/// first of frm16, frm32 and frm48 that is not null, and to no other.
		/// </summary>
		public Form16 frm16;
		public Form32 frm32;
		public Form48 frm48;
		/// <summary>
		/// Holds the palette colours in the same row and column layout as Panels. Each time the
		/// Load handler runs for SizeType 16 or 256 it rebuilds this, replacing any value set
		/// through ColorAry.
		/// </summary>
		public ColorAry Colorary;
		/// <summary>
		/// Row and column of the last clicked palette cell, exposed through ROW and COL. Both stay
		/// 0 until a cell is clicked or a caller sets them.
		/// </summary>
		private int Row;
		private int Col;
		/// <summary>
		/// Only the Load handler reads this, so a new value takes effect only if it is set before
		/// the control loads. 16 gives a single row of 16 cells, 256 gives a 16 by 16 grid, and any
		/// other value builds no palette.
		/// </summary>
		public int SizeType
			{
			get
				{
				return sizetype;
				}
			set
				{
				sizetype = value;
				}
			}
		/// <summary>
		/// Public backing field for SizeType, defaulting to the 16 by 16 grid. Writing it directly
		/// has the same effect as writing the property.
		/// </summary>
		public int sizetype = 256;

		/// <summary>
		/// Builds the child controls, then starts the colour at white.
		/// </summary>
		public CustomColorPicker()
			{

			// Must run before ResetColor, which writes to the scroll bars this call creates and
			// needs the ValueChanged handlers it wires to keep the number boxes in step. After
			// both calls, all three scroll bars and boxes read 255. No ColorChanged is raised,
			// because nothing can have subscribed yet.
			InitializeComponent();

			//初期カラーをセットする
			ResetColor();
			}

		/// <summary>
		/// 初期設定
		/// </summary>
		private void InitializeComponent()
			{
			this.NumericUpDownRed = new System.Windows.Forms.NumericUpDown();
			this.NumericUpDownGreen = new System.Windows.Forms.NumericUpDown();
			this.NumericUpDownBlue = new System.Windows.Forms.NumericUpDown();
			this.ScrollBarRed = new System.Windows.Forms.HScrollBar();
			this.ScrollBarGreen = new System.Windows.Forms.HScrollBar();
			this.ScrollBarBlue = new System.Windows.Forms.HScrollBar();
			this.ColorLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ColorPanel = new System.Windows.Forms.Panel();
			this.labelR = new System.Windows.Forms.Label();
			this.labelG = new System.Windows.Forms.Label();
			this.labelB = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownRed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownBlue)).BeginInit();
			this.SuspendLayout();
			// 
			// NumericUpDownRed
			// 
			this.NumericUpDownRed.Location = new System.Drawing.Point(125, 45);
			this.NumericUpDownRed.Maximum = new System.Decimal(new int[] {
																			 255,
																			 0,
																			 0,
																			 0});
			this.NumericUpDownRed.Name = "NumericUpDownRed";
			this.NumericUpDownRed.Size = new System.Drawing.Size(42, 19);
			this.NumericUpDownRed.TabIndex = 7;
			this.NumericUpDownRed.ValueChanged += new System.EventHandler(this.numericUpDownRed_ValueChanged);
			this.NumericUpDownRed.Leave += new System.EventHandler(this.numericUpDownRed_Leave);
			// 
			// NumericUpDownGreen
			// 
			this.NumericUpDownGreen.Location = new System.Drawing.Point(125, 65);
			this.NumericUpDownGreen.Maximum = new System.Decimal(new int[] {
																			   255,
																			   0,
																			   0,
																			   0});
			this.NumericUpDownGreen.Name = "NumericUpDownGreen";
			this.NumericUpDownGreen.Size = new System.Drawing.Size(42, 19);
			this.NumericUpDownGreen.TabIndex = 8;
			this.NumericUpDownGreen.ValueChanged += new System.EventHandler(this.numericUpDownGreen_ValueChanged);
			// 
			// NumericUpDownBlue
			// 
			this.NumericUpDownBlue.Location = new System.Drawing.Point(125, 85);
			this.NumericUpDownBlue.Maximum = new System.Decimal(new int[] {
																			  255,
																			  0,
																			  0,
																			  0});
			this.NumericUpDownBlue.Name = "NumericUpDownBlue";
			this.NumericUpDownBlue.Size = new System.Drawing.Size(42, 19);
			this.NumericUpDownBlue.TabIndex = 9;
			this.NumericUpDownBlue.ValueChanged += new System.EventHandler(this.numericUpDownBlue_ValueChanged);
			// 
			// ScrollBarRed
			// 
			this.ScrollBarRed.LargeChange = 16;
			this.ScrollBarRed.Location = new System.Drawing.Point(29, 45);
			this.ScrollBarRed.Maximum = 270;
			this.ScrollBarRed.Name = "ScrollBarRed";
			this.ScrollBarRed.Size = new System.Drawing.Size(93, 16);
			this.ScrollBarRed.TabIndex = 13;
			this.ScrollBarRed.ValueChanged += new System.EventHandler(this.ScrollBarRed_ValueChanged);
			this.ScrollBarRed.Leave += new System.EventHandler(this.ScrollBarRed_Leave);
			this.ScrollBarRed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScrollBarRed_KeyUp);
			// 
			// ScrollBarGreen
			// 
			this.ScrollBarGreen.LargeChange = 16;
			this.ScrollBarGreen.Location = new System.Drawing.Point(29, 65);
			this.ScrollBarGreen.Maximum = 270;
			this.ScrollBarGreen.Name = "ScrollBarGreen";
			this.ScrollBarGreen.Size = new System.Drawing.Size(93, 16);
			this.ScrollBarGreen.TabIndex = 14;
			this.ScrollBarGreen.ValueChanged += new System.EventHandler(this.ScrollBarGreen_ValueChanged);
			this.ScrollBarGreen.Leave += new System.EventHandler(this.ScrollBarGreen_Leave);
			this.ScrollBarGreen.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScrollBarGreen_KeyUp);
			// 
			// ScrollBarBlue
			// 
			this.ScrollBarBlue.LargeChange = 16;
			this.ScrollBarBlue.Location = new System.Drawing.Point(29, 85);
			this.ScrollBarBlue.Maximum = 270;
			this.ScrollBarBlue.Name = "ScrollBarBlue";
			this.ScrollBarBlue.Size = new System.Drawing.Size(93, 16);
			this.ScrollBarBlue.TabIndex = 15;
			this.ScrollBarBlue.ValueChanged += new System.EventHandler(this.ScrollBarBlue_ValueChanged);
			this.ScrollBarBlue.Leave += new System.EventHandler(this.ScrollBarBlue_Leave);
			this.ScrollBarBlue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScrollBarBlue_KeyUp);
			// 
			// ColorLabel
			// 
			this.ColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ColorLabel.Location = new System.Drawing.Point(90, 10);
			this.ColorLabel.Name = "ColorLabel";
			this.ColorLabel.Size = new System.Drawing.Size(33, 30);
			this.ColorLabel.TabIndex = 16;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(27, 19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 12);
			this.label2.TabIndex = 17;
			this.label2.Text = "描画色";
			// 
			// ColorPanel
			// 
			this.ColorPanel.AutoSize = true;
			this.ColorPanel.BackColor = System.Drawing.Color.DimGray;
			this.ColorPanel.ForeColor = System.Drawing.Color.White;
			this.ColorPanel.Location = new System.Drawing.Point(7, 107);
			this.ColorPanel.Margin = new System.Windows.Forms.Padding(0);
			this.ColorPanel.Name = "ColorPanel";
			this.ColorPanel.Size = new System.Drawing.Size(160, 160);
			this.ColorPanel.TabIndex = 19;
			// 
			// labelR
			// 
			this.labelR.AutoSize = true;
			this.labelR.BackColor = System.Drawing.Color.Red;
			this.labelR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelR.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
													  ((System.Byte)(128)));
			this.labelR.Location = new System.Drawing.Point(4, 46);
			this.labelR.Name = "labelR";
			this.labelR.Size = new System.Drawing.Size(17, 15);
			this.labelR.TabIndex = 20;
			this.labelR.Text = "R";
			this.labelR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelG
			// 
			this.labelG.AutoSize = true;
			this.labelG.BackColor = System.Drawing.Color.Lime;
			this.labelG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelG.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
													   ((System.Byte)(128)));
			this.labelG.Location = new System.Drawing.Point(4, 65);
			this.labelG.Name = "labelG";
			this.labelG.Size = new System.Drawing.Size(18, 15);
			this.labelG.TabIndex = 23;
			this.labelG.Text = "G";
			this.labelG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelB
			// 
			this.labelB.AutoSize = true;
			this.labelB.BackColor = System.Drawing.Color.Blue;
			this.labelB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelB.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
													   ((System.Byte)(128)));
			this.labelB.Location = new System.Drawing.Point(4, 85);
			this.labelB.Name = "labelB";
			this.labelB.Size = new System.Drawing.Size(17, 15);
			this.labelB.TabIndex = 24;
			this.labelB.Text = "B";
			this.labelB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CustomColorPicker
			// 
			this.Controls.Add(this.labelB);
			this.Controls.Add(this.labelG);
			this.Controls.Add(this.labelR);
			this.Controls.Add(this.ColorPanel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ColorLabel);
			this.Controls.Add(this.ScrollBarBlue);
			this.Controls.Add(this.ScrollBarGreen);
			this.Controls.Add(this.ScrollBarRed);
			this.Controls.Add(this.NumericUpDownRed);
			this.Controls.Add(this.NumericUpDownGreen);
			this.Controls.Add(this.NumericUpDownBlue);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "CustomColorPicker";
			this.Size = new System.Drawing.Size(173, 276);
			this.Load += new System.EventHandler(this.CustomColorPicker_Load);
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownRed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownBlue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

			}
		 // InitializeComponent

		/// <summary>
		/// キーボードで動かしたら各表示をアップデートを起動
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">キーボードイベント引数</param>
		private void numericUpDownRed_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			// We're not going to get notifications from the scroll bars
			//		if some of the keys were pressed; manually call the release event

			ScrollBarRedReleased();
			}

		/// <summary>
		/// 離れたら各表示をアップデートを起動
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void numericUpDownRed_Leave(object sender, System.EventArgs e)
			{
			// Leaving the red number box repaints the swatch label, the same as finishing with the
			// red scroll bar.
			ScrollBarRedReleased();
			}

		/// <summary>
		/// マウスを離したら各表示をアップデートを起動
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">マウスイベント引数</param>
		private void numericUpDownRed_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
			ScrollBarRedReleased();
			}


		/// <summary>
		/// スクロールバーの値が変わったら起動される関数(赤)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ScrollBarRed_ValueChanged(object sender, System.EventArgs e)
			{
			// Mirrors the scroll bar into its number box. The box's handler then writes the same
			// value back to the scroll bar, which does not raise ValueChanged again because the
			// value is unchanged, so the round trip ends after one pass. With Maximum 270 and
			// LargeChange 16, dragging stops at 270 - 16 + 1 = 255, the box's top.
			NumericUpDownRed.Value = ScrollBarRed.Value;

			// Raised after the box is updated, so a subscriber reading either control sees the new
			// red value. Typing in the box also reaches this line, because the box's handler sets
			// the scroll bar.
			FireColorChangedEvent();
			}


		/// <summary>
		/// スクロールバー離したら値が変わったら起動(赤)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">キーボードイベント引数</param>
		private void ScrollBarRed_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			// Stepping the red scroll bar with the keyboard ends with a repaint of the swatch
			// label.
			ScrollBarRedReleased();
			}

		/// <summary>
		/// スクロールバー離したら値が変わったら起動(赤)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ScrollBarRed_Leave(object sender, System.EventArgs e)
			{
			// Focus leaving the red scroll bar also repaints the label.
			ScrollBarRedReleased();
			}

		/// <summary>
		/// [赤]のスクロールバーを動かし終わった時の処理
		/// </summary>
		private void ScrollBarRedReleased()
			{
			// Repaints the swatch label at once with the colour it already holds. It does not copy
			// the scroll bar values into it; ColorSet is the only code here that changes that
			// colour.
			ColorLabel.Refresh();
			}

		/// <summary>
		/// NumericUpDownの値が変わったら起動される関数(赤)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void numericUpDownRed_ValueChanged(object sender, System.EventArgs e)
			{
			// The box holds whole numbers from 0 to 255, so the converted value always fits the
			// scroll bar's 0 to 270. Example: typing 128 sets the scroll bar to 128. Its handler
			// sets the box to 128 again, which raises no new event, and then raises ColorChanged.
			ScrollBarRed.Value = Convert.ToInt32(NumericUpDownRed.Value);
			}

		/// <summary>
		/// スクロールバーの値が変わったら起動される関数(青)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ScrollBarBlue_ValueChanged(object sender, System.EventArgs e)
			{
			// Blue is mirrored the same way as red: box first, then the event, so listeners see
			// both controls agree.
			NumericUpDownBlue.Value = ScrollBarBlue.Value;
			// The Color setter writes blue second; with settingColor set there, this call raises
			// nothing.
			FireColorChangedEvent();
			}

		/// <summary>
		/// スクロールバー離したら値が変わったら起動(青)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">キーボードイベント引数</param>
		private void ScrollBarBlue_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			// Keyboard steps on the blue scroll bar end with a label repaint.
			ScrollBarBlueReleased();
			}

		/// <summary>
		/// スクロールバー離したら値が変わったら起動(青)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ScrollBarBlue_Leave(object sender, System.EventArgs e)
			{
			// Focus leaving the blue scroll bar repaints the label too.
			ScrollBarBlueReleased();
			}

		/// <summary>
		/// [青]のスクロールバーを動かし終わった時の処理
		/// </summary>
		private void ScrollBarBlueReleased()
			{
			// Same repaint as the red and green paths; all three refresh the one shared swatch
			// label.
			ColorLabel.Refresh();
			}

		/// <summary>
		/// NumericUpDownの値が変わったら起動される関数(青)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void numericUpDownBlue_ValueChanged(object sender, System.EventArgs e)
			{
			// Writing the scroll bar here is what raises ColorChanged for a typed blue value,
			// through ScrollBarBlue_ValueChanged.
			ScrollBarBlue.Value = Convert.ToInt32(NumericUpDownBlue.Value);
			}

		/// <summary>
		/// スクロールバーの値が変わったら起動される関数(緑)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ScrollBarGreen_ValueChanged(object sender, System.EventArgs e)
			{
			// Green is mirrored into its box the same way. The box's handler writes back an equal
			// value and stops there.
			NumericUpDownGreen.Value = ScrollBarGreen.Value;
			// The Color setter writes green last, but settingColor still blocks this call; the
			// setter raises the one event itself afterwards.
			FireColorChangedEvent();
			}

		/// <summary>
		/// スクロールバー離したら値が変わったら起動(緑)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">キーボードイベント引数</param>
		private void ScrollBarGreen_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			// Keyboard steps on the green scroll bar end with a label repaint.
			ScrollBarGreenReleased();
			}

		/// <summary>
		/// スクロールバー離したら値が変わったら起動(緑)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ScrollBarGreen_Leave(object sender, System.EventArgs e)
			{
			// Focus leaving the green scroll bar repaints the label.
			ScrollBarGreenReleased();
			}


		/// <summary>
		/// [緑]のスクロールバーを動かし終わった時の処理
		/// </summary>
		private void ScrollBarGreenReleased()
			{
			// Repaints the shared swatch label with its current colour.
			ColorLabel.Refresh();
			}

		/// <summary>
		/// NumericUpDownの値が変わったら起動される関数(緑)
		/// </summary>
		/// <param name="sender">イベント起動オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void numericUpDownGreen_ValueChanged(object sender, System.EventArgs e)
			{
			// A typed green value reaches ColorChanged through this scroll bar write and
			// ScrollBarGreen_ValueChanged.
			ScrollBarGreen.Value = Convert.ToInt32(NumericUpDownGreen.Value);
			}

		/// <summary>
		/// カラーが変わったよ.
		/// </summary>
		[Category("ColorPicker")]
		[Browsable(true)]
		public event ColorChangedEventHandler ColorChanged
			{
			// Synchronized on an instance accessor locks this control while the accessor runs. Two
			// threads adding or removing handlers at the same time therefore cannot lose one of
			// the combined delegates.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
				{
				// Combining onto a null delegate simply yields value, so the first subscriber
				// needs no special case.
				colorChangedHandler += value;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
				{
				// Removing the last handler leaves the field null again, and FireColorChangedEvent
				// then does nothing.
				colorChangedHandler -= value;
				}
			}


		/// <summary>
		/// カラーが変わったよ起動用
		/// </summary>
		private void FireColorChangedEvent()
			{
			// With no subscriber, nothing is built or raised, nor while the Color setter moves
			// the scroll bars one by one.
			if (colorChangedHandler != null && !settingColor)
				{
				// Alpha is always 255 here. The three channels come straight from the scroll bars,
				// which hold the control's current colour.
				Color color = Color.FromArgb(ScrollBarRed.Value, ScrollBarGreen.Value,
											 ScrollBarBlue.Value);
				// Routed through the virtual method so that a subclass overriding OnColorChanged
				// sees every change.
				this.OnColorChanged(new ColorChangedEventArgs(color));
				}
			}

		/// <summary>
		/// カラーが変わったよイベントを起動する関数
		/// </summary>
		protected virtual void OnColorChanged(ColorChangedEventArgs e)
			{
			// Tested again because a subclass can call this method directly, without passing the
			// check in FireColorChangedEvent.
			if (colorChangedHandler != null)
				{
				// Handlers run synchronously on the calling thread, before the scroll bar handler
				// or setter that triggered them returns.
				colorChangedHandler(this, e);
				}
			}

		/// <summary>
		/// ユーザーコントロールのカラープロパティ。
		/// 指定されない場合には、ユーザーコントロールはデフォルトの色を使用します。
		/// </summary>


		[Description("カラープロパティ")]
		[Browsable(true)]
		[Category("ColorPanel")]


		public Color Color
			{
			get
				{
				// Built fresh from the three scroll bars on each read, so it always has alpha 255
				// and no colour name.
				return Color.FromArgb(ScrollBarRed.Value, ScrollBarGreen.Value,
									  ScrollBarBlue.Value);
				}
			set
				{
				// System.Drawing Color equality also compares whether a colour is named. A named
				// colour such as Color.White never equals this unnamed FromArgb result, so for
				// named values the block always runs and raises the event, even when the channels
				// already match. An unnamed value whose channels match, with alpha 255, is
				// skipped.
				if (value != Color.FromArgb(ScrollBarRed.Value, ScrollBarGreen.Value,
											ScrollBarBlue.Value))
					{
					// Channels are written in the order red, blue, green. The scroll bar handlers
					// raise nothing meanwhile, so a subscriber sees only the new colour, once, from
					// the call below, and never a mix of old and new channels. R, G and B are
					// bytes, 0 to 255, inside the scroll bars' 0 to 270. The alpha of value is
					// dropped, and the getter always returns alpha 255.
					settingColor = true;
					ScrollBarRed.Value = value.R;
					ScrollBarBlue.Value = value.B;
					ScrollBarGreen.Value = value.G;
					// Cleared before the call below, which would otherwise return without raising
					// anything.
					settingColor = false;
					FireColorChangedEvent();
					}
				}
			}

		/// <summary>
		/// デフォルトカラーをセットする
		/// これはプロパティに影響しない
		/// </summary>
		public static readonly Color defaultColor = Color.White;

		/// <summary>
		/// 色を初期値にセット
		/// </summary>
		public void ResetColor()
			{
			// Color.White is a named colour, so by the equality rule in the setter this always
			// rewrites the scroll bars. It raises ColorChanged whenever someone is subscribed,
			// even if the control already shows white.
			Color = defaultColor;
			}

		/// <summary>
		/// カラーをリセットするかどうか
		/// </summary>
		/// <returns>True false の判定</returns>
		public bool ShouldSerializeColor()
			{
			// Follows the designer's ShouldSerialize naming pattern for the Color property: the
			// designer writes Color into generated code only when this returns true. Comparing
			// ToArgb values ignores colour names, so Color.White and FromArgb(255, 255, 255) both
			// count as the default and are not written.
			return Color.ToArgb() != defaultColor.ToArgb();
			}

		/// <summary>
		/// DefaultValue uses the same constant as the backing field, so the designer serialises
		/// this property only when its value differs from true.
		/// </summary>
		[Browsable(true)]
		[Description("有効か無効かのカラータイプ")]
		[Category("ColorPanel")]
		[DefaultValue(defaultContinuousScroll)]
		public bool EnableContinuousScrollZ
			{
			get
				{
				return bContinuousScrollZAxis;
				}
			// Stores the flag only; setting it does not repaint the control or raise any event.
			set
				{
				bContinuousScrollZAxis = value;
				}
			}

		protected override void OnEnabledChanged(EventArgs e)
			{
			// The base call runs first, so Enabled already holds its new value and EnabledChanged
			// has been raised before the child controls are updated.
			base.OnEnabledChanged(e);
			// Each number box, each scroll bar and the swatch label follow the control's own
			// Enabled state. ColorPanel and its palette cells are not in this list.
			ScrollBarBlue.Enabled = this.Enabled;
			ScrollBarRed.Enabled = this.Enabled;
			ScrollBarGreen.Enabled = this.Enabled;
			NumericUpDownBlue.Enabled = this.Enabled;
			NumericUpDownRed.Enabled = this.Enabled;
			NumericUpDownGreen.Enabled = this.Enabled;
			ColorLabel.Enabled = this.Enabled;
			// Repaints the control and its children at once so the enabled or disabled look shows
			// immediately.
			this.Refresh();
			}


		protected override void OnLoad(EventArgs e)
			{
			// Runs before base.OnLoad, which raises Load and so runs CustomColorPicker_Load. This
			// repaint therefore happens before the palette cells exist; both palette branches of
			// the Load handler invalidate ColorPanel once their cells are added.
			this.Refresh();
			base.OnLoad(e);
			}

		public void ColorSet(Color c)
			{
			// Setting both colours makes the label, which has no text, a solid block of c. It does
			// not touch the scroll bars or the Color property, so the swatch and the RGB controls
			// can differ until the caller sets both.
			ColorLabel.ForeColor = ColorLabel.BackColor = c;
			}

		public ColorAry ColorAry
			{
			get
				{
				// Wraps the public Colorary field. The Load handler overwrites whatever is set
				// here when it builds a palette.
				return Colorary;
				}
			set
				{
				Colorary = value;
				}
			}


		/// <summary>
		/// 色を入れる配列
		/// PanelAryを作る
		/// 間隔は10ピクセルでPanel並べる
		/// 
		/// ColorとPanelの色を入れる
		/// </summary>
		private void CustomColorPicker_Load(object sender, System.EventArgs e)
			{
			// SizeType is compared only with 16 and 256. For any other value neither branch runs:
			// Panels and Colorary keep their earlier values, null on a first load, and only the
			// ColorSet call at the end has an effect.
			if (SizeType == 16)
					{
					//16色パレットの作成
					Panels = new PanelAry(1, 16);
					// One row of 16 colours, matching Panels cell for cell.
					Colorary = new ColorAry(1, 16);


					//Panel
					for (int i = 0 ; i < 1 ; i++)
							{
							// The outer loop runs once, for row 0, so this places 16 cells across
							// the top of ColorPanel.
							for (int j = 0 ; j < 16 ; j++)
									{
									// A 9 pixel cell on a 10 pixel pitch leaves a 1 pixel gap. 16
									// cells span 160 pixels, the width of ColorPanel.
									this.Panels[i, j].Size = new Size(9, 9);
									this.Panels[i, j].BorderStyle = BorderStyle.FixedSingle;
									this.Panels[i, j].Margin = new Padding(1);
									// Column j sets x and row i sets y; for example, cell 0,5 sits
									// at 50,0.
									this.Panels[i, j].Location = new Point(j * 10, i * 10);
									PanelAry panel = this.Panels[i, j];
									// Each cell records its own position, so Pary_Click can tell
									// which one was clicked from the sender alone.
									panel.ROW = i;
									panel.COL = j;
									// Every cell uses the same click handler.
									panel.Click += new EventHandler(Pary_Click);
									// Cells become children of ColorPanel, so their locations
									// count from its top-left corner.
									this.ColorPanel.Controls.Add(Panels[i, j]);
									}
							}






					// The chained assignment gives ForeColor, BackColor and the Colorary entry the
					// same value, so the drawn cell and the stored colour stay equal. Cell 0,0
					// takes defaultColor, white.
					this.Colorary[0, 0] = this.Panels[0, 0].BackColor =
										  this.Panels[0, 0].ForeColor = defaultColor;
					Panels[0, 0].Show();

					// Cells 0,1 to 0,15 follow the same pattern, each with its own named colour.
					this.Colorary[0, 1] = this.Panels[0, 1].BackColor =
										  this.Panels[0, 1].ForeColor = System.Drawing.Color.Black;
					Panels[0, 1].Show();

					this.Colorary[0, 2] = this.Panels[0, 2].BackColor =
										  this.Panels[0, 2].ForeColor = System.Drawing.Color.Red;
					Panels[0, 2].Show();

					this.Colorary[0, 3] = this.Panels[0, 3].BackColor =
										  this.Panels[0, 3].ForeColor = System.Drawing.Color.Green;
					Panels[0, 3].Show();

					this.Colorary[0, 4] = this.Panels[0, 4].BackColor =
										  this.Panels[0, 4].ForeColor = System.Drawing.Color.Blue;
					Panels[0, 4].Show();

					this.Colorary[0, 5] = this.Panels[0, 5].BackColor =
										  this.Panels[0, 5].ForeColor = System.Drawing.Color.Cyan;
					Panels[0, 5].Show();

					this.Colorary[0, 6] = this.Panels[0, 6].BackColor =
										  this.Panels[0, 6].ForeColor = System.Drawing.Color.Magenta;
					Panels[0, 6].Show();

					this.Colorary[0, 7] = this.Panels[0, 7].BackColor =
										  this.Panels[0, 7].ForeColor = System.Drawing.Color.Yellow;
					Panels[0, 7].Show();

					this.Colorary[0, 8] = this.Panels[0, 8].BackColor =
										  this.Panels[0, 8].ForeColor = System.Drawing.Color.Pink;
					Panels[0, 8].Show();

					this.Colorary[0, 9] = this.Panels[0, 9].BackColor =
										  this.Panels[0, 9].ForeColor = System.Drawing.Color.LightGreen;
					Panels[0, 9].Show();

					this.Colorary[0, 10] = this.Panels[0, 10].BackColor =
										   this.Panels[0, 10].ForeColor = System.Drawing.Color.LightBlue;
					Panels[0, 10].Show();

					this.Colorary[0, 11] = this.Panels[0, 11].BackColor =
										   this.Panels[0, 11].ForeColor = System.Drawing.Color.LightCyan;
					Panels[0, 11].Show();

					this.Colorary[0, 12] = this.Panels[0, 12].BackColor =
										   this.Panels[0, 12].ForeColor = System.Drawing.Color.GreenYellow;
					Panels[0, 12].Show();

					this.Colorary[0, 13] = this.Panels[0, 13].BackColor =
										   this.Panels[0, 13].ForeColor = System.Drawing.Color.LawnGreen;
					Panels[0, 13].Show();

					this.Colorary[0, 14] = this.Panels[0, 14].BackColor =
										   this.Panels[0, 14].ForeColor = System.Drawing.Color.Maroon;
					Panels[0, 14].Show();

					this.Colorary[0, 15] = this.Panels[0, 15].BackColor =
										   this.Panels[0, 15].ForeColor = System.Drawing.Color.Orange;
					Panels[0, 15].Show();
					// Redraws ColorPanel once all 16 cells are coloured.
					ColorPanel.Invalidate();
					}
					// 16色パレットで終了
				else if (SizeType == 256)
					{
					// 256色の作成
					this.Panels = new PanelAry(16, 16);
					// 16 rows by 16 columns, parallel to Panels.
					this.Colorary = new ColorAry(16, 16);
					// Set only for the 16 by 16 grid; the single-row branch leaves it unset.
					this.Panels.ColorType = 256;
					for (int i = 0 ; i < 16 ; i++)
							{
							for (int j = 0 ; j < 16 ; j++)
									{
									this.Panels[i, j].Size = new Size(9, 9);
									this.Panels[i, j].BorderStyle = BorderStyle.FixedSingle;
									this.Panels[i, j].Margin = new Padding(1);
									// Same layout as the single row, now over 16 rows. Cell 15,15
									// sits at 150,150 and ends at pixel 159, the last one inside
									// the 160 by 160 ColorPanel.
									this.Panels[i, j].Location = new Point(j * 10, i * 10);
									PanelAry panel = this.Panels[i, j];
									panel.ROW = i;
									panel.COL = j;
									// Each of the 256 cells gets the shared click handler, so any
									// cell, including the white fillers below, can set the colour.
									panel.Click += new EventHandler(Pary_Click);
									ColorPanel.Controls.Add(this.Panels[i, j]);
									}
							}


					// Rows 0 to 7 and the first seven cells of row 8 receive named colours, 135
					// cells in all. Cell 0,0 again takes defaultColor.
					this.Colorary[0, 0] = this.Panels[0, 0].BackColor =
										  this.Panels[0, 0].ForeColor = defaultColor;
					Panels[0, 0].Show();
					this.Colorary[0, 1] = this.Panels[0, 1].BackColor =
										  this.Panels[0, 1].ForeColor = System.Drawing.Color.Black;
					Panels[0, 1].Show();
					this.Colorary[0, 2] = this.Panels[0, 2].BackColor =
										  this.Panels[0, 2].ForeColor = System.Drawing.Color.White;
					Panels[0, 2].Show();
					this.Colorary[0, 3] = this.Panels[0, 3].BackColor =
										  this.Panels[0, 3].ForeColor = System.Drawing.Color.DimGray;
					Panels[0, 3].Show();
					this.Colorary[0, 4] = this.Panels[0, 4].BackColor =
										  this.Panels[0, 4].ForeColor = System.Drawing.Color.Gray;
					Panels[0, 4].Show();
					this.Colorary[0, 5] = this.Panels[0, 5].BackColor =
										  this.Panels[0, 5].ForeColor = System.Drawing.Color.DarkGray;
					Panels[0, 5].Show();
					this.Colorary[0, 6] = this.Panels[0, 6].BackColor =
										  this.Panels[0, 6].ForeColor = System.Drawing.Color.Gainsboro;
					Panels[0, 6].Show();
					this.Colorary[0, 7] = this.Panels[0, 7].BackColor =
										  this.Panels[0, 7].ForeColor = System.Drawing.Color.WhiteSmoke;
					Panels[0, 7].Show();
					this.Colorary[0, 8] = this.Panels[0, 8].BackColor =
										  this.Panels[0, 8].ForeColor = System.Drawing.Color.Maroon;
					Panels[0, 8].Show();
					this.Colorary[0, 9] = this.Panels[0, 9].BackColor =
										  this.Panels[0, 9].ForeColor = System.Drawing.Color.DarkRed;
					Panels[0, 9].Show();
					this.Colorary[0, 10] = this.Panels[0, 10].BackColor =
										   this.Panels[0, 10].ForeColor = System.Drawing.Color.Red;
					Panels[0, 10].Show();
					this.Colorary[0, 11] = this.Panels[0, 11].BackColor =
										   this.Panels[0, 11].ForeColor = System.Drawing.Color.Brown;
					Panels[0, 11].Show();
					this.Colorary[0, 12] = this.Panels[0, 12].BackColor =
										   this.Panels[0, 12].ForeColor = System.Drawing.Color.Firebrick;
					Panels[0, 12].Show();
					this.Colorary[0, 13] = this.Panels[0, 13].BackColor =
										   this.Panels[0, 13].ForeColor = System.Drawing.Color.IndianRed;
					Panels[0, 13].Show();
					this.Colorary[0, 14] = this.Panels[0, 14].BackColor =
										   this.Panels[0, 14].ForeColor = System.Drawing.Color.LightCoral;
					Panels[0, 14].Show();
					this.Colorary[0, 15] = this.Panels[0, 15].BackColor =
										   this.Panels[0, 15].ForeColor = System.Drawing.Color.RosyBrown;
					Panels[0, 15].Show();

					this.Colorary[1, 0] = this.Panels[1, 0].BackColor =
										  this.Panels[1, 0].ForeColor = System.Drawing.Color.MistyRose;
					Panels[1, 0].Show();
					this.Colorary[1, 1] = this.Panels[1, 1].BackColor =
										  this.Panels[1, 1].ForeColor = System.Drawing.Color.Coral;
					Panels[1, 1].Show();
					this.Colorary[1, 2] = this.Panels[1, 2].BackColor =
										  this.Panels[1, 2].ForeColor = System.Drawing.Color.OrangeRed;
					Panels[1, 2].Show();

					this.Colorary[1, 3] = this.Panels[1, 3].BackColor =
										  this.Panels[1, 3].ForeColor = System.Drawing.Color.LightSalmon;
					Panels[1, 3].Show();
					this.Colorary[1, 4] = this.Panels[1, 4].BackColor =
										  this.Panels[1, 4].ForeColor = System.Drawing.Color.Sienna;
					Panels[1, 4].Show();
					this.Colorary[1, 5] = this.Panels[1, 5].BackColor =
										  this.Panels[1, 5].ForeColor = System.Drawing.Color.SeaShell;
					Panels[1, 5].Show();
					this.Colorary[1, 6] = this.Panels[1, 6].BackColor =
										  this.Panels[1, 6].ForeColor = System.Drawing.Color.Chocolate;
					Panels[1, 6].Show();
					this.Colorary[1, 7] = this.Panels[1, 7].BackColor =
										  this.Panels[1, 7].ForeColor = System.Drawing.Color.SaddleBrown;
					Panels[1, 7].Show();
					this.Colorary[1, 8] = this.Panels[1, 8].BackColor =
										  this.Panels[1, 8].ForeColor = System.Drawing.Color.SandyBrown;
					Panels[1, 8].Show();
					this.Colorary[1, 9] = this.Panels[1, 9].BackColor =
										  this.Panels[1, 9].ForeColor = System.Drawing.Color.PeachPuff;
					Panels[1, 9].Show();
					this.Colorary[1, 10] = this.Panels[1, 10].BackColor =
										   this.Panels[1, 10].ForeColor = System.Drawing.Color.Peru;
					Panels[1, 10].Show();
					this.Colorary[1, 11] = this.Panels[1, 11].BackColor =
										   this.Panels[1, 11].ForeColor = System.Drawing.Color.Linen;
					Panels[1, 11].Show();
					this.Colorary[1, 12] = this.Panels[1, 12].BackColor =
										   this.Panels[1, 12].ForeColor = System.Drawing.Color.Bisque;
					Panels[1, 12].Show();
					this.Colorary[1, 13] = this.Panels[1, 13].BackColor =
										   this.Panels[1, 13].ForeColor = System.Drawing.Color.DarkOrange;
					Panels[1, 13].Show();
					this.Colorary[1, 14] = this.Panels[1, 14].BackColor =
										   this.Panels[1, 14].ForeColor = System.Drawing.Color.BurlyWood;
					Panels[1, 14].Show();
					this.Colorary[1, 15] = this.Panels[1, 15].BackColor =
										   this.Panels[1, 15].ForeColor = System.Drawing.Color.Tan;
					Panels[1, 15].Show();

					this.Colorary[2, 0] = this.Panels[2, 0].BackColor =
										  this.Panels[2, 0].ForeColor = System.Drawing.Color.AntiqueWhite;
					Panels[2, 0].Show();
					this.Colorary[2, 1] = this.Panels[2, 1].BackColor =
										  this.Panels[2, 1].ForeColor = System.Drawing.Color.NavajoWhite;
					Panels[2, 1].Show();
					this.Colorary[2, 2] = this.Panels[2, 2].BackColor =
										  this.Panels[2, 2].ForeColor = System.Drawing.Color.BlanchedAlmond;
					Panels[2, 2].Show();

					this.Colorary[2, 3] = this.Panels[2, 3].BackColor =
										  this.Panels[2, 3].ForeColor = System.Drawing.Color.PapayaWhip;
					Panels[2, 3].Show();
					this.Colorary[2, 4] = this.Panels[2, 4].BackColor =
										  this.Panels[2, 4].ForeColor = System.Drawing.Color.Orange;
					Panels[2, 4].Show();
					this.Colorary[2, 5] = this.Panels[2, 5].BackColor =
										  this.Panels[2, 5].ForeColor = System.Drawing.Color.Wheat;
					Panels[2, 5].Show();
					this.Colorary[2, 6] = this.Panels[2, 6].BackColor =
										  this.Panels[2, 6].ForeColor = System.Drawing.Color.OldLace;
					 Panels[2, 6].Show();
					this.Colorary[2, 7] = this.Panels[2, 7].BackColor =
										  this.Panels[2, 7].ForeColor = System.Drawing.Color.FloralWhite;
					Panels[2, 7].Show();
					this.Colorary[2, 8] = this.Panels[2, 8].BackColor =
										  this.Panels[2, 8].ForeColor = System.Drawing.Color.DarkGoldenrod;
					Panels[2, 8].Show();
					this.Colorary[2, 9] = this.Panels[2, 9].BackColor =
										  this.Panels[2, 9].ForeColor = System.Drawing.Color.Gold;
					Panels[2, 9].Show();

					this.Colorary[2, 10] = this.Panels[2, 10].BackColor =
										   this.Panels[2, 10].ForeColor = System.Drawing.Color.Khaki;
					Panels[2, 10].Show();
					this.Colorary[2, 11] = this.Panels[2, 11].BackColor =
										   this.Panels[2, 11].ForeColor = System.Drawing.Color.LemonChiffon;
					Panels[2, 11].Show();
					this.Colorary[2, 12] = this.Panels[2, 12].BackColor =
										   this.Panels[2, 12].ForeColor = System.Drawing.Color.PaleGoldenrod;
					Panels[2, 12].Show();
					this.Colorary[2, 13] = this.Panels[2, 13].BackColor =
										   this.Panels[2, 13].ForeColor = System.Drawing.Color.DarkKhaki;
					Panels[2, 13].Show();
					this.Colorary[2, 14] = this.Panels[2, 14].BackColor =
										   this.Panels[2, 14].ForeColor = System.Drawing.Color.Beige;
					Panels[2, 14].Show();
					this.Colorary[2, 15] = this.Panels[2, 15].BackColor =
										   this.Panels[2, 15].ForeColor = System.Drawing.Color.LightGoldenrodYellow;
					Panels[2, 15].Show();

					this.Colorary[3, 0] = this.Panels[3, 0].BackColor =
										  this.Panels[3, 0].ForeColor = System.Drawing.Color.Olive;
					Panels[3, 0].Show();
					this.Colorary[3, 1] = this.Panels[3, 1].BackColor =
										  this.Panels[3, 1].ForeColor = System.Drawing.Color.Yellow;
					Panels[3, 1].Show();
					this.Colorary[3, 2] = this.Panels[3, 2].BackColor =
										  this.Panels[3, 2].ForeColor = System.Drawing.Color.LightYellow;
					Panels[3, 2].Show();

					this.Colorary[3, 3] = this.Panels[3, 3].BackColor =
										  this.Panels[3, 3].ForeColor = System.Drawing.Color.Ivory;
					Panels[3, 3].Show();
					this.Colorary[3, 4] = this.Panels[3, 4].BackColor =
										  this.Panels[3, 4].ForeColor = System.Drawing.Color.OliveDrab;
					Panels[3, 4].Show();
					this.Colorary[3, 5] = this.Panels[3, 5].BackColor =
										  this.Panels[3, 5].ForeColor = System.Drawing.Color.YellowGreen;
					Panels[3, 5].Show();
					this.Colorary[3, 6] = this.Panels[3, 6].BackColor =
										  this.Panels[3, 6].ForeColor = System.Drawing.Color.DarkOliveGreen;
					Panels[3, 6].Show();
					this.Colorary[3, 7] = this.Panels[3, 7].BackColor =
										  this.Panels[3, 7].ForeColor = System.Drawing.Color.GreenYellow;
					Panels[3, 7].Show();
					this.Colorary[3, 8] = this.Panels[3, 8].BackColor =
										  this.Panels[3, 8].ForeColor = System.Drawing.Color.Chartreuse;
					Panels[3, 8].Show();
					this.Colorary[3, 9] = this.Panels[3, 9].BackColor =
										  this.Panels[3, 9].ForeColor = System.Drawing.Color.LawnGreen;
					Panels[3, 9].Show();

					this.Colorary[3, 10] = this.Panels[3, 10].BackColor =
										   this.Panels[3, 10].ForeColor = System.Drawing.Color.Chartreuse;
					Panels[3, 10].Show();
					this.Colorary[3, 11] = this.Panels[3, 11].BackColor =
										   this.Panels[3, 11].ForeColor = System.Drawing.Color.LawnGreen;
					Panels[3, 11].Show();
					this.Colorary[3, 12] = this.Panels[3, 12].BackColor =
										   this.Panels[3, 12].ForeColor = System.Drawing.Color.DarkSeaGreen;
					Panels[3, 12].Show();
					this.Colorary[3, 13] = this.Panels[3, 13].BackColor =
										   this.Panels[3, 13].ForeColor = System.Drawing.Color.LightGreen;
					Panels[3, 13].Show();
					this.Colorary[3, 14] = this.Panels[3, 14].BackColor =
										   this.Panels[3, 14].ForeColor = System.Drawing.Color.ForestGreen;
					Panels[3, 14].Show();
					this.Colorary[3, 15] = this.Panels[3, 15].BackColor =
										   this.Panels[3, 15].ForeColor = System.Drawing.Color.LimeGreen;
					Panels[3, 15].Show();

					this.Colorary[4, 0] = this.Panels[4, 0].BackColor =
										  this.Panels[4, 0].ForeColor = System.Drawing.Color.PaleGreen;
					Panels[4, 0].Show();
					this.Colorary[4, 1] = this.Panels[4, 1].BackColor =
										  this.Panels[4, 1].ForeColor = System.Drawing.Color.DarkGreen;
					Panels[4, 1].Show();
					this.Colorary[4, 2] = this.Panels[4, 2].BackColor =
										  this.Panels[4, 2].ForeColor = System.Drawing.Color.Green;
					Panels[4, 2].Show();

					this.Colorary[4, 3] = this.Panels[4, 3].BackColor =
										  this.Panels[4, 3].ForeColor = System.Drawing.Color.Lime;
					Panels[4, 3].Show();
					this.Colorary[4, 4] = this.Panels[4, 4].BackColor =
										  this.Panels[4, 4].ForeColor = System.Drawing.Color.Honeydew;
					Panels[4, 4].Show();
					this.Colorary[4, 5] = this.Panels[4, 5].BackColor =
										  this.Panels[4, 5].ForeColor = System.Drawing.Color.SeaGreen;
					Panels[4, 5].Show();
					this.Colorary[4, 6] = this.Panels[4, 6].BackColor =
										  this.Panels[4, 6].ForeColor = System.Drawing.Color.MediumSeaGreen;
					Panels[4, 6].Show();
					this.Colorary[4, 7] = this.Panels[4, 7].BackColor =
										  this.Panels[4, 7].ForeColor = System.Drawing.Color.SpringGreen;
					Panels[4, 7].Show();
					this.Colorary[4, 8] = this.Panels[4, 8].BackColor =
										  this.Panels[4, 8].ForeColor = System.Drawing.Color.MintCream;
					Panels[4, 8].Show();
					this.Colorary[4, 9] = this.Panels[4, 9].BackColor =
										  this.Panels[4, 9].ForeColor = System.Drawing.Color.MediumSpringGreen;
					Panels[4, 9].Show();

					this.Colorary[4, 10] = this.Panels[4, 10].BackColor =
										   this.Panels[4, 10].ForeColor = System.Drawing.Color.MediumAquamarine;
					Panels[4, 10].Show();
					this.Colorary[4, 11] = this.Panels[4, 11].BackColor =
										   this.Panels[4, 11].ForeColor = System.Drawing.Color.SpringGreen;
					Panels[4, 11].Show();
					this.Colorary[4, 12] = this.Panels[4, 12].BackColor =
										   this.Panels[4, 12].ForeColor = System.Drawing.Color.MintCream;
					Panels[4, 12].Show();
					this.Colorary[4, 13] = this.Panels[4, 13].BackColor =
										   this.Panels[4, 13].ForeColor = System.Drawing.Color.MediumAquamarine;
					Panels[4, 13].Show();
					this.Colorary[4, 14] = this.Panels[4, 14].BackColor =
										   this.Panels[4, 14].ForeColor = System.Drawing.Color.Aquamarine;
					Panels[4, 14].Show();
					this.Colorary[4, 15] = this.Panels[4, 15].BackColor =
										   this.Panels[4, 15].ForeColor = System.Drawing.Color.Turquoise;
					Panels[4, 15].Show();

					this.Colorary[5, 0] = this.Panels[5, 0].BackColor =
										  this.Panels[5, 0].ForeColor = System.Drawing.Color.LightSeaGreen;
					Panels[5, 0].Show();
					this.Colorary[5, 1] = this.Panels[5, 1].BackColor =
										  this.Panels[5, 1].ForeColor = System.Drawing.Color.MediumTurquoise;
					Panels[5, 1].Show();
					this.Colorary[5, 2] = this.Panels[5, 2].BackColor =
										  this.Panels[5, 2].ForeColor = System.Drawing.Color.DarkSlateGray;
					Panels[5, 2].Show();

					this.Colorary[5, 3] = this.Panels[5, 3].BackColor =
										  this.Panels[5, 3].ForeColor = System.Drawing.Color.PaleTurquoise;
					Panels[5, 3].Show();
					this.Colorary[5, 4] = this.Panels[5, 4].BackColor =
										  this.Panels[5, 4].ForeColor = System.Drawing.Color.Teal;
					Panels[5, 4].Show();
					this.Colorary[5, 5] = this.Panels[5, 5].BackColor =
										  this.Panels[5, 5].ForeColor = System.Drawing.Color.DarkCyan;
					Panels[5, 5].Show();
					this.Colorary[5, 6] = this.Panels[5, 6].BackColor =
										  this.Panels[5, 6].ForeColor = System.Drawing.Color.Cyan;
					Panels[5, 6].Show();
					this.Colorary[5, 7] = this.Panels[5, 7].BackColor =
										  this.Panels[5, 7].ForeColor = System.Drawing.Color.Aqua;
					Panels[5, 7].Show();
					this.Colorary[5, 8] = this.Panels[5, 8].BackColor =
										  this.Panels[5, 8].ForeColor = System.Drawing.Color.LightCyan;
					Panels[5, 8].Show();
					this.Colorary[5, 9] = this.Panels[5, 9].BackColor =
										  this.Panels[5, 9].ForeColor = System.Drawing.Color.Azure;
					Panels[5, 9].Show();

					this.Colorary[5, 10] = this.Panels[5, 10].BackColor =
										   this.Panels[5, 10].ForeColor = System.Drawing.Color.DarkTurquoise;
					Panels[5, 10].Show();
					this.Colorary[5, 11] = this.Panels[5, 11].BackColor =
										   this.Panels[5, 11].ForeColor = System.Drawing.Color.CadetBlue;
					Panels[5, 11].Show();
					this.Colorary[5, 12] = this.Panels[5, 12].BackColor =
										   this.Panels[5, 12].ForeColor = System.Drawing.Color.PowderBlue;
					Panels[5, 12].Show();
					this.Colorary[5, 13] = this.Panels[5, 13].BackColor =
										   this.Panels[5, 13].ForeColor = System.Drawing.Color.LightBlue;
					Panels[5, 13].Show();
					this.Colorary[5, 14] = this.Panels[5, 14].BackColor =
										   this.Panels[5, 14].ForeColor = System.Drawing.Color.DeepSkyBlue;
					Panels[5, 14].Show();
					this.Colorary[5, 15] = this.Panels[5, 15].BackColor =
										   this.Panels[5, 15].ForeColor = System.Drawing.Color.SkyBlue;
					Panels[5, 15].Show();

					this.Colorary[6, 0] = this.Panels[6, 0].BackColor =
										  this.Panels[6, 0].ForeColor = System.Drawing.Color.LightSkyBlue;
					Panels[6, 0].Show();
					this.Colorary[6, 1] = this.Panels[6, 1].BackColor =
										  this.Panels[6, 1].ForeColor = System.Drawing.Color.SteelBlue;
					Panels[6, 1].Show();
					this.Colorary[6, 2] = this.Panels[6, 2].BackColor =
										  this.Panels[6, 2].ForeColor = System.Drawing.Color.AliceBlue;
					Panels[6, 2].Show();

					this.Colorary[6, 3] = this.Panels[6, 3].BackColor =
										  this.Panels[6, 3].ForeColor = System.Drawing.Color.DodgerBlue;
					Panels[6, 3].Show();
					this.Colorary[6, 4] = this.Panels[6, 4].BackColor =
										  this.Panels[6, 4].ForeColor = System.Drawing.Color.SlateBlue;
					Panels[6, 4].Show();
					this.Colorary[6, 5] = this.Panels[6, 5].BackColor =
										  this.Panels[6, 5].ForeColor = System.Drawing.Color.LightSteelBlue;
					Panels[6, 5].Show();
					this.Colorary[6, 6] = this.Panels[6, 6].BackColor =
										  this.Panels[6, 6].ForeColor = System.Drawing.Color.CornflowerBlue;
					Panels[6, 6].Show();
					this.Colorary[6, 7] = this.Panels[6, 7].BackColor =
										  this.Panels[6, 7].ForeColor = System.Drawing.Color.RoyalBlue;
					Panels[6, 7].Show();
					this.Colorary[6, 8] = this.Panels[6, 8].BackColor =
										  this.Panels[6, 8].ForeColor = System.Drawing.Color.MidnightBlue;
					Panels[6, 8].Show();
					this.Colorary[6, 9] = this.Panels[6, 9].BackColor =
										  this.Panels[6, 9].ForeColor = System.Drawing.Color.Lavender;
					Panels[6, 9].Show();

					this.Colorary[6, 10] = this.Panels[6, 10].BackColor =
										   this.Panels[6, 10].ForeColor = System.Drawing.Color.Navy;
					Panels[6, 10].Show();
					this.Colorary[6, 11] = this.Panels[6, 11].BackColor =
										   this.Panels[6, 11].ForeColor = System.Drawing.Color.DarkBlue;
					Panels[6, 11].Show();
					this.Colorary[6, 12] = this.Panels[6, 12].BackColor =
										   this.Panels[6, 12].ForeColor = System.Drawing.Color.MediumBlue;
					Panels[6, 12].Show();
					this.Colorary[6, 13] = this.Panels[6, 13].BackColor =
										   this.Panels[6, 13].ForeColor = System.Drawing.Color.Blue;
					Panels[6, 13].Show();
					this.Colorary[6, 14] = this.Panels[6, 14].BackColor =
										   this.Panels[6, 14].ForeColor = System.Drawing.Color.GhostWhite;
					Panels[6, 14].Show();
					this.Colorary[6, 15] = this.Panels[6, 15].BackColor =
										   this.Panels[6, 15].ForeColor = System.Drawing.Color.SlateBlue;
					Panels[6, 15].Show();

					this.Colorary[7, 0] = this.Panels[7, 0].BackColor =
										  this.Panels[7, 0].ForeColor = System.Drawing.Color.DarkSlateBlue;
					Panels[7, 0].Show();
					this.Colorary[7, 1] = this.Panels[7, 1].BackColor =
										  this.Panels[7, 1].ForeColor = System.Drawing.Color.MediumSlateBlue;
					Panels[7, 1].Show();
					this.Colorary[7, 2] = this.Panels[7, 2].BackColor =
										  this.Panels[7, 2].ForeColor = System.Drawing.Color.MediumPurple;
					Panels[7, 2].Show();

					this.Colorary[7, 3] = this.Panels[7, 3].BackColor =
										  this.Panels[7, 3].ForeColor = System.Drawing.Color.BlueViolet;
					Panels[7, 3].Show();
					this.Colorary[7, 4] = this.Panels[7, 4].BackColor =
										  this.Panels[7, 4].ForeColor = System.Drawing.Color.Indigo;
					Panels[7, 4].Show();
					this.Colorary[7, 5] = this.Panels[7, 5].BackColor =
										  this.Panels[7, 5].ForeColor = System.Drawing.Color.DarkOrchid;
					Panels[7, 5].Show();
					this.Colorary[7, 6] = this.Panels[7, 6].BackColor =
										  this.Panels[7, 6].ForeColor = System.Drawing.Color.DarkViolet;
					Panels[7, 6].Show();
					this.Colorary[7, 7] = this.Panels[7, 7].BackColor =
										  this.Panels[7, 7].ForeColor = System.Drawing.Color.MediumOrchid;
					Panels[7, 7].Show();
					this.Colorary[7, 8] = this.Panels[7, 8].BackColor =
										  this.Panels[7, 8].ForeColor = System.Drawing.Color.Thistle;
					Panels[7, 8].Show();
					this.Colorary[7, 9] = this.Panels[7, 9].BackColor =
										  this.Panels[7, 9].ForeColor = System.Drawing.Color.Plum;
					Panels[7, 9].Show();

					this.Colorary[7, 10] = this.Panels[7, 10].BackColor =
										   this.Panels[7, 10].ForeColor = System.Drawing.Color.Violet;
					Panels[7, 10].Show();
					this.Colorary[7, 11] = this.Panels[7, 11].BackColor =
										   this.Panels[7, 11].ForeColor = System.Drawing.Color.Purple;
					Panels[7, 11].Show();
					this.Colorary[7, 12] = this.Panels[7, 12].BackColor =
										   this.Panels[7, 12].ForeColor = System.Drawing.Color.DarkMagenta;
					Panels[7, 12].Show();
					this.Colorary[7, 13] = this.Panels[7, 13].BackColor =
										   this.Panels[7, 13].ForeColor = System.Drawing.Color.Fuchsia;
					Panels[7, 13].Show();
					this.Colorary[7, 14] = this.Panels[7, 14].BackColor =
										   this.Panels[7, 14].ForeColor = System.Drawing.Color.Magenta;
					Panels[7, 14].Show();
					this.Colorary[7, 15] = this.Panels[7, 15].BackColor =
										   this.Panels[7, 15].ForeColor = System.Drawing.Color.Orchid;
					Panels[7, 15].Show();

					this.Colorary[8, 0] = this.Panels[8, 0].BackColor =
										  this.Panels[8, 0].ForeColor = System.Drawing.Color.MediumVioletRed;
					Panels[8, 0].Show();
					this.Colorary[8, 1] = this.Panels[8, 1].BackColor =
										  this.Panels[8, 1].ForeColor = System.Drawing.Color.DeepPink;
					Panels[8, 1].Show();

					this.Colorary[8, 2] = this.Panels[8, 2].BackColor =
										  this.Panels[8, 2].ForeColor = System.Drawing.Color.HotPink;
					Panels[8, 2].Show();
					this.Colorary[8, 3] = this.Panels[8, 3].BackColor =
										  this.Panels[8, 3].ForeColor = System.Drawing.Color.LavenderBlush;
					Panels[8, 3].Show();
					this.Colorary[8, 4] = this.Panels[8, 4].BackColor =
										  this.Panels[8, 4].ForeColor = System.Drawing.Color.Crimson;
					Panels[8, 4].Show();
					this.Colorary[8, 5] = this.Panels[8, 5].BackColor =
										  this.Panels[8, 5].ForeColor = System.Drawing.Color.Pink;
					Panels[8, 5].Show();
					this.Colorary[8, 6] = this.Panels[8, 6].BackColor =
										  this.Panels[8, 6].ForeColor = System.Drawing.Color.LightPink;
					Panels[8, 6].Show();
					this.Colorary[8, 7] = this.Panels[8, 7].BackColor =
										  this.Panels[8, 7].ForeColor = System.Drawing.Color.White;
					Panels[8, 7].Show();
					// Cells 8,7 to 8,15, nine cells, are white.
					this.Colorary[8, 8] = this.Panels[8, 8].BackColor =
										  this.Panels[8, 8].ForeColor = System.Drawing.Color.White;
					Panels[8, 8].Show();
					this.Colorary[8, 9] = this.Panels[8, 9].BackColor =
										  this.Panels[8, 9].ForeColor = System.Drawing.Color.White;
					Panels[8, 9].Show();

					this.Colorary[8, 10] = this.Panels[8, 10].BackColor =
										   this.Panels[8, 10].ForeColor = System.Drawing.Color.White;
					Panels[8, 10].Show();
					this.Colorary[8, 11] = this.Panels[8, 11].BackColor =
										   this.Panels[8, 11].ForeColor = System.Drawing.Color.White;
					Panels[8, 11].Show();
					this.Colorary[8, 12] = this.Panels[8, 12].BackColor =
										   this.Panels[8, 12].ForeColor = System.Drawing.Color.White;
					Panels[8, 12].Show();
					this.Colorary[8, 13] = this.Panels[8, 13].BackColor =
										   this.Panels[8, 13].ForeColor = System.Drawing.Color.White;
					Panels[8, 13].Show();
					this.Colorary[8, 14] = this.Panels[8, 14].BackColor =
										   this.Panels[8, 14].ForeColor = System.Drawing.Color.White;
					Panels[8, 14].Show();
					this.Colorary[8, 15] = this.Panels[8, 15].BackColor =
										   this.Panels[8, 15].ForeColor = System.Drawing.Color.White;
					Panels[8, 15].Show();

					//余りがあったら消し
					for (int i = 9 ; i < 16 ; i++)
							{
							// Rows 9 to 15, 112 cells, are filled with white as well. Every one of
							// the 256 cells and Colorary entries ends up with a colour: 135 named
							// ones and 121 white.
							for (int j = 0 ; j < 16 ; j++)
									{
									// Same chained assignment as the named cells, so a white
									// filler cell displays and stores white, and selects white
									// when clicked.
									this.Colorary[i, j] = this.Panels[i, j].BackColor =
														  this.Panels[i, j].ForeColor = System.Drawing.Color.White;
									Panels[i, j].Show();
									}
							}
					// One redraw after every cell is coloured.
					ColorPanel.Invalidate();
					}
			// Runs for every SizeType, including values that build no palette. It paints the
			// swatch label with the current Color, which is white unless a caller changed it
			// before Load.
			this.ColorSet(Color);
			}

		/// <summary>
		/// Row of the last clicked cell. Writing it from outside changes only the stored number.
		/// </summary>
		public int ROW
			{
			get
				{
				return Row;
				}
			set
				{
				Row = value;
				}
			}

		/// <summary>
		/// Column of the last clicked cell, the counterpart of ROW.
		/// </summary>
		public int COL
			{
			get
				{
				return Col;
				}
			set
				{
				Col = value;
				}
			}

		/// <summary>
		/// 色の表のクリック時、色を取り出して自分を動かして呼んでいるformに
		///	位置を引き渡す
		/// </summary>
		private void Pary_Click(object sender, EventArgs e)
			{
			// The Load handler attaches this handler only to palette cells, so the sender is
			// always one of those cells.
			PanelAry Pary = (PanelAry)sender;		//色を引き渡してくれる人
			// Copied before the colour change below, so ColorChanged subscribers reading ROW and
			// COL already see the clicked cell.
			ROW = Pary.ROW;
			COL = Pary.COL;

			// Reads the colour through the clicked cell's own indexer at its recorded row and
			// column. It then goes through the Color setter, which moves the scroll bars and
			// raises ColorChanged; the swatch label is not recoloured here.
			this.Color = Pary[Pary.ROW, Pary.COL].Color;
			// Only the first form that is not null gets the position. If frm16 is set, frm32 and
			// frm48 are skipped even when they are also set.
			if (frm16 != null)
				{
				frm16.ROW = ROW;
				frm16.COL = COL;
				}
			else if (frm32 != null)
				{
				// Reached only when frm16 is null.
				frm32.ROW = ROW;
				frm32.COL = COL;
				}
			else if (frm48 != null)
				{
				// Reached only when both frm16 and frm32 are null; if all three are null, the
				// position is kept only in ROW and COL.
				frm48.ROW = ROW;
				frm48.COL = COL;
				}
			}
		}
	}
