/*
 * Builds a legend at a point the user picks: one row per measuring-point type present in the
 * drawing, each showing the type's block, its name and its count, under a title and inside a
 * rectangular frame. It first erases, in one transaction, the entities returned for the title
 * lookup and those found on the point layers. It then measures the rows downward from the pick
 * point. The texts and the frame go onto the legend layer, which is created if needed, and are
 * added in one batch, while the block references are inserted on their own.
 */
using CalnoFen.model;
using System.Collections.Generic;
using ValdaRex.model;
using ValdaRex.util;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.bll
{
    /// <summary>
    /// 图例: 标题 "图例", 图中每种测点的图块, 名称和个数, 外框
    /// </summary>
    public class TuliHelper
    {
        public static readonly string TULI_TITLE = "图例";

        public static void PlaceTuli()
        {
            PromptPointResult ppr = SkCadUtil.GetEditor().GetPoint(new PromptPointOptions("\n请点击图例放置点："));
            // Esc or any other non-OK input ends the command before anything is erased or drawn.
            if (ppr.Status != PromptStatus.OK) return;
            Point3d pt = ppr.Value;
            Database db = SkCadUtil.GetWorkingDatabase();
            SkLayerProperty tuliLayer = PublicData.Pub_AllLayerNameLst[PublicData.GZL_LIST_INDEX];

            //已有图例则替换
            List<Entity> oldEnts = SkLayerHelper.GetTextInfoByLayerName(db, TULI_TITLE, null).Ents;
            for (int i = 0; i < PublicData.POINT_COUNT; i++)
            {
                oldEnts.AddRange(SkEntityHelper.GetAllEntitiesByLayerName(db, PublicData.Pub_AllLayerNameLst[i].LayerName, false));
            }
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                foreach (Entity ent in oldEnts)
                {
                    trans.GetObject(ent.ObjectId, OpenMode.ForWrite).Erase();
                }
                trans.Commit();
            }

            // All spacing is in units of the text height h; with scale 1, h is 3 and rowH is 9, so
            // row 1 sits at pt.Y - 9, with the block at X+6, the name at X+27 and the count at
            // X+51.
            double h = PublicData.TEXT_HEIGHT_INIT_VAL * PublicData.Pub_BiLi_Scale;
            double rowH = h * 3;
            Scale3d scale = new Scale3d(PublicData.Pub_BiLi_Scale / PublicData.Pub_One_Unit_Value);
            List<Entity> ents = new List<Entity>();
            int row = 0;
            for (int i = 0; i < PublicData.POINT_COUNT; i++)
            {
                SkLayerProperty sp = PublicData.Pub_AllLayerNameLst[i];
                List<MeasurePoint> points = BllHelper.GetMeasurePointsByLayerName(sp.LayerName, false);
                // The block name is the layer name without its leading '$', e.g. layer $地表 looks
                // up block 地表.
                ObjectId blkId = SkBlockHelper.FindBlock(db, sp.LayerName.Substring(1));
                // Types with no points or no block definition get no row, so row counts only the
                // listed types and the rows have no gaps.
                if (points.Count == 0 || blkId.IsNull) continue;
                row++;
                double y = pt.Y - row * rowH;
                SkBlockHelper.InsertBlockReferenceWithoutText(blkId, new Point3d(pt.X + 2 * h, y, 0), 0, scale, true);
                ents.Add(SkEntityHelper.CreateText(db, sp.MeasurePointName, "Standard", new Point3d(pt.X + 9 * h, y, 0), (int)ColorEnum.kWhite, h));
                ents.Add(SkEntityHelper.CreateText(db, points.Count + "个", "Standard", new Point3d(pt.X + 17 * h, y, 0), (int)ColorEnum.kWhite, h));
            }
            // The title sits one text height above the pick point, between the first row and the
            // top of the frame.
            ents.Add(SkEntityHelper.CreateText(db, TULI_TITLE, "Standard", new Point3d(pt.X + 10 * h, pt.Y + h, 0), (int)ColorEnum.kWhite, h));
            // The frame is 20h wide and runs from one row height above the pick point to one row
            // below the last row; with two rows and h = 3 it spans pt.Y + 9 down to pt.Y - 27.
            List<Point3d> frame = new List<Point3d>
            {
                new Point3d(pt.X, pt.Y + rowH, 0), new Point3d(pt.X + 20 * h, pt.Y + rowH, 0),
                new Point3d(pt.X + 20 * h, pt.Y - (row + 1) * rowH, 0), new Point3d(pt.X, pt.Y - (row + 1) * rowH, 0)
            };
            ents.Add(SkEntityHelper.CreatePolyline(frame, ColorEnum.kWhite, 0, true));

            // Only the texts and the frame get this layer; the inserted block references are not
            // in ents.
            ObjectId layerId = SkLayerHelper.CreateLayer(db, tuliLayer.LayerName, tuliLayer.ColorValue);
            foreach (Entity ent in ents)
            {
                ent.LayerId = layerId;
            }
            SkEntityHelper.AddEntityToModelSpace(db, ents);
            SkCadUtil.GetEditor().UpdateScreen();
            // The reported count is the number of types listed, which equals the number of rows.
            SkCadUtil.WriteMessage(string.Format("图例生成完成,共{0}种测点\n", row));
        }
    }
}
