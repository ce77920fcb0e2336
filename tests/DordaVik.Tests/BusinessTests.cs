using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Common;
using Ini;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    // 插件入口（IInsuBusiness）：像宿主一样调用，替身服务计算应答，窗口由代码应答
    public class BusinessTests
    {
        /// <summary>
        /// ID number of the second sample patient, typed into the ID box on the identity-card path
        /// (card index 1).
        /// </summary>
        private const string Li = "440102199002022345";
        /// <summary>
        /// The single server started by Env, so its recorded state carries over from one test to
        /// the next.
        /// </summary>
        private static StandIn.Server S { get { return Env.Server; } }

        /// <summary>
        /// Init must run first because it loads the settings and Global state the other calls use.
        /// GetPatientInfo then takes its sample session line, with admID replaced in the first
        /// params entry. The answers go to the forms in order, usually a Card choice followed by
        /// OK.
        /// </summary>
        private static JObject ReadCard(string admID, params Action<Form>[] answers)
        {
            Env.Call("Init", Env.Line("Init"));
            JObject jo = Env.Line("GetPatientInfo");
            jo["params"][0]["admID"] = admID;
            return Env.Call("GetPatientInfo", jo, answers);
        }

        // 张三（扫电子凭证）入院登记并上传费用，返回中心的就诊ID
        private static string AdmitWithFees(Action<Form> form = null)
        {
            ReadCard("1001", Env.Card(0), Env.OK);
            // The Z2 session line is used as it stands. By default the registration form is just
            // confirmed with OK. The center's visit ID comes back under output.result.
            string mdtrtID = (string)Env.Call("Register", Env.Line("Register", "Z2"), form ?? Env.OK)["output"]["result"]["mdtrt_id"];
            // Fee upload has to succeed here, otherwise every settlement and cancel test would
            // start from a wrong state.
            Assert.Equal(0, (int)Env.Call("FeeUpload", Env.Line("FeeUpload", "Z3"))["errorCode"]);
            // Clearing here is what lets SettlementZ4PreSettles compare S.Calls against an exact
            // list.
            S.Calls.Clear();
            return mdtrtID;
        }

        // 李四（身份证）门诊登记并上传费用，返回中心的就诊ID
        private static string OutpatientWithFees(params Action<Form>[] form)
        {
            ReadCard("2001", Env.Card(1, Li), Env.OK);
            // This request is built inline rather than taken from session.txt. With no form
            // actions given, the registration form just gets OK.
            JObject reg = Env.Call("Register", JObject.Parse("{businessType: 'M2', params: [{admID: '2001'}]}"), form.Length > 0 ? form : new[] { Env.OK });
            Env.Call("FeeUpload", JObject.Parse("{businessType: 'M3'}"));
            S.Calls.Clear();
            // Outpatient registration returns the ID under output.data, not output.result as Z2
            // does. The null-conditional reads give null if either level is missing.
            return (string)reg["output"]?["data"]?["mdtrt_id"];
        }

        private static JObject Settle(string businessType, params Action<Form>[] answers)
        {
            // Types starting with Z take the Z5 session line and all others take the Z4 line, and
            // then businessType is overwritten. For example, "M5" is sent as the Z4 line with
            // businessType M5.
            JObject jo = Env.Line("Settlement", businessType.StartsWith("Z") ? "Z5" : "Z4");
            jo["businessType"] = businessType;
            return Env.Call("Settlement", jo, answers);
        }

        [Fact]
        public void InitReadsSettingsBesideThePlugin()
        {
            JObject r = Env.Call("Init", Env.Line("Init"));
            Assert.Equal(0, (int)r["errorCode"]);
            Assert.Equal("his", Global.hisConfig.url);
            Assert.Equal("http://127.0.0.1:50180/center", Global.inf.centerURL);
            Assert.Equal("demo", Global.user.ID);
        }

        /// <summary>
        /// In all four rows the expected mdtrt_cert_type is the card index plus one, zero-padded to
        /// two digits: index 0 gives "01" and index 3 gives "04".
        /// </summary>
        [Theory]
        [InlineData(0, "", "01", "张三")] //电子凭证扫码：设备上的凭证
        [InlineData(1, Li, "02", "李四")] //身份证
        [InlineData(2, "", "03", "李四")] //社保卡：读卡器中的卡
        [InlineData(3, "", "04", "张三")] //电子凭证刷脸
        public void GetPatientInfoReadsEachCardType(int card, string id, string certType, string name)
        {
            JObject r = ReadCard("1001", Env.Card(card, id), Env.OK);
            Assert.Equal(0, (int)r["errorCode"]);
            Assert.Equal(name, (string)r["output"]["baseinfo"]["psn_name"]);
            Assert.Equal(certType, (string)r["selectedInsuInfo"]["mdtrt_cert_type"]);
            // The psn_no from the center is kept in Global.pat, where later registration and
            // settlement steps find it.
            Assert.Equal((string)r["output"]["baseinfo"]["psn_no"], Global.pat.psn_no);
        }

        [Fact]
        public void EmptyIdIsRefusedByCenter()
        {
            // No OK is queued after the card form. The center refuses the empty ID, and that
            // refusal must come back as errorCode -1.
            JObject r = ReadCard("1001", Env.Card(1, ""));
            Assert.Equal(-1, (int)r["errorCode"]);
            Assert.Contains("未查询到人员信息", (string)r["errorMessage"]);
        }

        [Fact]
        public void RegisterZ2AdmitsAndKeepsRegistrationOnPlatform()
        {
            ReadCard("1001", Env.Card(0), Env.OK);
            JObject r = Env.Call("Register", Env.Line("Register", "Z2"), Env.OK);
            string mdtrtID = (string)r["output"]["result"]["mdtrt_id"];
            // A Z2 admission leaves state in three places: the center visit keyed by mdtrt_id, the
            // platform registration under the same ID, and the platform insurance info keyed by
            // admID 1001.
            Assert.Equal("21", (string)S.Visits[mdtrtID]["med_type"]);
            Assert.Equal("ZY1001", (string)S.Visits[mdtrtID]["ipt_no"]);
            Assert.Equal("21", (string)S.PlatformRegisters[mdtrtID]["MedicalType"]);
            Assert.Equal("310", (string)S.PlatformInsuInfo["1001"]["insuinfo"]["insutype"]);
            Assert.Equal(mdtrtID, Global.pat.mdtrtID);
        }

        [Fact]
        public void RegisterM2SendsTheFormsChoices()
        {
            string mdtrtID = OutpatientWithFees(f =>
            {
                ((ComboBox)f.Controls.Find("dblkcbxDisease", true)[0]).SelectedIndex = 0;
                Env.OK(f);
            });
            // Choosing disease index 0 on the form should be sent as both dise_codg and the first
            // diagnosis code. This patient's insutype is 390, against 310 for the inpatient in the
            // Z2 test.
            JObject v = (JObject)S.Visits[mdtrtID];
            Assert.Equal("M03900", (string)v["dise_codg"]);
            Assert.Equal("390", (string)v["insutype"]);
            Assert.Equal("I10.x00", (string)v["diseinfo"][0]["diag_code"]);
            Assert.Equal("11", (string)S.PlatformRegisters[mdtrtID]["MedicalType"]);
        }

        [Fact]
        public void RegisterCancelledOnTheFormIsAnError()
        {
            ReadCard("2001", Env.Card(1, Li), Env.OK);
            // This request has no params. Cancelling the registration form must end the call with
            // an error, not a partial registration.
            JObject r = Env.Call("Register", JObject.Parse("{businessType: 'M2'}"), Env.Cancel);
            Assert.Equal(-1, (int)r["errorCode"]);
            Assert.Contains("收费员取消操作！", (string)r["errorMessage"]);
        }

        [Fact]
        public void FeeUploadSendsValidFeesAndKeepsCenterResults()
        {
            string mdtrtID = AdmitWithFees();
            // F1001-3 must be filtered out before upload. Assert.Equal compares the key sequence,
            // so the order of the remaining keys matters too.
            Assert.Equal(new[] { "F1001-1", "F1001-2", "F1001-4", "F1001-5" }, ((JObject)S.Visits[mdtrtID]["fees"]).Properties().Select(p => p.Name));
            // The platform keeps the center's per-fee results, such as the over-limit and fully
            // self-paid amounts.
            Assert.Equal(15m, (decimal)S.PlatformFees[mdtrtID]["F1001-2"]["overlmt_amt"]);
            Assert.Equal(140m, (decimal)S.PlatformFees[mdtrtID]["F1001-5"]["fulamt_ownpay_amt"]);
        }

        [Fact]
        public void FeeUploadM3SendsTheBatchWhenARefundIsLast()
        {
            string mdtrtID = OutpatientWithFees(); // 2001 的最后一行是退费
            // Both kept lines still reach the center, even though the batch ends on a refund row.
            Assert.Equal(new[] { "F2001-1", "F2001-2" }, ((JObject)S.Visits[mdtrtID]["fees"]).Properties().Select(p => p.Name));
        }

        [Fact]
        public void SettlementZ4PreSettles()
        {
            // 入院时选的统筹支付方式，出院登记界面带出
            string mdtrtID = AdmitWithFees(f => { ((ComboBox)f.Controls.Find("cbxUnifPayStdType", true)[0]).SelectedIndex = 1; Env.OK(f); });
            // Stays at -1 unless the discharge form's answer actually runs and reads the combo
            // box.
            int unifPayStdType = -1;
            // The first action reads the discharge form's selection and confirms it. The second
            // action confirms the form after it.
            JObject r = Settle("Z4", f => { unifPayStdType = ((ComboBox)f.Controls.Find("cbxUnifPayStdType", true)[0]).SelectedIndex; Env.OK(f); }, Env.OK);
            Assert.Equal(1, unifPayStdType);
            Assert.Equal(0, (int)r["errorCode"]);
            Assert.Equal("464", (string)r["Settlement"]["medfee_sumamt"]);
            // The exact ordered list of service codes. Any call added, dropped or reordered fails
            // the test. Compare 2402 here with MidSettlementChangesAdmissionInsteadOfDischarge,
            // which expects 2403 and no 2402.
            Assert.Equal(new[] { "1192", "09010044", "09010045", "04020002", "2402", "2303", "04020005", "09010046" }, S.Calls);
            // Pre-settlement must not store a settlement on the center visit.
            Assert.Null(S.Visits[mdtrtID]["setl"]);
        }

        [Fact]
        public void SettlementZ5SettlesAndTellsHis()
        {
            string mdtrtID = AdmitWithFees();
            JObject r = Settle("Z5", Env.OK, Env.OK);
            // 241.2 + 222.8 = 464, the same total that Z4 pre-settlement reports as medfee_sumamt.
            Assert.Equal(241.2m, (decimal)r["output"]["setlinfo"]["hifp_pay"]);
            Assert.Equal(222.8m, (decimal)r["output"]["setlinfo"]["psn_cash_pay"]);
            Assert.Equal((string)S.Visits[mdtrtID]["setl"]["setl_id"], (string)r["hisInsuInfo"]["setl_id"]);
            // HIS receives the patient's cash share as self_pay, keyed by admID 1001.
            Assert.Equal(222.8m, (decimal)S.HisSettlements["1001"]["self_pay"]);
        }

        [Fact]
        public void SettlementM4TriesOutpatientSettlement()
        {
            OutpatientWithFees();
            Assert.Equal(0, (int)Settle("M4", Env.OK)["errorCode"]);
            // M4 sends only these three codes, and its HIS self_pay of 8.8 equals 22 - 13.2 from
            // the M5 settlement below.
            Assert.Equal(new[] { "2206", "04020004", "09010046" }, S.Calls);
            Assert.Equal(8.8m, (decimal)S.HisSettlements["2001"]["self_pay"]);
        }

        [Fact]
        public void SettlementM5SettlesOutpatient()
        {
            string mdtrtID = OutpatientWithFees();
            // Three forms are answered: the identity check, filled in with ID and name, and then
            // two confirmations.
            JObject r = Settle("M5", Env.Card(1, Li, "李四"), Env.OK, Env.OK);
            Assert.Equal("李四", Global.pat.name); // 身份核验按录入的姓名查人员
            Assert.Equal(22m, (decimal)r["output"]["setlinfo"]["medfee_sumamt"]);
            Assert.Equal(13.2m, (decimal)r["output"]["setlinfo"]["fund_pay_sumamt"]);
            Assert.Contains("2206", S.Calls);
            // 2207 must be the second-to-last call, so exactly one call follows it.
            Assert.Equal("2207", S.Calls[S.Calls.Count - 2]);
            Assert.NotNull(S.Visits[mdtrtID]["setl"]);
        }

        [Fact]
        public void CancelsUndoTheStayInOrder()
        {
            string mdtrtID = AdmitWithFees();
            Settle("Z5", Env.OK, Env.OK);
            S.Calls.Clear();
            JObject z2c = Env.Line("Register", "Z2C");
            // Cancelling the admission is refused while fee lines remain. The Calls list shows the
            // refused attempt still reached the center as 2404.
            Assert.Contains("存在未撤销的费用明细", (string)Env.Call("Register", z2c)["errorMessage"]);
            Assert.Equal(0, (int)Env.Call("Settlement", Env.Line("Settlement", "Z5C"))["errorCode"]);
            Assert.Equal(0, (int)Env.Call("Register", Env.Line("Register", "Z6C"))["errorCode"]);
            Assert.Equal(0, (int)Env.Call("FeeUpload", Env.Line("FeeUpload", "Z3C"))["errorCode"]);
            Assert.Equal(0, (int)Env.Call("Register", z2c)["errorCode"]);
            // The successful order is settlement cancel, then the Z6C register cancel, then fee
            // cancel, and only then the admission cancel. The last step removes the center visit.
            Assert.Equal(new[] { "2404", "2305", "2405", "2302", "2404" }, S.Calls);
            Assert.Null(S.Visits[mdtrtID]);
        }

        [Fact]
        public void MidSettlementChangesAdmissionInsteadOfDischarge()
        {
            AdmitWithFees();
            // Ticking chkMidSettle on the discharge form switches the call sent from 2402 to 2403.
            Settle("Z4", f => { ((CheckBox)f.Controls.Find("chkMidSettle", true)[0]).Checked = true; Env.OK(f); }, Env.OK);
            Assert.Contains("2403", S.Calls);
            Assert.DoesNotContain("2402", S.Calls);
        }

        [Fact]
        public void ReviewTurnedOnRunsBeforePreSettlement()
        {
            IniFile ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "INSUConfigure.ini");
            // The INI file lives beside the binaries and is shared by every test, so the finally
            // block turns analysis back off.
            ini.IniWriteValue("PreAndInProcessAnalysis", "isOpenAnalysis", "1");
            try
            {
                AdmitWithFees();
                Settle("Z4", Env.OK, Env.OK);
                // A difference of 1 means 3102 comes right after the first 04020006.
                Assert.Equal(1, S.Calls.IndexOf("3102") - S.Calls.IndexOf("04020006"));
            }
            finally
            {
                ini.IniWriteValue("PreAndInProcessAnalysis", "isOpenAnalysis", "0");
            }
        }

        [Fact]
        public void PreAnalysisShowsFindingsAndStopsWhenCancelled()
        {
            AdmitWithFees();
            JObject jo = Env.Line("AgentFun", "PreAndInProcessAnalysis");
            string rule = null;
            // The first run reads rule_name from the first row of the result grid and accepts it.
            // The second run cancels that form, which must stop the operation with an error.
            JObject r = Env.Call("AgentFun", jo, f => { rule = ((DataGridView)f.Controls.Find("dgvResult", true)[0]).Rows[0].Cells["rule_name"].Value.ToString(); Env.OK(f); });
            Assert.Equal(0, (int)r["errorCode"]);
            Assert.Equal("超限量开药", rule);
            r = Env.Call("AgentFun", jo, Env.Cancel);
            Assert.Contains("事前事中审核不通过，操作员取消!", (string)r["errorMessage"]);
        }

        [Fact]
        public void DownloadDirectorySavesAndUnzipsCatalog()
        {
            Env.Call("Init", Env.Line("Init"));
            JObject r = Env.Call("AgentFun", Env.Line("AgentFun", "DownloadDirectory"));
            // filePath may use backslashes, so it is normalised before the path is built. The
            // catalog text file is named after its folder: a folder ".../X" holds ".../X/X.txt".
            string folder = ((string)r["filePath"]).Replace('\\', '/');
            Assert.Contains("阿莫西林胶囊", File.ReadAllText(folder + "/" + Path.GetFileName(folder) + ".txt"));
        }

        [Fact]
        public void DownDictionaryAnswersCenterRows()
        {
            Env.Call("Init", Env.Line("Init"));
            JObject r = Env.Call("AgentFun", Env.Line("AgentFun", "downDictionary"));
            // Sequence comparison, so both the values and their order must match the center's
            // rows.
            Assert.Equal(new[] { "310", "320", "390" }, r["output"]["list"].Select(x => (string)x["value"]));
        }

        [Fact]
        public void PlatformDirectConnectPassesTheFunctionThrough()
        {
            Env.Call("Init", Env.Line("Init"));
            JObject r = Env.Call("PlatformDirectConnect", Env.Line("PlatformDirectConnect"));
            Assert.Equal("张三", (string)r["output"]["baseinfo"]["psn_name"]);
            // Passing the function through still sets the business type and interface ID in
            // Global.
            Assert.Equal("P1", Global.businessType);
            Assert.Equal("YB440100", Global.inf.interfaceID);
        }
    }
}
