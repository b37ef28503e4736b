/*
 * Scans the servo network through one NetworkManager, fills the slave tree from it and shows the
 * overview parameters of the drive selected there. Edits in the value column are handed to the
 * drive with UpdateParam and stay in its ModifiedParameter list until btnWrite_Click writes them.
 * Reads run in a modal ProgressForm, and the manager's _SelectedSlave list tells it which stations
 * to read: it is emptied for read-all and set to one station for read-selected. Commands other
 * than scan do nothing until a scan has succeeded, and most of them end by redrawing the grid with
 * ShowParams.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ServoNetworkDebug.Communication;
using ServoNetworkDebug.Other;
using Utility;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    /// <summary>
    /// The network window: the slave tree, the overview parameters of the drive selected in it (values
    /// can be edited; edits stay pending until written) and the commands on the tool strip.
    /// </summary>
    internal partial class NetworkForm : Form
    {
        /// <summary>
        /// Holds the scanned ServoList and the _SelectedSlave list; the same instance goes to
        /// ProgressForm and WaveformHost.
        /// </summary>
        internal readonly NetworkManager _network = new NetworkManager();

        /// <summary>
        /// Result of the last scan. Every command except scan checks it, either directly or through
        /// SelectedServo.
        /// </summary>
        private bool _isScanned;

        public NetworkForm()
        {
            InitializeComponent();
            // The designer sets Chinese texts, so the caption, the tool strip items and the column
            // headers are translated here at run time.
            Text = Lang.Tr(Text);
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                item.Text = Lang.Tr(item.Text);
            }
            foreach (DataGridViewColumn column in gridParams.Columns)
            {
                column.HeaderText = Lang.Tr(column.HeaderText);
            }
            // This item is added after the translation loop, so its text is translated here. It
            // opens the waveform window only after a successful scan.
            toolStrip1.Items.Add(Lang.Tr("波形曲线"), null, (s, e) => { if (_isScanned) WaveformHost.Open(_network); });
        }

        /// <summary> The drive selected in the tree; null for the root, a non-servo or before a scan. </summary>
        internal Servo SelectedServo
        {
            get
            {
                var node = treeSlaves.SelectedNode;
                // A node is a drive only if its Tag is a ushort station number that is a key in
                // ServoList. The root node and other slaves fail this test.
                if (!_isScanned || node == null || !(node.Tag is ushort) || !_network.ServoList.ContainsKey((ushort)node.Tag))
                {
                    return null;
                }
                return _network.ServoList[(ushort)node.Tag];
            }
        }

        /// <summary> The drive selected in the tree, or null after telling the user to select one. </summary>
        private Servo ServoToRun()
        {
            var servo = SelectedServo;
            if (servo == null)
            {
                Util.ShowInfoMsg(Lang.Tr("请先选择驱动器"));
            }
            return servo;
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // The selection list is emptied before the scan so that no stale station stays
            // selected.
            _network._SelectedSlave.Clear();
            _isScanned = _network.Scan();
            treeSlaves.Nodes.Clear();
            if (_isScanned)
            {
                _network.InitSlaveList(treeSlaves);
                // Selects the first slave under the root, or the root itself when there are none.
                // The root gives a null SelectedServo, which leaves the grid empty.
                treeSlaves.SelectedNode = treeSlaves.Nodes[0].Nodes.Count > 0 ? treeSlaves.Nodes[0].Nodes[0] : treeSlaves.Nodes[0];
            }
            lblStatus.Text = "";
            // Also runs after a failed scan, when the tree is empty, so the grid is cleared.
            ShowParams();
        }

        private void btnReadAll_Click(object sender, EventArgs e)
        {
            if (!_isScanned)
            {
                return;
            }
            // An empty selection list is what ReadData gets for read-all; btnReadSelected_Click
            // sets a single station instead.
            _network._SelectedSlave.Clear();
            ReadData();
        }

        private void btnReadSelected_Click(object sender, EventArgs e)
        {
            var servo = ServoToRun();
            if (servo == null)
            {
                return;
            }
            _network._SelectedSlave = new List<ushort> { servo.SlaveStationNo };
            ReadData();
        }

        private void ReadData()
        {
            // ShowDialog blocks until the read finishes, so the redraw that follows shows the new
            // values.
            new ProgressForm(_network, ProgressType.ReadData).ShowDialog();
            ShowParams();
        }

        private void btnReadStatus_Click(object sender, EventArgs e)
        {
            if (!_isScanned)
            {
                return;
            }
            _network.ReadServoStatus();
            var texts = new List<string>();
            foreach (var servo in _network.ServoList.Values)
            {
                // Adds one entry per axis, so a drive with two axes shows its station number
                // twice.
                servo.AxisList.ForEach(axis => texts.Add(string.Format("ID-{0}：{1}", servo.SlaveStationNo, StatusText(servo.ServoState[axis]))));
            }
            lblStatus.Text = string.Join("    ", texts);
        }

        private static string StatusText(ServoStatus status)
        {
            switch (status)
            {
                case ServoStatus.Idle:
                    return Lang.Tr("待机");
                case ServoStatus.Run:
                    return Lang.Tr("运行");
                case ServoStatus.Error:
                    return Lang.Tr("报警");
                case ServoStatus.UnComm:
                    return Lang.Tr("未连接");
                case ServoStatus.Init:
                    return Lang.Tr("未知");
                default:
                    // States with no translation show their enum name in upper case, for example
                    // Rse shows as "RSE".
                    return status.ToString().ToUpper();
            }
        }

        /// <summary> Writes the pending edits of every drive and lists what was written and what stays pending. </summary>
        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (!_isScanned)
            {
                return;
            }
            var written = new List<string>();
            var unwritable = new List<string>();
            var errors = "";
            foreach (var servo in _network.ServoList.Values)
            {
                // Drives with no pending group are skipped, so they neither write nor report
                // anything.
                var pending = servo.GetWriteParameter().Group;
                if (pending.Count == 0)
                {
                    continue;
                }
                string errMsg;
                if (servo.WriteData(servo.SelectedParams(false), servo.SelectedParams(true), out errMsg))
                {
                    // After a successful write, an item that is still in ModifiedParameter for its
                    // CompareAxis is reported as unwritable, and the rest as written. Each line
                    // reads as the old RawData → the new CompareData.
                    pending.ForEach(p => (servo.ModifiedParameter.Exists(m => m.SerialNumber == p.SerialNumber && m.AxisNum == p.CompareAxis) ? unwritable : written)
                        .Add(string.Format("ID-{0} {1} {2}：{3} → {4}", servo.SlaveStationNo, p.SerialNumber, p.Name, p.RawData, p.CompareData)));
                }
                else
                {
                    // A drive that fails only adds its message to the list; the loop still writes
                    // the other drives.
                    errors += string.Format("{0}：{1}\r\n", servo.SlaveName, errMsg);
                }
            }
            ShowParams();
            // If any drive failed, only the errors are shown and the success list is dropped.
            if (!string.IsNullOrEmpty(errors))
            {
                Util.ShowErrMsg(errors);
            }
            else if (written.Count == 0 && unwritable.Count == 0)
            {
                Util.ShowInfoMsg(Lang.Tr("没有需要写入的参数"));
            }
            else
            {
                var lines = new List<string>();
                if (written.Count > 0)
                {
                    lines.Add(Lang.Tr("参数写入成功！"));
                    lines.AddRange(written);
                }
                if (unwritable.Count > 0)
                {
                    lines.Add(MultiLanguage.Tr(ErrorCode.UnableWrite));
                    lines.AddRange(unwritable);
                }
                Util.ShowInfoMsg(string.Join("\r\n", lines));
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            var servo = ServoToRun();
            if (servo == null)
            {
                return;
            }
            if (MessageBox.Show(string.Format(Lang.Tr("确定将{0}恢复出厂设置？"), servo.SlaveName), Lang.Tr("提示"), MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            var error = ErrorCode.Success;
            // Stops at the first failing axis: ForEach still visits the later axes but skips their
            // Restore, and that error is the one shown.
            servo.AxisList.ForEach(axis =>
            {
                if (error == ErrorCode.Success)
                {
                    error = servo.Restore(axis);
                }
            });
            Util.ShowInfoMsg(error == ErrorCode.Success ? Lang.Tr("恢复出厂设置完成，请重新上电后再扫描") : MultiLanguage.Tr(error));
        }

        private void treeSlaves_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowParams();
        }

        /// <summary> The overview parameters of the selected drive; pending edits are shown blue. </summary>
        private void ShowParams()
        {
            gridParams.Rows.Clear();
            var servo = SelectedServo;
            if (servo == null)
            {
                return;
            }
            foreach (var item in servo.GetOneGroupParamInfos())
            {
                int value;
                // Values are read for axis 0 only. When no value is found the cell is left empty.
                var hasValue = servo.GetCurrentVal(0, item.SerialNumber, out value);
                var index = gridParams.Rows.Add(item.SerialNumber, item.Name, hasValue ? value.ToString() : "", item.Unit);
                gridParams.Rows[index].Cells[colValue.Index].Style.ForeColor = IsPending(servo, item.SerialNumber) ? Color.Blue : Color.Black;
            }
        }

        private static bool IsPending(Servo servo, string serialNumber)
        {
            // Matches on the serial number only, so a pending edit on any axis colours the row.
            return servo.ModifiedParameter.Exists(m => m.SerialNumber == serialNumber);
        }

        private void gridParams_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var servo = SelectedServo;
            if (servo == null || e.ColumnIndex != colValue.Index)
            {
                return;
            }
            var cell = gridParams.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // The serial number comes from the read-only column, which holds the string set in
            // ShowParams.
            var serialNumber = (string)gridParams.Rows[e.RowIndex].Cells[colSerialNumber.Index].Value;
            int value;
            if (!int.TryParse(Convert.ToString(cell.Value), out value))
            {
                Util.ShowErrMsg(Lang.Tr("请输入整数"));
                // On text that is not an integer, the cell is put back to the drive's current
                // value, so nothing is sent to UpdateParam.
                servo.GetCurrentVal(0, serialNumber, out value);
                cell.Value = value.ToString();
                return;
            }
            // The edit goes to axis 0, the same axis the grid shows. The colour is then worked out
            // again from ModifiedParameter instead of always turning blue.
            servo.UpdateParam(0, new ServoParaVal(serialNumber, value, 0));
            cell.Style.ForeColor = IsPending(servo, serialNumber) ? Color.Blue : Color.Black;
        }
    }
}
