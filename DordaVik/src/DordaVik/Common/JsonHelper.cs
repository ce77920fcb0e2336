/*
 * Reads values out of JSON by path, builds the one-line center request envelope and interprets
 * replies. Center replies succeed on infcode 0, and HIS or platform replies succeed on errorCode
 * 0; both checks compare getDestValue's text form. setCenterInpar reads Global.inf, Global.user,
 * Global.pat and Global.curEvt, so all of them must be set beforehand.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Common
{
    /// <summary>
    /// JSON 取值、中心入参封装与返回解析
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// Shared counter that gives each request message ID a four-digit suffix.
        /// </summary>
        private static int msgSeq = 0;

        /// <summary>
        /// 按路径取值（如 params[0].patientInfo.output.baseinfo.psn_no），无此路径时返回空串，对象与数组返回 JSON 文本
        /// </summary>
        public static string getDestValue(JObject jo, string path)
        {
            JToken jt = jo?.SelectToken(path);
            if (jt == null || jt.Type == JTokenType.Null) return "";
            // A scalar returns its plain text, so a numeric infcode 0 and a string "0" both read
            // as 0.
            if (jt is JValue) return jt.ToString();
            return jt.ToString(Formatting.None);
        }

        /// <summary>
        /// 组装医保中心入参
        /// </summary>
        public static string setCenterInpar(string funNo, JObject input)
        {
            string now = DateTime.Now.ToString("yyyyMMddHHmmss");
            JObject jo = new JObject();
            jo.Add("infno", funNo);
            // msgid is the hospital number, a 14-digit timestamp and the counter modulo 10000
            // padded to four digits. The 10000th call gives 0000 and the 10001st gives 0001, so
            // IDs within one second stay distinct only for fewer than 10000 calls.
            jo.Add("msgid", Global.inf.hospitalNO + now + (++msgSeq % 10000).ToString("0000"));
            jo.Add("mdtrtarea_admvs", Global.inf.areaCode);
            jo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs ?? "");
            jo.Add("recer_sys_code", Global.inf.recivedSystem);
            jo.Add("dev_no", Global.inf.dev_no ?? "");
            jo.Add("dev_safe_info", Global.inf.dev_safe_info);
            jo.Add("cainfo", Global.inf.cainfo);
            jo.Add("signtype", Global.inf.signatureType);
            jo.Add("infver", Global.inf.version);
            jo.Add("opter_type", Global.user.type);
            jo.Add("opter", Global.user.ID);
            jo.Add("opter_name", Global.user.name);
            jo.Add("inf_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            jo.Add("fixmedins_code", Global.inf.hospitalNO);
            jo.Add("fixmedins_name", Global.inf.hospitalName);
            jo.Add("sign_no", Global.curEvt.signno ?? "");
            jo.Add("input", input);
            return Compress(jo);
        }

        public static string setCenterInpar(string funNo, string input)
        {
            return setCenterInpar(funNo, JObject.Parse(input));
        }

        /// <summary>
        /// 解析医保中心返回：infcode 为 0 时成功
        /// </summary>
        public static int parseCenterRtnValue(JObject joRtn, out string errMsg)
        {
            errMsg = "";
            // A missing infcode reads as empty, so a reply without one counts as a failure.
            if (getDestValue(joRtn, "infcode") == "0") return 0;
            errMsg = getDestValue(joRtn, "err_msg");
            return -1;
        }

        /// <summary>
        /// 解析HIS与医保平台返回：errorCode 为 0 时成功
        /// </summary>
        public static int parseIrisRtnValue(JObject joRtn, out string errMsg)
        {
            errMsg = "";
            if (getDestValue(joRtn, "errorCode") == "0") return 0;
            errMsg = getDestValue(joRtn, "errorMessage");
            return -1;
        }

        /// <summary>
        /// 中心返回的 output 转为实体
        /// </summary>
        public static T getOutput<T>(JObject joRtn)
        {
            // Throws if the reply has no output node.
            return joRtn["output"].ToObject<T>();
        }

        /// <summary>
        /// 异常返回
        /// </summary>
        public static JObject setExceptionJson(int errorCode, string title, string errMsg)
        {
            JObject jo = new JObject();
            jo.Add("errorCode", errorCode);
            jo.Add("errorMessage", title + "：" + errMsg);
            return jo;
        }

        /// <summary>
        /// 压缩为一行
        /// </summary>
        public static string Compress(JObject jo)
        {
            // Formatting.None removes indentation and line breaks.
            return jo.ToString(Formatting.None);
        }
    }
}
