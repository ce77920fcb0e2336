/*
 * Plain field holders for the card-reading output, filled by Json.NET. Json.NET matches keys to
 * field names ignoring case, so cardInfo takes cardinfo; insuInfo is an array.
 */
namespace DordaVik.Entity
{
    /// <summary>
    /// 读卡（1161）返回的 output
    /// </summary>
    public class Resp1101
    {
        public CardInfo cardInfo;
        public InsuInfo[] insuInfo;
        public BaseInfo baseInfo;

        public class CardInfo
        {
            public string cardno; //卡号
            public string card_sn; //卡识别码
            public string ecToken; //电子凭证令牌
        }

        public class InsuInfo
        {
            public string insuplc_admdvs; //参保地医保区划
        }

        public class BaseInfo
        {
            public string psn_name; //姓名
            public string certno; //证件号码
            public string psn_cert_type; //证件类型
        }
    }
}
