using System.Collections.Generic;
using Utility.ServoDataStructure;

namespace Utility
{
    /// <summary>
    /// Register encodings of drive parameters. A whole parameter is one 16-bit word; a bit field
    /// is StartBit/BitLength of its word; a 32-bit pair is two words, low word first, joined as
    /// (high &lt;&lt; 16) | low when hex and high * 10000 + low otherwise (AllParameter's split and
    /// combine rules).
    /// </summary>
    public static class ReadwriteOperation
    {
        /// <summary>Lengths of the runs of consecutive addresses, in list order.</summary>
        public static List<int> Grouping(List<int> addresses)
        {
            var runs = new List<int>();
            for (var i = 0; i < addresses.Count; i++)
            {
                if (i == 0 || addresses[i] != addresses[i - 1] + 1)
                {
                    runs.Add(0);
                }
                runs[runs.Count - 1]++;
            }
            return runs;
        }

        /// <summary>
        /// Decodes words, laid out in items order (1 word each, 2 for 32-bit, 4 for 64-bit), into
        /// the result entries of the same name.
        /// </summary>
        public static List<ServoParaVal> DataProcessing(List<RealParaItem> items, List<short> words, List<ServoParaVal> result)
        {
            var index = 0;
            foreach (var item in items)
            {
                int value;
                if (item.BitLength == 32 || item.BitLength == 64)
                {
                    value = CombineWords(item.IsHex, TypeConversion(words[index + 1], item.IsUnsigned), TypeConversion(words[index], item.IsUnsigned));
                    index += item.BitLength / 16;
                }
                else
                {
                    value = ReadBits(item, words[index]);
                    index++;
                }
                result.FindAll(p => p.SerialNumber == item.SerialNumber).ForEach(p => p.Value = value);
            }
            return result;
        }

        /// <summary>Joins the two decimal words of a pulse count: high ten-thousands and low units.</summary>
        public static int ReadPulseParas(string serialNumber, int high, int low)
        {
            return CombineWords(false, high, low);
        }

        public static int TypeConversion(short word, bool isUnsigned)
        {
            return isUnsigned ? (ushort)word : word;
        }

        public static int ReadBits(RealParaItem item, short word)
        {
            if (item.BitLength >= 16)
            {
                return TypeConversion(word, item.IsUnsigned);
            }
            return BitRead(word, item.StartBit, item.BitLength);
        }

        /// <summary>
        /// The words to write at item.ModbusAddress. A bit field reads the current word first and
        /// keeps the neighbouring bits.
        /// </summary>
        public static short[] WriteBit(RealParaItem item, int value, Func<ushort, int, short[]> read)
        {
            if (item.BitLength == 32 || item.BitLength == 64)
            {
                var words = new short[item.BitLength / 16];
                words[0] = (short)AllParameter.SplitToWordValue(value, item.IsHex, 0);
                words[1] = (short)AllParameter.SplitToWordValue(value, item.IsHex, 1);
                return words;
            }
            if (item.BitLength >= 16)
            {
                return new[] { (short)value };
            }
            var mask = ((1 << item.BitLength) - 1) << item.StartBit;
            var current = (ushort)read(item.ModbusAddress, 1)[0];
            return new[] { (short)((current & ~mask) | ((value << item.StartBit) & mask)) };
        }

        public static bool BitsRead(short value, int startBit, int length)
        {
            return BitRead(value, startBit, length) != 0;
        }

        public static int BitRead(short value, int startBit, int length)
        {
            return ((ushort)value >> startBit) & ((1 << length) - 1);
        }

        private static int CombineWords(bool isHex, int high, int low)
        {
            return isHex ? (high << 16) | (low & 0xFFFF) : high * 10000 + low;
        }
    }
}
