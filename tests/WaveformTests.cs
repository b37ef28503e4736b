/*
 * Drives the waveform window end to end under xUnit. The constructor copies a network description
 * to a temp file and points ECMASTER_NETWORK at it, then scans from the network window and opens
 * the waveform window with a toolbar command. Tests then set the ParaConfig panel's private
 * controls and call its private handlers by reflection, pumping messages after each step. They
 * check results in the drive registers read through StartScanTests.Register, or in the curves of
 * the graph panes. A 1 ms timer answers dialogs while messages run, and Dispose stops it before
 * closing the windows and removing the temp files and the variable.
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
using ServoWaveformCurve.CurveAcquisition;
using Utility.ServoDataStructure;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The waveform window from the program's start: scan the stand-in's network in the network window,
    /// then open the waveform window with its command.
    /// </summary>
    public class WaveformTests : IDisposable
    {
        private readonly NetworkForm _network;
        /// <summary>
        /// GetTempFileName already creates an empty file, which the constructor overwrites with the
        /// copied network description.
        /// </summary>
        private readonly string _networkFile = Path.GetTempFileName();
        /// <summary>
        /// Only a path: the file exists once a test saves a waveform through the Save As dialog,
        /// and File.Delete in Dispose does not throw when it is absent.
        /// </summary>
        private readonly string _waveFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        private readonly DialogPump _dialogs = new DialogPump();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so Answer runs inside DoEvents or inside a
        /// modal dialog's own message loop, as soon as that loop pumps a message.
        /// </summary>
        private readonly Timer _pump = new Timer { Interval = 1 };
        private readonly WaveformForm _form;
        /// <summary>
        /// Text typed into the set-up name dialog; it stays null until a test sets it.
        /// </summary>
        private string _answer;

        /// <summary>
        /// The variable is set before the scan so that the scan reads the copied file. The timer
        /// starts before the two commands so that any dialog they raise is answered.
        /// </summary>
        public WaveformTests()
        {
            // Folder of the assembly holding NetworkForm; network.txt is copied from here and
            // InitData is given the same folder.
            var folder = Path.GetDirectoryName(typeof(NetworkForm).Assembly.Location);
            // Overwrite must be true because GetTempFileName has already created the target.
            File.Copy(Path.Combine(folder, "network.txt"), _networkFile, true);
            Environment.SetEnvironmentVariable("ECMASTER_NETWORK", _networkFile);
            Program.InitData(folder);
            _pump.Tick += (s, e) => Answer();
            _pump.Start();
            _network = new NetworkForm();
            _network.Show();
            Command(_network, "扫描");
            Command(_network, "波形曲线");
            // Single throws unless exactly one waveform window is open, so the command must open
            // one window and no more.
            _form = Application.OpenForms.OfType<WaveformForm>().Single();
            Application.DoEvents();
            // Messages from the scan and opening are dropped so each test sees only the dialogs
            // its own steps raise.
            _dialogs.Messages.Clear();
        }

        public void Dispose()
        {
            // The timer goes first so that Answer cannot run against windows that are closing.
            _pump.Dispose();
            _dialogs.Dispose();
            _form.Close();
            _network.Close();
            // Setting null removes the variable, including the one OpenShowsTheDrivesSetUp points
            // at its own file.
            Environment.SetEnvironmentVariable("ECMASTER_NETWORK", null);
            File.Delete(_networkFile);
            File.Delete(_waveFile);
        }

        /// <summary>Answers the set-up name, colour and file dialogs; the network card and message boxes are _dialogs'.</summary>
        private void Answer()
        {
            // ToList takes a snapshot because clicking a dialog's button closes it, which changes
            // OpenForms during the loop.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                var type = form.GetType().Name;
                if (type == "SaveConfiguration")
                {
                    All<TextBox>(form).Single().Text = _answer;
                    JobPump.Click(form, "确定");
                }
                else if (form.Text == "Save As" || form.Text == "Open")
                {
                    // The first editable combo box of the common file dialog is taken as its file
                    // name box, and the dialog gets the full path of _waveFile.
                    All<ComboBox>(form).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = _waveFile;
                    JobPump.Click(form, form.Text == "Open" ? "Open" : "Save");
                }
                else if (form.Text == "Color")
                {
                    // Accepts whatever colour the dialog holds, so a test presets the dialog's
                    // Color before clicking a colour button.
                    JobPump.Click(form, "OK");
                }
            }
        }

        /// <summary>
        /// Depth-first: each control is listed before its own children, in Controls order, which is
        /// the order the tests index, as enable[1] does.
        /// </summary>
        private static List<T> All<T>(Control parent) where T : Control
        {
            var list = new List<T>();
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                {
                    list.Add((T)c);
                }
                list.AddRange(All<T>(c));
            }
            return list;
        }

        private static void Command(Control form, string text)
        {
            // First throws if no tool strip item has that text. PerformClick runs the handler at
            // once, and DoEvents then lets posted messages and dialogs run.
            All<ToolStrip>(form).SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text).PerformClick();
            Application.DoEvents();
        }

        private T Get<T>(string name)
        {
            // Reads a private field of the window's ParaConfig panel; a wrong name makes GetField
            // return null and the cast or GetValue throw.
            return (T)typeof(ParaConfig).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form.Para);
        }

        private void Call(string handler, object sender)
        {
            var method = typeof(ParaConfig).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // Picks the handler's event argument type. EventArgs gets EventArgs.Empty, and any
            // other type, such as the CancelEventArgs of a Validating handler, is built with its
            // parameterless constructor.
            var args = method.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : Activator.CreateInstance(method.GetParameters()[1].ParameterType);
            method.Invoke(_form.Para, new[] { sender, args });
            Application.DoEvents();
        }

        private static void Select(ComboBox cbx, string name)
        {
            // FindStringExact returns -1 when no item matches, which clears the selection instead
            // of failing.
            cbx.SelectedIndex = cbx.FindStringExact(name);
            Application.DoEvents();
        }

        /// <summary>Types a channel and leaves the box, as the user does.</summary>
        private void SetChannel(string channel, string text)
        {
            // Setting Text raises no Leave event, so the Leave handler is invoked directly to
            // commit the typed channel.
            var cbx = Get<ComboBox>(channel);
            cbx.Text = text;
            Call("channel_Leave", cbx);
        }

        /// <summary>Speed feedback on slot 1 of station 1, torque current feedback on slot 5 of station 2.</summary>
        private void ConfigureTwoChannels()
        {
            SetChannel("channelOne", "速度反馈");
            // Slot 5's station is chosen before its channel so that the channel is written to
            // station 2 rather than station 1.
            Select(Get<ComboBox>("comboBox5"), "ID-2");
            SetChannel("channelFive", "转矩电流反馈");
        }

        private void Read()
        {
            Call("btnRead_Click", Get<Button>("btnRead"));
        }

        private GraphPaneCurves Pane(int index)
        {
            // The List constructor copies the pane's curve list at call time, so curves added
            // later are not in the returned list.
            return new GraphPaneCurves(_form.Graph.MasterPane.PaneList[index]);
        }

        [Fact]
        public void OpenShowsTheDrivesSetUp()
        {
            Assert.Equal(20, Get<ComboBox>("channelOne").Items.Count);
            Assert.Equal("连续采样", Get<ComboBox>("cbxSampleMode").Text);
            Assert.Equal("1000", Get<ComboBox>("cbxFrequency").Text);
            Assert.Equal("1000", Get<TextBox>("txtNum").Text);
            Assert.Equal(new[] { "ID-1", "ID-2" }, Get<ComboBox>("comboBox1").Items.Cast<ItemStruct>().Select(i => i.Name));
            // firmware 3710 is later than 3220: these drives have no sampling ratio
            Assert.False(Get<ComboBox>("cbxRadio").Visible);
            Assert.Equal(2, All<Button>(Get<GroupBox>("gbxEnable")).Count);

            // Three drives: each axis has a label and a button cell of its own.
            var network = Path.GetTempFileName();
            var text = File.ReadAllText(_networkFile);
            var first = text.IndexOf("slave 0x556");
            // Builds a three-drive network by splicing in the text from "slave 0x556" up to "#
            // Station 2" in place of the "slave 0x00000002" marker, then rescans with it.
            File.WriteAllText(network, text.Replace("slave 0x00000002", text.Substring(first, text.IndexOf("# Station 2") - first)));
            Environment.SetEnvironmentVariable("ECMASTER_NETWORK", network);
            Command(_network, "扫描");
            Command(_network, "波形曲线");
            // The new window is the one that is not _form; both stay open until three is closed.
            var three = Application.OpenForms.OfType<WaveformForm>().Single(f => f != _form);
            var panel = (TableLayoutPanel)((GroupBox)typeof(ParaConfig).GetField("gbxEnable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(three.Para)).Controls[0];
            // Six distinct cells for three axes confirms a label cell and a button cell per axis
            // with no two sharing a cell.
            Assert.Equal(6, panel.Controls.Cast<Control>().Select(c => panel.GetCellPosition(c)).Distinct().Count());
            three.Close();
            File.Delete(network);
        }

        [Fact]
        public void ConfiguringLandsInTheP8Registers()
        {
            SetChannel("channelOne", "速度反馈");
            // The channel code goes to the station chosen in comboBox1. Moving slot 1 to ID-2
            // clears station 1's register and writes station 2's.
            Assert.Equal(770, StartScanTests.Register(1, 0x0800));
            Assert.Equal(0, StartScanTests.Register(2, 0x0800));
            Select(Get<ComboBox>("comboBox1"), "ID-2");
            Assert.Equal(0, StartScanTests.Register(1, 0x0800));
            Assert.Equal(770, StartScanTests.Register(2, 0x0800));

            Select(Get<ComboBox>("cbxSampleAxis"), "ID-2");
            Select(Get<ComboBox>("cbxSampleMode"), "条件触发");
            Assert.Equal(new short[] { 1, 2 }, new[] { StartScanTests.Register(1, 0x0810), StartScanTests.Register(2, 0x0810) });
            Assert.Equal("ID-2", Get<ComboBox>("cbxSampleAxis").Text);

            Get<ComboBox>("cbxFrequency").Text = "2000";
            // The sender is null, so this handler has to work without it.
            Call("cbxFrequency_Leave", null);
            Assert.Equal(18, StartScanTests.Register(2, 0x0811));
            Get<TextBox>("txtNum").Text = "100";
            Call("txtNum_Validating", null);
            Assert.Equal(new short[] { 100, 100 }, new[] { StartScanTests.Register(1, 0x0812), StartScanTests.Register(2, 0x0812) });
            // A count that is not a number goes back to the drives' count.
            Get<TextBox>("txtNum").Text = "1x0";
            Call("txtNum_Validating", null);
            Assert.Equal("100", Get<TextBox>("txtNum").Text);

            Select(Get<ComboBox>("cbxTriggerChannel"), "速度反馈");
            // The refresh notification makes the panel reread the drives, which is what commits
            // the trigger channel to register 0x0813.
            NotifyManager.RefreshUI.Notify(null, EventArgs.Empty);
            Assert.Equal(770, StartScanTests.Register(2, 0x0813));
            Get<TextBox>("tbxTriggerThreshold").Text = "660";
            Call("tbxTriggerThreshold_Validating", null);
            // 660 rpm of a 6000 rpm motor is 0.1 of 1.1 x max speed, as a float
            var bytes = BitConverter.GetBytes(StartScanTests.Register(2, 0x0814)).Concat(BitConverter.GetBytes(StartScanTests.Register(2, 0x0815))).ToArray();
            Assert.Equal(0.1f, BitConverter.ToSingle(bytes, 0), 5);
            // a fixed-point channel (IQ24) takes 0.1 with 24 fraction bits, and shows the threshold read back
            Select(Get<ComboBox>("cbxTriggerChannel"), "速度反馈(定点)");
            NotifyManager.RefreshUI.Notify(null, EventArgs.Empty);
            Get<TextBox>("tbxTriggerThreshold").Text = "660";
            Call("tbxTriggerThreshold_Validating", null);
            bytes = BitConverter.GetBytes(StartScanTests.Register(2, 0x0814)).Concat(BitConverter.GetBytes(StartScanTests.Register(2, 0x0815))).ToArray();
            // 0.1 with 24 fraction bits: 0.1 × 16777216 truncates to 1677721.
            Assert.Equal((int)(0.1 * (1 << 24)), BitConverter.ToInt32(bytes, 0));
            NotifyManager.RefreshUI.Notify(null, EventArgs.Empty);
            // After the refresh, the fixed-point value read back is converted to 660 again, within
            // two decimal places.
            Assert.Equal(660, double.Parse(Get<TextBox>("tbxTriggerThreshold").Text), 2);
            Select(Get<ComboBox>("cbxTriggerCondition"), "高于阈值");
            Assert.Equal(2, StartScanTests.Register(2, 0x0816));

            // An empty channel is refused with a message box, which the dialog pump records.
            SetChannel("channelTwo", "");
            Assert.Contains("设定值不能为空，请重新设置！", _dialogs.Messages);
        }

        [Fact]
        public void NamedSetUpIsSavedAndLoaded()
        {
            ConfigureTwoChannels();
            _answer = "two channels";
            // The save handler opens the name dialog, and Answer types _answer into it and
            // confirms.
            Call("btnSave_Click", Get<Button>("btnSave"));
            var cbxSave = Get<ComboBox>("cbxSave");
            Assert.Equal("two channels", cbxSave.Items[0].ToString());

            SetChannel("channelOne", "不采样");
            SetChannel("channelFive", "不采样");
            Assert.Equal(0, StartScanTests.Register(2, 0x0804));
            // Choosing the saved name writes the saved channels back to both stations, undoing the
            // two clears above.
            Select(cbxSave, "two channels");
            Assert.Equal(new short[] { 770, 0 }, new[] { StartScanTests.Register(1, 0x0800), StartScanTests.Register(2, 0x0800) });
            Assert.Equal(new short[] { 0, 1282 }, new[] { StartScanTests.Register(1, 0x0804), StartScanTests.Register(2, 0x0804) });
            // Removes the set-up file the save wrote in the startup folder, so that later runs
            // start without a saved set-up.
            File.Delete(Path.Combine(Application.StartupPath, "DS5C-20P4-PTA_3710_Config.xml"));
        }

        [Fact]
        public void EnableResetAndManualTriggerWriteTheDrives()
        {
            var enable = All<Button>(Get<GroupBox>("gbxEnable"));
            // enable[1] is the second axis's button, so only station 2 is written. A second click
            // sets the register back to 0.
            Call("btnEnable_Click", enable[1]);
            Assert.Equal(new short[] { 0, 1 }, new[] { StartScanTests.Register(1, 0x2105), StartScanTests.Register(2, 0x2105) });
            Call("btnEnable_Click", enable[1]);
            Assert.Equal(0, StartScanTests.Register(2, 0x2105));
            // Reset and manual trigger are not tied to one axis, and both stations get a 1.
            Call("btnReset_Click", null);
            Assert.Equal(new short[] { 1, 1 }, new[] { StartScanTests.Register(1, 0x2110), StartScanTests.Register(2, 0x2110) });
            Call("btnManual_Click", null);
            Assert.Equal(new short[] { 1, 1 }, new[] { StartScanTests.Register(1, 0x2111), StartScanTests.Register(2, 0x2111) });
        }

        [Fact]
        public void SamplesAreReadAndDrawn()
        {
            // With no channel configured, a read only raises the message.
            Read();
            Assert.Contains("没有配置通道！请配置通道.", _dialogs.Messages);

            ConfigureTwoChannels();
            Read();
            // the stand-in's triangle wave starts at -1: speed x 1.1 x 6000 rpm, current x 10
            var speed = Pane(0).Single();
            // 1000 points matches the default count in txtNum, and the second point lies at X = 1.
            Assert.Equal(1000, speed.Points.Count);
            // -1 × 1.1 × 6000 = -6600.
            Assert.Equal(-6600, speed.Points[0].Y, 3);
            Assert.Equal(1, speed.Points[1].X, 6);
            var current = Pane(1).Single();
            Assert.Equal(-10, current.Points[0].Y, 3);
            // The next current sample is -9.9, so consecutive samples differ by 0.01 of the wave
            // times 10.
            Assert.Equal(-9.9, current.Points[1].Y, 3);
            // Slot 3 is not sampled, so its pane is empty.
            Assert.Empty(Pane(2));
        }

        [Fact]
        public void CurveColourVisibilityAndXyCurve()
        {
            ConfigureTwoChannels();
            Read();
            // The colour is preset on the panel's own dialog, since Answer only clicks OK.
            var colorDialog = (ColorDialog)typeof(ParaConfig).GetField("_colorDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form.Para);
            colorDialog.Color = Color.Blue;
            Call("chColor_Click", Get<Button>("ch5Color"));
            Assert.Equal(Color.Blue.ToArgb(), Pane(1).Single().Color.ToArgb());
            Get<CheckBox>("checkBox5").Checked = false;
            // Changing Checked here is not relied on to raise the event, so the handler is called
            // directly.
            Call("checkBox_CheckStateChanged", Get<CheckBox>("checkBox5"));
            Assert.False(Pane(1).Single().IsVisible);

            var set = _form.XySet;
            var fields = typeof(CurveDataSetControl).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, object> field = name => fields.Single(f => f.Name == name).GetValue(set);
            ((ComboBox)field("cbxXAxis")).SelectedIndex = 0;
            ((ComboBox)field("cbxYAxis")).SelectedIndex = 1;
            ((NumericUpDown)field("nudXMolecular")).Value = 2;
            // The X axis takes channel 0 (speed) scaled by 2 and the Y axis takes channel 1
            // (current), so the first point is (-6600 × 2, -10) = (-13200, -10).
            set.DrawLine();
            var xy = _form.XyGraph.GraphPane.CurveList.Single();
            Assert.Equal(1000, xy.Points.Count);
            Assert.Equal(-13200, xy.Points[0].X, 3);
            Assert.Equal(-10, xy.Points[0].Y, 3);
            // a ratio at the control's bound is restored
            set.InitControl(_form.Data, ((ComboBox)field("cbxXAxis")).Items.Cast<ItemStruct>().ToList(), new ServoWaveformCurve.Definition.XyChartConfig { XIndex = 0, YIndex = 1 });
            Assert.Equal(1, ((NumericUpDown)field("nudXMolecular")).Value);
        }

        [Fact]
        public void WaveformIsSavedAndOpened()
        {
            ConfigureTwoChannels();
            Read();
            // Saving goes through the Save As dialog, which Answer fills with _waveFile.
            Command(_form, "保存波形");
            SetChannel("channelOne", "不采样");
            Assert.Equal(0, StartScanTests.Register(1, 0x0800));

            // Opening the same file rewrites station 1's channel register, restores the channel
            // box and redraws the saved samples.
            Command(_form, "打开波形");
            Assert.Equal(770, StartScanTests.Register(1, 0x0800));
            Assert.Equal("速度反馈", Get<ComboBox>("channelOne").Text);
            Assert.Equal(-6600, Pane(0).Single().Points[0].Y, 3);
        }

        /// <summary>The curves of one pane.</summary>
        private class GraphPaneCurves : List<ZedGraph.CurveItem>
        {
            internal GraphPaneCurves(ZedGraph.GraphPane pane) : base(pane.CurveList)
            {
            }
        }
    }
}
