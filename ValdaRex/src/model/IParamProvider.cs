/*
 * Callbacks supplied by the caller that places a block: point numbering for each block name, an
 * import flag that BllHelper.PlaceBlock reads and sets, and hooks for handling a placed block.
 */
using ZwSoft.ZwCAD.DatabaseServices;
namespace ValdaRex.model
{
    public interface IParamProvider
    {
        bool IsAutoPointNamed();
        string GetCurPointNo(string blkName);
        void SetNextPointNum(string blkName);
        bool IsBlkImported();
        void SetBlkImportState(bool state);
        /// <summary>
        /// 是否处理了块，如果为真，则调用之上的方法，如果为假，则调用之后的方法
        /// </summary>
        /// <param name="blkName"></param>
        /// <param name="bref"></param>
        /// <param name="aref"></param>
        /// <returns></returns>
        bool ProcessRotaryBlk(string blkName,ObjectId layerId, BlockReference bref, AttributeReference aref);
        /// <summary>
        /// Notified with the block name once placement is done.
        /// </summary>
        void ProcessBlockPlaceFinished(string blkName);
    }
}
