/*
 * Posts requests to one fixed server with RestSharp and turns the replies into ResultInfo objects.
 * ExePostApi does the HTTP work and never throws: a failure stores a message in
 * PublicData.Net_Err_Msg and returns null. RegMachine and SubmitTaskInfo turn a non-zero
 * ResultCode into an exception carrying ResultMsg. GetMachine returns any result but unpacks
 * ResultData into a MachineInfo only when the code is 0.
 */
using System;
using System.Text;
using GenLibEx;
using RestSharp;
using System.Net.Http;
using ValdaRex.util;

namespace ValdaRex.webcall
{
    public class WebApiCall
    {
        /// <summary>
        /// Sent in the Authorization header only when bTicket is true.
        /// </summary>
        public static string m_strTicket = "";
        public static string HOST_ADRR = "http://www.survey-api.example:8718/";//接口域名地址
        public static string REG_MACHINE_ACTION = "regmachine"; //注册机辆的路由名称
        public static string GET_MACHINE_ACTION = "getmachine_login"; //获取机辆的路由名称
        public static string SUBMIT_TASK_ACTION = "submittask"; //上传机辆的路由名称
        /// <summary>
        /// post方式调用webapi
        /// </summary>
        /// <param name="obj">对象body</param>
        /// <param name="contrl_action"></param>
        /// <returns></returns>
        public static ResultInfo ExePostApi(string url_base, object obj, string contrl_action, int nConnTimeoutMs = 5000, bool bTicket = false)
        {
            try
            {
                var client = new RestClient(url_base);
                client.Encoding = System.Text.Encoding.UTF8;
                var request = new RestRequest(contrl_action, Method.POST);

                //超时返回
                request.Timeout = nConnTimeoutMs;
                //// Add Http header
                if (bTicket)
                {
                    // The header value is "BasicAuth " followed by the ticket.
                    request.AddHeader("Authorization", "BasicAuth " + m_strTicket);
                }
                request.RequestFormat = DataFormat.Json;
                if (obj == null)
                {
                    // With no body object, the request is sent with an explicit zero
                    // Content-Length.
                    request.AddHeader("Content-Length", "0");
                }
                else
                {
                     // A string body is sent as it is, under the form-urlencoded content type. Any
                     // other object is serialized to JSON.
                     if (obj is string)
                    {
                        request.AddParameter("application/x-www-form-urlencoded", obj, ParameterType.RequestBody);
                    }
                    else
                    {
                        request.AddJsonBody(obj);
                    }
                }
                var response = client.Execute<ResultInfo>(request);
                // Any non-empty content goes to the deserializer. Content that isn't a ResultInfo
                // throws into the catch below, and the call returns null.
                if (!string.IsNullOrEmpty(response.Content))
                {
                    // The raw content is parsed again with Newtonsoft instead of using the typed
                    // result from Execute.
                    ResultInfo objJsonS = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo>(response.Content.ToString());
                    return objJsonS;
                }
                else
                {
                    // Empty content, as from a timeout, no connection or an empty reply, gives
                    // null with the transport error message stored.
                    PublicData.Net_Err_Msg = response.ErrorMessage;
                    return null;
                }
            }
            catch (Exception e)
            {
                PublicData.Net_Err_Msg = e.Message;
            }
            return null;
        }

        public static ResultInfo RegMachine(MachineInfo obj, out MachineInfo resMachineInfo)
        {
            try
            {
                // Any failure inside ExePostApi becomes null and is passed on here, while only a
                // non-zero code throws.
                var resultInfo = ExePostApi(HOST_ADRR, obj, REG_MACHINE_ACTION);
                if (resultInfo == null)
                {
                    resMachineInfo = null;
                    return null;
                }
                else
                {
                    if (resultInfo.ResultCode == 0)
                    {
                        // resMachineInfo is null on every path, including success.
                        resMachineInfo = null;
                        return resultInfo;
                    }
                    else
                    {
                        throw new Exception(resultInfo.ResultMsg);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack, so the caller must handle a non-zero
                // ResultCode.
                throw;
            }
        }

        public static ResultInfo SubmitTaskInfo(TaskInfo obj)
        {
            try
            {
                var resultInfo = ExePostApi(HOST_ADRR, obj, SUBMIT_TASK_ACTION);
                if (resultInfo == null)
                {
                    return null;
                }
                else
                {
                    if (resultInfo.ResultCode == 0)
                    {
                        return resultInfo;
                    }
                    else
                    {
                        throw new Exception(resultInfo.ResultMsg);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        public static ResultInfo GetMachine(MachineInfo obj,out MachineInfo resMachineInfo)
        {
            // Cleared first, so only a code-0 reply with data sets it again.
            PublicData.IsHaveRegInfo = false;
            var resultInfo = ExePostApi(HOST_ADRR, obj, GET_MACHINE_ACTION);
            if (resultInfo == null)
            {
                resMachineInfo = null;
                return null;
            }
            else
            {
                if (resultInfo.ResultCode == 0 && resultInfo.ResultData != null)
                {
                    // The string form of ResultData is parsed as JSON into MachineInfo. This
                    // method has no catch, so data that doesn't parse throws to the caller.
                    resMachineInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<MachineInfo>(resultInfo.ResultData.ToString());
                    PublicData.IsHaveRegInfo = true;
                }
                else
                {
                    resMachineInfo = null;
                }
                return resultInfo;
            }
        }

    }
}
