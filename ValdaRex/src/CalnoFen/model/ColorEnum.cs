/*
 * Integer color codes for CAD entities; 0 and 256 are the by-block and by-layer values, and the
 * rest are colors or numbered entries.
 */
namespace CalnoFen.model
{
    public enum ColorEnum
    {
        kByBlock = 0,
        kRed = 1,
        kYellow = 2,
        kGreen = 3,
        kCyan = 4,
        kBlue = 5,
        kMagenta = 6,
        kWhite = 7,
        k8 = 8,
        k32 = 32,
        k54 = 54,
        k106 = 106,
        k144 = 144,
        k213 = 213,
        k232 = 232,
        k233 = 233,
        k243 = 243,
        k245 = 245,
        kByLayer = 256
    }
}
