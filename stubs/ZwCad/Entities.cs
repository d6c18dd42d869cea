// Stand-in for the CAD program's .NET API (ZwSoft.ZwCAD.DatabaseServices): entities with
// real geometry, only the members the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    /// <summary>
    /// Only weights up to LineWeight035 are defined in this stub, while the library's enum goes on
    /// to heavier weights up to LineWeight211.
    /// </summary>
    public enum LineWeight
    {
        ByLineWeightDefault = -3, ByBlock = -2, ByLayer = -1,
        LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9, LineWeight013 = 13, LineWeight015 = 15,
        LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30, LineWeight035 = 35
    }
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    /// <summary>
    /// This stub names only three DXF group codes, while the library's DxfCode covers the full set.
    /// </summary>
    public enum DxfCode { Start = 0, Text = 1, LayerName = 8 }

    public abstract class Entity : DBObject
    {
        internal ObjectId layerId;
        internal short colorIndex = 256;
        internal LineWeight lineWeight = LineWeight.ByLayer;
        internal bool visible = true;

        /// <summary>Selection-filter type name (DXF code 0).</summary>
        internal abstract string DxfName { get; }

        public ObjectId LayerId { get { return layerId; } set { Track(); layerId = value; } }
        public string Layer
        {
            get
            {
                var r = layerId.IsNull ? null : layerId.Db.Lookup(layerId.H) as LayerTableRecord;
                return r == null ? "" : r.Name;
            }
            set
            {
                Database d = db ?? HostApplicationServices.WorkingDatabase;
                LayerId = ((LayerTable)d.Lookup(d.layerTable))[value];
            }
        }
        public int ColorIndex { get { return colorIndex; } set { Track(); colorIndex = (short)value; } }
        public LineWeight LineWeight { get { return lineWeight; } set { Track(); lineWeight = value; } }
        public bool Visible { get { return visible; } set { Track(); visible = value; } }

        public void SetPropertiesFrom(Entity source)
        {
            Track();
            layerId = source.layerId;
            colorIndex = source.colorIndex;
            lineWeight = source.lineWeight;
            visible = source.visible;
        }

        public virtual void TransformBy(Matrix3d transform) { Track(); }

        internal static double ScaleOf(Matrix3d m) { return Vector3d.XAxis.TransformBy(m).Length; }
        internal static double AngleOf(Matrix3d m, double angle)
        {
            Vector3d d = new Vector3d(Math.Cos(angle), Math.Sin(angle), 0).TransformBy(m);
            return NormalAngle(Math.Atan2(d.Y, d.X));
        }
        internal static double NormalAngle(double a)
        {
            a %= 2 * Math.PI;
            return a < 0 ? a + 2 * Math.PI : a;
        }
    }

    public class Circle : Entity
    {
        internal Point3d center;
        internal double radius;
        internal Circle() { }
        /// <summary>
        /// The normal argument is ignored in this stub and never stored, while the library's
        /// constructor sets the circle's normal from it.
        /// </summary>
        public Circle(Point3d center, Vector3d normal, double radius) { this.center = center; this.radius = radius; }
        internal override string DxfName { get { return "CIRCLE"; } }
        public Point3d Center { get { return center; } set { Track(); center = value; } }
        public double Radius { get { return radius; } set { Track(); radius = value; } }
        public override void TransformBy(Matrix3d m)
        {
            Track();
            center = center.TransformBy(m);
            radius *= ScaleOf(m);
        }
    }

    public class Polyline : Entity
    {
        internal List<Point2d> vertices = new List<Point2d>();
        internal bool closed;
        internal double constantWidth;
        internal override string DxfName { get { return "LWPOLYLINE"; } }
        public bool Closed { get { return closed; } set { Track(); closed = value; } }
        public double ConstantWidth { get { return constantWidth; } set { Track(); constantWidth = value; } }
        /// <summary>
        /// Bulge and both widths are ignored in this stub, so every segment stays straight, while
        /// the library stores them with the vertex.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            Track();
            vertices.Insert(index, pt);
        }
        public override void TransformBy(Matrix3d m)
        {
            Track();
            vertices = vertices.Select(v => { var p = new Point3d(v.X, v.Y, 0).TransformBy(m); return new Point2d(p.X, p.Y); }).ToList();
            constantWidth *= ScaleOf(m);
        }
    }

    public class DBText : Entity
    {
        internal string textString = "";
        internal Point3d position, alignmentPoint;
        internal double height = 2.5, widthFactor = 1.0, rotation;
        internal ObjectId textStyleId;
        internal TextHorizontalMode horizontalMode;
        internal TextVerticalMode verticalMode;

        internal override string DxfName { get { return "TEXT"; } }
        public string TextString { get { return textString; } set { Track(); textString = value ?? ""; } }
        public Point3d Position { get { return position; } set { Track(); position = value; } }
        /// <summary>With a non-default alignment the text sits at its alignment point.</summary>
        public Point3d AlignmentPoint { get { return alignmentPoint; } set { Track(); alignmentPoint = value; position = value; } }
        public double Height { get { return height; } set { Track(); height = value; } }
        public double WidthFactor { get { return widthFactor; } set { Track(); widthFactor = value; } }
        public double Rotation { get { return rotation; } set { Track(); rotation = value; } }
        public ObjectId TextStyleId { get { return textStyleId; } set { Track(); textStyleId = value; } }
        public TextHorizontalMode HorizontalMode { get { return horizontalMode; } set { Track(); horizontalMode = value; } }
        public TextVerticalMode VerticalMode { get { return verticalMode; } set { Track(); verticalMode = value; } }

        public override void TransformBy(Matrix3d m)
        {
            Track();
            rotation = AngleOf(m, rotation);
            position = position.TransformBy(m);
            alignmentPoint = alignmentPoint.TransformBy(m);
            height *= ScaleOf(m);
        }
    }

    public class AttributeDefinition : DBText
    {
        internal string tag = "";
        internal override string DxfName { get { return "ATTDEF"; } }
        public string Tag { get { return tag; } set { Track(); tag = value; } }
    }

    public class AttributeReference : DBText
    {
        internal string tag = "";
        internal override string DxfName { get { return "ATTRIB"; } }
        public string Tag { get { return tag; } set { Track(); tag = value; } }

        /// <summary>Takes tag, text and text properties from the definition, placed by the block's transform.</summary>
        public void SetAttributeFromBlock(AttributeDefinition definition, Matrix3d blockTransform)
        {
            Track();
            tag = definition.tag;
            textString = definition.textString;
            height = definition.height * ScaleOf(blockTransform);
            widthFactor = definition.widthFactor;
            textStyleId = definition.textStyleId;
            horizontalMode = definition.horizontalMode;
            verticalMode = definition.verticalMode;
            rotation = AngleOf(blockTransform, definition.rotation);
            position = definition.position.TransformBy(blockTransform);
            alignmentPoint = definition.alignmentPoint.TransformBy(blockTransform);
        }
    }

    public class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        public int Count { get { return owner.attributes.Count(id => !id.IsErased); } }
        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            owner.Track();
            ObjectId id = owner.db.Add(attribute, owner);
            if (attribute.layerId.IsNull) attribute.layerId = owner.layerId;
            owner.attributes.Add(id);
            return id;
        }
        public IEnumerator<ObjectId> GetEnumerator() { return owner.attributes.Where(id => !id.IsErased).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class BlockReference : Entity
    {
        internal Point3d position;
        internal double rotation;
        internal Scale3d scaleFactors = new Scale3d(1.0);
        internal ObjectId blockTableRecord;
        internal List<ObjectId> attributes = new List<ObjectId>();

        internal BlockReference() { }
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            this.position = position;
            this.blockTableRecord = blockTableRecord;
        }

        internal override string DxfName { get { return "INSERT"; } }
        public Point3d Position { get { return position; } set { Track(); position = value; } }
        public double Rotation { get { return rotation; } set { Track(); rotation = value; } }
        public Scale3d ScaleFactors { get { return scaleFactors; } set { Track(); scaleFactors = value; } }
        public ObjectId BlockTableRecord { get { return blockTableRecord; } }
        public string Name
        {
            get
            {
                var r = blockTableRecord.IsNull ? null : blockTableRecord.Db.Lookup(blockTableRecord.H) as BlockTableRecord;
                return r == null ? "" : r.Name;
            }
        }
        public AttributeCollection AttributeCollection { get { return new AttributeCollection(this); } }

        public Matrix3d BlockTransform
        {
            get
            {
                // The block definition's base point is left out of this matrix, unlike the
                // library, whose BlockTransform also maps that origin onto Position.
                return Matrix3d.Displacement(position - Point3d.Origin)
                    * Matrix3d.Rotation(rotation, Vector3d.ZAxis, Point3d.Origin)
                    * ScaleMatrix(scaleFactors);
            }
        }

        private static Matrix3d ScaleMatrix(Scale3d s)
        {
            return Matrix3d.AlignCoordinateSystem(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis,
                Point3d.Origin, Vector3d.XAxis * s.X, Vector3d.YAxis * s.Y, Vector3d.ZAxis * s.Z);
        }

        /// <summary>Moves, turns and scales the reference and its attributes.</summary>
        public override void TransformBy(Matrix3d m)
        {
            Track();
            double s = ScaleOf(m);
            position = position.TransformBy(m);
            rotation = AngleOf(m, rotation);
            scaleFactors = new Scale3d(scaleFactors.X * s, scaleFactors.Y * s, scaleFactors.Z * s);
            if (db == null) return;
            foreach (ObjectId id in attributes)
            {
                var a = db.Lookup(id.H) as AttributeReference;
                if (a != null) a.TransformBy(m);
            }
        }
    }
}
