using System.Collections.Generic;
using System.Drawing;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    /// <summary> A scanned slave: its station and whether it is one of our servo drives. </summary>
    [System.Serializable]
    public class SlaveInfoStruct
    {
        public ushort SlaveStationNo { get; set; }

        public bool IsPeltaRoServo { get; set; }

        public bool IsSame(SlaveInfoStruct other)
        {
            return SlaveStationNo == other.SlaveStationNo && IsPeltaRoServo == other.IsPeltaRoServo;
        }
    }

    /// <summary> The drive model of a servo as saved in a network file. </summary>
    [System.Serializable]
    public class DriveInfoStruct
    {
        public string ServoModel;
        public int ServoModelVal;
        public int ServoSerialNum;
        public int ServoMachineNo;
        public string FileVersion;

        public DeviceInfo GetDriveInfo()
        {
            return new DeviceInfo
            {
                Servotype = ServoModel,
                ServoModelVal = ServoModelVal,
                Servoseries = ServoSerialNum,
                SerialNo = ServoMachineNo,
                Firmversion = FileVersion
            };
        }

        /// <summary> Same model as the live drive; firmware differences are converted later. </summary>
        public bool IsSame(DeviceInfo live)
        {
            return GetDriveInfo().IsSameModel(live);
        }
    }

    internal struct UpdateEepromStruct
    {
        internal ushort Slave;
        internal string SlaveName;
        internal byte[] data;
    }

    /// <summary>
    /// Axis state. Idle (BB), Run and Error are the drive's codes in bits 1..3 of 0x1F0A (0x1F00 word 10);
    /// the others are set by the program and lie above them.
    /// </summary>
    internal enum ServoStatus
    {
        Idle = 0,
        Run = 1,
        Error = 2,
        Init = 8,
        UnComm,
        Rse,
        Pot,
        Not,
    }

    /// <summary> Operating mode: the drive's code in bits 0..2 of 0x1F0E. </summary>
    internal enum OperatingMode
    {
        Normal = 0,
        Madjust = 1,
    }

    /// <summary> One row of a parameter comparison. </summary>
    internal class ParaCompareStruct
    {
        internal string Station;
        internal string Axis;
        internal RealParaItem Info;
        internal int MainValue;
        internal int SubValue;
        internal Color ShowColor;
    }

    internal class ParaCompareResults
    {
        internal List<DifParaData> Group;
    }

    /// <summary> Data hooks the program fills at start. </summary>
    internal static class ServoNetworkDebugComm
    {
        internal static System.Func<ConfigArchive> GetZipFile;
        internal static System.Func<List<ServoSerial>> GetServoSerial;
        /// <summary> Motor name for a motor code (4 upper-case hex digits); isOldEncoder picks the table. </summary>
        internal static System.Func<bool, string, string> GetMotorName;
    }
}
