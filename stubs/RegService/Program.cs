// Stand-in for the registration web service. It is a licence server, so regmachine and
// getmachine_login always refuse (ResultCode 1 with a message); submittask appends each posted
// task to tasks.log beside it and answers 0. It listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace RegService
{
    public class Program
    {
        public static int Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8718/";
            using (HttpListener listener = Start(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tasks.log")))
            {
                Console.WriteLine("RegService listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        /// <summary>Starts answering on prefix (e.g. http://127.0.0.1:8718/) on a background thread.</summary>
        public static HttpListener Start(string prefix, string taskLog)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            var t = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; }
                    Answer(ctx, taskLog);
                }
            }) { IsBackground = true };
            t.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext ctx, string taskLog)
        {
            string body;
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            string route = ctx.Request.Url.AbsolutePath.Trim('/');
            object result;
            if (route == "submittask")
            {
                lock (typeof(Program)) File.AppendAllText(taskLog, body + Environment.NewLine, Encoding.UTF8);
                result = new { ResultCode = 0, ResultMsg = "ok", ResultData = (object)null };
            }
            else if (route == "regmachine" || route == "getmachine_login")
                result = new { ResultCode = 1, ResultMsg = "授权服务不可用:此机器未获许可", ResultData = (object)null };
            else
            {
                ctx.Response.StatusCode = 404;
                result = new { ResultCode = 404, ResultMsg = "no route " + route, ResultData = (object)null };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
