/*
 * Answers platform service codes and keeps uploaded fees per mdtrt_id, registrations and insurance
 * info in Server fields between calls. Fee mapping (09010041) matches HIS fees to catalog entries
 * by hisCode and leaves med_list_codg empty when nothing matches. Saved fees (09010042) take in
 * the center's per-fee results (09010043) and are summed by 09010044. A result for a feedetl_sn
 * that was never saved fails the write-back, while results merged before it stay merged.
 */
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    // 医保平台：{code, params, session}，应答 {errorCode, errorMessage, data}
    // 按目录对照 HIS 费用，保存上传的费用与中心结果、登记信息、参保信息，汇总费用，按字典转换代码
    public partial class Server
    {
        public JObject PlatformFees = new JObject(); // mdtrt_id -> {feedetl_sn -> 费用}
        public JObject PlatformRegisters = new JObject(); // mdtrt_id -> 登记信息
        public JObject PlatformInsuInfo = new JObject(); // admID -> 本次参保信息

        private static JObject OkData(JToken data)
        {
            return new JObject { ["errorCode"] = 0, ["errorMessage"] = "成功", ["data"] = data };
        }

        private JObject Insu(JObject req)
        {
            JObject p = (JObject)req["params"]?[0] ?? new JObject();
            string mdtrtID = (string)p["mdtrt_id"] ?? "";
            JObject fees = PlatformFees[mdtrtID] as JObject ?? new JObject();
            switch ((string)req["code"])
            {
                case "09010054": //人员信息代码转换
                    JObject output = (JObject)p["output"];
                    return OkData(new JObject
                    {
                        ["baseinfo"] = Named((JObject)output["baseinfo"]),
                        ["insuinfo"] = new JArray(output["insuinfo"].Select(x => Named((JObject)x))),
                        ["idetinfo"] = new JArray((output["idetinfo"] ?? new JArray()).Select(x => Named((JObject)x)))
                    });
                case "09010041": //HIS费用按目录对照
                    return OkData(new JArray(p["fees"].Select(f =>
                    {
                        JToken cat = Data["catalog"].FirstOrDefault(c => (string)c["hisCode"] == (string)f["hisCode"]);
                        return new JObject
                        {
                            ["feedetl_sn"] = f["feeID"],
                            ["mdtrt_id"] = mdtrtID,
                            ["psn_no"] = p["psn_no"],
                            ["rxno"] = f["orderNO"],
                            ["fee_ocur_time"] = f["feeTime"],
                            ["med_list_codg"] = cat?["code"] ?? "",
                            ["medins_list_codg"] = f["hisCode"],
                            ["medins_list_name"] = f["hisName"],
                            ["det_item_fee_sumamt"] = f["amt"],
                            ["cnt"] = f["cnt"],
                            ["pric"] = f["pric"],
                            ["bilg_dept_codg"] = f["billDeptCode"],
                            ["bilg_dept_name"] = f["billDeptName"],
                            ["bilg_dr_codg"] = f["billDrCode"],
                            ["bilg_dr_name"] = f["billDrName"],
                            ["hosp_appr_flag"] = "1",
                            ["validFlag"] = f["validFlag"],
                            ["minpacunt_trac_cnt"] = f["minpacunt_trac_cnt"] ?? ""
                        };
                    })));
                case "09010042": //保存上传的费用
                    foreach (JToken f in p["feedetail"]) fees[(string)f["feedetl_sn"]] = f.DeepClone();
                    PlatformFees[mdtrtID] = fees;
                    return OkData(null);
                case "09010043": //回写中心的费用结果
                    foreach (JToken r in p["result"])
                    {
                        if (!(fees[(string)r["feedetl_sn"]] is JObject f)) return Fail("平台无此费用：" + r["feedetl_sn"]);
                        f.Merge(r);
                    }
                    return OkData(null);
                case "09010044": //费用汇总
                    return OkData(new JObject
                    {
                        ["Sumamt"] = fees.Properties().Sum(f => D(f.Value["det_item_fee_sumamt"])),
                        ["FullOwnPayAmount"] = fees.Properties().Sum(f => D(f.Value["fulamt_ownpay_amt"])),
                        ["OverLimitAmount"] = fees.Properties().Sum(f => D(f.Value["overlmt_amt"])),
                        ["PreSelfPayAmount"] = fees.Properties().Sum(f => D(f.Value["preselfpay_amt"]))
                    });
                case "09010045": //查询登记信息
                    return PlatformRegisters[mdtrtID] == null ? Fail("平台无此登记：" + mdtrtID) : OkData(PlatformRegisters[mdtrtID]);
                case "09010046": //结算信息转换
                    return OkData(Named((JObject)p["setlinfo"]));
                case "09010047": //保存本次参保信息
                    PlatformInsuInfo[(string)p["admID"]] = p;
                    return OkData(null);
                case "09010048": //保存登记信息
                    PlatformRegisters[mdtrtID] = p;
                    return OkData(null);
                default:
                    return Fail("医保平台 未知的服务代码：" + req["code"]);
            }
        }
    }
}
