/*
 * Shows a settlement reply as four boxed totals at the top and every field of joRtn.data as an
 * item/value row below. Known keys are translated through dicName. OK and Cancel only set
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 医保结算信息
    /// </summary>
    public partial class SettlementInfo : Form
    {
        private static Dictionary<string, string> dicName = new Dictionary<string, string>
        {
            { "setl_id", "结算ID" }, { "mdtrt_id", "就诊ID" }, { "psn_no", "人员编号" }, { "psn_name", "姓名" },
            { "insutype_name", "险种" }, { "med_type_name", "医疗类别" }, { "medfee_sumamt", "医疗费总额" },
            { "fulamt_ownpay_amt", "全自费金额" }, { "overlmt_selfpay", "超限价自费" }, { "preselfpay_amt", "先行自付金额" },
            { "inscp_scp_amt", "符合范围金额" }, { "hifp_pay", "统筹基金支出" }, { "cvlserv_pay", "公务员补助" },
            { "hifmi_pay", "大病保险支出" }, { "maf_pay", "医疗救助支出" }, { "oth_pay", "其他支出" },
            { "fund_pay_sumamt", "基金支付总额" }, { "psn_part_amt", "个人负担总额" }, { "acct_pay", "个人账户支出" },
            { "psn_cash_pay", "个人现金支出" }, { "balc", "账户余额" }
        };

        public SettlementInfo(JObject joRtn)
        {
            InitializeComponent();
            JObject joData = joRtn == null ? null : joRtn["data"] as JObject;
            // Without a data object, the error text is shown and an empty object is used instead.
            // The totals then read "0" and the grid stays empty.
            if (joData == null)
            {
                lblMsg.Text = joRtn == null ? "未获取到结算信息" : Convert.ToString(joRtn["errorMessage"]);
                joData = new JObject();
            }
            lblSumamt.Text = "费用总额\r\n" + getValue(joData, "medfee_sumamt");
            lblFundPay.Text = "基金支付\r\n" + getValue(joData, "fund_pay_sumamt");
            lblAcctPay.Text = "个人账户\r\n" + getValue(joData, "acct_pay");
            lblCashPay.Text = "现金支付\r\n" + getValue(joData, "psn_cash_pay");
            // Rows follow the reply's property order. Keys not in dicName appear under their raw
            // names, and nested objects or arrays show as their JSON text.
            foreach (JProperty p in joData.Properties())
            {
                string name;
                if (!dicName.TryGetValue(p.Name, out name)) name = p.Name;
                dgvSettlement.Rows.Add(name, p.Value.ToString());
            }
        }

        /// <summary>
        /// A missing key yields "0" instead of an empty string, so each total box shows 0 when the
        /// reply lacks that amount.
        /// </summary>
        private string getValue(JObject jo, string key)
        {
            return jo[key] == null ? "0" : jo[key].ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
