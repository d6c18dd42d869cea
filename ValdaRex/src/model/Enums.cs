/*
 * Enums for line-end choice, X or Y sort axis, and entity type codes.
 */
namespace ValdaRex.model
{
    public enum EnumExtendsLine
    {
        HEAD = 1,
        TAIL
    }

    public enum EnumSortCls
    {
        X = 1,
        Y = 2
    }

    public enum EnumTypeValue
    {
        LWPolyLine = 0,
        INSERT = 1,
        LINE = 2,
        TEXT = 3
    }
}
