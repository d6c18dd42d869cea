/*
 * Places and maintains block references in the working ZwCAD drawing. PlaceBlockByName finds a
 * layer property for the "$"-prefixed block name, creates that layer and passes it to
 * AddBlockDwgJig. AddBlockDwgJig builds a reference that is not yet in the drawing, lets the user
 * drag it with a jig and lets an IParamProvider accept or reject it. Only then does it append the
 * reference with its attribute references and advance the provider's point number. The other
 * methods add or erase a marker circle, known only by its LineWeight005 weight, in named block
 * definitions, rescale model-space references through an IScaleBili handler, look up definitions
 * and insert references with or without attributes. Every method here that opens a transaction
 * keeps its changes only if it reaches Commit.
 */
using System;

using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

using ValdaRex.model;

namespace ValdaRex.util
{
    /// <summary>
    /// AddBlockDwgJig and FindBlock work on the database passed to them; the other methods that
    /// touch a database use HostApplicationServices.WorkingDatabase.
    /// </summary>
    public static class SkBlockHelper
    {
        /// <summary>
        /// 动态块
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layerId"></param>
        /// <param name="newBlockName"></param>
        /// <param name="point"></param>
        /// <param name="jigPrompt"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static ObjectId AddBlockDwgJig(this Database db,
            ObjectId layerId,
            string newBlockName, Point3d point, String jigPrompt, IParamProvider provider)

        {
            // Declared outside the using block so the final return can read the placed reference's
            // ObjectId after the transaction is disposed; every path that leaves it null returns
            // earlier.
            BlockReference blockIns = null;
            // Comes from the active document and is used only for Drag, so a document must be
            // open.
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            
            Transaction ObjTrans = db.TransactionManager.StartTransaction();
            // Computed once and used twice: as the reference's rotation and again as the rotation
            // of each stored attribute reference.
            double brot = CoordConvert.CalculateRotationAngle();
            using (ObjTrans)
            {
                try
                {
                    BlockTable bt = ObjTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    // The current space, model or paper, is opened for write because the finished
                    // reference is appended to it.
                    BlockTableRecord record = ObjTrans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    ObjectId blockRecId = new ObjectId();
                    // A name missing from the block table returns Null before any prompt, so
                    // nothing is dragged or drawn.
                    if (bt.Has(newBlockName))
                    {
                        blockRecId = bt[newBlockName];
                    }
                    else
                    {
                        return ObjectId.Null;
                    }

                    blockIns = new BlockReference(
                                 point,
                                 blockRecId);

                    // The scale is uniform in X, Y and Z; for example, Pub_BiLi_Scale 500 and
                    // Pub_One_Unit_Value 1000 give a factor of 0.5.
                    blockIns.ScaleFactors = new Scale3d(PublicData.Pub_BiLi_Scale / PublicData.Pub_One_Unit_Value);

                    // The definition is opened for write because the point-number attribute
                    // definition has its TextString overwritten below, which changes the
                    // definition itself.
                    BlockTableRecord btr = ObjTrans.GetObject(blockRecId, OpenMode.ForWrite) as BlockTableRecord;

                    AttributeReference arFBH = null;
                    AttributeDefinition adFBH = null;

                    blockIns.LayerId = layerId;

                    blockIns.Rotation = brot;

                    // The first pass builds only a preview attribute for the jig and the provider.
                    // Each AttributeDefinition overwrites arFBH, so only the last one found is
                    // passed on, and this method never adds these objects to the database.
                    foreach (ObjectId entId in btr)
                    {
                        Entity e = (Entity)ObjTrans.GetObject(entId, OpenMode.ForWrite, true);
                        if (e.GetType() == typeof(AttributeDefinition))
                        {
                            arFBH = new AttributeReference();
                            adFBH = (AttributeDefinition)e;
                            // The tag match sets the definition's text to the provider's current
                            // point number, so the preview shows the number the block will get.
                            if (adFBH.Tag == PublicData.POINT_TEXT_NAME)
                            {
                                adFBH.TextString = provider.GetCurPointNo(newBlockName);
                            }
                            arFBH.SetPropertiesFrom(adFBH);
                            // The attribute is placed through the reference's BlockTransform,
                            // which at this point holds the scale, the rotation brot and the
                            // starting point.
                            arFBH.SetAttributeFromBlock(adFBH, blockIns.BlockTransform);

                            arFBH.LayerId = layerId;
                            
                        }
                    }

                    

                    DynamicBlockJig jig = new DynamicBlockJig(layerId,blockIns, arFBH, jigPrompt);
                    // Drag runs the interactive jig. Only Cancel aborts; any other status goes on
                    // to placement with whatever position the jig left on blockIns.
                    PromptResult result = ed.Drag(jig);
                    if (result.Status == PromptStatus.Cancel)
                    {
                        return ObjectId.Null;
                    }

                    // The provider can reject the dragged reference. Returning false leaves the
                    // method before anything is appended, and the uncommitted transaction is then
                    // discarded.
                    if (!provider.ProcessRotaryBlk(newBlockName,layerId,blockIns, arFBH))
                    {
                        return ObjectId.Null;
                    }
                    // The reference is appended only after both the jig and the provider have
                    // accepted it, so an aborted placement never leaves an entity in the drawing.
                    ObjectId idBlock = record.AppendEntity(blockIns);
                    ObjTrans.AddNewlyCreatedDBObject(blockIns, true);

                    // The second pass scans the definition again now that the jig has fixed the
                    // reference's position. This time each AttributeDefinition produces its own
                    // attribute reference, and these are the ones stored.
                    foreach (ObjectId entId in btr)
                    {
                        Entity e = (Entity)ObjTrans.GetObject(entId, OpenMode.ForWrite, true);
                        if (e.GetType() == typeof(AttributeDefinition))
                        {
                            AttributeReference arFBH1 = new AttributeReference();
                            AttributeDefinition adFBH1 = (AttributeDefinition)e;
                            if (adFBH1.Tag == PublicData.POINT_TEXT_NAME)
                            {
                                // SetNextPointNum runs only after Commit, so this reads the number
                                // before it is advanced, the same value the preview was given
                                // unless the provider changed it in between.
                                adFBH1.TextString = provider.GetCurPointNo(newBlockName);
                            }
                            
                            arFBH1.SetPropertiesFrom(adFBH1);
                            arFBH1.SetAttributeFromBlock(adFBH1, blockIns.BlockTransform);

                            // Overrides the rotation taken from the block transform, so the
                            // attribute text keeps angle brot whatever rotation the reference now
                            // has.
                            arFBH1.Rotation = brot;
                            blockIns.AttributeCollection.AppendAttribute(arFBH1);
                            // Registered with the transaction only after AppendAttribute has given
                            // the attribute its owning reference.
                            ObjTrans.AddNewlyCreatedDBObject(arFBH1, true);

                        }
                    }
                    ObjTrans.Commit();


                    // The provider is told about the placement only after Commit, so a cancelled,
                    // rejected or failed placement does not use up a point number.
                    provider.SetNextPointNum(newBlockName);
                    provider.ProcessBlockPlaceFinished(newBlockName);
                }
                catch (System.Exception ee)
                {
                    // The error is reported but not rethrown. Without Commit, disposing the
                    // transaction discards everything made in it, so nothing is placed.
                    SkCadUtil.WriteMessage("\n出错了:" + ee.Message +"\n");
                    return ObjectId.Null;
                }
            
            }
            // Reached only after a successful Commit, so the id is that of a reference now in the
            // current space.
            return blockIns.ObjectId;
        }

        /// <summary>
        /// The layer property is looked up under the block name with "$" in front, so block "Valve"
        /// uses property "$Valve". The reference starts at the origin and the jig moves it to the
        /// picked point.
        /// </summary>
        public static ObjectId PlaceBlockByName(string blockName, IParamProvider provider)
        {
            
            Database db = HostApplicationServices.WorkingDatabase;

            SkLayerProperty sp = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, "$" + blockName);
            if (sp != null)
            {                
                ObjectId layerId = SkLayerHelper.CreateLayer(db, sp.LayerName, sp.ColorValue);
                return db.AddBlockDwgJig(layerId, blockName, Point3d.Origin, "\n选择放置点或", provider);
            }
            else
            {
                // Without a matching layer property no layer is created and the jig is never
                // started.
                SkCadUtil.WriteMessage("没有找到相关联的图层,放置块失败\n");
                return ObjectId.Null; 
            }
        }

        /// <summary>
        /// check if the layer name belongs to allowable list
        /// </summary>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static bool IsExistBlockName(string blockName)
        {
            Database db = HostApplicationServices.WorkingDatabase;            

            SkLayerProperty sp = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, "$" + blockName);
            // True only when a "$" layer property exists and its IsPlaceBlock flag is set; whether
            // the block definition exists in the drawing is not checked.
            if (sp != null && sp.IsPlaceBlock == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加辅助圆到块里面(启用界面生成点位图形点击了放置按钮时调用)
        /// </summary>
        public static void AddFuZhuXianEntityToBlock(double dia)
        {
            // Diameters below the dialog's lower limit are ignored and no block definition is touched.
            if (dia < PublicData.FUZHUYUAN_MIN_DIA)
                return;

            Database db = HostApplicationServices.WorkingDatabase;

            using (Transaction ObjTrans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = ObjTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Walks every block table record. Names starting with '*', such as the model and
                // paper space records and anonymous blocks, are skipped by the check below.
                foreach (ObjectId id in bt)
                {
                    BlockTableRecord btr = id.GetObject(OpenMode.ForWrite) as BlockTableRecord;
                    if (btr.Name[0] != '*')
                    {
                        SkLayerProperty sp = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, "$" + btr.Name);
                        // Only definitions whose "$" layer property has IsAllowFuZhuYuan set get a
                        // marker circle.
                        if (sp != null && sp.IsAllowFuZhuYuan == true)
                        {
                            Entity fuzhuXian = null;
                            // Any circle with weight LineWeight005 counts as the marker. If one
                            // exists it is kept as it is, so calling again with a different
                            // diameter does not resize it.
                            foreach (ObjectId objId in btr)
                            {
                                Entity ent = objId.GetObject(OpenMode.ForRead) as Entity;
                                if (ent.GetType() == typeof(Circle))
                                {
                                    Circle circle = ent as Circle;
                                    if (circle.LineWeight == LineWeight.LineWeight005)
                                    {
                                        fuzhuXian = circle;
                                        break;
                                    }
                                }
                            }
                            if (fuzhuXian == null)
                            {
                                // Centred on the definition's origin with radius dia/2, so dia 10
                                // gives radius 5. ColorIndex 0 is ByBlock, so the circle takes the
                                // colour of each reference.
                                Circle circle = new Circle(new Point3d(0, 0, 0), Vector3d.ZAxis,dia/2);
                                circle.ColorIndex = 0;
                                circle.LineWeight = LineWeight.LineWeight005;

                                // The circle is added to the definition, so it appears in every
                                // reference of that block.
                                btr.AppendEntity(circle);
                                ObjTrans.AddNewlyCreatedDBObject(circle, true);
                            }
                        }
                    }
                }
                ObjTrans.Commit();
            }
        }

        /// <summary>
        /// 删除块里面的辅助圆
        /// </summary>
        public static void RemoveFuZhuXianEntityFromBlock()
        {
            Database db = HostApplicationServices.WorkingDatabase;

            using (Transaction ObjTrans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = ObjTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                foreach (ObjectId id in bt)
                {

                    BlockTableRecord btr = id.GetObject(OpenMode.ForWrite) as BlockTableRecord;
                    // Unlike the add method, no layer property is checked here, so any named
                    // definition can lose its marker.
                    if (btr.Name[0] != '*')
                    {
                        
                        // Only the first LineWeight005 circle found in each definition is erased;
                        // any others remain.
                        Entity fuzhuXian = null;
                        foreach (ObjectId objId in btr)
                        {
                            Entity ent = objId.GetObject(OpenMode.ForRead) as Entity;
                            if (ent.GetType() == typeof(Circle))
                            {
                                Circle circle = ent as Circle;
                                if (circle.LineWeight == LineWeight.LineWeight005)
                                {
                                    fuzhuXian = circle;
                                    break;
                                }
                            }
                        }
                        if (fuzhuXian != null)
                        {
                            // The circle was opened for read during the search and must be
                            // upgraded to write before Erase.
                            fuzhuXian.UpgradeOpen();
                            fuzhuXian.Erase();
                        }

                    }
                }
                ObjTrans.Commit();
            }
        }

        /// <summary>
        /// 重新生成绘图区图形(web下载后添加的节点可能没有正确显示,重启后会恢复,此处采用此命令实现刷新图形显示)
        /// </summary>
        public static void UpdateBlockRefrence()
        {
            // A full regeneration of the drawing display, run through a command rather than the
            // database API.
            SkCadUtil.SendCmd("regen", true);
        }

        /// <summary>
        /// 修改块的比例
        /// </summary>
        /// <param name="oldBili"></param>
        /// <param name="newBili"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static bool ScaleAllBlockRefrence(double oldBili, double newBili, IScaleBili handler)
        {
            Database db = HostApplicationServices.WorkingDatabase;

            using (Transaction ObjTrans = db.TransactionManager.StartTransaction())
            {
                //打开块表
                BlockTable bt = ObjTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Only model space is scanned, whichever space is current.
                BlockTableRecord msBtr = ObjTrans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;
                //遍历模型空间
                foreach (ObjectId id in msBtr)
                {
                    Entity ent = (id.GetObject(OpenMode.ForRead)) as Entity;
                    //如果是块参照对象
                    if (ent.GetType() == typeof(BlockReference))
                    {
                        BlockReference blockRef = ent as BlockReference;
                        // The handler decides for each reference whether it is scaled and supplies
                        // the matrix for newBili. TransformBy then changes the reference in place,
                        // which may move its position as well as its scale.
                        if (handler.IsAllowScale(ObjTrans,blockRef))
                        {
                            blockRef.UpgradeOpen();
                            //调用矩阵变换对象，进行缩放                                                        

                            Matrix3d mt = handler.CalcMatrix3d(blockRef,newBili);

                            blockRef.TransformBy(mt);
                        }
                    }
                }
                ObjTrans.Commit();
            }
            // Returns true whenever no exception escapes, however many references the handler
            // allowed.
            return true;
        }

        /// <summary>
        /// find a block defined in current drawing dabase
        /// </summary>
        /// <param name="db"></param>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static ObjectId FindBlock(this Database db, string blockName)
        {
            ObjectId objectId = ObjectId.Null;
            using (Transaction ObjTrans = db.TransactionManager.StartTransaction())
            {
                //打开块表
                BlockTable bt = ObjTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                // A name not in the table leaves the result as ObjectId.Null.
                if (bt.Has(blockName))
                    objectId = bt[blockName];
                        
                ObjTrans.Commit();
            }
            return objectId;
        }

        /// <summary>
        /// 插入块
        /// </summary>
        /// <param name="blockRecordId"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static ObjectId InsertBlockReference(ObjectId blockRecordId, Point3d position, double rotation, Scale3d scale,bool bCreateLayer = true)
        {
            ObjectId objectId = ObjectId.Null;
            Database acCurDb = HostApplicationServices.WorkingDatabase;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {

                BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Has with an ObjectId checks that the id belongs to this block table; otherwise
                // nothing is inserted and Null is returned.
                if (acBlkTbl.Has(blockRecordId))
                {
                    // 创建一个块的实例[插入块]
                    BlockReference acBlkRef = new BlockReference(position, blockRecordId);

                    // The "$" layer is created only when a matching property exists, and the
                    // reference's LayerId is not set here, so it stays on the current layer.
                    if (bCreateLayer) {
                        string layerName = "$" + acBlkRef.Name;
                        //创建层,(为了优化提升渲染速度)                        
                        SkLayerProperty sp = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, layerName);
                        if (sp != null)
                        {
                            SkLayerHelper.CreateLayer(acCurDb, layerName,sp.ColorValue);
                        }                                               
                    }
                    
                    acBlkRef.Rotation = rotation;

                    acBlkRef.ScaleFactors = scale;

                    // ColorIndex 0 is ByBlock.
                    acBlkRef.ColorIndex = 0;

                    // 打开当前空间并添加实例到该空间
                    BlockTableRecord acCurSpaceBlkTblRec;
                    acCurSpaceBlkTblRec = acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                    objectId = acCurSpaceBlkTblRec.AppendEntity(acBlkRef);


                    BlockTableRecord btr = blockRecordId.GetObject(OpenMode.ForRead) as BlockTableRecord;
                    if (btr.HasAttributeDefinitions)
                    {
                        foreach (ObjectId objId in btr)
                        {
                            var objt = objId.GetObject(OpenMode.ForRead);

                            if (objt is AttributeDefinition)
                            {
                                AttributeReference attRef = new AttributeReference();

                                AttributeDefinition attDef = objt as AttributeDefinition;
                                // Rotation and scale are set above first because
                                // SetAttributeFromBlock places each attribute through the
                                // reference's BlockTransform.
                                attRef.SetAttributeFromBlock(attDef, acBlkRef.BlockTransform);

                                // The point-number attribute starts empty; every other attribute
                                // keeps its definition's default text.
                                if (attRef.Tag == PublicData.POINT_TEXT_NAME)
                                {
                                    attRef.TextString = "";
                                }


                                acBlkRef.AttributeCollection.AppendAttribute(attRef);

                                acTrans.AddNewlyCreatedDBObject(attRef, true);

                            }
                        }
                    }

                    // The reference is registered only after its attributes have been appended,
                    // and it is committed together with them.
                    acTrans.AddNewlyCreatedDBObject(acBlkRef, true);
                    acTrans.Commit();
                }
            }
            return objectId;
        }

        /// <summary>
        /// 插入块(不含文字)
        /// </summary>
        /// <param name="blockRecordId"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static ObjectId InsertBlockReferenceWithoutText(ObjectId blockRecordId, Point3d position, double rotation, Scale3d scale, bool bCreateLayer = true)
        {
            ObjectId objectId = ObjectId.Null;
            Database acCurDb = HostApplicationServices.WorkingDatabase;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {

                BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                if (acBlkTbl.Has(blockRecordId))
                {
                    // 创建一个块的实例
                    BlockReference acBlkRef = new BlockReference(position, blockRecordId);

                    if (bCreateLayer)
                    {
                        string layerName = "$" + acBlkRef.Name;
                        //创建层,(为了优化提升渲染速度)                        
                        SkLayerProperty sp = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, layerName);
                        if (sp != null)
                        {
                            SkLayerHelper.CreateLayer(acCurDb, layerName,sp.ColorValue);
                        }
                    }

                    acBlkRef.Rotation = rotation;

                    acBlkRef.ScaleFactors = scale;

                    acBlkRef.ColorIndex = 0;

                    // 打开当前空间并添加实例到该空间
                    BlockTableRecord acCurSpaceBlkTblRec;
                    acCurSpaceBlkTblRec = acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                    // Same steps as InsertBlockReference, but no attribute references are created,
                    // so the definition's attribute text is not shown on this reference.
                    objectId = acCurSpaceBlkTblRec.AppendEntity(acBlkRef);                    

                    acTrans.AddNewlyCreatedDBObject(acBlkRef, true);
                    acTrans.Commit();
                }
            }
            return objectId;
        }

    }
}
