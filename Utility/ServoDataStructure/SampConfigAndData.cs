using System;
using System.Collections.Generic;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// One sampling read: the set-up and the sampled data, channel i at [i / 4][i % 4] of the four
    /// groups. It is what a waveform file holds.
    /// </summary>
    public class SampConfigAndData : EventArgs
    {
        public int SampMode;
        public int SampAxis;
        public string SampFreq;
        public string SampTimes;
        public string SampRatio;
        public short TrigChannel;
        public string TrigThreshold;
        public int TrigCondition;
        public List<List<int>> ChannelConfig = new List<List<int>>();
        public List<List<bool>> ChannelState = new List<List<bool>>();
        public List<List<string>> ChannelColor = new List<List<string>>();
        public List<List<int>> DisplayAxis = new List<List<int>>();
        public List<List<int>> StationNo = new List<List<int>>();
        public List<List<double>> SampData = new List<List<double>>();

        /// <summary>
        /// The set-up as a Config of 16 channels; a channel missing from a group is off, and the
        /// name, channel names and missing colours are kept from current.
        /// </summary>
        public Config TranToConfig(Config current)
        {
            var config = new Config
            {
                Name = current.Name,
                SamplingChannal = current.SamplingChannal,
                SamplingMode = SampMode,
                SampleAxis = SampAxis,
                SamplingFre = SampFreq,
                SamplingNum = SampTimes,
                SamplingRatio = SampRatio,
                TriggerChannel = TrigChannel,
                TriggerThreshold = TrigThreshold,
                TriggerCondition = TrigCondition,
            };
            for (var i = 0; i < 16; i++)
            {
                config.ChannelConfig.Add((short)Get(ChannelConfig, i, 0));
                config.ChannelStationNo.Add((short)Get(StationNo, i, 0));
                config.ChannelColor.Add(Get(ChannelColor, i, i < current.ChannelColor.Count ? current.ChannelColor[i] : null));
            }
            return config;
        }

        private static T Get<T>(List<List<T>> groups, int index, T missing)
        {
            return index / 4 < groups.Count && index % 4 < groups[index / 4].Count ? groups[index / 4][index % 4] : missing;
        }
    }
}
