/*
 * Covers the window's first commands: scan, the reads, status, writes and factory reset. Each test
 * clicks toolbar items on a NetworkForm, and a DialogPump picks the network card, records message
 * boxes and cancels progress dialogs. Each test gets its own temp copy of network.txt through
 * ECMASTER_NETWORK, so a test may rewrite it. The Register helper is also used by NetworkJobsTests
 * to read drive registers over EthernetComm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ServoNetworkDebug;
using ServoNetworkDebug.Communication;
using ServoNetworkDebug.Other;
using Xunit;
using ServoParaVal = Utility.ServoDataStructure.ServoParaVal;

namespace Tests
{
    /// <summary>
    /// Answers the dialogs the window opens while a command runs: picks the first network card, records
    /// and closes message boxes (clicking OK when Confirm is set) and clicks Cancel on a progress dialog
    /// when CancelProgress is set.
    /// </summary>
    internal sealed class DialogPump : IDisposable
    {
        /// <summary>
        /// Ticks on the UI thread from inside modal dialog loops, so Answer runs while the clicked
        /// command is still waiting.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 1 };
        /// <summary>
        /// Texts of every message box, in the order shown; Run returns this list.
        /// </summary>
        internal readonly List<string> Messages = new List<string>();
        /// <summary>
        /// When set, message boxes are answered with OK, as the factory reset question needs.
        /// Otherwise each box is closed without pressing a button.
        /// </summary>
        internal bool Confirm;
        internal bool CancelProgress;

        internal DialogPump()
        {
            _timer.Tick += (s, e) => Answer();
            _timer.Start();
        }

        private void Answer()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is NetCardSelectionForm)
                {
                    // Accepts the network card already chosen in the selection dialog.
                    JobPump.Click(form, "确定");
                }
                else if (form.GetType().Name == "MessageBoxForm")
                {
                    // The text is read by reflection from the private field msgbox_text, so every
                    // message check depends on that field's name.
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    // A box with no OK button is closed even when Confirm is set.
                    if (!Confirm || !JobPump.Click(form, "OK"))
                    {
                        form.Close();
                    }
                }
                else if (form is ProgressForm && CancelProgress && JobPump.Click(form, "取消"))
                {
                    // Cleared after the first successful click, so only one progress dialog per
                    // command is cancelled.
                    CancelProgress = false;
                }
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    public class StartScanTests : IDisposable
    {
        private readonly NetworkForm _form;
        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor then overwrites with
        /// File.Copy.
        /// </summary>
        private readonly string _networkFile = Path.GetTempFileName();

        public StartScanTests()
        {
            var folder = Path.GetDirectoryName(typeof(NetworkForm).Assembly.Location);
            // A fresh copy of the stand-in's network for each test: the stand-in reloads it at ec_init.
            File.Copy(Path.Combine(folder, "network.txt"), _networkFile, true);
            Environment.SetEnvironmentVariable("ECMASTER_NETWORK", _networkFile);
            Program.InitData(folder);
            _form = new NetworkForm();
            _form.Show();
        }

        public void Dispose()
        {
            _form.Close();
            Environment.SetEnvironmentVariable("ECMASTER_NETWORK", null);
            File.Delete(_networkFile);
        }

        /// <summary>
        /// Matches the exact type only, unlike JobPump.Find, so a StatusStrip is never taken for
        /// the ToolStrip. The search is depth-first, and a matching control's children are not
        /// searched.
        /// </summary>
        private T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                var found = c.GetType() == typeof(T) ? (T)c : Find<T>(c);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private List<string> Run(string command, bool confirm = false, bool cancel = false)
        {
            using (var pump = new DialogPump { Confirm = confirm, CancelProgress = cancel })
            {
                Find<ToolStrip>(_form).Items.Cast<ToolStripItem>().First(i => i.Text == command).PerformClick();
                Application.DoEvents();
                return pump.Messages;
            }
        }

        private TreeView Tree
        {
            get { return Find<TreeView>(_form); }
        }

        /// <summary>
        /// Column 0 holds the serial number. First throws when the parameter is not in the table
        /// shown.
        /// </summary>
        private DataGridViewRow Row(string serialNumber)
        {
            return Find<DataGridView>(_form).Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == serialNumber);
        }

        /// <summary> A register of the stand-in, read through the bus. </summary>
        internal static short Register(ushort slave, ushort address)
        {
            // The read is asserted to succeed, so a failed bus read fails the test instead of
            // returning 0.
            short value;
            Assert.Equal(ErrorCode.Success, EthernetComm.Read(slave, 0, address, out value));
            return value;
        }

        [Fact]
        public void WindowOpensWithItsCommands()
        {
            var commands = Find<ToolStrip>(_form).Items.Cast<ToolStripItem>().Select(i => i.Text).ToList();
            // The captions must appear in this order, left to right.
            Assert.Equal(new[] { "扫描", "读取全部", "读取选中", "读取状态", "写入修改", "恢复出厂", "保存文件", "下载文件", "参数比较", "参数复制", "更新EEPROM", "试运行", "监控", "波形曲线" }, commands);
            Assert.NotNull(Tree);
        }

        [Fact]
        public void ScanIdentifiesBothDrivesAndReadsTheirValues()
        {
            Assert.Empty(Run("扫描"));

            var nodes = Tree.Nodes[0].Nodes.Cast<TreeNode>().ToList();
            Assert.Equal("驱动器", Tree.Nodes[0].Text);
            Assert.Equal(new[] { "ID-1：DS5C-20P4-PTA 3710", "ID-2：DS5C-20P4-PTA 3720", "ID-3：非设备" }, nodes.Select(n => n.Text));
            // The station that is not a drive is shown with a silver background.
            Assert.Equal(Color.Silver, nodes[2].BackColor);

            var servo = _form._network.ServoList[2];
            Assert.Equal("M60-0.2kW-3000rpm-17bit", servo.ServoInfo.MotorBasicInfos[0].Motormodel);
            Assert.Equal(3, servo.ParameterGroupInfo.Count);
            Assert.Contains(servo.ServoParamValue, p => p.SerialNumber == "P3-33" && p.Value == 80);
            // A name asked twice is read once and answered twice.
            string error;
            var read = servo.Read(0, new List<ServoParaVal> { new ServoParaVal("P0-13", 0), new ServoParaVal("P0-13", 0), new ServoParaVal("P3-33", 0) }, out error);
            Assert.Equal(new[] { 1, 1, 80 }, read.Select(p => p.Value));
            Assert.Contains(servo.ServoUGroupParamValue, p => p.SerialNumber == "U1-53");
            // Motor-derived default: P2-17 = rated speed / 3 (the file says 500).
            Assert.Contains(servo.DefaultParamValue, p => p.SerialNumber == "P2-17" && p.Value == 1000);
            // The table shows the first drive's overview group with its values.
            Assert.Equal("1", Row("P0-13").Cells[2].Value);
        }

        [Fact]
        public void ScanOfAnEmptyNetworkSaysSo()
        {
            // A network file with only a comment line has no slaves, so the scan reports that
            // there is no EtherCAT device and the tree stays empty.
            File.WriteAllText(_networkFile, "# no slaves\n");
            Assert.Equal(new[] { "当前网络无EtherCAT设备" }, Run("扫描"));
            Assert.Empty(Tree.Nodes);
        }

        [Fact]
        public void ReadAgainSelectedAllAndCancel()
        {
            Run("扫描");
            // The registers change behind the form's back; only a read brings the new values into
            // the model.
            EthernetComm.Write(1, 0, 0x000D, 7);
            EthernetComm.Write(2, 0, 0x000D, 9);

            // No node has been chosen, so the selected drive is station 1. Only it picks up its 7,
            // while station 2 keeps 1.
            Assert.Empty(Run("读取选中"));
            Assert.Equal("7", Row("P0-13").Cells[2].Value);
            // The drive not read keeps its values.
            Assert.Contains(_form._network.ServoList[2].ServoParamValue, p => p.SerialNumber == "P0-13" && p.Value == 1);

            Assert.Equal(new[] { "取消成功" }, Run("读取全部", cancel: true));
            // A cancelled read leaves IsCancelAndRestore set but resets the static IsCancel.
            Assert.True(_form._network.IsCancelAndRestore);
            Assert.False(NetworkManager.IsCancel);

            Assert.Empty(Run("读取全部"));
            Assert.Contains(_form._network.ServoList[2].ServoParamValue, p => p.SerialNumber == "P0-13" && p.Value == 9);
            // A full read that completes clears IsCancelAndRestore again.
            Assert.False(_form._network.IsCancelAndRestore);

            // A scan after reading one drive reads every drive again.
            Tree.SelectedNode = Tree.Nodes[0].Nodes[1];
            Assert.Empty(Run("读取选中"));
            EthernetComm.Write(1, 0, 0x000D, 4);
            Run("扫描");
            // Even with station 2 selected before the scan, the table then shows station 1 with
            // its new 4.
            Assert.Equal("4", Row("P0-13").Cells[2].Value);
        }

        [Fact]
        public void ReadStatusShowsEachDrive()
        {
            Run("扫描");
            // Setting bit 1 of 0x1F0A makes station 2 report 运行 while station 1 stays 待机.
            EthernetComm.Write(2, 0, 0x1F0A, 1 << 1);
            Run("读取状态");
            Assert.Equal("ID-1：待机    ID-2：运行", Find<StatusStrip>(_form).Items[0].Text);
        }

        /// <summary>
        /// Types into the value column (index 2) through the grid's editing control, as a user
        /// would. EndEdit commits the text, which queues a pending edit for the selected drive.
        /// </summary>
        private void Edit(string serialNumber, string value)
        {
            var grid = Find<DataGridView>(_form);
            grid.CurrentCell = Row(serialNumber).Cells[2];
            grid.BeginEdit(true);
            grid.EditingControl.Text = value;
            grid.EndEdit();
        }

        [Fact]
        public void EditedValueIsWrittenAndDriveRestored()
        {
            Run("扫描");
            Edit("P0-13", "5");

            var pending = _form.SelectedServo.GetWriteParameter().Group;
            Assert.Equal("P0-13", Assert.Single(pending).SerialNumber);
            // CompareData holds the new value, 5, waiting to be written.
            Assert.Equal(5, pending[0].CompareData);

            var messages = Run("写入修改");
            Assert.StartsWith("参数写入成功！", Assert.Single(messages));
            Assert.Equal(5, Register(1, 0x000D));
            // A successful write empties the pending list.
            Assert.Empty(_form.SelectedServo.GetWriteParameter().Group);

            // While the drive runs, P0-13 (changeable when stopped) stays pending and is named so.
            EthernetComm.Write(1, 0, 0x1F0A, 1 << 1);
            Run("读取状态");
            Edit("P0-13", "8");
            Edit("P1-02", "50");
            // Written parameters are listed with old and new value. A heading follows, and then
            // the parameters the running drive refused: P1-02 (0x0102) goes 40 to 50, while P0-13
            // stays at 5.
            Assert.Equal(new[] { "参数写入成功！\r\nID-1 P1-02 位置环增益：40 → 50\r\n伺服运行中，该参数不可写\r\nID-1 P0-13 电子齿轮比分子：5 → 8" }, Run("写入修改"));
            Assert.Equal(new short[] { 5, 50 }, new[] { Register(1, 0x000D), Register(1, 0x0102) });
            // The refused edit stays pending, and its cell keeps a blue foreground.
            Assert.Equal(Color.Blue, Row("P0-13").Cells[2].Style.ForeColor);
            EthernetComm.Write(1, 0, 0x1F0A, 0);
            Run("读取状态");

            // A terminal refresh whose read is cancelled reports it.
            NetworkManager.IsCancel = true;
            try
            {
                string error;
                // A terminal refresh made while IsCancel is set returns false and puts the cancel
                // text in error.
                Assert.False(_form.SelectedServo.UpdateP5PortParams(_form.SelectedServo.ParameterInfo.GetTerminalSetParamList(), 0, new List<ServoParaVal>(), true, out error));
                Assert.Contains("操作已取消", error);
            }
            finally
            {
                NetworkManager.IsCancel = false;
            }

            Assert.Equal(new[] { "确定将ID-1：DS5C-20P4-PTA 3710恢复出厂设置？", "恢复出厂设置完成，请重新上电后再扫描" }, Run("恢复出厂", confirm: true));
            // After the confirmed reset, register 0x2001 of station 1 reads 1.
            Assert.Equal(1, Register(1, 0x2001));
        }
    }
}
