/*
 * Dialog for entering the point scale: it starts from the current drawing scale and exposes the
 * accepted value through ScaleValue without writing it back.
 */
using System;
using System.Windows.Forms;
using ValdaRex.util;

namespace ValdaRex.dlg
{
    /// <summary>
    /// 测点比例设置: 比例须为正数
    /// </summary>
    public partial class GenSetupDlg : Form
    {
        public double ScaleValue { get; private set; }

        public GenSetupDlg()
        {
            InitializeComponent();
            ScaleValue = PublicData.Pub_BiLi_Scale;
            edtScale.Text = ScaleValue.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double val;
            // Empty, non-numeric, zero and negative input all keep the dialog open and leave
            // ScaleValue unchanged.
            if (!double.TryParse(edtScale.Text.Trim(), out val) || val <= 0)
            {
                MsgBox.Error(edtScale.Text.Trim() + "不是有效的比例值!");
                return;
            }
            ScaleValue = val;
            this.DialogResult = DialogResult.OK;
        }
    }
}
