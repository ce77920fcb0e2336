using System;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// Each call takes its request as one string and returns a JObject, so callers build and read
    /// the JSON on both sides.
    /// </summary>
    interface IMobilePay
    {
        /// <summary>
        /// 患者凭医保电子凭证获取基本信息
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        JObject parseEcCode(String inParam);

        /// <summary>
        /// 上传处方费用明细
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        JObject uploadFeeDetails(String inParam);
        /// <summary>
        /// 医药机构申请支付单
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        JObject payOrder(String inParam);
        /// <summary>
        /// 医药机构取消支付订单
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        JObject cancelPay(String inParam);

        /// <summary>
        /// 医药机构申请退款
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        JObject orderNotify(String inParam);

        /// <summary>
        /// 订单信息查询
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        JObject orderQuery(String inParam);
        /// <summary>
        /// 医药机构通知医保支付完成
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        JObject payNotify(String inParam);
    }
}
