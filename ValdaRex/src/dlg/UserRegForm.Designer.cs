namespace ValdaRex.dlg
{
    partial class UserRegForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.edtMachineCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edtUserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edtPhoneNum = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.edtCompanyName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edtRegDatetime = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.edtVerfyState = new System.Windows.Forms.TextBox();
            this.btnReg = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 35);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "机器码：";
            // 
            // edtMachineCode
            // 
            this.edtMachineCode.Location = new System.Drawing.Point(115, 30);
            this.edtMachineCode.Margin = new System.Windows.Forms.Padding(4);
            this.edtMachineCode.Name = "edtMachineCode";
            this.edtMachineCode.ReadOnly = true;
            this.edtMachineCode.Size = new System.Drawing.Size(321, 25);
            this.edtMachineCode.TabIndex = 1;
            this.edtMachineCode.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 69);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "用户名：";
            // 
            // edtUserName
            // 
            this.edtUserName.Location = new System.Drawing.Point(115, 64);
            this.edtUserName.Margin = new System.Windows.Forms.Padding(4);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new System.Drawing.Size(321, 25);
            this.edtUserName.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 102);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "手机号：";
            // 
            // edtPhoneNum
            // 
            this.edtPhoneNum.Location = new System.Drawing.Point(115, 98);
            this.edtPhoneNum.Margin = new System.Windows.Forms.Padding(4);
            this.edtPhoneNum.Name = "edtPhoneNum";
            this.edtPhoneNum.Size = new System.Drawing.Size(321, 25);
            this.edtPhoneNum.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 136);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 15);
            this.label4.TabIndex = 0;
            this.label4.Text = "公司名称：";
            // 
            // edtCompanyName
            // 
            this.edtCompanyName.Location = new System.Drawing.Point(115, 131);
            this.edtCompanyName.Margin = new System.Windows.Forms.Padding(4);
            this.edtCompanyName.Name = "edtCompanyName";
            this.edtCompanyName.Size = new System.Drawing.Size(321, 25);
            this.edtCompanyName.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 170);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 15);
            this.label5.TabIndex = 0;
            this.label5.Text = "注册时间：";
            // 
            // edtRegDatetime
            // 
            this.edtRegDatetime.Location = new System.Drawing.Point(115, 165);
            this.edtRegDatetime.Margin = new System.Windows.Forms.Padding(4);
            this.edtRegDatetime.Name = "edtRegDatetime";
            this.edtRegDatetime.ReadOnly = true;
            this.edtRegDatetime.Size = new System.Drawing.Size(321, 25);
            this.edtRegDatetime.TabIndex = 1;
            this.edtRegDatetime.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 204);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 15);
            this.label6.TabIndex = 0;
            this.label6.Text = "审核状态：";
            // 
            // edtVerfyState
            // 
            this.edtVerfyState.Location = new System.Drawing.Point(115, 199);
            this.edtVerfyState.Margin = new System.Windows.Forms.Padding(4);
            this.edtVerfyState.Name = "edtVerfyState";
            this.edtVerfyState.ReadOnly = true;
            this.edtVerfyState.Size = new System.Drawing.Size(321, 25);
            this.edtVerfyState.TabIndex = 1;
            this.edtVerfyState.TabStop = false;
            // 
            // btnReg
            // 
            this.btnReg.Location = new System.Drawing.Point(259, 245);
            this.btnReg.Margin = new System.Windows.Forms.Padding(4);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(81, 29);
            this.btnReg.TabIndex = 5;
            this.btnReg.Text = "注册";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(356, 245);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 29);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // UserRegForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 291);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnReg);
            this.Controls.Add(this.edtVerfyState);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.edtRegDatetime);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.edtCompanyName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.edtPhoneNum);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.edtUserName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.edtMachineCode);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserRegForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户注册（恒岳监测CAD插件）";
            this.Load += new System.EventHandler(this.UserRegForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edtMachineCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edtUserName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edtPhoneNum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox edtCompanyName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edtRegDatetime;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox edtVerfyState;
        private System.Windows.Forms.Button btnReg;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Timer timer1;
    }
}
