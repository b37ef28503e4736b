namespace ServoNetworkDebug
{
    partial class NetworkForm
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnScan = new System.Windows.Forms.ToolStripButton();
            this.btnReadAll = new System.Windows.Forms.ToolStripButton();
            this.btnReadSelected = new System.Windows.Forms.ToolStripButton();
            this.btnReadStatus = new System.Windows.Forms.ToolStripButton();
            this.btnWrite = new System.Windows.Forms.ToolStripButton();
            this.btnRestore = new System.Windows.Forms.ToolStripButton();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnDownload = new System.Windows.Forms.ToolStripButton();
            this.btnCompare = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnEeprom = new System.Windows.Forms.ToolStripButton();
            this.btnTrialRun = new System.Windows.Forms.ToolStripButton();
            this.btnMonitor = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeSlaves = new System.Windows.Forms.TreeView();
            this.gridParams = new System.Windows.Forms.DataGridView();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridParams)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnScan,
            this.btnReadAll,
            this.btnReadSelected,
            this.btnReadStatus,
            this.btnWrite,
            this.btnRestore,
            this.btnSave,
            this.btnDownload,
            this.btnCompare,
            this.btnCopy,
            this.btnEeprom,
            this.btnTrialRun,
            this.btnMonitor});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(884, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // btnScan
            // 
            this.btnScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnScan.Name = "btnScan";
            this.btnScan.Text = "扫描";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnReadAll
            // 
            this.btnReadAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnReadAll.Name = "btnReadAll";
            this.btnReadAll.Text = "读取全部";
            this.btnReadAll.Click += new System.EventHandler(this.btnReadAll_Click);
            // 
            // btnReadSelected
            // 
            this.btnReadSelected.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnReadSelected.Name = "btnReadSelected";
            this.btnReadSelected.Text = "读取选中";
            this.btnReadSelected.Click += new System.EventHandler(this.btnReadSelected_Click);
            // 
            // btnReadStatus
            // 
            this.btnReadStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnReadStatus.Name = "btnReadStatus";
            this.btnReadStatus.Text = "读取状态";
            this.btnReadStatus.Click += new System.EventHandler(this.btnReadStatus_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Text = "写入修改";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Text = "恢复出厂";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "保存文件";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Text = "下载文件";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnCompare
            // 
            this.btnCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Text = "参数比较";
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Text = "参数复制";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnEeprom
            // 
            this.btnEeprom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnEeprom.Name = "btnEeprom";
            this.btnEeprom.Text = "更新EEPROM";
            this.btnEeprom.Click += new System.EventHandler(this.btnEeprom_Click);
            // 
            // btnTrialRun
            // 
            this.btnTrialRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTrialRun.Name = "btnTrialRun";
            this.btnTrialRun.Text = "试运行";
            this.btnTrialRun.Click += new System.EventHandler(this.btnTrialRun_Click);
            // 
            // btnMonitor
            // 
            this.btnMonitor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMonitor.Name = "btnMonitor";
            this.btnMonitor.Text = "监控";
            this.btnMonitor.Click += new System.EventHandler(this.btnMonitor_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeSlaves);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gridParams);
            this.splitContainer1.Size = new System.Drawing.Size(884, 514);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeSlaves
            // 
            this.treeSlaves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSlaves.HideSelection = false;
            this.treeSlaves.Location = new System.Drawing.Point(0, 0);
            this.treeSlaves.Name = "treeSlaves";
            this.treeSlaves.Size = new System.Drawing.Size(260, 514);
            this.treeSlaves.TabIndex = 0;
            this.treeSlaves.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeSlaves_AfterSelect);
            // 
            // gridParams
            // 
            this.gridParams.AllowUserToAddRows = false;
            this.gridParams.AllowUserToDeleteRows = false;
            this.gridParams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSerialNumber,
            this.colName,
            this.colValue,
            this.colUnit});
            this.gridParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridParams.Location = new System.Drawing.Point(0, 0);
            this.gridParams.Name = "gridParams";
            this.gridParams.RowHeadersVisible = false;
            this.gridParams.Size = new System.Drawing.Size(620, 514);
            this.gridParams.TabIndex = 0;
            this.gridParams.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridParams_CellEndEdit);
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.HeaderText = "参数号";
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            this.colSerialNumber.Width = 90;
            // 
            // colName
            // 
            this.colName.HeaderText = "名称";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 260;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "值";
            this.colValue.Name = "colValue";
            this.colValue.Width = 110;
            // 
            // colUnit
            // 
            this.colUnit.HeaderText = "单位";
            this.colUnit.Name = "colUnit";
            this.colUnit.ReadOnly = true;
            this.colUnit.Width = 110;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 539);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(884, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "";
            // 
            // NetworkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "NetworkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "伺服网络调试";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridParams)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnScan;
        private System.Windows.Forms.ToolStripButton btnReadAll;
        private System.Windows.Forms.ToolStripButton btnReadSelected;
        private System.Windows.Forms.ToolStripButton btnReadStatus;
        private System.Windows.Forms.ToolStripButton btnWrite;
        private System.Windows.Forms.ToolStripButton btnRestore;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnDownload;
        private System.Windows.Forms.ToolStripButton btnCompare;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripButton btnEeprom;
        private System.Windows.Forms.ToolStripButton btnTrialRun;
        private System.Windows.Forms.ToolStripButton btnMonitor;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeSlaves;
        private System.Windows.Forms.DataGridView gridParams;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    }
}
