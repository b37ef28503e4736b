/*
 * Reads sampled curve data from servo axes and turns it into one series of doubles per channel.
 * ProcessSampleData groups the configured channels by axis into ChannelConfigAndData objects whose
 * SumLength is the byte size of one sample record. ReadData reads each axis's byte count from
 * register 0x1F16 and then that many bytes from SampleAddress into RawData. CalcCurveData slices
 * RawData into records and channels, converts each slice by the type encoded in its channel code,
 * and scales selected codes. GetOffset follows the counter in register 0x1F13 across calls.
 */
using System;
using System.Collections.Generic;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;

namespace ServoNetworkDebug.QuickAdjusting.Monitor
{
    internal class CurveData
    {
        /// <summary>
        /// Stored as Address in every ChannelConfigAndData built by ProcessSampleData; ReadData
        /// starts its raw sample read there.
        /// </summary>
        const ushort SampleAddress = 0x4000;
        /// <summary>
        /// 时间戳:读取的数据是程序计数的次数，1个数值增加代表1000ns
        /// </summary>
        internal static int CurrentTime(Servo servo, byte axisNo)
        {
            short val;
            // The register is read as a signed short and returned without a ushort cast, so
            // readings of 0x8000 and above come back negative; GetOffset compares successive
            // readings.
            servo.Read(axisNo, 0x1F13, out val);
            return val;
        }

        public static int GetByteNum(Servo servo, byte axisNo)
        {
            short val;
            servo.Read(axisNo, 0x1F16, out val);
            // The ushort cast gives a range of 0 to 65535 bytes, so a raw -2 reads as 65534.
            return (ushort)val;
        }

        public static SampleStat GetStat(Servo servo, byte axisNo)
        {
            short val;
            servo.Read(axisNo, 0x1F15, out val);
            // The raw register value is cast straight to SampleStat, so a value with no matching
            // member still yields an enum value.
            return (SampleStat)val;
        }

        public static SampleDataType GetDataTypeByChannelType(short type)
        {
            // The top four bits of the 16-bit channel code pick the type: 0x7301 >> 12 is 7, which
            // gives IQ24, and 0x0301 gives 0, which gives FLOAT. The shift is arithmetic on a
            // short, so a code with the top bit set becomes negative and falls to the default.
            int datat = type >> 12;
            switch (datat)
            {
                case 0:
                    return SampleDataType.FLOAT;
                case 1:
                    return SampleDataType.INT32;
                case 2:
                    return SampleDataType.UINT32;
                case 3:
                    return SampleDataType.DOUBLE;
                case 4:
                    return SampleDataType.INT64;
                case 5:
                    return SampleDataType.UINT64;
                case 6:
                    return SampleDataType.IQ16;
                case 7:
                    return SampleDataType.IQ24;
                case 8:
                    return SampleDataType.IQ31;
                default:
                    return SampleDataType.FLOAT;
            }
        }
        /// <summary>
        /// 数据类型的长度
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int GetLengthByDataType(SampleDataType type)
        {
            // Byte width of one value: 8 for DOUBLE, INT64 and UINT64, and 4 for every other type,
            // including the default.
            switch (type)
            {
                case SampleDataType.FLOAT:
                    return 4;
                case SampleDataType.INT32:
                    return 4;
                case SampleDataType.UINT32:
                    return 4;
                case SampleDataType.DOUBLE:
                    return 8;
                case SampleDataType.INT64:
                    return 8;
                case SampleDataType.UINT64:
                    return 8;
                case SampleDataType.IQ16:
                    return 4;
                case SampleDataType.IQ24:
                    return 4;
                case SampleDataType.IQ31:
                    return 4;
                default:
                    return 4;
            }
        }

        /// <summary>
        /// byte数组转为相应的数据
        /// </summary>
        /// <param name="res"></param>
        /// <param name="bs"></param>
        /// <param name="type"></param>
        public static void ByteConvert(out object res, byte[] bs, SampleDataType type)
        {
            // Reads from offset 0 in the machine's byte order, so bs must hold at least the type's
            // width or BitConverter throws. The result is boxed into res so that ConvertData can
            // treat all types alike.
            switch (type)
            {
                case SampleDataType.FLOAT:
                    res = BitConverter.ToSingle(bs, 0);
                    return;
                case SampleDataType.INT32:
                    res = BitConverter.ToInt32(bs, 0);
                    return;
                case SampleDataType.UINT32:
                    res = BitConverter.ToUInt32(bs, 0);
                    return;
                case SampleDataType.DOUBLE:
                    res = BitConverter.ToDouble(bs, 0);
                    return;
                case SampleDataType.INT64:
                    res = BitConverter.ToInt64(bs, 0);
                    return;
                case SampleDataType.UINT64:
                    res = BitConverter.ToUInt64(bs, 0);
                    return;
                case SampleDataType.IQ16:
                    res = Iq16(bs);
                    return;
                case SampleDataType.IQ24:
                    res = Iq24(bs);
                    return;
                case SampleDataType.IQ31:
                    res = Iq31(bs);
                    return;
                default:
                    res = BitConverter.ToSingle(bs, 0);
                    return;
            }
        }
        /// <summary>
        /// Iq24 顶格格式转换浮点数
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        private static double Iq24(byte[] bs)
        {
            // Signed 32-bit fixed point with 24 fractional bits: 16777216 gives 1.0 and -8388608
            // gives -0.5.
            int val = BitConverter.ToInt32(bs, 0);
            return val / Math.Pow(2, 24);
        }
        /// <summary>
        /// Iq31 顶格格式转换浮点数
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        private static double Iq31(byte[] bs)
        {
            // With 31 fractional bits the result lies in [-1, 1); 0x40000000 gives 0.5.
            int val = BitConverter.ToInt32(bs, 0);
            return val / Math.Pow(2, 31);
        }
        /// <summary>
        /// Iq16 顶格格式转换浮点数
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        private static double Iq16(byte[] bs)
        {
            // With 16 fractional bits, 98304 gives 1.5.
            int val = BitConverter.ToInt32(bs, 0);
            return val / Math.Pow(2, 16);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="servo"></param>
        /// <param name="channelConfig"></param>
        public static void ReadData(Servo servo,List<ChannelConfigAndData> channelConfig)
        {
            // Axes in servo.AxisList that have no entry in channelConfig, or that report zero
            // bytes, are skipped and keep their previous RawData. FindIndex uses the first entry
            // for an axis.
            servo.AxisList.ForEach(axisNo =>
            {
                var index = channelConfig.FindIndex(item => item.Axis == axisNo);
                if (index == -1)
                {
                    return;
                }
                var byteNum = GetByteNum(servo, axisNo);
                if (byteNum == 0)
                {
                    return;
                }
                var item = channelConfig[index];
                short[] res;
                // The read counts 16-bit words, so byteNum is halved: 200 bytes read 100 words,
                // and an odd count such as 7 reads 3 words, dropping the last byte.
                servo.Read(axisNo, item.Address, (ushort)(byteNum / 2), out res);
                item.RawData = DataAlgorithm.ShortArrayToByteArray(res);
            });
        }
       

        /// <summary>
        /// 初始化指令数据:计算数据以节省计算量
        /// </summary>
        /// <param name="axisNos">已设置通道的信息</param>
        /// <param name="channelConfig"></param>
        /// <returns></returns>
        public static List<ChannelConfigAndData> ProcessSampleData(List<byte> axisNos, List<ChannelConfigInfo> channelConfig)
        {
            // An axis with no configured channel produces no entry, so the result can be shorter
            // than axisNos; it follows the order of axisNos.
            var tmpList = new List<ChannelConfigAndData>();
            axisNos.ForEach(axisNo =>
            {
                var tmpChannelConfig = channelConfig.FindAll(item => item.AxisConfig == axisNo);
                if (tmpChannelConfig.Count == 0)
                {
                    return;
                }
                // Sorting by TotalIndex fixes the order in which CalcCurveData slices each record,
                // and PartIndex stores each channel's position in that order, which
                // GetCurveDataList relies on. SumLength is the record size: byte lengths 4, 4 and
                // 8 give 16.
                tmpChannelConfig.Sort((a, b) => a.TotalIndex.CompareTo(b.TotalIndex));
                int sum = 0;
                for (int i = 0; i < tmpChannelConfig.Count; i++)
                {
                    tmpChannelConfig[i].PartIndex = i;
                    sum += tmpChannelConfig[i].ByteLength;
                }
                var tmpChannel = new ChannelConfigAndData
                {
                    Axis = axisNo,
                    ChannelConfig = tmpChannelConfig,
                    SumLength = sum,
                    Address = SampleAddress,
                    LastIndex = 0,
                    CurrentIndex = 0
                };
                tmpList.Add(tmpChannel);
            });
            return tmpList;
        }
    }

    /// <summary>
    /// Per-axis sampling state: the sorted channel list, the raw bytes last read for the axis, and
    /// the decoded series.
    /// </summary>
    internal class ChannelConfigAndData
    {
        /// <summary>
        /// One list of values per channel, kept in ChannelConfig order so that a channel's
        /// PartIndex selects its list; rebuilt on every CalcCurveData call.
        /// </summary>
        private List<List<double>> _curveDataList = new List<List<double>>();
        internal int Axis;
        internal ushort Address;
        /// <summary>
        /// LastIndex and CurrentIndex hold the previous and the latest counter readings used by
        /// GetOffset.
        /// </summary>
        internal int LastIndex;
        internal int CurrentIndex;
        internal int SumLength;
        internal List<ChannelConfigInfo> ChannelConfig;
        internal byte[] RawData;

        internal bool IsExistChannel(int index)
        {
            return ChannelConfig.Exists(tmp => tmp.TotalIndex == index);
        }

        /// <summary>
        /// Maps a TotalIndex to its PartIndex and returns that channel's series. Check
        /// IsExistChannel first, because an absent index makes FindIndex return -1 and the list
        /// indexer then throws.
        /// </summary>
        internal List<double> GetCurveDataList(int index)
        {
            var dataindex = ChannelConfig.FindIndex(tmp => tmp.TotalIndex == index);
            int i = this.ChannelConfig[dataindex].PartIndex;
            return this._curveDataList[i];
        }

        /// <summary>
        /// 对采样获得的数据进行处理
        /// </summary>
        internal void CalcCurveData(Servo servo)
        {
            // The lists are recreated before the early return, so after a call with SumLength 0
            // every channel has an empty series.
            _curveDataList = new List<List<double>>();
            for (int i = 0; i < ChannelConfig.Count; i++)
            {
                _curveDataList.Add(new List<double>());
            }
            int[] lengthre;
            GetDataProcessParams(out lengthre);
            if (SumLength == 0)
            {
                return;
            }
            // Only whole records are decoded: 50 bytes with SumLength 16 give 3 records, and the
            // last 2 bytes are ignored. RawData must already have been filled by
            // CurveData.ReadData.
            for (int i = 0; i < RawData.Length / SumLength; i++)
            {
                for (int j = 0; j < ChannelConfig.Count; j++)
                {
                    if (i * SumLength + lengthre[j] <= RawData.Length)
                    {
                        // lengthre[j] is where channel j ends inside a record, so its bytes start
                        // ByteLength earlier. With lengths 4, 4 and 8, channel 2 of record 2 ends
                        // at 32 + 16 = 48 and starts at 40.
                        int index = i * SumLength + lengthre[j];
                        var buf = new byte[ChannelConfig[j].ByteLength];
                        Array.Copy(RawData, index - ChannelConfig[j].ByteLength, buf, 0, buf.Length);
                        ConvertData(buf, j);
                    }
                }
            }
            // Scaling runs only after every channel has been decoded and rounded.
            SecondaryProcessData(servo);
        }

        private void SecondaryProcessData(Servo servo)
        {
            ServoDataStructure.DeviceInfo info = servo.ServoInfo;
            // MotorBasicInfos must have an entry for this axis.
            int conMaxspeed = Convert.ToInt32(info.MotorBasicInfos[(byte)this.Axis].Maxspeed);
            // Speed-type channels are scaled by 1.1 times the motor's maximum speed when
            // IsNormalDs5 is true, and by a fixed factor otherwise; with Maxspeed 3000, a sample
            // of 0.5 becomes 1650. The Maxspeed lookup above runs on both paths, so the axis entry
            // is needed even when the fixed factor is used.
            double val = info.IsNormalDs5() ? conMaxspeed * 1.1 : 95.49296585513720;
            for (int i = 0; i < ChannelConfig.Count; i++)
            {
                // The two code sets tested here share no member, so each channel is scaled at most
                // once.
                if (ChannelConfig[i].ChannelConfig== 0x0301 ||
                    ChannelConfig[i].ChannelConfig == 0x0302 ||
                    ChannelConfig[i].ChannelConfig == 0x0307 ||
                    ChannelConfig[i].ChannelConfig == 0x0320 ||
                    ChannelConfig[i].ChannelConfig == 0x7301 ||
                    ChannelConfig[i].ChannelConfig == 0x7302 ||
                    ChannelConfig[i].ChannelConfig == 0x7320 ||
                    ChannelConfig[i].ChannelConfig == 0x0628)
                {
                  
                    for (int j = 0; j < _curveDataList[i].Count; j++)
                    {
                        _curveDataList[i][j] = _curveDataList[i][j] * val;
                    }                   
                }
                if (ChannelConfig[i].ChannelConfig == 0x0502 ||//电流相关
                    ChannelConfig[i].ChannelConfig == 0x7502)
                {                 
                    for (int j = 0; j < _curveDataList[i].Count; j++)
                    {
                        // Values in these channels are multiplied by 10, so 1.2345 becomes 12.345.
                        _curveDataList[i][j] = _curveDataList[i][j] * 10;
                    }                    
                }
            }
        }

        private void ConvertData(byte[] buf, int index)
        {
            object res;
            // The type comes from the channel code's top four bits while buf is sized by
            // ByteLength, so ByteLength must be at least that type's width.
            CurveData.ByteConvert(out res, buf, CurveData.GetDataTypeByChannelType(ChannelConfig[index].ChannelConfig));
            double val2;
            // The boxed value reaches double through its string form. A failed parse or NaN is
            // stored as 0, and every value is rounded to 4 decimals, so 1.234567 is stored as
            // 1.2346.
            if (double.TryParse(res.ToString(), out val2))
            {
                if (double.IsNaN(val2))
                {
                    val2 = 0;
                }
            }
            else
            {
                val2 = 0;
            }
            _curveDataList[index].Add(Math.Round(val2, 4));
        }

        /// <summary>
        /// Builds running totals of the channels' byte lengths, turning 4, 4, 8 into 4, 8, 16: the
        /// end offset of each channel within one record.
        /// </summary>
        private void GetDataProcessParams(out int[] lengthre)
        {
            var ints = new int[ChannelConfig.Count];
            for (int i = 0; i < ChannelConfig.Count; i++)
            {
                ints[i] = ChannelConfig[i].ByteLength;
            }
            lengthre = new int[ints.Length];
            Array.Copy(ints, 0, lengthre, 0, ints.Length);
            for (int i = 1; i < lengthre.Length; i++)
            {
                lengthre[i] += lengthre[i - 1];
            }
        }

        /// <summary>
        /// Returns how far the device counter moved since the previous call and stores the new
        /// reading. When the reading is lower than the last one, times / maxCount (integer
        /// division) is added: last 100, current 40, times 1000 and maxCount 4 give 40 + 250 - 100
        /// = 190. maxCount is divided by only in that branch, where zero throws.
        /// </summary>
        internal int GetOffset(Servo servo, int times, int maxCount)
        {
            CurrentIndex = CurveData.CurrentTime(servo, (byte)Axis);
            var offset = CurrentIndex < LastIndex ? (CurrentIndex + times / maxCount - LastIndex) : (CurrentIndex - LastIndex);
            LastIndex = CurrentIndex;
            return offset;
        }
    }
}
