/*
 * Holds one sampling setup for XML serialization: channel names and colours, per-channel
 * configuration codes and station numbers, and trigger settings. InitChannelConfig rebuilds the 16
 * channel slots from each slave's parameter values read from P8-00 onward.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class Config
    {
        public string Name;
        public string SamplingRatio;
        public int SamplingMode;
        public int SampleAxis;
        public string SamplingFre;
        public string SamplingNum;
        [XmlArrayItem(typeof(string))]
        public List<string> SamplingChannal = new List<string>();
        [XmlArrayItem(typeof(string))]
        public List<string> ChannelColor = new List<string>();

        [XmlArrayItem(typeof(short))]
        public List<short> ChannelConfig = new List<short>();
        [XmlArrayItem(typeof(short))]
        public List<short> ChannelStationNo = new List<short>();

        #region 触发通道配置
        public short TriggerChannel;
        public string TriggerThreshold;
        public int TriggerCondition;
        #endregion

        /// <summary>
        /// pgroupInfo needs an entry for every address in slaveAdds; each byte address is widened
        /// to int for the lookup.
        /// </summary>
        public void InitChannelConfig(List<byte> slaveAdds, Dictionary<int, List<ServoParaVal>> pgroupInfo)
        {
            Func<byte, string, List<short>> getChannelConfig = (slaveAdd, param) =>
            {
                int index = pgroupInfo[slaveAdd].FindIndex(item => item.SerialNumber == param);
                // Takes up to 16 values starting at P8-00; if P8-00 is missing the list is empty.
                return index != -1 ? pgroupInfo[slaveAdd].GetRange(index, Math.Min(16, pgroupInfo[slaveAdd].Count - index)).ConvertAll(item => (short)item.Value) :
                    new List<short>();
            };

            // Both lists are reset to exactly 16 zero slots before filling, which discards their
            // earlier contents and lengths.
            ChannelConfig.Clear();
            ChannelStationNo.Clear();
            for (int i = 0; i < 16; i++)
            {
                ChannelConfig.Add(0);
                ChannelStationNo.Add(0);
            }

            // 设置通道配置
            slaveAdds.ForEach(slaveAdd =>
            {
                // 以P8-00为入口查找通道配置
                var configList = getChannelConfig(slaveAdd, "P8-00");
                for( int i=0; i<configList.Count; ++i)
                {
                    // A slot keeps the first nonzero code in slaveAdds order: slave 1 giving [5,
                    // 0] and slave 2 giving [7, 3] yields codes [5, 3] with stations [1, 2]. A
                    // code of 0 never fills a slot.
                    if( ChannelConfig[i] == 0 && configList[i] != 0 )
                    {
                        ChannelConfig[i] = configList[i];
                        ChannelStationNo[i] = slaveAdd;
                    }
                }
            });
        }
    }
}
