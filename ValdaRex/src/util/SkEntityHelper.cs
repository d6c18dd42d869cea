/*
 * Builds polyline and single-line text entities, appends entities to the drawing's current space,
 * and finds, renames, shows or hides, and scales block references that carry an attribute tagged
 * PublicData.POINT_TEXT_NAME. The two creation helpers return new entities that are not yet in the
 * database, so callers pass them to AddEntityToModelSpace, which appends and commits them. Layer
 * queries find INSERT entities on one layer with Editor.SelectAll, while the interactive helpers
 * prompt the user through Editor.GetSelection. The batch methods take the MeasurePoint or Entity
 * lists those queries return and rewrite the tagged attribute inside one transaction per call.
 */
using CalnoFen.model;
using ValdaRex.algorithm;
using ValdaRex.model;
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.util
{
    public static class SkEntityHelper
    {

        /// <summary>
        /// Builds an in-memory lightweight polyline that is not added to any database. Each vertex
        /// has bulge 0 and start and end widths of 0, so every segment is straight and only
        /// ConstantWidth sets the drawn width.
        /// </summary>
        public static Entity CreatePolyline(List<Point3d> pts, ColorEnum eColor, double lineWidth = 0, bool closed = false)
        {
            // A null list or a single point returns null rather than an entity, so callers must
            // check the result before appending it.
            if (pts == null || pts.Count < 2)
                return null;
            // The ColorEnum value is cast straight to an ACI color index, so the enum's numbers
            // must match CAD color indices.
            Polyline pl = new Polyline { Closed = closed, ColorIndex = (int)eColor, ConstantWidth = lineWidth };
            for (int i = 0; i < pts.Count; i++)
            {
                // Only X and Y are used, because Polyline vertices are 2D. A point at (5, 3, 10)
                // becomes vertex (5, 3), and every Z value is dropped.
                pl.AddVertexAt(i, new Point2d(pts[i].X, pts[i].Y), 0, 0, 0);
            }
            return pl;
        }

        /// <summary>
        /// 创建单行文字
        /// </summary>
        /// <param name="strText">文字内容</param>
        /// <param name="textStyleName">文字样式名称</param>
        /// <param name="pt">插入点</param>
        /// <param name="colorIndex">文字颜色索引，0ByBlock，1Red，2Yellow，3Green，4Chyan，5Blue，6Magenta，7White</param>
        /// <param name="height">文字高度</param>
        /// <param name="angle">文字旋转角度</param>
        /// <param name="widthFactor">文字宽度系数</param>
        /// <param name="hAlign">文字水平对齐方式</param>
        /// <param name="vAlign">文字垂直对齐方式</param>
        public static Entity CreateText(this Database db, string strText, string textStyleName, Point3d pt,
            int colorIndex, double height = 3.5, double angle = 0, double widthFactor = 0.7,
            TextHorizontalMode hAlign = TextHorizontalMode.TextCenter, TextVerticalMode vAlign = TextVerticalMode.TextVerticalMid)
        {
            DBText acText = null;
            // The transaction is used only to read the text style table. The DBText is created in
            // memory and never appended, so committing stores nothing, and the caller must add the
            // returned entity to a database.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                TextStyleTable tsTable = trans.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                ObjectId tsId = ObjectId.Null;
                // An unknown style name falls back to the "Standard" style instead of failing, so
                // a misspelt name still gives text, but in the default style.
                if (tsTable.Has(textStyleName))
                {
                    tsId = tsTable[textStyleName];
                }
                else
                {
                    tsId = tsTable["Standard"];
                }

                // pt is set as both Position and AlignmentPoint, so it fixes where the text sits
                // for every alignment: left/base uses Position, the others AlignmentPoint.
                acText = new DBText
                {
                    TextString = strText,
                    HorizontalMode = hAlign,
                    VerticalMode = vAlign,
                    Position = pt,
                    AlignmentPoint = pt,
                    Height = height,
                    WidthFactor = widthFactor,
                    TextStyleId = tsId,
                    ColorIndex = colorIndex,
                    Rotation = angle
                };
                // Committing after read-only access just closes the style table. The text object
                // exists outside this transaction, so it stays valid once the using block ends.
                trans.Commit();
            }
            return acText;
        }

        /// <summary>
        /// 向模型空间批量添加实体
        /// </summary>
        /// <param name="ents">实体数组</param>
        public static ObjectIdCollection AddEntityToModelSpace(this Database db, params Entity[] ents)
        {
            // Ids are collected in the same order as the input entities, so ids[i] belongs to
            // ents[i].
            ObjectIdCollection ids = new ObjectIdCollection();
            using (var trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Entities go to whichever space is current (model space or the active layout),
                // because the code opens CurrentSpaceId.
                BlockTableRecord btr = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                foreach (var item in ents)
                {
                    // AppendEntity must come before AddNewlyCreatedDBObject so that the entity is
                    // database-resident when the transaction takes ownership of it. After Commit
                    // the entities are owned by the drawing.
                    ids.Add(btr.AppendEntity(item));
                    trans.AddNewlyCreatedDBObject(item, true);
                }
                trans.Commit();
            }

            return ids;
        }

        public static ObjectIdCollection AddEntityToModelSpace(this Database db, List<Entity> entLst)
        {
            // Converts the list and reuses the params overload, so both overloads append and
            // commit in the same way.
            Entity[] ents = entLst.ToArray();
            return AddEntityToModelSpace(db, ents);
        }

        /// <summary>
        /// 获取图层内带有或不带有点号属性的测量点
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public static List<Entity> GetAllEntitiesByLayerName(this Database db, string layerName, bool hasAttributeRef = true)
        {
            // Returns block references on the given layer, split by whether they hold an attribute
            // tagged POINT_TEXT_NAME. The default (true) returns tagged blocks, and false returns
            // blocks without that tag.
            List<Entity> ents = new List<Entity>();
            using (var trans = db.TransactionManager.StartTransaction())
            {
                Editor ed = SkCadUtil.GetEditor();
                // The DXF filter keeps only INSERT entities on layerName. The -4 codes bracket the
                // two conditions in an AND group.
                TypedValue[] values = new TypedValue[4]
                {
                    new TypedValue(-4,"<and"),
                    new TypedValue((int)DxfCode.LayerName,layerName),
                    new TypedValue((int)DxfCode.Start,"INSERT"),
                    new TypedValue(-4,"and>")
                };

                SelectionFilter filter = new SelectionFilter(values);

                // SelectAll searches the whole drawing without prompting. A status other than OK
                // (for example, nothing matched) leaves the result list empty.
                PromptSelectionResult psr = ed.SelectAll(filter);
                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet set = psr.Value;
                    ObjectId[] ids = set.GetObjectIds();
                    for (int i = 0; i < ids.Length; i++)
                    {
                        BlockReference entPt = trans.GetObject(ids[i], OpenMode.ForRead) as BlockReference;
                        if (entPt != null)
                        {
                            bool isFind = false;
                            // objId.GetObject relies on the transaction started above being the
                            // top transaction. The loop stops at the first attribute whose tag
                            // matches.
                            foreach (ObjectId objId in entPt.AttributeCollection)
                            {
                                AttributeReference attRef = objId.GetObject(OpenMode.ForRead) as AttributeReference;
                                if (attRef != null)
                                {
                                    if (attRef.Tag == PublicData.POINT_TEXT_NAME)
                                    {
                                        isFind = true;
                                        break;
                                    }
                                }
                            }
                            //寻找没有属性的测量点
                            if (!hasAttributeRef)
                            {
                                // With hasAttributeRef false, blocks with no attributes at all are
                                // also returned, because isFind stays false for them.
                                if (!isFind)
                                {
                                    ents.Add(entPt);
                                }
                            }
                            else
                            {
                                if (isFind)
                                    ents.Add(entPt);
                            }
                        }
                    }
                }
                trans.Commit();
            }
            return ents;
        }

        /// <summary>
        /// 获取图层内所有带点号的测量点
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public static List<MeasurePoint> GetAllMeasurePointsByLayerName(this Database db, string layerName)
        {
            // Only tagged blocks produce points, and each MeasurePoint pairs the block with that
            // attribute's text. There is no break, so a block with two attributes carrying the tag
            // would produce two MeasurePoints.
            List<MeasurePoint> lstPoint = new List<MeasurePoint>();
            using (var trans = db.TransactionManager.StartTransaction())
            {
                Editor ed = SkCadUtil.GetEditor();
                TypedValue[] values = new TypedValue[4]
                {
                    new TypedValue(-4,"<and"),
                    new TypedValue((int)DxfCode.LayerName,layerName),
                    new TypedValue((int)DxfCode.Start,"INSERT"),
                    new TypedValue(-4,"and>")
                };
                SelectionFilter filter = new SelectionFilter(values);

                PromptSelectionResult psr = ed.SelectAll(filter);
                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet set = psr.Value;
                    ObjectId[] ids = set.GetObjectIds();
                    for (int i = 0; i < ids.Length; i++)
                    {
                        BlockReference entPt = trans.GetObject(ids[i], OpenMode.ForRead) as BlockReference;
                        if (entPt != null)
                        {
                            foreach (ObjectId objId in entPt.AttributeCollection)
                            {
                                AttributeReference attRef = objId.GetObject(OpenMode.ForRead) as AttributeReference;
                                if (attRef != null)
                                {
                                    if (attRef.Tag == PublicData.POINT_TEXT_NAME)
                                    {
                                        var mea = new MeasurePoint(entPt, attRef.TextString);
                                        lstPoint.Add(mea);
                                    }
                                }
                            }
                        }
                    }
                }
                trans.Commit();
            }
            return lstPoint;
        }


        public static string GetPointName(BlockReference brf)
        {
            // Returns an empty string when the block has no attribute with the tag.
            string result = "";
            Database db = brf.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                // The loop does not stop at a match, so if several attributes share the tag, the
                // last one's text is returned.
                foreach (ObjectId objId in brf.AttributeCollection)
                {
                    AttributeReference attRef = objId.GetObject(OpenMode.ForRead) as AttributeReference;
                    if (attRef != null)
                    {
                        if (attRef.Tag == PublicData.POINT_TEXT_NAME)
                        {
                            result = attRef.TextString;
                        }
                    }
                }
                trans.Commit();
            }
            return result;

        }

        /// <summary>
        /// 批量更改点号
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ents"></param>
        /// <param name="iNamedProcess"></param>
        public static void BatchAlertPointName(Database db, List<MeasurePoint> ents, IEditName iNamedProcess)
        {
            // Each block's tagged attribute gets the name that iNamedProcess.GetNewName computes
            // from the point's current Name. All edits take effect together at Commit.
            using (var trans = db.TransactionManager.StartTransaction())
            {
                foreach (MeasurePoint item in ents)
                {
                    BlockReference ent = item.Ent as BlockReference;
                    // Blocks without attributes are skipped. Item.Ent is expected to be a
                    // BlockReference, because its members are accessed directly after the cast.
                    if (ent.AttributeCollection != null && ent.AttributeCollection.Count > 0)
                    {
                        foreach (ObjectId objId in ent.AttributeCollection)
                        {
                            // Attributes are opened for write before the tag test, so every
                            // attribute before the match is opened for write as well.
                            AttributeReference attRef = trans.GetObject(objId, OpenMode.ForWrite) as AttributeReference;
                            if (attRef.Tag == PublicData.POINT_TEXT_NAME)
                            {
                                attRef.TextString = iNamedProcess.GetNewName(item.Name);
                                // Only the first attribute with the tag is renamed.
                                break;
                            }
                        }
                    }
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// 批量更改点号
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ents"></param>
        /// <param name="namePreChar"></param>
        /// <param name="iNamedProcess"></param>
        public static void BatchAlertPointName(Database db, List<Entity> ents, string namePreChar, IEditName iNamedProcess)
        {
            // Unlike the MeasurePoint overload, every block passes the same namePreChar to
            // GetNewName. Any difference between the resulting names comes from the IEditName
            // instance across successive calls.
            using (var trans = db.TransactionManager.StartTransaction())
            {
                foreach (Entity item in ents)
                {
                    BlockReference ent = item as BlockReference;
                    if (ent.AttributeCollection != null && ent.AttributeCollection.Count > 0)
                    {
                        foreach (ObjectId objId in ent.AttributeCollection)
                        {
                            AttributeReference attRef = trans.GetObject(objId, OpenMode.ForWrite) as AttributeReference;
                            if (attRef.Tag == PublicData.POINT_TEXT_NAME)
                            {
                                attRef.TextString = iNamedProcess.GetNewName(namePreChar);
                                break;
                            }
                        }
                    }
                }
                trans.Commit();
            }
        }


        /// <summary>
        /// 批量更改点号是否可见
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ents"></param>
        /// <param name="isVisible"></param>
        public static void BatchProcessPointVisible(Database db, List<MeasurePoint> ents, bool isVisible)
        {
            // Shows or hides only the first attribute tagged POINT_TEXT_NAME on each block. The
            // block and its other attributes keep their visibility.
            using (var trans = db.TransactionManager.StartTransaction())
            {
                foreach (MeasurePoint item in ents)
                {
                    BlockReference ent = item.Ent as BlockReference;
                    if (ent.AttributeCollection != null && ent.AttributeCollection.Count > 0)
                    {
                        foreach (ObjectId objId in ent.AttributeCollection)
                        {
                            AttributeReference attRef = trans.GetObject(objId, OpenMode.ForWrite) as AttributeReference;
                            if (attRef.Tag == PublicData.POINT_TEXT_NAME)
                            {
                                // Visible changes only whether the attribute is displayed. Its
                                // text is kept, so calling again with true restores the name.
                                attRef.Visible = isVisible;
                                break;
                            }
                        }
                    }
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// 获取选中的实体Id集合
        /// </summary>
        /// <param name="db"></param>
        /// <returns>实体Id集合</returns>
        public static ObjectIdCollection GetObjectIdCollection(this Database db)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            Editor ed = SkCadUtil.GetEditor();
            // Prompts the user without a filter, so any entity type can be picked.
            PromptSelectionResult psr = ed.GetSelection();
            if (psr.Status == PromptStatus.OK)
            {
                SelectionSet ss = psr.Value;
                foreach (SelectedObject so in ss)
                {
                    ids.Add(so.ObjectId);
                }
            }
            // A cancelled or empty selection returns an empty collection, not null.
            return ids;
        }

        /// <summary>
        /// 获取选中的实体
        /// </summary>
        /// <param name="db"></param>
        /// <returns>实体集合</returns>
        public static List<Entity> GetEntitysFromSelectedObjs(this Database db)
        {
            List<Entity> ents = new List<Entity>();
            ObjectIdCollection ids = db.GetObjectIdCollection();
            using (var trans = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId objId in ids)
                {
                    Entity ent = trans.GetObject(objId, OpenMode.ForRead) as Entity;
                    // The exact type check excludes classes derived from BlockReference.
                    // SkBlockHelper.IsExistBlockName then keeps only blocks whose name it accepts.
                    if (ent.GetType() == typeof(BlockReference) && SkBlockHelper.IsExistBlockName((ent as BlockReference).Name))
                    {
                        ents.Add(ent);
                    }
                }
            }
            return ents;
        }

        public static ObjectId[] GetSelectionObjectIds(string propmtMsg, bool bAllowSelectAll, bool bDirectSendFCodeForLanXuan, params EnumTypeValue[] enumTypeValues)
        {
            PublicData.Pub_Is_KuangXuan = false;
            // The filter holds one DXF start-type entry per enum value, framed by OR brackets. For
            // example, passing only EnumTypeValue.INSERT gives three values: "<or", "INSERT",
            // "or>".
            int nTypedValueMemCnt = 2 + enumTypeValues.Length;
            TypedValue[] values = new TypedValue[nTypedValueMemCnt];
            values[0] = new TypedValue(-4, "<or");
            values[nTypedValueMemCnt - 1] = new TypedValue(-4, "or>");

            for (int i = 0; i < enumTypeValues.Length; i++)
            {
                string str = enumTypeValues[i].ToString();
                // The enum member's name is used as the DXF entity type, so each member name must
                // be a valid type string such as INSERT.
                values[i + 1] = new TypedValue((int)DxfCode.Start, str);
            }
            Editor ed = SkCadUtil.GetEditor();
            SelectionFilter filter = new SelectionFilter(values);     // 构造过滤器

            PromptSelectionOptions peo = new PromptSelectionOptions
            {
                MessageForAdding = propmtMsg
            };

            // When bDirectSendFCodeForLanXuan is true, "F" is sent to the command line before the
            // prompt opens, so the selection can start in the F selection mode.
            if (bDirectSendFCodeForLanXuan)
            {
                SkCadUtil.SendCmd("F", false);
            }

            // A status of Cancel or any other status apart from OK and Error returns null.
            PromptSelectionResult psr = ed.GetSelection(peo, filter);

            if (psr.Status == PromptStatus.OK)
            {
                return psr.Value.GetObjectIds();
            }
            else if (psr.Status == PromptStatus.Error)
            {
                // If the interactive prompt ends with an Error status and bAllowSelectAll is true,
                // the same filter is applied to the whole drawing instead.
                if (bAllowSelectAll)
                {
                    psr = ed.SelectAll(filter);
                    if (psr.Status == PromptStatus.OK)
                    {
                        return psr.Value.GetObjectIds();
                    }
                }
            }
            return null;
        }

        public static List<Entity> GetSelectionHoles(this Database db, bool onlySelectSameLayerEntity = false)
        {
            List<Entity> ents = new List<Entity>();
            string selLayerName = "";
            // Selection is limited to INSERT entities, with no select-all fallback and no F key
            // sent. A null or empty result returns an empty list.
            ObjectId[] objIds = GetSelectionObjectIds("\n请依次单击选择孔或按F键栏选孔(或按空格结束选择)", false, false, EnumTypeValue.INSERT);

            if (objIds == null || objIds.Length == 0)
                return ents;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId objId in objIds)
                {
                    BlockReference ent = objId.GetObject(OpenMode.ForRead) as BlockReference;
                    if (ent != null)
                    {
                        if (!SkBlockHelper.IsExistBlockName(ent.Name))
                            continue;
                        // The layer of the first block that passes the name check becomes the
                        // reference layer. Its value is used only when onlySelectSameLayerEntity
                        // is true.
                        if (selLayerName == "")
                            selLayerName = ent.Layer;
                        // For selected blocks on layers A, B, A in that order with the flag set,
                        // only the two on A are kept. Without the flag, all three are returned.
                        if (onlySelectSameLayerEntity)
                        {
                            if (ent.Layer.Equals(selLayerName))
                                ents.Add(ent);
                        }
                        else
                            ents.Add(ent);
                    }
                }
                trans.Commit();
            }

            return ents;
        }

        public static void ScaleEntities(this Database db, List<Entity> ents, Point3d center, double scaleVal)
        {
            // Scaling about center multiplies each point's offset from center. With center (10, 0,
            // 0) and scaleVal 2, a point at (12, 0, 0) moves to (14, 0, 0).
            Matrix3d mt = Matrix3d.Scaling(scaleVal, center);
            using (var trans = db.TransactionManager.StartTransaction())
            {
                foreach (Entity entAc in ents)
                {
                    // Each entity is reopened by ObjectId for write, so the list must hold
                    // database-resident entities. A new in-memory entity has a null id.
                    Entity ent = trans.GetObject(entAc.ObjectId, OpenMode.ForWrite) as Entity;
                    ent.TransformBy(mt);
                }
                trans.Commit();
            }
        }
    }
}
