/*
 * Dialog for managing point numbering for one entry of PublicData.Pub_AllLayerNameLst, chosen by
 * the index given to the constructor. Three buttons act at once on the working CAD database. Each
 * fetches that layer's measure points through BllHelper, passes them with a name-changing object
 * to SkEntityHelper.BatchAlertPointName, refreshes the editor screen and reports a count. Two
 * other buttons only close with OK and record in DlgResultTypeValue what the caller should do
 * next; the caller reads the prefix text through GetResultValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ValdaRex.model;
using ValdaRex.algorithm;
using ValdaRex.util;
using ValdaRex.bll;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;

namespace ValdaRex.dlg
{
    public partial class ParaSetupFormOne : Form
    {
        /// <summary>
        /// Values that DlgResultTypeValue can take after an OK close; the caller branches on them.
        /// </summary>
        public const int DLG_RESULT_TYPE_MANUAL_NAME = 1;      //按拾取顺序编号
        public const int DLG_RESULT_TYPE_SETUP_PRE_CHAR = 2;   //设置测点编号字符
        /// <summary>
        /// Index into PublicData.Pub_AllLayerNameLst that every handler uses for the layer name,
        /// prefix and short name, so it must be valid by the time the form loads.
        /// </summary>
        private readonly int layerIndex;
        public ParaSetupFormOne(int layerIndex)
        {
            InitializeComponent();
            this.layerIndex = layerIndex;
            // KeyPreview lets the form's KeyDown handler see Escape even while a text box has
            // focus.
            this.KeyPreview = true;
        }

        private void ParaSetupFormOne_Load(object sender, EventArgs e)
        {
            //加载前初始化以前的数据
            this.edtPointTypeName.ReadOnly = true;
            // The type name is shown read-only; only the prefix box is editable, and it starts
            // with the stored prefix.
            this.edtPointTypeName.Text = PublicData.Pub_AllLayerNameLst[this.layerIndex].MeasurePointShortName;
            this.edtNamePre.Text = PublicData.Pub_AllLayerNameLst[this.layerIndex].NamePreStr;
        }

        /// <summary>
        /// Stays 0 unless one of the two OK-closing buttons sets it, so it only means something
        /// after DialogResult.OK.
        /// </summary>
        public int DlgResultTypeValue { get; private set; }

        /// <summary>
        /// Trimmed, so the caller gets the same text that btnSetNamePre_Click validated.
        /// </summary>
        public string GetResultValue()
        {
            return this.edtNamePre.Text.Trim();
        }

        /// <summary>
        /// True if any layer entry other than this one already has exactly this prefix, using
        /// case-sensitive string equality. The form's own entry is skipped so that re-saving the
        /// current prefix passes. With prefixes A, B, C at indices 0 to 2 and layerIndex 1, "B"
        /// gives false and "C" gives true.
        /// </summary>
        private bool IsExistNamePre(string val)
        {
            for (int i = 0; i < PublicData.Pub_AllLayerNameLst.Count; i++)
            {
                if (i != layerIndex)
                {
                    if (PublicData.Pub_AllLayerNameLst[i].NamePreStr == val)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //批量设置编号编号
        private void btnBatchEditNamePre_Click(object sender, EventArgs e)
        {
            Database db = SkCadUtil.GetWorkingDatabase();
            List<MeasurePoint> measurePoints = BllHelper.GetMeasurePointsByLayerName(PublicData.Pub_AllLayerNameLst[this.layerIndex].LayerName, false);
            // Uses the prefix box text as typed, untrimmed and not checked, rather than the stored
            // NamePreStr. The message reports the count kept by the edit object itself.
            MyAlertNamePre myedit = new MyAlertNamePre(this.edtNamePre.Text);
            SkEntityHelper.BatchAlertPointName(db, measurePoints, myedit);
            SkCadUtil.GetEditor().UpdateScreen();
            MsgBox.Info(string.Format("{0}个测点名称更改完成！", myedit.getCount()));
        }

        //测点重新编号
        private void btnReNamed_Click(object sender, EventArgs e)
        {
           
            Database db = SkCadUtil.GetWorkingDatabase();
            // Points whose name is blank after trimming are left out, and the renumbering uses the
            // stored prefix rather than the text box.
            List<MeasurePoint> measurePoints = BllHelper.GetMeasurePointsByLayerName(PublicData.Pub_AllLayerNameLst[this.layerIndex].LayerName, true);
            List<MeasurePoint> measurePointNoBlankName = new List<MeasurePoint>();
            foreach (MeasurePoint item in measurePoints)
            {
                if(!string.IsNullOrWhiteSpace(item.Name.Trim()))
                    measurePointNoBlankName.Add(item);
            }
            if (measurePointNoBlankName.Count > 0)
            {
                MyReNamePoint myrename = new MyReNamePoint(PublicData.Pub_AllLayerNameLst[this.layerIndex].NamePreStr);
                SkEntityHelper.BatchAlertPointName(db, measurePointNoBlankName, myrename);
                SkCadUtil.GetEditor().UpdateScreen();
                
            }
            // Reports how many named points were passed on; this is 0 when none were found and
            // nothing was changed.
            MsgBox.Info(string.Format("{0}个测点重新编号已完成！", measurePointNoBlankName.Count));
        }

        //本类型图层置顶
        private void btnTypePointToTop_Click(object sender, EventArgs e)
        {
            Database db = SkCadUtil.GetWorkingDatabase();
            SkLayerHelper.SetLayersToTop(db, PublicData.Pub_AllLayerNameLst[this.layerIndex].LayerName);
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        //设置编号字符
        private void btnSetNamePre_Click(object sender, EventArgs e)
        {
            // Empty or whitespace-only prefixes are rejected before the duplicate check.
            if (this.edtNamePre.Text.Trim().Equals(""))
            {
                MsgBox.Error("测点前缀不能为空!");
                return;
            }
            if (IsExistNamePre(this.edtNamePre.Text.Trim()))
            {
                MsgBox.Error("测点前缀已经存在了，请重新输入!");
                return;
            }
            // This form does not store the prefix; the caller reads it through GetResultValue
            // after OK.
            this.DlgResultTypeValue = DLG_RESULT_TYPE_SETUP_PRE_CHAR;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        //取消编号
        private void btnCancelNamed_Click(object sender, EventArgs e)
        {
            Database db = SkCadUtil.GetWorkingDatabase();
            List<MeasurePoint> measurePoints = BllHelper.GetMeasurePointsByLayerName(PublicData.Pub_AllLayerNameLst[this.layerIndex].LayerName, false);
            MyCancelNamed myrename = new MyCancelNamed();
            SkEntityHelper.BatchAlertPointName(db, measurePoints, myrename);
            SkCadUtil.GetEditor().UpdateScreen();
            // The count covers all points fetched for the layer, not only those whose name
            // actually changed.
            MsgBox.Info(string.Format("{0}个测点名称被取消了编号！", measurePoints.Count));
        }

        private void btnCustNamed_Click(object sender, EventArgs e)
        {
            // No points are touched here; the caller sees this value after OK.
            this.DlgResultTypeValue = DLG_RESULT_TYPE_MANUAL_NAME;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void ParaSetupFormOne_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;   
            }
        }
    }
}
