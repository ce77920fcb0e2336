/*
 * Sends visit data to the insurance platform through invokeIris with Global.insuConfig. Each
 * request begins with visitParam, read from Global.inf and Global.pat, plus one payload for that
 * call. The fee methods map HIS fees to insurance codes, save uploaded fees, write back center
 * results and sum the fees. The other methods store and query registration and insured details.
 */
using DordaVik.Common;
using DordaVik.Helper;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保平台服务：{code, params, session} 经 RestClient.HISHTTPServices 发往 Global.insuConfig
    /// </summary>
    public class MIIrisServices
    {
        private int invoke(string code, JObject param, string title, out string outParam)
        {
            return InvokeHelper.invokeIris(Global.insuConfig, code, param, title, out outParam);
        }

        /// <summary>
        /// Reads the current visit from Global, so Global.pat must hold the visit before any call
        /// here.
        /// </summary>
        private JObject visitParam()
        {
            JObject jo = new JObject();
            jo.Add("hospitalDr", Global.inf.hospitalDr);
            jo.Add("admID", Global.pat.adm_Dr);
            jo.Add("mdtrt_id", Global.pat.mdtrtID);
            jo.Add("psn_no", Global.pat.psn_no);
            return jo;
        }

        /// <summary>
        /// HIS费用按对照转为医保目录编码，返回平台应答（data 为上传中心的费用明细）
        /// </summary>
        public int convertHisFeeWithInsuCode(JObject joHisRtn, out string outParam)
        {
            JObject jo = visitParam();
            // Expects a HIS fee reply whose result text is reparsed as an array, so a missing or
            // non-array result throws here.
            jo.Add("fees", JArray.Parse(JsonHelper.getDestValue(joHisRtn, "result")));
            return invoke("09010041", jo, "费用对照转换", out outParam);
        }

        /// <summary>
        /// 已上传费用存入平台
        /// </summary>
        public int insertFee(JArray jaFee, out string outParam)
        {
            JObject jo = visitParam();
            jo.Add("feedetail", jaFee);
            return invoke("09010042", jo, "保存上传费用", out outParam);
        }

        /// <summary>
        /// 中心返回的费用明细结果回写平台
        /// </summary>
        public int updateFee(JArray jaResult, out string outParam)
        {
            JObject jo = visitParam();
            jo.Add("result", jaResult);
            return invoke("09010043", jo, "回写费用结果", out outParam);
        }

        /// <summary>
        /// 本次就诊上传费用各项汇总（data.Sumamt 等）
        /// </summary>
        public int getSumFee(out string outParam)
        {
            return invoke("09010044", visitParam(), "获取费用汇总", out outParam);
        }

        /// <summary>
        /// 查询平台登记信息（data.MedicalType 等）
        /// </summary>
        /// <param name="funTyp">1 住院 3 门诊</param>
        public int queryRegisterInfo(int funTyp, out string outParam)
        {
            JObject jo = visitParam();
            jo.Add("type", funTyp);
            return invoke("09010045", jo, "查询登记信息", out outParam);
        }

        /// <summary>
        /// 中心结算信息转为展示信息，返回平台应答（data）
        /// </summary>
        public int convertSettlementWithInsuCode(JObject joSetlRtn, out string outParam)
        {
            JObject jo = visitParam();
            // output.setlinfo must be an object in the center reply; a missing node gives an empty
            // string, and JObject.Parse then throws.
            jo.Add("setlinfo", JObject.Parse(JsonHelper.getDestValue(joSetlRtn, "output.setlinfo")));
            return invoke("09010046", jo, "结算信息转换", out outParam);
        }

        /// <summary>
        /// 保存患者本次就诊参保信息
        /// </summary>
        public int insertPatCurInsuInfo(JObject baseinfo, JObject selectedInsuInfo, JObject selectedIdInfo, out string outParam)
        {
            JObject jo = visitParam();
            jo.Add("baseinfo", baseinfo);
            // Keys are renamed on the way out: selectedInsuInfo goes as insuinfo and
            // selectedIdInfo as idetinfo.
            jo.Add("insuinfo", selectedInsuInfo);
            jo.Add("idetinfo", selectedIdInfo);
            return invoke("09010047", jo, "保存患者参保信息", out outParam);
        }

        /// <summary>
        /// 登记信息存入平台，供 queryRegisterInfo 查询
        /// </summary>
        public int insertRegisterInfo(JObject joRegister, out string outParam)
        {
            JObject jo = visitParam();
            // Merging lets joRegister keys replace same-named visit keys such as psn_no; under
            // Json.NET's default settings, null values in joRegister are ignored.
            jo.Merge(joRegister);
            return invoke("09010048", jo, "保存登记信息", out outParam);
        }
    }
}
