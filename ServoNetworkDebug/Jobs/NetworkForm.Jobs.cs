using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ServoNetworkDebug.Jobs;
using ServoNetworkDebug.Other;
using Utility;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    /// <summary>
    /// The network window's job commands: save, download, compare, copy, EEPROM update, trial run and monitor.
    /// </summary>
    internal partial class NetworkForm
    {
        /// <summary> Saves the drives' values to a .nsvo file. </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (_isScanned)
            {
                _network.Save(false);
            }
        }

        /// <summary> Opens a .nsvo file and writes its values to the drives. </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (_isScanned)
            {
                new ProgressForm(_network, ProgressType.FileDownload).ShowDialog();
                ShowParams();
            }
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            var servo = ServoToRun();
            if (servo != null)
            {
                new CompareForm(_network, servo.SlaveStationNo).ShowDialog();
            }
        }

        /// <summary> Copies the selected drive's values into the pending edits of the other drives; the write command writes them. </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            var servo = ServoToRun();
            if (servo != null)
            {
                _network.Copy(servo.SlaveStationNo, _network.ServoList.Keys.ToList());
            }
        }

        /// <summary> Writes an EEPROM image file to the slave selected in the tree. </summary>
        private void btnEeprom_Click(object sender, EventArgs e)
        {
            var node = treeSlaves.SelectedNode;
            if (!_isScanned || node == null || !(node.Tag is ushort))
            {
                Util.ShowInfoMsg(Lang.Tr("请先选择从站"));
                return;
            }
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "EEPROM|*.bin|*.*|*.*"
            };
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _network.UpdateEepromInfo = new UpdateEepromStruct()
            {
                Slave = (ushort)node.Tag,
                SlaveName = node.Text,
                data = File.ReadAllBytes(dialog.FileName)
            };
            if (new ProgressForm(_network, ProgressType.UpdateEeprom).ShowDialog() == DialogResult.OK)
            {
                Util.ShowInfoMsg(Lang.Tr("烧写EEPROM完成"));
            }
            else
            {
                Util.ShowErrMsg(Lang.Tr("烧写EEPROM失败"));
            }
        }

        private void btnTrialRun_Click(object sender, EventArgs e)
        {
            var servo = ServoToRun();
            if (servo != null)
            {
                new TrialRunForm(servo).ShowDialog();
            }
        }

        private void btnMonitor_Click(object sender, EventArgs e)
        {
            var servo = ServoToRun();
            if (servo != null)
            {
                new MonitorForm(servo).ShowDialog();
            }
        }
    }
}
