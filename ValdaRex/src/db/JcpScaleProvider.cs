/*
 * Decides which block references count as measuring points and computes the matrix that rescales
 * one of them: IsAllowScale filters, GetAttributeName names the number attribute and CalcMatrix3d
 * builds the transform.
 */
using ValdaRex.model;
using ValdaRex.util;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.db
{
    /// <summary>
    /// 测点块的比例: 带编号属性的测点块绕其插入点缩放到新比例.
    /// </summary>
    public class JcpScaleProvider : IScaleBili
    {
        public bool IsAllowScale(Transaction trans, BlockReference brf)
        {
            SkLayerProperty sp = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, "$" + brf.Name);
            // Rejects unknown block names and the north-arrow and legend entries, which sit at
            // POINT_COUNT and after.
            if (sp == null || PublicData.Pub_AllLayerNameLst.IndexOf(sp) >= PublicData.POINT_COUNT) return false;
            foreach (ObjectId id in brf.AttributeCollection)
            {
                AttributeReference attRef = trans.GetObject(id, OpenMode.ForRead) as AttributeReference;
                if (attRef != null && attRef.Tag == GetAttributeName()) return true;
            }
            return false;
        }

        public string GetAttributeName()
        {
            return PublicData.POINT_TEXT_NAME;
        }

        public Matrix3d CalcMatrix3d(BlockReference brf, double bili)
        {
            // Scaling is relative to the current X scale: at X scale 2, with bili 500 and one unit
            // 1000, the target is 0.5 and the factor 0.25, applied about the insertion point so
            // that the point stays put.
            double target = bili / PublicData.Pub_One_Unit_Value;
            return Matrix3d.Scaling(target / brf.ScaleFactors.X, brf.Position);
        }
    }
}
