/*
 * Defines plain data containers with public fields that the business code fills and passes around:
 * a patient with an embedded card, fee lines, settlements, interface settings, a user and the
 * runtime environment. All of them are mutable structs with no methods or validation. Assigning or
 * passing one by value copies its fields, and unset fields keep their defaults (null, 0, false).
 * Reference-typed fields such as currentEnvironment.jaSession are the exception: copies of the
 * struct still point at the same object.
 */
using System;
using Newtonsoft.Json.Linq;

namespace DordaVik.Variables
{
    /// <summary>
    /// Patients carries one patient's identity, insurance and visit state. Because it is a struct,
    /// a method that receives it by value and sets settlID or payOrdId changes only its own copy,
    /// unless the struct is passed by ref or returned to the caller.
    /// </summary>
    public struct Patients
    {
        public string adm_Dr;
        public string mdtrtID; //就医登记号
        public string name; //姓名
        public string gend; //性别
        public string naty; //民族
        public string age; //年龄
        public string brdy; //出生日期
        public string psn_no; //人员编号
        public string insuType; //险种类型
        public string medType; //医疗类别
        public string IDNO; //身份证号码
        public string IDType; //身份证类型
        public string certNO; //证件号码
        public string certType; //证件类型
        public string mdtrtcertNO; //医疗证(就诊凭条)号
        public string mdtrtcertType; //医疗证类型
        public string admDiagCode; //入院诊断代码
        public string admDiagName; //入院诊断名称
        public string discDiagCode; //出院诊断代码
        public string discDiagName; //出院诊断名称
        public string insuplc_admdvs; //参保地医保区划
        public string mdtrtarea_admvs; //就医地医保区划
        public string ecToken; //电子凭证用户凭据
        /// <summary>
        /// Card is embedded by value, so patient.card = other copies all nine strings, and later
        /// edits to other do not reach the patient.
        /// </summary>
        public Card card;
        public string settlID;
        public string billID;
        public string recordID;
        public string psn_insu_date;
        public string cvlserv_flag; //公务员标识
        public string balc; //个人账户余额
        public string emp_name; //单位名称
        public string psn_type; //人员类别
        public string psn_insu_stas; //人员参保状态
        public string paus_insu_date; //暂停参保日期
        public int OtherProv; //外转医院ProvDR
        public string insuAdmNo; //医保入院号
        public bool midSettlementFlag; //中途结算标记：0-中途结算 1-普通结算
        // 医保出院登记返回 用于结算
        public string disCode; //出院科别代码
        public string disName; //出院科别名称
        public string DiseasecCode; //重大疾病代码
        public string DiseasecName; //重大疾病名称
        public string SettID_HISJSB;
        public string SettID_YBJSB;
        public string RYorCY; //哈尔滨市结算判断是出院还是入院
        public string hisDischargeTime; //HIS的出院时间
        /// <summary>
        /// An unset admType stays 0, which is none of the listed codes, so a missing visit type can
        /// be told apart from a real one.
        /// </summary>
        public int admType; //就诊类别 111-门诊 112-急诊 113-住院
        public string ExpContent; //享受抗生素待遇/门（急）诊双通道管理
        /// <summary>
        /// ExpContentObj is typed object, so readers must cast or check its runtime type, and it is
        /// null until something is assigned.
        /// </summary>
        public object ExpContentObj;
        public int unifPayStdType; //统筹支付方式类别 1-医保电子凭证 2-移动支付
        public string token; // 苏州平台需要在自费确认时 返回给他们
        public string payAuthNo; // 移动支付授权码
        public string uldLatlnt; // 就诊地纬度
        public string payOrdId; // 支付订单ID
        public string payToken; // 用于支付查询
        public string AdmInDepCode; // 入院科室代码
        public string admAttendDoctorNO; // 接诊医生
    }

    /// <summary>
    /// The members have no explicit values, so SettlementOP is 0 and RegisterOP is 1.
    /// default(OperationType) is therefore SettlementOP, and reordering the members changes any
    /// stored or compared numbers.
    /// </summary>
    public enum OperationType
    {
        SettlementOP, RegisterOP
    }

    public struct Card
    {
        public string type; //卡类型 0--ic卡
        public string SN; //物理卡号
        public string password; //口令 医保以密文形式存储 读取返回的时候是空
        public string level; //卡认证级别类型 0-医保电子凭证 6-医保卡
        public string NO; //卡识别码
        public string Cardtoken; //动态二维码token
        public string SearchAdmKey;  // 用于获取卡出入院科室信息.
        public string SearchAdmCode; // 用于获取卡出入院科室信息.保留科室编码.
        public string SearchAdmName; // 用于获取卡出入院科室信息.保留科室名称.
    }

    /// <summary>
    /// Fees keeps the amount, quantity and price as strings, unlike the decimal amounts of
    /// Settlements, so arithmetic needs parsing first, e.g. decimal.Parse("2") *
    /// decimal.Parse("3.50") gives 7.00.
    /// </summary>
    public struct Fees
    {
        /// <summary>
        /// adm_Dr is an int here but a string in Patients, so moving the value between the two
        /// needs a conversion.
        /// </summary>
        public int adm_Dr;
        public string mdtrtID; //就医登记号
        public string feeDetlSn; //收费项目流水号
        public string orderNO; //医嘱ID
        public string hisCode; //his编码
        public string hisName; //his名称
        public string insuCode; //医保编码
        public string insuName; //医保名称 
        public string sumamt; //费用总额
        public string count; //数量
        public string price; //单价
        public string billDeptCode; //开单科室代码
        public string billDeptName; //开单科室名称
        public string billDrCode; //开单医师代码
        public string billDrName; //开单医师姓名
        public string acceptDeptCode; //受单科室代码
        public string acceptDeptName; //受单科室名称
        public string orderDrCode; //医嘱医师代码
        public string orderDrName; //医嘱医师姓名
        public string limitUseFlag; //限制使用标记
        private DateTime occurTime; //发生时间
        //后续增加
        public string insuplc_admdvs; //参保医保区划
    }

    /// <summary>
    /// InterfaceInfo groups one interface's endpoint URLs, hospital identity and key and signature
    /// strings, and each copy of the struct carries its own set of these references.
    /// </summary>
    public struct InterfaceInfo
    {
        public int interfaceDr;
        public string interfaceID;
        public string interfaceName;
        public int hisHospitalDr;
        public int hospitalDr;
        public string hospitalName;
        public string hospitalNO;
        public string centerURL;
        public string uploadURL;
        public string downURL;
        public string cardURL;
        public string mobilePayURL;
        public string ecURL;
        public string ecPrescURL;
        public string areaCode;
        public string dllName;
        public string version;
        public string signatureType;
        public string recivedSystem;
        public string appId;
        public string privateKey;
        public string secretKey;
        public string publicKey;
        public string dev_no;
        public string dev_safe_info;
        public string cainfo;
        public string BusinessID;
        public string CreditID;
        public string operatoType;
        public string fileName;
    }

    public struct IrisConfigue
    {
        public String ip;
        public String url;
        public String authorization;
    }

    public struct Settlements
    {
        public int adm_Dr;
        public string mdtrtID; //就医登记号
        public string settlID; //结算ID
        public string billID; //账单ID
        public string recordID; //住院号
        public string clearingType; //医疗费用结算类型
        public string clearingWay; //清分方式
        public string clearingOrgan; //清算经办机构
        private DateTime occurTime; //发生时间
        /// <summary>
        /// settlTime is a DateTime value, so a settlement that was never filled in reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime settlTime; //结算日期时间YYMMDDHHmmss
        public int hospitalizationsTimes; //住院次数
        public int hospitalizationsDays; //住院天数
        public string hisAdmTime; //his医院住院起始日期时间
        public string hisDischargeTime; //his医院住院截止日期时间
        public string ordStas; //就医过程状态
        /// <summary>
        /// Money fields here are decimal, so a sum such as 10.10m + 0.20m is exactly 10.30m with no
        /// binary rounding. acctPay, however, is a string that sits beside the decimal
        /// accountPaySumamt.
        /// </summary>
        public decimal sumamt; //总金额
        public decimal ownPayAmount; //自付金额
        public decimal overLimitAmountmt; //超限价金额
        public decimal preSelfPayAmount; //先行自付比例金额
        public decimal inPolicyRangeAmount; //符合医保范围金额
        public decimal actualPayDeductible; //实际支付起付线（按年度）
        public decimal healthInsurancePay; //医保统筹基金支出
        public decimal healthInsuranceRatio; //基本医疗保险统筹基金支付比例
        public decimal civilserviceAllowancePay; //公务员补助支出
        public decimal enterpriseSupplementPay; //企业补充医疗保险支出
        public decimal seriousIllnessPay; //大病补充医疗保险支出
        public decimal largeExpensesSupplementPay; //大额医疗补助支出
        public decimal medicalAssistPay; //医疗救助支出
        public decimal hospitalPartAmount; //医院负担费用
        public decimal otherPay; //其他支出
        public decimal fundPaySumamt; //基金支付总额
        public decimal personPaySumamt; //个人支付总额
        public decimal accountPaySumamt; //个人账户支出
        public String acctPay; //个人账户支付
        public decimal personCashPay; //个人现金支出
        public decimal balance; //个人账户支付后余额
        public decimal accountMutualAidAmount; //账户共济支付金额
        public decimal deposit; //实缴金额
        public int confirmFlag; //民族医疗标志
        public string onlineYBFalg; //是否网办医保
        public string payOrdId; //支付订单ID
        public string minpacunt_drug_trac_cnt; //最小销售单位医药机构药品追溯码
        public string mcs_trac_cnt; //医保码
    }

    public struct User
    {
        public string ID;
        public string name;
        public string type;
        public string officeID;
        public string officeName;
        public string deptID;
        public string deptName;
    }

    public struct currentEnvironment
    {
        public string path;
        public string mac;
        public string ip;
        public string signno;
        public string msgid; //HHmmss
        public string URL;
        /// <summary>
        /// jaSession is a JArray, a reference type, so every copy of currentEnvironment shares one
        /// array, and an Add made through any copy is seen by all of them.
        /// </summary>
        public Newtonsoft.Json.Linq.JArray jaSession;
        public bool enabledDebug;
        public MileRen.Variables.CurEvtExtend ext;
    }

}
