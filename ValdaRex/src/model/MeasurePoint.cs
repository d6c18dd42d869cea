/*
 * Pairs a drawing entity with its point number text; the constructor only stores both, with no
 * checks.
 */
using ZwSoft.ZwCAD.DatabaseServices;

namespace ValdaRex.model
{
    /// <summary>测点: 块参照及其编号.</summary>
    public class MeasurePoint
    {
        public Entity Ent { get; set; }
        public string Name { get; set; }

        public MeasurePoint(Entity ent, string name)
        {
            Ent = ent;
            Name = name;
        }
    }
}
