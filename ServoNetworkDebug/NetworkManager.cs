/*
 * Manages an EtherCAT network of servo drives found through one Ethernet adapter: it scans the
 * slaves, builds a Servo object for each slave marked IsPeltaRoServo that initializes, reads and
 * buffers their parameters, writes EEPROM words, and saves or loads the whole network as an XML
 * file. NetworkManager keeps two dictionaries keyed by station number: SlaveInfoList for every
 * slave and ServoList for the servos that initialized. Scan must fill both before any read, save,
 * compare or download, because those methods index them directly. NetworkInfo is the serialized
 * form; it can rebuild a detached NetworkManager that serves as the source for copies and
 * comparisons.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility.ServoDataStructure;
using ServoNetworkDebug.Other;
using ServoNetworkDebug.Communication;
using Utility;
using System.Drawing;

namespace ServoNetworkDebug
{
    public class NetworkManager
    {
        /// <summary>
        /// Only slaves whose Servo read and initialized during the scan are here, so its keys are a
        /// subset of SlaveInfoList's keys.
        /// </summary>
        internal Dictionary<UInt16, Servo> ServoList;

        /// <summary>
        /// Holds every slave found on the bus, servo or not.
        /// </summary>
        internal Dictionary<UInt16, SlaveInfoStruct> SlaveInfoList;

        /// <summary>
        /// An empty list makes ReadAllSlaveData read every servo. Otherwise only these stations are
        /// read, and each one must be a key of ServoList.
        /// </summary>
        internal List<UInt16> _SelectedSlave = new List<UInt16>();

        /// <summary>
        /// Supplies the target slave, display name and byte array for UpdateEeprom.
        /// </summary>
        internal UpdateEepromStruct UpdateEepromInfo;

        //SDO超时时间 700秒
        const int Timeout = 700000;

        /// <summary>
        /// Static, so a cancel set through any instance is seen by all. It is checked after servo
        /// initialization and after each drive read.
        /// </summary>
        public static bool IsCancel = false;

        public bool IsCancelAndRestore = false;

        /// <summary>
        /// Holds the P-group values read per station until DealReadData moves them into the servos.
        /// Add throws on a repeated key, so a station can be buffered only once per batch.
        /// </summary>
        internal Dictionary<UInt16, List<ServoParaVal>> tmpPLists = new Dictionary<ushort, List<ServoParaVal>>();

        internal Dictionary<UInt16, List<ServoParaVal>> tmpULists = new Dictionary<ushort, List<ServoParaVal>>();


        /// <summary>
        /// Any exception thrown while listing adapters through the native call counts as no
        /// support. The returned block is freed right away because only the call's success matters.
        /// </summary>
        public static bool IsSupportNetwork()
        {
            try
            {
                IntPtr p = DllFunc.ec_find_adapters();
                Marshal.FreeHGlobal(p);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Shows two progress dialogs in turn: the data-reading one opens only if the scan dialog
        /// returns OK.
        /// </summary>
        public bool Scan()
        {
            ProgressForm f1 = new ProgressForm(this, ProgressType.Scan);
            if (f1.ShowDialog() != DialogResult.OK)
                return false;
            ProgressForm f2 = new ProgressForm(this, ProgressType.ScanReadData);
            return f2.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Keeps only interfaces whose type is Ethernet, so wireless and loopback adapters are
        /// never offered.
        /// </summary>
        internal List<NetworkInterface> GetAllNetCard()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            List<NetworkInterface> netCards = new List<NetworkInterface>();
            foreach (NetworkInterface ni in nics)
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    netCards.Add(ni);
                }
            }
            return netCards;
        }

        private string GetSelectedNetCard(out string errMsg, out int netcardscount)
        {
            errMsg = "";
            List<NetworkInterface> netCards = GetAllNetCard();
            netcardscount = netCards.Count;
            string selectednetcard;
            // With several cards the user picks one; cancelling that dialog returns null with an
            // empty errMsg.
            if (netcardscount > 1)
            {
                NetCardSelectionForm f = new NetCardSelectionForm(netCards);
                if (f.ShowDialog() != DialogResult.OK)
                    return null;
                selectednetcard = f.SelectedNetCard;
            }
            else if (netcardscount == 1)
            {
                // A single card is used without asking; its device name is the interface Id with
                // the "\\Device\\NPF_" prefix.
                selectednetcard = "\\Device\\NPF_" + netCards[0].Id;
            }
            else
            {
                errMsg = Lang.Tr("获取网卡信息失败");
                return null;
            }
            return selectednetcard;
        }

        /// <summary>
        /// Selects a card, lists the slaves, initializes the servos, then rebuilds SlaveInfoList so
        /// that IsPeltaRoServo is true only for stations that made it into ServoList. A slave with
        /// the matching vendor ID whose servo failed to initialize is therefore shown as a
        /// non-servo afterwards.
        /// </summary>
        internal bool Scan(out string errMsg, Action<string> action = null, Action<int> setValue = null)
        {
            errMsg = "";
            int netcardscount = 0;
            if (action != null)
                action(Lang.Tr("网卡获取中..."));
            if (setValue != null)
                setValue(0);
            string selectednetcard;
            try
            {
                selectednetcard = GetSelectedNetCard(out errMsg, out netcardscount);
            }
            catch
            {
                // An exception from card lookup or the selection dialog ends the scan with false.
                return false;
            }
            if (selectednetcard == null || netcardscount == 0)
                return false;
            if (!InitSlaveInfo(netcardscount, selectednetcard, out errMsg, action, setValue))
                return false;
            InitServoList(action, setValue);
            // A cancel during servo initialization leaves SlaveInfoList with its vendor-ID flags
            // rather than the rebuilt ones.
            if (IsCancel)return false;
            List<UInt16> stations = new List<UInt16>();
            foreach (var item in SlaveInfoList.Keys)
            {
                stations.Add(item);
            }
            SlaveInfoList.Clear();
            stations.ForEach(key => { SlaveInfoList.Add(key, new SlaveInfoStruct()
            {
                SlaveStationNo = key,
                IsPeltaRoServo = ServoList.ContainsKey(key)
            }); });
            return string.IsNullOrEmpty(errMsg);
        }

        private bool InitSlaveInfo(int netCardCount, string selectednetcard, out string errMsg, Action<string> action = null, Action<int> setValue = null)
        {
            errMsg = "";
            SlaveInfoList = new Dictionary<UInt16, SlaveInfoStruct>();
            // The card count divides the progress share: with 2 cards each step reports 15; with 0
            // cards the caller has already returned.
            int baseValue = 30 / netCardCount;
            if (selectednetcard != null)
            {
                if (action != null)
                    action(selectednetcard + Lang.Tr("扫描中..."));
                if (setValue != null)
                    setValue(baseValue);
                IntPtr p = NetworkUtility.MallocIntPtr(selectednetcard);
                // A return of 1 is the only case that goes on to configure slaves; any other value
                // leaves SlaveInfoList empty.
                int retval = DllFunc.ec_init(p);
                Marshal.FreeHGlobal(p);
                if (retval == 1)
                {
                    // Slaves are numbered from 1 up to the returned count, and those numbers
                    // become the station keys.
                    int slaveCount = DllFunc.ec_config_init(0);
                    if (slaveCount > 0)
                    {
                        for (UInt16 slaveIndex = 1; slaveIndex <= slaveCount; slaveIndex++)
                        {
                            uint id = DllFunc.EctGetSlaveVendID(slaveIndex);
                            SlaveInfoList.Add(slaveIndex, new SlaveInfoStruct()
                            {
                                SlaveStationNo = slaveIndex,
                                IsPeltaRoServo = id == 0x556
                            });
                        }
                    }
                    else
                    {
                        // With no slaves found the connection is closed, and the empty list then
                        // yields the error below.
                        DllFunc.ec_close();
                    }
                }
            }
            if (SlaveInfoList.Count == 0)
            {
                errMsg = Lang.Tr("当前网络无EtherCAT设备");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each candidate servo must pass ReadServoInfo and then InitServoInfo before it is added;
        /// a failure at either step drops the slave without an error message.
        /// </summary>
        private void InitServoList(Action<string> action = null, Action<int> setValue = null)
        {
            ServoList = new Dictionary<ushort, Servo>();
            if (SlaveInfoList.Keys.Count == 0)
                return;
            // The slave count divides the progress share and each slave reports it in three
            // thirds: with 4 slaves baseValue is 17 and each setValue gets 5.
            int baseValue = 70 / SlaveInfoList.Keys.Count;
            foreach (var slaveStationNo in SlaveInfoList.Keys)
            {
                if (action != null)
                    action(string.Format("ID-{0}：{1}", slaveStationNo, Lang.Tr("开始初始化伺服信息...")));
                if (setValue != null)
                    setValue(baseValue / 3);
                if (SlaveInfoList[slaveStationNo].IsPeltaRoServo)
                {
                    Servo servo = new Servo(slaveStationNo);
                    if (action != null)
                        action(string.Format("ID-{0}：{1}", slaveStationNo, Lang.Tr("获取伺服信息中...")));
                    if (setValue != null)
                        setValue(baseValue / 3);
                    ErrorCode result = servo.ReadServoInfo();
                    if (result == ErrorCode.Success)
                    {
                        // IsSerialPortOpen is set before InitServoInfo, so it stays true even if
                        // the servo is then left out of the list.
                        servo.IsSerialPortOpen = true;
                        if (action != null)
                            action(string.Format("ID-{0}：{1}", slaveStationNo, Lang.Tr("获取伺服信息中...")));
                        if (setValue != null)
                            setValue(baseValue / 3);
                        string errMsg;
                        if (servo.InitServoInfo(out errMsg))
                            ServoList.Add(slaveStationNo, servo);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a single root with one child per slave. Servos show their SlaveName, other slaves
        /// show their ID with a silver background, and every node's Tag holds its station number.
        /// </summary>
        internal void InitSlaveList(TreeView treeView)
        {
            treeView.Nodes.Clear();
            TreeNode nodes = new TreeNode(Lang.Tr("驱动器"));
            treeView.Nodes.Add(nodes);
            foreach (var item in SlaveInfoList.Keys)
            {
                if (ServoList.ContainsKey(item))
                {
                    TreeNode node = new TreeNode(ServoList[item].SlaveName)
                    {
                        Tag = item,
                    };
                    nodes.Nodes.Add(node);
                }
                else
                {
                    TreeNode node = new TreeNode(string.Format("ID-{0}：{1}", item, Lang.Tr("非设备")))
                    {
                        BackColor = Color.Silver,
                        Tag = item
                    };
                    nodes.Nodes.Add(node);
                }
            }
            treeView.ExpandAll();
        }

        /// <summary>
        /// Follows the native adapter linked list through each entry's next pointer, adding entries
        /// until a zero pointer ends the recursion.
        /// </summary>
        private void IntPtrToStruct(System.IntPtr info, ref List<AdapterInfo> list)
        {
            if (info == System.IntPtr.Zero)
                return;
            AdapterInfo s = NetworkUtility.IntPtrToStruct<AdapterInfo>(info);
            list.Add(s);
            IntPtrToStruct(s.next, ref list);
        }

        /// <summary>
        /// Moves buffered values into the servos and reprocesses them. A servo with no P-group
        /// entry keeps its current lists, even if it has a U-group entry. Both buffers are emptied
        /// at the end, ready for the next batch.
        /// </summary>
        internal void DealReadData()
        {
            foreach (var server in ServoList.Keys)
            {
                if (!tmpPLists.ContainsKey(server))
                    continue;
                ServoList[server].ServoParamValue.Clear();
                if (tmpPLists.ContainsKey(server))
                    ServoList[server].ServoParamValue.AddRange(tmpPLists[server]);
                ServoList[server].ServoUGroupParamValue.Clear();
                if (tmpULists.ContainsKey(server))
                    ServoList[server].ServoUGroupParamValue.AddRange(tmpULists[server]);

                ServoList[server].ServoDataProcessing();
            }

            tmpPLists.Clear(); tmpULists.Clear();
        }

        /// <summary>
        /// Reads one servo into the buffers. A read error is collected with an ID prefix but does
        /// not stop buffering. A cancel or a command error clears both buffers, including values
        /// from drives read earlier in the batch, and reports isCommandError.
        /// </summary>
        internal bool ReadSlaveData(out string errMsg, out bool isCommandError, UInt16 key, Utility.Action<string, int, int> action = null, Action<int> setValue = null)
        {
            string errMsg2;
            List<ServoParaVal> pValues;
            List<ServoParaVal> uValues;
            string errMsg3 = "";
            if (action != null)
                action(ServoList[key].SlaveName, 0, ServoList[key].MaxParameterCount);
            if (!ServoList[key].ReadServoData(out errMsg2, out pValues, out uValues, setValue))
            {
                errMsg3 += string.Format("ID-{0}：{1}", key, errMsg2);
            }
            if (IsCancel || ServoList[key].isCommandError)
            {
                isCommandError = true;
                tmpPLists.Clear();
                tmpULists.Clear();
                errMsg = errMsg3;
                return false;
            }
            // A null list is simply not buffered. A missing P-group entry makes DealReadData skip
            // that servo.
            if (pValues != null)
                tmpPLists.Add(key, pValues);
            if (uValues != null)
                tmpULists.Add(key, uValues);
            errMsg = errMsg3;
            isCommandError = false;
            return true;
        }

        /// <summary>
        /// Stops at the first drive whose read returns false and leaves the buffers that
        /// ReadSlaveData cleared. Otherwise it joins the per-drive messages in reading order.
        /// </summary>
        internal bool ReadAllSlaveData(out string errMsg, out bool isCommandError, Utility.Action<string, int, int> action = null, Action<int> setValue = null)
        {
            string errMsg2 = "";
            if (_SelectedSlave.Count == 0)
            {
                foreach (var slavestation in ServoList.Keys)
                {
                    if (!ReadSlaveData(out errMsg, out isCommandError, slavestation, action, setValue))
                        return false;
                    errMsg2 += errMsg;
                }
            }
            else
            {
                foreach (ushort slavestation in _SelectedSlave)
                {
                    if (!ReadSlaveData(out errMsg, out isCommandError, slavestation, action, setValue))
                        return false;
                    errMsg2 += errMsg;
                }
            }
            // Buffered values replace each servo's parameter lists only after all reads succeeded.
            DealReadData();
            errMsg = errMsg2;
            isCommandError = false;
            if (IsCancel)
                return false;
            // A drive read with errors still gets the values it answered; its message is returned.
            return string.IsNullOrEmpty(errMsg2);
        }

        /// <summary>
        /// Refreshes the state of each servo in turn, with no error reporting.
        /// </summary>
        internal void ReadServoStatus()
        {
            foreach (var slaveStationNo in ServoList.Keys)
            {
                ServoList[slaveStationNo].InitServoState();
            }
        }

        /// <summary>
        /// The bytes go to UpdateEepromInfo.Slave as consecutive words starting at address 0. The
        /// reported maximum is the array length minus one.
        /// </summary>
        internal bool UpdateEeprom(out string errMsg, Utility.Action<string, int, int> action = null, Action<int> setValue = null)
        {
            errMsg = "";
            ushort wordAddress = 0; //EEPROM通讯地址
            //开始EEPROM更新
            if (action != null)
                action(UpdateEepromInfo.SlaveName, 0, UpdateEepromInfo.data.Length - 1);
            // The loop variable is advanced twice per pass, so each write takes two bytes and
            // wordAddress counts 16-bit words: 5 bytes give words at addresses 0, 1, 2, with the
            // last word padded by a zero high byte.
            for (ushort loop = 0; loop <= UpdateEepromInfo.data.Length - 1; loop++)
            {
                List<byte> eepromwdbuff = new List<byte>();
                eepromwdbuff.Add(UpdateEepromInfo.data[loop]);
                if (loop == UpdateEepromInfo.data.Length - 1) //如果是最后数据
                {
                    eepromwdbuff.Add(0x00);
                }
                else
                {
                    eepromwdbuff.Add(UpdateEepromInfo.data[++loop]);
                }
                // BitConverter follows the machine's byte order; on little-endian Windows the
                // earlier byte becomes the low byte of the word.
                UInt16 w = BitConverter.ToUInt16(eepromwdbuff.ToArray(), 0);
                int wkc = DllFunc.ec_writeeeprom(UpdateEepromInfo.Slave, wordAddress, w, Timeout);
                // A failed word is still followed by the remaining words; the message stays set,
                // so the method returns false at the end.
                if (wkc <= 0)
                {
                    errMsg = Lang.Tr("烧写EEPROM失败");
                }
                wordAddress++;
                if (setValue != null)
                    setValue(2);
            }
            return string.IsNullOrEmpty(errMsg);
        }

        /// <summary>
        /// Copies the source servo's data into every listed station except itself; stations not in
        /// ServoList are skipped, and a missing source does nothing.
        /// </summary>
        internal void Copy(UInt16 index, List<UInt16> copyIndexList)
        {
            if (!ServoList.ContainsKey(index))
                return;
            Servo copyFrom = ServoList[index];
            copyIndexList.ForEach(key =>
                {
                    if (index != key && ServoList.ContainsKey(key))
                        ServoList[key].Copy(copyFrom);
                });
        }

        /// <summary>
        /// The file holds one SlaveData per entry of SlaveInfoList, in its enumeration order. Only
        /// servos carry drive info and parameter groups, and isAfterModify is passed on to choose
        /// which P-group values are saved. Cancelling the dialog saves nothing.
        /// </summary>
        internal void Save(bool isAfterModify)
        {
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Filter = "NSVO|*.nsvo",
                FileName = string.Format("NetworkData_{0:yyyyMMddHHmmss}", DateTime.Now)
            };
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            NetworkInfo info = new NetworkInfo();
            info.SlaveDataList = new List<SlaveData>();
            foreach (var key in SlaveInfoList.Keys)
            {
                SlaveData dataSetSetting = new SlaveData()
                {
                    SlaveInfo = SlaveInfoList[key],
                };
                if (ServoList.ContainsKey(key))
                {
                    dataSetSetting.DriveInfo = new DriveInfoStruct()
                    {
                        ServoModel = ServoList[key].ServoInfo.Servotype,
                        ServoModelVal = ServoList[key].ServoInfo.ServoModelVal,
                        ServoSerialNum = ServoList[key].ServoInfo.Servoseries,
                        ServoMachineNo = ServoList[key].ServoInfo.SerialNo,
                        FileVersion = ServoList[key].ServoInfo.Firmversion
                    };
                    dataSetSetting.ServoPGroupData = ServoList[key].GetSavePGroupParamValue(isAfterModify);
                    dataSetSetting.ServoUGroupData = ServoList[key].GetSaveUGroupParamValue();
                }
                info.SlaveDataList.Add(dataSetSetting);
            }
            XMLFile.Write(info, dialog.FileName);
            Util.ShowInfoMsg(Lang.Tr("文件保存成功。"));
        }

        /// <summary>
        /// The file is accepted only if its slaves match the scanned network. It is then rebuilt as
        /// a detached NetworkManager, and each servo found in both is overwritten with the file's
        /// data. A cancelled dialog or zero shared servos returns false with an empty errMsg.
        /// </summary>
        internal bool Open(out string errMsg, Action<string> action = null, Action<int> setValue = null)
        {
            errMsg = "";
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "NSVO|*.nsvo"
            };
            if (dialog.ShowDialog() != DialogResult.OK)
                return false;

            object readInfo = new NetworkInfo();
            XMLFile.Read(ref readInfo, dialog.FileName);
            NetworkInfo info = (NetworkInfo)readInfo;
            if (!info.IsSameSlaveInfo(this, out errMsg))
                return false;
            NetworkManager network;
            if (!info.CreateSlaveList(out network, out errMsg))
                return false;
            int baseValue = 0;
            foreach (var key in ServoList.Keys)
            {
                if (network.ServoList.ContainsKey(key))
                    baseValue++;
            }
            if (baseValue == 0)
                return false;
            // Splits the progress share over the shared servos: with 3 matches each servo reports
            // 6.
            baseValue = 20 / baseValue;
            foreach (var key in ServoList.Keys)
            {
                if (network.ServoList.ContainsKey(key))
                {
                    if (action != null)
                        action(Lang.Tr("开始构建下载内容"));
                    if (setValue != null)
                        setValue(baseValue);
                    ServoList[key].Copy(network.ServoList[key]);
                }
            }
            return true;
        }

        /// <summary>
        /// Loads a matching file into the servos, then writes each servo's selected parameters,
        /// calling SelectedParams with false and with true. A failing drive does not stop the
        /// others. Their messages are joined as name and error, and a general header is prepended
        /// when any failed.
        /// </summary>
        internal bool FileDownload(out string errMsg, Action<string> action = null, Action<int> setValue = null)
        {
            if (action != null)
                action(Lang.Tr("参数文件选择中"));
            if (setValue != null)
                setValue(0);
            if (!Open(out errMsg, action, setValue))
                return false;
            if (ServoList.Keys.Count == 0)
                return false;
            // With 4 servos each download step reports 20 of the 80 progress share.
            int baseValue = 80 / ServoList.Keys.Count;
            foreach (var key in ServoList.Keys)
            {
                Servo item = ServoList[key];
                var dataList = item.SelectedParams(false);
                var dataList2 = item.SelectedParams(true);
                if (action != null)
                    action(Lang.Tr("参数文件下载中"));
                if (setValue != null)
                    setValue(baseValue);
                string writeErrMsg;
                item.WriteData(dataList, dataList2, out writeErrMsg);
                if (!string.IsNullOrEmpty(writeErrMsg))
                    errMsg += string.Format("{1}：{0}\r\n", writeErrMsg, item.SlaveName);
            }
            if (action != null)
                action(Lang.Tr("参数文件下载完成"));
            if (!string.IsNullOrEmpty(errMsg))
                errMsg = string.Format("{0}{1}", Lang.Tr("参数写入失败，请确认参数修改值是否正确！\r\n"), errMsg);
            return string.IsNullOrEmpty(errMsg);
        }

        /// <summary>
        /// Differences are computed only when both stations are servos of the same model. If either
        /// key is missing, the result is true with an empty list.
        /// </summary>
        internal bool GetDriveValueDifferent(UInt16 mainKey, UInt16 subKey, out List<ParaCompareStruct> compareResults, out string errMsg)
        {
            errMsg = "";
            compareResults = new List<ParaCompareStruct>();
            if (ServoList.ContainsKey(mainKey) && ServoList.ContainsKey(subKey))
            {
                Servo main = ServoList[mainKey];
                Servo sub = ServoList[subKey];
                if (!main.ServoInfo.IsSameModel(sub.ServoInfo))
                {
                    errMsg = Lang.Tr("两者驱动器的机型不一致!");
                    return false;
                }
                compareResults = main.GetDriveValueDifference(sub);
            }
            return true;
        }

        /// <summary>
        /// Returns false only when the station is not a servo.
        /// </summary>
        internal bool GetDefaultDifferent(UInt16 mainKey, out List<ParaCompareStruct> compareResults)
        {
            compareResults = new List<ParaCompareStruct>();
            if (ServoList.ContainsKey(mainKey))
            {
                Servo main = ServoList[mainKey];
                compareResults = main.GetDefaultDifference();
                return true;
            }
            return false;

        }

        /// <summary>
        /// Compares each live servo with the same station rebuilt from the file. Servos present on
        /// only one side add nothing. A file with a model that cannot be initialized returns false.
        /// </summary>
        internal bool GetNetworkDifferent(NetworkInfo fileInfo, out List<ParaCompareStruct> compareResults, out string errMsg)
        {
            errMsg = "";
            compareResults = new List<ParaCompareStruct>();
            NetworkManager network;
            if (fileInfo.CreateSlaveList(out network, out errMsg))
            {
                compareResults = GetNetworkDifference(network);
                return true;
            }
            return false;
        }

        private List<ParaCompareStruct> GetNetworkDifference(NetworkManager network)
        {
            List<ParaCompareStruct> differenceResults = new List<ParaCompareStruct>();
            foreach (var key in ServoList.Keys)
            {
                if (network.ServoList.ContainsKey(key))
                {
                    differenceResults.AddRange(ServoList[key].GetDriveValueDifference(network.ServoList[key]));
                }
            }
            return differenceResults;
        }
    }

    /// <summary>
    /// Serialized form of a whole network, written and read by XMLFile.
    /// </summary>
    [Serializable]
    public class NetworkInfo
    {
        /// <summary>
        /// One entry per slave, in the order the network was saved.
        /// </summary>
        public List<SlaveData> SlaveDataList;

        /// <summary>
        /// Builds a NetworkManager that touches no hardware. Servo entries get their info and
        /// parameter lists from the file and must pass InitServoInfo. The first failure stops the
        /// loop with an error, and the entries already added remain.
        /// </summary>
        internal bool CreateSlaveList(out NetworkManager network, out string errMsg)
        {
            errMsg = "";
            network = new NetworkManager()
            {
                ServoList = new Dictionary<ushort, Servo>(),
                SlaveInfoList = new Dictionary<ushort, SlaveInfoStruct>(),
            };
            foreach (var item in SlaveDataList)
            {
                UInt16 index = item.SlaveInfo.SlaveStationNo;
                network.SlaveInfoList.Add(index, item.SlaveInfo);
                if (item.SlaveInfo.IsPeltaRoServo)
                {
                    Servo servo = new Servo(index)
                    {
                        ServoInfo = item.DriveInfo.GetDriveInfo(),
                        ServoParamValue = item.ServoPGroupData,
                        ServoUGroupParamValue = item.ServoUGroupData
                    };
                    string msg;
                    if (!servo.InitServoInfo(out msg))
                    {
                        errMsg = Lang.Tr("文件中存在上位机不支持的机型，无法打开");
                        break;
                    }
                    network.ServoList.Add(index, servo);
                }
            }
            return string.IsNullOrEmpty(errMsg);
        }

        /// <summary>
        /// Requires the same slave count first, then matching slave and servo info position by
        /// position. Every mismatch gives the same message.
        /// </summary>
        internal bool IsSameSlaveInfo(NetworkManager network, out string errMsg)
        {
            errMsg = "";
            if (network.SlaveInfoList.Count != SlaveDataList.Count)
            {
                errMsg = Lang.Tr("当前组网配置与文件不对应，文件无法打开");
                return false;
            }
            if (!CheckSlaveInfo(network) || !CheckServoInfo(network))
            {
                errMsg = Lang.Tr("当前组网配置与文件不对应，文件无法打开");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares file entry i with the i-th key in the order network.SlaveInfoList enumerates
        /// its keys, so the match depends on position as well as content.
        /// </summary>
        private bool CheckSlaveInfo(NetworkManager network)
        {
            for (int i = 0; i < SlaveDataList.Count; i++)
            {
                int j = 0;
                foreach (var key in network.SlaveInfoList.Keys)
                {
                    var main = this.SlaveDataList[i].SlaveInfo;
                    if (j == i)
                    {
                        if (!main.IsSame(network.SlaveInfoList[key]))
                        {
                            return false;
                        }
                        else
                        {
                            break;
                        }
                    }
                    j++;
                }
            }
            return true;
        }

        /// <summary>
        /// Only file entries marked as servos are checked. The station at the same position must be
        /// in ServoList, and its ServoInfo must match the saved DriveInfo.
        /// </summary>
        private bool CheckServoInfo(NetworkManager network)
        {
            for (int i = 0; i < SlaveDataList.Count; i++)
            {
                int j = 0;
                foreach (var key in network.SlaveInfoList.Keys)
                {
                    if (this.SlaveDataList[i].SlaveInfo.IsPeltaRoServo)
                    {
                        var main = this.SlaveDataList[i].DriveInfo;
                        if (j == i)
                        {
                            if (!network.ServoList.ContainsKey(key) || !main.IsSame(network.ServoList[key].ServoInfo))
                            {
                                return false;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    j++;
                }
            }
            return true;
        }
    }
}
