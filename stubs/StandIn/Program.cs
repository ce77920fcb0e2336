// 替身：医院 HIS、医保平台与国家医保中心。一个 HTTP 程序，只听 127.0.0.1，三个路径：
// /his（HIS 服务）、/insu（医保平台服务）、/center（国家医保中心）。
// 以旁边的 StandInData.json 为数据，保存收到的内容，据此计算应答。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Linq;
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
        public List<string> Calls = new List<string>(); // 收到的服务代码与功能号，依次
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
                byte[] file = null;
                lock (this)
                {
                    Calls.Add((string)(req["code"] ?? req["infno"]));
                    switch (path)
                    {
                        case "his": rtn = His(req); break;
                        case "insu": rtn = Insu(req); break;
                        case "center": rtn = Center(req, out file); break;
                        default: rtn = Fail("未知的路径：" + path); break;
                    }
                }
                Console.WriteLine(path + " " + (req["code"] ?? req["infno"]) + " -> " + (rtn["errorCode"] ?? rtn["infcode"]) + " " + (rtn["errorMessage"] ?? rtn["err_msg"]));
                outBytes = file ?? Encoding.UTF8.GetBytes(rtn.ToString());
                ctx.Response.ContentType = file == null ? "application/json" : "application/octet-stream";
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

        private static decimal D(JToken t)
        {
            return t == null || t.Type == JTokenType.Null || t.ToString() == "" ? 0 : decimal.Parse(t.ToString(), CultureInfo.InvariantCulture);
        }

        private static decimal Round(decimal d)
        {
            return Math.Round(d, 2, MidpointRounding.AwayFromZero);
        }

        // 按字典给代码加上名称：字典中有的键 k，加 k_name
        private JObject Named(JObject jo)
        {
            JObject named = (JObject)jo.DeepClone();
            foreach (JProperty p in jo.Properties())
            {
                JToken row = Data["dictionary"][p.Name]?.FirstOrDefault(r => (string)r["value"] == p.Value.ToString());
                if (row != null) named[p.Name + "_name"] = row["label"];
            }
            return named;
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
