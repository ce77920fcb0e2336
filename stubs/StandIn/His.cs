/*
 * Answers HIS service codes from the visits in Data, found by params[0].admID; only template
 * saving (01040307) needs no visit. The settlement write-back stores one record per admID in
 * HisSettlements and counts insurer pay as fund pay plus account pay.
 */
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    // HIS：{code, params, session}，应答 {errorCode, errorMessage, result}；就诊、诊断、费用、医嘱取自数据的 visits
    public partial class Server
    {
        public JObject HisSettlements = new JObject(); // admID -> HIS收到的结算信息

        private JObject His(JObject req)
        {
            JObject p = (JObject)req["params"]?[0] ?? new JObject();
            if ((string)req["code"] == "01040307") //保存报表模板
            {
                if (string.IsNullOrEmpty((string)p["templateID"])) return Fail("模板ID不能为空");
                Templates[(string)p["templateID"]] = p["contentXML"];
                return Ok(null);
            }
            JObject v = (JObject)Data["visits"].FirstOrDefault(x => (string)x["admID"] == (string)p["admID"]);
            if (v == null) return Fail("HIS无此就诊：" + p["admID"]);
            switch ((string)req["code"])
            {
                case "04020001": //患者基本信息
                    return Ok(new JObject { ["admID"] = v["admID"], ["patName"] = v["patName"] });
                case "04020002": //就诊信息与诊断
                    return Ok(new JObject { ["mdtrtinfo"] = v["mdtrtinfo"], ["diseinfo"] = v["diseinfo"] });
                case "04020003": //费用明细
                    return Ok(v["fees"]);
                case "04020004": //医保结算信息回写：记下结算，算出患者自付
                    JObject setl = (JObject)p["setlinfo"];
                    JObject his = new JObject
                    {
                        ["admID"] = v["admID"],
                        ["billID"] = p["billID"],
                        ["hisSetlID"] = "HS" + (HisSettlements.Count + 1),
                        ["medfee_sumamt"] = setl["medfee_sumamt"],
                        ["insu_pay"] = D(setl["fund_pay_sumamt"]) + D(setl["acct_pay"]),
                        ["self_pay"] = setl["psn_cash_pay"]
                    };
                    HisSettlements[(string)v["admID"]] = his;
                    return Ok(his);
                case "04020005": //按结算信息扣费
                    return Ok(new JObject { ["billID"] = p["billID"], ["deduct"] = p["setlinfo"]["psn_cash_pay"] });
                case "04020006": //事前事中审核所需医嘱数据
                    return Ok(new JObject
                    {
                        ["patient"] = new JObject { ["patn_name"] = v["patName"], ["gend"] = v["gend"], ["brdy"] = v["brdy"] },
                        ["encounter"] = new JObject { ["ipt_otp_no"] = v["admID"], ["adm_date"] = v["mdtrtinfo"]["begntime"], ["dscg_dept_codg"] = v["mdtrtinfo"]["adm_dept_codg"] },
                        ["diagnoses"] = new JArray(v["diseinfo"].Select(d => new JObject { ["dise_codg"] = d["diag_code"], ["dise_name"] = d["diag_name"], ["maindiag_flag"] = d["maindiag_flag"] })),
                        ["orders"] = v["orders"]
                    });
                default:
                    return Fail("HIS 未知的服务代码：" + req["code"]);
            }
        }
    }
}
