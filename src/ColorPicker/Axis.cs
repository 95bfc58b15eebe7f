/*
 * Lists red, blue and green, plus none; red is the zero default.
 */
namespace ColorPicker {
    public enum Axis { red, blue, green, none }
}
