/*
 * Fills the combo boxes of the sampling set-up screen. Each method builds ItemStruct entries and
 * passes them to Util.InitComboBox, which clears a box before adding, so calling a method again
 * replaces its items. InitSampleMode is the exception: it keeps a box that already has three
 * entries. WaveformCurveComm.GetDeviceInfo and InteractiveInterface.GetAxisList supply the device
 * details and stations, so both hooks must be assigned first.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ServoWaveformCurve.Definition;
using Utility;
using Utility.ServoDataStructure;

namespace ServoWaveformCurve
{
    /// <summary>
    /// 初始化采样配置界面的下拉框
    /// </summary>
    internal static class InitControl
    {
        /// <summary>采样通道：本系列伺服可采样的通道（SampRegConfig.xml）</summary>
        internal static void InitAllComboBox(List<ComboBox> channels)
        {
            var regConfig = new RealRegConfig();
            regConfig.ReadSampRegs();
            // The series is the device type text before the first '-', so "A-B" gives "A", and a
            // type with no '-' is used whole.
            var serial = WaveformCurveComm.GetDeviceInfo().Servotype.Split('-')[0];
            var items = new List<ItemStruct> { new ItemStruct(Lang.Tr("不采样"), 0) };
            // Find returns null when no series name matches, and the boxes then hold only the 0
            // entry.
            var regs = regConfig.Serials.Find(item => item.SerialName == serial);
            if (regs != null)
            {
                regs.Regs.ForEach(reg => items.Add(new ItemStruct(Lang.Tr(reg.Name), reg.Value)));
            }
            channels.ForEach(cbx => Util.InitComboBox(cbx, items));
        }

        internal static void InitSampleMode(ComboBox cbx)
        {
            // Three entries means the box is already filled, so a re-call keeps the current
            // selection; a box with any other count is cleared and refilled.
            if (cbx.Items.Count == 3)
            {
                return;
            }
            Util.InitComboBox(cbx, new List<ItemStruct>
            {
                new ItemStruct(Lang.Tr("连续采样"), (int)SampleMode.Normal),
                new ItemStruct(Lang.Tr("手动触发"), (int)SampleMode.Manual),
                new ItemStruct(Lang.Tr("条件触发"), (int)SampleMode.Trigger),
            });
        }

        /// <summary>轴号：项的值为驱动器在 GetAxisList() 中的位置，名称为站号</summary>
        internal static void InitStationNo(List<ComboBox> stations)
        {
            var slaves = InteractiveInterface.GetAxisList();
            // IndexOf returns the first match, so stations [3, 5] give ID-3 → 0 and ID-5 → 1,
            // while a repeated station number maps both entries to the same index.
            var items = slaves.ConvertAll(slave => new ItemStruct(string.Format("ID-{0}", slave), slaves.IndexOf(slave)));
            stations.ForEach(cbx => Util.InitComboBox(cbx, items));
        }

        internal static void InitSaveConfig(ComboBox cbx)
        {
            var di = WaveformCurveComm.GetDeviceInfo();
            var servoType = di.Servotype;
            // For these two series on the Normal serial type, the file name uses a fixed prefix
            // instead of the device type, so a DS3 gives
            // {StartupPath}/DS3_{Firmversion}_Config.xml.
            if ((di.Servoseries == (int)DeviceInfo.ServoModel.DS3E_L) && (di.SerialNo == (int)DeviceInfo.SerialType.Normal))
            {
                servoType = "DS3E_L";
            }
            if ((di.Servoseries == (int)DeviceInfo.ServoModel.DS3) && (di.SerialNo == (int)DeviceInfo.SerialType.Normal))
            {
                servoType = "DS3";
            }
            object obj = new SaveParaConfig();
            XMLFile.Read(ref obj, string.Format("{0}/{1}_{2}_Config.xml", Application.StartupPath, servoType, di.Firmversion));
            // Every entry gets value 0, so the saved configurations are told apart only by name.
            var items = ((SaveParaConfig)obj).SaveConfig.ConvertAll(item => new ItemStruct(item.Name, 0));
            Util.InitComboBox(cbx, items);
        }

        /// <summary>基频的整数分频</summary>
        internal static void InitSampleFre(ComboBox cbx)
        {
            var natural = WaveformCurveComm.GetDeviceInfo().NaturalFrequency;
            // Name and value are both NaturalFrequency divided by d; with 36000 the list runs
            // 36000, 18000, 9000, 6000, 4000, 3000, 2000, 1000, 500.
            var items = new List<int> { 1, 2, 4, 6, 9, 12, 18, 36, 72 }.ConvertAll(d => new ItemStruct((natural / d).ToString(), natural / d));
            Util.InitComboBox(cbx, items);
        }

        internal static void InitColor(List<Button> buttons, List<Color> colors)
        {
            // The loop stops at the shorter list, so buttons beyond the colour count keep their
            // colour.
            for (var i = 0; i < buttons.Count && i < colors.Count; i++)
            {
                buttons[i].BackColor = colors[i];
            }
        }

        /// <summary>触发条件（P8-22）</summary>
        internal static void InitTriggerConditions(ComboBox cbx)
        {
            Util.InitComboBox(cbx, new List<ItemStruct>
            {
                new ItemStruct(Lang.Tr("上升沿"), 0),
                new ItemStruct(Lang.Tr("下降沿"), 1),
                new ItemStruct(Lang.Tr("高于阈值"), 2),
                new ItemStruct(Lang.Tr("低于阈值"), 3),
            });
        }
    }
}
