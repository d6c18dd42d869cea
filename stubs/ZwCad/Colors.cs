// Stand-in for the CAD program's .NET API (ZwSoft.ZwCAD.Colors).
namespace ZwSoft.ZwCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByColor = 194, ByAci = 195, None = 200 }

    public class Color
    {
        public ColorMethod ColorMethod { get; private set; }
        public short ColorIndex { get; private set; }
        public static Color FromColorIndex(ColorMethod method, short index)
        {
            return new Color { ColorMethod = method, ColorIndex = index };
        }
        public override string ToString() { return ColorIndex.ToString(); }
    }
}
