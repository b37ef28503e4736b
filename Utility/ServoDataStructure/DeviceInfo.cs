/*
 * Describes a connected servo drive by its type string, series code, serial-type code and hex
 * firmware text, and answers compatibility and feature questions from them. Most checks compare
 * Servoseries against ServoModel values and SerialNo against SerialType values. IsSameModel
 * combines IsSameSerialType and IsSameSerialNum to decide whether two drives match, and as a side
 * effect records in isDS5CWithDS5C1 whether one drive is a DS5C1 and the other a plain DS5C. The
 * checks that call Convert.ToInt16 parse Firmversion as hexadecimal text.
 */
using System;
using System.Collections.Generic;


namespace Utility.ServoDataStructure
{
    public class DeviceInfo
    {
        public string Servotype = null;
        public int ServoModelVal = 0;
        //当完成联机之后，就设置该字段 并且不再修改 
        //而 ServoModelVal 可以在串口切换后 强制设置
        public int Servoseries = 0;
        public int SerialNo = 0;
        public string Firmversion = null;
        public string Hardversion = null;
        public string Runtime = null;
        public string Powfrequency = null;
        public int NaturalFrequency = 0;
        public int ZJNum = 0;
        public Dictionary<byte, MotorBasicInfo> MotorBasicInfos;
        /// <summary>
        /// Written by IsSameModel through the out parameter of IsSameSerialType.
        /// </summary>
        public bool isDS5CWithDS5C1;
        

        public bool IsDS5C
        {
            get 
            {
                // True only for the DS5C series (0x36) with the Normal serial type (49).
                return Servoseries == (int)ServoModel.DS5C && SerialNo == (int)SerialType.Normal;
            }
        }

        public bool IsProhibitParamsModify
        {
            get
            {
                // DF3E with the LowPressure type always prohibits changes. DS5N with Normal
                // prohibits them from firmware 0x3770 upward, so 3760 is allowed and 3770 is not.
                // All other drives allow changes.
                if (Servoseries == (int)ServoModel.DF3E && SerialNo == (int)SerialType.LowPressure)
                {
                    return true;
                }
                if (Servoseries == (int)ServoModel.DS5N && SerialNo == (int)SerialType.Normal)
                {
                    if (Convert.ToInt16("3770", 16) > Convert.ToInt16(Firmversion, 16))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        
        public bool IsShowNewParamStatus
        {
            get
            {
                // DS5C with Normal is tested first because it would otherwise fall under the
                // DS5B-and-later rule. Its threshold is hex 3670; later series or non-Normal types
                // need 3700 or above, or exactly 3640; Normal series up to DS3E_L always show.
                // Series in between, such as DS5 (0x32) with Normal, return false.
                if (Servoseries == (int)ServoModel.DS5C && SerialNo == (int)SerialType.Normal)//DS5C 7-15 7-16 参数显示需求确定
                {
                    return Convert.ToInt16(Firmversion, 16) >= Convert.ToInt16("3670", 16);
                }
                if (Servoseries >= (int)ServoModel.DS5B || SerialNo > (int)SerialType.Normal)
                {
                    return (Convert.ToInt16(Firmversion, 16) >= Convert.ToInt16("3700", 16) || Firmversion == "3640");
                }
                if (Servoseries <= (int)ServoModel.DS3E_L && SerialNo == (int)SerialType.Normal)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsNormalDs5()
        {
            // False when no type string is known, or when the drive is a Normal-type series at or
            // below DS3E_L (0x1F); true otherwise.
            return (string.IsNullOrEmpty(Servotype) || (Servoseries <= (int)ServoModel.DS3E_L && SerialNo == (int)SerialType.Normal)) ? false : true ;
        }

        public bool IsMultiAxisModel()
        {
            // True only when a type string exists and the serial type is OneForNAxis (51).
            return (string.IsNullOrEmpty(Servotype) || SerialNo != (int)SerialType.OneForNAxis) ? false : true;
        }

        public bool Check2()
        {
            // True when a type string exists and one of two conditions holds. Either a
            // DS5B-or-later series or a non-Normal type has firmware of at least 3630, or an older
            // Normal-type series has at least 3270. These are ordinal text comparisons, decided by
            // character order rather than by number.
            return (string.IsNullOrEmpty(Servotype) || !((Servoseries >= (int)ServoModel.DS5B || SerialNo > (int)SerialType.Normal) &&
                string.Compare(Firmversion, "3630", StringComparison.Ordinal) >= 0 || Servoseries < (int)ServoModel.DS5B &&
                SerialNo == (int)SerialType.Normal && string.Compare(Firmversion, "3270", StringComparison.Ordinal) >= 0)) ? false : true;
        }

        public bool IsSameModel(DeviceInfo deviceInfo)
        {
            // Type strings are compared against the other drive's Servotype, while the series
            // check runs on the other drive using this drive's series.
            bool bSerialTypedCompare = IsSameSerialType(deviceInfo.Servotype,  out isDS5CWithDS5C1);
            bool bServoModeCompare = deviceInfo.IsSameSerialNum(this.Servoseries);

            // The serial type must match unless the other drive reports 0.
            return bSerialTypedCompare && bServoModeCompare &&
                (SerialNo == deviceInfo.SerialNo || deviceInfo.SerialNo == 0);
        }

        public bool IsSameSerialNum(int lastSerialNum)
        {
            // Series match when they are equal, when this drive's series is 0, when both are in
            // the DS5L/DS5L1 pair, or when both are in the DS5C/DS5C1 pair.
            if (lastSerialNum != Servoseries && Servoseries != 0)
            {
                if (!((lastSerialNum == (int)ServoModel.DS5L1 || lastSerialNum == (int)ServoModel.DS5L) &&
                      (Servoseries == (int)ServoModel.DS5L1 || Servoseries == (int)ServoModel.DS5L)))
                {
                    if (!((lastSerialNum == (int)ServoModel.DS5C || lastSerialNum == (int)ServoModel.DS5C1) &&
                          (Servoseries == (int)ServoModel.DS5C || Servoseries == (int)ServoModel.DS5C1)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断两机是否为同一机种
        /// </summary>
        public bool IsSameSerialType(string serialtwo, out bool isDS5CWithDS5C1)
        {
            string serialone = Servotype;
            string servotwo = serialtwo;
            
            isDS5CWithDS5C1 = false;
            // Two empty type strings count as equal; one empty and one not is a mismatch.
            if (string.IsNullOrEmpty(serialone) && string.IsNullOrEmpty(servotwo))
            {
                return true;
            }
            if (string.IsNullOrEmpty(serialone) && !string.IsNullOrEmpty(servotwo))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(serialone) && string.IsNullOrEmpty(servotwo))
            {
                return false;
            }
            
            //去除掉ds5l的ds5l1
            if (Servotype.Contains(ServoModel.DS5L.ToString()) && serialtwo.Contains(ServoModel.DS5L.ToString()))
            {
                // DS5L1 contains DS5L, so this replacement maps DS5L1 to DS5L in both strings, and
                // a DS5L1 type then equals its DS5L counterpart.
                serialone = Servotype.Replace(ServoModel.DS5L1.ToString(), ServoModel.DS5L.ToString());
                servotwo = serialtwo.Replace(ServoModel.DS5L1.ToString(), ServoModel.DS5L.ToString());
            }
            //以ds5c为前8个字母的型号，DS5C1能与DS5C连接,且参数中需特别查找
            if (Servotype.Contains(ServoModel.DS5C.ToString()) && serialtwo.Contains(ServoModel.DS5C.ToString()))
            {
                // DS5C1 is mapped to DS5C the same way, and the flag is set when exactly one of
                // the two strings names DS5C1.
                serialone = Servotype.Replace(ServoModel.DS5C1.ToString(), ServoModel.DS5C.ToString());
                servotwo = serialtwo.Replace(ServoModel.DS5C1.ToString(), ServoModel.DS5C.ToString());
                if ((Servotype.Contains(ServoModel.DS5C1.ToString()) && !serialtwo.Contains(ServoModel.DS5C1.ToString())) || (!Servotype.Contains(ServoModel.DS5C1.ToString()) && serialtwo.Contains(ServoModel.DS5C1.ToString())))
                {
                    isDS5CWithDS5C1 = true;
                }
            }
            // The final test is exact, case-sensitive string equality after the mappings.
            return serialone.Equals(servotwo);

        }

        public bool IsDS5CToDS5C1(DeviceInfo deviceInfo)
        {
            //1.设备DS5C
            //1.1 本机DS5C1
            //2.设备DS5C1
            //2.1 本机DS5C
            if (deviceInfo.Servoseries == (int)ServoModel.DS5C && (deviceInfo.SerialNo == (int)SerialType.Normal || deviceInfo.SerialNo == 0))
            {
                if (this.Servoseries == (int)ServoModel.DS5C1 && (this.SerialNo == (int)SerialType.Normal || this.SerialNo == 0))
                {
                    return true;
                }
            }
            if (deviceInfo.Servoseries == (int)ServoModel.DS5C1 && (deviceInfo.SerialNo == (int)SerialType.Normal || deviceInfo.SerialNo == 0))
            {
                if (this.Servoseries == (int)ServoModel.DS5C && (this.SerialNo == (int)SerialType.Normal || this.SerialNo == 0))
                {
                    return true;
                }
            }
            return false;

        }
        
        public bool IsThermalPowerParas(string ver1)
        {
            // Compares the first three hex digits of ver1 and of Firmversion against 0x374. For
            // example, ver1 3750 with firmware 3700 falls on opposite sides and gives true.
            bool b1 = (Convert.ToInt16(ver1.Substring(0, 3),16) >= Convert.ToInt16("374",16));
            bool b2 = (Convert.ToInt16(Firmversion.Substring(0, 3), 16) >= Convert.ToInt16("374", 16));
            bool bf = !(b1 == b2);
            // Series below DS5 (0x32) with a serial type at or below Normal give false, though
            // both strings are parsed first.
            if (Servoseries < (int)ServoModel.DS5 && SerialNo <= (int)SerialType.Normal)
            {
                return false;
            }
            return bf;
        }

        #region 伺服型号类
        /// <summary>
        /// Normal and DS3 share the value 49, so SerialType.DS3 compares the same as Normal.
        /// </summary>
        public enum SerialType
        {
            Normal = 49,
            LowPressure = 50,
            OneForNAxis = 51,
            DS3 = 49,
        }

        /// <summary>
        /// Unassigned members count on from the previous one: DS5L is 0x34, DS5E 0x35, DS5C 0x36
        /// and DS5K 0x38. Some values are shared (DF3E and DM5F are 1, DS5 and DS3ZJ are 0x32), so
        /// integer comparisons cannot tell those apart, and ToString of a shared value may return
        /// either name.
        /// </summary>
        public enum ServoModel
        {
            DS5B = 0x33,
            DS5L,
            DS5E,
            DS5C,
            DS5C1 = 0x3B,
            DS5F = 0x37,
            DS5K,
            DS5K1 = 0x3A,
            DS5L1 = 0x39,
            DF3E = 0x01,
            DS5 = 0x32,
            DS3ZJ = 0x32,
            DS3 = 0x1E,
            DS3E_L = 0x1F,
            DM5F = 0x01,
            DM5K = 0x02,
            DS5N = 60,
            DS5P = 64,
            DS3E = 0x1D,
            DS3_E = 0x1C,
        }
        #endregion
    }
}
