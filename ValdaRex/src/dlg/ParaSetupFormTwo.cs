/*
 * Small dialog that edits one text value for a LayerPropertyForm column, chosen by the type passed
 * to the constructor. The type sets the title and label and decides how btnOK_Click validates the
 * text. COL_CUR_NUM needs a non-negative integer, COL_FUZHUYUAN needs a number not below
 * PublicData.FUZHUYUAN_MIN_DIA, and any other type accepts any text. The caller reads the trimmed
 * text through GetResultValue after an OK result.
 */
using System;
using System.Windows.Forms;
using ValdaRex.util;

namespace ValdaRex.dlg
{
    public partial class ParaSetupFormTwo : Form
    {
        private int ntype;
        public ParaSetupFormTwo(int type, string content)
        {
            InitializeComponent();
            ntype = type;
            // Any other type keeps the designer's title and label text.
            if (type == LayerPropertyForm.COL_CUST_CMD)
            {
                this.Text = "自定义命令设置";
                lbMsg.Text = "自定义命令:";
            }
            else if (type == LayerPropertyForm.COL_CUR_NUM)
            {
                this.Text = "测点序号设置";
                lbMsg.Text = "测点序号:";
            }
            else if (type == LayerPropertyForm.COL_FUZHUYUAN)
            {
                this.Text = "辅助圆直径设置";
                lbMsg.Text = "辅助圆直径:";
            }
            this.edtValue.Text = content;
        }

        public string GetResultValue()
        {
            return this.edtValue.Text.Trim();
        }

        private void edtValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter runs the same validation as the OK button; the handler reads neither
                // argument, so null is accepted.
                btnOK_Click(this, null);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (ntype == LayerPropertyForm.COL_CUR_NUM)
            {
                int nval = 0;
                // "-3" parses and is then refused below, while "3.5" or a blank box fails parsing.
                // nval is only checked here; GetResultValue returns the text.
                bool bFlag = int.TryParse(this.edtValue.Text.Trim(), out nval);
                if (!bFlag)
                {
                    MsgBox.Error(this.edtValue.Text.Trim() + "不是一个有效的整数值!");
                    return;
                }
                if (nval < 0)
                {
                    MsgBox.Error("测点序号不能为负数值!");
                    return;
                }
            }
            else if (ntype == LayerPropertyForm.COL_FUZHUYUAN)
            {
                double nval = 0;
                // Parses with the current culture, so the accepted decimal separator follows the
                // system settings.
                bool bFlag = double.TryParse(this.edtValue.Text.Trim(), out nval);
                if (!bFlag)
                {
                    MsgBox.Error(this.edtValue.Text.Trim() + "不是一个有效的浮点数!");
                    return;
                }
                // Exactly the lower limit is accepted.
                if (nval < PublicData.FUZHUYUAN_MIN_DIA)
                {
                    MsgBox.Error("辅助圆直径不能小于2.0m!");
                    return;
                }
            }

            // Reached only for valid input; types other than the two checked ones close with OK at
            // once.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void ParaSetupFormTwo_Load(object sender, EventArgs e)
        {
            
        }

        private void ParaSetupFormTwo_Shown(object sender, EventArgs e)
        {
            // Done on Shown rather than Load so the focus and selection hold once the window is
            // visible; typing then replaces the whole old value.
            this.edtValue.SelectAll();
            this.edtValue.Focus();
        }
    }
}
