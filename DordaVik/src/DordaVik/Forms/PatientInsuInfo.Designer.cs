namespace DordaVik.Forms
{
    partial class PatientInsuInfo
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
            this.grpBase = new System.Windows.Forms.GroupBox();
            this.lblBaseInfo = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvInsuInfo = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.dgvIdetInfo = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInsuInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIdetInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBase
            // 
            this.grpBase.Controls.Add(this.lblBaseInfo);
            this.grpBase.Location = new System.Drawing.Point(12, 8);
            this.grpBase.Name = "grpBase";
            this.grpBase.Size = new System.Drawing.Size(736, 72);
            this.grpBase.Text = "基本信息";
            // 
            // lblBaseInfo
            // 
            this.lblBaseInfo.Location = new System.Drawing.Point(10, 20);
            this.lblBaseInfo.Name = "lblBaseInfo";
            this.lblBaseInfo.Size = new System.Drawing.Size(716, 44);
            // 
            // lblMsg
            // 
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(12, 84);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(736, 18);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 18);
            this.label1.Text = "参保信息：";
            // 
            // dgvInsuInfo
            // 
            this.dgvInsuInfo.AllowUserToAddRows = false;
            this.dgvInsuInfo.AllowUserToDeleteRows = false;
            this.dgvInsuInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvInsuInfo.Location = new System.Drawing.Point(12, 122);
            this.dgvInsuInfo.MultiSelect = false;
            this.dgvInsuInfo.Name = "dgvInsuInfo";
            this.dgvInsuInfo.ReadOnly = true;
            this.dgvInsuInfo.RowHeadersVisible = false;
            this.dgvInsuInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvInsuInfo.Size = new System.Drawing.Size(736, 170);
            this.dgvInsuInfo.TabIndex = 0;
            this.dgvInsuInfo.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 300);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 18);
            this.label2.Text = "身份信息：";
            // 
            // dgvIdetInfo
            // 
            this.dgvIdetInfo.AllowUserToAddRows = false;
            this.dgvIdetInfo.AllowUserToDeleteRows = false;
            this.dgvIdetInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvIdetInfo.Location = new System.Drawing.Point(12, 318);
            this.dgvIdetInfo.MultiSelect = false;
            this.dgvIdetInfo.Name = "dgvIdetInfo";
            this.dgvIdetInfo.ReadOnly = true;
            this.dgvIdetInfo.RowHeadersVisible = false;
            this.dgvIdetInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvIdetInfo.Size = new System.Drawing.Size(736, 140);
            this.dgvIdetInfo.TabIndex = 1;
            this.dgvIdetInfo.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(568, 470);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(668, 470);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PatientInsuInfo
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 510);
            this.Controls.Add(this.grpBase);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvInsuInfo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dgvIdetInfo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientInsuInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.PatientInsuInfo_Load);
            this.Text = "患者参保信息";
            this.grpBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInsuInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIdetInfo)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpBase;
        private System.Windows.Forms.Label lblBaseInfo;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dgvInsuInfo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgvIdetInfo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
