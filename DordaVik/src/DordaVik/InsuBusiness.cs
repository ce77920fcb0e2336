/*
 * Implements the HIS plugin entry points: each method parses the JSON request, runs the steps for
 * its businessType in order, and returns a JSON string whose errorCode is 0 on success. Every body
 * runs inside run, so an exception becomes a failure reply titled with the step. State carries
 * across calls through Global: Global.pat gathers patient fields via merge, registration stores
 * mdtrtID, settlement stores settlID, and the cancel paths read them back. Init must come first to
 * set the path and the session, and an M2 registration leaves outPatSettlement for a later M4
 * trial.
 */
using System;
using System.IO;
using System.Reflection;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik
{
    /// <summary>
    /// 插件入口：HIS 按 IInsuBusiness 调用，按业务类型依次执行 HisMainBusiness 的各步。
    /// 成功返回 {errorCode: 0, ...}，失败返回 {errorCode, errorMessage}（步骤与原因）
    /// </summary>
    public class InsuBusiness : IInsuBusiness
    {
        HisMainBusiness hisMain = new HisMainBusiness();
        InvokeHelper invoker = new InvokeHelper();
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mIS = new MIIrisServices();
        /// <summary>
        /// Static so the value from an M2 call survives to a later M4 call. It stays null until an
        /// M2 gets past the 2203 upload.
        /// </summary>
        static JObject outPatSettlement; //门诊登记界面给出的结算部分，门特试算(M4)用

        public string Init(string InParam)
        {
            return run("初始化", () =>
            {
                Global.curEvt.path = Path.GetDirectoryName(typeof(InsuBusiness).Assembly.Location);
                Global.businessType = ""; //平台直连(P1)之后重新初始化时按本接口的键取值
                if (hisMain.initEnvironment(InParam, out string err) != 0) return fail("初始化", err);
                // Saved after initEnvironment succeeds; the code-based invokeIris sends it as the
                // request session.
                Global.curEvt.jaSession = (JArray)JObject.Parse(InParam)["session"];
                return ok(new JObject { { "errorMessage", "初始化成功" } });
            });
        }

        public string GetPatientInfo(string InParam)
        {
            return run("读卡", () =>
            {
                // Replaced before begin, so the RYorCY that begin sets lands on the new patient.
                Global.pat = new Patients(); //新读卡即新患者
                JObject jo = begin(InParam, out string bt);
                Global.pat.adm_Dr = JsonHelper.getDestValue(jo, "params[0].admID");
                // Each step's out string feeds the next: the card text goes to showPatInfo, whose
                // result is both stored and returned.
                if (hisMain.readCard(out string card) != 0) return fail("读卡", card);
                if (hisMain.showPatInfo(card, out string patInfo) != 0) return fail("患者参保信息", patInfo);
                if (hisMain.setGlobalPatAfaterShowPatInfo(patInfo, out string err) != 0) return fail("设置患者信息", err);
                return ok(JObject.Parse(patInfo));
            });
        }

        public string Register(string InParam)
        {
            return run("登记", () =>
            {
                JObject jo = begin(InParam, out string bt);
                // Fields parsed from this request overwrite Global.pat only where they are
                // non-empty strings (see merge).
                hisMain.GetRegPatInfo(bt, jo, out Patients pat);
                Global.pat = (Patients)merge(Global.pat, pat);
                string err, regInfo;
                switch (bt)
                {
                    case "Z2":
                        // Inpatient admission runs these steps in order: name check, save
                        // insurance info, admission form, center 2401, then keep the registration
                        // on the platform. The visit ID comes from output.result.
                        if (hisMain.checkName(Global.pat.name, out err) != 0) return fail("核对姓名", err);
                        if (hisMain.insertPatCurInsuInfo(JsonHelper.getDestValue(jo, "params[0].patientInfo"), out err) != 0) return fail("保存参保信息", err);
                        if (hisMain.showInPatRegisterForm(out regInfo) != 0) return fail("入院登记", regInfo);
                        JObject joReg = JObject.Parse(regInfo);
                        JObject jo2401 = center("2401", joReg, out err);
                        if (jo2401 == null) return fail("入院办理", err);
                        Global.pat.mdtrtID = JsonHelper.getDestValue(jo2401, "output.result.mdtrt_id");
                        if (keepRegister((JObject)joReg["mdtrtinfo"], out err) != 0) return fail("保存登记信息", err);
                        return ok(jo2401);
                    case "M2":
                        if (hisMain.showOutPatRegisterForm(out regInfo) != 0) return fail("门诊登记", regInfo);
                        JObject joOut = JObject.Parse(regInfo);
                        // Sends only the form's data part to 2201. The returned visit ID (from
                        // output.data) is then written into mdtrtinfo, settlement and every
                        // diseinfo entry, so the 2203 upload and the kept settlement carry it.
                        JObject jo2201 = center("2201", new JObject { { "data", joOut["data"] } }, out err);
                        if (jo2201 == null) return fail("门诊挂号", err);
                        Global.pat.mdtrtID = JsonHelper.getDestValue(jo2201, "output.data.mdtrt_id");
                        joOut["mdtrtinfo"]["mdtrt_id"] = Global.pat.mdtrtID;
                        joOut["settlement"]["mdtrt_id"] = Global.pat.mdtrtID;
                        foreach (JToken dise in joOut["diseinfo"]) dise["mdtrt_id"] = Global.pat.mdtrtID;
                        if (center("2203", new JObject { { "mdtrtinfo", joOut["mdtrtinfo"] }, { "diseinfo", joOut["diseinfo"] } }, out err) == null) return fail("门诊就诊信息上传", err);
                        outPatSettlement = (JObject)joOut["settlement"];
                        // Cloned so that merging mdtrtinfo in leaves joOut unchanged; where both
                        // parts share a key, the mdtrtinfo value wins.
                        JObject joMdtrt = (JObject)joOut["data"].DeepClone();
                        joMdtrt.Merge(joOut["mdtrtinfo"]);
                        if (keepRegister(joMdtrt, out err) != 0) return fail("保存登记信息", err);
                        return ok(jo2201);
                    // Each cancellation is a single center call built from Global.pat.
                    case "Z2C": return cancel("2404", "撤销入院");
                    case "M2C": return cancel("2202", "撤销挂号");
                    case "Z6C": return cancel("2405", "撤销出院");
                }
                return fail("登记", "不支持的业务类型：" + bt);
            });
        }

        public string FeeUpload(string InParam)
        {
            return run("费用上传", () =>
            {
                JObject jo = begin(InParam, out string bt);
                hisMain.GetFeeHisInfo(bt, jo, out Patients pat);
                Global.pat = (Patients)merge(Global.pat, pat);
                string outParam;
                switch (bt)
                {
                    case "Z3":
                    case "M3":
                        // Z3 uploads through 2301 and M3 through 2204; the message in outParam is
                        // returned as errorMessage.
                        if (hisMain.uploadFee(bt == "Z3" ? "2301" : "2204", 50, out outParam) != 0) return fail("费用上传", outParam);
                        return ok(new JObject { { "errorMessage", outParam } });
                    case "Z3C": return cancel("2302", "撤销住院费用");
                    case "M3C": return cancel("2205", "撤销门诊费用");
                }
                return fail("费用上传", "不支持的业务类型：" + bt);
            });
        }

        public string Settlement(string InParam)
        {
            return run("结算", () =>
            {
                JObject jo = begin(InParam, out string bt);
                hisMain.GetSettlementHisInfo(bt, jo, out Patients pat);
                Global.pat = (Patients)merge(Global.pat, pat);
                string outParam;
                JObject joSettlement;
                switch (bt)
                {
                    case "Z4":
                    case "Z5":
                    case "M6":
                        // Z4, Z5 and M6 verify identity, then pre-settle with 2303. M6 verifies
                        // with 2304 and the others with 2207. Z4 stops after pre-settlement and
                        // returns it, while Z5 and M6 go on to a real settlement with 2304.
                        if (hisMain.IdentityVerify(bt == "M6" ? "2304" : "2207", out outParam) != 0) return fail("身份核验", outParam);
                        if (hisMain.preSettlement("2303", out joSettlement, out outParam) != 0) return fail("预结算", outParam);
                        return bt == "Z4" ? ok(joSettlement) : settle("2304", joSettlement);
                    case "M5":
                        if (hisMain.IdentityVerify("2304", out outParam) != 0) return fail("身份核验", outParam);
                        if (hisMain.preSettlement("2206", out joSettlement, out outParam) != 0) return fail("预结算", outParam);
                        return settle("2207", joSettlement);
                    case "M4":
                        // Uses the settlement part kept by the last M2 in this process; if there
                        // was none, null is passed.
                        if (hisMain.preSettlement_OutPat(outPatSettlement, out outParam) != 0) return fail("门特试算", outParam);
                        return ok(new JObject { { "errorMessage", "试算成功" } });
                    case "Z4C":
                    case "Z5C":
                    case "M6C": return cancel("2305", "撤销结算");
                    case "M5C": return cancel("2208", "撤销门诊结算");
                }
                return fail("结算", "不支持的业务类型：" + bt);
            });
        }

        public string AgentFun(string InParam)
        {
            return run("扩展功能", () =>
            {
                JObject jo = begin(InParam, out string bt);
                string outParam;
                switch (bt)
                {
                    case "PreAndInProcessAnalysis":
                        hisMain.GetAgentFunHisInfo(bt, jo, out Patients pat);
                        Global.pat = (Patients)merge(Global.pat, pat);
                        if (hisMain.PreAnalysis(JsonHelper.getDestValue(jo, "params[0].trig_scen"), JsonHelper.getDestValue(jo, "params[0].hisData"), out outParam) != 0) return fail("事前事中审核", outParam);
                        return ok(new JObject { { "errorMessage", "审核完成" } });
                    case "DownloadDirectory":
                        // Returned exactly as DownloadDirectory gives it, without ok, so errorCode
                        // is not forced to 0.
                        return hisMain.DownloadDirectory(JsonHelper.getDestValue(jo, "params[0].funNO"), JsonHelper.getDestValue(jo, "params[0].input")).ToString();
                    case "downDictionary":
                        // Builds a 1901 request from params[0].input and checks the reply before
                        // ok wraps it.
                        JObject joDic = JObject.Parse(hisMain.downDictionary(JsonHelper.setCenterInpar("1901", JsonHelper.getDestValue(jo, "params[0].input"))));
                        if (JsonHelper.parseCenterRtnValue(joDic, out outParam) != 0) return fail("下载字典", outParam);
                        return ok(joDic);
                }
                return fail("扩展功能", "不支持的业务类型：" + bt);
            });
        }

        public string PlatformDirectConnect(string InParam)
        {
            return run("平台直连", () =>
            {
                JObject jo = JObject.Parse(InParam);
                // Set before initEnvironment so setup runs for P1; Init clears it again.
                Global.businessType = "P1";
                if (hisMain.initEnvironment(InParam, out string err) != 0) return fail("平台直连", err);
                string funNO = JsonHelper.getDestValue(jo, "params[0].funNO");
                // params[0].input is a JSON string parsed here; a malformed one throws, and run
                // reports it.
                JObject joRtn = center(funNO, JObject.Parse(JsonHelper.getDestValue(jo, "params[0].input")), out err);
                return joRtn == null ? fail("中心" + funNO, err) : ok(joRtn);
            });
        }

        #region 各步之间的衔接
        /// <summary>
        /// 解析入参取业务类型；M 类为门诊，Z 类为住院
        /// </summary>
        private static JObject begin(string InParam, out string businessType)
        {
            // A businessType starting with M sets RYorCY to "1" and one starting with Z sets "2".
            // Any other prefix, such as those of the extension functions, leaves RYorCY as it was.
            JObject jo = JObject.Parse(InParam);
            businessType = JsonHelper.getDestValue(jo, "businessType");
            if (businessType.StartsWith("M")) Global.pat.RYorCY = "1";
            if (businessType.StartsWith("Z")) Global.pat.RYorCY = "2";
            return jo;
        }

        /// <summary>
        /// 本次调用解析出的字段覆盖 Global.pat 中对应字段，未解析的保留
        /// </summary>
        private static object merge(object to, object from)
        {
            // Only public fields are visited. A non-empty string replaces the target value and a
            // Card field is merged recursively; empty strings and all other types are skipped, so
            // a name of "" keeps the earlier name.
            foreach (FieldInfo fi in from.GetType().GetFields())
            {
                object v = fi.GetValue(from);
                if (fi.FieldType == typeof(Card)) v = merge(fi.GetValue(to), v);
                else if (!(v is string) || (string)v == "") continue;
                fi.SetValue(to, v);
            }
            return to;
        }

        /// <summary>
        /// 调用中心，成功返回中心应答，失败返回 null 与原因
        /// </summary>
        private JObject center(string funNO, JObject input, out string err)
        {
            // Wraps input with setCenterInpar for funNO. A failure becomes null plus err;
            // invokeCenterService has already logged the reply.
            JObject joRtn = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, input));
            return JsonHelper.parseCenterRtnValue(joRtn, out err) == 0 ? joRtn : null;
        }

        /// <summary>
        /// 撤销类业务：按 Global.pat 调用一次中心
        /// </summary>
        private string cancel(string funNO, string title)
        {
            JObject data = new JObject { { "mdtrt_id", Global.pat.mdtrtID }, { "psn_no", Global.pat.psn_no } };
            // Extra keys depend on the function: 2305 and 2208 add the settlement ID, 2302 a fixed
            // feedetl_sn, 2205 adm_Dr as chrg_bchno, and 2202 the converted adm_Dr as ipt_otp_no.
            if (funNO == "2305" || funNO == "2208") data.Add("setl_id", Global.pat.settlID);
            if (funNO == "2302") data.Add("feedetl_sn", "0000");
            if (funNO == "2205") data.Add("chrg_bchno", Global.pat.adm_Dr);
            if (funNO == "2202") data.Add("ipt_otp_no", Utils.convertAdmDr(Global.pat.adm_Dr));
            JObject joRtn = center(funNO, new JObject { { "data", data } }, out string err);
            return joRtn == null ? fail(title, err) : ok(joRtn);
        }

        /// <summary>
        /// 登记信息存平台，结算时由 queryRegisterInfo 取回
        /// </summary>
        private int keepRegister(JObject joMdtrt, out string err)
        {
            // Renames the keys for the platform. Values are JSON tokens copied from joMdtrt, the
            // area code and ExpContent come from Global.pat, and a null ExpContent is sent as "".
            JObject jo = new JObject();
            jo.Add("MedicalType", joMdtrt["med_type"]);
            jo.Add("InsuType", joMdtrt["insutype"]);
            jo.Add("CertificateType", joMdtrt["mdtrt_cert_type"]);
            jo.Add("CertificateNO", joMdtrt["mdtrt_cert_no"]);
            jo.Add("InsuranceAreaCode", Global.pat.insuplc_admdvs);
            jo.Add("ExpContent", Global.pat.ExpContent ?? "");
            jo.Add("DiseasecCode", joMdtrt["dise_codg"]);
            jo.Add("DiseasecName", joMdtrt["dise_name"]);
            return mIS.insertRegisterInfo(jo, out err);
        }

        /// <summary>
        /// 正式结算：中心结算，结算信息回传HIS，整合后返回前端
        /// </summary>
        private string settle(string funNO, JObject joSettlement)
        {
            // Only the Settlement part of the pre-settlement goes to the center.
            JObject joSetl = center(funNO, new JObject { { "data", joSettlement["Settlement"] } }, out string err);
            if (joSetl == null) return fail("结算", err);
            // Kept so a later 2305 or 2208 cancellation can send it.
            Global.pat.settlID = JsonHelper.getDestValue(joSetl, "output.setlinfo.setl_id");
            // The HIS step gets the whole pre-settlement plus the center's setlinfo; its reply and
            // the center reply are then combined for the front end.
            if (hIS.preSettlement(joSettlement, JObject.Parse(JsonHelper.getDestValue(joSetl, "output.setlinfo")), out string his) != 0) return fail("结算信息回传HIS", his);
            if (hisMain.returnToFrontEndAfterSettlement(joSetl, JObject.Parse(his), out string outParam) != 0) return fail("返回结算信息", outParam);
            return ok(JObject.Parse(outParam));
        }

        /// <summary>
        /// Any exception thrown by body, such as a JSON parse error or a failed cast, becomes a
        /// fail reply under the entry point's title.
        /// </summary>
        private static string run(string title, Func<string> body)
        {
            try
            {
                return body();
            }
            catch (Exception ex)
            {
                return fail(title, ex.Message);
            }
        }

        private static string ok(JObject jo)
        {
            // Drops any existing errorCode and puts 0 first: {"errorCode":-1,"x":1} becomes
            // {"errorCode":0,"x":1}. The passed object itself is changed.
            jo.Remove("errorCode");
            jo.AddFirst(new JProperty("errorCode", 0));
            return jo.ToString();
        }

        /// <summary>
        /// 失败返回；原因已是 {errorCode, errorMessage} 时原样返回
        /// </summary>
        private static string fail(string title, string reason)
        {
            // A reason that is already an error object from a deeper step passes through
            // unchanged, so the innermost step's title is kept instead of being wrapped again.
            if (reason.StartsWith("{") && JObject.Parse(reason)["errorCode"] != null) return reason;
            return JsonHelper.setExceptionJson(-1, title, reason).ToString();
        }
        #endregion
    }
}
