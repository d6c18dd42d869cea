/*
 * Plugin business helpers. PlaceBlock checks the registration flags in PublicData before anything
 * else. It then imports template blocks into the active document if the provider reports they are
 * missing, places the named block and records the outcome. GetMeasurePointsByLayerName wraps each
 * block reference on a layer in a MeasurePoint and can return them in natural name order.
 */
using CalnoFen.model;
using ValdaRex.model;
using ValdaRex.util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.bll
{
    public class BllHelper
    {
        /// <summary>
        /// 主放置块方法
        /// </summary>
        /// <param name="blockName"></param>
        /// <param name="provider"></param>
        public static void PlaceBlock(String blockName, IParamProvider provider)
        {
            // While the plugin is unregistered or needs reactivation, an error box is shown and
            // nothing is imported or placed.
            if (!PublicData.Pub_Reg_State)
            {
                MsgBox.Error("你的CAD插件还没有注册或者还没有审核通过!");
                return;
            }
            if (PublicData.Pub_Req_Jihuo)
            {
                MsgBox.Error("你好久没有联网了，请联网后点击注册，激活一下插件");
                return;
            }
            //------import quanora blk start
            if (!provider.IsBlkImported())
            {
                // Clones the template database into the active document. Success is stored through
                // the provider, and the provider's IsBlkImported decides whether a later call
                // imports again.
                MyBlockOperater myFun = new MyBlockOperater(PublicData.Pub_AllLayerNameLst);
                bool sucOutTmp = SkCadUtil.CloneDatabase(PublicData.tmpBlkDatabase, SkCadUtil.GetMdiActiveDocumentDatabase(), myFun);
                provider.SetBlkImportState(sucOutTmp); 
            }
            //------import quanora blk end

            ObjectId obj = SkBlockHelper.PlaceBlockByName(blockName, provider);
            // A null id means no block was placed, so IsPopDlg is set and the last placed name is
            // left unchanged.
            if (ObjectId.Null == obj)
            {
                PublicData.IsPopDlg = true; 
            }
            else
            {
                PublicData.LastPlacedBlkName = blockName;
                SkCadUtil.GetEditor().UpdateScreen();
            }
            //为解决Quickly insert 烦恼 点击取消对话框仍然弹出
            SkCadUtil.SendCmd("", true);
        }

        /// <summary>
        /// 根据图层获取所有点
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public static List<MeasurePoint> GetMeasurePointsByLayerName(String layerName, bool sort = false)
        {
            Database m_Database = SkCadUtil.GetWorkingDatabase();
            List<MeasurePoint> pList = new List<MeasurePoint>();
            List<Entity> eList = SkEntityHelper.GetAllEntitiesByLayerName(m_Database, layerName, true);
            foreach (Entity entity in eList)
            {
                // Exact type test, so only plain BlockReference entities become points.
                if (entity.GetType() == typeof(BlockReference))
                {
                    MeasurePoint measurePoint = new MeasurePoint(entity, SkEntityHelper.GetPointName(entity as BlockReference));
                    pList.Add(measurePoint);
                }
            }

            // Without sorting, the order is whatever SkEntityHelper returns.
            if (sort)
            {
                IComparer<MeasurePoint> comparer = new Comparer.MeasurePointComparer();
                pList.Sort(comparer);
            }
            return pList;
        }

    }
}
