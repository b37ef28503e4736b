using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoWaveformCurve.Definition
{
    /// <summary>
    /// 采样配置的公共方法：通道下拉框、P8参数的写入、触发阈值的编码
    /// </summary>
    internal static class CurveUtility
    {
        /// <summary>采样复位（重新开始采样）</summary>
        private const ushort SampleResetAddress = 0x2110;
        /// <summary>手动触发</summary>
        private const ushort ManualTriggerAddress = 0x2111;
        /// <summary>伺服使能 SvON/SvOFF</summary>
        private const ushort SoftEnableAddress = 0x2105;
        /// <summary>采样缓存的最大字节数（0x1F16 为 ushort）</summary>
        private const int BufferBytes = 65534;

        // 虚拟通道及其来源通道
        private static readonly Dictionary<int, short[]> VirtualSources = new Dictionary<int, short[]>
        {
            { -770, new short[] { 17490, 17412 } },
            { -769, new short[] { 1604, 5684, 17409, 17410 } },
            { -2, new short[] { 29442, 770 } },
        };
        /// <summary>
        /// ResetChannel looks up VirtualNames by each VirtualSources key, so every key there needs
        /// an entry here, or a KeyNotFoundException is thrown.
        /// </summary>
        private static readonly Dictionary<int, string> VirtualNames = new Dictionary<int, string>
        {
            { -770, "反馈速度(换算)" },
            { -769, "指令速度(换算)" },
            { -2, "速度变化率" },
        };

        private static List<ItemStruct> Items(ComboBox cbx)
        {
            // Entries that are not ItemStruct are skipped, so positions in this list can differ
            // from positions in cbx.Items. The list is a copy, so removing from cbx.Items while
            // walking it is allowed.
            return cbx.Items.OfType<ItemStruct>().ToList();
        }

        internal static RealParaItem ChannelParaData(ComboBox cbx, int index)
        {
            // The index is padded to two digits, so 3 gives "P8-03".
            return InteractiveInterface.GetParamInfo(string.Format("P8-{0:D2}", index));
        }

        internal static bool IsExistNameInComboBox(ComboBox cbx)
        {
            return Items(cbx).Exists(item => item.Name == cbx.Text);
        }

        internal static bool IsExistValueInComboBox(ComboBox cbx, short val)
        {
            return Items(cbx).Exists(item => item.Value is int && item.IntValue == val);
        }

        /// <summary>下拉框显示的通道值：列表中的名称取其值，否则按十六进制读取，空或无效为0</summary>
        internal static short GetChannelConfigVal(ComboBox cbx)
        {
            // A matching item name wins over reading the text as hex.
            if (IsExistNameInComboBox(cbx))
            {
                return (short)cbx.GetComboBoxItemValue(cbx.Text);
            }
            short val;
            // The text is read as two's complement hex with no 0x prefix. "301" gives 769, "FFFF"
            // gives -1, and "10000" or "0x301" fail and give 0.
            return short.TryParse(cbx.Text, NumberStyles.HexNumber, null, out val) ? val : (short)0;
        }

        /// <summary>按通道配置增减虚拟通道：只有来源通道已配置时才可选</summary>
        internal static void ResetChannel(List<ComboBox> channels, List<short> channelConfig)
        {
            channels.ForEach(cbx =>
            {
                // Virtual channels have negative codes. They are all removed first so that
                // repeated calls do not add duplicates.
                Items(cbx).FindAll(item => item.IntValue < 0).ForEach(item => cbx.Items.Remove(item));
                foreach (var source in VirtualSources)
                {
                    // One configured source channel is enough to offer the virtual channel.
                    if (channelConfig.Exists(c => source.Value.Contains(c)))
                    {
                        cbx.Items.Add(new ItemStruct(Lang.Tr(VirtualNames[source.Key]), source.Key));
                    }
                }
            });
        }

        internal static void SetComboBoxText(ComboBox cbx, short val)
        {
            SetComboBoxText(cbx, val, null);
        }

        /// <summary>显示值为val的项；不在列表中的正数显示为十六进制，无法显示时调用notFound</summary>
        internal static void SetComboBoxText(ComboBox cbx, short val, Utility.Action notFound)
        {
            var index = Items(cbx).FindIndex(item => item.Value is int && item.IntValue == val);
            if (index != -1)
            {
                // The match is mapped back through IndexOf because Items skips entries that are
                // not ItemStruct.
                cbx.SelectedIndex = cbx.Items.IndexOf(Items(cbx)[index]);
                return;
            }
            if (val > 0 && cbx.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                // This writes lowercase hex with no prefix, such as 769 as "301", which
                // GetChannelConfigVal reads back.
                cbx.Text = Convert.ToString(val, 16);
                return;
            }
            // Zero, negative and unlisted values end up here. A DropDownList combo keeps its
            // current selection.
            if (cbx.Items.Count > 0 && cbx.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                cbx.SelectedIndex = 0;
            }
            if (notFound != null)
            {
                notFound();
            }
        }

        internal static void InsertIfNewName(ComboBox cbxSave, ItemStruct item)
        {
            if (Items(cbxSave).Exists(o => o.Name == item.Name))
            {
                return;
            }
            // The passed item itself is changed and placed at the top of the list.
            item.Value = 0;
            cbxSave.Items.Insert(0, item);
        }

        internal static void JudgeSave(List<List<int>> channelConfig, List<List<bool>> channelState, List<List<string>> channelColor,
            List<List<int>> displayAxis, List<List<int>> stationNo, int j, ComboBox channel, Button color, CheckBox show, ComboBox station)
        {
            // Channels are stored in groups of four, so j = 6 goes to group 1 at display position
            // 2. All five lists grow together, so a group index is valid in each of them.
            var group = j / 4;
            while (channelConfig.Count <= group)
            {
                channelConfig.Add(new List<int>());
                channelState.Add(new List<bool>());
                channelColor.Add(new List<string>());
                displayAxis.Add(new List<int>());
                stationNo.Add(new List<int>());
            }
            channelConfig[group].Add(GetChannelConfigVal(channel));
            channelState[group].Add(show.Checked);
            channelColor[group].Add(ColorTranslator.ToHtml(color.BackColor));
            displayAxis[group].Add(j % 4);
            stationNo[group].Add(station.SelectedIndex < 0 ? 0 : station.SelectedIndex);
        }

        /// <summary>采样点数：不超过缓存能存下的点数（按各轴配置通道的字节数计算）</summary>
        internal static int MaxTimesByChannel(List<byte> slaves, string samplingNum)
        {
            var recordLength = 0;
            slaves.ForEach(slave =>
            {
                var length = 0;
                for (var i = 0; i < 16; i++)
                {
                    // P8-00 to P8-15 hold the channel codes. Codes of zero or below count as no
                    // channel.
                    var code = (short)InteractiveInterface.GetParamVal(slave, string.Format("P8-{0:D2}", i)).Value;
                    if (code > 0)
                    {
                        length += CurveData.GetLengthByDataType(CurveData.GetDataTypeByChannelType(code));
                    }
                }
                // One point count is written to all drives, so the drive with the longest record
                // sets the limit.
                recordLength = Math.Max(recordLength, length);
            });
            // The floor of 4 avoids dividing by zero when no channel is set, giving 65534 / 4 =
            // 16383. A 12-byte record allows 5461 points.
            var max = BufferBytes / Math.Max(recordLength, 4);
            int num;
            // Text that is not a number, zero or a negative value gives the maximum.
            return int.TryParse(samplingNum, out num) && num > 0 && num < max ? num : max;
        }

        /// <summary>Writes values(i) to the i-th drive, then notifies</summary>
        private static void WriteAll(List<byte> slaves, Utility.Func<int, List<ServoParaVal>> values)
        {
            for (var i = 0; i < slaves.Count; i++)
            {
                // The values callback receives the position in slaves, not the station number.
                var val = values(i);
                InteractiveInterface.WriteMultParam(slaves[i], val);
                InteractiveInterface.UpdateMultParams(slaves[i], val);
            }
            // Notify runs once, after every drive has been written and its cached values updated.
            InteractiveInterface.Notify();
        }

        internal static void SamplingNumber(List<byte> slaves, int num)
        {
            WriteAll(slaves, i => new List<ServoParaVal> { new ServoParaVal("P8-18", num) });
        }

        /// <summary>采样模式写到第axis个轴，其余轴写1</summary>
        internal static void SamplingMode(List<byte> slaves, ComboBox mode, int axis)
        {
            var val = mode.GetComboBoxItemValue(mode.Text);
            // Axes other than the sampling axis get 1, which is SampleMode.Manual.
            WriteAll(slaves, i => new List<ServoParaVal> { new ServoParaVal("P8-16", i == axis ? val : 1) });
        }

        internal static void SamplingFrequency(List<byte> slaves, string frequency)
        {
            // frequency must be a non-zero integer string. Otherwise int.Parse throws or the
            // division fails.
            var divider = WaveformCurveComm.GetDeviceInfo().NaturalFrequency / int.Parse(frequency);
            WriteAll(slaves, i => new List<ServoParaVal> { new ServoParaVal("P8-17", divider) });
        }

        /// <summary>频率换算为驱动器能实现的频率（基频的整数分频）</summary>
        internal static string CheckFre(string frequency)
        {
            int f;
            if (!int.TryParse(frequency, out f) || f <= 0)
            {
                return "";
            }
            var natural = WaveformCurveComm.GetDeviceInfo().NaturalFrequency;
            // A request above the base frequency clamps to a divider of 1, which returns the base
            // itself.
            return (natural / Math.Max(natural / f, 1)).ToString();
        }

        internal static void TriggerThreshold(List<byte> slaves, short channel, string threshold)
        {
            // An empty threshold is written as 0. words[0] goes to P8-20 and words[1] to P8-21,
            // the low and high order that GetTriggerThreshold reads back.
            var words = SampleConfig.GetTriggerThreshold(channel, string.IsNullOrEmpty(threshold) ? "0" : threshold);
            WriteAll(slaves, i => new List<ServoParaVal> { new ServoParaVal("P8-20", words[0]), new ServoParaVal("P8-21", words[1]) });
        }

        internal static void TriggeringConditions(List<byte> slaves, int condition)
        {
            WriteAll(slaves, i => new List<ServoParaVal> { new ServoParaVal("P8-22", condition) });
        }

        internal static void SamplingRatio(List<byte> slaves, int ratio)
        {
            WriteAll(slaves, i => new List<ServoParaVal> { new ServoParaVal("P8-23", ratio) });
        }

        /// <summary>P8-20/P8-21 的两个字还原为触发阈值文本</summary>
        internal static string GetTriggerThreshold(short channel, short low, short high)
        {
            // The low word comes first, so low 0 and high 0x3FC0 (16320) decode as the float 1.5.
            var bytes = BitConverter.GetBytes(low).Concat(BitConverter.GetBytes(high)).ToArray();
            float val;
            var type = CurveData.GetDataTypeByChannelType(channel);
            switch (type)
            {
                case SampleDataType.INT32:
                case SampleDataType.INT64:
                    // The 64-bit types use only the 32 bits held by the two words.
                    val = BitConverter.ToInt32(bytes, 0);
                    break;
                case SampleDataType.UINT32:
                case SampleDataType.UINT64:
                    val = BitConverter.ToUInt32(bytes, 0);
                    break;
                case SampleDataType.IQ16:
                case SampleDataType.IQ24:
                case SampleDataType.IQ31:
                    object fixedPoint;
                    CurveData.ByteConvert(out fixedPoint, bytes, type);
                    // ByteConvert boxes IQ values as double, and unboxing straight to float would
                    // throw InvalidCastException.
                    val = (float)(double)fixedPoint;
                    break;
                default:
                    val = BitConverter.ToSingle(bytes, 0);
                    break;
            }
            // InvariantCulture keeps '.' as the decimal separator whatever the UI culture is.
            return ConvertSampleData(val, channel, false).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 显示单位与驱动器单位的换算（toDrive 为显示→驱动器）：速度通道乘以1.1倍最高转速，电流通道乘以10
        /// </summary>
        internal static float ConvertSampleData(float value, short channel, bool toDrive)
        {
            // Channels not listed below pass through unchanged.
            double scale = 1;
            switch (channel)
            {
                case 0x0301:
                case 0x0302:
                case 0x0307:
                case 0x0320:
                case 0x7301:
                case 0x7302:
                case 0x7320:
                case 0x0628:
                    var info = WaveformCurveComm.GetDeviceInfo();
                    // First() throws if MotorBasicInfos is empty. A maximum speed of 3000 gives a
                    // scale of 3300, so a drive value of 1.0 shows as 3300.
                    scale = info.IsNormalDs5() ? Convert.ToInt32(info.MotorBasicInfos.Values.First().Maxspeed) * 1.1 : 95.49296585513720;
                    break;
                case 0x0502:
                case 0x7502:
                    // A drive value of 1.5 on a current channel shows as 15, and toDrive turns 15
                    // back into 1.5.
                    scale = 10;
                    break;
            }
            return (float)(toDrive ? value / scale : value * scale);
        }

        internal static VCInfo AddVirtualData(byte axis, int virtualCode, List<double> data, double scale)
        {
            // 速度变化率按相邻两点之差计算，其余按比例换算
            var result = virtualCode == -2
                ? data.Select((v, i) => i == 0 ? 0 : (v - data[i - 1]) * scale).ToList()
                : data.ConvertAll(v => v * scale);
            return new VCInfo { Axis = axis, Channel = virtualCode, Data = result };
        }

        internal static void SampleReset(List<byte> slaves, int sampleAxis)
        {
            slaves.ForEach(slave => InteractiveInterface.WriteSingleRegister(slave, SampleResetAddress, 1));
        }

        internal static void TrigManualMode()
        {
            // The trigger goes to every station from GetAxisList, not to a list passed in by the
            // caller.
            InteractiveInterface.GetAxisList().ForEach(slave => InteractiveInterface.WriteSingleRegister(slave, ManualTriggerAddress, 1));
        }

        /// <summary>软件使能：切换 SvON/SvOFF</summary>
        internal static void SoftEnable(byte slave)
        {
            var state = InteractiveInterface.ReadHoldingRegisters(slave, SoftEnableAddress, 1)[0];
            // Only 1 counts as on. Any other value read from the register switches it to 1.
            InteractiveInterface.WriteSingleRegister(slave, SoftEnableAddress, (ushort)(state == 1 ? 0 : 1));
        }
    }
}
