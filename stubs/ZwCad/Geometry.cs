// Stand-in for the CAD program's .NET API (ZwSoft.ZwCAD.Geometry): points, vectors and
// matrices with real math, only the members the plug-in calls.
using System;

namespace ZwSoft.ZwCAD.Geometry
{
    public struct Point2d
    {
        public double X, Y;
        public Point2d(double x, double y) { X = x; Y = y; }
    }

    public struct Vector3d
    {
        public double X, Y, Z;
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d XAxis { get { return new Vector3d(1, 0, 0); } }
        public static Vector3d YAxis { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d ZAxis { get { return new Vector3d(0, 0, 1); } }
        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }
        /// <summary>Angle to v in radians (0 to 2π), turning anticlockwise about referenceVector.</summary>
        public double GetAngleTo(Vector3d v, Vector3d referenceVector)
        {
            double d = (X * v.X + Y * v.Y + Z * v.Z) / (Length * v.Length);
            double a = Math.Acos(Math.Max(-1.0, Math.Min(1.0, d)));
            double turn = (Y * v.Z - Z * v.Y) * referenceVector.X + (Z * v.X - X * v.Z) * referenceVector.Y + (X * v.Y - Y * v.X) * referenceVector.Z;
            return turn < 0 ? 2 * Math.PI - a : a;
        }
        public Vector3d TransformBy(Matrix3d m) { return m.Apply(this); }
        public static Vector3d operator *(Vector3d v, double s) { return new Vector3d(v.X * s, v.Y * s, v.Z * s); }
    }

    public struct Point3d
    {
        public double X, Y, Z;
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }
        public Point3d TransformBy(Matrix3d m) { return m.Apply(this); }
        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Point3d operator +(Point3d p, Vector3d v) { return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z); }
        public static bool operator ==(Point3d a, Point3d b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Point3d a, Point3d b) { return !(a == b); }
        public override bool Equals(object o) { return o is Point3d && (Point3d)o == this; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode(); }
        public override string ToString() { return string.Format("({0},{1},{2})", X, Y, Z); }
    }

    public struct Scale3d
    {
        public double X, Y, Z;
        public Scale3d(double s) { X = Y = Z = s; }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    }

    public struct CoordinateSystem3d
    {
        public Point3d Origin;
        public Vector3d Xaxis, Yaxis, Zaxis;
        public CoordinateSystem3d(Point3d origin, Vector3d x, Vector3d y)
        {
            Origin = origin; Xaxis = x; Yaxis = y;
            Zaxis = new Vector3d(x.Y * y.Z - x.Z * y.Y, x.Z * y.X - x.X * y.Z, x.X * y.Y - x.Y * y.X);
        }
    }

    /// <summary>4x4 affine matrix, row-major, acting on column vectors.</summary>
    public struct Matrix3d
    {
        private double[] m;
        private double[] M { get { return m ?? (m = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); } }
        private Matrix3d(double[] v) { m = v; }

        public static Matrix3d Identity { get { return new Matrix3d(null); } }
        public static Matrix3d Displacement(Vector3d v)
        {
            return new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });
        }
        public static Matrix3d Scaling(double s, Point3d center)
        {
            return new Matrix3d(new double[] { s, 0, 0, center.X * (1 - s), 0, s, 0, center.Y * (1 - s), 0, 0, s, center.Z * (1 - s), 0, 0, 0, 1 });
        }
        /// <summary>Rotation about an axis through center (Rodrigues).</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            double l = axis.Length, x = axis.X / l, y = axis.Y / l, z = axis.Z / l;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new Matrix3d(new double[] {
                t*x*x + c,   t*x*y - s*z, t*x*z + s*y, 0,
                t*x*y + s*z, t*y*y + c,   t*y*z - s*x, 0,
                t*x*z - s*y, t*y*z + s*x, t*z*z + c,   0,
                0, 0, 0, 1 });
            return Displacement(center - Point3d.Origin) * r * Displacement(Point3d.Origin - center);
        }
        public static Matrix3d AlignCoordinateSystem(Point3d o1, Vector3d x1, Vector3d y1, Vector3d z1, Point3d o2, Vector3d x2, Vector3d y2, Vector3d z2)
        {
            return FromCs(o2, x2, y2, z2) * FromCs(o1, x1, y1, z1).Inverse();
        }
        private static Matrix3d FromCs(Point3d o, Vector3d x, Vector3d y, Vector3d z)
        {
            return new Matrix3d(new double[] { x.X, y.X, z.X, o.X, x.Y, y.Y, z.Y, o.Y, x.Z, y.Z, z.Z, o.Z, 0, 0, 0, 1 });
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.M[i * 4 + k] * b.M[k * 4 + j];
                    r[i * 4 + j] = s;
                }
            return new Matrix3d(r);
        }

        /// <summary>Inverse of an affine matrix (3x3 part by cofactors).</summary>
        public Matrix3d Inverse()
        {
            var a = M;
            double a00 = a[0], a01 = a[1], a02 = a[2], a10 = a[4], a11 = a[5], a12 = a[6], a20 = a[8], a21 = a[9], a22 = a[10];
            double det = a00 * (a11 * a22 - a12 * a21) - a01 * (a10 * a22 - a12 * a20) + a02 * (a10 * a21 - a11 * a20);
            var r = new double[16];
            r[0] = (a11 * a22 - a12 * a21) / det; r[1] = (a02 * a21 - a01 * a22) / det; r[2] = (a01 * a12 - a02 * a11) / det;
            r[4] = (a12 * a20 - a10 * a22) / det; r[5] = (a00 * a22 - a02 * a20) / det; r[6] = (a02 * a10 - a00 * a12) / det;
            r[8] = (a10 * a21 - a11 * a20) / det; r[9] = (a01 * a20 - a00 * a21) / det; r[10] = (a00 * a11 - a01 * a10) / det;
            for (int i = 0; i < 3; i++)
                r[i * 4 + 3] = -(r[i * 4] * a[3] + r[i * 4 + 1] * a[7] + r[i * 4 + 2] * a[11]);
            r[15] = 1;
            return new Matrix3d(r);
        }

        public CoordinateSystem3d CoordinateSystem3d
        {
            get
            {
                return new CoordinateSystem3d(Apply(Point3d.Origin), Apply(Vector3d.XAxis), Apply(Vector3d.YAxis));
            }
        }

        internal Point3d Apply(Point3d p)
        {
            var a = M;
            return new Point3d(a[0] * p.X + a[1] * p.Y + a[2] * p.Z + a[3], a[4] * p.X + a[5] * p.Y + a[6] * p.Z + a[7], a[8] * p.X + a[9] * p.Y + a[10] * p.Z + a[11]);
        }
        internal Vector3d Apply(Vector3d p)
        {
            var a = M;
            return new Vector3d(a[0] * p.X + a[1] * p.Y + a[2] * p.Z, a[4] * p.X + a[5] * p.Y + a[6] * p.Z, a[8] * p.X + a[9] * p.Y + a[10] * p.Z);
        }
    }
}
