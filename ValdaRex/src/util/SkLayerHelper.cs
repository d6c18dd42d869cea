/*
 * Layer utilities for a ZwCAD drawing database: they create a layer or make one current, list
 * layer names, switch a layer on or off, move a layer's model-space entities to the top of the
 * draw order, and find a text string on a layer. Two more methods search in-memory SkLayerProperty
 * lists by layer name or by command shortcut. Each database method opens its own transaction, does
 * its work and commits, so the methods can be called in any order. When no layer name is given,
 * GetTextInfoByLayerName reads its layer from the shared PublicData configuration.
 */
using ValdaRex.model;
using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;

namespace ValdaRex.util
{
    public static class SkLayerHelper
    {
        /// <summary>
        /// 创建指定名称的图层并设为当前层，已存在则直接设为当前层
        /// </summary>
        /// <param name="db"></param>
        /// <param name="nColor">层颜色,默认为白色 7，33 粉色</param>
        /// <param name="layerLineTypeName">层线型名称 CONTINUOUS 实线</param>
        public static ObjectId CreateLayer(this Database db, string layerName, int nColor = 7, string layerLineTypeName = "")
        {
            ObjectId layerId = ObjectId.Null;
            // An empty or whitespace name returns ObjectId.Null without opening a transaction, so
            // callers should check the id with IsNull.
            if (string.IsNullOrWhiteSpace(layerName))
                return layerId;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // The table is opened for write up front because the new-layer branch calls Add on
                // it.
                LayerTable lyrTbl = trans.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                LayerTableRecord lyrTblRcd = null;
                if (!lyrTbl.Has(layerName))//不包含指定图层，则新建一个
                {
                    // The color is an AutoCAD Color Index value cast to short, so nColor 7 gives
                    // the default white or black and 33 the pink noted above.
                    lyrTblRcd = new LayerTableRecord()
                    {
                        Name = layerName,
                        Color = Color.FromColorIndex(ColorMethod.ByAci, (short)nColor)
                    };
                    layerId = lyrTbl.Add(lyrTblRcd);
                    // A record added to the table must also be registered with the transaction, or
                    // Commit would not keep it.
                    trans.AddNewlyCreatedDBObject(lyrTblRcd, true);
                    db.Clayer = layerId;
                }
                else//包含指定图层
                {
                    // For an existing layer, the color in nColor is not applied; the layer only
                    // becomes current.
                    layerId = lyrTbl[layerName];
                    db.Clayer = layerId;
                    lyrTblRcd = layerId.GetObject(OpenMode.ForWrite) as LayerTableRecord;
                }

                trans.Commit();
            }
            return layerId;
        }

        /// <summary>
        /// 指定图层名，设置当前层
        /// </summary>
        /// <param name="layerName"></param>
        public static bool SetCurrentLayer(this Database db, string layerName)
        {
            bool flag = false;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable lyrTbl = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                // The result is true whenever the layer exists, even if it was already current;
                // false means no layer has that name.
                if (lyrTbl.Has(layerName))
                {
                    ObjectId layerId = lyrTbl[layerName];
                    // The commit only runs when Clayer actually changes; otherwise the transaction
                    // is disposed without committing.
                    if (layerId != db.Clayer)
                    {
                        db.Clayer = layerId;
                        trans.Commit();
                    }

                    flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// 获取当前图形中的所有图层名称，按图层索引顺序排序
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static List<string> GetAllLayerName(this Database db)
        {
            List<string> listLayerNames = new List<string>();
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable lyrTbl = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                // Names come back in the order the layer table enumerates its records.
                foreach (ObjectId layerid in lyrTbl)
                {
                    LayerTableRecord lyrTblRcd = layerid.GetObject(OpenMode.ForRead) as LayerTableRecord;
                    listLayerNames.Add(lyrTblRcd.Name);
                }
                trans.Commit();
            }

            return listLayerNames;
        }

        /// <summary>
        /// 根据图层名称获取当前图层配置
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public static SkLayerProperty GetLayerProperty(List<SkLayerProperty> lst, string layerName)
        {
            // Matching is exact and case-sensitive; it returns the first match or null.
            return lst.Find(it => it.LayerName == layerName);
        }

        /// <summary>
        /// 根据命令快捷方式名称获取对应图层配置,单命令{1}组命令按优先级处于{2}
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="cmdName"></param>
        /// <returns></returns>
        public static SkLayerProperty GetLayerPropertyByCmd(List<SkLayerProperty> lst, string cmdName)
        {
            // A blank or whitespace command returns null at once, so it can never match an empty
            // Cmd1 or Cmd2.
            if (cmdName.Trim().Equals(""))
                return null;
            cmdName = cmdName.ToUpper();
            foreach (var item in lst)
            {
                // The comparison ignores case because both sides are upper-cased, so "ab" matches
                // an item whose Cmd1 is "AB". The first item in list order wins, and Cmd1 is
                // checked before Cmd2 within each item.
                if (cmdName == item.Cmd1.ToUpper() || cmdName == item.Cmd2.ToUpper())
                    return item;
            }
            return null;
        }

        /// <summary>
        /// 设置指定图层的可见性
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layerName"></param>
        /// <param name="isVisible"></param>
        public static void SetLayerVisible(this Database db, string layerName, bool isVisible)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable lyrTbl = (LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForRead);
                // An unknown layer name leaves the method without committing, so nothing changes.
                if (!lyrTbl.Has(layerName))
                {

                    return;
                }
                LayerTableRecord layer_to_visible = (LayerTableRecord)trans.GetObject(lyrTbl[layerName], OpenMode.ForWrite);
                // IsOff is the inverse of visibility: passing true turns the layer on and passing
                // false turns it off.
                layer_to_visible.IsOff = !isVisible;
                lyrTbl.UpgradeOpen();
                trans.Commit();
            }
        }

        /// <summary>
        /// 根据图层名将实体置顶
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layerName"></param>
        public static void SetLayersToTop(this Database db, string layerName)
        {
            // An empty result means there is nothing to reorder, so no transaction is opened.
            var lst = SkEntityHelper.GetAllEntitiesByLayerName(db, layerName, true);
            if (lst.Count == 0)
                return;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ObjectIdCollection collection = new ObjectIdCollection();
                foreach (Entity ent in lst)
                {
                    collection.Add(ent.ObjectId);
                }
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite, false);
                // Only the model-space draw order table is changed, so the entities must be in
                // model space for MoveToTop to apply to them.
                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite, false);
                DrawOrderTable dot = btr.DrawOrderTableId.GetObject(OpenMode.ForWrite) as DrawOrderTable;
                dot.MoveToTop(collection);
                trans.Commit();
            }
        }

        /// <summary>
        /// 根据指定层图名判断是否存在传入文字
        /// </summary>
        public static TextInfo GetTextInfoByLayerName(this Database db, string text,string layerName =null)
        {
            // If the layer is missing, this default is returned: HasTuli is false and Ents is
            // empty.
            TextInfo info = new TextInfo { HasTuli = false, Ents = new List<Entity>() };
            // A null layerName falls back to the configured layer at PublicData.GZL_LIST_INDEX; an
            // empty string is used as a real name and does not fall back.
            string _layerName = layerName ==null? PublicData.Pub_AllLayerNameLst[PublicData.GZL_LIST_INDEX].LayerName:layerName;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable lyrTbl = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                if (!lyrTbl.Has(_layerName))
                {
                    return info;
                }
                LayerTableRecord checkLayerRecord = trans.GetObject(lyrTbl[_layerName], OpenMode.ForRead) as LayerTableRecord;

                BlockTable blockTable = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord blockTableRecord = trans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;
                foreach (var it in blockTableRecord)
                {
                    Entity ent = trans.GetObject(it, OpenMode.ForRead) as Entity;
                    if (ent != null)
                    {
                        // Every model-space entity on the layer goes into Ents, not only the text
                        // that matches.
                        if (ent.LayerId == checkLayerRecord.Id)
                        {
                            info.Ents.Add(ent);
                            DBText layerText = ent as DBText;
                            if (layerText != null)
                            {
                                // The match is exact and case-sensitive against the full
                                // TextString; MText is not checked.
                                if (layerText.TextString.Equals(text))
                                {
                                    // When several texts match, each one overwrites Height and
                                    // CenterPoint, so the last one in model-space order wins.
                                    info.HasTuli = true;
                                    info.Height = layerText.Height;
                                    info.CenterPoint = layerText.Position;
                                }
                            }
                        }
                    } //endif
                }//end foreach
                trans.Commit();
            }
            return info;
        }
    }
}
