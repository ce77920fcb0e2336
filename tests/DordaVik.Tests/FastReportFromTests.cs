using System;
using System.IO;
using System.Net;
using FileInfoClass;
using HttpServices;
using Ini;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    // FastReportFrom：报表设计窗口，INI、HTTP 与文件帮助类
    public class FastReportFromTests
    {
        private const string Xml = "<Report><Text>{Fee.name}</Text></Report>";

        private static string DesignJson(string templateID, string dataIP = "http://127.0.0.1:50180")
        {
            return new JObject
            {
                ["params"] = new JArray(new JObject
                {
                    ["reportTemplateDate"] = new JObject { ["reportTemplate"] = new JObject { ["templateID"] = templateID, ["printer"] = "", ["contentXML"] = Xml } },
                    ["dataURL"] = new JObject { ["dataIP"] = dataIP, ["urlAddress"] = "his", ["authorization"] = "" },
                    ["dataResult"] = new JObject { ["Fee"] = new JArray(new JObject { ["name"] = "阿莫西林" }) }
                }),
                ["session"] = new JArray(new JObject { ["userCode"] = "demo" })
            }.ToString();
        }

        // 设计器里保存：模板送到 HIS，HIS 的应答显示出来；只打开内嵌设计器的这一个窗口
        private static string SaveInDesigner(string templateID, out string shown)
        {
            string msg = null, designer = null;
            // The answers run in order on whichever form is on top: the designer, then the message
            // box raised by saving, then the designer again to close it.
            string outstring = Env.Answer(() => Host.Program.Design(DesignJson(templateID)),
                f => { designer = f.Name; Env.Click(f, "btnSave"); },
                f => { msg = Env.MessageText(f); f.Close(); },
                f => f.Close());
            // Only the first answered form's name is checked, which proves the save button was
            // pressed in DesignForm.
            Assert.Equal("DesignForm", designer);
            shown = msg;
            return outstring;
        }

        [Fact]
        public void SaveInDesignerStoresTemplateAtHis()
        {
            StandIn.Server his = Env.Server;
            string outstring = SaveInDesigner("T01", out string shown);
            Assert.Equal("保存成功", shown);
            Assert.Equal(Xml, (string)his.Templates["T01"]);
            Assert.Equal("0", (string)JObject.Parse(outstring)["errorCode"]);
        }

        [Fact]
        public void HisRefusalIsShown()
        {
            Assert.NotNull(Env.Server);
            // An empty templateID is refused by HIS, and the refusal text is what the message box
            // shows.
            SaveInDesigner("", out string shown);
            Assert.Equal("模板ID不能为空", shown);
        }

        // HIS 连不上：每次保存都显示原因，outstring 记下失败
        [Fact]
        public void SaveFailingTwiceShowsTheErrorEachTime()
        {
            string first = null, second = null;
            // Five answers: save, read the error, save again, read the second error, then close
            // the designer.
            string outstring = Env.Answer(() => Host.Program.Design(DesignJson("T02", "http://127.0.0.1:9")),
                f => Env.Click(f, "btnSave"),
                f => { first = Env.MessageText(f); f.Close(); },
                f => Env.Click(f, "btnSave"),
                f => { second = Env.MessageText(f); f.Close(); },
                f => f.Close());
            Assert.False(string.IsNullOrEmpty(first));
            Assert.Equal(first, second);
            // After the failures, the outstring reports errorCode "-1" rather than success.
            Assert.Equal("-1", (string)JObject.Parse(outstring)["errorCode"]);
        }

        [Fact]
        public void BadJsonAnswersError()
        {
            // Malformed input must come back as error JSON, not as an exception.
            JObject o = JObject.Parse(Host.Program.Design("{params: [不是 JSON"));
            Assert.Equal("-1", (string)o["errorCode"]);
            Assert.False(string.IsNullOrEmpty((string)o["errorMessage"]));
        }

        [Fact]
        public void RestClientUsesArgumentsOrIniAndLogsPlatformCalls()
        {
            Assert.NotNull(Env.Server);
            RestClient c = new RestClient();
            string req = "{\"code\":\"01040307\",\"params\":[{\"templateID\":\"R1\",\"contentXML\":\"x\"}]}";
            // 空的 ip、url、authorization 取 INSUConfigure.ini 的 [HIS]
            Assert.Equal(0, (int)JObject.Parse(c.HISHTTPServices(req))["errorCode"]);
            // 给出的 url 优先：医保平台不认 HIS 的服务代码
            Assert.NotEqual(0, (int)JObject.Parse(c.HISHTTPServices(req, "http://127.0.0.1:50180", "insu", "k"))["errorCode"]);
            // 不许用 SSL 3.0
            Assert.False(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3));

            // The first argument labels the log lines, which the asserts expect as "label in:
            // request" and "label out: response".
            string rtn = c.InsuPTHTTPServices("平台测试", req);
            // The log is one file per day, named yyyyMMdd.log, in the log folder beside the
            // binaries.
            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", DateTime.Now.ToString("yyyyMMdd") + ".log"));
            Assert.Contains("平台测试 in: " + req, log);
            Assert.Contains("平台测试 out: " + rtn, log);
        }

        [Fact]
        public void IniAndFileHelpers()
        {
            IniFile ini = new IniFile();
            // Gives the same "his" value that Init puts into Global.hisConfig.url.
            Assert.Equal("his", ini.IniReadValue("HIS", "url"));
            ini.IniWriteValue("YB", "testKey", "值1");
            Assert.Equal("值1", ini.IniReadValue("YB", "testKey"));
            // A key that is already present, read after the write to check the write left it
            // alone.
            Assert.Equal("0", ini.IniReadValue("YB", "mode"));

            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            // FileClass is given backslash paths but the checks use forward slashes, so the test
            // expects FileClass to create a real filetest folder under the base directory.
            string file = dir + "\\filetest\\a.txt";
            FileClass fc = new FileClass();
            fc.CreateFile(file);
            fc.WriteFile(file, "第一行");
            Assert.Equal("第一行", File.ReadAllText(dir + "/filetest/a.txt").Trim());
            fc.DeleteFile(file);
            Assert.False(File.Exists(dir + "/filetest/a.txt"));
            // The relative log folder is also placed under the base directory, one file per day.
            fc.WriteLogFile("\\filelog", "日志内容");
            Assert.Contains("日志内容", File.ReadAllText(dir + "/filelog/" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
        }
    }
}
