using System;
using System.Runtime.InteropServices;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug.Communication
{
    /// <summary>
    /// Result of a bus call. 0 is a lost link (Servo.Read tests (int)error == 0), so Success is not 0.
    /// </summary>
    internal enum ErrorCode
    {
        NotResponding = 0,
        Success = 1,
        Cancel,
        Fail,
        UnableWrite,
        WriteError,
        UnComm,
    }

    /// <summary>
    /// Register access to the drives through the EtherCAT master library. One master serves every
    /// drive, so all calls go under one lock.
    /// </summary>
    internal static class EthernetComm
    {
        private static readonly object Locker = new object();

        /// <summary> Most words the library reads in one call (EC_MAXWORDS). </summary>
        private const int MaxWords = 100;

        private const int Timeout = 700000;

        /// <summary>
        /// Reads count registers from address on; value always has count words, zero where nothing
        /// was read.
        /// </summary>
        internal static ErrorCode Read(ushort slaveStationNo, byte axis, ushort address, int count, out short[] value)
        {
            value = new short[count];
            for (var offset = 0; offset < count; offset += MaxWords)
            {
                if (NetworkManager.IsCancel)
                {
                    return ErrorCode.Cancel;
                }
                var num = Math.Min(MaxWords, count - offset);
                var piece = new short[num];
                int wkc;
                lock (Locker)
                {
                    wkc = DllFunc.EctReadRegisters(slaveStationNo, axis, (ushort)(address + offset), (ushort)num, piece, Timeout);
                }
                if (wkc <= 0)
                {
                    return wkc == 0 ? ErrorCode.NotResponding : ErrorCode.Fail;
                }
                Array.Copy(piece, 0, value, offset, num);
            }
            return ErrorCode.Success;
        }

        internal static ErrorCode Read(ushort slaveStationNo, byte axis, ushort address, out short value)
        {
            short[] values;
            var error = Read(slaveStationNo, axis, address, 1, out values);
            value = values[0];
            return error;
        }

        internal static ErrorCode Write(ushort slaveStationNo, byte axis, ushort address, short value)
        {
            int wkc;
            lock (Locker)
            {
                wkc = DllFunc.EctWriteRegister(slaveStationNo, axis, address, value, Timeout);
            }
            return wkc > 0 ? ErrorCode.Success : ErrorCode.NotResponding;
        }
    }

    internal static class MultiLanguage
    {
        internal static string Tr(ErrorCode code)
        {
            switch (code)
            {
                case ErrorCode.Success:
                    return Lang.Tr("操作成功");
                case ErrorCode.NotResponding:
                    return Lang.Tr("从站无响应");
                case ErrorCode.Cancel:
                    return Lang.Tr("操作已取消");
                case ErrorCode.UnableWrite:
                    return Lang.Tr("伺服运行中，该参数不可写");
                case ErrorCode.WriteError:
                    return Lang.Tr("写入出错");
                case ErrorCode.UnComm:
                    return Lang.Tr("驱动器未连接");
                default:
                    return Lang.Tr("操作失败");
            }
        }
    }

    /// <summary>
    /// The EtherCAT master library (libEcMaster.so beside the program; stubs/ethercat is its stand-in).
    /// </summary>
    internal static class DllFunc
    {
        private const string Lib = "EcMaster";

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ec_find_adapters();

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ec_init(IntPtr ifname);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ec_config_init(byte usetable);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint EctGetSlaveVendID(ushort slave);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ec_close();

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ec_writeeeprom(ushort slave, ushort eeproma, ushort data, int timeout);

        /// <summary> Returns the working counter: &gt;0 ok, 0 no answer, -1 count above 100. </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EctReadRegisters(ushort slave, byte axis, ushort address, ushort count, [Out] short[] values, int timeout);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EctWriteRegister(ushort slave, byte axis, ushort address, short value, int timeout);
    }

    /// <summary> One node of the library's adapter list (ec_adaptert). </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct AdapterInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string desc;
        public IntPtr next;
    }
}
