/*
 * Drives the medical-insurance side of a HIS client. It reads ini and session data into Global,
 * identifies the patient by electronic code, ID card, social security card or face, and shows
 * WinForms dialogs for registration, discharge and settlement. It calls numbered center services
 * through InvokeHelper and HIS or insurance-platform services through the hIS and mIS fields.
 * Almost every step reads and writes shared state in Global.pat, Global.inf, Global.Set and
 * Global.curEvt instead of passing values along, so call order matters. For example, showPatInfo
 * builds the selectedInsuInfo/selectedIdInfo JSON that setGlobalPatAfaterShowPatInfo and
 * insertPatCurInsuInfo read, and preSettlement depends on the fields earlier steps left in
 * Global.pat. Public methods mostly return 0 on success and a negative code with a message in an
 * out string otherwise.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Entity;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Ini;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DordaVik.Business
{
    class HisMainBusiness
    {
        /// <summary>
        /// Shared helper for the center calls made in trade1101, uploadFeeToCenter, downDictionary,
        /// preSettlement_OutPat, preSettlement, PreAnalysis and InProcessAnalysis; trade1161,
        /// IdentityVerify and showPatInfo create their own local InvokeHelper instead of using this
        /// one.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();
        /// <summary>
        /// HIS-side service used for diagnoses (getPatDiagnoses), fee lists, patient base info for
        /// checkName, order data for both audits and the pre-settlement write-backs to HIS.
        /// </summary>
        HisIrisServices hIS = new HisIrisServices();
        /// <summary>
        /// Insurance-platform service used for code conversion of fees and settlement results,
        /// storing and updating uploaded fees, fee totals, the registration lookup in preSettlement
        /// and storing the chosen insurance record.
        /// </summary>
        MIIrisServices mIS = new MIIrisServices();
        /// <summary>
        /// Used for card authentication in IdentityVerify and for directory download and file
        /// saving in DownloadDirectory.
        /// </summary>
        CenterBusiness cBus = new CenterBusiness();

        #region 配置文件相关
        /// <summary>
        /// 配置文件有关his ip、url等
        /// </summary>
        /// <param name="cfg"></param>
        public void getHisConfingue(out IrisConfigue con)
        {
            // The out parameter is filled field by field, which C# accepts only because
            // IrisConfigue is a struct whose every field is assigned here. A field added to that
            // struct must therefore also be set here and in getInsuConfingue. The path depends on
            // Global.curEvt.path, so that must be set before initEnvironment runs.
            IniFile cfg = new IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            con.ip = cfg.IniReadValue("HIS", "ip");
            con.url = cfg.IniReadValue("HIS", "url");
            con.authorization = cfg.IniReadValue("HIS", "authorization");
        }

        /// <summary>
        /// 配置文件有关insu ip、url等
        /// </summary>
        /// <param name="cfg"></param>
        public void getInsuConfingue(out IrisConfigue con)
        {
            // Same read as getHisConfingue but from the INSU section; initEnvironment stores the
            // result in Global.insuConfig, separate from Global.hisConfig.
            IniFile cfg = new IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            con.ip = cfg.IniReadValue("INSU", "ip");
            con.url = cfg.IniReadValue("INSU", "url");
            con.authorization = cfg.IniReadValue("INSU", "authorization");
        }

        public void getLocalConfingue()
        {
            IniFile cfg = new IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            // Only the exact string 1 turns the in-process audit on; a missing key or any other
            // value leaves it off. preSettlement checks this flag to decide whether
            // InProcessAnalysis runs before the discharge form.
            Global.curEvt.ext.isOpenAnalysis = cfg.IniReadValue("PreAndInProcessAnalysis", "isOpenAnalysis") == "1";
            Global.curEvt.ext.centerMode = cfg.IniReadValue("YB", "mode"); //医保使用的中心地址 0互联网 1专线
        }

        #endregion

        /// <summary>
        /// 获取登录人信息
        /// </summary>
        /// <param name="joSession"></param>
        public void getSessionInfo(JObject joSession)
        {
            if (string.IsNullOrEmpty(Global.user.ID))//默认取登录人 如果外面传登录人账号，此逻辑就被跳过
                Global.user.ID = JsonHelper.getDestValue(joSession, "userCode");
            // The name and type are always overwritten from the session, even when the ID was
            // supplied from outside and kept above, so ID and name can come from different
            // sources. The user type is fixed to 1.
            Global.user.name = JsonHelper.getDestValue(joSession, "userName");
            Global.user.type = "1";
        }


        #region /*公共*/
        /// <summary>
        /// 设置接口初始值
        /// </summary>
        public void setGlobalInterface(JObject joInpar, out InterfaceInfo inf)
        {

            // Both setGlobalInterface variants fill the same InterfaceInfo fields and differ only
            // in the JSON key names they read; initEnvironment picks this one unless
            // Global.businessType is P1. The three int.Parse calls throw FormatException on an
            // empty or non-numeric value, which initEnvironment catches and reports as an
            // initialization failure.
            inf = new InterfaceInfo();
            inf.hospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "HospitalDr")); //PTControl配置维护中等重要性 触发点开始字段 YB配置维护的医院
            inf.hisHospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hisHospitalDr"));//登录人所在院区机构号

            inf.hospitalName = JsonHelper.getDestValue(joInpar, "HospitalName");
            inf.interfaceDr = int.Parse(JsonHelper.getDestValue(joInpar, "ID"));//PTControl配置维护业务处理程序中等重要性 触发点开始业务功能字段
            inf.interfaceID = JsonHelper.getDestValue(joInpar, "InterfaceID");
            inf.centerURL = JsonHelper.getDestValue(joInpar, "CenterURL");
            inf.areaCode = JsonHelper.getDestValue(joInpar, "AreaCode");
            inf.dllName = JsonHelper.getDestValue(joInpar, "DLLName");
            inf.hospitalNO = JsonHelper.getDestValue(joInpar, "HospitalNO");

            // From here down the fields are fixed in code or taken from the machine, not from
            // joInpar. The version, signature type, receiving system and keys are constants, and
            // dev_no is Global.curEvt.mac.
            inf.version = "v1.0";//PTControl配置维护病种接口
            inf.signatureType = "SM2";//PTControl 业务适配 默认SM2
            inf.recivedSystem = "YBXT";//PTControl 业务适配 默认YBXT
            inf.privateKey = "<PRIVATE_KEY>";
            inf.secretKey = "<SECRET_KEY>";
            inf.dev_safe_info = "";
            inf.dev_no = Global.curEvt.mac;
            // cardURL is not configured separately; it always equals the centerURL just read, and
            // ecURL is a fixed address in code rather than a value from joInpar.
            inf.cardURL = inf.centerURL;
            inf.ecURL = "http://ec.yn.hsip.gov.cn/localcfc/api/hsecfc/localQrCodeQuery";
            inf.cainfo = "";
        }
        public void setGlobalInterface_Plat(JObject joInpar, out InterfaceInfo inf)
        {

            // Platform variant used when Global.businessType is P1. It reads lower-camel-case keys
            // such as hospitalID, medInsuInterfaceID, interfaceNO, centerURL and dLLName instead
            // of HospitalDr, ID, InterfaceID, CenterURL and DLLName. Everything after the parsed
            // fields matches setGlobalInterface value for value.
            inf = new InterfaceInfo();
            inf.hospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hospitalID")); //PTControl配置维护中等重要性 触发点开始字段 YB配置维护的医院
            inf.hisHospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hisHospitalDr"));//登录人所在院区机构号

            inf.hospitalName = JsonHelper.getDestValue(joInpar, "hospitalName");
            inf.interfaceDr = int.Parse(JsonHelper.getDestValue(joInpar, "medInsuInterfaceID"));//PTControl配置维护业务处理程序中等重要性 触发点开始业务功能字段
            inf.interfaceID = JsonHelper.getDestValue(joInpar, "interfaceNO");
            inf.centerURL = JsonHelper.getDestValue(joInpar, "centerURL");
            inf.areaCode = JsonHelper.getDestValue(joInpar, "areaCode");
            inf.dllName = JsonHelper.getDestValue(joInpar, "dLLName");
            inf.hospitalNO = JsonHelper.getDestValue(joInpar, "hospitalNO");

            inf.version = "v1.0";//PTControl配置维护病种接口
            inf.signatureType = "SM2";//PTControl 业务适配 默认SM2
            inf.recivedSystem = "YBXT";//PTControl 业务适配 默认YBXT
            inf.privateKey = "<PRIVATE_KEY>";
            inf.secretKey = "<SECRET_KEY>";
            inf.dev_safe_info = "";
            inf.dev_no = Global.curEvt.mac;
            inf.cardURL = inf.centerURL;
            inf.ecURL = "http://ec.yn.hsip.gov.cn/localcfc/api/hsecfc/localQrCodeQuery";
            inf.cainfo = "";
        }


        /// <summary>
        /// 初始化环境变量，配置文件，编办初始化
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        public int initEnvironment(string inParam, out string error)
        {
            // The three ini-backed settings are read first, so they are loaded even when the JSON
            // that follows is malformed. Any exception in the whole sequence, including a parse
            // error or a failing int.Parse in setGlobalInterface, becomes -1 with the exception
            // message after the failure prefix.
            error = String.Empty;
            try
            {
                getHisConfingue(out Global.hisConfig);
                getInsuConfingue(out Global.insuConfig);
                getLocalConfingue();

                JObject joInpart = JObject.Parse(inParam);
                // inParam must carry a session array and an interfaceinfo object. session[0] is
                // read as JSON text and parsed, and its hospID is the value that later becomes
                // Global.inf.hisHospitalDr.
                JObject joSession = JObject.Parse(JsonHelper.getDestValue(joInpart, "session[0]"));
                string strHospDr = JsonHelper.getDestValue(joSession, "hospID");//登录人账户HISNO
                JObject joInter = JObject.Parse(JsonHelper.getDestValue(joInpart, "interfaceinfo"));//接口信息配置
                joInter.Add("hisHospitalDr", strHospDr);//HIS登录接口无原始返回机构ID，此处补上登录院区
                if (joInter != null)
                {
                    // Global.businessType is read as it stands at this moment, so whoever sets it
                    // must do so before initEnvironment; P1 selects the lower-camel-case key set.
                    // Both variants int.Parse the hisHospitalDr added above, so a missing or
                    // non-numeric hospID ends in the catch.
                    if (Global.businessType == "P1")
                    {
                        setGlobalInterface_Plat(joInter, out Global.inf);
                    }
                    else
                    {
                        setGlobalInterface(joInter, out Global.inf);
                    }
                    // session[0] is parsed again here and handed to getSessionInfo, which fills
                    // Global.user; success is reported only after that.
                    JObject joSs = JObject.Parse(JsonHelper.getDestValue(joInpart, "session[0]"));
                    if (joSs != null)
                    {
                        getSessionInfo(joSs);
                        return 0;
                    }
                    else
                    {
                        error = "初始化环境失败：session获取失败！";
                        return -1;
                    }
                }
                else
                {
                    error = "初始化环境失败：interfaceinfo获取失败！";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                error = "初始化环境失败：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <returns></returns>
        public int readCard(out string outParam)
        {
            // Shows ChooseCard and branches on its cardType. Types 01 and 04 only fetch an
            // electronic token through ECTokenReader and return it raw. Type 02 queries 1101 by ID
            // number, and type 03 reads the social security card through 1161. Cancel, an
            // exception, or a cardType outside 01 to 04 all end at the final return -1, and the
            // dialog is disposed on every path.
            outParam = "";
            ChooseCard cg = new ChooseCard();
            try
            {
                if (cg.ShowDialog() == DialogResult.OK)
                {
                    if (cg.cardType == "01")//电子医保码认证
                    {
                        Global.pat.mdtrtcertType = "01";
                        // Only this branch copies the dialog's businessType into
                        // Global.businessType; the 02, 03 and 04 branches leave it unchanged.
                        Global.businessType = cg.businessType;
                        outParam = ECTokenReader.ECQuery("1");//读取电子令牌
                        // An empty token counts as a read failure; the failure message replaces
                        // outParam, so the caller never sees an empty string with code 0.
                        if (string.IsNullOrEmpty(outParam))
                        {
                            outParam = "读电子凭证失败!";
                            return -1;
                        }
                        return 0;
                    }
                    else if (cg.cardType == "02")//身份证认证
                    {
                        // With no ID typed, only the two certificate types and an empty name are
                        // set, and mdtrtcertNO and certNO keep whatever Global.pat already held;
                        // 1101 is then sent with those values. With an ID, it serves as both the
                        // medical certificate number and the identity number, with certificate
                        // type 01.
                        if (cg.ID == "")
                        {
                            Global.pat.certType = "01";
                            Global.pat.mdtrtcertType = "02";
                            Global.pat.name = "";
                        }
                        else
                        {
                            Global.pat.mdtrtcertType = "02";
                            Global.pat.mdtrtcertNO = cg.ID;
                            Global.pat.certType = "01";
                            Global.pat.certNO = cg.ID;
                            Global.pat.name = cg.PatName;
                        }
                        // card_sn is cleared because this request identifies the patient by ID
                        // rather than by card; trade1101 sends it as an empty string.
                        Global.pat.card.SN = "";
                        return trade1101(out outParam);
                    }
                    else if (cg.cardType == "03")// 社保卡认证
                    {
                        return trade1161(out outParam);
                    }
                    else if (cg.cardType == "04")//电子医保凭证刷脸认证
                    {
                        Global.pat.mdtrtcertType = "04";
                        // Same token reader as type 01 but with a different mode argument; the
                        // result is returned raw, and an empty token gives the face-authentication
                        // failure message.
                        outParam = ECTokenReader.ECQuery("3");
                        if (string.IsNullOrEmpty(outParam))
                        {
                            outParam = "电子医保刷脸认证失败!";
                            return -1;
                        }
                        return 0;
                    }
                }
                else
                {
                    outParam = "取消读卡!";
                }
            }
            catch (Exception ex)
            {
                outParam = "异常：" + ex.Message;
            }
            finally
            {
                cg.Dispose();
            }
            return -1;
        }

        /// <summary>
        /// 社保卡读卡查询
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        private int trade1161(out string outParam)
        {
            // Sends 1161 with an empty parameter object and maps the typed Resp1101 reply onto
            // Global.pat. The medical certificate becomes type 03 with the card number as its
            // number. insuplc_admdvs is taken from the first insuInfo entry only when that array
            // is present and non-empty; otherwise the previous value stays. The full center reply
            // text is returned in outParam.
            outParam = "";
            string errInfo = "";
            JObject Parameter = new JObject();
            JObject joCenterRtn = new JObject();
            InvokeHelper invokeHelper = new InvokeHelper();
            joCenterRtn = invokeHelper.invokeCenterService("1161", JsonHelper.setCenterInpar("1161", Parameter));
            if (JsonHelper.parseCenterRtnValue(joCenterRtn, out errInfo) != 0)
            {
                outParam = "读卡失败：" + errInfo;
                return -1;
            }
            else
            {
                Resp1101 joRtn = JsonHelper.getOutput<Resp1101>(joCenterRtn);
                Global.pat.card.NO = joRtn.cardInfo.cardno;
                Global.pat.card.SN = joRtn.cardInfo.card_sn;
                Global.pat.card.Cardtoken = joRtn.cardInfo.ecToken;
                if (joRtn.insuInfo != null && joRtn.insuInfo.Length != 0)
                {
                    Global.pat.insuplc_admdvs = joRtn.insuInfo[0].insuplc_admdvs;
                }
                
                Global.pat.name = joRtn.baseInfo.psn_name;
                Global.pat.certNO = joRtn.baseInfo.certno;
                Global.pat.certType = joRtn.baseInfo.psn_cert_type;
                Global.pat.mdtrtcertType = "03";
                Global.pat.mdtrtcertNO = Global.pat.card.NO;
                outParam = joCenterRtn.ToString();
                return 0;
            }
        }

        /// <summary>
        /// 职工医保个人信息查询
        /// </summary>
        /// <returns></returns>
        private int trade1101(out string outParam)
        {
            // Builds the 1101 request entirely from Global.pat, so readCard must have set the
            // certificate fields first. begntime is the current local time in yyyy-MM-dd HH:mm:ss
            // form.
            outParam = "";
            string errInfo = "";
            JObject Parameter = new JObject();
            JObject EData = new JObject();
            JObject joCenterRtn = new JObject();
            EData.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            EData.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            EData.Add("card_sn", Global.pat.card.SN);
            EData.Add("begntime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            EData.Add("psn_cert_type", Global.pat.certType);
            EData.Add("certno", Global.pat.certNO);
            EData.Add("psn_name", Global.pat.name);
            Parameter.Add("data", EData);
            joCenterRtn = invoker.invokeCenterService("1101", JsonHelper.setCenterInpar("1101", Parameter));
            if (JsonHelper.parseCenterRtnValue(joCenterRtn, out errInfo) != 0)
            {
                outParam = "获取病人信息失败：" + errInfo;
                return -1;
            }
            else
            {
                outParam = joCenterRtn.ToString();
                // On success the reply text is kept in outParam and also re-parsed to take the
                // insured area from the first insuinfo entry into Global.pat.
                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(outParam), "output.insuinfo[0].insuplc_admdvs");
                return 0;
            }
        }
        #endregion

        #region /*1101/1161*/

        /// <summary>
        /// 身份核验
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int IdentityVerify(string funNo, out string outParam)
        {
            // Verifies identity before the business call named by funNo. 2207 with certificate
            // type 02 returns 0 without any request. 2304 first shows the card dialog. For an ID
            // card it runs 1101 and returns there, skipping 1192; other card types authenticate
            // through cBus and fall through. Every other funNo goes straight to 1192 using
            // whatever Global.pat already holds.
            outParam = "";
            string errInfo = "";
            ChooseCard cg = new ChooseCard();
            try
            {
                if (funNo == "2207" && Global.pat.mdtrtcertType == "02")//出院预结算时如果身份是身份证则不需要二次认证
                {
                    return 0;
                }
                if (funNo == "2304") // 门诊结算时读卡获取身份信息
                {
                    #region 读卡
                    // Cancel returns -1 here. The dialog is disposed in finally on every exit,
                    // including the early 2207 return where it was created but never shown.
                    if (cg.ShowDialog() == DialogResult.OK)
                    {
                        // Unlike readCard, this copies the dialog's businessType for every card
                        // type chosen.
                        Global.businessType = cg.businessType;
                        if (cg.cardType == "01")//电子医保码认证
                        {

                        }
                        else if (cg.cardType == "02")//身份证认证
                        {
                            if (cg.ID == "")
                            {
                                Global.pat.certType = "01";
                                Global.pat.mdtrtcertType = "02";
                                Global.pat.name = "";
                            }
                            else
                            {
                                Global.pat.mdtrtcertType = "02";
                                Global.pat.mdtrtcertNO = cg.ID;
                                Global.pat.certType = "01";
                                Global.pat.certNO = cg.ID;
                                Global.pat.name = cg.PatName;
                            }
                            Global.pat.card.SN = "";
                        }
                        else if (cg.cardType == "03")// 社保卡认证
                        {
                            // Card level is the combo index plus one with a leading zero: index 0
                            // gives 01, index 1 gives 02, and no selection (index -1) gives 00.
                            Global.pat.mdtrtcertType = "03";
                            Global.pat.card.level = "0" + (cg.cbCardLevel.SelectedIndex + 1).ToString();
                            Global.pat.certType = "01";
                        }
                    }
                    else
                    {
                        outParam = "收款员取消读卡！";
                        return -1;
                    }
                    #endregion
                    // For every type except 02, Authenticate's out text is the JSON reply on
                    // success, which is why errInfo is parsed below for the patient fields. On
                    // failure, that same variable holds the error message.
                    if (cg.cardType != "02")
                    {
                        if (cBus.Authenticate(out errInfo) != 0)
                        {
                            outParam = "身份认证失败：" + errInfo;
                            return -1;
                        }
                        if (cg.cardType == "01")
                        {
                            // Electronic-code path: the fields come from output.ecinfo. The
                            // ectoken doubles as the medical certificate number, and the identity
                            // number is copied into certNO.
                            Global.pat.IDNO = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.ecinfo.idno");
                            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.ecinfo.insuorg");
                            Global.pat.name = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.ecinfo.username");
                            Global.pat.certNO = Global.pat.IDNO;
                            Global.pat.certType = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.ecinfo.psn_cert_type");
                            Global.pat.ecToken = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.ecinfo.ectoken");
                            Global.pat.mdtrtcertNO = Global.pat.ecToken;
                        }
                        else
                        {
                            // Any card type other than 01 reads output.cardinfo. The insured area
                            // is filled only while still empty, so a value set earlier wins.
                            // mdtrtcertNO is first the ssn_code and, for type 03, is then replaced
                            // by the card number.
                            if (Global.pat.insuplc_admdvs == "")
                                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.insuplc_admdvs");
                            Global.pat.name = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.psn_name");
                            Global.pat.card.SN = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.card_sn");
                            Global.pat.card.Cardtoken = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.cardtoken");
                            Global.pat.certNO = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.certno");
                            Global.pat.certType = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.psn_cert_type");
                            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.ssn_code");
                            Global.pat.card.NO = JsonHelper.getDestValue(JObject.Parse(errInfo), "output.cardinfo.cardno");
                            if (cg.cardType == "03")
                                Global.pat.mdtrtcertNO = Global.pat.card.NO;
                        }
                    }
                    else
                    {
                        // ID-card path: the 1101 request is built from the Global.pat values set
                        // above, without the begntime that trade1101 sends. On success the insured
                        // area is taken from the first insuinfo entry and the reply is returned
                        // without the 1192 check.
                        JObject EData = new JObject();
                        EData.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        EData.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        EData.Add("card_sn", Global.pat.card.SN);
                        EData.Add("psn_cert_type",Global.pat.certType);
                        EData.Add("certno", Global.pat.certNO);
                        EData.Add("psn_name",Global.pat.name);
                        JObject Pr = new JObject();
                        Pr.Add("data", EData);
                        InvokeHelper ih = new InvokeHelper();
                        JObject joCenterRtn1101 = ih.invokeCenterService("1101", JsonHelper.setCenterInpar("1101", Pr));
                        if (JsonHelper.parseCenterRtnValue(joCenterRtn1101, out errInfo) != 0)
                        {
                            outParam = "读卡失败：" + errInfo;
                            return -1;
                        }
                        else
                        {
                            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joCenterRtn1101, "output.insuinfo[0].insuplc_admdvs");
                            outParam = joCenterRtn1101.ToString();
                            return 0;
                        }
                    }
                }
                // card.type is 1 for certificate type 01 and 0 for all others. For funNo other
                // than 2304, this value and the 1192 request rely entirely on Global.pat from
                // earlier steps.
                if (Global.pat.mdtrtcertType == "01")
                    Global.pat.card.type = "1";
                else
                    Global.pat.card.type = "0";
                JObject data = new JObject();
                data.Add("infno", funNo);
                data.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                data.Add("mdtrt_cert_type",Global.pat.mdtrtcertType);
                data.Add("cardtype",Global.pat.card.type);
                data.Add("psn_cert_type",Global.pat.certType);
                data.Add("psn_name",Global.pat.name);
                data.Add("certno", Global.pat.certNO);
                data.Add("cardtoken", Global.pat.card.Cardtoken);
                JObject para = new JObject();
                para.Add("data", data);
                InvokeHelper invokeHelper = new InvokeHelper();
                // The 1192 request carries funNo as infno, so the check is made for that specific
                // business number; on success the full reply text is returned.
                JObject joCenterRtn = invokeHelper.invokeCenterService("1192", JsonHelper.setCenterInpar("1192", para));

                if (JsonHelper.parseCenterRtnValue(joCenterRtn, out errInfo) != 0)
                {
                    outParam = "1192身份核验失败：" + errInfo;
                    return -1;
                }
                outParam = joCenterRtn.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "异常：" + ex.Message;
                return -1;
            }
            finally
            {
                cg.Dispose();
            }
        }

        /// <summary>
        /// 患者参保信息展示
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int showPatInfo(string patInfo, out string outparam)
        {
            // Takes the 1101 reply text and asks the insurance service (business code 09010054) to
            // convert identity codes. It then lets the cashier pick one insurance record and one
            // identity record in PatientInsuInfo. The picks are inserted as selectedInsuInfo and
            // selectedIdInfo ahead of output, and the whole JSON is returned. Parsing and the
            // conversion call happen before the try, so a malformed patInfo throws to the caller
            // instead of producing exception JSON.
            outparam = "";
            JObject patInfoJson = JObject.Parse(patInfo);
            JObject joOutput = JObject.Parse(JsonHelper.getDestValue(patInfoJson, "output"));
            JObject joBaseInfo = JObject.Parse(JsonHelper.getDestValue(joOutput, "baseinfo"));
            JArray jaInsuInfo = JArray.Parse(JsonHelper.getDestValue(joOutput, "insuinfo"));
            // baseinfo and insuinfo are parsed from their text and the parsed tokens are written
            // back into output. This way, the object sent for conversion and the JSON finally
            // returned carry them as a real object and array.
            joOutput["baseinfo"] = joBaseInfo;
            joOutput["insuinfo"] = jaInsuInfo;
            patInfoJson["output"] = joOutput;
            JArray ja = new JArray();
            JObject Param = new JObject();
            Param.Add("hospitalDr", Global.inf.hospitalDr);
            Param.Add("interfaceDr", Global.inf.interfaceDr);
            Param.Add("output", joOutput);
            ja.Add(Param);
            JObject joId = new JObject();
            joId.Add("code", "09010054");//人员身份结构编码转换业务码
            joId.Add("params", ja);
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject joId_cRtn = invokeHelper.invokeInsuService(joId.ToString(), "患者信息编码转换");
            PatientInsuInfo pii = new PatientInsuInfo(joId_cRtn);
            try
            {
                if (pii.ShowDialog() == DialogResult.OK)
                {
                    // insuinfo and idetinfo are read again from joOutput, and the form's
                    // insuInfoIndex and idInfoIndex pick the entries; an index outside an array
                    // throws into the catch.
                    JArray jaInfo = JArray.Parse(JsonHelper.getDestValue(joOutput, "insuinfo"));//参保信息
                    JArray jaId_insuInfo = JArray.Parse(JsonHelper.getDestValue(joOutput, "idetinfo"));//身份信息
                    JObject selectedInsuInfo = (JObject)jaInfo[pii.insuInfoIndex];
                    JObject selectedIdInfo;
                    // An empty identity list is allowed and gives an empty selectedIdInfo object
                    // rather than an error.
                    if (jaId_insuInfo.Count != 0)
                    {
                        selectedIdInfo = (JObject)jaId_insuInfo[pii.idInfoIndex];
                    }
                    else
                    {
                        selectedIdInfo=new JObject();
                    }                   
                    // The chosen insurance entry is extended with the current certificate type and
                    // number. JObject.Add throws if the entry already has either key, and the
                    // catch then returns the exception JSON.
                    selectedInsuInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    selectedInsuInfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                    if (patInfoJson["selectedInsuInfo"] != null)//遍历是否已有该字段，有则直接赋值，无则新添加selectedInsuInfo
                    {
                        patInfoJson["selectedInsuInfo"] = selectedInsuInfo;
                    }
                    else
                    {
                        // Adding the new property before output keeps the selection ahead of
                        // output when serialized. When the JSON already contains the property, for
                        // example from an earlier pass, it is replaced in place instead.
                        patInfoJson.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", selectedInsuInfo));
                    }
                    if (patInfoJson["selectedIdInfo"] != null)
                    {
                        patInfoJson["selectedIdInfo"] = selectedIdInfo;
                    }
                    else
                    {
                        patInfoJson.Property("output").AddBeforeSelf(new JProperty("selectedIdInfo", selectedIdInfo));
                    }
                    outparam = patInfoJson.ToString();
                    return 0;
                }
                else
                {
                    outparam = JsonHelper.setExceptionJson(-1, "门诊读卡", "收款员取消读卡").ToString();
                    return -1;
                }
            }
            catch (Exception ex)
            {

                outparam = JsonHelper.setExceptionJson(-1, "患者参保信息展示", ex.Message).ToString();
                return -1;
            }
            finally
            {
                pii.Dispose();
            }
        }

        /// <summary>
        /// 设置病人信息
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int setGlobalPatAfaterShowPatInfo(string patInfo, out string errMsg)
        {
            // Expects the JSON returned by showPatInfo. Base fields come from output.baseinfo, and
            // insurance fields come from selectedInsuInfo, the record the cashier chose, rather
            // than the first insuinfo entry. It only assigns Global.pat fields and returns -1 only
            // when parsing or reading throws.
            errMsg = "";
            try
            {
                JObject patInfoJson = JObject.Parse(patInfo);
                Global.pat.certNO = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.certno");
                Global.pat.psn_no = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.psn_no");
                Global.pat.gend = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.gend");
                Global.pat.brdy = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.brdy");
                Global.pat.naty = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.naty");
                Global.pat.age = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.age");
                Global.pat.certType = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.psn_cert_type");
                // The whole patient JSON is written to the log once the identity fields are set,
                // so the log shows exactly what the later fields are read from.
                Global.writeLog("确定患者信息:" + patInfo);
                Global.pat.name = JsonHelper.getDestValue(patInfoJson, "output.baseinfo.psn_name");
                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.insuplc_admdvs");
                Global.pat.psn_insu_date = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.psn_insu_date");
                Global.pat.cvlserv_flag = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.cvlserv_flag");
                Global.pat.balc = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.balc");
                Global.pat.emp_name = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.emp_name");
                Global.pat.psn_type = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.psn_type");
                Global.pat.psn_insu_stas = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.psn_insu_stas");
                Global.pat.insuType = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.insutype");
                Global.pat.paus_insu_date = JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo.paus_insu_date");
                return 0;
            }
            catch (Exception ex)
            {

                errMsg = "获取患者信息发生异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 检查医保平台姓名与HIS姓名是否一致
        /// </summary>
        /// <param name="insuName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int checkName(string insuName, out string errMsg)
        {
            // Compares HIS result.patName with insuName by plain string inequality, so any
            // difference in case, spacing or character width fails the check. A failing HIS call
            // passes its own message through as errMsg, and an exception gets the
            // consistency-check prefix.
            try
            {
                errMsg = "";
                string outParam = "";
                if (hIS.GetHisPatBaseInfo(out outParam) != 0)
                {
                    errMsg = outParam;
                    return -1;
                }
                else
                {
                    string patName = JsonHelper.getDestValue(JObject.Parse(outParam), "result.patName");
                    if (patName != insuName)
                    {
                        errMsg = "患者姓名(" + patName + ")与参保人姓名(" + insuName + ")不一致，请检查！";
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                errMsg = "核对HIS与医保平台姓名一致性发生异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 诊断处理
        /// </summary>
        /// <param name="jaDiagnoses"></param>
        /// <returns></returns>
        private JArray ConvertDiagnoses(JArray jaDiagnoses, out string dscg_maindiag_code, out string dscg_maindiag_name)
        {
            // Labels each diagnosis by diag_type 1 to 4 in the input array; other values get no
            // label. It then keeps deep clones of the ADD entries or, if there are none, of the
            // OPD entries. Kept entries are numbered from 1, and the code and name of the last one
            // with maindiag_flag 1 are returned. For example, ADD, OPD, ADD gives two entries
            // numbered 1 and 2. Each input needs diaTypeCode and each kept entry maindiag_flag, or
            // ToString on the missing token throws.
            dscg_maindiag_code = "";
            dscg_maindiag_name = "";
            JArray jaDise = new JArray();
            JArray jaDiseADD = new JArray();
            JArray jaDiseOPD = new JArray();
            for (int n = 0; n < jaDiagnoses.Count; n++)
            {
                #region 处理diag_type和name
                string diag_type = JsonHelper.getDestValue((JObject)jaDiagnoses[n], "diag_type");
                switch (diag_type)
                {
                    case "1":
                        // The new JObject is replaced at once by the string that follows, so
                        // diag_type_name ends up as a plain string value on the input entry
                        // itself.
                        jaDiagnoses[n]["diag_type_name"] = new JObject();
                        jaDiagnoses[n]["diag_type_name"] = "西医主要诊断";
                        break;
                    case "2":
                        jaDiagnoses[n]["diag_type_name"] = new JObject();
                        jaDiagnoses[n]["diag_type_name"] = "西医其他诊断";
                        break;
                    case "3":
                        jaDiagnoses[n]["diag_type_name"] = new JObject();
                        jaDiagnoses[n]["diag_type_name"] = "中医主病诊断";
                        break;
                    case "4":
                        jaDiagnoses[n]["diag_type_name"] = new JObject();
                        jaDiagnoses[n]["diag_type_name"] = "中医主证诊断";
                        break;
                    default:
                        break;
                }
                #endregion

                // The ADD and OPD tests are independent; an entry with any other diaTypeCode, such
                // as DIS, is labeled but not collected.
                if (jaDiagnoses[n]["diaTypeCode"].ToString() == "ADD")
                {
                    jaDiseADD.Add(jaDiagnoses[n]);
                }
                if (jaDiagnoses[n]["diaTypeCode"].ToString() == "OPD")
                {
                    jaDiseOPD.Add(jaDiagnoses[n]);
                }
            }
            // ADD diagnoses take priority, and OPD ones are used only when no ADD entry exists.
            // When neither exists the result is an empty array and both out strings stay empty.
            if (jaDiseADD.Count > 0)
            {
                jaDise = (JArray)jaDiseADD.DeepClone();
            }
            else
            {
                jaDise = (JArray)jaDiseOPD.DeepClone();
            }
            // Numbering follows the filtered order, and a later main-diagnosis flag overwrites an
            // earlier one.
            for (int i = 0; i < jaDise.Count; i++)
            {
                jaDise[i]["diag_srt_no"] = i + 1;
                if (jaDise[i]["maindiag_flag"].ToString() == "1")
                {
                    dscg_maindiag_code = jaDise[i]["diag_code"].ToString();
                    dscg_maindiag_name = jaDise[i]["diag_name"].ToString();
                }

            }
            return jaDise;
        }


        #endregion
        #region /*2201-2204*/
        /// <summary>
        /// 住院登记
        /// </summary>
        /// <param name="regInfo"></param>
        /// <returns></returns>
        public int showInPatRegisterForm(out string regInfo)
        {
            // Fetches HIS diagnoses and opens OutpatientRegistration with the insurance type
            // preset from Global.pat.insuType and medical type code 21. The diagnoses shown come
            // from ConvertDiagnoses. On OK it returns {mdtrtinfo, diseinfo}, rewrites
            // Global.pat.ExpContent and stores the chosen disease and medical type in Global.pat.
            // A HIS failure returns exception JSON, while cancel and form errors return plain
            // text.
            if (hIS.getPatDiagnoses(Global.pat, out string patDiaRtn) != 0)//调用his获取住院诊断服务
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", patDiaRtn).ToString();
                return -1;
            }
            else
            {
                JObject jbpdRtn = JObject.Parse(patDiaRtn);
                JObject InpatientRegister = new JObject();              
                OutpatientRegistration f = null;
                try
                {
                    JArray jaDiseinfo = JArray.Parse(JsonHelper.getDestValue(jbpdRtn, "diseinfo"));
                    f = new OutpatientRegistration();
                    //初始化险种类型
                    System.Data.DataTable dtInsurance = (DataTable)f.dblkcbxInsuranceType.DataSource;
                    // A matching Code sets both the visible text and the form field; with no match
                    // both keep the form's defaults, and if codes repeated the last matching row
                    // would win.
                    for (int i = 0; i < dtInsurance.Rows.Count; i++)
                    {
                        if (dtInsurance.Rows[i]["Code"].ToString() == Global.pat.insuType)
                        {
                            f.dblkcbxInsuranceType.Text = dtInsurance.Rows[i]["Name"].ToString();
                            f.insuType = dtInsurance.Rows[i]["Code"].ToString();
                        }
                    }
                    //初始化就诊类型
                    System.Data.DataTable dtMedical = (DataTable)f.dblkcbxMedicalType.DataSource;
                    for (int i = 0; i < dtMedical.Rows.Count; i++)
                    {
                        if (dtMedical.Rows[i]["Code"].ToString() == "21")
                        {
                            f.dblkcbxMedicalType.Text = dtMedical.Rows[i]["Name"].ToString();
                            f.med_type = dtMedical.Rows[i]["Code"].ToString();
                        }
                    }
                    #region//处理诊断构造新json
                    //diag_type  诊断类型
                    //mdtrt_id   就诊id，就诊唯一编号
                    //psn_no    人员编号
                    //diag_srt_no    诊断排序号
                    //diag_prord_flag    诊断优先标志
                    //diag_code  诊断代码
                    //maindiag_flag  主诊断标志
                    //diag_dept  诊断科室
                    //dise_dor_no    诊断医生编码
                    //dise_dor_name  诊断医生姓名
                    //diag_time  诊断时间
                    JArray jaDiagnoses = new JArray();
                    string dscg_maindiag_code = "";
                    string dscg_maindiag_name = "";
                    jaDiagnoses = ConvertDiagnoses(jaDiseinfo, out dscg_maindiag_code, out dscg_maindiag_name);
                    #endregion

                    // The grid gets a DataTable converted from the filtered diagnoses, while the
                    // JSON array itself is what goes into diseinfo after OK.
                    f.DtDiagnose = (DataTable)jaDiagnoses.ToObject(typeof(DataTable));
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        string diseCodg = "";
                        string diseName = "";
                        diseCodg = f.diseCodg;
                        diseName = f.diseName;
                        JObject joDiags = new JObject();
                        // These keys make up exp_content. sin_dise_codg, the two by-disease codes
                        // and medcasno are always empty strings; the other values come from the
                        // form.
                        joDiags.Add("sin_dise_codg", "");
                        joDiags.Add("cla_trt_flag", f.claTrtFlag);
                        joDiags.Add("unif_pay_std_typ", f.unifPayStdType);
                        joDiags.Add("bydise_setl_disediag_codg", "");
                        joDiags.Add("bydise_setl_oprn_oprt_code", "");
                        joDiags.Add("trum_flag", f.traumaFlag);
                        joDiags.Add("medcasno", "");
                        joDiags.Add("ipt_type", f.iptTypeCode);
                        joDiags.Add("rel_ttp_flag", f.relTtpFlag);
                        joDiags.Add("mdtrt_grp_type", f.mdtrtGrpType);
                        if (!string.IsNullOrEmpty(Global.pat.ExpContent))//单病种时,发送的his原始附加值与界面选择值合并
                        {
                            try
                            {
                                JObject joHisOriginalExpContent = JObject.Parse(Global.pat.ExpContent);
                                // Merge keeps the keys of joDiags and overwrites scalar values
                                // that also appear in the HIS ExpContent, so HIS values win for
                                // shared keys; arrays are combined as a union. Text that is not
                                // JSON is only logged, leaving the form values alone.
                                joDiags.Merge(joHisOriginalExpContent, new JsonMergeSettings
                                {
                                    MergeArrayHandling = MergeArrayHandling.Union
                                });
                            }
                            catch
                            {
                                Global.writeLog("转换失败:ExpContent内容不是JSON格式:" + Global.pat.ExpContent);
                            }
                            
                        }
                        // ExpContent is replaced by the merged JSON, and the same object is sent
                        // as exp_content below.
                        Global.pat.ExpContent = joDiags.ToString();
                        JObject MDTRTInfo = new JObject();
                        MDTRTInfo.Add("psn_no", Global.pat.psn_no);
                        MDTRTInfo.Add("insutype", Global.pat.insuType);
                        MDTRTInfo.Add("coner_name", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.coner_name"));
                        MDTRTInfo.Add("tel", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.tel"));
                        MDTRTInfo.Add("begntime", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.begntime"));
                        MDTRTInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        MDTRTInfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        MDTRTInfo.Add("med_type", f.med_type);
                        // The inpatient number is passed through Utils.convertAdmDr before it is
                        // sent; the raw HIS value is not used directly.
                        string ipt_no = Utils.convertAdmDr(JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.ipt_no"));
                        MDTRTInfo.Add("ipt_no", ipt_no);
                        MDTRTInfo.Add("medrcdno", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.medrcdno"));
                        MDTRTInfo.Add("atddr_no", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.atddr_no"));
                        MDTRTInfo.Add("chfpdr_name", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.chfpdr_name"));
                        MDTRTInfo.Add("adm_diag_dscr", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.adm_diag_dscr"));
                        MDTRTInfo.Add("adm_dept_codg", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.adm_dept_codg"));
                        MDTRTInfo.Add("adm_dept_name", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.adm_dept_name"));
                        MDTRTInfo.Add("adm_bed", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.adm_bed"));
                        // The discharge main diagnosis fields here come from HIS mdtrtinfo, not
                        // from the code and name ConvertDiagnoses returned through its out
                        // parameters.
                        MDTRTInfo.Add("dscg_maindiag_code", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.dscg_maindiag_code"));
                        MDTRTInfo.Add("dscg_maindiag_name", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.dscg_maindiag_name"));
                        MDTRTInfo.Add("main_cond_dscr", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.main_cond_dscr"));
                        MDTRTInfo.Add("dise_codg", diseCodg);
                        MDTRTInfo.Add("dise_name", diseName);
                        MDTRTInfo.Add("oprn_oprt_code", f.oprn_oprt_code);
                        MDTRTInfo.Add("oprn_oprt_name", f.oprn_oprt_name);
                        MDTRTInfo.Add("fpsc_no", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.fpsc_no"));
                        MDTRTInfo.Add("matn_type", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.matn_type"));
                        MDTRTInfo.Add("birctrl_type", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.birctrl_type"));
                        MDTRTInfo.Add("latechb_flag", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.latechb_flag"));
                        MDTRTInfo.Add("dise_type_code", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.dise_type_code"));
                        MDTRTInfo.Add("exp_content", joDiags);
                        // insuplc_admdvs is the patient's insured area from Global.pat, and
                        // mdtrtarea_admvs is the area code in Global.inf, which GetFeeHisInfo may
                        // have replaced.
                        MDTRTInfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                        MDTRTInfo.Add("mdtrtarea_admvs", Global.inf.areaCode);
                        InpatientRegister.Add("mdtrtinfo", MDTRTInfo);
                        InpatientRegister.Add("diseinfo", jaDiagnoses);
                        #region//完成业务维护global.patient
                        // These Global.pat values are what the discharge flow reads later; medType
                        // presets the medical type combo in showDischargeRegisterForm.
                        Global.pat.disCode = diseCodg;
                        Global.pat.disName = diseName;
                        Global.pat.medType = f.med_type;
                        
                        #endregion
                        regInfo = InpatientRegister.ToString();
                        return 0;
                    }
                    else
                    {
                        regInfo = "收费员取消操作！";
                        return -1;
                    }
                }
                catch (Exception ex)
                {
                    regInfo = "登记界面显示异常：" + ex.Message;
                    return -1;
                }
                finally
                {
                    f?.Dispose();
                }

            }

        }
        /// <summary>
        /// 出院结算
        /// </summary>
        /// <param name="regInfo"></param>
        /// <returns></returns>
        public int showDischargeRegisterForm(string funNO, JObject joSumFee, JObject joHisRtnInfo, out string outParam)
        {
            // Prepares and shows OutpatientRegistration for discharge settlement. On OK it returns
            // {DischargeRegister:{dscginfo, diseinfo}, Settlement, errorCode:0} as text. Combos
            // are preset from Global.pat, only diagnoses with diaTypeCode DIS are kept, and for
            // inpatients with stored ExpContent the special-disease flags are restored. Fee
            // amounts come from joSumFee.data and visit fields from joHisRtnInfo.mdtrtinfo.
            // preSettlement sends DischargeRegister to 2402 and Settlement to the settlement call.
            outParam = "";
            OutpatientRegistration f = null;
            try
            {
                #region//处理诊断
                //diag_type  诊断类型
                //mdtrt_id   就诊id，就诊唯一编号
                //psn_no    人员编号
                //diag_srt_no    诊断排序号
                //diag_prord_flag    诊断优先标志
                //diag_code  诊断代码
                //maindiag_flag  主诊断标志
                //diag_dept  诊断科室
                //dise_dor_no    诊断医生编码
                //dise_dor_name  诊断医生姓名
                //diag_time  诊断时间
                JArray jaDiseinfo = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));
                f = new OutpatientRegistration();
                // The insurance combo is enabled first and disabled again below only if a matching
                // code filled its text, so the cashier can still choose when Global.pat.insuType
                // has no match.
                f.dblkcbxInsuranceType.Enabled = true;
                #region/////初始化界面值
                //初始化险种类型
                DataTable dtInsurance = (DataTable)f.dblkcbxInsuranceType.DataSource;
                for (int i = 0; i < dtInsurance.Rows.Count; i++)
                {
                    if (dtInsurance.Rows[i]["Code"].ToString() == Global.pat.insuType)
                    {
                        f.dblkcbxInsuranceType.Text = dtInsurance.Rows[i]["Name"].ToString();
                        f.insuType = dtInsurance.Rows[i]["Code"].ToString();
                    }
                }
                //初始化就诊类型
                DataTable dtMedical = (DataTable)f.dblkcbxMedicalType.DataSource;
                for (int i = 0; i < dtMedical.Rows.Count; i++)
                {
                    if (dtMedical.Rows[i]["Code"].ToString() == Global.pat.medType)
                    {
                        f.dblkcbxMedicalType.Text = dtMedical.Rows[i]["Name"].ToString();
                        f.med_type = dtMedical.Rows[i]["Code"].ToString();
                    }
                }
                //门诊出院结算时修改默认的医保类型为门多发病
                //判断是门诊结算时
                if (Global.pat.RYorCY == "1")
                {
                    DataTable dtMedical1 = (DataTable)f.dblkcbxMedicalType.DataSource;
                    for (int i = 0; i < dtMedical1.Rows.Count; i++)
                    {
                        if (dtMedical1.Rows[i]["Code"].ToString() == "21")
                        {
                            f.dblkcbxMedicalType.Text = dtMedical1.Rows[i]["Name"].ToString();
                            f.med_type = dtMedical1.Rows[i]["Code"].ToString();
                        }
                    }
                }
               
                //初始化结算方式
                DataTable dtSw = (DataTable)f.dblkcbxSettelmentWay.DataSource;
                // The settlement way always starts at code 01 when that code exists in the list.
                for (int i = 0; i < dtSw.Rows.Count; i++)
                {
                    if (dtSw.Rows[i]["Code"].ToString() == "01")
                    {
                        f.dblkcbxSettelmentWay.Text = dtSw.Rows[i]["Name"].ToString();
                        f.psn_setlway = dtSw.Rows[i]["Code"].ToString();
                    }
                }
                //初始化病种名称
                DataTable dtDisease = (DataTable)f.dblkcbxDisease.DataSource;
                // The disease combo is preset from Global.pat.DiseasecCode, which preSettlement
                // fills only for inpatients.
                for (int i = 0; i < dtDisease.Rows.Count; i++)
                {
                    if (dtDisease.Rows[i]["Code"].ToString() == Global.pat.DiseasecCode)
                    {
                        f.dblkcbxDisease.Text = dtDisease.Rows[i]["Name"].ToString();
                        f.diseCodg = dtDisease.Rows[i]["Code"].ToString();
                    }
                }
                // A combo that received text is locked against changes; an unmatched one stays
                // editable.
                if (f.dblkcbxInsuranceType.Text != "")
                    f.dblkcbxInsuranceType.Enabled = false;
                if (f.dblkcbxMedicalType.Text != "")
                    f.dblkcbxMedicalType.Enabled = false;
                #endregion

                JArray jaDiagnoses = new JArray();
                string dscg_maindiag_code = "";
                string dscg_maindiag_name = "";
                #region 给诊断加diag_type_name，并取出院诊断
                for (int j = 0; j < jaDiseinfo.Count; j++)
                {
                    string diag_type = JsonHelper.getDestValue((JObject)jaDiseinfo[j], "diag_type");
                    switch (diag_type)
                    {
                        case "1":
                            jaDiseinfo[j]["diag_type_name"] = new JObject();
                            jaDiseinfo[j]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiseinfo[j]["diag_type_name"] = new JObject();
                            jaDiseinfo[j]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiseinfo[j]["diag_type_name"] = new JObject();
                            jaDiseinfo[j]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiseinfo[j]["diag_type_name"] = new JObject();
                            jaDiseinfo[j]["diag_type_name"] = "中医主证诊断";
                            break;
                        default:
                            break;
                    }
                    // Only discharge diagnoses with diaTypeCode DIS are collected; ADD and OPD
                    // entries are labeled in jaDiseinfo but not sent.
                    if (jaDiseinfo[j]["diaTypeCode"].ToString() == "DIS")
                    {
                        jaDiagnoses.Add(jaDiseinfo[j]);
                    }
                }
                #endregion
                // Numbering starts at 1 in DIS order. The last entry with maindiag_flag 1 supplies
                // the discharge main diagnosis, and a missing maindiag_flag throws into the catch.
                for (int i = 0; i < jaDiagnoses.Count; i++)
                {
                    jaDiagnoses[i]["diag_srt_no"] = i + 1;
                    if (jaDiagnoses[i]["maindiag_flag"].ToString() == "1")
                    {
                        dscg_maindiag_code = jaDiagnoses[i]["diag_code"].ToString();
                        dscg_maindiag_name = jaDiagnoses[i]["diag_name"].ToString();
                    }
                    jaDiagnoses[i]["mdtrt_id"] = new JObject();
                    jaDiagnoses[i]["mdtrt_id"] = Global.pat.mdtrtID;//补齐his未回的mdtrt_id

                }

                #endregion

                f.DtDiagnose = (DataTable)jaDiagnoses.ToObject(typeof(DataTable));

                #region 初始化界面值
                // The prefill applies only when RYorCY is 2 and ExpContent is not empty, and
                // ExpContent must then be valid JSON or JObject.Parse throws into the catch. The
                // flag values restore the form's checkboxes and combos.
                if (Global.pat.ExpContent != "" && Global.pat.RYorCY == "2")
                {
                    //住院初始化特殊病种信息
                    JObject jbsMdtrtInfo = JObject.Parse(Global.pat.ExpContent);
                    f.claTrtFlag = JsonHelper.getDestValue(jbsMdtrtInfo, "cla_trt_flag");
                    f.unifPayStdType = JsonHelper.getDestValue(jbsMdtrtInfo, "unif_pay_std_typ");
                    f.traumaFlag = JsonHelper.getDestValue(jbsMdtrtInfo, "trum_flag");
                    f.iptTypeCode = JsonHelper.getDestValue(jbsMdtrtInfo, "ipt_type");
                    f.relTtpFlag = JsonHelper.getDestValue(jbsMdtrtInfo, "rel_ttp_flag");
                    f.mdtrtGrpType = JsonHelper.getDestValue(jbsMdtrtInfo, "mdtrt_grp_type");
                    //初始化医院类别
                    DataTable dtHospType = (DataTable)f.dblkcbxHospType.DataSource;
                    for (int i = 0; i < dtHospType.Rows.Count; i++)
                    {
                        // iptTypeCode is re-read from the matching row, which leaves it unchanged;
                        // when no row matches it keeps the ExpContent value.
                        if (dtHospType.Rows[i]["Code"].ToString() == f.iptTypeCode)
                        {
                            f.dblkcbxHospType.Text = dtHospType.Rows[i]["Name"].ToString();
                            f.iptTypeCode = dtHospType.Rows[i]["Code"].ToString();
                        }
                    }
                    if (f.claTrtFlag == "1")
                        f.chk_claTrtFlag.Checked = true;
                    if (f.traumaFlag == "1")
                        f.Chk_TraumaFlag.Checked = true;
                    if (f.relTtpFlag == "1")
                        f.Chk_RelTtpFlag.Checked = true;
                    // unif_pay_std_typ and mdtrt_grp_type are one-based codes mapped to zero-based
                    // combo indexes, so 2 selects index 1. Global.pat.unifPayStdType stores that
                    // index rather than the code, and a non-numeric value throws.
                    if (f.unifPayStdType != "")
                    {
                        f.cbxUnifPayStdType.SelectedIndex = int.Parse(f.unifPayStdType) - 1;
                        Global.pat.unifPayStdType = int.Parse(f.unifPayStdType) - 1;
                    }
                    if (f.mdtrtGrpType != "")
                        f.cbxMdtrtGrpType.SelectedIndex = int.Parse(f.mdtrtGrpType) - 1;
                }
                #endregion
                
                if (f.ShowDialog() == DialogResult.OK)
                {
                    string diseCodg = f.diseCodg;
                    string diseName = f.diseName;
                    // An empty disease code or name from the form falls back to the HIS discharge
                    // main diagnosis.
                    if (string.IsNullOrEmpty(diseCodg))
                    {
                        diseCodg = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code");
                    }
                    if (string.IsNullOrEmpty(diseName))
                    {
                        diseName = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name");
                    }
                    // For inpatients, medical type 26 replaces the disease with DiseasecCode and
                    // DiseasecName from the registration lookup. Any other medical type forces the
                    // insurance type back to Global.pat.insuType, overriding the form choice.
                    if (Global.pat.RYorCY == "2")
                    {
                        if (Global.pat.medType == "26")//门特的话单病种取门特界面选择值
                        {
                            diseCodg = Global.pat.DiseasecCode;
                            diseName = Global.pat.DiseasecName;
                        }
                        //住院的话强制要求医保类型为门诊结算时选择类型
                        else
                        {
                            f.insuType = Global.pat.insuType;
                        }
                    }
                    JObject ExpContent = new JObject();
                    // Inpatients with stored ExpContent send it unchanged, so flag changes made in
                    // the form do not reach exp_content. Otherwise exp_content is built from the
                    // form with the same keys showInPatRegisterForm uses.
                    if (Global.pat.ExpContent != "" && Global.pat.RYorCY == "2")
                    {
                        ExpContent = JObject.Parse(Global.pat.ExpContent);
                    }
                    else
                    {
                        ExpContent.Add("sin_dise_codg", "");
                        ExpContent.Add("cla_trt_flag", f.claTrtFlag);
                        ExpContent.Add("unif_pay_std_typ", f.unifPayStdType);
                        ExpContent.Add("bydise_setl_disediag_codg", "");
                        ExpContent.Add("bydise_setl_oprn_oprt_code", "");
                        ExpContent.Add("trum_flag", f.traumaFlag);
                        ExpContent.Add("medcasno", "");
                        ExpContent.Add("ipt_type", f.iptTypeCode);
                        ExpContent.Add("rel_ttp_flag", f.relTtpFlag);
                        ExpContent.Add("mdtrt_grp_type", f.mdtrtGrpType);
                    }
                    #region/*1、mdtrtInfo*/
                    JObject mdtrtInfo = new JObject();
                    mdtrtInfo.Add("mdtrt_id", Global.pat.mdtrtID);
                    mdtrtInfo.Add("psn_no", Global.pat.psn_no);
                    mdtrtInfo.Add("insutype", f.insuType);
                    // midSettleFlag 1 sets Global.pat.midSettlementFlag, which preSettlement reads
                    // right after this form returns to send 2403 instead of 2402. endtime is the
                    // HIS discharge time on both paths.
                    if ("1".Equals(f.midSettleFlag))//中途结算
                    {
                        string tempEndTime = Global.pat.hisDischargeTime;
                        Global.pat.midSettlementFlag = true;
                        Global.pat.hisDischargeTime = tempEndTime;
                        mdtrtInfo.Add("endtime", tempEndTime);
                    }
                    else
                    {
                        mdtrtInfo.Add("endtime", Global.pat.hisDischargeTime);
                    }
                    mdtrtInfo.Add("dise_codg", diseCodg);
                    mdtrtInfo.Add("dise_name", diseName);
                    mdtrtInfo.Add("oprn_oprt_code", f.oprn_oprt_code);
                    mdtrtInfo.Add("oprn_oprt_name", f.oprn_oprt_name);
                    mdtrtInfo.Add("fpsc_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));
                    mdtrtInfo.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    mdtrtInfo.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    mdtrtInfo.Add("latechb_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
                    mdtrtInfo.Add("pret_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
                    // cop_flag takes the HIS dise_type_code, and the discharge department and bed
                    // reuse the admission department and bed from HIS.
                    mdtrtInfo.Add("cop_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
                    mdtrtInfo.Add("dscg_dept_codg", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    mdtrtInfo.Add("dscg_dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    mdtrtInfo.Add("dscg_bed", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
                    mdtrtInfo.Add("dscg_way", "1");
                    mdtrtInfo.Add("exp_content", ExpContent);
                    mdtrtInfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                    mdtrtInfo.Add("mdtrtarea_admvs", Global.inf.areaCode);
                    #endregion
                    #region /*2、settlement*/
                    JObject Settlement = new JObject();
                    Settlement.Add("psn_no", Global.pat.psn_no);
                    // chrg_bchno is the admission key Global.pat.adm_Dr, the same value
                    // uploadFeeToCenter writes into every fee row.
                    Settlement.Add("chrg_bchno", Global.pat.adm_Dr);
                    Settlement.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    Settlement.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                    Settlement.Add("med_type", Global.pat.medType);
                    // Amounts are the strings in joSumFee.data as returned by mIS.getSumFee;
                    // preSettlement has already rejected an empty or zero Sumamt before this form
                    // opens.
                    Settlement.Add("medfee_sumamt", JsonHelper.getDestValue(joSumFee, "data.Sumamt"));
                    Settlement.Add("psn_setlway", f.psn_setlway);
                    Settlement.Add("mdtrt_id", Global.pat.mdtrtID);
                    Settlement.Add("acct_used_flag", f.personAccountUsedFlag);
                    Settlement.Add("insutype", f.insuType);
                    Settlement.Add("invono", "");
                    Settlement.Add("mid_setl_flag", f.midSettleFlag);
                    Settlement.Add("fulamt_ownpay_amt", JsonHelper.getDestValue(joSumFee, "data.FullOwnPayAmount"));
                    Settlement.Add("overlmt_selfpay", JsonHelper.getDestValue(joSumFee, "data.OverLimitAmount"));
                    Settlement.Add("preselfpay_amt", JsonHelper.getDestValue(joSumFee, "data.PreSelfPayAmount"));
                    Settlement.Add("dscgTime",Global.pat.hisDischargeTime);
                    JObject expContent11 = new JObject();
                    // The Settlement exp_content is fixed: account amount 0.00 and an empty
                    // cla_trt_flag, independent of the ExpContent built above.
                    expContent11.Add("acct_payamt", "0.00");
                    expContent11.Add("cla_trt_flag", "");
                    Settlement.Add("exp_content", expContent11);
                    // The trace counts come from Global.Set, which GetSettlementHisInfo fills for
                    // M5 and Z5.
                    Settlement.Add("minpacunt_drug_trac_cnt", Global.Set.minpacunt_drug_trac_cnt);
                    Settlement.Add("mcs_trac_cnt", Global.Set.mcs_trac_cnt);
                    #endregion
                    #region /*整合所有*/                  
                    // The registration part and the settlement part are returned together so
                    // preSettlement can send them to different services in sequence.
                    JObject joDis = new JObject();
                    joDis.Add("dscginfo", mdtrtInfo);
                    joDis.Add("diseinfo", jaDiagnoses);
                    JObject dataSet = new JObject();
                    dataSet.Add("DischargeRegister", joDis);
                    dataSet.Add("Settlement", Settlement);
                    dataSet.Add("errorCode", 0);
                    #endregion
                    outParam = dataSet.ToString();
                    return 0;
                }
                else
                {
                    outParam = "收款员取消结算";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outParam = "showDischargeRegisterForm 异常：" + ex.Message;
                return -1;
            }
            finally
            {
                f?.Dispose();
            }
        }
        /// <summary>
        /// 门诊登记
        /// </summary>
        /// <param name="regInfo"></param>
        /// <returns></returns>
        public int showOutPatRegisterForm(out string regInfo)
        {
            // Outpatient counterpart of showInPatRegisterForm. It presets medical type code 11 and
            // settlement way 01 and keeps every HIS diagnosis, with no ADD/OPD/DIS filter and no
            // renumbering. On OK it returns {data, mdtrtinfo, diseinfo, settlement}: data holds
            // registration fields, mdtrtinfo the visit, and settlement the settlement request with
            // an empty medfee_sumamt.
            if (hIS.getPatDiagnoses(Global.pat, out string patDiaRtn) != 0)
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", patDiaRtn).ToString();
                return -1;
            }
            else
            {
                JObject jbpdRtn = JObject.Parse(patDiaRtn);
                JObject RegisterData = new JObject();
                OutpatientRegistration f = null;

                try
                {
                    JArray jaDiseinfo = JArray.Parse(JsonHelper.getDestValue(jbpdRtn, "diseinfo"));
                    f = new OutpatientRegistration();
                    //初始化险种类型
                    System.Data.DataTable dtInsurance = (DataTable)f.dblkcbxInsuranceType.DataSource;
                    for (int i = 0; i < dtInsurance.Rows.Count; i++)
                    {
                        if (dtInsurance.Rows[i]["Code"].ToString() == Global.pat.insuType)
                        {
                            f.dblkcbxInsuranceType.Text = dtInsurance.Rows[i]["Name"].ToString();
                            f.insuType = dtInsurance.Rows[i]["Code"].ToString();
                        }
                    }
                    //初始化就诊类型
                    System.Data.DataTable dtMedical = (DataTable)f.dblkcbxMedicalType.DataSource;
                    for (int i = 0; i < dtMedical.Rows.Count; i++)
                    {
                        if (dtMedical.Rows[i]["Code"].ToString() == "11")
                        {
                            f.dblkcbxMedicalType.Text = dtMedical.Rows[i]["Name"].ToString();
                            f.med_type = dtMedical.Rows[i]["Code"].ToString();
                        }
                    }
                    //初始化结算方式
                    System.Data.DataTable dtSw = (DataTable)f.dblkcbxSettelmentWay.DataSource;
                    for (int i = 0; i < dtSw.Rows.Count; i++)
                    {
                        if (dtSw.Rows[i]["Code"].ToString() == "01")
                        {
                            f.dblkcbxSettelmentWay.Text = dtSw.Rows[i]["Name"].ToString();
                            f.psn_setlway = dtSw.Rows[i]["Code"].ToString();
                        }
                    }
                    #region//处理诊断构造新json
                    // Diagnoses are only labeled here; every one of them, whatever its
                    // diaTypeCode, stays in the array that is shown and sent.
                    for (int j = 0; j < jaDiseinfo.Count; j++)
                    {
                        string diag_type = JsonHelper.getDestValue((JObject)jaDiseinfo[j], "diag_type");

                        switch (diag_type)
                        {
                            case "1":
                                jaDiseinfo[j]["diag_type_name"] = new JObject();
                                jaDiseinfo[j]["diag_type_name"] = "西医主要诊断";
                                break;
                            case "2":
                                jaDiseinfo[j]["diag_type_name"] = new JObject();
                                jaDiseinfo[j]["diag_type_name"] = "西医其他诊断";
                                break;
                            case "3":
                                jaDiseinfo[j]["diag_type_name"] = new JObject();
                                jaDiseinfo[j]["diag_type_name"] = "中医主病诊断";
                                break;
                            case "4":
                                jaDiseinfo[j]["diag_type_name"] = new JObject();
                                jaDiseinfo[j]["diag_type_name"] = "中医主证诊断";
                                break;
                            default:
                                break;
                        }
                    }
                    //diag_type  诊断类型
                    //mdtrt_id   就诊id，就诊唯一编号
                    //psn_no    人员编号
                    //diag_srt_no    诊断排序号
                    //diag_prord_flag    诊断优先标志
                    //diag_code  诊断代码
                    //maindiag_flag  主诊断标志
                    //diag_dept  诊断科室
                    //dise_dor_no    诊断医生编码
                    //dise_dor_name  诊断医生姓名
                    //diag_time  诊断时间
                    #endregion

                    f.DtDiagnose = (DataTable)jaDiseinfo.ToObject(typeof(DataTable));

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        string diseCodg = f.diseCodg;
                        string diseName = f.diseName;
                        // Empty form values fall back to the HIS discharge main diagnosis code and
                        // name, as in the discharge form.
                        if (string.IsNullOrEmpty(f.diseCodg))
                        {
                            diseCodg = JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.dscg_maindiag_code");
                        }
                        if (string.IsNullOrEmpty(f.diseName))
                        {
                            diseName = JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.dscg_maindiag_name");
                        }


                        #region/*1、data*/
                        JObject MDTRTInfo = new JObject();
                        MDTRTInfo.Add("psn_no", Global.pat.psn_no);
                        MDTRTInfo.Add("insutype", f.insuType);
                        MDTRTInfo.Add("begntime", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.begntime"));
                        MDTRTInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        MDTRTInfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        // The outpatient number comes from Global.pat.adm_Dr through
                        // Utils.convertAdmDr, not from HIS mdtrtinfo. exp_content is an empty
                        // string and caty is a fixed code.
                        string ipt_otp_no = Utils.convertAdmDr(Global.pat.adm_Dr);
                        MDTRTInfo.Add("ipt_otp_no", ipt_otp_no);
                        MDTRTInfo.Add("atddr_no", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.atddr_no"));
                        MDTRTInfo.Add("dr_name", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.chfpdr_name"));
                        MDTRTInfo.Add("dept_code", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.adm_dept_codg"));
                        MDTRTInfo.Add("dept_name", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.adm_dept_name"));
                        MDTRTInfo.Add("exp_content", "");
                        MDTRTInfo.Add("caty", "72");
                        RegisterData.Add("data", MDTRTInfo);
                        #endregion

                        #region/*2、diseinfo*/
                        // Every diagnosis is marked with vali_flag 1 before it goes into diseinfo;
                        // this runs only after OK, so the grid never shows the flag.
                        for (int j = 0; j < jaDiseinfo.Count; j++)
                        {
                            jaDiseinfo[j]["vali_flag"] = new JObject();
                            jaDiseinfo[j]["vali_flag"] = "1";
                        }
                        #endregion
                        
                        #region/*3、Settlement*/                       
                        JObject joMdtrtInfo = new JObject();
                        joMdtrtInfo.Add("mdtrt_id", Global.pat.mdtrtID);
                        joMdtrtInfo.Add("psn_no", Global.pat.psn_no);
                        // Global.pat.medType is set from the form before joSettle reads it, so the
                        // visit and settlement parts carry the same medical type; moving this
                        // assignment lower would put the previous value into settlement.
                        Global.pat.medType = f.med_type;
                        joMdtrtInfo.Add("med_type", f.med_type);
                        joMdtrtInfo.Add("begntime", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.begntime"));
                        joMdtrtInfo.Add("main_cond_dscr", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.main_cond_dscr"));
                        joMdtrtInfo.Add("dise_codg", diseCodg);
                        joMdtrtInfo.Add("dise_name", diseName);
                        joMdtrtInfo.Add("birctrl_type", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.birctrl_type"));
                        joMdtrtInfo.Add("matn_type", JsonHelper.getDestValue(jbpdRtn, "mdtrtinfo.matn_type"));
                        joMdtrtInfo.Add("exp_content", "");
                        JObject joSettle = new JObject();
                        joSettle.Add("psn_no", Global.pat.psn_no);
                        joSettle.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        joSettle.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        joSettle.Add("med_type", Global.pat.medType);
                        // medfee_sumamt, pub_hosp_rfom_flag and exp_content11 are sent as empty
                        // strings in this outpatient settlement block.
                        joSettle.Add("medfee_sumamt", "");
                        joSettle.Add("psn_setlway", f.psn_setlway);
                        joSettle.Add("mdtrt_id", Global.pat.mdtrtID);
                        joSettle.Add("chrg_bchno", Global.pat.adm_Dr);
                        joSettle.Add("acct_used_flag", f.personAccountUsedFlag);
                        joSettle.Add("insutype", f.insuType);
                        joSettle.Add("pub_hosp_rfom_flag", "");
                        joSettle.Add("exp_content11", "");
                        joSettle.Add("minpacunt_drug_trac_cnt", Global.Set.minpacunt_drug_trac_cnt);
                        joSettle.Add("mcs_trac_cnt", Global.Set.mcs_trac_cnt);
                        #endregion

                        #region /*整合所有*/
                        RegisterData.Add("mdtrtinfo", joMdtrtInfo);
                        RegisterData.Add("diseinfo", jaDiseinfo);
                        RegisterData.Add("settlement", joSettle);
                        #endregion
                        regInfo = RegisterData.ToString();
                        return 0;
                    }
                    else
                    {
                        regInfo = "收费员取消操作！";
                        return -1;
                    }
                }
                catch (Exception ex)
                {
                    regInfo = "登记界面显示异常：" + ex.Message;
                    return -1;
                }
                finally
                {
                    f?.Dispose();
                }
            }
        }
        #endregion
        #region//2202
        /// <summary>
        /// 上传费用数据到中心
        /// </summary>
        /// <param name="funNO">1202或1212</param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int uploadFee(string funNO, int singleCount, out string outParam)
        {
            // Runs three stages and tells them apart by return code: -1 when HIS fees cannot be
            // read, -2 when code conversion fails, -3 when the upload fails. Each stage's message
            // reaches the caller through the shared outParam. On success outParam is the fixed
            // success text.
            outParam = "";
            if (hIS.getHisFee(Global.pat, out outParam) != 0)
            {
                return -1;
            }
            else
            {
                JObject HisRtn = JObject.Parse(outParam);
                if (mIS.convertHisFeeWithInsuCode(HisRtn, out outParam) != 0)
                {
                    return -2;
                }
                else
                {
                    // The converted rows are expected under data in the conversion result, and
                    // singleCount passes unchanged to uploadFeeToCenter as the batch size.
                    JArray jaTransData = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outParam), "data"));
                    if (uploadFeeToCenter(funNO, singleCount, jaTransData, out outParam) != 0)
                    {

                        return -3;
                    }
                    else
                    {
                        outParam = "成功";
                        return 0;
                    }
                }
            }

        }

        /// <summary>
        /// 上传转换后的费用数据到医保中心
        /// </summary>
        /// <param name="funNO"></param>
        /// <param name="jbRtnHis"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int uploadFeeToCenter(string funNO, int singleCount, JArray jaFeeDetail, out string outParam)
        {
            // Stamps each fee row with the admission key, the Global medical type and an
            // exp_content holding er_flag 0 and the row's minpacunt_trac_cnt. Rows are then sent
            // in batches through funNO, and rows with validFlag N are stamped but not sent. After
            // each accepted batch, mIS.insertFee stores the sent rows and mIS.updateFee applies
            // output.result from the center, in that order.
            outParam = "";
            try
            {
                string errInfo;
                JArray ja = new JArray();
                for (int i = 0; i < jaFeeDetail.Count; i++)
                {
                    jaFeeDetail[i]["chrg_bchno"] = Global.pat.adm_Dr;

                    jaFeeDetail[i]["med_type"] = Global.pat.medType;
                    JObject joEx = new JObject();
                    joEx.Add("er_flag", "0");
                    // Every row must carry minpacunt_trac_cnt and validFlag; a missing one makes
                    // ToString throw, which ends the whole upload with the exception message.
                    joEx.Add("minpacunt_trac_cnt", jaFeeDetail[i]["minpacunt_trac_cnt"].ToString());
                    jaFeeDetail[i]["exp_content"] = joEx;
                    if (jaFeeDetail[i]["validFlag"].ToString() != "N")
                    {
                        ja.Add(jaFeeDetail[i]);
                    }
                    // A batch is sent when the row position reaches a multiple of singleCount or
                    // the last row, counting skipped rows too. For example, singleCount 3 with 7
                    // valid rows sends after rows 3, 6 and 7. If rows 1 to 3 are all N, nothing is
                    // sent at the first boundary. singleCount 0 throws DivideByZeroException once
                    // a valid row is held, which ends in the catch.
                    if (ja.Count > 0 && ((i + 1) % singleCount == 0 || i + 1 == jaFeeDetail.Count))
                    {
                        #region 组装中心传参
                        JObject Parameter = new JObject();
                        Parameter.Add("feedetail", ja);
                        JObject joCin = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, Parameter.ToString()));
                        #endregion

                        #region//解析中心返回 取出条目费用上传回写HIS
                        // A center error stops at this batch. Batches already sent and written
                        // back stay as they are, and later rows are not sent.
                        if (JsonHelper.parseCenterRtnValue(joCin, out errInfo) != 0)
                        {
                            outParam = errInfo;
                            return -1;
                        }
                        if (mIS.insertFee(ja, out errInfo) != 0)
                        {
                            outParam = outParam + errInfo;
                            return -1;
                        }
                        if (mIS.updateFee(JArray.Parse(JsonHelper.getDestValue(joCin, "output.result")), out errInfo) != 0)
                        {
                            outParam = outParam + errInfo;
                            return -1;
                        }
                        // A fresh array starts the next batch instead of clearing the one just
                        // passed to insertFee.
                        ja = new JArray();
                        #endregion
                    }
                }

                return 0;

            }
            catch (Exception ex)
            {
                outParam = "uploadFee 异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 获取登记信息
        /// </summary>
        /// <param name="joInparam"></param>
        /// <returns></returns>
        public void GetRegPatInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Builds a fresh Patients for registration business types. Z2 reads the admission,
            // bill and full patient JSON under params[0], Z2C only the visit keys, and Z6 only the
            // discharge time reformatted to yyyy-MM-dd HH:mm:ss. M2, M2C, Z0 and unknown types
            // return an empty Patients. Exceptions are logged with the compressed input and
            // rethrown, unlike GetFeeHisInfo, which only logs.
            pat = new Patients();
            try
            {
                switch (businessType)
                {
                    case "M2":
                    case "M2C":
                    case "Z0":

                        break;
                    case "Z2":
                        pat.adm_Dr = JsonHelper.getDestValue(joInparam, "params[0].admID");
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_no");
                        pat.insuType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insutype");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insuplc_admdvs");
                        // The certificate fields come from selectedInsuInfo, which showPatInfo
                        // added, so the patient JSON passed in must be the one that went through
                        // that selection.
                        pat.mdtrtcertType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_type");
                        pat.mdtrtcertNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_no");
                        pat.name = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_name");
                        pat.psn_type= JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.psn_type");
                        pat.certType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_cert_type");
                        pat.certNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.certno");
                        pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                        pat.card.SN = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.cardinfo.card_sn");
                        break;
                    case "Z2C":
                        pat.adm_Dr = JsonHelper.getDestValue(joInparam, "params[0].admID");
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "params[0].mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                    case "Z6":
                        pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case "Z6C":
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Global.writeLog("GetRegPatInfo(" + businessType + ")", JsonHelper.Compress(joInparam), "PAT结构体设置异常：" + ex.Message);
                throw;
            }
        }
        public void GetFeeHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Fills a fresh Patients for fee types Z3 and Z3C from insuAdmObj, and Z3 also takes
            // the name and bill ID and clears recordID. M3, M3C and others leave it empty.
            // Exceptions are logged and swallowed, so the caller always gets pat, possibly only
            // partly filled.
            pat = new Patients();
            try
            {
                switch (businessType)
                {
                    case "M3":
                    case "M3C":
                        break;
                    case "Z3":
                        pat.adm_Dr = JsonHelper.getDestValue(joInparam, "insuAdmObj.admID");
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                        pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                        pat.recordID = "";
                        break;
                    case "Z3C":
                        pat.adm_Dr = JsonHelper.getDestValue(joInparam, "insuAdmObj.admID");
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                    default:
                        break;
                }
                #region
                // This check reads Global.pat and Global.inf, not the pat built above. When the
                // first four characters of the insured area differ from those of the configured
                // area code, Global.inf.areaCode is replaced by a fixed code, which later requests
                // send as mdtrtarea_admvs. Both values need at least four characters, or Substring
                // throws into the logging catch.
                if(Global.pat.insuplc_admdvs!="")
                {
                    if (Global.pat.insuplc_admdvs.Substring(0, 4) != Global.inf.areaCode.Substring(0, 4))
                    {
                        Global.inf.areaCode = "369900";
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Global.writeLog("GetFeeHisInfo(" + businessType + ")", JsonHelper.Compress(joInparam), "PAT结构体设置异常：" + ex.Message);
            }

        }
        public void GetSettlementHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Fills a fresh Patients for settlement business types. M5, M6 and Z5 also write
            // Global.Set values, and M5 and M6 clear Global.pat.insuplc_admdvs. The C-suffixed
            // types also read setl_id. There is no try block, so a bad number or date throws to
            // the caller.
            pat = new Patients();
            switch (businessType)
            {
                case "M4":
                case "M4C":
                    break;
                case "M5":
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "params[0].admID");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    // M5 stores the two trace counts in Global.Set, where the settlement blocks of
                    // both register forms read them.
                    Global.Set.minpacunt_drug_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.minpacunt_drug_trac_cnt");
                    Global.Set.mcs_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.mcs_trac_cnt");
                    Global.pat.insuplc_admdvs = "";//取消医保地区认定，解决门诊修改医保地区的问题
                    break;
                case "M5C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "params[0].admID");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "M6":
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "params[0].admID");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    Global.pat.insuplc_admdvs = "";//取消医保地区认定，解决门诊转住院/住院修改医保地区的问题
                    // inDays and inTimes default to 0 when empty; otherwise int.Parse needs plain
                    // digits. The two times default to empty and are otherwise reformatted to
                    // yyyy-MM-dd HH:mm:ss.
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays"))) Global.Set.hospitalizationsDays = 0;
                    else Global.Set.hospitalizationsDays=int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays"));
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes"))) Global.Set.hospitalizationsTimes = 0;
                    else Global.Set.hospitalizationsTimes = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes"));
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime"))) Global.Set.hisAdmTime = "";
                    else Global.Set.hisAdmTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime"))) Global.Set.hisDischargeTime = "";
                    else Global.Set.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case "M6C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "params[0].admID");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z4":
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "insuAdmObj.admID");
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    // Z4 takes the discharge time from insuAdmObj.disDateTime, reformatted to
                    // yyyy-MM-dd HH:mm:ss.
                    pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case "Z4C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "params[0].admID");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z5":
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "insuAdmObj.admID");
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    // Z5 fills the same Global.Set values as M5 and M6 together, and also carries
                    // its own formatted discharge time into Global.Set.hisDischargeTime.
                    Global.Set.minpacunt_drug_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.minpacunt_drug_trac_cnt");
                    Global.Set.mcs_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.mcs_trac_cnt");
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays"))) Global.Set.hospitalizationsDays = 0;
                    else Global.Set.hospitalizationsDays = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays"));
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes"))) Global.Set.hospitalizationsTimes = 0;
                    else Global.Set.hospitalizationsTimes = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes"));
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime"))) Global.Set.hisAdmTime = "";
                    else Global.Set.hisAdmTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    if (string.IsNullOrEmpty(pat.hisDischargeTime)) Global.Set.hisDischargeTime = "";
                    else Global.Set.hisDischargeTime = pat.hisDischargeTime;
                    break;
                case "Z5C":
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "insuAdmObj.admID");
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    // SettID_HISJSB receives the same setl_id as settlID.
                    pat.SettID_HISJSB = pat.settlID;
                    break;
                default:
                    break;
            }

        }
        #endregion
        #region /*4101 医保中心目录下载*/
        /// <summary>
        /// 下载中心平台目录
        /// </summary>
        /// <param name="funNO"></param>
        /// <param name="inParam"></param>
        /// <returns></returns>
        public JObject DownloadDirectory(string funNO, string inParam)
        {
            // Downloads a directory file from the center, saves it through cBus.SaveFile and
            // unzips it under YBDLOAD in the current working directory. It returns the save result
            // with filePath pointing at the unzipped folder. Each failing step returns exception
            // JSON with code -100, and the finally block logs inParam and the result on every
            // path.
            string errInfo = "";
            JObject joRtn = new JObject();
            try
            {
                #region 下载CSB
                JObject jbCsbCenterRtn = cBus.DownDirecotry(funNO, inParam);
                if (JsonHelper.parseCenterRtnValue(jbCsbCenterRtn, out errInfo) != 0)//调用中心下载服务
                {
                    joRtn = JsonHelper.setExceptionJson(-100, "下载异常", errInfo);
                    return joRtn;
                }
                #endregion

                #region 保存    
                // The file name is read from the download reply before saving, since the unzip
                // folder name is derived from it.
                string zipName = JsonHelper.getDestValue(jbCsbCenterRtn, "output.filename");
                JObject jbSaveFileRtn = cBus.SaveFile(jbCsbCenterRtn, inParam);
                if (JsonHelper.parseIrisRtnValue(jbSaveFileRtn, out errInfo) != 0)//调用本地保存服务
                {
                    joRtn = JsonHelper.setExceptionJson(-100, "保存文件异常", errInfo);
                    return joRtn;
                }
                string zipPath = jbSaveFileRtn["filePath"].ToString();
                string rootPath = System.Environment.CurrentDirectory + "\\YBDLOAD";
                // The folder name is the center filename minus its last four characters, so
                // abc.zip becomes abc under YBDLOAD; a name shorter than four characters throws
                // into the catch.
                string unzipPath = rootPath + "\\" + zipName.Substring(0, zipName.Length - 4);
                #endregion
                #region 解压
                if (tools.ExtractFile(zipPath, rootPath, out errInfo) != 0)
                {
                    joRtn = JsonHelper.setExceptionJson(-100, "提取文件", errInfo);
                    return joRtn;
                }
                #endregion

                // A deep copy is returned so replacing filePath does not alter the object SaveFile
                // returned.
                joRtn = (JObject)jbSaveFileRtn.DeepClone();
                joRtn["filePath"] = unzipPath;
                return joRtn;
            }
            catch (Exception)
            {
                // The catch reports the errInfo left by the last step that set it, not the
                // exception text, so an exception thrown before any service reply gives an empty
                // message.
                joRtn = JsonHelper.setExceptionJson(-100, "下载中心目录", errInfo);
                return joRtn;
            }
            finally
            {
                Global.writeLog("HisMainBusiness.DownloadDirectory", inParam, joRtn.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 下载医保字典
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        public string downDictionary(string inParam)
        {
            // Sends inParam to service 1901 as is, without the setCenterInpar wrapping used by the
            // other calls, and returns the reply text without checking its result code.
            JObject joCs = invoker.invokeCenterService("1901", inParam);
            return joCs.ToString();
        }
        #region 预结算 & 结算
        /// <summary>
        /// 结算界面
        /// </summary>
        /// <param name="outpatientRegisterInfo"></param>
        /// <returns></returns>
        public int showSettlementForm(JObject joSettlement, out string outParam)
        {
            // Only shows the settlement result. OK returns 0 with outParam left empty, and
            // anything else returns -1 with the cancel text; the form is disposed on every path.
            outParam = "";
            SettlementInfo s = null;
            try
            {
                s = new SettlementInfo(joSettlement);
                if (s.ShowDialog() == DialogResult.OK)
                {
                    return 0;
                }
                else
                {
                    outParam = "收款员取消";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outParam = "showSettlementForm 异常：" + ex.Message;
                return -1;
            }
            finally
            {
                s?.Dispose();
            }
        }

        /// <summary>
        /// 门特试算
        /// </summary>
        /// <param name="joSettlement"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int preSettlement_OutPat(JObject joSettlement, out string outParam)
        {
            // Trial settlement through 2206 with joSettlement as data. The returned setlinfo is
            // reported to HIS, converted with insurance codes, checked by hIS.sumInsuRtnSettlInfo
            // and then shown. Every failure returns -1; messages are exception JSON except for the
            // consistency check, which is plain text. There is no try block, so exceptions reach
            // the caller.
            outParam = "";
            JObject inPar = new JObject();
            inPar.Add("data", joSettlement);
            #region 预结算
            JObject jo2206 = invoker.invokeCenterService("2206", JsonHelper.setCenterInpar("2206", inPar));
            #endregion
            #region 解析医保预结算中心返回并回传HIS转化
            if (JsonHelper.parseCenterRtnValue(jo2206, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return -1;
            }
            // setlinfo is parsed from the 2206 reply and handed to HIS before the conversion runs,
            // so HIS receives the center values as returned.
            JObject joSetlinfo = JObject.Parse(JsonHelper.getDestValue(jo2206, "output.setlinfo"));
            if (hIS.preSettlement(joSettlement, joSetlinfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", outParam).ToString();
                return -1;
            }
            #endregion
            #region /*转换调用his*/
            if (mIS.convertSettlementWithInsuCode(jo2206, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息转换", outParam).ToString();
                return -1;
            }
            #endregion
            #region /*充值结算信息勾稽关系校验*/
            JObject jsum = new JObject();
            string errInfo = "";
            // The consistency check uses the center setlinfo again; a non-zero result stops before
            // the dialog is shown.
            if (hIS.sumInsuRtnSettlInfo(JObject.Parse(JsonHelper.getDestValue(jo2206, "output.setlinfo")), out jsum, out errInfo) != 0)
            {
                outParam = "勾稽关系不符合标准，请联系管理员！" + errInfo;
                return -1;
            }
            #endregion 
            JObject joRtn = JObject.Parse(outParam);
            if (showSettlementForm(joRtn, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                return -1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 预结算
        /// </summary>
        /// <param name="funNO"></param>
        /// <param name="joSettlement"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int preSettlement(string funNO, out JObject joSettlement, out string outParam)
        {
            // Runs the full settlement sequence for funNO. The steps are fee totals, registration
            // lookup into Global.pat, optional in-process audit, HIS diagnoses and the discharge
            // form. Then come 2403 for a mid-settlement or 2402 otherwise, the settlement call
            // funNO, a HIS write-back for 2303 only, conversion and the result dialog. Any failed
            // step stops the chain with -1 and a message.
            joSettlement = new JObject();
            outParam = "";
            string errInfo = "";


            if (mIS.getSumFee(out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "获取医保费用各项汇总金额", outParam).ToString();
                return -1;
            }
            JObject joSumFee = JObject.Parse(outParam);
            // Only an empty string or exactly 0 counts as no uploaded fees, and the message asks
            // the user to upload insurance fees first.
            if (JsonHelper.getDestValue(joSumFee, "data.Sumamt") == "" || JsonHelper.getDestValue(joSumFee, "data.Sumamt") == "0")
            {
                outParam = "请先右击选择【医保费用上传】！";
                return -1;
            }

            int funTyp;
            // Query mode for queryRegisterInfo: 3 for 2206 and 1 for every other funNO.
            if (funNO == "2206")
            {
                funTyp = 3;
            }
            else
            {
                funTyp = 1;
            }
            if (mIS.queryRegisterInfo(funTyp, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "查询患者云平台登记信息", outParam).ToString();
                return -1;
            }
            JObject joData = JObject.Parse(outParam);
            Global.pat.medType = JsonHelper.getDestValue(joData, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(joData, "data.InsuType");
            Global.pat.mdtrtcertType = JsonHelper.getDestValue(joData, "data.CertificateType");
            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(joData, "data.CertificateNO");
            // The registration certificate type and number fill both the medical certificate and
            // the identity certificate, and psn_type takes the insurance type.
            Global.pat.certType = JsonHelper.getDestValue(joData, "data.CertificateType");
            Global.pat.certNO = JsonHelper.getDestValue(joData, "data.CertificateNO");
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joData, "data.InsuranceAreaCode");
            Global.pat.psn_type = Global.pat.insuType;
            Global.pat.ExpContent = JsonHelper.getDestValue(joData, "data.ExpContent");
            // DiseasecCode and DiseasecName are only refreshed for inpatients; for others they
            // keep earlier values, which the discharge form still uses to preset its disease
            // combo.
            if (Global.pat.RYorCY == "2")//住院才赋值
            {
                Global.pat.DiseasecCode = JsonHelper.getDestValue(joData, "data.DiseasecCode");
                Global.pat.DiseasecName = JsonHelper.getDestValue(joData, "data.DiseasecName");
            }
            // The audit runs only when the ini flag isOpenAnalysis was 1, and a failed audit stops
            // settlement before the form is shown.
            if (Global.curEvt.ext.isOpenAnalysis)
            {
                if (InProcessAnalysis(out errInfo) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "InProcessAnalysis", errInfo).ToString();
                    return -1;
                }
            }
            #region /*1、取HIS住院诊断已准备上传*/
            if (hIS.getPatDiagnoses(Global.pat, out string patDiaRtn) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", patDiaRtn).ToString();
                return -1;
            }
            JObject jbpdRtn = JObject.Parse(patDiaRtn);
            #endregion

            #region /*2、展示出院登记信息*/
            if (showDischargeRegisterForm(funNO, joSumFee, jbpdRtn, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "展示出院预结算界面", outParam).ToString();
                return -1;
            }
            JObject joInpd = JObject.Parse(outParam);
            // The form output is kept whole in joInpd; DischargeRegister goes to 2402, and
            // Settlement is read from joInpd further down.
            JObject joRegi = JObject.Parse(JsonHelper.getDestValue(joInpd, "DischargeRegister")); 
            #endregion
            #region /*3、出院登记2402 或中途结算时住院信息变更2403*/
            if (Global.pat.midSettlementFlag == true)
            {
                JObject joMdInfo = GetMdtrtInfo(jbpdRtn);
                JArray jaDis = JArray.Parse(JsonHelper.getDestValue(jbpdRtn, "diseinfo"));
                // Mid-settlement rebuilds the visit from HIS data with GetMdtrtInfo and the
                // diagnoses with ConvertDiagnoses (ADD before OPD). Each diagnosis is stamped with
                // Global.pat.mdtrtID before 2403; the DIS list from the form is not sent on this
                // path.
                JArray jaDise = ConvertDiagnoses(jaDis, out string dscg_maindiag_code, out string dscg_maindiag_name);
                jaDise.ToList().ForEach(dise => dise["mdtrt_id"] = Global.pat.mdtrtID);
                #region /*3.2 调用2403住院信息变更*/
			    #region 打包
			    JObject param = new JObject();
			    param.Add("adminfo", joMdInfo);
			    param.Add("diseinfo", jaDise);
			    JObject joCenterRtn = invoker.invokeCenterService("2403", JsonHelper.setCenterInpar("2403", param));
			    #endregion
			
				#region/*解析返回*/
				if(JsonHelper.parseCenterRtnValue(joCenterRtn,out errInfo)!=0)
				{
				     outParam = JsonHelper.setExceptionJson(-1, "住院信息变更", errInfo).ToString();
				     return -1;
				}
				#endregion
                #endregion
            }
            else
            {
                // Normal path: the DischargeRegister part of the form output goes to 2402 as
                // built, inside the setCenterInpar wrapping.
                JObject jb2402 = invoker.invokeCenterService("2402", JsonHelper.setCenterInpar("2402", joRegi));
                if (JsonHelper.parseCenterRtnValue(jb2402, out errInfo) != 0)//出院登记
                {
                    outParam = JsonHelper.setExceptionJson(-1, "出院登记失败", errInfo).ToString();
                    return -1;
                }
            }
            #endregion
            #region /*4、出院预结算*/
            // The Settlement block from the form becomes the data of the funNO call, whose reply
            // feeds the HIS write-back, the conversion and the dialog.
            JObject joSeR = JObject.Parse(JsonHelper.getDestValue(joInpd, "Settlement"));
            JObject Parameter = new JObject();
            Parameter.Add("data", joSeR);
            JObject joSetlRtn = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, Parameter));
            if (JsonHelper.parseCenterRtnValue(joSetlRtn, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return -1;
            }
            // Only 2303 triggers hIS.preSettlementInfo, which receives admID, recordID and billID
            // from Global.pat together with the center setlinfo.
            if (funNO == "2303")//门诊正式结算 调用HIS直接扣费服务
            {
                JObject joSetlinf = JObject.Parse(JsonHelper.getDestValue(joSetlRtn, "output.setlinfo"));
                JObject joId = new JObject();
                joId.Add("admID", Global.pat.adm_Dr);
                joId.Add("recordID", Global.pat.recordID);
                joId.Add("billID", Global.pat.billID);
                if (hIS.preSettlementInfo(joId, joSetlinf, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                    return -1;
                }
            }
            #endregion

            #region /*5、转换调用his*/
            if (mIS.convertSettlementWithInsuCode(joSetlRtn, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息转换", outParam).ToString();
                return -1;
            }
            #endregion
            #region /*6、结算界面显示*/
            JObject joRtn = JObject.Parse(outParam);
            if (showSettlementForm(joRtn, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                return -1;
            }
            #endregion
            // On success joSettlement is a deep copy of the form output {DischargeRegister,
            // Settlement, errorCode}, independent of joInpd.
            joSettlement = (JObject)joInpd.DeepClone();
            return 0;
        }
        /// <summary>
        /// 组装住院信息变更的就诊信息
        /// </summary>
        /// <param name="joHisRtnInfo"></param>
        /// <returns></returns>
        private JObject GetMdtrtInfo(JObject joHisRtnInfo)
        {
            // Builds the adminfo block for 2403 from Global.pat and HIS mdtrtinfo. endtime is
            // Global.pat.hisDischargeTime, the inpatient number goes through Utils.convertAdmDr,
            // and exp_content is an empty string.
            JObject joMdInfo = new JObject();
            joMdInfo.Add("mdtrt_id", Global.pat.mdtrtID);
            joMdInfo.Add("psn_no", Global.pat.psn_no);
            joMdInfo.Add("begntime", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
            joMdInfo.Add("endtime", Global.pat.hisDischargeTime);
            joMdInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            joMdInfo.Add("med_type", Global.pat.medType);
            string ipt_no = Utils.convertAdmDr(JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.ipt_no"));
            joMdInfo.Add("ipt_otp_no", ipt_no);
            joMdInfo.Add("medrcdno", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.medrcdno"));
            joMdInfo.Add("atddr_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.atddr_no"));
            joMdInfo.Add("chfpdr_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.chfpdr_name"));
            joMdInfo.Add("adm_diag_dscr", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_diag_dscr"));
            joMdInfo.Add("adm_dept_codg", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
            joMdInfo.Add("adm_dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
            joMdInfo.Add("adm_bed", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
            joMdInfo.Add("dscg_maindiag_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code"));
            joMdInfo.Add("dscg_maindiag_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name"));
            joMdInfo.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
            joMdInfo.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
            joMdInfo.Add("latechb_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
            joMdInfo.Add("pret_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
            joMdInfo.Add("dise_type_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
            joMdInfo.Add("exp_content", "");
            return joMdInfo;
        }

        /// <summary>
        /// 结算后回调HIS结算信息并回传至前端
        /// </summary>
        /// <param name="joCenterRtn"></param>
        /// <param name="joHisServieRtn"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int returnToFrontEndAfterSettlement(JObject joCenterRtn, JObject joHisServieRtn, out string outParam)
        {
            // Copies the center reply and adds hisInsuInfo, which is the HIS result object
            // extended with the center setl_id. If the HIS result already has setl_id, or the
            // reply already has hisInsuInfo, JObject.Add throws and -1 is returned.
            outParam = "";
            try
            {
                #region 数据整合
                JObject joSetlnfo = JObject.Parse(JsonHelper.getDestValue(joHisServieRtn, "result"));
                joSetlnfo.Add("setl_id", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.setl_id"));//补充医保结算ID
                JObject joRtn = (JObject)joCenterRtn.DeepClone();
                joRtn.Add("hisInsuInfo", joSetlnfo);
                outParam = joRtn.ToString();
                #endregion
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "returnToFrontEndAfterSettlement：" + ex.Message;
                return -1;
            }
        }

        #endregion
        #region/*获取用户该次就诊参保信息*/

        /// <summary>
        /// 获取当次登记患者信息
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int insertPatCurInsuInfo(string patInfo, out string outparam)
        {
            // Expects the JSON from showPatInfo. output.baseinfo, selectedInsuInfo and
            // selectedIdInfo must all parse as objects, and the three are handed to
            // mIS.insertPatCurInsuInfo, whose message passes through on failure.
            Global.writeLog(" " + patInfo);
            outparam = "";
            try
            {
                JObject patInfoJson = JObject.Parse(patInfo);
                JObject baseinfo = JObject.Parse(JsonHelper.getDestValue(patInfoJson, "output.baseinfo"));
                JObject selectedInsuInfo = JObject.Parse(JsonHelper.getDestValue(patInfoJson, "selectedInsuInfo"));
                JObject selectedIdInfo = JObject.Parse(JsonHelper.getDestValue(patInfoJson, "selectedIdInfo"));
                if (mIS.insertPatCurInsuInfo(baseinfo, selectedInsuInfo, selectedIdInfo, out outparam) != 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {

                outparam = "插入患者该次就诊参保信息失败：" + ex.Message;
                return -1;
            }
        }
        #endregion
        #region 事前事中审核
        /// <summary>
        /// 门诊登记操作执行事前审核
        /// </summary>
        /// <param name="trig_scen">2扣费前 3收费员确认后4收费员确认退费后5门诊费用结算前</param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int PreAnalysis(string trig_scen, string inparam, out string outparam)
        {
            // For trigger scene 5 the caller's inparam is used as the order data; other scenes
            // fetch it from HIS. The data builds a 3101 request for Global.pat. Only a non-empty
            // output.result opens PreAndInProcessAnalysisForm, where OK accepts and anything else
            // refuses. An empty result returns 0 without a dialog.
            outparam = "";
            int iRet = 0;
            PreAndInProcessAnalysisForm frm = null;
            try
            {
                //his取医嘱数据并传给3101
                if (trig_scen == "5")
                {
                    outparam = inparam;
                }
                else
                {
                    if (hIS.PreAnalysis(out outparam) != 0)
                    {
                        return -1;
                    }
                }
                //反参转换获取处方医嘱，弹出界面
                PreAndInProcessAnalysis analysis = new PreAndInProcessAnalysis(outparam);
                if (analysis.setPatientByHisBaseInfo(out outparam) != 0)
                {
                    return -1;
                }
                outparam = analysis.Get3101Inpar(trig_scen, Global.pat).ToString();
                JObject joRtn = invoker.invokeCenterService("3101", JsonHelper.setCenterInpar("3101", outparam));
                // A center error returns -1 with the parsed error text in outparam; no dialog is
                // created on that path.
                iRet = JsonHelper.parseCenterRtnValue(joRtn, out outparam);
                if (iRet != 0)
                {
                    return -1;
                }
                JArray joInfoList = JArray.Parse(JsonHelper.getDestValue(joRtn, "output.result"));
                if (joInfoList.HasValues && joInfoList.Count > 0)
                {
                    #region 调用独立界面供外部调用
                    frm = new PreAndInProcessAnalysisForm(joRtn);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        return 0;
                    }
                    else
                    {
                        outparam = "事前事中审核不通过，操作员取消!";
                        return -1;
                    }
                    #endregion
                }
                return 0;
            }
            catch (Exception ex)
            {
                outparam = ex.Message;
                return -1;
            }
            finally
            {
                frm?.Dispose();
            }
        }
        /// <summary>
        /// 结算前调用，对医生开的医嘱做事中审核
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int InProcessAnalysis(out string outparam)//写入日志
        {
            // Same preparation as PreAnalysis, but always for scene 5 and sent as 3102 with no
            // dialog. The center result code is returned directly, and outparam is logged in
            // finally on every path.
            outparam = "";
            try
            {
                if (hIS.PreAnalysis(out outparam) != 0)//调用His医嘱数据接口
                {
                    return -1;
                }
                PreAndInProcessAnalysis analysis = new PreAndInProcessAnalysis(outparam);
                if (analysis.setPatientByHisBaseInfo(out outparam) != 0)
                {
                    return -1;
                }
                outparam = analysis.Get3101Inpar("5", Global.pat).ToString();
                JObject joRtn = invoker.invokeCenterService("3102", JsonHelper.setCenterInpar("3102", outparam));
                return JsonHelper.parseCenterRtnValue(joRtn, out outparam);
            }
            catch (Exception ex)
            {
                outparam = ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("InProcessAnalysis", "", outparam);
            }
        }
        /// <summary>
        /// 获取事前事中审核所需的患者信息
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        /// <returns></returns>
        public void GetAgentFunHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Only PreAndInProcessAnalysis fills pat. It also writes insutype straight into
            // Global.pat, so that value is set even though every other field goes into the new
            // pat.
            pat = new Patients();
            switch (businessType)
            {
                case "PreAndInProcessAnalysis":
                    pat.adm_Dr = JsonHelper.getDestValue(joInparam, "insuAdmObj.admID");
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    Global.pat.insuType = JsonHelper.getDestValue(joInparam, "insuAdmObj.insutype");
                    break;
                default:
                    break;
            }
        }

        #endregion
    }



}
