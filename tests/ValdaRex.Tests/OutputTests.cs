/*
 * Drives the placement dialog through the Cad helpers and checks its outputs: rescaled points and
 * legend, the workload and XY spreadsheets, and the online update button. Each test starts with
 * Cad.Reset and places points with Cad.Place. Dialog handlers are queued with Cad.Expect before
 * the click that opens the dialog, and the test then inspects the drawing, the collected messages
 * or the written .xlsx. Export answers the file dialog with a temp path so the spreadsheet tests
 * can open the result with ExcelPackage.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using ValdaRex.util;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ValdaRex.Tests
{
    /// <summary>Jobs 17-19 and 23: scale, workload statistics, export XY, online update.</summary>
    public class OutputTests
    {
        /// <summary>
        /// Dialog handler that closes a form as accepted; in the sequences below it also answers
        /// the message box that follows a refused input.
        /// </summary>
        private static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;

        [Fact]
        public void ScaleRescalesPointsAndLegendAndIsReadBackOnActivation()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 2);
            // The legend placed next takes its insertion point from this queued input.
            Cad.Input("100,100\n");
            ValdaRex.bll.TuliHelper.PlaceTuli();
            // Handlers run in the order the dialogs open: a scale of 0 is refused with a message,
            // Ok dismisses it, and the dialog shows again and takes 2.
            Cad.Expect(f => { Cad.Field<TextBox>(f, "edtScale").Text = "0"; Cad.Click(f, "btnOK"); }, Ok,
                f => { Cad.Field<TextBox>(f, "edtScale").Text = "2"; Cad.Click(f, "btnOK"); });
            Cad.Click(form, "btnZoomSetup");
            Assert.Equal(new[] { "0不是有效的比例值!" }, Cad.Messages);
            // Point blocks carry a number text, while the legend symbol is the one block without
            // one.
            var points = Cad.Blocks().Where(b => b.Text != null).ToList();
            Assert.All(points, p => Assert.Equal(2, p.Scale, 6));
            Assert.Equal(10, points[0].Position.X, 6);
            // The legend title height follows the scale: 2 × TEXT_HEIGHT_INIT_VAL.
            Assert.Equal(2 * PublicData.TEXT_HEIGHT_INIT_VAL, Cad.Texts().Single(t => t.TextString == "图例").Height, 6);
            Assert.Equal(2, Cad.Blocks().Single(b => b.Text == null).Scale, 6);

            string dwg = Path.Combine(Path.GetTempPath(), "scale-test.dwg");
            Host.Execute("SAVEAS " + dwg);
            // Reopening the saved file reads the scale 2 back into PublicData, while a reset to a
            // new drawing returns it to 1.
            Cad.Reset("", dwg);
            Assert.Equal(2, PublicData.Pub_BiLi_Scale);
            Cad.Reset();
            Assert.Equal(1, PublicData.Pub_BiLi_Scale);
        }

        /// <summary>
        /// Clicks button on the form and answers the file dialog it opens with a temp path named
        /// after the button, then returns that path. Any old file is deleted first so the test
        /// never opens a spreadsheet left by an earlier run.
        /// </summary>
        private static string Export(Form form, string button)
        {
            string xlsx = Path.Combine(Path.GetTempPath(), button + ".xlsx");
            File.Delete(xlsx);
            Cad.Expect(f => { Cad.Field<TextBox>(f, "edtFilePath").Text = xlsx; Cad.Click(f, "btnOK"); });
            Cad.Click(form, button);
            return xlsx;
        }

        [Fact]
        public void WorkloadStatisticsHasRowPerTypeBlankRowAndTotal()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "立柱桩", 1);
            Cad.Place(form, "围护测斜", 3);
            using (var p = new ExcelPackage(new FileInfo(Export(form, "btnTaskCalc"))))
            {
                var ws = p.Workbook.Worksheets["测点统计"];
                // Rows 2 and 3 hold one type each, A4 stays empty and row 5 has the total 3 + 1 =
                // 4. Numbers come back from the sheet as doubles, so they are turned into ints
                // before the comparison with the boxed ints.
                Assert.Equal(new object[] { "围护测斜", 3, "立柱桩", 1, null, "总测点数目", 4 },
                    new[] { ws.Cells["A2"].Value, ws.Cells["B2"].Value, ws.Cells["A3"].Value, ws.Cells["B3"].Value, ws.Cells["A4"].Value, ws.Cells["A5"].Value, ws.Cells["B5"].Value }
                        .Select(v => v is double ? (object)Convert.ToInt32(v) : v));
            }
        }

        [Fact]
        public void ExportXYHasSheetPerTypeInNaturalNameOrder()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 10);
            Cad.Place(form, "立柱桩", 1);
            using (var p = new ExcelPackage(new FileInfo(Export(form, "btnExportXY"))))
            {
                // Sheet order is the one asserted here, not the order in which the types were
                // placed.
                Assert.Equal(new[] { "围护测斜", "立柱桩" }, p.Workbook.Worksheets.Select(w => w.Name));
                var ws = p.Workbook.Worksheets["围护测斜"];
                Assert.Equal(new object[] { "点号", "坐标X", "坐标Y" }, new[] { ws.Cells["A1"].Value, ws.Cells["B1"].Value, ws.Cells["C1"].Value });
                // Rows 2 to 11 hold CX1 to CX10 in numeric order, so CX10 lands in row 11 after
                // CX9.
                Assert.Equal(Enumerable.Range(1, 10).Select(i => "CX" + i), Enumerable.Range(2, 10).Select(r => ws.Cells["A" + r].Value));
                Assert.Equal(100.0, ws.Cells["B11"].Value);
                Assert.Equal(100.0, ws.Cells["C11"].Value);
            }
        }

        [Fact]
        public void OnlineUpdateButtonStartsUpdaterInModeTwo()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Click(form, "btnOnlineUpgrade");
            // The updater runs in the background, so the test polls its log for the entry "public
            // 2" instead of checking once.
            Assert.True(Cad.WaitFor(() => Cad.UpdaterLog().Contains("public 2")));
        }
    }
}
