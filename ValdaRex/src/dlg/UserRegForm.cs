/*
 * Registration dialog for the plugin. On load it shows this machine's code and any stored
 * registration, and starts a 2-second timer that calls MyNetProcess.Run with ProcessResult as the
 * callback. The register button validates the fields, sends them through WebApiCall.RegMachine and
 * locks the form once the service answers. When a result reports approval, polling stops,
 * PublicData.Pub_Reg_State is set and the dialog closes with OK.
 */
using GenSerialNum;
using ValdaRex.util;
using ValdaRex.webcall;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace ValdaRex.dlg
{
    public partial class UserRegForm : Form
    {
        /// <summary>
        /// Reset to 1 on every load and raised to 2 only when Ctrl is held; it is copied into each
        /// registration request.
        /// </summary>
        private int mode_type = 1;//1--普通注册；2--管理员注册，2 时强制更新服务器
        public static readonly string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public UserRegForm()
        {
            InitializeComponent();
            // Stores the creating thread's SynchronizationContext in shared PublicData.
            PublicData.mainThreadSynContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Trimmed, unlike the raw text that btnReg_Click sends.
        /// </summary>
        public string UserName { get { return edtUserName.Text.Trim(); } }

        /// <summary>
        /// Result codes: 1 shows the stored date as not yet reviewed. 2 stops the timer, marks the
        /// plugin registered and closes the modal dialog with OK by setting DialogResult. 0 and -2
        /// change nothing.
        /// </summary>
        private void ProcessResult(Object obj)
        {
            CustProceeObj customObj = obj as CustProceeObj;
            Debug.WriteLine(string.Format("net threadid:{0}, restype:{1}", Thread.CurrentThread.ManagedThreadId, customObj.Type));
            if (customObj.Type == 0)//update
            {
            }
            else if (customObj.Type == 1)//reg
            {
                this.edtRegDatetime.Text = PublicData.machineInfo.reg_date.ToString(DATE_FORMAT);
                this.edtVerfyState.Text = "未审核";
            }
            else if (customObj.Type == 2)//auth result
            {
                this.timer1.Stop();
                this.edtRegDatetime.Text = PublicData.machineInfo.reg_date.ToString(DATE_FORMAT);
                this.edtVerfyState.Text = "已审核";
                MsgBox.Info("你的监测CAD插件已经审核通过,感谢你的使用!");
                PublicData.Pub_Reg_State = true;
                this.DialogResult = DialogResult.OK;
            }
            else if (customObj.Type == -2)//auth wait
            {
            }
        }

        private void btnReg_Click(object sender, EventArgs e)
        {
            MachineInfo machineInfo = new MachineInfo()
            {
                machine_code = edtMachineCode.Text,
                user_name = edtUserName.Text,
                user_phone = edtPhoneNum.Text,
                user_company = edtCompanyName.Text,
                mode_type = mode_type,
            };
            // All four values must be non-blank, and whitespace alone counts as missing.
            if (!(!string.IsNullOrWhiteSpace(machineInfo.machine_code)
                    && !string.IsNullOrWhiteSpace(machineInfo.user_name)
                    && !string.IsNullOrWhiteSpace(machineInfo.user_phone)
                    && !string.IsNullOrWhiteSpace(machineInfo.user_company)))
            {
                MsgBox.Error(@"信息必须填写完整！");
                return;
            }
            else
            {
                // Eleven digits: a leading 1, then a second digit of 3, 4, 5, 7, 8 or 9.
                // "13812345678" passes, while "12812345678" and "+8613812345678" fail.
                string mPattern = @"^1[345789][0-9]{9}$";
                bool isMatch = Regex.IsMatch(machineInfo.user_phone, mPattern);
                if (!isMatch)
                {
                    MsgBox.Error(@"手机号码不正确！");
                    return;
                }

            }
            //will cause exception
            try
            {
                MachineInfo responseMachineInfo;
                ResultInfo resultInfo = WebApiCall.RegMachine(machineInfo, out responseMachineInfo);
                // Polling for approval starts as soon as the call returns. The button is disabled
                // only once the service has answered, so a failed call can be retried.
                this.timer1.Start();

                // A null result means the call failed and left its text in PublicData.Net_Err_Msg.
                // The form stays editable so the user can retry.
                if (resultInfo != null)
                {
                    this.btnReg.Enabled = false;
                    edtUserName.ReadOnly = true;
                    edtCompanyName.ReadOnly = true;
                    edtPhoneNum.ReadOnly = true;
                    SkCadUtil.WriteMessageForSafe("注册返回信息:" + resultInfo.ResultMsg+"\n");
                }
                else
                {
                    MsgBox.Error("出错了:" + PublicData.Net_Err_Msg);
                }
            }
            catch (Exception ex)
            {
                // An exception skips timer1.Start, although the timer may already be running from
                // the load handler.
                MsgBox.Error("出错了:" + ex.Message);
                return;
            }
        }

        private void UserRegForm_Load(object sender, EventArgs e)
        {
            // Polling starts on every load, before any registration is sent.
            timer1.Start();
            mode_type = 1;
            this.edtMachineCode.Text = MyComputer.GetFirstHardDiskNumberForMd5(PublicData.RegAdditionContent);
            // An existing registration is shown read-only, and registering again is disabled.
            if (PublicData.machineInfo != null)
            {
                edtUserName.Text = PublicData.machineInfo.user_name;
                edtPhoneNum.Text = PublicData.machineInfo.user_phone;
                edtCompanyName.Text = PublicData.machineInfo.user_company;
                edtRegDatetime.Text = PublicData.machineInfo.reg_date.ToString(DATE_FORMAT);
                edtVerfyState.Text = PublicData.machineInfo.run_flag ? "已审核" : "未审核";
                edtUserName.ReadOnly = true;
                edtCompanyName.ReadOnly = true;
                edtPhoneNum.ReadOnly = true;
                btnReg.Enabled = false;
            }

            // Holding Ctrl while the form loads unlocks the fields and turns the button into an
            // update sent with mode_type 2.
            if (ModifierKeys.HasFlag(Keys.Control))
            {
                edtUserName.ReadOnly = false;
                edtCompanyName.ReadOnly = false;
                edtPhoneNum.ReadOnly = false;
                mode_type = 2;
                btnReg.Text = "更新";
                btnReg.Enabled = true;
            }
        }

        /// <summary>
        /// Static, so it runs without the dialog. It also stores the machine code in
        /// PublicData.machine_code before querying the service.
        /// </summary>
        public static ResultInfo GetNetMachine(out MachineInfo machineInfo)
        {
            MachineInfo queryMachineInfo = new MachineInfo()
            {
                machine_code = GetMachineCode(),
                cad_name = SkCadUtil.GetCadInfo(),
                plug_ver = PublicData.PLUG_VER,
            };
            PublicData.machine_code = queryMachineInfo.machine_code;
            return WebApiCall.GetMachine(queryMachineInfo, out machineInfo);
        }

        private static string GetMachineCode()
        {
            // Derived the same way as in UserRegForm_Load, so both report the same code.
            return MyComputer.GetFirstHardDiskNumberForMd5(PublicData.RegAdditionContent);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            MyNetProcess.Run(ProcessResult);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stopping the timer first means no more polls fire after the dialog is dismissed.
            this.timer1.Stop();
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
