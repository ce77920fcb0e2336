/*
 * Requests data from the HIS and reports settlements back to it, all through invokeIris with
 * Global.hisConfig. Every request starts from admParam, which holds the visit's admID, mdtrt_id
 * and psn_no, and then adds the fields for that call. sumInsuRtnSettlInfo makes no call. It only
 * checks that the center's settlement amounts add up, using amount to read each field as a
 * decimal.
 */
using System;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// HIS服务：{code, params, session} 经 RestClient.HISHTTPServices 发往 Global.hisConfig
    /// </summary>
    public class HisIrisServices
    {
        private int invoke(string code, JObject param, string title, out string outParam)
        {
            return InvokeHelper.invokeIris(Global.hisConfig, code, param, title, out outParam);
        }

        /// <summary>
        /// Builds a fresh object per call, so callers can add keys to it without affecting other
        /// requests.
        /// </summary>
        private JObject admParam(Patients pat)
        {
            JObject jo = new JObject();
            jo.Add("admID", pat.adm_Dr);
            jo.Add("mdtrt_id", pat.mdtrtID);
            jo.Add("psn_no", pat.psn_no);
            return jo;
        }

        /// <summary>
        /// HIS患者基本信息，返回HIS应答（result.patName）
        /// </summary>
        public int GetHisPatBaseInfo(out string outParam)
        {
            return invoke("04020001", admParam(Global.pat), "获取HIS患者基本信息", out outParam);
        }

        /// <summary>
        /// HIS就诊诊断，返回 {mdtrtinfo, diseinfo}
        /// </summary>
        public int getPatDiagnoses(Patients pat, out string outParam)
        {
            if (invoke("04020002", admParam(pat), "获取HIS就诊诊断", out outParam) != 0) return -1;
            // Only the result node is kept: an object or array comes back as compact JSON text and
            // a missing node as an empty string.
            outParam = JsonHelper.getDestValue(JObject.Parse(outParam), "result");
            return 0;
        }

        /// <summary>
        /// HIS费用明细，返回HIS应答（result 为费用数组）
        /// </summary>
        public int getHisFee(Patients pat, out string outParam)
        {
            return invoke("04020003", admParam(pat), "获取HIS费用明细", out outParam);
        }

        /// <summary>
        /// 结算信息回传HIS，返回HIS应答（result 为HIS结算信息）
        /// </summary>
        public int preSettlement(JObject joSettlement, JObject joSetlinfo, out string outParam)
        {
            JObject jo = admParam(Global.pat);
            jo.Add("billID", Global.pat.billID);
            jo.Add("settlement", joSettlement);
            jo.Add("setlinfo", joSetlinfo);
            return invoke("04020004", jo, "结算信息回传HIS", out outParam);
        }

        /// <summary>
        /// 按结算信息HIS直接扣费
        /// </summary>
        public int preSettlementInfo(JObject joId, JObject joSetlinfo, out string outParam)
        {
            // Cloned so that adding setlinfo leaves the caller's joId untouched; if joId already
            // has a setlinfo key, JObject.Add throws.
            JObject jo = (JObject)joId.DeepClone();
            jo.Add("setlinfo", joSetlinfo);
            return invoke("04020005", jo, "HIS扣费", out outParam);
        }

        /// <summary>
        /// 医保中心结算信息勾稽关系校验：基金各项之和=基金支付总额，费用总额=基金支付+个人账户+现金支付
        /// </summary>
        public int sumInsuRtnSettlInfo(JObject joSetlinfo, out JObject joSum, out string errMsg)
        {
            errMsg = "";
            joSum = new JObject();
            try
            {
                // Example: hifp_pay 120 plus maf_pay 30 gives fund 150, which must equal
                // fund_pay_sumamt; with acct_pay 20 and psn_cash_pay 30, medfee_sumamt must be
                // 200. Missing fields count as 0.
                decimal fund = 0;
                foreach (string k in new[] { "hifp_pay", "cvlserv_pay", "hifes_pay", "hifmi_pay", "hifob_pay", "maf_pay", "oth_pay" })
                {
                    fund += amount(joSetlinfo, k);
                }
                decimal sumamt = amount(joSetlinfo, "medfee_sumamt");
                decimal fundSum = amount(joSetlinfo, "fund_pay_sumamt");
                decimal acct = amount(joSetlinfo, "acct_pay");
                decimal cash = amount(joSetlinfo, "psn_cash_pay");
                joSum.Add("medfee_sumamt", sumamt);
                // joSum records the computed fund sum, not the center's fund_pay_sumamt.
                joSum.Add("fund_pay_sumamt", fund);
                joSum.Add("acct_pay", acct);
                joSum.Add("psn_cash_pay", cash);
                if (fund != fundSum)
                {
                    errMsg = "基金支付总额(" + fundSum + ")与基金各项支出之和(" + fund + ")不符";
                    return -1;
                }
                // Decimal comparison is exact, so 200.00 equals 200 but a one-cent difference
                // fails.
                if (sumamt != fundSum + acct + cash)
                {
                    errMsg = "医疗费总额(" + sumamt + ")与基金支付(" + fundSum + ")+个人账户(" + acct + ")+现金支付(" + cash + ")不符";
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "结算信息校验异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Empty or missing values read as 0. Text is parsed with the invariant culture, so a dot
        /// is the expected decimal separator; non-numeric text throws, and the caller's catch turns
        /// that into -1.
        /// </summary>
        private static decimal amount(JObject jo, string key)
        {
            string v = JsonHelper.getDestValue(jo, key);
            return v == "" ? 0 : decimal.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// HIS医嘱数据（事前事中审核），返回 result
        /// </summary>
        public int PreAnalysis(out string outParam)
        {
            if (invoke("04020006", admParam(Global.pat), "获取HIS医嘱数据", out outParam) != 0) return -1;
            // Reduced to the result node in the same way as getPatDiagnoses.
            outParam = JsonHelper.getDestValue(JObject.Parse(outParam), "result");
            return 0;
        }
    }
}
