namespace ServoWaveformCurve.CurveAcquisition
{
    public partial class CurveDataSetControl
    {
        private System.ComponentModel.IContainer components = default(System.ComponentModel.IContainer);
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox cbxXAxis;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbxYAxis;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkShow;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.NumericUpDown nudXDenominator;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudXMolecular;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.NumericUpDown nudYDenominator;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudYMolecular;
        private System.Windows.Forms.Label label9;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurveDataSetControl));
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            label4 = new System.Windows.Forms.Label();
            btnColor = new System.Windows.Forms.Button();
            label3 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            panel5 = new System.Windows.Forms.Panel();
            label6 = new System.Windows.Forms.Label();
            nudXDenominator = new System.Windows.Forms.NumericUpDown();
            nudXMolecular = new System.Windows.Forms.NumericUpDown();
            panel6 = new System.Windows.Forms.Panel();
            label7 = new System.Windows.Forms.Label();
            nudYDenominator = new System.Windows.Forms.NumericUpDown();
            nudYMolecular = new System.Windows.Forms.NumericUpDown();
            cbxYAxis = new System.Windows.Forms.ComboBox();
            cbxXAxis = new System.Windows.Forms.ComboBox();
            chkShow = new System.Windows.Forms.CheckBox();
            tableLayoutPanel1.SuspendLayout();
            panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudXDenominator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudXMolecular).BeginInit();
            panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudYDenominator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudYMolecular).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(label4, 0, 3);
            tableLayoutPanel1.Controls.Add(btnColor, 0, 0);
            tableLayoutPanel1.Controls.Add(label3, 0, 1);
            tableLayoutPanel1.Controls.Add(label9, 0, 4);
            tableLayoutPanel1.Controls.Add(label8, 0, 2);
            tableLayoutPanel1.Controls.Add(panel5, 1, 2);
            tableLayoutPanel1.Controls.Add(panel6, 1, 4);
            tableLayoutPanel1.Controls.Add(cbxYAxis, 1, 3);
            tableLayoutPanel1.Controls.Add(cbxXAxis, 1, 1);
            tableLayoutPanel1.Controls.Add(chkShow, 1, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // btnColor
            // 
            resources.ApplyResources(btnColor, "btnColor");
            btnColor.Name = "btnColor";
            btnColor.UseVisualStyleBackColor = true;
            btnColor.Click += new System.EventHandler(btnColor_Click);
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // panel5
            // 
            panel5.Controls.Add(label6);
            panel5.Controls.Add(nudXDenominator);
            panel5.Controls.Add(nudXMolecular);
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // nudXDenominator
            // 
            resources.ApplyResources(nudXDenominator, "nudXDenominator");
            nudXDenominator.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            nudXDenominator.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudXDenominator.Name = "nudXDenominator";
            nudXDenominator.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudXMolecular
            // 
            resources.ApplyResources(nudXMolecular, "nudXMolecular");
            nudXMolecular.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            nudXMolecular.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudXMolecular.Name = "nudXMolecular";
            nudXMolecular.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // panel6
            // 
            panel6.Controls.Add(label7);
            panel6.Controls.Add(nudYDenominator);
            panel6.Controls.Add(nudYMolecular);
            resources.ApplyResources(panel6, "panel6");
            panel6.Name = "panel6";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // nudYDenominator
            // 
            resources.ApplyResources(nudYDenominator, "nudYDenominator");
            nudYDenominator.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            nudYDenominator.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudYDenominator.Name = "nudYDenominator";
            nudYDenominator.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudYMolecular
            // 
            resources.ApplyResources(nudYMolecular, "nudYMolecular");
            nudYMolecular.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            nudYMolecular.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudYMolecular.Name = "nudYMolecular";
            nudYMolecular.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbxYAxis
            // 
            resources.ApplyResources(cbxYAxis, "cbxYAxis");
            cbxYAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxYAxis.FormattingEnabled = true;
            cbxYAxis.Name = "cbxYAxis";
            cbxYAxis.SelectedIndexChanged += new System.EventHandler(cbxAxis_SelectedIndexChanged);
            // 
            // cbxXAxis
            // 
            resources.ApplyResources(cbxXAxis, "cbxXAxis");
            cbxXAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxXAxis.FormattingEnabled = true;
            cbxXAxis.Name = "cbxXAxis";
            cbxXAxis.SelectedIndexChanged += new System.EventHandler(cbxAxis_SelectedIndexChanged);
            // 
            // chkShow
            // 
            resources.ApplyResources(chkShow, "chkShow");
            chkShow.Checked = true;
            chkShow.CheckState = System.Windows.Forms.CheckState.Checked;
            chkShow.Name = "chkShow";
            chkShow.UseVisualStyleBackColor = true;
            chkShow.CheckedChanged += new System.EventHandler(chkShow_CheckedChanged);
            // 
            // CurveDataSetControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(tableLayoutPanel1);
            DoubleBuffered = true;
            Name = "CurveDataSetControl";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)nudXDenominator).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudXMolecular).EndInit();
            panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)nudYDenominator).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudYMolecular).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
