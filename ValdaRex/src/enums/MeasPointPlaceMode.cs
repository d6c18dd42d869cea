/*
 * Names two point placement modes, with fixed integer values 0 and 1.
 */
namespace ValdaRex.enums
{
    /// <summary>测点放置方式: ROTARY 放置后还要旋转方向.</summary>
    public enum MeasPointPlaceMode
    {
        NORMAL = 0,
        ROTARY = 1
    }
}
