/*
 * Unit tests for the Utility data layer that need no window. They build parameter tables and
 * version chains from inline data by replacing the static loaders Comm.GetAllXmlParameter and
 * Comm.GetVersionDifferernce. The tests then check lookups, register decoding and encoding, model
 * comparison, XML round trips, ThreadSafeList walks, the language pack, the shipped config tables
 * and channel set-up. The class is in the "Comm hooks" xUnit collection, whose classes do not run
 * side by side.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Utility;
using Utility.ServoDataStructure;
using Xunit;

namespace Tests
{
    [Collection("Comm hooks")]
    public class UtilityTests
    {
        /// <summary>
        /// Builds one XMLParaItem whose Name repeats the serial number, with ChangeState 1. The
        /// flags are written as lowercase true or false, the form XmlSerializer accepts for bool.
        /// </summary>
        private static string Item(string sn, string def, string min, string max, bool hex = false, bool unsigned = false, bool hide = false)
        {
            return string.Format("<XMLParaItem><SerialNumber>{0}</SerialNumber><Name>{0}</Name><DefaultValue>{1}</DefaultValue><Min>{2}</Min><Max>{3}</Max><IsHex>{4}</IsHex><IsUnsigned>{5}</IsUnsigned><Hide>{6}</Hide><ChangeState>1</ChangeState></XMLParaItem>",
                sn, def, min, max, hex ? "true" : "false", unsigned ? "true" : "false", hide ? "true" : "false");
        }

        /// <summary>
        /// The replacement loader ignores the name it is given. Every table read after this call,
        /// in this or a later test, gets this XML until the loader is replaced again.
        /// </summary>
        internal static AllParameter LoadTable(params string[] items)
        {
            var xml = "<AllXmlParameter><Name>DS5C-20P4-PTA</Name><FileVersion>3710</FileVersion><Paras>" + string.Concat(items) + "</Paras></AllXmlParameter>";
            Comm.GetAllXmlParameter = name => (AllXmlParameter)new XmlSerializer(typeof(AllXmlParameter)).Deserialize(new StringReader(xml));
            var table = new AllParameter();
            table.ReadAllParaXml("DS5C-20P4-PTA/3710/AllPara.xml");
            return table;
        }

        /// <summary>
        /// One item of each kind: a plain word, a hex word, a 32-bit pair written with an ASCII
        /// '~', three nibble fields of P5-20, a hidden P5-22 and a signed monitor word.
        /// </summary>
        private static AllParameter Sample()
        {
            return LoadTable(Item("P0-01", "3", "0", "10"),
                Item("P1-10", "1234", "0", "FFFF", hex: true),
                Item("P3-01~P3-02", "12345678", "0", "99999999"),
                Item("P5-20.0", "1", "0", "F", hex: true), Item("P5-20.1", "2", "0", "F", hex: true), Item("P5-20.2", "3", "0", "F", hex: true),
                Item("P5-21", "5", "0", "9"), Item("P5-22", "0", "0", "9", hide: true),
                Item("U0-01", "0", "-32768", "32767"));
        }

        [Fact]
        public void ParameterTableLooksUpExactFieldsAndPairs()
        {
            var table = Sample();
            var exact = table.FindParam("P0-01");
            // P0-01 maps to 0x0001 because the group sits in the high byte and the number in the
            // low byte, just as P1-10 maps to 0x010A.
            Assert.Equal(0x0001, exact.ModbusAddress);
            Assert.Equal(16, exact.BitLength);

            // P1-10.2 is the third nibble of the hex word, so it starts at bit 8. Its default is
            // 2, the third hex digit from the right in 1234.
            var field = table.FindParam("P1-10.2");
            Assert.Equal(0x010A, field.ModbusAddress);
            Assert.Equal(8, field.StartBit);
            Assert.Equal(2, field.DefaultValue);

            // The pair was written with an ASCII '~': its address is that of the first word.
            var pair = table.FindParam("P3-01～P3-02");
            Assert.Equal(0x0301, pair.ModbusAddress);
            Assert.Equal(32, pair.BitLength);
            // The 32-bit default 12345678 splits in decimal: the first word holds 12345678 mod
            // 10000 = 5678 and the second holds 12345678 / 10000 = 1234.
            Assert.Equal(5678, table.FindParam("P3-01").DefaultValue);
            Assert.Equal(1234, table.FindParam("P3-02").DefaultValue);

            var whole = table.FindParam("P5-20");
            // Asking for the whole word joins the nibble fields: 1 + 2 × 16 + 3 × 256 = 0x321.
            Assert.Equal(0x321, whole.DefaultValue);
            Assert.Equal(new List<string> { "P5-20.0", "P5-20.1", "P5-20.2" }, table.FindRelatedSN("P5-20"));

            // The hidden P5-22 and the U0 item are left out of the P group.
            Assert.Equal(new[] { "P0-01", "P1-10", "P3-01～P3-02", "P5-20.0", "P5-20.1", "P5-20.2", "P5-21" },
                table.GetServoParaVal(0, 1, "P").ConvertAll(p => p.SerialNumber));
            // The terminal list holds P5-21 and only the first field of the split P5-20; the
            // hidden P5-22 is absent.
            Assert.Equal(new[] { "P5-20.0", "P5-21" }, table.GetTerminalSetParamList().ConvertAll(p => p.SerialNumber));
            // An unknown name throws instead of returning null.
            Assert.Throws<System.Exception>(() => table.FindParam("P9-99"));
            // A monitor word without its range keeps the table readable.
            Assert.Equal(16, LoadTable(Item("U0-57", "0", "0", "65535")).FindParam("U0-57").BitLength);
        }

        [Fact]
        public void RegistersDecodeAsServoReadsThem()
        {
            var table = Sample();
            var items = new List<RealParaItem> { table.FindParam("U0-01"), table.FindParam("P1-10.1"), table.FindParam("P3-01～P3-02"), table.FindParam("P0-01") };
            var result = new List<ServoParaVal> { new ServoParaVal("U0-01", 0), new ServoParaVal("P1-10.1", 0), new ServoParaVal("P3-01～P3-02", 0), new ServoParaVal("P0-01", 0), new ServoParaVal("P0-01", 0) };
            // Decoding goes word by word. U0-01's signed range keeps -2 negative. P1-10.1 takes
            // nibble 1 of 0x1234, which is 3. The pair joins 5678 and 1234 into 12345678. Both
            // P0-01 requests are answered from the one word 7.
            ReadwriteOperation.DataProcessing(items, new List<short> { -2, 0x1234, 5678, 1234, 7 }, result);
            Assert.Equal(new[] { -2, 3, 12345678, 7, 7 }, result.ConvertAll(p => p.Value));

            // Consecutive addresses form runs: 1 to 2, then 0x10A alone, then 0x301 to 0x303. The
            // run lengths are 2, 1 and 3.
            Assert.Equal(new List<int> { 2, 1, 3 }, ReadwriteOperation.Grouping(new List<int> { 1, 2, 0x10A, 0x301, 0x302, 0x303 }));
            // The unsigned view of -2 is 65536 - 2 = 65534.
            Assert.Equal(65534, ReadwriteOperation.TypeConversion(-2, true));
            Assert.Equal(-2, ReadwriteOperation.TypeConversion(-2, false));
            Assert.Equal(12345678, ReadwriteOperation.ReadPulseParas("P0-11", 1234, 5678));
            // 0x0010 has bit 4 set. Three bits of 0x000A (binary 1010) starting at bit 1 are 101,
            // which is 5.
            Assert.True(ReadwriteOperation.BitsRead(0x0010, 4, 1));
            Assert.Equal(5, ReadwriteOperation.BitRead(0x000A, 1, 3));
        }

        [Fact]
        public void RegistersEncodeAsServoWritesThem()
        {
            var table = Sample();
            Utility.Func<ushort, int, short[]> read = (address, count) => new short[] { 0x1234 };
            // WriteBit reads the current word, 0x1234, through the callback and replaces nibble 2
            // with 9, giving 0x1934. P1-10.0.1 spans nibbles 0 and 1, so 0xAB replaces the low
            // byte.
            Assert.Equal(new short[] { 0x1934 }, ReadwriteOperation.WriteBit(table.FindParam("P1-10.2"), 9, read));
            Assert.Equal(new short[] { 0x12AB }, ReadwriteOperation.WriteBit(table.FindParam("P1-10.0.1"), 0xAB, read));
            Assert.Equal(new short[] { 5678, 1234 }, ReadwriteOperation.WriteBit(table.FindParam("P3-01～P3-02"), 12345678, read));
            // A whole-word item needs no read, so a null callback is accepted and -3 is written as
            // is.
            Assert.Equal(new short[] { -3 }, ReadwriteOperation.WriteBit(table.FindParam("P0-01"), -3, null));
            // ModbusAddressToSerialNum turns an address back into its serial number, the reverse
            // of FindParam's mapping.
            Assert.Equal("P1-10", RealParaItem.ModbusAddressToSerialNum(table.FindParam("P1-10").ModbusAddress));
        }

        [Fact]
        public void ModelsCompareWithTheirSeriesPairs()
        {
            var c = new DeviceInfo { Servotype = "DS5C-20P4-PTA", Servoseries = (int)DeviceInfo.ServoModel.DS5C, SerialNo = (int)DeviceInfo.SerialType.Normal, Firmversion = "3710" };
            var c1 = new DeviceInfo { Servotype = "DS5C1-20P4-PTA", Servoseries = (int)DeviceInfo.ServoModel.DS5C1, SerialNo = (int)DeviceInfo.SerialType.Normal, Firmversion = "3740" };
            var l = new DeviceInfo { Servotype = "DS5L-20P4-PTA", Servoseries = (int)DeviceInfo.ServoModel.DS5L, SerialNo = (int)DeviceInfo.SerialType.Normal, Firmversion = "3710" };
            var l1 = new DeviceInfo { Servotype = "DS5L1-20P4-PTA", Servoseries = (int)DeviceInfo.ServoModel.DS5L1, SerialNo = (int)DeviceInfo.SerialType.Normal, Firmversion = "3710" };
            // DS5C matches DS5C1 and DS5L matches DS5L1, but the two series do not match each
            // other.
            Assert.True(c.IsSameModel(c1));
            Assert.True(c.isDS5CWithDS5C1);
            Assert.True(l.IsSameModel(l1));
            Assert.False(l1.isDS5CWithDS5C1);
            Assert.False(c.IsSameModel(l));
            // For DS5C the answer depends on the firmware: true at 3740, false at 3730. A DS3
            // gives false even at 3740.
            Assert.True(c.IsThermalPowerParas("3740"));
            Assert.False(c.IsThermalPowerParas("3730"));
            Assert.False(new DeviceInfo { Servoseries = (int)DeviceInfo.ServoModel.DS3, SerialNo = (int)DeviceInfo.SerialType.Normal, Firmversion = "3710" }.IsThermalPowerParas("3740"));
        }

        [Fact]
        public void VersionChangesRunFromOldestToNewest()
        {
            // 3730 is based on 3720, which is based on 3710. Going from 3710 to 3730 therefore
            // collects both steps, oldest first.
            Comm.GetVersionDifferernce = name => new VersionDifferernceXml
            {
                Versions = new List<VersionDifferernce>
                {
                    Changes("3720", "3710", "P2-17"),
                    Changes("3730", "3720", "P1-10", "P0-01"),
                }
            };
            var mapping = new VersionDifferernceXml();
            mapping.ReadVersionDifferernce();
            Assert.Equal(new[] { "P2-17", "P1-10", "P0-01" },
                mapping.GetAllPropertyChangedParas("3710", "3730", "DS5C-20P4-PTA").ConvertAll(p => p.SerialName));
            // The changes are filed under DS5C-20P4-PTA, so a DS5L drive gets none.
            Assert.Empty(mapping.GetAllPropertyChangedParas("3720", "3730", "DS5L-20P4-PTA"));
        }

        /// <summary>
        /// Builds one firmware step with a single change list for DS5C-20P4-PTA, based on basedOn.
        /// Each name is added as a changed property.
        /// </summary>
        private static VersionDifferernce Changes(string version, string basedOn, params string[] names)
        {
            var changes = new ParaChanges { ServoSerial = "DS5C-20P4-PTA", BasedVer = basedOn };
            foreach (var name in names)
            {
                changes.PropertyChangesParas.Add(new PropertyChanges(name, true, 0));
            }
            return new VersionDifferernce { Firmversion = version, AdjustmentParas = new List<ParaChanges> { changes } };
        }

        [Fact]
        public void AxisParametersAndSafeListsSurviveAnXmlFile()
        {
            var device = new DeviceInfo { Servotype = "DS5C-20P4-PTA", Servoseries = (int)DeviceInfo.ServoModel.DS5C, SerialNo = (int)DeviceInfo.SerialType.Normal, Firmversion = "3710" };
            var data = new SaveSevroPgroupData();
            // Axis 0 gets two values and axis 1 one value; the other two dictionaries are empty.
            data.Clone(device, new Dictionary<int, List<ServoParaVal>> { { 0, new List<ServoParaVal> { new ServoParaVal("P0-01", 3), new ServoParaVal("P0-02", 4) } }, { 1, new List<ServoParaVal> { new ServoParaVal("P0-01", 5) } } },
                new Dictionary<int, List<ServoParaVal>>(), new Dictionary<int, List<ServoParaVal>>());
            var path = Path.GetTempFileName();
            Assert.True(XMLFile.Write(data, path));
            object read = new SaveSevroPgroupData();
            Assert.True(XMLFile.Read(ref read, path));
            var groups = ((SaveSevroPgroupData)read).GetGroupVals();
            Assert.Equal("DS5C-20P4-PTA", ((SaveSevroPgroupData)read).SevroSerial);
            Assert.Equal(new[] { 3, 4 }, groups[0].ConvertAll(p => p.Value));
            Assert.Equal(5, groups[1][0].Value);

            var list = new ThreadSafeList<ServoParaVal>(new[] { new ServoParaVal("P8-00", 770) });
            Assert.True(XMLFile.Write(list, path));
            object back = new ThreadSafeList<ServoParaVal>();
            Assert.True(XMLFile.Read(ref back, path));
            Assert.Equal(770, ((ThreadSafeList<ServoParaVal>)back)[0].Value);

            // A file that is not XML makes Read return false and leaves the reference it was given
            // untouched.
            File.WriteAllText(path, "not xml");
            object kept = list;
            Assert.False(XMLFile.Read(ref kept, path));
            Assert.Same(list, kept);
            File.Delete(path);

            // A walk sees the list as it was when the walk began, whatever another thread removes meanwhile.
            var numbers = new ThreadSafeList<int>(new[] { 1, 2, 3 });
            var walked = new List<int>();
            numbers.ForEach(n =>
            {
                walked.Add(n);
                if (n == 1)
                {
                    OnAnotherThread(() => numbers.Remove(1));
                }
            });
            Assert.Equal(new[] { 1, 2, 3 }, walked);
            // The same holds for ConvertAll: 1 was already removed, and 2, removed during the
            // walk, is still converted, so the result is 20 and 30.
            Assert.Equal(new[] { 20, 30 }, numbers.ConvertAll(n =>
            {
                if (n == 2)
                {
                    OnAnotherThread(() => numbers.Remove(2));
                }
                return n * 10;
            }));
        }

        /// <summary>
        /// Join waits until the other thread finishes, so the removal is complete before the
        /// callback continues. If the list held its lock during the walk, this call would deadlock.
        /// </summary>
        private static void OnAnotherThread(System.Action action)
        {
            var thread = new System.Threading.Thread(() => action());
            thread.Start();
            thread.Join();
        }

        /// <summary>
        /// Reads from the config folder under the test host's base directory; the assertion fails
        /// when the file is missing or unreadable.
        /// </summary>
        private static T ReadConfig<T>(string name) where T : new()
        {
            object o = new T();
            Assert.True(XMLFile.Read(ref o, Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "config", name)));
            return (T)o;
        }

        [Fact]
        public void TextsTranslateThroughTheLanguagePack()
        {
            // Lang.Init reads the pack beside the program; the test host is elsewhere, so the
            // pack is read and added as Init's reader does.
            var pairs = new List<string>();
            // Each pair is flattened as its Chinese text followed by its English text.
            ReadConfig<List<LanguagePackage>>("LanguagePack.xml").ForEach(p => { pairs.Add(p.CH_String); pairs.Add(p.EN_String); });
            Lang.Add(pairs);
            // With the default Chinese setting, Tr returns the text unchanged.
            Assert.Equal("当前网络无EtherCAT设备", Lang.Tr("当前网络无EtherCAT设备"));
            try
            {
                Lang.Nation = Lang.N_EN;
                Assert.Equal("No EtherCAT device on the network", Lang.Tr("当前网络无EtherCAT设备"));
                // A text missing from the pack comes back as given, even in English.
                Assert.Equal("无此文本", Lang.Tr("无此文本"));
            }
            finally
            {
                // Nation is static, so it is put back for the other tests.
                Lang.Nation = Lang.N_ZH;
            }
        }

        [Fact]
        public void AlarmStatusAndSamplingTablesLoad()
        {
            // Points the data folder at the test host's directory, so the table readers below find
            // their config files.
            ServoNetworkDebug.Program.InitData(System.AppDomain.CurrentDomain.BaseDirectory);
            var alarms = new AllServoAlarm();
            alarms.ReadFromXml();
            Assert.NotEmpty(alarms.AlarmLists);
            var status = new AutoTuneParas();
            status.ReadStatusRegisterTypeXml();
            Assert.Contains(status.AllRegisterTypes, r => r.SerialNumber == "UF-10");
            var channels = new RealRegConfig();
            channels.ReadSampRegs();
            // The DS5C sampling entry must list register 0x0302 among its channels.
            Assert.Contains(channels.Serials.Find(s => s.SerialName == "DS5C").Regs, r => r.Value == 0x0302);
        }

        [Fact]
        public void ChannelSetUpMergesTheDrives()
        {
            var p8 = new Dictionary<int, List<ServoParaVal>>();
            for (byte slave = 1; slave <= 4; slave++)
            {
                var values = new List<ServoParaVal> { new ServoParaVal("P7-11", 1) };
                // Station 3 has no P8 group, station 4 only P8-00..P8-02.
                for (var i = 0; i < (slave == 3 ? 0 : slave == 4 ? 3 : 16); i++)
                {
                    // Station 1 sets only P8-00 (770). Station 2 sets P8-00 and P8-01 (1282).
                    // Station 4 has P8-00 to P8-02, all 773. Every other entry is 0.
                    values.Add(new ServoParaVal(string.Format("P8-{0:D2}", i), slave == 1 && i == 0 ? 770 : slave == 2 && i < 2 ? 1282 : slave == 4 ? 773 : 0));
                }
                p8.Add(slave, values);
            }
            var config = new Config();
            config.InitChannelConfig(new List<byte> { 1, 2, 3, 4 }, p8);
            // Station order is kept, and station 3 with no P8 values adds no channel, so its
            // number never appears. The list still holds 16 entries, the fourth of them 0.
            Assert.Equal(new short[] { 770, 1282, 773, 0 }, config.ChannelConfig.GetRange(0, 4));
            Assert.Equal(new short[] { 1, 2, 4, 0 }, config.ChannelStationNo.GetRange(0, 4));
            Assert.Equal(16, config.ChannelConfig.Count);
        }
    }
}
