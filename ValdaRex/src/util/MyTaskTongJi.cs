/*
 * Builds a workbook that counts points per type. WriteCaption must run first to create the sheet.
 * Each WriteConetent call adds a row with a type name and its count and adds that count to a
 * running total, and WriteTail writes the total, saves and disposes.
 */
using System.IO;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using OfficeOpenXml;
using ValdaRex.model;

namespace ValdaRex.util
{
    public class MyTaskTongJi : ImpointWriter
    {
        ExcelPackage excelPackage;
        int count = 0;
        int js = 2;
        ExcelWorksheet worksheet;

        public MyTaskTongJi()
        {
            this.excelPackage = new ExcelPackage();
        }

        public void WriteCaption()
        {
            worksheet = excelPackage.Workbook.Worksheets.Add("测点统计");
            worksheet.Cells["A1"].Value = "测点类型";
            worksheet.Cells["B1"].Value = "测点数目";

        }

        public void WriteConetent(SkLayerProperty sp)
        {
        
            count += sp.measurePointLst.Count;
            worksheet.Cells[string.Format("A{0}", js)].Value = sp.MeasurePointShortName;
            worksheet.Cells[string.Format("B{0}", js)].Value = sp.measurePointLst.Count;
            js++;
           
        

        }

      
        public void WriteTail(string pathFileName)
        {
       
            // Leaves one blank row before the total. With three types in rows 2 to 4, js is 5
            // here, so the total lands in row 6 and row 5 stays empty.
            js++;
            worksheet.Cells[string.Format("A{0}", js)].Value = "总测点数目";
            worksheet.Cells[string.Format("B{0}", js)].Value = count;
            FileInfo output = new FileInfo(pathFileName);
            excelPackage.SaveAs(output);
            excelPackage.Dispose();
            SkCadUtil.WriteMessage("导出测点工作量成功(蓝岸工程)\n");
        }
    }
}
