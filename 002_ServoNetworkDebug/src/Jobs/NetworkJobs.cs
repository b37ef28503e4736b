using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ServoNetworkDebug.Other;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug.Jobs
{
    /// <summary>
    /// The network window's job commands: each takes the scanned network and the station selected in the tree.
    /// </summary>
    internal static class NetworkJobs
    {
        /// <summary> Saves the drives' values to a .nsvo file. </summary>
        internal static void Save(NetworkManager network)
        {
            network.Save(false);
        }

        /// <summary> Opens a .nsvo file and writes its values to the drives. </summary>
        internal static void Download(NetworkManager network)
        {
            new ProgressForm(network, ProgressType.FileDownload).ShowDialog();
        }

        internal static void Compare(NetworkManager network, ushort station)
        {
            new CompareForm(network, station).ShowDialog();
        }

        /// <summary> Copies the selected drive's values into the pending edits of the other drives; the write command writes them. </summary>
        internal static void Copy(NetworkManager network, ushort station)
        {
            network.Copy(station, network.ServoList.Keys.ToList());
        }

        /// <summary> Writes an EEPROM image file to the selected slave. </summary>
        internal static void UpdateEeprom(NetworkManager network, ushort station, string slaveName)
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "EEPROM|*.bin|*.*|*.*"
            };
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            network.UpdateEepromInfo = new UpdateEepromStruct()
            {
                Slave = station,
                SlaveName = slaveName,
                data = File.ReadAllBytes(dialog.FileName)
            };
            new ProgressForm(network, ProgressType.UpdateEeprom).ShowDialog();
        }

        internal static void TrialRun(NetworkManager network, ushort station)
        {
            if (network.ServoList.ContainsKey(station))
                new TrialRunForm(network.ServoList[station]).ShowDialog();
        }

        internal static void Monitor(NetworkManager network, ushort station)
        {
            if (network.ServoList.ContainsKey(station))
                new MonitorForm(network.ServoList[station]).ShowDialog();
        }
    }
}
