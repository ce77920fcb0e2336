namespace DordaVik.Forms
{
    partial class SettlementInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSumamt = new System.Windows.Forms.Label();
            this.lblFundPay = new System.Windows.Forms.Label();
            this.lblAcctPay = new System.Windows.Forms.Label();
            this.lblCashPay = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.dgvSettlement = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlement)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSumamt
            // 
            this.lblSumamt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSumamt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lblSumamt.Location = new System.Drawing.Point(12, 12);
            this.lblSumamt.Name = "lblSumamt";
            this.lblSumamt.Size = new System.Drawing.Size(128, 56);
            this.lblSumamt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFundPay
            // 
            this.lblFundPay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFundPay.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lblFundPay.Location = new System.Drawing.Point(148, 12);
            this.lblFundPay.Name = "lblFundPay";
            this.lblFundPay.Size = new System.Drawing.Size(128, 56);
            this.lblFundPay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAcctPay
            // 
            this.lblAcctPay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAcctPay.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lblAcctPay.Location = new System.Drawing.Point(284, 12);
            this.lblAcctPay.Name = "lblAcctPay";
            this.lblAcctPay.Size = new System.Drawing.Size(128, 56);
            this.lblAcctPay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCashPay
            // 
            this.lblCashPay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCashPay.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lblCashPay.ForeColor = System.Drawing.Color.Red;
            this.lblCashPay.Location = new System.Drawing.Point(420, 12);
            this.lblCashPay.Name = "lblCashPay";
            this.lblCashPay.Size = new System.Drawing.Size(128, 56);
            this.lblCashPay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMsg
            // 
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(12, 74);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(536, 18);
            // 
            // dgvSettlement
            // 
            this.dgvSettlement.AllowUserToAddRows = false;
            this.dgvSettlement.AllowUserToDeleteRows = false;
            this.dgvSettlement.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colItem, this.colValue });
            this.dgvSettlement.Location = new System.Drawing.Point(12, 96);
            this.dgvSettlement.MultiSelect = false;
            this.dgvSettlement.Name = "dgvSettlement";
            this.dgvSettlement.ReadOnly = true;
            this.dgvSettlement.RowHeadersVisible = false;
            this.dgvSettlement.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSettlement.Size = new System.Drawing.Size(536, 370);
            this.dgvSettlement.TabIndex = 0;
            // 
            // colItem
            // 
            this.colItem.HeaderText = "项目";
            this.colItem.Name = "colItem";
            this.colItem.Width = 180;
            // 
            // colValue
            // 
            this.colValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colValue.HeaderText = "金额/内容";
            this.colValue.Name = "colValue";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(368, 476);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(468, 476);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SettlementInfo
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 516);
            this.Controls.Add(this.lblSumamt);
            this.Controls.Add(this.lblFundPay);
            this.Controls.Add(this.lblAcctPay);
            this.Controls.Add(this.lblCashPay);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.dgvSettlement);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettlementInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "医保结算信息";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlement)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblSumamt;
        private System.Windows.Forms.Label lblFundPay;
        private System.Windows.Forms.Label lblAcctPay;
        private System.Windows.Forms.Label lblCashPay;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.DataGridView dgvSettlement;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
