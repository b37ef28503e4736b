/*
 * Declares what the waveform code shares with its host. Two static classes of delegate fields let
 * it ask the host for port state, station numbers, device info, and register and parameter reads
 * and writes. The file also holds the sampling-mode codes, per-axis channel records, XY chart and
 * curve settings, a scrollbar check and a dialog that asks for a configuration name. The delegate
 * fields hold no logic; whatever the host assigns supplies every behaviour behind them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utility.ServoDataStructure;

namespace ServoWaveformCurve.Definition
{
    /// <summary>
    /// 上位机提供的通讯接口：程序在打开波形窗口前赋值。slave 为驱动器的站号。
    /// </summary>
    public static class InteractiveInterface
    {
        /// <summary>
        /// Each field in this class is null until the host assigns it, and invoking an unassigned
        /// one throws NullReferenceException.
        /// </summary>
        public static System.Func<bool> IsSerialPortOpen;
        /// <summary>所有驱动器的站号</summary>
        public static System.Func<List<byte>> GetAxisList;
        public static System.EventHandler BlankingLabel;
        public static System.Func<byte, bool> IsEnable;
        public static System.Action CloseTimer;
        public static System.Action OpenTimer;
        public static System.Action<string> LogReset;
        /// <summary>参数已修改：上位机重新读取P8并刷新界面</summary>
        public static System.Action Notify;
        public static System.Func<string, RealParaItem> GetParamInfo;
        public static System.Func<byte, string, ServoParaVal> GetParamVal;
        public static System.Func<string, bool> IsLaterVersion;
        public static System.Func<byte, ushort, ushort, short[]> ReadHoldingRegisters;
        /// <summary>
        /// Takes the same arguments as ReadHoldingRegisters, plus an Action&lt;int&gt; that is
        /// handed to the host's implementation.
        /// </summary>
        public static System.Func<byte, ushort, ushort, System.Action<int>, short[]> ReadHoldingRegistersWithAc;
        public static System.Func<byte, ServoParaVal, ServoParaVal> ReadSingleParam;
        public static System.Action<byte, ServoParaVal> UpdateSingleParams;
        public static System.Action<byte, ushort, ushort> WriteSingleRegister;
        public static System.Action<byte, List<ServoParaVal>> WriteMultParam;
        public static System.Action<byte, List<ServoParaVal>> UpdateMultParams;
    }

    /// <summary>
    /// These are further host-assigned hooks under the same null rule. InitControl calls
    /// GetDeviceInfo afresh each time it fills a box, so no device info is cached here.
    /// </summary>
    public static class WaveformCurveComm
    {
        public static System.Action AddNotifyManager;
        public static System.Func<DeviceInfo> GetDeviceInfo;
        public static System.Func<byte, double> GetGearRatio;
        public static System.Func<bool> IsReSet;
        public static System.Action SetReSet;
    }

    /// <summary>采样模式（P8-16），非采样轴写1</summary>
    public enum SampleMode
    {
        /// <summary>
        /// InitSampleMode casts these members to int and stores them as combo item values.
        /// </summary>
        Normal = 0,
        Manual = 1,
        Trigger = 2,
    }

    /// <summary>一个轴的采样通道及读到的原始数据</summary>
    public class ChannelConfigAndData
    {
        public int Axis;
        public List<Utility.ChannelConfigInfo> ChannelConfig;
        public int SumLength;
        public ushort Address;
        public int LastIndex;
        public int CurrentIndex;
        public byte[] RawData;
    }

    /// <summary>虚拟通道数据</summary>
    public class VCInfo
    {
        public byte Axis;
        public int Channel;
        public List<double> Data;
    }

    internal class XyChartConfig
    {
        public bool IsVisible = true;
        /// <summary>
        /// Both start at -1, the value Util.GetComboBoxItemValue returns when nothing is selected.
        /// </summary>
        public int XIndex = -1;
        public int YIndex = -1;
        public int XMolecular = 1;
        public int XDenominator = 1;
        public int YMolecular = 1;
        public int YDenominator = 1;
        public Color CurveColor = Color.Red;
    }

    internal class CurveAttribute : System.EventArgs
    {
        public int CurveIndex;
        public int PaneIndex;
        public Color CurveColor;
        public bool ShowState;
    }

    internal class TabIndex : System.EventArgs
    {
        public int Tabindex;
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// The as-cast yields null for controls not derived from ScrollableControl, so those report
        /// false instead of throwing.
        /// </summary>
        internal static bool IsHorizontalScrollBarVisible(Control control)
        {
            var scrollable = control as ScrollableControl;
            return scrollable != null && scrollable.HorizontalScroll.Visible;
        }
    }

    /// <summary>输入保存的配置名称</summary>
    internal class SaveConfiguration : Form
    {
        private readonly TextBox _textBox = new TextBox { Dock = DockStyle.Top };

        /// <summary>
        /// Meaningful once ShowDialog has returned OK; the text comes back as typed and may be
        /// empty.
        /// </summary>
        public string TextBoxVal
        {
            get { return _textBox.Text; }
        }

        public SaveConfiguration()
        {
            Text = Lang.Tr("保存配置");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 60);
            // Setting DialogResult on each button makes a click close the modal dialog with that
            // result, and AcceptButton and CancelButton below map Enter and Esc to the same
            // buttons.
            var ok = new Button { Text = Lang.Tr("确定"), DialogResult = DialogResult.OK, Location = new Point(90, 30) };
            var cancel = new Button { Text = Lang.Tr("取消"), DialogResult = DialogResult.Cancel, Location = new Point(175, 30) };
            Controls.AddRange(new Control[] { ok, cancel, _textBox });
            AcceptButton = ok;
            CancelButton = cancel;
            ActiveControl = _textBox;
        }
    }
}
