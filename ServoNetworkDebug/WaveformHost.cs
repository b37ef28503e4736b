using System;
using System.Collections.Generic;
using System.Linq;
using ServoWaveformCurve;
using ServoWaveformCurve.CurveAcquisition;
using ServoWaveformCurve.Definition;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    /// <summary>
    /// 波形窗口的接入：以扫描到的伺服（站号即从站地址，轴0）实现 ServoWaveformCurve 的通讯接口，并打开波形窗口
    /// </summary>
    internal static class WaveformHost
    {
        /// <summary>读取采样缓存时每次读取的字数</summary>
        private const ushort ReadWords = 100;

        internal static WaveformForm Open(NetworkManager network)
        {
            var servos = network.ServoList;
            // The slave list is fixed when the window opens. Servos added to ServoList later are
            // not offered, though each call still looks its servo up in ServoList.
            var slaves = servos.Keys.Select(key => (byte)key).ToList();
            Func<byte, Servo> servo = slave => servos[slave];
            // The Count check is needed because TrueForAll returns true on an empty list, which
            // would report an open port with no servos.
            InteractiveInterface.IsSerialPortOpen = () => slaves.Count > 0 && slaves.TrueForAll(slave => servo(slave).IsSerialPortOpen);
            InteractiveInterface.GetAxisList = () => new List<byte>(slaves);
            // Enabled only when the word read is exactly 1.
            InteractiveInterface.IsEnable = slave => ReadRegisters(servo(slave), 0x2105, 1)[0] == 1;
            InteractiveInterface.CloseTimer = () => { };
            InteractiveInterface.OpenTimer = () => { };
            InteractiveInterface.LogReset = title => { };
            // Parameter info and firmware version come from the first slave only, so at least one
            // slave is required.
            InteractiveInterface.GetParamInfo = serialNumber => servo(slaves[0]).ParameterInfo.FindParam(serialNumber);
            InteractiveInterface.GetParamVal = (slave, serialNumber) => servo(slave).GetParameterVal(serialNumber, 0);
            InteractiveInterface.IsLaterVersion = version =>
                Convert.ToInt16(servo(slaves[0]).ServoInfo.Firmversion, 16) >= Convert.ToInt16(version, 16);
            InteractiveInterface.ReadHoldingRegisters = (slave, address, count) => ReadRegisters(servo(slave), address, count);
            InteractiveInterface.ReadHoldingRegistersWithAc = (slave, address, count, progress) =>
            {
                var values = new List<short>();
                // Reads run in blocks of at most ReadWords, e.g. count 250 gives 100, 100 and 50.
                // progress gets each block size. A count of 0 reads nothing.
                while (values.Count < count)
                {
                    var num = (ushort)Math.Min(ReadWords, count - values.Count);
                    // The start address moves on by the number of words already read.
                    values.AddRange(ReadRegisters(servo(slave), (ushort)(address + values.Count), num));
                    progress(num);
                }
                return values.ToArray();
            };
            InteractiveInterface.ReadSingleParam = (slave, para) =>
            {
                ServoParaVal value;
                servo(slave).Read(0, para, out value);
                return value;
            };
            InteractiveInterface.UpdateSingleParams = (slave, para) => servo(slave).UpdatePara(0, para);
            InteractiveInterface.WriteSingleRegister = (slave, address, value) => servo(slave).Write(0, address, (short)value);
            InteractiveInterface.WriteMultParam = (slave, paras) => servo(slave).Write(0, paras);
            InteractiveInterface.UpdateMultParams = (slave, paras) => servo(slave).UpdatePara(0, paras);
            InteractiveInterface.Notify = () =>
            {
                // 重新读取所有伺服的P8参数，再通知界面刷新
                slaves.ForEach(slave =>
                {
                    // P8-00 to P8-23 are read on axis 0. The cache is updated only when the read
                    // returns values, but RefreshUI is raised either way.
                    var p8 = Enumerable.Range(0, 24).Select(i => new ServoParaVal(string.Format("P8-{0:D2}", i), 0)).ToList();
                    string errMsg;
                    var values = servo(slave).Read(0, p8, out errMsg);
                    if (values != null)
                    {
                        servo(slave).UpdatePara(0, values);
                    }
                });
                NotifyManager.RefreshUI.Notify(null, EventArgs.Empty);
            };
            WaveformCurveComm.GetDeviceInfo = () =>
            {
                var first = servo(slaves[0]).ServoInfo;
                var info = new DeviceInfo
                {
                    Servotype = first.Servotype,
                    ServoModelVal = first.ServoModelVal,
                    Servoseries = first.Servoseries,
                    SerialNo = first.SerialNo,
                    Firmversion = first.Firmversion,
                    NaturalFrequency = first.NaturalFrequency,
                    MotorBasicInfos = new Dictionary<byte, MotorBasicInfo>()
                };
                // Motor info is keyed by slave address and always taken from axis 0.
                slaves.ForEach(slave => info.MotorBasicInfos[slave] = servo(slave).ServoInfo.MotorBasicInfos[0]);
                return info;
            };
            WaveformCurveComm.GetGearRatio = slave =>
            {
                double pulses;
                servo(slave).GetPulsePerRevolutionNum(0, out pulses);
                // No pulse count gives ratio 1 instead of a division by zero. Feedprecision
                // "10000" with 5000 pulses gives 2.
                return pulses == 0 ? 1 : double.Parse(servo(slave).ServoInfo.MotorBasicInfos[0].Feedprecision) / pulses;
            };

            // ParaConfig registers itself at its Load, which may come while the window is built
            WaveformForm form = null;
            // form is read when the handler runs, not when it is made, so the handler can exist
            // before the form does.
            EventHandler refresh = (s, e) => form.Para.ModbusRead_OnEvent(s, e);
            WaveformCurveComm.AddNotifyManager = () => NotifyManager.RefreshUI.OnEvent += refresh;
            form = new WaveformForm();
            form.FormClosed += (s, e) =>
            {
                // Unsubscribed so a closed form no longer gets refresh calls.
                NotifyManager.RefreshUI.OnEvent -= refresh;
                // ParaConfig's timer skips its drive polling while Enabled is false.
                CurveCollection.Instance.Enabled = false;
            };
            // InitSampConfig makes ParaConfig read the settings from the drives instead of showing
            // a saved configuration.
            CurveCollection.Instance.Config = new SampleConfig { InitSampConfig = true };
            CurveCollection.Instance.Enabled = true;
            form.Show();
            return form;
        }

        private static short[] ReadRegisters(Servo servo, ushort address, ushort count)
        {
            short[] values;
            servo.Read(0, address, count, out values);
            return values;
        }
    }
}
