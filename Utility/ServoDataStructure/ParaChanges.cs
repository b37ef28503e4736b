/*
 * XML-serializable records of which parameters changed for one servo type relative to its base
 * version. Each change entry gives a serial name, a changed flag and an axis number.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>The parameters of one servo type that changed since BasedVer (VersionMapping.xml).</summary>
    public class ParaChanges
    {
        public string ServoSerial { get; set; }
        public string BasedVer { get; set; }

        [XmlArrayItem(typeof(PropertyChanges))]
        public List<PropertyChanges> PropertyChangesParas = new List<PropertyChanges>();
    }

    public class PropertyChanges
    {
        public string SerialName { get; set; }
        public bool IsChanged { get; set; }
        public int AxisNum { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create entries while
        /// reading.
        /// </summary>
        public PropertyChanges()
        {
        }

        public PropertyChanges(string serialName, bool isChanged, int axisNum)
        {
            SerialName = serialName;
            IsChanged = isChanged;
            AxisNum = axisNum;
        }
    }
}
