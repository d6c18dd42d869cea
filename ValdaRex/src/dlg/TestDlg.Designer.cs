namespace ValdaRex.dlg
{
    partial class TestDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TestDlg
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "TestDlg";
            this.Text = "测点类型";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
