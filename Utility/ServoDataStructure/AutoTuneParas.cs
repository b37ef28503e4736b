/*
 * Holds status register definitions and a list of related parameter names for XML serialization.
 * ReadStatusRegisterTypeXml replaces both lists with those of the object returned by
 * Comm.GetAutoTuneParas, which receives two file names and decides how to use them.
 */
using Utility.ServoDataStructure;
using Utility;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class AutoTuneParas
    {
        [XmlArrayItem(typeof(ServoStatusRegister))]
        public List<ServoStatusRegister> AllRegisterTypes =
            new List<ServoStatusRegister>();

        public List<string> RelatedParas = new List<string>();

        public void ReadStatusRegisterTypeXml()
        {
            AutoTuneParas o = Comm.GetAutoTuneParas("NewStatusRegister.xml", "StatusRegister.xml");
            AllRegisterTypes = o.AllRegisterTypes;
            RelatedParas = o.RelatedParas;
        }
    }
}
