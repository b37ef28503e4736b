/*
 * Keeps the sampling setup of a group of servo slaves in one Config and moves it between combo
 * boxes, the drives' parameters and an XML history file. SetChannel and SetTriggerChannel turn a
 * combo selection into a channel code and write it through SamplingChannel to one slave, with 0
 * going to the others, then read the parameter back into the parameter cache. WriteSample pushes a
 * whole Config as P8-00 to P8-23 parameters, and RefreshSaveConfig reads those parameters back
 * into SaveConfig. JudgeVirtualChannel adds host-computed curves tagged -770, -769 or -2, codes
 * that SamplingChannel and WriteSample send to the drive as 0. SaveToFile stores SaveConfig by
 * name in a capped, newest-first list.
 */
using Utility;
using Utility.ServoDataStructure;
using ServoWaveformCurve.Definition;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace ServoWaveformCurve
{
    /// <summary>
    /// 临时保存采样配置信息 and 采样数据
    /// </summary>
    public class SampleConfig
    {
        #region property
        public bool InitSampConfig;
        public List<List<double>> DataSampled;//采样数据，保存原始数据列表
        //采样配置信息
        public Config SaveConfig = new Config();
        #endregion

        /// <summary>
        /// 通道配置
        /// </summary>
        /// <param name="slaveAdd">伺服轴station num</param>
        /// <param name="cbx">配置的采样通道</param>
        /// <param name="axis">选择的采样轴station num</param>
        /// <param name="index">输入通道值的index</param>
        public void SetChannel(List<byte> slaveAdd, ComboBox cbx, int axis, int index)
        {
            // Skips all register traffic when no port is open, or when the combo still shows the
            // stored name for this slot on the same axis. The stored name comes from
            // RefreshChannelInfo, so this check compares display text, not codes.
            if (!InteractiveInterface.IsSerialPortOpen() || (cbx.Text == SaveConfig.SamplingChannal[index] && axis == SaveConfig.ChannelStationNo[index]))
            {
                return;
            }
            // The parameter item is taken before the try so the finally block can read that same
            // parameter back even when writing fails.
            var rpi = CurveUtility.ChannelParaData(cbx, index);
            try
            {
                CurveAcquisition.CurveCollection.Instance.HasChart = new[] { false, false, false, false };
                InteractiveInterface.LogReset("配置通道\n");
                if (!String.IsNullOrEmpty(cbx.Text))
                {
                    // GetChannelVal throws on text that is neither an item name nor hex, and that
                    // exception lands in the catch below. The code SamplingChannel returns is the
                    // one stored, so a virtual code stays in the config even though 0 was written.
                    SaveConfig.ChannelConfig[index] = SamplingChannel(slaveAdd, GetChannelVal(cbx), axis, rpi);
                    SaveConfig.ChannelStationNo[index] = (short)axis;
                }
                else
                {
                    Util.ShowInfoMsg(Lang.Tr("设定值不能为空，请重新设置！"));
                }
            }
            catch (Exception)
            {
                Util.ShowErrMsg(Lang.Tr("通道配置错误，请检查输入通道的配置值。"));
            }
            finally
            {
                // Runs on success and failure alike: the slot parameter is read back from each
                // slave into the cache, so the shown value matches the drive, and Notify is then
                // called.
                slaveAdd.ForEach((slave) =>
                {
                    var val = new ServoParaVal(rpi.SerialNumber, 0);
                    val = InteractiveInterface.ReadSingleParam(slave, val);
                    InteractiveInterface.UpdateSingleParams(slave, val);
                });
                InteractiveInterface.Notify();
            }
        }
        /// <summary>
        /// 触发通道配置
        /// </summary>
        /// <param name="slaveAdds"> </param>
        /// <param name="cbx">配置的触发通道</param>
        /// <param name="axis">选择的采样轴station num</param>
        public void SetTriggerChannel(List<byte> slaveAdds, ComboBox cbx, int axis)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
                return;
            try
            {
                if (!String.IsNullOrEmpty(cbx.Text))
                {
                    var channel = GetChannelVal(cbx);
                    // Returning here from inside the try still runs the finally block, so an
                    // unchanged trigger channel still re-reads P8-19 from every slave and calls
                    // Notify.
                    if (channel == SaveConfig.TriggerChannel)
                    {
                        return;
                    }
                    CurveAcquisition.CurveCollection.Instance.HasChart = new[] { false, false, false, false };
                    InteractiveInterface.LogReset("配置通道\n");
                    SaveConfig.TriggerChannel = SamplingChannel(slaveAdds, channel, axis,InteractiveInterface.GetParamInfo("P8-19"));
                }
                else
                {
                    Util.ShowInfoMsg(Lang.Tr("设定值不能为空，请重新设置！"));
                }
            }
            catch (Exception)
            {
                Util.ShowErrMsg(Lang.Tr("通道配置错误，请检查输入通道的配置值。"));
            }
            finally
            {
                slaveAdds.ForEach((slaveAdd) =>
                {
                    var val = new ServoParaVal("P8-19", 0);
                    val = InteractiveInterface.ReadSingleParam(slaveAdd, val);
                    InteractiveInterface.UpdateSingleParams(slaveAdd, val);
                });
                InteractiveInterface.Notify();
            }
        }
        /// <summary>
        /// Writes the code to data's Modbus address on the slave whose position in slaveAdd equals
        /// axis, writes 0 on every other slave, and mirrors each write into the cache. axis is a
        /// list index, not a station address, so an axis matching no index gives every slave 0.
        /// </summary>
        internal short SamplingChannel(List<byte> slaveAdd, short writeVal, int axis, RealParaItem data)
        {
            var channel = ((writeVal == -770 || writeVal == -2 || writeVal == -769) ? (short)0 : writeVal);
            //设置通道
            slaveAdd.ForEach(slave =>
            {
                short val = slaveAdd.IndexOf(slave) == axis ? channel : (short)0;
                //修改MODBUS
                InteractiveInterface.WriteSingleRegister(slave, data.ModbusAddress, (ushort)val);
                InteractiveInterface.UpdateSingleParams(slave, new ServoParaVal(data.SerialNumber, val));
            });
            return writeVal;
        }
        /// <summary>
        /// 从下拉框读取通道值
        /// </summary>
        /// <param name="cbx"></param>
        /// <returns></returns>
        internal static short GetChannelVal(ComboBox cbx)
        {
            // Names in the combo map to their item value; any other text is read as hexadecimal,
            // e.g. typed 4452 gives 17490 (0x4452).
            return CurveUtility.IsExistNameInComboBox(cbx) ? (short)cbx.GetComboBoxItemValue(cbx.Text) : short.Parse(cbx.Text, NumberStyles.HexNumber);
        }
        /// <summary>
        /// 判断是否需要添加虚轴通道
        /// </summary>
        /// <param name="channelConfig"></param>
        /// <param name="data"></param>
        /// <param name="virtualDataList"></param>
        public void JudgeVirtualChannel(ChannelConfigInfo channelConfig, List<double> data, List<VCInfo> virtualDataList)
        {
            // Only these channel codes get a derived curve; every other code returns without
            // touching virtualDataList.
            switch (channelConfig.ChannelConfig)
            {
                case 17490://速度反馈平均值不进行归一化，需要调整到额定值条件下。
                case 17412://位置反馈微分不进行归一化，需要调整到额定值条件下。
                case 5684://位置指令，转化为指令端速度
                case 1604://位置指令，转化为指令端速度
                case 29442:
                case 770:
                case 17409:
                case 17410:
                    break;
                default:
                    return;
            }
            var axis = (byte)channelConfig.AxisConfig;
            // Scale factors come from the sample frequency text. For example, SamplingFre "1000"
            // with Feedprecision 10000 gives period 60000, perDeltaPos 6 and perDeltaVel 1.0.
            // perDeltaPosOut also multiplies in the axis gear ratio. Convert.ToInt32 throws on
            // non-integer text.
            var period = Convert.ToInt32(SaveConfig.SamplingFre) * 60;
            var devInfo = WaveformCurveComm.GetDeviceInfo();
            var perDeltaPos = period / Convert.ToDouble(devInfo.MotorBasicInfos[axis].Feedprecision);
            var perDeltaPosOut = perDeltaPos * WaveformCurveComm.GetGearRatio(axis);
            var perDeltaVel = Convert.ToInt32(SaveConfig.SamplingFre) / 1000.0;
            //速度平均值和位置差分，增加一个虚拟通道数据
            if (channelConfig.ChannelConfig == 17490)
            {
                // Each accepted code adds exactly one curve. 17490 and 17412 give -770; 1604,
                // 5684, 17409 and 17410 give -769; 29442 and 770 give -2. Only 17490, 1604 and
                // 5684 use the gear-scaled factor.
                virtualDataList.Add(CurveUtility.AddVirtualData(axis, -770, data, perDeltaPosOut));
            }
            //计算指令端速度值
            if (channelConfig.ChannelConfig == 1604 || channelConfig.ChannelConfig == 5684)
            {
                virtualDataList.Add(CurveUtility.AddVirtualData(axis, -769, data, perDeltaPosOut));
            } 
            if (channelConfig.ChannelConfig == 17409 || channelConfig.ChannelConfig == 17410)
            {
                virtualDataList.Add(CurveUtility.AddVirtualData(axis, -769, data, perDeltaPos));
            }
            if (channelConfig.ChannelConfig == 17412)
            {
                virtualDataList.Add(CurveUtility.AddVirtualData(axis, -770, data, perDeltaPos));
            }
            if (channelConfig.ChannelConfig == 29442 || channelConfig.ChannelConfig == 770)
            {
                virtualDataList.Add(CurveUtility.AddVirtualData(axis, -2, data, perDeltaVel));
            }
        }
        /// <summary>
        /// 保存采样配置信息
        /// </summary>
        public void WriteSample(List<byte> slaveAdds, Config config)
        {
            var device = WaveformCurveComm.GetDeviceInfo();
            // Each slave gets its own parameter block, written and then cached. slaveIndex is its
            // position in slaveAdds, which is what ChannelStationNo and SampleAxis are compared
            // with.
            slaveAdds.ForEach(slaveAdd =>
                {
                    List<ServoParaVal> val = new List<ServoParaVal>();
                    var slaveIndex = slaveAdds.IndexOf(slaveAdd);
                    //保存采样信息
                    for (var i = 0; i < 16; i++)
                    {
                        // A slot writes its channel only to the slave at the position in ChannelStationNo,
                        // and negative (host-side derived) codes are written as 0.
                        var chan = config.ChannelStationNo[i] != slaveIndex||config.ChannelConfig[i]<0 ? 0 : config.ChannelConfig[i];
                        // Slot i maps to a parameter through two-digit formatting, e.g. i 7 gives
                        // P8-07.
                        val.Add(new ServoParaVal(String.Format("P8-{0:D2}", i), chan));
                    }
                    // Only the sample-axis slave gets the chosen mode and every other slave gets
                    // 1. RefreshSaveConfig relies on this to find the sample axis again.
                    val.Add(new ServoParaVal("P8-16", config.SampleAxis != slaveIndex ? 1 : config.SamplingMode));
                    // The frequency is stored as a divider of the device's natural frequency;
                    // RefreshSaveConfig divides the other way to recover SamplingFre.
                    val.Add(new ServoParaVal("P8-17", device.NaturalFrequency /Int32.Parse( config.SamplingFre)));
                    val.Add(new ServoParaVal("P8-19", config.TriggerChannel)); 
                    // An empty threshold is replaced with "0" in the caller's config itself, so
                    // the change outlasts this call.
                    if (string.IsNullOrEmpty(config.TriggerThreshold))
                    config.TriggerThreshold = "0";
                    var triggersec = GetTriggerThreshold(config.TriggerChannel, config.TriggerThreshold);
                    val.Add(new ServoParaVal("P8-20", triggersec[0]));
                    val.Add(new ServoParaVal("P8-21", triggersec[1]));
                    val.Add(new ServoParaVal("P8-22", config.TriggerCondition));
                    // P8-23 is written only when IsLaterVersion("3220") returns false.
                    if (!InteractiveInterface.IsLaterVersion("3220"))
                    {
                        val.Add(new ServoParaVal("P8-23", Convert.ToInt32(config.SamplingRatio)));
                    }
                    InteractiveInterface.WriteMultParam(slaveAdd, val);
                    InteractiveInterface.UpdateMultParams(slaveAdd, val);
                });
            // P8-18 is written in a second pass, after every block, with one value computed from
            // the whole slave list, so all slaves get the same count.
            slaveAdds.ForEach(slaveAdd =>
                {
                    var val= new List<ServoParaVal>(){new ServoParaVal("P8-18",CurveUtility.MaxTimesByChannel(slaveAdds,config.SamplingNum))};
                    InteractiveInterface.WriteMultParam(slaveAdd, val);
                    InteractiveInterface.UpdateMultParams(slaveAdd, val);
                });
            // Only the channel codes are copied into SaveConfig; the other fields of config are
            // not taken over.
            SaveConfig.ChannelConfig = config.ChannelConfig;
        }
        /// <summary>
        /// Converts the threshold text into the channel's raw units and packs it into bytes for the
        /// channel's data type. It then splits the first four bytes into two Int16 words at offsets
        /// 0 and 2, in machine byte order. float.Parse uses the current culture.
        /// </summary>
        internal static short[] GetTriggerThreshold(short channel, string val)
        {
            //将触发阈值，转换为采样通道的数据格式
            var tempFloat = CurveUtility.ConvertSampleData(float.Parse(val), channel, true);
            var result = CurveData.GetByteVals(tempFloat, CurveData.GetDataTypeByChannelType(channel));     
            return  new[] { BitConverter.ToInt16(result, 0), BitConverter.ToInt16(result, 2) };
        }
        public void SaveToFile(string str)
        {
            var val = new SaveParaConfig();
            object obj = new SaveParaConfig();
            if (File.Exists(str))
            {
                // An existing file that doesn't read back as a SaveParaConfig ends the save
                // without writing.
                XMLFile.Read(ref obj, str);
                val = obj as SaveParaConfig;
                if (val == null)
                {
                    return;
                }
                // Keeps the history at most 20 entries by dropping the oldest, the last one,
                // before a new name is added.
                if (val.SaveConfig.Count == 20 && !val.SaveConfig.Exists(c => c.Name == SaveConfig.Name))
                {
                    val.SaveConfig.RemoveAt(val.SaveConfig.Count - 1);
                }
                // A config with the same name replaces its entry and keeps that position, while a
                // new name goes to the front, so the list runs newest first. For example, with 20
                // entries and a new name, the last entry is dropped and the new one becomes first,
                // leaving 20.
                for (var i = 0; i < val.SaveConfig.Count; i++)
                {
                    if (val.SaveConfig[i].Name != SaveConfig.Name) continue;
                    val.SaveConfig.RemoveAt(i);
                    val.SaveConfig.Insert(i, SaveConfig);
                    XMLFile.Write(val, str);
                    return;
                }
                val.SaveConfig.Insert(0, SaveConfig);
                XMLFile.Write(val, str);
                return;
            }
            // With no file yet, a fresh list holding only SaveConfig is written.
            val.SaveConfig.Insert(0, SaveConfig);
            XMLFile.Write(val, str);
        }
        internal void RefreshSaveConfig(List<byte> slaveAdds, List<ComboBox> channel)
        {
            // The name list is filled from the combo texts only when it is empty, so that
            // RefreshChannelInfo can assign by index.
            if (SaveConfig.SamplingChannal.Count == 0)
            {
                SaveConfig.SamplingChannal = channel.ConvertAll(c => c.Text);
            }
            channel.ForEach(item => RefreshChannelInfo(item, channel.IndexOf(item)));
            var device = WaveformCurveComm.GetDeviceInfo();
            slaveAdds.ForEach(slaveAdd =>
            {
                var pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-16");
                // A slave is read when its P8-16 is not 1 or when it is the first slave. Slaves
                // are visited in order, so the last one that qualifies wins. For example, with
                // P8-16 values 1, 2, 1, slave 0 is read and then slave 1 overwrites it, so
                // SampleAxis ends up as 1.
                var isRead = pVal.Value != 1 || slaveAdds.IndexOf(slaveAdd) == 0;
                if (!String.IsNullOrEmpty(pVal.SerialNumber))
                {                    
                    if (isRead)
                    {
                        SaveConfig.SamplingMode = pVal.Value;
                        SaveConfig.SampleAxis = slaveAdds.IndexOf(slaveAdd);
                    }
                }
                pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-17");
                if (!String.IsNullOrEmpty(pVal.SerialNumber))
                {
                    // A zero divider is skipped, so the previous SamplingFre stays instead of
                    // being divided by zero.
                    if (isRead && pVal.Value != 0)
                        SaveConfig.SamplingFre = (device.NaturalFrequency / pVal.Value).ToString();
                }
                pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-18");
                if (!String.IsNullOrEmpty(pVal.SerialNumber))
                {
                    if (isRead)
                        SaveConfig.SamplingNum = pVal.Value.ToString();
                }
                pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-19");
                if (!String.IsNullOrEmpty(pVal.SerialNumber))
                {
                    if (isRead)
                        SaveConfig.TriggerChannel = (short)pVal.Value;
                }
                // The threshold is rebuilt only when both P8-20 and P8-21 exist; CurveUtility
                // joins the two words back into threshold text.
                var tempArray = new short[2];
                pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-20");
                if (!String.IsNullOrEmpty(pVal.SerialNumber))
                {
                    if (isRead)
                    {
                        tempArray[0] = (short)pVal.Value;
                        pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-21");
                        if (!String.IsNullOrEmpty(pVal.SerialNumber))
                        {
                            if (isRead)
                            {
                                tempArray[1] = (short)pVal.Value;
                                SaveConfig.TriggerThreshold = CurveUtility.GetTriggerThreshold(SaveConfig.TriggerChannel, tempArray[0], tempArray[1]);
                            }
                        }
                    }
                }
                pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-22");
                if (!String.IsNullOrEmpty(pVal.SerialNumber))
                {
                    if (isRead)
                        SaveConfig.TriggerCondition = pVal.Value;
                }
                pVal = InteractiveInterface.GetParamVal(slaveAdd, "P8-23");
                if (!String.IsNullOrEmpty(pVal.SerialNumber))
                {
                    if (isRead)
                        SaveConfig.SamplingRatio = pVal.Value.ToString();
                }
            });
        }
        private void RefreshChannelInfo(ComboBox cbx, int i)
        {
            // With no channel codes stored yet, the names are left alone; otherwise i must be a
            // valid index into ChannelConfig.
            if (SaveConfig.ChannelConfig.Count == 0)
            {
                return;
            }
            var val = SaveConfig.ChannelConfig[i];
            RefreshChannelInfo(cbx, val, i);
        }

        public void RefreshChannelInfo(ComboBox cbx, short val, int i)
        {
            var res = CurveUtility.IsExistValueInComboBox(cbx, val);
            // Known codes show their item name. Negative codes show their named item, or the
            // translated 不采样 text when there is none. Any other code shows lowercase hex, e.g.
            // 17490 becomes "4452", which GetChannelVal parses back to 17490.
            SaveConfig.SamplingChannal[i] = res ? cbx.GetComboBoxItemName(val.ToString()) : (val <0 ? (string.IsNullOrEmpty(cbx.GetComboBoxItemName(val))?Lang.Tr("不采样"): cbx.GetComboBoxItemName(val)) : Convert.ToString(val, 16));
        }
    }
}
