using Utility.ServoDataStructure;

namespace ServoNetworkDebug.Jobs
{
    partial class CompareForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbDrives = new System.Windows.Forms.RadioButton();
            this.rbDefault = new System.Windows.Forms.RadioButton();
            this.rbFile = new System.Windows.Forms.RadioButton();
            this.cbxMain = new System.Windows.Forms.ComboBox();
            this.cbxSub = new System.Windows.Forms.ComboBox();
            this.btnCompare = new System.Windows.Forms.Button();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.colStation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAxis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMainValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgvResult, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(784, 461);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.rbDrives);
            this.flowLayoutPanel1.Controls.Add(this.rbDefault);
            this.flowLayoutPanel1.Controls.Add(this.rbFile);
            this.flowLayoutPanel1.Controls.Add(this.cbxMain);
            this.flowLayoutPanel1.Controls.Add(this.cbxSub);
            this.flowLayoutPanel1.Controls.Add(this.btnCompare);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // rbDrives
            // 
            this.rbDrives.AutoSize = true;
            this.rbDrives.Checked = true;
            this.rbDrives.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.rbDrives.Name = "rbDrives";
            this.rbDrives.TabIndex = 0;
            this.rbDrives.TabStop = true;
            this.rbDrives.Text = Lang.Tr("两台驱动器");
            // 
            // rbDefault
            // 
            this.rbDefault.AutoSize = true;
            this.rbDefault.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.rbDefault.Name = "rbDefault";
            this.rbDefault.TabIndex = 1;
            this.rbDefault.Text = Lang.Tr("默认值");
            // 
            // rbFile
            // 
            this.rbFile.AutoSize = true;
            this.rbFile.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.rbFile.Name = "rbFile";
            this.rbFile.TabIndex = 2;
            this.rbFile.Text = Lang.Tr("文件");
            // 
            // cbxMain
            // 
            this.cbxMain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMain.Name = "cbxMain";
            this.cbxMain.Size = new System.Drawing.Size(200, 20);
            this.cbxMain.TabIndex = 3;
            // 
            // cbxSub
            // 
            this.cbxSub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSub.Name = "cbxSub";
            this.cbxSub.Size = new System.Drawing.Size(200, 20);
            this.cbxSub.TabIndex = 4;
            // 
            // btnCompare
            // 
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(75, 25);
            this.btnCompare.TabIndex = 5;
            this.btnCompare.Text = Lang.Tr("比较");
            this.btnCompare.UseVisualStyleBackColor = true;
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStation,
            this.colAxis,
            this.colSerialNumber,
            this.colName,
            this.colMainValue,
            this.colSubValue});
            this.dgvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.TabIndex = 1;
            // 
            // colStation
            // 
            this.colStation.HeaderText = Lang.Tr("站号");
            this.colStation.Name = "colStation";
            // 
            // colAxis
            // 
            this.colAxis.HeaderText = Lang.Tr("轴");
            this.colAxis.Name = "colAxis";
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.HeaderText = Lang.Tr("参数号");
            this.colSerialNumber.Name = "colSerialNumber";
            // 
            // colName
            // 
            this.colName.HeaderText = Lang.Tr("名称");
            this.colName.Name = "colName";
            // 
            // colMainValue
            // 
            this.colMainValue.HeaderText = Lang.Tr("主值");
            this.colMainValue.Name = "colMainValue";
            // 
            // colSubValue
            // 
            this.colSubValue.HeaderText = Lang.Tr("比较值");
            this.colSubValue.Name = "colSubValue";
            // 
            // CompareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimizeBox = false;
            this.Name = "CompareForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Lang.Tr("参数比较");
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton rbDrives;
        private System.Windows.Forms.RadioButton rbDefault;
        private System.Windows.Forms.RadioButton rbFile;
        private System.Windows.Forms.ComboBox cbxMain;
        private System.Windows.Forms.ComboBox cbxSub;
        private System.Windows.Forms.Button btnCompare;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAxis;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMainValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubValue;
    }
}
