using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>The sampling channels of each servo series, as read from SampRegConfig.xml.</summary>
    public class SampRegConfig
    {
        [XmlArrayItem(typeof(RealEverySerial))]
        public List<RealEverySerial> Serials = new List<RealEverySerial>();

        public void ReadRegVal()
        {
            var config = Comm.GetSampRegConfig("SampRegConfig.xml");
            Serials = config.Serials;
        }

        public RealRegConfig ConvertItem()
        {
            return new RealRegConfig { Serials = Serials };
        }
    }

    public class RealEverySerial
    {
        /// <summary>ServoSerial.SerialName of the series.</summary>
        public string SerialName { get; set; }

        [XmlArrayItem(typeof(SampRegItem))]
        public List<SampRegItem> Regs = new List<SampRegItem>();
    }

    /// <summary>A channel: its name and code (the top nibble is the SampleDataType).</summary>
    public class SampRegItem
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }

    public class AllMonitorType
    {
    }

    public class RTMonitorFreq
    {
    }

    /// <summary>Asks whoever listens to refresh from the drive.</summary>
    public class NotifyEvent
    {
        public event System.EventHandler OnEvent;

        public void Notify(object sender, System.EventArgs e)
        {
            OnEvent?.Invoke(sender, e);
        }
    }
}
