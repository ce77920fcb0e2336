/*
 * Sends requests over HTTP to the insurance center and to HIS or the insurance platform, and turns
 * each reply or failure into a JObject. Every call is logged through Global.writeLog with its
 * input and compressed reply, whether it worked or not. The code-based invokeIris wraps a service
 * code, one parameter object and the session saved by Init into a request, then reduces the reply
 * to a status code plus an out string.
 */
using System;
using DordaVik.Common;
using DordaVik.Variables;
using HttpServices;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    /// <summary>
    /// 调用医保中心、医保平台与HIS服务
    /// </summary>
    public class InvokeHelper
    {
        /// <summary>
        /// 调用医保中心服务（Global.inf.centerURL），连接失败时返回 infcode -1 与原因
        /// </summary>
        public JObject invokeCenterService(string funNo, string inParam)
        {
            JObject joRtn;
            try
            {
                // A connection error and a reply that is not a JSON object both land in the catch.
                // funNo serves only the log and the error text.
                joRtn = JObject.Parse(new RestClient().Post(inParam, Global.inf.centerURL, "", null));
            }
            catch (Exception ex)
            {
                joRtn = new JObject();
                joRtn.Add("infcode", -1);
                joRtn.Add("err_msg", "调用医保中心" + funNo + "失败：" + ex.Message);
            }
            Global.writeLog("invokeCenterService(" + funNo + ")", inParam, JsonHelper.Compress(joRtn));
            return joRtn;
        }

        /// <summary>
        /// 调用医保平台服务（Global.insuConfig）
        /// </summary>
        public JObject invokeInsuService(string inParam, string title)
        {
            return invokeIris(Global.insuConfig, inParam, title);
        }

        /// <summary>
        /// 调用HIS或医保平台，连接失败时返回 errorCode -1 与原因
        /// </summary>
        internal static JObject invokeIris(IrisConfigue con, string inParam, string title)
        {
            JObject joRtn;
            try
            {
                joRtn = JObject.Parse(new RestClient().HISHTTPServices(inParam, con.ip, con.url, con.authorization));
            }
            catch (Exception ex)
            {
                // Produces the errorCode/errorMessage shape, unlike invokeCenterService, which
                // uses infcode/err_msg.
                joRtn = JsonHelper.setExceptionJson(-1, title, ex.Message);
            }
            Global.writeLog(title, inParam, JsonHelper.Compress(joRtn));
            return joRtn;
        }

        /// <summary>
        /// 按服务代码调用HIS或医保平台：{code, params, session}；成功时 outParam 为返回串，失败时为原因
        /// </summary>
        internal static int invokeIris(IrisConfigue con, string code, JObject param, string title, out string outParam)
        {
            JObject jo = new JObject();
            jo.Add("code", code);
            // param is sent as a one-element array.
            jo.Add("params", new JArray(param));
            jo.Add("session", Global.curEvt.jaSession);
            JObject joRtn = invokeIris(con, jo.ToString(), title);
            // On failure, outParam carries the parsed reason prefixed with title. On success it
            // becomes the whole reply, not only the part parseIrisRtnValue extracted.
            if (JsonHelper.parseIrisRtnValue(joRtn, out outParam) != 0)
            {
                outParam = title + "失败：" + outParam;
                return -1;
            }
            outParam = joRtn.ToString();
            return 0;
        }
    }
}
