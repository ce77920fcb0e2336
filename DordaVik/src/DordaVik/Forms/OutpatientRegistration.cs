/*
 * A registration dialog. The constructor reads RegistrationLists.json from Global.curEvt.path and
 * binds five drop-downs to Code/Name tables built from its arrays, with nothing selected. The
 * caller may set DtDiagnose to show diagnoses, and their headers are switched to captions after
 * binding. OK copies the drop-down codes, the checkbox flags as "1"/"0", the two fixed lists as
 * 1-based index strings and the trimmed operation text into public fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DordaVik.Common;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 医保登记信息
    /// </summary>
    public partial class OutpatientRegistration : Form
    {
        public string insuType = "";              //险种类型
        public string med_type = "";              //医疗类别
        public string psn_setlway = "";           //结算方式
        public string diseCodg = "";              //病种编码
        public string diseName = "";              //病种名称
        public string iptTypeCode = "";           //医院类别
        public string claTrtFlag = "";            //分级诊疗标志
        public string traumaFlag = "";            //外伤标志
        public string relTtpFlag = "";            //涉及第三方标志
        public string unifPayStdType = "";        //统筹支付方式
        public string mdtrtGrpType = "";          //就医人群类型
        public string midSettleFlag = "";         //中途结算标志
        public string personAccountUsedFlag = ""; //使用个人账户标志
        public string oprn_oprt_code = "";        //手术操作代码
        public string oprn_oprt_name = "";        //手术操作名称

        /// <summary>
        /// The backing field for DtDiagnose, whose setter also rebinds the grid.
        /// </summary>
        private DataTable dtDiagnose;

        /// <summary>
        /// The keys are column names expected in the diagnosis table, and the values are the
        /// captions shown in their place.
        /// </summary>
        private static Dictionary<string, string> dicHead = new Dictionary<string, string>
        {
            { "diag_type_name", "诊断类别" }, { "diag_code", "诊断代码" }, { "diag_name", "诊断名称" },
            { "maindiag_flag", "主诊断" }, { "diag_srt_no", "序号" }, { "diag_dept", "科室" },
            { "dise_dor_name", "医生" }, { "diag_time", "诊断时间" }
        };

        /// <summary>
        /// 诊断信息
        /// </summary>
        public DataTable DtDiagnose
        {
            get { return dtDiagnose; }
            set
            {
                dtDiagnose = value;
                // Binding raises DataBindingComplete, which applies dicHead to the new columns.
                dgvDiagnose.DataSource = value;
            }
        }

        public OutpatientRegistration()
        {
            InitializeComponent();
            JObject jo = null;
            try
            {
                // If the read or parse fails, jo stays null after the message, and bindList then
                // gives every list an empty table, so the form still opens.
                jo = JObject.Parse(File.ReadAllText(Global.curEvt.path + "\\RegistrationLists.json", Encoding.UTF8));
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取RegistrationLists.json失败：" + ex.Message);
            }
            bindList(dblkcbxInsuranceType, jo, "InsuranceType");
            bindList(dblkcbxMedicalType, jo, "MedicalType");
            bindList(dblkcbxSettelmentWay, jo, "SettlementWay");
            bindList(dblkcbxDisease, jo, "Disease");
            bindList(dblkcbxHospType, jo, "HospType");
        }

        /// <summary>
        /// 下拉框绑定Code/Name列表，默认不选
        /// </summary>
        private void bindList(ComboBox cb, JObject jo, string key)
        {
            DataTable dt = new DataTable(key);
            dt.Columns.Add("Code", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            // A missing key or a non-array value leaves the table empty. A missing Code or Name
            // inside an entry becomes an empty string.
            JArray ja = jo == null ? null : jo[key] as JArray;
            if (ja != null)
            {
                foreach (JToken t in ja)
                    dt.Rows.Add(Convert.ToString(t["Code"]), Convert.ToString(t["Name"]));
            }
            //独立的BindingContext，窗体显示前（Mono下亦然）列表即已填充，可按Text预选
            cb.BindingContext = new BindingContext();
            cb.DisplayMember = "Name";
            cb.ValueMember = "Code";
            cb.DataSource = dt;
            cb.SelectedIndex = -1; //FormattingEnabled=true时置-1不会被数据源拉回第一行
        }

        private string getValue(ComboBox cb, string col)
        {
            // Checking SelectedIndex first makes an unselected list return an empty string. col is
            // "Code" or "Name".
            DataRowView drv = cb.SelectedIndex < 0 ? null : cb.SelectedItem as DataRowView;
            return drv == null ? "" : Convert.ToString(drv[col]);
        }

        private void dgvDiagnose_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            GridHelper.setHeaders(dgvDiagnose, dicHead);
        }

        /// <summary>
        /// 窗体加载后按表头（已换成中文）和内容重算列宽（Mono下绑定时算的列宽不准）
        /// </summary>
        private void OutpatientRegistration_Load(object sender, EventArgs e)
        {
            dgvDiagnose.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            insuType = getValue(dblkcbxInsuranceType, "Code");
            med_type = getValue(dblkcbxMedicalType, "Code");
            psn_setlway = getValue(dblkcbxSettelmentWay, "Code");
            diseCodg = getValue(dblkcbxDisease, "Code");
            // The disease list is the only one read twice, for both its code and its name.
            diseName = getValue(dblkcbxDisease, "Name");
            iptTypeCode = getValue(dblkcbxHospType, "Code");
            // Checkbox flags are always "1" or "0", never empty.
            claTrtFlag = chk_claTrtFlag.Checked ? "1" : "0";
            traumaFlag = Chk_TraumaFlag.Checked ? "1" : "0";
            relTtpFlag = Chk_RelTtpFlag.Checked ? "1" : "0";
            midSettleFlag = chkMidSettle.Checked ? "1" : "0";
            personAccountUsedFlag = chkAcctUsed.Checked ? "1" : "0";
            // Fixed items map by position: index 0 gives "1", index 1 gives "2", and no choice
            // gives an empty string. The item text is not read, so reordering the items changes
            // the codes.
            unifPayStdType = cbxUnifPayStdType.SelectedIndex < 0 ? "" : (cbxUnifPayStdType.SelectedIndex + 1).ToString();
            mdtrtGrpType = cbxMdtrtGrpType.SelectedIndex < 0 ? "" : (cbxMdtrtGrpType.SelectedIndex + 1).ToString();
            oprn_oprt_code = txtOprnCode.Text.Trim();
            oprn_oprt_name = txtOprnName.Text.Trim();
            // Setting DialogResult closes the modal dialog, and the fields hold these values only
            // after an OK.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves every field at its previous value, which is an empty string on first
            // use.
            DialogResult = DialogResult.Cancel;
        }
    }
}
