namespace ValdaRex.dlg
{
    public partial class ParaSetupFormOne
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBatchEditNamePre = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.edtNamePre = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.btnReNamed = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.edtPointTypeName = new System.Windows.Forms.TextBox();
            this.btnSetNamePre = new System.Windows.Forms.Button();
            this.btnCancelNamed = new System.Windows.Forms.Button();
            this.btnCustNamed = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnBatchEditNamePre
            // 
            this.btnBatchEditNamePre.Location = new System.Drawing.Point(232, 102);
            this.btnBatchEditNamePre.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnBatchEditNamePre.Name = "btnBatchEditNamePre";
            this.btnBatchEditNamePre.Size = new System.Drawing.Size(208, 30);
            this.btnBatchEditNamePre.TabIndex = 0;
            this.btnBatchEditNamePre.Text = "批量修改测点编号前缀";
            this.btnBatchEditNamePre.UseVisualStyleBackColor = true;
            this.btnBatchEditNamePre.Click += new System.EventHandler(this.btnBatchEditNamePre_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 66);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "编号前缀";
            // 
            // edtNamePre
            // 
            this.edtNamePre.Location = new System.Drawing.Point(97, 61);
            this.edtNamePre.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.edtNamePre.Name = "edtNamePre";
            this.edtNamePre.Size = new System.Drawing.Size(341, 25);
            this.edtNamePre.TabIndex = 2;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(340, 226);
            this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 29);
            this.button2.TabIndex = 4;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // btnReNamed
            // 
            this.btnReNamed.Location = new System.Drawing.Point(16, 139);
            this.btnReNamed.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnReNamed.Name = "btnReNamed";
            this.btnReNamed.Size = new System.Drawing.Size(208, 30);
            this.btnReNamed.TabIndex = 0;
            this.btnReNamed.Text = "本类型测点重新编号";
            this.btnReNamed.UseVisualStyleBackColor = true;
            this.btnReNamed.Click += new System.EventHandler(this.btnReNamed_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 24);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "测点类别";
            // 
            // edtPointTypeName
            // 
            this.edtPointTypeName.Location = new System.Drawing.Point(97, 21);
            this.edtPointTypeName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.edtPointTypeName.Name = "edtPointTypeName";
            this.edtPointTypeName.Size = new System.Drawing.Size(341, 25);
            this.edtPointTypeName.TabIndex = 2;
            // 
            // btnSetNamePre
            // 
            this.btnSetNamePre.Location = new System.Drawing.Point(16, 102);
            this.btnSetNamePre.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSetNamePre.Name = "btnSetNamePre";
            this.btnSetNamePre.Size = new System.Drawing.Size(208, 30);
            this.btnSetNamePre.TabIndex = 0;
            this.btnSetNamePre.Text = "设置测点前缀字符";
            this.btnSetNamePre.UseVisualStyleBackColor = true;
            this.btnSetNamePre.Click += new System.EventHandler(this.btnSetNamePre_Click);
            // 
            // btnCancelNamed
            // 
            this.btnCancelNamed.Location = new System.Drawing.Point(232, 140);
            this.btnCancelNamed.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancelNamed.Name = "btnCancelNamed";
            this.btnCancelNamed.Size = new System.Drawing.Size(208, 30);
            this.btnCancelNamed.TabIndex = 0;
            this.btnCancelNamed.Text = "取消编号";
            this.btnCancelNamed.UseVisualStyleBackColor = true;
            this.btnCancelNamed.Click += new System.EventHandler(this.btnCancelNamed_Click);
            // 
            // btnCustNamed
            // 
            this.btnCustNamed.Location = new System.Drawing.Point(16, 177);
            this.btnCustNamed.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCustNamed.Name = "btnCustNamed";
            this.btnCustNamed.Size = new System.Drawing.Size(208, 30);
            this.btnCustNamed.TabIndex = 0;
            this.btnCustNamed.Text = "按拾取顺序编号";
            this.btnCustNamed.UseVisualStyleBackColor = true;
            this.btnCustNamed.Click += new System.EventHandler(this.btnCustNamed_Click);
            // 
            // ParaSetupFormOne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 265);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.edtPointTypeName);
            this.Controls.Add(this.edtNamePre);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSetNamePre);
            this.Controls.Add(this.btnCancelNamed);
            this.Controls.Add(this.btnCustNamed);
            this.Controls.Add(this.btnReNamed);
            this.Controls.Add(this.btnBatchEditNamePre);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParaSetupFormOne";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "编号管理";
            this.Load += new System.EventHandler(this.ParaSetupFormOne_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ParaSetupFormOne_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnBatchEditNamePre;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edtNamePre;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnReNamed;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edtPointTypeName;
        private System.Windows.Forms.Button btnSetNamePre;
        private System.Windows.Forms.Button btnCancelNamed;
        private System.Windows.Forms.Button btnCustNamed;
    }
}
