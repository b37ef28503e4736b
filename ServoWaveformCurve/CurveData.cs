/*
 * Static helpers that read the sample state and sample buffers from servo drives through
 * holding-register reads and turn the raw bytes into values. ProcessSampleData groups the
 * configured channels by axis into ChannelConfigAndData entries with a summed byte length and a
 * start address. ReadData then fills each entry's RawData from that address. The conversion
 * helpers map a channel type code to a data type and a byte length, and decode or encode single
 * values, including the IQ16, IQ24 and IQ31 fixed-point formats. The remaining readers each return
 * one register from a fixed address.
 */
namespace ServoWaveformCurve
{
    using System;
    using System.Collections.Generic;

    using Utility;
    using System.Windows.Forms;
    using ZedGraph;

    using ServoWaveformCurve.Definition;

    /// <summary>
    /// 曲线数据
    /// </summary>
    class CurveData
    {
        #region 全局变量

        public enum TriggerValType
        {
            Float = 0,
            Int,
            Uint,

        }

        /// <summary>
        /// Every entry built by ProcessSampleData starts at this address, and ReadData reads from
        /// the entry's Address.
        /// </summary>
        private const ushort SampleAddress = 0x4000; // 0x4000

        #endregion

        #region 读取数据
        /// <summary>
        /// Reads one holding register from a fixed address and returns its first element.
        /// </summary>
        internal static int CurrentTime(byte slaveAdd)
        {
            var res = InteractiveInterface.ReadHoldingRegisters(slaveAdd, 0x1F13, 1);

            return res[0];
        }

        public static int GetSampleChannel(byte slaveAdd)
        {
            var res = InteractiveInterface.ReadHoldingRegisters(slaveAdd, 0x1F17, 1);
            return res[0];
        }

        public static int GetByteNum(byte slaveAdd)
        {
            var res = InteractiveInterface.ReadHoldingRegisters(slaveAdd, 0x1F16, 1);
            // The ushort cast keeps the returned count within 0..65535.
            return (ushort)res[0];
        }

        /// <summary>
        /// 获取采样状态
        /// </summary>
        /// <returns></returns>
        public static SampleStat GetStat(byte slaveAdd)
        {
            var res = InteractiveInterface.ReadHoldingRegisters(slaveAdd, 0x1F15, 1);
            // The cast is not range-checked, so a register value with no matching member gives an
            // unnamed SampleStat value.
            return (SampleStat)res[0];
        }
        #endregion
        #region 数据转换
        // 获取byte数组
        internal static byte[] GetByteVals(float val, SampleDataType type)
        {
            // Every case assigns bytes, so this empty array is never returned.
            var bytes = new byte[] { };
            switch (type)
            {
                case SampleDataType.FLOAT:
                    // BitConverter writes in the machine's byte order, so the result matches what
                    // ByteConvert reads back on the same machine.
                    bytes = BitConverter.GetBytes(val);
                    break;
                case SampleDataType.INT32:
                    // The integer casts truncate toward zero, so 2.9f becomes 2.
                    bytes = BitConverter.GetBytes((int)val);
                    break;
                case SampleDataType.UINT32:
                    bytes = BitConverter.GetBytes((uint)val);
                    break;
                case SampleDataType.IQ16:
                    // Inverse of Iq16: 1.5 times 65536 gives 98304, which is stored as a 4-byte
                    // int.
                    bytes = BitConverter.GetBytes((int)(val * Math.Pow(2, 16)));
                    break;
                case SampleDataType.IQ24:
                    bytes = BitConverter.GetBytes((int)(val * Math.Pow(2, 24)));
                    break;
                case SampleDataType.IQ31:
                    bytes = BitConverter.GetBytes((int)(val * Math.Pow(2, 31)));
                    break;
                case SampleDataType.INT64:
                    bytes = BitConverter.GetBytes((Int64)val);
                    break;
                case SampleDataType.UINT64:
                    bytes = BitConverter.GetBytes((UInt64)val);
                    break;
                case SampleDataType.DOUBLE:
                    // The float is widened, so this case yields 8 bytes, matching
                    // GetLengthByDataType for DOUBLE.
                    bytes = BitConverter.GetBytes((double)val);
                    break;
                default:
                    bytes = BitConverter.GetBytes(val);
                    break;
            }

            return bytes;
        }

        // 根据通道类型获取数据类型
        public static SampleDataType GetDataTypeByChannelType(short type)
        {
            // Only the top four bits choose the type: 0x2005 >> 12 is 2, giving UINT32. A negative
            // short shifts to a negative number, and codes above 8 also fall to the FLOAT default.
            var t = type >> 12;
            switch (t)
            {
                case 0x00:
                    return SampleDataType.FLOAT;
                case 0x01:
                    return SampleDataType.INT32;
                case 0x02:
                    return SampleDataType.UINT32;

                case 0x03:
                    return SampleDataType.DOUBLE;
                case 0x04:
                    return SampleDataType.INT64;
                case 0x05:
                    return SampleDataType.UINT64;

                case 0x06:
                    return SampleDataType.IQ16;
                case 0x07:
                    return SampleDataType.IQ24;
                case 0x08:
                    return SampleDataType.IQ31;
                default:
                    return SampleDataType.FLOAT;
            }
        }

        // 根据数据类型获取数据长度
        public static int GetLengthByDataType(SampleDataType type)
        {
            // The IQ types are stored as 32-bit integers, so their length of 4 matches the Int32
            // reads in Iq16, Iq24 and Iq31. Unknown types use 4, matching the float default in
            // ByteConvert.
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

        // 单独的byte数组按数据类型转换
        public static void ByteConvert(out object res, byte[] bs, SampleDataType type)
        {
            // Decodes from offset 0 only, so bs needs at least GetLengthByDataType bytes or
            // BitConverter throws. The result is boxed: a float for FLOAT, and a double for the IQ
            // types.
            switch (type)
            {
                case SampleDataType.FLOAT:
                    res = BitConverter.ToSingle(bs, 0);
                    break;
                case SampleDataType.INT32:
                    res = BitConverter.ToInt32(bs, 0);
                    break;
                case SampleDataType.UINT32:
                    res = BitConverter.ToUInt32(bs, 0);
                    break;
                case SampleDataType.DOUBLE:
                    res = BitConverter.ToDouble(bs, 0);
                    break;
                case SampleDataType.INT64:
                    res = BitConverter.ToInt64(bs, 0);
                    break;
                case SampleDataType.UINT64:
                    res = BitConverter.ToUInt64(bs, 0);
                    break;
                case SampleDataType.IQ16:
                    res = Iq16(bs);
                    break;
                case SampleDataType.IQ24:
                    res = Iq24(bs);
                    break;
                case SampleDataType.IQ31:
                    res = Iq31(bs);
                    break;
                default:
                    res = BitConverter.ToSingle(bs, 0);
                    break;
            }
        }
        // 24位小数
        private static double Iq24(byte[] bs)
        {
            // For example, 0x01800000 is 1.5 times 2^24, so it decodes to 1.5.
            var it = BitConverter.ToInt32(bs, 0);
            return it / Math.Pow(2, 24);
        }

        // 31位小数
        private static double Iq31(byte[] bs)
        {
            var it = BitConverter.ToInt32(bs, 0);
            return it / Math.Pow(2, 31);
        }

        // 16位小数
        private static double Iq16(byte[] bs)
        {
            var it = BitConverter.ToInt32(bs, 0);
            return it / Math.Pow(2, 16);
        }
        #endregion

        #region 采集数据
        public static void ReadData(List<byte> slaveAdds,
            List<ChannelConfigAndData> channelConfig, System.Action<int> progressNotify)
        {
            slaveAdds.ForEach(slaveAdd =>
            {
                // FindIndex returns the first entry for this axis, so a later entry with the same
                // Axis is not filled.
                var channelIndex = channelConfig.FindIndex(item => item.Axis == slaveAdd);
                if (channelIndex == -1)
                {
                    return;
                }
                // A byte count of zero skips the axis and leaves its RawData as it was.
                var byteCount = GetByteNum(slaveAdd);
                if (byteCount == 0)
                {
                    return;
                }
                var curDataCollect = channelConfig[channelIndex];

                // Holding registers are 16-bit, so the byte count is halved to get the register
                // count; an odd count rounds down and drops the last byte.
                var res = InteractiveInterface.ReadHoldingRegistersWithAc(slaveAdd, curDataCollect.Address, (ushort)(byteCount / 2),
                    progressNotify);

                curDataCollect.RawData = DataAlgorithm.ShortArrayToByteArray(res);

            });

        }

        #endregion

        #region 处理数据
        public static List<ChannelConfigAndData> ProcessSampleData(List<byte> slaveAdds,
            List<ChannelConfigInfo> channelConfig)
        {
            var tmpList = new List<ChannelConfigAndData>();

            slaveAdds.ForEach(slaveAdd =>
            {
                // Axes with no configured channels are skipped and get no entry.
                var curAxisChannel = channelConfig.FindAll(item => item.AxisConfig == slaveAdd);
                if (curAxisChannel.Count == 0)
                {
                    return;
                }

                // Sorting by TotalIndex gives each axis its byte order; List.Sort is not stable,
                // so channels with equal TotalIndex may come out in any order.
                curAxisChannel.Sort((a, b) => a.TotalIndex.CompareTo(b.TotalIndex));

                var sum = 0;
                for (var i = 0; i < curAxisChannel.Count; i++)
                {
                    // This writes to the objects taken from channelConfig, so the caller's items
                    // see the change. For example, TotalIndex values 5, 2 and 9 receive PartIndex
                    // 1, 0 and 2, and byte lengths 4, 4 and 8 give a SumLength of 16.
                    curAxisChannel[i].PartIndex = i;
                    sum += curAxisChannel[i].ByteLength;
                }

                var tmpData = new ChannelConfigAndData
                {
                    Axis = slaveAdd,
                    ChannelConfig = curAxisChannel,
                    SumLength = sum,
                    Address = SampleAddress,
                    LastIndex = 0,
                    CurrentIndex = 0
                };
                // One entry is added for each slave address in the list, so a repeated address
                // yields a duplicate entry.
                tmpList.Add(tmpData);
            });
            return tmpList;
        }

        #endregion
    }

}
