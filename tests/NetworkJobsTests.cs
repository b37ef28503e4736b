/*
 * Runs the NetworkForm job commands end to end. Each test points the ECMASTER_NETWORK variable at
 * a temp copy of network.txt, shows a form, clicks toolbar items by their caption, and answers the
 * dialogs they open with a DialogPump and a JobPump. Drive registers are set with
 * EthernetComm.Write and checked with StartScanTests.Register, and saved files are read back with
 * XMLFile. Every file made by TempFile is deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ServoNetworkDebug;
using ServoNetworkDebug.Communication;
using ServoNetworkDebug.Jobs;
using XMLFile = Utility.XMLFile;
using Xunit;
using ZedGraph;

namespace Tests
{
    /// <summary>
    /// Answers what a job command opens besides message boxes (DialogPump answers those): file dialogs
    /// (FilePath is typed in) and a job dialog, which OnForm works and then closes.
    /// </summary>
    internal sealed class JobPump : IDisposable
    {
        /// <summary>
        /// A WinForms timer ticks on the UI thread from whatever message loop is running, including
        /// a modal dialog's loop. That lets Answer fill in dialogs while the clicked command is
        /// still waiting inside them.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 1 };
        /// <summary>
        /// Path to type into the next file dialog. It is cleared once used, so a later dialog in
        /// the same command is left alone.
        /// </summary>
        internal string FilePath;
        /// <summary>
        /// Work to run once in the first visible job dialog; it is cleared as soon as it is
        /// scheduled.
        /// </summary>
        internal Action<Form> OnForm;
        /// <summary>
        /// Exception thrown by OnForm, kept so Run can rethrow it instead of letting it escape into
        /// the message loop.
        /// </summary>
        internal Exception Error;

        internal JobPump()
        {
            _timer.Tick += (s, e) => Answer();
            _timer.Start();
        }

        private void Answer()
        {
            // OpenForms is copied with ToList because this loop may close forms, which changes the
            // live collection.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "DialogForm" && FilePath != null)
                {
                    var path = FilePath;
                    FilePath = null;
                    // The file name box is the first ComboBox with DropDown style in the dialog.
                    Find<ComboBox>(form, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    // A save dialog has a Save button and an open dialog an Open button, so trying
                    // Save first covers both.
                    if (!Click(form, "Save"))
                    {
                        Click(form, "Open");
                    }
                }
                else if ((form is CompareForm || form is TrialRunForm || form is MonitorForm) && OnForm != null && form.Visible)
                {
                    var action = OnForm;
                    // Cleared before scheduling, so the next 1 ms tick does not queue the action a
                    // second time.
                    OnForm = null;
                    // Run after this tick, so that the timer answers the dialogs the action opens.
                    form.BeginInvoke((MethodInvoker)(() =>
                    {
                        try
                        {
                            action(form);
                        }
                        catch (Exception ex)
                        {
                            Error = ex;
                        }
                        // The form is closed even when the action throws, so the command that
                        // opened it can finish.
                        form.Close();
                    }));
                }
            }
        }

        /// <summary>
        /// Depth-first search: a control is tested before its children. The first control of type T
        /// (or a subclass) that matches is returned, or null if there is none.
        /// </summary>
        internal static T Find<T>(Control parent, System.Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && match((T)c))
                {
                    return (T)c;
                }
                var found = Find(c, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Clicks the first button whose text matches exactly. It returns false when there is no
        /// such button, so callers can fall back to another caption.
        /// </summary>
        internal static bool Click(Control parent, string text)
        {
            var button = Find<Button>(parent, b => b.Text == text);
            if (button == null)
            {
                return false;
            }
            button.PerformClick();
            return true;
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    public class NetworkJobsTests : IDisposable
    {
        /// <summary>The stand-in's EEPROM read-back, to check what the update wrote.</summary>
        [System.Runtime.InteropServices.DllImport("EcMaster")]
        private static extern uint ec_readeeprom(ushort slave, ushort eeproma, int timeout);

        private readonly NetworkForm _form;
        private readonly string _folder = Path.GetDirectoryName(typeof(NetworkForm).Assembly.Location);
        private readonly List<string> _files = new List<string>();

        /// <summary>
        /// Runs before each test: a private network file, freshly initialised data from the
        /// assembly folder, and a newly shown form.
        /// </summary>
        public NetworkJobsTests()
        {
            UseNetwork(File.ReadAllText(Path.Combine(_folder, "network.txt")));
            Program.InitData(_folder);
            _form = new NetworkForm();
            _form.Show();
        }

        public void Dispose()
        {
            _form.Close();
            // The variable is process-wide, so it is cleared before the next test class reads it.
            Environment.SetEnvironmentVariable("ECMASTER_NETWORK", null);
            _files.ForEach(File.Delete);
        }

        private string TempFile(string extension)
        {
            // A GUID in "N" form (32 hex digits, no hyphens) keeps names unique within the temp
            // folder; each path is recorded for deletion.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            _files.Add(path);
            return path;
        }

        /// <summary> A network file under a new name, so that the stand-in loads it at the next scan. </summary>
        private void UseNetwork(string text)
        {
            var path = TempFile(".txt");
            File.WriteAllText(path, text);
            // This only takes effect at the next scan, so callers run 扫描 afterwards.
            Environment.SetEnvironmentVariable("ECMASTER_NETWORK", path);
        }

        /// <summary>
        /// Both pumps live for one command only. With cancel set, DialogPump clicks 取消 on the first
        /// progress dialog. The result is the text of every message box shown, in order.
        /// </summary>
        private List<string> Run(string command, string filePath = null, Action<Form> onForm = null, bool cancel = false)
        {
            using (var dialogs = new DialogPump { CancelProgress = cancel })
            using (var pump = new JobPump { FilePath = filePath, OnForm = onForm })
            {
                // StatusStrip derives from ToolStrip, so it is skipped to reach the command bar.
                // The item is found by its exact caption.
                _form.Controls.OfType<ToolStrip>().First(t => !(t is StatusStrip)).Items.Cast<ToolStripItem>().First(i => i.Text == command).PerformClick();
                // Processes messages still queued after the click returns, before the pumps are
                // disposed.
                Application.DoEvents();
                if (pump.Error != null)
                {
                    throw new Exception("in the job dialog", pump.Error);
                }
                return dialogs.Messages;
            }
        }

        private void Select(int station)
        {
            var tree = JobPump.Find<TreeView>(_form, t => true);
            // Nodes[0] is the root node; its children are the stations in order, so station 1 is
            // index 0.
            tree.SelectedNode = tree.Nodes[0].Nodes[station - 1];
        }

        private int Value(ushort station, string serialNumber)
        {
            // Reads the form's model, not the drive register. First throws if the model has no
            // parameter of that name.
            return _form._network.ServoList[station].ServoParamValue.First(p => p.SerialNumber == serialNumber).Value;
        }

        /// <summary> Scans, sets registers of the stand-in and reads all drives again. </summary>
        private void ScanWith(params int[] stationAddressValue)
        {
            // Arguments come in triples of (station, address, value). For example, ScanWith(1,
            // 0x000D, 4) writes 4 to station 1's 0x000D after the scan, and 读取全部 then loads it
            // into the model; the read must show no message box.
            Run("扫描");
            for (var i = 0; i < stationAddressValue.Length; i += 3)
            {
                EthernetComm.Write((ushort)stationAddressValue[i], 0, (ushort)stationAddressValue[i + 1], (short)stationAddressValue[i + 2]);
            }
            Assert.Empty(Run("读取全部"));
        }

        private string SaveFile()
        {
            var path = TempFile(".nsvo");
            // The save must report exactly one message, the success text.
            Assert.Equal(new[] { "文件保存成功。" }, Run("保存文件", path));
            return path;
        }

        [Fact]
        public void SaveWritesTheNetworkToAFile()
        {
            // Address 0x000D is P0-13: the group is in the high byte and the number in the low
            // byte. The saved file must therefore carry 4 for it.
            ScanWith(1, 0x000D, 4);
            var path = SaveFile();

            // XMLFile.Read needs an instance of the expected type, because that type selects the
            // serializer.
            object read = new NetworkInfo();
            Assert.True(XMLFile.Read(ref read, path));
            var slaves = ((NetworkInfo)read).SlaveDataList;
            Assert.Equal(new ushort[] { 1, 2, 3 }, slaves.Select(s => s.SlaveInfo.SlaveStationNo));
            // The third station appears in the file as well, flagged as not a servo, matching its
            // 非设备 node in the tree.
            Assert.Equal(new[] { true, true, false }, slaves.Select(s => s.SlaveInfo.IsPeltaRoServo));
            Assert.Equal("DS5C-20P4-PTA", slaves[0].DriveInfo.ServoModel);
            Assert.Equal("3720", slaves[1].DriveInfo.FileVersion);
            Assert.Equal(4, slaves[0].ServoPGroupData.First(p => p.SerialNumber == "P0-13").Value);
            Assert.Contains(slaves[0].ServoUGroupData, p => p.SerialNumber == "U0-00");
        }

        [Fact]
        public void DownloadWritesTheFileValuesToTheDrives()
        {
            ScanWith(1, 0x000D, 4, 2, 0x000D, 3);
            var path = SaveFile();
            // Both drives are moved to 9 before the download, so the download has to put back the
            // saved 4 and 3.
            ScanWith(1, 0x000D, 9, 2, 0x000D, 9);

            Assert.Equal(new[] { "参数写入成功！" }, Run("下载文件", path));
            Assert.Equal(4, StartScanTests.Register(1, 0x000D));
            Assert.Equal(3, StartScanTests.Register(2, 0x000D));
            // The download also updates the form's model, not only the registers.
            Assert.Equal(4, Value(1, "P0-13"));
        }

        [Fact]
        public void DownloadConvertsBetweenFirmwareVersions()
        {
            // P1-04 exists at firmware 3720 only.
            ScanWith(1, 0x000D, 4, 2, 0x000D, 3, 2, 0x0104, 5);
            var path = SaveFile();
            // The same drives after a firmware change: station 1 runs 3720, station 2 runs 3710.
            UseNetwork(File.ReadAllText(Path.Combine(_folder, "network.txt")).Replace("0x3710", "0x37X0").Replace("0x3720", "0x3710").Replace("0x37X0", "0x3720"));
            Run("扫描");
            // Station 1's node name now ends in 3720, which shows the rescan used the swapped
            // file.
            Assert.Equal("ID-1：DS5C-20P4-PTA 3720", _form._network.ServoList[1].SlaveName);

            Assert.Equal(new[] { "参数写入成功！" }, Run("下载文件", path));
            Assert.Equal(4, StartScanTests.Register(1, 0x000D));
            Assert.Equal(3, StartScanTests.Register(2, 0x000D));
            // 0x0104 is P1-04. Station 2 now runs 3710, so the saved 5 is not written and the
            // register reads 0.
            Assert.Equal(0, StartScanTests.Register(2, 0x0104));
        }

        [Fact]
        public void DownloadOfAnotherLayoutIsRefused()
        {
            Run("扫描");
            var path = SaveFile();
            // Removing station 2 gives a layout that no longer matches the saved file.
            UseNetwork(File.ReadAllText(Path.Combine(_folder, "network.txt")).Replace("slave 0x00000002", ""));
            ScanWith(1, 0x000D, 9);

            Assert.Equal(new[] { "当前组网配置与文件不对应，文件无法打开" }, Run("下载文件", path));
            // The refused download writes nothing, so station 1 keeps the 9 set after the save.
            Assert.Equal(9, StartScanTests.Register(1, 0x000D));
        }

        [Fact]
        public void CancelOfADownloadOrEepromUpdateDoesNotCancelTheNextRead()
        {
            Run("扫描");
            var path = SaveFile();
            // IsCancel must be false again after a cancelled job; the next 读取全部 must then finish
            // with no message.
            Run("下载文件", path, cancel: true);
            Assert.False(NetworkManager.IsCancel);
            Assert.Empty(Run("读取全部"));

            Select(1);
            var image = TempFile(".bin");
            // A 600-byte image gives the progress dialog time to appear before it is cancelled.
            File.WriteAllBytes(image, new byte[600]);
            Run("更新EEPROM", image, cancel: true);
            Assert.False(NetworkManager.IsCancel);
            Assert.Empty(Run("读取全部"));
        }

        /// <summary>
        /// Opens 参数比较, checks the mode's radio button, clicks 比较 and copies every grid row's cell
        /// values. When a messages list is given, the message boxes shown are appended to it.
        /// </summary>
        private List<object[]> Compare(string mode, string filePath = null, List<string> messages = null)
        {
            var rows = new List<object[]>();
            var shown = Run("参数比较", filePath, form =>
            {
                JobPump.Find<RadioButton>(form, r => r.Text == mode).Checked = true;
                JobPump.Click(form, "比较");
                foreach (DataGridViewRow row in JobPump.Find<DataGridView>(form, g => true).Rows)
                {
                    rows.Add(row.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
                }
            });
            if (messages != null)
            {
                messages.AddRange(shown);
            }
            return rows;
        }

        [Fact]
        public void CompareListsTheDifferingParameters()
        {
            // Station 2's P0-13 is set to 3 and station 1's P3-14 (0x030E) to 5000.
            ScanWith(2, 0x000D, 3, 1, 0x030E, 5000);
            Select(1);
            // P3-33 has another default at firmware 3720, which the stand-in's station 2 holds.
            var rows = Compare("两台驱动器");
            Assert.Equal(new[] { "P0-13", "P3-14", "P3-33" }, rows.Select(r => (string)r[2]));
            // Columns are drive name, axis, serial number, parameter name, the selected drive's
            // value and the other side's value: station 1 holds 1 and station 2 holds 3.
            Assert.Equal(new object[] { "ID-1：DS5C-20P4-PTA", "Axis-1", "P0-13", "电子齿轮比分子", 1, 3 }, rows[0]);

            // P0-13 is 1 on the drive and its default; P3-14 defaults to the motor's maximum speed.
            var defaults = Compare("默认值");
            Assert.DoesNotContain(defaults, r => (string)r[2] == "P0-13");
            // For P3-14 the drive holds 5000 while its default is 6000.
            Assert.Contains(defaults, r => (string)r[2] == "P3-14" && (int)r[4] == 5000 && (int)r[5] == 6000);

            var path = SaveFile();
            ScanWith(2, 0x000D, 8);
            // After the save, only station 2's P0-13 changes on the drive, so exactly one row
            // differs: 8 now against 3 in the file.
            var row = Assert.Single(Compare("文件", path));
            Assert.Equal(new object[] { "ID-2：DS5C-20P4-PTA", "Axis-1", "P0-13", "电子齿轮比分子", 8, 3 }, row);

            // Another series on station 2.
            _form._network.ServoList[2].ServoInfo.Servoseries = (int)Utility.ServoDataStructure.DeviceInfo.ServoModel.DS5L;
            var messages = new List<string>();
            // Drives of different series give no rows and one message box instead.
            Assert.Empty(Compare("两台驱动器", null, messages));
            Assert.Equal(new[] { "两者驱动器的机型不一致!" }, messages);
        }

        [Fact]
        public void CopyFillsTheOtherDrivesPendingEditsAndTheWriteWritesThem()
        {
            // P3-14 is fitted to the motor: it is not copied; P3-33 differs between the drives (defaults of 3710 and 3720).
            ScanWith(1, 0x000D, 6, 1, 0x030E, 5000);
            Select(1);
            Assert.Empty(Run("参数复制"));
            // The copy itself writes nothing. It only queues pending edits on station 2, and 写入修改
            // writes them.
            var pending = _form._network.ServoList[2].GetWriteParameter().Group;
            Assert.Equal(new[] { "P0-13", "P3-33" }, pending.Select(p => p.SerialNumber));

            Assert.StartsWith("参数写入成功！", Assert.Single(Run("写入修改")));
            Assert.Equal(6, StartScanTests.Register(2, 0x000D));
            // 0x0321 is P3-33; station 2 receives station 1's 100.
            Assert.Equal(100, StartScanTests.Register(2, 0x0321));
            // 0x030E is P3-14. Station 2 keeps 6000, so station 1's 5000 was not copied.
            Assert.Equal(6000, StartScanTests.Register(2, 0x030E));

            // Between drives of one firmware, an edit of the copy leaves the source drive's values alone.
            UseNetwork(File.ReadAllText(Path.Combine(_folder, "network.txt")).Replace("0x3720", "0x3710"));
            ScanWith(1, 0x000D, 6);
            Select(1);
            Assert.Empty(Run("参数复制"));
            // The copy's P0-13 is changed to 8. Station 1 still reading 6 shows the two drives do
            // not share the parameter objects.
            _form._network.ServoList[2].UpdateParam(0, new Utility.ServoDataStructure.ServoParaVal("P0-13", 8, 0));
            Assert.Equal(6, Value(1, "P0-13"));
        }

        [Fact]
        public void EepromIsWrittenFromTheImageFile()
        {
            Run("扫描");
            Select(3);
            var path = TempFile(".bin");
            File.WriteAllBytes(path, new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05 });

            Assert.Equal(new[] { "烧写EEPROM完成" }, Run("更新EEPROM", path));
            // Bytes are packed into 16-bit words low byte first: 01 02 becomes 0x0201 and 03 04
            // becomes 0x0403. The odd last byte becomes 0x0005.
            Assert.Equal(new uint[] { 0x0201, 0x0403, 0x0005 }, new ushort[] { 0, 1, 2 }.Select(a => ec_readeeprom(3, a, 0)));
        }

        [Fact]
        public void TrialRunStepsWriteTheDriveFlags()
        {
            Run("扫描");
            Select(1);
            var servo = _form._network.ServoList[1];
            var steps = new List<short[]>();
            // Records registers 0x2100, 0x2101, 0x2105 and 0x2107 of station 1 after each step of
            // the trial run.
            Action step = () => steps.Add(new[] { StartScanTests.Register(1, 0x2100), StartScanTests.Register(1, 0x2101), StartScanTests.Register(1, 0x2105), StartScanTests.Register(1, 0x2107) });
            var messages = Run("试运行", null, form =>
            {
                JobPump.Click(form, "使能");
                step();
                Assert.True(servo.TrialRunEnableState[0]);
                JobPump.Find<RadioButton>(form, r => r.Text == "试运行").Checked = true;
                step();
                JobPump.Click(form, "停止");
                step();
                Assert.False(servo.TrialRunEnableState[0]);
                JobPump.Click(form, "使能");
                JobPump.Click(form, "电机停止");
                step();
                // Not in BB: the enable is refused.
                EthernetComm.Write(1, 0, 0x1F0A, 1 << 1);
                JobPump.Click(form, "使能");
                step();
                EthernetComm.Write(1, 0, 0x1F0A, 0);
                JobPump.Click(form, "使能");
                JobPump.Click(form, "退出试运行");
                step();
            });
            Assert.Equal(new[] { "当前处于非BB状态！" }, messages);
            // Each row holds the four registers after one step. The refused enable leaves the
            // fifth row equal to the fourth, and leaving the trial run clears 0x2101 but keeps
            // 0x2107.
            Assert.Equal(new[]
            {
                new short[] { 1, 0, 1, 0 },
                new short[] { 0, 1, 1, 0 },
                new short[] { 0, 0, 0, 0 },
                new short[] { 0, 1, 0, 0x0A00 },
                new short[] { 0, 1, 0, 0x0A00 },
                new short[] { 0, 0, 0, 0x0A00 },
            }, steps);
        }

        [Fact]
        public void MonitorShowsSpeedAndCurrentAndRestoresP8()
        {
            // 0x0800 and 0x0802 are P8-00 and P8-02, given known values before sampling.
            ScanWith(1, 0x0800, 0x0101, 1, 0x0802, 0x0202);
            Select(1);
            CurveList curves = null;
            Assert.Empty(Run("监控", null, form =>
            {
                JobPump.Click(form, "采样");
                curves = JobPump.Find<ZedGraphControl>(form, z => true).GraphPane.CurveList;
            }));

            Assert.Equal(new[] { "速度", "电流" }, curves.Select(c => c.Label.Text));
            // 1000 records (P8-18) of the stand-in's wave from -1: speed × 1.1 × 6000 r/min, current × 10.
            Assert.Equal(1000, curves[0].Points.Count);
            // The first speed point is -1 × 1.1 × 6000 = -6600, compared to 3 decimal places.
            Assert.Equal(-6600, curves[0].Points[0].Y, 3);
            Assert.Equal(-7.5, curves[1].Points[0].Y, 3);
            // After sampling, P8-00 to P8-02 read 0x0101, 0 and 0x0202, just as they did before
            // it.
            Assert.Equal(new short[] { 0x0101, 0, 0x0202 }, new ushort[] { 0x0800, 0x0801, 0x0802 }.Select(a => StartScanTests.Register(1, a)));
        }
    }
}
