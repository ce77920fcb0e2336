/*
 * Shows an insured person's details from a center reply and lets the user pick one insurance row
 * and one identity row. The constructor reads joRtn.data: baseinfo becomes a one-label summary,
 * and the insuinfo and idetinfo arrays go through GridHelper.toTable into the two grids. On OK,
 * the chosen positions are stored in insuInfoIndex and idInfoIndex before DialogResult is set, so
 * a caller reads them after ShowDialog returns OK. On Cancel both fields keep their starting value
 * of 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 患者参保信息：选择参保信息和身份信息
    /// </summary>
    public partial class PatientInsuInfo : Form
    {
        public int insuInfoIndex = 0; //选中的参保信息行
        public int idInfoIndex = 0;   //选中的身份信息行

        /// <summary>
        /// Maps JSON field names to Chinese column headers. Both grids use this one map through
        /// dgv_DataBindingComplete.
        /// </summary>
        private static Dictionary<string, string> dicHead = new Dictionary<string, string>
        {
            { "insutype", "险种类型" }, { "insutype_name", "险种名称" }, { "psn_type", "人员类别" },
            { "psn_type_name", "人员类别名称" }, { "balc", "账户余额" }, { "emp_name", "单位名称" },
            { "insuplc_admdvs", "参保地区划" }, { "psn_insu_stas", "参保状态" }, { "psn_insu_date", "参保日期" },
            { "cvlserv_flag", "公务员标志" }, { "paus_insu_date", "暂停参保日期" }, { "psn_idet_type", "人员身份" },
            { "psn_idet_type_name", "身份名称" }, { "psn_type_lv", "人员类别等级" }, { "memo", "备注" },
            { "begntime", "开始时间" }, { "endtime", "结束时间" }
        };

        /// <summary>
        /// Flat key/label pairs: each even position holds a baseinfo key, and the next position
        /// holds the label shown before its value.
        /// </summary>
        private static string[] baseKeys = { "psn_no", "人员编号", "psn_name", "姓名", "gend_name", "性别", "brdy", "出生日期",
            "age", "年龄", "certno", "证件号码", "naty_name", "民族" };

        public PatientInsuInfo(JObject joRtn)
        {
            InitializeComponent();
            JObject joData = null;
            if (joRtn != null)
            {
                // Any errorCode other than "0", including a missing one, puts errorMessage into
                // lblMsg.
                lblMsg.Text = Convert.ToString(joRtn["errorCode"]) == "0" ? "" : Convert.ToString(joRtn["errorMessage"]);
                joData = joRtn["data"] as JObject;
            }
            else
            {
                lblMsg.Text = "未获取到参保信息";
            }
            JObject joBase = joData == null ? null : joData["baseinfo"] as JObject;
            //基本信息
            string s = "";
            int n = 0;
            // n counts only the fields actually written. The first gets no separator, the fifth
            // starts a new line, and the others get four spaces. With all seven keys present,
            // fields 1-4 form line one and 5-7 form line two; a missing key moves later fields up.
            for (int i = 0; joBase != null && i < baseKeys.Length; i += 2)
            {
                if (joBase[baseKeys[i]] == null) continue;
                s += (n == 4 ? "\r\n" : (n == 0 ? "" : "    ")) + baseKeys[i + 1] + "：" + joBase[baseKeys[i]].ToString();
                n++;
            }
            lblBaseInfo.Text = s;
            dgvInsuInfo.DataSource = GridHelper.toTable(joData == null ? null : joData["insuinfo"] as JArray);
            dgvIdetInfo.DataSource = GridHelper.toTable(joData == null ? null : joData["idetinfo"] as JArray);
        }

        private void dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            GridHelper.setHeaders((DataGridView)sender, dicHead);
        }

        /// <summary>
        /// 当前行在原数组中的序号
        /// </summary>
        private int getIndex(DataGridView dgv)
        {
            // Uses the selected row first and the current row second; with neither, the result is
            // 0.
            DataGridViewRow row = dgv.SelectedRows.Count > 0 ? dgv.SelectedRows[0] : dgv.CurrentRow;
            if (row == null || row.Index < 0) return 0;
            DataRowView drv = row.DataBoundItem as DataRowView;
            DataTable dt = dgv.DataSource as DataTable;
            // Goes through the bound DataRow, so a sorted grid still yields the table position: if
            // grid row 0 shows table row 2, the result is 2. Otherwise it falls back to the grid's
            // own row index.
            if (drv != null && dt != null && dt.Rows.IndexOf(drv.Row) >= 0) return dt.Rows.IndexOf(drv.Row);
            return row.Index;
        }

        /// <summary>
        /// 窗体加载后按表头（已换成中文）和内容重算列宽（Mono下绑定时算的列宽不准）
        /// </summary>
        private void PatientInsuInfo_Load(object sender, EventArgs e)
        {
            dgvInsuInfo.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            dgvIdetInfo.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            insuInfoIndex = getIndex(dgvInsuInfo);
            idInfoIndex = getIndex(dgvIdetInfo);
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
