/*
 * Strategy for scaling block references: a filter, an attribute name, and a transform matrix for a
 * bili value.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.model
{
    public interface IScaleBili
    {
        bool IsAllowScale(Transaction trans,BlockReference brf);
        string GetAttributeName();
        Matrix3d CalcMatrix3d(BlockReference brf, double bili);
    }
}
