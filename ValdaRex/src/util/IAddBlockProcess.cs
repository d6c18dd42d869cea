/*
 * Callback that reports whether a block name already exists.
 */
namespace ValdaRex.util
{
    public interface IAddBlockProcess
    {
        bool IsExistBlkName(string blkName);
    }
}
