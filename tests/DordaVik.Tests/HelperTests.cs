/*
 * Checks how the helpers read failures: a center refusal, an unreachable center and platform, and
 * a settlement whose parts do not add up. The first two tests take the center URL from Init.
 */
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.Helper;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    // 001 的帮助类：中心与平台的应答读作错误的几种情形，结算勾稽校验
    public class HelperTests
    {
        [Fact]
        public void CenterRefusalIsReadAsError()
        {
            Env.Call("Init", Env.Line("Init"));
            JObject data = new JObject { ["data"] = new JObject { ["mdtrt_cert_type"] = "02", ["mdtrt_cert_no"] = "000000" } };
            JObject rtn = new InvokeHelper().invokeCenterService("1101", JsonHelper.setCenterInpar("1101", data));
            Assert.Equal(-1, JsonHelper.parseCenterRtnValue(rtn, out string err));
            Assert.Contains("未查询到人员信息", err);
        }

        [Fact]
        public void UnreachableServerIsReadAsError()
        {
            Env.Call("Init", Env.Line("Init"));
            Global.inf.centerURL = "http://127.0.0.1:9/center";
            Global.insuConfig.ip = "http://127.0.0.1:9";
            try
            {
                Assert.Equal(-1, JsonHelper.parseCenterRtnValue(new InvokeHelper().invokeCenterService("1101", "{}"), out string err));
                Assert.Contains("调用医保中心1101失败", err);
                Assert.Equal(-1, new MIIrisServices().getSumFee(out err));
                Assert.Contains("获取费用汇总失败", err);
            }
            finally
            {
                Env.Call("Init", Env.Line("Init"));
            }
        }

        [Fact]
        public void SettlementThatDoesNotAddUpIsRefused()
        {
            HisIrisServices his = new HisIrisServices();
            JObject setl = JObject.Parse("{medfee_sumamt: 100.5, hifp_pay: 60, fund_pay_sumamt: 60, acct_pay: 30, psn_cash_pay: 10.5}");
            // 100.5 equals fund_pay_sumamt 60 plus acct_pay 30 plus psn_cash_pay 10.5, so the
            // check passes.
            Assert.Equal(0, his.sumInsuRtnSettlInfo(setl, out JObject sum, out string err));
            setl["psn_cash_pay"] = 20;
            // With psn_cash_pay at 20 the parts come to 110, and the error names the total 100.5.
            Assert.Equal(-1, his.sumInsuRtnSettlInfo(setl, out sum, out err));
            Assert.Contains("医疗费总额(100.5)", err);
            setl["hifp_pay"] = 50;
            // hifp_pay 50 no longer matches fund_pay_sumamt 60, and the error names the fund
            // total.
            Assert.Equal(-1, his.sumInsuRtnSettlInfo(setl, out sum, out err));
            Assert.Contains("基金支付总额(60)", err);
        }
    }
}
