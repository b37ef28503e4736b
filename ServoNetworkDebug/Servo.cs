/*
 * Models one servo drive station on the network. It reads the drive's identity and motor data,
 * loads the matching parameter definition and group files from the shared zip archive, reads and
 * writes parameters through Communication.EthernetComm, and tracks per-axis run and trial-run
 * state. Every bus access goes through the Read/Write overloads, which lock _locker, so callers on
 * several threads take turns on this instance. The usual order is ReadServoInfo, then
 * InitServoInfo, then ReadServoData, then ServoDataProcessing. Edits collect in ModifiedParameter
 * and are sent by WriteData, which rereads dependent parameters and folds written values into
 * ServoParamValue. Copy converts another Servo's values across firmware versions into pending
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    /// <summary>
    /// ServoState, TrialRunEnableState and MotorBasicInfos are keyed by axis number. Several
    /// methods index them directly, so an axis missing from these dictionaries throws
    /// KeyNotFoundException there instead of returning an error code.
    /// </summary>
    [SuppressMessage("ReSharper", "ArrangeThisQualifier"), SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
    internal class Servo
    {
        /// <summary>
        /// Names skipped during version conversion when ServoInfo.IsDS5CToDS5C1 is true for the
        /// source drive. GetSplitOrCombineSerialNum, GetOutOfRangeParameter and
        /// VersionConversion_ParaVal all consult this list.
        /// </summary>
        private readonly List<string> _ds5Cds5C1FilterParameter = new List<string>() { "P0-70", "P5-62", "P5-63" };
        /// <summary> 设置断电重启所需要的参数校验 </summary>
        private readonly List<string> _firstCheckGroup = new List<string> { "P0-00", "P0-01", "P0-02", "P0-03", "P0-28", "P3-00", "P3-23", "P5-22", "P5-23" };
        /// <summary>
        /// The three check groups drive the rereads after a write: UpdateRelatedParameter and
        /// GetSecondWriteParamValue expand a whole group through GetParameterList when a written
        /// name matches one of its entries. "P2-35" sits in both this group and the third one, so
        /// writing it triggers both.
        /// </summary>
        private readonly List<string> _secondCheckGroup = new List<string> { "P0-04", "P1-00", "P1-01", "P1-02", "P2-00", "P2-35", "P2-41", "P2-47", "P2-49", "P2-01" };
        /// <summary>
        /// "P2-01.0" is a bit-field form of "P2-01". UpdateRelatedParameter matches by substring in
        /// both directions, so writing "P2-01" also triggers this group.
        /// </summary>
        private readonly List<string> _thirdCheckGroup = new List<string> { "P2-01.0", "P2-35", "P2-69" };
        /// <summary> 固件升级时比较过程中需屏蔽的参数 </summary>
        private readonly List<string> _verConvertShieldParas = new List<string> { "P0-46", "P0-60", "P0-61", "P0-68", "P0-81", "P0-82", "P1-65",  "P1-66", "P1-67", "P2-61" };
        /// <summary>
        /// Chooses the GetSecondWriteParam branch: when true, the second write restores the values
        /// already known for the drive; when false, it resends the selected values.
        /// </summary>
        internal bool IsOpenFile { get; set; }

        /// <summary>
        /// Gates AchServoCurrentStatus, TestRunStop and WriteHistoryConfig. InitServoState clears
        /// it on a NotResponding reply, and this class does not set it back to true.
        /// </summary>
        internal bool IsSerialPortOpen { get; set; }
        /// <summary> 默认参数值集合 </summary>
        internal List<ServoParaVal> DefaultParamValue = new List<ServoParaVal>();

        /// <summary>
        /// The number of axes times the per-axis count from the definition file; for example, one
        /// axis with a NormalCount of 300 gives 300.
        /// </summary>
        internal int MaxParameterCount { get { return this.AxisList.Count * ParameterInfo.NormalCount; } }

        /// <summary>
        /// For example, station 3 gives "ID-3：" followed by the type name and firmware string. The
        /// separator is a full-width colon, the same one used in Comparison's Station text.
        /// </summary>
        internal string SlaveName { get { return String.Format("ID-{0}：{1} {2}", this.SlaveStationNo, this.ServoInfo.Servotype, this.ServoInfo.Firmversion); } }

        /// <summary>
        /// Pending edits, each keyed by SerialNumber and AxisNum. UpdateModifyParams adds, changes
        /// and removes them; SelectedParams and GetWriteParameter read them; VersionConvert
        /// replaces the whole list.
        /// </summary>
        internal List<ServoParaVal> ModifiedParameter = new List<ServoParaVal>();
        /// <summary> 参数分组组信息 </summary>
        internal List<ParmGroupChildNode> ParameterGroupInfo = new List<ParmGroupChildNode>(); // 参数分组集合
        /// <summary> All参数信息文件 </summary>
        internal AllParameter ParameterInfo = new AllParameter();
        /// <summary> 伺服设备信息 </summary>
        internal DeviceInfo ServoInfo = new DeviceInfo();
        /// <summary> 驱动器当前参数 </summary>
        internal List<ServoParaVal> ServoParamValue = new List<ServoParaVal>();
        /// <summary> U组参数的当前状态（AxisNo） </summary>
        internal List<ServoParaVal> ServoUGroupParamValue = new List<ServoParaVal>();
        /// <summary> 驱动器状态 </summary>
        internal Dictionary<byte, ServoStatus> ServoState = new Dictionary<byte, ServoStatus>();
        /// <summary>
        /// The trial-run flag for each axis. Init, ExitTestRunStatus and TestRunStop set it to
        /// false, and ChangeTestRunStatus does nothing while it is false.
        /// </summary>
        internal Dictionary<byte, bool> TrialRunEnableState = new Dictionary<byte, bool>();
        /// <summary>
        /// InitServoInfo and ReadServoInfo both reset this list to the single axis 0, so the
        /// per-axis loops in this class then run once.
        /// </summary>
        internal List<byte> AxisList = new List<byte>();
        /// <summary>
        /// Substrings, not exact names: SelectedParams treats an edit as read-only when its name
        /// contains any entry, so an entry "P5" covers every name containing "P5".
        /// </summary>
        internal List<string> ForbidParams = new List<string>();
        /// <summary>
        /// The station address passed to every EthernetComm call. It is set in the constructor.
        /// </summary>
        internal ushort SlaveStationNo;
        /// <summary>
        /// The list Read sets this on error code 0 or NotResponding. Nothing in this class clears
        /// it again.
        /// </summary>
        public bool isCommandError;
        
        /// <summary>
        /// Each Read or Write overload holds this lock around one EthernetComm call only.
        /// Multi-step sequences, such as the write-then-read for PE-00.0 or the per-chunk reads of
        /// the list Read, can interleave with calls from other threads.
        /// </summary>
        private object _locker = new object();

        /// <summary>备份第八组历史记录参数值的备份，将第八组历史记录参数组的值暂时备份到此字典中</summary>
        private Dictionary<byte, List<ServoParaVal>> _historyConfig = new Dictionary<byte, List<ServoParaVal>>();

        /// <summary>
        /// Only the station number is taken here; every collection comes from its field
        /// initializer, and ServoInfo stays empty until ReadServoInfo runs.
        /// </summary>
        public Servo(ushort key)
        {
            this.SlaveStationNo = key;
        }
        #region 初始化伺服基本信息（父类）
        /// <summary>
        /// Needs ServoInfo filled by ReadServoInfo first. It resets the axes and their state,
        /// derives the series from the type name when it is still 0, chooses the group directory,
        /// finds AllPara.xml through FileCheck and loads the definitions. It returns false with
        /// errMsg only when no definition file matches.
        /// </summary>
        internal bool InitServoInfo(out string errMsg)
        {
            this.AxisList = new List<byte>() { 0 };
            // Init must follow the AxisList reset so that the state dictionaries hold exactly axis
            // 0.
            this.Init();
            var type = this.ServoInfo.Servotype;
            // The series comes from the type text before the first '-' or '_'. For example,
            // "DS5C1-20P4" yields "DS5C1", which is parsed case-insensitively as a ServoModel
            // name. Enum.Parse throws when that prefix is not a member name, which includes an
            // empty Servotype.
            if (this.ServoInfo.Servoseries == 0)
            {
                this.ServoInfo.Servoseries = (int)Enum.Parse(typeof(DeviceInfo.ServoModel), this.ServoInfo.Servotype.Split('-', '_')[0], true);
            }

            // With an empty type name, the DS3 and DS3E_L normal-serial drives still get a
            // directory name. Any other series keeps the empty type, so the path FileCheck tries
            // begins with "/".
            if (this.ServoInfo.Servoseries == (int)DeviceInfo.ServoModel.DS3 && this.ServoInfo.SerialNo == (int)DeviceInfo.SerialType.Normal && string.IsNullOrEmpty(this.ServoInfo.Servotype))
            {
                type = "DS3";
            }
            if (this.ServoInfo.Servoseries == (int)DeviceInfo.ServoModel.DS3E_L && this.ServoInfo.SerialNo == (int)DeviceInfo.SerialType.Normal && string.IsNullOrEmpty(this.ServoInfo.Servotype))
            {
                type = "DS3E_L";
            }
            // The directory name chosen here becomes the first path segment that
            // GetParamGroupFileList matches.
            var groupXmlFileName = this.UseNewGroups(this.ServoInfo.Servoseries, this.ServoInfo.Firmversion) ? "NewGroups" : "Groups";
            string file;
            if (!this.FileCheck(type, out file, out errMsg))
            {
                return false;
            }
            InitParaXml(this.ServoInfo.Firmversion, file, groupXmlFileName);
            return true;
        }

        /// <summary>
        /// True for the DS3 and DS3E_L series. Otherwise the firmware hex must be above 365E or
        /// equal to "3650", and must not be "371D"; because &amp;&amp; binds tighter than ||, the
        /// "371D" exclusion applies only to the version test. For example, "3700" is true and
        /// "3600" is false. Convert.ToInt16 with base 16 reads values from 8000 up as negative, and
        /// it throws on text that is not hex.
        /// </summary>
        private bool UseNewGroups(int serialnum, string fileversion)
        {
            return serialnum == (int)DeviceInfo.ServoModel.DS3 || serialnum == (int)DeviceInfo.ServoModel.DS3E_L ||
                (Convert.ToInt16(fileversion, 16) > Convert.ToInt16("365E", 16) || fileversion == "3650") && fileversion.ToUpper() != "371D";
        }

        /// <summary>
        /// Tries the exact type/firmware path first. Only for normal-serial DS5C, DS5C1, DS5L or
        /// DS5L1 drives does it then try two fallbacks, which replace the first '-' segment of the
        /// type with the base and the "1" family name. For the C family it also zeroes the last
        /// firmware digit. For example, "DS5C1-20P4-PTA" with firmware "3715" tries
        /// "DS5C-20P4-PTA/3710/AllPara.xml" and then "DS5C1-20P4-PTA/3710/AllPara.xml".
        /// </summary>
        private bool FileCheck(string type, out string file, out string errMsg)
        {
            errMsg = "";

            var zip = ServoNetworkDebugComm.GetZipFile();
            var file_list = zip.EntryFileNames;
            // The "ZJ/" prefix is chosen from ServoInfo.Servotype, while the directory uses the
            // type argument, which may be the DS3 or DS3E_L fallback name.
            file = string.Format(this.ServoInfo.Servotype.Contains("ZJ") ? "ZJ/{0}/{1}/AllPara.xml" : "{0}/{1}/AllPara.xml", type, this.ServoInfo.Firmversion);
            if (file_list.Contains(file))
            {
                return true;
            }

            var ds5C = this.ServoInfo.Servoseries == (int)DeviceInfo.ServoModel.DS5C || this.ServoInfo.Servoseries == (int)DeviceInfo.ServoModel.DS5C1;
            var ds5L = this.ServoInfo.Servoseries == (int)DeviceInfo.ServoModel.DS5L || this.ServoInfo.Servoseries == (int)DeviceInfo.ServoModel.DS5L1;
            // Reads as: serial type not Normal, or neither family matches. Either case ends the
            // search with the localized not-found message.
            if (this.ServoInfo.SerialNo != (int)DeviceInfo.SerialType.Normal || !ds5C && !ds5L)
            {
                errMsg = Lang.Tr("没有找到该机型的配置文件！");
                return false;
            }
            var type01_arr = type.Split('-');
            type01_arr[0] = ds5C ? "DS5C" : "DS5L";
            var type02_arr = type.Split('-');
            type02_arr[0] = ds5C ? "DS5C1" : "DS5L1";
            // Substring(0, 3) needs at least three characters; ReadDeviceInfo always formats the
            // firmware as four hex digits.
            var version = ds5C ? string.Format("{0}0", this.ServoInfo.Firmversion.Substring(0, 3)) : this.ServoInfo.Firmversion;
            var format = this.ServoInfo.Servotype.Contains("ZJ") ? "ZJ/{0}/{1}/AllPara.xml" : "{0}/{1}/AllPara.xml";
            var file01 = string.Format(format, string.Join("-", type01_arr), version);
            var file02 = string.Format(format, string.Join("-", type02_arr), version);
            if (file_list.Contains(file01))
            {
                file = file01;
                return true;
            }
            if (file_list.Contains(file02))
            {
                file = file02;
                return true;
            }
            errMsg = Lang.Tr("没有找到该机型的配置文件！");
            return false;
        }

        /// <summary>
        /// 加载allPara文件与分组文件
        /// </summary>
        /// <param name="firmVersion">固件版本</param>
        /// <param name="allParaFileName">所加载的allPara文件</param>
        /// <param name="groupParaDicPath">所加载的分组文件目录名</param>
        private void InitParaXml(string firmVersion, string allParaFileName, string groupParaDicPath)
        {
            // The definitions must load before the groups, because InitGroupFile resolves group
            // members against ParameterInfo.
            this.ParameterInfo.ReadAllParaXml(allParaFileName);
            this.ParameterGroupInfo = ParmGroupChildNode.ReadAllGroupXml(GetParamGroupFileList(groupParaDicPath));//初始化分组参数XML文件
            InitGroupFile(this.ParameterInfo, firmVersion);
        }

        /// <summary>
        /// Collects the archive entries whose first path segment equals the directory name and
        /// whose second segment is not empty. For example, "NewGroups/" is skipped and
        /// "NewGroups/a.xml" is kept, in archive order.
        /// </summary>
        private List<string> GetParamGroupFileList(string groupParaDicPath)
        {
            var tmp = new List<string>();

            var zip = ServoNetworkDebugComm.GetZipFile();
            for (var i = 0; i < zip.EntryFileNames.Count; i++)
            {
                var name_arr = zip.EntryFileNames[i].Split('/');
                // Because || short-circuits, the second segment is only inspected for entries
                // under the wanted directory.
                if (name_arr[0] != groupParaDicPath || name_arr[1] == "")
                {
                    continue;
                }
                tmp.Add(zip.EntryFileNames[i]);
            }
            return tmp;
        }
        /// <summary>
        /// The first group is always built as the overview. The functional and gain-adjustment
        /// handling runs only when exactly three groups were loaded, and the third group survives
        /// only for firmware 3710 hex or later; "3700", for example, removes it and leaves two
        /// groups. With no groups loaded, index 0 throws.
        /// </summary>
        private void InitGroupFile(AllParameter allParams, string firmVersion)
        {
            this.ParameterGroupInfo[0].InitOverView(allParams);//按指定顺序
            if (this.ParameterGroupInfo.Count != 3)
            {
                return;
            }
            this.ParameterGroupInfo[1].InitFunctionalGroup(allParams);
            // The same hex comparison as UseNewGroups, so firmware strings from 8000 up count as
            // lower than 3710.
            if (Convert.ToInt16(firmVersion, 16) >= Convert.ToInt16("3710", 16))
            {
                this.ParameterGroupInfo[2].InitGainAdjustment(allParams);
            }
            else
            {
                this.ParameterGroupInfo.RemoveAt(2);
            }
        }
        /// <summary>
        /// 初始化轴状态
        /// </summary>
        internal void InitServoState()
        {
            // A NotResponding reply on any axis clears IsSerialPortOpen, so later
            // AchServoCurrentStatus calls return UnComm without touching the bus. The status is
            // stored whatever the error code: a failed read leaves Init, and a closed port gives
            // UnComm.
            this.AxisList.ForEach(axis =>
            {
                ServoStatus status;
                var error = this.AchServoCurrentStatus(axis, out status);
                if (error == Communication.ErrorCode.NotResponding)
                {
                    this.IsSerialPortOpen = false;
                }
                // This covers axes added to AxisList after Init built the dictionary.
                if (!this.ServoState.ContainsKey(axis))
                {
                    this.ServoState.Add(axis, ServoStatus.Init);
                }
                this.ServoState[axis] = status;
            });
        }


        /// <summary> 初始化集合 </summary>
        private void Init()
        {
            // New dictionaries drop any state from an earlier connection. Every current axis
            // starts in Init with trial run off, and an axis already present would make Add throw.
            this.ServoState = new Dictionary<byte, ServoStatus>();
            this.TrialRunEnableState = new Dictionary<byte, bool>();
            this.AxisList.ForEach(axis =>
            {
                this.ServoState.Add(axis, ServoStatus.Init);
                this.TrialRunEnableState.Add(axis, false);
            });
        }

        /// <summary> 转换DS5C到DS5C1 </summary>
        private string GetRealName(string name, short serialNo, int modelVal, short softVer, short hardVer)
        {
            // Renames only a DS5C-coded drive whose model, software and hardware values all reach
            // their thresholds, and only when the name splits into exactly three non-empty '-'
            // parts. For example, "DS5C-20P4-PTA" becomes "DS5C1-20P4-PTA"; every other case
            // returns the name unchanged.
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            // softVer and hardVer are raw 16-bit registers, so a value of 8000 hex or more is
            // negative and fails these checks.
            if (serialNo != (int)DeviceInfo.ServoModel.DS5C ||
                modelVal < 1001100020 || softVer < 14194 || hardVer < 12641)
            {
                return name;
            }
            var tmp = name.Split(new[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (tmp.Length != 3)
            {
                return name;
            }
            tmp[0] = "DS5C1";
            return String.Join("-", tmp);
        }

        /// <summary>
        /// Decides pulses per revolution in priority order. First, a non-zero sum of pulses[0] plus
        /// pulses[1] times 10000: {5000, 1, 0, 0} gives 15000. Next, two non-zero ratio registers
        /// divide the feed precision: {0, 0, 4, 1} with 131072 gives 32768. Last, the same division
        /// using the P0-92～P0-93 and P0-94～P0-95 values. It returns Success with 0 when none of
        /// these applies.
        /// </summary>
        internal Communication.ErrorCode GetPulsePerRevolutionNum(byte axisNo, out double pulseNum)
        {
            var pulses = new short[4];
            pulseNum = 0;
            var rt = this.Read(axisNo, 0x0b, 0x0004, out pulses);
            if (rt != Communication.ErrorCode.Success)
            {
                return rt;
            }

            var encoderParams = new List<ServoParaVal>()
            {
                new ServoParaVal("P0-92～P0-93", 0),
                new ServoParaVal("P0-94～P0-95", 0)
            };
            string errMsg;
            // The encoder pair is read only when both combined names exist in the definition.
            // Otherwise the list is emptied, which turns off the third case. Any read error text
            // is discarded.
            if (encoderParams.TrueForAll(item => this.ParameterInfo.IsExist(item.SerialNumber)))
            {
                encoderParams = this.Read(axisNo, encoderParams, out errMsg);
            }
            else
            {
                encoderParams.Clear();
            }
            // Feedprecision is stored as a string, so this parse throws on an axis missing from
            // MotorBasicInfos or on a non-numeric text.
            var feedprecision = Double.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Feedprecision);

            // The shorts are promoted to int before the multiplication, so pulses[1] * 10000
            // cannot overflow.
            if (pulses[0] + pulses[1] * 10000 != 0)
            {
                pulseNum = pulses[0] + pulses[1] * 10000;
            }
            else if (pulses[2] != 0 && pulses[3] != 0)
            {
                pulseNum = feedprecision / (pulses[2] / (double)pulses[3]);
            }
            else if (encoderParams.Count != 0)
            {
                if (encoderParams.TrueForAll(item => item.Value != 0))
                {
                    pulseNum = feedprecision / (encoderParams[0].Value / (double)(encoderParams[1].Value));
                }
            }
            return Communication.ErrorCode.Success;
        }

        /// <summary>
        /// Must run after ServoParamValue is filled. Each read entry that the definition knows gets
        /// a default entry with the same name and axis; unknown names get none, so the two lists
        /// can differ in length.
        /// </summary>
        internal void InitDefault()
        {
            this.DefaultParamValue.Clear();
            this.ServoParamValue.ForEach(item =>
            {
                if (!this.ParameterInfo.IsExist(item.SerialNumber))
                {
                    return;
                }
                var para = this.ParameterInfo.FindParam(item.SerialNumber);
                this.DefaultParamValue.Add(new ServoParaVal(item.SerialNumber, para.DefaultValue, item.AxisNum));
            });
        }

        /// <summary>
        /// 初始化主观参数
        /// </summary>
        internal void MotorParas_P1_P3(byte axisNo, AllParameter data, List<ServoParaVal> defaultList)
        {

            #region P3参数初始化
            // The peak-to-rated current ratio as a whole percent, truncated. For example, a peak
            // of 9.00 and a rated current of 3.00 give 900 / 3 = 300. A rated current of 0 gives
            // 0.
            decimal motParaIp = this.ServoInfo.MotorBasicInfos[axisNo].Peakcurrent * 100;
            decimal motParaItn = this.ServoInfo.MotorBasicInfos[axisNo].Ratedcurrent;
            decimal defaultIScale = motParaItn == 0 ? 0 : motParaIp / motParaItn;
            int paraIScale = (int)defaultIScale;
            // These parses run outside the try blocks below, so non-numeric speed text or a
            // missing axis throws out of the method. For example, a rated speed of 3000 gives
            // P2-17 = 1000, and a maximum speed of 6000 gives P3-21 = 6600.
            var p3Para = new List<ServoParaVal> {
                new ServoParaVal("P2-17", Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Ratedspeed) / 3),
                new ServoParaVal("P3-14", Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Maxspeed)),
                new ServoParaVal("P3-15", Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Maxspeed)),
                new ServoParaVal("P3-16", Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Ratedspeed)),
                new ServoParaVal("P3-17", Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Ratedspeed)),
                new ServoParaVal("P3-19", Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Ratedspeed)),
                new ServoParaVal("P3-20", Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Ratedspeed)),
                new ServoParaVal("P3-21", ((Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Maxspeed) * 11)/10)),
                new ServoParaVal("P3-22", ((Int32.Parse(this.ServoInfo.MotorBasicInfos[axisNo].Maxspeed) * 11) /10 )),
                new ServoParaVal("P3-28", paraIScale),
                new ServoParaVal("P3-29", paraIScale),
                new ServoParaVal("P3-30", paraIScale),
                new ServoParaVal("P3-31", paraIScale),
                new ServoParaVal("P3-38", paraIScale),
                new ServoParaVal("P3-39", paraIScale)
            };

            // Each name gets its own try, so an exception affects only that entry. Entries are
            // found by name alone, not by axis, and the value passes through CheckUnsigned with
            // the definition's sign flag.
            for (var i = 0; i < p3Para.Count; i++)
            {
                try
                {
                    var param = data.FindParam(p3Para[i].SerialNumber);
                    var index = defaultList.FindIndex(item => item.SerialNumber == p3Para[i].SerialNumber);
                    if (index != -1)
                    {
                        defaultList[index].Value = NetworkUtility.CheckUnsigned(param.IsUnsigned, p3Para[i].Value);
                    }
                }
                catch { }
            }
            #endregion

            #region 当机型系列号大于等于51时,平衡参数
            // Runs for series codes from DS5B upward in ServoModel order, or for any serial type
            // above Normal.
            if (this.ServoInfo.Servoseries >= (int)DeviceInfo.ServoModel.DS5B || this.ServoInfo.SerialNo > (int)DeviceInfo.SerialType.Normal)
            {
                //各轴主观的需要平衡的参数组
                List<string> p1Namestr = new List<string>();
                // P1-39 through P1-64 are 26 names, matching the 26 slots of backUpData, so index
                // i here lines up with backUpData[i].
                for (int i = 39; i <= 64; i++)
                {
                    p1Namestr.Add(string.Format("P1-{0}", i));
                }
                short[] data1 = new short[11], data2 = new short[4], data3 = new short[12];
                //如果读取出错的话，每个轴的召回参数就以默认值代替
                this.Read(axisNo, 0x1308, 0x000b, out data1);
                // The error codes of these three block reads are ignored, so the arrays hold
                // whatever Read returns through out.
                this.Read(axisNo, 0x1325, 0x0004, out data2);
                this.Read(axisNo, 0x132d, 0x000c, out data3);
                var backUpData = new short[26];
                // Slots 0–11 (P1-39..P1-50) come from data3, slots 12–15 (P1-51..P1-54) from
                // data2, and slots 16–23 from data1 or literal zeros. Slots 24 and 25 are left at
                // 0.
                for (int i = 39; i <= 50; i++)
                {
                    backUpData[i - 39] = data3[i - 39];
                }
                for (int i = 51; i <= 54; i++)
                {
                    backUpData[i - 39] = data2[i - 51];
                }
                backUpData[16] = 0;
                backUpData[17] = data1[5];
                backUpData[18] = data1[5];
                backUpData[19] = data1[6];
                backUpData[20] = data1[6];
                backUpData[21] = 0;
                backUpData[22] = data1[8];
                backUpData[23] = data1[10];

                // Covers the first 24 names (P1-39..P1-62); the last two are handled below. For
                // firmware up to 3620 hex, the first 12 names keep their definition defaults.
                for (int i = 0; i < p1Namestr.Count - 2; i++)
                {
                    if (Convert.ToInt16(this.ServoInfo.Firmversion, 16) <= Convert.ToInt16("3620", 16) && i < 12)
                    {
                        continue;
                    }
                    try
                    {
                        var param = data.FindParam(p1Namestr[i]);
                        var index = defaultList.FindIndex(item => item.SerialNumber == p1Namestr[i]);
                        if (index != -1)
                        {
                            defaultList[index].Value = NetworkUtility.CheckUnsigned(param.IsUnsigned, backUpData[i]);
                        }
                    }
                    catch { }
                }
                // P1-63 takes the low four decimal digits of its slot and P1-64 takes the quotient
                // by 10000. Both read slots 24 and 25, which stay 0.
                var p1_63Name = p1Namestr[p1Namestr.Count - 2];
                var p1_64Name = p1Namestr[p1Namestr.Count - 1];
                try
                {
                    var param = data.FindParam(p1_63Name);
                    var index = defaultList.FindIndex(item => item.SerialNumber == p1_63Name);
                    if (index != -1)
                    {
                        defaultList[index].Value = NetworkUtility.CheckUnsigned(param.IsUnsigned, backUpData[p1Namestr.Count - 2]) % 10000;
                    }
                }
                catch { }
                try
                {
                    var param = data.FindParam(p1_64Name);
                    var index = defaultList.FindIndex(item => item.SerialNumber == p1_64Name);
                    if (index != -1)
                    {
                        defaultList[index].Value = NetworkUtility.CheckUnsigned(param.IsUnsigned, backUpData[p1Namestr.Count - 1]) / 10000;
                    }
                }
                catch { }

                //读取PE-00
                try
                {
                    // PE-00.0 is read indirectly: the parameter's Modbus address is written to one
                    // register and the value is then read from another. The write must come first,
                    // and the two calls take the lock separately.
                    var param = data.FindParam("PE-00.0");
                    this.Write(axisNo, 0x2e04, (short)param.ModbusAddress);
                    short value;
                    this.Read(axisNo, 0x1f09, out value);
                    var index = defaultList.FindIndex(item => item.SerialNumber == "PE-00.0");
                    if (index != -1)
                    {
                        defaultList[index].Value = NetworkUtility.CheckUnsigned(param.IsUnsigned, value);
                    }
                }
                catch { }
            }
            #endregion
        }

        #endregion

        #region 读取参数
        /// <summary>
        /// For each axis, reads the "P" and "U" lists built from the definition, appending every
        /// error line. When Read returns null (a link failure or cancel), it returns immediately
        /// with the lists filled so far; Read has already written an error in that case, so the
        /// result is false. setValue receives the register count of each chunk read.
        /// </summary>
        internal bool ReadServoData(out string errMsg, out List<ServoParaVal> tmpPList, out List<ServoParaVal> tmpUList, Action<int> setValue = null)
        {
            tmpPList = new List<ServoParaVal>();
            tmpUList = new List<ServoParaVal>();
            errMsg = "";
            var valueList = this.ParameterInfo.GetServoParaVal(0, 1, "P");
            var userValue = this.ParameterInfo.GetServoParaVal(0, 1, "U");

            foreach (var axisNo in this.AxisList)
            {
                // 读取P组参数
                string error;
                List<ServoParaVal> tmpPp;
                // The same valueList is reused for every axis; Read builds fresh result objects,
                // so the template list is not changed.
                tmpPp = Read(axisNo, valueList, out error, setValue);
                if (!String.IsNullOrEmpty(error))
                {
                    errMsg = errMsg + error + "\r\n";
                }
                if (tmpPp == null)
                {
                    return String.IsNullOrEmpty(errMsg);
                }
                tmpPList.AddRange(tmpPp);

                // 读取U组参数
                var tmpUp = Read(axisNo, userValue, out error, setValue);
                if (!String.IsNullOrEmpty(error))
                {
                    errMsg = errMsg + error + "\r\n";
                }
                if (tmpUp == null)
                {
                    return String.IsNullOrEmpty(errMsg);
                }
                tmpUList.AddRange(tmpUp);
            }
            return String.IsNullOrEmpty(errMsg);
        }

        /// <summary>
        /// 读取伺服驱动器的设备信息及型号信息
        /// </summary>
        internal Communication.ErrorCode ReadServoInfo()
        {
            //设备信息
            var ec = this.ReadDeviceInfo(0);
            // Device info has to come first, because ReadMotorInfo chooses its register layout
            // from the series and serial type that ReadDeviceInfo sets.
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }

            // AxisList is reset before the motor read so that MotorBasicInfos ends up with exactly
            // axis 0.
            this.AxisList = new List<byte>{0};
            ec = this.ReadMotorInfo(this.ServoInfo.Servoseries, this.ServoInfo.SerialNo); 

            return ec;
        }

        //读取当前伺服驱动器的信息
        private Communication.ErrorCode ReadDeviceInfo(byte axisNumber)
        {
            // A fresh DeviceInfo replaces the old one before any read, so an early failure leaves
            // default fields, not values from a previous drive.
            this.ServoInfo = new DeviceInfo();
            short[] result1;
            // Twelve registers are read. Index 0 becomes Powfrequency (read unsigned), index 1 is
            // the series code, indices 7 and 8 are the firmware and hardware versions, and indices
            // 9–11 form Runtime.
            var rt = this.Read(axisNumber, 0x1200, 0x000c, out result1);

            if (rt != Communication.ErrorCode.Success)
            {
                return rt;
            }
            short servoType;
            // ReadSerialType maps unknown values and exceptions to Normal, so only a plain
            // communication error stops this step.
            rt = this.ReadSerialType(axisNumber, out servoType);
            if (rt != Communication.ErrorCode.Success)
            {
                return rt;
            }
            short[] value;
            rt = this.Read(axisNumber, 0x1219, 0x0002, out value);
            if (rt != Communication.ErrorCode.Success)
            {
                return rt;
            }

            // Two registers combine with the low word first. For example, {0x0002, 0x0001} gives
            // 0x00010002 = 65538, which is compared with ServoType.ModelVal below.
            var intMotorModel = (ushort)value[0] + (Convert.ToInt32((ushort)value[1]) << 16);

            short specialNum;
            rt = this.Read(axisNumber, 0x1212, out specialNum);
            if (rt != Communication.ErrorCode.Success)
            {
                return rt;
            }
            this.ServoInfo.NaturalFrequency = this.GetNaturalFre(result1[1], servoType);
            // The "x4" format shows a short as four hex digits, with negatives in two's
            // complement: -1 gives "FFFF". The firmware is uppercased; the hardware version is
            // left in lowercase.
            this.ServoInfo.Firmversion = string.Format("{0:x4}", result1[7]).ToUpper();
            this.ServoInfo.Hardversion = string.Format("{0:x4}", result1[8]);
            this.ServoInfo.Runtime = string.Format("{0}:{1}:{2}", result1[9], result1[10], result1[11]);
            this.ServoInfo.Powfrequency = ((ushort)result1[0]).ToString();

            var serials = ServoNetworkDebugComm.GetServoSerial();
            // The Exists test uses the raw series code. The DS3E-to-DS3_E remap below then affects
            // only the later index searches and the GetRealName call.
            if (serials.Exists(item => item.SerialVal == result1[1] && item.SerialType == servoType))
            {
                if (result1[1] == (int)DeviceInfo.ServoModel.DS3E && servoType == (int)DeviceInfo.SerialType.Normal)
                {
                    result1[1] = (int)DeviceInfo.ServoModel.DS3_E;
                }
                var index = -1;
                // A non-zero special number takes precedence and selects the table entry with the
                // same SpecialNum and serial type; the series match is used only when that search
                // finds nothing.
                if (specialNum != 0)
                {
                    index = serials.FindIndex(item => item.SpecialNum == specialNum && item.SerialType == servoType);
                }
                if (index == -1)
                {
                    index = serials.FindIndex(item => item.SerialVal == result1[1] && item.SerialType == servoType);
                }
                // A placeholder serial with no types covers a remapped code that has no table
                // entry, which then yields an empty type name.
                var servoSerial = index != -1 ? serials[index] : new ServoSerial { SerialVal = result1[1], SerialType = servoType, Types = new List<ServoType>() };
                this.ServoInfo.Servoseries = servoSerial.SerialVal;
                // The model value picks the type name; an unknown model leaves Servotype empty
                // before GetRealName, which returns empty text unchanged.
                index = servoSerial.Types.FindIndex(item => item.ModelVal == intMotorModel);
                this.ServoInfo.Servotype = index != -1 ? servoSerial.Types[index].Name : "";
                this.ServoInfo.Servotype = this.GetRealName(this.ServoInfo.Servotype, result1[1], intMotorModel, result1[7], result1[8]);
                this.ServoInfo.SerialNo = servoSerial.SerialType;
                this.ServoInfo.ZJNum = specialNum;
            }
            else
            {
                // An unlisted series keeps its raw code with an empty type and a ZJNum of 0, which
                // InitServoInfo later feeds to Enum.Parse only if the code is 0.
                this.ServoInfo.Servoseries = result1[1];
                this.ServoInfo.Servotype = "";
                this.ServoInfo.SerialNo = servoType;
                this.ServoInfo.ZJNum = 0;
            }
            return Communication.ErrorCode.Success;
        }

        /// <summary>
        /// 读取驱动器的型号信息
        /// </summary>
        private Communication.ErrorCode ReadMotorInfo(int typeCode, int serialType)
        {
            // The dictionary is rebuilt for each call, so axes from an earlier drive do not
            // remain.
            this.ServoInfo.MotorBasicInfos = new Dictionary<byte, MotorBasicInfo>();
            var ec = Communication.ErrorCode.Success;
            foreach (var b in this.AxisList)
            {
                var mbiTmp = new MotorBasicInfo();
                // The older layout (1) applies only to series below DS5E with the DS3 serial type.
                // It reads 11 registers from one block; every other drive reads 13 from another
                // block, with its fields at different positions.
                var serialNo = (typeCode < (int)DeviceInfo.ServoModel.DS5E && serialType == (int)DeviceInfo.SerialType.DS3) ? 1 : 2;//是否是旧编码器型号
                var modeladdr = serialNo == 1 ? (UInt16)0x0F00 : (UInt16)0x1300;
                var count = serialNo == 1 ? (UInt16)0x000b : (UInt16)0x000d;

                short[] result1;

                // A failed read stops the loop, keeps the axes read so far and returns the failing
                // code.
                ec = this.Read(b, modeladdr, count, out result1);
                if (ec != Communication.ErrorCode.Success)
                {
                    break;
                }
                mbiTmp.Motormodel = ServoNetworkDebugComm.GetMotorName(serialNo == 1, String.Format("{0:x4}", result1[0]).ToUpper());
                mbiTmp.Motorcode = String.Format("{0:x4}", result1[0]).ToUpper();
                if (serialNo == 1)
                {
                    // Speeds are stored as text; MotorParas_P1_P3 parses them back with
                    // Int32.Parse.
                    mbiTmp.Ratedspeed = result1[2].ToString();
                    mbiTmp.Maxspeed = result1[3].ToString();
                    // Currents are in hundredths: 350 becomes 3.50.
                    mbiTmp.Ratedcurrent = result1[8] / 100m;
                    mbiTmp.Peakcurrent = result1[9] / 100m;
                    mbiTmp.Ratedtorque = (result1[10] / 100.0).ToString(CultureInfo.CurrentCulture);
                    // The feed precision is a 32-bit count from two registers, low word first:
                    // {0x0000, 0x0002} gives 131072.
                    mbiTmp.Feedprecision = ((UInt16)result1[4] + (Convert.ToInt32((UInt16)result1[5]) << 16)).ToString();
                }
                else
                {
                    mbiTmp.Ratedspeed = result1[5].ToString();
                    mbiTmp.Maxspeed = result1[6].ToString();
                    mbiTmp.Ratedcurrent = result1[9] / 100m;
                    mbiTmp.Peakcurrent = result1[10] / 100m;
                    mbiTmp.Ratedtorque = (result1[12] / 100.0).ToString(CultureInfo.CurrentCulture);
                    // The newer layout stores an exponent: 17 gives 2^17 = 131072. It is formatted
                    // with the current culture, which is also the culture Double.Parse uses in
                    // GetPulsePerRevolutionNum.
                    mbiTmp.Feedprecision = Math.Pow(2, result1[7]).ToString(CultureInfo.CurrentCulture);

                }
                this.ServoInfo.MotorBasicInfos.Add(b, mbiTmp);
            }
            return ec;
        }
        /// <summary>
        /// 读取串口类型,如果无法读取,则默认为D3 附//addr=0x121F 串口类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Communication.ErrorCode ReadSerialType(byte axisNumber, out short value)
        {
            // Because of the finally block, value is copied from result1 on every path, including
            // the early return of a read error.
            value = 0;
            var result1 = new short[1];
            try
            {
                //D3串口没有Z1-15，会返回超时无返回值
                var ec = this.Read(axisNumber, 0x121f, 0x0001, out result1);
                if (ec != Communication.ErrorCode.Success)
                {
                    return ec;
                }
                // Any value other than Normal, LowPressure or OneForNAxis is treated as Normal,
                // and an exception from the read does the same while still reporting Success.
                if (result1[0] != (int)DeviceInfo.SerialType.Normal && result1[0] != (int)DeviceInfo.SerialType.LowPressure && result1[0] != (int)DeviceInfo.SerialType.OneForNAxis)
                {
                    result1[0] = (short)DeviceInfo.SerialType.Normal;
                }
            }
            catch (Exception)
            {
                result1[0] = (short)DeviceInfo.SerialType.Normal;
            }
            finally
            {
                value = result1[0];
            }
            return Communication.ErrorCode.Success;
        }

        #endregion

        /// <summary>
        /// 初始化伺服数据，连接到设备计算平衡参数
        /// </summary>
        internal void ServoDataProcessing()
        {
            // Pending edits are cleared first. InitDefault then rebuilds the defaults, which must
            // happen before the motor-derived overrides, because InitDefault clears the list they
            // write into.
            this.ModifiedParameter.Clear();
            this.InitDefault();
            this.AxisList.ForEach(axisNo =>
            {
                //主观参数初始化
                this.MotorParas_P1_P3(axisNo, this.ParameterInfo, this.DefaultParamValue);
            });
        }

        /// <summary> 读取用户设定的从站的数据 </summary>
        /// <param name="axisNumber"></param>
        /// <param name="valueList"></param>
        /// <param name="errMsg"></param>
        /// <param name="setValue"></param>
        /// <returns></returns>
        internal List<ServoParaVal> Read(byte axisNumber, List<ServoParaVal> valueList, out string errMsg, Action<int> setValue = null)
        {
            // One zero-valued output entry is made per requested entry, duplicates included. The
            // register addresses and definitions are collected once per distinct name.
            errMsg = "";
            var servoParamVal = valueList.ConvertAll(v => new ServoParaVal(v.SerialNumber, 0, axisNumber));
            var readAddresses = new List<int>();
            var readItems = new List<RealParaItem>();
            for (var i = 0; i < valueList.Count; i++)
            {
                // A repeated name adds no further read; DataProcessing receives the distinct
                // definitions in first-seen order.
                if (readItems.Exists(o => o.SerialNumber == valueList[i].SerialNumber))
                {
                    continue;
                }
                var readItem = this.ParameterInfo.FindParam(valueList[i].SerialNumber);
                readItems.Add(readItem);
                readAddresses.Add(readItem.ModbusAddress);
                // 32-bit parameters occupy two consecutive addresses and 64-bit parameters occupy
                // four. All of them go into the address list so Grouping can merge contiguous runs.
                if (readItem.BitLength == 32 || readItem.BitLength == 64)
                {
                    // The cast wraps at 16 bits, so an item at address FFFF would place its second
                    // word at 0.
                    readAddresses.Add((UInt16)(readItem.ModbusAddress + 1));
                }
                if (readItem.BitLength == 64)
                {
                    readAddresses.Add((UInt16)(readItem.ModbusAddress + 2));
                    readAddresses.Add((UInt16)(readItem.ModbusAddress + 3));
                }
            }
            // Grouping returns run lengths. The read offset advances through readAddresses by each
            // run, so the runs must cover readAddresses in order.
            var list = Utility.ReadwriteOperation.Grouping(readAddresses);
            // Example: a 16-bit item at 0x0100 and a 32-bit item at 0x0102 give addresses [0x0100,
            // 0x0102, 0x0103]. If Grouping returns runs [1, 2], the first request reads 1 register
            // at 0x0100, temp becomes 1, and the second reads 2 registers at 0x0102.
            var destList = new List<short>();
            var temp = 0;

            foreach (var num in list)
            {
                var getValue = new short[num];
                Communication.ErrorCode error;
                lock (this._locker)
                {
                    // Each chunk takes the lock on its own, so other callers may run between
                    // chunks of one list read.
                    error = Communication.EthernetComm.Read(this.SlaveStationNo, axisNumber, (UInt16)readAddresses[temp], num, out getValue);
                }

                if (error != Communication.ErrorCode.Success)
                {
                    errMsg = errMsg + string.Format("{0}：{1}\r\n", RealParaItem.ModbusAddressToSerialNum((UInt16)readAddresses[temp]), Communication.MultiLanguage.Tr(error));
                    // Error code 0 and NotResponding set isCommandError. Those two and Cancel end
                    // the read with null after recording the message; any other error is recorded
                    // and reading goes on.
                    if ((int)error == 0 || error == Communication.ErrorCode.NotResponding)
                    {
                        this.isCommandError = true;
                    }
                    if (error == Communication.ErrorCode.Cancel || (int)error == 0 || error == Communication.ErrorCode.NotResponding)
                    {
                        return null;
                    }
                }
                // The chunk's values are appended in request order, keeping destList aligned with
                // readAddresses for DataProcessing.
                destList.AddRange(new List<short>(getValue));
                temp = temp + num;
                // setValue receives the register count of each chunk, so a caller can add these
                // counts up.
                if (setValue != null)
                {
                    setValue(num);
                }
            }
            servoParamVal = Utility.ReadwriteOperation.DataProcessing(readItems, destList, servoParamVal);
            // Every result is stamped with the requested axis after DataProcessing has produced
            // it.
            servoParamVal.ForEach(p => p.AxisNum = axisNumber);
            return servoParamVal;
        }

        //读取单个的从站数据
        internal Communication.ErrorCode Read(byte axisNo, ServoParaVal para, out ServoParaVal reparam)
        {
            // reparam is the same object as para, so the caller's instance is the one updated on
            // success; on a failed read its value is left as it was.
            var result1 = new short[1];
            reparam = para;
            var item = this.ParameterInfo.FindParam(reparam.SerialNumber);

            // Only a 32-bit item reads two registers; any other bit length reads one register,
            // which is decoded by ReadBits.
            if (item.BitLength == 32)
            {
                result1 = new short[2];
            }
            Communication.ErrorCode error;
            lock (this._locker)
            {
                error = Communication.EthernetComm.Read(this.SlaveStationNo, axisNo, item.ModbusAddress, result1.Length, out result1);
            }

            if (error != Communication.ErrorCode.Success)
            {
                return error;
            }

            int value;
            if (item.BitLength == 32)
            {
                // The high word result1[1] goes first and the low word result1[0] second, each
                // converted with the item's sign flag.
                value = Utility.ReadwriteOperation.ReadPulseParas(item.SerialNumber, Utility.ReadwriteOperation.TypeConversion(result1[1], item.IsUnsigned), Utility.ReadwriteOperation.TypeConversion(result1[0], item.IsUnsigned));
            }
            else
            {
                value = Utility.ReadwriteOperation.ReadBits(item, result1[0]);
            }
            reparam.Value = value;
            reparam.AxisNum = axisNo;
            return error;
        }

        //读取单个地址数据
        internal Communication.ErrorCode Read(byte axisNumber, UInt16 address, out short value)
        {
            Communication.ErrorCode error;
            lock (this._locker)
            {
                // Shares _locker with every other bus call made through this instance.
                error = Communication.EthernetComm.Read(this.SlaveStationNo, axisNumber, address, out value);
            }
            return error;
        }

        //读取连续多个地址的数据
        internal Communication.ErrorCode Read(byte axisNumber, UInt16 address, UInt16 count, out short[] value)
        {
            Communication.ErrorCode error;
            lock (this._locker)
            {
                error = Communication.EthernetComm.Read(this.SlaveStationNo, axisNumber, address, count, out value);
            }
            return error;
        }

        #region 写数据
        /// <summary> 设置参数值 </summary>
        /// <param name="axisNumber"></param>
        /// <param name="val"></param>
        /// <param name="errMsg"></param>
        internal Communication.ErrorCode Write(byte axisNumber, List<ServoParaVal> val, out string errMsg)
        {
            // Keeps writing after a failure and collects one line per failed name. It returns Fail
            // if any line was written, and Success for an empty list.
            errMsg = "";
            for (var i = 0; i < val.Count; i++)
            {
                var item = val[i];
                var rt = Write(axisNumber, item);
                if (rt == Communication.ErrorCode.Success)
                {
                    continue;
                }
                errMsg = errMsg + String.Format("{0}：{1}\r\n", item.SerialNumber, Communication.MultiLanguage.Tr(rt));
            }
            if (!String.IsNullOrEmpty(errMsg))
            {
                return Communication.ErrorCode.Fail;
            }
            return Communication.ErrorCode.Success;
        }

        internal Communication.ErrorCode Write(byte axisNumber, List<ServoParaVal> val)
        {
            // Stops at the first failure and returns its code, leaving earlier writes in place; an
            // empty list returns Success.
            var rt = Communication.ErrorCode.Success;
            foreach (var item in val)
            {
                rt = this.Write(axisNumber, item);
                if (rt == Communication.ErrorCode.Success)
                {
                    continue;
                }
                break;
            }
            return rt;
        }

        /// <summary> 写多地址数据 </summary>
        internal Communication.ErrorCode Write(byte axisNumber, UInt16 address, short[] value)
        {
            // Writes each register as its own request: value[0] to address, value[1] to address +
            // 1, and so on. It stops at the first failure, so a partial write stays on the drive;
            // an empty array returns Success.
            var rt = Communication.ErrorCode.Success;
            for (var i = 0; i < value.Length; i++)
            {
                var item = (UInt16)(address + i);
                rt = this.Write(axisNumber, item, value[i]);
                if (rt == Communication.ErrorCode.Success)
                {
                    continue;
                }
                return rt;
            }
            return rt;
        }

        internal Communication.ErrorCode Restore(byte axisNo)
        {
            // The same single-register write path as the other Write overloads, with the value 1.
            return this.Write(axisNo, 0x2001, 1);
        }

        //Attention !!! 单地址写
        internal Communication.ErrorCode Write(byte axisNumber, UInt16 address, short value)
        {
            // Every write goes through this lock, including each register of a multi-register
            // write.
            Communication.ErrorCode error;
            lock (this._locker)
            {
                error = Communication.EthernetComm.Write(this.SlaveStationNo, axisNumber, address, value);
            }
            return error;
        }
        /// <summary> 写单地址数据 </summary>
        //Attention !!! 单参数写
        internal Communication.ErrorCode Write(byte axisNumber, ServoParaVal data)
        {
            // The definition supplies the address, bit layout and change state that are used
            // below.
            var item = this.ParameterInfo.FindParam(data.SerialNumber);
            //写之前要检测参数的状态
            if (item.SerialNumber != "F1-05" && !item.IsWR && item.ChangeState != (int)AllParameter.ChangeState.RST && item.ChangeState != (int)AllParameter.ChangeState.None && this.ServoState[axisNumber] == ServoStatus.Run)
            {
                return Communication.ErrorCode.UnableWrite;
            }
            // WriteBit gets a way to fetch num registers from the parameter's own address; the add
            // argument is ignored, and any read error is not reported.
            Utility.Func<UInt16, int, short[]> read = (add, num) =>
            {
                short[] getValue;
                this.Read(axisNumber, item.ModbusAddress, (UInt16)num, out getValue);
                return getValue;
            };
            // The resulting array goes through the multi-register Write, one register at a time
            // from the item's address.
            var writeValue = Utility.ReadwriteOperation.WriteBit(item, data.Value, read);
            //写值
            return this.Write(axisNumber, item.ModbusAddress, writeValue);
        }

        #endregion

        internal bool GetParameterVal(string serialNumber, byte axisNumber, out int value)
        {
            // Looks only at the values read from the drive, not at pending edits; an exact name
            // and axis match is required, and the result is false with 0 when nothing matches.
            value = 0;
            var index = this.ServoParamValue.FindIndex(
                item => item.SerialNumber.Equals(serialNumber) && item.AxisNum == axisNumber);
            if (index == -1)
            {
                return false;
            }
            value = this.ServoParamValue[index].Value;
            return true;
        }
        /// <summary>
        /// Returns the live list element, so changing it changes ServoParamValue; a missing name
        /// yields a new empty ServoParaVal.
        /// </summary>
        internal ServoParaVal GetParameterVal(string serialNumber, byte axisNumber)
        {
            var index = this.ServoParamValue.FindIndex(
                item => item.SerialNumber.Equals(serialNumber) && item.AxisNum == axisNumber);
            if (index == -1)
            {
                return new ServoParaVal();
            }
            return this.ServoParamValue[index];
        }

        internal List<RealParaItem> GetOneGroupParamInfos()
        {
            // Both delegates go to ParameterInfo; group 0 is the overview group, and the call
            // throws when no groups are loaded.
            Utility.Func<string, bool> isExist = str => this.ParameterInfo.IsExist(str);
            Utility.Func<string, RealParaItem> findParam = str => this.ParameterInfo.FindParam(str);
            return this.ParameterGroupInfo[0].FindParams(findParam, isExist);
        }

        //获取当前轴某参数当前值
        public bool GetCurrentVal(byte axisNumber, string serialNumber, out int value)
        {
            // A pending edit wins over the read value; the result is false when neither list has
            // the name on that axis.
            value = 0;
            var index = this.ModifiedParameter.FindIndex(item => item.SerialNumber.Equals(serialNumber) && item.AxisNum == axisNumber);
            if (index != -1)
            {
                value = this.ModifiedParameter[index].Value;
                return true;
            }

            //第二优先级
            index = this.ServoParamValue.FindIndex(item => item.SerialNumber.Equals(serialNumber) && item.AxisNum == axisNumber);
            if (index != -1)
            {
                value = this.ServoParamValue[index].Value;
                return true;
            }
            return false;
        }

        internal List<ServoParaVal> GetSavePGroupParamValue(bool isAfterModify)
        {
            // Builds copies, so callers can change the result without touching ServoParamValue.
            var tmpList = new List<ServoParaVal>();
            this.ServoParamValue.ForEach(item =>
            {
                var param = new ServoParaVal
                {
                    SerialNumber = item.SerialNumber,
                    AxisNum = item.AxisNum
                };
                if (isAfterModify)
                {
                    // The pending edit is matched with IsUnEqualValue plus the axis; without a
                    // match, the read value is kept.
                    var index = this.ModifiedParameter.FindIndex(m => m.IsUnEqualValue(item) && m.AxisNum == item.AxisNum);
                    if (index != -1)
                        param.Value = this.ModifiedParameter[index].Value;
                    else
                        param.Value = item.Value;
                }
                else
                {
                    param.Value = item.Value;
                }
                tmpList.Add(param);
            });
            return tmpList;
        }

        internal List<ServoParaVal> GetSaveUGroupParamValue()
        {
            // A copy of each U-group entry; no pending edits are merged here.
            var tmpList = new List<ServoParaVal>();
            this.ServoUGroupParamValue.ForEach(item =>
            {
                var param = new ServoParaVal
                {
                    SerialNumber = item.SerialNumber,
                    AxisNum = item.AxisNum,
                    Value = item.Value
                };
                tmpList.Add(param);
            });
            return tmpList;
        }

        internal Dictionary<int, List<ServoParaVal>> SelectedParams(bool isReadOnly)
        {
            // Groups pending edits by axis, keeping only those whose read-only flag equals
            // isReadOnly. Two calls, with false and with true, therefore split the edits into
            // writable and blocked sets. Each axis list is sorted by SortWriteParams.
            var data = new Dictionary<int, List<ServoParaVal>>();
            this.ModifiedParameter.ForEach(m =>
            {
                // A substring test, so a forbidden entry matches every name that contains it.
                var forbidFlag = this.ForbidParams.Exists(tmp => m.SerialNumber.Contains(tmp));

                var info = this.ParameterInfo.FindParam(m.SerialNumber);
                // New-style status locks states RP and RPRST while the axis runs. Old-style status
                // locks every state but None.
                var lockedWhileRunning = this.ServoInfo.IsShowNewParamStatus
                    ? info.ChangeState == (int)AllParameter.ChangeState.RP || info.ChangeState == (int)AllParameter.ChangeState.RPRST
                    : info.ChangeState != (int)AllParameter.ChangeState.None;
                // An item is read-only when it is forbidden, or when its axis is running and its
                // state does not allow changes. Only items whose readOnly equals isReadOnly are
                // included.
                var readOnly = this.GetEnableState((byte)m.AxisNum) && lockedWhileRunning || forbidFlag;
                if (readOnly != (isReadOnly))
                {
                    return;
                }

                var para = new ServoParaVal
                {
                    SerialNumber = m.SerialNumber,
                    Value = m.Value,
                    AxisNum = m.AxisNum
                };
                // Dictionary keys come from AxisNum, so only axes with included edits appear.
                if (!data.ContainsKey(para.AxisNum))
                {
                    data.Add(para.AxisNum, new List<ServoParaVal>());
                }
                data[para.AxisNum].Add(para);
            });
            // Only the value lists are changed during enumeration, not the keys, so the foreach is
            // allowed.
            foreach (var key in data.Keys)
            {
                data[key].Sort(NetworkUtility.SortWriteParams);
            }
            return data;
        }

        internal List<ParaCompareStruct> GetDriveValueDifference(Servo network)
        {
            // The current drive is the base, and the other station's read values are compared with
            // it.
            return Comparison(this.ServoParamValue, network.ServoParamValue);
        }

        internal List<ParaCompareStruct> GetDefaultDifference()
        {
            // Compares the read values with DefaultParamValue, which InitDefault and
            // MotorParas_P1_P3 build.
            return Comparison(this.ServoParamValue, this.DefaultParamValue);
        }

        /// <summary> 比较当前参数与指定数据的差异 </summary> <param name="rawdata">比较基准数据</param> <param name="comdata">当前数据</param>
        private List<ParaCompareStruct> Comparison(List<ServoParaVal> rawdata, List<ServoParaVal> comdata)
        {
            // Reports each rawdata entry for which IsUnEqualValue finds a comdata entry on the
            // same axis, using the first such entry.
            var diffStruct = new List<ParaCompareStruct>();
            foreach (var item in rawdata)
            {
                var index = comdata.FindIndex(item1 => item.IsUnEqualValue(item1) && item.AxisNum == item1.AxisNum);
                if (index == -1)
                {
                    continue;
                }
                // Names starting with "PF" on either side are not reported.
                if (item.SerialNumber.Substring(0, 2) == "PF" || comdata[index].SerialNumber.Substring(0, 2) == "PF")
                {
                    continue;
                }
                // Axis text is 1-based: AxisNum 0 shows as "Axis-1".
                var data = new ParaCompareStruct
                {
                    Station = String.Format("ID-{0}：{1}", this.SlaveStationNo, this.ServoInfo.Servotype),
                    Axis = String.Format("Axis-{0}", (item.AxisNum + 1)),
                    Info = ParameterInfo.FindParam(item.SerialNumber),
                    MainValue = item.Value,
                    SubValue = comdata[index].Value,
                };
                // The color depends on the change state and on whether the new-style status
                // display is active.
                data.ShowColor = data.Info.ChangeStateColor(() => this.ServoInfo.IsShowNewParamStatus);
                diffStruct.Add(data);
            }
            return diffStruct;
        }

        private int GetNaturalFre(short serialCode, short serialType)
        {
            // The checks run in sequence and later ones override earlier ones. DS3 or DS3E with
            // the DS3 serial type gives 8000, DS3E_L with the DS3 serial type gives 24000, and a
            // series from DS5E up or a serial type above Normal gives 36000. Anything else stays
            // 0.
            var naturalfre = 0;
            if (serialCode == (int)DeviceInfo.ServoModel.DS3 || serialCode == (int)DeviceInfo.ServoModel.DS3E)
            {
                if (serialType == (int)DeviceInfo.SerialType.DS3)//D3
                {
                    naturalfre = 8000;
                }
            }
            if (serialCode == (int)DeviceInfo.ServoModel.DS3E_L && serialType == (int)DeviceInfo.SerialType.DS3)
            {
                naturalfre = 24000;
            }
            if (serialCode >= (int)DeviceInfo.ServoModel.DS5E || serialType > (int)DeviceInfo.SerialType.Normal) //DS
            {
                naturalfre = 36000;
            }
            return naturalfre;
        }

        #region 状态及数据转换
        internal bool GetEnableState()
        {
            // TrueForAll is true for an empty list, so a servo with no axes counts as enabled.
            return this.AxisList.TrueForAll(GetEnableState);
        }

        internal bool GetEnableState(byte axisNumber)
        {
            // An axis with no recorded state counts as not running.
            return this.ServoState.ContainsKey(axisNumber) && this.ServoState[axisNumber] == ServoStatus.Run;
        }
        internal bool GetAlarmState()
        {
            // Like GetEnableState, this is true only when every axis is in Error, and true for no
            // axes.
            return this.AxisList.TrueForAll(GetAlarmState);
        }

        internal bool GetAlarmState(byte axisNumber)
        {
            return this.ServoState.ContainsKey(axisNumber) && this.ServoState[axisNumber] == ServoStatus.Error;
        }

        //更新所有轴的数据
        private void UpdateModifyParams(Dictionary<int, List<ServoParaVal>> selected)
        {
            // After a write, an edit is cleared only if it still has the value that was written:
            // the same name, axis and value. An edit changed again after selection stays pending.
            foreach (var key in selected.Keys)
            {
                var servoParaVal = selected[key];
                servoParaVal.ForEach(item =>
                {
                    var index = this.ModifiedParameter.FindIndex(m => m.SerialNumber == item.SerialNumber && m.AxisNum == key && m.Value == item.Value);
                    if (index == -1)
                    {
                        return;
                    }
                    // The read caches are updated before the pending entry is removed, so
                    // GetCurrentVal still returns the written value afterwards.
                    this.UpdatePara((byte)key, item);
                    this.ModifiedParameter.RemoveAt(index);
                });
            }
        }

        //更新单个轴的数据
        private void UpdateModifyParams(ServoParaVal parm)
        {
            // A new name is recorded only when MatchParameterData finds a counterpart in the read
            // values. An existing entry takes the new value first and is then dropped if that
            // check fails.
            var index = this.ModifiedParameter.FindIndex(item => item.SerialNumber == parm.SerialNumber && item.AxisNum == parm.AxisNum);
            if (index == -1)
            {
                if (this.MatchParameterData(parm))
                {
                    this.ModifiedParameter.Add(parm);
                }
            }
            else
            {
                this.ModifiedParameter[index].Value = parm.Value;
                if (!this.MatchParameterData(parm))
                {
                    this.ModifiedParameter.RemoveAt(index);
                }
            }
        }

        public bool UpdateP5PortParams(List<RealParaItem> p5, byte axisNo, List<ServoParaVal> list, bool isExistP001, out string errMsg)
        {
            // Builds the list of terminal parameters to reread for one axis, then refreshes the
            // caches from the drive.
            var items = new List<ServoParaVal>();
            p5.ForEach(o =>
            {
                // When P0-01 was written, every terminal parameter is reread; otherwise only those
                // with a non-zero read or pending value on this axis.
                if (isExistP001)
                {
                    items.Add(new ServoParaVal(o.SerialNumber, 0, axisNo));
                }
                else
                {
                    var index = this.ServoParamValue.FindIndex(p => p.SerialNumber == o.SerialNumber && p.Value != 0 && p.AxisNum == axisNo);
                    var index1 = this.ModifiedParameter.FindIndex(p => p.SerialNumber == o.SerialNumber && p.Value != 0 && p.AxisNum == axisNo);
                    // The duplicate guard applies only in this branch; the P0-01 branch adds every
                    // item of p5 as given.
                    if ((index != -1 || index1 != -1) && !items.Exists(item => item.SerialNumber == o.SerialNumber))
                    {
                        items.Add(new ServoParaVal(o.SerialNumber, 0, axisNo));
                    }
                }
            });
            // Read returns null on a link failure or cancel, and errMsg tells which.
            items = this.Read(axisNo, items, out errMsg);
            // Read returns null on a link failure or cancel; errMsg then already holds the reason.
            if (items == null)
            {
                return false;
            }
            // Names the caller kept unwritten are not overwritten, so their cached values stay as
            // they were.
            items.ForEach(item =>
            {
                if (list.Exists(l => l.SerialNumber == item.SerialNumber))
                {
                    return;
                }
                this.UpdatePara(axisNo, item);
            });
            return String.IsNullOrEmpty(errMsg);
        }

        //写完参数后刷新参数值
        internal void UpdatePara(byte key, List<ServoParaVal> servoParaVal)
        {
            // Applies each written value to the caches one by one; see the single-item overload.
            servoParaVal.ForEach(item => this.UpdatePara(key, item));
        }

        internal void UpdatePara(byte key, ServoParaVal servoParaVal)
        {
            // A name is looked up in both the P cache and the U cache, and any match on the axis
            // takes the new value.
            var index = this.ServoParamValue.FindIndex(s => s.IsUnEqualValue(servoParaVal) && s.AxisNum == key);
            if (index != -1)
            {
                this.ServoParamValue[index].Value = servoParaVal.Value;
            }
            index = this.ServoUGroupParamValue.FindIndex(s => s.IsUnEqualValue(servoParaVal) && s.AxisNum == key);
            if (index != -1)
            {
                this.ServoUGroupParamValue[index].Value = servoParaVal.Value;
            }
        }

        #endregion

        #region 全速度控制或者其他参数的修改

        //修改全速度控制，与全速度控制有关联的轴
        internal void UpdateParam(int currentIndex, ServoParaVal para)
        {
            // The edit is recorded first, so SetCommParams can add follow-on edits for other axes.
            this.UpdateModifyParams(para);
            this.SetCommParams(currentIndex, para);
        }

        private void UpdateParams(Dictionary<int, List<ServoParaVal>> selected, Dictionary<int, List<ServoParaVal>> unSelected)
        {
            // Written values go into the caches before the rereads, so values read back from the
            // drive overwrite them.
            foreach (var key in selected.Keys)
            {
                var servoParaVal = selected[key];
                servoParaVal.ForEach(o => this.UpdatePara((byte)key, o));
            }
            // Rereads run after the direct update and in this order: related groups, then terminal
            // parameters.
            this.UpdateRelatedParameter(selected);
            this.UpdateTerminalParameter(selected, unSelected);
        }


        private void UpdateRelatedParameter(Dictionary<int, List<ServoParaVal>> selected)
        {
            // A written name triggers a group when either string contains the other; for example,
            // a written "P5-22" triggers the first group. The group is expanded with
            // GetParameterList and read back, and a null read leaves the caches unchanged.
            Utility.Action<byte, List<ServoParaVal>, List<string>> updateRelatedPara = (slave, servoParaVal, checkList) =>
            {
                if (!servoParaVal.Exists(o => o.SerialNumber != null && checkList.Exists(str => (o.SerialNumber.Contains(str) || str.Contains(o.SerialNumber)))))
                {
                    return;
                }
                var tmpList = new List<string>();
                checkList.ForEach(str => { tmpList.AddRange(this.ParameterInfo.GetParameterList(str)); });
                var readList = tmpList.ConvertAll(o => new ServoParaVal(o, 0, slave));
                string errMsg;
                readList = this.Read(slave, readList, out errMsg);
                if (readList == null)
                {
                    return;
                }
                readList.ForEach(item => this.UpdatePara(slave, item));
            };

            // Each group is checked on its own, so one write can trigger up to three rereads for
            // an axis.
            foreach (var key in selected.Keys)
            {
                updateRelatedPara((byte)key, selected[key], this._firstCheckGroup);
                updateRelatedPara((byte)key, selected[key], this._secondCheckGroup);
                updateRelatedPara((byte)key, selected[key], this._thirdCheckGroup);
            }
        }

        private void UpdateTerminalParameter(Dictionary<int, List<ServoParaVal>> selected, Dictionary<int, List<ServoParaVal>> unSelected)
        {
            // The same terminal list is used for every axis.
            var p5 = this.ParameterInfo.GetTerminalSetParamList();
            this.AxisList.ForEach(axisNo =>
            {
                // Only axes whose written names contain "P5" or "P0-01" get a terminal refresh.
                var terminalFlag = selected.ContainsKey(axisNo)
                     && selected[axisNo].Exists(u => u.SerialNumber.Contains("P5") || u.SerialNumber.Contains("P0-01"));
                if (!terminalFlag)
                {
                    return;
                }
                var list = new List<ServoParaVal>();
                // Unwritten P5 edits are passed on so that UpdateP5PortParams leaves their cached
                // values alone.
                if (unSelected.ContainsKey(axisNo))
                {
                    list = unSelected[axisNo].FindAll(u => u.SerialNumber.Contains("P5"));
                }
                var isExistP001 = selected[axisNo].Exists(s => s.SerialNumber.Contains("P0-01"));
                string errMsg;
                // The refresh's error text is discarded.
                this.UpdateP5PortParams(p5, axisNo, list, isExistP001, out errMsg);
            });
        }

        #endregion

        private bool MatchParameterData(ServoParaVal parm)
        {
            // A counterpart must be found by IsUnEqualValue on the same axis in the read values.
            var index = this.ServoParamValue.FindIndex(o => o.IsUnEqualValue(parm) && o.AxisNum == parm.AxisNum);
            return index != -1;
        }

        /// <summary>
        /// 特殊参数处理
        /// </summary>
        private void SetCommParams(int currentIndex, ServoParaVal para)
        {
            // A P7-11 edit is copied as a pending edit to every axis, each with the same value.
            if (para.SerialNumber.Contains("P7-11"))
            {
                this.AxisList.ForEach(axisNo =>
                {
                    var param = new ServoParaVal { SerialNumber = para.SerialNumber, Value = para.Value, AxisNum = axisNo };
                    this.UpdateModifyParams(param);
                });
            }
            // For any name containing "P8", each axis gets a pending edit. Other axes get P8-16
            // forced to 1 and P8-00..P8-15 forced to 0; other P8 names are copied unchanged. For
            // example, with axes {0, 1}, currentIndex 0 and P8-03 = 5, axis 0 records 5 and axis 1
            // records 0.
            if (para.SerialNumber.Contains("P8"))
            {
                var strs = new List<string>();
                for (var i = 0; i < 16; i++)
                {
                    strs.Add(String.Format("P8-{0:D2}", i));
                }
                this.AxisList.ForEach(axisNo =>
                {
                    var tempPara = new ServoParaVal(para.SerialNumber, para.Value, axisNo);
                    if (axisNo != currentIndex)
                    {
                        if (para.SerialNumber == "P8-16")
                        {
                            tempPara.Value = 1;
                        }
                        if (strs.Contains(para.SerialNumber))
                        {
                            tempPara.Value = 0;
                        }
                    }
                    this.UpdateModifyParams(tempPara);
                });
            }
        }

        internal ParaCompareResults GetWriteParameter()
        {
            // Pairs each read value with its pending edit for display.
            var diffParas = new ParaCompareResults { Group = new List<DifParaData>() };
            this.ServoParamValue.ForEach(item =>
            {
                // Matched with IsUnEqualValue and the axis, as in GetSavePGroupParamValue.
                var index = this.ModifiedParameter.FindIndex(o => o.IsUnEqualValue(item) && item.AxisNum == o.AxisNum);
                if (index == -1)
                {
                    return;
                }
                var para = this.ParameterInfo.FindParam(item.SerialNumber);
                var info = new DifParaData
                {
                    SerialNumber = item.SerialNumber,
                    Name = para.Name,
                    RawData = item.Value,
                    RawAxis = item.AxisNum,
                    CompareData = this.ModifiedParameter[index].Value,
                    CompareAxis = this.ModifiedParameter[index].AxisNum
                };
                diffParas.Group.Add(info);
            });

            // Ordinal sorting keeps the order independent of culture: first by name, then by read
            // axis, then by edit axis.
            diffParas.Group.Sort((a, b) =>
            {
                var result = String.Compare(a.SerialNumber, b.SerialNumber, StringComparison.Ordinal);
                if (result != 0)
                {
                    return result;
                }
                result = a.RawAxis.CompareTo(b.RawAxis);
                if (result != 0)
                {
                    return result;
                }
                result = a.CompareAxis.CompareTo(b.CompareAxis);
                return result;
            });
            return diffParas;
        }

        internal bool WriteData(Dictionary<int, List<ServoParaVal>> selected, Dictionary<int, List<ServoParaVal>> unSelected, out string errStr)
        {
            // Success needs the first write and the recheck to both succeed; && skips the recheck
            // when the first write fails.
            errStr = "";
            string errMsg;
            // On success the caches are updated and the written edits cleared. On failure
            // WriteErrorHandling rereads the selection. The "{0}\r\n{1}" result is never empty, so
            // the method returns false after any failure.
            if (this.WriteData(selected, out errMsg) && this.CheckAndRewrite(selected, unSelected, out errMsg))
            {
                this.UpdateParams(selected, unSelected);
                this.UpdateModifyParams(selected);
            }
            else
            {
                //错误处理
                string handlingErrMsg;
                // Its message is reported only with the localized title chosen by Lang.Nation.
                this.WriteErrorHandling(selected, unSelected, out handlingErrMsg);
                var title = Lang.Nation == Lang.N_ZH ? "错误处理失败" : "Error handling failed";
                if (!String.IsNullOrEmpty(handlingErrMsg))
                {
                    handlingErrMsg = String.Format("{0}\r\n{1}", title, handlingErrMsg);
                }
                errStr = String.Format("{0}\r\n{1}", errMsg, handlingErrMsg);
            }
            return String.IsNullOrEmpty(errStr);
        }

        //给伺服驱动器发送数据
        private bool WriteData(Dictionary<int, List<ServoParaVal>> writeData, out string errMsg)
        {
            // Writes copies, so the selected lists are left unchanged. Every axis is tried even
            // after one fails, and only failed names add text.
            errMsg = "";
            foreach (var slave in writeData.Keys)
            {
                if (writeData[slave].Count == 0)
                {
                    continue;
                }
                var value = writeData[slave].ConvertAll(s => new ServoParaVal(s.SerialNumber, s.Value, s.AxisNum));
                string error;
                var ec = Write((byte)slave, value, out error);
                if (ec != Communication.ErrorCode.Success)
                {
                    errMsg = errMsg + String.Format("{0}\r\n", error);
                }
            }
            return String.IsNullOrEmpty(errMsg);
        }

        private void WriteErrorHandling(Dictionary<int, List<ServoParaVal>> selected, Dictionary<int, List<ServoParaVal>> unSelected, out string errMsg)
        {
            //错误处理，把没有写进去的读出来，更新在初始化基本值
            errMsg = "";
            // Rereads the selected names to find out what actually reached the drive.
            var tmpParams = new Dictionary<int, List<ServoParaVal>>();
            string readErrMsg;
            foreach (var slave in selected.Keys)
            {
                // Read records its message before returning null, so a null list here always comes
                // with error text and the early return below.
                tmpParams.Add(slave, this.Read((byte)slave, selected[slave], out readErrMsg));
                errMsg = errMsg + readErrMsg;
            }
            // After any read error the method stops, leaving edits and caches as they were.
            if (!string.IsNullOrEmpty(errMsg))
            {
                return;
            }
            // An edit whose reread value equals its pending value counts as written and is
            // cleared. For example, pending 5 reread as 5 is removed, while pending 5 reread as 3
            // stays pending.
            this.UpdateModifyParams(tmpParams);
            this.UpdateTerminalParameter(selected, unSelected);
        }

        private bool CheckAndRewrite(Dictionary<int, List<ServoParaVal>> selected, Dictionary<int, List<ServoParaVal>> unSelected, out string errMsg)
        {
            // After the first write, parameters in the related groups are read back and then
            // written a second time per axis.
            errMsg = "";
            // 写断电重启
            Dictionary<int, List<ServoParaVal>> secondWriteCheckParam;
            // A failed reread ends the check before any second write.
            if (!this.GetSecondWriteParamValue(selected, out secondWriteCheckParam, out errMsg))
            {
                return false;
            }
            foreach (var temp in secondWriteCheckParam.Keys)
            {
                // An empty second-write list still succeeds, because the list Write returns
                // Success for no items.
                var secondWriteParam = this.GetSecondWriteParam(selected, unSelected, secondWriteCheckParam, temp);
                string msg;
                this.Write((byte)temp, secondWriteParam, out msg);
                errMsg = errMsg + msg;
            }
            return String.IsNullOrEmpty(errMsg);
        }

        /// <summary> 更新_secondCheckGroup参数组里的参数值并写入驱动器 </summary>
        /// <param name="selected"></param> <param name="secondWriteCheckParam"></param> <param name="key"></param>
        private List<ServoParaVal> GetSecondWriteParam(Dictionary<int, List<ServoParaVal>> selected,
            Dictionary<int, List<ServoParaVal>> unSelected, Dictionary<int, List<ServoParaVal>> secondWriteCheckParam, int key)
        {
            // Builds the second-write list for one axis in one of two modes chosen by IsOpenFile.
            var secondWriteParam = new List<ServoParaVal>();
            // In file mode, each reread value is compared with the pending-or-read value from
            // GetCurrentVal, and any difference queues that known value. Names the caller left
            // unselected are then dropped.
            if (this.IsOpenFile)
            {
                secondWriteCheckParam[key].ForEach(item =>
                {
                    int oldValue;
                    // Names with no pending or read value on this axis are skipped.
                    if (!this.GetCurrentVal((byte)key, item.SerialNumber, out oldValue))
                    {
                        return;
                    }
                    if (item.Value == oldValue)
                    {
                        return;
                    }
                    secondWriteParam.Add(new ServoParaVal(item.SerialNumber, oldValue, key));
                });

                if (unSelected.ContainsKey(key))
                {
                    secondWriteParam = secondWriteParam.FindAll(d => !unSelected[key].Exists(u => u.SerialNumber == d.SerialNumber));
                }
            }
            else
            {
                // Otherwise, the selected values are resent when IsUnEqualValue matches them with
                // a reread entry.
                if (selected.ContainsKey(key))
                {
                    foreach (var paraVal in selected[key])
                    {
                        var index = secondWriteCheckParam[key].FindIndex(o => o.IsUnEqualValue(paraVal));
                        if (index != -1)
                        {
                            secondWriteParam.Add(new ServoParaVal(paraVal.SerialNumber, paraVal.Value, key));
                        }
                    }
                }
            }
            return secondWriteParam;
        }

        /// <summary> 如果写第二次 _secondCheckGroup参数组里的参数 获取相关联参数数据 _secondCheckGroup参数组 </summary>
        /// <param name="selected"></param> <param name="tmpParams"></param> <param name="errMsg"></param>
        private bool GetSecondWriteParamValue(Dictionary<int, List<ServoParaVal>> selected, out Dictionary<int, List<ServoParaVal>> tmpParams, out string errMsg)
        {
            // The loop index is used as the axis number, which fits AxisList being {0}.
            var tmpmsg = "";
            errMsg = "";
            tmpParams = new Dictionary<int, List<ServoParaVal>>();
            try
            {
                // Only axes present in selected are read; their lists are added to tmpParams under
                // the index.
                for (var i = 0; i < this.AxisList.Count; i++)
                {
                    if (!selected.ContainsKey(i))
                    {
                        continue;
                    }
                    var tmpList = selected[i];
                    var tmp = new List<string>();
                    Action<List<string>> action = strList =>
                    {
                        // The match goes one way only: a selected name must contain a group entry.
                        // A written "P2-01" therefore does not match "P2-01.0", unlike the two-way
                        // match in UpdateRelatedParameter.
                        if (!tmpList.Exists(str => strList.Exists(s => str.SerialNumber.Contains(s))))
                        {
                            return;
                        }
                        // The expansion removes duplicates across all three groups, so each name
                        // is read once per axis.
                        strList.ForEach(s => this.ParameterInfo.GetParameterList(s).ForEach(ss =>
                        {
                            if (tmp.Contains(ss))
                            {
                                return;
                            }
                            tmp.Add(ss);
                        }));
                    };
                    action(this._firstCheckGroup);
                    action(this._secondCheckGroup);
                    action(this._thirdCheckGroup);
                    // The names are sorted so that reading lets Grouping merge adjacent addresses.
                    tmp.Sort();

                    // Sorted names become zero-valued requests for this axis.
                    var temp1 = tmp.ConvertAll(o => new ServoParaVal(o, 0, i));
                    string error;
                    var listvalue = this.Read((byte)i, temp1, out error);
                    tmpmsg += error;
                    // A null list from a failed read is stored, but its message also makes the
                    // method return false.
                    tmpParams.Add(i, listvalue);
                }
            }
            catch
            {
                // Any exception ends the loop with a localized message chosen by Lang.Nation; the
                // finally block still copies the message to errMsg.
                tmpmsg += Lang.Nation == Lang.N_ZH ? "读取参数失败" : "Failed to read parameters";
                return false;
            }
            finally
            {
                // This runs on every path, including the catch's return.
                errMsg = errMsg + tmpmsg;
            }
            return String.IsNullOrEmpty(tmpmsg);
        }

        #region 试运行相关
        //使能前清除试运行状态标志位
        internal Communication.ErrorCode ExitTestRunStatus(byte axisNumber, bool radioJog, bool radioRun)
        {
            // The first register is cleared, then the flag, and after a 250 ms wait the jog and
            // run registers are cleared according to the radio flags. The first failing write ends
            // the sequence, and any exception becomes WriteError.
            try
            {
                var ec = this.Write(axisNumber, 0x2105, 0);
                if (ec != Communication.ErrorCode.Success)
                {
                    return ec;
                }
                // The flag changes only after the first write succeeds, so a failed write leaves
                // trial run recorded as on.
                this.TrialRunEnableState[axisNumber] = false;
                Thread.Sleep(250);
                if (radioJog)
                {
                    ec = this.Write(axisNumber, 0x2100, 0); //TestOFF
                    if (ec != Communication.ErrorCode.Success)
                    {
                        return ec;
                    }
                }
                if (radioRun)
                {
                    ec = this.Write(axisNumber, 0x2101, 0);
                    if (ec != Communication.ErrorCode.Success)
                    {
                        return ec;
                    }
                }
                return ec;
            }
            catch
            {
                return Communication.ErrorCode.WriteError;
            }
        }

        /// <summary> 停止运行时清除标志位 </summary>
        internal Communication.ErrorCode StopTestRunStatus(byte axisNumber, bool radioJog, bool radioRun, short[] num)
        {
            // Each chosen register receives num starting at its own address, one register per
            // element. With both flags set, the code returned is the second write's.
            var rt = Communication.ErrorCode.Success;
            if (radioJog)
            {
                rt = this.Write(axisNumber, 0x2100, num); //TestJOG
            }
            if (radioRun)
            {
                rt = this.Write(axisNumber, 0x2101, num); //TestStop
            }
            return rt;
        }

        //改变试运行状态
        internal Communication.ErrorCode ChangeTestRunStatus(byte axisNumber, bool radioJog, bool radioRun)
        {
            // Does nothing and returns Success while trial run is off; an axis missing from
            // TrialRunEnableState throws.
            var ec = Communication.ErrorCode.Success;
            if (!this.TrialRunEnableState[axisNumber])
            {
                return ec;
            }
            try
            {
                ec = this.Write(axisNumber, 0x2105, 0);//SvOFF
                if (ec != Communication.ErrorCode.Success)
                {
                    return ec;
                }
                // The order is: first register 0, wait 150 ms, mode register or registers 1, wait
                // 150 ms, first register 1. The sleeps block the calling thread.
                Thread.Sleep(150);
                if (radioJog)
                {
                    ec = this.Write(axisNumber, 0x2100, 1);
                }
                // With both flags set, the jog write's code is replaced before the check, so only
                // the run write's failure stops the sequence.
                if (radioRun)
                {
                    ec = this.Write(axisNumber, 0x2101, 1);
                }
                if (ec != Communication.ErrorCode.Success)
                {
                    return ec;
                }
                Thread.Sleep(150);
                ec = this.Write(axisNumber, 0x2105, 1);//SvON
                return ec;
            }
            catch (Exception)
            {
                return Communication.ErrorCode.WriteError;
            }
        }

        internal Communication.ErrorCode EnableTestRunStatus(byte axisNumber, bool radioJog, bool radioRun)
        {
            // Same as ChangeTestRunStatus without the initial clear and the flag check, and with a
            // single 100 ms wait.
            var ec = Communication.ErrorCode.Success;
            if (radioJog)
            {
                ec = this.Write(axisNumber, 0x2100, 1);
            }
            if (radioRun)
            {
                ec = this.Write(axisNumber, 0x2101, 1);
            }
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }
            Thread.Sleep(100);
            return this.Write(axisNumber, 0x2105, 1);
        }

        internal Communication.ErrorCode TestRunStop(byte axisNo)
        {
            // A closed port counts as already stopped and returns Success without bus access.
            if (!this.IsSerialPortOpen)
            {
                return Communication.ErrorCode.Success;
            }
            var ec = this.Write(axisNo, 0x2105, 0);
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }
            // The flag is cleared only after the first write succeeds; the two register clears
            // follow in order, stopping at the first failure.
            this.TrialRunEnableState[axisNo] = false;
            ec = this.Write(axisNo, 0x2100, 0);
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }
            return this.Write(axisNo, 0x2101, 0);
        }

        internal Communication.ErrorCode MotorStop(byte axisNo, bool is355C)
        {
            // Blocks the calling thread for one second before the first write.
            Thread.Sleep(1000);
            var ec = this.Write(axisNo, 0x2107, 0x0A00);
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }
            // With is355C set, the method returns after the first write; otherwise it also clears
            // the second register.
            if (is355C)
            {
                return ec;
            }
            return this.Write(axisNo, 0x2105, 0);
        }
        #endregion

        #region 复制相关
        internal void Copy(Servo servo)
        {
            // Copying only happens between drives that IsSameModel accepts; otherwise the pending
            // edits are left unchanged.
            if (!this.ServoInfo.IsSameModel(servo.ServoInfo))
            {
                return;
            }
            this.VersionConvert(servo);
        }

        private void VersionConvert(Servo servo)
        {
            // With equal firmware, the other drive's values are copied as new objects and
            // filtered; the result replaces every pending edit.
            if (this.ServoInfo.Firmversion == servo.ServoInfo.Firmversion)
            {
                this.ModifiedParameter = this.FindFileDifData(servo.ServoParamValue.ConvertAll(o => new ServoParaVal(o.SerialNumber, o.Value, o.AxisNum)), true);
                return;
            }
            // Different firmware goes through VersionChange before the same filtering.
            var data = this.VersionChange(servo);
            this.ModifiedParameter = this.FindFileDifData(data, true);
        }

        private List<ServoParaVal> VersionChange(Servo servo)
        {
            // Both flags are computed once here and passed to each step that builds or merges the
            // lists.
            var isFilterThermalPowerParas = this.ServoInfo.IsThermalPowerParas(servo.ServoInfo.Firmversion);
            var isFilterDS5CDS5C1Paras = this.ServoInfo.IsDS5CToDS5C1(servo.ServoInfo);
            var differentParams = this.GetVerDifferentParam(servo, isFilterThermalPowerParas, isFilterDS5CDS5C1Paras);

            var difList = new List<ServoParaVal>();
            if (differentParams.Count != 0)//获得转换后的参数值
            {
                // Special conversion is done only when some parameter was found to need it.
                difList = this.VersionConversionParaVal(servo, differentParams);
            }
            // The other drive's full value list takes priority over the special list in the merge.
            return this.VersionConversion_ParaVal(servo.ServoParamValue, difList, isFilterThermalPowerParas, isFilterDS5CDS5C1Paras);
        }

        /// <summary> 获得伺服版本升级时所需要的特殊处理的参数数据</summary>
        private List<ServoParaVal> VersionConversionParaVal(Servo servo, List<PropertyChanges> parasPropertyChange)
        {
            // For each listed name, the value is fetched from the other drive, splitting or
            // combining composite names through FindPara. It is kept only when this drive's
            // definition knows the name and the value fits this definition's range.
            var diffParaVal = new List<ServoParaVal>();
            foreach (var item in parasPropertyChange)
            {
                var para = this.ParameterInfo.FindParam(item.SerialName);
                if (para == null)
                {
                    continue;
                }
                var fileSp = this.FindPara(servo.ServoParamValue, para.SerialNumber, item.AxisNum, para.IsHex);//文件的参数值
                // Example: a value of 1200 with this range 0–1000 is skipped, so the merge does
                // not take it from the special list.
                if (fileSp == null || para.Min > fileSp.Value || para.Max < fileSp.Value) // 文件中没有此参数或超出当前软件版本的参数范围时跳过
                {
                    continue;
                }
                // The other drive's name is kept when it holds an exact entry; otherwise this
                // definition's name is used.
                var index = servo.ServoParamValue.FindIndex(obj => obj.SerialNumber == fileSp.SerialNumber && obj.AxisNum == fileSp.AxisNum);
                var spTemp = new ServoParaVal
                {
                    Value = fileSp.Value,
                    AxisNum = fileSp.AxisNum,
                    SerialNumber = index == -1 ? para.SerialNumber : fileSp.SerialNumber,
                };
                diffParaVal.Add(spTemp);
            }
            return diffParaVal;
        }

        /// <summary>
        /// 获得对比所需的最终参数,当前驱动器的参数与文件中所用到的参数都匹配的和当前驱动器中有的但是文件中没有的参数放在一起
        /// </summary>
        /// <param name="data">文件按自己实际版本升级后的的参数值 </param>
        /// <param name="isFilter">有的</param>
        /// <returns></returns>
        private List<ServoParaVal> FindFileDifData(List<ServoParaVal> data, bool isFilter)
        {
            // Keeps only entries that match a read value on the same axis. When isFilter is set,
            // names whose first five characters are motor parameters, P2-17 or PE-00 are dropped,
            // because this drive derives them from its own motor. Drives with isDS5CWithDS5C1 also
            // drop P5-62 and P5-63.
            var difList = new List<ServoParaVal>();
            {
                //需要屏蔽的型号原来就有但是升级后会有改变的参数（因为不同型号升级后所改变的参数不同，所以写在了下面）
                var motorParas = this.GetMotorParas();
                //文件的参数需要在驱动器中存在
                var temp = data.FindAll(item => this.ServoParamValue.Exists(
                    o => o.IsUnEqualValue(item) && o.AxisNum == item.AxisNum));
                if (isFilter)
                {
                    // Substring(0, 5) compares names such as "P1-39" and "P1-39.0" alike, so
                    // bit-field forms are filtered too.
                    temp = temp.FindAll(item => !motorParas.Exists(member => item.SerialNumber.Substring(0, 5) == member)
                                                  && item.SerialNumber.Substring(0, 5) != "P2-17"
                                                  && item.SerialNumber.Substring(0, 5) != "PE-00");
                }
                //过滤P5-62、P5-63参数
                if (this.ServoInfo.isDS5CWithDS5C1)
                {
                    temp = temp.FindAll(item => item.SerialNumber != "P5-62" && item.SerialNumber != "P5-63");
                }
                difList.AddRange(temp);
            }
            return difList;
        }

        /// <summary>
        /// 屏蔽复制固件升级前已有的参数，因为不同型号升级后所改变的参数不同，所以写在了下面
        /// </summary>
        private List<string> GetMotorParas()
        {
            // P1-39..P1-64 (26 names) plus P3-14..P3-32 without P3-18 (18 names) gives 44 entries.
            var motorParas = new List<string>();
            for (var i = 39; i <= 64; i++)
            {
                motorParas.Add(String.Format("P1-{0}", i));
            }

            for (var i = 14; i <= 32; i++)
            {
                if (i == 18)
                {
                    continue;
                }
                motorParas.Add(String.Format("P3-{0}", i));
            }
            return motorParas;
        }

        /// <summary>
        ///  获得用户所选择的以及需要额外添加或者屏蔽的参数
        /// </summary>
        private List<PropertyChanges> GetVerDifferentParam(Servo servo, bool isFilterThermalPowerParas, bool isFilterDS5CDS5C1Paras)
        {
            // The order matters, because the later steps skip names already listed: first the
            // version-difference list with every axis set to 0, then names this drive shares with
            // the other definition, then the other drive's values that fall outside this range.
            var differentParams = new List<PropertyChanges>();
            CheckVersion(servo.ServoInfo, ref differentParams);
            differentParams.ForEach(p => p.AxisNum = 0);

            GetSplitOrCombineSerialNum(servo, isFilterThermalPowerParas, isFilterDS5CDS5C1Paras, ref differentParams);
            GetOutOfRangeParameter(servo, isFilterThermalPowerParas, isFilterDS5CDS5C1Paras, ref differentParams);
            return differentParams;
        }

        private void CheckVersion(DeviceInfo info, ref List<PropertyChanges> parasPropertyChange)
        {
            // With equal firmware, or either version missing from the version-difference file, the
            // list is left as passed in.
            if (info.Firmversion == this.ServoInfo.Firmversion)
            {
                return;
            }

            var tmp = new VersionDifferernceXml();
            tmp.ReadVersionDifferernce();

            var index1 = tmp.Versions.FindIndex(item => item.Firmversion == this.ServoInfo.Firmversion);
            var index2 = tmp.Versions.FindIndex(item => item.Firmversion == info.Firmversion);
            if (index1 == -1 || index2 == -1)
            {
                return;
            }

            //属性
            parasPropertyChange.Clear();
            // The ref parameter receives a new list, sorted by NetworkUtility.SortList.
            parasPropertyChange = tmp.GetAllPropertyChangedParas(this.ServoInfo.Firmversion, info.Firmversion, this.ServoInfo.Servotype);
            NetworkUtility.SortList(ref parasPropertyChange);
        }

        /// <summary> 获得需要添加或屏蔽的参数 </summary>
        /// <returns></returns>
        private void GetSplitOrCombineSerialNum(Servo servo, bool isFilterThermalPowerParas, bool isFilterDS5CDS5C1Paras, ref List<PropertyChanges> parasPropertyChange)
        {
            // Adds each non-hidden name of this drive that the other definition knows by
            // ContainsParamName, skipping shielded names and names already listed for that axis.
            foreach (var item in this.ServoParamValue)
            {
                //屏蔽参数
                if (isFilterThermalPowerParas && this._verConvertShieldParas.Contains(item.SerialNumber))
                {
                    continue;
                }
                if (isFilterDS5CDS5C1Paras && this._ds5Cds5C1FilterParameter.Contains(item.SerialNumber))
                {
                    continue;
                }
                if (!servo.ParameterInfo.ContainsParamName(item.SerialNumber))
                {
                    continue;
                }

                //所需添加的参数
                var param = servo.ParameterInfo.FindParam(item.SerialNumber);
                if (param.Hide)
                {
                    continue;
                }
                if (!parasPropertyChange.Exists(p => p.SerialName == item.SerialNumber && p.AxisNum == item.AxisNum))
                {
                    parasPropertyChange.Add(new PropertyChanges(item.SerialNumber, true, item.AxisNum));
                }
            }
        }

        /// <summary> 使用历史版本参数覆盖当前版本的参数,当前版本没有要使用历史版本的参数时要进行附加， </summary>
        private void GetOutOfRangeParameter(Servo servo, bool isFilterThermalPowerParas, bool isFilterDS5CDS5C1Paras, ref List<PropertyChanges> parasPropertyChange)
        {
            // Walks the other drive's values and adds names that this definition does not match
            // through ContainsParamName but does accept through IsExist, whose values lie outside
            // this range and which are not hidden.
            foreach (var item in servo.ServoParamValue)
            {
                if (isFilterThermalPowerParas && this._verConvertShieldParas.Contains(item.SerialNumber))
                {
                    continue;
                }
                if (isFilterDS5CDS5C1Paras && this._ds5Cds5C1FilterParameter.Contains(item.SerialNumber))
                {
                    continue;
                }
                if (this.ParameterInfo.ContainsParamName(item.SerialNumber))
                {
                    continue;
                }
                if (!this.ParameterInfo.IsExist(item.SerialNumber))
                {
                    continue;
                }
                if (parasPropertyChange.Exists(p => p.SerialName == item.SerialNumber && p.AxisNum == item.AxisNum))
                {
                    continue;
                }
                var param = this.ParameterInfo.FindParam(item.SerialNumber);
                // Example: with this range 0–100, a value of 150 is added and a value of 50 is
                // skipped.
                if (item.Value <= param.Max && item.Value >= param.Min)
                {
                    continue;
                }
                if (param.Hide)
                {
                    continue;
                }
                parasPropertyChange.Add(new PropertyChanges(item.SerialNumber, true, item.AxisNum));
            }
        }

        private List<ServoParaVal> VersionConversion_ParaVal(List<ServoParaVal> dataList, List<ServoParaVal> difList, bool isFilterThermalPowerParas, bool isFilterDS5CDS5C1Paras)
        {
            // Starts from copies of this drive's values. Shielded names keep this drive's value.
            // Other entries take the first same-axis match from dataList, and only when there is
            // none, from difList.
            var destList = new List<ServoParaVal>();
            destList.AddRange(this.ServoParamValue.ConvertAll(o => new ServoParaVal { SerialNumber = o.SerialNumber, Value = o.Value, AxisNum = o.AxisNum }));
            destList.ForEach(param =>
            {
                // Shield tests compare the first five characters, so bit-field forms of a shielded
                // name are kept as well.
                if (isFilterThermalPowerParas && this._verConvertShieldParas.Exists(s => param.SerialNumber.Substring(0, 5) == s))
                {
                    return;
                }
                if (isFilterDS5CDS5C1Paras && this._ds5Cds5C1FilterParameter.Exists(s => param.SerialNumber.Substring(0, 5) == s))
                {
                    return;
                }
                var index = dataList.FindIndex(item => param.IsUnEqualValue(item) && param.AxisNum == item.AxisNum);
                if (index != -1)
                {
                    param.Value = dataList[index].Value;
                    return;
                }
                index = difList.FindIndex(item => param.IsUnEqualValue(item) && param.AxisNum == item.AxisNum);
                if (index != -1)
                {
                    param.Value = difList[index].Value;
                }
            });
            return destList;
        }
        private ServoParaVal FindPara(List<ServoParaVal> items, string serialNum, int axis, bool isHex)
        {
            // An exact name and axis match is returned as is, without copying.
            foreach (var item in items)
            {
                if (item.SerialNumber == serialNum && item.AxisNum == axis)
                {
                    return item;
                }
            }
            // Without a composite counterpart on the axis, the result is null and the caller skips
            // the name.
            if (!this.ContainsParamName(items, serialNum, axis))
            {
                return null;
            }
            var temp = new List<ServoParaVal>();
            foreach (var item in items)
            {
                // Index 5 is the character after a five-character base such as "P2-01". If the
                // wanted name is a bit field of a stored whole value, or a half of a stored pair
                // like "P0-92～P0-93", the value is split out of that stored entry.
                if ((serialNum.Contains(item.SerialNumber) && serialNum[5] == '.')
                    || (item.SerialNumber.Contains(serialNum) && item.SerialNumber[5] == '～'))
                {
                    if (item.AxisNum == axis)
                    {
                        return this.SplitVal(item, serialNum, isHex);
                    }
                }
                // The reverse case: when the stored entries are parts of the wanted name, they are
                // collected in list order and combined.
                if ((item.SerialNumber.Contains(serialNum) && item.SerialNumber[5] == '.')
                    || (serialNum.Contains(item.SerialNumber) && serialNum[5] == '～'))
                {
                    if (item.AxisNum == axis)
                    {
                        temp.Add(item);
                    }
                }
            }
            // Null when no part on the axis matched.
            if (temp.Count == 0)
            {
                return null;
            }
            return this.CombineVal(temp, serialNum, axis, isHex);
        }

        private bool ContainsParamName(List<ServoParaVal> items, string serialNumber, int axis)
        {
            // True when some other-named entry on the axis contains, or is contained by, the
            // wanted name, and the longer name's sixth character is not a digit (for example '.'
            // or '～').
            foreach (var item in items)
            {
                if (item.SerialNumber == serialNumber || item.AxisNum != axis)
                {
                    continue;
                }
                if (item.SerialNumber.Contains(serialNumber) && !Char.IsNumber(item.SerialNumber[5]))
                {
                    return true;
                }
                if (serialNumber.Contains(item.SerialNumber) && !Char.IsNumber(serialNumber[5]))
                {
                    return true;
                }
            }
            return false;
        }

        private ServoParaVal SplitVal(ServoParaVal p, string sn, bool isHex)
        {
            // AxisNum is not set on the result.
            var temp = new ServoParaVal { SerialNumber = sn };
            var result = sn.ToUpper().Split('.', '～');
            // Bit form: "P2-01.2" extracts bits 2 to 2, and a three-part "P2-01.1.3" extracts from
            // 1 to 3, using SplitToBitValue on the stored value's decimal text.
            if (sn.Contains("."))
            {
                temp.Value = AllParameter.SplitToBitValue(p.Value.ToString(), Int32.Parse(result[1]), result.Length > 2 ? Int32.Parse(result[2]) : Int32.Parse(result[1]));
            }
            else
            {
                // Word form: the stored pair name is split, and the first half takes word index 0
                // while any other name takes index 1. For example, "P0-93" from "P0-92～P0-93" uses
                // index 1.
                result = p.SerialNumber.ToUpper().Split('.', '～');
                temp.Value = AllParameter.SplitToWordValue(p.Value, isHex, temp.SerialNumber == result[0] ? 0 : 1);
            }
            return temp;
        }
        private ServoParaVal CombineVal(List<ServoParaVal> ps, string sn, int axis, bool isHex)
        {
            // Combines parts into the wanted name on the given axis, starting from a value of 0.
            var temp = new ServoParaVal() { SerialNumber = sn, AxisNum = axis };
            if (!sn.Contains("～"))
            {
                ps.ForEach(item =>
                {
                    int partRightOffset = 0;
                    string[] parameters = item.SerialNumber.ToUpper().Split('.', '～');
                    if (parameters.Length > 1)
                    {
                        // The shift is four bits per digit index for three-part names, or for
                        // two-part names whose second part is shorter than the base; otherwise it
                        // is 0. For example, "P2-01.2" shifts by 8.
                        partRightOffset = parameters.Length == 3 ? Convert.ToInt32(parameters[1]) * 4 : parameters[1].Length < parameters[0].Length ? Convert.ToInt32(parameters[1]) * 4 : 0;
                    }
                    // Example: "P2-01.0" = 3 and "P2-01.1" = 5 give 3 | 5 << 4 = 83.
                    temp.Value = temp.Value | item.Value << partRightOffset;
                });
            }
            else
            {
                // A pair takes the first two collected parts, so at least two are required. A hex
                // pair gives (ps[1] << 16) | ps[0]; a decimal pair gives ps[1] * 10000 + ps[0].
                // For example, 2 and 5000 give 25000.
                temp.Value = isHex ? (ps[1].Value << 16) | ps[0].Value : ps[1].Value * 10000 + ps[0].Value;
            }
            return temp;
        }

        #endregion

        #region 伺服状态获取

        internal Communication.ErrorCode AchServoCurrentStatus(byte axisNo, out ServoStatus status)
        {
            status = ServoStatus.Init;
            // A closed port returns UnComm at once, with no bus traffic.
            if (!this.IsSerialPortOpen)
            {
                status = ServoStatus.UnComm;
                return Communication.ErrorCode.UnComm;
            }

            short[] result1;
            // Eleven status words are read; word 0 and word 10 decide the status.
            var ec = this.ServoStatusWord(axisNo, out result1);
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }

            // Only when bits 4 and 5 of word 0 are both clear are bits 6, 7 and 8 checked, in that
            // priority, giving Rse, Pot or Not.
            if (!Utility.ReadwriteOperation.BitsRead(result1[0], 4, 1) && !Utility.ReadwriteOperation.BitsRead(result1[0], 5, 1))
            {
                if (Utility.ReadwriteOperation.BitsRead(result1[0], 6, 1))
                {
                    status = ServoStatus.Rse;
                    return ec;
                }
                if (Utility.ReadwriteOperation.BitsRead(result1[0], 7, 1))
                {
                    status = ServoStatus.Pot;
                    return ec;
                }
                if (Utility.ReadwriteOperation.BitsRead(result1[0], 8, 1))
                {
                    status = ServoStatus.Not;
                    return ec;
                }
            }

            // Otherwise the field that BitRead extracts from word 10 with arguments 1 and 3 is
            // cast to ServoStatus, without checking its range.
            var ret = Utility.ReadwriteOperation.BitRead(result1[10], 1, 3);
            status = (ServoStatus)ret;
            return ec;
        }

        //获取当前轴的工作状态
        internal Communication.ErrorCode GetServoStatus(byte axisNo, out ServoStatus status)
        {
            // Reports Error when the read fails; otherwise it uses the same BitRead field as the
            // status word path, taken from a different register.
            var getValue = new short[2];
            status = ServoStatus.Error;
            var ec = this.Read(axisNo, 0x1f0a, 0x2, out getValue);
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }
            var ret = Utility.ReadwriteOperation.BitRead(getValue[0], 1, 3);
            status = (ServoStatus)ret;
            return ec;
        }

        private Communication.ErrorCode GetServoOperatingMode(byte axisNo, out OperatingMode mode)
        {
            // Defaults to Normal while returning the read error, so callers must check the code
            // before trusting the mode.
            var getValue = new short[2];
            mode = OperatingMode.Normal;
            var ec = this.Read(axisNo, 0x1f0e, 0x2, out getValue);
            if (ec != Communication.ErrorCode.Success)
            {
                return ec;
            }
            // The mode field is extracted with arguments 0 and 3 and cast without a range check.
            var ret = Utility.ReadwriteOperation.BitRead(getValue[0], 0, 3);
            mode = (OperatingMode)ret;
            return Communication.ErrorCode.Success;
        }

        private Communication.ErrorCode ServoStatusWord(byte axisNo, out short[] val)
        {
            // Reads 11 registers from the same start address that the single-register overload
            // below uses.
            return this.Read(axisNo, 0x1f00, 0xb, out val);
        }

        internal Communication.ErrorCode ServoStatusWord(byte axisNo, out short value)
        {
            // A single-register read of the first status word.
            return this.Read(axisNo, 0x1f00, out value);
        }

        #endregion

        #region 状态判断

        internal bool IsManualAdjust(byte axisNo)
        {
            // Shows a message box on a read failure or when the mode is not Madjust, so the check
            // has UI side effects.
            OperatingMode mode;
            var rt = this.GetServoOperatingMode(axisNo, out mode);
            if (rt != Communication.ErrorCode.Success)
            {
                Util.ShowInfoMsg(Communication.MultiLanguage.Tr(rt));
                return false;
            }
            // Only Madjust returns true.
            if (mode == OperatingMode.Madjust)
            {
                return true;
            }
            Util.ShowErrMsg(Lang.Tr("当前处于非手动调整状态！"));
            return false;
        }

        //是否处于正常状态
        private bool IsNormal(byte axisNo)
        {
            // Like IsManualAdjust, it shows a message on a read failure or when the mode is not
            // Normal.
            OperatingMode mode;
            var rt = this.GetServoOperatingMode(axisNo, out mode);
            if (rt != Communication.ErrorCode.Success)
            {
                Util.ShowInfoMsg(Communication.MultiLanguage.Tr(rt));
                return false;
            }
            if (mode == OperatingMode.Normal)
            {
                return true;
            }
            Util.ShowErrMsg(Lang.Tr("当前处于非正常状态！"));
            return false;
        }

        //判断伺服状态是否为BB
        internal bool IsBbStatus(byte axisNo)
        {
            // Idle is the state this check accepts; any other state shows the non-BB message.
            ServoStatus status;
            var rt = this.GetServoStatus(axisNo, out status);
            if (rt != Communication.ErrorCode.Success)
            {
                Util.ShowInfoMsg(Communication.MultiLanguage.Tr(rt));
                return false;
            }
            if (status == ServoStatus.Idle)
            {
                return true;
            }
            Util.ShowErrMsg(Lang.Tr("当前处于非BB状态！"));
            return false;
        }

        //判断伺服状态是否为使能
        internal bool IsRun(byte axisNo)
        {
            // Accepts only Run; read failures and other states both show a message.
            ServoStatus status;
            var rt = this.GetServoStatus(axisNo, out status);
            if (rt != Communication.ErrorCode.Success)
            {
                Util.ShowInfoMsg(Communication.MultiLanguage.Tr(rt));
                return false;
            }
            if (status == ServoStatus.Run)
            {
                return true;
            }
            Util.ShowErrMsg(Lang.Tr("当前处于非使能状态！"));
            return false;
        }

        //判断伺服状态是否为BB
        internal bool IsIdle(byte axisNo)
        {
            // Shows a message only on a read failure; any other state returns false silently.
            ServoStatus status;
            var rt = this.GetServoStatus(axisNo, out status);
            if (rt != Communication.ErrorCode.Success)
            {
                Util.ShowInfoMsg(Communication.MultiLanguage.Tr(rt));
                return false;
            }
            return (status == ServoStatus.Idle);
        }

        internal bool IsAllowOperating(byte axisNo)
        {
            // && means IsNormal runs, and may show its message, only after the BB check passes.
            return this.IsBbStatus(axisNo) && this.IsNormal(axisNo);
        }
        #endregion

        //备份第八组历史记录参数值
        internal void InitHistoryConfig()
        {
            // Snapshots P8-00 through P8-19 for each axis from the read values. The entries are
            // the live ServoParamValue objects, so later UpdatePara changes alter this backup too,
            // and missing names become empty ServoParaVal objects.
            this._historyConfig = new Dictionary<byte, List<ServoParaVal>>();
            this.AxisList.ForEach(axisNo =>
            {
                var tmpParam = new List<ServoParaVal>();
                for (var i = 0; i < 20; i++)
                {
                    // The "D2" format gives two digits, so names run from "P8-00" to "P8-19".
                    tmpParam.Add(this.GetParameterVal(String.Format("P8-{0:D2}", i), axisNo));
                }
                this._historyConfig.Add(axisNo, tmpParam);
            });
        }

        //还原备份的第八组历史记录参数
        internal void WriteHistoryConfig()
        {
            // Nothing is written while the port is closed. Each axis's snapshot goes through the
            // stop-at-first-failure list Write, whose error code is ignored here.
            try
            {
                if (!this.IsSerialPortOpen)
                {
                    return;
                }
                this.AxisList.ForEach(axisNo =>
                {
                    if (this._historyConfig.ContainsKey(axisNo))
                    {
                        // Axes added after InitHistoryConfig have no snapshot and are skipped.
                        this.Write(axisNo, this._historyConfig[axisNo]);
                    }
                });
            }
            catch (IllegalException ex1)
            {
                // Only IllegalException is caught and shown; any other exception propagates to the
                // caller.
                Util.ShowInfoMsg(ex1.ErrMsg);
            }
        }
    }
}
