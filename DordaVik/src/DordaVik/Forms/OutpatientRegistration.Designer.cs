namespace DordaVik.Forms
{
    partial class OutpatientRegistration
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.dblkcbxInsuranceType = new System.Windows.Forms.ComboBox();
            this.dblkcbxMedicalType = new System.Windows.Forms.ComboBox();
            this.dblkcbxSettelmentWay = new System.Windows.Forms.ComboBox();
            this.dblkcbxDisease = new System.Windows.Forms.ComboBox();
            this.dblkcbxHospType = new System.Windows.Forms.ComboBox();
            this.cbxUnifPayStdType = new System.Windows.Forms.ComboBox();
            this.cbxMdtrtGrpType = new System.Windows.Forms.ComboBox();
            this.txtOprnCode = new System.Windows.Forms.TextBox();
            this.txtOprnName = new System.Windows.Forms.TextBox();
            this.chk_claTrtFlag = new System.Windows.Forms.CheckBox();
            this.Chk_TraumaFlag = new System.Windows.Forms.CheckBox();
            this.Chk_RelTtpFlag = new System.Windows.Forms.CheckBox();
            this.chkMidSettle = new System.Windows.Forms.CheckBox();
            this.chkAcctUsed = new System.Windows.Forms.CheckBox();
            this.dgvDiagnose = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiagnose)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 18);
            this.label1.Text = "险种类型：";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(262, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 18);
            this.label2.Text = "医疗类别：";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(512, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 18);
            this.label3.Text = "结算方式：";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 18);
            this.label4.Text = "病种：";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(262, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 18);
            this.label5.Text = "医院类别：";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(512, 51);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 18);
            this.label6.Text = "统筹支付方式：";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 84);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 18);
            this.label7.Text = "就医人群类型：";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(262, 84);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 18);
            this.label8.Text = "手术操作代码：";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(512, 84);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 18);
            this.label9.Text = "手术操作名称：";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 150);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 18);
            this.label10.Text = "诊断信息：";
            // 
            // dblkcbxInsuranceType
            // 
            this.dblkcbxInsuranceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dblkcbxInsuranceType.FormattingEnabled = true;
            this.dblkcbxInsuranceType.Location = new System.Drawing.Point(100, 15);
            this.dblkcbxInsuranceType.Name = "dblkcbxInsuranceType";
            this.dblkcbxInsuranceType.Size = new System.Drawing.Size(148, 20);
            this.dblkcbxInsuranceType.TabIndex = 0;
            // 
            // dblkcbxMedicalType
            // 
            this.dblkcbxMedicalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dblkcbxMedicalType.FormattingEnabled = true;
            this.dblkcbxMedicalType.Location = new System.Drawing.Point(350, 15);
            this.dblkcbxMedicalType.Name = "dblkcbxMedicalType";
            this.dblkcbxMedicalType.Size = new System.Drawing.Size(148, 20);
            this.dblkcbxMedicalType.TabIndex = 1;
            // 
            // dblkcbxSettelmentWay
            // 
            this.dblkcbxSettelmentWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dblkcbxSettelmentWay.FormattingEnabled = true;
            this.dblkcbxSettelmentWay.Location = new System.Drawing.Point(600, 15);
            this.dblkcbxSettelmentWay.Name = "dblkcbxSettelmentWay";
            this.dblkcbxSettelmentWay.Size = new System.Drawing.Size(148, 20);
            this.dblkcbxSettelmentWay.TabIndex = 2;
            // 
            // dblkcbxDisease
            // 
            this.dblkcbxDisease.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dblkcbxDisease.FormattingEnabled = true;
            this.dblkcbxDisease.Location = new System.Drawing.Point(100, 48);
            this.dblkcbxDisease.Name = "dblkcbxDisease";
            this.dblkcbxDisease.Size = new System.Drawing.Size(148, 20);
            this.dblkcbxDisease.TabIndex = 3;
            // 
            // dblkcbxHospType
            // 
            this.dblkcbxHospType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dblkcbxHospType.FormattingEnabled = true;
            this.dblkcbxHospType.Location = new System.Drawing.Point(350, 48);
            this.dblkcbxHospType.Name = "dblkcbxHospType";
            this.dblkcbxHospType.Size = new System.Drawing.Size(148, 20);
            this.dblkcbxHospType.TabIndex = 4;
            // 
            // cbxUnifPayStdType
            // 
            this.cbxUnifPayStdType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUnifPayStdType.FormattingEnabled = true;
            this.cbxUnifPayStdType.Items.AddRange(new object[] { "1 医保电子凭证", "2 移动支付" });
            this.cbxUnifPayStdType.Location = new System.Drawing.Point(600, 48);
            this.cbxUnifPayStdType.Name = "cbxUnifPayStdType";
            this.cbxUnifPayStdType.Size = new System.Drawing.Size(148, 20);
            this.cbxUnifPayStdType.TabIndex = 5;
            // 
            // cbxMdtrtGrpType
            // 
            this.cbxMdtrtGrpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMdtrtGrpType.FormattingEnabled = true;
            this.cbxMdtrtGrpType.Items.AddRange(new object[] { "1 普通人群", "2 特殊人群" });
            this.cbxMdtrtGrpType.Location = new System.Drawing.Point(100, 81);
            this.cbxMdtrtGrpType.Name = "cbxMdtrtGrpType";
            this.cbxMdtrtGrpType.Size = new System.Drawing.Size(148, 20);
            this.cbxMdtrtGrpType.TabIndex = 6;
            // 
            // txtOprnCode
            // 
            this.txtOprnCode.Location = new System.Drawing.Point(350, 81);
            this.txtOprnCode.Name = "txtOprnCode";
            this.txtOprnCode.Size = new System.Drawing.Size(148, 21);
            this.txtOprnCode.TabIndex = 7;
            // 
            // txtOprnName
            // 
            this.txtOprnName.Location = new System.Drawing.Point(600, 81);
            this.txtOprnName.Name = "txtOprnName";
            this.txtOprnName.Size = new System.Drawing.Size(148, 21);
            this.txtOprnName.TabIndex = 8;
            // 
            // chk_claTrtFlag
            // 
            this.chk_claTrtFlag.Location = new System.Drawing.Point(12, 116);
            this.chk_claTrtFlag.Name = "chk_claTrtFlag";
            this.chk_claTrtFlag.Size = new System.Drawing.Size(110, 22);
            this.chk_claTrtFlag.TabIndex = 9;
            this.chk_claTrtFlag.Text = "分级诊疗标志";
            // 
            // Chk_TraumaFlag
            // 
            this.Chk_TraumaFlag.Location = new System.Drawing.Point(132, 116);
            this.Chk_TraumaFlag.Name = "Chk_TraumaFlag";
            this.Chk_TraumaFlag.Size = new System.Drawing.Size(90, 22);
            this.Chk_TraumaFlag.TabIndex = 10;
            this.Chk_TraumaFlag.Text = "外伤标志";
            // 
            // Chk_RelTtpFlag
            // 
            this.Chk_RelTtpFlag.Location = new System.Drawing.Point(232, 116);
            this.Chk_RelTtpFlag.Name = "Chk_RelTtpFlag";
            this.Chk_RelTtpFlag.Size = new System.Drawing.Size(125, 22);
            this.Chk_RelTtpFlag.TabIndex = 11;
            this.Chk_RelTtpFlag.Text = "涉及第三方标志";
            // 
            // chkMidSettle
            // 
            this.chkMidSettle.Location = new System.Drawing.Point(367, 116);
            this.chkMidSettle.Name = "chkMidSettle";
            this.chkMidSettle.Size = new System.Drawing.Size(90, 22);
            this.chkMidSettle.TabIndex = 12;
            this.chkMidSettle.Text = "中途结算";
            // 
            // chkAcctUsed
            // 
            this.chkAcctUsed.Location = new System.Drawing.Point(467, 116);
            this.chkAcctUsed.Name = "chkAcctUsed";
            this.chkAcctUsed.Size = new System.Drawing.Size(110, 22);
            this.chkAcctUsed.TabIndex = 13;
            this.chkAcctUsed.Text = "使用个人账户";
            // 
            // dgvDiagnose
            // 
            this.dgvDiagnose.AllowUserToAddRows = false;
            this.dgvDiagnose.AllowUserToDeleteRows = false;
            this.dgvDiagnose.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvDiagnose.Location = new System.Drawing.Point(12, 168);
            this.dgvDiagnose.MultiSelect = false;
            this.dgvDiagnose.Name = "dgvDiagnose";
            this.dgvDiagnose.ReadOnly = true;
            this.dgvDiagnose.RowHeadersVisible = false;
            this.dgvDiagnose.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDiagnose.Size = new System.Drawing.Size(736, 250);
            this.dgvDiagnose.TabIndex = 14;
            this.dgvDiagnose.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvDiagnose_DataBindingComplete);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(568, 430);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(668, 430);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // OutpatientRegistration
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 470);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.dblkcbxInsuranceType);
            this.Controls.Add(this.dblkcbxMedicalType);
            this.Controls.Add(this.dblkcbxSettelmentWay);
            this.Controls.Add(this.dblkcbxDisease);
            this.Controls.Add(this.dblkcbxHospType);
            this.Controls.Add(this.cbxUnifPayStdType);
            this.Controls.Add(this.cbxMdtrtGrpType);
            this.Controls.Add(this.txtOprnCode);
            this.Controls.Add(this.txtOprnName);
            this.Controls.Add(this.chk_claTrtFlag);
            this.Controls.Add(this.Chk_TraumaFlag);
            this.Controls.Add(this.Chk_RelTtpFlag);
            this.Controls.Add(this.chkMidSettle);
            this.Controls.Add(this.chkAcctUsed);
            this.Controls.Add(this.dgvDiagnose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutpatientRegistration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.OutpatientRegistration_Load);
            this.Text = "医保登记信息";
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiagnose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.ComboBox dblkcbxInsuranceType;
        public System.Windows.Forms.ComboBox dblkcbxMedicalType;
        public System.Windows.Forms.ComboBox dblkcbxSettelmentWay;
        public System.Windows.Forms.ComboBox dblkcbxDisease;
        public System.Windows.Forms.ComboBox dblkcbxHospType;
        public System.Windows.Forms.ComboBox cbxUnifPayStdType;
        public System.Windows.Forms.ComboBox cbxMdtrtGrpType;
        private System.Windows.Forms.TextBox txtOprnCode;
        private System.Windows.Forms.TextBox txtOprnName;
        public System.Windows.Forms.CheckBox chk_claTrtFlag;
        public System.Windows.Forms.CheckBox Chk_TraumaFlag;
        public System.Windows.Forms.CheckBox Chk_RelTtpFlag;
        private System.Windows.Forms.CheckBox chkMidSettle;
        private System.Windows.Forms.CheckBox chkAcctUsed;
        private System.Windows.Forms.DataGridView dgvDiagnose;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
