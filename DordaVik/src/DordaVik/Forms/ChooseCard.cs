/*
 * A dialog that gathers how a card is read, a business type, an ID number and a name. On OK it
 * copies the code part of each drop-down choice and the trimmed text into the public fields, then
 * closes with OK, so callers read the fields after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 读卡方式选择
    /// </summary>
    public partial class ChooseCard : Form
    {
        public string cardType = "";     //读卡方式 01电子凭证扫码 02身份证 03社保卡 04电子凭证刷脸
        public string businessType = ""; //电子凭证业务类型
        public string ID = "";           //身份证号
        public string PatName = "";      //姓名

        public ChooseCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取下拉项空格前的代码
        /// </summary>
        private string getCode(ComboBox cb)
        {
            // Keeps the text before the first space, so "01 xxx" gives "01". A string with no
            // space, or with a space at index 0, is returned whole, and no selection gives an
            // empty string.
            string s = Convert.ToString(cb.SelectedItem);
            int i = s.IndexOf(' ');
            return i > 0 ? s.Substring(0, i) : s;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            cardType = getCode(cbCardType);
            businessType = getCode(cbBusinessType);
            ID = txtID.Text.Trim();
            PatName = txtName.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
