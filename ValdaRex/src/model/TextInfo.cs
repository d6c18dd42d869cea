/*
 * A plain holder for one lookup's result: a found flag, the entities, and a text height and center
 * point.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.model
{
    /// <summary>图例信息: 图例层上的实体, 标题文字的高度和位置.</summary>
    public class TextInfo
    {
        public bool HasTuli { get; set; }
        public List<Entity> Ents { get; set; }
        public double Height { get; set; }
        public Point3d CenterPoint { get; set; }
    }
}
