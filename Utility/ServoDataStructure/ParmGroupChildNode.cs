using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// A group file: a named group of parameter numbers holding named child groups. The files
    /// come in the order overview, functional groups, gain adjustment.
    /// </summary>
    public class ParmGroupChildNode
    {
        public string Name { get; set; }
        public string Name_En { get; set; }

        [XmlArrayItem(typeof(string))]
        public List<string> AllSNs = new List<string>();

        [XmlArrayItem(typeof(ParmGroupChildNode))]
        public List<ParmGroupChildNode> ChildNodes = new List<ParmGroupChildNode>();

        public static List<ParmGroupChildNode> ReadAllGroupXml(List<string> files)
        {
            return files.ConvertAll(file => Comm.GetParmGroupChildNode(file));
        }

        /// <summary>Keeps the overview's parameters the table holds, in the file's order.</summary>
        public void InitOverView(AllParameter allParams)
        {
            Bind(allParams);
        }

        public void InitFunctionalGroup(AllParameter allParams)
        {
            Bind(allParams);
        }

        public void InitGainAdjustment(AllParameter allParams)
        {
            Bind(allParams);
        }

        /// <summary>The parameters of this group and its child groups, in order.</summary>
        public List<RealParaItem> FindParams(Func<string, RealParaItem> findParam, Func<string, bool> isExist)
        {
            var result = AllSNs.FindAll(sn => isExist(sn)).ConvertAll(sn => findParam(sn));
            ChildNodes.ForEach(node => result.AddRange(node.FindParams(findParam, isExist)));
            return result;
        }

        private void Bind(AllParameter allParams)
        {
            AllSNs.RemoveAll(sn => !allParams.IsExist(sn));
            ChildNodes.ForEach(node => node.Bind(allParams));
        }
    }
}
