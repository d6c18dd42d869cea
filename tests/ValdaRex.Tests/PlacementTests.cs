/*
 * Exercises plugin load and the placement dialog: template blocks flagged at load, the grid the ff
 * command shows, numbered placement by double-click, typed command and repeat, rotation for rotary
 * types, the north arrow, the legend and the registration gate. Cad.Reset takes the input that
 * later prompts consume in order, with "*Cancel*" ending a prompt as cancelled. Cad.Expect
 * handlers answer dialogs in the order they open. PublicData holds shared state that the tests
 * read and sometimes change, so tests that change a layer entry set it back before asserting.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValdaRex.bll;
using ValdaRex.dlg;
using ValdaRex.util;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.Tests
{
    /// <summary>Jobs 1-7: load, the main dialog, placing points, the north arrow and the legend.</summary>
    public class PlacementTests
    {
        private static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;

        [Fact]
        public void LoadMarksTemplateBlocksStartsUpdaterAndTerminateFreesTemplate()
        {
            Cad.Reset();
            Assert.True(Cad.JihuoAtLoad); // no activation file: activation is asked for
            // Every layer entry up to and including ZBZ_LIST_INDEX must be marked as a placeable
            // template block.
            Assert.All(PublicData.Pub_AllLayerNameLst.Take(PublicData.ZBZ_LIST_INDEX + 1), sp => Assert.True(sp.IsPlaceBlock));
            Assert.Contains("public 1", Cad.UpdaterLog());
            // Terminate drops the template database, so it is loaded again right away and later
            // tests in the same process still find their blocks.
            Cad.App.Terminate();
            Assert.Null(PublicData.tmpBlkDatabase);
            PublicData.LoadBlkTmpDatabase(PublicData.Pub_Blk_Dwg_Path_File);
        }

        [Fact]
        public void FfShowsAllTypesWithNextNumberFromDrawing()
        {
            // One queued point per placement below.
            Cad.Reset("1,1\n2,2\n");
            var form = Cad.NewForm();
            BllHelper.PlaceBlock("围护测斜", form);
            BllHelper.PlaceBlock("围护测斜", form);
            object rows = null, next = null, image = null;
            // The handler runs while the modal dialog is open, so it copies the values out before
            // Cancel closes the dialog without placing anything.
            Cad.Expect(f =>
            {
                var grid = Cad.Field<DataGridView>(f, "dataGridView1");
                rows = grid.Rows.Count;
                next = grid.Rows[1].Cells[LayerPropertyForm.COL_CUR_NUM].Value;
                image = grid.Rows[38].Cells[1].Value;
                f.DialogResult = DialogResult.Cancel;
            });
            Host.Execute("ff");
            // The grid lists 39 types. Row 1's next number is 3 after two placed points, and the
            // last row, index 38, carries an image.
            Assert.Equal(39, rows);
            Assert.Equal(3, next);
            Assert.NotNull(image);
        }

        [Fact]
        public void DoubleClickPlacesNumberedPointAndFfRepeatsUntilCancel()
        {
            Cad.Reset("10,20\n30,40\n*Cancel*\n");
            // The UCS is turned by -30°, and the block rotation must follow it: -π/6 is expected
            // as 2π - π/6 ≈ 5.76 rad, which lies in [0, 2π).
            SkCadUtil.GetEditor().CurrentUserCoordinateSystem = Matrix3d.Rotation(-Math.PI / 6, Vector3d.ZAxis, Point3d.Origin);
            LayerPropertyForm form = null;
            // Double-clicking row 1 starts placing 围护测斜 at the first queued point, 10,20.
            Cad.Expect(f => { form = (LayerPropertyForm)f; Cad.Call(f, "dataGridView1_CellDoubleClick", f, new DataGridViewCellEventArgs(0, 1)); });
            Host.Execute("ff");
            var p = Cad.Blocks().Single();
            Assert.Equal("围护测斜", p.Name);
            Assert.Equal("$围护测斜", p.Layer);
            Assert.Equal("CX1", p.Text);
            Assert.Equal(10, p.Position.X);
            Assert.Equal(2 * Math.PI - Math.PI / 6, p.Rotation, 6); // UCS turned clockwise
            Assert.Equal(2, Cad.Field<DataGridView>(form, "dataGridView1").Rows[1].Cells[6].Value);
            Assert.Equal(1, form.MeasurePointCount);
            // Pending commands are cleared before each further run so every Execute starts from an
            // empty queue.
            Assert.Equal(new[] { "" }, Host.Pending);

            Host.ClearPending();
            Host.Execute("ff");  // repeats without the dialog
            Assert.Equal("CX2", Cad.Blocks().Last().Text);
            Host.ClearPending();
            Host.Execute("ff");  // drag cancelled: nothing placed, the dialog comes back next time
            Assert.Equal(2, Cad.Blocks().Count);
            Assert.True(PublicData.IsPopDlg);
            // The cancelled drag leaves the count at 2.
            Assert.Equal(2, form.MeasurePointCount);
        }

        [Fact]
        public void TypedCommandsPlaceOrAreRefused()
        {
            Cad.Reset("5,5\n6,6\n");
            // Entry 3 gets the command lz for the typed LZ below. It is cleared again before the
            // asserts, so a failing assert cannot leave it set for other tests.
            PublicData.Pub_AllLayerNameLst[3].Cmd2 = "lz";
            // Enter on an empty command and the unknown zz are each refused with a message that Ok
            // answers, then "3 " with a space places TX1.
            Cad.Expect(f => Cad.Keys(f, "\r"), Ok, f => Cad.Keys(f, "zz\r"), Ok, f => Cad.Keys(f, "3 "));
            Host.Execute("ff");
            Cad.Expect(f => Cad.Keys(f, "LZ\r"));
            Host.ClearPending();
            // IsPopDlg is set so ff shows the dialog again, where LZ matches lz regardless of case
            // and places LZ1.
            PublicData.IsPopDlg = true;
            Host.Execute("ff");
            PublicData.Pub_AllLayerNameLst[3].Cmd2 = "";
            // The unsupported-command message ends with a newline and the empty-command one does
            // not.
            Assert.Equal(new[] { "命令为空", "zz命令不被支持\n" }, Cad.Messages);
            Assert.Equal(new[] { "TX1", "LZ1" }, Cad.Blocks().Select(b => b.Text));
        }

        [Fact]
        public void RotaryTypeTakesSecondDragAndCancelPlacesNothing()
        {
            // 5,5 is the first position and 90 its angle in degrees, giving π/2. Then 7,7 starts
            // the second point, whose angle prompt is cancelled.
            Cad.Reset("5,5\n90\n7,7\n*Cancel*\n");
            var form = Cad.NewForm();
            BllHelper.PlaceBlock("建筑倾斜", form);
            BllHelper.PlaceBlock("建筑倾斜", form);
            var p = Cad.Blocks().Single();
            Assert.Equal(Math.PI / 2, p.Rotation, 6);
            Assert.Equal("QX1", p.Text);
            // QX2 is still next, so the cancelled placement took no number.
            Assert.Equal("QX2", form.GetCurPointNo("建筑倾斜"));
        }

        [Fact]
        public void NorthArrowIsPlacedAndNotCounted()
        {
            Cad.Reset("50,50\n");
            LayerPropertyForm form = null;
            Cad.Expect(f => { form = (LayerPropertyForm)f; Cad.Click(f, "btnMakeZbz"); });
            Host.Execute("ff");
            var p = Cad.Blocks().Single();
            Assert.Equal("指北针", p.Name);
            Assert.Equal("$指北针", p.Layer);
            // The north arrow is not counted as a measure point and is not recorded as the last
            // placed block.
            Assert.Equal(0, form.MeasurePointCount);
            Assert.Equal("", PublicData.LastPlacedBlkName);
            Assert.DoesNotContain("出错了", Cad.Output.ToString());
        }

        [Fact]
        public void LegendListsTypesInDrawingAndIsReplaced()
        {
            // Three point positions, then one legend position for each legend build; the second
            // build at 200,200 replaces the first.
            Cad.Reset("1,1\n2,2\n3,3\n100,100\n200,200\n");
            var form = Cad.NewForm();
            BllHelper.PlaceBlock("围护顶部", form);
            BllHelper.PlaceBlock("围护顶部", form);
            BllHelper.PlaceBlock("立柱桩", form);
            Cad.Expect(f => Cad.Click(f, "btnMakeTuli"));
            Host.Execute("ff");
            Cad.Expect(f => Cad.Click(f, "btnMakeTuli"));
            Host.Execute("ff");
            var texts = Cad.Texts().Where(t => t.Layer == "$图例").Select(t => t.TextString).ToList();
            // Only one legend remains: a name line and a count line per type, then the title.
            Assert.Equal(new[] { "围护顶部监测点", "2个", "立柱桩监测点", "1个", "图例" }, texts);
            var title = Cad.Texts().Single(t => t.TextString == "图例");
            // The title sits 10 text heights right of the legend point: X = 200 + 10 ×
            // TEXT_HEIGHT_INIT_VAL at scale 1.
            Assert.Equal(200 + 10 * PublicData.TEXT_HEIGHT_INIT_VAL, title.Position.X, 6);
            Assert.Equal(PublicData.TEXT_HEIGHT_INIT_VAL, title.Height, 6);
            Assert.Equal(TextVerticalMode.TextVerticalMid, title.VerticalMode);
            var symbols = Cad.Blocks().Where(b => b.Text == null).ToList();
            Assert.Equal(new[] { "$围护顶部", "$立柱桩" }, symbols.Select(s => s.Layer));
        }

        [Fact]
        public void PlacementStaysBehindRegistrationCheck()
        {
            Cad.Reset("1,1\n");
            var form = Cad.NewForm();
            // Each refused placement shows one message box, and each is answered by one Ok.
            Cad.Expect(Ok, Ok);
            // First the plugin is unregistered, then registered but waiting for activation, and
            // neither call may place a block.
            PublicData.Pub_Reg_State = false;
            BllHelper.PlaceBlock("围护顶部", form);
            PublicData.Pub_Reg_State = true;
            PublicData.Pub_Req_Jihuo = true;
            BllHelper.PlaceBlock("围护顶部", form);
            Assert.Equal(new[] { "你的CAD插件还没有注册或者还没有审核通过!", "你好久没有联网了，请联网后点击注册，激活一下插件" }, Cad.Messages);
            Assert.Empty(Cad.Blocks());
        }
    }
}
