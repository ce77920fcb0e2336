using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DordaVik.Tests
{
    // 测试环境：替身服务在本进程里启动一次；模态窗口由代码按顺序应答
    public static class Env
    {
        /// <summary>
        /// Started by the static initializer. Call asserts it is not null, which forces startup
        /// before the first plugin call.
        /// </summary>
        public static readonly StandIn.Server Server = StandIn.Server.Start();

        // 依次应答弹出的窗口：每个应答拿到当时最上层的可见窗口；应答用完后再弹出的窗口一律取消
        public static T Answer<T>(Func<T> call, params Action<Form>[] answers)
        {
            Queue<Action<Form>> q = new Queue<Action<Form>>(answers);
            // Marks a form while its action runs, so the 50 ms timer does not hand the same form a
            // second action.
            HashSet<Form> busy = new HashSet<Form>();
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top == null || busy.Contains(top)) return;
                // Setting DialogResult closes a modal dialog, so forms beyond the script cannot
                // block the call.
                Action<Form> a = q.Count > 0 ? q.Dequeue() : f => f.DialogResult = DialogResult.Cancel;
                busy.Add(top);
                // BeginInvoke runs the action on the form's UI thread. The finally block frees the
                // form even if the action throws.
                top.BeginInvoke((Action)(() => { try { a(top); } finally { busy.Remove(top); } }));
            };
            t.Start();
            try { return call(); }
            finally { t.Dispose(); Assert.True(q.Count == 0, "未应答的窗口：" + q.Count); }
        }

        public static void Click(Form f, string button)
        {
            ((Button)f.Controls.Find(button, true)[0]).PerformClick();
        }

        public static readonly Action<Form> OK = f => Click(f, "btnOK");
        public static readonly Action<Form> Cancel = f => Click(f, "btnCancel");

        // 读卡方式：0 电子凭证扫码，1 身份证，2 社保卡，3 电子凭证刷脸
        public static Action<Form> Card(int index, string id = "", string name = "")
        {
            return f =>
            {
                ((ComboBox)f.Controls.Find("cbCardType", true)[0]).SelectedIndex = index;
                f.Controls.Find("txtID", true)[0].Text = id;
                f.Controls.Find("txtName", true)[0].Text = name;
                Click(f, "btnOK");
            };
        }

        // 示例会话中该方法（与业务类型）的第一行入参
        public static JObject Line(string method, string businessType = "")
        {
            string line = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "session.txt"))
                .First(l => l.StartsWith(method + " ") && l.Contains("\"businessType\":\"" + businessType + "\"") == (businessType != ""));
            return JObject.Parse(line.Substring(method.Length + 1));
        }

        // 像宿主一样调用插件，并按顺序应答弹出的窗口
        public static JObject Call(string method, JObject json, params Action<Form>[] answers)
        {
            Assert.NotNull(Server);
            return JObject.Parse(Answer(() => Host.Program.Call(method, json.ToString()), answers));
        }

        // Mono 的消息框把正文放在私有字段里
        public static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // When the field is absent, the form's caption is returned instead.
            return fi == null ? f.Text : (string)fi.GetValue(f);
        }
    }
}
