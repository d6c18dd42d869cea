using GenLibEx.IniFile;
using System.Diagnostics;
using System.Windows.Forms;
using System;

namespace ValdaRex.dlg
{
    partial class LayerPropertyForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            Debug.WriteLine(string.Format("{0}窗体释放Dispose;{1}\n", this.GetHashCode(), disposing));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(LayerPropertyForm));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_SetTopLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnExportXY = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.btnTaskCalc = new System.Windows.Forms.Button();
            this.btnZoomSetup = new System.Windows.Forms.Button();
            this.btnMakeTuli = new System.Windows.Forms.Button();
            this.btnDelEntitys = new System.Windows.Forms.Button();
            this.btnAjustTextPos = new System.Windows.Forms.Button();
            this.btnUserReg = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnFzyDia = new System.Windows.Forms.Button();
            this.ckFuZhuYuan = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.edtCmdText = new System.Windows.Forms.TextBox();
            this.ckAutoNamed = new System.Windows.Forms.CheckBox();
            this.ckHideNoInChart = new System.Windows.Forms.CheckBox();
            this.btnPointToTop = new System.Windows.Forms.Button();
            this.btnMakeZbz = new System.Windows.Forms.Button();
            this.btnOnlineUpgrade = new System.Windows.Forms.Button();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.layerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImageCol = new System.Windows.Forms.DataGridViewImageColumn();
            this.CodeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CustCmdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PointName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NoPre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CurNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.layerName,
            this.ImageCol,
            this.CodeName,
            this.CustCmdName,
            this.PointName,
            this.NoPre,
            this.CurNum});
            this.dataGridView1.Location = new System.Drawing.Point(-3, 132);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.Size = new System.Drawing.Size(1035, 452);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_SetTopLevel});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(199, 28);
            // 
            // ToolStripMenuItem_SetTopLevel
            // 
            this.ToolStripMenuItem_SetTopLevel.Name = "ToolStripMenuItem_SetTopLevel";
            this.ToolStripMenuItem_SetTopLevel.Size = new System.Drawing.Size(198, 24);
            this.ToolStripMenuItem_SetTopLevel.Text = "此图层设为最上层";
            this.ToolStripMenuItem_SetTopLevel.Click += new System.EventHandler(this.ToolStripMenuItem_SetTopLevel_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "1_围护顶部.png");
            this.imageList1.Images.SetKeyName(1, "2_围护测斜.png");
            this.imageList1.Images.SetKeyName(2, "3_土体测斜.png");
            this.imageList1.Images.SetKeyName(3, "4_立柱桩.png");
            this.imageList1.Images.SetKeyName(4, "5_支撑轴力.png");
            this.imageList1.Images.SetKeyName(5, "6_坑外潜水.png");
            this.imageList1.Images.SetKeyName(6, "7_坑内潜水.png");
            this.imageList1.Images.SetKeyName(7, "8_外承压水.png");
            this.imageList1.Images.SetKeyName(8, "9_内承压水.png");
            this.imageList1.Images.SetKeyName(9, "10_分层沉降.png");
            this.imageList1.Images.SetKeyName(10, "11_坑底回弹.png");
            this.imageList1.Images.SetKeyName(11, "12_土压力.png");
            this.imageList1.Images.SetKeyName(12, "13_水压力.png");
            this.imageList1.Images.SetKeyName(13, "14_围檩内力.png");
            this.imageList1.Images.SetKeyName(14, "15_桩身应力.png");
            this.imageList1.Images.SetKeyName(15, "16_地墙应力.png");
            this.imageList1.Images.SetKeyName(16, "17_立柱内力.png");
            this.imageList1.Images.SetKeyName(17, "18_锚杆拉力.png");
            this.imageList1.Images.SetKeyName(18, "19_土钉拉力.png");
            this.imageList1.Images.SetKeyName(19, "20_围护裂缝.png");
            this.imageList1.Images.SetKeyName(20, "21_地表.png");
            this.imageList1.Images.SetKeyName(21, "22_建筑物.png");
            this.imageList1.Images.SetKeyName(22, "23_构筑物.png");
            this.imageList1.Images.SetKeyName(23, "24_煤气管线.png");
            this.imageList1.Images.SetKeyName(24, "25_信息管线.png");
            this.imageList1.Images.SetKeyName(25, "26_污水管线.png");
            this.imageList1.Images.SetKeyName(26, "27_雨水管线.png");
            this.imageList1.Images.SetKeyName(27, "28_上水管线.png");
            this.imageList1.Images.SetKeyName(28, "29_电力管线.png");
            this.imageList1.Images.SetKeyName(29, "30_天然气管线.png");
            this.imageList1.Images.SetKeyName(30, "31_电话管线.png");
            this.imageList1.Images.SetKeyName(31, "32_原水管线.png");
            this.imageList1.Images.SetKeyName(32, "33_道路.png");
            this.imageList1.Images.SetKeyName(33, "34_高架.png");
            this.imageList1.Images.SetKeyName(34, "35_河堤.png");
            this.imageList1.Images.SetKeyName(35, "36_电线杆.png");
            this.imageList1.Images.SetKeyName(36, "37_建筑倾斜.png");
            this.imageList1.Images.SetKeyName(37, "38_建筑裂缝.png");
            this.imageList1.Images.SetKeyName(38, "39_地表裂缝.png");
            // 
            // btnExportXY
            // 
            this.btnExportXY.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnExportXY.ImageIndex = 2;
            this.btnExportXY.ImageList = this.imageList2;
            this.btnExportXY.Location = new System.Drawing.Point(5, 12);
            this.btnExportXY.Margin = new System.Windows.Forms.Padding(4);
            this.btnExportXY.Name = "btnExportXY";
            this.btnExportXY.Size = new System.Drawing.Size(105, 64);
            this.btnExportXY.TabIndex = 6;
            this.btnExportXY.Text = "坐标导出";
            this.btnExportXY.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnExportXY.UseVisualStyleBackColor = true;
            this.btnExportXY.Click += new System.EventHandler(this.btnExportXY_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "delete-icon-24.png");
            this.imageList2.Images.SetKeyName(1, "edit-icon-24.png");
            this.imageList2.Images.SetKeyName(2, "excel-icon-24.png");
            this.imageList2.Images.SetKeyName(3, "scale-icon-24.png");
            this.imageList2.Images.SetKeyName(4, "compass-icon-24.png");
            this.imageList2.Images.SetKeyName(5, "layer-icon-24.png");
            this.imageList2.Images.SetKeyName(6, "tuli-icon-24.png");
            this.imageList2.Images.SetKeyName(7, "workload-icon-24.png");
            // 
            // btnTaskCalc
            // 
            this.btnTaskCalc.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnTaskCalc.ImageIndex = 7;
            this.btnTaskCalc.ImageList = this.imageList2;
            this.btnTaskCalc.Location = new System.Drawing.Point(112, 12);
            this.btnTaskCalc.Margin = new System.Windows.Forms.Padding(4);
            this.btnTaskCalc.Name = "btnTaskCalc";
            this.btnTaskCalc.Size = new System.Drawing.Size(105, 64);
            this.btnTaskCalc.TabIndex = 6;
            this.btnTaskCalc.Text = "工作量统计";
            this.btnTaskCalc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTaskCalc.UseVisualStyleBackColor = true;
            this.btnTaskCalc.Click += new System.EventHandler(this.btnTaskCalc_Click);
            // 
            // btnZoomSetup
            // 
            this.btnZoomSetup.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnZoomSetup.ImageIndex = 3;
            this.btnZoomSetup.ImageList = this.imageList2;
            this.btnZoomSetup.Location = new System.Drawing.Point(572, 12);
            this.btnZoomSetup.Margin = new System.Windows.Forms.Padding(4);
            this.btnZoomSetup.Name = "btnZoomSetup";
            this.btnZoomSetup.Size = new System.Drawing.Size(111, 64);
            this.btnZoomSetup.TabIndex = 6;
            this.btnZoomSetup.Text = "测点比例";
            this.btnZoomSetup.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnZoomSetup.UseVisualStyleBackColor = true;
            this.btnZoomSetup.Click += new System.EventHandler(this.btnZoomSetup_Click);
            // 
            // btnMakeTuli
            // 
            this.btnMakeTuli.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMakeTuli.ImageIndex = 6;
            this.btnMakeTuli.ImageList = this.imageList2;
            this.btnMakeTuli.Location = new System.Drawing.Point(921, 12);
            this.btnMakeTuli.Margin = new System.Windows.Forms.Padding(4);
            this.btnMakeTuli.Name = "btnMakeTuli";
            this.btnMakeTuli.Size = new System.Drawing.Size(111, 64);
            this.btnMakeTuli.TabIndex = 6;
            this.btnMakeTuli.Text = "生成图例";
            this.btnMakeTuli.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMakeTuli.UseVisualStyleBackColor = true;
            this.btnMakeTuli.Click += new System.EventHandler(this.btnMakeTuli_Click);
            // 
            // btnDelEntitys
            // 
            this.btnDelEntitys.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnDelEntitys.ImageIndex = 0;
            this.btnDelEntitys.ImageList = this.imageList2;
            this.btnDelEntitys.Location = new System.Drawing.Point(239, 12);
            this.btnDelEntitys.Margin = new System.Windows.Forms.Padding(4);
            this.btnDelEntitys.Name = "btnDelEntitys";
            this.btnDelEntitys.Size = new System.Drawing.Size(103, 64);
            this.btnDelEntitys.TabIndex = 6;
            this.btnDelEntitys.Text = "智能删除";
            this.btnDelEntitys.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDelEntitys.UseVisualStyleBackColor = true;
            this.btnDelEntitys.Click += new System.EventHandler(this.btnDelEntitys_Click);
            // 
            // btnAjustTextPos
            // 
            this.btnAjustTextPos.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAjustTextPos.ImageIndex = 1;
            this.btnAjustTextPos.ImageList = this.imageList2;
            this.btnAjustTextPos.Location = new System.Drawing.Point(343, 12);
            this.btnAjustTextPos.Margin = new System.Windows.Forms.Padding(4);
            this.btnAjustTextPos.Name = "btnAjustTextPos";
            this.btnAjustTextPos.Size = new System.Drawing.Size(103, 64);
            this.btnAjustTextPos.TabIndex = 6;
            this.btnAjustTextPos.Text = "调整文字";
            this.btnAjustTextPos.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAjustTextPos.UseVisualStyleBackColor = true;
            this.btnAjustTextPos.Click += new System.EventHandler(this.btnAjustTextPos_Click);
            // 
            // btnUserReg
            // 
            this.btnUserReg.BackColor = System.Drawing.Color.Thistle;
            this.btnUserReg.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUserReg.Location = new System.Drawing.Point(667, 606);
            this.btnUserReg.Margin = new System.Windows.Forms.Padding(4);
            this.btnUserReg.Name = "btnUserReg";
            this.btnUserReg.Size = new System.Drawing.Size(100, 48);
            this.btnUserReg.TabIndex = 9;
            this.btnUserReg.Text = "注册";
            this.btnUserReg.UseVisualStyleBackColor = false;
            this.btnUserReg.Click += new System.EventHandler(this.btnUserReg_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(5, 598);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(1037, 2);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.Thistle;
            this.btnExit.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExit.Location = new System.Drawing.Point(934, 606);
            this.btnExit.Margin = new System.Windows.Forms.Padding(4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 48);
            this.btnExit.TabIndex = 9;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(7, 86);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(1035, 2);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnFzyDia);
            this.panel1.Controls.Add(this.ckFuZhuYuan);
            this.panel1.Location = new System.Drawing.Point(689, 12);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(110, 63);
            this.panel1.TabIndex = 12;
            // 
            // btnFzyDia
            // 
            this.btnFzyDia.Location = new System.Drawing.Point(4, 31);
            this.btnFzyDia.Margin = new System.Windows.Forms.Padding(4);
            this.btnFzyDia.Name = "btnFzyDia";
            this.btnFzyDia.Size = new System.Drawing.Size(100, 29);
            this.btnFzyDia.TabIndex = 1;
            this.btnFzyDia.Text = "直径:25";
            this.btnFzyDia.UseVisualStyleBackColor = true;
            this.btnFzyDia.Click += new System.EventHandler(this.btnFzyDia_Click);
            // 
            // ckFuZhuYuan
            // 
            this.ckFuZhuYuan.AutoSize = true;
            this.ckFuZhuYuan.Location = new System.Drawing.Point(13, 8);
            this.ckFuZhuYuan.Margin = new System.Windows.Forms.Padding(4);
            this.ckFuZhuYuan.Name = "ckFuZhuYuan";
            this.ckFuZhuYuan.Size = new System.Drawing.Size(74, 19);
            this.ckFuZhuYuan.TabIndex = 0;
            this.ckFuZhuYuan.Text = "辅助圆";
            this.ckFuZhuYuan.UseVisualStyleBackColor = true;
            this.ckFuZhuYuan.CheckedChanged += new System.EventHandler(this.ckFuZhuYuan_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 625);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 15);
            this.label1.TabIndex = 13;
            this.label1.Text = "命令:";
            // 
            // edtCmdText
            // 
            this.edtCmdText.Enabled = false;
            this.edtCmdText.Location = new System.Drawing.Point(71, 620);
            this.edtCmdText.Margin = new System.Windows.Forms.Padding(4);
            this.edtCmdText.Name = "edtCmdText";
            this.edtCmdText.Size = new System.Drawing.Size(96, 25);
            this.edtCmdText.TabIndex = 14;
            // 
            // ckAutoNamed
            // 
            this.ckAutoNamed.AutoSize = true;
            this.ckAutoNamed.Checked = true;
            this.ckAutoNamed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAutoNamed.Location = new System.Drawing.Point(9, 105);
            this.ckAutoNamed.Margin = new System.Windows.Forms.Padding(4);
            this.ckAutoNamed.Name = "ckAutoNamed";
            this.ckAutoNamed.Size = new System.Drawing.Size(239, 19);
            this.ckAutoNamed.TabIndex = 16;
            this.ckAutoNamed.Text = "布点同时自动依次设置测点编号";
            this.ckAutoNamed.UseVisualStyleBackColor = true;
            this.ckAutoNamed.CheckedChanged += new System.EventHandler(this.ckAutoNamed_CheckedChanged);
            // 
            // ckHideNoInChart
            // 
            this.ckHideNoInChart.AutoSize = true;
            this.ckHideNoInChart.Location = new System.Drawing.Point(281, 105);
            this.ckHideNoInChart.Margin = new System.Windows.Forms.Padding(4);
            this.ckHideNoInChart.Name = "ckHideNoInChart";
            this.ckHideNoInChart.Size = new System.Drawing.Size(194, 19);
            this.ckHideNoInChart.TabIndex = 16;
            this.ckHideNoInChart.Text = "在图纸上隐藏测点的编号";
            this.ckHideNoInChart.UseVisualStyleBackColor = true;
            this.ckHideNoInChart.CheckedChanged += new System.EventHandler(this.ckHideNoInChart_CheckedChanged);
            // 
            // btnPointToTop
            // 
            this.btnPointToTop.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnPointToTop.ImageIndex = 5;
            this.btnPointToTop.ImageList = this.imageList2;
            this.btnPointToTop.Location = new System.Drawing.Point(447, 12);
            this.btnPointToTop.Margin = new System.Windows.Forms.Padding(4);
            this.btnPointToTop.Name = "btnPointToTop";
            this.btnPointToTop.Size = new System.Drawing.Size(103, 64);
            this.btnPointToTop.TabIndex = 6;
            this.btnPointToTop.Text = "测点\r\n图层前置";
            this.btnPointToTop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPointToTop.UseVisualStyleBackColor = true;
            this.btnPointToTop.Click += new System.EventHandler(this.btnPointToTop_Click);
            // 
            // btnMakeZbz
            // 
            this.btnMakeZbz.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMakeZbz.ImageIndex = 4;
            this.btnMakeZbz.ImageList = this.imageList2;
            this.btnMakeZbz.Location = new System.Drawing.Point(808, 12);
            this.btnMakeZbz.Margin = new System.Windows.Forms.Padding(4);
            this.btnMakeZbz.Name = "btnMakeZbz";
            this.btnMakeZbz.Size = new System.Drawing.Size(111, 64);
            this.btnMakeZbz.TabIndex = 17;
            this.btnMakeZbz.Text = "生成指北针";
            this.btnMakeZbz.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMakeZbz.UseVisualStyleBackColor = true;
            this.btnMakeZbz.Click += new System.EventHandler(this.btnMakeZbz_Click);
            // 
            // btnOnlineUpgrade
            // 
            this.btnOnlineUpgrade.BackColor = System.Drawing.Color.Thistle;
            this.btnOnlineUpgrade.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOnlineUpgrade.Location = new System.Drawing.Point(786, 606);
            this.btnOnlineUpgrade.Margin = new System.Windows.Forms.Padding(4);
            this.btnOnlineUpgrade.Name = "btnOnlineUpgrade";
            this.btnOnlineUpgrade.Size = new System.Drawing.Size(132, 48);
            this.btnOnlineUpgrade.TabIndex = 18;
            this.btnOnlineUpgrade.Text = "在线更新";
            this.btnOnlineUpgrade.UseVisualStyleBackColor = false;
            this.btnOnlineUpgrade.Click += new System.EventHandler(this.btnOnlineUpgrade_Click);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "颜色";
            this.dataGridViewImageColumn1.MinimumWidth = 6;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn1.Width = 60;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.HeaderText = "颜色";
            this.dataGridViewImageColumn2.MinimumWidth = 6;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn2.Width = 125;
            // 
            // layerName
            // 
            this.layerName.HeaderText = "图层名称";
            this.layerName.MinimumWidth = 6;
            this.layerName.Name = "layerName";
            this.layerName.ReadOnly = true;
            this.layerName.Width = 130;
            // 
            // ImageCol
            // 
            this.ImageCol.HeaderText = "图例";
            this.ImageCol.MinimumWidth = 6;
            this.ImageCol.Name = "ImageCol";
            this.ImageCol.ReadOnly = true;
            this.ImageCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ImageCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ImageCol.Width = 80;
            // 
            // CodeName
            // 
            this.CodeName.HeaderText = "命令";
            this.CodeName.MinimumWidth = 6;
            this.CodeName.Name = "CodeName";
            this.CodeName.ReadOnly = true;
            this.CodeName.Width = 80;
            // 
            // CustCmdName
            // 
            this.CustCmdName.HeaderText = "自定义命令";
            this.CustCmdName.MinimumWidth = 6;
            this.CustCmdName.Name = "CustCmdName";
            this.CustCmdName.ReadOnly = true;
            this.CustCmdName.Width = 90;
            // 
            // PointName
            // 
            this.PointName.HeaderText = "监测点名称";
            this.PointName.MinimumWidth = 6;
            this.PointName.Name = "PointName";
            this.PointName.ReadOnly = true;
            this.PointName.Width = 180;
            // 
            // NoPre
            // 
            this.NoPre.HeaderText = "编号管理";
            this.NoPre.MinimumWidth = 6;
            this.NoPre.Name = "NoPre";
            this.NoPre.ReadOnly = true;
            this.NoPre.Width = 120;
            // 
            // CurNum
            // 
            this.CurNum.HeaderText = "测点序号";
            this.CurNum.MinimumWidth = 6;
            this.CurNum.Name = "CurNum";
            this.CurNum.ReadOnly = true;
            this.CurNum.Width = 80;
            // 
            // LayerPropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1041, 662);
            this.Controls.Add(this.btnOnlineUpgrade);
            this.Controls.Add(this.btnMakeZbz);
            this.Controls.Add(this.ckHideNoInChart);
            this.Controls.Add(this.ckAutoNamed);
            this.Controls.Add(this.edtCmdText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnUserReg);
            this.Controls.Add(this.btnTaskCalc);
            this.Controls.Add(this.btnAjustTextPos);
            this.Controls.Add(this.btnDelEntitys);
            this.Controls.Add(this.btnMakeTuli);
            this.Controls.Add(this.btnPointToTop);
            this.Controls.Add(this.btnZoomSetup);
            this.Controls.Add(this.btnExportXY);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayerPropertyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "层属性设置";
            this.Load += new System.EventHandler(this.LayerPropertyForm_Load);
            this.Shown += new System.EventHandler(this.LayerPropertyForm_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LayerPropertyForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DataGridView dataGridView1;
        private ImageList imageList1;
        private ImageList imageList2;
        private Button btnExportXY;
        private Button btnTaskCalc;
        private Button btnZoomSetup;
        private Button btnMakeTuli;
        private Button btnDelEntitys;
        private Button btnAjustTextPos;
        private Button btnUserReg;
        private GroupBox groupBox2;
        private Button btnExit;
        private GroupBox groupBox1;
        private Panel panel1;
        private Label label1;
        private TextBox edtCmdText;
        private Button btnFzyDia;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private CheckBox ckFuZhuYuan;
        private CheckBox ckAutoNamed;
        private CheckBox ckHideNoInChart;
        private Button btnPointToTop;
        private Button btnMakeZbz;
        private Button btnOnlineUpgrade;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ToolStripMenuItem_SetTopLevel;
        private DataGridViewTextBoxColumn layerName;
        private DataGridViewImageColumn ImageCol;
        private DataGridViewTextBoxColumn CodeName;
        private DataGridViewTextBoxColumn CustCmdName;
        private DataGridViewTextBoxColumn PointName;
        private DataGridViewTextBoxColumn NoPre;
        private DataGridViewTextBoxColumn CurNum;
    }
}
