using System.Collections.Generic;
using System.Drawing;

namespace Utility.ServoDataStructure
{
    public enum ParameterType
    {
        Normal,
    }

    /// <summary>
    /// A parameter as the program uses it, converted from XMLParaItem. A plain parameter is one
    /// whole 16-bit word.
    /// </summary>
    public class RealParaItem
    {
        public string SerialNumber { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public ushort ModbusAddress { get; set; }
        public bool IsWR { get; set; }
        public bool IsHex { get; set; }
        public bool IsUnsigned { get; set; }
        public bool Hide { get; set; }
        /// <summary>AllParameter.ChangeState: RP, None, RST, RPRST.</summary>
        public int ChangeState { get; set; }
        public int DefaultValue { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public int StartBit { get; set; }
        public int BitLength { get; set; } = 16;
        public List<ItemStruct> Items = new List<ItemStruct>();
        public List<int> FitMode = new List<int>();
        public int AxisFitMode { get; set; }
        public ParameterType Type { get; set; }

        /// <summary>
        /// Red for a parameter that can't be written while the servo runs: states RP and RPRST
        /// with the new status rules, every state but None with the old ones.
        /// </summary>
        public Color ChangeStateColor(Func<bool> isNewStatus)
        {
            var locked = isNewStatus()
                ? ChangeState == (int)AllParameter.ChangeState.RP || ChangeState == (int)AllParameter.ChangeState.RPRST
                : ChangeState != (int)AllParameter.ChangeState.None;
            return locked ? Color.Red : Color.Black;
        }

        /// <summary>The inverse of XMLParaItem.GetAddress: 0x0205 gives "P2-05", 0x1114 "U1-20".</summary>
        public static string ModbusAddressToSerialNum(ushort address)
        {
            var high = address >> 8;
            var group = "PUF"[high >> 4];
            return string.Format("{0}{1:X}-{2:D2}", group, high & 0xF, address & 0xFF);
        }
    }
}
