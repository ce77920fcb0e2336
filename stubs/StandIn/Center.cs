/*
 * Answers center requests by function number from the in-memory Data and keeps visits and file
 * query numbers in Server fields between calls. One seq counter supplies the visit, settlement,
 * review and query IDs. Registration (2201, 2401) creates a visit under a new mdtrt_id, and later
 * per-visit functions find it through mdtrt_id in the input data or in the first fee detail,
 * rejecting a psn_no that differs. Fees must be uploaded before settlement, which sums the stored
 * FeeResult entries; only a formal settlement records setl and deducts the account balance, and
 * cancelling that settlement adds the balance back. A formal settlement blocks further fee upload
 * or cancellation, and a registration can be cancelled only when no fees remain. Any function
 * number starting with 13 registers a query number that 9102 later turns into a catalog zip.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    // 国家医保中心：入参 {infno, ..., input}，应答 {infcode, err_msg, output}。人员、读卡器中的卡、目录、字典取自数据。
    //
    // 中心的结算规则（朴素）：
    //   上传费用时逐条按目录算：不在目录或丙类（自付比例 1）为全自费；单价超出限价的部分 × 数量为超限价；
    //   符合范围 = 金额 − 全自费 − 超限价；先行自付 = 符合范围 × 自付比例。
    //   结算时对本次就诊全部费用：统筹支付 = round2((符合范围合计 − 先行自付合计) × 险种报销比例 fundRatio)；
    //   个人负担 = 总额 − 统筹支付；使用个人账户时账户支付 = min(账户余额, 个人负担)，否则 0；现金 = 个人负担 − 账户支付。
    // 审核规则（3101/3102）：医嘱数量超过目录限量 max_cnt 的，违规金额 = 超出数量 × 单价。
    public partial class Server
    {
        public JObject Visits = new JObject(); // mdtrt_id -> 就诊（登记信息、诊断、费用、结算）
        private JObject files = new JObject(); // file_qury_no -> 文件名
        private int seq = 0;

        private static JObject CenterOk(JToken output)
        {
            return new JObject { ["infcode"] = 0, ["err_msg"] = "", ["output"] = output };
        }

        private static JObject CenterFail(string message)
        {
            return new JObject { ["infcode"] = -1, ["err_msg"] = message };
        }

        private JObject Person(string certType, string certNo)
        {
            if (string.IsNullOrEmpty(certNo)) return null;
            return (JObject)Data["persons"].FirstOrDefault(p =>
                certType == "01" || certType == "04" ? (string)p["ectoken"] == certNo
                : certType == "03" ? (string)p["card"]["cardno"] == certNo
                : (string)p["baseinfo"]["certno"] == certNo);
        }

        private JObject PersonByPsnNo(string psnNo)
        {
            return (JObject)Data["persons"].FirstOrDefault(p => (string)p["baseinfo"]["psn_no"] == psnNo);
        }

        private static JObject PersonInfo(JObject p)
        {
            return new JObject { ["baseinfo"] = p["baseinfo"], ["insuinfo"] = p["insuinfo"], ["idetinfo"] = p["idetinfo"] };
        }

        private JObject Center(JObject req, out byte[] file)
        {
            file = null;
            string infno = (string)req["infno"];
            JObject input = (JObject)req["input"] ?? new JObject();
            JObject data = (JObject)(input["data"] ?? input["mdtrtinfo"] ?? input["dscginfo"] ?? input["adminfo"]) ?? new JObject();
            JObject person;
            if (infno.StartsWith("13")) return Catalog(infno);
            switch (infno)
            {
                case "1101": //人员信息
                    person = Person((string)data["mdtrt_cert_type"], (string)data["mdtrt_cert_no"]);
                    return person == null ? CenterFail("未查询到人员信息：" + data["mdtrt_cert_no"]) : CenterOk(PersonInfo(person));
                case "1161": //读社保卡：读卡器中的卡
                    // The card number comes from Data's cardReader entry and is matched like
                    // certificate type 03, whereas a real reader reads the inserted card itself.
                    person = Person("03", (string)Data["cardReader"]);
                    if (person == null) return CenterFail("读卡器中没有卡");
                    JObject output = PersonInfo(person);
                    JObject card = (JObject)person["card"].DeepClone();
                    card.Merge(person["baseinfo"]);
                    card["insuplc_admdvs"] = person["insuinfo"][0]["insuplc_admdvs"];
                    card["ecToken"] = person["ectoken"];
                    output["cardinfo"] = card;
                    return CenterOk(output);
                case "1192": //身份核验
                    person = Person((string)data["mdtrt_cert_type"], (string)data["mdtrt_cert_no"]);
                    if (person == null) return CenterFail("身份核验不通过：" + data["mdtrt_cert_no"]);
                    return CenterOk(new JObject { ["psn_no"] = person["baseinfo"]["psn_no"], ["psn_name"] = person["baseinfo"]["psn_name"] });
                case "1901": //字典
                    return CenterOk(new JObject { ["list"] = new JArray((Data["dictionary"][(string)data["type"]] ?? new JArray()).Select(r => new JObject { ["type"] = data["type"], ["value"] = r["value"], ["label"] = r["label"], ["vali_flag"] = "1" })) });
                case "3101": //事前审核
                case "3102": //事中审核
                    return CenterOk(new JObject { ["result"] = Review(input) });
                case "9102": //下载文件
                    string name = (string)files[(string)input["fsDownloadIn"]?["file_qury_no"] ?? ""];
                    if (name == null) return CenterFail("文件查询号不存在");
                    file = CatalogZip(name);
                    return CenterOk(null);
                case "2201": //门诊挂号
                case "2401": //入院办理
                    person = PersonByPsnNo((string)data["psn_no"]);
                    if (person == null) return CenterFail("人员不存在：" + data["psn_no"]);
                    string mdtrtID = "MD" + DateTime.Now.ToString("yyyyMMdd") + (++seq).ToString("0000");
                    JObject v = (JObject)data.DeepClone();
                    v["mdtrt_id"] = mdtrtID;
                    v["diseinfo"] = input["diseinfo"];
                    v["fees"] = new JObject();
                    Visits[mdtrtID] = v;
                    JObject reg = new JObject { ["mdtrt_id"] = mdtrtID, ["psn_no"] = data["psn_no"], ["ipt_otp_no"] = data["ipt_otp_no"] ?? data["ipt_no"] };
                    return CenterOk(new JObject { [infno == "2201" ? "data" : "result"] = reg });
            }
            // 以下按就诊
            JObject visit = Visits[(string)(data["mdtrt_id"] ?? input["feedetail"]?[0]?["mdtrt_id"]) ?? ""] as JObject;
            if (visit == null) return CenterFail("就诊信息不存在：" + (data["mdtrt_id"] ?? input["feedetail"]?[0]?["mdtrt_id"]));
            string psnNo = (string)(data["psn_no"] ?? input["feedetail"]?[0]?["psn_no"]);
            if (psnNo != null && psnNo != (string)visit["psn_no"]) return CenterFail("人员与就诊不符：" + psnNo);
            JObject fees = (JObject)visit["fees"];
            switch (infno)
            {
                case "2203": //门诊就诊信息上传
                case "2403": //入院信息变更
                    visit.Merge(data);
                    if (input["diseinfo"] != null) visit["diseinfo"] = input["diseinfo"];
                    return CenterOk(null);
                case "2402": //出院办理
                    visit["endtime"] = data["endtime"];
                    visit["discharged"] = true;
                    return CenterOk(null);
                case "2405": //撤销出院
                    if (visit["discharged"] == null) return CenterFail("未办理出院，不能撤销");
                    visit.Remove("discharged");
                    return CenterOk(null);
                case "2404": //撤销入院
                case "2202": //撤销挂号
                    if (fees.Count > 0) return CenterFail("存在未撤销的费用明细，不能撤销登记");
                    Visits.Remove((string)visit["mdtrt_id"]);
                    return CenterOk(null);
                case "2204": //门诊费用明细上传
                case "2301": //住院费用明细上传
                    if (visit["setl"] != null) return CenterFail("已结算，不能上传费用");
                    JArray result = new JArray();
                    foreach (JObject f in input["feedetail"])
                    {
                        JObject r = FeeResult(f);
                        fees[(string)f["feedetl_sn"]] = r;
                        result.Add(r);
                    }
                    return CenterOk(new JObject { ["result"] = result });
                case "2205": //撤销门诊费用
                case "2302": //撤销住院费用
                    if (visit["setl"] != null) return CenterFail("已结算，不能撤销费用");
                    fees.RemoveAll();
                    return CenterOk(null);
                case "2206": //门诊预结算
                case "2303": //住院预结算
                case "2207": //门诊结算
                case "2304": //住院结算
                    bool formal = infno == "2207" || infno == "2304";
                    if (visit["setl"] != null) return CenterFail("本次就诊已结算：" + visit["setl"]["setl_id"]);
                    if (fees.Count == 0) return CenterFail("无费用明细，不能结算");
                    JObject setlinfo = Settle(visit, PersonByPsnNo((string)visit["psn_no"]), (string)data["acct_used_flag"] == "1", formal);
                    return CenterOk(new JObject { ["setlinfo"] = setlinfo });
                case "2208": //撤销门诊结算
                case "2305": //撤销住院结算
                    if (visit["setl"] == null || (string)visit["setl"]["setl_id"] != (string)data["setl_id"]) return CenterFail("结算信息不存在：" + data["setl_id"]);
                    JObject insu = (JObject)PersonByPsnNo((string)visit["psn_no"])["insuinfo"].First(i => (string)i["insutype"] == (string)visit["setl"]["insutype"]);
                    insu["balc"] = D(insu["balc"]) + D(visit["setl"]["acct_pay"]);
                    visit.Remove("setl");
                    return CenterOk(null);
                default:
                    return CenterFail("中心 未知的功能号：" + infno);
            }
        }

        // 逐条费用按目录算自费、超限价、先行自付
        private JObject FeeResult(JObject f)
        {
            JToken cat = Data["catalog"].FirstOrDefault(c => (string)c["code"] == (string)f["med_list_codg"]);
            decimal amt = D(f["det_item_fee_sumamt"]), cnt = D(f["cnt"]), pric = D(f["pric"]);
            decimal prop = cat == null ? 1 : D(cat["selfpay_prop"]), uplmt = cat == null ? 0 : D(cat["pric_uplmt_amt"]);
            decimal fulamt = prop == 1 ? amt : 0;
            decimal over = prop < 1 && uplmt > 0 && pric > uplmt ? Round((pric - uplmt) * cnt) : 0;
            decimal inscp = amt - fulamt - over;
            return new JObject
            {
                ["feedetl_sn"] = f["feedetl_sn"],
                ["det_item_fee_sumamt"] = amt,
                ["cnt"] = cnt,
                ["pric"] = pric,
                ["pric_uplmt_amt"] = uplmt,
                ["selfpay_prop"] = prop,
                ["fulamt_ownpay_amt"] = fulamt,
                ["overlmt_amt"] = over,
                ["preselfpay_amt"] = Round(inscp * prop),
                ["inscp_scp_amt"] = inscp,
                ["chrgitm_lv"] = cat?["chrgitm_lv"] ?? "03"
            };
        }

        private JObject Settle(JObject visit, JObject person, bool acctUsed, bool formal)
        {
            JObject insu = (JObject)person["insuinfo"].FirstOrDefault(i => (string)i["insutype"] == (string)visit["insutype"]) ?? (JObject)person["insuinfo"][0];
            JProperty[] fees = ((JObject)visit["fees"]).Properties().ToArray();
            decimal sum = fees.Sum(f => D(f.Value["det_item_fee_sumamt"]));
            decimal fulamt = fees.Sum(f => D(f.Value["fulamt_ownpay_amt"]));
            decimal over = fees.Sum(f => D(f.Value["overlmt_amt"]));
            decimal pre = fees.Sum(f => D(f.Value["preselfpay_amt"]));
            decimal inscp = sum - fulamt - over;
            decimal fund = Round((inscp - pre) * D(Data["fundRatio"][(string)insu["insutype"]]));
            decimal part = sum - fund;
            decimal acct = acctUsed ? Math.Min(D(insu["balc"]), part) : 0;
            JObject setl = new JObject
            {
                ["setl_id"] = formal ? "ST" + (++seq).ToString("00000000") : "",
                ["mdtrt_id"] = visit["mdtrt_id"],
                ["psn_no"] = person["baseinfo"]["psn_no"],
                ["psn_name"] = person["baseinfo"]["psn_name"],
                ["insutype"] = insu["insutype"],
                ["psn_type"] = insu["psn_type"],
                ["med_type"] = visit["med_type"],
                ["setl_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                ["medfee_sumamt"] = sum,
                ["fulamt_ownpay_amt"] = fulamt,
                ["overlmt_selfpay"] = over,
                ["preselfpay_amt"] = pre,
                ["inscp_scp_amt"] = inscp,
                ["hifp_pay"] = fund,
                ["cvlserv_pay"] = 0m,
                ["hifmi_pay"] = 0m,
                ["maf_pay"] = 0m,
                ["oth_pay"] = 0m,
                ["fund_pay_sumamt"] = fund,
                ["psn_part_amt"] = part,
                ["acct_pay"] = acct,
                ["psn_cash_pay"] = part - acct,
                ["balc"] = D(insu["balc"]) - acct
            };
            if (formal)
            {
                insu["balc"] = D(insu["balc"]) - acct;
                visit["setl"] = setl;
            }
            return setl;
        }

        // 医嘱数量超过目录限量的，记一条违规
        private JArray Review(JObject input)
        {
            JArray result = new JArray();
            foreach (JToken pat in input["data"]["patient_dtos"])
                foreach (JToken enc in pat["fsi_encounter_dtos"])
                    foreach (JToken o in enc["fsi_order_dtos"])
                    {
                        JToken cat = Data["catalog"].FirstOrDefault(c => (string)c["code"] == (string)o["hilist_code"]);
                        if (cat == null || cat["max_cnt"] == null || D(o["cnt"]) <= D(cat["max_cnt"])) continue;
                        result.Add(new JObject
                        {
                            ["jr_id"] = "JR" + (++seq),
                            ["rule_id"] = "R001",
                            ["rule_name"] = "超限量开药",
                            ["vola_cont"] = o["hilist_name"] + "数量" + o["cnt"] + "超过限量" + cat["max_cnt"],
                            ["vola_bhvr_type"] = "1",
                            ["vola_amt"] = (D(o["cnt"]) - D(cat["max_cnt"])) * D(o["pric"]),
                            ["sev_deg"] = "1",
                            ["mdtrt_id"] = enc["mdtrt_id"],
                            ["patn_id"] = pat["patn_id"]
                        });
                    }
            return result;
        }

        // 目录下载：登记文件查询号，文件由 9102 取
        private JObject Catalog(string infno)
        {
            string qury = "FQ" + (++seq);
            string name = infno + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + seq + ".zip";
            files[qury] = name;
            return CenterOk(new JObject { ["file_qury_no"] = qury, ["filename"] = name, ["dld_end_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["data_cnt"] = Data["catalog"].Count() });
        }

        // 目录压缩包：<文件名去掉.zip>/<同名>.txt，每行一条目录（编码、名称、收费等级、限价、自付比例）
        private byte[] CatalogZip(string name)
        {
            string folder = name.Substring(0, name.Length - 4);
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(folder + "/" + folder + ".txt").Open(), new UTF8Encoding(false)))
                {
                    foreach (JToken c in Data["catalog"])
                        w.WriteLine(string.Join("\t", c["code"], c["name"], c["chrgitm_lv"], c["pric_uplmt_amt"], c["selfpay_prop"]));
                }
                return ms.ToArray();
            }
        }
    }
}
