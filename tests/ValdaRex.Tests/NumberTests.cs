/*
 * Drives the plug-in's main form and its dialogs end to end. Each test calls Cad.Reset and builds
 * a form, then places point blocks. It queues command-line input with Cad.Input and dialog answers
 * with Cad.Expect, and then clicks buttons or calls private handlers by name through Cad.Call. The
 * input and answers must be queued before the click or command that asks for them, and the actions
 * given to Expect are used in turn. Results are read back from the block texts, Cad.Messages,
 * Cad.Output and the static PublicData. PublicData outlives each test, so a test that changes one
 * of its values puts it back before it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValdaRex.dlg;
using ValdaRex.util;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ValdaRex.Tests
{
    /// <summary>Jobs 8-16: number management, the grid's cells, exit, helper circles and the drawing tools.</summary>
    public class NumberTests
    {
        /// <summary>
        /// Answers a dialog with OK. In the Expect chains it follows each refused or finished step,
        /// dismissing the message that step shows.
        /// </summary>
        private static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;

        /// <summary>
        /// Calls the form's private double-click handler by name, with the form as sender.
        /// DataGridViewCellEventArgs takes the column first, so DoubleClick(form, 1, 5) opens the
        /// cell in row 1, column 5.
        /// </summary>
        private static void DoubleClick(Form f, int row, int col)
        {
            Cad.Call(f, "dataGridView1_CellDoubleClick", f, new DataGridViewCellEventArgs(col, row));
        }

        /// <summary>
        /// Builds a dialog answer that types the text and clicks the given button. ParaSetupFormOne
        /// takes its text in edtNamePre, and the other dialogs used here take it in edtValue.
        /// </summary>
        private static Action<Form> Type(string text, string button)
        {
            return f =>
            {
                Cad.Field<TextBox>(f, f is ParaSetupFormOne ? "edtNamePre" : "edtValue").Text = text;
                Cad.Click(f, button);
            };
        }

        [Fact]
        public void SetPrefixRefusesBlankAndDuplicateAndUpdatesEveryOpenGrid()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            var other = Cad.NewForm();
            // Row 1 is 围护测斜 and column 5 is its prefix cell. A single space counts as blank, and
            // TX is refused because another row already uses it. Ok dismisses each refusal, and QQ
            // is then accepted.
            Cad.Expect(Type(" ", "btnSetNamePre"), Ok, Type("TX", "btnSetNamePre"), Ok, Type("QQ", "btnSetNamePre"));
            Cad.Call(form, "dataGridView1_CellDoubleClick", form, new DataGridViewCellEventArgs(5, 1));
            Assert.Equal(new[] { "测点前缀不能为空!", "测点前缀已经存在了，请重新输入!" }, Cad.Messages);
            // The new prefix must reach the shared list, the grid of the second open form and the
            // next point number, QQ1.
            Assert.Equal("QQ", PublicData.Pub_AllLayerNameLst[1].NamePreStr);
            Assert.Equal("QQ", Cad.Field<DataGridView>(other, "dataGridView1").Rows[1].Cells[5].Value);
            Assert.Equal("QQ1", form.GetCurPointNo("围护测斜"));
            // PublicData is static and other tests expect CX on row 1, so the prefix is put back.
            PublicData.Pub_AllLayerNameLst[1].NamePreStr = "CX";
        }

        [Fact]
        public void BatchPrefixRenumberAndCancelNumberingRenameTheTypesPoints()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 3);
            Cad.Place(form, "立柱桩", 1);
            // K is applied to all three 围护测斜 points. Ok dismisses the count message and Cancel
            // closes the dialog, and the 立柱桩 point keeps LZ1.
            Cad.Expect(f => { Cad.Field<TextBox>(f, "edtNamePre").Text = "K"; Cad.Click(f, "btnBatchEditNamePre"); }, Ok, f => f.DialogResult = DialogResult.Cancel);
            DoubleClick(form, 1, 5);
            Assert.Equal(new[] { "K1", "K2", "K3", "LZ1" }, Cad.Blocks().Select(b => b.Text));
            // The dialog renumbers, then cancels the numbering, with Ok after each message. The
            // last three messages span both double-clicks: the K rename, the renumber and the
            // removal, which leaves the three texts empty.
            Cad.Expect(f => Cad.Click(f, "btnReNamed"), Ok, f => Cad.Click(f, "btnCancelNamed"), Ok, f => f.DialogResult = DialogResult.Cancel);
            DoubleClick(form, 1, 5);
            Assert.Equal(new[] { "3个测点名称更改完成！", "3个测点重新编号已完成！", "3个测点名称被取消了编号！" }, Cad.Messages.Skip(Cad.Messages.Count - 3));
            Assert.Equal(new[] { "", "", "", "LZ1" }, Cad.Blocks().Select(b => b.Text));
        }

        [Fact]
        public void RenumberFollowsNaturalOrderOfNames()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 3);
            var ids = Cad.Blocks().Select(b => b.Id).ToList();
            using (Transaction tr = Cad.Db.TransactionManager.StartTransaction())
            {
                // Names are written in placement order. Ranked naturally, CX2 < CX9 < CX10, so
                // renumbering gives the first block (CX10) 3, the second (CX2) 1 and the third
                // (CX9) 2. A plain string sort would put CX10 first instead.
                string[] names = { "CX10", "CX2", "CX9" };
                for (int i = 0; i < 3; i++)
                {
                    var br = (BlockReference)tr.GetObject(ids[i], OpenMode.ForRead);
                    ((AttributeReference)tr.GetObject(br.AttributeCollection.First(), OpenMode.ForWrite)).TextString = names[i];
                }
                tr.Commit();
            }
            Cad.Expect(f => Cad.Click(f, "btnReNamed"), Ok, f => f.DialogResult = DialogResult.Cancel);
            DoubleClick(form, 1, 5);
            Assert.Equal(new[] { "CX3", "CX1", "CX2" }, Cad.Blocks().Select(b => b.Text));
        }

        [Fact]
        public void NumberInPickOrderFromStartNumber()
        {
            var doc = Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护顶部", 3);
            var b = Cad.Blocks();
            // Picks are made in the order b2, b0, b1 with start number 7, so b2 gets WD7, b0 WD8
            // and b1 WD9. Listed in placement order, that reads WD8, WD9, WD7.
            Cad.Input(b[2].Handle + " " + b[0].Handle + " " + b[1].Handle + "\n7\n");
            // The first answer double-clicks row 0, column 5 of the form that ff shows. The second
            // clicks btnCustNamed in the dialog that opens.
            Cad.Expect(f => DoubleClick(f, 0, 5), f => Cad.Click(f, "btnCustNamed"));
            Host.Execute("ff");
            Assert.Equal(new[] { "WD8", "WD9", "WD7" }, Cad.Blocks().Select(x => x.Text));

            // a point moved to a layer outside the list keeps its number
            using (Transaction tr = Cad.Db.TransactionManager.StartTransaction())
            {
                ((Entity)tr.GetObject(b[0].Id, OpenMode.ForWrite)).Layer = "0";
                tr.Commit();
            }
            // Picking the point moved to layer 0 with start number 1 must leave its WD8 unchanged
            // and must not write the command error text to the output.
            Cad.Input(b[0].Handle + "\n1\n");
            Cad.Expect(f => DoubleClick(f, 0, 5), f => Cad.Click(f, "btnCustNamed"));
            Host.Execute("ff");
            Assert.Equal(new[] { "WD8", "WD9", "WD7" }, Cad.Blocks().Select(x => x.Text));
            Assert.DoesNotContain("命令出错", Cad.Output.ToString());
        }

        [Fact]
        public void CustomCommandAndNextNumberCellsAreValidated()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            // Row 2, column 3 is the custom command cell. The typed command goes to Cmd2 of the
            // shared entry, which is cleared again afterwards.
            Cad.Expect(Type("xz", "btnOK"));
            DoubleClick(form, 2, 3);
            Assert.Equal("xz", PublicData.Pub_AllLayerNameLst[2].Cmd2);
            PublicData.Pub_AllLayerNameLst[2].Cmd2 = "";
            // Column 6 is the next-number cell. abc is refused as not an integer and -1 as
            // negative, each dismissed with Ok, and 9 makes the next 土体测斜 number TX9.
            Cad.Expect(Type("abc", "btnOK"), Ok, Type("-1", "btnOK"), Ok, Type("9", "btnOK"));
            DoubleClick(form, 2, 6);
            Assert.Equal(new[] { "abc不是一个有效的整数值!", "测点序号不能为负数值!" }, Cad.Messages);
            Assert.Equal("TX9", form.GetCurPointNo("土体测斜"));
        }

        [Fact]
        public void ExitYesSavesIniThatNextLoadAppliesNoKeepsInMemoryCancelStays()
        {
            Cad.Reset();
            string ini = PublicData.Pub_iniFullFileName;
            // The ini is deleted first, so the later load can only read what the Yes exit writes.
            File.Delete(ini);
            var form = Cad.NewForm();
            Cad.Expect(Type("wz", "btnOK"));
            DoubleClick(form, 0, 3);
            Cad.Expect(Type("30", "btnOK"));
            Cad.Click(form, "btnFzyDia");
            // Cancel on the exit question keeps the form open with DialogResult None. Yes saves
            // the settings and closes the form with DialogResult Cancel.
            Cad.Expect(f => f.DialogResult = DialogResult.Cancel);
            Cad.Click(form, "btnExit");
            Assert.Equal(DialogResult.None, form.DialogResult);
            Cad.Expect(f => f.DialogResult = DialogResult.Yes);
            Cad.Click(form, "btnExit");
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
            // The in-memory values are reset before LoadIniPara, so reading back wz and 30 shows
            // they came from the saved file.
            PublicData.Pub_AllLayerNameLst[0].Cmd2 = "";
            PublicData.Pub_FuZhuXian_DbVal = 25;
            PublicData.LoadIniPara();
            File.Delete(ini);
            Assert.Equal("wz", PublicData.Pub_AllLayerNameLst[0].Cmd2);
            Assert.Equal(30, PublicData.Pub_FuZhuXian_DbVal);
            PublicData.Pub_AllLayerNameLst[0].Cmd2 = "";
            PublicData.Pub_FuZhuXian_DbVal = 25;

            form = Cad.NewForm();
            // The first answer types wy into the command cell. The second answers No to the exit
            // question, which closes the form without writing the ini yet keeps wy in memory.
            Cad.Expect(Type("wy", "btnOK"), f => f.DialogResult = DialogResult.No);
            DoubleClick(form, 0, 3);
            Cad.Click(form, "btnExit");
            Assert.False(File.Exists(ini));
            Assert.Equal("wy", PublicData.Pub_AllLayerNameLst[0].Cmd2);
            PublicData.Pub_AllLayerNameLst[0].Cmd2 = "";
        }

        [Fact]
        public void HelperCirclesAreAddedOnceRemovedRedrawnAndDiameterBelowTwoRefused()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护顶部", 1);
            // A diameter of 1.5 is refused because the limit is 2.0. Ok dismisses the message and
            // Cancel closes the dialog, so the default diameter of 25 stays.
            Cad.Expect(Type("1.5", "btnOK"), Ok, f => f.DialogResult = DialogResult.Cancel);
            Cad.Click(form, "btnFzyDia");
            Assert.Equal(new[] { "辅助圆直径不能小于2.0m!" }, Cad.Messages);
            Cad.Field<CheckBox>(form, "ckFuZhuYuan").Checked = true;
            // Checking the box leaves work for Host.RunPending. Running skf1 after that must still
            // leave a single circle.
            Host.RunPending();
            Host.Execute("skf1");
            // The circle sits in the 围护顶部 block definition with half the stored diameter as its
            // radius, so 25 gives 12.5.
            Assert.Equal(new[] { 12.5 }, Circles());
            Host.Execute("skf0");
            Assert.Empty(Circles());
            Cad.Expect(Type("2.5", "btnOK"));
            Cad.Click(form, "btnFzyDia");
            // The box is still checked, so the new diameter redraws the circle: 2.5 gives radius
            // 1.25.
            Host.RunPending();
            Assert.Equal(new[] { 1.25 }, Circles());
            // Restores the shared default diameter that the other tests rely on.
            PublicData.Pub_FuZhuXian_DbVal = 25;
        }

        /// <summary>
        /// Returns the radii of the circles inside the 围护顶部 block definition. A circle there
        /// belongs to the definition, so it shows in every reference to it.
        /// </summary>
        private static double[] Circles()
        {
            using (Transaction tr = Cad.Db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(Cad.Db.BlockTableId, OpenMode.ForRead);
                var btr = (BlockTableRecord)tr.GetObject(bt["围护顶部"], OpenMode.ForRead);
                return btr.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<Circle>().Select(c => c.Radius).ToArray();
            }
        }

        [Fact]
        public void HideNumbersAndLayersToTop()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 1);
            Cad.Place(form, "立柱桩", 1);
            Cad.Place(form, "围护测斜", 1);
            // Checking the box hides the number text on all three points at once, and the command
            // line reports the count.
            Cad.Field<CheckBox>(form, "ckHideNoInChart").Checked = true;
            Assert.All(Cad.Blocks(), b => Assert.False(b.TextVisible));
            Assert.Contains("3个测点编号被隐藏", Cad.Output.ToString());
            var b0 = Cad.Blocks();
            // The button moves the 立柱桩 point after both 围护测斜 points in the draw order.
            Cad.Click(form, "btnPointToTop");
            Assert.Equal(new[] { b0[0].Id, b0[2].Id, b0[1].Id }, DrawOrder());
            // Right-clicks column 0 of row 1 (围护测斜), since DataGridViewCellMouseEventArgs takes
            // the column and then the row. The menu item then moves both 围护测斜 points after the 立柱桩
            // point.
            Cad.Call(form, "dataGridView1_CellMouseDown", form, new DataGridViewCellMouseEventArgs(0, 1, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            Cad.Call(form, "ToolStripMenuItem_SetTopLevel_Click", form, EventArgs.Empty);
            Assert.Equal(new[] { b0[1].Id, b0[0].Id, b0[2].Id }, DrawOrder());
        }

        /// <summary>
        /// Reads the current space's full draw order in drawing sequence, so later entries are
        /// drawn over earlier ones.
        /// </summary>
        private static ObjectId[] DrawOrder()
        {
            using (Transaction tr = Cad.Db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(Cad.Db.CurrentSpaceId, OpenMode.ForRead);
                return ((DrawOrderTable)tr.GetObject(ms.DrawOrderTableId, OpenMode.ForRead)).GetFullDrawOrder(0).ToArray();
            }
        }

        [Fact]
        public void SmartDeleteErasesSelectedAndRenumbersAffectedType()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 3);
            Cad.Place(form, "立柱桩", 1);
            // The first of CX1 to CX3 is picked and the erase is confirmed with Yes. The other two
            // are renumbered to CX1 and CX2, and LZ1 is left alone.
            Cad.Input(Cad.Blocks()[0].Handle + "\n");
            Cad.Expect(f => f.DialogResult = DialogResult.Yes);
            Cad.Click(form, "btnDelEntitys");
            Assert.Equal(new[] { "CX1", "CX2", "LZ1" }, Cad.Blocks().Select(b => b.Text));

            // a point moved to a layer outside the list: erased, nothing renumbered there
            using (Transaction tr = Cad.Db.TransactionManager.StartTransaction())
            {
                ((Entity)tr.GetObject(Cad.Blocks()[2].Id, OpenMode.ForWrite)).Layer = "0";
                tr.Commit();
            }
            // LZ1, now on layer 0, must be erased without renumbering and without a smart-delete
            // message, and the form must come back at its earlier height.
            int height = form.Height;
            Cad.Input(Cad.Blocks()[2].Handle + "\n");
            Cad.Expect(f => f.DialogResult = DialogResult.Yes);
            Cad.Click(form, "btnDelEntitys");
            Assert.Equal(new[] { "CX1", "CX2" }, Cad.Blocks().Select(b => b.Text));
            Assert.DoesNotContain(Cad.Messages, m => m.StartsWith("智能删除"));
            Assert.Equal(height, form.Height);
        }

        [Fact]
        public void ArrowKeysMoveSelectedPointNumbersUntilEsc()
        {
            Cad.Reset();
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 2);
            var before = Cad.Blocks();
            // Only the second point is selected, so the first serves as the control and must not
            // move.
            Cad.Input(before[1].Handle + "\n");
            Cad.Expect(f =>
            {
                // Two Right presses and one Up move the selected number text by 2 in X and 1 in Y,
                // one drawing unit per press. Esc ends the key loop.
                Cad.Call(f, "ProcessKey", MKeys.Right);
                Cad.Call(f, "ProcessKey", MKeys.Right);
                Cad.Call(f, "ProcessKey", MKeys.Up);
                Cad.Call(f, "ProcessKey", MKeys.Esc);
            });
            Cad.Click(form, "btnAjustTextPos");
            var after = Cad.Blocks();
            Assert.Equal(before[0].TextPosition, after[0].TextPosition);
            // Compared to 6 decimal places because the moved coordinates come out of
            // floating-point arithmetic.
            Assert.Equal(before[1].TextPosition.X + 2, after[1].TextPosition.X, 6);
            Assert.Equal(before[1].TextPosition.Y + 1, after[1].TextPosition.Y, 6);
        }
    }
}
