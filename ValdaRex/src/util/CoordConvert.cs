using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ValdaRex.util
{
    /// <summary>
    /// Converts between world coordinates and the active document's current UCS. An active document
    /// is required.
    /// </summary>
    public class CoordConvert
    {
        /// <summary>
        /// 将世界坐标转换为用户坐标。注意：如果编辑器的坐标显示外置dll方式，显示的附助线
        /// 点击的 点 和当前UCS 都是 世界坐标，因为这个编辑器的显示这三个值都是 用    
        /// ed.CurrentUserCoordinateSystem.CoordinateSystem3d.Origin  转换得到的。      
        /// </summary>
        public static Point3d WcsToUcs(Point3d worldPoint)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // CurrentUserCoordinateSystem maps UCS to WCS, so its inverse maps WCS to UCS.
            Matrix3d current_wcs_to_ucs_matrix = ed.CurrentUserCoordinateSystem.Inverse();
            return worldPoint.TransformBy(current_wcs_to_ucs_matrix);
        }

        public static Point3d UcsToWcs(Point3d userPoint)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Matrix3d current_ucs_to_wcs_matrix = ed.CurrentUserCoordinateSystem;
            return userPoint.TransformBy(current_ucs_to_wcs_matrix);
        }
        /// <summary>
        /// 转换得到用户当前工作区的角度
        /// </summary>
        public static double CalculateRotationAngle()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Vector3d ucsX = ed.CurrentUserCoordinateSystem.CoordinateSystem3d.Xaxis;
            Vector3d worldX = Vector3d.XAxis;
            // Measured anticlockwise about Z from the world X axis, in radians from 0 to 2π, so a
            // UCS turned 30° clockwise gives 330°.
            return worldX.GetAngleTo(ucsX, Vector3d.ZAxis);
        }

    }
}
