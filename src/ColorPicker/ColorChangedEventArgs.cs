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
}
