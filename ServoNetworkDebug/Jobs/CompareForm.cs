/*
 * Fills two drop-downs with the network's drive names and, on the compare button, asks
 * NetworkManager for the differing parameters of the comparison picked by the radio buttons, then
 * lists them in the grid, each row in its own colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug.Jobs
{
    /// <summary>
    /// Compares a drive with another drive, with its defaults, or the network with a .nsvo file, and lists the
    /// differing parameters.
    /// </summary>
    internal partial class CompareForm : Form
    {
        private readonly NetworkManager _network;

        /// <summary>
        /// Station numbers in ServoList key order; both drop-downs get their items in this same
        /// order, so a selected index maps straight back to a station.
        /// </summary>
        private readonly List<ushort> _stations;

        public CompareForm(NetworkManager network, ushort station)
        {
            _network = network;
            _stations = network.ServoList.Keys.ToList();
            InitializeComponent();
            _stations.ForEach(key =>
            {
                cbxMain.Items.Add(network.ServoList[key].SlaveName);
                cbxSub.Items.Add(network.ServoList[key].SlaveName);
            });
            // IndexOf gives -1 for an unknown station, which Max turns into the first entry; the
            // second box takes the next entry when the first is selected, so with stations 1, 2, 3
            // it shows 1/2 for station 1 and 3/1 for station 3.
            cbxMain.SelectedIndex = Math.Max(_stations.IndexOf(station), 0);
            cbxSub.SelectedIndex = _stations.Count > 1 && cbxMain.SelectedIndex == 0 ? 1 : 0;
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            List<ParaCompareStruct> rows;
            string errMsg = "";
            ushort main = _stations[cbxMain.SelectedIndex];
            bool result;
            if (rbDrives.Checked)
            {
                result = _network.GetDriveValueDifferent(main, _stations[cbxSub.SelectedIndex], out rows, out errMsg);
            }
            else if (rbDefault.Checked)
            {
                result = _network.GetDefaultDifferent(main, out rows);
            }
            else
            {
                OpenFileDialog dialog = new OpenFileDialog()
                {
                    Filter = "NSVO|*.nsvo"
                };
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                // The variable is typed object because it is passed by ref to XMLFile.Read; it is
                // cast back afterwards.
                object readInfo = new NetworkInfo();
                XMLFile.Read(ref readInfo, dialog.FileName);
                result = _network.GetNetworkDifferent((NetworkInfo)readInfo, out rows, out errMsg);
            }
            // Cleared before the result check, so a failed comparison leaves an empty grid; a
            // cancelled file dialog returns earlier and keeps the old rows.
            dgvResult.Rows.Clear();
            if (!result)
            {
                if (!string.IsNullOrEmpty(errMsg))
                    Util.ShowErrMsg(errMsg);
                return;
            }
            rows.ForEach(row =>
            {
                int index = dgvResult.Rows.Add(row.Station, row.Axis, row.Info.SerialNumber, row.Info.Name, row.MainValue, row.SubValue);
                dgvResult.Rows[index].DefaultCellStyle.ForeColor = row.ShowColor;
            });
        }
    }
}
