/*
 * Reads an insurance e-voucher through a native device library and then looks up the holder at the
 * center. readDevice only talks to the device and returns the parsed JSON. ECQuery copies those
 * fields into the shared Global.pat and sends 1101 built from them. Global.pat is written before
 * the request is built, so setCenterInpar picks up the insured area that was just read.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using DordaVik.Common;
using DordaVik.Helper;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保电子凭证：经设备 SDK 读取凭证，再向中心查询人员信息
    /// </summary>
    public static class ECTokenReader
    {
        [DllImport("ECDevice")]
        private static extern int ReadECToken(string type, string businessType, StringBuilder outData, int size);

        /// <summary>
        /// 读设备，返回凭证信息 {ectoken, idno, username, insuorg, psn_cert_type}
        /// </summary>
        /// <param name="type">1 扫码 3 刷脸</param>
        internal static int readDevice(string type, out JObject joEc, out string errMsg)
        {
            joEc = null;
            errMsg = "";
            try
            {
                // The native call fills this buffer and is told its capacity; on a non-zero return
                // the buffer text becomes the error detail.
                StringBuilder sb = new StringBuilder(4096);
                if (ReadECToken(type, Global.businessType ?? "", sb, sb.Capacity) != 0)
                {
                    errMsg = "读电子凭证设备失败：" + sb;
                    return -1;
                }
                // Device text that is not a JSON object throws here and is reported through the
                // catch as -1.
                joEc = JObject.Parse(sb.ToString());
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "读电子凭证设备异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 读电子凭证并查询人员信息（1101），返回中心应答；失败返回空串
        /// </summary>
        /// <param name="type">1 扫码 3 刷脸</param>
        public static string ECQuery(string type)
        {
            if (readDevice(type, out JObject joEc, out string errMsg) != 0)
            {
                Global.writeLog("ECQuery(" + type + ")", "", errMsg);
                return "";
            }
            Global.pat.ecToken = JsonHelper.getDestValue(joEc, "ectoken");
            // The token doubles as the certificate number and the ID number doubles as certno, so
            // 1101 is sent with both.
            Global.pat.mdtrtcertNO = Global.pat.ecToken;
            Global.pat.IDNO = JsonHelper.getDestValue(joEc, "idno");
            Global.pat.certNO = Global.pat.IDNO;
            Global.pat.certType = JsonHelper.getDestValue(joEc, "psn_cert_type");
            Global.pat.name = JsonHelper.getDestValue(joEc, "username");
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joEc, "insuorg");
            JObject data = new JObject();
            data.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            data.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            data.Add("card_sn", "");
            data.Add("begntime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            data.Add("psn_cert_type", Global.pat.certType);
            data.Add("certno", Global.pat.certNO);
            data.Add("psn_name", Global.pat.name);
            JObject param = new JObject();
            param.Add("data", data);
            JObject joRtn = new InvokeHelper().invokeCenterService("1101", JsonHelper.setCenterInpar("1101", param));
            // A 1101 failure returns an empty string without logging, and the Global.pat fields
            // set above stay in place.
            if (JsonHelper.parseCenterRtnValue(joRtn, out errMsg) != 0)
            {
                return "";
            }
            return joRtn.ToString();
        }
    }
}
