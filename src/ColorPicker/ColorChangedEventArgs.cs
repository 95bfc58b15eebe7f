namespace ColorPicker {
    /// <summary>
    /// デリゲート
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);

    /// <summary>
    /// パネルでカラーを変更する際のデリゲート
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void PanelColorChangeEventHandler(object sender, ColorChangedEventArgs e);

    /// <summary>
    /// 変更後のカラーを渡すイベント引数
    /// </summary>
    public class ColorChangedEventArgs : System.EventArgs {
        private System.Drawing.Color color;

        public ColorChangedEventArgs(System.Drawing.Color color) {
            this.color = color;
        }

        public System.Drawing.Color Color {
            get {
                return color;
            }
        }
    }
}
