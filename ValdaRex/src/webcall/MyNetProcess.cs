/*
 * Runs registration-service calls on new threads so the CAD stays responsive, then reports each
 * outcome as a CustProceeObj holding a Type code and a message. Both methods read
 * PublicData.mainThreadSynContext on the calling thread and hand it to Post. Post queues the
 * callback to that context or, with none, calls it on the worker thread. Run also updates shared
 * PublicData fields from its worker thread.
 */
using System;
using System.Threading;
using ValdaRex.dlg;
using ValdaRex.util;

namespace ValdaRex.webcall
{
    /// <summary>
    /// 后台线程访问注册服务, 结果发回主线程
    /// </summary>
    public class MyNetProcess
    {
        public delegate void NetResWt(object obj);

        /// <summary>
        /// 查询本机注册状态: Type 0 未注册, 1 未审核, 2 已审核(并刷新激活次数), 负数为网络错误
        /// </summary>
        public static void Run(NetResWt callback)
        {
            SynchronizationContext context = PublicData.mainThreadSynContext;
            Thread thread = new Thread(() =>
            {
                CustProceeObj res = new CustProceeObj();
                try
                {
                    MachineInfo machineInfo;
                    ResultInfo resultInfo = UserRegForm.GetNetMachine(out machineInfo);
                    // No reply at all counts as a network error, with PublicData.Net_Err_Msg as
                    // the reason.
                    if (resultInfo == null)
                    {
                        res.Type = -1;
                        res.Msg = "网络错误:" + PublicData.Net_Err_Msg;
                    }
                    else if (machineInfo == null)
                    {
                        res.Type = 0;
                        res.Msg = resultInfo.ResultMsg;
                    }
                    else
                    {
                        // Stored whether or not the machine is approved; only the approved case
                        // also calls WriteBinnaryFile with JIHUO_COUNT and clears Pub_Req_Jihuo.
                        PublicData.machineInfo = machineInfo;
                        res.Type = machineInfo.run_flag ? 2 : 1;
                        res.Msg = resultInfo.ResultMsg;
                        if (machineInfo.run_flag)
                        {
                            PublicData.WriteBinnaryFile(PublicData.JIHUO_COUNT);
                            PublicData.Pub_Req_Jihuo = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    res.Type = -1;
                    res.Msg = "网络错误:" + ex.Message;
                }
                // Outside the try, so every path, including an exception, reaches Post exactly
                // once.
                Post(context, callback, res);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 上传图纸的测点数
        /// </summary>
        public static void SendPointTask(NetResWt callback, string cadInfo, string dwgName, int count)
        {
            SynchronizationContext context = PublicData.mainThreadSynContext;
            TaskInfo taskInfo = new TaskInfo
            {
                machine_code = PublicData.machine_code,
                cad_name = cadInfo,
                dwg_name = dwgName,
                point_count = count
            };
            // 前台线程: 关闭程序时也要等上传结束
            Thread thread = new Thread(() =>
            {
                CustProceeObj res = new CustProceeObj();
                try
                {
                    ResultInfo resultInfo = WebApiCall.SubmitTaskInfo(taskInfo);
                    // Any reply, whatever its ResultCode, gives Type 0; only a missing reply or an
                    // exception gives -1.
                    res.Type = resultInfo == null ? -1 : 0;
                    res.Msg = resultInfo == null ? PublicData.Net_Err_Msg : resultInfo.ResultMsg;
                }
                catch (Exception ex)
                {
                    res.Type = -1;
                    res.Msg = ex.Message;
                }
                Post(context, callback, res);
            });
            thread.Start();
        }

        private static void Post(SynchronizationContext context, NetResWt callback, CustProceeObj res)
        {
            if (callback == null) return;
            // Post returns at once; the callback runs later, when the context's message loop gets
            // to it.
            if (context != null) context.Post(o => callback(o), res);
            else callback(res);
        }
    }
}
