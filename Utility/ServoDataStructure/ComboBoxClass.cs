/*
 * Event arguments carrying an arbitrary tag object and a selection-type string.
 */
using System;

namespace Utility.ServoDataStructure
{
    public class ComboBoxClass : EventArgs
    {
        public object NodeTag;
        public string SelectType;
    }
}
