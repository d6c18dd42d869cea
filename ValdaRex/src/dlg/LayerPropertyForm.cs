/*
 * Shows a modal dialog that lists the measurement-point layers from the shared
 * PublicData.Pub_AllLayerNameLst and hands a choice back to the caller through DialogResult,
 * ResultTypeValue, ResultStr and LayerProperty. A placement can be chosen by double-clicking a
 * row, by typing a command on the keyboard, or by the legend and north-arrow buttons. Grid edits
 * go into the shared list right away, and the changed_* flags decide which values btnExit writes
 * to the INI file. The form also serves as an IParamProvider during block placement and keeps its
 * per-layer point counters in curPointNumDic. The constructor fills that dictionary, and Load
 * reads it, so construction must finish before the form is shown.
 */
using GenLibEx.IniFile;
using ValdaRex.algorithm;
using ValdaRex.bll;
using ValdaRex.Comparer;
using ValdaRex.db;
using ValdaRex.enums;
using ValdaRex.kevent;
using ValdaRex.model;
using ValdaRex.util;
using ValdaRex.webcall;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.dlg
{
    /// <summary>
    /// 配置层属性的窗体
    /// </summary>
    public partial class LayerPropertyForm : Form, IParamProvider
    {
        /// <summary>
        /// Holds the helper-circle diameter as the user typed it; it is validated only when applied
        /// or saved.
        /// </summary>
        private String fzyStrVal;
        // 输出结果类型代码
        public static readonly int CODE_PLACE_POINT = 1; //通过命令选择测斜孔.注意此类型和其他两种类型不通过,结果都不是Layer的ObjectId
        public static readonly int KEY_PLACE_POINT = 2;  //通过快捷键选择,结果都不是Layer的ObjectId
        public static readonly int MANUAL_NAME_POINT = 3; //直接编排孔编号

        /// <summary>
        /// The legend and north-arrow result types close the dialog without setting ResultStr or
        /// LayerProperty.
        /// </summary>
        public static readonly int PLACE_TULI = 4;
        public static readonly int PLACE_ZhiBeiZheng = 5;

        //放弃下面的办法，无法隐藏测点标识
        //操作流程改为先点击编号规则进行测点的布置
        //布置完验收以后再进行测孔ID的编号的绘制
        public static readonly int COL_CUST_CMD = 3;
        /// <summary>
        /// Column indices follow the designer's column order: 0 layer name, 1 image, 2 command, 3
        /// custom command, 4 point name, 5 prefix, 6 counter.
        /// </summary>
        public static readonly int COL_NAME_PRE_CHAR = 5;
        public static readonly int COL_CUR_NUM = 6;
        /// <summary>
        /// Matches no grid column; it tells ParaSetupFormTwo to edit the helper-circle diameter
        /// instead of a cell.
        /// </summary>
        public static readonly int COL_FUZHUYUAN = -1;

        /// <summary>
        /// Set when the shared list or fzyStrVal is edited; btnExit reads them to decide which INI
        /// keys to write. Counter edits set no flag.
        /// </summary>
        bool changed_cust_cmd = false;
        bool changed_name_pre = false;
        bool changed_fuzhuyuan_dia = false;
        /// <summary>
        /// Guards row building so a second Load on the same instance does not add the rows again.
        /// </summary>
        bool FirstLoaded = true;

        public SkLayerProperty LayerProperty { get; private set; }//用于输出
        public int ResultTypeValue { get; private set; } = 0;//用于输出
        public string ResultStr { get; set; } = "";

        /// <summary>
        /// Filled by the text-adjust button and passed on to AjustTextPosDlg.
        /// </summary>
        private ObjectId[] selectedIds = null;
        /// <summary>
        /// Form size saved by CustMinMainForm so that CustRestoreMainForm can put it back.
        /// </summary>
        private int wf_h = 0, wf_w = 0;
        public int MeasurePointCount { get; private set; } = 0;
        private bool hasImportBlk = false;
        /// <summary>
        /// Key is the 1-based layer index (grid row + 1, and the layer's Cmd1 as a number); the
        /// value is the next number to hand out on that layer.
        /// </summary>
        private readonly Dictionary<int, int> curPointNumDic = new Dictionary<int, int>();

        /// <summary>
        /// Subscribing means every SendMessage on jcPublisher, this form's own included, writes
        /// into the grid. The counters must be computed here because Load indexes curPointNumDic[i
        /// + 1] for every row.
        /// </summary>
        public LayerPropertyForm()
        {
            InitializeComponent();
            //订阅事件
            PublicData.jcPublisher.JcEvent += JcPublisher_JcEvent;
            this.HandlerSetMaxPointNoForEachDocument();

            int hashCode = SkCadUtil.GetActiveDocument().GetHashCode();//最好使用object.ReferenceEquals来确定此对象是不是已经管理过
            PublicData.documentSetupFormDic[hashCode] = this;

            // The window title is replaced at run time, so the designer's title text never
            // appears.
            this.Text = "恒远CAD插件 " + PublicData.PLUG_VER + " 版 For " + SkCadUtil.GetCadInfo();

            // Starts from the global diameter; btnFzyDia shows the value the user picks.
            fzyStrVal = PublicData.Pub_FuZhuXian_DbVal.ToString();
            btnFzyDia.Text = "直径:" + fzyStrVal;
        }

        protected void Dispose1(bool disposing)
        {
            if (disposing)
            {
            }
            Debug.WriteLine(String.Format("{0}窗体释放Dispose\n", this.GetHashCode()));
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the prefix and custom-command edits reach their grid cells through this path; the
        /// double-click handler never writes those cells directly.
        /// </summary>
        private void JcPublisher_JcEvent(object sender, JcEventArgs e)
        {
            dataGridView1.Rows[e.OprRowIndex].Cells[e.OprColIndex].Value = e.OprString;
        }

        /// <summary>
        /// On the first Load it makes every column unsortable and centers every column except the
        /// name column. It then builds one row per layer, taking the i-th image of imageList1 by
        /// position, so the list order must match the image order. The typed command is cleared on
        /// every Load.
        /// </summary>
        private void LayerPropertyForm_Load(object sender, EventArgs e)
        {
            if (FirstLoaded)
            {
                FirstLoaded = false;
                dataGridView1.Rows.Clear();
                this.KeyPreview = true;
                dataGridView1.ReadOnly = true;

                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dataGridView1.Columns[i].HeaderCell.Style.Alignment =
                        DataGridViewContentAlignment.MiddleCenter;
                    if (i > 0) dataGridView1.Columns[i].DefaultCellStyle.Alignment =
                            DataGridViewContentAlignment.MiddleCenter;
                }
                DataGridViewColumn col = dataGridView1.Columns[0];
                col.ReadOnly = true;//第一列不允许修改
                dataGridView1.Columns[1].ReadOnly = false; //第二列允许修改
                dataGridView1.Columns[2].ReadOnly = true;

                for (int i = 0; i < PublicData.POINT_COUNT; i++)
                {
                    SkLayerProperty layerData = PublicData.Pub_AllLayerNameLst[i];
                    DataGridViewRow row = new DataGridViewRow();

                    DataGridViewTextBoxCell textCell1 = new DataGridViewTextBoxCell()
                    { Value = layerData.LayerName };
                    DataGridViewImageCell imageCell1 = new DataGridViewImageCell()
                    { Value = imageList1.Images[i] };
                    DataGridViewTextBoxCell textCell3 = new DataGridViewTextBoxCell()
                    { Value = layerData.Cmd1 };
                    DataGridViewTextBoxCell textCell4 = new DataGridViewTextBoxCell()
                    { Value = layerData.Cmd2 };
                    DataGridViewTextBoxCell textCell5 = new DataGridViewTextBoxCell()
                    { Value = layerData.MeasurePointName };
                    DataGridViewTextBoxCell textCell6 = new DataGridViewTextBoxCell()
                    { Value = layerData.NamePreStr };
                    // This throws if the constructor did not add a key for this layer.
                    DataGridViewTextBoxCell textCell7 = new DataGridViewTextBoxCell()
                    { Value = curPointNumDic[i + 1] };

                    row.Cells.Add(textCell1);
                    row.Cells.Add(imageCell1);
                    row.Cells.Add(textCell3);
                    row.Cells.Add(textCell4);
                    row.Cells.Add(textCell5);
                    row.Cells.Add(textCell6);
                    row.Cells.Add(textCell7);

                    dataGridView1.Rows.Add(row);
                }
            }
            ResetCmdValue();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking the prefix column opens ParaSetupFormOne, which either sets an
        /// auto-number prefix or asks for manual naming. The custom-command and counter columns
        /// open ParaSetupFormTwo. Columns 0–2 close the dialog to place a point on that row's
        /// layer. Column 4 does nothing.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex == COL_NAME_PRE_CHAR)
            {
                ParaSetupFormOne ps = new ParaSetupFormOne(e.RowIndex);
                if (ps.ShowDialog() == DialogResult.OK)
                {
                    if (ps.DlgResultTypeValue == ParaSetupFormOne.DLG_RESULT_TYPE_SETUP_PRE_CHAR)//自动编号
                    {
                        // Updates the shared list and sets the save flag; the SendMessage that
                        // follows is what changes the visible cell.
                        ProcessEditedValue(e.RowIndex, e.ColumnIndex, ps.GetResultValue());
                        //这值改了,还要确保图块的文字部分同样改了
                        PublicData.jcPublisher.SendMessage(this, e.RowIndex, e.ColumnIndex, ps.GetResultValue());
                    }
                    else if (ps.DlgResultTypeValue == ParaSetupFormOne.DLG_RESULT_TYPE_MANUAL_NAME) //手动编号
                    {
                        this.ResultTypeValue = MANUAL_NAME_POINT;
                        // The caller gets the row index as text, not a layer name.
                        this.ResultStr = e.RowIndex.ToString();//表达行信息---放置测斜测点

                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
            else if (e.ColumnIndex == COL_CUST_CMD || e.ColumnIndex == COL_CUR_NUM)
            {
                Object value = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                String srcCmd = value == null ? "" : value.ToString();

                ParaSetupFormTwo psTwo = new ParaSetupFormTwo(e.ColumnIndex, srcCmd);
                if (psTwo.ShowDialog() == DialogResult.OK)
                {
                    if (e.ColumnIndex == COL_CUST_CMD)
                    {
                        ProcessEditedValue(e.RowIndex, e.ColumnIndex, psTwo.GetResultValue());
                        //这值改了,还要确保图块的文字部分同样改了
                        PublicData.jcPublisher.SendMessage(this, e.RowIndex, e.ColumnIndex,
                            psTwo.GetResultValue());
                    }
                    else
                    {
                        // No message is published for the counter, so the cell is written here
                        // directly.
                        dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value =
                            psTwo.GetResultValue();
                        ProcessEditedValue(e.RowIndex, e.ColumnIndex, psTwo.GetResultValue());
                    }
                }
            }
            else
            {
                // Columns 3, 5 and 6 were handled above, so only column 4 reaches this return.
                if (e.ColumnIndex > 2) return;
                //如果点击这些单元格，则与编辑命令测斜孔是等效的
                DataGridViewCell cell = dataGridView1.Rows[e.RowIndex].Cells[0];

                this.ResultTypeValue = CODE_PLACE_POINT;
                // CODE_PLACE_POINT returns the layer name from column 0.
                this.ResultStr = cell.Value.ToString();
                this.DialogResult = DialogResult.OK;
            }
        }

        //这里不再考虑布点使用命令的情况,因为不能实现同步
        private void ProcessEditedValue(int rowIndex, int colIndex, String newValue)
        {
            if (colIndex == COL_CUST_CMD)
            {
                PublicData.Pub_AllLayerNameLst[rowIndex].Cmd2 = newValue;
                changed_cust_cmd = true;
            }
            else if (colIndex == COL_CUR_NUM)
            {
                // The value is parsed as an int and stored under row + 1, the same key
                // GetCurPointNo and SetNextPointNum use.
                curPointNumDic[rowIndex + 1] = int.Parse(newValue);
            }
            else if (colIndex == COL_NAME_PRE_CHAR)
            {
                PublicData.Pub_AllLayerNameLst[rowIndex].NamePreStr = newValue;
                changed_name_pre = true;
            }
        }

        private void LayerPropertyForm_KeyDown(object sender, KeyEventArgs e)
        {

        }

        //如果在本窗体中有字符的输入会执行此方法
        private bool ProcessCode()
        {
            // ResultStr is built up key by key in LayerPropertyForm_KeyPress.
            if (ResultStr.Equals(string.Empty))
            {
                MsgBox.Info("命令为空");
                return false;
            }

            // Looks up a layer whose command matches the typed text; with no match, the text is
            // cleared and the dialog stays open.
            SkLayerProperty layerData = SkLayerHelper.GetLayerPropertyByCmd(PublicData.Pub_AllLayerNameLst, ResultStr);
            if (layerData == null)
            {
                String msg = ResultStr + "命令不被支持\n";
                SkCadUtil.WriteMessage(msg);
                ResetCmdValue();
                MessageBox.Show(msg, "未知指令", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            LayerProperty = layerData;
            // ResultStr is cleared before the dialog closes, so for KEY_PLACE_POINT the caller
            // must read LayerProperty.
            ResetCmdValue();

            this.ResultTypeValue = KEY_PLACE_POINT;
            this.DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>
        /// KeyPreview, set in Load, lets the form see these keys before the grid does. Enter or
        /// space submits the typed command. Escape clears the typed text, or cancels the dialog if
        /// nothing was typed. Backspace drops the last character, and any other key is appended.
        /// For example, a, b, Backspace, Enter looks up "a".
        /// </summary>
        private void LayerPropertyForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            dataGridView1.Focus();
            if (e.KeyChar == '\r' || e.KeyChar == ' ')
            {
                ProcessCode();
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                if (ResultStr.Equals(string.Empty))
                {
                    DialogResult = DialogResult.Cancel;
                }
                else ResetCmdValue();
            }
            else if (e.KeyChar == (char)Keys.Back)
            {
                if (ResultStr.Length > 0)
                {
                    ResultStr = ResultStr.Substring(0, ResultStr.Length - 1);
                    SetCmdText(ResultStr);
                }
            }
            else
            {
                ResultStr = ResultStr + e.KeyChar;
                SetCmdText(ResultStr);
            }
        }

        private void ResetCmdValue()
        {
            this.ResultStr = string.Empty;
            edtCmdText.Text = string.Empty;
        }

        private void SetCmdText(String str)
        {
            this.edtCmdText.Text = str;
        }

        /// <summary>
        /// Writes every layer's Cmd2 as one line with a comma after each value, for example "x,,y,"
        /// for three layers whose middle value is empty. The order follows Pub_AllLayerNameLst, so
        /// reading the line back depends on the same order.
        /// </summary>
        private void SaveCustCmd()
        {
            GenIniFile gif = new GenIniFile(PublicData.Pub_iniFullFileName);
            StringBuilder sb = new StringBuilder(512);

            foreach (SkLayerProperty data in PublicData.Pub_AllLayerNameLst)
            {
                sb.Append(data.Cmd2);
                sb.Append(",");
            }
     
            gif.IniWriteValue(PublicData.POINT_NO_PRE_STR_SECTION, PublicData.KEY_CUST_CMD, sb.ToString());
            SkCadUtil.WriteMessage("自定义命令保存成功!\n");
        }

        /// <summary>
        /// Uses the same comma-after-each format as SaveCustCmd, under the prefix key.
        /// </summary>
        private void SavePointNamePre()
        {
            GenIniFile gif = new GenIniFile(PublicData.Pub_iniFullFileName);
            StringBuilder sb = new StringBuilder(512);

            foreach (SkLayerProperty data in PublicData.Pub_AllLayerNameLst)
            {
                sb.Append(data.NamePreStr);
                sb.Append(",");
            }
            gif.IniWriteValue(PublicData.POINT_NO_PRE_STR_SECTION, PublicData.KEY_NAME_PRE, sb.ToString());
            SkCadUtil.WriteMessage("测点编号前缀保存成功!\n");
        }

        /// <summary>
        /// Saves to the INI file and updates the global only when IsVaildFuZhuYuan accepts
        /// fzyStrVal. A false return makes btnExit keep the dialog open.
        /// </summary>
        private bool SaveFuZhuYuanValue()
        {
            GenIniFile gif = new GenIniFile(PublicData.Pub_iniFullFileName);
            double tmp;
            if (PublicData.IsVaildFuZhuYuan(fzyStrVal, out tmp))
            {
                gif.IniWriteValue(PublicData.POINT_NO_PRE_STR_SECTION, PublicData.KEY_FZY_VALUE, fzyStrVal);
                PublicData.Pub_FuZhuXian_DbVal = tmp;
                SkCadUtil.WriteMessage(String.Format("辅助圆{0}保存成功\n", tmp));
                return true;
            }
            else
            {
                MsgBox.Error(fzyStrVal + "不是有效的辅助圆半径");
                return false;
            }
        }

        private void ckFuZhuYuan_CheckedChanged(object sender, EventArgs e)
        {
            // Sends skf1 when the box is checked and skf0 when it is not, then closes the dialog
            // with Cancel.
            int flag = ckFuZhuYuan.Checked ? 1 : 0;
            SkCadUtil.SendCmd(String.Format("skf{0}", flag), true);
            DialogResult = DialogResult.Cancel;
        }
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

        }

        /// <summary>
        /// 加载自动编号
        /// </summary>
        private void HandlerSetMaxPointNoForEachDocument()
        {
            //加载测孔最大值
            var db = SkCadUtil.GetMdiActiveDocumentDatabase();
            // After sorting, the last point's name gives the layer's highest number. For example,
            // if GetNumFromString returns 7 for it, the counter becomes 8. A layer with no points
            // starts at 1.
            var comparer = new MeasurePointComparer();//用于排序
            for (int i = 0; i < PublicData.POINT_COUNT; i++)
            {
                SkLayerProperty layerData = PublicData.Pub_AllLayerNameLst[i];
                var measPoints = SkEntityHelper.GetAllMeasurePointsByLayerName(db, layerData.LayerName);

                if (measPoints.Count > 0)
                {
                    measPoints.Sort(comparer);
                    int maxVal = SkCadUtil.GetNumFromString(measPoints[measPoints.Count - 1].Name);
                    curPointNumDic[i + 1] = maxVal + 1;
                }
                else
                {
                    curPointNumDic[i + 1] = 1;
                }
            }
            SkCadUtil.WriteMessage("自动识别测点最大编号(恒远)\n");
        }

        private void btnTaskCalc_Click(object sender, EventArgs e)
        {
            TaskTongjiForm form = new TaskTongjiForm(TaskTongjiForm.TYPE_TASK_TONGJI);
            form.ShowDialog();
        }

        private void btnExportXY_Click(object sender, EventArgs e)
        {
            TaskTongjiForm form = new TaskTongjiForm(TaskTongjiForm.TYPE_EXPORT_XY);
            form.ShowDialog();
        }

        private void dataGridView1_ColumnHeaderMouseClick(object sender,
            DataGridViewCellMouseEventArgs e)
        {
            dataGridView1.Columns[e.ColumnIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        private void btnDelEntitys_Click(object sender, EventArgs e)
        {
            try
            {
                // Erases every entity in the current selection in one transaction and remembers
                // each one's layer. Layers are not deduplicated, so a layer can be renumbered once
                // per erased entity.
                Database db = SkCadUtil.GetWorkingDatabase();
                List<Entity> ents = SkEntityHelper.GetEntitysFromSelectedObjs(db);
                if (ents.Count == 0) return;

                List<String> delLayerNames = new List<String>();//存储被删除的测点
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (Entity ent in ents)
                    {
                        Entity entity = tr.GetObject(ent.ObjectId, OpenMode.ForWrite) as Entity;
                        if (entity != null)
                        {
                            delLayerNames.Add(entity.Layer);
                            entity.Erase(); //删除自身
                        }
                    }
                    tr.Commit();
                }

                // The form is shrunk to 1×1 while the question and the renumbering run, and
                // restored afterwards.
                CustMinMainForm();
                DialogResult dr = MessageBox.Show("是否对此后的编号自动进行编排?", "请选择", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.Yes)
                {
                    SkCadUtil.WriteMessage("重新编排\n");
                    //被影响到的层,也调整重排
                    foreach (String layerName in delLayerNames)
                    {
                        List<MeasurePoint> measPoints = BllHelper.GetMeasurePointsByLayerName(layerName, true);
                        SkLayerProperty layerData = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, layerName);
                        // The MyReNamePoint built from the layer's prefix renames the remaining
                        // points of that layer.
                        if (layerData == null) continue; //不在测点层列表中的层不编排

                        IEditName editName = new MyReNamePoint(layerData.NamePreStr);
                        SkEntityHelper.BatchAlertPointName(db, measPoints, editName);
                    }
                }
                SkCadUtil.GetEditor().UpdateScreen();
                CustRestoreMainForm();
            }
            catch (System.Exception ex)
            {
                MsgBox.Error("智能删除孔编号时出错了:" + ex.Message);
            }
        }

        private void LayerPropertyForm_Shown(object sender, EventArgs e)
        {

        }

        private void btnZoomSetup_Click(object sender, EventArgs e)
        {
            // Rescales all block references from the current global scale to the entered one. The
            // global changes only if that returns true, yet the document's CustData always gets
            // the entered value. SetTuliScale uses the global afterwards.
            GenSetupDlg dlg = new GenSetupDlg();
            if (DialogResult.OK == dlg.ShowDialog())
            {
                try
                {
                    bool r = SkBlockHelper.ScaleAllBlockRefrence(
                        PublicData.Pub_BiLi_Scale, dlg.ScaleValue, new JcpScaleProvider());
                    if (r)
                    {
                        PublicData.Pub_BiLi_Scale = dlg.ScaleValue;
                    }
                    CustData cust = new CustData()
                    {
                        BiLi_Scale = dlg.ScaleValue,
                        One_Unit_Value = PublicData.Pub_One_Unit_Value
                    };
                    Database db = SkCadUtil.GetMdiActiveDocumentDatabase();
                    SkCadUtil.WriteCustData(db, "QuanoraData_0_001", cust);

                    LayerPropertyForm.SetTuliScale(PublicData.Pub_BiLi_Scale);

                    SkCadUtil.GetEditor().UpdateScreen();

                    SkCadUtil.WriteMessage(String.Format("比例设置成功 1:{0}\n", cust.BiLi_Scale));
                }
                catch (Exception scaleEx)
                {
                    MsgBox.Error("出错了:" + scaleEx.Message);
                }
            }
        }

        /// <summary>
        /// Only acts when a legend title exists. The factor is scaleVal * TEXT_HEIGHT_INIT_VAL
        /// divided by the title's current height. If the title already has that target height, the
        /// factor is 1; if it is half as tall, the factor is 2. The legend and every entity on all
        /// listed point layers are scaled by that factor about the legend's center point.
        /// </summary>
        public static void SetTuliScale(double scaleVal)
        {
            //修改图例的缩放
            Database db = SkCadUtil.GetMdiActiveDocumentDatabase();
            var tuliInfo = SkLayerHelper.GetTextInfoByLayerName(db, TuliHelper.TULI_TITLE, null);
            if (tuliInfo.HasTuli)
            {
                double val1 = scaleVal * PublicData.TEXT_HEIGHT_INIT_VAL / tuliInfo.Height;
                //图块文字缩放
                SkEntityHelper.ScaleEntities(db, tuliInfo.Ents, tuliInfo.CenterPoint, val1);
                //测斜孔也要缩放
                var ents = new List<Entity>();
                for (int i = 0; i < PublicData.POINT_COUNT; i++)
                {
                    var elist = SkEntityHelper.GetAllEntitiesByLayerName(db,
                        PublicData.Pub_AllLayerNameLst[i].LayerName, false);
                    if (elist.Count > 0)
                    {
                        ents.AddRange(elist);
                    }
                }
                if (ents.Count > 0)
                    SkEntityHelper.ScaleEntities(db, ents, tuliInfo.CenterPoint, val1);
            }
        }

        private void btnAjustTextPos_Click(object sender, EventArgs e)
        {
            Editor editor = SkCadUtil.GetEditor();
            Database db = SkCadUtil.GetWorkingDatabase();
            // Asks the user to select objects and passes their ids to AjustTextPosDlg while the
            // form is shrunk.
            PromptSelectionResult pr = editor.GetSelection();
            if (pr == null)
            {
                SkCadUtil.WriteMessage("pr == null\n");
            }

            if (pr.Status == PromptStatus.OK)
            {
                selectedIds = pr.Value.GetObjectIds();
                if (selectedIds.Length == 0) return;

                AjustTextPosDlg dlg = new AjustTextPosDlg(selectedIds);
                CustMinMainForm();
                dlg.ShowDialog();
                CustRestoreMainForm();
            }
        }

        /// <summary>
        /// Shrinks the form instead of hiding it. Calls must pair with CustRestoreMainForm, because
        /// a second call before a restore would save 1×1 as the size to restore.
        /// </summary>
        private void CustMinMainForm()
        {
            wf_h = Height;
            wf_w = Width;

            Height = 1;
            Width = 1;
        }

        private void CustRestoreMainForm()
        {
            Height = wf_h;
            Width = wf_w;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // 异步事件不处理;防止主Cad界面被卡死
            Application.DoEvents();
        }

        private void btnUserReg_Click(object sender, EventArgs e)
        {
            UserRegForm form = new UserRegForm() { };
            if (form.ShowDialog() == DialogResult.OK)
            {
                //显示许可信息
                MyNetProcess.Run(null);
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            Editor editor = SkCadUtil.GetEditor();
            Database db = SkCadUtil.GetWorkingDatabase();

            // Sets the height of every DBText in the selection to 35; other selected objects are
            // opened but left unchanged.
            PromptSelectionResult pr = editor.GetSelection();
            if (pr.Status != PromptStatus.OK) return;
            ObjectId[] ids = pr.Value.GetObjectIds();
            if (ids.Length == 0) return;

            using (Transaction transaction = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in ids)
                {
                    DBObject obj = transaction.GetObject(id, OpenMode.ForWrite);
                    DBText textObj = obj as DBText;
                    if (textObj != null)
                        textObj.Height = 35;
                }
                transaction.Commit();
            }
            editor.UpdateScreen();
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex == COL_CUST_CMD)
            {
            }
            else if (e.ColumnIndex == COL_NAME_PRE_CHAR)
            {
            }
        }

        private void dataGridView1_CellLeave(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Yes writes only the flagged values. No discards them but still clears the flags and
        /// closes. Cancel keeps the dialog open. A rejected diameter keeps it open with the flags
        /// still set. Edits already made to the shared list stay in memory whatever the answer.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            if (changed_cust_cmd || changed_name_pre || changed_fuzhuyuan_dia)
            {
                DialogResult dr = MessageBox.Show("是否要保存修改的参数配置?", "请选择", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.Cancel)
                {
                    return;
                }
                else if (dr == DialogResult.Yes)
                {
                    if (changed_cust_cmd)
                    {
                        SaveCustCmd();
                    }
                    if (changed_name_pre)
                    {
                        SavePointNamePre();
                    }
                    if (changed_fuzhuyuan_dia)
                    {
                        bool r = SaveFuZhuYuanValue();
                        if (!r) return;
                    }
                }

                // Reached after Yes or No, so both answers end the dialog.
                changed_cust_cmd = false;
                changed_name_pre = false;
                changed_fuzhuyuan_dia = false;

                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The diameter is always kept in fzyStrVal and flagged for saving, but the global changes
        /// only when it is valid. If helper circles are on, they are switched off and on again and
        /// block references are updated, then the dialog closes.
        /// </summary>
        private void btnFzyDia_Click(object sender, EventArgs e)
        {
            ParaSetupFormTwo dlg = new ParaSetupFormTwo(COL_FUZHUYUAN, fzyStrVal);
            if (DialogResult.OK == dlg.ShowDialog())//只是在这里变化，不提交值
            {
                fzyStrVal = dlg.GetResultValue();
                changed_fuzhuyuan_dia = true;
                btnFzyDia.Text = "直径:" + fzyStrVal;

                double tmpVal;
                bool r = PublicData.IsVaildFuZhuYuan(fzyStrVal, out tmpVal);
                if (r)
                {
                    PublicData.Pub_FuZhuXian_DbVal = tmpVal;
                    SkCadUtil.WriteMessage(String.Format("辅助圆{0}设置成功\n", tmpVal));

                    if (ckFuZhuYuan.Checked) //如果界面打开的话
                    {
                        SkCadUtil.SendCmd("skf0", true);
                        SkCadUtil.SendCmd("skf1", true);
                        SkBlockHelper.UpdateBlockRefrence();
                        this.DialogResult = DialogResult.Cancel;
                    }
                }
            }
        }

        private void ckAutoNamed_CheckedChanged(object sender, EventArgs e)
        {
            String s = ckAutoNamed.Checked ? "开启" : "关闭";
            SkCadUtil.WriteMessage("自动编号已" + s + "\n");
        }

        private void ckHideNoInChart_CheckedChanged(object sender, EventArgs e)
        {
            // Checked hides the numbers, so each layer's points are passed a visibility of not
            // Checked.
            var db = SkCadUtil.GetWorkingDatabase();
            int counter = 0;

            foreach (SkLayerProperty layer in PublicData.Pub_AllLayerNameLst)
            {
                var lst = BllHelper.GetMeasurePointsByLayerName(layer.LayerName, false);
                SkEntityHelper.BatchProcessPointVisible(db, lst, !ckHideNoInChart.Checked);
                // Counts the points whose numbers were hidden or shown.
                counter += lst.Count;
            }

            SkCadUtil.GetEditor().UpdateScreen();

            String str = ckHideNoInChart.Checked ? "隐藏" : "显示";
            SkCadUtil.WriteMessage(String.Format("{0}个测点编号被{1}\n", counter, str));
        }

        private void btnPointToTop_Click(object sender, EventArgs e)
        {
            // Sends every listed layer to the top in list order.
            var db = SkCadUtil.GetWorkingDatabase();
            foreach (var layer in PublicData.Pub_AllLayerNameLst)
            {
                SkLayerHelper.SetLayersToTop(db, layer.LayerName);
            }
            SkCadUtil.WriteMessage("所有测点层置顶已完成\n");
        }

        private void btnMakeTuli_Click(object sender, EventArgs e)
        {
            ResultTypeValue = PLACE_TULI;
            this.DialogResult = DialogResult.OK;
        }

        private void btnMakeZbz_Click(object sender, EventArgs e)
        {
            ResultTypeValue = PLACE_ZhiBeiZheng;
            this.DialogResult = DialogResult.OK;
        }

        public bool IsAutoPointNamed()
        {
            return ckAutoNamed.Checked;
        }

        /// <summary>
        /// A block's layer is found by adding "$" before the block name, and the layer's Cmd1 as an
        /// int is the counter key. For example, prefix "CX", Cmd1 "2" and counter 5 give "CX5". The
        /// result is empty when auto-numbering is off or no layer matches.
        /// </summary>
        public string GetCurPointNo(string blkName)
        {
            var layer = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, "$" + blkName);
            if (layer != null && ckAutoNamed.Checked)
            {
                int index = Convert.ToInt32(layer.Cmd1);
                return string.Format("{0}{1}", layer.NamePreStr, this.curPointNumDic[index]);
            }
            else return String.Empty;
        }

        public void SetNextPointNum(string blkName)
        {
            var layer = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, "$" + blkName);
            // The north arrow has no Cmd1 number and no counter, so it advances nothing.
            int index;
            // Counter key n matches grid row n - 1, the same mapping Load used to build the rows.
            if (layer != null && ckAutoNamed.Checked && int.TryParse(layer.Cmd1, out index))
            {
                curPointNumDic[index] += 1;
                dataGridView1.Rows[index - 1].Cells[COL_CUR_NUM].Value = curPointNumDic[index];
            }
        }

        public bool IsBlkImported()
        {
            return this.hasImportBlk;
        }

        public void SetBlkImportState(bool state)
        {
            this.hasImportBlk = state;
        }

        /// <summary>
        /// 处理方位角度测点
        /// </summary>
        /// <param name="blkName"></param>
        /// <param name="layerId"></param>
        /// <param name="bref"></param>
        /// <param name="aref"></param>
        /// <returns></returns>
        public bool ProcessRotaryBlk(string blkName, ObjectId layerId, BlockReference bref,
            AttributeReference aref)
        {
            var layer = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst,
                "$" + blkName);
            //xj_fyjx  xj_jjx
            if (layer != null && layer.PlaceMode == (int)MeasPointPlaceMode.ROTARY)
            {
                RotaryBlockJig jig = new RotaryBlockJig(
                    layerId, bref, aref, "请移动鼠标旋转测点", bref.Position);
                PromptResult pr = SkCadUtil.GetEditor().Drag(jig);
                if (pr.Status == PromptStatus.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        public void ProcessBlockPlaceFinished(string blkName)
        {
            // MeasurePointCount counts placed blocks, leaving out any block whose name contains
            // the north-arrow text.
            if (!blkName.Contains("指北针"))
            {
                this.MeasurePointCount++;
            }
        }

        private void btnOnlineUpgrade_Click(object sender, EventArgs e)
        {
            PublicData.StartProcess("public",2);
        }

        private void ToolStripMenuItem_SetTopLevel_Click(object sender, EventArgs e)
        {
            // CurrentCell was set by CellMouseDown to the clicked first-column cell, so this row
            // index is also the index into the shared list.
            var rowIndex = dataGridView1.CurrentCell.RowIndex;
            if (rowIndex < 0) return;
            var db = SkCadUtil.GetWorkingDatabase();
            SkLayerHelper.SetLayersToTop(db, PublicData.Pub_AllLayerNameLst[rowIndex].LayerName);
            SkCadUtil.WriteMessage(String.Format(
                "已将\"{0}\"图层设为最上层\n", PublicData.Pub_AllLayerNameLst[rowIndex].MeasurePointName));
        }

        /// <summary>
        /// The menu is removed first and attached again only for first-column cells of data rows,
        /// so every other cell shows no menu. Moving CurrentCell tells the menu handler which row
        /// was clicked.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            dataGridView1.ContextMenuStrip = null;
            if (e.ColumnIndex !=0 || e.RowIndex < 0) return;

            dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            dataGridView1.CurrentCell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }
    }
}
