/*
 * Shared enums and types: drawing tools, icon sizes valued 16, 32 and 48, a canvas image-change
 * delegate and an integer position pair.
 */
namespace IconDraw {
    public enum Element {
        Line,
        PolyLine,
        Free,
        Rect,
        Ellipse,
        Fill,
        Eraser,
        SPoit,
        None
    }

    public enum SIZETYPE {
        SIZE16 = 16,
        SIZE32 = 32,
        SIZE48 = 48
    }

    //ドローイングキャンバスが変更された時に起動するデリゲート
    public delegate void PictureBoxImageChange(Canvas c , EventImageArgs pe);

    //バインドされたピクセル位置
    public struct BufStr {
        public int sx , sy;
    }
}
