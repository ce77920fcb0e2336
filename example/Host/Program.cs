// 示例宿主：只做 HIS 那一方的事。从标准输入逐行读 “方法 <json>” 或 “方法 @文件”，
// 在同一进程里调用（调用之间状态保留，与 HIS 中一样），打印每个应答。
using System;
using System.IO;
using System.Windows.Forms;
using DordaVik;
using FastReportFrom;
using Newtonsoft.Json.Linq;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// A single static instance serves every input line, so whatever it keeps between calls
        /// lasts until the process exits.
        /// </summary>
        static InsuBusiness insu = new InsuBusiness();

        /// <summary>
        /// Windows Forms dialogs such as the design window need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Exceptions on the UI thread are rethrown instead of being shown in the default
            // Windows Forms error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Trimming first means indented lines that start with # are also skipped as
                // comments.
                line = line.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                // Text before the first space is the method name and the rest is the JSON. For
                // example, "Init {}" gives Init and {}. With no space, the JSON is empty.
                int i = line.IndexOf(' ');
                string method = i < 0 ? line : line.Substring(0, i);
                string json = i < 0 ? "" : line.Substring(i + 1).Trim();
                // A leading @ names a file whose whole text becomes the JSON, for example
                // "@req.json".
                if (json.StartsWith("@")) json = File.ReadAllText(json.Substring(1));
                Console.WriteLine(method + " => " + Call(method, json));
            }
        }

        public static string Call(string method, string json)
        {
            switch (method)
            {
                case "Design": return Design(json);
                case "Init": return insu.Init(json);
                case "GetPatientInfo": return insu.GetPatientInfo(json);
                case "Register": return insu.Register(json);
                case "FeeUpload": return insu.FeeUpload(json);
                case "Settlement": return insu.Settlement(json);
                case "AgentFun": return insu.AgentFun(json);
                case "PlatformDirectConnect": return insu.PlatformDirectConnect(json);
                default: return "未知的方法：" + method;
            }
        }

        // 打开报表设计窗口，关闭后返回 outstring
        public static string Design(string json)
        {
            // The form is created outside the try block, so a failed parse below is only printed
            // and the form's outstring is still returned.
            DesignForm f = new DesignForm(json);
            try
            {
                // Expects params to be an array whose first element has a dataResult object; if
                // not, the cast or the indexing throws and the dialog is never shown.
                f.dataResultObj = (JObject)JObject.Parse(json)["params"][0]["dataResult"];
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
            f.Dispose();
            return f.outstring;
        }
    }
}
