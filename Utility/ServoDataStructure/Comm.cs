/*
 * Static delegate slots through which the data classes load their XML-backed objects by file name.
 * Each slot must be assigned before the matching read method runs, because invoking an unassigned
 * delegate throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using Utility.ServoDataStructure;

namespace Utility.ServoDataStructure
{
    public class Comm
    {
        public static Func<string, AllXmlParameter> GetAllXmlParameter;
        public static Func<string, AllServoAlarm> GetAllServoAlarm;
        public static Func<string, AllMonitorType> GetAllMonitorType;
        public static Func<string, List<ServoSerial>> GetServoSerial;
        /// <summary>
        /// Takes two file names, in the order AutoTuneParas passes them.
        /// </summary>
        public static Func<string, string, AutoTuneParas> GetAutoTuneParas;
        public static Func<string, ParmGroupChildNode> GetParmGroupChildNode;
        public static Func<string, RTMonitorFreq> GetRtMonitorFreq;
        public static Func<string, SampRegConfig> GetSampRegConfig;
        public static Func<string, VersionDifferernceXml> GetVersionDifferernce;
    }
}
