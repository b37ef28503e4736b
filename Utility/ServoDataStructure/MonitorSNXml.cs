/*
 * A named group of serial numbers, with both a Chinese and an English name; AllSNs serializes as
 * string array items.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utility.ServoDataStructure;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 对比参数类-單個分類
    /// </summary>
    public class MonitorSNXml
    {
        public string Name { get; set; }
        public string Name_En { get; set; }

        [XmlArrayItem(typeof(string))]
        public List<string> AllSNs = new List<string>();
    }
}
