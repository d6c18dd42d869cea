/*
 * Asks for an .xlsx path and writes either a workload count or a coordinate export of all
 * measuring points, depending on the type passed to the constructor. OK builds the matching
 * writer, writes its caption, then one block per point type that has points, then the tail to the
 * chosen file. The dialog closes only if nothing threw.
 */
using System;
using System.Windows.Forms;
using ValdaRex.bll;
using ValdaRex.model;
using ValdaRex.util;

namespace ValdaRex.dlg
{
    /// <summary>
    /// 工作量统计 / 测点坐标导出: 选择 Excel 文件后写出图中各类测点
    /// </summary>
    public partial class TaskTongjiForm : Form
    {
        public static readonly int TYPE_TASK_TONGJI = 1;
        public static readonly int TYPE_EXPORT_XY = 2;
        private readonly int ntype;

        public TaskTongjiForm(int type)
        {
            InitializeComponent();
            ntype = type;
            // Any type other than TYPE_EXPORT_XY behaves as the workload count.
            this.Text = type == TYPE_EXPORT_XY ? "测点坐标导出" : "工作量统计";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The default file name follows the window title, e.g. 工作量统计.xlsx.
            using (SaveFileDialog sfd = new SaveFileDialog { Filter = "Excel文件(*.xlsx)|*.xlsx", FileName = this.Text + ".xlsx" })
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    edtFilePath.Text = sfd.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string path = edtFilePath.Text.Trim();
            // Only the extension is checked, ignoring case, so FILE.XLSX passes.
            if (!path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                MsgBox.Error("请选择要保存的Excel文件(*.xlsx)!");
                return;
            }
            try
            {
                ImpointWriter writer = ntype == TYPE_EXPORT_XY ? (ImpointWriter)new MyTaskExportXY() : new MyTaskTongJi();
                writer.WriteCaption();
                for (int i = 0; i < PublicData.POINT_COUNT; i++)
                {
                    SkLayerProperty sp = PublicData.Pub_AllLayerNameLst[i];
                    // Overwrites the point list on the shared global layer entry, so the refreshed
                    // list stays there after the export.
                    sp.measurePointLst = BllHelper.GetMeasurePointsByLayerName(sp.LayerName, true);
                    if (sp.measurePointLst.Count > 0)
                    {
                        writer.WriteConetent(sp);
                    }
                }
                writer.WriteTail(path);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Any failure shows its message and leaves the dialog open for another try.
                MsgBox.Error("出错了:" + ex.Message);
            }
        }
    }
}
