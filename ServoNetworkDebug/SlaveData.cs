/*
 * Serializable record of one slave's SlaveInfo and DriveInfo structs, together with its P-group
 * and U-group parameter value lists.
 */
using System.Collections.Generic;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;

namespace ServoNetworkDebug {
    [System.Serializable]
    public class SlaveData
    {
        public SlaveInfoStruct SlaveInfo;
        public DriveInfoStruct DriveInfo;

        public List<ServoDataStructure.ServoParaVal> ServoPGroupData;
        public List<ServoDataStructure.ServoParaVal> ServoUGroupData;
    }
}
