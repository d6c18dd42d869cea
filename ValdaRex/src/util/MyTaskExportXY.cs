/*
 * Exports point coordinates to an Excel workbook through EPPlus. Each WriteConetent call adds a
 * sheet named after the point type, and WriteTail saves and disposes the package, so nothing can
 * be written after it. WriteCaption does nothing here.
 */
using System.IO;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using OfficeOpenXml;
using ValdaRex.model;

namespace ValdaRex.util
{
    public class MyTaskExportXY : ImpointWriter
    {
        ExcelPackage excelPackage;

        public MyTaskExportXY()
        {
            this.excelPackage = new ExcelPackage();
        }

        public void WriteCaption()
        {
        }

        public void WriteConetent(SkLayerProperty sp)
        {
            // Sheet names must be unique in a workbook, so two entries with the same short name
            // make Add throw.
            ExcelWorksheet ws = excelPackage.Workbook.Worksheets.Add(sp.MeasurePointShortName);
            ws.Cells["A1"].Value = "点号";
            ws.Cells["B1"].Value = "坐标X";
            ws.Cells["C1"].Value = "坐标Y";
             
            int nJiShu = 2;
            foreach (MeasurePoint ent in sp.measurePointLst)
            {

                // Each point's entity is read as a block reference and its insertion X and Y are
                // written, starting at row 2 under the header.
                BlockReference blkRef = ent.Ent as BlockReference;
                ws.Cells[string.Format("A{0}", nJiShu)].Value = ent.Name;
                ws.Cells[string.Format("B{0}", nJiShu)].Value = blkRef.Position.X;
                ws.Cells[string.Format("C{0}", nJiShu)].Value = blkRef.Position.Y;
                nJiShu++;
            }

            
        }

       

        public void WriteTail(string pathFileName)
        {
            FileInfo output = new FileInfo(pathFileName);
            excelPackage.SaveAs(output);
            excelPackage.Dispose();
            SkCadUtil.WriteMessage("导出测点坐标成功(蓝岸工程)\n");
        }
    }
}
