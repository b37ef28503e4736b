/*
 * Holds the servo alarm list for XML serialization; ReadFromXml replaces that list with the one
 * loaded through Comm.GetAllServoAlarm from AlarmInfo.xml.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class AllServoAlarm
    {
        [XmlArrayItem]
        public List<ServoAlarmType> AlarmLists = new List<ServoAlarmType>();

        public void ReadFromXml()
        {
             AllServoAlarm o = Comm.GetAllServoAlarm("AlarmInfo.xml");
             AlarmLists = o.AlarmLists;
        }
    }
}
