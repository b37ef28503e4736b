/*
 * Holds the loaded list of servo parameter items and answers lookups by serial number, including
 * names that address only part of a stored item. ReadAllParaXml fills the list from an
 * AllXmlParameter read through Comm, and AddRange appends more; every query then scans that list
 * in stored order. FindParam first tries an exact serial number, then either splits one stored
 * item into a hex-digit field or 16-bit half (SplitParaItem) or merges several stored items into
 * one (CombineParaItem). In names, '.' marks hex-digit fields and '～' marks word pairs, and index
 * 5 is the character right after a five-character prefix such as P0-24.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Utility.ServoDataStructure
{
    public class AllParameter
    {
        private List<string> _alarmList = new List<string>();
        private List<RealParaItem> _paras = new List<RealParaItem>();
        /// <summary>
        /// Serial numbers whose fit mode ReadAllParaXml forces to DM5F when the loaded Name
        /// contains DM5F or DM5K; the match is a substring test, so P0-24.1 also counts for P0-24.
        /// </summary>
        private static List<String> DM5FParas = new List<string>(){"P0-24", "P0-25", "P0-26", "P0-60", "P0-61", "P0-65", "P0-81", "P0-84", "P0-85"}; 

        public string Name { get; set; }
        public string FileVersion { get; set; }

        /// <summary>
        /// NormalCount and ParamCount use the same filter: both count items whose Hide flag is
        /// false.
        /// </summary>
        public int NormalCount => _paras.FindAll(p => !p.Hide).Count;

        public int ParamCount => _paras.FindAll(p => !p.Hide).Count;

        // 查找指定参数
        public RealParaItem FindParam(string serialNumber)
        {
            // An exact match returns the stored item as is, before any split or combine is tried.
            foreach (RealParaItem item in _paras)
            {
                if (item.SerialNumber == serialNumber)
                    return item;
            }

            // Without an exact match, a name is accepted only if some other stored name contains
            // it or is contained in it, with a non-digit at index 5 of the containing one;
            // otherwise the translated not-found message is thrown.
            if (!ContainsParamName(serialNumber))
            {
                throw new Exception(Lang.Tr("找不到参数：") + serialNumber);
            }

            List<RealParaItem> items = new List<RealParaItem>();
            foreach (RealParaItem item in _paras)
            {
                // Split case: the request is a '.' field of a stored item (request P0-24.1, item
                // P0-24) or one half of a stored '～' item; the first such item returns at once,
                // even if combine matches were already collected.
                if (serialNumber.Contains(item.SerialNumber) && serialNumber[5] == '.' ||
                    (item.SerialNumber.Contains(serialNumber) && item.SerialNumber[5] == '～'))
                {
                    return SplitParaItem(item, serialNumber);
                }
                // Combine case: stored '.' items that contain the request (request P0-24, items
                // P0-24.0 and P0-24.1), or stored halves named inside a '～' request, are gathered
                // in list order for CombineParaItem.
                if (item.SerialNumber.Contains(serialNumber) && item.SerialNumber[5] =='.' ||
                    (serialNumber.Contains(item.SerialNumber) && serialNumber[5] == '～'))
                {
                    items.Add(item);
                }
            }

            if (items.Count != 0)
                return CombineParaItem(items, serialNumber);

            // Reached when ContainsParamName matched but neither case applied, for example when
            // the containing name has some other non-digit at index 5.
            throw new Exception(Lang.Tr("找不到参数：") + serialNumber);
        }

        // 找出包含serialNumber的参数
        public List<string> FindRelatedSN(string serialNumber)
        {
            // Same matching as FindParam, but returns names: an exact or split match yields a
            // one-element list, while combine matches keep only items that are not hidden.
            List<string> sns = new List<string>();
            foreach (RealParaItem item in _paras)
            {
                if (item.SerialNumber == serialNumber)
                {
                    sns.Add(item.SerialNumber);
                    return sns;
                }
            }

            if (!ContainsParamName(serialNumber))
            {
                throw new Exception(Lang.Tr("找不到参数：") + serialNumber);
            }

            foreach (RealParaItem item in _paras)
            {
                if (serialNumber.Contains(item.SerialNumber) && serialNumber[5] == '.' ||
                    (item.SerialNumber.Contains(serialNumber) && item.SerialNumber[5] == '～'))
                {
                    sns.Add(item.SerialNumber);
                    return sns;
                }
                if (item.SerialNumber.Contains(serialNumber) && item.SerialNumber[5] == '.' ||
                    (serialNumber.Contains(item.SerialNumber) && serialNumber[5] == '～'))
                {
                    if (!item.Hide)
                    {
                        sns.Add(item.SerialNumber);
                    }
                }
            }

            // Throws when no visible combine match was found, including when every match was
            // hidden.
            if (sns.Count != 0)
            {
                return sns;
            }
            throw new Exception(Lang.Tr("找不到参数：") + serialNumber);
        }

        public bool ContainsParamName(string serialNumber)
        {
            // True when a stored name differs from the request and one contains the other with a
            // non-digit at index 5 of the containing one; an exact match alone gives false, which
            // is why FindParam tests exact matches first.
            foreach (RealParaItem item in _paras)
            {
                if (item.SerialNumber != serialNumber)
                {
                    if (item.SerialNumber.Contains(serialNumber) &&
                        !char.IsNumber(item.SerialNumber[5]))
                    {
                        return true;
                    }
                    if (serialNumber.Contains(item.SerialNumber) &&
                        !char.IsNumber(serialNumber[5]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static RealParaItem SplitParaItem(RealParaItem item, string serialNumber)
        {
            // The derived item copies the source's address and flags but takes the requested
            // serial number; only DefaultValue, Min, Max and the bit range are computed below.
            RealParaItem bitItem = new RealParaItem
            {
                SerialNumber = serialNumber,
                ModbusAddress = item.ModbusAddress,
                IsWR = item.IsWR,
                IsHex = item.IsHex,
                IsUnsigned = item.IsUnsigned,
                ChangeState = item.ChangeState,
                Unit = item.Unit,
                Hide = item.Hide
            };
            // The prefix comes first, then field numbers or a second name: P0-24.1 gives [P0-24,
            // 1] and P0-24.0.1 gives [P0-24, 0, 1].
            string[] keys = serialNumber.ToUpper().Split(new char[] { '.', '～' });
            if (serialNumber.Contains("."))
            {
                // Hex-digit fields run from keys[1] to keys[2], or to keys[1] again when there is
                // no third key, so P0-24.1 takes one digit and P0-24.0.1 takes two.
                bitItem.DefaultValue = SplitToBitValue(item.DefaultValue.ToString(), Convert.ToInt32(keys[1]), keys.Length > 2 ? Convert.ToInt32(keys[2]) : Convert.ToInt32(keys[1]));
                bitItem.Min = SplitToBitValue(item.Min.ToString(), Convert.ToInt32(keys[1]), keys.Length > 2 ? Convert.ToInt32(keys[2]) : Convert.ToInt32(keys[1]));
                bitItem.Max = SplitToBitValue(item.Max.ToString(), Convert.ToInt32(keys[1]), keys.Length > 2 ? Convert.ToInt32(keys[2]) : Convert.ToInt32(keys[1]));
            }
            else
            {
                // Word half: index 0, the low word, when the request equals the part of the stored
                // name before its first separator, otherwise index 1, the high word.
                var itemSN = item.SerialNumber.ToUpper().Split(new char[] { '.', '～' });
                bitItem.DefaultValue = SplitToWordValue(item.DefaultValue, item.IsHex, bitItem.SerialNumber == itemSN[0] ? 0 : 1);
                bitItem.Min = SplitToWordValue(item.Min, item.IsHex, bitItem.SerialNumber == itemSN[0] ? 0 : 1);
                bitItem.Max = SplitToWordValue(item.Max, item.IsHex, bitItem.SerialNumber == itemSN[0] ? 0 : 1);
            }

            // P0-24.2 gives StartBit 8 and BitLength 4, P0-24.0.1 gives 0 and 8, and a second key
            // as long as the prefix, as in a '～' name, gives 0 and 32; with a single key both keep
            // their defaults.
            if (keys.Length > 1)
            {
                // 按位操作
                bitItem.StartBit = keys.Length == 3 ? (Convert.ToInt32(keys[1]) * 4) : (keys[1].Length < keys[0].Length ? (Convert.ToInt32(keys[1]) * 4) : 0);
                bitItem.BitLength = keys.Length == 3 ?
                    ((Convert.ToInt32(keys[2]) - Convert.ToInt32(keys[1]) + 1) * 4) : (keys[1].Length < keys[0].Length ? 4 : 32);
            }

            return bitItem;
        }

        public static int SplitToBitValue(string value, int startIndex, int endIndex)
        {
            // The decimal text is parsed and rewritten as at least four hex digits, with digit 0
            // at the right: 4660 becomes 1234, so field 1 to 1 reads 3 and field 0 to 1 reads
            // 0x34, which is 52.
            value = int.Parse(value).ToString("X4");
            string str = value.Substring(value.Length - endIndex - 1, endIndex - startIndex + 1);
            return Convert.ToInt32(str, 16);
        }

        public static int SplitToWordValue(int value, bool isHex, int index)
        {
            if (isHex)
            {
                // Hex values split at 16 bits: 0x00120034 gives 0x34 for index 0 and 0x12 for
                // index 1. Decimal values split at four decimal digits: 123456 gives 3456 and 12.
                return index == 0 ? value & 0xFFFF : (int)(((uint)(value & 0xFFFF0000)) >> 16) & 0xFFFF;
            }
            return index == 0 ? value % 10000 : value / 10000;
        }

        private static RealParaItem CombineParaItem(List<RealParaItem> items, string serialNumber)
        {
            // Metadata comes from the first gathered item, and the serial number comes from the
            // request.
            RealParaItem combinedItem = new RealParaItem
            {
                SerialNumber = serialNumber,
                ModbusAddress = items[0].ModbusAddress,
                IsWR = items[0].IsWR,
                IsHex = items[0].IsHex,
                IsUnsigned = items[0].IsUnsigned,
                ChangeState = items[0].ChangeState,
                Unit = items[0].Unit,
                Hide = items[0].Hide
            };
            string[] keys = serialNumber.ToUpper().Split(new char[] { '.', '～' });

            // A request without '～' merges hex-digit fields, while one with '～' merges two word
            // halves.
            if (!serialNumber.Contains("～"))
            {
                CombineBitValue(items, combinedItem);
            }
            else
            {
                CombineWordValue(items, combinedItem);
            }

            if (keys.Length > 1)
            {
                // 按位操作
                combinedItem.StartBit = keys.Length == 3 ? (Convert.ToInt32(keys[1]) * 4) : (keys[1].Length < keys[0].Length ? (Convert.ToInt32(keys[1]) * 4) : 0);
                combinedItem.BitLength = keys.Length == 3 ?
                    ((Convert.ToInt32(keys[2]) - Convert.ToInt32(keys[1]) + 1) * 4) : (keys[1].Length < keys[0].Length ? 4 : 32);
            }
            return combinedItem;
        }

        private static void CombineBitValue(List<RealParaItem> items, RealParaItem combinedItem)
        {
            items.ForEach((item) =>{
                // Each field is shifted into place by its own StartBit and ORed in, so fields 0
                // and 1 with defaults 3 and 4 give 0x43.
                combinedItem.DefaultValue |= item.DefaultValue << item.StartBit;
                combinedItem.Min |= item.Min << item.StartBit;
                combinedItem.Max |= item.Max << item.StartBit;
            });

            // Max then gets every nibble above the last gathered field, up to bit 16, set to F: a
            // last field at StartBit 4 with length 4 adds 0xF00 and 0xF000.
            for (int i = items[items.Count - 1].StartBit + items[items.Count - 1].BitLength; i < 16; i += 4)
            {
                combinedItem.Max |= 15 << i;
            }

        }

        private static void CombineWordValue(List<RealParaItem> items, RealParaItem combinedItem)
        {
            // Needs at least two items, with items[0] as the low half and items[1] as the high
            // half in list order. Hex gives (high << 16) | low, and decimal gives high * 10000 +
            // low, so 12 and 3456 give 123456.
            combinedItem.DefaultValue = items[0].IsHex ? (items[1].DefaultValue << 16) | items[0].DefaultValue : items[1].DefaultValue * 10000 + items[0].DefaultValue;
            combinedItem.Min = items[0].IsHex ? (items[1].Min << 16) | items[0].Min : items[1].Min * 10000 + items[0].Min;
            combinedItem.Max = items[0].IsHex ? (items[1].Max << 16) | items[0].Max : items[1].Max * 10000 + items[0].Max;
        }

        public ServoParaVal FindFirstParam(string serial)
        {
            // Takes the first item in list order whose name contains the text; the returned value
            // starts at 0.
            int index = _paras.FindIndex(item => item.SerialNumber.Contains(serial));
            if (index != -1)
                return new ServoParaVal(_paras[index].SerialNumber, 0);
            else
                throw new Exception(Lang.Tr("找不到参数：") + serial);
        }

        public string FindFirstSerial(string serial)
        {
            // Uses the same search as FindFirstParam, but returns an empty string instead of
            // throwing.
            int index = _paras.FindIndex(item => item.SerialNumber.Contains(serial));
            if (index != -1)
                return _paras[index].SerialNumber;
            return string.Empty;
        }

        public bool IsExist(string serialNumber)
        {
            return _paras.Exists(p => p.SerialNumber == serialNumber);
        }

        public List<string> GetParameterList(string serialNumber)
        {
            // Matches in either direction and skips hidden items; when nothing matches, a new
            // empty list is returned.
            List<RealParaItem> list = _paras.FindAll(item => (item.SerialNumber.Contains(serialNumber) || serialNumber.Contains(item.SerialNumber)) && !item.Hide);
            if (list.Count != 0)
            {
                return list.ConvertAll(name => name.SerialNumber);
            }
            return new List<string>();
        }

        public List<ServoParaVal> GetServoParaVal(int startIndex, int length, string str)
		{
            List<ServoParaVal> sequence = new List<ServoParaVal>();
            // Substring runs on every name before Hide is checked, so every stored serial number
            // must be at least startIndex + length characters long.
            _paras.FindAll(item => item.SerialNumber.Substring(startIndex, length) == str && !item.Hide)
                   .ForEach(name => sequence.Add(new ServoParaVal(name.SerialNumber, 0)));
            return sequence;
        }

		public List<string> SerNumber(string serialHead)
        {
            List<RealParaItem> list = _paras.FindAll(item => item.SerialNumber.Contains(serialHead) && !item.Hide);
            if (list.Count != 0)
            {
                return list.ConvertAll(name => name.SerialNumber);
            }
            return new List<string>();
        }

        public List<string> SerNumber(int fitMode)
        {
            List<RealParaItem> list = _paras.FindAll(item => item.FitMode.Contains(fitMode) && !item.Hide);
            if (list.Count != 0)
            {
                return list.ConvertAll(name => name.SerialNumber);
            }
            return new List<string>();
        }

        public List<RealParaItem> GetTerminalSetParamList()
        {
            List<RealParaItem> terminalSetParamList = new List<RealParaItem>();
            // Checks P5-20 through P5-69 and keeps at most one item per number: the first visible
            // item whose name contains it and that starts at bit 0.
            for (int i = 20; i < 70; i++)
            {
                var sn = $"P5-{i:D2}";
                var index = _paras.FindIndex(p => p.SerialNumber.Contains(sn) && !p.Hide && p.StartBit == 0);
                if (-1 != index)
                    terminalSetParamList.Add(_paras[index]);
            }
            return terminalSetParamList;
        }
        

        // 读取参数Xml
       public void ReadAllParaXml(string fileName)
       {
            // The list is cleared first, so a second call replaces the items rather than adding to
            // them.
            _paras.Clear();

            // 读取xml
            AllXmlParameter allPara = new AllXmlParameter();
            allPara.ReadAllParaXml(fileName);
            // Name must be set before the conversion below, because getAxisFitMode reads it for
            // every item.
            Name = allPara.Name;
            FileVersion = allPara.FileVersion;

            Func<string, int, int> getAxisFitMode = (serial, axisFitMode) =>
            {
                // DM5F、DM5K 程序中 DM5FParas 所列参数的适配模式改为 DM5F
                var isAppContainsStr = (Name.Contains("DM5F") || Name.Contains("DM5K")) && DM5FParas.Exists(serial.Contains);
                // DM5F and DF3E share the value 1, so the forced fit mode cannot be told apart
                // from DF3E by its number.
                return isAppContainsStr ? (int) ServoDataStructure.DeviceInfo.ServoModel.DM5F : axisFitMode;
            };

            _alarmList = new List<string>{
                "U1-00","U1-01"
            };
            // The alarm list holds 40 names: U1-00, U1-01, and U1-16 through U1-53. It is rebuilt
            // on each call and passed to every ConvertParam.
            for (int i = 16; i < 54; i++)
            {
                _alarmList.Add($"U1-{i:D2}");
            }

            // 转换成内部类型
            _paras.AddRange(allPara.Paras.ConvertAll(item => item.ConvertParam(getAxisFitMode, _alarmList)));
       }

        public void AddRange(List<RealParaItem> list)
        {
            _paras.AddRange(list);
        }

        /// <summary>
        /// RP is 0, None is 1, RST is 2 and RPRST is 3.
        /// </summary>
        public enum ChangeState
        {
            RP = 0,
            None,
            RST,
            RPRST,
        }
    }
}
