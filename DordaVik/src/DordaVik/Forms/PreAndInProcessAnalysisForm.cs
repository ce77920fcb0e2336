/*
 * Lists the rule violations from an audit reply and lets the user continue (OK) or cancel. The
 * constructor binds output.result to dgvResult through GridHelper.toTable. Headers are swapped to
 * Chinese once binding completes, and column widths are recomputed on Load because widths computed
 * during binding are off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 事前事中审核结果
    /// </summary>
    public partial class PreAndInProcessAnalysisForm : Form
    {
        private static Dictionary<string, string> dicHead = new Dictionary<string, string>
        {
            { "rule_name", "规则名称" }, { "vola_cont", "违规内容" }, { "vola_amt", "违规金额" }, { "sev_deg", "严重程度" },
            { "vola_bhvr_type", "违规行为类型" }, { "jr_id", "结果ID" }, { "rule_id", "规则ID" }
        };

        public PreAndInProcessAnalysisForm(JObject joRtn)
        {
            InitializeComponent();
            JArray ja = null;
            // A null reply or a non-object output leaves ja null, and so does a missing or
            // non-array result; toTable then receives null.
            if (joRtn != null && joRtn["output"] is JObject)
                ja = joRtn["output"]["result"] as JArray;
            dgvResult.DataSource = GridHelper.toTable(ja);
        }

        private void dgvResult_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            GridHelper.setHeaders(dgvResult, dicHead);
        }

        /// <summary>
        /// 窗体加载后按表头（已换成中文）和内容重算列宽（Mono下绑定时算的列宽不准）
        /// </summary>
        private void PreAndInProcessAnalysisForm_Load(object sender, EventArgs e)
        {
            dgvResult.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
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
