/*
 * Key codes for Esc and the four arrow keys.
 */
namespace ValdaRex.dlg
{
    public enum MKeys
    {
        Esc = 27,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40
    }
}
