/*
 * XML-serializable form of a parameter file: a name, a file version and a list of XMLParaItem
 * entries. ReadAllParaXml fills this instance from the object returned by the
 * Comm.GetAllXmlParameter delegate, which must be assigned first.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Utility.ServoDataStructure
{
    public class AllXmlParameter
    {

        string _name;
        string _fileVersion;

        public string Name { get { return _name; } set { _name = value; } }
        public string FileVersion { get { return _fileVersion; } set { _fileVersion = value; } }
        [XmlArrayItem(typeof(ServoDataStructure.XMLParaItem))]
        public List<XMLParaItem> Paras = new List<XMLParaItem>();

        public void ReadAllParaXml(string fileName)
        {
            AllXmlParameter o = Comm.GetAllXmlParameter(fileName);
            Name = o.Name;
            FileVersion = o.FileVersion;
            // The list reference is taken over, so this instance and the loaded object share one
            // list.
            this.Paras = o.Paras; 
        }
    }
}
