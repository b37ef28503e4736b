using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug.Other
{
    /// <summary>
    /// Lets the user pick the Ethernet card of the EtherCAT network when the machine has several.
    /// </summary>
    internal class NetCardSelectionForm : Form
    {
        private readonly List<NetworkInterface> _netCards;
        private ListBox listNetCards;
        private Button btnOk;
        private Button btnCancel;

        /// <summary> Capture device name of the chosen card, built as for a single card. </summary>
        internal string SelectedNetCard { get; private set; }

        internal NetCardSelectionForm(List<NetworkInterface> netCards)
        {
            // The list is filled from this list in the same order, so a list index maps straight
            // back to the same card.
            _netCards = netCards;
            InitializeComponent();
            netCards.ForEach(ni => listNetCards.Items.Add(string.Format("{0} ({1})", ni.Name, ni.Description)));
            if (listNetCards.Items.Count > 0)
            {
                listNetCards.SelectedIndex = 0;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A double-click with nothing selected lands here too, and the dialog stays open.
            if (listNetCards.SelectedIndex < 0)
            {
                return;
            }
            // The "\Device\NPF_" prefix plus the interface Id forms the capture device name
            // returned to the caller.
            SelectedNetCard = "\\Device\\NPF_" + _netCards[listNetCards.SelectedIndex].Id;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.listNetCards = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listNetCards
            // 
            this.listNetCards.Location = new System.Drawing.Point(12, 12);
            this.listNetCards.Name = "listNetCards";
            this.listNetCards.Size = new System.Drawing.Size(360, 112);
            this.listNetCards.TabIndex = 0;
            this.listNetCards.DoubleClick += new System.EventHandler(this.btnOk_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(216, 134);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = Lang.Tr("确定");
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 134);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = Lang.Tr("取消");
            // 
            // NetCardSelectionForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 171);
            this.Controls.Add(this.listNetCards);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetCardSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Lang.Tr("选择网卡");
            this.ResumeLayout(false);
        }
    }
}
