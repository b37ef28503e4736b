/*
 * Holds the data shapes behind servo parameter files and lookup tables, plus helpers that convert
 * between them. SaveSevroPgroupData flattens per-axis parameter dictionaries into three flat lists
 * for saving. On loading, it regroups those lists by axis and keeps only the first entry per
 * serial number on each axis. XMLParaItem.ConvertParam turns a text-based parameter row into a
 * RealParaItem: it parses numbers, derives a Modbus address, builds combo-box options, bit ranges
 * and fit modes, in that order. VersionDifferernceXml gathers parameter changes between two
 * firmware versions by recursing through BasedVer links. CalcRunTime times delegates on one
 * cumulative stopwatch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utility.Common;
using Utility.Datachangedapi;
using Utility.ServoDataStructure;

namespace Utility.ServoDataStructure
{
    public class RealRegConfig
    {
        public List<RealEverySerial> Serials = new List<RealEverySerial>();      
        /// <summary>
        /// Replaces Serials outright with the list that SampRegConfig produces after reading
        /// register values and converting them; nothing from the previous list is kept.
        /// </summary>
        public void ReadSampRegs()
        {
            var sampRegConfig = new SampRegConfig(); 
            sampRegConfig.ReadRegVal();
            Serials = sampRegConfig.ConvertItem().Serials;
        }
    }

    public class SaveParaConfig
    {
        [XmlArrayItem(typeof(Config))]
        public List<Config> SaveConfig = new List<Config>();
    }

    /// <summary>
    /// Serializable snapshot of one device's parameters, with P-group, U-group and CanOpenConfig
    /// values each stored as one flat list tagged by axis.
    /// </summary>
    [Serializable]
    public class SaveSevroPgroupData
    {
        [XmlArrayItem(typeof(ServoParaVal))]
        public List<ServoParaVal> Group = new List<ServoParaVal>();

        public List<ServoParaVal> UParaVals = new List<ServoParaVal>();

        public List<ServoParaVal> CanOpenConfig = new List<ServoParaVal>();
        public string SevroSerial;
        public int ServoSerialNum;
        public int ServoSerialNo;
        public string MotorCode;
        public string MotorType;
        public string FileVersion;
        public int Ver;
        ///<summary>赋值克隆</summary>
        public  void Clone(DeviceInfo device, Dictionary<int, List<ServoParaVal>> pDatas, Dictionary<int, List<ServoParaVal>> uDatas, Dictionary<int, List<ServoParaVal>> pdoDatas)
        {
            // Init runs first so the device identity is set, then SetGroupVals replaces all three
            // lists; earlier list contents are discarded, not merged.
            Init(device);
            SetGroupVals(pDatas, uDatas, pdoDatas);
        }
        ///<summary>初始化参数</summary>
        public void Init(DeviceInfo device)
        {
            SevroSerial = device.Servotype;
            ServoSerialNum = device.Servoseries;
            ServoSerialNo = device.SerialNo;
            MotorCode = "";
            MotorType = "";
            var codeList = new List<string>();
            var typeList = new List<string>();
            if (device.MotorBasicInfos != null)
            {
                foreach (var motorBasicInfo in device.MotorBasicInfos.Values)
                {
                    codeList.Add(motorBasicInfo.Motorcode);
                    typeList.Add(motorBasicInfo.Motormodel);
                }
            }
            // One entry per MotorBasicInfos value, joined with a full-width semicolon; both fields
            // end up as empty strings when MotorBasicInfos is null or empty.
            MotorCode = string.Join("；", codeList.ToArray());
            MotorType = string.Join("；", typeList.ToArray());
            FileVersion = device.Firmversion;
        }
        ///<summary>获得Group参数信息</summary>
        public Dictionary<int, List<ServoParaVal>> GetGroupVals()
        {
            var resourceDictionary = new Dictionary<int, List<ServoParaVal>>();
            // Groups by AxisNum, and the first entry with a given SerialNumber on an axis wins.
            // For example, (axis 0, P0-01), (axis 1, P0-01), (axis 0, P0-01) gives {0: [first], 1:
            // [second]}, and the third is dropped.
            for (int i = 0; i < Group.Count; i++)
            {
                if (!resourceDictionary.ContainsKey(Group[i].AxisNum))
                    resourceDictionary.Add(Group[i].AxisNum, new List<ServoParaVal>());
                List<ServoParaVal> tmpParams = resourceDictionary[Group[i].AxisNum];
                if (!tmpParams.Exists(o => o.SerialNumber == Group[i].SerialNumber))
                {
                    resourceDictionary[Group[i].AxisNum].Add(Group[i]);
                }
            }
            return resourceDictionary;
        }
        ///<summary>获得UGroup参数信息</summary>
        public Dictionary<int, List<ServoParaVal>> GetUGroupVals()
        {
            var resourceDictionary = new Dictionary<int, List<ServoParaVal>>();
            //因为老的版本保存时,没有ugroup参数信息数据，所以做兼容处理
            if (UParaVals == null)  return resourceDictionary;
            // With no U values, each axis seen in Group still gets an empty list, so callers find
            // the same axis keys as GetGroupVals returns; a null list instead yields no keys at
            // all.
            if (UParaVals.Count == 0)//以防为空报错
                //兼容处理
                for (var i = 0; i < Group.Count; i++)
                {
                    if (!resourceDictionary.ContainsKey(Group[i].AxisNum))
                        resourceDictionary.Add(Group[i].AxisNum, new List<ServoParaVal>());
                }
            for (int i = 0; i < UParaVals.Count; i++)
            {
                if (!resourceDictionary.ContainsKey(UParaVals[i].AxisNum))
                    resourceDictionary.Add(UParaVals[i].AxisNum, new List<ServoParaVal>());
                List<ServoParaVal> tmpParams = resourceDictionary[UParaVals[i].AxisNum];
                if (!tmpParams.Exists(o => o.SerialNumber == UParaVals[i].SerialNumber))
                {
                    resourceDictionary[UParaVals[i].AxisNum].Add(UParaVals[i]);
                }
            }
            return resourceDictionary;
        }
        ///<summary>获得CanOpenParam参数信息</summary>
        public Dictionary<int, List<ServoParaVal>> GetCanOpenValues()
        {
            var resourceDictionary = new Dictionary<int, List<ServoParaVal>>();
            //因为老的版本保存时,没有CanOpen参数信息数据，所以做兼容处理
            if (CanOpenConfig == null) return resourceDictionary;
            // Same shape as GetUGroupVals: an empty CanOpenConfig still yields an empty list for
            // every axis found in Group.
            if (CanOpenConfig.Count == 0)//以防为空报错
                //兼容处理
                for (var i = 0; i < Group.Count; i++)
                {
                    if (!resourceDictionary.ContainsKey(Group[i].AxisNum))
                        resourceDictionary.Add(Group[i].AxisNum, new List<ServoParaVal>());
                }
            for (int i = 0; i < CanOpenConfig.Count; i++)
            {
                if (!resourceDictionary.ContainsKey(CanOpenConfig[i].AxisNum))
                    resourceDictionary.Add(CanOpenConfig[i].AxisNum, new List<ServoParaVal>());
                List<ServoParaVal> tmpParams = resourceDictionary[CanOpenConfig[i].AxisNum];
                if (!tmpParams.Exists(o => o.SerialNumber == CanOpenConfig[i].SerialNumber))
                {
                    resourceDictionary[CanOpenConfig[i].AxisNum].Add(CanOpenConfig[i]);
                }
            }
            return resourceDictionary;
        }
        ///<summary>设置Group参数信息</summary>
        public void SetGroupVals(Dictionary<int, List<ServoParaVal>> pDatas, Dictionary<int, List<ServoParaVal>> uDatas, Dictionary<int, List<ServoParaVal>> pdoDatas)
        {
            // Builds fresh ServoParaVal objects and stamps AxisNum from the dictionary key,
            // ignoring the item's own AxisNum, so the Get methods regroup values under the same
            // keys they were saved with. Each dictionary must be non-null, since its Keys are
            // enumerated directly.
            Func<Dictionary<int, List<ServoParaVal>>, List<ServoParaVal>> funcConvertAllByGroupVals = resourceDictionary =>
            {
                var tmpparam = new List<ServoParaVal>();
                foreach (var key in resourceDictionary.Keys)
                {
                    List<ServoParaVal> pamVal = resourceDictionary[key].ConvertAll(o => new ServoParaVal { SerialNumber = o.SerialNumber, Value = o.Value, AxisNum = key });
                    tmpparam.AddRange(pamVal);
                }
                return tmpparam;
            };
            Group = funcConvertAllByGroupVals(pDatas);
            UParaVals = funcConvertAllByGroupVals(uDatas);
            CanOpenConfig = funcConvertAllByGroupVals(pdoDatas);
        }
    }

    /// <summary>伺服故障</summary>
    public class ServoAlarmType
    {
        public string ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorReason { get; set; }
        public string ErrorResolvent { get; set; }
        public string ErrorDescription_En { get; set; }
        public string ErrorReason_En { get; set; }
        public string ErrorResolvent_En { get; set; }
    }

    /// <summary>
    /// 伺服状态寄存器
    /// </summary>
    public class ServoStatusRegister
    {
        public string SerialNumber { get; set; }
        public string NumberInfo { get; set; }
        public string NumberInfo_En { get; set; }

        [XmlArrayItem(typeof(StatusValue))]
        public List<StatusValue> StatusValue = new List<StatusValue>();
    }

    /// <summary>
    /// 伺服序列
    /// </summary>
    public class ServoSerial
    {
        public string SerialName { get; set; }
        public short SerialVal { get; set; }
        public short SerialType { get; set; }

        public short SpecialNum { get; set; }

        [XmlArrayItem(typeof(ServoType))]
        public List<ServoType> Types = new List<ServoType>();

        [XmlArrayItem(typeof(string))]
        public List<string> FileVersions = new List<string>();
    }

    public class StatusValue
    {
        public int Value { get; set; }
        public string Commentate { get; set; }
        public string Commentate_En { get; set; }
        public string Classified { get; set; }
        public string Classified_En { get; set; }
    }

    public class ServoType
    {
        public string Name { get; set; }//型名
        public int ModelVal { get; set; }//型号值
    }

    public class VersionDifferernce
    {
        public string Firmversion { get; set; }

        [XmlArrayItem(typeof(ParaChanges))]
        public List<ParaChanges> AdjustmentParas = new List<ParaChanges>();
    }

    public class VersionDifferernceXml
    {
        ///<summary>固件版本参数差异</summary>
        [XmlArrayItem(typeof(VersionDifferernce))]
        public List<VersionDifferernce> Versions = new List<VersionDifferernce>();


        public void ReadVersionDifferernce()
        {
            // Loads VersionMapping.xml through Comm and keeps only its Versions list.
            VersionDifferernceXml dif = Comm.GetVersionDifferernce("VersionMapping.xml");
            Versions = dif.Versions;
        }
        ///<summary>获取所有变化参数信息</summary>
        public List<PropertyChanges> GetAllPropertyChangedParas(string startVer, string endVer, string currentType)
        {
            // Swapped so that startVer is the later version when the comparer orders it after
            // endVer; the walk then goes from startVer back toward endVer.
            //如果变化后的版本号大于之前的版本号，则调换一下位置
            if (Util.CompareNameDelegate(startVer, endVer) < 0)
            {
                string tmpV = startVer;
                startVer = endVer;
                endVer = tmpV;
            }
            // For the entry matching startVer and each adjustment for currentType, it first
            // recurses from that adjustment's BasedVer, then appends the adjustment's own changes,
            // so older changes come first. With C based on B and B based on A, (C, A) gives B's
            // changes followed by C's.
            var paras = new List<PropertyChanges>();
            foreach (var ver in Versions)
            {
                // The recursion ends here once a BasedVer reaches endVer; it also ends when no
                // entry's Firmversion equals startVer, and the result is then empty.
                if (startVer == endVer)
                    break;
                if (ver.Firmversion != startVer)
                    continue;
                foreach (var tmpPara in ver.AdjustmentParas)
                {//系列匹配，递归查询
                    if (tmpPara.ServoSerial != currentType)
                        continue;
                    paras.AddRange(GetAllPropertyChangedParas(tmpPara.BasedVer, endVer, currentType));
                    tmpPara.PropertyChangesParas.ForEach(member => paras.Add(member));
                }
            }

            return paras;
        }
    }
    [Serializable]
    public class ServoParaVal
    {
        public string SerialNumber;
        public int Value;
        public int AxisNum;
        public ServoParaVal()
        {
        }
        public ServoParaVal(string serialNumber, int val)
        {
            SerialNumber = serialNumber;
            Value = val;
        }
        public ServoParaVal(string serialNumber, int val, int axisNum)
        {
            SerialNumber = serialNumber;
            Value = val;
            AxisNum = axisNum;
        }
        /// <summary>
        /// True only for the same SerialNumber with a different Value; parameters with different
        /// serial numbers always compare as false.
        /// </summary>
        public bool IsUnEqualValue(ServoParaVal param)
        {
            if (SerialNumber == param.SerialNumber && Value != param.Value)
                return true;
            return false;
        }
    }

    public class ServoParaVals : List<ServoParaVal>
    {
        /// <summary>
        /// Copies each element into a new ServoParaVal with the same three fields, and null
        /// elements stay null. The result is a ServoParaVals, returned as a List.
        /// </summary>
        public List<ServoParaVal> DeepClone()
        {
            var copy = new ServoParaVals();
            copy.AddRange(ConvertAll(o => o == null ? null : new ServoParaVal(o.SerialNumber, o.Value, o.AxisNum)));
            return copy;
        }
    }
    /// <summary>
    /// 伺服参数表，XML文件时间保存时使用的类型名
    /// </summary>
    public class XMLParaItem
    {
        public string SerialNumber { get; set; }//参数编号
        public string Name { get; set; }//参数名字
        public string Description { get; set; }//描述
        public string Unit { get; set; }//单位
        public string DefaultValue { get; set; }//出厂值
        public bool IsHex { get; set; }//是否是下值
        public bool IsUnsigned { get; set; }//无符号
        public bool IsWR { get; set; }
        public bool Hide { get; set; }//是否隐藏
        public string Min { get; set; }//最小值
        public string Max { get; set; }//最大值
        public string ComBoxName { get; set; }//如果是下拉框的话
        public int ChangeState { get; set; }//参数修改后状态
        public string FitMode { get; set; }//适用模式
        public int AxisFitMode { get; set; }//轴适用模式：0没有  1正负轴 2仅正轴 3仅负轴
        /// <summary>
        /// 把XML中的到的数据转换成界面显示的类型
        /// </summary>
        public RealParaItem ConvertParam(Func<string, int, int> func, List<string> alarmList)
        {
            // A null Unit becomes "-". A Unit with a newline after its first character holds two
            // lines: the first is used when Lang.Nation is Lang.N_ZH, otherwise the second.
            // DefaultValue, Min and Max are parsed as base 16 when IsHex, so "FF" gives 255; text
            // that doesn't parse throws.
            var paramTable = new RealParaItem
            {
                SerialNumber = SerialNumber.Replace("~","～"),
                Name = Lang.Tr(Name),
                Unit = Unit==null?"-":Unit.IndexOf("\n", System.StringComparison.Ordinal) > 0 ? (Lang.Nation != Lang.N_ZH ? Unit.Split('\n')[1] : Unit.Split('\n')[0]) : Unit,
                DefaultValue = IsHex ? Convert.ToInt32(DefaultValue, 16) : Convert.ToInt32(DefaultValue),
                Min = IsHex ? Convert.ToInt32(Min, 16) : Convert.ToInt32(Min),
                Max = IsHex ? Convert.ToInt32(Max, 16) : Convert.ToInt32(Max),
                IsHex = IsHex,
                IsUnsigned = IsUnsigned,
                ChangeState = ChangeState,
                IsWR = IsWR,
                Hide = Hide,
                Type = ParameterType.Normal,
            };
            // The callback receives the serial number after its tilde has been swapped for the
            // full-width one, together with the raw AxisFitMode from the XML.
            paramTable.AxisFitMode = func.Invoke(paramTable.SerialNumber, AxisFitMode);
            // Order matters: GetStartBitAndLength runs after GetComboBoxStruct and may clear
            // item.IsHex for alarm-list parameters. GetComboBoxStruct reads this row's own IsHex,
            // so it is not affected.
            GetDescription(paramTable);
            GetAddress(paramTable);
            GetComboBoxStruct(paramTable);
            GetStartBitAndLength(paramTable, alarmList);
            GetFitMode(paramTable);
            return paramTable;
        }

        void GetDescription(RealParaItem item)
        {
            if (string.IsNullOrEmpty(Description))
                return;
            item.Description = string.Format("{0}{1}", Lang.Tr("注释："), string.Join("\r\n", Lang.Tr(Description).Split('\n')));
        }
        void GetAddress(RealParaItem item)
        {
            // The high byte comes from the prefix letter's digit followed by the second character,
            // read as hex. The low byte is the decimal index after the dash. P0-01 gives 0x0001,
            // U1-10 gives 0x1100 + 10 = 0x110A, and P0-100 gives 0x0064.
            string str = "";
            // Prefixes other than P, U and F add no digit, so only the second character forms the
            // high byte.
            switch (item.SerialNumber[0])
            {
                case 'P'://0
                    str = "0";
                    break;
                case 'U'://1
                    str = "1";
                    break;
                case 'F'://2
                    str = "2";
                    break;

            }

            str = str + item.SerialNumber[1];

            ushort address = Convert.ToByte(str, 16);

            address <<= 8;
            // Three index digits are taken only when the sixth character is neither '.' nor the
            // full-width tilde. P0-01.2 therefore still uses the two digits "01".
            var tmp = item.SerialNumber.Length > 5 && item.SerialNumber.Substring(5, 1) != "." && item.SerialNumber.Substring(5, 1) != "～"
                ? Convert.ToString(Convert.ToUInt32(item.SerialNumber.Substring(3, 3)), 16)
                : Convert.ToString(Convert.ToUInt32(item.SerialNumber.Substring(3, 2)), 16);
            // Converting the index to a hex string and back leaves its decimal value, which must
            // fit in a byte (0–255) or Convert.ToByte throws.
            address += Convert.ToByte(tmp, 16);
            item.ModbusAddress = address;
        }
        void GetComboBoxStruct(RealParaItem item)
        {
            if (ComBoxName == null)
                return;
            var tmpcomboxItems = Lang.Tr(ComBoxName).Split('\n');
            // A single-line list leaves item.Items untouched; only two or more lines replace the
            // existing options.
            if (tmpcomboxItems.Length <= 1)
                return;
            item.Items.Clear();
            for (int i = 0; i < tmpcomboxItems.Length; i++)
            {
                tmpcomboxItems[i] = tmpcomboxItems[i].Replace(" ", "");
                // The first blank line ends parsing, and later lines are ignored.
                if (tmpcomboxItems[i] == "")
                    return;
                 string tmpstr = tmpcomboxItems[i];

                 // The value is the text before the first '-', full-width colon or ':' when that
                 // separator is past the first character, otherwise the whole line. Both are read
                 // as hex when IsHex: "1:On" gives value 1 with label "1:On".
                 int splitIndex = tmpstr.IndexOfAny(new char[] { '-', '：', ':' });
                 int value = splitIndex > 0 ? (String.Compare(tmpstr.Substring(0, 1), "\n", System.StringComparison.Ordinal) != 0 ? (IsHex ? Convert.ToInt32(tmpstr.Substring(0, splitIndex), 16) : Convert.ToInt32(tmpstr.Substring(0, splitIndex)))
                     : (IsHex ? Convert.ToInt32(tmpstr.Substring(1, splitIndex - 1), 16) : Convert.ToInt32(tmpstr.Substring(1, splitIndex - 1)))) :
                     (String.Compare(tmpstr.Substring(0, 1), "\n", System.StringComparison.Ordinal) != 0 ? (IsHex ? Convert.ToInt32(tmpstr, 16) : Convert.ToInt32(tmpstr))
                     : (IsHex ? Convert.ToInt32(tmpstr.Substring(1, tmpstr.Length - 1), 16) : Convert.ToInt32(tmpstr.Substring(1, tmpstr.Length - 1))));
                 item.Items.Add(new ItemStruct(tmpstr, value));
            }
        }
        void GetStartBitAndLength(RealParaItem item, List<string> alarmList)
        {
            if (SerialNumber.Contains("~"))
            {
                item.SerialNumber = SerialNumber.Replace("~", "～");
            }
            // Bit positions count in 4-bit units. P0-10.1～3 gives StartBit 4 and BitLength
            // (3−1+1)×4 = 12. P0-10.2 gives StartBit 8 and BitLength 4. A second part as long as
            // the first, such as a register range, gives 0 and 32. Serials without '.' or '～' keep
            // their values.
            var tmpnum = item.SerialNumber.ToUpper().Split('.','～');
            if (tmpnum.Length > 1)
            {
                item.StartBit = tmpnum.Length == 3 ? Convert.ToInt32(tmpnum[1]) * 4 : tmpnum[1].Length < tmpnum[0].Length ? Convert.ToInt32(tmpnum[1]) * 4 : 0;
                item.BitLength = tmpnum.Length == 3 ? (Convert.ToInt32(tmpnum[2]) - Convert.ToInt32(tmpnum[1]) + 1) * 4 : tmpnum[1].Length < tmpnum[0].Length ? 4 : 32;
            }

            // These two register ranges widen the 32-bit range default to 64 bits.
            if (tmpnum.Length > 1 && ((tmpnum[0] == "U0-57" && tmpnum[1] == "U0-60") || (tmpnum[0] == "U0-94" && tmpnum[1] == "U0-97")))//监控配置，16个， 64位
            {
                item.StartBit = 0;
                item.BitLength = 64;
            }
            // Checked last so that membership in the alarm list overrides every earlier bit range.
            if (alarmList.Contains(item.SerialNumber))//报警映射寄存器参数起始位和长度 
            {
                item.StartBit = 0;
                item.BitLength = 12;
                item.IsHex = false;
            }
        }
        void GetFitMode(RealParaItem item)
        {
            if (FitMode == null)
                return;
             // Entries that don't parse as integers are skipped, so "0|2|x" adds 0 and 2. Values
             // are appended to whatever item.FitMode already holds.
             string[] fitmodes = FitMode.Split('|');
            foreach (var mode in fitmodes)
            {
                int val;
                if (int.TryParse(mode, out val))
                {
                    item.FitMode.Add(val);
                }
            }
        }
    }

}

namespace Utility
{
    /// <summary>代码时间计时类</summary>
    public class CalcRunTime
    {
        private readonly Stopwatch _sw = new Stopwatch();

        public bool IsPrintEveryTime;
        private string _strOutput;

        public void Run(FuncDelegate func)
        {
            Run(func, "");
        }
        public void Run(FuncDelegate func, string info)
        {
            // The stopwatch keeps accumulating across calls until Reset. The reading taken before
            // starting gives this run's share: runs of 30 ms and then 20 ms produce a total of 50
            // and a latest of 20.
            var tick = _sw.ElapsedMilliseconds;
            _sw.Start();
            func();
            _sw.Stop();
            _strOutput = "代码运行时间(" + info + "):累计:" + _sw.ElapsedMilliseconds + ",本次:" + (_sw.ElapsedMilliseconds - tick);
        }
        public long ElapsedMilliseconds
        {
            get { return _sw.ElapsedMilliseconds; }
        }

        /// <summary>输出时间</summary>
        public void Print()
        {
        }

        public void Reset()
        {
            _sw.Reset();
        }

        public delegate void FuncDelegate();
    }
}
