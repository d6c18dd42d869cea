/*
 * Tests registration, status checks, activation counting, point-count reporting and the machine
 * code against HTTP endpoints on loopback ports. Service starts the registration service once per
 * process on a free port and logs its tasks to the temp folder. Tests point WebApiCall.HOST_ADRR
 * at that service, at a port with nothing listening, or at an HttpListener with canned JSON
 * replies. Network work runs in the background, so results are awaited with Cad.WaitFor, and the
 * activation file is deleted after use so later tests start without one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using GenSerialNum;
using ValdaRex.util;
using ValdaRex.webcall;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ValdaRex.Tests
{
    /// <summary>Jobs 20-22 and 24: registration, status check, point count report, machine code.</summary>
    public class RegistrationTests
    {
        private static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;
        private static readonly string TaskLog = Path.Combine(Path.GetTempPath(), "valdarex-tasks.log");
        /// <summary>
        /// Base address of the started service, null until the first Service call and then shared
        /// by every test in the class.
        /// </summary>
        private static string service;

        /// <summary>The registration service stand-in on this machine.</summary>
        private static string Service()
        {
            if (service == null)
            {
                service = "http://127.0.0.1:" + FreePort() + "/";
                RegService.Program.Start(service, TaskLog);
            }
            return service;
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free port, which is read back from the bound endpoint. The
            // listener is stopped at once so the caller can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Holds the stored activation count, which tests delete after reading it.
        /// </summary>
        private static string ActivationFile { get { return Path.Combine(PublicData.Pub_Dll_Path, "ValdaRex.dat"); } }

        [Fact]
        public void MachineCodeIsUpperCaseMd5OfDiskSerialPlusAddition()
        {
            string code = MyComputer.GetFirstHardDiskNumberForMd5("x");
            // Thirty-two upper-case hex digits; StrToMd5 is also checked against the known MD5
            // digest of "abc".
            Assert.Matches("^[0-9A-F]{32}$", code);
            Assert.Equal(MyComputer.StrToMd5(MyComputer.GetFirstHardDiskSerialNumber() + "x"), code);
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MyComputer.StrToMd5("abc"));
        }

        /// <summary>
        /// Builds a registration dialog handler that fills the three fields and presses Register.
        /// An empty user name presses Cancel instead, ending a sequence.
        /// </summary>
        private static Action<Form> Fill(string user, string phone, string company)
        {
            return f =>
            {
                Cad.Field<TextBox>(f, "edtUserName").Text = user;
                Cad.Field<TextBox>(f, "edtPhoneNum").Text = phone;
                Cad.Field<TextBox>(f, "edtCompanyName").Text = company;
                Cad.Click(f, user == "" ? "btnCancel" : "btnReg");
            };
        }

        [Fact]
        public void RegisterButtonChecksFieldsAndShowsTheServicesRefusal()
        {
            Cad.Reset();
            WebApiCall.HOST_ADRR = Service();
            var form = Cad.NewForm();
            // A missing phone number is refused as incomplete and one starting 128 as invalid. A
            // valid one reaches the service, whose refusal is shown. Each message gets an Ok, and
            // the last handler cancels the dialog when it shows again.
            Cad.Expect(Fill("张三", "", "某公司"), Ok, Fill("张三", "12812345678", "某公司"), Ok,
                Fill("张三", "13812345678", "某公司"), Ok, Fill("", "", ""));
            Cad.Click(form, "btnUserReg");
            Assert.Equal(new[] { "信息必须填写完整！", "手机号码不正确！", "出错了:授权服务不可用:此机器未获许可" }, Cad.Messages);
        }

        [Fact]
        public void RegistrationCommandShowsMachineCodeAndKeepsPlacementOff()
        {
            Cad.Reset();
            string code = null;
            Cad.Expect(f => { code = Cad.Field<TextBox>(f, "edtMachineCode").Text; Cad.Click(f, "btnCancel"); });
            Host.Execute("skjcuserreg");
            // The machine code is the MD5 of the disk serial plus RegAdditionContent.
            Assert.Equal(MyComputer.GetFirstHardDiskNumberForMd5(PublicData.RegAdditionContent), code);
            Assert.False(PublicData.Pub_Reg_State);
        }

        [Fact]
        public void StatusCheckOfUnregisteredMachineOpensRegistration()
        {
            Cad.Reset();
            WebApiCall.HOST_ADRR = Service();
            Host.Execute("skjcgetnet");
            // The check runs in the background and, for an unknown machine, queues the skjcuserreg
            // command.
            Assert.True(Cad.WaitFor(() => Host.Pending.Contains("skjcuserreg")));
        }

        [Fact]
        public void NetworkErrorOnFirstDocumentLowersActivationCountByOne()
        {
            Cad.Reset();
            // Starts from a stored count of 5 and a port with nothing listening, so the request
            // fails with a network error.
            PublicData.WriteBinnaryFile(5);
            Cad.Call(Cad.App, "HandleUnline");
            WebApiCall.HOST_ADRR = "http://127.0.0.1:" + FreePort() + "/";
            // Clearing Init_Finished and opening a new document makes the first-document start-up
            // run again. Its failed call lowers the count from 5 to 4 and sets Init_Finished.
            PublicData.Init_Finished = false;
            Host.Close();
            Host.Open(null);
            bool lowered = Cad.WaitFor(() => PublicData.ReadBinnaryFile() == 4);
            // The file is deleted before the asserts so a failing assert cannot leave it behind.
            File.Delete(ActivationFile);
            Assert.True(lowered);
            Assert.True(PublicData.Init_Finished);
            Assert.True(Cad.WaitFor(() => Cad.Output.ToString().Contains("网络错误:")));
            Assert.Matches("网络错误:[^,]", Cad.Output.ToString());
        }

        [Fact]
        public void NotApprovedPollsUntilApprovalWhichRefreshesActivation()
        {
            Cad.Reset();
            bool approved = false;
            var listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(Reply, null);
            // Answers every request with the same JSON, whose run_flag follows approved, and waits
            // again for the next poll. Once the listener is closed it returns without reading the
            // request.
            void Reply(IAsyncResult ar)
            {
                if (!listener.IsListening) return;
                var ctx = listener.EndGetContext(ar);
                byte[] body = Encoding.UTF8.GetBytes("{\"ResultCode\":0,\"ResultMsg\":\"ok\",\"ResultData\":{\"user_name\":\"张三\",\"reg_date\":\"2026-12-01T08:00:00\",\"run_flag\":" + (approved ? "true" : "false") + "}}");
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
                listener.BeginGetContext(Reply, null);
            }
            WebApiCall.HOST_ADRR = prefix;
            PublicData.Pub_Req_Jihuo = true;
            // Ok answers the approval message box.
            Cad.Expect(Ok);
            // While run_flag is false the check clears Pub_Reg_State and keeps polling. Setting
            // approved makes the next poll succeed, which sets the state, clears Pub_Req_Jihuo and
            // resets the stored count to JIHUO_COUNT.
            Cad.App.skjcgetnet();
            Assert.True(Cad.WaitFor(() => !PublicData.Pub_Reg_State));
            approved = true;
            bool done = Cad.WaitFor(() => Cad.Messages.Contains("蓝岸工程CAD插件审核已通过，欢迎使用！"));
            // The listener is closed and the count read before the asserts, so the file is removed
            // even when an assert fails.
            listener.Close();
            int count = PublicData.ReadBinnaryFile();
            File.Delete(ActivationFile);
            Assert.True(done);
            Assert.True(PublicData.Pub_Reg_State);
            Assert.False(PublicData.Pub_Req_Jihuo);
            Assert.Equal(PublicData.JIHUO_COUNT, count);
            Assert.Contains("蓝岸工程CAD插件还未审核", Cad.Output.ToString());
        }

        [Fact]
        public void ClosingDrawingWithPlacedPointsReportsItsPointCount()
        {
            Cad.Reset();
            WebApiCall.HOST_ADRR = Service();
            // The old log is removed so only this drawing's report can satisfy the wait.
            File.Delete(TaskLog);
            var form = Cad.NewForm();
            Cad.Place(form, "围护测斜", 2);
            Host.Close();
            // Closing the drawing sends its point count and drawing name, which appear in the task
            // log as JSON.
            Assert.True(Cad.WaitFor(() => File.Exists(TaskLog) && File.ReadAllText(TaskLog).Contains("\"point_count\":2")));
            Assert.Contains("\"dwg_name\":\"Drawing1.dwg\"", File.ReadAllText(TaskLog));
        }
    }
}
