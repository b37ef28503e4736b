namespace Utility
{
    /// <summary>Sampling state register 0x1F15.</summary>
    public enum SampleStat
    {
        DONE = 1,
    }

    /// <summary>Data type of a sampling channel: the top nibble of its code.</summary>
    public enum SampleDataType
    {
        FLOAT,
        INT32,
        UINT32,
        DOUBLE,
        INT64,
        UINT64,
        IQ16,
        IQ24,
        IQ31,
    }

    /// <summary>One configured sampling channel: its code, drive, slot and record position.</summary>
    public class ChannelConfigInfo
    {
        public short ChannelConfig;
        public int AxisConfig;
        public int TotalIndex;
        public int PartIndex;
        public int ByteLength;
    }
}
