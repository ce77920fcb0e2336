// 替身：医院 HIS、医保平台与国家医保中心。一个 HTTP 程序，只听 127.0.0.1，三个路径：
// /his（HIS 服务）、/insu（医保平台服务）、/center（国家医保中心）。
// 以旁边的 StandInData.json 为数据，保存收到的内容，据此计算应答。
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public partial class Server
    {
        public const string Prefix = "http://127.0.0.1:50180/";
        public JObject Data;
        public JObject Templates = new JObject(); // 模板ID -> 模板内容
        private HttpListener listener = new HttpListener();

        public static Server Start(string dataFile = null)
        {
            Server s = new Server();
            s.Data = JObject.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInData.json")));
            s.listener.Prefixes.Add(Prefix);
            s.listener.Start();
            new Thread(s.Loop) { IsBackground = true }.Start();
            return s;
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            byte[] outBytes;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject req = JObject.Parse(body);
                string path = ctx.Request.Url.AbsolutePath.Trim('/');
                JObject rtn;
                lock (this)
                {
                    switch (path)
                    {
                        case "his": rtn = His(req); break;
                        default: rtn = Fail("未知的路径：" + path); break;
                    }
                }
                Console.WriteLine(path + " " + (req["code"] ?? req["infno"]) + " -> " + (rtn["errorCode"] ?? rtn["infcode"]));
                outBytes = Encoding.UTF8.GetBytes(rtn.ToString());
                ctx.Response.ContentType = "application/json";
            }
            catch (Exception ex)
            {
                outBytes = Encoding.UTF8.GetBytes(Fail(ex.Message).ToString());
            }
            ctx.Response.OutputStream.Write(outBytes, 0, outBytes.Length);
            ctx.Response.Close();
        }

        // HIS 与医保平台的应答
        private static JObject Ok(JToken result)
        {
            return new JObject { ["errorCode"] = 0, ["errorMessage"] = "成功", ["result"] = result };
        }

        private static JObject Fail(string message)
        {
            return new JObject { ["errorCode"] = -1, ["errorMessage"] = message };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Server.Start(args.Length > 0 ? args[0] : null);
            Console.WriteLine("替身服务已启动：" + Server.Prefix + "{his,insu,center}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
